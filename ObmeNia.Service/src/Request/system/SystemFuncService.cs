/*
 * Builds two fixed in-memory lists that describe an application's function menu: one of function
 * categories and one of function entries. Nothing is read from a database or from input; each call
 * constructs and returns a new list, so a caller can sort or edit its copy without changing what
 * later calls return. An entry belongs to a category when its func_cls equals that category's
 * func_cls_id, and each func_cls used by GenarateFunc matches one of the nine ids from
 * GenarateFuncCls. Neither method depends on the other or on any shared state, so they can be
 * called in any order.
 */
using System.Collections.Generic;
using System.Web;

namespace ObmeNia.Service.Request.system
{
    /// <summary>
    /// 功能服務
    /// </summary>
    public class SystemFuncService
    {
        /// <summary>
        /// 產生功能分類模型
        /// </summary>
        /// <returns></returns>
        public static List<Models.app_func_cls> GenarateFuncCls()
        {
            // The list order is not display order: the category with id 80 is third here, but its
            // sort_no is 8, so a caller wanting display order must sort by sort_no. Each sort_no
            // is func_cls_id divided by ten (for example 80 gives 8), so sorting by either field
            // gives the same order 10, 20, 30 … 90. The nine ids are distinct multiples of ten
            // from 10 to 90.
            return new List<Models.app_func_cls>() {
                    new Models.app_func_cls()
                    {
                        // func_cls_id is the key that each app_func_list.func_cls in GenarateFunc
                        // refers to. Changing an id here without changing the matching func_cls
                        // values below leaves those entries with no category.
                        func_cls_id = 10,
                        func_cls_name = "前台系統",
                        sort_no = 1,
                    },
                    new Models.app_func_cls()
                    {
                        func_cls_id = 20,
                        func_cls_name = "營運業務",
                        sort_no = 2,
                    },
                    new Models.app_func_cls()
                    {
                        func_cls_id = 80,
                        func_cls_name = "零售業務",
                        sort_no = 8
                    },
                    new Models.app_func_cls()
                    {
                        func_cls_id = 30,
                        func_cls_name = "收支系統",
                        sort_no = 3
                    },
                    new Models.app_func_cls()
                    {
                        func_cls_id = 40,
                        func_cls_name = "人事系統",
                        sort_no = 4
                    },
                    new Models.app_func_cls()
                    {
                        func_cls_id = 50,
                        func_cls_name = "進銷存系統",
                        sort_no = 5
                    },
                    new Models.app_func_cls()
                    {
                        func_cls_id = 60,
                        func_cls_name = "系統管理",
                        sort_no = 6,
                    },
                    new Models.app_func_cls()
                    {
                        func_cls_id = 70,
                        func_cls_name = "網站報表",
                        sort_no = 7,
                    },
                    new Models.app_func_cls()
                    {
                        func_cls_id = 90,
                        func_cls_name = "行動報表",
                        sort_no = 9
                    }
                };
        }

