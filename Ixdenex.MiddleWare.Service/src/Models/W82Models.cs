// Data contracts of the middleware's SOAP service (IMiddleWare) and its helpers, named in
// Ixdenex.MiddleWare.Models, as their callers in this project use them. Where the window's service
// reference (Ixdenex.MiddleWare.UI ServiceReference1) holds the client copy of a contract, its
// members are taken from there, as they are what goes over the wire.
using System;
using System.Data;
using System.Runtime.Serialization;

namespace Ixdenex.MiddleWare.Models
{
    /// <summary>An item row as the till downloads it (IMiddleWare GetItemInfo, TY item calls).</summary>
    [DataContract]
    public class W82ItemInfo
    {
        /// <summary>
        /// The members are listed alphabetically, which is also the order DataContractSerializer
        /// writes them in when no Order is given, so the XML follows this list. Each property name
        /// is the wire name, lower case and underscored as it stands. It must match the client copy
        /// exactly, because XML names are case-sensitive.
        /// </summary>
        [DataMember]
        public decimal arrive_cycle { get; set; }

        [DataMember]
        public decimal base_price { get; set; }

        [DataMember]
        public bool bind_flag { get; set; }

        [DataMember]
        public bool branch_buy { get; set; }

        [DataMember]
        public string brand_no { get; set; }

        [DataMember]
        public decimal buy_cycle { get; set; }

        [DataMember]
        public decimal buy_tax { get; set; }

        [DataMember]
        public bool changepx_flag { get; set; }

        [DataMember]
        public string class_no { get; set; }

        [DataMember]
        public string counter_no { get; set; }

        /// <summary>
        /// create_date is nullable, as is oper_date, so a missing date stays null instead of
        /// becoming DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? create_date { get; set; }

        [DataMember]
        public string create_id { get; set; }

        [DataMember]
        public string depart_no { get; set; }

        [DataMember]
        public bool display_flag { get; set; }

        /// <summary>
        /// Nothing here gives flag1, flag2 or num1 to num5 a meaning; they are carried as read.
        /// </summary>
        [DataMember]
        public bool flag1 { get; set; }

        [DataMember]
        public bool flag2 { get; set; }

        [DataMember]
        public string grade { get; set; }

        [DataMember]
        public decimal in_price { get; set; }

        [DataMember]
        public decimal in_stock_factor { get; set; }

        [DataMember]
        public string in_stock_size { get; set; }

        [DataMember]
        public string in_stock_unit { get; set; }

        [DataMember]
        public string item_name { get; set; }

        [DataMember]
        public string item_no { get; set; }

        [DataMember]
        public string item_size { get; set; }

        [DataMember]
        public string item_son_no { get; set; }

        [DataMember]
        public decimal item_son_qty { get; set; }

        [DataMember]
        public string item_subname { get; set; }

        [DataMember]
        public string item_subno { get; set; }

        [DataMember]
        public decimal num1 { get; set; }

        [DataMember]
        public decimal num2 { get; set; }

        [DataMember]
        public decimal num3 { get; set; }

        [DataMember]
        public decimal num4 { get; set; }

        [DataMember]
        public decimal num5 { get; set; }

        [DataMember]
        public DateTime? oper_date { get; set; }

        [DataMember]
        public string oper_id { get; set; }

        [DataMember]
        public string other1 { get; set; }

        [DataMember]
        public string other2 { get; set; }

        [DataMember]
        public decimal po_min_qty { get; set; }

        [DataMember]
        public string product_area { get; set; }

        [DataMember]
        public string pym { get; set; }

        /// <summary>
        /// Prices and tax rates are decimal, so a value such as 3.10 keeps its exact digits through
        /// serialization, which a double would not guarantee.
        /// </summary>
        [DataMember]
        public decimal sale_price { get; set; }

        [DataMember]
        public decimal sale_tax { get; set; }

        [DataMember]
        public string sale_type { get; set; }

        [DataMember]
        public int shelf_day { get; set; }

        [DataMember]
        public bool stock_flag { get; set; }

        [DataMember]
        public bool stop_buy { get; set; }

        [DataMember]
        public bool sub_price_flag { get; set; }

        [DataMember]
        public string sup_no { get; set; }

        [DataMember]
        public string unit_no { get; set; }

        [DataMember]
        public decimal vip_price { get; set; }

        [DataMember]
        public decimal waste_rate { get; set; }

