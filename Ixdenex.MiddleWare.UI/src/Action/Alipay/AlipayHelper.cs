/*
 * Manages the Alipay link's shared helper and its database work. One static AlipayHelper is
 * created by Reload and handed out through _AlipayHelper and Instance. It loads and saves its
 * image list and shop dictionary as JSON rows keyed by the Alipay record's text. It also switches
 * a branch's database over to Alipay payment and reads the branch list and the shop-id rows the
 * shop screens bind to. SQL comes from resource strings chosen by the running ProductType, and
 * most methods report failure through a false return and a message rather than an exception.
 */
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.UI.Properties;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Tiger.Utility;
using Newtonsoft.Json;
using Ixdenex.Global;
using AopSdk;
using Tiger.Utility.DbAccess;
using Tiger.Utility.Product;

namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    partial class AlipayHelper
    {
        /// <summary>
        /// 支付宝对象
        /// </summary>
        private static AlipayHelper _alipayHelper = null;

        /// <summary>
        /// 是否编辑
        /// </summary>
        public bool IsEdit = false;
        /// <summary>
        /// 图片信息
        /// </summary>
        public List<AlipayBranchImageInfo> Images;
        /// <summary>
        /// 商户信息
        /// </summary>
        public Dictionary<string, AlipayShopInfo> AlipayBranchs;
        /// <summary>
        /// 支付宝配置信息
        /// </summary>
        public Alipay _AlipayInfo = null;

        /// <summary>
        /// 全国区县
        /// </summary>
        private List<AreaInfo> Areas = null;
        /// <summary>
        /// 支付宝门店类型
        /// </summary>
        private List<AlipayBranchItemTypeInfo> BranchType = null;
        /// <summary>
        /// 翻译
        /// </summary>
        private Dictionary<string, string> Translation = null;
        /// <summary>
        /// 阿里对象
        /// </summary>
        private Aop.Api.IAopClient AlipayClient = null;

        /// <summary>
        /// 重载
        /// </summary>
        public static void Reload()
        {
            // Replaces the shared instance with a fresh one, so images, shops and the Alipay
            // record held by the old one are dropped; anyone still holding the old reference keeps
            // using it.
            _alipayHelper = new AlipayHelper();
        }



        /// <summary>
        /// 支付宝对象
        /// </summary>
        public static AlipayHelper _AlipayHelper
        {
            get
            {
                // Stays null until Reload runs, either directly or through Instance via
                // HelperFactory, so readers such as FrmImageChoose check for null first.
                return _alipayHelper;
            }
        }

        /// <summary>
        /// 支付宝对象 (the name the shop screens use; created on first use)
        /// </summary>
        public static AlipayHelper Instance()
        {
            // HelperFactory calls Reload only when no instance exists yet, so repeated calls
            // return the same object and never reset its state.
            return (AlipayHelper)HelperFactory.CreateAlipayInstance();
        }

        /// <summary>
        /// SQL字符串转义
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles each single quote so a value can sit inside a quoted SQL literal, e.g.
            // O'Neil becomes O''Neil; null passes through as null.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 获取支付宝缓存数据
        /// </summary>
        private void GetAlipayCacheData()
        {
            try
            {
                // The cache key is the Alipay record's text from DataConvert.ToString, where a
                // null record gives an empty string, escaped and closed by the quote resource.
                string sql = Resources.Alipay_GetCacheData + EscapeSql(DataConvert.ToString(_AlipayInfo)) + Resources.Sql_Quote;
                using (IDbConnection cn = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    cn.Open();
                    using (IDataReader r = GlobalHelper._Global.GetDBHelper().ExecuteReader(cn, sql, null))
                    {
                        // Rows are applied in order, so a later row of the same type overwrites
                        // what an earlier one set.
                        while (r.Read())
                        {
                            // Enum.Parse accepts a member name or a number; a number outside the
                            // enum matches no case and the row is skipped, while any other text
                            // throws and ends the whole read.
                            AlipayDataType type = (AlipayDataType)Enum.Parse(typeof(AlipayDataType), r[Resources.Table_Field_DataType].ToString());
                            switch (type)
                            {
                                case AlipayDataType.图片:
                                    List<AlipayBranchImageInfo> images = JsonTools.JavaJsonToObject<List<AlipayBranchImageInfo>>(r[Resources.Table_Field_Value].ToString());
                                    // A value that does not deserialise to a list leaves the
                                    // images already held in place.
                                    if (images != null)
                                    {
                                        this.Images = images;
                                    }
                                    break;
                                case AlipayDataType.店铺信息:
                                    Dictionary<string, AlipayShopInfo> items = JsonTools.JavaJsonToObject<Dictionary<string, AlipayShopInfo>>(r[Resources.Table_Field_Value].ToString());
                                    // Same rule as the images: a null dictionary keeps the shops
                                    // already loaded.
                                    if (items != null)
                                    {
                                        AlipayBranchs = items;
                                    }
                                    break;
                            }
                        }
                    }


                }
            }
            catch (Exception ex)
            {
                // The error is only logged; fields set from rows read before the failure keep
                // their new values.
                Tiger.Utility.LogHelper.WriteLog(Resources.Message_Action_GetAlipayCacheData_Failure, string.Format(Resources.Message_Source_DbError, ex.ToString()));
            }
        }



        /// <summary>
        /// 设置支付宝数据
        /// </summary>
        public void SetAlipayCacheData()
        {
            try
            {
                string sql = Resources.Alipay_SetCacheData;
                // Unlike the cache read, these writes pass the key and JSON as parameters; the
                // same statement runs once per data type, here 1 with the image list.
                GlobalHelper._Global.ExecuteNonQuery(sql, new IDbDataParameter[]{
                            GlobalHelper._Global.GetDBHelper().MakeInParam(Resources.Table_Field_Key,DataConvert.ToString(_AlipayInfo)),
                            GlobalHelper._Global.GetDBHelper().MakeInParam(Resources.Table_Field_Value,JsonTools.ObjectToJson(this.Images)),
                            GlobalHelper._Global.GetDBHelper().MakeInParam(Resources.Table_Field_DataType,1)
                });
                // Runs as its own statement, not in a transaction with the first, so if it fails
                // the image row already written stays.
                GlobalHelper._Global.ExecuteNonQuery(sql, new IDbDataParameter[]{
                            GlobalHelper._Global.GetDBHelper().MakeInParam(Resources.Table_Field_Key,DataConvert.ToString(_AlipayInfo)),
                            GlobalHelper._Global.GetDBHelper().MakeInParam(Resources.Table_Field_Value,JsonTools.ObjectToJson(this.AlipayBranchs)),
                            GlobalHelper._Global.GetDBHelper().MakeInParam(Resources.Table_Field_DataType,2)
                });
            }
            catch (Exception ex)
            {
                Tiger.Utility.LogHelper.WriteLog(Resources.Message_Action_GetAlipayCacheData_Failure, string.Format(Resources.Message_Source_SetAlipayCacheData_DbError, ex.ToString()));
            }
        }


        /// <summary>
        /// 设置支付宝开通了支付
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public bool BranchOpenAlipay(string url, ref string message)
        {
            // One executor serves both building the transaction and running the batch, so both use
            // the same connection.
            MSSqlDbExecutor executor = GlobalHelper._Global.GetDBHelper();
            // Declared outside try so the catch can roll back and finally can close; both stay
            // null if the failure comes before GetTransaction.
            IDbTransaction transaction = null;
            IDbConnection cn = null;
            try
            {
                StringBuilder sbSql = new StringBuilder();
                ProductType productType = GlobalHelper._Global._MiddleWareArgs.ProductType;
                object objpro;
                string pro;
                
                switch (productType)
                {
                    case ProductType.Pro_DXP2:
                        {
                            // The product's name is looked up first; a missing value gives an
                            // empty string, which still goes into the last statement.
                            objpro = GlobalHelper._Global.GetSingle(Resources.Sql_Branch_Alipay_GetPro, new IDbDataParameter[0]);
                            pro = objpro == null ? "" : objpro.ToString();
                            // Every statement in the batch is preceded by the switch fragment, and
                            // each fragment is completed by the literal 1 and the end resource.
                            sbSql.AppendLine(Resources.Alipay_SetOpenAlipaySwitch);
                            sbSql.AppendLine(string.Format(Resources.Alipay_SetOpenAlipayUrl + 1 + Resources.Alipay_Sql_End));
                            sbSql.AppendLine(Resources.Alipay_SetOpenAlipaySwitch);
                            // The caller's url is escaped because it is pasted into the SQL text,
                            // not passed as a parameter.
                            sbSql.AppendLine(string.Format(Resources.Alipay_Branch_SetOpenUrl + 1 + Resources.Alipay_Sql_End, EscapeSql(url)));
                            sbSql.AppendLine(Resources.Alipay_SetOpenAlipaySwitch);
                            sbSql.AppendLine(string.Format(Resources.Alipay_SetOpenAlipay + 1 + Resources.Alipay_Sql_End));
                            sbSql.AppendLine(Resources.Alipay_SetOpenAlipaySwitch);
                            sbSql.AppendLine(Resources.Alipay_SetOpen2 + 1 + Resources.Alipay_Sql_End);
                            sbSql.AppendLine(Resources.Alipay_SetOpenAlipaySwitch);
                            sbSql.AppendLine(string.Format(Resources.Alipay_SetOpen3 + 1 + Resources.Alipay_Sql_End));
                            sbSql.AppendLine(Resources.Alipay_SetOpenAlipaySwitch);
                            sbSql.AppendLine(Resources.BillUrl + EscapeSql(pro) + Resources.Alipay_ProName + 1 + Resources.Alipay_Sql_End);
                        }
                        break;
                    case ProductType.Pro_DXP2_UW:
                        {
                            // This product needs no database switch, so it reports success without
                            // opening a transaction.
                            return true;
                        }
                    default:
                        // Every other product uses the _DZP fragments, in a different statement
                        // order from the Pro_DXP2 case.
                        objpro = GlobalHelper._Global.GetSingle(Resources.Sql_Branch_Alipay_GetPro_DZP, new IDbDataParameter[0]);
                        pro = objpro == null ? "" : objpro.ToString();
                        sbSql.AppendLine(Resources.Alipay_SetOpenAlipaySwitch_DZP);
                        sbSql.AppendLine(string.Format(Resources.Alipay_SetOpenAlipayUrl_DZP + 1 + Resources.Alipay_Sql_End));
                        sbSql.AppendLine(Resources.Alipay_SetOpenAlipaySwitch_DZP);
                        sbSql.AppendLine(Resources.Alipay_SetOpen2_DZP + 1 + Resources.Alipay_Sql_End);
                        sbSql.AppendLine(Resources.Alipay_SetOpenAlipaySwitch_DZP);
                        sbSql.AppendLine(string.Format(Resources.Alipay_SetOpenAlipay_DZP + 1 + Resources.Alipay_Sql_End));
                        sbSql.AppendLine(Resources.Alipay_SetOpenAlipaySwitch_DZP);
                        sbSql.AppendLine(string.Format(Resources.Alipay_Branch_SetOpenUrl_DZP + 1 + Resources.Alipay_Sql_End, EscapeSql(url)));
                        sbSql.AppendLine(Resources.Alipay_SetOpenAlipaySwitch_DZP);
                        sbSql.AppendLine(string.Format(Resources.Alipay_SetOpen3_DZP + 1 + Resources.Alipay_Sql_End));
                        sbSql.AppendLine(Resources.Alipay_SetOpenAlipaySwitch_DZP);
                        sbSql.AppendLine(string.Format(Resources.Alipay_Branch_SetOpenBillUrl_DZP + 1 + Resources.Alipay_Sql_End, EscapeSql(pro)));

                        break;
                }
                // The transaction is opened only after the whole batch is built, so a failure
                // while building leaves nothing to roll back and transaction stays null.
                transaction = executor.GetTransaction();
                cn = transaction.Connection;
                // The batch runs as one command inside the transaction, so either all statements
                // commit or the rollback undoes them.
                executor.ExecuteNonQuery(transaction, sbSql.ToString(), null);
                transaction.Commit();
                return true;

            }
            catch (System.Exception ex)
            {
                // A failing rollback is ignored so that message still reports the first error, not
                // the rollback's.
                try
                {
                    if (transaction!=null)
                    {
                        transaction.Rollback();    
                    }
                }
                catch {}
                
                // The full exception text, stack included, goes into the message the caller shows.
                message = string.Format(Resources.BranchInfo_BranchOpenAlipay_Failure, ex.ToString());
                return false;
            }
            finally
            {
               
                // Runs on success, failure and the early return alike; for Pro_DXP2_UW both
                // arguments are null.
                MSSqlDbExecutor.CloseDbConnection(cn,transaction);
            }
        }


        /// <summary>
        /// 获取分店清单
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool GetBranchList(ref List<Models.ListSource> branchs, ref string message)
        {
            // The list is replaced before the query, so on failure the caller gets an empty list
            // rather than its old contents.
            branchs = new List<Models.ListSource>();
            try
            {
                string sql = "";
                ProductType productType = GlobalHelper._Global._MiddleWareArgs.ProductType;
                // Each product reads its branches with its own query; every query must return the
                // branch number and branch name fields.
                switch (productType)
                {
                    case ProductType.Pro_DXP2:
                        sql = Resources.Sql_Branch_Alipay_GetBranchList;
                        break;
                    case ProductType.Pro_DXP2_UW:
                        sql = Resources.Sql_Branch_Alipay_GetBranchList_UW;
                        break;
                    default:
                        sql = Resources.Sql_Branch_Alipay_GetBranchList_DZP;
                        break;
                }
                foreach (DataRow r in GlobalHelper._Global.GetDataSet(sql, null).Tables[0].Rows)
                {
                    // Both number and name are trimmed, so padded values from fixed-width columns
                    // compare equal to typed text.
                    branchs.Add(new Models.ListSource() { 
                        Value= r[Resources.Table_Field_BranchNo].ToString().Trim(),
                        Text= r[Resources.Table_Field_BranchName].ToString().Trim()
                    });
                } 
                return true;  
            }
            catch (System.Exception ex)
            {
                message = string.Format(Resources.BranchInfo_Message_GetDbBranchList, ex.ToString());
                return false;
            }
        }


        /// <summary>
        /// GetBranchList
        /// </summary>
        /// <param name="branchs"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        private bool GetBranchList(ref List<string> branchs, ref string message)
        {
            // Same query choice as the public overload, but only names are kept; on failure the
            // caller again gets an empty list.
            branchs = new List<string>();
            try
            {
                string sql = "";
                ProductType productType = GlobalHelper._Global._MiddleWareArgs.ProductType;
                switch (productType)
                {
                    case ProductType.Pro_DXP2:
                        sql = Resources.Sql_Branch_Alipay_GetBranchList;
                        break;
                    case ProductType.Pro_DXP2_UW:
                        sql = Resources.Sql_Branch_Alipay_GetBranchList_UW;
                        break;
                    default:
                        sql = Resources.Sql_Branch_Alipay_GetBranchList_DZP;
                        break;
                }
                foreach (DataRow r in GlobalHelper._Global.GetDataSet(sql, null).Tables[0].Rows)
                {
                    branchs.Add(r[Resources.Table_Field_BranchName].ToString().Trim());
                }
                return true;
            }
            catch (System.Exception ex)
            {
                message = string.Format(Resources.BranchInfo_Message_GetDbBranchList, ex.ToString());
                return false;
            }
        }


        /// <summary>
        /// 获取支付宝门店流水清单
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool GetAlipayFlowID(ref Dictionary<string, string> flows, ref string message)
        {
            // Reset first, as in GetBranchList, so a failed read never hands back stale entries.
            flows = new Dictionary<string, string>();
            try
            {
                string sql = Resources.Alipay_GetFlowID;
                
                foreach (DataRow r in GlobalHelper._Global.GetDataSet(sql, null).Tables[0].Rows)
                {
                    // Keys are the untrimmed branch name; a repeated name makes Dictionary.Add
                    // throw, which ends the loop with the rows before it already added and a false
                    // return.
                    flows.Add(r[Resources.Table_Field_BranchName].ToString(), r[Resources.Table_Field_AlipayID].ToString());
                }
                return true;
            }
            catch (System.Exception ex)
            {
                message = string.Format(Resources.Alipay_Message_GetFlowID_Failure, ex.ToString());
                return false;
            }
        }


        /// <summary>
        /// 插入支付宝门店流水清单
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private bool InsertAlipayFlowID(string branchNo, string alipayID,ref string message)
        {
            try
            {
                // The resource takes the Alipay id as its first placeholder and the branch number
                // as its second; both are escaped because they are formatted into the text.
                string sql = string.Format(Resources.Alipay_InsertFlowID, EscapeSql(alipayID), EscapeSql(branchNo));

                GlobalHelper._Global.ExecuteNonQuery(sql, null);
                return true;
            }
            catch (System.Exception ex)
            {
                message = string.Format(Resources.Alipay_Message_InsertFlowID_Failure, ex.ToString());
                return false;
            }
        }


        /// <summary>
        /// 删除支付宝门店流水清单
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool DeleteAlipayFlowID(string alipayID, ref string message)
        {
            try
            {
                // Only the Alipay id selects the rows to remove, so every row carrying that id
                // goes, whatever branch it belongs to.
                string sql = string.Format(Resources.Alipay_DeleteFlowID, EscapeSql(alipayID));
                
                GlobalHelper._Global.ExecuteNonQuery(sql, null);
                return true;
            }
            catch (System.Exception ex)
            {
                // On failure nothing is retried; the message carries the exception text and the
                // caller decides what to do.
                message = string.Format(Resources.Alipay_Message_DeleteFlowID_Failure, ex.ToString());
                return false;
            }
        }
        

    }
}
