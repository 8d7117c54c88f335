/*
 * Carries one bulk-purchase sheet across a DataContract boundary as a header row plus arrays of
 * detail and payment records.
 */
using System.Runtime.Serialization;

namespace Ixdenex.MiddleWare.Models
{
    [DataContract]
    public struct W82CoBigBuySheet
    {
        [DataMember]
        public W82CoBigBuySheetMaster SheetMaster { get; set; }
        [DataMember]
        public W82CoBigBuySheetDetail[] SheetDetails { get; set; }
        [DataMember]
        public W82CoBigBuyPayrecord[] Payrecords { get; set; }
    }
}
