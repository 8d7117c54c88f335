/*
 * Holds a single shared helper that backs the invoice settings screen. Its methods read, write and
 * delete the "Dis_Name" option through GlobalHelper. They also replace or load the TaxType rows,
 * each row carried as a dictionary keyed 0 to 3, and build a branch pick list whose SQL depends on
 * the product type. Errors come back as false plus a message, except in the tax methods, which let
 * exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdenex.MiddleWare.Business;
using System.Data;
using Tiger.Utility.DbAccess;
using System.Data.SqlClient;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility.Product;

namespace Ixdenex.MiddleWare.UI.Action.Invoice
{
    class BaseHelper
    {
        /// <summary>
        /// The static constructor fills this before first use, and the _BaseHelper getter casts it
        /// back to BaseHelper.
        /// </summary>
        private static object _baseHelper = null;
        static BaseHelper()
        {
            _baseHelper = new BaseHelper();
        }

        /// <summary>
        /// Callers that already hold the old instance keep using it; only later reads of
        /// _BaseHelper see the new one.
        /// </summary>
        public static void Reload()
        {
            _baseHelper = new BaseHelper();
        }
        public BaseHelper() { }

        public static BaseHelper _BaseHelper
        {
            get
            {
                return ((BaseHelper)_baseHelper);
            }
        }
        object config = null;

        //关闭方法
        public bool Close(ref string message)
        {
            try
            {
                // The result of the delete is returned as is. An exception becomes false, with the
                // exception text in message.
                return GlobalHelper._Global.DelSysOptionValue("Dis_Name");
            }
            catch (Exception ex)
            {
                message = ex.ToString();
                return false;
            }
        }

        //获取数据库参数
        public bool GetDatabaseSettingInfo(ref string config, ref string message)
        {
            try {
                // On success message is still set, to a setup hint, so callers can show it either
                // way.
                config = (string)GlobalHelper._Global.GetMiddleSysOptionValue("Dis_Name", "");
                message = (string)"若本系统为增量系统，请将Dis_Name的参数设置为con_mas!";
                return true;
            } catch (Exception ex) {
                message = (string)Business.GlobalHelper.WriterErrorLogToDataBase("获取参数设置出错：", ("" + ex.ToString()));
                return false;
            }
        }

        //保存设置
        public bool SaveSetting(string config, ref string message)
        {
            try {
                // The value goes into the middle-layer option, and then the plain system option of
                // the same name is set to an empty string.
                GlobalHelper._Global.SetMiddleSysOptionValue("Dis_Name", "Dis_Name", "中间件服务端", config);
                GlobalHelper._Global.SetSysOptionValue("Dis_Name", ((string)""));
                message = (string)"请设置参数指向收银数据库 ！";
                return true;
            } catch (Exception x) {
                message = (string)Business.GlobalHelper.WriterErrorLogToDataBase("", ("保存参数设置出错：" + x.ToString()));
                return false;
            }
        }

        //保存税率数据
        public bool SaveTaxData(List<Dictionary<int,string>> datas)
        {//datas[项数][列ID,Value]
            // Replaces the whole table in one transaction: truncate, then one insert per
            // dictionary, using keys 0 to 3 for vid, code, name and rate. A dictionary missing a
            // key throws and rolls everything back. An empty list commits an empty table.
            MSSqlDbExecutor sql = GlobalHelper._Global.GetDBHelper();
            IDbTransaction trans = null;
            IDbConnection conn = null;
            try
            {
                trans = sql.GetTransaction();
                conn = trans.Connection;
                sql.ExecuteNonQuery(trans, "truncate table [SyrirelSale_Kernel_Service].[dbo].[TaxType] ", (IDbDataParameter[])null);
                foreach (var data in datas)
                {
                    sql.ExecuteNonQuery(trans, "insert into [SyrirelSale_Kernel_Service].[dbo].[TaxType]" +
                        " ([vid] ,[code] ,[name] ,[rate])values (@vid,@code,@name,@rate)"
                            , new SqlParameter("@vid", data[0])
                            , new SqlParameter("@code", data[1])
                            , new SqlParameter("@name", data[2])
                            , new SqlParameter("@rate", data[3]));
                }
                trans.Commit();
                return true;
            }
            catch
            {
                // A failing rollback is swallowed so that the bare throw rethrows the original
                // exception.
                try
                {
                    if (trans != null)
                    {
                        trans.Rollback();
                    }
                }
                catch { }
                throw;
            }
            finally
            {
                // Runs on success and failure alike; conn is still null if GetTransaction itself
                // threw.
                Business.GlobalHelper.DestroyTrans(conn, trans);
            }
        }

        //加载税率数据
        public List<Dictionary<int,string>> GetTaxData()
        {
            try {
                List<Dictionary<int,string>> taxs = new List<Dictionary<int,string>>();
                foreach (DataRow row in GlobalHelper._Global.GetDBHelper().ExecuteDataSet("SELECT [vid] ,[code] ,[name] ,[rate] FROM [SyrirelSale_Kernel_Service].[dbo].[TaxType]", ((IDbDataParameter[])null)).Tables[0].Rows)
                {
                    taxs.Add(new Dictionary<int,string>());
                    // Rows use the same keys 0 to 3 as SaveTaxData, so loaded data can be saved
                    // back. DataRow column lookup is case-insensitive, so "VID" finds vid.
                    taxs.Last().Add(0, row["VID"].ToString().Trim());
                    taxs.Last().Add(1, row["code"].ToString().Trim());
                    taxs.Last().Add(2, row["name"].ToString().Trim());
                    taxs.Last().Add(3, row["rate"].ToString().Trim());
                }
                return taxs;
            }
            catch (Exception ex) {
                throw ex;
            }
        }

        //载入门店列表
        public bool GetBranchList(ref List<ListSource> branchs,ref string message)
        {
            // The list is reset before the try, so after a failure it may hold just the "不限"
            // entry.
            branchs = new List<ListSource>();
            try {
                string cmd=(string)"";
                global::Tiger.Utility.Product.ProductType productType = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;
                // Each query aliases its columns to ID and NAME, which the loop below reads.
                switch (productType)
                {
                    case (global::Tiger.Utility.Product.ProductType.TA_TIGER):
                    {
                        cmd = (string)"select ID,NAME from grademult";
                        break;
                    }
                    case (global::Tiger.Utility.Product.ProductType.Kernal):
                    {
                        cmd = (string)"select cWhID as ID,cWhName as NAME from Warehouse where cWhProp not like '%Q%' and cWhProp not like '%B%' ";
                        break;
                    }
                    default:
                    {
                        cmd = (string)"SELECT  dbo.TRIM(ID, ' ') AS ID, dbo.TRIM(NAME, ' ') AS NAME FROM dbo.SHOP WHERE (UNION_PROPERTY = 'B'OR UNION_PROPERTY = 'N')";
                        break;
                    }
                }
                DataSet Sets = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(((string)cmd), ((IDbDataParameter[])null));
                // "不限" with an empty Value always comes first.
                ListSource value = new ListSource();
                value.Name = "不限";
                value.Value = "";
                branchs.Add(value);
                // Rows are copied only when there are at least two. One row gives a list of one
                // ("不限" only); three rows give four.
                if (Sets.Tables[0].Rows.Count >= 2)
                {
                    //先判断Dataset中的行数，进入forech循环。
                    //将表格中的门店编码、门店名称 分别对ListSource类型的变量中Name、VALUE中
                    foreach (DataRow dr in Sets.Tables[0].Rows)
                    {
                        ListSource value0 = new ListSource();
                        value0.Name = dr["Name"].ToString().Trim();
                        value0.Value = dr["ID"].ToString().Trim();
                        branchs.Add(value0);
                    }
                }
                return true;
            }catch (Exception e) {
                message = (string)("Warehouse门店数据错误：" + e.ToString());
                return false;
            }
        }
    }
}
