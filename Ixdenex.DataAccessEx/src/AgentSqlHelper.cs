/*
 * Runs the DbHelper operations by sending each SQL command to a remote HTTP service instead of
 * opening a database connection. Each Execute method converts its parameters to SqlParameterBase
 * and wraps the command in an ActionBase. The ActionBase carries an execution type, a transaction
 * flag, a compression flag and a new GUID, and the method hands it to publish. publish posts the
 * serialized action to the address in Domain, decodes the reply, rebuilds any returned parameters
 * as SqlParameter and returns the raw Result bytes, which each caller decodes to its own return
 * type. The m_Trans flag, set by BeginTransaction and cleared by CommitTransaction, is copied into
 * every request.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Text;
using Globals;
using Ixdenex.DataAccessEx.Common;
using Ixdenex.DataAccessEx.Tools;
using RalriTix.ClientModels;

#endregion

namespace Ixdenex.DataAccessEx
{
    /// <summary>
    /// Domain, SerialNo and UserId should be set before any Execute call: publish builds the URL
    /// from Domain and sends SerialNo and UserId with every request.
    /// </summary>
    internal class AgentSqlHelper : DbHelper, IDisposable
    {
        /// <summary>
        /// 领域
        /// </summary>
        public object Domain;
        /// <summary>
        /// 序列号值
        /// </summary>
        public string SerialNo { get; set; }

        /// <summary>
        /// 用户Id
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// 事务标记
        /// </summary>
        private bool m_Trans;

        /// <summary>
        /// Only sets the flag, sending nothing to the server; every later request carries
        /// DisableTransaction as false until CommitTransaction clears it.
        /// </summary>
        public override void BeginTransaction()
        {
            m_Trans = true;
        }

        /// <summary>
        /// Clearing the flag makes later requests carry DisableTransaction as true; this method
        /// itself sends no message to the server.
        /// </summary>
        public override void CommitTransaction()
        {
            m_Trans = false;
        }

        public override void Dispose()
        {
        }

        public override DataTable ExecuteDataTable(string sqlText)
        {
            // Passes a null array, which SqlParameterConverBase turns into a null parameter list
            // in the request.
            return ExecuteDataTable(sqlText, null);
        }

        /// <summary>
        /// Builds a GetDataTable action with compression on. publish decompresses the reply
        /// envelope, and the Result bytes are then decoded to a DataTable without decompression.
        /// </summary>
        public override DataTable ExecuteDataTable(string sqlText, params IDbDataParameter[] sqlParams)
        {
            string guid = "";
            ActionBase actionBase;
            try
            {
                SqlParameterBase[] parameters = SqlParameterConverBase(sqlParams);
                Guid g = Guid.NewGuid();

                guid = g.ToString().Replace(("tiger"), "");

                actionBase = new ActionBase
                {
                    Request = new ActionRequestBase()
                    {
                        Command = sqlText,
                        DisableTransaction = !m_Trans,
                        ExecutionType = ExecutionType.GetDataTable,
                        SqlParameters = parameters,
                        IsCompression = true,
                        CreateTime = DateTime.Now
                    },
                    Guid = guid,
                    SerialNo = SerialNo,
                    CreateTime = DateTime.Now
                };

                return
                    Globals.TigerConver.MidBytesToData<DataTable>(publish(actionBase, out sqlParams).ToArray(), false);
            }
            catch (Exception e)
            {
                throw e;
            }
        }


        /// <summary>
        /// Same request shape as ExecuteDataTable but with GetDataSet; here the publish call sits
        /// outside the try block, so its exceptions reach the caller directly.
        /// </summary>
        public override DataSet ExecuteDataSet(string sqlText, params IDbDataParameter[] sqlParams)
        {
            string guid = "";
            ActionBase actionBase;
            try
            {
                SqlParameterBase[] parameters = SqlParameterConverBase(sqlParams);
                Guid g = Guid.NewGuid();
                guid = g.ToString().Replace(("tiger"), "");
                actionBase = new ActionBase
                {
                    Request = new ActionRequestBase()
                    {
                        Command = sqlText,
                        DisableTransaction = !m_Trans,
                        ExecutionType = ExecutionType.GetDataSet,
                        SqlParameters = parameters,
                        IsCompression = true,
                        CreateTime = DateTime.Now
                    },
                    Guid = guid,
                    SerialNo = SerialNo,
                    CreateTime = DateTime.Now
                };
            }
            catch (Exception e)
            {
                throw e;
            }
            return Globals.TigerConver.MidBytesToData<DataSet>(publish(actionBase, out sqlParams).ToArray(), false);
        }

        public override int ExecuteNonQuery(string sqlText)
        {
            return ExecuteNonQuery(sqlText, null);
        }

        /// <summary>
        /// Compression is off here, so publish decodes the reply envelope as it arrives; the Result
        /// bytes are then decoded to an int.
        /// </summary>
        public override int ExecuteNonQuery(string sqlText, params IDbDataParameter[] sqlParams)
        {
            string guid = "";
            ActionBase actionBase;
            try
            {
                SqlParameterBase[] parameters = SqlParameterConverBase(sqlParams);
                Guid g = Guid.NewGuid();
                guid = g.ToString();
                actionBase = new ActionBase
                {
                    Request = new ActionRequestBase()
                    {
                        Command = sqlText,
                        DisableTransaction = !m_Trans,
                        ExecutionType = ExecutionType.GetDataNonQuery,
                        SqlParameters = parameters,
                        IsCompression = false,
                        CreateTime = DateTime.Now
                    },
                    Guid = guid,
                    SerialNo = SerialNo,
                    CreateTime = DateTime.Now
                };
            }
            catch (Exception e)
            {
                throw e;
            }
            return Globals.TigerConver.MidBytesToData<int>(publish(actionBase, out sqlParams).ToArray(), false);
        }

        /// <summary>
        /// Runs a stored procedure through an exec statement built from parameter names. It then
        /// copies the values of the returned parameters back into the caller's SqlParameter
        /// arguments before decoding the int result.
        /// </summary>
        public override int ExecuteProcedureNonQuery(string storedProcedureName, params object[] parameterValues)
        {
            int result = 0;
            string guid = "";
            ActionBase actionBase;
            List<byte> datas;
            SqlParameterBase[] parameters;
            try
            {
                // parameterValues must not be null: the conversion would return null and the name
                // loop below would throw on Length.
                IDbDataParameter[] sqlParams = objectConverSqlParamete(parameterValues);
                parameters = SqlParameterConverBase(sqlParams);
                string spParameter = "";
                // Joins names in argument order. For example, the values (5, a SqlParameter named
                // @total) give "@0,@total", so Command becomes "exec proc @0,@total". An empty
                // array leaves the list empty, and the command then ends in a space.
                for (int i = 0; i < sqlParams.Length; i++)
                {
                    if (spParameter != "")
                        spParameter += ",";
                    spParameter += sqlParams[i].ParameterName;
                }
                Guid g = Guid.NewGuid();
                guid = g.ToString();
                actionBase = new ActionBase
                {
                    Request = new ActionRequestBase()
                    {
                        Command = ("exec " + storedProcedureName + " " + spParameter),
                        DisableTransaction = !m_Trans,
                        ExecutionType = ExecutionType.GetDataNonQuery,
                        SqlParameters = parameters,
                        IsCompression = false,
                        CreateTime = DateTime.Now
                    },
                    Guid = guid,
                    SerialNo = SerialNo,
                    CreateTime = DateTime.Now
                };
                // publish replaces sqlParams with the parameters the server returned, or with null
                // if it returned none; the null check below covers that case.
                datas = publish(actionBase, out sqlParams);
                // Only arguments whose exact type is SqlParameter are updated, matched by
                // ParameterName; this is how output values reach the caller. Plain values were
                // turned into new @n parameters and have no caller object to receive a value.
                for (int i = 0; i < parameterValues.Length; i++)
                {
                    if (sqlParams != null && parameterValues[i] != null && parameterValues[i].GetType() == typeof(SqlParameter))
                    {
                        for (int j = 0; j < sqlParams.Length; j++)
                        {
                            // The cast on sqlParams[j] holds because publish fills that array with
                            // SqlParameter objects.
                            if (((SqlParameter)sqlParams[j]).ParameterName == ((SqlParameter)parameterValues[i]).ParameterName)
                            {
                                ((SqlParameter)parameterValues[i]).Value = ((SqlParameter)sqlParams[j]).Value;
                            }
                        }
                    }
                }
                // Decoding happens after the copy-back, so output parameters are already updated
                // even if this step throws.
                result = Globals.TigerConver.MidBytesToData<int>(datas.ToArray(), false);
            }
            catch (Exception e)
            {
                throw e;
            }
            return result;
        }

        public override DbDataReader ExecuteReader(string sqlText)
        {
            return ExecuteReader(sqlText, null);
        }

        /// <summary>
        /// Uses GetDataReader without compression; the Result bytes are decoded directly into a
        /// DbDataReader.
        /// </summary>
        public override DbDataReader ExecuteReader(string sqlText, params IDbDataParameter[] sqlParams)
        {
            string guid = "";
            ActionBase actionBase;
            try
            {
                SqlParameterBase[] parameters = SqlParameterConverBase(sqlParams);
                Guid g = Guid.NewGuid();
                guid = g.ToString();
                actionBase = new ActionBase
                {
                    Request = new ActionRequestBase()
                    {
                        Command = sqlText,
                        DisableTransaction = !m_Trans,
                        ExecutionType = ExecutionType.GetDataReader,
                        SqlParameters = parameters,
                        IsCompression = false,
                        CreateTime = DateTime.Now
                    },
                    Guid = guid,
                    SerialNo = SerialNo,
                    CreateTime = DateTime.Now
                };
            }
            catch (Exception e)
            {
                throw e;
            }
            return Globals.TigerConver.MidBytesToData<DbDataReader>(publish(actionBase, out sqlParams).ToArray(), false);
        }

        /// <summary>
        /// This overload always throws. For values coming back through parameters,
        /// ExecuteProcedureNonQuery and ExecuteStoredProcedure copy returned values into
        /// SqlParameter arguments.
        /// </summary>
        public override DbDataReader ExecuteReader(string storedProcedureName, ref IDbDataParameter[] sqlParams)
        {
            throw new Exception(("不支持该操作！"));
        }

        public override object ExecuteScalar(string sqlText)
        {
            return ExecuteScalar(sqlText, null);
        }

        /// <summary>
        /// Uses GetDataScalar without compression and decodes the Result bytes as a plain object.
        /// </summary>
        public override object ExecuteScalar(string sqlText, params IDbDataParameter[] sqlParams)
        {
            string guid = "";
            ActionBase actionBase;
            try
            {
                SqlParameterBase[] parameters = SqlParameterConverBase(sqlParams);
                Guid g = Guid.NewGuid();
                guid = g.ToString();
                actionBase = new ActionBase
                {
                    Request = new ActionRequestBase()
                    {
                        Command = sqlText,
                        DisableTransaction = !m_Trans,
                        ExecutionType = ExecutionType.GetDataScalar,
                        SqlParameters = parameters,
                        IsCompression = false,
                        CreateTime = DateTime.Now
                    },
                    Guid = guid,
                    SerialNo = SerialNo,
                    CreateTime = DateTime.Now
                };
            }
            catch (Exception e)
            {
                throw e;
            }
            return Globals.TigerConver.MidBytesToData<Object>(publish(actionBase, out sqlParams).ToArray(), false);
        }

        /// <summary>
        /// Same flow as ExecuteProcedureNonQuery, including the exec command and the copy-back, but
        /// asks for GetDataSet with compression on, so publish decompresses the envelope before the
        /// DataSet is decoded.
        /// </summary>
        public override DataSet ExecuteStoredProcedure(string storedProcedureName, params object[] parameterValues)
        {
            string guid = "";
            ActionBase actionBase;
            List<byte> datas;
            SqlParameterBase[] parameters;
            try
            {
                IDbDataParameter[] sqlParams = objectConverSqlParamete(parameterValues);
                parameters = SqlParameterConverBase(sqlParams);
                string spParameter = "";
                for (int i = 0; i < sqlParams.Length; i++)
                {
                    if (spParameter != "")
                        spParameter += ",";
                    spParameter += sqlParams[i].ParameterName;
                }
                Guid g = Guid.NewGuid();
                guid = g.ToString();
                actionBase = new ActionBase
                {
                    Request = new ActionRequestBase()
                    {
                        Command = ("exec " + storedProcedureName + " " + spParameter),
                        DisableTransaction = !m_Trans,
                        ExecutionType = ExecutionType.GetDataSet,
                        SqlParameters = parameters,
                        IsCompression = true,
                        CreateTime = DateTime.Now
                    },
                    Guid = guid,
                    SerialNo = SerialNo,
                    CreateTime = DateTime.Now
                };
                datas = publish(actionBase, out sqlParams);
                for (int i = 0; i < parameterValues.Length; i++)
                {
                    if (sqlParams != null && parameterValues[i] != null && parameterValues[i].GetType() == typeof(SqlParameter))
                    {
                        for (int j = 0; j < sqlParams.Length; j++)
                        {
                            if (((SqlParameter)sqlParams[j]).ParameterName == ((SqlParameter)parameterValues[i]).ParameterName)
                            {
                                ((SqlParameter)parameterValues[i]).Value = ((SqlParameter)sqlParams[j]).Value;
                            }
                        }
                    }
                }
                return
                    Globals.TigerConver.MidBytesToData<DataSet>(datas.ToArray(), false);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Sends nothing and leaves m_Trans unchanged, so after a call here requests still carry
        /// DisableTransaction as false until CommitTransaction runs.
        /// </summary>
        public override void RollbackTransaction()
        {
        }

        public override void UpdateTable(DataTable dt, string tableName)
        {
        }

        /// <summary>
        /// Callers get null; all database work goes through publish.
        /// </summary>
        public override DbConnection GetConnection()
        {
            return null;
        }

        // 拼接请求服务器参数并返回执行结果
        private List<byte> publish(ActionBase aciton, out IDbDataParameter[] sqlParams)
        {
            // Serializes the whole action to JSON, encodes it and removes every '=' from the
            // encoded text before it becomes the action field of the form body.
            string actionJson = Globals.TigerConver.stringToBase64String(Globals.TigerConver.JavaObjectToJson(aciton)).Replace("=", "");
            // Domain is typed object, so the concatenation uses its ToString(); a null Domain
            // gives a URL that is only the path.
            string url = Domain + "/PublishAction.apo";
            string postData = string.Format(("action={0}"), actionJson);
            postData += string.Format(("&serialNo={0}"), aciton.SerialNo);
            postData += string.Format(("&userId={0}"), UserId);
            postData += string.Format(("&type={0}"), ("hex"));
            postData += string.Format(("&guid={0}"), aciton.Guid);

            // ContentLength below is taken from this array, so it matches the bytes written to the
            // request stream.
            byte[] sendData = Encoding.ASCII.GetBytes(postData);

            HttpWebRequest req = HttpWebRequestHelper.GetWebRequest(url, ("POST"));
            // 30000 milliseconds, that is 30 seconds, before the request times out.
            req.Timeout = 30000;
            req.ContentLength = sendData.Length;
            try
            {
                using (Stream reqStream = req.GetRequestStream())
                {
                    reqStream.Write(sendData, 0, sendData.Length);
                }

                // Whether the envelope is decompressed follows the request's IsCompression flag;
                // the Result bytes inside are decoded later by the caller.
                var res = Globals.TigerConver.MidBytesToData<ActionBase>(HttpWebRequestHelper.GetResponseAsByte((HttpWebResponse)req.GetResponse()), aciton.Request.IsCompression);

                if (res.Response == null)
                    throw new Exception(("返回的对象的Response属性为Null。"));

                // A false ResultState means the server reported failure, and its Message becomes
                // the text of the thrown exception.
                if (res.Response.ResultState)
                {
                    if (res.Response.ResultSqlParameters != null)
                    {
                        SqlParameterBase[] outSqlParamet = res.Response.ResultSqlParameters;
                        // Each returned SqlParameterBase is rebuilt as a SqlParameter in the
                        // server's order; the procedure methods rely on these being SqlParameter
                        // when they cast.
                        sqlParams = new SqlParameter[outSqlParamet.Length];
                        for (int i = 0; i < outSqlParamet.Length; i++)
                            sqlParams[i] = SqlParameterBase.ToSqlParameter(outSqlParamet[i]);
                    }
                    else
                    {
                        sqlParams = null;
                    }
                    return res.Response.Result;
                }
                else
                {
                    throw new Exception(res.Response.Message);
                }

            }
            catch (Exception e)
            {
                // This catch also receives the exceptions thrown above in this try block. A
                // message containing the server error marker is replaced by a fixed message, and
                // the server's detail is dropped; any other exception is rethrown.
                if (e.Message.Contains("错误信息:"))
                    throw new Exception(("Tiger.MobileReport服务端系统错误。"));
                else
                    throw e;
            }
        }


        //SqlParam转RemotingSqlParam
        private SqlParameterBase[] SqlParameterConverBase(IDbDataParameter[] parameters)
        {
            // A null array and an empty array both give null, so the request then carries no
            // parameter array. Each element must be a SqlParameter, or the cast throws
            // InvalidCastException.
            SqlParameterBase[] outputParams;
            if (parameters != null)
            {
                if (parameters.Length > 0)
                {
                    outputParams = new SqlParameterBase[parameters.Length];
                    for (int i = 0; i < parameters.Length; i++)
                        outputParams[i] = SqlParameterBase.FromSqlParameter((SqlParameter)parameters[i]);
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return outputParams = null;
            }
            return outputParams;
        }

        /// <summary>
        /// 将动态参数转
        /// </summary>
        private IDbDataParameter[] objectConverSqlParamete(object[] parameterValues)
        {
            // Turns positional procedure arguments into parameters; a null array gives null.
            IDbDataParameter[] sqlParams;
            if (parameterValues != null)
            {
                sqlParams = new IDbDataParameter[parameterValues.Length];
                for (int i = 0; i < parameterValues.Length; i++)
                {
                    object o = parameterValues[i];
                    // A null element is sent as a database null.
                    if (o == null || o.GetType() != typeof(SqlParameter))
                    {
                        // Names come from the argument's position, and positions held by
                        // SqlParameter arguments still count. For example, the values (7, p, 9)
                        // give @0, p's own name, @2.
                        sqlParams[i] = DbTools.CreateDbParameter(Common.DatabaseType.MSSQL, ("@") + i.ToString(),
                            ("_"), o ?? DBNull.Value);
                    }
                    else
                    {
                        // The caller's SqlParameter object is kept as the same object rather than
                        // copied, so the copy-back after publish updates the instance the caller
                        // holds.
                        sqlParams[i] = (SqlParameter)o;
                    }
                }
            }
            else
            {
                return null;
            }
            return sqlParams;
        }
    }
}
