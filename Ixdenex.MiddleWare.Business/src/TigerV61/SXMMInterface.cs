/*
 * Serves three medicine endpoints from one shared instance: a stock query, a purchase record and a
 * refund. Each takes a MedicineRequest whose echostr carries an encrypted JSON payload. Every
 * endpoint first loads the three crypto settings through GetArgs, which caches them in the private
 * args field once a complete set is read. It then checks registration and required fields,
 * decrypts and verifies the payload with WXBizMsgCrypt, and deserializes the plaintext with
 * Newtonsoft.Json into the matching entity class. The query returns encrypted stored-procedure
 * rows, the purchase inserts one X_INTERFACELOG row numbered by GetMaxFlowNo, and the refund reads
 * a stored-procedure output parameter.
 */
using Dapper;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Ixdenex.MiddleWare.Business.DBAccessHelper;
using Tiger.Utility.DbAccess;

namespace Ixdenex.MiddleWare.Business.TigerV61
{
    /// <summary>
    /// 三信秒秒公立医院后台处方药品接口
    /// </summary>
    public class SXMMInterface
    {
        #region Instance

        /// <summary>
        /// Eagerly built single instance; callers share it, and with it the cached args field, so
        /// the settings are read from the database at most until one complete set has been loaded.
        /// </summary>
        private static readonly SXMMInterface instance = new SXMMInterface();

        public static SXMMInterface Instance { get => instance; }

        #endregion Instance

        /// <summary>
        /// Holds the three settings read by GetArgs; they are typed object but always assigned
        /// non-empty strings there, which is why the endpoints can cast them straight back to
        /// string.
        /// </summary>
        private class SxmmArgs
        {
            public object token;
            public object aesKey;
            public object corpId;
        }

        /// <summary>
        /// Registration hook supplied from outside; it receives a product code and an optional
        /// branch number and returns whether that combination is licensed. While it is unset,
        /// CheckRegistion answers false and every endpoint refuses with the not-authorized message.
        /// </summary>
        public static Func<string, string, bool> RegisterChecker { get; set; }

        /// <summary>
        /// True only when GetArgs can produce settings, so reading it may trigger a database query
        /// on first use.
        /// </summary>
        public bool Init { get => GetArgs() != null; }

        /// <summary>
        /// Lazily loads the settings and keeps them in args. Any exception, including a failed
        /// connection or a null option dictionary, is swallowed, leaving args null; the next call
        /// then tries the database again, so a transient failure does not stick.
        /// </summary>
        private SxmmArgs GetArgs()
        {
            if (args == null)
            {
                try
                {
                    Dictionary<string, string> optionDic = null;
                    // The connection is disposed right after the options are read; the settings
                    // lookup needs nothing else from it.
                    using (var conn = (SqlConnection)MSSQLHandler.GetSqlHandler().GetConnection())
                    {
                        optionDic = Tiger.Utility.Product.SysOption.GetSysOptions(
                            conn,
                            Tiger.Utility.Product.ProductType.MiddleWare,
                            "5000"//医疗药品接口代码
                        );
                    }

                    // All three keys must exist and hold non-empty values; if any one is missing
                    // or empty, args stays null and the endpoints report that parameters are not
                    // initialized.
                    if (optionDic.TryGetValue("SRCKEY", out string token) //目标侧验证Token
                        && optionDic.TryGetValue("EncodingAESKey", out string aesKey) //目标侧消息加密Key
                        && optionDic.TryGetValue("CorpID", out string corpId) //目标侧Id
                        && !string.IsNullOrEmpty(token)
                        && !string.IsNullOrEmpty(aesKey)
                        && !string.IsNullOrEmpty(corpId))
                    {
                        args = new SxmmArgs
                        {
                            token = token,
                            aesKey = aesKey,
                            corpId = corpId,
                        };
                    }
                }
                catch { }
            }

            // Returns the cached object on later calls without touching the database again, so
            // changed options take effect only after a restart once a complete set has been
            // cached.
            return args;
        }

        /// <summary>
        /// Passing null asks the checker about the whole installation; BuyDrug passes a branch
        /// number resolved from the database instead.
        /// </summary>
        public bool CheckRegistion(string branchNo = null)
        {
            if (RegisterChecker == null)
            {
                return false;
            }
            // The fixed product code is passed through unchanged with the branch number; the
            // result is whatever the registered delegate returns.
            return RegisterChecker.Invoke("0004", branchNo);
        }

