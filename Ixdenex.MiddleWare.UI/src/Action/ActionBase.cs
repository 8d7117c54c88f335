/*
 * Collects SQL text in two buffers and later runs it through the global database helper.
 * OpenLineBranch reads one value from ITEM, then appends statements to the line buffer, choosing
 * them by the product type in the global middleware arguments. CommitSql sends the main buffer and
 * then the line buffer, each as one ExecuteNonQuery call. Nothing here clears either buffer, so
 * text from repeated OpenLineBranch calls builds up and is all run on the next commit. Both
 * methods report failure through the ref message and return false instead of throwing.
 */
using System;
using System.Data;
using System.Text;
using Ixdenex.MiddleWare.Business;
using Tiger.Utility.Product;

namespace Ixdenex.MiddleWare.UI.Action
{
    public class ActionBase
    {
        /// <summary>
        /// No method in this class appends to this buffer, but it is public and CommitSql runs it
        /// first.
        /// </summary>
        public StringBuilder _MainBranchSqls;
        /// <summary>
        /// Filled by OpenLineBranch and run second by CommitSql.
        /// </summary>
        public StringBuilder _LineBranchSqls;

        public ActionBase()
        {
            _MainBranchSqls = new StringBuilder();
            _LineBranchSqls = new StringBuilder();
        }

