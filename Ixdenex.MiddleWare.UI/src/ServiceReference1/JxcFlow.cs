/*
 * Carries one record of sixteen data-contract values (five strings, two dates and nine decimals),
 * each kept in a private backing field and exposed through a property. Every setter compares the
 * incoming value with the stored one. Only when they differ does it store the value and call
 * RaisePropertyChanged with the property's name, which forwards the change to any PropertyChanged
 * subscribers. Elements the contract does not know are kept in ExtensionData, so reading and then
 * writing the object does not drop them. No code here ties one property's value to another's.
 */
namespace Ixdenex.MiddleWare.UI.ServiceReference1 {
    using System;
    using System.Xml.Serialization;
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="JxcFlow", Namespace="http://schemas.datacontract.org/2004/07/Tiger.MiddleWare.Models")]
    [System.SerializableAttribute()]
    public class JxcFlow : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Field-based serialization leaves this field out; only data-contract serialization fills
        /// it.
        /// </summary>
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string affiliate_noField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string branch_noField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime com_dateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal com_noField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal current_costpxField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal current_inpxField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal current_salepxField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal current_stockqtyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string item_noField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal original_com_noField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string supcust_noField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal trans_amtField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime trans_dateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal trans_priceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal trans_qtyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string trans_typeField;
        
        /// <summary>
        /// The data-contract serializer stores here any elements it cannot match to a member and
        /// writes them out again when the object is serialized. Unlike the other setters, this
        /// setter raises no PropertyChanged. Browsable(false) keeps it out of designer property
        /// grids.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// With no Name given, the member name on the wire is the property name itself, so renaming
        /// the property changes the contract. With no IsRequired, a missing element leaves the
        /// field at its default, which is null for strings.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string affiliate_no {
            get {
                return this.affiliate_noField;
            }
            set {
                // The check compares references, not contents, so assigning a new string equal to
                // the current one still counts as a change and raises the event. Setting null over
                // null raises nothing.
                if ((object.ReferenceEquals(this.affiliate_noField, value) != true)) {
                    this.affiliate_noField = value;
                    // The literal must equal the property name exactly. The compiler does not
                    // check it, so a typo would leave listeners waiting for a name that never
                    // arrives.
                    this.RaisePropertyChanged("affiliate_no");
                }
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
        public System.DateTime com_date {
            // If the incoming data lacks this element, the value stays at DateTime.MinValue.
            get {
                return this.com_dateField;
            }
            set {
                // DateTime.Equals compares ticks only and ignores Kind, so assigning the same
                // ticks with a different Kind counts as no change. The stored Kind is kept and no
                // event is raised.
                if ((this.com_dateField.Equals(value) != true)) {
                    this.com_dateField = value;
                    this.RaisePropertyChanged("com_date");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal com_no {
            get {
                return this.com_noField;
            }
            set {
                // decimal.Equals compares numeric value, so assigning 2.50m over a stored 2.5m is
                // no change. The stored 2.5m keeps its scale and no event fires.
                if ((this.com_noField.Equals(value) != true)) {
                    this.com_noField = value;
                    this.RaisePropertyChanged("com_no");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal current_costpx {
            get {
                return this.current_costpxField;
            }
            set {
                if ((this.current_costpxField.Equals(value) != true)) {
                    this.current_costpxField = value;
                    this.RaisePropertyChanged("current_costpx");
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
        public decimal current_stockqty {
            get {
                return this.current_stockqtyField;
            }
            set {
                if ((this.current_stockqtyField.Equals(value) != true)) {
                    this.current_stockqtyField = value;
                    this.RaisePropertyChanged("current_stockqty");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string item_no {
            get {
                return this.item_noField;
            }
            set {
                // Like the other string setters, this compares by reference.
                if ((object.ReferenceEquals(this.item_noField, value) != true)) {
                    this.item_noField = value;
                    this.RaisePropertyChanged("item_no");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal original_com_no {
            get {
                return this.original_com_noField;
            }
            set {
                // Nothing here links this value to com_no; each is stored exactly as it is set.
                if ((this.original_com_noField.Equals(value) != true)) {
                    this.original_com_noField = value;
                    this.RaisePropertyChanged("original_com_no");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string supcust_no {
            get {
                return this.supcust_noField;
            }
            set {
                if ((object.ReferenceEquals(this.supcust_noField, value) != true)) {
                    this.supcust_noField = value;
                    this.RaisePropertyChanged("supcust_no");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal trans_amt {
            get {
                return this.trans_amtField;
            }
            set {
                // No code derives this from trans_price and trans_qty. For example, setting
                // trans_qty to 3 leaves trans_amt as it was, so a caller that changes one must
                // update the others itself.
                if ((this.trans_amtField.Equals(value) != true)) {
                    this.trans_amtField = value;
                    this.RaisePropertyChanged("trans_amt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime trans_date {
            get {
                return this.trans_dateField;
            }
            set {
                // As with com_date, values that differ only in Kind count as equal.
                if ((this.trans_dateField.Equals(value) != true)) {
                    this.trans_dateField = value;
                    this.RaisePropertyChanged("trans_date");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal trans_price {
            get {
                return this.trans_priceField;
            }
            set {
                if ((this.trans_priceField.Equals(value) != true)) {
                    this.trans_priceField = value;
                    this.RaisePropertyChanged("trans_price");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal trans_qty {
            get {
                return this.trans_qtyField;
            }
            set {
                // A change here raises only "trans_qty", never a notification for any other
                // property.
                if ((this.trans_qtyField.Equals(value) != true)) {
                    this.trans_qtyField = value;
                    this.RaisePropertyChanged("trans_qty");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string trans_type {
            get {
                return this.trans_typeField;
            }
            set {
                if ((object.ReferenceEquals(this.trans_typeField, value) != true)) {
                    this.trans_typeField = value;
                    this.RaisePropertyChanged("trans_type");
                }
            }
        }
        
        /// <summary>
        /// Handlers run synchronously on the thread that calls the setter. During deserialization
        /// the setters run before anyone can subscribe, so nothing is raised then.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Protected, so a subclass can announce changes to its own properties through the same
        /// event.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            // Copying the delegate into a local first means a handler removed on another thread
            // between the null check and the call cannot cause a null invocation.
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                // The field has already been updated, so an exception thrown by a handler escapes
                // the setter but leaves the new value in place.
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
