namespace Ixdenex.MiddleWare.UI.ServiceReference1 {
    using System.Runtime.Serialization;
    using System;
    using System.ComponentModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="W82SaveCardInfo", Namespace="http://schemas.datacontract.org/2004/07/Tiger.MiddleWare.Models")]
    public struct W82SaveCardInfo : System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AcceptMessageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AccountNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AddAmountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime BirthdayField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BirthdayTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BirthdayYLField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CardNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CardNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CardTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CreateBranchField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime CreateDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CreateIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CreateShoptypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime EndDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IncomeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal InitAmountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string InterestsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime LastDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LastUpgradeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MessageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MobileField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal Num1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal Num2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal Num3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime OperDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OperIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Other1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Other2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Other3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal PaidAmountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ParentVipField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PassWordField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal ResidualAmountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal ResidualIntegralField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SalesManNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime StartDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool StateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal SumTotalIntegralField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VehicleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VipAddressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal VipAdjustIntegralField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal VipConsAmountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal VipConsCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VipEmailField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VipIDNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VipRegionNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VipSexField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VipStatusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal VipTaxField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VipTelphoneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VipZipField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string WorkspaceField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AcceptMessage {
            get {
                return this.AcceptMessageField;
            }
            set {
                if ((object.ReferenceEquals(this.AcceptMessageField, value) != true)) {
                    this.AcceptMessageField = value;
                    this.RaisePropertyChanged("AcceptMessage");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AccountNo {
            get {
                return this.AccountNoField;
            }
            set {
                if ((object.ReferenceEquals(this.AccountNoField, value) != true)) {
                    this.AccountNoField = value;
                    this.RaisePropertyChanged("AccountNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AddAmount {
            get {
                return this.AddAmountField;
            }
            set {
                if ((object.ReferenceEquals(this.AddAmountField, value) != true)) {
                    this.AddAmountField = value;
                    this.RaisePropertyChanged("AddAmount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime Birthday {
            get {
                return this.BirthdayField;
            }
            set {
                if ((this.BirthdayField.Equals(value) != true)) {
                    this.BirthdayField = value;
                    this.RaisePropertyChanged("Birthday");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BirthdayType {
            get {
                return this.BirthdayTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.BirthdayTypeField, value) != true)) {
                    this.BirthdayTypeField = value;
                    this.RaisePropertyChanged("BirthdayType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BirthdayYL {
            get {
                return this.BirthdayYLField;
            }
            set {
                if ((object.ReferenceEquals(this.BirthdayYLField, value) != true)) {
                    this.BirthdayYLField = value;
                    this.RaisePropertyChanged("BirthdayYL");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CardName {
            get {
                return this.CardNameField;
            }
            set {
                if ((object.ReferenceEquals(this.CardNameField, value) != true)) {
                    this.CardNameField = value;
                    this.RaisePropertyChanged("CardName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CardNo {
            get {
                return this.CardNoField;
            }
            set {
                if ((object.ReferenceEquals(this.CardNoField, value) != true)) {
                    this.CardNoField = value;
                    this.RaisePropertyChanged("CardNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CardType {
            get {
                return this.CardTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.CardTypeField, value) != true)) {
                    this.CardTypeField = value;
                    this.RaisePropertyChanged("CardType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CreateBranch {
            get {
                return this.CreateBranchField;
            }
            set {
                if ((object.ReferenceEquals(this.CreateBranchField, value) != true)) {
                    this.CreateBranchField = value;
                    this.RaisePropertyChanged("CreateBranch");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime CreateDate {
            get {
                return this.CreateDateField;
            }
            set {
                if ((this.CreateDateField.Equals(value) != true)) {
                    this.CreateDateField = value;
                    this.RaisePropertyChanged("CreateDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CreateID {
            get {
                return this.CreateIDField;
            }
            set {
                if ((object.ReferenceEquals(this.CreateIDField, value) != true)) {
                    this.CreateIDField = value;
                    this.RaisePropertyChanged("CreateID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CreateShoptype {
            get {
                return this.CreateShoptypeField;
            }
            set {
                if ((object.ReferenceEquals(this.CreateShoptypeField, value) != true)) {
                    this.CreateShoptypeField = value;
                    this.RaisePropertyChanged("CreateShoptype");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime EndDate {
            get {
                return this.EndDateField;
            }
            set {
                if ((this.EndDateField.Equals(value) != true)) {
                    this.EndDateField = value;
                    this.RaisePropertyChanged("EndDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Income {
            get {
                return this.IncomeField;
            }
            set {
                if ((object.ReferenceEquals(this.IncomeField, value) != true)) {
                    this.IncomeField = value;
                    this.RaisePropertyChanged("Income");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal InitAmount {
            get {
                return this.InitAmountField;
            }
            set {
                if ((this.InitAmountField.Equals(value) != true)) {
                    this.InitAmountField = value;
                    this.RaisePropertyChanged("InitAmount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Interests {
            get {
                return this.InterestsField;
            }
            set {
                if ((object.ReferenceEquals(this.InterestsField, value) != true)) {
                    this.InterestsField = value;
                    this.RaisePropertyChanged("Interests");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime LastDate {
            get {
                return this.LastDateField;
            }
            set {
                if ((this.LastDateField.Equals(value) != true)) {
                    this.LastDateField = value;
                    this.RaisePropertyChanged("LastDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LastUpgrade {
            get {
                return this.LastUpgradeField;
            }
            set {
                if ((object.ReferenceEquals(this.LastUpgradeField, value) != true)) {
                    this.LastUpgradeField = value;
                    this.RaisePropertyChanged("LastUpgrade");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Message {
            get {
                return this.MessageField;
            }
            set {
                if ((object.ReferenceEquals(this.MessageField, value) != true)) {
                    this.MessageField = value;
                    this.RaisePropertyChanged("Message");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Mobile {
            get {
                return this.MobileField;
            }
            set {
                if ((object.ReferenceEquals(this.MobileField, value) != true)) {
                    this.MobileField = value;
                    this.RaisePropertyChanged("Mobile");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal Num1 {
            get {
                return this.Num1Field;
            }
            set {
                if ((this.Num1Field.Equals(value) != true)) {
                    this.Num1Field = value;
                    this.RaisePropertyChanged("Num1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal Num2 {
            get {
                return this.Num2Field;
            }
            set {
                if ((this.Num2Field.Equals(value) != true)) {
                    this.Num2Field = value;
                    this.RaisePropertyChanged("Num2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal Num3 {
            get {
                return this.Num3Field;
            }
            set {
                if ((this.Num3Field.Equals(value) != true)) {
                    this.Num3Field = value;
                    this.RaisePropertyChanged("Num3");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime OperDate {
            get {
                return this.OperDateField;
            }
            set {
                if ((this.OperDateField.Equals(value) != true)) {
                    this.OperDateField = value;
                    this.RaisePropertyChanged("OperDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OperID {
            get {
                return this.OperIDField;
            }
            set {
                if ((object.ReferenceEquals(this.OperIDField, value) != true)) {
                    this.OperIDField = value;
                    this.RaisePropertyChanged("OperID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Other1 {
            get {
                return this.Other1Field;
            }
            set {
                if ((object.ReferenceEquals(this.Other1Field, value) != true)) {
                    this.Other1Field = value;
                    this.RaisePropertyChanged("Other1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Other2 {
            get {
                return this.Other2Field;
            }
            set {
                if ((object.ReferenceEquals(this.Other2Field, value) != true)) {
                    this.Other2Field = value;
                    this.RaisePropertyChanged("Other2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Other3 {
            get {
                return this.Other3Field;
            }
            set {
                if ((object.ReferenceEquals(this.Other3Field, value) != true)) {
                    this.Other3Field = value;
                    this.RaisePropertyChanged("Other3");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PaidAmount {
            get {
                return this.PaidAmountField;
            }
            set {
                if ((this.PaidAmountField.Equals(value) != true)) {
                    this.PaidAmountField = value;
                    this.RaisePropertyChanged("PaidAmount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ParentVip {
            get {
                return this.ParentVipField;
            }
            set {
                if ((object.ReferenceEquals(this.ParentVipField, value) != true)) {
                    this.ParentVipField = value;
                    this.RaisePropertyChanged("ParentVip");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PassWord {
            get {
                return this.PassWordField;
            }
            set {
                if ((object.ReferenceEquals(this.PassWordField, value) != true)) {
                    this.PassWordField = value;
                    this.RaisePropertyChanged("PassWord");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal ResidualAmount {
            get {
                return this.ResidualAmountField;
            }
            set {
                if ((this.ResidualAmountField.Equals(value) != true)) {
                    this.ResidualAmountField = value;
                    this.RaisePropertyChanged("ResidualAmount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal ResidualIntegral {
            get {
                return this.ResidualIntegralField;
            }
            set {
                if ((this.ResidualIntegralField.Equals(value) != true)) {
                    this.ResidualIntegralField = value;
                    this.RaisePropertyChanged("ResidualIntegral");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SalesManNo {
            get {
                return this.SalesManNoField;
            }
            set {
                if ((object.ReferenceEquals(this.SalesManNoField, value) != true)) {
                    this.SalesManNoField = value;
                    this.RaisePropertyChanged("SalesManNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime StartDate {
            get {
                return this.StartDateField;
            }
            set {
                if ((this.StartDateField.Equals(value) != true)) {
                    this.StartDateField = value;
                    this.RaisePropertyChanged("StartDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool State {
            get {
                return this.StateField;
            }
            set {
                if ((this.StateField.Equals(value) != true)) {
                    this.StateField = value;
                    this.RaisePropertyChanged("State");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal SumTotalIntegral {
            get {
                return this.SumTotalIntegralField;
            }
            set {
                if ((this.SumTotalIntegralField.Equals(value) != true)) {
                    this.SumTotalIntegralField = value;
                    this.RaisePropertyChanged("SumTotalIntegral");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Vehicle {
            get {
                return this.VehicleField;
            }
            set {
                if ((object.ReferenceEquals(this.VehicleField, value) != true)) {
                    this.VehicleField = value;
                    this.RaisePropertyChanged("Vehicle");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VipAddress {
            get {
                return this.VipAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.VipAddressField, value) != true)) {
                    this.VipAddressField = value;
                    this.RaisePropertyChanged("VipAddress");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal VipAdjustIntegral {
            get {
                return this.VipAdjustIntegralField;
            }
            set {
                if ((this.VipAdjustIntegralField.Equals(value) != true)) {
                    this.VipAdjustIntegralField = value;
                    this.RaisePropertyChanged("VipAdjustIntegral");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal VipConsAmount {
            get {
                return this.VipConsAmountField;
            }
            set {
                if ((this.VipConsAmountField.Equals(value) != true)) {
                    this.VipConsAmountField = value;
                    this.RaisePropertyChanged("VipConsAmount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal VipConsCount {
            get {
                return this.VipConsCountField;
            }
            set {
                if ((this.VipConsCountField.Equals(value) != true)) {
                    this.VipConsCountField = value;
                    this.RaisePropertyChanged("VipConsCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VipEmail {
            get {
                return this.VipEmailField;
            }
            set {
                if ((object.ReferenceEquals(this.VipEmailField, value) != true)) {
                    this.VipEmailField = value;
                    this.RaisePropertyChanged("VipEmail");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VipIDNo {
            get {
                return this.VipIDNoField;
            }
            set {
                if ((object.ReferenceEquals(this.VipIDNoField, value) != true)) {
                    this.VipIDNoField = value;
                    this.RaisePropertyChanged("VipIDNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VipRegionNo {
            get {
                return this.VipRegionNoField;
            }
            set {
                if ((object.ReferenceEquals(this.VipRegionNoField, value) != true)) {
                    this.VipRegionNoField = value;
                    this.RaisePropertyChanged("VipRegionNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VipSex {
            get {
                return this.VipSexField;
            }
            set {
                if ((object.ReferenceEquals(this.VipSexField, value) != true)) {
                    this.VipSexField = value;
                    this.RaisePropertyChanged("VipSex");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VipStatus {
            get {
                return this.VipStatusField;
            }
            set {
                if ((object.ReferenceEquals(this.VipStatusField, value) != true)) {
                    this.VipStatusField = value;
                    this.RaisePropertyChanged("VipStatus");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal VipTax {
            get {
                return this.VipTaxField;
            }
            set {
                if ((this.VipTaxField.Equals(value) != true)) {
                    this.VipTaxField = value;
                    this.RaisePropertyChanged("VipTax");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VipTelphone {
            get {
                return this.VipTelphoneField;
            }
            set {
                if ((object.ReferenceEquals(this.VipTelphoneField, value) != true)) {
                    this.VipTelphoneField = value;
                    this.RaisePropertyChanged("VipTelphone");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VipZip {
            get {
                return this.VipZipField;
            }
            set {
                if ((object.ReferenceEquals(this.VipZipField, value) != true)) {
                    this.VipZipField = value;
                    this.RaisePropertyChanged("VipZip");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Workspace {
            get {
                return this.WorkspaceField;
            }
            set {
                if ((object.ReferenceEquals(this.WorkspaceField, value) != true)) {
                    this.WorkspaceField = value;
                    this.RaisePropertyChanged("Workspace");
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
