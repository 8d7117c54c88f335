/*
 * Handles one POS payment request: it reads the merchant sub-IDs for the branch from pay_config,
 * builds a signed trade parameter, and posts it as a base64-encoded serialized object to the
 * payment service's HTTP "Pay" action. The decoded reply becomes a PayResult, which Execute
 * inserts into the requestdate table and returns as JSON. When the reply state is 2 or 3, a new
 * thread polls the service's WCF Query operation every 4 seconds and inserts a row for each polled
 * state. The polling thread shares the ContinueQueryPayState flag and the cached binding with this
 * instance. The properties are read inside Pay, so they need to be set before Execute is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ObmeNia.Service.Utility;
using System.Net;
using System.IO;
using System.Threading;
using ObmeNia.Service.MiteDor;
using System.ServiceModel;
using System.Data.SqlClient;
using System.ServiceModel.Channels;
using Globals.Result;
using System.Data;
using Newtonsoft.Json;
using ObmeNia.Service.Models;
using ObmeNia.Service.Tool;
using TigerPay.Models;
using TigerPay.Models.Service;
using System.ServiceModel.Description;

namespace ObmeNia.Service.Request
{
    /// <summary>
    /// 支付请求类
    /// </summary>
    public class pos_pay_request : base_request, InterFace.IRequest
    {
        private string _flow_no;
        private string _pay_code;
        private string _branch_no;
        private decimal _amount;
        private string _uuid;
        private string _orderdesc;
        /// <summary>
        /// Loop flag for PayTradeQuery. It is set to true when polling starts, and only a polled
        /// state of 1 clears it.
        /// </summary>
        private bool ContinueQueryPayState;
        /// <summary>
        /// Binding created on first use by GetBinding and then reused by every polling attempt on
        /// this instance.
        /// </summary>
        private BasicHttpBinding _ClientBindIng;

        public string flow_no
        {
            get => _flow_no;

            set
            {
                _flow_no = value;
            }
        }

        public string pay_code
        {
            get => _pay_code;

            set
            {
                _pay_code = value;
            }
        }

        public string branch_no
        {
            get => _branch_no;

            set
            {
                _branch_no = value;
            }
        }

        public decimal amount
        {
            get => _amount;

            set
            {
                _amount = value;
            }
        }

        public string uuid
        {
            get => _uuid;

            set
            {
                _uuid = value;
            }
        }

        public string orderdesc
        {
            get => _orderdesc;

            set
            {
                _orderdesc = value;
            }
        }

        /// <summary>
        /// 执行方法
        /// </summary>
        /// <returns></returns>
        public string Execute()
        {
            PayResult res = null;

            Logs.Error("POS支付请求参数检查不通过", "POS支付请求参数检查不通过");

            res = new PayResult();

            // Both Pay overloads catch their own exceptions and always return a PayResult, so res
            // is never null when it reaches SavePaySult.
            res = Pay();

            // Saves the first state even when it is still pending. PayTradeQuery later inserts
            // more rows for the same flow_no, so one payment can have several rows in requestdate.
            SavePaySult(res);
            // Wraps the result in TigerResult and serializes it with Newtonsoft.Json, which gives
            // the caller the reply string.
            return JsonConvert.SerializeObject(new TigerResult<PayResult>(res));
        }

        /// <summary>
        /// 支付
        /// </summary>
        /// <returns></returns>
        private PayResult Pay()
        {
            //获取业务代关系，找到对应的渠道信息
            try
            {
                Logs.Error("POS支付请求,流水号：", "POS支付请求,流水号：" + this.flow_no);
                //获得参数
                TigerPay.Models.Service.PayTradeParameterInfo Parameter;
                // Only wechat_submchid and alipay_p_id are filled by DoGetPayConfig. Any value it
                // cannot find stays at the PayConfig default.
                PayConfig Payconfig = DoGetPayConfig();
                Parameter = new TigerPay.Models.Service.PayTradeParameterInfo();
                Parameter.WechatSubMchID = Payconfig.wechat_submchid;
                Parameter.BranchNo = this.branch_no;
                Parameter.AlipayPID = Payconfig.alipay_p_id;
                //支付时间
                string payTime;
                // Gives a 14-digit local-time string. The same value is used in Sign and in
                // OperTime, so the two always match.
                payTime = DateTime.Now.ToString("yyyyMMddHHmmss");
                // uuid is sent both as CCBID and as PosID. oper_id, used just below, is inherited
                // from base_request.
                Parameter.CCBID = this.uuid;
                Parameter.PayCode = this.pay_code;
                Parameter.FlowNo = this.flow_no;
                Parameter.CashierNo = this.oper_id;
                Parameter.PosID = this.uuid;

                Parameter.PayAmount = this.amount;
                // The signed text is "payTime,amount,pay_code". amount.ToString() follows the
                // current culture and keeps the decimal's scale, so 12.5m gives "12.5" but 12.50m
                // gives "12.50".
                Parameter.Sign = MD5Helper.EncryptDES(payTime + "," + amount.ToString() + "," + pay_code, "DES_KEY_PLACEHOLDER");
                Parameter.OperTime = payTime;
                Parameter.KouBeiID = Payconfig.alipay_shopid;

                return Pay(Parameter);

            }
            catch (System.Exception ex)
            {
                // Any failure while loading the config or building the parameter ends here with
                // pay_state 0 and the exception message. No flow_no or amount is copied into this
                // result.
                Logs.Error("POS支付响应,出现异常", "POS支付响应,出现异常:"+ex.ToString());
                PayResult result = new PayResult();
                result.pay_state = 0;
                result.msg = ex.Message;
                return result;
            }
        }

        /// <summary>
        /// pos支付
        /// </summary>
        /// <param name="Parameter">支付参数</param>
        /// <returns></returns>
        private PayResult Pay(TigerPay.Models.Service.PayTradeParameterInfo Parameter)
        {
            // These fields are set before the call so that every failure result still carries the
            // amount, flow number and time that SavePaySult writes.
            PayResult payResult = new PayResult();
            payResult.amount = Parameter.PayAmount;
            payResult.flow_no = Parameter.FlowNo;
            payResult.pay_time = Parameter.OperTime;
            try
            {
                // The parameter is serialized to bytes by JsonTools and base64-encoded. It is then
                // URL-escaped, because base64 can contain '+', '/' and '=', and sent as the form
                // field paramData.
                var res = PostWebRequest("Pay", "paramData=" + Uri.EscapeDataString(System.Convert.ToBase64String((byte[])ObmeNia.Service.Tool.JsonTools.ObjectToByte(Parameter))));
                // State is false only when PostWebRequest caught an exception. Message then holds
                // that exception's message.
                if (res.State == false)
                {
                    //表示通信异常请求失败
                    Logs.Error("Pay", res.Message + string.Format("flow_no:{0},amount:{1},cca_id:{2},emp_code:{3},PayCode:{4},counter_no:{5}",
                        Parameter.FlowNo, Parameter.PayAmount, Parameter.PosID, Parameter.BranchNo, Parameter.PayCode, Parameter.CashierNo));
                    payResult.pay_state = 0;
                    payResult.msg = res.Message;
                    return payResult;
                }
                if (res.Result == null)
                {
                    Logs.Error("Pay", res.Message);
                    payResult.pay_state = 0;
                    payResult.msg = res.Message;
                    return payResult;
                }
                // The body is expected to be base64 once quotes and backslashes are stripped. A
                // malformed body throws a FormatException here, which the catch below turns into
                // pay_state 0.
                var Result = JsonTools.ByteToObject<TigerPay.Models.Service.PayTradeResultInfo>((byte[])Convert.FromBase64String(res.Result));
                Logs.Debug("POS支付响应 ", JsonTools.SerializeObject(Result));
                Logs.Debug("POS支付响应", Result.Msg + Environment.NewLine
                + string.Format("flow_no:{0},amount:{1},cca_id:{2},emp_code:{3},PayCode:{4},counter_no:{5},pay_state:{6},wechat_submchid:{7}",
                    Parameter.FlowNo, Parameter.PayAmount, Parameter.PosID, Parameter.BranchNo, Parameter.PayCode, Parameter.CashierNo, Result.PayState, Parameter.WechatSubMchID));

                payResult.pay_state = Result.PayState;
                // Stores the numeric value of the pay type. The polling thread passes
                // Result.PayType.ToString() instead, so later rows hold the enum member's name.
                payResult.pay_way = ((int)Result.PayType).ToString();
                payResult.trade_no = Result.TradeNo;
                payResult.extend_params = Result.ExtendParams;
                payResult.msg = Result.Msg;
                payResult.buyer = Result.Buyer;
                // State 1 is only logged, and states 2 and 3 start polling. Any other state is
                // returned as received, with no follow-up.
                switch (Result.PayState)
                {
                    case 1:
                        {//支付成功
                            Logs.Debug("POS支付成功", Result.Msg + Environment.NewLine
                            + string.Format("flow_no:{0},amount:{1},cca_id:{2},emp_code:{3},PayCode:{4},counter_no:{5}",
                                Parameter.FlowNo, Parameter.PayAmount, Parameter.PosID, Parameter.BranchNo, Parameter.PayCode, Parameter.CashierNo));
                            break;
                        }
                    case 2:
                    case 3:
                        {
                            //启动一个线程提交查询不断的查询数据
                            ThreadStart ths = new ThreadStart(() => { PayTradeQuery(Parameter, Result.TradeNo, Result.PayType.ToString()); });
                            // new Thread creates a foreground thread by default. It keeps running
                            // its query loop even after this request has been answered.
                            System.Threading.Thread th = new Thread(ths);
                            th.Start();
                            break;
                        }
                }
            }
            catch (System.Exception ee)
            {
                Logs.Error("发生异常", ee.ToString());
                payResult.pay_state = 0;
                // ToString includes the stack trace, so msg as saved and returned can be long.
                payResult.msg = ee.ToString();
            }

            return payResult;
        }

        private static TigerPay.Models.TigerPayResult<string> PostWebRequest(object action, object @paramData)
        {
            string responseData = string.Empty;
            try
            {
                byte[] data = Encoding.ASCII.GetBytes((string)@paramData);
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(new Uri("http://" + PayServiceAddressUrility.MiteDors + "/" + (string)action));
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = data.Length;
                Stream stream = request.GetRequestStream();
                stream.Write(data, 0, data.Length);
                stream.Close();
                HttpWebResponse nativeResponse = (HttpWebResponse)request.GetResponse();
                StreamReader sr = new StreamReader(nativeResponse.GetResponseStream(), Encoding.ASCII);
                // Removes every double quote and backslash. A reply that is a JSON string literal
                // wrapping base64 therefore becomes the bare base64 text.
                responseData = sr.ReadToEnd().Replace("\"", "").Replace("\\", "");
                sr.Close();
                request.Abort();
                nativeResponse.Close();
                stream.Close();
                return new TigerPay.Models.TigerPayResult<string>(responseData, true, "");
            }
            catch (System.Exception ee)
            {
                return new TigerPay.Models.TigerPayResult<string>("", false, ee.Message);
            }
        }

        /// <summary>
        /// 异步请求查询支付状态方法
        /// </summary>
        /// <param name="Parameter"></param>
        /// <param name="TradeNo"></param>
        /// <param name="payType"></param>
        /// <returns></returns>
        private void PayTradeQuery(TigerPay.Models.Service.PayTradeParameterInfo Parameter, string TradeNo, string payType)
        {
            // Counts polling attempts. The loop sleeps before each attempt and returns when the
            // count reaches 5, before querying. Tracing it gives queries at counts 1 to 4, so at
            // most four queries over about 20 seconds.
            int QueryNumber = 0;
            TigerPay.Models.Service.PayTradeQueryPrarmeterInfo p = new TigerPay.Models.Service.PayTradeQueryPrarmeterInfo();
            p.BranchNo = (Parameter.BranchNo);
            p.CCBID = (Parameter.CCBID);
            p.CashierNo = (Parameter.CashierNo);
            p.AlipayPID = (Parameter.AlipayPID);
            p.KouBeiID = (Parameter.KouBeiID);
            p.PosID = (Parameter.PosID);
            p.WechatSubMchID = (Parameter.WechatSubMchID);
            p.TradeNo = TradeNo;
            // Exceptions and states other than 1 leave the flag true. Only a state-1 reply, or the
            // attempt limit, ends the loop.
            ContinueQueryPayState = true;
            while (ContinueQueryPayState)
            {
                //休眠4s等待客户端终端完成输入
                Thread.Sleep(4000);
                QueryNumber++;
                if (QueryNumber == 5)
                    return;
                p.QueryNumber = QueryNumber;
                //创建基于Http通道
                string mitedors = ("http://" + PayServiceAddressUrility.MiteDors + "/" + "MiteDors" + ".svc");
                //再创建通道工程,创建客户端的一个连接对象
                try
                {
                // A new factory and channel are created and disposed on each attempt, so a failed
                // attempt does not affect the next one.
                using (ChannelFactory<IMiteDorChannel> cf = new ChannelFactory<IMiteDorChannel>(GetBinding(), new EndpointAddress(mitedors)))
                {
                    using (IMiteDorChannel service = cf.CreateChannel())
                    {
                        //执行
                        var payqueryresult = ObmeNia.Service.Tool.JsonTools.ByteToObject<TigerPay.Models.Service.PayTradeQueryResult>(service.Query((byte[])ObmeNia.Service.Tool.JsonTools.ObjectToByte(p)).Result);

                        PayResult Payresult = new PayResult();
                        Payresult.pay_state = payqueryresult.PayState;
                        Payresult.pay_way = payType;
                        Payresult.trade_no = TradeNo;
                        Payresult.amount = Parameter.PayAmount;
                        Payresult.flow_no = Parameter.FlowNo;
                        Payresult.pay_time = Parameter.OperTime;
                        Payresult.msg = payqueryresult.Msg;
                        //更新到数据库中
                        SavePaySult(Payresult);

                        // -2, -1, 2 and 3 set the flag back to true, and 0 leaves it as it is, so
                        // all of them poll again. Only 1 stops polling.
                        switch (payqueryresult.PayState)
                        {
                            //查询支付状态失败
                            case -2:
                                {
                                    ContinueQueryPayState = true;
                                    break;
                                }
                            //查询支付异常
                            case -1:
                                {
                                    ContinueQueryPayState = true;
                                    break;
                                }
                            //交易创建
                            case 0:
                                {
                                    break;
                                }
                            //交易成功
                            case 1:
                                {
                                    Logs.Debug("Pay", payqueryresult.Msg);
                                    ContinueQueryPayState = false;
                                    break;
                                }
                            //等待支付
                            case 2:
                                {
                                    ContinueQueryPayState = true;
                                    break;
                                }
                            case 3:
                                {
                                    ContinueQueryPayState = true;
                                    break;
                                }
                        }
                    }
                }
                }
                catch (System.Exception ee)
                {
                    // Errors are logged and the loop carries on to the next attempt, still bounded
                    // by the attempt count.
                    Logs.Error("PayTradeQuery", ee.ToString());
                }
            }
        }

        /// <summary>
        /// Builds the binding once, with size and reader quotas at their maximum, 20-minute
        /// timeouts and streamed transfer. Later calls return the same object, and the null check
        /// has no locking.
        /// </summary>
        private BasicHttpBinding GetBinding()
        {
            try
            {
                if (_ClientBindIng == null)
                {
                    _ClientBindIng = new BasicHttpBinding();
                    _ClientBindIng.MaxBufferPoolSize = long.MaxValue;
                    _ClientBindIng.MaxReceivedMessageSize = long.MaxValue;
                    _ClientBindIng.MaxBufferSize = int.MaxValue;
                    _ClientBindIng.ReaderQuotas.MaxArrayLength = int.MaxValue;
                    _ClientBindIng.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
                    _ClientBindIng.ReaderQuotas.MaxStringContentLength = int.MaxValue;
                    _ClientBindIng.ReaderQuotas.MaxDepth = int.MaxValue;
                    _ClientBindIng.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
                    _ClientBindIng.OpenTimeout = TimeSpan.FromMinutes(20);
                    _ClientBindIng.ReceiveTimeout = TimeSpan.FromMinutes(20);
                    _ClientBindIng.SendTimeout = TimeSpan.FromMinutes(20);
                    _ClientBindIng.TransferMode = System.ServiceModel.TransferMode.Streamed;
                }
                return _ClientBindIng;
            }
            catch (Exception ex)
            {
                // Rethrows to the caller. In PayTradeQuery that caller's catch logs the exception.
                throw ex;
            }
        }

        private ObmeNia.Service.Models.PayConfig DoGetPayConfig()
        {
            //返回结果对象
            ObmeNia.Service.Models.PayConfig ConfigParameter = new ObmeNia.Service.Models.PayConfig();
            // A null branch_no becomes an empty string. Each single quote is doubled so the value
            // can sit inside the quoted SQL literals below.
            string branchNo = (this.branch_no ?? "").Replace("'", "''");
            // Matches rows whose store_id or branch_no equals the given value, so configuration
            // for both keys is merged.
            string sql = "select pay_type,pay_ctrl from pay_config where store_id='" + branchNo + "' or branch_no='" + branchNo + "' ";

            TigerResult<DataTable> reslut = DataService.GetDataForSql<DataTable>(dbHelper, sql);
            //如果请求结果返回的不是空，解析结果
            if (reslut.Result)
            {
                int index = 0;
                while (index < reslut.Data.Rows.Count)
                {
                    DataRow row = reslut.Data.Rows[index];
                    // pay_type is lowercased and matched by prefix below. When several rows share
                    // a prefix, the later row overwrites the earlier one.
                    string type = row["pay_type"].ToString().ToLower();
                    string value = row["pay_ctrl"].ToString();
                    // The index is advanced before the continue checks so that skipped rows do not
                    // stall the loop.
                    index++;

                    if (string.IsNullOrEmpty(type))
                    {
                        continue;
                    }
                    if (string.IsNullOrEmpty(value))
                    {
                        continue;
                    }
                    string[] values = value.Split(',');
                    if (type.StartsWith("wechat_submchid"))
                    {
                        // Requires at least three comma-separated parts and takes the second:
                        // "a,b,c" gives "b", while "a,b" gives "".
                        ConfigParameter.wechat_submchid = values.Length >= 3 ? values[1] : "";
                    }
                    else if (type.StartsWith("alipay_p_id"))
                    {
                        // Requires at least two parts and takes the first: "x,y" gives "x", while
                        // "x" gives "".
                        ConfigParameter.alipay_p_id = values.Length >= 2 ? values[0] : "";
                    }
                }
            }
            return ConfigParameter;
        }

        /// <summary>
        /// 保存支付结果
        /// </summary>
        /// <param name="res"></param>
        private void SavePaySult(PayResult res)
        {
            try
            {
                // Parameterized insert of one result row into requestdate. serial_no comes from
                // the inherited request state, not from res.
                string sql = @"
INSERT INTO requestdate
  (
    serial_no,
    flow_no,
       pay_state,
    pay_time,
    amount,
    msg,
    pay_way,
    trade_no
      )
      VALUES
  (
             @serial_no,
             @flow_no,
     @pay_state,
     @pay_time,
     @amount,
     @msg,
     @pay_way,
     @trade_no
      ) ";

                List<SqlParameter> Parameters = new List<SqlParameter>();
                Parameters.Add(Utility.Utility.CreateDbParameter("@serial_no", this.serial_no));
                Parameters.Add(Utility.Utility.CreateDbParameter("@flow_no", res.flow_no));

                Parameters.Add(Utility.Utility.CreateDbParameter("@pay_state", res.pay_state));
                Parameters.Add(Utility.Utility.CreateDbParameter("@pay_time", res.pay_time));
                Parameters.Add(Utility.Utility.CreateDbParameter("@amount", res.amount));
                Parameters.Add(Utility.Utility.CreateDbParameter("@msg", res.msg));
                // Replaces a null pay_way with an empty string on res itself, so the caller's
                // object is changed too.
                if (string.IsNullOrEmpty(res.pay_way))
                {
                    res.pay_way = "";
                }
                Parameters.Add(Utility.Utility.CreateDbParameter("@pay_way", res.pay_way));
                // trade_no gets the same treatment, because results from failures never set it.
                if (string.IsNullOrEmpty(res.trade_no))
                {
                    res.trade_no = "";
                }
                Parameters.Add(Utility.Utility.CreateDbParameter("@trade_no", res.trade_no));

                // Writes through the OnlineSourceDB connection string, not through the dbHelper
                // used for the pay_config lookup.
                var sqlStr = ConnectionSetting.OnlineSourceDB;

                DataService.ExecuteNonQuery(sqlStr, sql, Parameters.ToArray());
            }
            catch (System.Exception ex)
            {
                // Save failures are only logged. Execute still returns its JSON, and polling
                // carries on.
                Logs.Error("SavePaySult", ex.ToString());
            }
        }

        public string RequestName()
        {
            // Returns a fixed name that identifies this request type.
            return "pos_pay_request";
        }

    }
}
