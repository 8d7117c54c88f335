// The labels that PBProductMeituanClientService writes into Meituan sale sheets (operator,
// approver, sale way, pay way, currency, memo, default sale man): a resource of the maker's
// Ixdenex.HttpWebApi library, which is not part of this source. Its values cannot be rebuilt
// from the callers, so each stays null (written to the sheet as an empty field).
namespace Ixdenex.HttpWebApi.IxdenexResource
{
    public static class IxdenexResource
    {
        public static class HttpWebApi_LanguageXml_11
        {
            public static readonly string RalriTix_Client_Model_00012_0;
            public static readonly string RalriTix_Client_Model_00022_0;
            public static readonly string RalriTix_Client_SheetMaster_290000_11;
            public static readonly string Total_03244_MeituanConsumer;
            public static readonly string Total_03245_OnlinePay;
            public static readonly string Total_03246_DeliveryReceived;
        }
    }
}
