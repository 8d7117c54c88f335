/*
 * Reads and writes named option values in the database, checks a soft-delay string, and verifies a
 * serial number against a register number. Plain options live in one of two key/value tables,
 * chosen by the product type in _MiddleWareArgs. The master user options in
 * TB_SYS_MasterUserOption keep history: a write retires the current row by setting IsLast to 0 and
 * inserts a new row, and a read takes the row with IsLast = 1 and Status = 1. Database errors are
 * logged through WriterErrorLogToDataBase and turned into return values instead of being rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility;
using Tiger.Utility.DbAccess;
using Tiger.Utility.Product;

namespace Ixdenex.MiddleWare.Business
{
	public partial class GlobalHelper
	{
		/// <summary>
		/// Looks up several option keys in one query, because Dapper expands the keys array into
		/// the IN list. Keys with no row are simply absent from the dictionary, and any failure
		/// returns null.
		/// </summary>
		public Dictionary<string, string> GetSysOptionValuesByKeys(string[] keys)
		{
			// EasyCall products read UM.SysOption without taking locks; every other product reads
			// the lookup-value table.
			string SQL = _MiddleWareArgs.Product.ProductType == ProductType.EasyCall?
				"SELECT ItemKey AS [Key],ItemValue AS [Value] FROM UM.SysOption WITH(NOLOCK) WHERE (ItemKey in @ItemKeys)":
				"SELECT FFLV_KEY1 AS [Key],FFLV_VALUE AS [Value] FROM TB_FRM_FAC_LookUpValue WHERE (FFLV_KEY1 in @ItemKeys)";
			try
			{
				using (IDbConnection conn = GetDBHelper().GetConnection())
				{
					// The columns are aliased Key and Value so each row maps onto a KeyValuePair.
					// Two rows with the same key make ToDictionary throw, which lands in the catch
					// and yields null.
					return conn.Query<KeyValuePair<string, string>>(SQL, new { ItemKeys = keys }).ToDictionary(m => m.Key, m => m.Value);
				}
			}
			catch (Exception ex)
			{
				WriterErrorLogToDataBase("GetSysOptionValuesByKeys",  "执行GetSysOptionValuesByKeys出错" + ex.ToString());
				return null;
			}
		}

		/// <summary>
		/// Deletes every row holding the key in the product's option table.
		/// </summary>
		public bool DelSysOptionValue(string systemID)
		{
			try
			{
				String SQL = "";
				var iPTPType = _MiddleWareArgs.Product.ProductType;
				if (ProductType.EasyCall == iPTPType)
				{
					SQL = @"Delete from UM.SysOption where (ItemKey = @ItemKey) ";
				}
				else
				{
					SQL = @"Delete from TB_FRM_FAC_LookUpValue where FFLV_KEY1=@ItemKey ";
				}

				this.GetDBHelper().ExecuteNonQuery(SQL, new IDbDataParameter[] { this.GetDBHelper().MakeInParam("@ItemKey", systemID) });

				return true;
			}
			catch (Exception ex)
			{
				WriterErrorLogToDataBase("DelSysOptionValue", "执行DelSysOptionValue出错 : " + ex.ToString());
				// The catch also returns true, so the result never signals failure; errors show
				// only in the log.
				return true;
			}
		}

		/// <summary>
		/// Upserts one option and echoes defaultValue back whether or not the write succeeded.
		/// </summary>
		public string SetSysOptionValue(string systemID, string defaultValue)
		{
			try
			{
				String SQL = "";
				var iPTPType = _MiddleWareArgs.Product.ProductType;
				if (ProductType.EasyCall == iPTPType)
				{
					// @@ROWCOUNT must be read directly after the UPDATE, since any statement
					// placed between them would reset it. The INSERT runs only when no row
					// matched.
					SQL = @"    UPDATE UM.SysOption 
                                      SET ItemValue = @ItemValue
                                    WHERE ItemKey = @ItemKey
                                IF ( @@ROWCOUNT = 0 )
                                    INSERT INTO UM.SysOption
                                            ( ItemKey ,
                                              ItemValue
                                            )
                                    VALUES  ( @ItemKey ,
                                              @ItemValue
                                            ); ";
				}
				else
				{
					SQL = @"    UPDATE TB_FRM_FAC_LookUpValue 
                                      SET FFLV_VALUE = @ItemValue
                                    WHERE FFLV_KEY1 = @ItemKey
                                IF ( @@ROWCOUNT = 0 )
                                    INSERT INTO TB_FRM_FAC_LookUpValue
                                            ( FFLV_KEY1 ,
                                              FFLV_VALUE
                                            )
                                    VALUES  ( @ItemKey ,
                                              @ItemValue
                                            ); ";
				}

				this.GetDBHelper().ExecuteNonQuery(SQL, new SqlParameter[] { new SqlParameter("@ItemKey", systemID), new SqlParameter("@ItemValue", defaultValue) });
				return defaultValue;
			}
			catch (Exception ex)
			{
				WriterErrorLogToDataBase("SetSysOptionValue", "设置出错" + ex.ToString() + systemID + " defaultValue :" + defaultValue);
				return defaultValue;
			}
		}

		/// <summary>
		/// Static variant that runs on a caller-supplied executor. It returns the first column of
		/// the first active, current row for systemID, or defaultValue when there is no row or an
		/// error occurs. The filter ignores the function name and has no ORDER BY, so if several
		/// functions share a systemID, the row returned is whichever the server yields first.
		/// </summary>
		public static string GetMiddleSysOptionValue(MSSqlDbExecutor executor, string systemID, string defaultValue)
		{
			try
			{
				String SQL = @" SELECT a.FSMUO_SystemValue from TB_SYS_MasterUserOption a
                                where a.FSMUO_SystemID = @systemID
                                and a.FSMUO_Status = 1
                                and a.FSMUO_IsLast = 1 ";

				DataSet ds = (DataSet)executor.ExecuteQuery(SQL, executor.MakeInParam("@systemID", systemID));
				if (ds.Tables[0].Rows.Count == 0)
				{
					return defaultValue;
				}
				return ds.Tables[0].Rows[0][0].ToString();
			}
			catch (Exception ex)
			{
                WriterErrorLogToDataBase("GetMiddleSysOptionValue", "执行GetSysOptionValuesByKeys出错" + ex.ToString());
				return defaultValue;
			}
		}

		/// <summary>
		/// Static variant that records a new current value for a function and systemID pair on a
		/// caller-supplied executor. It returns false on error.
		/// </summary>
		public static bool SetMiddleSysOptionValue(MSSqlDbExecutor executor, string funcName, string systemID, string systemName, string systemValue)
		{
			try
			{
				// The UPDATE runs before the INSERT, so the new row ends up as the only IsLast = 1
				// row for the pair. In the reverse order, the UPDATE would retire the row just
				// inserted. Each insert stamps the operator as '0' and the time with getdate().
				String SQL = @"  update TB_SYS_MasterUserOption
                                    set FSMUO_IsLast = 0
                                    where FSMUO_FunctionName = @FunctionName and FSMUO_SystemID=@systemID and FSMUO_IsLast=1
                                    insert into TB_SYS_MasterUserOption (FSMUO_FunctionName,FSMUO_SystemID,FSMUO_SystemName,FSMUO_SystemValue,FSMUO_OperatorID,FSMUO_OpeationDateTime,FSMUO_IsLast,FSMUO_Status)
                                    values(@FunctionName,@systemID,@systemName,@systemValue,'0',getdate(),1,1)
                                ";

				executor.ExecuteNonQuery(SQL, new SqlParameter[] {
                    new SqlParameter("@FunctionName",funcName),
                    new SqlParameter("@systemID",systemID),
                    new SqlParameter("@systemName",funcName),
                    new SqlParameter("@systemValue",systemValue)
                });

				return true;
			}
			catch (Exception ex)
			{
               WriterErrorLogToDataBase("SetMiddleSysOptionValue", "设置出错" + ex.ToString());
				return false;
			}
		}

		/// <summary>
		/// Same lookup as the static overload, but it goes through this instance's DB helper.
		/// </summary>
		public String GetMiddleSysOptionValue(String systemID, String defaultValue)
		{
			try
			{
				String SQL = @" SELECT a.FSMUO_SystemValue from TB_SYS_MasterUserOption a
                                    where a.FSMUO_SystemID = @systemID
                                    and a.FSMUO_Status = 1
                                    and a.FSMUO_IsLast = 1 ";

				DataSet ds = (DataSet)this.GetDBHelper().ExecuteQuery(SQL, this.GetDBHelper().MakeInParam("@systemID", systemID));
				if (ds.Tables[0].Rows.Count == 0)
				{
					return defaultValue;
				}
				return ds.Tables[0].Rows[0][0].ToString();
			}
			catch (Exception ex)
			{
				WriterErrorLogToDataBase("GetMiddleSysOptionValue", "执行GetSysOptionValuesByKeys出错" + ex.ToString());
				return defaultValue;
			}
		}

		/// <summary>
		/// Only retires the current row, so the history stays in place. Afterwards,
		/// GetMiddleSysOptionValue falls back to its default unless another function still has a
		/// current row for the same systemID.
		/// </summary>
		public Boolean DelMiddleSysOptionValue(String funcName, String systemID)
		{
			try
			{
				String SQL = @" update TB_SYS_MasterUserOption
                                    set FSMUO_IsLast = 0
                                    where FSMUO_FunctionName = @FunctionName and FSMUO_SystemID=@systemID and FSMUO_IsLast=1";
				this.GetDBHelper().ExecuteNonQuery(SQL, new SqlParameter[] { new SqlParameter("@FunctionName", funcName), new SqlParameter("@systemID", systemID) });

				return true;
			}
			catch (Exception ex)
			{
				WriterErrorLogToDataBase("DelMiddleSysOptionValue", "执行DelSysOptionValue出错 : " + ex.ToString());
				return false;
			}
		}

		/// <summary>
		/// Instance counterpart of the static setter, with the same retire-then-insert batch run
		/// through GetDBHelper.
		/// </summary>
		public Boolean SetMiddleSysOptionValue(String funcName, String systemID, String systemName, String systemValue)
		{
			try
			{
				String SQL = @"  update TB_SYS_MasterUserOption
                                    set FSMUO_IsLast = 0
                                    where FSMUO_FunctionName = @FunctionName and FSMUO_SystemID=@systemID and FSMUO_IsLast=1
                                    insert into TB_SYS_MasterUserOption (FSMUO_FunctionName,FSMUO_SystemID,FSMUO_SystemName,FSMUO_SystemValue,FSMUO_OperatorID,FSMUO_OpeationDateTime,FSMUO_IsLast,FSMUO_Status)
                                    values(@FunctionName,@systemID,@systemName,@systemValue,'0',getdate(),1,1)
                                ";
				this.GetDBHelper().ExecuteNonQuery(SQL, new SqlParameter[] { 
                        new SqlParameter("@FunctionName",funcName),
                        new SqlParameter("@systemID",systemID),
                        new SqlParameter("@systemName",funcName),
                        new SqlParameter("@systemValue",systemValue)
                    });

				return true;
			}
			catch (Exception ex)
			{
				WriterErrorLogToDataBase("SetMiddleSysOptionValue", "设置出错" + ex.ToString());
				return false;
			}
		}
        /// <summary>
        /// 校验软加密
        /// </summary>
        public SoftDelayInfo CheckSoftDelayInfo(string encryptedData)
        {
            // Splits the input on '_' and reads fields 0, 1 and 3; field 2 is never read. Input
            // with fewer than four fields throws IndexOutOfRange, which the catch turns into null.
            // LeftHours is always set to 1000.
            if (string.IsNullOrEmpty(encryptedData))
            {
                return null;
            }
            string[] arrayStr = encryptedData.Split('_');
            SoftDelayInfo info = new SoftDelayInfo();
            try
            {
                info.LastDate = arrayStr[0].Trim();
                info.LeftDays = arrayStr[1].Trim();
                info.LeftHours = 1000;
                DateTime useDate = new DateTime(2000, 01, 01);
                // On a parse failure, TryParse sets useDate to DateTime.MinValue, overwriting the
                // 2000-01-01 initializer. That value falls before today, so the method returns
                // null.
                DateTime.TryParse(arrayStr[3], out useDate);
                DateTime nowDate = DateTime.Now.Date;
                // Only a use date from today through today plus 30 days is accepted. For example,
                // a date 10 days ahead passes, while yesterday or 31 days ahead returns null.
                if (useDate < nowDate.Date)
                {
                    return null;
                }
                if (nowDate.AddDays(30) < useDate)
                {
                    return null;
                }
                info.UseDate = useDate;
                return info;
            }
            catch
            {
                return null;
            }
        }

        public Tiger.Utility.Product.CheckRegistionResult1 CheckSoftRegistion(MiddleWareArgs args)
		{
            // The same RegisterNo option is read twice: once cast to string as registerDate and
            // once passed uncast.
            string registerDate = (string)GetDBHelper().GetSysOption(args.Product.ProductType,"RegisterNo");
				
            return ProductUtility.ValueAddSoftCheckRegistion1(GetDBHelper().GetSysOption(args.Product.ProductType,"RegisterNo"), registerDate);
		}

		/// <summary>
		/// Rebuilds the register number expected for serialNo, taking some digits from rigeterNo
		/// itself, and compares the two. On failure it writes the reason into msg.Body and returns
		/// false; exceptions from short or malformed strings are caught the same way.
		/// </summary>
		public bool CheckSerailRegister(string serialNo, string rigeterNo, ref Message msg)
		{
            try
            {
                long data = 0;

                // The last five characters must be '-' followed by four characters. Those four
                // become tempSerialNo, and everything before the dash is paddingSerialNo.
                string tempSerialNo = serialNo.Substring(serialNo.Length - 5, 5);
                if (!tempSerialNo.StartsWith("-"))
                {
                    msg.Body = "序列号格式错误";
                    return false;
                }
                tempSerialNo = tempSerialNo.Substring(1, 4);
                string paddingSerialNo = serialNo.Substring(0, serialNo.Length - 5);
                // Character i is weighted by 100^(i+1). Digits count as their value, and
                // characters from 'A' upward count as code minus 'A' plus 10. For example, "12A0"
                // gives 1·100 + 2·10⁴ + 10·10⁶ + 0 = 10,020,100.
                for (int i = 0; i < 4; i++)
                {
                    if (tempSerialNo.ToCharArray()[i] >= 'A')
                    {
                        data += Convert.ToInt64((tempSerialNo.ToCharArray()[i] - 'A' + 10) * Math.Pow(100, i + 1));
                        continue;
                    }
                    data += Convert.ToInt64(tempSerialNo.Substring(i, 1).Cvt2Int32() * Math.Pow(100, i + 1));
                }

                int firstDigit = rigeterNo.Substring(3, 1).Cvt2Int32() - 2;
                int secondDigit = rigeterNo.Substring(7, 1).Cvt2Int32() - 6;
                // keyCode joins the register character at Length-5 with register digits 3 and 7,
                // shifted down by 2 and 6 modulo 10. For example, digits '1' and '3' become 9 and
                // 7.
                uint keyCode = Convert.ToUInt32(string.Concat(rigeterNo.Substring(rigeterNo.Length - 5, 1), (firstDigit < 0 ? firstDigit + 10 : firstDigit).ToString(), (secondDigit < 0 ? secondDigit + 10 : secondDigit).ToString()));

                // Parsing to uint drops a leading '0', so PadLeft restores three digits. keyMiddle
                // and keyTail undo the shifts, so (9+2)%10 gives back '1' and (7+6)%10 gives back
                // '3'.
                string paddingKeyCode = keyCode.ToString().PadLeft(3, '0');
                string keyHead = paddingKeyCode.Substring(0, 1);
                string keyMiddle = ((paddingKeyCode.Substring(1, 1).Cvt2Int32() + 2) % 10).ToString();
                string keyTail = ((paddingKeyCode.Substring(2, 1).Cvt2Int32() + 6) % 10).ToString();

                // The seed is serial characters 1–2 followed by the unpadded keyCode, for example
                // "34" + "197" = 34197. It is added to the number at serial positions 3–6 and to
                // the number of up to four characters starting at position 8.
                uint seed = Convert.ToUInt32(paddingSerialNo.Substring(1, 2) + keyCode.ToString());
                long firstPart = paddingSerialNo.Substring(3, 4).Cvt2Int32() + seed;
                long secondPart = paddingSerialNo.Substring(8, paddingSerialNo.Length > 12 ? 4 : paddingSerialNo.Length - 8).Cvt2Int32() + seed;
                // For example, a sum of 100 gives 105² = 11025, plus 333 gives 11358, and then
                // data is added. The result is left-padded to 11 digits and reversed.
                long square = (firstPart + secondPart + 5) * (firstPart + secondPart + 5);
                square = square + 333 + data;

                string tmpPassword = square.ToString().PadLeft(11, '0');
                tmpPassword = new string(tmpPassword.ToCharArray().Reverse().ToArray());

                // Takes serial characters 5, 7 and 9 and reverses them.
                string strDate = paddingSerialNo.Substring(5, 1) + paddingSerialNo.Substring(7, 1) + paddingSerialNo.Substring(9, 1);
                strDate = new string(strDate.ToCharArray().Reverse().ToArray());

                // Expected layout: the three date characters, keyMiddle, the first three password
                // digits, keyTail, the remaining password digits, keyHead when it is not '0', then
                // the four-character suffix. This places keyMiddle and keyTail back at indexes 3
                // and 7, where they were read from.
                string tmpData = string.Concat(new string[] { strDate, keyMiddle, tmpPassword.Substring(0, 3), keyTail, tmpPassword.Substring(3, tmpPassword.Length - 3) });
                if (keyHead != "0")
                {
                    tmpData += keyHead;
                }
                tmpData += tempSerialNo;

                // The comparison is exact and case-sensitive, so any difference, including length,
                // fails.
                if (tmpData != rigeterNo)
                {
                    msg.Body = "注册码错误";
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                msg.Body = "校验注册码出错：" + ex.ToString();
                return false;
            }
		}
	}
}