        /// <summary>
        /// 药品库存查询
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public MedicineResponse QueryDrugStock(MedicineRequest request)
        {
            // Guards run in a fixed order and the first failure returns its own message: settings,
            // registration, request, corpid, msgSignature, decryption, then the payload fields.
            var args = GetArgs();
            if (args == null)
            {
                var result = new MedicineResponse();
                result.code = MedicineResponseStatus.Fail;
                result.message = "接口参数未初始化";
                return result;
            }

            // Registration is checked with no branch here, before the request is even examined.
            if (!CheckRegistion(null))
            {
                var result = new MedicineResponse();
                result.code = MedicineResponseStatus.Fail;
                result.message = "当前医院未授权,请联系公司";
                return result;
            }

            if (request == null)
            {
                var result = new MedicineResponse();
                result.code = MedicineResponseStatus.Fail;
                result.message = "request不能为空";
                return result;
            }

            // corpid and msgSignature share one error message, so a caller cannot tell from the
            // response which of the two was empty.
            if (string.IsNullOrEmpty(request.corpid))
            {
                var result = new MedicineResponse();
                result.code = MedicineResponseStatus.Fail;
                result.message = "corpid/msgSignature必传";
                return result;
            }

            if (string.IsNullOrEmpty(request.msgSignature))
            {
                var result = new MedicineResponse();
                result.code = MedicineResponseStatus.Fail;
                result.message = "corpid/msgSignature必传";
                return result;
            }

            //验证签名
            var wx = new Tencent.WXBizMsgCrypt((string)args.token, (string)args.aesKey, (string)args.corpId);
            // The decrypted plaintext is written into this string through the ref argument;
            // despite the name it is parsed as JSON below.
            string xml = "";
            // DecryptMsg verifies msgSignature against timestamp, nonce and echostr using the
            // configured token, then decrypts echostr with the AES key; a non-zero result is its
            // error code and is echoed in the message.
            var success = wx.DecryptMsg(request.msgSignature, request.timestamp, request.nonce, request.echostr, ref xml);
            if (success != 0)
            {
                var result = new MedicineResponse();
                result.code = MedicineResponseStatus.Fail;
                result.message = $"签名验证失败，Code:{success}";
                return result;
            }

            // Reached only when decryption returned 0 but yielded no text, so the message reports
            // Code:0.
            if (string.IsNullOrEmpty(xml))
            {
                var result = new MedicineResponse();
                result.code = MedicineResponseStatus.Fail;
                result.message = $"签名验证失败，Code:{success}";
                return result;
            }

            // Malformed JSON makes JsonConvert throw, which escapes this method; the null check
            // below catches only a payload that is literally null.
            DrugQueryInfo drugInfo = JsonConvert.DeserializeObject<DrugQueryInfo>(xml);

            if (drugInfo == null)
            {
                var result = new MedicineResponse();
                result.code = MedicineResponseStatus.Fail;
                result.message = "request.msg格式不正确";
                return result;
            }

            // Both fields are required because they become the two stored-procedure arguments.
            if (string.IsNullOrEmpty(drugInfo.drugStoreNo))
            {
                var result = new MedicineResponse();
                result.code = MedicineResponseStatus.Fail;
                result.message = "drugStoreNo不能为空";
                return result;
            }

            if (string.IsNullOrEmpty(drugInfo.insuItemCode))
            {
                var result = new MedicineResponse();
                result.code = MedicineResponseStatus.Fail;
                result.message = "insuItemCode不能为空";
                return result;
            }

            //药品查询
            string sql = "EXEC posv610_product_FBList @DRUGNo,@DEPT_NO";

            // Dapper maps each result row to a dynamic object, so whatever columns the procedure
            // returns are passed through to the caller without a fixed shape.
            List<object> result1 = null;
            using (var conn = MSSQLHandler.GetSqlHandler().GetConnection())
            {
                if (conn.State == ConnectionState.Closed)
                    conn.Open();

                // insuItemCode feeds @DRUGNo and drugStoreNo feeds @DEPT_NO; the anonymous-object
                // property names must match the parameter names in the EXEC text.
                result1 = conn.Query<object>(sql, new
                {
                    @DEPT_NO = drugInfo.drugStoreNo,
                    @DRUGNo = drugInfo.insuItemCode
                }).ToList();
            }

            // nonce is taken from the current tick count and timestamp from the ten-digit string
            // produced by GetNonce, and both are handed to the encryptor in that order.
            var thisTime = DateTime.Now.Ticks;
            var nonce = thisTime.ToString();
            var timestamp = GetNonce();

            // An empty result set serializes to an empty JSON array, which is still encrypted and
            // returned as a success.
            var singleXml = JsonConvert.SerializeObject(result1);
            var respone = new Dictionary<string, string>();
            // The encryptor fills the dictionary with the signed, encrypted reply; a non-zero
            // return is reported as a signature error carrying its code.
            var ret1 = wx.EncryptJsonMsg(singleXml, nonce, timestamp, ref respone);

            if (ret1 != 0)
            {
                var result = new MedicineResponse();
                result.code = MedicineResponseStatus.Fail;
                result.message = $"签名错误，Code:{ret1}";
                return result;
            }

            // On success data holds the encrypted dictionary, never the plain rows.
            var response = new MedicineResponse();
            response.code = MedicineResponseStatus.Success;
            response.message = "成功";
            response.data = respone;
            return response;
        }

