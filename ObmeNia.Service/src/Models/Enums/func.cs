namespace ObmeNia.Service.Models
{
    /// <summary>
    /// The app's functions that a user's rights (ba_systemrights.review_flag) are given for;
    /// the numbers are the review flags, from 100.
    /// </summary>
    public enum func
    {
        picking = 100,
        purchase,
        demand,
        distri_task,
        dtbt_pick_sep,
        dtbt_load_car,
        purchase_rpt,
        purchase_in,
        purchase_validata_in,
        invty_make,
        branch_recpt,
        item_add,
        item_edit,
        item_edit_price,
        item_rpt,
        collect,
        posSaleBatch,
        posSale,
        clock,
        in_common,
        allocate,
        note
    }
}
