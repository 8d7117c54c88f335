namespace Ixdenex.MiddleWare.UI.ServiceReference1 {
    using System.Runtime.Serialization;
    using System;
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="W82PayFlow", Namespace="http://schemas.datacontract.org/2004/07/Ixdenex.MiddleWare.Models")]
    [System.SerializableAttribute()]
    public struct W82PayFlow : System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string branch_noField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string card_noField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string coin_noField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal coin_rateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal com_noField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string counter_noField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal flow_idField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string flow_noField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal integralField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string memoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime oper_dateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string oper_idField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string other1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string other2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string other3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal pay_amtField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string pay_wayField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal sale_amtField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string sale_manField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string sale_wayField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string vip_noField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string voucher_noField;

        private System.ComponentModel.PropertyChangedEventHandler propertyChangedField;
        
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
        public string card_no {
            get {
                return this.card_noField;
            }
            set {
                if ((object.ReferenceEquals(this.card_noField, value) != true)) {
                    this.card_noField = value;
                    this.RaisePropertyChanged("card_no");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string coin_no {
            get {
                return this.coin_noField;
            }
            set {
                if ((object.ReferenceEquals(this.coin_noField, value) != true)) {
                    this.coin_noField = value;
                    this.RaisePropertyChanged("coin_no");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal coin_rate {
            get {
                return this.coin_rateField;
            }
            set {
                if ((this.coin_rateField.Equals(value) != true)) {
                    this.coin_rateField = value;
                    this.RaisePropertyChanged("coin_rate");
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
        public decimal flow_id {
            get {
                return this.flow_idField;
            }
            set {
                if ((this.flow_idField.Equals(value) != true)) {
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
        public decimal integral {
            get {
                return this.integralField;
            }
            set {
                if ((this.integralField.Equals(value) != true)) {
                    this.integralField = value;
                    this.RaisePropertyChanged("integral");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string memo {
            get {
                return this.memoField;
            }
            set {
                if ((object.ReferenceEquals(this.memoField, value) != true)) {
                    this.memoField = value;
                    this.RaisePropertyChanged("memo");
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
        public string other1 {
            get {
                return this.other1Field;
            }
            set {
                if ((object.ReferenceEquals(this.other1Field, value) != true)) {
                    this.other1Field = value;
                    this.RaisePropertyChanged("other1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string other2 {
            get {
                return this.other2Field;
            }
            set {
                if ((object.ReferenceEquals(this.other2Field, value) != true)) {
                    this.other2Field = value;
                    this.RaisePropertyChanged("other2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string other3 {
            get {
                return this.other3Field;
            }
            set {
                if ((object.ReferenceEquals(this.other3Field, value) != true)) {
                    this.other3Field = value;
                    this.RaisePropertyChanged("other3");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal pay_amt {
            get {
                return this.pay_amtField;
            }
            set {
                if ((this.pay_amtField.Equals(value) != true)) {
                    this.pay_amtField = value;
                    this.RaisePropertyChanged("pay_amt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string pay_way {
            get {
                return this.pay_wayField;
            }
            set {
                if ((object.ReferenceEquals(this.pay_wayField, value) != true)) {
                    this.pay_wayField = value;
                    this.RaisePropertyChanged("pay_way");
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
        public string vip_no {
            get {
                return this.vip_noField;
            }
            set {
                if ((object.ReferenceEquals(this.vip_noField, value) != true)) {
                    this.vip_noField = value;
                    this.RaisePropertyChanged("vip_no");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string voucher_no {
            get {
                return this.voucher_noField;
            }
            set {
                if ((object.ReferenceEquals(this.voucher_noField, value) != true)) {
                    this.voucher_noField = value;
                    this.RaisePropertyChanged("voucher_no");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler prev;
                System.ComponentModel.PropertyChangedEventHandler curr = propertyChangedField;
                do {
                    prev = curr;
                    System.ComponentModel.PropertyChangedEventHandler next = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Combine(prev, value);
                    curr = System.Threading.Interlocked.CompareExchange(ref propertyChangedField, next, prev);
                } while ((object)curr != (object)prev);
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler prev;
                System.ComponentModel.PropertyChangedEventHandler curr = propertyChangedField;
                do {
                    prev = curr;
                    System.ComponentModel.PropertyChangedEventHandler next = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Remove(prev, value);
                    curr = System.Threading.Interlocked.CompareExchange(ref propertyChangedField, next, prev);
                } while ((object)curr != (object)prev);
            }
        }

        private void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.propertyChangedField;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