        /// <summary>
        /// weight_flag is a string, not a bool like the other flags, so its values are whatever the
        /// source column holds.
        /// </summary>
        [DataMember]
        public string weight_flag { get; set; }

        /// <summary>Fills this row from the reader's current record, by column name.</summary>
        public object Get(IDataRecord record)
        {
            // The result comes back typed object, so a caller that wants W82ItemInfo members must
            // cast it.
            return W82RowReader.Fill(this, record);
        }
    }

    /// <summary>A stored-value card and its holder (IMiddleWare card calls).</summary>
    [DataContract]
    public struct W82SaveCardInfo
    {
        /// <summary>
        /// A struct, so assigning or passing a W82SaveCardInfo copies every member, and setting a
        /// property on a copy leaves the original unchanged. A default value has all strings null,
        /// all decimals 0 and every DateTime at DateTime.MinValue.
        /// </summary>
        [DataMember]
        public string AcceptMessage { get; set; }

        [DataMember]
        public string AccountNo { get; set; }

        /// <summary>
        /// AddAmount is a string, while InitAmount, PaidAmount and ResidualAmount are decimals, so
        /// AddAmount needs parsing before any arithmetic.
        /// </summary>
        [DataMember]
        public string AddAmount { get; set; }

        /// <summary>
        /// Birthday is a DateTime, and BirthdayType and BirthdayYL beside it are text; none is
        /// checked against the others here.
        /// </summary>
        [DataMember]
        public DateTime Birthday { get; set; }

        [DataMember]
        public string BirthdayType { get; set; }

        [DataMember]
        public string BirthdayYL { get; set; }

        [DataMember]
        public string CardName { get; set; }

        [DataMember]
        public string CardNo { get; set; }

        [DataMember]
        public string CardType { get; set; }

        [DataMember]
        public string CreateBranch { get; set; }

        [DataMember]
        public DateTime CreateDate { get; set; }

        [DataMember]
        public string CreateID { get; set; }

        [DataMember]
        public string CreateShoptype { get; set; }

        [DataMember]
        public DateTime EndDate { get; set; }

        [DataMember]
        public string Income { get; set; }

        [DataMember]
        public decimal InitAmount { get; set; }

        [DataMember]
        public string Interests { get; set; }

        [DataMember]
        public DateTime LastDate { get; set; }

        [DataMember]
        public string LastUpgrade { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public string Mobile { get; set; }

        [DataMember]
        public decimal Num1 { get; set; }

        [DataMember]
        public decimal Num2 { get; set; }

        [DataMember]
        public decimal Num3 { get; set; }

        [DataMember]
        public DateTime OperDate { get; set; }

        [DataMember]
        public string OperID { get; set; }

        [DataMember]
        public string Other1 { get; set; }

        [DataMember]
        public string Other2 { get; set; }

        [DataMember]
        public string Other3 { get; set; }

        [DataMember]
        public decimal PaidAmount { get; set; }

        [DataMember]
        public string ParentVip { get; set; }

        [DataMember]
        public string PassWord { get; set; }

        [DataMember]
        public decimal ResidualAmount { get; set; }

        [DataMember]
        public decimal ResidualIntegral { get; set; }

        [DataMember]
        public string SalesManNo { get; set; }

        [DataMember]
        public DateTime StartDate { get; set; }

        /// <summary>
        /// State is false in a default struct, so a result whose members were never set reads as
        /// failed.
        /// </summary>
        [DataMember]
        public bool State { get; set; }

        [DataMember]
        public decimal SumTotalIntegral { get; set; }

        [DataMember]
        public string Vehicle { get; set; }

        [DataMember]
        public string VipAddress { get; set; }

        [DataMember]
        public decimal VipAdjustIntegral { get; set; }

        [DataMember]
        public decimal VipConsAmount { get; set; }

        [DataMember]
        public decimal VipConsCount { get; set; }

        [DataMember]
        public string VipEmail { get; set; }

        [DataMember]
        public string VipIDNo { get; set; }

        [DataMember]
        public string VipRegionNo { get; set; }

        [DataMember]
        public string VipSex { get; set; }

        [DataMember]
        public string VipStatus { get; set; }

        [DataMember]
        public decimal VipTax { get; set; }

        [DataMember]
        public string VipTelphone { get; set; }

        [DataMember]
        public string VipZip { get; set; }

        [DataMember]
        public string Workspace { get; set; }
    }

