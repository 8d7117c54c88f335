// The asynchronous-call types of the ThirdWebservice SOAP client (the card system at
// www.mirolin.com) that its generated pieces name: the XxxCompleted events, their delegates and
// event-argument classes (the 13 argument classes in Ixdenex/MiddleWare/wsCardSvc.cs get only their
// constructor here), and the SecurityHeader SOAP header, in the shape wsdl.exe gives them.
namespace Ixdenex.MiddleWare.Service
{
    public partial class ThirdWebservice
    {
        public event ChangeCardCompletedEventHandler ChangeCardCompleted;
        public event ChangeMobileNoCompletedEventHandler ChangeMobileNoCompleted;
        public event ChangePayPasswordCompletedEventHandler ChangePayPasswordCompleted;
        public event DeleteAccDepCompletedEventHandler DeleteAccDepCompleted;
        public event DeleteParamCodeCompletedEventHandler DeleteParamCodeCompleted;
        public event FixCardCompletedEventHandler FixCardCompleted;
        public event FreeLossCompletedEventHandler FreeLossCompleted;
        public event FreezeCompletedEventHandler FreezeCompleted;
        public event GetAccBankCardNoCompletedEventHandler GetAccBankCardNoCompleted;
        public event GetAccInfoCompletedEventHandler GetAccInfoCompleted;
        public event GetAccInfoForXmlCompletedEventHandler GetAccInfoForXmlCompleted;
        public event GetAccPictureCompletedEventHandler GetAccPictureCompleted;
        public event GetAccPictureVersionCompletedEventHandler GetAccPictureVersionCompleted;
        public event GetAccPicturesCompletedEventHandler GetAccPicturesCompleted;
        public event GetAccStatusCompletedEventHandler GetAccStatusCompleted;
        public event GetAllPlateInfoCompletedEventHandler GetAllPlateInfoCompleted;
        public event GetAreaInfoCompletedEventHandler GetAreaInfoCompleted;
        public event GetAreaParamCompletedEventHandler GetAreaParamCompleted;
        public event GetBaseAccInfosCompletedEventHandler GetBaseAccInfosCompleted;
        public event GetBaseAccInfosForXmlCompletedEventHandler GetBaseAccInfosForXmlCompleted;
        public event GetCompleteAccInfosCompletedEventHandler GetCompleteAccInfosCompleted;
        public event GetParamTypeCompletedEventHandler GetParamTypeCompleted;
        public event GetParamTypeForXmlCompletedEventHandler GetParamTypeForXmlCompleted;
        public event GetParmCodeCompletedEventHandler GetParmCodeCompleted;
        public event GetParmCodeForXmlCompletedEventHandler GetParmCodeForXmlCompleted;
        public event GetParmCodeVersionCompletedEventHandler GetParmCodeVersionCompleted;
        public event GetPaymentBooksAllCompletedEventHandler GetPaymentBooksAllCompleted;
        public event GetPlateInfoCompletedEventHandler GetPlateInfoCompleted;
        public event GetStanumCompletedEventHandler GetStanumCompleted;
        public event GetSystemParamCompletedEventHandler GetSystemParamCompleted;
        public event GetSystemParamForXmlCompletedEventHandler GetSystemParamForXmlCompleted;
        public event GetSystemParamVersionCompletedEventHandler GetSystemParamVersionCompleted;
        public event PaymentAPeriodCompletedEventHandler PaymentAPeriodCompleted;
        public event PaymentBPeriodCompletedEventHandler PaymentBPeriodCompleted;
        public event PaymentPasswordChangeCompletedEventHandler PaymentPasswordChangeCompleted;
        public event QueryPasswordChangeCompletedEventHandler QueryPasswordChangeCompleted;
        public event ReportLossCompletedEventHandler ReportLossCompleted;
        public event ThirdPayCheckAccountCompletedEventHandler ThirdPayCheckAccountCompleted;
        public event ThirdPayCheckUserIdCompletedEventHandler ThirdPayCheckUserIdCompleted;
        public event ThirdPayCorrectCompletedEventHandler ThirdPayCorrectCompleted;
        public event ThirdPayQRcodePayCompletedEventHandler ThirdPayQRcodePayCompleted;
        public event ThirdPayQueryAccountCompletedEventHandler ThirdPayQueryAccountCompleted;
        public event UnFreezeCompletedEventHandler UnFreezeCompleted;
        public event UpdateAccDepCompletedEventHandler UpdateAccDepCompleted;
        public event UpdateParamCodeCompletedEventHandler UpdateParamCodeCompleted;
        public event UploadAccDepCompletedEventHandler UploadAccDepCompleted;
        public event UploadParamCodeCompletedEventHandler UploadParamCodeCompleted;
        public event UploadParamTypeCompletedEventHandler UploadParamTypeCompleted;
        public event ValidatePayPasswordCompletedEventHandler ValidatePayPasswordCompleted;
        public event ValidateQueryPasswordCompletedEventHandler ValidateQueryPasswordCompleted;
    }
}

