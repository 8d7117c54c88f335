/*
 * Carries a VIP record together with a state flag and a message, as a class whose properties are
 * each a [DataMember] that reads and writes its own private field with no checks. Dates, codes and
 * contact details are all kept as strings, and only sex, grade and shop id are ints.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Ixdenex.MiddleWare.Models
{
    [DataContract]
    public class W82ZBLVipInfo
    {
        /// <summary>
        /// Starts false on construction; nothing in this class links it to message or to whether
        /// the other fields are filled.
        /// </summary>
        private bool _state = false;
        /// <summary>
        /// Starts as an empty string rather than null when the object is built through the
        /// constructor. DataContractSerializer runs no constructor or field initializer when it
        /// deserializes, so on that path a message missing from the input stays null.
        /// Newtonsoft.Json calls the public parameterless constructor, so on that path a missing
        /// message keeps the empty string.
        /// </summary>
        private string _message = "";
        private string _cardNumber;
        private string _typeId;
        private string _typeName;
        private string _vipName;
        /// <summary>
        /// Sex is a bare int; no mapping of its values is defined here, and an unset value reads as
        /// 0.
        /// </summary>
        private int _vipSex;
        private string _vipBirthday;
        private string _mobileNo;
        private string _vipTel;
        private string _vipEmail;
        private int _grade;
        private string _vipZip;
        private string _vipAddress;
        /// <summary>
        /// Start and end dates are strings, so neither their format nor their order relative to
        /// each other is checked in this type.
        /// </summary>
        private string _vipStartDate;
        private string _vipEndDate;
        private int _shopId;
        private string _branchNo;
        private string _branchName;
        private string _operId;
        private string _operName;
        private string _operDate;

        /// <summary>
        /// Empty constructor; a new object gets only the two initializers above, with every other
        /// string null and every int 0.
        /// </summary>
        public W82ZBLVipInfo()
        { }
        [DataMember]
        public bool state { get { return this._state; } set { this._state = value; } }
        [DataMember]
        public string message { get { return this._message; } set { this._message = value; } }
        [DataMember]
        public string cardNumber { get { return this._cardNumber; } set { this._cardNumber = value; } }
        [DataMember]
        public string typeId { get { return this._typeId; } set { this._typeId = value; } }
        [DataMember]
        public string typeName { get { return this._typeName; } set { this._typeName = value; } }
        [DataMember]
        public string vipName { get { return this._vipName; } set { this._vipName = value; } }
        [DataMember]
        public int vipSex { get { return this._vipSex; } set { this._vipSex = value; } }
        [DataMember]
        public string vipBirthday { get { return this._vipBirthday; } set { this._vipBirthday = value; } }
        [DataMember]
        public string mobileNo { get { return this._mobileNo; } set { this._mobileNo = value; } }
        [DataMember]
        public string vipTel { get { return this._vipTel; } set { this._vipTel = value; } }
        [DataMember]
        public string vipEmail { get { return this._vipEmail; } set { this._vipEmail = value; } }
        [DataMember]
        public int grade { get { return this._grade; } set { this._grade = value; } }
        [DataMember]
        public string vipZip { get { return this._vipZip; } set { this._vipZip = value; } }
        [DataMember]
        public string vipAddress { get { return this._vipAddress; } set { this._vipAddress = value; } }
        [DataMember]
        public string vipStartDate { get { return this._vipStartDate; } set { this._vipStartDate = value; } }
        [DataMember]
        public string vipEndDate { get { return this._vipEndDate; } set { this._vipEndDate = value; } }
        [DataMember]
        public int shopId { get { return this._shopId; } set { this._shopId = value; } }
        [DataMember]
        public string branchNo { get { return this._branchNo; } set { this._branchNo = value; } }
        [DataMember]
        public string branchName { get { return this._branchName; } set { this._branchName = value; } }
        [DataMember]
        public string operId { get { return this._operId; } set { this._operId = value; } }
        [DataMember]
        public string operName { get { return this._operName; } set { this._operName = value; } }
        [DataMember]
        public string operDate { get { return this._operDate; } set { this._operDate = value; } }

    }
}