    /// <summary>One sale line of a till flow.</summary>
    [DataContract]
    public class W82SaleFlow
    {
        [DataMember]
        public string branch_no { get; set; }

        [DataMember]
        public decimal com_no { get; set; }

        [DataMember]
        public string counter_no { get; set; }

        /// <summary>
        /// flow_id is a string here but a decimal in W82PayFlow, so matching sale lines to pay
        /// lines on flow_id needs a conversion. com_no is a decimal in both.
        /// </summary>
        [DataMember]
        public string flow_id { get; set; }

        [DataMember]
        public string flow_no { get; set; }

        [DataMember]
        public string item_no { get; set; }

        [DataMember]
        public string item_remark { get; set; }

        /// <summary>
        /// oper_date is a non-nullable DateTime, so a line built without one carries
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime oper_date { get; set; }

        [DataMember]
        public string oper_id { get; set; }

        [DataMember]
        public string reason_no { get; set; }

        /// <summary>
        /// sale_amt is stored as given and is not checked against sale_price times sale_qty. For
        /// example, 2 at 3.50 gives 7.00 only if the sender wrote 7.00.
        /// </summary>
        [DataMember]
        public decimal sale_amt { get; set; }

        [DataMember]
        public string sale_man { get; set; }

        [DataMember]
        public decimal sale_price { get; set; }

        [DataMember]
        public decimal sale_qty { get; set; }

        [DataMember]
        public string sale_way { get; set; }

        [DataMember]
        public decimal source_price { get; set; }

        [DataMember]
        public string spec_flag { get; set; }
    }

    /// <summary>One payment line of a till flow.</summary>
    [DataContract]
    public class W82PayFlow
    {
        [DataMember]
        public string branch_no { get; set; }

        [DataMember]
        public string card_no { get; set; }

        [DataMember]
        public string coin_no { get; set; }

        /// <summary>
        /// coin_rate is carried as sent; nothing here applies it to pay_amt.
        /// </summary>
        [DataMember]
        public decimal coin_rate { get; set; }

        [DataMember]
        public decimal com_no { get; set; }

        [DataMember]
        public string counter_no { get; set; }

        [DataMember]
        public decimal flow_id { get; set; }

        [DataMember]
        public string flow_no { get; set; }

        [DataMember]
        public decimal integral { get; set; }

        [DataMember]
        public string memo { get; set; }

        [DataMember]
        public DateTime oper_date { get; set; }

        [DataMember]
        public string oper_id { get; set; }

        [DataMember]
        public string other1 { get; set; }

        [DataMember]
        public string other2 { get; set; }

        [DataMember]
        public string other3 { get; set; }

        [DataMember]
        public decimal pay_amt { get; set; }

        [DataMember]
        public string pay_way { get; set; }

        /// <summary>
        /// sale_amt and pay_amt are separate decimals on the pay line, and nothing here requires
        /// them to be equal.
        /// </summary>
        [DataMember]
        public decimal sale_amt { get; set; }

        [DataMember]
        public string sale_man { get; set; }

        [DataMember]
        public string sale_way { get; set; }

        [DataMember]
        public string vip_no { get; set; }

        [DataMember]
        public string voucher_no { get; set; }
    }

    /// <summary>A member-card payment.</summary>
    [DataContract]
    public class W82VipCardPayFlow
    {
        /// <summary>
        /// FlowNO keeps its capital O as the wire name. A client member named FlowNo would not
        /// match, because DataContractSerializer names are case-sensitive.
        /// </summary>
        [DataMember]
        public string BranchNo { get; set; }

        [DataMember]
        public string FlowNO { get; set; }

        [DataMember]
        public DateTime PayDate { get; set; }

        [DataMember]
        public decimal SaleAmount { get; set; }

        [DataMember]
        public string VipNo { get; set; }
    }

    /// <summary>A member card as the TY vip-card calls read and write it.</summary>
    [DataContract]
    public class W82PublicVipInfo
    {
        /// <summary>
        /// vip_birthday and the other text members are strings, so a birthday travels in whatever
        /// text form the caller gives. Only the start and end dates are DateTime.
        /// </summary>
        [DataMember]
        public string card_id { get; set; }

        [DataMember]
        public string type_id { get; set; }

        [DataMember]
        public string vip_name { get; set; }

        [DataMember]
        public string vip_sex { get; set; }

        [DataMember]
        public string vip_birthday { get; set; }

        [DataMember]
        public string vip_idno { get; set; }