        /// <summary>
        /// 药品购买
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public MedicineResponse BuyDrug(MedicineRequest request)
        {
            // Unlike the other endpoints, registration is not checked up front; it needs the
            // branch number that is only found inside the transaction below.
            SxmmArgs args = GetArgs();
            if (args == null)
            {
                var result = new MedicineResponse();
                result.code = MedicineResponseStatus.Fail;
                result.message = "接口参数未初始化";
                return result;
            }

            if (request == null)
            {
                var result = new MedicineResponse();
                result.code = MedicineResponseStatus.Fail;
                result.message = "request不能为空";
                return result;
            }

            if (string.IsNullOrEmpty(request.corpid))
            {
                var result = new MedicineResponse();
                result.code = MedicineResponseStatus.Fail;
                result.message = "corpid/msgSignature必传";
                return result;
            }

            if (string.IsNullOrEmpty(request.msgSignature))
            {
                var result = new MedicineResponse();
                result.code = MedicineResponseStatus.Fail;
                result.message = "corpid/msgSignature必传";
                return result;
            }

            var wx = new Tencent.WXBizMsgCrypt((string)args.token, (string)args.aesKey, (string)args.corpId);
            var xml = "";
            // Same verification and decryption as the stock query; the echostr payload must
            // decrypt to a BuyDrugInfo JSON object.
            var success = wx.DecryptMsg(request.msgSignature, request.timestamp, request.nonce, request.echostr, ref xml);
            if (success != 0)
            {
                var result = new MedicineResponse();
                result.code = MedicineResponseStatus.Fail;
                result.message = $"签名验证失败，Code:{success}";
                return result;
            }

            if (string.IsNullOrEmpty(xml))
            {
                var result = new MedicineResponse();
                result.code = MedicineResponseStatus.Fail;
                result.message = $"签名验证失败，Code:{success}";
                return result;
            }

            //解析业务数据
            BuyDrugInfo info = JsonConvert.DeserializeObject<BuyDrugInfo>(xml);

            // Only a literal null payload reaches this check; invalid JSON throws from the
            // deserializer first.
            if (info == null)
            {
                var result = new MedicineResponse();
                result.code = MedicineResponseStatus.Fail;
                result.message = "request.msg格式不正确";
                return result;
            }

            if (string.IsNullOrEmpty(info.fixmedinsCode))
            {
                var result = new MedicineResponse();
                result.code = MedicineResponseStatus.Fail;
                result.message = "医院code为空";
                return result;
            }

            // The drug list, settlement split and fee split lists must each be present and
            // non-empty, although the insert below reads only setlinfo and the top-level amounts.
            if (info.drugList == null)
            {
                var result = new MedicineResponse();
                result.code = MedicineResponseStatus.Fail;
                result.message = "支付药品明细不能为空";
                return result;
            }

            if (info.drugList.Count == 0)
            {
                var result = new MedicineResponse();
                result.code = MedicineResponseStatus.Fail;
                result.message = "支付药品明细不能为空";
                return result;
            }

            // setlinfo is required because most inserted columns come from it; a null here would
            // otherwise fail inside the transaction.
            if (info.setlinfo == null)
            {
                var result = new MedicineResponse();
                result.code = MedicineResponseStatus.Fail;
                result.message = "结算信息不能为空";
                return result;
            }

            if (info.setldetail == null)
            {
                var result = new MedicineResponse();
                result.code = MedicineResponseStatus.Fail;
                result.message = "结算拆分明细不能为空";
                return result;
            }

            if (info.setldetail.Count == 0)
            {
                var result = new MedicineResponse();
                result.code = MedicineResponseStatus.Fail;
                result.message = "结算拆分明细不能为空";
                return result;
            }

            if (info.detlcutinfo == null)
            {
                var result = new MedicineResponse();
                result.code = MedicineResponseStatus.Fail;
                result.message = "明细信息不能为空";
                return result;
            }

            if (info.detlcutinfo.Count == 0)
            {
                var result = new MedicineResponse();
                result.code = MedicineResponseStatus.Fail;
                result.message = "明细信息不能为空";
                return result;
            }

            // Every read and the insert share one connection and one transaction so the duplicate
            // check, numbering and insert see a consistent view.
            using (var conn = MSSQLHandler.GetSqlHandler().GetConnection())
            {
                if (conn.State == ConnectionState.Closed)
                    conn.Open();

                // Any early return inside the try leaves the transaction uncommitted; the finally
                // block then closes the connection and disposes it.
                var tran = conn.BeginTransaction();//启动事务
                try
                {
                    // Resolves the hospital code to a branch number taken from the backup1 column
                    // of Y_IMPORTMACHINE; only the first row is used.
                    object xx = conn.ExecuteScalar(@"SELECT top 1 backup1 FROM Y_IMPORTMACHINE where ImportMachineCode=@ImportMachineCode", new
                    {
                        @ImportMachineCode = info.fixmedinsCode
                    }, tran);

                    // Surrounding whitespace is trimmed; an all-space value becomes empty and is
                    // treated as an unknown hospital.
                    string branchNo = xx?.ToString()?.Trim();
                    if (branchNo == null || string.IsNullOrEmpty(branchNo))
                    {
                        var result = new MedicineResponse();
                        result.code = MedicineResponseStatus.Fail;
                        result.message = $"医院定义{info.fixmedinsCode}不存在";
                        return result;
                    }

                    // Registration is checked per branch here, so one hospital can be licensed
                    // while another is refused.
                    if (!CheckRegistion(branchNo))
                    {
                        var result = new MedicineResponse();
                        result.code = MedicineResponseStatus.Fail;
                        result.message = "当前医院未授权,请联系公司";
                        return result;
                    }

                    //检验第三方单号是否已存在
                    object o = conn.ExecuteScalar(@"SELECT Distinct FirmLogID FROM X_INTERFACELOG WITH(NOLOCK) where FirmLogID=@FirmLogID and ProgramType='SXMM'", new
                    {
                        @FirmLogID = info.feedetlNo
                    }, tran);

                    // Any existing SXMM log row with the same order number makes the purchase a
                    // duplicate, so resending an order records nothing and returns a failure.
                    if (o != null)
                    {
                        var result = new MedicineResponse();
                        result.code = MedicineResponseStatus.Fail;
                        result.message = $"第三方订单号{info.feedetlNo}重复";
                        return result;
                    }

                    // One log row per purchase; amount fields arrive as strings and are passed as
                    // string parameters, leaving conversion to the database columns.
                    var sql = "Insert into X_INTERFACELOG(MachineCode,OrderNo,setl_id,MedicineAmount," +
                        "PatientNO,PatientName,PatientSex,IDNO,brdy,acct_mulaid_pay,setl_time,ProgramType," +
                        "insutype,hifp_pay,acct_pay,hosp_no,clr_type,Psn_type,clr_optins,FirmLogID,med_type) " +
                        "values (@MachineCode,@OrderNo,@setl_id,@MedicineAmount," +
                        "@PatientNO,@PatientName,@PatientSex,@IDNO,@brdy,@acct_mulaid_pay,@setl_time,@ProgramType," +
                        "@insutype,@hifp_pay,@acct_pay,@hosp_no,@clr_type,@Psn_type,@clr_optins,@FirmLogID,@med_type)";

                    // The order number is generated inside the same transaction so the lookup of
                    // today's latest number and this insert happen together.
                    var maxFlowNo = GetMaxFlowNo(conn, tran, branchNo);
                    // The row count returned by Execute is not checked; success is decided only by
                    // whether an exception occurred.
                    int i1 = conn.Execute(sql
                        , new
                        {
                            MachineCode = branchNo,
                            OrderNo = maxFlowNo,
                            setl_id = info.setlinfo.setl_id,
                            MedicineAmount = info.medfeeSumamt,
                            PatientNO = info.setlinfo.psn_no,
                            PatientName = info.setlinfo.psn_name,
                            PatientSex = info.setlinfo.gend,
                            IDNO = info.setlinfo.certno,
                            brdy = info.setlinfo.brdy,
                            acct_mulaid_pay = info.setlinfo.acct_mulaid_pay,
                            setl_time = info.setlinfo.setl_time,
                            ProgramType = "SXMM",
                            insutype = info.setlinfo.insutype,
                            hifp_pay = info.hifpPay,
                            acct_pay = info.acctPay,
                            hosp_no = info.setlinfo.mdtrt_id,
                            clr_type = info.setlinfo.clr_type,
                            Psn_type = info.setlinfo.psn_type,
                            clr_optins = info.setlinfo.clr_optins,
                            FirmLogID = info.feedetlNo,
                            med_type = info.setlinfo.med_type
                        },
                        tran);

                    // Commit happens only after the insert succeeds; nothing is written before
                    // this point becomes visible to other transactions.
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    // The original exception is replaced by a new one carrying only its message
                    // behind a fixed prefix, so its type and stack trace do not reach the caller.
                    tran.Rollback();
                    throw new Exception("数据库入库反馈是：" + ex.Message);
                }
                finally
                {
                    // The finally block runs on commit, on exception and on each early return
                    // inside the try.
                    if (conn.State == ConnectionState.Open)
                        conn.Close();

                    tran.Dispose();
                }
            }

            var response = new MedicineResponse();
            response.code = MedicineResponseStatus.Success;
            response.message = "成功";
            return response;
        }