        /// <summary>
        /// 打开主分支的Sql方法
        /// </summary>
        /// <returns></returns>
        public bool OpenMainBranch()
        {
            // Appends nothing and always reports false.
            return false;
        }
        /// <summary>
        /// 打开分支的Sql方法
        /// </summary>
        /// <param name="url"></param>
        /// <param name="key"></param>
        /// <param name="name"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool OpenLineBranch(string url, string key, string name, ref string msg)
        {
            object dlbmValue = null;
            string dlbm = "";
            bool result = false;
            try
            {
                // Warehouse writes GLOBAL_FUNCTION statements, Tool appends nothing but still
                // returns true, and every other type writes Pbc_Define_Tb and ITEM statements.
                ProductType productType = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;
                if (productType == ProductType.Warehouse)
                {
                    dlbmValue = GlobalHelper._Global.GetDBHelper().ExecuteScalar("SELECT W1130DLBM FROM ITEM", new IDbDataParameter[0]);
                    // A null scalar result becomes an empty string, so the SET below gets ''.
                    dlbm = (dlbmValue != null) ? dlbmValue.ToString() : "";
                    _LineBranchSqls.Append("SELECT '' FROM DUAL\r\n");
                    // The key is quote-escaped before it is concatenated. Deleting the existing
                    // row for that key first keeps the insert below from adding a second copy.
                    _LineBranchSqls.Append(string.Format("DELETE FROM GLOBAL_FUNCTION WHERE FUNCTION_KEY='" + SqlText(key) + "'\r\n"));
                    _LineBranchSqls.Append("SELECT '' FROM DUAL\r\n");
                    // The row is built by selecting from the row whose key is '9005', so if no
                    // such row exists nothing is inserted. The escaped url fills {0} in
                    // FUNCTION_URL, LAYER_URL and THIRD_LAYER.
                    _LineBranchSqls.Append(string.Format("INSERT INTO GLOBAL_FUNCTION(\r\nFUNCTION_KEY,\r\nFUNCTION_NAME,\r\nP_FUNCTION_NAME,\r\nFUNCTION_URL,\r\nCHARGE_FLAG,\r\nLAYER_URL,\r\nOPEN_WAY,\r\nSORT_NO,\r\nMENU_FLAG,\r\nFIRST_LAYER,\r\nSECOND_LAYER,\r\nTHIRD_LAYER,\r\nDISPLAY_IN_MENU\r\n)\r\nSELECT\r\n'" + SqlText(key) + "',\r\n'" + SqlText(name) + "',\r\n'" + SqlText(name) + "',\r\n'{0}',\r\n'0',\r\n'{0}',\r\n'ExecFrm',\r\n'998',\r\n'2',\r\n'mnuMenu',\r\nFUNCTION_KEY AS SECOND_LAYER,\r\n'{0}' AS THIRD_LAYER,\r\n'0'\r\nFROM GLOBAL_FUNCTION WHERE FUNCTION_KEY='9005'\r\n", SqlText(url)));
                    _LineBranchSqls.Append("SELECT '' FROM DUAL\r\n");
                    _LineBranchSqls.Append(string.Format("SELECT '' FROM DUAL\r\n"));
                    _LineBranchSqls.Append("SELECT '' FROM DUAL\r\n");
                    _LineBranchSqls.Append("SET @NewId='" + SqlText(dlbm) + "'\r\n");
                }
                else if (productType != ProductType.Tool)
                {
                    dlbmValue = GlobalHelper._Global.GetDBHelper().ExecuteScalar("SELECT W1130DLBM FROM ITEM", new IDbDataParameter[0]);
                    dlbm = (dlbmValue != null) ? dlbmValue.ToString() : "";
                    _LineBranchSqls.Append("\r\n");
                    // Removes any earlier row for this key before the insert that follows.
                    _LineBranchSqls.Append(string.Format("DELETE FROM Pbc_Define_Tb WHERE TableName='" + SqlText(key) + "'\r\n"));
                    _LineBranchSqls.Append("\r\n");
                    _LineBranchSqls.Append(string.Format("INSERT INTO Pbc_Define_Tb(\r\nTableName,\r\nFieldName,\r\nFrm_Title_Information\r\n)\r\nSELECT\r\n'" + SqlText(key) + "',\r\n'" + SqlText(name) + "',\r\n'{0}'\r\n", SqlText(url)));
                    _LineBranchSqls.Append("\r\n");
                    _LineBranchSqls.Append(string.Format("SELECT '' FROM DUAL\r\n"));
                    _LineBranchSqls.Append("\r\n");
                    // The escaped value read from ITEM fills {0}, which is the W1130DLBM column.
                    _LineBranchSqls.Append(string.Format("   \r\nINSERT INTO ITEM(W113ID,W1130SPID,W1130DLBM,W1130FLBM,W1130MC,W1130MCS,W1130TEXT,W1130YJBZ,W1130TS,W1130BZXX,W1130XXZ,W1130CZLX,W1130RKBS,W1130XGBS,W1130SCBS,W1130QTZB,W1130FZJGBZ,W1130ZYBS,W1130SJGL,W1130JLDW,W1130DZDW1,W1130DZXS1,W1130DZDW2,W1130DZXS2,W1130XSQZ,W1130XSHZ,W1130PD,W1130PDS,W1130BBID,W1130BZSL,W1130GJC,W1130SYA,W1130SYB,W1130SYC,W1130SYD,W1130NR,W1130TP,W113YSK1,W113YSK2,W113YSK3,W1130ZH)\r\nSELECT '@NewId','1','{0}','0000','','',\r\n'','0','0','0','a','RVINSRT','RVUPDT','RVDELT','0',\r\n'0','1','0','0','0','1','1','1','0','','','0','1','0','','0','','','','',\r\n'',NULL,'','','','0'\r\n", SqlText(dlbm)));
                }
                // Also reached for Tool, where no text was added.
                result = true;
            }
            catch (Exception ex)
            {
                // Any text appended before the exception stays in the buffer and will still run on
                // commit.
                msg = "生成sql语句出错:" + ex.ToString();
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Doubles single quotes so that the value stays one SQL literal. For example, O'Neil
        /// becomes O''Neil. Null stays null and concatenates as nothing.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 提交Sql
        /// </summary>
        /// <returns></returns>
        public bool CommitSql(ref string msg)
        {
            try
            {
                // If the main batch throws, the line batch is skipped and the error is returned in
                // msg.
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(_MainBranchSqls.ToString(), null);
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(_LineBranchSqls.ToString(), null);
                return true;
            }
            catch (Exception ex)
            {
                msg = "执行sql语句出错:" + ex.ToString();
                return false;
            }
        }
    }
}
