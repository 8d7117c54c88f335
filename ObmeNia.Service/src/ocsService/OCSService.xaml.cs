using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace ObmeNia.Service.ocsService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="product_info", Namespace="http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")]
    public class product_info : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {

        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ObmeNia.Service.ocsService.product_component[] ProductComponentsField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ObmeNia.Service.ocsService.product_edtion_info[] ProductEditionsField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ObmeNia.Service.ocsService.product_package[] ProductPackagesField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime create_timeField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string creatorField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool edition_flagField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string modifierField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> modify_timeField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool online_flagField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string product_idField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string product_nameField;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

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
        public ObmeNia.Service.ocsService.product_component[] ProductComponents {
            get {
                return this.ProductComponentsField;
            }
            set {
                if ((object.ReferenceEquals(this.ProductComponentsField, value) != true)) {
                    this.ProductComponentsField = value;
                    this.RaisePropertyChanged("ProductComponents");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ObmeNia.Service.ocsService.product_edtion_info[] ProductEditions {
            get {
                return this.ProductEditionsField;
            }
            set {
                if ((object.ReferenceEquals(this.ProductEditionsField, value) != true)) {
                    this.ProductEditionsField = value;
                    this.RaisePropertyChanged("ProductEditions");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ObmeNia.Service.ocsService.product_package[] ProductPackages {
            get {
                return this.ProductPackagesField;
            }
            set {
                if ((object.ReferenceEquals(this.ProductPackagesField, value) != true)) {
                    this.ProductPackagesField = value;
                    this.RaisePropertyChanged("ProductPackages");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime create_time {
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
        public bool edition_flag {
            get {
                return this.edition_flagField;
            }
            set {
                if ((this.edition_flagField.Equals(value) != true)) {
                    this.edition_flagField = value;
                    this.RaisePropertyChanged("edition_flag");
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
        public System.Nullable<System.DateTime> modify_time {
            get {
                return this.modify_timeField;
            }
            set {
                if ((this.modify_timeField.Equals(value) != true)) {
                    this.modify_timeField = value;
                    this.RaisePropertyChanged("modify_time");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool online_flag {
            get {
                return this.online_flagField;
            }
            set {
                if ((this.online_flagField.Equals(value) != true)) {
                    this.online_flagField = value;
                    this.RaisePropertyChanged("online_flag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string product_id {
            get {
                return this.product_idField;
            }
            set {
                if ((object.ReferenceEquals(this.product_idField, value) != true)) {
                    this.product_idField = value;
                    this.RaisePropertyChanged("product_id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string product_name {
            get {
                return this.product_nameField;
            }
            set {
                if ((object.ReferenceEquals(this.product_nameField, value) != true)) {
                    this.product_nameField = value;
                    this.RaisePropertyChanged("product_name");
                }
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