        /// <summary>
        /// Builds the next order number as branchNo + today's yyyyMMdd + a four-digit counter. For
        /// example, with branch 12 and a latest number ending in 0007, the last four characters
        /// parse to 7 and the result ends in 0008.
        /// </summary>
        public string GetMaxFlowNo(IDbConnection conn, IDbTransaction trans, string branchNo)
        {
            string maxFlowNo = null;
            var now = DateTime.Now;
            var nowString = now.ToString("yyyyMMdd");
            // The prefix of branch code and yyyyMMdd date is bound as a parameter. The latest row
            // for the branch today is picked by ImportTime, not by the number itself.
            string sql = @"Select top 1 OrderNo from X_INTERFACELOG with (nolock) where ImportMachineCode=@ImportMachineCode and OrderNo like @OrderNoPrefix order by ImportTime desc";
            // The two branches differ only in whether the transaction is passed, so the method
            // also works outside a transaction.
            if (trans == null)
            {
                maxFlowNo = conn.ExecuteScalar(sql, new
                {
                    @ImportMachineCode = branchNo,
                    @OrderNoPrefix = branchNo + nowString + "%"
                })?.ToString();
            }
            else
            {
                maxFlowNo = conn.ExecuteScalar(sql, new
                {
                    @ImportMachineCode = branchNo,
                    @OrderNoPrefix = branchNo + nowString + "%"
                }, trans)?.ToString();
            }

            // No row for this branch and day restarts the counter at 0001.
            if (string.IsNullOrEmpty(maxFlowNo))
            {
                return string.Format(@"{0}{1}{2}", branchNo, nowString, 1.ToString().PadLeft(4, '0'));
            }
            else
            {
                // A latest value shorter than 14 characters also restarts at 0001; for longer
                // values only the last four characters are read.
                if (maxFlowNo.Length < 14)
                {
                    return string.Format(@"{0}{1}{2}", branchNo, nowString, 1.ToString().PadLeft(4, '0'));
                }
                else
                {
                    // Non-numeric trailing characters fall back to 0001 instead of throwing.
                    if (int.TryParse(maxFlowNo.Substring(maxFlowNo.Length - 4), out int i1))
                    {
                        // PadLeft only pads and never truncates, so after 9999 the counter grows
                        // to five digits, 10000.
                        return string.Format(@"{0}{1}{2}", branchNo, nowString, (i1 + 1).ToString().PadLeft(4, '0'));
                    }
                    else
                    {
                        return string.Format(@"{0}{1}{2}", branchNo, nowString, 1.ToString().PadLeft(4, '0'));
                    }
                }
            }
        }