        [DataMember]
        public string mobile_no { get; set; }

        [DataMember]
        public DateTime vip_start_date { get; set; }

        [DataMember]
        public DateTime vip_end_date { get; set; }
    }

    /// <summary>The images of one item (GetItemImage).</summary>
    [DataContract]
    public class W82RetItemImageMsg
    {
        [DataMember]
        public bool State { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public bool ExistsImage { get; set; }

        [DataMember]
        public string UpdateTime { get; set; }

        /// <summary>
        /// Four image slots, each a byte array that DataContractSerializer writes as Base64 text.
        /// An absent image is null, and ExistsImage is a separate flag that nothing here derives
        /// from them.
        /// </summary>
        [DataMember]
        public byte[] Image1Value { get; set; }

        [DataMember]
        public byte[] Image2Value { get; set; }

        [DataMember]
        public byte[] Image3Value { get; set; }

        [DataMember]
        public byte[] Image4Value { get; set; }
    }

    /// <summary>The stock of one item in the branch.</summary>
    [DataContract]
    public class W82BranchStock
    {
        /// <summary>
        /// stock_qty and cost_price are decimals, so an instance that was never filled reports 0
        /// stock at 0 cost.
        /// </summary>
        [DataMember]
        public string item_no { get; set; }

        [DataMember]
        public decimal stock_qty { get; set; }

        [DataMember]
        public decimal cost_price { get; set; }

        /// <summary>Fills this row from the reader's current record, by column name.</summary>
        public object Get(IDataRecord record)
        {
            // Follows the same pattern as W82ItemInfo.Get: this instance and the record go to
            // W82RowReader.Fill, and the result comes back as object.
            return W82RowReader.Fill(this, record);
        }
    }

    /// <summary>One item sold in a flow.</summary>
    [DataContract]
    public class W82ItemSaleFlow
    {
        /// <summary>
        /// These names are PascalCase, unlike the underscored W82SaleFlow, so the two sale-line
        /// contracts cannot stand in for each other on the wire.
        /// </summary>
        [DataMember]
        public string FlowNo { get; set; }

        [DataMember]
        public string ItemNo { get; set; }

        [DataMember]
        public decimal SaleAmount { get; set; }

        [DataMember]
        public decimal SaleQty { get; set; }

        [DataMember]
        public decimal SalePrice { get; set; }
    }

    /// <summary>One stored-value card sale or top-up.</summary>
    [DataContract]
    public class W82SaveCardSaleFlow
    {
        [DataMember]
        public string CardID { get; set; }

        [DataMember]
        public string FlowNo { get; set; }

        [DataMember]
        public decimal SaleAmount { get; set; }

        [DataMember]
        public string BranchNo { get; set; }

        /// <summary>
        /// Type is free text; this contract does not limit which kinds of sale it can carry.
        /// </summary>
        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public DateTime SaleDate { get; set; }
    }

    /// <summary>One stored-value card top-up.</summary>
    [DataContract]
    public class W82SaveCardAddMoneyFlow
    {
        [DataMember]
        public string card_id { get; set; }

        [DataMember]
        public string card_name { get; set; }

        [DataMember]
        public string branch_no { get; set; }

        /// <summary>
        /// oper_date is a string here, not a DateTime, so the date travels in whatever text form
        /// the sender used and is not checked.
        /// </summary>
        [DataMember]
        public string oper_date { get; set; }

        [DataMember]
        public string oper_id { get; set; }

        [DataMember]
        public decimal topUp_money { get; set; }

        /// <summary>
        /// Both balances are carried as sent. Nothing here checks that new_card_amt equals
        /// old_card_amt plus topUp_money, as in 50 + 20 = 70.
        /// </summary>
        [DataMember]
        public decimal old_card_amt { get; set; }

        [DataMember]
        public decimal new_card_amt { get; set; }
    }

    /// <summary>One stored-value card payment.</summary>
    [DataContract]
    public class W82NewSaveCardSaleFlow
    {
        [DataMember]
        public string card_id { get; set; }

        [DataMember]
        public string card_name { get; set; }

        [DataMember]
        public string branch_no { get; set; }

        [DataMember]
        public string oper_date { get; set; }

        [DataMember]
        public string flow_no { get; set; }

        [DataMember]
        public string oper_id { get; set; }

        [DataMember]
        public decimal pay_amt { get; set; }

