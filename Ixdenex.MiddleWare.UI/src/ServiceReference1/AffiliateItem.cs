namespace Ixdenex.MiddleWare.UI.ServiceReference1 {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="AffiliateItem", Namespace="http://schemas.datacontract.org/2004/07/Tiger.MiddleWare.Models")]
    public class AffiliateItem : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string affiliate_noField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string barcode_noField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string class_noField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal in_priceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string item_nameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string item_noField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal sale_priceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string sup_noField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string unit_noField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal vip_priceField;
        
        private System.ComponentModel.PropertyChangedEventHandler PropertyChangedEvent;
        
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
        public string affiliate_no {
            get {
                return this.affiliate_noField;
            }
            set {
                if ((object.ReferenceEquals(this.affiliate_noField, value) != true)) {
                    this.affiliate_noField = value;
                    this.RaisePropertyChanged("affiliate_no");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string barcode_no {
            get {
                return this.barcode_noField;
            }
            set {
                if ((object.ReferenceEquals(this.barcode_noField, value) != true)) {
                    this.barcode_noField = value;
                    this.RaisePropertyChanged("barcode_no");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string class_no {
            get {
                return this.class_noField;
            }
            set {
                if ((object.ReferenceEquals(this.class_noField, value) != true)) {
                    this.class_noField = value;
                    this.RaisePropertyChanged("class_no");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal in_price {
            get {
                return this.in_priceField;
            }
            set {
                if ((this.in_priceField.Equals(value) != true)) {
                    this.in_priceField = value;
                    this.RaisePropertyChanged("in_price");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string item_name {
            get {
                return this.item_nameField;
            }
            set {
                if ((object.ReferenceEquals(this.item_nameField, value) != true)) {
                    this.item_nameField = value;
                    this.RaisePropertyChanged("item_name");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string item_no {
            get {
                return this.item_noField;
            }
            set {
                if ((object.ReferenceEquals(this.item_noField, value) != true)) {
                    this.item_noField = value;
                    this.RaisePropertyChanged("item_no");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal sale_price {
            get {
                return this.sale_priceField;
            }
            set {
                if ((this.sale_priceField.Equals(value) != true)) {
                    this.sale_priceField = value;
                    this.RaisePropertyChanged("sale_price");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string sup_no {
            get {
                return this.sup_noField;
            }
            set {
                if ((object.ReferenceEquals(this.sup_noField, value) != true)) {
                    this.sup_noField = value;
                    this.RaisePropertyChanged("sup_no");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string unit_no {
            get {
                return this.unit_noField;
            }
            set {
                if ((object.ReferenceEquals(this.unit_noField, value) != true)) {
                    this.unit_noField = value;
                    this.RaisePropertyChanged("unit_no");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal vip_price {
            get {
                return this.vip_priceField;
            }
            set {
                if ((this.vip_priceField.Equals(value) != true)) {
                    this.vip_priceField = value;
                    this.RaisePropertyChanged("vip_price");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChangedEvent;
                System.ComponentModel.PropertyChangedEventHandler previous;
                do {
                    previous = handler;
                    System.ComponentModel.PropertyChangedEventHandler combined = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, combined, previous);
                }
                    while ((object)handler != (object)previous);
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChangedEvent;
                System.ComponentModel.PropertyChangedEventHandler previous;
                do {
                    previous = handler;
                    System.ComponentModel.PropertyChangedEventHandler reduced = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(previous, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, reduced, previous);
                }
                    while ((object)handler != (object)previous);
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedEvent;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