        /// <summary>
        /// Maps an external medicine code to an ItemNo from H_GOODSSET, restricted to Medicine
        /// rows; the READPAST hint skips rows locked by other transactions instead of waiting.
        /// </summary>
        public string GetItemNo(IDbConnection conn, IDbTransaction trans, string itemCode)
        {
            if (string.IsNullOrEmpty(itemCode))
                throw new Exception("院内代码不能为空!");

            // Only the first column of the first row is read by ExecuteScalar, so if several goods
            // share the external code one is picked without further order.
            string sql = "select ItemNo from H_GOODSSET (readpast) where OperationType='Medicine' and ExternalCode=@ExternalCode";

            object o = conn.ExecuteScalar(sql, new
            {
                @ExternalCode = itemCode
            }, trans);

            // An empty or missing code throws instead of returning a default, so callers must
            // handle the exception.
            if (o == null || string.IsNullOrEmpty(o.ToString()))
                throw new Exception("院内代码 [" + itemCode + @"] 未维护!");

            return o.ToString();
        }

        /// <summary>
        /// 药品退款
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public MedicineResponse ReturnDrug(MedicineRequest request)
        {
            // Follows the stock query pattern: settings, installation-wide registration, request
            // fields, decryption, then the ReturnDrugItem fields.
            SxmmArgs args = GetArgs();
            if (args == null)
            {
                var result = new MedicineResponse();
                result.code = MedicineResponseStatus.Fail;
                result.message = "接口参数未初始化";
                return result;
            }

            // Registration is checked without a branch, as in the stock query.
            if (!CheckRegistion(null))
            {
                var result = new MedicineResponse();
                result.code = MedicineResponseStatus.Fail;
                result.message = "当前医院未授权,请联系公司";
                return result;
            }

            if (request == null)
            {
                var result = new MedicineResponse();
                result.code = MedicineResponseStatus.Fail;
                result.message = "request不能为空";
                return result;
            }

            if (string.IsNullOrEmpty(request.corpid))
            {
                var result = new MedicineResponse();
                result.code = MedicineResponseStatus.Fail;
                result.message = "corpid/msgSignature必传";
                return result;
            }

            if (string.IsNullOrEmpty(request.msgSignature))
            {
                var result = new MedicineResponse();
                result.code = MedicineResponseStatus.Fail;
                result.message = "corpid/msgSignature必传";
                return result;
            }

            var wx = new Tencent.WXBizMsgCrypt((string)args.token, (string)args.aesKey, (string)args.corpId);
            var xml = "";
            var success = wx.DecryptMsg(request.msgSignature, request.timestamp, request.nonce, request.echostr, ref xml);
            if (success != 0)
            {
                var result = new MedicineResponse();
                result.code = MedicineResponseStatus.Fail;
                result.message = $"签名验证失败，Code:{success}";
                return result;
            }

            if (string.IsNullOrEmpty(xml))
            {
                var result = new MedicineResponse();
                result.code = MedicineResponseStatus.Fail;
                result.message = $"签名验证失败，Code:{success}";
                return result;
            }

            //解析业务数据
            ReturnDrugItem info = JsonConvert.DeserializeObject<ReturnDrugItem>(xml);

            if (info == null)
            {
                var result = new MedicineResponse();
                result.code = MedicineResponseStatus.Fail;
                result.message = "request.msg格式不正确";
                return result;
            }

            // Both fields are required as the stored procedure's inputs; feedetlNo is the order
            // number recorded as FirmLogID at purchase time.
            if (string.IsNullOrEmpty(info.drugStoreNo))
            {
                var result = new MedicineResponse();
                result.code = MedicineResponseStatus.Fail;
                result.message = "drugStoreNo不能为空";
                return result;
            }

            if (string.IsNullOrEmpty(info.feedetlNo))
            {
                var result = new MedicineResponse();
                result.code = MedicineResponseStatus.Fail;
                result.message = "费用明细流水号feedetlNo不能为空";
                return result;
            }

            // Inputs are declared as strings of length 50, so values are sent with that parameter
            // size.
            DynamicParameters p = new DynamicParameters();
            p.Add(@"@DrugStoreNo", info.drugStoreNo, DbType.String, ParameterDirection.Input, 50);
            p.Add(@"@FirmLogID", info.feedetlNo, DbType.String, ParameterDirection.Input, 50);
            // The procedure's refund number comes back in this output parameter and is read after
            // execution.
            p.Add(@"@RefundNo", null, DbType.Int32, ParameterDirection.Output, 4);

            var status = 0;
            using (var conn = MSSQLHandler.GetSqlHandler().GetConnection())
            {
                if (conn.State == ConnectionState.Closed)
                    conn.Open();

                // Runs as a stored procedure call with no transaction here; any database error
                // escapes as an exception.
                conn.Execute(@"p_mzyb_Interface_SXMM_ReturnDrug", p, commandType: CommandType.StoredProcedure);
                status = p.Get<int>(@"@RefundNo");
            }

            // A positive refund number means success; zero or a negative value is reported as an
            // order that could not be found.
            if (status > 0)
            {
                var response = new MedicineResponse();
                response.code = MedicineResponseStatus.Success;
                response.message = "退款成功";
                return response;
            }
            else
            {
                var result = new MedicineResponse();
                result.code = MedicineResponseStatus.Fail;
                result.message = "找不到原订单,退款失败";
                return result;
            }
        }