namespace Ixdenex.MiddleWare
{
    /// <summary>The SOAP header that SignIn's values are sent back in on every later call.</summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.mirolin.com/")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.mirolin.com/", IsNullable = false)]
    public class SecurityHeader : System.Web.Services.Protocols.SoapHeader
    {
        public int ThirdType;
        public int Secret1;
        public string Secret2;
    }

    public delegate void AddAccDoorConfigCompletedEventHandler(object sender, AddAccDoorConfigCompletedEventArgs e);
    public delegate void AntiPaymentCompletedEventHandler(object sender, AntiPaymentCompletedEventArgs e);
    public delegate void AntiPaymentACompletedEventHandler(object sender, AntiPaymentACompletedEventArgs e);
    public delegate void AntiPaymentBCompletedEventHandler(object sender, AntiPaymentBCompletedEventArgs e);
    public delegate void CPGetChargeEventsCompletedEventHandler(object sender, CPGetChargeEventsCompletedEventArgs e);
    public delegate void CPGetSingleChargeDetailsCompletedEventHandler(object sender, CPGetSingleChargeDetailsCompletedEventArgs e);
    public delegate void CPModifyChargeEventStateCompletedEventHandler(object sender, CPModifyChargeEventStateCompletedEventArgs e);
    public delegate void CPPersonalRecordsCompletedEventHandler(object sender, CPPersonalRecordsCompletedEventArgs e);
    public delegate void ChangeCardCompletedEventHandler(object sender, ChangeCardCompletedEventArgs e);
    public delegate void ChangeMobileNoCompletedEventHandler(object sender, ChangeMobileNoCompletedEventArgs e);
    public delegate void ChangePayPasswordCompletedEventHandler(object sender, ChangePayPasswordCompletedEventArgs e);
    public delegate void ChangeQueryPasswordCompletedEventHandler(object sender, ChangeQueryPasswordCompletedEventArgs e);
    public delegate void CheckEquipCardCompletedEventHandler(object sender, CheckEquipCardCompletedEventArgs e);
    public delegate void CpGetAreaInfoListCompletedEventHandler(object sender, CpGetAreaInfoListCompletedEventArgs e);
    public delegate void CpGetChargePileInfoListCompletedEventHandler(object sender, CpGetChargePileInfoListCompletedEventArgs e);
    public delegate void DeleteAccDepCompletedEventHandler(object sender, DeleteAccDepCompletedEventArgs e);
    public delegate void DeleteAccPicCompletedEventHandler(object sender, DeleteAccPicCompletedEventArgs e);
    public delegate void DeleteParamCodeCompletedEventHandler(object sender, DeleteParamCodeCompletedEventArgs e);
    public delegate void DepositCompletedEventHandler(object sender, DepositCompletedEventArgs e);
    public delegate void DepositACompletedEventHandler(object sender, DepositACompletedEventArgs e);
    public delegate void EntranceAuthorityCompletedEventHandler(object sender, EntranceAuthorityCompletedEventArgs e);
    public delegate void EquipCardCompletedEventHandler(object sender, EquipCardCompletedEventArgs e);
    public delegate void ExchangeAccMonCompletedEventHandler(object sender, ExchangeAccMonCompletedEventArgs e);
    public delegate void FixCardCompletedEventHandler(object sender, FixCardCompletedEventArgs e);
    public delegate void FreeLossCompletedEventHandler(object sender, FreeLossCompletedEventArgs e);
    public delegate void FreezeCompletedEventHandler(object sender, FreezeCompletedEventArgs e);
    public delegate void GetAccAreaParamVersionCompletedEventHandler(object sender, GetAccAreaParamVersionCompletedEventArgs e);
    public delegate void GetAccBankCardNoCompletedEventHandler(object sender, GetAccBankCardNoCompletedEventArgs e);
    public delegate void GetAccClassCompletedEventHandler(object sender, GetAccClassCompletedEventArgs e);
    public delegate void GetAccClassForXmlCompletedEventHandler(object sender, GetAccClassForXmlCompletedEventArgs e);
    public delegate void GetAccClassVersionCompletedEventHandler(object sender, GetAccClassVersionCompletedEventArgs e);
    public delegate void GetAccDBMoneyCompletedEventHandler(object sender, GetAccDBMoneyCompletedEventArgs e);
    public delegate void GetAccDBMoneyAllCompletedEventHandler(object sender, GetAccDBMoneyAllCompletedEventArgs e);
    public delegate void GetAccDepartmentCompletedEventHandler(object sender, GetAccDepartmentCompletedEventArgs e);
    public delegate void GetAccDepartmentForXmlCompletedEventHandler(object sender, GetAccDepartmentForXmlCompletedEventArgs e);
    public delegate void GetAccDepartmentVersionCompletedEventHandler(object sender, GetAccDepartmentVersionCompletedEventArgs e);
    public delegate void GetAccEWalletCompletedEventHandler(object sender, GetAccEWalletCompletedEventArgs e);
    public delegate void GetAccInfoCompletedEventHandler(object sender, GetAccInfoCompletedEventArgs e);
    public delegate void GetAccInfoForXmlCompletedEventHandler(object sender, GetAccInfoForXmlCompletedEventArgs e);
    public delegate void GetAccInfoVersionCompletedEventHandler(object sender, GetAccInfoVersionCompletedEventArgs e);
    public delegate void GetAccPictureCompletedEventHandler(object sender, GetAccPictureCompletedEventArgs e);
    public delegate void GetAccPictureVersionCompletedEventHandler(object sender, GetAccPictureVersionCompletedEventArgs e);
    public delegate void GetAccPicturesCompletedEventHandler(object sender, GetAccPicturesCompletedEventArgs e);
    public delegate void GetAccStatusCompletedEventHandler(object sender, GetAccStatusCompletedEventArgs e);
    public delegate void GetAllPlateInfoCompletedEventHandler(object sender, GetAllPlateInfoCompletedEventArgs e);
    public delegate void GetAreaInfoCompletedEventHandler(object sender, GetAreaInfoCompletedEventArgs e);
    public delegate void GetAreaParamCompletedEventHandler(object sender, GetAreaParamCompletedEventArgs e);
    public delegate void GetAreaParamForXmlCompletedEventHandler(object sender, GetAreaParamForXmlCompletedEventArgs e);
    public delegate void GetBaseAccInfosCompletedEventHandler(object sender, GetBaseAccInfosCompletedEventArgs e);
    public delegate void GetBaseAccInfosForXmlCompletedEventHandler(object sender, GetBaseAccInfosForXmlCompletedEventArgs e);
    public delegate void GetBlackListChgCompletedEventHandler(object sender, GetBlackListChgCompletedEventArgs e);
    public delegate void GetBlackListChgForXmlCompletedEventHandler(object sender, GetBlackListChgForXmlCompletedEventArgs e);
    public delegate void GetBlackListChgVersionCompletedEventHandler(object sender, GetBlackListChgVersionCompletedEventArgs e);
    public delegate void GetCardCodeCompletedEventHandler(object sender, GetCardCodeCompletedEventArgs e);
    public delegate void GetClsDataCompletedEventHandler(object sender, GetClsDataCompletedEventArgs e);
    public delegate void GetCompleteAccInfosCompletedEventHandler(object sender, GetCompleteAccInfosCompletedEventArgs e);
    public delegate void GetCompleteAccInfosForXmlCompletedEventHandler(object sender, GetCompleteAccInfosForXmlCompletedEventArgs e);
    public delegate void GetDbCardMoneyCompletedEventHandler(object sender, GetDbCardMoneyCompletedEventArgs e);
    public delegate void GetDealerQRCodeCompletedEventHandler(object sender, GetDealerQRCodeCompletedEventArgs e);
    public delegate void GetDoorConfigCompletedEventHandler(object sender, GetDoorConfigCompletedEventArgs e);
    public delegate void GetDoorRecordEventCompletedEventHandler(object sender, GetDoorRecordEventCompletedEventArgs e);
    public delegate void GetEWalletCompletedEventHandler(object sender, GetEWalletCompletedEventArgs e);
    public delegate void GetErrTxtCompletedEventHandler(object sender, GetErrTxtCompletedEventArgs e);
    public delegate void GetParamTypeCompletedEventHandler(object sender, GetParamTypeCompletedEventArgs e);
    public delegate void GetParamTypeForXmlCompletedEventHandler(object sender, GetParamTypeForXmlCompletedEventArgs e);
    public delegate void GetParameterCompletedEventHandler(object sender, GetParameterCompletedEventArgs e);
    public delegate void GetParmCodeCompletedEventHandler(object sender, GetParmCodeCompletedEventArgs e);
    public delegate void GetParmCodeForXmlCompletedEventHandler(object sender, GetParmCodeForXmlCompletedEventArgs e);
    public delegate void GetParmCodeVersionCompletedEventHandler(object sender, GetParmCodeVersionCompletedEventArgs e);
    public delegate void GetPaymentBooksCompletedEventHandler(object sender, GetPaymentBooksCompletedEventArgs e);
    public delegate void GetPaymentBooksAllCompletedEventHandler(object sender, GetPaymentBooksAllCompletedEventArgs e);
    public delegate void GetPaymentBooksForXmlCompletedEventHandler(object sender, GetPaymentBooksForXmlCompletedEventArgs e);
    public delegate void GetPerInfoCompletedEventHandler(object sender, GetPerInfoCompletedEventArgs e);
    public delegate void GetPlateInfoCompletedEventHandler(object sender, GetPlateInfoCompletedEventArgs e);
    public delegate void GetQRCodeCompletedEventHandler(object sender, GetQRCodeCompletedEventArgs e);
    public delegate void GetServiceTimeCompletedEventHandler(object sender, GetServiceTimeCompletedEventArgs e);
    public delegate void GetStanumCompletedEventHandler(object sender, GetStanumCompletedEventArgs e);
    public delegate void GetSystemParamCompletedEventHandler(object sender, GetSystemParamCompletedEventArgs e);
    public delegate void GetSystemParamForXmlCompletedEventHandler(object sender, GetSystemParamForXmlCompletedEventArgs e);
    public delegate void GetSystemParamVersionCompletedEventHandler(object sender, GetSystemParamVersionCompletedEventArgs e);
    public delegate void GrantSubsidyCompletedEventHandler(object sender, GrantSubsidyCompletedEventArgs e);
    public delegate void InsetPreCardCompletedEventHandler(object sender, InsetPreCardCompletedEventArgs e);
    public delegate void PaymentCompletedEventHandler(object sender, PaymentCompletedEventArgs e);
    public delegate void PaymentACompletedEventHandler(object sender, PaymentACompletedEventArgs e);
    public delegate void PaymentAPeriodCompletedEventHandler(object sender, PaymentAPeriodCompletedEventArgs e);
    public delegate void PaymentBCompletedEventHandler(object sender, PaymentBCompletedEventArgs e);
    public delegate void PaymentBPeriodCompletedEventHandler(object sender, PaymentBPeriodCompletedEventArgs e);
    public delegate void PaymentPasswordChangeCompletedEventHandler(object sender, PaymentPasswordChangeCompletedEventArgs e);
    public delegate void QueryOrderByQRCodeCompletedEventHandler(object sender, QueryOrderByQRCodeCompletedEventArgs e);
    public delegate void QueryPasswordChangeCompletedEventHandler(object sender, QueryPasswordChangeCompletedEventArgs e);
    public delegate void RecallCardCompletedEventHandler(object sender, RecallCardCompletedEventArgs e);
    public delegate void RecallNoCardCompletedEventHandler(object sender, RecallNoCardCompletedEventArgs e);
    public delegate void RemoteOpenDoorCompletedEventHandler(object sender, RemoteOpenDoorCompletedEventArgs e);
    public delegate void ReportLossCompletedEventHandler(object sender, ReportLossCompletedEventArgs e);
    public delegate void SignInCompletedEventHandler(object sender, SignInCompletedEventArgs e);
    public delegate void ThirdPayCheckAccountCompletedEventHandler(object sender, ThirdPayCheckAccountCompletedEventArgs e);
    public delegate void ThirdPayCheckUserIdCompletedEventHandler(object sender, ThirdPayCheckUserIdCompletedEventArgs e);
    public delegate void ThirdPayCorrectCompletedEventHandler(object sender, ThirdPayCorrectCompletedEventArgs e);
    public delegate void ThirdPayQRcodePayCompletedEventHandler(object sender, ThirdPayQRcodePayCompletedEventArgs e);
    public delegate void ThirdPayQueryAccountCompletedEventHandler(object sender, ThirdPayQueryAccountCompletedEventArgs e);
    public delegate void UnFreezeCompletedEventHandler(object sender, UnFreezeCompletedEventArgs e);
    public delegate void UpLoadNonDealPaymentBooksCompletedEventHandler(object sender, UpLoadNonDealPaymentBooksCompletedEventArgs e);
    public delegate void UpdateAccDepCompletedEventHandler(object sender, UpdateAccDepCompletedEventArgs e);
    public delegate void UpdateParamCodeCompletedEventHandler(object sender, UpdateParamCodeCompletedEventArgs e);
    public delegate void UploadAccClassCompletedEventHandler(object sender, UploadAccClassCompletedEventArgs e);
    public delegate void UploadAccDepCompletedEventHandler(object sender, UploadAccDepCompletedEventArgs e);
    public delegate void UploadAccInfoCompletedEventHandler(object sender, UploadAccInfoCompletedEventArgs e);
    public delegate void UploadAccPicCompletedEventHandler(object sender, UploadAccPicCompletedEventArgs e);
    public delegate void UploadAreaCompletedEventHandler(object sender, UploadAreaCompletedEventArgs e);
    public delegate void UploadParamCodeCompletedEventHandler(object sender, UploadParamCodeCompletedEventArgs e);
    public delegate void UploadParamTypeCompletedEventHandler(object sender, UploadParamTypeCompletedEventArgs e);
    public delegate void ValidatePayPasswordCompletedEventHandler(object sender, ValidatePayPasswordCompletedEventArgs e);
    public delegate void ValidateQueryPasswordCompletedEventHandler(object sender, ValidateQueryPasswordCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class AddAccDoorConfigCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal AddAccDoorConfigCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class AntiPaymentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal AntiPaymentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public uint nStaSID { get { this.RaiseExceptionIfNecessary(); return ((uint)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class AntiPaymentACompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal AntiPaymentACompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public uint nStaSID { get { this.RaiseExceptionIfNecessary(); return ((uint)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class AntiPaymentBCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal AntiPaymentBCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public uint nStaSID { get { this.RaiseExceptionIfNecessary(); return ((uint)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class CPGetChargeEventsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal CPGetChargeEventsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class CPGetSingleChargeDetailsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal CPGetSingleChargeDetailsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class CPModifyChargeEventStateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal CPModifyChargeEventStateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class CPPersonalRecordsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal CPPersonalRecordsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string strCount { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
        public string result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[2])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class ChangeCardCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal ChangeCardCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string dataInfo { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
        public string WalletData { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[2])); } }
    }

    public partial class ChangeMobileNoCompletedEventArgs
    {
        private object[] results;

        internal ChangeMobileNoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }

    public partial class ChangePayPasswordCompletedEventArgs
    {
        private object[] results;

        internal ChangePayPasswordCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }

    public partial class ChangeQueryPasswordCompletedEventArgs
    {
        private object[] results;

        internal ChangeQueryPasswordCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class CheckEquipCardCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal CheckEquipCardCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class CpGetAreaInfoListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal CpGetAreaInfoListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class CpGetChargePileInfoListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal CpGetChargePileInfoListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class DeleteAccDepCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal DeleteAccDepCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public partial class DeleteAccPicCompletedEventArgs
    {
        private object[] results;

        internal DeleteAccPicCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class DeleteParamCodeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal DeleteParamCodeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class DepositCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal DepositCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public uint nStaSID { get { this.RaiseExceptionIfNecessary(); return ((uint)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class DepositACompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal DepositACompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public uint nStaSID { get { this.RaiseExceptionIfNecessary(); return ((uint)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class EntranceAuthorityCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal EntranceAuthorityCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class EquipCardCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal EquipCardCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class ExchangeAccMonCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal ExchangeAccMonCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class FixCardCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal FixCardCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string dataInfo { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
        public string WalletData { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[2])); } }
    }

    public partial class FreeLossCompletedEventArgs
    {
        private object[] results;

        internal FreeLossCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }

    public partial class FreezeCompletedEventArgs
    {
        private object[] results;

        internal FreezeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetAccAreaParamVersionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetAccAreaParamVersionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public int Version { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetAccBankCardNoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetAccBankCardNoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string sBankCardNo { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetAccClassCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetAccClassCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string Data { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetAccClassForXmlCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetAccClassForXmlCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string Data { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetAccClassVersionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetAccClassVersionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public int Version { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetAccDBMoneyCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetAccDBMoneyCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public int nMoney { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetAccDBMoneyAllCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetAccDBMoneyAllCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string sMoney { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetAccDepartmentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetAccDepartmentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string Data { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetAccDepartmentForXmlCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetAccDepartmentForXmlCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string Data { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetAccDepartmentVersionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetAccDepartmentVersionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public int Version { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetAccEWalletCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetAccEWalletCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string sAccEWallet { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetAccInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetAccInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string Data { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetAccInfoForXmlCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetAccInfoForXmlCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string Data { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetAccInfoVersionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetAccInfoVersionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public int Version { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetAccPictureCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetAccPictureCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public byte[] Data { get { this.RaiseExceptionIfNecessary(); return ((byte[])(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetAccPictureVersionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetAccPictureVersionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public int Version { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetAccPicturesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetAccPicturesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public byte[] Data { get { this.RaiseExceptionIfNecessary(); return ((byte[])(this.results[1])); } }
        public int nCurrVersion { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[2])); } }
    }

    public partial class GetAccStatusCompletedEventArgs
    {
        private object[] results;

        internal GetAccStatusCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetAllPlateInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetAllPlateInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string dsJson { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetAreaInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetAreaInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string Data { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetAreaParamCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetAreaParamCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string Data { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetAreaParamForXmlCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetAreaParamForXmlCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string Data { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetBaseAccInfosCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetBaseAccInfosCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string Data { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
        public int nCurrVersion { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[2])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetBaseAccInfosForXmlCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetBaseAccInfosForXmlCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string Data { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
        public int nCurrVersion { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[2])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetBlackListChgCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetBlackListChgCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string Data { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetBlackListChgForXmlCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetBlackListChgForXmlCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string Data { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetBlackListChgVersionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetBlackListChgVersionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public int Version { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetCardCodeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetCardCodeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string CardCode { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetClsDataCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetClsDataCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string Data { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetCompleteAccInfosCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetCompleteAccInfosCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string Data { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
        public int nCurrVersion { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[2])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetCompleteAccInfosForXmlCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetCompleteAccInfosForXmlCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string Data { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
        public int nCurrVersion { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[2])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetDbCardMoneyCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetDbCardMoneyCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public decimal DbMoney { get { this.RaiseExceptionIfNecessary(); return ((decimal)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetDealerQRCodeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetDealerQRCodeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string sQRCode { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetDoorConfigCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetDoorConfigCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string sDoorsData { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetDoorRecordEventCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetDoorRecordEventCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public int nRecordCount { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[1])); } }
        public string sDoorRecords { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[2])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetEWalletCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetEWalletCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string sEWalletPara { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetErrTxtCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetErrTxtCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string sErrTxt { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetParamTypeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetParamTypeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string Data { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetParamTypeForXmlCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetParamTypeForXmlCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string Data { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetParameterCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetParameterCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public int nAgentSerialNo { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[1])); } }
        public int nClientSerialNo { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[2])); } }
        public string sClientNO { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[3])); } }
        public short nBaseInfoSecNum { get { this.RaiseExceptionIfNecessary(); return ((short)(this.results[4])); } }
        public short nExtendInfoSecNum { get { this.RaiseExceptionIfNecessary(); return ((short)(this.results[5])); } }
        public int nCardMode { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[6])); } }
        public int nSIMPASSType { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[7])); } }
        public int nUIMPASSType { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[8])); } }
        public string sRFSimMainKey { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[9])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetParmCodeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetParmCodeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string Data { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetParmCodeForXmlCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetParmCodeForXmlCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string Data { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetParmCodeVersionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetParmCodeVersionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public int Version { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetPaymentBooksCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetPaymentBooksCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string Data { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetPaymentBooksAllCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetPaymentBooksAllCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string Data { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
        public int tCnt { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[2])); } }
        public int lRecId { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[3])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetPaymentBooksForXmlCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetPaymentBooksForXmlCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string Data { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetPerInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetPerInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string sJsonData { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetPlateInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetPlateInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string Data { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
        public int reVersion { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[2])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetQRCodeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetQRCodeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string sQRCode { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetServiceTimeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetServiceTimeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public System.DateTime nDt { get { this.RaiseExceptionIfNecessary(); return ((System.DateTime)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetStanumCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetStanumCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string dsJson { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetSystemParamCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetSystemParamCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string Data { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetSystemParamForXmlCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetSystemParamForXmlCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string Data { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GetSystemParamVersionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetSystemParamVersionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public int Version { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class GrantSubsidyCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal GrantSubsidyCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class InsetPreCardCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal InsetPreCardCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public int nAccNum { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[1])); } }
        public string sPwd { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[2])); } }
        public int nDepNo { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[3])); } }
        public int nClsNo { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[4])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class PaymentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal PaymentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public uint nStaSID { get { this.RaiseExceptionIfNecessary(); return ((uint)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class PaymentACompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal PaymentACompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public uint nStaSID { get { this.RaiseExceptionIfNecessary(); return ((uint)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class PaymentAPeriodCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal PaymentAPeriodCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public uint nStaSID { get { this.RaiseExceptionIfNecessary(); return ((uint)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class PaymentBCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal PaymentBCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public uint nStaSID { get { this.RaiseExceptionIfNecessary(); return ((uint)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class PaymentBPeriodCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal PaymentBPeriodCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public uint nStaSID { get { this.RaiseExceptionIfNecessary(); return ((uint)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class PaymentPasswordChangeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal PaymentPasswordChangeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class QueryOrderByQRCodeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal QueryOrderByQRCodeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string sJsonData { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class QueryPasswordChangeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal QueryPasswordChangeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class RecallCardCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal RecallCardCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public decimal dMoneyOut { get { this.RaiseExceptionIfNecessary(); return ((decimal)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class RecallNoCardCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal RecallNoCardCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class RemoteOpenDoorCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal RemoteOpenDoorCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public partial class ReportLossCompletedEventArgs
    {
        private object[] results;

        internal ReportLossCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }

    public partial class SignInCompletedEventArgs
    {
        private object[] results;

        internal SignInCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class ThirdPayCheckAccountCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal ThirdPayCheckAccountCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class ThirdPayCheckUserIdCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal ThirdPayCheckUserIdCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string Data { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class ThirdPayCorrectCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal ThirdPayCorrectCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public long nOutTransRecID { get { this.RaiseExceptionIfNecessary(); return ((long)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class ThirdPayQRcodePayCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal ThirdPayQRcodePayCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string sTransRecId { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class ThirdPayQueryAccountCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal ThirdPayQueryAccountCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public string Data { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[1])); } }
    }

    public partial class UnFreezeCompletedEventArgs
    {
        private object[] results;

        internal UnFreezeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class UpLoadNonDealPaymentBooksCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal UpLoadNonDealPaymentBooksCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class UpdateAccDepCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal UpdateAccDepCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class UpdateParamCodeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal UpdateParamCodeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class UploadAccClassCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal UploadAccClassCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class UploadAccDepCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal UploadAccDepCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public int nDepNum { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class UploadAccInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal UploadAccInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public int nAccNum { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[1])); } }
    }

    public partial class UploadAccPicCompletedEventArgs
    {
        private object[] results;

        internal UploadAccPicCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class UploadAreaCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal UploadAreaCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class UploadParamCodeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal UploadParamCodeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
        public int nParamNum { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[1])); } }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public partial class UploadParamTypeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal UploadParamTypeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public partial class ValidatePayPasswordCompletedEventArgs
    {
        private object[] results;

        internal ValidatePayPasswordCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }

    public partial class ValidateQueryPasswordCompletedEventArgs
    {
        private object[] results;

        internal ValidateQueryPasswordCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }
}
