namespace Ixdenex.MiddleWare.UI.ServiceReference1 {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="W82CoSaleSheetDetail", Namespace="http://schemas.datacontract.org/2004/07/Tiger.MiddleWare.Models")]
    [System.SerializableAttribute()]
    public struct W82CoSaleSheetDetail : System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string batch_noField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal cost_priceField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal current_inpxField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal current_salepxField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool is_taxField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string item_noField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int line_noField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string other1Field;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string other2Field;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string other3Field;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal real_priceField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal sale_amtField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal sale_priceField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal sale_qtyField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal sale_taxField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string sheet_noField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal unit_factorField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string unit_noField;
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string valid_dateField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string batch_no {
            get {
                return this.batch_noField;
            }
            set {
                if ((object.ReferenceEquals(this.batch_noField, value) != true)) {
                    this.batch_noField = value;
                    this.RaisePropertyChanged("batch_no");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal cost_price {
            get {
                return this.cost_priceField;
            }
            set {
                if ((this.cost_priceField.Equals(value) != true)) {
                    this.cost_priceField = value;
                    this.RaisePropertyChanged("cost_price");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal current_inpx {
            get {
                return this.current_inpxField;
            }
            set {
                if ((this.current_inpxField.Equals(value) != true)) {
                    this.current_inpxField = value;
                    this.RaisePropertyChanged("current_inpx");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal current_salepx {
            get {
                return this.current_salepxField;
            }
            set {
                if ((this.current_salepxField.Equals(value) != true)) {
                    this.current_salepxField = value;
                    this.RaisePropertyChanged("current_salepx");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool is_tax {
            get {
                return this.is_taxField;
            }
            set {
                if ((this.is_taxField.Equals(value) != true)) {
                    this.is_taxField = value;
                    this.RaisePropertyChanged("is_tax");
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
        public int line_no {
            get {
                return this.line_noField;
            }
            set {
                if ((this.line_noField.Equals(value) != true)) {
                    this.line_noField = value;
                    this.RaisePropertyChanged("line_no");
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
        public decimal real_price {
            get {
                return this.real_priceField;
            }
            set {
                if ((this.real_priceField.Equals(value) != true)) {
                    this.real_priceField = value;
                    this.RaisePropertyChanged("real_price");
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
        public decimal sale_tax {
            get {
                return this.sale_taxField;
            }
            set {
                if ((this.sale_taxField.Equals(value) != true)) {
                    this.sale_taxField = value;
                    this.RaisePropertyChanged("sale_tax");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string sheet_no {
            get {
                return this.sheet_noField;
            }
            set {
                if ((object.ReferenceEquals(this.sheet_noField, value) != true)) {
                    this.sheet_noField = value;
                    this.RaisePropertyChanged("sheet_no");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal unit_factor {
            get {
                return this.unit_factorField;
            }
            set {
                if ((this.unit_factorField.Equals(value) != true)) {
                    this.unit_factorField = value;
                    this.RaisePropertyChanged("unit_factor");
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
        public string valid_date {
            get {
                return this.valid_dateField;
            }
            set {
                if ((object.ReferenceEquals(this.valid_dateField, value) != true)) {
                    this.valid_dateField = value;
                    this.RaisePropertyChanged("valid_date");
                }
            }
        }

        private void RaisePropertyChanged(string propertyName)
        {
            var handler = this.PropertyChanged;
            if (null != handler)
            {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    }
}
