namespace Ixdenex.MiddleWare.UI.ServiceReference1 {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="W82SaleFlow", Namespace="http://schemas.datacontract.org/2004/07/Tiger.MiddleWare.Models")]
    [System.SerializableAttribute()]
    public struct W82SaleFlow : System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string branch_noField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal com_noField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string counter_noField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string flow_idField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string flow_noField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string item_noField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string item_remarkField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime oper_dateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string oper_idField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string reason_noField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal sale_amtField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string sale_manField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal sale_priceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal sale_qtyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string sale_wayField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal source_priceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string spec_flagField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string branch_no {
            get {
                return this.branch_noField;
            }
            set {
                if ((object.ReferenceEquals(this.branch_noField, value) != true)) {
                    this.branch_noField = value;
                    this.RaisePropertyChanged("branch_no");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal com_no {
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
        public string counter_no {
            get {
                return this.counter_noField;
            }
            set {
                if ((object.ReferenceEquals(this.counter_noField, value) != true)) {
                    this.counter_noField = value;
                    this.RaisePropertyChanged("counter_no");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string flow_id {
            get {
                return this.flow_idField;
            }
            set {
                if ((object.ReferenceEquals(this.flow_idField, value) != true)) {
                    this.flow_idField = value;
                    this.RaisePropertyChanged("flow_id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string flow_no {
            get {
                return this.flow_noField;
            }
            set {
                if ((object.ReferenceEquals(this.flow_noField, value) != true)) {
                    this.flow_noField = value;
                    this.RaisePropertyChanged("flow_no");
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
        public string item_remark {
            get {
                return this.item_remarkField;
            }
            set {
                if ((object.ReferenceEquals(this.item_remarkField, value) != true)) {
                    this.item_remarkField = value;
                    this.RaisePropertyChanged("item_remark");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime oper_date {
            get {
                return this.oper_dateField;
            }
            set {
                if ((this.oper_dateField.Equals(value) != true)) {
                    this.oper_dateField = value;
                    this.RaisePropertyChanged("oper_date");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string oper_id {
            get {
                return this.oper_idField;
            }
            set {
                if ((object.ReferenceEquals(this.oper_idField, value) != true)) {
                    this.oper_idField = value;
                    this.RaisePropertyChanged("oper_id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string reason_no {
            get {
                return this.reason_noField;
            }
            set {
                if ((object.ReferenceEquals(this.reason_noField, value) != true)) {
                    this.reason_noField = value;
                    this.RaisePropertyChanged("reason_no");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal sale_amt {
            get {
                return this.sale_amtField;
            }
            set {
                if ((this.sale_amtField.Equals(value) != true)) {
                    this.sale_amtField = value;
                    this.RaisePropertyChanged("sale_amt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string sale_man {
            get {
                return this.sale_manField;
            }
            set {
                if ((object.ReferenceEquals(this.sale_manField, value) != true)) {
                    this.sale_manField = value;
                    this.RaisePropertyChanged("sale_man");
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
        public decimal sale_qty {
            get {
                return this.sale_qtyField;
            }
            set {
                if ((this.sale_qtyField.Equals(value) != true)) {
                    this.sale_qtyField = value;
                    this.RaisePropertyChanged("sale_qty");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string sale_way {
            get {
                return this.sale_wayField;
            }
            set {
                if ((object.ReferenceEquals(this.sale_wayField, value) != true)) {
                    this.sale_wayField = value;
                    this.RaisePropertyChanged("sale_way");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal source_price {
            get {
                return this.source_priceField;
            }
            set {
                if ((this.source_priceField.Equals(value) != true)) {
                    this.source_priceField = value;
                    this.RaisePropertyChanged("source_price");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string spec_flag {
            get {
                return this.spec_flagField;
            }
            set {
                if ((object.ReferenceEquals(this.spec_flagField, value) != true)) {
                    this.spec_flagField = value;
                    this.RaisePropertyChanged("spec_flag");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        private void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
