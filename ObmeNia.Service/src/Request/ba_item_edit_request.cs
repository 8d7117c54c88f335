/*
 * Edits a store's item master record by turning a JSON payload into a batch of SQL statements and
 * running it as one non-query. Execute deserializes content into an ItemCreate, checks the
 * barcode, and hands the object to update. update writes a ba_item update for every supplied
 * field. For any branch_no other than 165002, it also writes an insert-then-update pair on
 * ba_itembranch for the price fields. The batch goes to DataService.ExecuteNonQuery through
 * dbHelper, and that call's result is returned serialized as JSON.
 */
using Globals.Result;
using ObmeNia.Service.Models;
using ObmeNia.Service.Utility;
using Newtonsoft.Json;
using System.Text;
using System;

namespace ObmeNia.Service.Request
{
    /// <summary>
    /// 门店商品资料编辑
    /// </summary>
    public class ba_item_edit_request : base_request, ObmeNia.Service.InterFace.IRequest
    {
        /// <summary>
        /// JSON text that Execute deserializes into an ItemCreate; it must be set before Execute is
        /// called.
        /// </summary>
        public string content { get; set; }
        /// <summary>
        /// Decides whether branch price statements are generated, and is the createShop filter for
        /// the sort_no update.
        /// </summary>
        public string branch_no { get; set; }
        #region Execute
        /// <summary>
        /// 执行门店商品资料编辑
        /// </summary>
        /// <returns></returns>
        public string Execute()
        {
            // If content deserializes to null, the bo.item_no access below throws before any SQL
            // is built.
            ItemCreate bo = null;
            string result = "";

            //反序列化从前台接收到的JSON参数。
            bo = JsonConvert.DeserializeObject<ItemCreate>(content);

            if (validataBarcode(bo.item_no, bo.item_subno) == false)
            {
                TigerResult<string> res = new TigerResult<string>(false, "条码错误");
                res.ErrKey = "-1";
                // Returns at once with ErrKey "-1", so no statement reaches the database.
                return JsonConvert.SerializeObject(res);
            }

            //调用更新方法
            result = update(bo);

            //返回结果
            return JsonConvert.SerializeObject(DataService.ExecuteNonQuery(dbHelper, result));
        }