        #region private

        /// <summary>
        /// Shared cache for GetArgs; it stays null until one complete set of settings has been
        /// read.
        /// </summary>
        private SxmmArgs args;

        /// <summary>
        /// Returns a ten-character string of decimal digits built from a freshly seeded Random.
        /// </summary>
        private string GetNonce()
        {
            Random rd = new Random();
            var sb = new System.Text.StringBuilder();
            for (int i = 1; i <= 10; i++)
            {
                // Next(0, 9) excludes its upper bound, so each digit is between 0 and 8.
                sb.Append(rd.Next(0, 9));
            }
            return sb.ToString();
        }

        #endregion private

        #region Entities

        /// <summary>
        /// The four cryptographic fields are passed unchanged to DecryptMsg; corpid is only checked
        /// for being non-empty.
        /// </summary>
        [Serializable]
        [DataContract]
        public class MedicineRequest
        {
            [DataMember]
            public string corpid { get; set; }//企微ID

            [DataMember]
            public string msgSignature { get; set; }//签名

            [DataMember]
            public string timestamp { get; set; }//时间戳

            [DataMember]
            public string nonce { get; set; }//随机数

            [DataMember]
            public string echostr { get; set; }//加密消息体
        }

        /// <summary>
        /// Numeric codes serialized into the response; HaveError is an alias with the same value as
        /// Fail, 300.
        /// </summary>
        public enum MedicineResponseStatus
        {
            Success = 200,
            Fail = 300,
            /// <summary>
            /// Because it equals Fail, comparing against either name gives the same result.
            /// </summary>
            HaveError = Fail
        }

        /// <summary>
        /// Common result of all three endpoints; data is set only on a successful stock query,
        /// where it holds the encrypted reply dictionary.
        /// </summary>
        public class MedicineResponse
        {
            public MedicineResponseStatus code { get; set; }

            public string message { get; set; }

            /// <summary>
            /// msg reads and writes the same backing value as message, but JsonIgnore keeps it out
            /// of JSON, so serialized output carries only message.
            /// </summary>
            [JsonIgnore]
            public string msg { get { return message; } set { message = value; } }