        /// <summary>
        /// Both balances are carried as sent. Nothing here checks that new_card_amt equals
        /// old_card_amt minus pay_amt, as in 70 - 15 = 55.
        /// </summary>
        [DataMember]
        public decimal old_card_amt { get; set; }

        [DataMember]
        public decimal new_card_amt { get; set; }
    }

    /// <summary>One card replacement.</summary>
    [DataContract]
    public class W82ReplaceCardLog
    {
        /// <summary>
        /// old_card_ID and new_card_ID keep their upper-case ID suffix as wire names, so a client
        /// must spell them the same way.
        /// </summary>
        [DataMember]
        public string old_card_ID { get; set; }

        [DataMember]
        public string new_card_ID { get; set; }

        [DataMember]
        public string oper_date { get; set; }
    }

    /// <summary>A flow line that a shop sends for checking.</summary>
    [DataContract]
    public class W82ShopsSaleflow
    {
        [DataMember]
        public string branch_no { get; set; }

        [DataMember]
        public string sale_way { get; set; }

        [DataMember]
        public string flow_no { get; set; }

        [DataMember]
        public string counter_no { get; set; }

        /// <summary>
        /// oper_date is text here too, as in the card-flow contracts, so no date format is
        /// enforced.
        /// </summary>
        [DataMember]
        public string oper_date { get; set; }

        [DataMember]
        public string item_no { get; set; }
    }

    /// <summary>The head of a wholesale sale sheet.</summary>
    [DataContract]
    public class W82CoSaleSheetMain
    {
        [DataMember]
        public string sheet_no { get; set; }

        [DataMember]
        public string co_no { get; set; }

        [DataMember]
        public string order_id { get; set; }

        /// <summary>
        /// pay_id is an int with its text in pay_name beside it; nothing here keeps the two in
        /// step.
        /// </summary>
        [DataMember]
        public int pay_id { get; set; }

        [DataMember]
        public string pay_name { get; set; }

        [DataMember]
        public decimal sale_qnty { get; set; }

        /// <summary>
        /// sale_money, sale_early_money, abate_money and real_pay_money are independent decimals;
        /// real_pay_money is not computed from the others here.
        /// </summary>
        [DataMember]
        public decimal sale_money { get; set; }

        [DataMember]
        public decimal sale_early_money { get; set; }

        [DataMember]
        public decimal abate_money { get; set; }

        [DataMember]
        public decimal real_pay_money { get; set; }

        /// <summary>
        /// sale_time is a non-nullable DateTime, so an unset head reads DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime sale_time { get; set; }

        [DataMember]
        public string sell_way { get; set; }

        [DataMember]
        public string sheet_note2 { get; set; }
    }

    /// <summary>One request to the Jsun system and its answer.</summary>
    [DataContract]
    public class W82CoJsunReqLog
    {
        /// <summary>
        /// req_id and resp_id are ints. is_succ is also an int, not a bool, so it holds whatever
        /// number the writer stores.
        /// </summary>
        [DataMember]
        public int req_id { get; set; }

        [DataMember]
        public string req_code { get; set; }

        [DataMember]
        public string req_type { get; set; }

        [DataMember]
        public string req_sheetno_list { get; set; }

        [DataMember]
        public string req_desc { get; set; }

        [DataMember]
        public DateTime req_time { get; set; }

        [DataMember]
        public int resp_id { get; set; }

        [DataMember]
        public string resp_code { get; set; }

        [DataMember]
        public string resp_desc { get; set; }

        [DataMember]
        public DateTime resp_time { get; set; }

        [DataMember]
        public int is_succ { get; set; }
    }

    /// <summary>The answer of ZBLHelper.SaveOrder.</summary>
    [DataContract]
    public class W82ZBLSavOrderInfo
    {
        /// <summary>
        /// state and message are lower case, unlike the State and Message of the other result
        /// contracts, and the wire names follow that casing.
        /// </summary>
        [DataMember]
        public bool state { get; set; }

        [DataMember]
        public string message { get; set; }
    }

    /// <summary>A card query.</summary>
    [DataContract]
    public class W82SaveCardInfoQueryRequest
    {
        [DataMember]
        public string CardNo { get; set; }
    }

    /// <summary>A brand row; filled from the columns brandNo, brandCode, brandName.</summary>
    [DataContract]
    public class W82TYBrandInfo
    {
        [DataMember]
        public string brandNo { get; set; }

        [DataMember]
        public string brandCode { get; set; }

        [DataMember]
        public string brandName { get; set; }