        #endregion
        /// <summary>
        /// 校验条码的合法性
        /// </summary>
        /// <param name="item_no">货号</param>
        /// <param name="item_subno">条码</param>
        /// <returns></returns>
        private bool validataBarcode(string item_no, string item_subno)
        {
            if (string.IsNullOrEmpty(item_subno))
            {
                return true;
            }
            return true;
        }

        
        /// <summary>
        /// update
        /// </summary>
        /// <returns></returns>
        private string update(ItemCreate obj)
        {
            //声明更新buffer
            StringBuilder sbItemInfo = new StringBuilder();
            // Both parts start empty, so when nothing is supplied update returns just ";;".
            string sItemSql = "";
            // Stays empty unless a price is supplied and the branch is not 165002.
            string sBranchSql = "";

            //组合商品资料字段
            if (string.IsNullOrEmpty(obj.item_name) == false) AppendField(sbItemInfo, string.Format(@"item_name='{0}' ", SqlText(obj.item_name)));
            // Text fields are written only when non-empty, so this request cannot clear a column
            // to an empty string.
            if (string.IsNullOrEmpty(obj.item_subno) == false) AppendField(sbItemInfo, string.Format(@"item_subno='{0}' ", SqlText(obj.item_subno)));
            // The sub-name is cut to its first 10 characters; a 12-character value keeps
            // characters 0 to 9.
            if (string.IsNullOrEmpty(obj.item_subname) == false) AppendField(sbItemInfo, string.Format(@"item_subname='{0}' ", SqlText(obj.item_subname.Length > 10 ? obj.item_subname.Substring(0, 10) : obj.item_subname)));
            if (string.IsNullOrEmpty(obj.class_no) == false) AppendField(sbItemInfo, string.Format(@"class_no='{0}' ", SqlText(obj.class_no)));
            if (string.IsNullOrEmpty(obj.weight_flag) == false) AppendField(sbItemInfo, string.Format(@"weight_flag='{0}' ", SqlText(obj.weight_flag)));
            if (string.IsNullOrEmpty(obj.brand_no) == false) AppendField(sbItemInfo, string.Format(@"brand_no='{0}' ", SqlText(obj.brand_no)));
            if (string.IsNullOrEmpty(obj.sup_no) == false) AppendField(sbItemInfo, string.Format(@"sup_no='{0}' ", SqlText(obj.sup_no)));
            if (string.IsNullOrEmpty(obj.item_size) == false) AppendField(sbItemInfo, string.Format(@"item_size='{0}' ", SqlText(obj.item_size)));
            if (string.IsNullOrEmpty(obj.unit_no) == false) AppendField(sbItemInfo, string.Format(@"unit_no='{0}' ", SqlText(obj.unit_no)));
            if (string.IsNullOrEmpty(obj.base_price) == false) AppendField(sbItemInfo, string.Format(@"base_price='{0}' ", SqlText(obj.base_price)));
            if (string.IsNullOrEmpty(obj.in_price) == false) AppendField(sbItemInfo, string.Format(@"in_price='{0}' ", SqlText(obj.in_price)));
            if (string.IsNullOrEmpty(obj.sale_price) == false) AppendField(sbItemInfo, string.Format(@"sale_price='{0}' ", SqlText(obj.sale_price)));
            if (string.IsNullOrEmpty(obj.vip_price) == false) AppendField(sbItemInfo, string.Format(@"vip_price='{0}' ", SqlText(obj.vip_price)));
            if (string.IsNullOrEmpty(obj.product_area) == false) AppendField(sbItemInfo, string.Format(@"product_area='{0}' ", SqlText(obj.product_area)));
            if (string.IsNullOrEmpty(obj.grade) == false) AppendField(sbItemInfo, string.Format(@"grade='{0}' ", SqlText(obj.grade)));
            // Numeric fields are written unquoted and only when greater than zero, so zero or
            // negative values leave the column unchanged.
            if (obj.init_qty > 0) AppendField(sbItemInfo, string.Format(@"init_qty={0} ", obj.init_qty));
            if (string.IsNullOrEmpty(obj.sale_type) == false) AppendField(sbItemInfo, string.Format(@"sale_type='{0}' ", SqlText(obj.sale_type)));
            if (string.IsNullOrEmpty(obj.counter_no) == false) AppendField(sbItemInfo, string.Format(@"counter_no='{0}' ", SqlText(obj.counter_no)));
            if (obj.shelf_day > 0) AppendField(sbItemInfo, string.Format(@"shelf_day={0} ", obj.shelf_day));
            if (obj.buy_cycle > 0) AppendField(sbItemInfo, string.Format(@"buy_cycle={0} ", obj.buy_cycle));
            if (obj.arrive_cycle > 0) AppendField(sbItemInfo, string.Format(@"arrive_cycle={0} ", obj.arrive_cycle));
            if (obj.buy_tax > 0) AppendField(sbItemInfo, string.Format(@"buy_tax={0} ", obj.buy_tax));
            if (obj.sale_tax > 0) AppendField(sbItemInfo, string.Format(@"sale_tax={0} ", obj.sale_tax));
            if (string.IsNullOrEmpty(obj.bind_flag) == false) AppendField(sbItemInfo, string.Format(@"bind_flag='{0}' ", SqlText(obj.bind_flag)));
            if (string.IsNullOrEmpty(obj.item_son_no) == false) AppendField(sbItemInfo, string.Format(@"item_son_no='{0}' ", SqlText(obj.item_son_no)));
            if (obj.item_son_qty > 0) AppendField(sbItemInfo, string.Format(@"item_son_qty={0} ", obj.item_son_qty));
            if (string.IsNullOrEmpty(obj.flag1) == false) AppendField(sbItemInfo, string.Format(@"flag1='{0}' ", SqlText(obj.flag1)));
            if (string.IsNullOrEmpty(obj.flag2) == false) AppendField(sbItemInfo, string.Format(@"flag2='{0}' ", SqlText(obj.flag2)));
            if (string.IsNullOrEmpty(obj.stock_flag) == false) AppendField(sbItemInfo, string.Format(@"stock_flag='{0}' ", SqlText(obj.stock_flag)));
            if (string.IsNullOrEmpty(obj.sub_price_flag) == false) AppendField(sbItemInfo, string.Format(@"sub_price_flag='{0}' ", SqlText(obj.sub_price_flag)));
            if (string.IsNullOrEmpty(obj.changepx_flag) == false) AppendField(sbItemInfo, string.Format(@"changepx_flag='{0}' ", SqlText(obj.changepx_flag)));
            if (string.IsNullOrEmpty(obj.branch_buy) == false) AppendField(sbItemInfo, string.Format(@"branch_buy='{0}' ", SqlText(obj.branch_buy)));
            if (string.IsNullOrEmpty(obj.other1) == false) AppendField(sbItemInfo, string.Format(@"other1='{0}' ", SqlText(obj.other1)));
            if (string.IsNullOrEmpty(obj.other2) == false) AppendField(sbItemInfo, string.Format(@"other2='{0}' ", SqlText(obj.other2)));
            // Unlike the fields above, num1 to num5 use >= 0, so a zero is written and only
            // negative values are skipped.
            if (obj.num1 >= 0) AppendField(sbItemInfo, string.Format(@"num1={0} ", obj.num1));
            if (obj.num2 >= 0) AppendField(sbItemInfo, string.Format(@"num2={0} ", obj.num2));
            if (obj.num3 >= 0) AppendField(sbItemInfo, string.Format(@"num3={0} ", obj.num3));
            if (obj.num4 >= 0) AppendField(sbItemInfo, string.Format(@"num4={0} ", obj.num4));
            if (obj.num5 >= 0) AppendField(sbItemInfo, string.Format(@"num5={0} ", obj.num5));
            if (string.IsNullOrEmpty(obj.flag3) == false) AppendField(sbItemInfo, string.Format(@"flag3='{0}' ", SqlText(obj.flag3)));
            if (string.IsNullOrEmpty(obj.flag5) == false) AppendField(sbItemInfo, string.Format(@"flag5='{0}' ", SqlText(obj.flag5)));

            //组合商品资料更新语句
            if (sbItemInfo.Length > 0)
            {
                // Only adds a leading SQL comment for other branches; it does not change what the
                // update does.
                if (branch_no != "165002") sItemSql = "/* branch item edit */ ";
                // The comma before BillnoMaker relies on sbItemInfo being non-empty. Given
                // item_name "Tea" and sale_price "5", this yields "update ba_item set
                // item_name='Tea' ,sale_price='5' ,BillnoMaker='…',updateTime = now() where
                // Item_no='…';".
                sItemSql = sItemSql + "update ba_item set " + sbItemInfo.ToString() + ",BillnoMaker='" + SqlText(oper_id) + "',updateTime = now() where Item_no='" + SqlText(obj.item_no) + "';";
            }

            //排序号
            if (string.IsNullOrEmpty(obj.sort_no) == false)
            {
                // A separate statement that only touches rows whose createShop equals this
                // branch_no. Placeholders are numbered out of order: {0} is item_no, {1} is
                // branch_no, {2} is sort_no and {3} is oper_id.
                sItemSql = sItemSql + string.Format(@"update ba_item set sort_no='{2}',BillnoMaker='{3}' where Item_no='{0}' and createShop='{1}';", SqlText(obj.item_no), SqlText(branch_no), SqlText(obj.sort_no), SqlText(oper_id));
            }

            //组合门店商品价格
            if (branch_no != "165002")
            {
                // Branch price rows are built only when at least one of the four price fields is
                // supplied.
                if (string.IsNullOrEmpty(obj.sale_price) == false || string.IsNullOrEmpty(obj.in_price) == false || string.IsNullOrEmpty(obj.vip_price) == false || string.IsNullOrEmpty(obj.base_price) == false)
                {
                    // INSERT IGNORE makes sure a ba_itembranch row exists for the update that
                    // follows, and leaves an existing row as it is.
                    sBranchSql = string.Format(@"insert ignore into ba_itembranch(Item_no,branch_no) values('{0}','{1}')", SqlText(obj.item_no), SqlText(branch_no));

                    // Holds only the four price columns, kept apart from the ba_item field list.
                    StringBuilder sbPriceInfo = new StringBuilder();
                    if (string.IsNullOrEmpty(obj.base_price) == false) AppendField(sbPriceInfo, string.Format(@"base_price='{0}' ", SqlText(obj.base_price)));
                    if (string.IsNullOrEmpty(obj.in_price) == false) AppendField(sbPriceInfo, string.Format(@"in_price='{0}' ", SqlText(obj.in_price)));
                    if (string.IsNullOrEmpty(obj.sale_price) == false) AppendField(sbPriceInfo, string.Format(@"sale_price='{0}' ", SqlText(obj.sale_price)));
                    if (string.IsNullOrEmpty(obj.vip_price) == false) AppendField(sbPriceInfo, string.Format(@"vip_price='{0}' ", SqlText(obj.vip_price)));

                    // sbPriceInfo is non-empty here because of the check at 132, so the comma
                    // before BillnoMaker is valid; the row is keyed by both item and branch.
                    sBranchSql = sBranchSql + ";" + "update ba_itembranch set " + sbPriceInfo.ToString() + ",BillnoMaker='" + SqlText(oper_id) + "',updateTime = now() where Item_no='" + SqlText(obj.item_no) + "' and branch_no='" + SqlText(branch_no) + "'";
                }

                if (string.IsNullOrEmpty(obj.sale_price) == false)
                {
                    //修改门店商品价格
                    EditbranchSalePriceSql(obj.item_no, branch_no, obj.sale_price);
                }
            }

            //返回语句
            return sItemSql + ";" + sBranchSql + ";";
        }

        /// <summary>
        /// 追加更新字段，多个字段以逗号分隔
        /// </summary>
        private static void AppendField(StringBuilder sb, string field)
        {
            // Adds a comma only between fields: appending "a=1 " then "b=2 " gives "a=1 ,b=2 ".
            if (sb.Length > 0) sb.Append(",");
            sb.Append(field);
        }

        /// <summary>
        /// SQL字符串值转义
        /// </summary>
        private static string SqlText(string value)
        {
            // Doubles backslashes and single quotes so a value stays inside its quoted SQL
            // literal, and passes null through. For example, O'Brien\x becomes O''Brien\\x.
            return value == null ? null : value.Replace("\\", "\\\\").Replace("'", "''");
        }

        /// <summary>
        /// 门店商品售价更新语句
        /// </summary>
        /// <param name="item_no"></param>
        /// <param name="branch_no"></param>
        /// <param name="new_px"></param>
        private string EditbranchSalePriceSql(string item_no,string branch_no,string new_px)
        {
            //更新门店商品价格
            return string.Format(@"t.Price='{2}'  ", item_no, branch_no, new_px);
        }

        public string RequestName()
        {
            // Returns a fixed label for this request type, independent of any state.
            return "门店商品资料修改";
        }
    }
}