            /// <summary>
            /// Typed object so it can hold the dictionary from EncryptJsonMsg without a fixed
            /// schema.
            /// </summary>
            public object data { get; set; }
        }

        /// <summary>
        /// Mirrors the signature, timestamp, nonce and encrypted-body fields of the request as a
        /// reply shape.
        /// </summary>
        public class MedicineResponseData
        {
            public string msgSignature { get; set; }//签名

            public string timestamp { get; set; }//时间戳

            public string nonce { get; set; }//随机数

            public string echostr { get; set; }//加密消息体
        }

        /// <summary>
        /// Plaintext of a stock query; both fields default to null and are validated as non-empty
        /// before use.
        /// </summary>
        [Serializable]
        [DataContract]
        public class DrugQueryInfo
        {
            [DataMember]
            public string drugStoreNo { get; set; } = null;//药店编码

            [DataMember]
            public string insuItemCode { get; set; } = null;//医疗商品编码
        }

        [Serializable]
        [DataContract]
        public class BuyDrugInfo
        {
            [DataMember]
            public string fixmedinsCode { get; set; }//医院编码

            [DataMember]
            public string feedetlNo { get; set; }//订单号

            /// <summary>
            /// Stored as MedicineAmount in the log row.
            /// </summary>
            [DataMember]
            public string medfeeSumamt { get; set; }//药品金额

            [DataMember]
            public string hifpPay { get; set; }//医保统筹

            [DataMember]
            public string acctPay { get; set; }//个账支付

            [DataMember]
            public string psnCashPay { get; set; }//自费支付

            [DataMember]
            public string infoTime { get; set; }//信息时间

            [DataMember]
            public string payType { get; set; }//支付方式

            [DataMember]
            public List<BuyDrugItemDetail> drugList { get; set; }//药品列表

            [DataMember]
            public BuyDrugSetlinfo setlinfo { get; set; }//结算信息

            [DataMember]
            public List<BuyDrugSetldetail> setldetail { get; set; }//结算拆分明细

            [DataMember]
            public List<BuyDrugDetlcutInfo> detlcutinfo { get; set; }//费用拆分明细
        }

        /// <summary>
        /// Per-drug line of a purchase; values arrive as strings, including price and quantity.
        /// </summary>
        [Serializable]
        [DataContract]
        public class BuyDrugItemDetail
        {
            [DataMember]
            public string takeFrequence { get; set; }//服用频率

            [DataMember]
            public string userWay { get; set; }//用药途径

            [DataMember]
            public string price { get; set; }//价格

            [DataMember]
            public string traceCode { get; set; }//追溯码

            [DataMember]
            public string factory { get; set; }//生产厂家

            [DataMember]
            public string nationalNo { get; set; }//国家统一编码

            [DataMember]
            public string itemCode { get; set; }//医院项目编码

            [DataMember]
            public string insuItemName { get; set; }//医疗商品名称

            [DataMember]
            public string insuItemCode { get; set; }//医疗商品编码

            [DataMember]
            public string itemNum { get; set; }//购买数量

            [DataMember]
            public string doseForm { get; set; }//剂型

            [DataMember]
            public string drugSpec { get; set; }//药品规格

            [DataMember]
            public string singleDose { get; set; }//单次剂量

            [DataMember]
            public string field1 { get; set; }//预留字段1

            [DataMember]
            public string field2 { get; set; }//预留字段2

            [DataMember]
            public string field3 { get; set; }//预留字段3
        }

        /// <summary>
        /// Settlement block of a purchase; its identity, patient and clearing fields fill most
        /// columns of the X_INTERFACELOG row.
        /// </summary>
        [Serializable]
        [DataContract]
        public class BuyDrugSetlinfo
        {
            [DataMember]
            public string setl_id { get; set; }//结算pay号 Not null

            [DataMember]
            public string mdtrt_id { get; set; }//就诊id

            [DataMember]
            public string psn_no { get; set; }//Not null

            [DataMember]
            public string psn_name { get; set; }//患者姓名 Not null

            [DataMember]
            public string psn_cert_type { get; set; }//人员证件类型 Not null

            [DataMember]
            public string certno { get; set; }//证件号码 Not null

            [DataMember]
            public string gend { get; set; }//性别 Not null

            [DataMember]
            public string naty { get; set; }//国籍 Not null

            [DataMember]
            public string brdy { get; set; }//出生日期

            /// <summary>
            /// The only numeric member; a JSON value that cannot convert to int makes
            /// deserialization throw.
            /// </summary>
            [DataMember]
            public int age { get; set; }//年龄

            [DataMember]
            public string insutype { get; set; }//险种类型

            [DataMember]
            public string psn_type { get; set; }//人员类别

            [DataMember]
            public string cvlserv_flag { get; set; }//公务员标志

            [DataMember]
            public string setl_time { get; set; }//医药结算时间 Not null

            [DataMember]
            public string mdtrt_cert_type { get; set; }//就诊凭证类型 Not null