        /// <summary>Fills this row from the reader's current record, by column name.</summary>
        public W82TYBrandInfo PopulateToManyFields(IDataRecord record)
        {
            // Unlike the Get methods, this returns the row typed as W82TYBrandInfo, so callers
            // need no cast.
            return W82RowReader.Fill(this, record);
        }
    }

    /// <summary>The head of a return (or in-stock) order; the helpers build its SQL from these members.</summary>
    [DataContract]
    public class W82ReturnOrderMaster
    {
        [DataMember]
        public string sheet_no { get; set; }

        [DataMember]
        public string supcust_no { get; set; }

        [DataMember]
        public string branch_no { get; set; }

        [DataMember]
        public string db_no { get; set; }

        /// <summary>
        /// When an order head is built without them, approve_flag stays false and the three
        /// DateTime members stay at DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public bool approve_flag { get; set; }

        [DataMember]
        public DateTime work_date { get; set; }

        [DataMember]
        public DateTime oper_date { get; set; }

        [DataMember]
        public DateTime pay_date { get; set; }

        [DataMember]
        public string oper_id { get; set; }
    }

    /// <summary>One line of a return order.</summary>
    [DataContract]
    public class W82ReturnOrderDetail
    {
        [DataMember]
        public string sheet_no { get; set; }

        // The line number the PELVORA port (the middleware service's BLL) numbers the lines with.
        [DataMember]
        public int line_no { get; set; }

        /// <summary>
        /// Each line carries its own sheet_no as well as line_no, so a line read apart from its
        /// order still names its sheet.
        /// </summary>
        [DataMember]
        public string item_no { get; set; }
    }

    /// <summary>A return order: head and lines.</summary>
    [DataContract]
    public class W82ReturnOrderInfo
    {
        [DataMember]
        public W82ReturnOrderMaster OrderMaster { get; set; }

        /// <summary>
        /// OrderDetails is an array. A body without it deserializes to null, not an empty array, so
        /// code looping over it must test for null first.
        /// </summary>
        [DataMember]
        public W82ReturnOrderDetail[] OrderDetails { get; set; }
    }

    /// <summary>The head of an in-stock order.</summary>
    [DataContract]
    public class W82InOrderMaster
    {
        /// <summary>
        /// The in-stock head carries only sheet_no.
        /// </summary>
        [DataMember]
        public string sheet_no { get; set; }
    }

    /// <summary>One line of an in-stock order.</summary>
    [DataContract]
    public class W82InOrderDetail
    {
        [DataMember]
        public string sheet_no { get; set; }
    }

    /// <summary>An in-stock order: head and lines.</summary>
    [DataContract]
    public class W82InOrderInfo
    {
        [DataMember]
        public W82InOrderMaster OrderMaster { get; set; }

        /// <summary>
        /// The same null rule applies as for W82ReturnOrderInfo.OrderDetails: an absent array stays
        /// null.
        /// </summary>
        [DataMember]
        public W82InOrderDetail[] OrderDetails { get; set; }
    }

    /// <summary>A wholesale sale sheet: head and lines.</summary>
    [DataContract]
    public class W82CoSaleSheet
    {
        // The head is Ixdenex.MiddleWare.Models' W82CoSaleSheetMaster, a struct; the helpers test a
        // sheet's head for null (none read or sent), so it is held nullable.
        [DataMember]
        public W82CoSaleSheetMaster? Master { get; set; }

        /// <summary>
        /// Details is an array that, like Master, can arrive null.
        /// </summary>
        [DataMember]
        public W82CoSaleSheetDetail[] Details { get; set; }
    }

    /// <summary>An item class row; the code fills it by column name from a query whose text the code hides, so no column is known here.</summary>
    [DataContract]
    public class W82TYClassInfo
    {
    }

    /// <summary>An item unit row; filled like W82TYClassInfo, no column is known here.</summary>
    [DataContract]
    public class W82TYUnitInfo
    {
    }

    /// <summary>A special-price row; filled like W82TYClassInfo, no column is known here.</summary>
    [DataContract]
    public class W82TYSpecPriceInfo
    {
        /// <summary>Fills this row from the reader's current record, by column name.</summary>
        public object Get(IDataRecord record)
        {
            // Passes this instance and the record to W82RowReader.Fill and returns the result
            // typed as object, like W82ItemInfo.Get.
            return W82RowReader.Fill(this, record);
        }
    }
}
