/*
 * Runs a blocking TCP listener that reads one JSON price message per connection, checks its CRC
 * signature, turns its items into price updates and writes them to SQL Server. Each update becomes
 * a batch of stored-procedure calls run in one transaction. A second public entry point validates
 * a single-item request object and feeds the same database routine, and a test variant only logs
 * and echoes. Start keeps its calling thread inside the accept loop and hands each message to a
 * new thread. Stop shares the static listener, so calling it from another thread makes the blocked
 * accept throw and ends the loop.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Business.LogService;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility.DbAccess;

namespace Ixdenex.MiddleWare.Service.BLL.BalanceEditPriceServer
{
    /// <summary>
    ///     余额调价服务
    /// </summary>
    public static class BalanceService
    {
        #region 成员

        /// <summary>
        ///     监听器
        /// </summary>
        private static TcpListener listener;

        #endregion

        #region 公共方法

        /// <summary>
        ///     启动服务
        /// </summary>
        public static void Start(int port)
        {
            // Failures in binding or accepting reach the outer handler, are logged, and the method
            // returns after stopping the listener; it does not restart on its own.
            try
            {
                // The listener is stored in the static field so Stop can close it from another
                // thread.
                listener = new TcpListener(IPAddress.Any, port);
                listener.Start();
                Logger.WriteFuncLog("服务处理", "开始监听", "启动服务 = " + port);
  
                
                // This loop has no normal exit; it ends only when AcceptTcpClient throws, for
                // example after Stop.
                while (true)
                {
                    // Blocks until a client connects; the next client waits until this one's
                    // message has been read and its connection closed.
                    var client = listener.AcceptTcpClient();
                    try
                    {
                        var stream = client.GetStream();

                        var buff = new byte[client.ReceiveBufferSize];
                        var ms = new System.IO.MemoryStream();
                        //读取数据
                        int read;
                        // Reading ends when the sender closes its side (Read returns 0) or as soon
                        // as the bytes so far parse as JSON, so the client need not close the
                        // connection to end a message.
                        while ((read = stream.Read(buff, 0, buff.Length)) > 0)
                        {
                            ms.Write(buff, 0, read);
                            // ToArray copies the whole accumulated buffer, and the check re-parses
                            // it from the start after every chunk.
                            if (IsCompleteJson(ms.ToArray()))
                            {
                                break;
                            }
                        }

                        // new char[1] holds one '\0', so Trim strips leading and trailing NUL
                        // characters, the same trim IsCompleteJson applies, so the check and the
                        // decoded text agree.
                        var receiveMessage = Encoding.UTF8.GetString(ms.ToArray()).Trim(new char[1]);

                        // Only the decoded string is passed to the worker thread, so closing the
                        // client below does not affect processing; nothing is written back to the
                        // client.
                        new Thread(() => FENTARELSyncItemPrice(receiveMessage)).Start();
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteFuncLog("服务处理", "开始监听", ex.ToString());
                    }
                    finally
                    {
                        client.Close();
                    }
                }


            }
            catch (Exception ex)
            {

                // Reached when the port cannot be bound or when Stop closes the listener during a
                // blocked accept.
                Logger.WriteFuncLog("服务处理", "开始监听", ex.ToString() );
            }
            finally
            {
                // The listener is null here only if the constructor threw on the first call.
                if (listener != null)
                {
                    listener.Stop();
                }
            }
            
        }




        /// <summary>
        ///      停止服务
        /// </summary>
        public static void Stop()
        {
            // Calling this before Start does nothing; calling it while Start is blocked makes
            // AcceptTcpClient throw and ends the loop.
            if (listener != null)
            {
                listener.Stop();
            }
        }



        #endregion


        #region 私有方法
        /// <summary>
        ///     判断已接收数据是否为完整JSON
        /// </summary>
        private static bool IsCompleteJson(byte[] data)
        {
            // Any complete JSON token counts, not just an object; e.g. {"a":1 fails to parse and
            // returns false, and once the closing brace arrives it returns true.
            try
            {
                JToken.Parse(Encoding.UTF8.GetString(data).Trim(new char[1]));
                return true;
            }
            catch (JsonReaderException)
            {
                return false;
            }
        }

        /// <summary>
        ///     云POS调价接口
        /// </summary>
        private static void FENTARELSyncItemPrice(object json)
        {
            // Any exception, such as a null items or price list, is caught and logged here and the
            // message is dropped.
            try
            {
                // The text is deserialized twice: body supplies the data and the sent signature,
                // while crc is re-serialized below, so the properties of its model decide what the
                // signature covers.
                var body = JsonConvert.DeserializeObject<NotifyRequestModel>(json.ToString());
                var crc = JsonConvert.DeserializeObject<NotifyRequestCrcModel>(json.ToString());
                if (body == null || crc == null)
                {
                    Logger.WriteFuncLog("服务处理", "调价业务处理", "json反序列化失败：" + json);
                    return;
                }

                var unsignedStr = body.signature;
                // The magic field is overwritten before serialization, so the signed text contains
                // this fixed value whatever the sender supplied.
                crc.magic = "xyjhdpt00110";
                string bodyUnsigned = JsonConvert.SerializeObject(crc);
                //生成16进制   
                var encoding = Encoding.UTF8;
                var buff = encoding.GetBytes(bodyUnsigned);
                var sb = new StringBuilder();
                // Each UTF-8 byte becomes two uppercase hex digits, e.g. '{' (0x7B) gives "7B", so
                // a 10-byte JSON string yields 20 hex characters.
                foreach (var one in buff)
                {
                    sb.Append(one.ToString("X2"));
                }

                // The hex text, not the raw JSON, goes through Crc32.CRC32_MPEG_2_Str.
                var signed = Crc32.CRC32_MPEG_2_Str(sb.ToString());
                // Comparison ignores case; a missing signature makes ToLower throw, which the
                // outer catch logs.
                if (unsignedStr.ToLower() != signed.ToLower())
                {
                    Logger.WriteFuncLog("服务处理", "调价业务处理",
                        "验签失败：" + JsonConvert.ToString(bodyUnsigned));
                    Logger.WriteFuncLog("服务处理", "调价业务处理",
                        "验签失败，传入签=>" + unsignedStr + "，生成签=>" + signed + "，原始=>" + json);
                    return;
                }

                // The store id is checked only after the signature has matched.
                if (string.IsNullOrEmpty(body.storeid))
                {
                    Logger.WriteFuncLog("服务处理", "调价业务处理", "未获取到门店ID");
                    return;
                }

                Logger.WriteFuncLog("服务处理", "调价业务处理", "开始调价");
                // An empty item list ends processing silently with no database call.
                if (body.items.Count > 0)
                {
                    //同步门店机
                    var branch_no = body.storeid.Trim();
                    var device_id = body.deviceid;
                    var request = new SyncIremPriceRequest
                    {
                        branch_no = branch_no,
                        device_id = device_id,
                        items = new List<SyncItemPriceInfo>()
                    };
                    foreach (var item in body.items)
                    {
                        decimal sale_price = 0;
                        decimal member_price = 0;
                        // A later "v1" entry overrides an earlier one; other types are only
                        // logged, and an item without "v1" keeps a price of 0, which SyncItemPrice
                        // skips.
                        foreach (var price in item.price)
                        {
                            decimal value;
                            // One unparsable value returns before SyncItemPrice, so no item of the
                            // whole message is written.
                            if (!decimal.TryParse(price.value, out value))
                            {
                                Logger.WriteFuncLog("服务处理", "调价业务处理", "价格格式错误，商品信息=>" + JsonConvert.SerializeObject(item));
                                return;
                            }

                            if (price.type == "v1")
                            {
                                sale_price = value;
                                continue;
                            }

                            Logger.WriteFuncLog("服务处理", "调价业务处理", "未知的价格类型");
                        }

                        // member_price is always sent as 0 from this path.
                        request.items.Add(new SyncItemPriceInfo
                        {
                            item_subno = item.ean.Trim(),
                            sale_price = sale_price,
                            member_price = member_price
                        });
                    }

                    if (!SyncItemPrice(request))
                    {
                        Logger.WriteFuncLog("服务处理", "调价业务处理", "门店机调价未成功，原始数据：" + json);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteFuncLog("服务处理", "调价业务处理", ex.ToString());
            }
        }




        #endregion


        #region 提供给Obtaren用的调价接口
        /// <summary>
        ///     公开调价接口 ： 测试
        /// </summary> 
        public static ObtarenEditItemPriceResponse ObtarenSyncItemPriceTest(ObtarenEditItemPriceRequest request)
        {
            // When the switch is off, code 10001 is returned; otherwise this variant only logs and
            // answers success without touching the database.
            if (GlobalHelper._Global._MiddleWareArgs.balance_edit_price_service == false)
            {
                Logger.WriteFuncLog("服务处理", "调价业务处理", "调价服务处于关闭状态");
                return new ObtarenEditItemPriceResponse() { code = 10001, message = "调价服务处于关闭状态" };
            }
            Logger.WriteFuncLog("服务处理", "调价业务处理", "同步物流调价:" + JsonConvert.SerializeObject(request));
            return new ObtarenEditItemPriceResponse() { code = 0, message = "成功", data = request as ObtarenEditItemPriceResponseData };
        }



        /// <summary>
        ///     公开调价接口
        /// </summary> 
        public static ObtarenEditItemPriceResponse ObtarenSyncItemPrice(ObtarenEditItemPriceRequest request)
        {
            // Checks run in order and the first failure returns code 10001 with its message.
            ObtarenEditItemPriceResponse response;
            try
            {
                if (GlobalHelper._Global._MiddleWareArgs.balance_edit_price_service == false) {
                    Logger.WriteFuncLog("服务处理", "调价业务处理", "调价服务处于关闭状态");
                    return new ObtarenEditItemPriceResponse() { code = 10001, message = "调价服务处于关闭状态" };
                }

                if (request == null)
                {
                    Logger.WriteFuncLog("服务处理", "调价业务处理", "同步物流调价请求参数为空：" + JsonConvert.SerializeObject(request));
                    response = new ObtarenEditItemPriceResponse(){ code = 10001, message = "请求数据为空"};
                    return response;
                }

                if (string.IsNullOrEmpty(request.branchkey))
                {
                    Logger.WriteFuncLog("服务处理", "调价业务处理", "同步物流调价请求参数末获取门店编号，请求参数:" + JsonConvert.SerializeObject(request));
                    response = new ObtarenEditItemPriceResponse() { code = 10001, message = "门店编号为空" };
                    return response;
                }

                if (string.IsNullOrEmpty(request.scalecode)) {
                    Logger.WriteFuncLog("服务处理", "调价业务处理", "同步物流调价请求参数末获取秤编号，请求参数:" + JsonConvert.SerializeObject(request));
                    response = new ObtarenEditItemPriceResponse() {code = 10001, message = "秤编号为空"};
                    return response;
                }
            
                if (string.IsNullOrEmpty(request.item_no)) {
                    Logger.WriteFuncLog("服务处理", "调价业务处理", "同步物流调价请求参数末获取商品条码，请求参数:" + JsonConvert.SerializeObject(request));
                    response = new ObtarenEditItemPriceResponse() {code = 10001, message = "商品条码为空"};
                    return response;
                }
               
                // Zero or negative prices are rejected here because SyncItemPrice would skip them
                // and still report success without writing anything.
                if (request.price <= decimal.Zero) {
                    Logger.WriteFuncLog("服务处理", "调价业务处理", "同步物流调价请求参数末获取商品价格，请求参数:" + JsonConvert.SerializeObject(request));
                    response = new ObtarenEditItemPriceResponse() { code = 10001, message = "商品价格格式错误"};
                    return response;
                }

                var request1 = new SyncIremPriceRequest
                {
                    branch_no = request.branchkey,
                    device_id = request.scalecode,
                    items = new List<SyncItemPriceInfo>()
                };

                request1.items.Add(new SyncItemPriceInfo
                {
                    item_subno = request.item_no,
                    sale_price = request.price
                });
                // Code 0 means the database batch committed; 10001 means it failed and was rolled
                // back.
                if (!SyncItemPrice(request1))
                {
                    response = new ObtarenEditItemPriceResponse(){ code = 10001, message = "调价未成功" };
                }
                else
                {
                    response = new ObtarenEditItemPriceResponse() { code = 0, message = "成功", data = request as ObtarenEditItemPriceResponseData };
                }

            }
            catch (Exception ex)
            {
                Logger.WriteFuncLog("服务处理", "调价业务处理", ex.ToString());
                // The exception message is returned to the caller as the response message.
                response = new ObtarenEditItemPriceResponse() { code = 10001, message = ex.Message };
            }

            return response;
        }

        #endregion




        #region 门店机处理

        /// <summary>
        /// 同步门店机
        /// </summary>
        /// <param name="info">调价请求</param>
        /// <returns></returns>
        private static bool SyncItemPrice(object info)
        {
            // With no positive price the method returns true without touching the database, so an
            // empty item list counts as success.
            var hasPrice = ((SyncIremPriceRequest) info).items.Any(t => t.sale_price > 0);
            // For branch "1004" SaveMode becomes '1' and the two extra statements per item are
            // left out.
            var autoEditLocal = ((SyncIremPriceRequest)info).branch_no == "1004";
            if (!hasPrice)
            {
                return true;
            }

            Logger.WriteFuncLog("服务处理", "SQL", "开始调价");
            // All statements go into one batch run once in one transaction: each priced item adds
            // 2 statements for branch "1004" and 4 otherwise, so 3 items for another branch give
            // 12 EXEC calls.
            var sb = new StringBuilder();
            foreach (var item in ((SyncIremPriceRequest) info).items)
            {
                if (item.sale_price <= 0) { continue;}
                // String values go into quoted literals after EscapeSql; the price is inserted
                // through default decimal formatting.
                var item_subno = EscapeSql(item.item_subno);
                var branch_no = EscapeSql(((SyncIremPriceRequest)info).branch_no);

                // Only this statement carries the device id.
                sb.AppendFormat(
                    "EXEC [PQuery_Fast_WS_LocalPlu] @Branch_No = '{4}" +
                    "',@Item_Code = N'{0}', @Item_Name = N'{0} - 调价', @Price = {1}, @Bar_Code = N'{0}', @Total_Sales = 1, @Department_No = 1, @Cost = 0, @SaveMode = '{3}', @Device_Id = N'{2}';\n",
                    item_subno, item.sale_price, EscapeSql(((SyncIremPriceRequest)info).device_id), autoEditLocal ? "1" : "0", branch_no);

                if (!autoEditLocal)
                {
                    // Adds the item under the same branch with a different item name and SaveMode
                    // '0'.
                    sb.AppendFormat(
                        "EXEC [PQuery_Fast_WS_LocalPlu] @Branch_No = '{2}" +
                        "',@Item_Code = N'{0}', @Item_Name = N'自动补录商品{0}', @Price = {1}, @Bar_Code = N'{0}', @Total_Sales = 1, @Department_No = 1, @Cost = 0, @SaveMode = '0';\n",
                        item_subno, item.sale_price, branch_no);

                    // Repeats the update for the fixed branch "1025" with SaveMode '0'.
                    sb.AppendFormat(
                        "EXEC [PQuery_Fast_WS_LocalPlu] @Branch_No = '" + "1025" +
                        "',@Item_Code = N'{0}', @Item_Name = N'{0} - 调价', @Price = {1}, @Bar_Code = N'{0}', @Total_Sales = 1, @Department_No = 1, @Cost = 0, @SaveMode = '0';\n",
                        item_subno, item.sale_price);
                }

                // Same as the first statement but without the device id.
                sb.AppendFormat(
                    "EXEC [PQuery_Fast_WS_LocalPlu] @Branch_No = '{2}" +
                    "',@Item_Code = N'{0}', @Item_Name = N'{0} - 调价', @Price = {1}, @Bar_Code = N'{0}', @Total_Sales = 1, @Department_No = 1, @Cost = 0, @SaveMode = '{3}';\n",
                    item_subno, item.sale_price, branch_no, autoEditLocal ? "1" : "0");
            }

            // This cast sits outside the try, so a mismatched helper type throws to the caller's
            // catch.
            var db = (MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper();

            IDbTransaction dbTransaction = null;
            IDbConnection connection = null;

            try
            {
                dbTransaction = db.GetTransaction();
                connection = dbTransaction.Connection;

                // No parameters are passed; every value is already in the statement text.
                db.ExecuteNonQuery(dbTransaction, sb.ToString(), new IDbDataParameter[0]);
                dbTransaction.Commit();
                // The logged count includes items skipped for a non-positive price.
                Logger.WriteFuncLog("服务处理", "SQL", "调价SQL成功=>" + ((SyncIremPriceRequest)info).items.Count + "条");

                return true;
            }
            catch (Exception ex)
            {
                // A failing rollback is ignored so the original exception is still logged and
                // false returned.
                try
                {
                    if (dbTransaction != null)
                    {
                        dbTransaction.Rollback();
                    }
                }
                catch
                {
                    // ignored
                }

                Logger.WriteFuncLog("服务处理", "SQL", ex.ToString());
                return false;
            }
            finally
            {
                // Runs on every path, after commit or rollback, using the connection taken from
                // the transaction.
                Ixdenex.MiddleWare.Business.GlobalHelper.DestroyTrans(connection, dbTransaction);
            }
        }

        /// <summary>
        ///     转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Null passes through; only single quotes are doubled, e.g. O'Neil becomes O''Neil.
            return value == null ? null : value.Replace("'", "''");
        }

        #endregion
    }
}
