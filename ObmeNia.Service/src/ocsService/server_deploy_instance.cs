namespace ObmeNia.Service.ocsService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="server_deploy_instance", Namespace="http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")]
    public class server_deploy_instance : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private AppInstanceStatus AppInstanceSatusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int com_noField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> create_timeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string creatorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private current_purchased_product current_purchased_productField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private cus_db_address cus_db_addressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> cust_purchase_product_idField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string domainField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> last_modify_timeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string modifierField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string pathField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string server_idField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private server_info server_infoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string versionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string version_newField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string web_app_nameField;
        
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
        public AppInstanceStatus AppInstanceSatus {
            get {
                return this.AppInstanceSatusField;
            }
            set {
                if ((this.AppInstanceSatusField.Equals(value) != true)) {
                    this.AppInstanceSatusField = value;
                    this.RaisePropertyChanged("AppInstanceSatus");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int com_no {
            get {
                return this.com_noField;
            }
            set {
                if ((this.com_noField.Equals(value) != true)) {
                    this.com_noField = value;
                    this.RaisePropertyChanged("com_no");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> create_time {
            get {
                return this.create_timeField;
            }
            set {
                if ((this.create_timeField.Equals(value) != true)) {
                    this.create_timeField = value;
                    this.RaisePropertyChanged("create_time");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string creator {
            get {
                return this.creatorField;
            }
            set {
                if ((object.ReferenceEquals(this.creatorField, value) != true)) {
                    this.creatorField = value;
                    this.RaisePropertyChanged("creator");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public current_purchased_product current_purchased_product {
            get {
                return this.current_purchased_productField;
            }
            set {
                if ((object.ReferenceEquals(this.current_purchased_productField, value) != true)) {
                    this.current_purchased_productField = value;
                    this.RaisePropertyChanged("current_purchased_product");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public cus_db_address cus_db_address {
            get {
                return this.cus_db_addressField;
            }
            set {
                if ((object.ReferenceEquals(this.cus_db_addressField, value) != true)) {
                    this.cus_db_addressField = value;
                    this.RaisePropertyChanged("cus_db_address");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> cust_purchase_product_id {
            get {
                return this.cust_purchase_product_idField;
            }
            set {
                if ((this.cust_purchase_product_idField.Equals(value) != true)) {
                    this.cust_purchase_product_idField = value;
                    this.RaisePropertyChanged("cust_purchase_product_id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string domain {
            get {
                return this.domainField;
            }
            set {
                if ((object.ReferenceEquals(this.domainField, value) != true)) {
                    this.domainField = value;
                    this.RaisePropertyChanged("domain");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> last_modify_time {
            get {
                return this.last_modify_timeField;
            }
            set {
                if ((this.last_modify_timeField.Equals(value) != true)) {
                    this.last_modify_timeField = value;
                    this.RaisePropertyChanged("last_modify_time");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string modifier {
            get {
                return this.modifierField;
            }
            set {
                if ((object.ReferenceEquals(this.modifierField, value) != true)) {
                    this.modifierField = value;
                    this.RaisePropertyChanged("modifier");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string path {
            get {
                return this.pathField;
            }
            set {
                if ((object.ReferenceEquals(this.pathField, value) != true)) {
                    this.pathField = value;
                    this.RaisePropertyChanged("path");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string server_id {
            get {
                return this.server_idField;
            }
            set {
                if ((object.ReferenceEquals(this.server_idField, value) != true)) {
                    this.server_idField = value;
                    this.RaisePropertyChanged("server_id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public server_info server_info {
            get {
                return this.server_infoField;
            }
            set {
                if ((object.ReferenceEquals(this.server_infoField, value) != true)) {
                    this.server_infoField = value;
                    this.RaisePropertyChanged("server_info");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string version {
            get {
                return this.versionField;
            }
            set {
                if ((object.ReferenceEquals(this.versionField, value) != true)) {
                    this.versionField = value;
                    this.RaisePropertyChanged("version");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string version_new {
            get {
                return this.version_newField;
            }
            set {
                if ((object.ReferenceEquals(this.version_newField, value) != true)) {
                    this.version_newField = value;
                    this.RaisePropertyChanged("version_new");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string web_app_name {
            get {
                return this.web_app_nameField;
            }
            set {
                if ((object.ReferenceEquals(this.web_app_nameField, value) != true)) {
                    this.web_app_nameField = value;
                    this.RaisePropertyChanged("web_app_name");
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
