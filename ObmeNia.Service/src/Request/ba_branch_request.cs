/*
 * Returns the active branches as a JSON-serialized result: Execute serializes whatever Realize
 * yields, and Realize runs one fixed query through DataService.GetDataForSql on the inherited
 * dbHelper. The query keeps branches that are not deleted, not stopped and have sup_flag 'N', and
 * VerifySession is overridden to false.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using ObmeNia.Service.InterFace;

namespace ObmeNia.Service.Request
{
    /// <summary>
    /// 获取门店列表
    /// </summary>
    public class ba_branch_request : base_request, IRequest
    {
        /// <summary>
        /// 门店号
        /// </summary>
        public string branch_no { get; set; }

        /// <summary>
        /// 路由
        /// </summary>
        public string routes { get; set; }
        /// <summary>
        /// 请求
        /// </summary>
        /// <returns></returns>
        public string Execute()
        {
            return JsonConvert.SerializeObject(Realize());
        }
        /// <summary>
        /// 处理
        /// </summary>
        /// <returns></returns>
        public Globals.Result.TigerResult<List<Models.BaBranch>> Realize()
        {
            // Columns are aliased to value, text and del_permission_flag, and no property of this
            // request enters the query text.
            String sql = $@"SELECT a.branch_no value, a.branch_name text,sales_quit_dept_flag  del_permission_flag  FROM ba_branch a where deleted_flag = 'N' AND stop_flag = 'N'and sup_flag ='N'";
            return ObmeNia.Service.Utility.DataService.GetDataForSql<List<Models.BaBranch>>(dbHelper, sql);
        }

        /// <summary>
        /// Overrides the base_request property so this request reports false for session
        /// verification.
        /// </summary>
        public override bool VerifySession => false;
        /// <summary>
        /// 请求名
        /// </summary>
        /// <returns></returns>
        public string RequestName()
        {
            return "获取门店列表-ba_branch_request";
        }
    }
}
