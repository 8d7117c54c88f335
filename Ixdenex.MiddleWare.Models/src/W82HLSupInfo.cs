/*
 * Carries one supplier record as a value type of fifteen [DataMember] properties with no methods.
 * Unlike W82CustInfo, it has no AttributeInfo column tags, and its oper_date is a DateTime rather
 * than a string.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;

namespace Ixdenex.MiddleWare.Models
{
    [DataContract]
    public struct W82HLSupInfo
    {
        #region Properties

        [DataMember]
        public string sup_no { get; set; }
        [DataMember]
        public string pym { get; set; }
        [DataMember]
        public string sup_name { get; set; }
        [DataMember]
        public int sup_type { get; set; }
        [DataMember]
        public string region_no { get; set; }
        [DataMember]
        public string sup_linkman_b { get; set; }
        [DataMember]
        public string sup_address_b { get; set; }
        [DataMember]
        public string sup_post_b { get; set; }
        [DataMember]
        public string sup_tel_b { get; set; }
        [DataMember]
        public string sup_fax_b { get; set; }
        [DataMember]
        public string account_bank { get; set; }
        [DataMember]
        public string account_no { get; set; }
        /// <summary>
        /// In a default instance this is false, so an unset record reads as not displayed.
        /// </summary>
        [DataMember]
        public bool display_flag { get; set; }
        [DataMember]
        public string oper_id { get; set; }
        /// <summary>
        /// When unset, this holds DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime oper_date { get; set; }

        #endregion
    }
}
