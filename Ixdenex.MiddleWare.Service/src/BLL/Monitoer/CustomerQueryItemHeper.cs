/*
 * Looks up an item by its number and returns it together with its latest qualifying promotion.
 * GetCustomerQueryItemInfo runs a joined item query and maps each returned row into a
 * QueryItemInfo. For each row it then runs the promotion SQL cached in special_sql and attaches
 * any rows found to that item's Specials. Every outcome (success, no data or exception) is wrapped
 * in a QueryItemResult. Exceptions are logged through GlobalHelper rather than thrown to the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using Ixdenex.MiddleWare.Business;

namespace Ixdenex.MiddleWare.Service.BLL.Monitoer
{
    /// <summary>
    /// Keeps no per-call state. Its only static field is the promotion SQL text, and the nested
    /// classes define the shape of the returned data.
    /// </summary>
    public static class CustomerQueryItemHeper
    {
        #region 属性
        /// <summary>
        /// Promotion query text. It is assigned once by the static constructor and only read
        /// afterwards, so the string is not rebuilt for every item row.
        /// </summary>
        private static string special_sql;
        #endregion

        #region 构造函数
        /// <summary>
        /// Runs before the class is first used. It only stores a literal string, so it touches no
        /// database and has no failure path.
        /// </summary>
        static CustomerQueryItemHeper()
        {
            special_sql =  GetItemLatelySpecialSql();
        }
        #endregion

        #region 方法
        /// <summary>
        /// 查询商品信息
        /// </summary>
        /// <param name="item_no">商品编号</param>
        /// <returns>商品信息</returns>
        public static QueryItemResult<List<QueryItemInfo>> GetCustomerQueryItemInfo(string item_no)
        {
            // Everything, including the per-row promotion queries, sits in one try. Any exception
            // therefore discards rows already mapped and yields a failed result instead of a
            // partial list.
            try
            {
                // The left joins keep the item even when its brand, unit or class code has no
                // matching row. In that case the name columns come back as DBNull, which ToString
                // turns into an empty string. sale_price comes from the database function
                // dbo.Get_Sale_Price rather than from a column of the item table.
                string s = @" select a.item_no,a.item_subno,a.item_name,a.brand_no,a.unit_no,a.class_no,a.item_size,a.product_area,dbo.Get_Sale_Price(a.item_no) sale_price,a.grade,b.brand_name,c.unit_name,d.class_name ,a.vip_price,a.spec_price  from tb_base_item_info a
                            left join tb_base_brand_info b on a.brand_no=b.brand_no
                            left join tb_base_unit_info c on a.unit_no=c.unit_no
                            left join tb_base_class_info d on a.class_no=d.class_no
                            where a.item_no=@item_no";
                // The item number is bound as a parameter, not concatenated into the query text.
                DataSet ds = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(s, new System.Data.SqlClient.SqlParameter("@item_no", item_no));
                // Only a missing DataSet or table list stops here. A table with zero rows falls
                // through and leaves info_list empty. It then gets the same no-data message from
                // the check after the loops.
                if (ds == null || ds.Tables == null || ds.Tables.Count <= 0) return new QueryItemResult<List<QueryItemInfo>> { Result = false, Message = "查询商品信息无数据" };

                List<QueryItemInfo> info_list = new List<QueryItemInfo>();
                // Every table and every row is mapped. If the item query matches several rows, the
                // list holds one entry per row, each with its own promotion lookup.
                foreach (DataTable dt in ds.Tables)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        // brand_no, unit_no and class_no are trimmed; the other text columns are
                        // kept as returned. A DBNull price becomes 0. A non-null value that
                        // decimal.Parse cannot read throws, lands in the catch block and fails the
                        // whole call. base_price and sale_price read the same column, so both
                        // start equal: a Get_Sale_Price of 12.50 gives 12.50 for each.
                        QueryItemInfo item_info = new QueryItemInfo()
                        {
                            item_no = dr["item_no"].ToString(),
                            item_subno = dr["item_subno"].ToString(),
                            item_name = dr["item_name"].ToString(),
                            brand_no = dr["brand_no"].ToString().Trim(),
                            brand_name = dr["brand_name"].ToString(),
                            unit_no = dr["unit_no"].ToString().Trim(),
                            unit_name = dr["unit_name"].ToString(),
                            class_no = dr["class_no"].ToString().Trim(),
                            class_name = dr["class_name"].ToString(),
                            item_size = dr["item_size"].ToString(),
                            product_area = dr["product_area"].ToString(),
                            sale_price = dr["sale_price"] is DBNull ? 0 : decimal.Parse(dr["sale_price"].ToString()),
                            grade = dr["grade"].ToString(),
                            spec_price = dr["spec_price"] is DBNull ? 0 : decimal.Parse(dr["spec_price"].ToString()),
                            vip_price = dr["vip_price"] is DBNull ? 0 : decimal.Parse(dr["vip_price"].ToString()),
                            Specials = new List<QueryItemSpecial>(),
                            base_price = dr["sale_price"] is DBNull ? 0 : decimal.Parse(dr["sale_price"].ToString()),
                        };

                        // 执行SQL 1 获取商品最近一条促销信息
                        List<System.Data.SqlClient.SqlParameter> ps = new List<System.Data.SqlClient.SqlParameter>();
                        // Bound from the method argument, the same value the item query filtered
                        // on. The promotion SQL matches it against FPD2_CLASS_LIST on detail lines
                        // whose FPD2_CLASS_TYPE is '0'.
                        ps.Add(new System.Data.SqlClient.SqlParameter("@item_no", item_no));
                        // The empty @sheet_type, @price_type and @oper_date switch their filters
                        // off. Each of those SQL conditions begins with a test that the parameter
                        // equals '' or'.
                        ps.Add(new System.Data.SqlClient.SqlParameter("@sheet_type", ""));
                        ps.Add(new System.Data.SqlClient.SqlParameter("@price_type", ""));
                        ps.Add(new System.Data.SqlClient.SqlParameter("@oper_date",""));
                        // @date and @time both carry today's date at midnight. A sheet qualifies
                        // when its end date is on or after that value and its start date is on or
                        // before it.
                        ps.Add(new System.Data.SqlClient.SqlParameter("@date", System.DateTime.Now.Date));
                        ps.Add(new System.Data.SqlClient.SqlParameter("@time", System.DateTime.Now.Date));
                        // With @branch_no empty, CHARINDEX against or for an empty string returns
                        // 0. So only sheets whose FPH_BRANCH_NO and FPH_BRANCH_LIST are both empty
                        // or null pass the two branch conditions.
                        ps.Add(new System.Data.SqlClient.SqlParameter("@branch_no", ""));
                        ps.Add(new System.Data.SqlClient.SqlParameter("@customer_limit", ""));
                        // The value 'true' satisfies the customer-limit condition on its own. The
                        // empty @customer_limit is therefore never consulted, and a sheet with any
                        // FPH_VIP_LIMIT can qualify.
                        ps.Add(new System.Data.SqlClient.SqlParameter("@role_allsales", "true"));

                        // Runs once per item row. Because the SQL takes top 1 ordered by
                        // FPH_OPER_DATE descending, each call yields at most one promotion: the
                        // most recently operated sheet that passes every filter.
                        DataSet specialDs = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(special_sql, ps.ToArray());
                        // A missing promotion result is not an error. The item is still added,
                        // with an empty Specials list.
                        if (specialDs != null && specialDs.Tables != null && specialDs.Tables.Count > 0)
                        {
                            foreach (DataTable specialDt in specialDs.Tables)
                            {
                                foreach (DataRow specialDr in specialDt.Rows)
                                {
                                    QueryItemSpecial Special_Info = new QueryItemSpecial()
                                    {
                                        sheet_type = specialDr["fph_sheet_type"].ToString(),
                                        price_type = specialDr["sale_price_type"].ToString(),
                                        sheet_no = specialDr["fph_sheet_no"].ToString(),
                                        memo = specialDr["fph_memo"].ToString(),
                                        branch_no = specialDr["fph_branch_no"].ToString(),
                                        branch_list = specialDr["fph_branch_list"].ToString(),
                                        customer_limit = specialDr["fph_vip_limit"].ToString(),
                                        start_date = specialDr["fph_start_date"].ToString(),
                                        end_date = specialDr["fph_end_date"].ToString(),
                                        time_frame = specialDr["fph_time_frame"].ToString(),
                                        week_frame = specialDr["fph_week_frame"].ToString(),
                                        day_frame = specialDr["fph_day_frame"].ToString(),
                                        criterias = specialDr["fph_criterias"].ToString(),
                                        items_type = specialDr["fpd2_class_type"].ToString(),
                                        items_list = specialDr["fpd2_class_list"].ToString(),
                                        promo_desc = specialDr["fpd2_memo"].ToString(),
                                        oper_date = specialDr["fph_oper_date"].ToString(),
                                        oper_id = specialDr["fph_oper_id"].ToString(),
                                    };
                                    // Specials was initialised in the object initializer above, so
                                    // this Add never meets a null list.
                                    item_info.Specials.Add(Special_Info);
                                }
                            }
                        }

                        // The item is added only after its promotion lookup finishes. An exception
                        // in that lookup leaves it out along with the whole result.
                        info_list.Add(item_info);
                    }
                }

                // An empty list becomes a failure with the same no-data message as the early
                // return, so callers see identical output for no tables and for no rows.
                if (info_list.Count <= 0) return new QueryItemResult<List<QueryItemInfo>> { Result = false, Message = "查询商品信息无数据" };
                else return new QueryItemResult<List<QueryItemInfo>> { Result = true, Data = info_list };
            }
            catch (Exception err)
            {
                // Logs the full exception text, stack trace included, to the database under the
                // class and method tag before the failure is returned.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("CustomerQueryItemHeper-GetCustomerQueryItemInfo", string.Concat("查询商品信息表错误\n", err.ToString()));
                // Only err.Message reaches the caller, appended to the failure text. Data is left
                // unset, so it stays null.
                return new QueryItemResult<List<QueryItemInfo>>
                {
                    Result =  false,
                    Message = "查询商品信息失败 ： " + err.Message
                };
            }
        }
        #endregion

        #region 执行SQL方法
        /// <summary>
        ///  获取商品最近一条促销信息SQL
        /// </summary>
        /// <returns></returns>
        private static string GetItemLatelySpecialSql()
        {
            // Joins promotion headers to their detail lines by sheet type and sheet number. The
            // WHERE clause tests columns of b, so headers without a matching detail line are
            // dropped and the left join behaves like an inner join. Besides the parameter filters,
            // it checks the time frame and week frame against the current hour and weekday from
            // GETDATE. It requires today's date in yyyy-mm-dd form (style 23) to appear in
            // FPH_DAY_FRAME. It also requires FPH_STATUS to be '0' and FPH_VALID_FLAG to be empty
            // or '1'.
            return @"select top 1  a.FPH_SHEET_TYPE, a.FPH_SHEET_NO, a.FPH_MEMO, a.FPH_BRANCH_NO, a.FPH_BRANCH_LIST, a.FPH_VIP_LIMIT, a.FPH_START_DATE, a.FPH_END_DATE, a.FPH_TIME_FRAME, a.FPH_WEEK_FRAME, a.FPH_DAY_FRAME,
                            a.FPH_CRITERIAS, b.FPD2_CLASS_TYPE,b.SALE_PRICE_TYPE, b.FPD2_CLASS_LIST,FPH_OPER_DATE,a.FPH_OPER_ID, b.FPD2_MEMO from tb_fphead a left join tb_fpdetail2 b on a.fph_sheet_type = b.fph_sheet_type and a.fph_sheet_no = b.fph_sheet_no 
                            where 
                                  b.FPD2_CLASS_TYPE = '0' and b.FPD2_CLASS_LIST = @item_no
                                  -- 2019-4-20  添加促销单的类型
                                  and (@price_type = '' or CHARINDEX(b.SALE_PRICE_TYPE ,@price_type) > 0)
                                  -- 2019-4-16  添加特殊权限查询全部促销 dev01
                                  and (@sheet_type = '' or CHARINDEX(a.FPH_SHEET_TYPE, @sheet_type) > 0)
                                  and (@oper_date = '' or CHARINDEX(dbo.f_get_oper(a.OPER_DATE), @oper_date) > 0)
                                  and a.fph_end_date  >= @date  and a.FPH_START_DATE <= @time
                                  and charindex(a.fph_time_frame,'1|2|3', PATINDEX('%' + convert(varchar,datepart(hh,getdate())) + '%','1至6点|7至12点|13至18点|19至24点')) > 0
                                  and charindex(a.FPH_WEEK_FRAME, '1|2|3|4|5|6|7', PATINDEX('%' + convert(varchar,datepart(dw, Getdate())) + '%', '123456刚')) > 0
                                  and charindex(CONVERT(varchar(100), GETDATE(), 23), FPH_DAY_FRAME) > 0
	                              and ( a.FPH_BRANCH_NO = '' or a.FPH_BRANCH_NO is null or charindex(a.FPH_BRANCH_NO,@branch_no ) > 0 )
                                  and ( a.FPH_BRANCH_LIST = '' or a.FPH_BRANCH_LIST is null or  charindex(@branch_no ,a.FPH_BRANCH_LIST) > 0 )
                                  -- 2019-5-24  添加促销验证特殊权限客户可查询全部价格标识
                                  and (@role_allsales = 'true' or charindex('|' + a.FPH_VIP_LIMIT + '|', @customer_limit) > 0)
                                  and charindex(a.FPH_STATUS, '0') > 0
                           		  and(a.FPH_VALID_FLAG = '' or a.FPH_VALID_FLAG = '1')
                           		  order by  a.FPH_OPER_DATE desc";
        }

        #endregion

        #region 内部类
        /// <summary>
        /// 商品对象基础信息类
        /// </summary>
        public class QueryItemInfo
        {
            /// <summary>
            /// 商品编号
            /// </summary>
            public string item_no { get; set; }
            /// <summary>
            /// 商品名称
            /// </summary>
            public string item_name { get; set; }
            /// <summary>
            /// 助记码
            /// </summary>
            public string item_subno { get; set; }
            /// <summary>
            /// 商品牌号
            /// </summary>
            public string brand_no { get; set; }
            /// <summary>
            /// 商品牌部名
            /// </summary>
            public string brand_name { get; set; }
            /// <summary>
            /// 商品单位编号
            /// </summary>
            public string unit_no { get; set; }
            /// <summary>
            /// 商品单位名
            /// </summary>
            public string unit_name { get; set; }
            /// <summary>
            /// 商品类目编号
            /// </summary>
            public string class_no { get; set; }
            /// <summary>
            /// 商品类目名
            /// </summary>
            public string class_name { get; set; }
            /// <summary>
            /// 规格（统称）
            /// </summary>
            public string item_size { get; set; }
            /// <summary>
            /// 产地
            /// </summary>
            public string product_area { get; set; }
            /// <summary>
            /// 当前售价
            /// </summary>
            public decimal sale_price { get; set; }
            /// <summary>
            /// 商品级别
            /// </summary>
            public string grade { get; set; }
            /// <summary>
            /// 客户等级价
            /// </summary>
            public decimal vip_price { get; set; }
            /// <summary>
            /// 特殊客户价
            /// </summary>
            public decimal spec_price { get; set; }
            /// <summary>
            /// 商品促销内容
            /// </summary>
            public List<QueryItemSpecial> Specials { get; set; }
            /// <summary>
            /// 商品基础售价（建档售价）
            /// </summary>
            public decimal base_price { get; set; }
        }
        /// <summary>
        /// 商品促销内容类
        /// </summary>
        public class QueryItemSpecial
        {
            /// <summary>
            /// 促销单类型： 101 仅促单|1APS 平台促销|2011 买赠促销|3011 特价促销|3021 中价促销|1300 电子券促销
            /// </summary>
            public string sheet_type { get; set; }
            /// <summary>
            /// 商品售价类型： 0 建档价 | 1 零售价 | 2 特价 | 3 中价 | 4 会员价   ** 当售价类型为零售价时促销无效
            /// </summary>
            public string price_type { get; set; }
            /// <summary>
            /// 促销单单号
            /// </summary>
            public string sheet_no { get; set; }
            /// <summary>
            /// 促销简介
            /// </summary>
            public string memo { get; set; }
            /// <summary>
            /// 所属门店(促销门店单选)
            /// </summary>
            public string branch_no { get; set; }
            /// <summary>
            /// 所属门店(促销门店多选)
            /// </summary>
            public string branch_list { get; set; }
            /// <summary>
            /// 客户限制(促销门店限制单选)
            /// </summary>
            public string customer_limit { get; set; }
            /// <summary>
            /// 开始日期
            /// </summary>
            public string start_date { get; set; }
            /// <summary>
            /// 结束日期
            /// </summary>
            public string end_date { get; set; }
            /// <summary>
            /// 时间段限制
            /// </summary>
            public string time_frame { get; set; }
            /// <summary>
            /// 星期段限制
            /// </summary>
            public string week_frame { get; set; }
            /// <summary>
            /// 日期段限制
            /// </summary>
            public string day_frame { get; set; }
            /// <summary>
            /// 促销限制(会员模式生效)
            /// </summary>
            public string criterias { get; set; }
            /// <summary>
            /// 商品类型 操作日期（买赠促销/特价促销 = 0商品限制  1 类目限制  2 类别（未用到））
            /// </summary>
            public string items_type { get; set; }
            /// <summary>
            /// 商品类型值：商品编号/类目编号 操作日期（买赠促销/特价促销 = 商品编号/类目编号）
            /// </summary>
            public string items_list { get; set; }
            /// <summary>
            /// 促销简述：操作日期（促销单促销优惠说明,前端显示文字）
            /// </summary>
            public string promo_desc { get; set; }
            /// <summary>
            /// 促销生效操作日期
            /// </summary>
            public string oper_date { get; set; }
            /// <summary>
            /// 促销生效操作人
            /// </summary>
            public string oper_id { get; set; }

        }
        /// <summary>
        /// 商品相关操作返回类
        /// </summary>
        /// <typeparam name="T">商品相关返回对象类型</typeparam>
        public class QueryItemResult<T>
        {
            /// <summary>
            /// 返回结果
            /// </summary>
            public bool Result { get; set; }
            /// <summary>
            /// 返回信息
            /// </summary>
            public string Message { get; set; }
            /// <summary>
            /// 返回数据 泛型
            /// </summary>
            public T Data { get; set; }
        }
        #endregion
    }
}
