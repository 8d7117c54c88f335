namespace Ixdenex.MiddleWare.UI.ServiceReference1 {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="W82ZBLVipInfo", Namespace="http://schemas.datacontract.org/2004/07/Tiger.MiddleWare.Models")]
    public class W82ZBLVipInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string branchNameField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string branchNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string cardNumberField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int gradeField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string messageField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string mobileNoField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string operDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string operIdField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string operNameField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int shopIdField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool stateField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string typeIdField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string typeNameField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string vipAddressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string vipBirthdayField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string vipEmailField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string vipEndDateField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string vipNameField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int vipSexField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string vipStartDateField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string vipTelField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string vipZipField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string branchName {
            get {
                return this.branchNameField;
            }
            set {
                if ((object.ReferenceEquals(this.branchNameField, value) != true)) {
                    this.branchNameField = value;
                    this.RaisePropertyChanged("branchName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string branchNo {
            get {
                return this.branchNoField;
            }
            set {
                if ((object.ReferenceEquals(this.branchNoField, value) != true)) {
                    this.branchNoField = value;
                    this.RaisePropertyChanged("branchNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string cardNumber {
            get {
                return this.cardNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.cardNumberField, value) != true)) {
                    this.cardNumberField = value;
                    this.RaisePropertyChanged("cardNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int grade {
            get {
                return this.gradeField;
            }
            set {
                if ((this.gradeField.Equals(value) != true)) {
                    this.gradeField = value;
                    this.RaisePropertyChanged("grade");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string message {
            get {
                return this.messageField;
            }
            set {
                if ((object.ReferenceEquals(this.messageField, value) != true)) {
                    this.messageField = value;
                    this.RaisePropertyChanged("message");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mobileNo {
            get {
                return this.mobileNoField;
            }
            set {
                if ((object.ReferenceEquals(this.mobileNoField, value) != true)) {
                    this.mobileNoField = value;
                    this.RaisePropertyChanged("mobileNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string operDate {
            get {
                return this.operDateField;
            }
            set {
                if ((object.ReferenceEquals(this.operDateField, value) != true)) {
                    this.operDateField = value;
                    this.RaisePropertyChanged("operDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string operId {
            get {
                return this.operIdField;
            }
            set {
                if ((object.ReferenceEquals(this.operIdField, value) != true)) {
                    this.operIdField = value;
                    this.RaisePropertyChanged("operId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string operName {
            get {
                return this.operNameField;
            }
            set {
                if ((object.ReferenceEquals(this.operNameField, value) != true)) {
                    this.operNameField = value;
                    this.RaisePropertyChanged("operName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int shopId {
            get {
                return this.shopIdField;
            }
            set {
                if ((this.shopIdField.Equals(value) != true)) {
                    this.shopIdField = value;
                    this.RaisePropertyChanged("shopId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool state {
            get {
                return this.stateField;
            }
            set {
                if ((this.stateField.Equals(value) != true)) {
                    this.stateField = value;
                    this.RaisePropertyChanged("state");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string typeId {
            get {
                return this.typeIdField;
            }
            set {
                if ((object.ReferenceEquals(this.typeIdField, value) != true)) {
                    this.typeIdField = value;
                    this.RaisePropertyChanged("typeId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string typeName {
            get {
                return this.typeNameField;
            }
            set {
                if ((object.ReferenceEquals(this.typeNameField, value) != true)) {
                    this.typeNameField = value;
                    this.RaisePropertyChanged("typeName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string vipAddress {
            get {
                return this.vipAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.vipAddressField, value) != true)) {
                    this.vipAddressField = value;
                    this.RaisePropertyChanged("vipAddress");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string vipBirthday {
            get {
                return this.vipBirthdayField;
            }
            set {
                if ((object.ReferenceEquals(this.vipBirthdayField, value) != true)) {
                    this.vipBirthdayField = value;
                    this.RaisePropertyChanged("vipBirthday");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string vipEmail {
            get {
                return this.vipEmailField;
            }
            set {
                if ((object.ReferenceEquals(this.vipEmailField, value) != true)) {
                    this.vipEmailField = value;
                    this.RaisePropertyChanged("vipEmail");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string vipEndDate {
            get {
                return this.vipEndDateField;
            }
            set {
                if ((object.ReferenceEquals(this.vipEndDateField, value) != true)) {
                    this.vipEndDateField = value;
                    this.RaisePropertyChanged("vipEndDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string vipName {
            get {
                return this.vipNameField;
            }
            set {
                if ((object.ReferenceEquals(this.vipNameField, value) != true)) {
                    this.vipNameField = value;
                    this.RaisePropertyChanged("vipName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int vipSex {
            get {
                return this.vipSexField;
            }
            set {
                if ((this.vipSexField.Equals(value) != true)) {
                    this.vipSexField = value;
                    this.RaisePropertyChanged("vipSex");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string vipStartDate {
            get {
                return this.vipStartDateField;
            }
            set {
                if ((object.ReferenceEquals(this.vipStartDateField, value) != true)) {
                    this.vipStartDateField = value;
                    this.RaisePropertyChanged("vipStartDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string vipTel {
            get {
                return this.vipTelField;
            }
            set {
                if ((object.ReferenceEquals(this.vipTelField, value) != true)) {
                    this.vipTelField = value;
                    this.RaisePropertyChanged("vipTel");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string vipZip {
            get {
                return this.vipZipField;
            }
            set {
                if ((object.ReferenceEquals(this.vipZipField, value) != true)) {
                    this.vipZipField = value;
                    this.RaisePropertyChanged("vipZip");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
