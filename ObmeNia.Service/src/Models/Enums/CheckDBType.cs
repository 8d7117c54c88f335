namespace ObmeNia.Service.Models
{
    /// <summary>
    /// The database objects that ConnectionSetting.DoCheckAndUpdateDB checks once per channel.
    /// </summary>
    public enum CheckDBType
    {
        checkDBInit,
        uf_auto_gen_item_no,
        app_menu,
        Pr_Serv_po_plan_create,
        Pr_Serv_po_plan_collect,
        Pr_Serv_ta_allot_end,
        pr_app_mrp_import_data,
        pr_app_get_sheet_list,
        pr_app_get_sheet_info,
        pr_app_sheet_approve,
        pr_app_sheet_delete,
        uf_realtime_stock,
        uf_get_paydate
    }
}