            [DataMember]
            public string med_type { get; set; }//医疗费用类型 Not null

            [DataMember]
            public string medfee_sumamt { get; set; }//医疗费总额 Not null

            [DataMember]
            public string fulamt_ownpay_amt { get; set; }//全自费金额

            [DataMember]
            public string overlmt_selfpay { get; set; }//超限价自费费用

            [DataMember]
            public string preselfpay_amt { get; set; }//先行自付金额

            [DataMember]
            public string inscp_scp_amt { get; set; }//符合政策范围金额

            [DataMember]
            public string act_pay_dedc { get; set; }//本次计入个账支付金额

            [DataMember]
            public string hifp_pay { get; set; }//基本医保统筹基金支出

            [DataMember]
            public string pool_prop_selfpay { get; set; }//公务员医疗补助资金支出

            [DataMember]
            public string cvlserv_pay { get; set; }//企业补充医疗保险基金支出

            [DataMember]
            public string hifes_pay { get; set; }//居民大病保险资金支出

            [DataMember]
            public string hifmi_pay { get; set; }//医疗救助基金支出

            [DataMember]
            public string hifob_pay { get; set; }//其中：意外伤害保险基金支出

            [DataMember]
            public string maf_pay { get; set; }//医疗救助基金支出

            [DataMember]
            public string oth_pay { get; set; }//其他支出

            [DataMember]
            public string fund_pay_sumamt { get; set; }//基金支付总金额

            [DataMember]
            public string psn_part_amt { get; set; }//个人支付部分

            [DataMember]
            public string acct_pay { get; set; }//个人账户支出

            [DataMember]
            public string psn_cash_pay { get; set; }//个人现金支出

            [DataMember]
            public string balc { get; set; }//个账余额

            [DataMember]
            public string acct_mulaid_pay { get; set; }//账户共济支付金额

            [DataMember]
            public string medins_setl_id { get; set; }//医药机构结算id

            [DataMember]
            public string clr_optins { get; set; }//清分机构

            [DataMember]
            public string clr_way { get; set; }//清分方式

            [DataMember]
            public string clr_type { get; set; }//清分类型

            [DataMember]
            public string creatdate { get; set; }//清算创建日期

            [DataMember]
            public string dise_name { get; set; }//病种名称
        }

        /// <summary>
        /// Settlement split lines; they must be present and non-empty but are not stored.
        /// </summary>
        [Serializable]
        [DataContract]
        public class BuyDrugSetldetail
        {
            [DataMember]
            public string fund_pay_type { get; set; }//支付类型

            [DataMember]
            public string inscp_scp_amt { get; set; }//计入基金支付范围金额

            [DataMember]
            public string crt_payb_lmt_amt { get; set; }//可支付限额比例

            [DataMember]
            public string fund_payamt { get; set; }//基金支付金额

            [DataMember]
            public string setl_proc_info { get; set; }//结算过程信息
        }

        /// <summary>
        /// Fee split lines; they must be present and non-empty but are not stored.
        /// </summary>
        [Serializable]
        [DataContract]
        public class BuyDrugDetlcutInfo
        {
            [DataMember]
            public string feedetl_sn { get; set; }//明细流水号

            [DataMember]
            public string det_item_fee_sumamt { get; set; }//明细金额

            [DataMember]
            public string cnt { get; set; }//数量

            [DataMember]
            public string pric { get; set; }//单价

            [DataMember]
            public string pric_uplmt_amt { get; set; }//医院定价单价

            [DataMember]
            public string selfpay_prop { get; set; }//自付比例

            [DataMember]
            public string fulamt_ownpay_amt { get; set; }//全部自费金额

            [DataMember]
            public string overlmt_amt { get; set; }//超限价金额

            [DataMember]
            public string preselfpay_amt { get; set; }//先行自付金额

            [DataMember]
            public string inscp_scp_amt { get; set; }//符合政策范围金额

            [DataMember]
            public string bas_medn_flag { get; set; }//基药标志

            [DataMember]
            public string chrgitm_lv { get; set; }//收费项目等级

            [DataMember]
            public string hi_nego_drug_flag { get; set; }//医保适应症药品标志

            [DataMember]
            public string chld_medc_flag { get; set; }//儿童用药标志

            [DataMember]
            public string list_sp_item_flag { get; set; }//目录特项标志

            [DataMember]
            public string med_chrgitm_type { get; set; }//医疗收费项目类别

            [DataMember]
            public string drt_reim_flag { get; set; }//直报材料标志

            [DataMember]
            public string memo { get; set; }//备注
        }

        /// <summary>
        /// Plaintext of a refund; it carries no DataContract attributes, so both public properties
        /// are deserialized by name.
        /// </summary>
        public class ReturnDrugItem
        {
            public string drugStoreNo { get; set; }

            public string feedetlNo { get; set; }
        }

        #endregion Entities
    }
}
