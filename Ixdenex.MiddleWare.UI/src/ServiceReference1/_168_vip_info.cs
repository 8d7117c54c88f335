namespace Ixdenex.MiddleWare.UI.ServiceReference1 {
    [System.Serializable()]
    [System.Runtime.Serialization.DataContractAttribute(Name="_168_vip_info", Namespace="http://schemas.datacontract.org/2004/07/Tiger.MiddleWare.Service.BLL")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class _168_vip_info : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Account_MobileField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Account_NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Account_NoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Account_TitleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Create_DateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal Current_BalanceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string State_MarkField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal Ticket_CashField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal Ticket_FaceField;
        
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
        public string Account_Mobile {
            get {
                return this.Account_MobileField;
            }
            set {
                if ((object.ReferenceEquals(this.Account_MobileField, value) != true)) {
                    this.Account_MobileField = value;
                    this.RaisePropertyChanged("Account_Mobile");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Account_Name {
            get {
                return this.Account_NameField;
            }
            set {
                if ((object.ReferenceEquals(this.Account_NameField, value) != true)) {
                    this.Account_NameField = value;
                    this.RaisePropertyChanged("Account_Name");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Account_No {
            get {
                return this.Account_NoField;
            }
            set {
                if ((object.ReferenceEquals(this.Account_NoField, value) != true)) {
                    this.Account_NoField = value;
                    this.RaisePropertyChanged("Account_No");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Account_Title {
            get {
                return this.Account_TitleField;
            }
            set {
                if ((object.ReferenceEquals(this.Account_TitleField, value) != true)) {
                    this.Account_TitleField = value;
                    this.RaisePropertyChanged("Account_Title");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Create_Date {
            get {
                return this.Create_DateField;
            }
            set {
                if ((object.ReferenceEquals(this.Create_DateField, value) != true)) {
                    this.Create_DateField = value;
                    this.RaisePropertyChanged("Create_Date");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal Current_Balance {
            get {
                return this.Current_BalanceField;
            }
            set {
                if ((this.Current_BalanceField.Equals(value) != true)) {
                    this.Current_BalanceField = value;
                    this.RaisePropertyChanged("Current_Balance");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string State_Mark {
            get {
                return this.State_MarkField;
            }
            set {
                if ((object.ReferenceEquals(this.State_MarkField, value) != true)) {
                    this.State_MarkField = value;
                    this.RaisePropertyChanged("State_Mark");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal Ticket_Cash {
            get {
                return this.Ticket_CashField;
            }
            set {
                if ((this.Ticket_CashField.Equals(value) != true)) {
                    this.Ticket_CashField = value;
                    this.RaisePropertyChanged("Ticket_Cash");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal Ticket_Face {
            get {
                return this.Ticket_FaceField;
            }
            set {
                if ((this.Ticket_FaceField.Equals(value) != true)) {
                    this.Ticket_FaceField = value;
                    this.RaisePropertyChanged("Ticket_Face");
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
