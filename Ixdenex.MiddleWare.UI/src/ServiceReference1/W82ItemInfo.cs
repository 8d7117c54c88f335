namespace Ixdenex.MiddleWare.UI.ServiceReference1 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="W82ItemInfo", Namespace="http://schemas.datacontract.org/2004/07/Tiger.MiddleWare.Models")]
    public class W82ItemInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal arrive_cycleField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal base_priceField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool bind_flagField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool branch_buyField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string brand_noField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal buy_cycleField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal buy_taxField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool changepx_flagField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string class_noField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string counter_noField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> create_dateField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string create_idField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string depart_noField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool display_flagField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool flag1Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool flag2Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string gradeField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal in_priceField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal in_stock_factorField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string in_stock_sizeField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string in_stock_unitField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string item_nameField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string item_noField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string item_sizeField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string item_son_noField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal item_son_qtyField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string item_subnameField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string item_subnoField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal num1Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal num2Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal num3Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal num4Field;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal num5Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> oper_dateField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string oper_idField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string other1Field;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string other2Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal po_min_qtyField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string product_areaField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string pymField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal sale_priceField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal sale_taxField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string sale_typeField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private int shelf_dayField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool stock_flagField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool stop_buyField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool sub_price_flagField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string sup_noField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string unit_noField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal vip_priceField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal waste_rateField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string weight_flagField;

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
        public decimal arrive_cycle {
            get {
                return this.arrive_cycleField;
            }
            set {
                if ((this.arrive_cycleField.Equals(value) != true)) {
                    this.arrive_cycleField = value;
                    this.RaisePropertyChanged("arrive_cycle");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal base_price {
            get {
                return this.base_priceField;
            }
            set {
                if ((this.base_priceField.Equals(value) != true)) {
                    this.base_priceField = value;
                    this.RaisePropertyChanged("base_price");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool bind_flag {
            get {
                return this.bind_flagField;
            }
            set {
                if ((this.bind_flagField.Equals(value) != true)) {
                    this.bind_flagField = value;
                    this.RaisePropertyChanged("bind_flag");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool branch_buy {
            get {
                return this.branch_buyField;
            }
            set {
                if ((this.branch_buyField.Equals(value) != true)) {
                    this.branch_buyField = value;
                    this.RaisePropertyChanged("branch_buy");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string brand_no {
            get {
                return this.brand_noField;
            }
            set {
                if ((object.ReferenceEquals(this.brand_noField, value) != true)) {
                    this.brand_noField = value;
                    this.RaisePropertyChanged("brand_no");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal buy_cycle {
            get {
                return this.buy_cycleField;
            }
            set {
                if ((this.buy_cycleField.Equals(value) != true)) {
                    this.buy_cycleField = value;
                    this.RaisePropertyChanged("buy_cycle");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal buy_tax {
            get {
                return this.buy_taxField;
            }
            set {
                if ((this.buy_taxField.Equals(value) != true)) {
                    this.buy_taxField = value;
                    this.RaisePropertyChanged("buy_tax");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool changepx_flag {
            get {
                return this.changepx_flagField;
            }
            set {
                if ((this.changepx_flagField.Equals(value) != true)) {
                    this.changepx_flagField = value;
                    this.RaisePropertyChanged("changepx_flag");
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
        public System.Nullable<System.DateTime> create_date {
            get {
                return this.create_dateField;
            }
            set {
                if ((this.create_dateField.Equals(value) != true)) {
                    this.create_dateField = value;
                    this.RaisePropertyChanged("create_date");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string create_id {
            get {
                return this.create_idField;
            }
            set {
                if ((object.ReferenceEquals(this.create_idField, value) != true)) {
                    this.create_idField = value;
                    this.RaisePropertyChanged("create_id");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string depart_no {
            get {
                return this.depart_noField;
            }
            set {
                if ((object.ReferenceEquals(this.depart_noField, value) != true)) {
                    this.depart_noField = value;
                    this.RaisePropertyChanged("depart_no");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool display_flag {
            get {
                return this.display_flagField;
            }
            set {
                if ((this.display_flagField.Equals(value) != true)) {
                    this.display_flagField = value;
                    this.RaisePropertyChanged("display_flag");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool flag1 {
            get {
                return this.flag1Field;
            }
            set {
                if ((this.flag1Field.Equals(value) != true)) {
                    this.flag1Field = value;
                    this.RaisePropertyChanged("flag1");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool flag2 {
            get {
                return this.flag2Field;
            }
            set {
                if ((this.flag2Field.Equals(value) != true)) {
                    this.flag2Field = value;
                    this.RaisePropertyChanged("flag2");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string grade {
            get {
                return this.gradeField;
            }
            set {
                if ((object.ReferenceEquals(this.gradeField, value) != true)) {
                    this.gradeField = value;
                    this.RaisePropertyChanged("grade");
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
        public decimal in_stock_factor {
            get {
                return this.in_stock_factorField;
            }
            set {
                if ((this.in_stock_factorField.Equals(value) != true)) {
                    this.in_stock_factorField = value;
                    this.RaisePropertyChanged("in_stock_factor");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string in_stock_size {
            get {
                return this.in_stock_sizeField;
            }
            set {
                if ((object.ReferenceEquals(this.in_stock_sizeField, value) != true)) {
                    this.in_stock_sizeField = value;
                    this.RaisePropertyChanged("in_stock_size");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string in_stock_unit {
            get {
                return this.in_stock_unitField;
            }
            set {
                if ((object.ReferenceEquals(this.in_stock_unitField, value) != true)) {
                    this.in_stock_unitField = value;
                    this.RaisePropertyChanged("in_stock_unit");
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
        public string item_size {
            get {
                return this.item_sizeField;
            }
            set {
                if ((object.ReferenceEquals(this.item_sizeField, value) != true)) {
                    this.item_sizeField = value;
                    this.RaisePropertyChanged("item_size");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string item_son_no {
            get {
                return this.item_son_noField;
            }
            set {
                if ((object.ReferenceEquals(this.item_son_noField, value) != true)) {
                    this.item_son_noField = value;
                    this.RaisePropertyChanged("item_son_no");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal item_son_qty {
            get {
                return this.item_son_qtyField;
            }
            set {
                if ((this.item_son_qtyField.Equals(value) != true)) {
                    this.item_son_qtyField = value;
                    this.RaisePropertyChanged("item_son_qty");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string item_subname {
            get {
                return this.item_subnameField;
            }
            set {
                if ((object.ReferenceEquals(this.item_subnameField, value) != true)) {
                    this.item_subnameField = value;
                    this.RaisePropertyChanged("item_subname");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string item_subno {
            get {
                return this.item_subnoField;
            }
            set {
                if ((object.ReferenceEquals(this.item_subnoField, value) != true)) {
                    this.item_subnoField = value;
                    this.RaisePropertyChanged("item_subno");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal num1 {
            get {
                return this.num1Field;
            }
            set {
                if ((this.num1Field.Equals(value) != true)) {
                    this.num1Field = value;
                    this.RaisePropertyChanged("num1");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal num2 {
            get {
                return this.num2Field;
            }
            set {
                if ((this.num2Field.Equals(value) != true)) {
                    this.num2Field = value;
                    this.RaisePropertyChanged("num2");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal num3 {
            get {
                return this.num3Field;
            }
            set {
                if ((this.num3Field.Equals(value) != true)) {
                    this.num3Field = value;
                    this.RaisePropertyChanged("num3");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal num4 {
            get {
                return this.num4Field;
            }
            set {
                if ((this.num4Field.Equals(value) != true)) {
                    this.num4Field = value;
                    this.RaisePropertyChanged("num4");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal num5 {
            get {
                return this.num5Field;
            }
            set {
                if ((this.num5Field.Equals(value) != true)) {
                    this.num5Field = value;
                    this.RaisePropertyChanged("num5");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> oper_date {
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
        public decimal po_min_qty {
            get {
                return this.po_min_qtyField;
            }
            set {
                if ((this.po_min_qtyField.Equals(value) != true)) {
                    this.po_min_qtyField = value;
                    this.RaisePropertyChanged("po_min_qty");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string product_area {
            get {
                return this.product_areaField;
            }
            set {
                if ((object.ReferenceEquals(this.product_areaField, value) != true)) {
                    this.product_areaField = value;
                    this.RaisePropertyChanged("product_area");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string pym {
            get {
                return this.pymField;
            }
            set {
                if ((object.ReferenceEquals(this.pymField, value) != true)) {
                    this.pymField = value;
                    this.RaisePropertyChanged("pym");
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
        public string sale_type {
            get {
                return this.sale_typeField;
            }
            set {
                if ((object.ReferenceEquals(this.sale_typeField, value) != true)) {
                    this.sale_typeField = value;
                    this.RaisePropertyChanged("sale_type");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int shelf_day {
            get {
                return this.shelf_dayField;
            }
            set {
                if ((this.shelf_dayField.Equals(value) != true)) {
                    this.shelf_dayField = value;
                    this.RaisePropertyChanged("shelf_day");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool stock_flag {
            get {
                return this.stock_flagField;
            }
            set {
                if ((this.stock_flagField.Equals(value) != true)) {
                    this.stock_flagField = value;
                    this.RaisePropertyChanged("stock_flag");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool stop_buy {
            get {
                return this.stop_buyField;
            }
            set {
                if ((this.stop_buyField.Equals(value) != true)) {
                    this.stop_buyField = value;
                    this.RaisePropertyChanged("stop_buy");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool sub_price_flag {
            get {
                return this.sub_price_flagField;
            }
            set {
                if ((this.sub_price_flagField.Equals(value) != true)) {
                    this.sub_price_flagField = value;
                    this.RaisePropertyChanged("sub_price_flag");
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

        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal waste_rate {
            get {
                return this.waste_rateField;
            }
            set {
                if ((this.waste_rateField.Equals(value) != true)) {
                    this.waste_rateField = value;
                    this.RaisePropertyChanged("waste_rate");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string weight_flag {
            get {
                return this.weight_flagField;
            }
            set {
                if ((object.ReferenceEquals(this.weight_flagField, value) != true)) {
                    this.weight_flagField = value;
                    this.RaisePropertyChanged("weight_flag");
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
