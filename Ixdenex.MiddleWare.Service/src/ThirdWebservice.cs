namespace Ixdenex.MiddleWare.Service {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ThirdWebserviceSoap", Namespace="http://www.mirolin.com/")]
    public partial class ThirdWebservice : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private SecurityHeader securityHeaderValueField;
        
        private System.Threading.SendOrPostCallback CPGetSingleChargeDetailsOperationCompleted;

        private System.Threading.SendOrPostCallback CPGetChargeEventsOperationCompleted;

        private System.Threading.SendOrPostCallback CPModifyChargeEventStateOperationCompleted;

        private System.Threading.SendOrPostCallback GetParameterOperationCompleted;

        private System.Threading.SendOrPostCallback GetEWalletOperationCompleted;

        private System.Threading.SendOrPostCallback GetAccEWalletOperationCompleted;

        private System.Threading.SendOrPostCallback GetServiceTimeOperationCompleted;

        private System.Threading.SendOrPostCallback InsetPreCardOperationCompleted;

        private System.Threading.SendOrPostCallback CheckEquipCardOperationCompleted;

        private System.Threading.SendOrPostCallback EquipCardOperationCompleted;

        private System.Threading.SendOrPostCallback GetClsDataOperationCompleted;

        private System.Threading.SendOrPostCallback GetCardCodeOperationCompleted;

        private System.Threading.SendOrPostCallback GetDbCardMoneyOperationCompleted;

        private System.Threading.SendOrPostCallback UpLoadNonDealPaymentBooksOperationCompleted;

        private System.Threading.SendOrPostCallback RecallCardOperationCompleted;

        private System.Threading.SendOrPostCallback RecallNoCardOperationCompleted;

        private System.Threading.SendOrPostCallback FixCardOperationCompleted;

        private System.Threading.SendOrPostCallback ChangeCardOperationCompleted;

        private System.Threading.SendOrPostCallback GetAreaInfoOperationCompleted;

        private System.Threading.SendOrPostCallback GetPaymentBooksAllOperationCompleted;

        private System.Threading.SendOrPostCallback QueryPasswordChangeOperationCompleted;

        private System.Threading.SendOrPostCallback PaymentPasswordChangeOperationCompleted;

        private System.Threading.SendOrPostCallback GetStanumOperationCompleted;

        private System.Threading.SendOrPostCallback GetAllPlateInfoOperationCompleted;

        private System.Threading.SendOrPostCallback GetPlateInfoOperationCompleted;

        private System.Threading.SendOrPostCallback PaymentAPeriodOperationCompleted;

        private System.Threading.SendOrPostCallback PaymentBPeriodOperationCompleted;

        private System.Threading.SendOrPostCallback ThirdPayCheckUserIdOperationCompleted;

        private System.Threading.SendOrPostCallback ThirdPayQRcodePayOperationCompleted;

        private System.Threading.SendOrPostCallback ThirdPayQueryAccountOperationCompleted;

        private System.Threading.SendOrPostCallback ThirdPayCheckAccountOperationCompleted;

        private System.Threading.SendOrPostCallback ThirdPayCorrectOperationCompleted;

        private System.Threading.SendOrPostCallback GetSystemParamOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSystemParamForXmlOperationCompleted;

        private System.Threading.SendOrPostCallback GetSystemParamVersionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAreaParamOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAreaParamForXmlOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAccAreaParamVersionOperationCompleted;

        private System.Threading.SendOrPostCallback UploadAreaOperationCompleted;

        private System.Threading.SendOrPostCallback GetAccClassOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAccClassForXmlOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAccClassVersionOperationCompleted;
        
        private System.Threading.SendOrPostCallback UploadAccClassOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAccDepartmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAccDepartmentForXmlOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAccDepartmentVersionOperationCompleted;

        private System.Threading.SendOrPostCallback DeleteAccDepOperationCompleted;

        private System.Threading.SendOrPostCallback UploadAccDepOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateAccDepOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetParmCodeOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetParmCodeForXmlOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetParmCodeVersionOperationCompleted;

        private System.Threading.SendOrPostCallback DeleteParamCodeOperationCompleted;

        private System.Threading.SendOrPostCallback UploadParamCodeOperationCompleted;

        private System.Threading.SendOrPostCallback UpdateParamCodeOperationCompleted;

        private System.Threading.SendOrPostCallback UploadParamTypeOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetParamTypeOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetParamTypeForXmlOperationCompleted;

        private System.Threading.SendOrPostCallback GetAccInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAccInfoForXmlOperationCompleted;

        private System.Threading.SendOrPostCallback GetAccPictureOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAccPicturesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAccPictureVersionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetBaseAccInfosOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetBaseAccInfosForXmlOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCompleteAccInfosOperationCompleted;

        private System.Threading.SendOrPostCallback GetCompleteAccInfosForXmlOperationCompleted;

        private System.Threading.SendOrPostCallback GetAccInfoVersionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetBlackListChgOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetBlackListChgForXmlOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetBlackListChgVersionOperationCompleted;

        private System.Threading.SendOrPostCallback UploadAccInfoOperationCompleted;

        private System.Threading.SendOrPostCallback DeleteAccPicOperationCompleted;

        private System.Threading.SendOrPostCallback UploadAccPicOperationCompleted;

        private System.Threading.SendOrPostCallback SignInOperationCompleted;
        
        private System.Threading.SendOrPostCallback ChangeQueryPasswordOperationCompleted;
        
        private System.Threading.SendOrPostCallback ChangePayPasswordOperationCompleted;
        
        private System.Threading.SendOrPostCallback ReportLossOperationCompleted;
        
        private System.Threading.SendOrPostCallback FreeLossOperationCompleted;
        
        private System.Threading.SendOrPostCallback FreezeOperationCompleted;
        
        private System.Threading.SendOrPostCallback UnFreezeOperationCompleted;
        
        private System.Threading.SendOrPostCallback ChangeMobileNoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAccStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback ValidatePayPasswordOperationCompleted;
        
        private System.Threading.SendOrPostCallback ValidateQueryPasswordOperationCompleted;

        private System.Threading.SendOrPostCallback GetAccBankCardNoOperationCompleted;
        
        private System.Threading.SendOrPostCallback ExchangeAccMonOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAccDBMoneyOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAccDBMoneyAllOperationCompleted;

        private System.Threading.SendOrPostCallback PaymentOperationCompleted;
        
        private System.Threading.SendOrPostCallback AntiPaymentOperationCompleted;
        
        private System.Threading.SendOrPostCallback DepositOperationCompleted;
        
        private System.Threading.SendOrPostCallback PaymentAOperationCompleted;
        
        private System.Threading.SendOrPostCallback PaymentBOperationCompleted;
        
        private System.Threading.SendOrPostCallback AntiPaymentAOperationCompleted;
        
        private System.Threading.SendOrPostCallback AntiPaymentBOperationCompleted;
        
        private System.Threading.SendOrPostCallback DepositAOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPaymentBooksOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPaymentBooksForXmlOperationCompleted;
        
        private System.Threading.SendOrPostCallback GrantSubsidyOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetErrTxtOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetQRCodeOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPerInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDealerQRCodeOperationCompleted;

        private System.Threading.SendOrPostCallback QueryOrderByQRCodeOperationCompleted;

        private System.Threading.SendOrPostCallback GetDoorConfigOperationCompleted;

        private System.Threading.SendOrPostCallback RemoteOpenDoorOperationCompleted;

        private System.Threading.SendOrPostCallback GetDoorRecordEventOperationCompleted;

        private System.Threading.SendOrPostCallback EntranceAuthorityOperationCompleted;

        private System.Threading.SendOrPostCallback AddAccDoorConfigOperationCompleted;
        
        private System.Threading.SendOrPostCallback CpGetAreaInfoListOperationCompleted;
        
        private System.Threading.SendOrPostCallback CpGetChargePileInfoListOperationCompleted;
        
        private System.Threading.SendOrPostCallback CPPersonalRecordsOperationCompleted;
        
        public SecurityHeader SecurityHeaderValue {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.securityHeaderValueField;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this.securityHeaderValueField = value;
            }
        }
        
        /// <remarks/>
        public event CPGetSingleChargeDetailsCompletedEventHandler CPGetSingleChargeDetailsCompleted;
        
        /// <remarks/>
        public event CPGetChargeEventsCompletedEventHandler CPGetChargeEventsCompleted;
        
        /// <remarks/>
        public event CPModifyChargeEventStateCompletedEventHandler CPModifyChargeEventStateCompleted;
        
        /// <remarks/>
        public event GetParameterCompletedEventHandler GetParameterCompleted;
        
        /// <remarks/>
        public event GetEWalletCompletedEventHandler GetEWalletCompleted;
        
        /// <remarks/>
        public event GetAccEWalletCompletedEventHandler GetAccEWalletCompleted;
    }
}
