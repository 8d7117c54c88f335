// The OMC (store monitor screen) results that BLL/Monitoer/MonitoerHelper builds (field names and
// types as it sets them).

using Newtonsoft.Json;

namespace Ixdenex.MiddleWare.Models.MonitoerInfo
{
    /// <summary>
    /// A class code and its display name, both plain strings, so a class number keeps any leading
    /// zeros it has.
    /// </summary>
    public class ItemClass
    {
        public string class_no { get; set; }
        public string class_name { get; set; }
    }

    /// <summary>The reply of an OMC call; ObmeNiaService sends it as JSON.</summary>
    public class MonitoerResult
    {
        /// <summary>
        /// The parameterless constructor leaves every bool false, every int 0 and every string and
        /// object null. Json.NET can use it to deserialize a result.
        /// </summary>
        public MonitoerResult()
        {
        }

        /// <summary>
        /// Sets only Result. Success and RtnFlag stay false, so new MonitoerResult(true) still
        /// serializes Success as false.
        /// </summary>
        public MonitoerResult(bool result)
        {
            Result = result;
        }

        /// <summary>
        /// Result, Success and RtnFlag are separate bools, and Message, RtnMsg and Msg are separate
        /// strings. Nothing here keeps them in step, so a reader must look at whichever member the
        /// builder set.
        /// </summary>
        public bool Result { get; set; }
        public bool Success { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// Data and RtnValue are typed object, so the JSON shape of each comes from the runtime
        /// type of what is stored. For example, a list of omc_pay_way rows becomes an array of
        /// objects with pay_amount and pay_name.
        /// </summary>
        public object Data { get; set; }
        public int Tag { get; set; }
        public bool RtnFlag { get; set; }
        public string RtnMsg { get; set; }
        public int RtnCode { get; set; }
        public object RtnValue { get; set; }
        public int CurrentNo { get; set; }
        public string Msg { get; set; }

        /// <summary>
        /// Serializes with Json.NET's default settings. Every public property is written under its
        /// declared name, nulls included, and any DateTime inside Data comes out in ISO 8601 form.
        /// </summary>
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }
    }

    /// <summary>
    /// Rows go in Data, with TotalCount carried alongside; nothing here ties TotalCount to the
    /// number of rows in Data.
    /// </summary>
    public class PageResult
    {
        public object Data { get; set; }
        public int TotalCount { get; set; }
    }

    public class ScreenProperty
    {
        public string screen_no { get; set; }
        /// <summary>
        /// The image numbers are nullable, so a screen without an image serializes null rather than
        /// 0. business_star is not nullable, so an unset rating reads 0.
        /// </summary>
        public int? business_license_image_no { get; set; }
        public int? head_image_no { get; set; }
        public string merchant_name { get; set; }
        public string booth_no { get; set; }
        public string booth_title { get; set; }
        public int business_star { get; set; }
    }

    public class TemplateProperty
    {
        public int template_no { get; set; }
        public int item_range_type { get; set; }
        public string item_range_value { get; set; }
        public string caption { get; set; }
        /// <summary>
        /// Five separate nullable image slots; an empty slot serializes as null.
        /// </summary>
        public int? image1_no { get; set; }
        public int? image2_no { get; set; }
        public int? image3_no { get; set; }
        public int? image4_no { get; set; }
        public int? image5_no { get; set; }
    }

    public class branch_info
    {
        public string branch_no { get; set; }
        public string branch_name { get; set; }
    }

    public class omc_branch_sale
    {
        public decimal sale_amount { get; set; }
        public string branch_name { get; set; }
    }

    public class omc_guest_total
    {
        public decimal sale_price { get; set; }
        public string type { get; set; }
        public int sale_times { get; set; }
    }

    public class omc_guest_vip_compare_total
    {
        public decimal cust_total { get; set; }
        public decimal vip_total { get; set; }
        public string type { get; set; }
    }

    public class omc_new_vip_total
    {
        public int vip_count { get; set; }
        public string type { get; set; }
    }

    public class omc_option
    {
        public string option_key { get; set; }
        public string option_name { get; set; }
        public string option_val { get; set; }
        public string val_desc { get; set; }
        /// <summary>
        /// timestamp and update_time are strings here, so their text goes out unchanged.
        /// omc_template_item_full.update_time is a DateTime and is formatted by the serializer
        /// instead.
        /// </summary>
        public string timestamp { get; set; }
        public string update_time { get; set; }
    }

    public class omc_pay_way
    {
        public decimal pay_amount { get; set; }
        public string pay_name { get; set; }
    }

    public class omc_price_show
    {
        public string item_name { get; set; }
        public decimal sale_price { get; set; }
        public decimal spec_price { get; set; }
        public decimal vip_price { get; set; }
    }

    public class omc_ps_amount_total
    {
        public decimal ps_amt { get; set; }
        public decimal yh_amt { get; set; }
        public string type { get; set; }
    }

    public class omc_ps_total
    {
        /// <summary>
        /// Quantities are decimal, so fractional quantities are held exactly rather than rounded as
        /// a double would be.
        /// </summary>
        public decimal ps_qty { get; set; }
        public decimal yh_qty { get; set; }
        public string type { get; set; }
    }

    /// <summary>
    /// Counts are int and amounts decimal. total_amount and total_count are stored as given, not
    /// summed from the incoming and received members.
    /// </summary>
    public class omc_purchase_order
    {
        public decimal incoming_amount { get; set; }
        public int incoming_count { get; set; }
        public decimal received_amount { get; set; }
        public int received_count { get; set; }
        public decimal total_amount { get; set; }
        public int total_count { get; set; }
    }

    public class omc_sale_amt_total
    {
        public decimal sale_amt { get; set; }
        public string type { get; set; }
    }

    public class omc_template
    {
        public string template_key { get; set; }
        public int com_no { get; set; }
        public string template_val { get; set; }
        public string template_name { get; set; }
        public int template_type { get; set; }
        public string timestamp { get; set; }
        public string update_time { get; set; }
    }

    public class omc_template_item
    {
        public int row_no { get; set; }
        public string item_no { get; set; }
        public string item_name { get; set; }
    }

    public class omc_template_item_full
    {
        public string item_subno { get; set; }
        public string item_no { get; set; }
        public string item_name { get; set; }
        public string class_name { get; set; }
        /// <summary>
        /// A non-nullable DateTime, so an unset row carries DateTime.MinValue rather than null.
        /// </summary>
        public System.DateTime update_time { get; set; }
    }

    public class omc_yh_total
    {
        public decimal yh_amt { get; set; }
        public string type { get; set; }
    }
}