        /// <summary>
        /// 產生功能模型
        /// </summary>
        /// <returns></returns>
        public static List<Models.app_func_list> GenarateFunc()
        {
            // Entries are grouped by func_cls in the same order as the category list (10, 20, 80,
            // 30, 40, 50, 60, 70, 90). sort_no is not unique: two entries in category 30 share 10,
            // three in category 70 share 27, and category 90 starts again at 1. Ordering by
            // sort_no alone therefore leaves ties that only list order, or a stable sort,
            // resolves. Entries whose text fields are all empty strings appear in categories 30,
            // 50 and 70. Where the route is in other1, func_href is empty, as for 01315, 01316 and
            // the category-50 entry with id 00117. Entries 006 and 021 carry only other2. Several
            // entries share one func_href and differ only by func_parm: 01317 and 19010 use "0"
            // and "1", and 05311, 05312 and 05313 use "", "1" and "2". Entry 09315 already has a
            // query string in its func_href. other3 is set only on 01171.
            return new List<Models.app_func_list>() {
                    new Models.app_func_list()
                    {
                        // func_id is not unique across the list. 00117 appears here in category 10
                        // and again in category 50, and 00119, 00120 and 25117 each appear in both
                        // category 30 and category 90. A lookup by func_id alone can match two
                        // entries; pairing func_id with func_cls tells these apart, apart from the
                        // empty-id entries. func_name also repeats, for example across the four
                        // category-70 entries that share a name.
                        func_id = "00117",
                        func_name = "前台銷售",
                        func_cls = 10,
                        func_version= "Web",
                        sort_no = 1,
                        func_href="../RetailSalesMobile/SalesePurchase/RetailSales",
                        func_parm = "",
                        other1="",
                        other2="../App.Html-1080/Transaction/MobileSale.html",
                        other3 = ""
                    },
                    new Models.app_func_list()
                    {
                        func_id = "00718",
                        func_name = "前台換貨",
                        func_cls = 10,
                        func_version= "Web",
                        sort_no = 2,
                        func_href="../RetailSalesMobile/SalesePurchase/Exchange",
                        func_parm = "",
                        other1="",
                        other2="../App.Html-1080/Transaction/MobileExchange.html",
                        other3 = ""
                    },
                    new Models.app_func_list()
                    {
                        func_id = "06118",
                        func_name = "前台微信",
                        func_cls = 10,
                        func_version= "Web",
                        sort_no = 3,
                        func_href="../Weixin/weixin/Consumer",
                        func_parm = "",
                        other1="",
                        other2="../App.Html-1080/Transaction/MobileWeixin.html",
                        other3 = ""
                    },
                    new Models.app_func_list()
                    {
                        func_id = "04172",
                        func_name = "前台收銀",
                        func_cls = 10,
                        func_version= "Web",
                        sort_no = 4,
                        func_href="../Transaction/BankCollection",
                        func_parm = "",
                        other1="",
                        other2="../App.Html-1080/Transaction/MobileCollection.html",
                        other3 = ""
                    },
                    new Models.app_func_list()
                    {
                        func_id = "04174",
                        func_name = "會員加值",
                        func_cls = 10,
                        func_version= "Web",
                        sort_no = 5,
                        func_href="../Mobile/Transaction/CRMAddScore",
                        func_parm = "",
                        other1="",
                        other2="../App.Html-1080/Transaction/MobileCollection.html",
                        other3 = ""
                    },
                    new Models.app_func_list()
                    {
                        func_id = "02410",
                        func_name = "銀行帳戶操作",
                        func_cls = 10,
                        func_version= "Web",
                        sort_no = 6,
                        func_href="../Transaction/BankAccount/BankAccountList",
                        func_parm = "",
                        other1="",
                        other2="../App.Html-1080/Transaction/BankAccountIndex.html",
                        other3 = ""
                    },
                    new Models.app_func_list()
                    {
                        func_id = "04170",
                        func_name = "費用作業",
                        func_cls = 10,
                        func_version= "Web",
                        sort_no = 7,
                        func_href="../financial/Expense/ExpenseList",
                        func_parm = "",
                        other1="",
                        other2="../App.Html-1080/Transaction/ExpenseIndex.html",
                        other3 = ""
                    },
                    new Models.app_func_list()
                    {
                        func_id = "01174",
                        func_name = "前台聯絡人管理",
                        func_cls = 10,
                        func_version= "Web",
                        sort_no = 8,
                        func_href="../Mobile/OA/DialogInfo",
                        func_parm="",
                        other1="",
                        other2="../App.Html-1080/Transaction/MobileOADialogIndex.html",
                        other3 = ""
                    },
                    new Models.app_func_list()
                    {
                        func_id = "01172",
                        func_name = "前台通訊錄",
                        func_cls = 10,
                        func_version= "Web",
                        sort_no = 9,
                        func_href="../OA/AccountBook",
                        func_parm="",
                        other1="",
                        other2="../App.Html-1080/Transaction/BankAccountIndex.html",
                        other3 = ""
                    },
                    new Models.app_func_list()
                    {
                        func_id = "01171",
                        func_name = "公告訊息",
                        func_cls = 20,
                        func_version= "Web",
                        sort_no = 6,
                        func_href="../home/enterpriseinfo",
                        func_parm="outdate",
                        other1="",
                        other2="../App.Html-1080/EnterpriseInfo.html",
                        other3 = "Portal_Notice"
                    },
                    new Models.app_func_list()
                    {
                        func_id = "006",
                        func_name = "通知訊息",
                        func_cls = 20,
                        func_version= "Web",
                        sort_no = 7,
                        func_href="",
                        func_parm="",
                        other1="",
                        other2="../App.Html-1080/PopupNotifyInfo.html",
                        other3 = ""
                    },
                    new Models.app_func_list()
                    {
                        func_id = "021",
                        func_name = "檔期訊息",
                        func_cls = 20,
                        func_version= "Web",
                        sort_no = 8,
                        func_href="",
                        func_parm="",
                        other1="",
                        other2="../App.Html-1080/TBDInfo.html",
                        other3 = ""
                    },
                    new Models.app_func_list()
                    {
                        func_id = "00719",
                        func_name = "零售出貨",
                        func_cls = 80,
                        func_version= "Web",
                        sort_no = 8,
                        func_href="../RetailSalesMobile/RetailSales/ProductShipment",
                        func_parm = "outdate",
                        other1="",
                        other2="../App.Html-1080/EnterpriseInfo.html",
                        other3=""
                    },
                    new Models.app_func_list()
                    {
                        func_id = "00119",
                        func_name = "銀行帳戶收支",
                        func_cls = 30,
                        func_version = "Web",
                        sort_no = 9,
                        func_href = "../Financial/BankChangeList/BankChangeList",
                        func_parm = "",
                        other1 = "",
                        other2 = "../App.Html-1080/Financial/BankChangeIndex.html",
                        other3 = ""
                    },
                    new Models.app_func_list()
                    {
                        func_id = "00120",
                        func_name = "命令銀行轉帳",
                        func_cls = 30,
                        func_version = "Web",
                        sort_no = 10,
                        func_href = "../Financial/BankChangeList/BankChangeList",
                        func_parm = "=118",
                        other1 = "",
                        other2 = "../App.Html-1080/Financial/BankChangeNewIndex.html",
                        other3 = ""
                    },
                    new Models.app_func_list()
                    {
                        func_id = "",
                        func_name = "",
                        func_cls = 30,
                        func_version = "Web",
                        sort_no = 10,
                        func_href = "",
                        func_parm = "",
                        other1 = "",
                        other2 = "",
                        other3 = ""
                    },
                    new Models.app_func_list()
                    {
                        func_id = "25117",
                        func_name = "銀行轉帳",
                        func_cls = 30,
                        func_version = "Web",
                        sort_no = 11,
                        func_href = "../Financial/BankChangeList/BankChangeList",
                        func_parm = "",
                        other1 = "",
                        other2 = "../App.Html-1080/Financial/BankTransferAccIndex.html",
                        other3 = ""
                    },
                    new Models.app_func_list()
                    {
                        func_id = "01419",
                        func_name = "支票記錄操作",
                        func_cls = 30,
                        func_version = "Web",
                        sort_no = 12,
                        func_href = "../Financial/CheckRecordList/CheckRecordList",
                        func_parm = "",
                        other1 = "",
                        other2 = "../App.Html-1080/Financial/CheckRecordIndex.html",
                        other3 = ""
                    },
                    new Models.app_func_list()
                    {
                        func_id = "",
                        func_name = "",
                        func_cls = 30,
                        func_version = "Web",
                        sort_no = 13,
                        func_href = "",
                        func_parm = "",
                        other1 = "",
                        other2 = "",
                        other3 = ""
                    },
                    new Models.app_func_list()
                    {
                        func_id = "21117",
                        func_name = "員工出勤",
                        func_cls = 40,
                        func_version = "Web",
                        sort_no = 14,
                        func_href = "../OnlineForm/Realtime/AttendanceCheck",
                        func_parm = "",
                        other1 = "",
                        other2 = "../App.Html-1080/HumanCapital/AttendanceCheck.html",
                        other3 = ""
                    },
                    new Models.app_func_list()
                    {
                        func_id = "01317",
                        func_name = "我的簽核單",
                        func_cls = 40,
                        func_version = "Web",
                        sort_no = 15,
                        func_href = "../Mobile/OnlineForm/EmployeeSignManager",
                        func_parm = "0",
                        other1 = "",
                        other2 = "../Mobile/OnlineForm/EmployeeSignForm",
                        other3 = ""
                    },
                    new Models.app_func_list()
                    {
                        func_id = "19010",
                        func_name = "我的代理單",
                        func_cls = 40,
                        func_version = "Web",
                        sort_no = 16,
                        func_href = "../Mobile/OnlineForm/EmployeeSignManager",
                        func_parm = "1",
                        other1 = "",
                        other2 = "../Mobile/OnlineForm/EmployeeSignForm",
                        other3 = ""
                    },
                    new Models.app_func_list()
                    {
                        func_id = "01312",
                        func_name = "詢價單",
                        func_cls = 50,
                        func_version = "Web",
                        sort_no = 17,
                        func_href = "../RetailSalesMobile/PricingManage/InquiryManage",
                        func_parm = "",
                        other1 = "",
                        other2 = "../App.Html-1080/Budget/Inquiryindex.html",
                        other3 = ""
                    },
                    new Models.app_func_list()
                    {
                        func_id = "01315",
                        func_name = "訂價單",
                        func_cls = 50,
                        func_version = "Web",
                        sort_no = 18,
                        func_href = "",
                        func_parm = "",
                        other1 = "../RetailSalesMobile/PricingManage/FixedPriceManage",
                        other2 = "../App.Html-1080/Budget/FixedPriceIndex.html",
                        other3 = ""
                    },
                    new Models.app_func_list()
                    {
                        func_id = "00117",
                        func_name = "訂貨單",
                        func_cls = 50,
                        func_version = "Web",
                        sort_no = 19,
                        func_href = "",
                        func_parm = "",
                        other1 = "../RetailSalesMobile/OrderForm/OrderForm",
                        other2 = "../App.Html-1080/Budget/OrderFormindex.html",
                        other3 = ""
                    },
                    new Models.app_func_list()
                    {
                        func_id = "01316",
                        func_name = "報價單",
                        func_cls = 50,
                        func_version = "Web",
                        sort_no = 20,
                        func_href = "",
                        func_parm = "",
                        other1 = "../RetailSalesMobile/PricingManage/PriceManage",
                        other2 = "../App.Html-1080/Budget/Quotationindex.html",
                        other3 = ""
                    },
                    new Models.app_func_list()
                    {
                        func_id = "",
                        func_name = "",
                        func_cls = 50,
                        func_version = "Web",
                        sort_no = 21,
                        func_href = "",
                        func_parm = "",
                        other1 = "",
                        other2 = "",
                        other3 = ""
                    },
                    new Models.app_func_list()
                    {
                        func_id = "11914",
                        func_name = "會員",
                        func_cls = 60,
                        func_version = "Web",
                        sort_no = 22,
                        func_href = "../Mobile/CRM/Member",
                        func_parm = "",
                        other1 = "",
                        other2 = "../App.Html-1080/Person/CRMIndex.html",
                        other3 = ""
                    },
                    new Models.app_func_list()
                    {
                        func_id = "15118",
                        func_name = "員工",
                        func_cls = 60,
                        func_version = "Web",
                        sort_no = 23,
                        func_href = "../Mobile/HumanCapital/StaffRecordMgn",
                        func_parm = "",
                        other1 = "",
                        other2 = "../App.Html-1080/Employee/EmployeeRecord.html",
                        other3 = ""
                    },
                    new Models.app_func_list()
                    {
                        func_id = "19020",
                        func_name = "在職員工",
                        func_cls = 60,
                        func_version = "Web",
                        sort_no = 24,
                        func_href = "../Mobile/HumanCapital/StaffRecordMgn",
                        func_parm = "",
                        other1 = "",
                        other2 = "../App.Html-1080/Employee/EmployeeRecord1.html",
                        other3 = ""
                    },
                    new Models.app_func_list()
                    {
                        func_id = "05311",
                        func_name = "營運總覽",
                        func_cls = 70,
                        func_version = "",
                        sort_no = 25,
                        func_href = "/optourisreport/SalesVolumeSummary",
                        func_parm = "",
                        other1 = "",
                        other2 = "../App.Html-1080/SalesReport/SalesVolumeSummary.html",
                        other3 = ""
                    },
                    new Models.app_func_list()
                    {
                        func_id = "05312",
                        func_name = "營運總覽",
                        func_cls = 70,
                        func_version = "",
                        sort_no = 26,
                        func_href = "/optourisreport/SalesVolumeSummary",
                        func_parm = "1",
                        other1 = "",
                        other2 = "../App.Html-1080/SalesReport/SalesVolumeSummaryMonth.html",
                        other3 = ""
                    },
                    new Models.app_func_list()
                    {
                        func_id = "05313",
                        func_name = "營運總覽",
                        func_cls = 70,
                        func_version = "",
                        sort_no = 27,
                        func_href = "/optourisreport/SalesVolumeSummary",
                        func_parm = "2",
                        other1 = "",
                        other2 = "../App.Html-1080/SalesReport/SalesVolumeSummaryYear.html",
                        other3 = ""
                    },
                    new Models.app_func_list()
                    {
                        func_id = "09315",
                        func_name = "營運總覽",
                        func_cls = 70,
                        func_version = "",
                        sort_no = 27,
                        func_href = "/booking/companysorders?op=1",
                        func_parm = "",
                        other1 = "",
                        other2 = "../App.Html-1080/Reports_Web_Retail/日結單表下載.html",
                        other3 = ""
                    },
                    new Models.app_func_list()
                    {
                        func_id = "",
                        func_name = "",
                        func_cls = 70,
                        func_version = "",
                        sort_no = 27,
                        func_href = "",
                        func_parm = "",
                        other1 = "",
                        other2 = "",
                        other3 = ""
                    },
                    new Models.app_func_list()
                    {
                        func_id = "05110",
                        func_name = "員工銷售統計",
                        func_cls = 70,
                        func_version = "",
                        sort_no = 30,
                        func_href = "../optourisreport/StaffSaleStatic",
                        func_parm = "",
                        other1 = "",
                        other2 = "../App.Html-1080/SalesReport/SalesVolumeSummaryYear.html",
                        other3 = ""
                    },
                    new Models.app_func_list()
                    {
                        func_id = "00119",
                        func_name = "訂單管理",
                        func_cls = 90,
                        func_version = "Web",
                        sort_no = 1,
                        func_href = "../Mobile/RetailSales/OrderForm",
                        func_parm = "",
                        other1 = "",
                        other2 = "../App.Html-1080/HumanCapital/AttendanceCheck.html",
                        other3 = ""
                    },
                    new Models.app_func_list()
                    {
                        func_id = "00120",
                        func_name = "零售日結單",
                        func_cls = 90,
                        func_version = "",
                        sort_no = 2,
                        func_href = "../Mobile/RetailSales/RetailDayReport",
                        func_parm = "",
                        other1 = "",
                        other2 = "../App.Html-1080/SalesReport/SalesVolumeSummary.html",
                        other3 = ""
                    },
                    new Models.app_func_list()
                    {
                        func_id = "25117",
                        func_name = "法會",
                        func_cls = 90,
                        func_version = "",
                        sort_no = 3,
                        func_href = "../RetailSalesMobile/RetailSales/FaHuiStatic",
                        func_parm = "",
                        other1 = "",
                        other2 = "../App.Html-1080/SalesReport/SalesVolumeSummaryYear.html",
                        other3 = ""
                    }
                };
        }
    }
}
