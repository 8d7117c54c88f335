/*
 * Exposes static data operations for units, brands, classes, items, barcodes, special prices,
 * counters, departments, stock, suppliers, customers, sheets, orders, retail flows, member cards,
 * stored-value cards and reports. Most methods follow one path. A GlobalHelper builder turns a
 * model instance and a Conditions list into SQL text and a SqlParameter list, DBHelper runs it,
 * GlobalHelper.SetVal copies each DataRow onto a new model, and the outcome is wrapped in a
 * W83ResultInfo, a W83ResultByteInfo or a serialised envelope carrying State and Message.
 * Multi-table writes open one connection and transaction, stamp a number from
 * GlobalHelper.GetSheetNo on the master and its lines, and call Commit only after every write has
 * succeeded. Exceptions are caught inside each method and returned as failed results, and
 * duplicate keys are recognised by the text of the database message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using CylaNex.Model;
using System.Data;
using Tiger.Utility;
using CylaNex.Service.BaseOverride;
using System.IO.Compression;

namespace CylaNex.Service
{
    public partial class DataHelper
    {


        /// <summary>
        /// Reads unit rows matching the given conditions and returns them as a JSON string in
        /// Result. No matching rows still counts as success, with an empty list.
        /// </summary>
        public static W83ResultInfo GetUnitInfo(List<Conditions> where)
        {
            try
            {
                // msg receives the builder's reason when it refuses to build the statement, and
                // sql receives the generated SELECT. Both are passed by ref, so they must be
                // initialised before the call.
                string msg = "", sql = "";
                // The builder adds one parameter per condition value to this list. The same list
                // is later turned into the array that goes with the query.
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // The SELECT and its parameters come from the model's attributes and the
                // conditions. If that fails, msg explains why and nothing is run.
                if (GlobalHelper.GetSelectSqlOfAttribute(new W83TYUnitInfo(), ref sql, where, ref lsqlp, ref msg))
                {
                    // The list exists before the query runs, so a result with no rows still
                    // serialises to an empty JSON array rather than to null.
                    List<W83TYUnitInfo> lunit = new List<W83TYUnitInfo>();
                    // Runs the generated SELECT with the builder's parameters. Only the first
                    // table of the returned set is read below.
                    DataSet ds = DBHelper.ExecuteDataSet(sql, lsqlp.ToArray());
                    // A missing table is treated the same as no rows, so the result is an empty
                    // list.
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        // Each row becomes one model, and the list keeps the order in which the
                        // database returned the rows.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            W83TYUnitInfo unit = new W83TYUnitInfo();
                            // SetVal copies the row's values onto the new model and returns it
                            // typed as object, hence the cast back to the concrete type.
                            unit = (W83TYUnitInfo)GlobalHelper.SetVal(unit, dr);
                            lunit.Add(unit);

                        }
                    }
                    // Result holds the list as a JSON string from JsonTools.JavaObjectToJson.
                    // Readers further down return UTF-8 bytes instead.
                    return new W83ResultInfo()
                    {
                        Message = "获取成功！",
                        State = true,
                        Result = JsonTools.JavaObjectToJson(lunit)
                    };

                }
                else
                {
                    // A builder refusal returns its own reason unchanged and writes nothing to the
                    // log, so the caller sees why the query could not be formed.
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // Only ex.Message is logged, not the stack trace. The caller gets a fixed text
                // that points to the log instead of the exception details.
                LogUtility.WriteErrorLog("获取单位信息失败，错误信息：" + ex.Message);
                return new W83ResultInfo()
                {
                    State = false,
                    Message = "获取单位信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }

        /// <summary>
        /// Updates only the comma-separated columns, for rows matching the conditions. Column names
        /// are passed as given, with no capitalisation, unlike the item update.
        /// </summary>
        public static W83ResultInfo UpdateUnitInfo(W83TYUnitInfo unit, string columns, List<Conditions> where)
        {
            try
            {
                // sql receives the UPDATE text and msg receives any reason the builder gives for
                // refusing to build it.
                string msg = "", sql = "";
                // Filled by the builder with the SET values taken from unit and the WHERE values
                // taken from where.
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // A null columns string throws here, and the catch reports it as a failed update.
                if (GlobalHelper.GetUpdateSqlOfAttribute(unit, columns.Split(',').ToList(), where, ref sql, ref lsqlp, ref msg))
                {

                    // ExecuteNonQuery reports success as a bool. No affected-row count reaches
                    // this method, so the caller cannot tell how many units changed.
                    if (DBHelper.ExecuteNonQuery(sql, lsqlp.ToArray()))
                    {
                        // The success message does not say how many rows the conditions matched.
                        return new W83ResultInfo()
                        {
                            State = true,
                            Message = "更新成功！"
                        };
                    }
                    else
                    {
                        // A false result from ExecuteNonQuery is reported with a fixed
                        // update-failed message and is not logged.
                        return new W83ResultInfo()
                        {
                            State = false,
                            Message = "更新失败！"
                        };
                    }

                }
                else
                {
                    // The builder's refusal text is returned as the message, for example when it
                    // cannot form the statement from the given columns or conditions.
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // The exception text is logged first, and then a generic modify-failed message is
                // returned in its place.
                LogUtility.WriteErrorLog("获取单位信息失败，错误信息：" + ex.Message);
                return new W83ResultInfo()
                {
                    State = false,
                    Message = "修改单位信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }


        /// <summary>
        /// Deletes every row that matches the conditions. How an empty condition list is handled is
        /// decided by GetDeleteSqlOfAttribute.
        /// </summary>
        public static W83ResultInfo DeleteUnitInfo(List<Conditions> where)
        {
            try
            {
                // sql receives the DELETE text and msg the builder's reason for refusing.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // The blank W83TYUnitInfo only tells the builder which model to work from. The
                // rows to remove are chosen by where alone.
                if (GlobalHelper.GetDeleteSqlOfAttribute(new W83TYUnitInfo(), where, ref sql, ref lsqlp, ref msg))
                {
                    // The same bool convention as the update. Whether zero matching rows counts as
                    // success depends on what DBHelper returns.
                    if (DBHelper.ExecuteNonQuery(sql, lsqlp.ToArray()))
                    {
                        return new W83ResultInfo()
                        {
                            State = true,
                            Message = "删除成功！"
                        };
                    }
                    else
                    {
                        // Reported without logging when the delete command returns false.
                        return new W83ResultInfo()
                        {
                            State = false,
                            Message = "删除失败！"
                        };
                    }

                }
                else
                {
                    // The builder's reason is passed straight through, with nothing logged.
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // The exception text is logged, and the caller gets a fixed delete-failed message.
                LogUtility.WriteErrorLog("删除单位信息失败，错误信息：" + ex.Message);
                return new W83ResultInfo()
                {
                    State = false,
                    Message = "删除单位信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }

        /// <summary>
        /// Plain insert. A key that already exists is reported by the message-text check in the
        /// catch.
        /// </summary>
        public static W83ResultInfo InsertUnitInfo(W83TYUnitInfo unit)
        {
            try
            {
                // sql receives the INSERT text and msg the builder's reason for refusing.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // InsertOfRetrieveInfo reads the populated unit and fills sql and lsqlp, so the
                // values travel as parameters in the list.
                if (GlobalHelper.InsertOfRetrieveInfo(unit, ref sql, ref lsqlp, ref msg))
                {
                    // Runs the single INSERT outside any explicit transaction.
                    if (DBHelper.ExecuteNonQuery(sql, lsqlp.ToArray()))
                    {
                        return new W83ResultInfo()
                        {
                            State = true,
                            Message = "添加成功！"
                        };
                    }
                    else
                    {
                        // A false return is reported with a fixed add-failed message and no log
                        // entry.
                        return new W83ResultInfo()
                        {
                            State = false,
                            Message = "添加失败！"
                        };
                    }

                }
                else
                {
                    // The builder's reason goes back unchanged when it cannot form the INSERT.
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // Duplicate keys are recognised by a fragment of the localised database message.
                // This case is returned without logging, and all other errors are logged.
                if (ex.Message.Contains("中插入重复键"))
                {
                    // This message tells the caller that the record already exists. The branch
                    // returns before the logging in the else branch.
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = "要添加的数据已存在（主键冲突）;"
                    };
                }
                else
                {
                    // Any other exception is logged with its text before the generic add-failed
                    // reply.
                    LogUtility.WriteErrorLog("添加单位信息失败，错误信息：" + ex.Message);
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = "添加单位信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                    };
                }

            }
        }

        /// <summary>
        /// Reads brand rows that match the conditions and returns them as a JSON string in Result.
        /// The flow is the same as the unit reader's: build the SELECT, run it, map each row and
        /// serialise the list.
        /// </summary>
        public static W83ResultInfo GetBrandInfo(List<Conditions> where)
        {
            try
            {
                // sql gets the SELECT text and msg the builder's reason if it refuses.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // The blank W83TYBrandInfo selects the model the builder reads. Filtering comes
                // only from where.
                if (GlobalHelper.GetSelectSqlOfAttribute(new W83TYBrandInfo(), ref sql, where, ref lsqlp, ref msg))
                {
                    // Created before the query, so no rows or a missing table still yields an
                    // empty JSON list.
                    List<W83TYBrandInfo> lBrand = new List<W83TYBrandInfo>();
                    // Runs the brand SELECT with the builder's parameters.
                    DataSet ds = DBHelper.ExecuteDataSet(sql, lsqlp.ToArray());
                    // A null DataSet or one with no tables skips mapping, and success is still
                    // reported with the empty list.
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        // Only the first table is mapped, one brand per row.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            W83TYBrandInfo brand = new W83TYBrandInfo();
                            // SetVal fills the brand from the row, and the object it returns is
                            // cast back.
                            brand = (W83TYBrandInfo)GlobalHelper.SetVal(brand, dr);
                            lBrand.Add(brand);

                        }
                    }
                    // The list is returned as a JSON string, not as bytes.
                    return new W83ResultInfo()
                    {
                        Message = "获取成功！",
                        State = true,
                        Result = JsonTools.JavaObjectToJson(lBrand)
                    };

                }
                else
                {
                    // The builder's refusal text is returned without logging.
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // This duplicate-key branch sits in a reader, where only SELECTs run.
                if (ex.Message.Contains("中插入重复键"))
                {
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = "要添加的数据已存在（主键冲突）;"
                    };
                }
                else
                {
                    // Logged with the exception text, and the caller gets the generic brand-read
                    // failure.
                    LogUtility.WriteErrorLog("获取品牌信息失败，错误信息：" + ex.Message);
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = "获取品牌信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                    };
                }

            }
        }

        /// <summary>
        /// Updates the listed columns of brand rows that match the conditions. The comma-separated
        /// list is split as given, with no trimming or capitalisation, so each entry must already
        /// be a name the builder recognises.
        /// </summary>
        public static W83ResultInfo UpdateBrandInfo(W83TYBrandInfo brand, string columns, List<Conditions> where)
        {
            try
            {
                // sql receives the UPDATE and msg the builder's reason for any refusal.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // A null columns string throws inside Split, and the catch turns that into the
                // generic modify-failed result.
                if (GlobalHelper.GetUpdateSqlOfAttribute(brand, columns.Split(',').ToList(), where, ref sql, ref lsqlp, ref msg))
                {

                    // Runs one UPDATE statement without an explicit transaction.
                    if (DBHelper.ExecuteNonQuery(sql, lsqlp.ToArray()))
                    {
                        return new W83ResultInfo()
                        {
                            State = true,
                            Message = "更新成功！"
                        };
                    }
                    else
                    {
                        // A false return from ExecuteNonQuery becomes the fixed update-failed
                        // message.
                        return new W83ResultInfo()
                        {
                            State = false,
                            Message = "更新失败！"
                        };
                    }

                }
                else
                {
                    // The builder's refusal reason is passed through unchanged.
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // The exception text is logged before the generic brand-modify failure is
                // returned.
                LogUtility.WriteErrorLog("修改品牌信息失败，错误信息：" + ex.Message);
                return new W83ResultInfo()
                {
                    State = false,
                    Message = "修改品牌信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }


        /// <summary>
        /// Deletes brand rows that match the conditions through a builder-generated DELETE.
        /// </summary>
        public static W83ResultInfo DeleteBrandInfo(List<Conditions> where)
        {
            try
            {
                // sql receives the DELETE and msg any refusal text.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // The blank brand model names the target for the builder, and where alone picks
                // the rows.
                if (GlobalHelper.GetDeleteSqlOfAttribute(new W83TYBrandInfo(), where, ref sql, ref lsqlp, ref msg))
                {
                    // A single statement without an explicit transaction. The result is only the
                    // bool that DBHelper returns.
                    if (DBHelper.ExecuteNonQuery(sql, lsqlp.ToArray()))
                    {
                        return new W83ResultInfo()
                        {
                            State = true,
                            Message = "删除成功！"
                        };
                    }
                    else
                    {
                        // A false return gives the fixed delete-failed text without logging.
                        return new W83ResultInfo()
                        {
                            State = false,
                            Message = "删除失败！"
                        };
                    }

                }
                else
                {
                    // The builder's reason is passed back as the message.
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // Logs the exception text and returns the generic brand-delete failure.
                LogUtility.WriteErrorLog("删除品牌信息失败，错误信息：" + ex.Message);
                return new W83ResultInfo()
                {
                    State = false,
                    Message = "删除品牌信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }

        /// <summary>
        /// Inserts one brand from the populated model, and reports an existing key through the
        /// duplicate-key check in the catch.
        /// </summary>
        public static W83ResultInfo InsertBrandInfo(W83TYBrandInfo brand)
        {
            try
            {
                // sql receives the INSERT and msg the builder's reason for any refusal.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // The values come from the brand instance itself, and the builder turns them into
                // parameters in lsqlp.
                if (GlobalHelper.InsertOfRetrieveInfo(brand, ref sql, ref lsqlp, ref msg))
                {
                    // A single INSERT without an explicit transaction.
                    if (DBHelper.ExecuteNonQuery(sql, lsqlp.ToArray()))
                    {
                        return new W83ResultInfo()
                        {
                            State = true,
                            Message = "添加成功！"
                        };
                    }
                    else
                    {
                        // A false return gives the fixed add-failed message.
                        return new W83ResultInfo()
                        {
                            State = false,
                            Message = "添加失败！"
                        };
                    }

                }
                else
                {
                    // The builder's refusal text is returned unchanged.
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // Matches a fragment of the localised duplicate-key message. A server reporting
                // errors in another language falls through to the logged branch.
                if (ex.Message.Contains("中插入重复键"))
                {
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = "要添加的数据已存在（主键冲突）;"
                    };
                }
                else
                {
                    // Any other exception is logged, and the generic brand-add failure is
                    // returned.
                    LogUtility.WriteErrorLog("添加品牌信息失败，错误信息：" + ex.Message);
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = "添加品牌信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                    };
                }

            }
        }

        /// <summary>
        /// Reads product class rows that match the conditions and returns them as a JSON string, in
        /// the same way as the unit and brand readers.
        /// </summary>
        public static W83ResultInfo GetClassInfo(List<Conditions> where)
        {
            try
            {
                // sql gets the generated SELECT and msg the builder's reason if it refuses.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // The blank W83TYClassInfo tells the builder which model's SELECT to form.
                if (GlobalHelper.GetSelectSqlOfAttribute(new W83TYClassInfo(), ref sql, where, ref lsqlp, ref msg))
                {
                    // An empty list is returned as "[]" when nothing matches.
                    List<W83TYClassInfo> lcls = new List<W83TYClassInfo>();
                    // Runs the class query with the parameters the builder produced.
                    DataSet ds = DBHelper.ExecuteDataSet(sql, lsqlp.ToArray());
                    // Without a table, the loop is skipped and success is still reported.
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            W83TYClassInfo cls = new W83TYClassInfo();
                            // Each row is copied onto a fresh class model by SetVal.
                            cls = (W83TYClassInfo)GlobalHelper.SetVal(cls, dr);
                            lcls.Add(cls);

                        }
                    }
                    // Result carries the JSON string of the class list.
                    return new W83ResultInfo()
                    {
                        Message = "获取成功！",
                        State = true,
                        Result = JsonTools.JavaObjectToJson(lcls)
                    };

                }
                else
                {
                    // The builder's refusal reason is returned without logging.
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // The exception text is logged, and a generic class-read failure is returned.
                LogUtility.WriteErrorLog("获取类别信息失败，错误信息：" + ex.Message);
                return new W83ResultInfo()
                {
                    State = false,
                    Message = "获取类别信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }

        /// <summary>
        /// Updates the named columns of class rows that match the conditions. Names are split on
        /// commas exactly as given.
        /// </summary>
        public static W83ResultInfo UpdateClassInfo(W83TYClassInfo cls, string columns, List<Conditions> where)
        {
            try
            {
                // sql receives the UPDATE and msg the builder's reason.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // A null columns argument throws in Split and ends in the catch's generic failure.
                if (GlobalHelper.GetUpdateSqlOfAttribute(cls, columns.Split(',').ToList(), where, ref sql, ref lsqlp, ref msg))
                {

                    // A single UPDATE. Only success or failure is reported, not how many rows
                    // changed.
                    if (DBHelper.ExecuteNonQuery(sql, lsqlp.ToArray()))
                    {
                        return new W83ResultInfo()
                        {
                            State = true,
                            Message = "更新成功！"
                        };
                    }
                    else
                    {
                        // A false return from the command gives the fixed update-failed message.
                        return new W83ResultInfo()
                        {
                            State = false,
                            Message = "更新失败！"
                        };
                    }

                }
                else
                {
                    // The builder's reason is returned as is.
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // Logs the exception text and returns the generic class-modify failure.
                LogUtility.WriteErrorLog("修改类别信息失败，错误信息：" + ex.Message);
                return new W83ResultInfo()
                {
                    State = false,
                    Message = "修改类别信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }


        /// <summary>
        /// Deletes class rows that match the conditions.
        /// </summary>
        public static W83ResultInfo DeleteClassInfo(List<Conditions> where)
        {
            try
            {
                // sql receives the DELETE and msg any reason for refusal.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // Which rows go depends only on where. The blank model only identifies the target.
                if (GlobalHelper.GetDeleteSqlOfAttribute(new W83TYClassInfo(), where, ref sql, ref lsqlp, ref msg))
                {
                    // One DELETE command, with the bool from DBHelper deciding the reply.
                    if (DBHelper.ExecuteNonQuery(sql, lsqlp.ToArray()))
                    {
                        return new W83ResultInfo()
                        {
                            State = true,
                            Message = "删除成功！"
                        };
                    }
                    else
                    {
                        // A false return gives the fixed delete-failed message.
                        return new W83ResultInfo()
                        {
                            State = false,
                            Message = "删除失败！"
                        };
                    }

                }
                else
                {
                    // The builder's refusal reason is returned.
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // Logs the exception text and returns the generic class-delete failure.
                LogUtility.WriteErrorLog("删除类别信息失败，错误信息：" + ex.Message);
                return new W83ResultInfo()
                {
                    State = false,
                    Message = "删除类别信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }

        /// <summary>
        /// Inserts one class row from the populated model.
        /// </summary>
        public static W83ResultInfo InsertClassInfo(W83TYClassInfo cls)
        {
            try
            {
                // sql receives the INSERT and msg the builder's reason.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // The builder turns the class's values into parameters in lsqlp.
                if (GlobalHelper.InsertOfRetrieveInfo(cls, ref sql, ref lsqlp, ref msg))
                {
                    // A single INSERT outside any explicit transaction.
                    if (DBHelper.ExecuteNonQuery(sql, lsqlp.ToArray()))
                    {
                        return new W83ResultInfo()
                        {
                            State = true,
                            Message = "添加成功！"
                        };
                    }
                    else
                    {
                        // A false return gives the fixed add-failed message.
                        return new W83ResultInfo()
                        {
                            State = false,
                            Message = "添加失败！"
                        };
                    }

                }
                else
                {
                    // The builder's refusal reason is returned.
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // A duplicate key is recognised by the localised message fragment and returned
                // without logging.
                if (ex.Message.Contains("中插入重复键"))
                {
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = "要添加的数据已存在（主键冲突）;"
                    };
                }
                else
                {
                    // Other exceptions are logged and answered with the generic class-add failure.
                    LogUtility.WriteErrorLog("添加类别信息失败，错误信息：" + ex.Message);
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = "添加类别信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                    };
                }

            }
        }

        /// <summary>
        /// Items are returned as UTF-8 JSON bytes. With isCompress set, those bytes go through
        /// JsonTools.Compression, and the caller must decompress them the same way before parsing.
        /// </summary>
        public static W83ResultByteInfo GetItemInfo(bool isCompress, List<Conditions> where)
        {
            try
            {
                // sql receives the item SELECT and msg the builder's reason for any refusal.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // The blank W83ItemInfo selects the item model for the builder. where supplies the
                // filters.
                if (GlobalHelper.GetSelectSqlOfAttribute(new W83ItemInfo(), ref sql, where, ref lsqlp, ref msg))
                {
                    // Created first so that an empty result still serialises to an empty array
                    // before encoding.
                    List<W83ItemInfo> litem = new List<W83ItemInfo>();
                    // Runs the item query. Only the first table of the result is read.
                    DataSet ds = DBHelper.ExecuteDataSet(sql, lsqlp.ToArray());
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            W83ItemInfo item = new W83ItemInfo();
                            // SetVal copies the row onto the new item, and the returned object is
                            // cast back.
                            item = (W83ItemInfo)GlobalHelper.SetVal(item, dr);
                            litem.Add(item);
                        }
                    }
                    // isCompress decides only the final byte encoding. The query and the mapping
                    // are the same either way.
                    if (!isCompress)
                    {
                        // Plain mode returns the UTF-8 bytes of the JSON array, which the caller
                        // can decode directly.
                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(litem))
                        };
                    }
                    else
                    {
                        // Compression works on the encoded bytes, so the payload is UTF-8 JSON
                        // once decompressed.
                        var buff = JsonTools.Compression(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(litem)), System.IO.Compression.CompressionMode.Compress);

                        // Result holds the compressed bytes, and Message and State match the plain
                        // branch.
                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }

                }
                else
                {
                    // The builder's refusal reason is returned with no Result bytes.
                    return new W83ResultByteInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // The exception text is logged, and the generic item-read failure is returned
                // without bytes.
                LogUtility.WriteErrorLog("获取商品信息失败，错误信息：" + ex.Message);
                return new W83ResultByteInfo()
                {
                    State = false,
                    Message = "获取商品信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }

        /// <summary>
        /// Upper-cases only the first character and leaves the rest untouched. null and "" are
        /// returned as they are. For example, "salePrice" becomes "SalePrice" and "x" becomes "X".
        /// </summary>
        public static string CapitalizeFirst(string input)
        {
            // Guards the indexing below, which would fail on an empty string.
            if (string.IsNullOrEmpty(input))
            {
                // Returns the same reference it was given, so null stays null and "" stays "".
                return input;
            }
            // char.ToUpper follows the current culture. Substring(1) of a one-character input is
            // "", which is how "x" becomes "X".
            return char.ToUpper(input[0]) + input.Substring(1);
        }

        /// <summary>
        /// Before any item update, the serial is read from the run_first option through a stored
        /// procedure. An empty result, or the specific value tested below, refuses the update
        /// before any SQL is built.
        /// </summary>
        public static W83ResultInfo UpdateItemInfo(W83ItemInfo item, string columns, List<Conditions> where)
        {
            // Runs a T-SQL batch without parameters, hence the null argument. It reads the
            // run_first value from sys_option, passes it to pr_enpty and selects the procedure's
            // output variable as the scalar.
            var serialcs = DBHelper.ExecuteScalar(@"declare @serial_en varchar(100)
                     declare @serial_cs varchar(100)
                     select @serial_en=system_value from sys_option where system_id='run_first'
                     exec pr_enpty @serial_en,@serial_cs output
                     select @serial_cs", null);

            // A null scalar and a value whose text is empty are both treated as a missing serial,
            // and the update is refused.
            if (serialcs == null || string.IsNullOrEmpty(serialcs.ToString()))
            {
                return new W83ResultInfo()
                {
                    State = false,
                    Message = "序列号为空，禁止更新商品！"
                };
            }

            // The scalar's text is compared with this literal exactly. Any other non-empty value
            // lets the update go ahead.
            if (serialcs.ToString() == "8182411180869")
            {
                return new W83ResultInfo()
                {
                    State = false,
                    Message = "禁止更新商品！"
                };
            }
            // The serial query above runs outside this try, so an exception from it is not
            // converted into a failed result here.
            try
            {
                // sql receives the UPDATE and msg the builder's refusal text.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // Column names are capitalised so lower-camel names from callers match the model's
                // property names. For example, "itemName" becomes "ItemName".
                if (GlobalHelper.GetUpdateSqlOfAttribute(item, columns.Split(',').Select(a => CapitalizeFirst(a)).ToList(), where, ref sql, ref lsqlp, ref msg))
                {
                    // A single UPDATE with the capitalised column list. Only the bool result is
                    // reported.
                    if (DBHelper.ExecuteNonQuery(sql, lsqlp.ToArray()))
                    {
                        return new W83ResultInfo()
                        {
                            State = true,
                            Message = "更新成功！"
                        };
                    }
                    else
                    {
                        // A false return gives the fixed update-failed message.
                        return new W83ResultInfo()
                        {
                            State = false,
                            Message = "更新失败！"
                        };
                    }

                }
                else
                {
                    // The builder's reason is returned, for example when a capitalised column name
                    // matches no property.
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // The exception text is logged, and the generic item-modify failure is returned.
                LogUtility.WriteErrorLog("修改商品信息失败，错误信息：" + ex.Message);
                return new W83ResultInfo()
                {
                    State = false,
                    Message = "修改商品信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }


        /// <summary>
        /// Deletes item rows that match the conditions, with no serial check, unlike the item
        /// update.
        /// </summary>
        public static W83ResultInfo DeleteItemInfo(List<Conditions> where)
        {
            try
            {
                // sql receives the DELETE and msg the builder's reason.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // The blank item model identifies the target, and where decides which rows are
                // removed.
                if (GlobalHelper.GetDeleteSqlOfAttribute(new W83ItemInfo(), where, ref sql, ref lsqlp, ref msg))
                {
                    // One DELETE command, and its bool decides the reply.
                    if (DBHelper.ExecuteNonQuery(sql, lsqlp.ToArray()))
                    {
                        return new W83ResultInfo()
                        {
                            State = true,
                            Message = "删除成功！"
                        };
                    }
                    else
                    {
                        // A false return gives the fixed delete-failed message.
                        return new W83ResultInfo()
                        {
                            State = false,
                            Message = "删除失败！"
                        };
                    }

                }
                else
                {
                    // The builder's reason is returned.
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // Logs the exception text and returns the generic item-delete failure.
                LogUtility.WriteErrorLog("删除商品信息失败，错误信息：" + ex.Message);
                return new W83ResultInfo()
                {
                    State = false,
                    Message = "删除商品信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }

        /// <summary>
        /// Behaves as an upsert. If item_no already exists, the call becomes an update of the keys
        /// in diitem whose values are not null, keyed by ItemNo. In that case diitem must be
        /// supplied, and the update is subject to the serial check in UpdateItemInfo.
        /// </summary>
        public static W83ResultInfo InsertItemInfo(W83ItemInfo item, Dictionary<string, object> diitem = null)
        {
            try
            {
                // The existence check runs before, and separately from, the insert. A row added
                // between the two calls surfaces as the duplicate-key message below.
                var itemNo = DBHelper.ExecuteScalar("select item_no from item where item_no=@item_no", new List<SqlParameter> { new SqlParameter("item_no", item.ItemNo) }.ToArray());
                // A DBNull scalar turns into an empty string through ToString, so it counts as no
                // existing item, just as null does.
                if (itemNo != null && !string.IsNullOrEmpty(itemNo.ToString()))
                {
                    // The column list comes from the dictionary keys, and UpdateItemInfo
                    // capitalises each key's first letter to match property names.
                    return UpdateItemInfo(item, string.Join(",", diitem.Where(a => a.Value != null).Select(a => a.Key).ToArray()), new List<Conditions>
                    {
                        new Conditions
                        {
                            // The condition sets only AttributeName and Value. Symbols and
                            // Relation keep their defaults, whatever those are in Conditions.
                            AttributeName = "ItemNo",
                            Value = item.ItemNo
                        }
                    });
                }

                // This point is reached only when the lookup found no existing item_no.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // The builder forms the INSERT from the whole item model, not from the dictionary
                // keys.
                if (GlobalHelper.InsertOfRetrieveInfo(item, ref sql, ref lsqlp, ref msg))
                {
                    // The insert runs outside any transaction shared with the lookup above.
                    if (DBHelper.ExecuteNonQuery(sql, lsqlp.ToArray()))
                    {
                        return new W83ResultInfo()
                        {
                            State = true,
                            Message = "添加成功！"
                        };
                    }
                    else
                    {
                        // A false return gives the fixed add-failed message.
                        return new W83ResultInfo()
                        {
                            State = false,
                            Message = "添加失败！"
                        };
                    }
                }
                else
                {
                    // The builder's refusal reason is returned.
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }
            }
            catch (Exception ex)
            {
                // A concurrent insert of the same item_no between the lookup and this insert lands
                // here as the dedicated duplicate message.
                if (ex.Message.Contains("中插入重复键"))
                {
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = "要添加的数据已存在（主键冲突）;"
                    };
                }
                else
                {
                    // Other exceptions, including any thrown by the delegated update path, are
                    // logged with the item-add wording.
                    LogUtility.WriteErrorLog("添加商品信息失败，错误信息：" + ex.Message);
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = "添加商品信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                    };
                }
            }
        }

        /// <summary>
        /// Adds extra barcodes for items in one batch. Each pair is inserted only when the same
        /// item_no and plu_no pair is not already stored, so repeats are skipped rather than
        /// failing.
        /// </summary>
        public static W83ResultInfo InsertMultiItemBarcode(List<W83ItemMultiBarcodeInfo> itemBarcodes)
        {
            // A null or empty list is refused before any SQL is built, with a message that the
            // barcode records cannot be empty.
            if (itemBarcodes == null || itemBarcodes.Count == 0)
            {
                return new W83ResultInfo()
                {
                    State = false,
                    Message = "添加条码记录不能为空"
                };
            }

            try
            {
                // The placeholders receive parameter names, never values, so the values themselves
                // stay parameterised.
                var sqlTemplate = @"if not exists (select 1 from ba_multi_item where item_no = {0} and plu_no={1}) insert ba_multi_item (item_no,plu_no) values({0},{1})";

                // One shared parameter list, two entries per barcode row, all sent with the single
                // batch command.
                var lsqlp = new List<SqlParameter>();
                // Collects one conditional insert per row, and the whole text is sent as one
                // batch.
                var sqlb = new StringBuilder();

                // Count() on a List returns its Count, so the loop visits each row once in list
                // order.
                for (var i = 0; i < itemBarcodes.Count(); i++)
                {
                    // Rows are taken by index so that i can also number their parameters.
                    var barcode = itemBarcodes[i];
                    // Parameter names carry the row index, for example @ItemNo0 and @Barcode0 for
                    // the first row and @ItemNo1 for the next, so one command can hold every row.
                    // Null fields are sent as empty strings.
                    lsqlp.Add(new SqlParameter(string.Format("@ItemNo{0}", i), barcode.ItemNo ?? ""));
                    // A null Barcode is sent as "", so the existence test compares against an
                    // empty plu_no.
                    lsqlp.Add(new SqlParameter(string.Format("@Barcode{0}", i), barcode.Barcode ?? ""));
                    // The template repeats {0} and {1}, so each row's existence test and insert
                    // use the same two parameters. Row 0 expands to "if not exists (... item_no =
                    // @ItemNo0 and plu_no=@Barcode0) insert ... values(@ItemNo0,@Barcode0)".
                    sqlb.AppendFormat(sqlTemplate, string.Format("@ItemNo{0}", i), string.Format("@Barcode{0}", i));
                }

                // All statements go in one command with no explicit transaction. Very large lists
                // also run into the server's limit on parameters per command, since each row adds
                // two.
                if (DBHelper.ExecuteNonQuery(sqlb.ToString(), lsqlp.ToArray()))
                {
                    // Success covers the whole batch, and the reply does not say how many pairs
                    // were actually inserted or skipped.
                    return new W83ResultInfo()
                    {
                        State = true,
                        Message = "添加成功！"
                    };
                }
                else
                {
                    // A false return from the batch gives the fixed add-failed message.
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = "添加失败！"
                    };
                }
            }
            catch (Exception ex)
            {
                // The exception text is logged, and the generic multi-barcode failure is returned.
                LogUtility.WriteErrorLog("添加商品一品多码失败，错误信息：" + ex.Message);
                return new W83ResultInfo()
                {
                    State = false,
                    Message = "添加商品一品多码失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }

        /// <summary>
        /// Reads special-price rows that match the conditions and returns them as UTF-8 JSON bytes,
        /// compressed when isCompress is true.
        /// </summary>
        public static W83ResultByteInfo GetSpecPriceInfo(bool isCompress, List<Conditions> where)
        {

            try
            {
                // sql receives the SELECT and msg the builder's reason.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // The blank W83TYSpecPriceInfo tells the builder which model to query.
                if (GlobalHelper.GetSelectSqlOfAttribute(new W83TYSpecPriceInfo(), ref sql, where, ref lsqlp, ref msg))
                {
                    // The list is named lcls here, but it holds special-price models.
                    List<W83TYSpecPriceInfo> lcls = new List<W83TYSpecPriceInfo>();
                    // Runs the special-price query with the builder's parameters.
                    DataSet ds = DBHelper.ExecuteDataSet(sql, lsqlp.ToArray());
                    // A missing table leaves the list empty, and success is still returned.
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            W83TYSpecPriceInfo spec = new W83TYSpecPriceInfo();
                            // Each row is copied onto a new special-price model.
                            spec = (W83TYSpecPriceInfo)GlobalHelper.SetVal(spec, dr);
                            lcls.Add(spec);

                        }
                    }

                    // The plain branch returns the JSON bytes as they are.
                    if (!isCompress)
                    {
                        // The bytes are UTF-8, so the caller must decode with the same encoding.
                        var buff = Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(lcls));
                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }
                    else
                    {
                        // The compressed branch encodes first and then compresses, so a caller
                        // decompresses and then decodes UTF-8 to read the JSON.
                        var buff = JsonTools.Compression(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(lcls)), System.IO.Compression.CompressionMode.Compress);

                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }

                }
                else
                {
                    // The builder's refusal reason is returned, with Result left unset.
                    return new W83ResultByteInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // The exception text is logged, and the generic special-price read failure is
                // returned.
                LogUtility.WriteErrorLog("获取特价信息失败，错误信息：" + ex.Message);
                return new W83ResultByteInfo()
                {
                    State = false,
                    Message = "获取特价信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }

        /// <summary>
        /// Updates the named columns of special-price rows that match the conditions. Column names
        /// are used exactly as split from the comma list.
        /// </summary>
        public static W83ResultInfo UpdateSpecPriceInfo(W83TYSpecPriceInfo spec, string columns, List<Conditions> where)
        {
            try
            {
                // sql receives the UPDATE and msg any refusal reason.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // A null columns string throws inside Split and ends in the catch.
                if (GlobalHelper.GetUpdateSqlOfAttribute(spec, columns.Split(',').ToList(), where, ref sql, ref lsqlp, ref msg))
                {

                    // A single UPDATE without an explicit transaction.
                    if (DBHelper.ExecuteNonQuery(sql, lsqlp.ToArray()))
                    {
                        return new W83ResultInfo()
                        {
                            State = true,
                            Message = "更新成功！"
                        };
                    }
                    else
                    {
                        // A false return gives the fixed update-failed message.
                        return new W83ResultInfo()
                        {
                            State = false,
                            Message = "更新失败！"
                        };
                    }

                }
                else
                {
                    // The builder's refusal reason is returned.
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // The log line and the returned text use different wording. Both carry the
                // special-price update failure, and only the log holds the exception text.
                LogUtility.WriteErrorLog("获取商品特价信息失败，错误信息：" + ex.Message);
                return new W83ResultInfo()
                {
                    State = false,
                    Message = "修改商品特价信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }


        /// <summary>
        /// Deletes special-price rows that match the conditions.
        /// </summary>
        public static W83ResultInfo DeleteSpecPriceInfo(List<Conditions> where)
        {
            try
            {
                // sql receives the DELETE and msg any refusal reason.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // Only where chooses the rows. The blank model tells the builder the target.
                if (GlobalHelper.GetDeleteSqlOfAttribute(new W83TYSpecPriceInfo(), where, ref sql, ref lsqlp, ref msg))
                {
                    // One DELETE, with the bool deciding the reply.
                    if (DBHelper.ExecuteNonQuery(sql, lsqlp.ToArray()))
                    {
                        return new W83ResultInfo()
                        {
                            State = true,
                            Message = "删除成功！"
                        };
                    }
                    else
                    {
                        // A false return gives the fixed delete-failed message.
                        return new W83ResultInfo()
                        {
                            State = false,
                            Message = "删除失败！"
                        };
                    }

                }
                else
                {
                    // The builder's reason is returned.
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // Logs the exception text and returns the generic special-price delete failure.
                LogUtility.WriteErrorLog("删除特价信息失败，错误信息：" + ex.Message);
                return new W83ResultInfo()
                {
                    State = false,
                    Message = "删除特价信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }

        /// <summary>
        /// Inserts one special-price row from the populated model.
        /// </summary>
        public static W83ResultInfo InsertSpecPriceInfo(W83TYSpecPriceInfo spec)
        {
            try
            {
                // sql receives the INSERT and msg any refusal reason.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // The builder turns the special-price values into parameters.
                if (GlobalHelper.InsertOfRetrieveInfo(spec, ref sql, ref lsqlp, ref msg))
                {
                    // A single INSERT without an explicit transaction.
                    if (DBHelper.ExecuteNonQuery(sql, lsqlp.ToArray()))
                    {
                        return new W83ResultInfo()
                        {
                            State = true,
                            Message = "添加成功！"
                        };
                    }
                    else
                    {
                        // A false return gives the fixed add-failed message.
                        return new W83ResultInfo()
                        {
                            State = false,
                            Message = "添加失败！"
                        };
                    }

                }
                else
                {
                    // The builder's refusal reason is returned.
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // A duplicate key is matched by the localised fragment and returned without
                // logging.
                if (ex.Message.Contains("中插入重复键"))
                {
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = "要添加的数据已存在（主键冲突）;"
                    };
                }
                else
                {
                    // Other exceptions are logged and answered with the generic special-price add
                    // failure.
                    LogUtility.WriteErrorLog("添加特价信息失败，错误信息：" + ex.Message);
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = "添加特价信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                    };
                }

            }
        }

        /// <summary>
        /// Reads counter rows that match the conditions and returns them as JSON bytes, compressed
        /// on request.
        /// </summary>
        public static W83ResultByteInfo GetCounterInfo(bool isCompress, List<Conditions> where)
        {

            try
            {
                // sql receives the SELECT and msg any refusal reason.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // The blank W83CounterInfo selects the counter model for the builder.
                if (GlobalHelper.GetSelectSqlOfAttribute(new W83CounterInfo(), ref sql, where, ref lsqlp, ref msg))
                {
                    List<W83CounterInfo> lcls = new List<W83CounterInfo>();
                    // Runs the counter query. Only Tables[0] is used.
                    DataSet ds = DBHelper.ExecuteDataSet(sql, lsqlp.ToArray());
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            W83CounterInfo counter = new W83CounterInfo();
                            // SetVal fills each counter from its row.
                            counter = (W83CounterInfo)GlobalHelper.SetVal(counter, dr);
                            lcls.Add(counter);

                        }
                    }

                    // Plain and compressed branches differ only in the final compression step.
                    if (!isCompress)
                    {
                        // UTF-8 JSON bytes of the counter list.
                        var buff = Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(lcls));
                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }
                    else
                    {
                        // The same JSON bytes, passed through JsonTools.Compression with
                        // CompressionMode.Compress.
                        var buff = JsonTools.Compression(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(lcls)), System.IO.Compression.CompressionMode.Compress);

                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }

                }
                else
                {
                    // The builder's refusal reason is returned without bytes.
                    return new W83ResultByteInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // Logs the exception text and returns the generic counter read failure.
                LogUtility.WriteErrorLog("获取专柜信息失败，错误信息：" + ex.Message);
                return new W83ResultByteInfo()
                {
                    State = false,
                    Message = "获取专柜信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }

        /// <summary>
        /// Reads department rows that match the conditions and returns them as JSON bytes,
        /// compressed on request.
        /// </summary>
        public static W83ResultByteInfo GetDepartInfo(bool isCompress, List<Conditions> where)
        {

            try
            {
                // sql receives the SELECT and msg any refusal reason.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // The blank W83DepartInfo tells the builder which model to query.
                if (GlobalHelper.GetSelectSqlOfAttribute(new W83DepartInfo(), ref sql, where, ref lsqlp, ref msg))
                {
                    List<W83DepartInfo> lcls = new List<W83DepartInfo>();
                    // Runs the department query with the builder's parameters.
                    DataSet ds = DBHelper.ExecuteDataSet(sql, lsqlp.ToArray());
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            W83DepartInfo depart = new W83DepartInfo();
                            // Each row is copied onto a new department model.
                            depart = (W83DepartInfo)GlobalHelper.SetVal(depart, dr);
                            lcls.Add(depart);

                        }
                    }

                    // Only the encoding of the result depends on isCompress.
                    if (!isCompress)
                    {
                        // UTF-8 JSON bytes of the department list.
                        var buff = Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(lcls));
                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }
                    else
                    {
                        // The JSON bytes are compressed before being returned.
                        var buff = JsonTools.Compression(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(lcls)), System.IO.Compression.CompressionMode.Compress);

                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }

                }
                else
                {
                    // The builder's reason is returned.
                    return new W83ResultByteInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // Logs the exception text and returns the generic department read failure.
                LogUtility.WriteErrorLog("获取部门信息失败，错误信息：" + ex.Message);
                return new W83ResultByteInfo()
                {
                    State = false,
                    Message = "获取部门信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }

        /// <summary>
        /// Reads branch stock rows that match the conditions through the attribute builder and
        /// returns them as JSON bytes, compressed on request.
        /// </summary>
        public static W83ResultByteInfo GetItemStockInfo(bool isCompress, List<Conditions> where)
        {
            try
            {
                // sql receives the SELECT and msg any refusal reason.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // The blank W83BranchStock model is read by the attribute builder, unlike the
                // real-time stock reader, which uses the AutoSql builder.
                if (GlobalHelper.GetSelectSqlOfAttribute(new W83BranchStock(), ref sql, where, ref lsqlp, ref msg))
                {
                    List<W83BranchStock> litem = new List<W83BranchStock>();
                    // Runs the stock query. Only the first table is mapped.
                    DataSet ds = DBHelper.ExecuteDataSet(sql, lsqlp.ToArray());
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            W83BranchStock itemStock = new W83BranchStock();
                            // Each row is copied onto a new W83BranchStock.
                            itemStock = (W83BranchStock)GlobalHelper.SetVal(itemStock, dr);
                            litem.Add(itemStock);
                        }
                    }
                    // The same list is returned either as plain UTF-8 JSON or in compressed form.
                    if (!isCompress)
                    {
                        // UTF-8 JSON bytes of the stock list.
                        var buff = Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(litem));
                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }
                    else
                    {
                        // The JSON bytes are compressed before being returned.
                        var buff = JsonTools.Compression(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(litem)), System.IO.Compression.CompressionMode.Compress);

                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }

                }
                else
                {
                    // The builder's refusal reason is returned.
                    return new W83ResultByteInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // Logs the exception text and returns the generic stock read failure.
                LogUtility.WriteErrorLog("获取库存信息失败，错误信息：" + ex.Message);
                return new W83ResultByteInfo()
                {
                    State = false,
                    Message = "获取库存信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }

        /// <summary>
        /// Updates the named columns of branch stock rows that match the conditions. Names are
        /// split on commas as given.
        /// </summary>
        public static W83ResultInfo UpdateItemStockInfo(W83BranchStock stock, string columns, List<Conditions> where)
        {
            try
            {
                // sql receives the UPDATE and msg any refusal reason.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // A null columns string throws here and is reported by the catch.
                if (GlobalHelper.GetUpdateSqlOfAttribute(stock, columns.Split(',').ToList(), where, ref sql, ref lsqlp, ref msg))
                {

                    // A single UPDATE without an explicit transaction.
                    if (DBHelper.ExecuteNonQuery(sql, lsqlp.ToArray()))
                    {
                        return new W83ResultInfo()
                        {
                            State = true,
                            Message = "更新成功！"
                        };
                    }
                    else
                    {
                        // A false return gives the fixed update-failed message.
                        return new W83ResultInfo()
                        {
                            State = false,
                            Message = "更新失败！"
                        };
                    }

                }
                else
                {
                    // The builder's refusal reason is returned.
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // Logs the exception text and returns the generic stock-modify failure.
                LogUtility.WriteErrorLog("修改商品库存信息失败，错误信息：" + ex.Message);
                return new W83ResultInfo()
                {
                    State = false,
                    Message = "修改商品库存信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }


        /// <summary>
        /// Deletes branch stock rows that match the conditions.
        /// </summary>
        public static W83ResultInfo DeleteItemStockInfo(List<Conditions> where)
        {
            try
            {
                // sql receives the DELETE and msg any refusal reason.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // where alone decides the rows. The blank model names the target for the builder.
                if (GlobalHelper.GetDeleteSqlOfAttribute(new W83BranchStock(), where, ref sql, ref lsqlp, ref msg))
                {
                    // One DELETE, with the bool deciding the reply.
                    if (DBHelper.ExecuteNonQuery(sql, lsqlp.ToArray()))
                    {
                        return new W83ResultInfo()
                        {
                            State = true,
                            Message = "删除成功！"
                        };
                    }
                    else
                    {
                        // A false return gives the fixed delete-failed message.
                        return new W83ResultInfo()
                        {
                            State = false,
                            Message = "删除失败！"
                        };
                    }

                }
                else
                {
                    // The builder's reason is returned.
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // Logs the exception text and returns the generic stock-delete failure.
                LogUtility.WriteErrorLog("删除库存信息失败，错误信息：" + ex.Message);
                return new W83ResultInfo()
                {
                    State = false,
                    Message = "删除库存信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }

        /// <summary>
        /// Inserts one branch stock row from the populated model.
        /// </summary>
        public static W83ResultInfo InsertItemStockInfo(W83BranchStock stock)
        {
            try
            {
                // sql receives the INSERT and msg any refusal reason.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // The builder turns the stock values into parameters.
                if (GlobalHelper.InsertOfRetrieveInfo(stock, ref sql, ref lsqlp, ref msg))
                {
                    // A single INSERT without an explicit transaction.
                    if (DBHelper.ExecuteNonQuery(sql, lsqlp.ToArray()))
                    {
                        return new W83ResultInfo()
                        {
                            State = true,
                            Message = "添加成功！"
                        };
                    }
                    else
                    {
                        // A false return gives the fixed add-failed message.
                        return new W83ResultInfo()
                        {
                            State = false,
                            Message = "添加失败！"
                        };
                    }

                }
                else
                {
                    // The builder's refusal reason is returned.
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // A duplicate key is matched by the localised fragment and returned without
                // logging.
                if (ex.Message.Contains("中插入重复键"))
                {
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = "要添加的数据已存在（主键冲突）;"
                    };
                }
                else
                {
                    // Other exceptions are logged and answered with the generic stock-add failure.
                    LogUtility.WriteErrorLog("添加库存信息失败，错误信息：" + ex.Message);
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = "添加库存信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                    };
                }

            }
        }

        /// <summary>
        /// Reads real-time stock figures for the conditions and returns them as JSON bytes,
        /// compressed on request.
        /// </summary>
        public static W83ResultByteInfo GetItemRealTimeStockInfo(bool isCompress, List<Conditions> where)
        {
            try
            {
                // sql receives the generated SQL and msg the AutoSql builder's reason for any
                // refusal.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // Real-time stock uses the AutoSql builder rather than the attribute builder, so
                // its query shape comes from that model's own SQL definition.
                if (GlobalHelper.GetSelectSqlOfAutoSql(new W83BranchRealTimeStock(), ref sql, where, ref lsqlp, ref msg))
                {
                    // An empty list is returned if the query produces no rows.
                    List<W83BranchRealTimeStock> litem = new List<W83BranchRealTimeStock>();
                    // Runs the AutoSql query with its parameters. Only Tables[0] is mapped.
                    DataSet ds = DBHelper.ExecuteDataSet(sql, lsqlp.ToArray());
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            W83BranchRealTimeStock itemStock = new W83BranchRealTimeStock();
                            // SetVal copies each row onto a W83BranchRealTimeStock.
                            itemStock = (W83BranchRealTimeStock)GlobalHelper.SetVal(itemStock, dr);
                            litem.Add(itemStock);
                        }
                    }
                    // Only the final encoding depends on isCompress.
                    if (!isCompress)
                    {
                        // UTF-8 JSON bytes of the real-time stock list.
                        var buff = Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(litem));
                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }
                    else
                    {
                        // The JSON bytes are compressed before being returned.
                        var buff = JsonTools.Compression(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(litem)), System.IO.Compression.CompressionMode.Compress);

                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }

                }
                else
                {
                    // The AutoSql builder's refusal reason is returned.
                    return new W83ResultByteInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // This log line and message use the same stock wording as the branch stock reader,
                // so the two cannot be told apart in the log.
                LogUtility.WriteErrorLog("获取库存信息失败，错误信息：" + ex.Message);
                return new W83ResultByteInfo()
                {
                    State = false,
                    Message = "获取库存信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }

        /// <summary>
        /// Reads supplier rows that match the conditions and returns them as JSON bytes, compressed
        /// on request.
        /// </summary>
        public static W83ResultByteInfo GetSupInfo(bool isCompress, List<Conditions> where)
        {

            try
            {
                // sql receives the SELECT and msg any refusal reason.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // The blank W83SupInfo tells the builder which model to query.
                if (GlobalHelper.GetSelectSqlOfAttribute(new W83SupInfo(), ref sql, where, ref lsqlp, ref msg))
                {
                    List<W83SupInfo> lcls = new List<W83SupInfo>();
                    // Runs the supplier query with the builder's parameters.
                    DataSet ds = DBHelper.ExecuteDataSet(sql, lsqlp.ToArray());
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            W83SupInfo depart = new W83SupInfo();
                            // Each row is mapped onto a new supplier model (the local is named
                            // depart).
                            depart = (W83SupInfo)GlobalHelper.SetVal(depart, dr);
                            lcls.Add(depart);

                        }
                    }

                    // Plain and compressed replies carry the same list.
                    if (!isCompress)
                    {
                        // UTF-8 JSON bytes of the supplier list.
                        var buff = Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(lcls));
                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }
                    else
                    {
                        // The JSON bytes are compressed before being returned.
                        var buff = JsonTools.Compression(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(lcls)), System.IO.Compression.CompressionMode.Compress);

                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }

                }
                else
                {
                    // The builder's refusal reason is returned.
                    return new W83ResultByteInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // Logs the exception text and returns the generic supplier read failure.
                LogUtility.WriteErrorLog("获取供应商信息失败，错误信息：" + ex.Message);
                return new W83ResultByteInfo()
                {
                    State = false,
                    Message = "获取供应商信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }

        /// <summary>
        /// Updates the named columns of supplier rows that match the conditions. Column names are
        /// used as split.
        /// </summary>
        public static W83ResultInfo UpdateSupInfo(W83SupInfo sup, string columns, List<Conditions> where)
        {
            try
            {
                // sql receives the UPDATE and msg any refusal reason.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // A null columns string throws in Split, and the catch reports it.
                if (GlobalHelper.GetUpdateSqlOfAttribute(sup, columns.Split(',').ToList(), where, ref sql, ref lsqlp, ref msg))
                {

                    // A single UPDATE without an explicit transaction.
                    if (DBHelper.ExecuteNonQuery(sql, lsqlp.ToArray()))
                    {
                        return new W83ResultInfo()
                        {
                            State = true,
                            Message = "更新成功！"
                        };
                    }
                    else
                    {
                        // A false return gives the fixed update-failed message.
                        return new W83ResultInfo()
                        {
                            State = false,
                            Message = "更新失败！"
                        };
                    }

                }
                else
                {
                    // The builder's refusal reason is returned.
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // Logs the exception text and returns the generic supplier-modify failure.
                LogUtility.WriteErrorLog("修改供应商信息失败，错误信息：" + ex.Message);
                return new W83ResultInfo()
                {
                    State = false,
                    Message = "修改供应商信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }


        /// <summary>
        /// Deletes supplier rows that match the conditions.
        /// </summary>
        public static W83ResultInfo DeleteSupInfo(List<Conditions> where)
        {
            try
            {
                // sql receives the DELETE and msg any refusal reason.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // Only where picks the rows. The blank supplier model names the target.
                if (GlobalHelper.GetDeleteSqlOfAttribute(new W83SupInfo(), where, ref sql, ref lsqlp, ref msg))
                {
                    // One DELETE, with the bool deciding the reply.
                    if (DBHelper.ExecuteNonQuery(sql, lsqlp.ToArray()))
                    {
                        return new W83ResultInfo()
                        {
                            State = true,
                            Message = "删除成功！"
                        };
                    }
                    else
                    {
                        // A false return gives the fixed delete-failed message.
                        return new W83ResultInfo()
                        {
                            State = false,
                            Message = "删除失败！"
                        };
                    }

                }
                else
                {
                    // The builder's reason is returned.
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // Logs the exception text and returns the generic supplier-delete failure.
                LogUtility.WriteErrorLog("删除供应商信息失败，错误信息：" + ex.Message);
                return new W83ResultInfo()
                {
                    State = false,
                    Message = "删除供应商信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }

        /// <summary>
        /// Inserts one supplier row from the populated model.
        /// </summary>
        public static W83ResultInfo InsertSupInfo(W83SupInfo sup)
        {
            try
            {
                // sql receives the INSERT and msg any refusal reason.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // The builder turns the supplier values into parameters.
                if (GlobalHelper.InsertOfRetrieveInfo(sup, ref sql, ref lsqlp, ref msg))
                {
                    // A single INSERT without an explicit transaction.
                    if (DBHelper.ExecuteNonQuery(sql, lsqlp.ToArray()))
                    {
                        return new W83ResultInfo()
                        {
                            State = true,
                            Message = "添加成功！"
                        };
                    }
                    else
                    {
                        // A false return gives the fixed add-failed message.
                        return new W83ResultInfo()
                        {
                            State = false,
                            Message = "添加失败！"
                        };
                    }

                }
                else
                {
                    // The builder's refusal reason is returned.
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // A duplicate key is matched by the localised fragment and returned without
                // logging.
                if (ex.Message.Contains("中插入重复键"))
                {
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = "要添加的数据已存在（主键冲突）;"
                    };
                }
                else
                {
                    // Other exceptions are logged and answered with the generic supplier-add
                    // failure.
                    LogUtility.WriteErrorLog("添加供应商信息失败，错误信息：" + ex.Message);
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = "添加供应商信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                    };
                }

            }
        }

        /// <summary>
        /// Reads purchase or inventory sheets: the masters that match the conditions, each with its
        /// detail lines, returned as one JSON list of master-and-details objects in bytes,
        /// compressed on request.
        /// </summary>
        public static W83ResultByteInfo GetSupInOutSheetInfo(bool isCompress, List<Conditions> where)
        {
            try
            {
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // In this method the roles of the two strings are swapped compared with the
                // single-table readers: msg receives the generated SELECT and sql receives the
                // error text. Every later use here follows that swap, so keep the pair consistent
                // if either name changes.
                if (GlobalHelper.GetSelectSqlOfAttribute(new W83SupInOutSheetMaster(), ref msg, where, ref lsqlp, ref sql))
                {
                    // Each entry pairs one master with all of its details, and entries follow the
                    // master rows' order.
                    List<W83SupInOutSheetInfo> results = new List<W83SupInOutSheetInfo>();
                    // msg holds the master SELECT at this point, not a message.
                    DataSet ds = DBHelper.ExecuteDataSet(msg, lsqlp.ToArray());
                    // With no master table the list stays empty, and success is still returned.
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        // Each master row starts its own detail lookup inside this loop.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            W83SupInOutSheetInfo sheet = new W83SupInOutSheetInfo();
                            // The master is mapped from the row, and its SheetNo then becomes the
                            // detail filter.
                            sheet.Master = (W83SupInOutSheetMaster)GlobalHelper.SetVal(new W83SupInOutSheetMaster(), dr);
                            // Details start as an empty list, so a sheet without lines serialises
                            // with an empty array rather than null.
                            sheet.Details = new List<W83SupInOutSheetDetail>();
                            // A fresh parameter list for each master row keeps the detail query
                            // from carrying the previous sheet's parameters.
                            lsqlp = new List<SqlParameter>();
                            // Each sheet's details are read with their own query, filtered by
                            // SheetNo equal to the master's number, so a result with N sheets runs
                            // N + 1 queries.
                            if (GlobalHelper.GetSelectSqlOfAttribute(new W83SupInOutSheetDetail(), ref msg,
                                new List<Conditions>() { new Conditions() { AttributeName = "SheetNo", Relation = Relation.AND, Symbols = ConditionSymbols.EqualSign, Value = sheet.Master.SheetNo } }, ref lsqlp, ref sql))
                            {
                                // msg now holds the detail SELECT that the builder produced for
                                // this sheet only.
                                DataSet ds1 = DBHelper.ExecuteDataSet(msg, lsqlp.ToArray());
                                if (ds1 != null && ds1.Tables.Count > 0)
                                {
                                    foreach (DataRow dr1 in ds1.Tables[0].Rows)
                                    {
                                        // Each detail row is mapped and appended in the order the
                                        // query returned it.
                                        sheet.Details.Add((W83SupInOutSheetDetail)GlobalHelper.SetVal(new W83SupInOutSheetDetail(), dr1));
                                    }
                                }
                            }
                            else
                            {
                                // sql carries the builder's error text here because of the swapped
                                // arguments. Sheets gathered so far are dropped.
                                return new W83ResultByteInfo()
                                {
                                    State = false,
                                    Message = sql
                                };
                            }
                            // A sheet is added even when it has no detail rows, so it then carries
                            // an empty Details list.
                            results.Add(sheet);
                        }
                    }
                    // The compression choice applies to the whole nested list of sheets.
                    if (!isCompress)
                    {
                        // Plain mode returns the UTF-8 JSON of the sheet list directly.
                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(results))
                        };
                    }
                    else
                    {
                        // The nested JSON is compressed as one payload.
                        var buff = JsonTools.Compression(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(results)), System.IO.Compression.CompressionMode.Compress);

                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }

                }
                else
                {
                    // Again sql, not msg, holds the failure text from the master SELECT builder.
                    return new W83ResultByteInfo()
                    {
                        State = false,
                        Message = sql
                    };
                }

            }
            catch (Exception ex)
            {
                // Logs the exception text and returns the generic sheet read failure.
                LogUtility.WriteErrorLog("获取单据信息失败，错误信息：" + ex.Message);
                return new W83ResultByteInfo()
                {
                    State = false,
                    Message = "获取单据信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }

        /// <summary>
        /// Inserts a purchase or inventory sheet: the master and all details are written in one
        /// transaction. When the caller sends the sheet as approved, approval is applied afterwards
        /// by a separate update. The sheet number is generated here and any number the caller sent
        /// is overwritten.
        /// </summary>
        public static W83ResultInfo InsertSupInOutSheetInfo(W83SupInOutSheetInfo sheet, string sheetType, bool isReturnSheetNo = false)
        {
            try
            {
                // outsql collects the builder's refusal text for the master and for each detail,
                // and whichever failed last is returned.
                string outsql = "";
                // The connection comes from DBHelper and is disposed when the block ends,
                // whichever return is taken.
                using (var con = DBHelper.GetConnection())
                {
                    // Opened explicitly, because BeginTransaction needs an open connection.
                    con.Open();
                    // Every later write passes this transaction, so nothing is kept unless Commit
                    // is reached.
                    var trans = con.BeginTransaction();
                    // Reused for the master INSERT and then for each detail INSERT in turn.
                    string sql = "";
                    // Shared by the master and detail inserts, and cleared before each detail.
                    List<SqlParameter> lsqlp = new List<SqlParameter>();
                    // The number is taken from the sheet type and the master's branch before
                    // anything is written, and is then stamped on the master and on every detail.
                    W83ResultInfo resultInfo = GlobalHelper.GetSheetNo(sheetType, sheet.Master.BranchNo);
                    // A failed number lookup does not stop the method. The next line still reads
                    // resultInfo.Result.
                    if (!resultInfo.State)
                    {
                        var json = JsonTools.JavaObjectToJson(outsql);
                    }
                    // A null Result throws at ToString, and the catch then reports the generic
                    // sheet-add failure.
                    sheet.Master.SheetNo = resultInfo.Result.ToString();
                    // The caller's approval request is remembered in temp and cleared on the
                    // object, so the master row is always inserted unapproved.
                    var temp = sheet.Master.ApproveFlag;
                    // Only a true flag needs clearing. A false flag already gives an unapproved
                    // insert.
                    if (temp)
                    {
                        sheet.Master.ApproveFlag = false;
                    }
                    // The insert builder writes its error text into outsql, and the failure
                    // branches below return that text.
                    if (GlobalHelper.InsertOfRetrieveInfo(sheet.Master, ref sql, ref lsqlp, ref outsql))
                    {
                        // Every write goes through trans. A return before Commit leaves the
                        // transaction uncommitted, and disposing the connection at the end of the
                        // using block discards the master and any details already written.
                        if (!DBHelper.ExecuteNonQuery(trans, sql, lsqlp.ToArray()))
                        {
                            // A failed master insert returns before any detail is tried.
                            return new W83ResultInfo()
                            {
                                State = false,
                                Message = "添加失败！"
                            };
                        }
                        else
                        {
                            // If Details is null, the foreach throws and the catch below reports a
                            // generic failure.
                            foreach (W83SupInOutSheetDetail detail in sheet.Details)
                            {
                                // The parameter list is shared and cleared before each detail so
                                // the builder starts with no leftover parameters.
                                lsqlp.Clear();
                                // Details always take the generated number, whatever SheetNo the
                                // caller put on them.
                                detail.SheetNo = resultInfo.Result.ToString();
                                // Each detail's INSERT is built after its SheetNo has been
                                // overwritten, so it always carries the new number.
                                if (GlobalHelper.InsertOfRetrieveInfo(detail, ref sql, ref lsqlp, ref outsql))
                                {
                                    // Each detail is written on the same transaction as the
                                    // master.
                                    if (!DBHelper.ExecuteNonQuery(trans, sql, lsqlp.ToArray()))
                                    {
                                        // One failed detail abandons the whole sheet, because
                                        // Commit is never reached.
                                        return new W83ResultInfo()
                                        {
                                            State = false,
                                            Message = "添加失败！"
                                        };
                                    }
                                }
                                else
                                {
                                    // A builder refusal for a detail also abandons the sheet, with
                                    // the builder's reason as the message.
                                    return new W83ResultInfo()
                                    {
                                        State = false,
                                        Message = outsql
                                    };
                                }
                            }

                            // Approval runs only after all details are in, so an approved sheet is
                            // never left without its lines inside this transaction.
                            if (temp)
                            {
                                // The approver id is fixed at '1001'. work_date keeps its own date
                                // part (style 120, first 10 characters, yyyy-mm-dd) and takes the
                                // current time from style 121. Characters 11 to 24 of "yyyy-mm-dd
                                // hh:mi:ss.mmm" are the space plus "hh:mi:ss.mmm", which gives the
                                // stored date with the present clock time.
                                if (!DBHelper.ExecuteNonQuery(trans, "update wh_inout_master set  approve_flag='1',approve_id='1001', oper_date=getdate(), work_date = convert(char(10), work_date, 120) + substring(convert(varchar, getdate(), 121), 11, 14) where sheet_no=@sheet_no", new SqlParameter[] { new SqlParameter("@sheet_no", sheet.Master.SheetNo) }))
                                {
                                    // A failed approval update abandons the master and the details
                                    // too, since Commit comes after it.
                                    return new W83ResultInfo()
                                    {
                                        State = false,
                                        Message = "审核单据失败！"
                                    };
                                }
                            }
                            // Commit is reached only when the master, every detail and the
                            // optional approval all succeeded.
                            trans.Commit();
                            // Result carries the generated number only when isReturnSheetNo is
                            // true. Otherwise it is null even on success.
                            return new W83ResultInfo()
                            {
                                State = true,
                                Message = "添加成功！",
                                Result = isReturnSheetNo ? sheet.Master.SheetNo : null
                            };
                        }

                    }
                    else
                    {
                        // Reached when the master INSERT could not be built, before anything was
                        // written.
                        return new W83ResultInfo()
                        {
                            State = false,
                            Message = outsql
                        };
                    }
                }

            }
            catch (Exception ex)
            {
                // Duplicate keys are recognised by a fragment of the database's own error text.
                // That only works while the server reports errors in that language; any other
                // wording falls through to the logged generic error.
                if (ex.Message.Contains("中插入重复键"))
                {
                    // A duplicate key on the master or any detail rolls everything back through
                    // disposal and returns the dedicated message.
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = "要添加的数据已存在（主键冲突）;"
                    };
                }
                else
                {
                    // Other exceptions are logged with the sheet-add wording.
                    LogUtility.WriteErrorLog("添加单据信息失败，错误信息：" + ex.Message);
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = "添加单据信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                    };
                }

            }
        }

        /// <summary>
        /// Reads customer rows that match the conditions and returns them as JSON bytes, compressed
        /// on request.
        /// </summary>
        public static W83ResultByteInfo GetCustInfo(bool isCompress, List<Conditions> where)
        {

            try
            {
                // sql receives the SELECT and msg any refusal reason.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // The blank W83CustInfo tells the builder which model to query.
                if (GlobalHelper.GetSelectSqlOfAttribute(new W83CustInfo(), ref sql, where, ref lsqlp, ref msg))
                {
                    List<W83CustInfo> lcls = new List<W83CustInfo>();
                    // Runs the customer query with the builder's parameters.
                    DataSet ds = DBHelper.ExecuteDataSet(sql, lsqlp.ToArray());
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            W83CustInfo depart = new W83CustInfo();
                            // Each row is mapped onto a new customer model (the local is named
                            // depart).
                            depart = (W83CustInfo)GlobalHelper.SetVal(depart, dr);
                            lcls.Add(depart);

                        }
                    }

                    // Only the encoding depends on isCompress.
                    if (!isCompress)
                    {
                        // UTF-8 JSON bytes of the customer list.
                        var buff = Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(lcls));
                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }
                    else
                    {
                        // The JSON bytes are compressed before being returned.
                        var buff = JsonTools.Compression(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(lcls)), System.IO.Compression.CompressionMode.Compress);

                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }

                }
                else
                {
                    // The builder's refusal reason is returned.
                    return new W83ResultByteInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // Logs the exception text and returns the generic customer read failure.
                LogUtility.WriteErrorLog("获取客户信息失败，错误信息：" + ex.Message);
                return new W83ResultByteInfo()
                {
                    State = false,
                    Message = "获取客户信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }

        /// <summary>
        /// Updates the named columns of customer rows that match the conditions. Names are split on
        /// commas as given.
        /// </summary>
        public static W83ResultInfo UpdateCustInfo(W83CustInfo cust, string columns, List<Conditions> where)
        {
            try
            {
                // sql receives the UPDATE and msg any refusal reason.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // A null columns string throws here, and the catch reports it.
                if (GlobalHelper.GetUpdateSqlOfAttribute(cust, columns.Split(',').ToList(), where, ref sql, ref lsqlp, ref msg))
                {

                    // A single UPDATE without an explicit transaction.
                    if (DBHelper.ExecuteNonQuery(sql, lsqlp.ToArray()))
                    {
                        return new W83ResultInfo()
                        {
                            State = true,
                            Message = "更新成功！"
                        };
                    }
                    else
                    {
                        // A false return gives the fixed update-failed message.
                        return new W83ResultInfo()
                        {
                            State = false,
                            Message = "更新失败！"
                        };
                    }

                }
                else
                {
                    // The builder's refusal reason is returned.
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // Logs the exception text and returns the generic customer-modify failure.
                LogUtility.WriteErrorLog("修改客户信息失败，错误信息：" + ex.Message);
                return new W83ResultInfo()
                {
                    State = false,
                    Message = "修改客户信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }


        /// <summary>
        /// Deletes customer rows that match the conditions.
        /// </summary>
        public static W83ResultInfo DeleteCustInfo(List<Conditions> where)
        {
            try
            {
                // sql receives the DELETE and msg any refusal reason.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // where alone picks the rows. The blank customer model names the target.
                if (GlobalHelper.GetDeleteSqlOfAttribute(new W83CustInfo(), where, ref sql, ref lsqlp, ref msg))
                {
                    // One DELETE, with the bool deciding the reply.
                    if (DBHelper.ExecuteNonQuery(sql, lsqlp.ToArray()))
                    {
                        return new W83ResultInfo()
                        {
                            State = true,
                            Message = "删除成功！"
                        };
                    }
                    else
                    {
                        // A false return gives the fixed delete-failed message.
                        return new W83ResultInfo()
                        {
                            State = false,
                            Message = "删除失败！"
                        };
                    }

                }
                else
                {
                    // The builder's reason is returned.
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // Logs the exception text and returns the generic customer-delete failure.
                LogUtility.WriteErrorLog("删除客户信息失败，错误信息：" + ex.Message);
                return new W83ResultInfo()
                {
                    State = false,
                    Message = "删除客户信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }

        /// <summary>
        /// Inserts one customer row from the populated model.
        /// </summary>
        public static W83ResultInfo InsertCustInfo(W83CustInfo cust)
        {
            try
            {
                // sql receives the INSERT and msg any refusal reason.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // The builder turns the customer values into parameters.
                if (GlobalHelper.InsertOfRetrieveInfo(cust, ref sql, ref lsqlp, ref msg))
                {
                    // A single INSERT without an explicit transaction.
                    if (DBHelper.ExecuteNonQuery(sql, lsqlp.ToArray()))
                    {
                        return new W83ResultInfo()
                        {
                            State = true,
                            Message = "添加成功！"
                        };
                    }
                    else
                    {
                        // A false return gives the fixed add-failed message.
                        return new W83ResultInfo()
                        {
                            State = false,
                            Message = "添加失败！"
                        };
                    }

                }
                else
                {
                    // The builder's refusal reason is returned.
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // A duplicate key is matched by the localised fragment and returned without
                // logging.
                if (ex.Message.Contains("中插入重复键"))
                {
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = "要添加的数据已存在（主键冲突）;"
                    };
                }
                else
                {
                    // Other exceptions are logged and answered with the generic customer-add
                    // failure.
                    LogUtility.WriteErrorLog("添加客户信息失败，错误信息：" + ex.Message);
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = "添加客户信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                    };
                }

            }
        }

        /// <summary>
        /// Reads wholesale sheets that match the conditions, each with its detail lines, and
        /// returns them as JSON bytes, compressed on request.
        /// </summary>
        public static W83ResultByteInfo GetCustWholeSaleSheetInfo(bool isCompress, List<Conditions> where)
        {
            try
            {
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // Same swapped pairing as the purchase-sheet reader: msg receives the SQL and sql
                // receives the error text.
                if (GlobalHelper.GetSelectSqlOfAttribute(new W83WholeSaleSheetMaster(), ref msg, where, ref lsqlp, ref sql))
                {
                    // One entry per master row, each with its own details list.
                    List<W83WholeSaleSheet> results = new List<W83WholeSaleSheet>();
                    // msg is the generated master SELECT here.
                    DataSet ds = DBHelper.ExecuteDataSet(msg, lsqlp.ToArray());
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            W83WholeSaleSheet sheet = new W83WholeSaleSheet();
                            // The master is mapped first because its SheetNo filters the detail
                            // query.
                            sheet.Master = (W83WholeSaleSheetMaster)GlobalHelper.SetVal(new W83WholeSaleSheetMaster(), dr);
                            // An empty list is set before the lookup, so a sheet without lines
                            // still serialises with an empty array.
                            sheet.Details = new List<W83WholeSaleSheetDetail>();
                            // A new list for each row so the detail query gets only its own
                            // SheetNo parameter.
                            lsqlp = new List<SqlParameter>();
                            if (GlobalHelper.GetSelectSqlOfAttribute(new W83WholeSaleSheetDetail(), ref msg,
                                new List<Conditions>() { new Conditions() { AttributeName = "SheetNo", Relation = Relation.AND, Symbols = ConditionSymbols.EqualSign, Value = sheet.Master.SheetNo } }, ref lsqlp, ref sql))
                            {
                                // msg holds the detail SELECT for this sheet at this point.
                                DataSet ds1 = DBHelper.ExecuteDataSet(msg, lsqlp.ToArray());
                                if (ds1 != null && ds1.Tables.Count > 0)
                                {
                                    foreach (DataRow dr1 in ds1.Tables[0].Rows)
                                    {
                                        // Detail rows are mapped in the order the query returned
                                        // them.
                                        sheet.Details.Add((W83WholeSaleSheetDetail)GlobalHelper.SetVal(new W83WholeSaleSheetDetail(), dr1));
                                    }
                                }
                            }
                            else
                            {
                                // sql holds the builder's error text under the swapped pairing.
                                return new W83ResultByteInfo()
                                {
                                    State = false,
                                    Message = sql
                                };
                            }
                            // Each sheet is added after its details have been loaded.
                            results.Add(sheet);
                        }
                    }
                    // Compression, when requested, covers the whole nested list.
                    if (!isCompress)
                    {
                        // UTF-8 JSON bytes of the sheet list.
                        var buff = Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(results));
                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }
                    else
                    {
                        // The nested JSON is compressed as one payload.
                        var buff = JsonTools.Compression(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(results)), System.IO.Compression.CompressionMode.Compress);

                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }

                }
                else
                {
                    // The failure text comes from sql because of the swapped arguments above.
                    return new W83ResultByteInfo()
                    {
                        State = false,
                        Message = sql
                    };
                }

            }
            catch (Exception ex)
            {
                // Logs the exception text and returns the generic sheet read failure.
                LogUtility.WriteErrorLog("获取单据信息失败，错误信息：" + ex.Message);
                return new W83ResultByteInfo()
                {
                    State = false,
                    Message = "获取单剧信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }

        /// <summary>
        /// Same flow as the purchase-sheet insert, but for wholesale sheets: master and details in
        /// one transaction, approval as a later update of co_salesheet, and a number generated here
        /// that overrides the caller's.
        /// </summary>
        public static W83ResultInfo InsertCustWholeSaleSheetInfo(W83WholeSaleSheet sheet, string sheetType)
        {
            try
            {
                // outsql receives the builder's refusal text for the master or for whichever
                // detail failed.
                string outsql = "";
                // The connection is disposed at the end of the block, taking the uncommitted
                // transaction with it on any early return.
                using (var con = DBHelper.GetConnection())
                {
                    // The connection must be open before BeginTransaction.
                    con.Open();
                    // The master, the details and the optional approval all run on this
                    // transaction.
                    var trans = con.BeginTransaction();
                    // Reused for the master INSERT and then each detail INSERT.
                    string sql = "";
                    // Shared across inserts and cleared before each detail.
                    List<SqlParameter> lsqlp = new List<SqlParameter>();
                    // The number depends on the caller's sheetType and the master's BranchNo.
                    W83ResultInfo resultInfo = GlobalHelper.GetSheetNo(sheetType, sheet.Master.BranchNo);
                    // A failed number lookup does not stop processing. resultInfo.Result is still
                    // read on the next line.
                    if (!resultInfo.State)
                    {
                        var json = JsonTools.JavaObjectToJson(resultInfo);
                    }
                    // A null Result throws here, and the catch returns the generic sheet-add
                    // failure.
                    sheet.Master.SheetNo = resultInfo.Result.ToString();
                    var temp = sheet.Master.ApproveFlag;
                    // The master is always inserted unapproved. temp keeps the caller's request
                    // for the update after the details.
                    if (temp)
                    {
                        sheet.Master.ApproveFlag = false;
                    }
                    // If the master INSERT cannot be built, nothing has been written and outsql is
                    // returned.
                    if (GlobalHelper.InsertOfRetrieveInfo(sheet.Master, ref sql, ref lsqlp, ref outsql))
                    {
                        // A return before Commit leaves the transaction open, and the using block
                        // then discards everything written so far.
                        if (!DBHelper.ExecuteNonQuery(trans, sql, lsqlp.ToArray()))
                        {
                            // A failed master insert stops before any detail.
                            return new W83ResultInfo()
                            {
                                State = false,
                                Message = "添加失败！"
                            };
                        }
                        else
                        {
                            // A null Details list throws here, and the catch reports the generic
                            // failure.
                            foreach (W83WholeSaleSheetDetail detail in sheet.Details)
                            {
                                // The shared parameter list is cleared before each detail's insert
                                // is built.
                                lsqlp.Clear();
                                // Each detail is stamped with the generated number, overriding
                                // whatever the caller sent.
                                detail.SheetNo = resultInfo.Result.ToString();
                                // Built per detail after the number is stamped.
                                if (GlobalHelper.InsertOfRetrieveInfo(detail, ref sql, ref lsqlp, ref outsql))
                                {
                                    // Each detail is written on the shared transaction.
                                    if (!DBHelper.ExecuteNonQuery(trans, sql, lsqlp.ToArray()))
                                    {
                                        // A failed detail abandons the whole sheet, since Commit
                                        // is skipped.
                                        return new W83ResultInfo()
                                        {
                                            State = false,
                                            Message = "添加失败！"
                                        };
                                    }
                                }
                                else
                                {
                                    // A builder refusal for a detail returns its reason and
                                    // abandons the sheet.
                                    return new W83ResultInfo()
                                    {
                                        State = false,
                                        Message = outsql
                                    };
                                }
                            }

                            if (temp)
                            {
                                // Same approval update as purchase sheets: approver '1001', and
                                // work_date keeps its date with the current time of day.
                                if (!DBHelper.ExecuteNonQuery(trans, "update co_salesheet set  approve_flag='1',approve_id='1001', oper_date=getdate(), work_date = convert(char(10), work_date, 120) + substring(convert(varchar, getdate(), 121), 11, 14) where sheet_no=@sheet_no", new SqlParameter[] { new SqlParameter("@sheet_no", sheet.Master.SheetNo) }))
                                {
                                    // A failed approval also abandons the master and the details.
                                    return new W83ResultInfo()
                                    {
                                        State = false,
                                        Message = "审核单据失败！"
                                    };
                                }
                            }
                            // Reached only after every write succeeded. Unlike the purchase
                            // insert, the generated number is never returned.
                            trans.Commit();
                            // Success carries no Result, so the caller never receives the
                            // generated number from this method.
                            return new W83ResultInfo()
                            {
                                State = true,
                                Message = "添加成功！"
                            };
                        }

                    }
                    else
                    {
                        // Reached when the master INSERT could not be built.
                        return new W83ResultInfo()
                        {
                            State = false,
                            Message = outsql
                        };
                    }
                }

            }
            catch (Exception ex)
            {
                // A duplicate key anywhere in the transaction returns the dedicated message, and
                // nothing is kept.
                if (ex.Message.Contains("中插入重复键"))
                {
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = "要添加的数据已存在（主键冲突）;"
                    };
                }
                else
                {
                    // Other exceptions are logged with the sheet-add wording.
                    LogUtility.WriteErrorLog("添加单据信息失败，错误信息：" + ex.Message);
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = "添加单据信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                    };
                }

            }
        }

        /// <summary>
        /// 直接添加订单
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="sheetType"></param>
        /// <returns></returns>
        public static W83ResultInfo InsertCustWholeSaleOrder(W83WholeSaleOrder sheet, string sheetType)
        {
            try
            {
                // outsql carries the builder's refusal text for the master or for a detail.
                string outsql = "";
                // The connection is disposed at the block's end, discarding the transaction unless
                // Commit ran.
                using (var con = DBHelper.GetConnection())
                {
                    // Opened before the transaction starts.
                    con.Open();
                    // The master, every detail and the optional approval share this transaction.
                    var trans = con.BeginTransaction();
                    // Reused for each INSERT in turn.
                    string sql = "";
                    // Shared by all inserts and cleared before each detail.
                    List<SqlParameter> lsqlp = new List<SqlParameter>();
                    // The number comes from the given sheet type and the master's branch, and
                    // replaces the caller's SheetNo.
                    W83ResultInfo resultInfo = GlobalHelper.GetSheetNo(sheetType, sheet.Master.BranchNo);
                    // A failed number lookup only serialises resultInfo into an unused local, and
                    // processing continues.
                    if (!resultInfo.State)
                    {
                        var json = JsonTools.JavaObjectToJson(resultInfo);
                    }
                    // A null Result throws at ToString, and the catch reports it.
                    sheet.Master.SheetNo = resultInfo.Result.ToString();
                    // These master fields are forced whatever the caller sent: SaleType "1",
                    // SaleWay "A", TransNo "S", with HastenType and ApproveId cleared to null.
                    sheet.Master.SaleType = "1";
                    sheet.Master.SaleWay = "A";
                    sheet.Master.HastenType = null;
                    sheet.Master.TransNo = "S";
                    // ApproveId is cleared because the optional approval update below writes its
                    // own approver.
                    sheet.Master.ApproveId = null;
                    // As in the other sheet inserts, the master goes in unapproved and approval is
                    // applied after the details.
                    var temp = sheet.Master.ApproveFlag;
                    if (temp)
                    {
                        sheet.Master.ApproveFlag = false;
                    }
                    // The master INSERT is built after the forced fields are set, so they are the
                    // values stored.
                    if (GlobalHelper.InsertOfRetrieveInfo(sheet.Master, ref sql, ref lsqlp, ref outsql))
                    {
                        // A failed master insert stops before any detail.
                        if (!DBHelper.ExecuteNonQuery(trans, sql, lsqlp.ToArray()))
                        {
                            return new W83ResultInfo()
                            {
                                State = false,
                                Message = "添加失败！"
                            };
                        }
                        else
                        {
                            // Detail line numbers are assigned here from 1 in list order, so line
                            // numbers sent by the caller are ignored. For example, three details
                            // become lines 1, 2 and 3.
                            var lineCount = 1;
                            // A null Details list throws here, and the catch reports the generic
                            // failure.
                            foreach (W83WholeSaleOrderDetail detail in sheet.Details)
                            {
                                // Cleared so each detail's INSERT carries only its own parameters.
                                lsqlp.Clear();
                                // Every detail takes the generated sheet number.
                                detail.SheetNo = resultInfo.Result.ToString();
                                detail.LineNo = lineCount;
                                lineCount++;
                                // Built after SheetNo and LineNo are set, so both reach the stored
                                // row.
                                if (GlobalHelper.InsertOfRetrieveInfo(detail, ref sql, ref lsqlp, ref outsql))
                                {
                                    // Any failed detail returns before Commit, and disposing the
                                    // connection drops the master and the earlier lines.
                                    if (!DBHelper.ExecuteNonQuery(trans, sql, lsqlp.ToArray()))
                                    {
                                        return new W83ResultInfo()
                                        {
                                            State = false,
                                            Message = "添加失败！"
                                        };
                                    }
                                }
                                else
                                {
                                    // A builder refusal for a detail returns its reason and
                                    // abandons the order.
                                    return new W83ResultInfo()
                                    {
                                        State = false,
                                        Message = outsql
                                    };
                                }
                            }

                            if (temp)
                            {
                                // Approval sets approver '1001' on co_order_master and moves
                                // work_date to the current time of day on its own date.
                                if (!DBHelper.ExecuteNonQuery(trans, "update co_order_master set  approve_flag='1',approve_id='1001', oper_date=getdate(), work_date = convert(char(10), work_date, 120) + substring(convert(varchar, getdate(), 121), 11, 14) where sheet_no=@sheet_no", new SqlParameter[] { new SqlParameter("@sheet_no", sheet.Master.SheetNo) }))
                                {
                                    // A failed approval update abandons the master and the details
                                    // as well.
                                    return new W83ResultInfo()
                                    {
                                        State = false,
                                        Message = "审核单据失败！"
                                    };
                                }
                            }
                            // Reached only when every write above succeeded.
                            trans.Commit();
                            // The generated number is not returned to the caller.
                            return new W83ResultInfo()
                            {
                                State = true,
                                Message = "添加成功！"
                            };
                        }

                    }
                    else
                    {
                        // Reached when the master INSERT could not be built, before anything was
                        // written.
                        return new W83ResultInfo()
                        {
                            State = false,
                            Message = outsql
                        };
                    }
                }

            }
            catch (Exception ex)
            {
                // A duplicate key on any row returns the dedicated message, and nothing is kept.
                if (ex.Message.Contains("中插入重复键"))
                {
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = "要添加的数据已存在（主键冲突）;"
                    };
                }
                else
                {
                    // Other exceptions are logged with the sheet-add wording.
                    LogUtility.WriteErrorLog("添加单据信息失败，错误信息：" + ex.Message);
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = "添加单据信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                    };
                }
            }
        }

        /// <summary>
        /// Reads bulk-purchase sheets that match the conditions, each with its detail lines, and
        /// returns them as JSON bytes, compressed on request. Pay records are not loaded here.
        /// </summary>
        public static W83ResultByteInfo GetBigBuySheetInfo(bool isCompress, List<Conditions> where)
        {
            try
            {
                // Under the swapped pairing, msg will hold SQL and sql error text.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // Same swapped pairing: msg gets the SELECT and sql gets any error text.
                if (GlobalHelper.GetSelectSqlOfAttribute(new W83BigBuySheetMaster(), ref msg, where, ref lsqlp, ref sql))
                {
                    // One entry per bulk-purchase master, each with its own details.
                    List<W83BigBuySheet> results = new List<W83BigBuySheet>();
                    // msg is the master SELECT here.
                    DataSet ds = DBHelper.ExecuteDataSet(msg, lsqlp.ToArray());
                    // A missing table leaves the list empty, and success is still reported.
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            W83BigBuySheet sheet = new W83BigBuySheet();
                            // The master is mapped first so its SheetNo can filter the detail
                            // query.
                            sheet.Master = (W83BigBuySheetMaster)GlobalHelper.SetVal(new W83BigBuySheetMaster(), dr);
                            // An empty list is set first, so a sheet without lines serialises with
                            // an empty array.
                            sheet.Details = new List<W83BigBuySheetDetail>();
                            // Reset for each master row so the detail query carries only this
                            // sheet's SheetNo parameter.
                            lsqlp = new List<SqlParameter>();
                            if (GlobalHelper.GetSelectSqlOfAttribute(new W83BigBuySheetDetail(), ref msg,
                                new List<Conditions>() { new Conditions() { AttributeName = "SheetNo", Relation = Relation.AND, Symbols = ConditionSymbols.EqualSign, Value = sheet.Master.SheetNo } }, ref lsqlp, ref sql))
                            {
                                // msg now holds the detail SELECT for this one sheet.
                                DataSet ds1 = DBHelper.ExecuteDataSet(msg, lsqlp.ToArray());
                                if (ds1 != null && ds1.Tables.Count > 0)
                                {
                                    foreach (DataRow dr1 in ds1.Tables[0].Rows)
                                    {
                                        // Detail rows are mapped in the order returned.
                                        sheet.Details.Add((W83BigBuySheetDetail)GlobalHelper.SetVal(new W83BigBuySheetDetail(), dr1));
                                    }
                                }
                            }
                            else
                            {
                                // sql is the error text under the swapped pairing.
                                return new W83ResultByteInfo()
                                {
                                    State = false,
                                    Message = sql
                                };
                            }
                            // Each sheet is added after its details are loaded.
                            results.Add(sheet);
                        }
                    }
                    // Compression, when requested, applies to the whole nested list.
                    if (!isCompress)
                    {
                        // UTF-8 JSON bytes of the sheet list.
                        var buff = Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(results));
                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }
                    else
                    {
                        // The nested JSON is compressed as one payload.
                        var buff = JsonTools.Compression(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(results)), System.IO.Compression.CompressionMode.Compress);

                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }

                }
                else
                {
                    // The failure message is read from sql because of the swapped pairing.
                    return new W83ResultByteInfo()
                    {
                        State = false,
                        Message = sql
                    };
                }

            }
            catch (Exception ex)
            {
                // Logs the exception text and returns the generic bulk-purchase read failure.
                LogUtility.WriteErrorLog("获取大宗购物单信息失败，错误信息：" + ex.Message);
                return new W83ResultByteInfo()
                {
                    State = false,
                    Message = "获取大宗购物单信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }

        /// <summary>
        /// Inserts a bulk-purchase sheet (type "BS") with details and pay records in one
        /// transaction. When approved, it also writes retail sale flows and pay flows built from
        /// those lines in the same transaction, so the sheet and its retail records are committed
        /// together or not at all.
        /// </summary>
        public static W83ResultInfo InsertBigBuySheetInfo(W83BigBuySheet sheet)
        {
            try
            {
                // outsql collects the builder's refusal text, and later InsertSalePayFlow's
                // message, for whichever step failed.
                string outsql = "";
                // Disposing the connection at the block's end discards the transaction unless
                // Commit has run.
                using (var con = DBHelper.GetConnection())
                {
                    // The connection must be open before the transaction begins.
                    con.Open();
                    // The master, details, pay records, approval and retail flows all share this
                    // transaction.
                    var trans = con.BeginTransaction();
                    // Reused for every INSERT built below.
                    string sql = "";
                    // Shared by all inserts and cleared before each detail and each pay record.
                    List<SqlParameter> lsqlp = new List<SqlParameter>();
                    // The sheet type is fixed at "BS", so no caller-supplied type is used.
                    W83ResultInfo resultInfo = GlobalHelper.GetSheetNo("BS", sheet.Master.BranchNo);
                    // A failed number lookup is not acted on. resultInfo.Result is still used
                    // below.
                    if (!resultInfo.State)
                    {
                        // A failed number lookup only serialises resultInfo into an unused local,
                        // and processing continues.
                        var json = JsonTools.JavaObjectToJson(resultInfo);
                    }
                    // The number is fetched and stamped before the validation below, so a call
                    // refused for missing details or pay records has still called GetSheetNo.
                    sheet.Master.SheetNo = resultInfo.Result.ToString();
                    // temp keeps the caller's approval request, because the master flag is cleared
                    // before insert.
                    var temp = sheet.Master.ApproveFlag;
                    // An approved upload must bring at least one pay record and a receiver id,
                    // because approval writes pay flows and InsertSalePayFlow refuses an empty pay
                    // list.
                    if (temp)
                    {
                        if (sheet.PayRecords == null || sheet.PayRecords.Count == 0 || string.IsNullOrEmpty(sheet.Master.RecieverID))
                        {
                            // The refusal happens before any write, so nothing needs discarding.
                            return new W83ResultInfo()
                            {
                                State = false,
                                Message = "上传已审核状态的单据时付款记录和收款员不能为空。"
                            };
                        }
                    }
                    // Details are required in every case. Without them an approved sheet would
                    // have no sale flows, and InsertSalePayFlow rejects an empty sale list.
                    if (sheet.Details == null || sheet.Details.Count == 0)
                    {
                        // Returned before the master insert, so nothing has been written.
                        return new W83ResultInfo()
                        {
                            State = false,
                            Message = "单据明细不能为空。"
                        };
                    }

                    // Sale flows for retail, built one per detail when approved.
                    List<W83SaleFlow> saleflows = null;
                    // Pay flows for retail, built one per pay record when approved.
                    List<W83PayFlow> payFlows = null;
                    // The flow lists exist only for approved uploads. For unapproved ones they
                    // stay null and are never touched, because every use is guarded by temp.
                    if (temp)
                    {
                        saleflows = new List<W83SaleFlow>();
                        payFlows = new List<W83PayFlow>();
                    }

                    // The master is always stored unapproved. Approval is a later update in the
                    // same transaction.
                    sheet.Master.ApproveFlag = false;
                    // The master INSERT is built after the approval flag is cleared.
                    if (GlobalHelper.InsertOfRetrieveInfo(sheet.Master, ref sql, ref lsqlp, ref outsql))
                    {
                        // flowid numbers the sale flows from 1 in detail order. For example, three
                        // details give FlowID 1, 2 and 3.
                        var flowid = 0;
                        // A failed master insert stops before any detail or pay record.
                        if (!DBHelper.ExecuteNonQuery(trans, sql, lsqlp.ToArray()))
                        {
                            // Nothing is kept because Commit is never reached.
                            return new W83ResultInfo()
                            {
                                State = false,
                                Message = "添加失败！"
                            };
                        }
                        else
                        {
                            // Details are known to be non-empty here, because of the check above.
                            foreach (W83BigBuySheetDetail detail in sheet.Details)
                            {
                                // Sale flows are collected only for approved uploads, while the
                                // detail insert below runs in every case.
                                if (temp)
                                {
                                    // For an unapproved sheet flowid stays 0 through this loop,
                                    // and it is reset before the pay loop either way.
                                    flowid++;
                                    // Sale flows use the sheet number as FlowNo and the fixed
                                    // counter and salesman code "9999", so retail records can be
                                    // traced back to the sheet.
                                    saleflows.Add(new W83SaleFlow
                                    {
                                        BranchNo = sheet.Master.BranchNo,
                                        FlowID = flowid,
                                        CounterNo = "9999",
                                        FlowNo = resultInfo.Result.ToString(),
                                        ItemNo = detail.ItemNo,
                                        OperID = sheet.Master.OperID,
                                        OperDate = sheet.Master.OrderDate,
                                        SaleAmt = detail.SaleMoney,
                                        SalePrice = detail.RealPrice,
                                        SourcePrice = string.IsNullOrEmpty(sheet.Master.VipCard) ? detail.SalePrice : detail.VipPrice,//非会员原价取值：商品档案的零售价；会员时，原价取值：该商品会员价。
                                        SaleMan = "9999",
                                        SaleQty = detail.BuyQty,
                                        SaleWay = sheet.Master.SaleWay,
                                    });
                                }
                                // Cleared so this detail's INSERT carries only its own parameters.
                                lsqlp.Clear();
                                // Every detail takes the generated number.
                                detail.SheetNo = resultInfo.Result.ToString();
                                // Built after SheetNo is stamped.
                                if (GlobalHelper.InsertOfRetrieveInfo(detail, ref sql, ref lsqlp, ref outsql))
                                {
                                    // Each detail is written on the shared transaction.
                                    if (!DBHelper.ExecuteNonQuery(trans, sql, lsqlp.ToArray()))
                                    {
                                        // A failed detail abandons the sheet and any pay data
                                        // still to come.
                                        return new W83ResultInfo()
                                        {
                                            State = false,
                                            Message = "添加失败！"
                                        };
                                    }
                                }
                                else
                                {
                                    // A builder refusal for a detail returns its reason and
                                    // abandons the sheet.
                                    return new W83ResultInfo()
                                    {
                                        State = false,
                                        Message = outsql
                                    };
                                }
                            }
                            // Numbering restarts for pay records, so their FlowID and lineNo also
                            // run from 1. Two pay records become 1 and 2 whatever the detail count
                            // was.
                            flowid = 0;
                            // The guard checks Details.Count, which is already known to be above
                            // zero, so in practice only a null PayRecords skips this block.
                            if (sheet.PayRecords != null && sheet.Details.Count > 0)
                            {
                                foreach (W83BigBuySheetPayRecord payrecord in sheet.PayRecords)
                                {
                                    // Incremented for every pay record, approved or not, because
                                    // it also numbers the stored lineNo.
                                    flowid++;
                                    // Pay flows are built only for approved uploads. The pay
                                    // record itself is stored either way.
                                    if (temp)
                                    {
                                        // ShiftDate is the order date cut to its day. The
                                        // format-then-parse step drops the time part.
                                        payFlows.Add(new W83PayFlow
                                        {
                                            BranchNo = sheet.Master.BranchNo,
                                            FlowID = flowid,
                                            CounterNo = "9999",
                                            FlowNo = resultInfo.Result.ToString(),
                                            CoinNo = payrecord.CoinNo,
                                            OperID = sheet.Master.OperID,
                                            OperDate = sheet.Master.OrderDate,
                                            SaleAmt = payrecord.SaleAmount,
                                            CoinRate = payrecord.CoinRate,
                                            VipNo = sheet.Master.VipCard,
                                            PayWay = payrecord.PayWay,
                                            CardNo = payrecord.CardNo,
                                            PayAmt = payrecord.PayAmount,
                                            SaleMan = "9999",
                                            SaleWay = sheet.Master.SaleWay,
                                            ShiftDate = DateTime.Parse(sheet.Master.OrderDate.ToString("yyyy-MM-dd"))
                                        });
                                    }
                                    // Cleared so this pay record's INSERT carries only its own
                                    // parameters.
                                    lsqlp.Clear();
                                    // Pay records take the generated number, like the details.
                                    payrecord.SheetNo = resultInfo.Result.ToString();
                                    // The stored pay record line number equals its pay flow's
                                    // FlowID, which keeps the sheet's pay lines and the retail pay
                                    // flows aligned one to one.
                                    payrecord.lineNo = flowid;
                                    // Built after SheetNo and lineNo are set.
                                    if (GlobalHelper.InsertOfRetrieveInfo(payrecord, ref sql, ref lsqlp, ref outsql))
                                    {
                                        // Each pay record is written on the shared transaction.
                                        if (!DBHelper.ExecuteNonQuery(trans, sql, lsqlp.ToArray()))
                                        {
                                            // A failed pay record abandons the whole sheet.
                                            return new W83ResultInfo()
                                            {
                                                State = false,
                                                Message = "添加失败！"
                                            };
                                        }
                                    }
                                    else
                                    {
                                        // A builder refusal for a pay record returns its reason
                                        // and abandons the sheet.
                                        return new W83ResultInfo()
                                        {
                                            State = false,
                                            Message = outsql
                                        };
                                    }
                                }
                            }

                            // Approval and the retail flows run only when the caller sent the
                            // sheet as approved.
                            if (temp)
                            {
                                // Approval here does not touch work_date, unlike the purchase and
                                // wholesale updates.
                                if (!DBHelper.ExecuteNonQuery(trans, "update  co_big_buy_sheet_master set  approve_flag='1',approve_id='1001', oper_date=getdate() where sheet_no=@sheet_no", new SqlParameter[] { new SqlParameter("@sheet_no", sheet.Master.SheetNo) }))
                                {
                                    // A failed approval discards the master, the details and the
                                    // pay records too.
                                    return new W83ResultInfo()
                                    {
                                        State = false,
                                        Message = "审核单据失败!"
                                    };
                                }
                                // The retail flows are written on the same transaction as the
                                // sheet. A failure here returns before Commit, so the sheet,
                                // details, pay records and approval are all discarded with it.
                                if (!InsertSalePayFlow(ref outsql, saleflows, payFlows, trans))
                                {

                                    // outsql holds InsertSalePayFlow's message, either the
                                    // builder's reason or one of its fixed failure texts.
                                    return new W83ResultInfo()
                                    {
                                        State = false,
                                        Message = outsql
                                    };
                                }
                            }

                            // Commit is the only point where anything from this call becomes
                            // permanent.
                            trans.Commit();
                            // Success carries no Result, so the generated number is not returned.
                            return new W83ResultInfo()
                            {
                                State = true,
                                Message = "添加成功！"
                            };
                        }

                    }
                    else
                    {
                        // Reached when the master INSERT could not be built, before any write.
                        return new W83ResultInfo()
                        {
                            State = false,
                            Message = outsql
                        };
                    }
                }

            }
            catch (Exception ex)
            {
                // A duplicate key anywhere in the transaction returns the dedicated message, and
                // nothing is kept.
                if (ex.Message.Contains("中插入重复键"))
                {
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = "要添加的数据已存在（主键冲突）;"
                    };
                }
                else
                {
                    // Other exceptions are logged with the bulk-purchase add wording.
                    LogUtility.WriteErrorLog("添加大宗购物单信息失败，错误信息：" + ex.Message);
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = "添加大宗购物单信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                    };
                }
            }

        }

        /// <summary>
        /// Adds pay records to a bulk-purchase sheet that already exists, under the SheetNo the
        /// caller supplies. Nothing checks here that the master row exists. When approved, it marks
        /// the master approved and writes the pay flows built from the records, but no sale flows.
        /// </summary>
        public static W83ResultInfo InsertBigBuySheetPayRecordsInfo(W83BigBuySheet sheet)
        {
            try
            {
                // outsql holds the builder's reason for whichever pay record or pay flow could not
                // be built.
                string outsql = "";
                // Disposing the connection at the block's end discards the transaction unless
                // Commit has run.
                using (var con = DBHelper.GetConnection())
                {
                    // The connection must be open before the transaction begins.
                    con.Open();
                    // The pay records, the approval update and the pay flows share this
                    // transaction.
                    var trans = con.BeginTransaction();
                    // Reused for each INSERT below.
                    string sql = "";
                    // Shared by all inserts and cleared before each one.
                    List<SqlParameter> lsqlp = new List<SqlParameter>();

                    // The sheet number is required because it is the only link from the new pay
                    // records to their master.
                    if (string.IsNullOrEmpty(sheet.Master.SheetNo))
                    {
                        // Returned before any write.
                        return new W83ResultInfo
                        {
                            State = false,
                            Message = "上传单据付款记录时，单头单号不允许为空。"
                        };
                    }

                    // temp holds the caller's approval request, which decides whether approval and
                    // pay flows run.
                    var temp = sheet.Master.ApproveFlag;
                    // Approval requires pay records and a receiver id, the same rule as the full
                    // insert.
                    if (temp)
                    {
                        if (sheet.PayRecords == null || sheet.PayRecords.Count == 0 || string.IsNullOrEmpty(sheet.Master.RecieverID))
                        {
                            // Returned before any write, so nothing needs discarding.
                            return new W83ResultInfo()
                            {
                                State = false,
                                Message = "上传已审核状态的单据时付款记录和收款员不能为空。"
                            };
                        }
                    }

                    // Pay flows exist only for approved uploads, and every use below is guarded by
                    // temp.
                    List<W83PayFlow> payFlows = null;
                    if (temp)
                    {
                        // Filled alongside the stored pay records, one flow per record.
                        payFlows = new List<W83PayFlow>();
                    }

                    // Line numbers start at 1 for this call. Pay records already stored under the
                    // same sheet are not counted, so a second call again starts at 1.
                    var flowid = 0;
                    // Only a null PayRecords list skips this block.
                    if (sheet.PayRecords != null)
                    {
                        foreach (W83BigBuySheetPayRecord payrecord in sheet.PayRecords)
                        {
                            // Counts every pay record, approved or not, because it also supplies
                            // lineNo.
                            flowid++;
                            if (temp)
                            {
                                // Each pay flow takes FlowNo from the caller's SheetNo and the
                                // fixed counter and salesman code "9999". ShiftDate is the order
                                // date cut to its day.
                                payFlows.Add(new W83PayFlow
                                {
                                    BranchNo = sheet.Master.BranchNo,
                                    FlowID = flowid,
                                    CounterNo = "9999",
                                    FlowNo = sheet.Master.SheetNo,
                                    CoinNo = payrecord.CoinNo,
                                    OperID = sheet.Master.OperID,
                                    OperDate = sheet.Master.OrderDate,
                                    SaleAmt = payrecord.SaleAmount,
                                    CoinRate = payrecord.CoinRate,
                                    VipNo = sheet.Master.VipCard,
                                    PayWay = payrecord.PayWay,
                                    CardNo = payrecord.CardNo,
                                    PayAmt = payrecord.PayAmount,
                                    SaleMan = "9999",
                                    SaleWay = sheet.Master.SaleWay,
                                    ShiftDate = DateTime.Parse(sheet.Master.OrderDate.ToString("yyyy-MM-dd"))
                                });
                            }
                            // Cleared so this record's INSERT carries only its own parameters.
                            lsqlp.Clear();
                            // Records take the caller's SheetNo, not a generated one, and
                            // GetSheetNo is never called in this method.
                            payrecord.SheetNo = sheet.Master.SheetNo;
                            // lineNo matches the record's pay flow FlowID, one to one.
                            payrecord.lineNo = flowid;
                            // Built after SheetNo and lineNo are set.
                            if (GlobalHelper.InsertOfRetrieveInfo(payrecord, ref sql, ref lsqlp, ref outsql))
                            {
                                // Each record is written on the shared transaction.
                                if (!DBHelper.ExecuteNonQuery(trans, sql, lsqlp.ToArray()))
                                {
                                    // A failed record abandons every record already written in
                                    // this call.
                                    return new W83ResultInfo()
                                    {
                                        State = false,
                                        Message = "添加失败！"
                                    };
                                }
                            }
                            else
                            {
                                // A builder refusal returns its reason and abandons the call's
                                // records.
                                return new W83ResultInfo()
                                {
                                    State = false,
                                    Message = outsql
                                };
                            }
                        }
                    }

                    // Approval and pay flows run only for an approved upload.
                    if (temp)
                    {
                        // Approval here changes only the approve fields and oper_date on the
                        // master.
                        if (!DBHelper.ExecuteNonQuery(trans, "update  co_big_buy_sheet_master set  approve_flag='1',approve_id='1001', oper_date=getdate() where sheet_no=@sheet_no", new SqlParameter[] { new SqlParameter("@sheet_no", sheet.Master.SheetNo) }))
                        {
                            // A failed approval also discards the pay records written above.
                            return new W83ResultInfo()
                            {
                                State = false,
                                Message = "审核单据失败!"
                            };
                        }
                        // Pay flows are written inline rather than through InsertSalePayFlow,
                        // which would refuse the empty sale-flow list this method has.
                        foreach (var payFlow in payFlows)
                        {
                            // Cleared so each pay flow's INSERT carries only its own parameters.
                            lsqlp.Clear();
                            // A builder refusal for a pay flow returns its reason and discards
                            // everything in this call.
                            if (!GlobalHelper.InsertOfRetrieveInfo(payFlow, ref sql, ref lsqlp, ref outsql))
                            {
                                return new W83ResultInfo()
                                {
                                    State = false,
                                    Message = outsql
                                };
                            }
                            // Each pay flow is written on the shared transaction.
                            if (!DBHelper.ExecuteNonQuery(trans, sql, lsqlp.ToArray()))
                            {
                                // A failed pay flow insert discards the approval and the pay
                                // records as well.
                                return new W83ResultInfo()
                                {
                                    State = false,
                                    Message = "添加零售收银信息失败！"
                                };
                            }
                        }
                    }
                    // Commit is reached only if every pay record, the optional approval and its
                    // pay flows succeeded. Earlier returns leave the transaction to be discarded
                    // with the connection.
                    trans.Commit();
                    // Reached only when every step above succeeded. The message does not
                    // distinguish approved from unapproved uploads.
                    return new W83ResultInfo()
                    {
                        State = true,
                        Message = "添加成功！"
                    };
                }

            }
            catch (Exception ex)
            {
                // A duplicate key on any row returns the dedicated message, and nothing is kept.
                if (ex.Message.Contains("中插入重复键"))
                {
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = "要添加的数据已存在（主键冲突）;"
                    };
                }
                else
                {
                    // Other exceptions are logged with the bulk-purchase payment wording.
                    LogUtility.WriteErrorLog("添加大宗购物单付款信息失败，错误信息：" + ex.Message);
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = "添加大宗购物付款单信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                    };
                }
            }

        }

        /// <summary>
        /// Writes sale flows and then pay flows on the caller's transaction and never commits. The
        /// caller decides whether to commit. Both lists must be non-empty. On failure, msg receives
        /// either the builder's error text or one of the fixed messages set here.
        /// </summary>
        private static bool InsertSalePayFlow(ref string msg, List<W83SaleFlow> saleflows, List<W83PayFlow> payflows, SqlTransaction trans)
        {
            try
            {
                // Without a transaction the writes would not be tied to the caller's other work,
                // so null is refused up front.
                if (trans == null)
                {
                    // msg is set so the caller can return it as the failure reason.
                    msg = "事务不能为空";
                    return false;
                }
                // An empty list on either side is rejected, so a call never writes sales without
                // payments or payments without sales.
                if (saleflows == null || saleflows.Count == 0 || payflows == null || payflows.Count == 0)
                {
                    // msg asks for both kinds of flow records.
                    msg = "请传入收银流水记录和销售流水记录";
                    return false;
                }

                // Reused for each flow INSERT in turn.
                string sql = "";
                // Cleared before each row so parameters do not build up across inserts.
                var lsqlp = new List<SqlParameter>();
                // All sale flows are written before any pay flow.
                foreach (var item in saleflows)
                {
                    // The parameter list is reused across rows and cleared so each insert sees
                    // only its own parameters.
                    lsqlp.Clear();
                    // On a builder refusal, msg already holds the builder's reason, which the
                    // caller returns.
                    if (!GlobalHelper.InsertOfRetrieveInfo(item, ref sql, ref lsqlp, ref msg))
                    {
                        return false;
                    }
                    else
                    {
                        // Each sale flow goes through the caller's transaction, so nothing is kept
                        // until the caller commits.
                        if (!DBHelper.ExecuteNonQuery(trans, sql, lsqlp.ToArray()))
                        {
                            // A fixed message replaces any earlier text in msg.
                            msg = "添加零售商品销售信息失败！";
                            return false;
                        }
                    }
                }

                // Pay flows are written only after every sale flow has succeeded.
                foreach (var item in payflows)
                {
                    lsqlp.Clear();
                    // A builder refusal leaves its reason in msg.
                    if (!GlobalHelper.InsertOfRetrieveInfo(item, ref sql, ref lsqlp, ref msg))
                    {
                        return false;
                    }
                    else
                    {
                        // Each pay flow also goes through the caller's transaction.
                        if (!DBHelper.ExecuteNonQuery(trans, sql, lsqlp.ToArray()))
                        {
                            // A fixed message for a failed pay-flow insert.
                            msg = "添加零售收银信息失败！";
                            return false;
                        }
                    }
                }
                // msg is overwritten with the success text. Callers that return msg report it as
                // the result message.
                msg = "添加完成！";
                return true;
            }
            catch (Exception ex)
            {
                // The exception text goes to the log, and msg gets a fixed text pointing to the
                // log.
                LogUtility.WriteErrorLog("添加零售数据发生异常，详细信息：" + ex.Message);
                msg = "添加零售数据发生异常，详细信息请查看泰格第三方API数据接口程序日志";
                // An exception is reported as false, so the caller's transaction is left
                // uncommitted.
                return false;
            }
        }

        /// <summary>
        /// Public entry that opens its own connection and transaction around the private writer. It
        /// commits only when every flow row was written. Otherwise the connection is disposed
        /// without a commit and nothing is kept.
        /// </summary>
        public static W83ResultInfo InsertSalePayFlow(List<W83SaleFlow> saleflows, List<W83PayFlow> payflows)
        {
            try
            {
                // Receives the private writer's message, either its success text or the failure
                // reason.
                string msg = "";

                // Disposed at the block's end, which discards the transaction unless Commit ran.
                using (var conn = DBHelper.GetConnection())
                {
                    // The connection must be open before BeginTransaction.
                    conn.Open();
                    // Both kinds of flow are written on this one transaction.
                    var trans = conn.BeginTransaction();
                    // The private overload checks the transaction and both lists, and then writes
                    // sale flows followed by pay flows.
                    if (!InsertSalePayFlow(ref msg, saleflows, payflows, trans))
                    {
                        // The private writer's reason is returned, and nothing is committed.
                        return new W83ResultInfo()
                        {
                            State = false,
                            Message = msg
                        };
                    }
                    // Nothing before this commit is visible to other connections.
                    trans.Commit();
                    // On success the message is the writer's completion text.
                    return new W83ResultInfo()
                    {
                        State = true,
                        Message = msg
                    };
                }
            }
            catch (Exception ex)
            {
                // A duplicate key on any flow row returns the dedicated message, and nothing is
                // kept.
                if (ex.Message.Contains("中插入重复键"))
                {
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = "要添加的数据已存在（主键冲突）;"
                    };
                }
                else
                {
                    // The log line and message use stock wording although the rows are sale and
                    // pay flows.
                    LogUtility.WriteErrorLog("添加库存信息失败，错误信息：" + ex.Message);
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = "添加库存信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                    };
                }

            }
        }

        /// <summary>
        /// Reads sale flow rows that match the conditions and returns them as JSON bytes,
        /// compressed on request.
        /// </summary>
        public static W83ResultByteInfo GetSaleFlow(bool isCompress, List<Conditions> where)
        {
            try
            {
                // sql receives the SELECT and msg any refusal reason.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();

                // The blank W83SaleFlow tells the builder which model to query.
                if (GlobalHelper.GetSelectSqlOfAttribute(new W83SaleFlow(), ref sql, where, ref lsqlp, ref msg))
                {

                    // An empty list is returned when nothing matches.
                    List<W83SaleFlow> listmodel = new List<W83SaleFlow>();
                    // Runs the sale flow query with the builder's parameters.
                    DataSet ds = DBHelper.ExecuteDataSet(sql, lsqlp.ToArray());
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            W83SaleFlow model = new W83SaleFlow();
                            // Each row is mapped onto a new sale flow model.
                            model = (W83SaleFlow)GlobalHelper.SetVal(model, dr);
                            listmodel.Add(model);
                        }
                    }
                    // Only the encoding depends on isCompress.
                    if (!isCompress)
                    {
                        // UTF-8 JSON bytes of the sale flow list.
                        var buff = Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(listmodel));
                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }
                    else
                    {
                        // The JSON bytes are compressed before being returned.
                        var buff = JsonTools.Compression(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(listmodel)), System.IO.Compression.CompressionMode.Compress);

                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }

                }
                else
                {
                    // The builder's refusal reason is returned.
                    return new W83ResultByteInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // Logs the exception text and returns the generic sale flow read failure.
                LogUtility.WriteErrorLog("获取零售销售信息失败，错误信息：" + ex.Message);
                return new W83ResultByteInfo()
                {
                    State = false,
                    Message = "获取零售销售信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }

        /// <summary>
        /// Reads pay flow rows that match the conditions and returns them as JSON bytes, compressed
        /// on request.
        /// </summary>
        public static W83ResultByteInfo GetPayFlow(bool isCompress, List<Conditions> where)
        {
            try
            {
                // sql receives the SELECT and msg any refusal reason.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();

                // The blank W83PayFlow tells the builder which model to query.
                if (GlobalHelper.GetSelectSqlOfAttribute(new W83PayFlow(), ref sql, where, ref lsqlp, ref msg))
                {
                    List<W83PayFlow> listmodel = new List<W83PayFlow>();
                    // Runs the pay flow query with the builder's parameters.
                    DataSet ds = DBHelper.ExecuteDataSet(sql, lsqlp.ToArray());
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            W83PayFlow model = new W83PayFlow();
                            // Each row is mapped onto a new pay flow model.
                            model = (W83PayFlow)GlobalHelper.SetVal(model, dr);
                            listmodel.Add(model);
                        }
                    }
                    // Only the encoding depends on isCompress.
                    if (!isCompress)
                    {
                        // UTF-8 JSON bytes of the pay flow list.
                        var buff = Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(listmodel));
                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }
                    else
                    {
                        // The JSON bytes are compressed before being returned.
                        var buff = JsonTools.Compression(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(listmodel)), System.IO.Compression.CompressionMode.Compress);

                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }

                }
                else
                {
                    // The builder's refusal reason is returned.
                    return new W83ResultByteInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }
            }
            catch (Exception ex)
            {
                // Logs the exception text and returns the generic pay flow read failure.
                LogUtility.WriteErrorLog("获取零售付款信息失败，错误信息：" + ex.Message);
                return new W83ResultByteInfo()
                {
                    State = false,
                    Message = "获取零售付款信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }

        /// <summary>
        /// Unlike most readers, this one returns the whole envelope (State, Message, Result)
        /// serialised as JSON bytes, optionally compressed, rather than a W83ResultByteInfo.
        /// Failures come back in the same shape.
        /// </summary>
        public static byte[] GetVipTypeInfo(bool isCompress, List<Conditions> where)
        {
            try
            {
                // sql receives the SELECT and msg any refusal reason.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // The blank W83VipTypeInfo tells the builder which model to query.
                if (GlobalHelper.GetSelectSqlOfAttribute(new W83VipTypeInfo(), ref sql, where, ref lsqlp, ref msg))
                {

                    // An empty list still produces an envelope with an empty Result array.
                    List<W83VipTypeInfo> lvip = new List<W83VipTypeInfo>();
                    // Runs the member-type query with the builder's parameters.
                    DataSet ds = DBHelper.ExecuteDataSet(sql, lsqlp.ToArray());
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            W83VipTypeInfo vip = new W83VipTypeInfo();
                            // Each row is mapped onto a new member-type model.
                            vip = (W83VipTypeInfo)GlobalHelper.SetVal(vip, dr);
                            lvip.Add(vip);
                        }
                    }
                    // The anonymous object gives the JSON the keys State, Message and Result, with
                    // Result as the nested list itself rather than a JSON string.
                    if (!isCompress)
                        return Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(new
                        {
                            State = true,
                            Message = "获取成功！",
                            Result = lvip
                        }));
                    else
                        return JsonTools.Compression(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(new
                        {
                            State = true,
                            Message = "获取成功！",
                            Result = lvip
                        })), CompressionMode.Compress);
                }
                else
                {
                    // A builder refusal is encoded in the same envelope shape, without a Result
                    // key, and compressed when asked.
                    if (!isCompress)
                        return Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(new
                        {
                            State = false,
                            Message = msg
                        }));
                    else
                        return JsonTools.Compression(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(new
                        {
                            State = false,
                            Message = msg
                        })), CompressionMode.Compress);
                }

            }
            catch (Exception ex)
            {

                // The logged text and the returned Message are both the raw exception text, not
                // the generic log hint used elsewhere.
                LogUtility.WriteErrorLog("获取会员卡类别信息失败，错误信息：" + ex.Message);
                // The failure envelope follows the same compression choice as success, so the
                // caller decodes every reply the same way.
                if (!isCompress)
                    return Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(new
                    {
                        State = false,
                        Message = ex.Message
                    }));
                else
                    return JsonTools.Compression(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(new
                    {
                        State = false,
                        Message = ex.Message
                    })), CompressionMode.Compress);

            }
        }

        /// <summary>
        /// Updates the named columns of member card rows that match the conditions. Names are split
        /// on commas as given.
        /// </summary>
        public static W83ResultInfo UpdateVipCardInfo(W83VipCardInfo card, string columns, List<Conditions> where)
        {
            try
            {
                // sql receives the UPDATE and msg any refusal reason.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // A null columns string throws here, and the catch reports it.
                if (GlobalHelper.GetUpdateSqlOfAttribute(card, columns.Split(',').ToList(), where, ref sql, ref lsqlp, ref msg))
                {

                    // A single UPDATE without an explicit transaction.
                    if (DBHelper.ExecuteNonQuery(sql, lsqlp.ToArray()))
                    {
                        return new W83ResultInfo()
                        {
                            State = true,
                            Message = "更新成功！"
                        };
                    }
                    else
                    {
                        // A false return gives the fixed update-failed message.
                        return new W83ResultInfo()
                        {
                            State = false,
                            Message = "更新失败！"
                        };
                    }

                }
                else
                {
                    // The builder's refusal reason is returned.
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // Logs the exception text and returns the generic member-modify failure.
                LogUtility.WriteErrorLog("更新会员信息失败，错误信息：" + ex.Message);
                return new W83ResultInfo()
                {
                    State = false,
                    Message = "修改会员信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }

        /// <summary>
        /// Upserts a member card. The insert statement is built first. If it targets pos_vip_info
        /// and the card id already exists, it is replaced by an UPDATE built from the same
        /// parameters. Otherwise the insert runs, and a missing end date gets a default.
        /// </summary>
        public static W83ResultInfo InsertVipCardInfo(W83VipCardInfo vip)
        {
            try
            {
                // sql first receives the INSERT, and may later be replaced by the rebuilt UPDATE.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // The INSERT is built in every case because its parameters are also the source for
                // the UPDATE.
                if (GlobalHelper.InsertOfRetrieveInfo(vip, ref sql, ref lsqlp, ref msg))
                {
                    // Decides both which statement runs and which success or failure message is
                    // returned.
                    var isInsert = true;

                    // The table is recognised from the generated SQL text, so the upsert logic
                    // applies only when the builder emits the name pos_vip_info.
                    if (sql.Contains("pos_vip_info"))
                    {
                        // Existence is decided by a separate lookup before the write, outside any
                        // transaction.
                        var scalar = DBHelper.ExecuteScalar($"select card_id from pos_vip_info where card_id=@card_id", new List<SqlParameter>() { new SqlParameter("card_id", vip.CardID) }.ToArray());
                        // A DBNull scalar converts to an empty string and counts as a new card.
                        if (scalar != null && !string.IsNullOrEmpty(scalar.ToString()))
                        {
                            isInsert = false;
                            // Starts the UPDATE text. The assignments are appended below and the
                            // WHERE clause last.
                            sql = " update pos_vip_info set ";
                            // The SET list reuses the insert's parameters. It skips null or blank
                            // values and the key itself, so blank fields from the caller never
                            // overwrite stored values.
                            foreach (SqlParameter lsql in lsqlp)
                            {
                                // Receives the parsed number for the zero check below.
                                decimal val = 0;
                                // The key is excluded so the card id itself is never reassigned,
                                // and it only appears in the WHERE clause.
                                if (lsql.Value != null && lsql.Value.ToString().TrimStart().TrimEnd() != "" && lsql.ParameterName != "@card_id")
                                {
                                    // Numeric parameters that parse to zero are also skipped, so
                                    // an update can never set a decimal or int column to 0. For
                                    // example, @vip_name = "A" and @acc_num = 0 give "update
                                    // pos_vip_info set vip_name=@vip_name where
                                    // card_id=@card_id;".
                                    if (lsql.DbType == DbType.Decimal || lsql.DbType == DbType.Int32)
                                    {
                                        if (decimal.TryParse(lsql.Value.ToString(), out val))
                                        {
                                            // Only non-zero numbers are appended, as
                                            // "name=@name,".
                                            if (val != decimal.Zero)
                                                sql += lsql.ParameterName.Replace("@", "") + "=" + lsql.ParameterName + ",";
                                        }
                                    }
                                    else
                                    {
                                        // Non-numeric parameters with a non-blank value are
                                        // appended as they are.
                                        sql += lsql.ParameterName.Replace("@", "") + "=" + lsql.ParameterName + ",";
                                    }
                                }
                            }
                            // Removes the trailing comma left by the last appended assignment.
                            sql = sql.TrimEnd(",".ToCharArray());
                            // Relies on the INSERT having produced a parameter named @card_id,
                            // which supplies the WHERE value.
                            sql += "  where card_id=@card_id;";
                        }
                        else
                        {
                            // A new card without an end date gets today plus the VIPDAYS option,
                            // falling back to 365 days when the option row is missing. With no
                            // option row, a card created today expires on the same date next year.
                            if (string.IsNullOrEmpty(vip.VipEndDate))
                            {
                                // ISNULL falls back to 365 only when no VIPDAYS row exists, and a
                                // non-numeric option value throws in the conversion below.
                                var vipday = DBHelper.ExecuteScalar("SELECT ISNULL((SELECT TOP 1 system_value FROM sys_option (nolock) where system_id='VIPDAYS'),365) as vipday", null);
                                // The parameter is looked up by its generated name
                                // "@vip_end_date", and its value is overwritten before the insert
                                // runs.
                                var parm = lsqlp.FirstOrDefault(a => a.ParameterName == "@vip_end_date");
                                // The default end date counts from the server's current date and
                                // time.
                                var end_date = DateTime.Now;
                                // For example, with VIPDAYS set to 30 the card ends 30 days after
                                // today.
                                end_date = end_date.AddDays(Convert.ToInt32(vipday.ToString()));
                                // Stored as a "yyyy-MM-dd" string, so the time of day is dropped.
                                parm.Value = end_date.ToString("yyyy-MM-dd");
                            }
                        }
                    }

                    // The same parameter array serves both the insert and the rebuilt update.
                    // Unused parameters stay attached to the update command.
                    if (DBHelper.ExecuteNonQuery(sql, lsqlp.ToArray()))
                    {

                        // The message depends on which statement ran, not on whether the card row
                        // changed.
                        return new W83ResultInfo()
                        {
                            State = true,
                            Message = isInsert ? "添加成功！" : "更新成功！"
                        };
                    }
                    else
                    {
                        return new W83ResultInfo()
                        {
                            State = false,
                            Message = isInsert ? "添加失败！" : "更新失败！"
                        };
                    }
                }
                else
                {
                    // The builder's refusal reason is returned before any lookup.
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // A duplicate key, for example from a concurrent insert of the same card, returns
                // the dedicated message.
                if (ex.Message.Contains("中插入重复键"))
                {
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = "要添加的数据已存在（主键冲突）;"
                    };
                }
                else
                {
                    // Other exceptions are logged with the member-add wording.
                    LogUtility.WriteErrorLog("添加会员信息失败，错误信息：" + ex.Message);
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = "添加会员信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                    };
                }

            }
        }

        /// <summary>
        /// Returns the full JSON envelope as bytes, optionally compressed, in the same way as the
        /// member-type reader.
        /// </summary>
        public static byte[] GetVipCardInfo(bool isCompress, List<Conditions> where)
        {
            try
            {
                // sql receives the SELECT and msg any refusal reason.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // The blank W83VipCardInfo tells the builder which model to query.
                if (GlobalHelper.GetSelectSqlOfAttribute(new W83VipCardInfo(), ref sql, where, ref lsqlp, ref msg))
                {

                    // An empty list still yields an envelope with an empty Result array.
                    List<W83VipCardInfo> lvip = new List<W83VipCardInfo>();
                    // Runs the member card query with the builder's parameters.
                    DataSet ds = DBHelper.ExecuteDataSet(sql, lsqlp.ToArray());
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            W83VipCardInfo vip = new W83VipCardInfo();
                            // Each row is mapped onto a new card model.
                            vip = (W83VipCardInfo)GlobalHelper.SetVal(vip, dr);
                            lvip.Add(vip);
                        }
                    }

                    // The envelope keys State, Message and Result, with Result holding the card
                    // list.
                    if (!isCompress)
                        return Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(new
                        {
                            State = true,
                            Message = "获取成功！",
                            Result = lvip
                        }));
                    else
                        return JsonTools.Compression(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(new
                        {
                            State = true,
                            Message = "获取成功！",
                            Result = lvip
                        })), CompressionMode.Compress);
                }

                // Reached only when the SELECT could not be built. msg then holds the builder's
                // reason.
                if (!isCompress)
                    return Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(new
                    {
                        State = false,
                        Message = msg
                    }));
                else
                    return JsonTools.Compression(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(new
                    {
                        State = false,
                        Message = msg
                    })), CompressionMode.Compress);

            }
            catch (Exception ex)
            {
                // The exception text is logged, and then returned inside the failure envelope.
                LogUtility.WriteErrorLog("获取会员卡信息失败，错误信息：" + ex.Message);
                // The raw exception text is placed in Message.
                if (!isCompress)
                    return Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(new
                    {
                        State = false,
                        Message = ex.Message
                    }));
                else
                    return JsonTools.Compression(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(new
                    {
                        State = false,
                        Message = ex.Message
                    })), CompressionMode.Compress);
            }
        }


        /// <summary>
        /// Records a points adjustment and applies it to the card in one transaction. The flow row
        /// is inserted first, then the card totals are updated. Commit happens only after both
        /// succeed.
        /// </summary>
        public static W83ResultInfo InsertVipCardAdjustIntergralFlow(W83VipCardAdjustIntergralFlow flow)
        {
            // Declared outside the try so the finally block can dispose them on every path.
            SqlTransaction trans = null;
            // Taken from the transaction so the finally block can dispose the connection too.
            SqlConnection conn = null;
            try
            {
                // sql and msg are reused for the card lookup, the flow insert and the card update
                // in turn.
                string msg = "", sql = "";
                // Replaced with a new list before each later build, so the lookup's parameters do
                // not carry over.
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // The transaction comes from DBHelper. The card lookup below runs outside it,
                // through the non-transactional ExecuteDataSet.
                trans = DBHelper.GetTransaction();
                // The connection is the one DBHelper opened for this transaction.
                conn = trans.Connection;

                //先查询是否存在会员卡
                var conditions = new List<Conditions>() {
                    new Conditions
                    {
                        // The lookup and the final update share this CardID condition.
                        AttributeName="CardID",
                        Symbols=ConditionSymbols.EqualSign,
                        Relation=Relation.AND,
                        Value=flow.CardID
                    }
                };

                // Starts empty, and the lookup below fills it from the stored card.
                var cardinfo = new W83VipCardInfo();
                // Lookup by CardID. If several rows match, the loop keeps the last one.
                if (GlobalHelper.GetSelectSqlOfAttribute(new W83VipCardInfo(), ref sql, conditions, ref lsqlp, ref msg))
                {
                    // Runs outside the transaction, so the card figures read here are not locked
                    // for the update that follows.
                    DataSet ds = DBHelper.ExecuteDataSet(sql, lsqlp.ToArray());
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            cardinfo = (W83VipCardInfo)GlobalHelper.SetVal(cardinfo, dr);
                        }
                    }
                    else
                    {
                        // A DataSet without tables is reported as an unknown card, with the card
                        // id appended to the message.
                        return new W83ResultInfo()
                        {
                            State = false,
                            Message = "没有此会员卡号" + flow.CardID
                        };
                    }
                }

                // A fresh list for the flow insert.
                lsqlp = new List<SqlParameter>();
                // OperDate is set by the server clock as "yyyy-MM-dd HH:mm:ss", whatever the
                // caller sent.
                flow.OperDate = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                // The flow row is built from the caller's flow, including the server-set OperDate.
                if (GlobalHelper.InsertOfRetrieveInfo(flow, ref sql, ref lsqlp, ref msg))
                {
                    // The flow insert is the first write on the transaction.
                    if (DBHelper.ExecuteNonQuery(trans, sql, lsqlp.ToArray()))
                    {
                        // A fresh list for the card update built below.
                        lsqlp = new List<SqlParameter>();
                        // The type is checked only after the flow row is inserted. An unsupported
                        // type returns before Commit, so that inserted row is discarded with the
                        // transaction.
                        switch (flow.AddType)
                        {
                            // Type "1" moves points from the total into the adjustment figure. For
                            // example, adjust 10 and total 100 with AddIntergral 5 become adjust
                            // 15 and total 95.
                            case "1":
                                cardinfo.VipAdjustIntegral = cardinfo.VipAdjustIntegral + flow.AddIntergral;
                                cardinfo.VipTotalIntegral = cardinfo.VipTotalIntegral - flow.AddIntergral;
                                break;
                            // Type "2" adds to both figures: adjust 10 and total 100 with
                            // AddIntergral 5 become 15 and 105.
                            case "2":
                                cardinfo.VipAdjustIntegral = cardinfo.VipAdjustIntegral + flow.AddIntergral;
                                cardinfo.VipTotalIntegral = cardinfo.VipTotalIntegral + flow.AddIntergral;
                                break;
                            default:
                                return new W83ResultInfo()
                                {
                                    State = false,
                                    Message = "请求的积分冲减类型不支持！"
                                };
                        }

                        // The card's OperDate uses the same server-clock format as the flow row,
                        // read a moment later.
                        cardinfo.OperDate = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        // Only these three columns are written, keyed by the same CardID condition
                        // used for the lookup.
                        if (GlobalHelper.GetUpdateSqlOfAttribute(cardinfo, "VipAdjustIntegral,VipTotalIntegral,OperDate".Split(',').ToList(), conditions, ref sql, ref lsqlp, ref msg))
                        {

                            // The update runs on the same transaction as the flow insert, so both
                            // become permanent together at Commit.
                            if (DBHelper.ExecuteNonQuery(trans, sql, lsqlp.ToArray()))
                            {
                                // The only Commit in this method, reached after both writes
                                // succeeded.
                                trans.Commit();
                                return new W83ResultInfo()
                                {
                                    State = true,
                                    Message = "更新成功！"
                                };
                            }
                            else
                            {
                                // A false update leaves the flow insert uncommitted, and it is
                                // discarded in finally.
                                return new W83ResultInfo()
                                {
                                    State = false,
                                    Message = "更新失败！"
                                };
                            }

                        }
                        else
                        {
                            // A builder refusal for the update returns its reason, and the flow
                            // insert is discarded.
                            return new W83ResultInfo()
                            {
                                State = false,
                                Message = msg
                            };
                        }

                    }
                    else
                    {
                        // A failed flow insert returns before the card is touched.
                        return new W83ResultInfo()
                        {
                            State = false,
                            Message = "添加失败！"
                        };
                    }
                }
                else
                {
                    // The builder could not form the flow INSERT, so nothing has been written.
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // A duplicate flow key returns the dedicated message, and the transaction is
                // discarded in finally.
                if (ex.Message.Contains("中插入重复键"))
                {
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = "要添加的数据已存在（主键冲突）;"
                    };
                }
                else
                {
                    // Other exceptions are logged with the points-adjustment wording.
                    LogUtility.WriteErrorLog("添加会员积分冲减信息失败，错误信息：" + ex.Message);
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = "添加会员积分冲减信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                    };
                }

            }
            finally
            {
                // Disposing an uncommitted transaction rolls it back, and disposing after Commit
                // has no further effect on the data.
                trans?.Dispose();
                // The connection is closed on every path, including early returns and exceptions.
                conn?.Dispose();
            }
        }

        /// <summary>
        /// Returns the JSON envelope as bytes, optionally compressed, in the same way as the other
        /// card readers.
        /// </summary>
        public static byte[] GetVipCardAdjustIntergralFlow(bool isCompress, List<Conditions> where)
        {
            try
            {
                // sql receives the SELECT and msg any refusal reason.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // The blank W83VipCardAdjustIntergralFlow tells the builder which model to query.
                if (GlobalHelper.GetSelectSqlOfAttribute(new W83VipCardAdjustIntergralFlow(), ref sql, where, ref lsqlp, ref msg))
                {

                    List<W83VipCardAdjustIntergralFlow> lvip = new List<W83VipCardAdjustIntergralFlow>();
                    // Runs the adjustment-flow query with the builder's parameters.
                    DataSet ds = DBHelper.ExecuteDataSet(sql, lsqlp.ToArray());
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            W83VipCardAdjustIntergralFlow vip = new W83VipCardAdjustIntergralFlow();
                            // Each row is mapped onto a new adjustment-flow model.
                            vip = (W83VipCardAdjustIntergralFlow)GlobalHelper.SetVal(vip, dr);
                            lvip.Add(vip);
                        }
                    }
                    // The envelope keys State, Message and Result, with Result holding the flow
                    // list.
                    if (!isCompress)
                        return Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(new
                        {
                            State = true,
                            Message = "获取成功！",
                            Result = lvip
                        }));
                    else
                        return JsonTools.Compression(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(new
                        {
                            State = true,
                            Message = "获取成功！",
                            Result = lvip
                        })), CompressionMode.Compress);
                }

                // Reached only when the builder refused. The envelope carries its reason.
                if (!isCompress)
                    return Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(new
                    {
                        State = false,
                        Message = msg
                    }));
                else
                    return JsonTools.Compression(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(new
                    {
                        State = false,
                        Message = msg
                    })), CompressionMode.Compress);


            }
            catch (Exception ex)
            {
                // The exception text is logged, and then returned inside the failure envelope.
                LogUtility.WriteErrorLog("获取会员卡冲减记录信息失败，错误信息：" + ex.Message);
                if (!isCompress)
                    return Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(new
                    {
                        State = false,
                        Message = ex.Message
                    }));
                else
                    return JsonTools.Compression(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(new
                    {
                        State = false,
                        Message = ex.Message
                    })), CompressionMode.Compress);
            }
        }

        /// <summary>
        /// Reads member redemption rows that match the conditions and returns them as JSON bytes,
        /// compressed on request.
        /// </summary>
        public static W83ResultByteInfo GetVipEncashItemFlow(bool isCompress, List<Conditions> where)
        {
            try
            {
                // sql receives the SELECT and msg any refusal reason.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // The blank W83VipEncashItemInfo tells the builder which model to query.
                if (GlobalHelper.GetSelectSqlOfAttribute(new W83VipEncashItemInfo(), ref sql, where, ref lsqlp, ref msg))
                {
                    List<W83VipEncashItemInfo> litem = new List<W83VipEncashItemInfo>();
                    // Runs the redemption query with the builder's parameters.
                    DataSet ds = DBHelper.ExecuteDataSet(sql, lsqlp.ToArray());
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            W83VipEncashItemInfo item = new W83VipEncashItemInfo();
                            // Each row is mapped onto a new redemption model.
                            item = (W83VipEncashItemInfo)GlobalHelper.SetVal(item, dr);
                            litem.Add(item);
                        }
                    }
                    // Only the encoding depends on isCompress.
                    if (!isCompress)
                    {
                        // UTF-8 JSON bytes of the redemption list.
                        var buff = Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(litem));
                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }
                    else
                    {
                        // The JSON bytes are compressed before being returned.
                        var buff = JsonTools.Compression(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(litem)), System.IO.Compression.CompressionMode.Compress);

                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }

                }
                else
                {
                    // The builder's refusal reason is returned.
                    return new W83ResultByteInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // Logs the exception text and returns the generic redemption read failure.
                LogUtility.WriteErrorLog("获取会员兑奖信息失败，错误信息：" + ex.Message);
                return new W83ResultByteInfo()
                {
                    State = false,
                    Message = "获取会员兑奖信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }

        /// <summary>
        /// Reads stored-value card rows that match the conditions and returns them as JSON bytes,
        /// compressed on request. Unlike the other byte readers, no matching rows gives a reply
        /// with only a message.
        /// </summary>
        public static W83ResultByteInfo GetSaveCardInfo(bool isCompress, List<Conditions> where)
        {
            try
            {
                // sql receives the SELECT and msg any refusal reason.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // The blank W83SaveCardInfo tells the builder which model to query.
                if (GlobalHelper.GetSelectSqlOfAttribute(new W83SaveCardInfo(), ref sql, where, ref lsqlp, ref msg))
                {
                    // Filled only when rows exist, because an empty table returns early.
                    List<W83SaveCardInfo> lSaveCard = new List<W83SaveCardInfo>();
                    // Runs the stored-value card query with the builder's parameters.
                    DataSet ds = DBHelper.ExecuteDataSet(sql, lsqlp.ToArray());
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        // An empty result returns at once with only a Message: State keeps its
                        // default and Result is not set. Callers cannot treat this as a normal
                        // success with an empty list.
                        if (ds.Tables[0].Rows.Count == 0)
                        {
                            return new W83ResultByteInfo()
                            {
                                Message = "没有符合条件的数据！"
                            };
                        }
                        // Reached only when the first table has at least one row.
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            W83SaveCardInfo saveCard = new W83SaveCardInfo();
                            // Each row is mapped onto a new stored-value card model.
                            saveCard = (W83SaveCardInfo)GlobalHelper.SetVal(saveCard, dr);
                            lSaveCard.Add(saveCard);
                        }
                    }
                    // A null DataSet or one with no tables skips the early return and reaches here
                    // with an empty list.
                    if (!isCompress)
                    {
                        // UTF-8 JSON bytes of the stored-value card list.
                        var buff = Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(lSaveCard));
                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }
                    else
                    {
                        // The JSON bytes are compressed before being returned.
                        var buff = JsonTools.Compression(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(lSaveCard)), System.IO.Compression.CompressionMode.Compress);

                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }
                }
                else
                {
                    // The builder's refusal reason is returned.
                    return new W83ResultByteInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }
            }
            catch (Exception ex)
            {
                // Logs the exception text and returns the generic stored-value card read failure.
                LogUtility.WriteErrorLog("获取储值卡信息失败，错误信息：" + ex.Message);
                return new W83ResultByteInfo()
                {
                    State = false,
                    Message = "获取储值卡信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }

        /// <summary>
        /// Reads stored-value card top-up rows that match the conditions and returns them as JSON
        /// bytes, compressed on request.
        /// </summary>
        public static W83ResultByteInfo GetSaveCardAdjustAmountFlow(bool isCompress, List<Conditions> where)
        {
            try
            {
                // sql receives the SELECT and msg any refusal reason.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // The blank W83SaveCardAdjustAmount tells the builder which model to query.
                if (GlobalHelper.GetSelectSqlOfAttribute(new W83SaveCardAdjustAmount(), ref sql, where, ref lsqlp, ref msg))
                {
                    List<W83SaveCardAdjustAmount> litem = new List<W83SaveCardAdjustAmount>();
                    // Runs the top-up query with the builder's parameters.
                    DataSet ds = DBHelper.ExecuteDataSet(sql, lsqlp.ToArray());
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            W83SaveCardAdjustAmount item = new W83SaveCardAdjustAmount();
                            // Each row is mapped onto a new top-up model.
                            item = (W83SaveCardAdjustAmount)GlobalHelper.SetVal(item, dr);
                            litem.Add(item);
                        }
                    }
                    // Only the encoding depends on isCompress.
                    if (!isCompress)
                    {
                        // UTF-8 JSON bytes of the top-up list.
                        var buff = Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(litem));
                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }
                    else
                    {
                        // The JSON bytes are compressed before being returned.
                        var buff = JsonTools.Compression(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(litem)), System.IO.Compression.CompressionMode.Compress);

                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }
                }
                else
                {
                    // The builder's refusal reason is returned.
                    return new W83ResultByteInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // Logs the exception text and returns the generic top-up read failure.
                LogUtility.WriteErrorLog("获取储值卡充值记录信息失败，错误信息：" + ex.Message);
                return new W83ResultByteInfo()
                {
                    State = false,
                    Message = "获取储值卡充值记录信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }


        /// <summary>
        /// Reads order masters and then, for each one, its details by SheetNo, so N orders run N +
        /// 1 queries.
        /// </summary>
        public static W83ResultByteInfo GetOrderInfo(bool isCompress, List<Conditions> where)
        {

            try
            {
                // Here sql receives SQL and msg error text, the usual pairing.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // The blank W83OrderMaster tells the builder which model to query.
                if (GlobalHelper.GetSelectSqlOfAttribute(new W83OrderMaster(), ref sql, where, ref lsqlp, ref msg))
                {
                    // One entry per order master, each with its own detail list.
                    List<W83OrderInfo> results = new List<W83OrderInfo>();
                    // Runs the master query. Its text in sql is no longer needed once this call
                    // returns.
                    DataSet ds = DBHelper.ExecuteDataSet(sql, lsqlp.ToArray());
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            W83OrderInfo sheet = new W83OrderInfo();
                            // The master is mapped first so that its SheetNo can filter the detail
                            // query.
                            sheet.Master = (W83OrderMaster)GlobalHelper.SetVal(new W83OrderMaster(), dr);
                            // An empty list is set first, so an order without lines serialises
                            // with an empty array.
                            sheet.Details = new List<W83OrderDetail>();
                            // A new parameter list for each order so detail parameters do not pile
                            // up across rows.
                            lsqlp = new List<SqlParameter>();
                            // Unlike the sheet readers, this call keeps the usual order: sql gets
                            // the SELECT and msg gets the error text. Reassigning sql is fine
                            // because the master query has already run.
                            if (GlobalHelper.GetSelectSqlOfAttribute(new W83OrderDetail(), ref sql,
                                new List<Conditions>() { new Conditions() { AttributeName = "SheetNo", Relation = Relation.AND, Symbols = ConditionSymbols.EqualSign, Value = sheet.Master.SheetNo } }, ref lsqlp, ref msg))
                            {
                                // sql now holds this order's detail SELECT.
                                DataSet ds1 = DBHelper.ExecuteDataSet(sql, lsqlp.ToArray());
                                if (ds1 != null && ds1.Tables.Count > 0)
                                {
                                    foreach (DataRow dr1 in ds1.Tables[0].Rows)
                                    {
                                        // Detail rows are mapped in the order returned.
                                        sheet.Details.Add((W83OrderDetail)GlobalHelper.SetVal(new W83OrderDetail(), dr1));
                                    }
                                }
                            }
                            else
                            {
                                // One failed detail query ends the whole read, and orders
                                // collected so far are dropped.
                                return new W83ResultByteInfo()
                                {
                                    State = false,
                                    Message = msg
                                };
                            }
                            // Each order is added after its details are loaded.
                            results.Add(sheet);
                        }
                    }
                    // Compression, when requested, covers the whole nested list.
                    if (!isCompress)
                    {
                        // UTF-8 JSON bytes of the order list.
                        var buff = Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(results));
                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }
                    else
                    {
                        // The nested JSON is compressed as one payload.
                        var buff = JsonTools.Compression(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(results)), System.IO.Compression.CompressionMode.Compress);

                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }

                }
                else
                {
                    // The builder's refusal reason for the master query is returned.
                    return new W83ResultByteInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // Logs the exception text and returns the generic order read failure.
                LogUtility.WriteErrorLog("获取订单信息失败，错误信息：" + ex.Message);
                return new W83ResultByteInfo()
                {
                    State = false,
                    Message = "获取订单信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }

        /// <summary>
        /// Inserts an order master and its details in one transaction under a newly generated
        /// number. There is no approval step, and the caller's ApproveFlag is stored as sent.
        /// </summary>
        public static W83ResultInfo InsertOrderInfo(W83OrderInfo order, string sheetType)
        {
            try
            {
                // outsql receives the builder's refusal text for the master or for a detail.
                string outsql = "";
                // The connection is disposed at the block's end, discarding the transaction unless
                // Commit ran.
                using (var con = DBHelper.GetConnection())
                {
                    // The connection must be open before BeginTransaction.
                    con.Open();
                    // The master and every detail are written on this transaction.
                    var trans = con.BeginTransaction();
                    // Reused for each INSERT in turn.
                    string sql = "";
                    // Shared by all inserts and cleared before each detail.
                    List<SqlParameter> lsqlp = new List<SqlParameter>();

                    // The number depends on the caller's sheetType and the master's BranchNo.
                    W83ResultInfo resultInfo = GlobalHelper.GetSheetNo(sheetType, order.Master.BranchNo);
                    // A failed number lookup is not acted on, and Result is still read on the next
                    // line.
                    if (!resultInfo.State)
                    {
                        var json = JsonTools.JavaObjectToJson(outsql);
                    }
                    // The generated number replaces the caller's SheetNo, and a null Result throws
                    // here and is caught.
                    order.Master.SheetNo = resultInfo.Result.ToString();

                    // If the master INSERT cannot be built, nothing has been written and outsql is
                    // returned.
                    if (GlobalHelper.InsertOfRetrieveInfo(order.Master, ref sql, ref lsqlp, ref outsql))
                    {
                        // The master insert runs first on the transaction.
                        if (!DBHelper.ExecuteNonQuery(trans, sql, lsqlp.ToArray()))
                        {
                            // A failed master insert stops before any detail.
                            return new W83ResultInfo()
                            {
                                State = false,
                                Message = "添加失败！"
                            };
                        }
                        else
                        {
                            // If Details is null, the foreach throws and the catch reports a
                            // generic failure after logging.
                            foreach (W83OrderDetail detail in order.Details)
                            {
                                // Cleared so this detail's INSERT carries only its own parameters.
                                lsqlp.Clear();
                                // Every detail takes the generated number.
                                detail.SheetNo = resultInfo.Result.ToString();
                                // Built after SheetNo is stamped.
                                if (GlobalHelper.InsertOfRetrieveInfo(detail, ref sql, ref lsqlp, ref outsql))
                                {
                                    // Each detail is written on the shared transaction.
                                    if (!DBHelper.ExecuteNonQuery(trans, sql, lsqlp.ToArray()))
                                    {
                                        // A failed detail abandons the order, since Commit is
                                        // never reached.
                                        return new W83ResultInfo()
                                        {
                                            State = false,
                                            Message = "添加失败！"
                                        };
                                    }
                                }
                                else
                                {
                                    // A builder refusal for a detail returns its reason and
                                    // abandons the order.
                                    return new W83ResultInfo()
                                    {
                                        State = false,
                                        Message = outsql
                                    };
                                }
                            }
                            // Commit only after every detail insert succeeded. Earlier returns
                            // leave the master uncommitted.
                            trans.Commit();
                            // The generated number is not returned to the caller.
                            return new W83ResultInfo()
                            {
                                State = true,
                                Message = "添加成功！"
                            };
                        }
                    }
                    else
                    {
                        // Reached when the master INSERT could not be built.
                        return new W83ResultInfo()
                        {
                            State = false,
                            Message = outsql
                        };
                    }
                }
            }
            catch (Exception ex)
            {
                // A duplicate key on any row returns the dedicated message, and nothing is kept.
                if (ex.Message.Contains("中插入重复键"))
                {
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = "要添加的数据已存在（主键冲突）;"
                    };
                }
                else
                {
                    // Other exceptions are logged with the order-add wording.
                    LogUtility.WriteErrorLog("添加订单信息失败，错误信息：" + ex.Message);
                    return new W83ResultInfo()
                    {
                        State = false,
                        Message = "添加订单信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                    };
                }
            }
        }

        /// <summary>
        /// Reads stock in/out flow rows that match the conditions and returns them as JSON bytes,
        /// compressed on request.
        /// </summary>
        public static W83ResultByteInfo GetItemInOutFlow(bool isCompress, List<Conditions> where)
        {
            try
            {
                // sql receives the SELECT and msg any refusal reason.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // The blank W83ItemInOutFlow tells the builder which model to query.
                if (GlobalHelper.GetSelectSqlOfAttribute(new W83ItemInOutFlow(), ref sql, where, ref lsqlp, ref msg))
                {
                    List<W83ItemInOutFlow> results = new List<W83ItemInOutFlow>();
                    // Runs the in/out flow query with the builder's parameters.
                    DataSet ds = DBHelper.ExecuteDataSet(sql, lsqlp.ToArray());
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            W83ItemInOutFlow inOutFlow = new W83ItemInOutFlow();
                            // Each row is mapped onto a new in/out flow model.
                            inOutFlow = (W83ItemInOutFlow)GlobalHelper.SetVal(inOutFlow, dr);
                            results.Add(inOutFlow);
                        }
                    }
                    // Only the encoding depends on isCompress.
                    if (!isCompress)
                    {
                        // UTF-8 JSON bytes of the flow list.
                        var buff = Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(results));
                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }
                    else
                    {
                        // The JSON bytes are compressed before being returned.
                        var buff = JsonTools.Compression(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(results)), System.IO.Compression.CompressionMode.Compress);

                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }

                }
                else
                {
                    // The builder's refusal reason is returned.
                    return new W83ResultByteInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // Logs the exception text and returns the generic in/out flow read failure.
                LogUtility.WriteErrorLog("获取出入库记录信息失败，错误信息：" + ex.Message);
                return new W83ResultByteInfo()
                {
                    State = false,
                    Message = "获取出入库记录信息失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }

        /// <summary>
        /// Returns the item summary report for the conditions as JSON bytes, compressed on request.
        /// </summary>
        public static W83ResultByteInfo GetPosItemSummaryInfo(bool isCompress, List<Conditions> where)
        {
            try
            {
                // sql receives the report SQL and msg the AutoSql builder's reason for any
                // refusal.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // Report readers build their query through GetSelectSqlOfAutoSql. The conditions
                // are applied to each report model's own SQL.
                if (GlobalHelper.GetSelectSqlOfAutoSql(new W83PosItemSummaryInfo(), ref sql, where, ref lsqlp, ref msg))
                {
                    // An empty report yields an empty JSON array.
                    List<W83PosItemSummaryInfo> litem = new List<W83PosItemSummaryInfo>();
                    // Runs the report query. Only the first table is mapped.
                    DataSet ds = DBHelper.ExecuteDataSet(sql, lsqlp.ToArray());
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            W83PosItemSummaryInfo inOutFlow = new W83PosItemSummaryInfo();
                            // Each report row is mapped onto a new W83PosItemSummaryInfo (the
                            // local keeps an unrelated name).
                            inOutFlow = (W83PosItemSummaryInfo)GlobalHelper.SetVal(inOutFlow, dr);
                            litem.Add(inOutFlow);
                        }
                    }
                    // Only the encoding depends on isCompress.
                    if (!isCompress)
                    {
                        var buff = Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(litem));
                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }
                    else
                    {
                        // The JSON bytes are compressed before being returned.
                        var buff = JsonTools.Compression(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(litem)), System.IO.Compression.CompressionMode.Compress);

                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }

                }
                else
                {
                    // The AutoSql builder's refusal reason is returned.
                    return new W83ResultByteInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // Logs the exception text and returns the generic item summary report failure.
                LogUtility.WriteErrorLog("获取商品汇总报表信息失败，错误信息：" + ex.Message);
                return new W83ResultByteInfo()
                {
                    State = false,
                    Message = "获取商品汇总报表失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }

        /// <summary>
        /// Returns the class summary report for the conditions as JSON bytes, compressed on
        /// request, built through the AutoSql builder.
        /// </summary>
        public static W83ResultByteInfo GetPosClassSummaryInfo(bool isCompress, List<Conditions> where)
        {
            try
            {
                // sql receives the report SQL and msg any refusal reason.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // The blank W83PosClassSummaryInfo supplies the report definition that the
                // conditions are applied to.
                if (GlobalHelper.GetSelectSqlOfAutoSql(new W83PosClassSummaryInfo(), ref sql, where, ref lsqlp, ref msg))
                {
                    List<W83PosClassSummaryInfo> litem = new List<W83PosClassSummaryInfo>();
                    // Runs the report query. Only the first table is mapped.
                    DataSet ds = DBHelper.ExecuteDataSet(sql, lsqlp.ToArray());
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            W83PosClassSummaryInfo inOutFlow = new W83PosClassSummaryInfo();
                            // Each report row is mapped onto a new class summary model.
                            inOutFlow = (W83PosClassSummaryInfo)GlobalHelper.SetVal(inOutFlow, dr);
                            litem.Add(inOutFlow);
                        }
                    }
                    // Only the encoding depends on isCompress.
                    if (!isCompress)
                    {
                        var buff = Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(litem));
                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }
                    else
                    {
                        // The JSON bytes are compressed before being returned.
                        var buff = JsonTools.Compression(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(litem)), System.IO.Compression.CompressionMode.Compress);

                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }

                }
                else
                {
                    // The AutoSql builder's refusal reason is returned.
                    return new W83ResultByteInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // Logs the exception text and returns the generic class summary report failure.
                LogUtility.WriteErrorLog("获取类别汇总报表信息失败，错误信息：" + ex.Message);
                return new W83ResultByteInfo()
                {
                    State = false,
                    Message = "获取类别汇总报表失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }

        /// <summary>
        /// Returns the cashier summary report for the conditions as JSON bytes, compressed on
        /// request, built through the AutoSql builder.
        /// </summary>
        public static W83ResultByteInfo GetPosCashierSummaryInfo(bool isCompress, List<Conditions> where)
        {
            try
            {
                // sql receives the report SQL and msg any refusal reason.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // The blank W83PosCashierSummaryInfo supplies the report definition.
                if (GlobalHelper.GetSelectSqlOfAutoSql(new W83PosCashierSummaryInfo(), ref sql, where, ref lsqlp, ref msg))
                {
                    List<W83PosCashierSummaryInfo> litem = new List<W83PosCashierSummaryInfo>();
                    // Runs the report query. Only the first table is mapped.
                    DataSet ds = DBHelper.ExecuteDataSet(sql, lsqlp.ToArray());
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            W83PosCashierSummaryInfo inOutFlow = new W83PosCashierSummaryInfo();
                            // Each report row is mapped onto a new cashier summary model.
                            inOutFlow = (W83PosCashierSummaryInfo)GlobalHelper.SetVal(inOutFlow, dr);
                            litem.Add(inOutFlow);
                        }
                    }
                    // Only the encoding depends on isCompress.
                    if (!isCompress)
                    {
                        var buff = Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(litem));
                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }
                    else
                    {
                        // The JSON bytes are compressed before being returned.
                        var buff = JsonTools.Compression(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(litem)), System.IO.Compression.CompressionMode.Compress);

                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }

                }
                else
                {
                    // The AutoSql builder's refusal reason is returned.
                    return new W83ResultByteInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // Logs the exception text and returns the generic cashier summary report failure.
                LogUtility.WriteErrorLog("获取收银汇总报表信息失败，错误信息：" + ex.Message);
                return new W83ResultByteInfo()
                {
                    State = false,
                    Message = "获取收银汇总报表失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }

        /// <summary>
        /// Returns the item sales summary report for the conditions as JSON bytes, compressed on
        /// request, built through the AutoSql builder.
        /// </summary>
        public static W83ResultByteInfo GetCustItemSaleSummaryInfo(bool isCompress, List<Conditions> where)
        {
            try
            {
                // sql receives the report SQL and msg any refusal reason.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // The blank W83CustItemSaleSummaryInfo supplies the report definition.
                if (GlobalHelper.GetSelectSqlOfAutoSql(new W83CustItemSaleSummaryInfo(), ref sql, where, ref lsqlp, ref msg))
                {
                    List<W83CustItemSaleSummaryInfo> litem = new List<W83CustItemSaleSummaryInfo>();
                    // Runs the report query. Only the first table is mapped.
                    DataSet ds = DBHelper.ExecuteDataSet(sql, lsqlp.ToArray());
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            W83CustItemSaleSummaryInfo cust = new W83CustItemSaleSummaryInfo();
                            // Each report row is mapped onto a new sales summary model.
                            cust = (W83CustItemSaleSummaryInfo)GlobalHelper.SetVal(cust, dr);
                            litem.Add(cust);
                        }
                    }
                    // Only the encoding depends on isCompress.
                    if (!isCompress)
                    {
                        var buff = Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(litem));
                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }
                    else
                    {
                        // The JSON bytes are compressed before being returned.
                        var buff = JsonTools.Compression(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(litem)), System.IO.Compression.CompressionMode.Compress);

                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }

                }
                else
                {
                    // The AutoSql builder's refusal reason is returned.
                    return new W83ResultByteInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // Logs the exception text and returns the generic sales summary report failure.
                LogUtility.WriteErrorLog("获取按商品销售汇总报表信息失败，错误信息：" + ex.Message);
                return new W83ResultByteInfo()
                {
                    State = false,
                    Message = "获取按商品销售汇总报表失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }

        /// <summary>
        /// Returns the purchase summary report (by warehouse and sheet) for the conditions as JSON
        /// bytes, compressed on request, built through the AutoSql builder.
        /// </summary>
        public static W83ResultByteInfo GetSupInOutSummaryInfo(bool isCompress, List<Conditions> where)
        {
            try
            {
                // sql receives the report SQL and msg any refusal reason.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // The blank W83SupInOutSummaryInfo supplies the report definition.
                if (GlobalHelper.GetSelectSqlOfAutoSql(new W83SupInOutSummaryInfo(), ref sql, where, ref lsqlp, ref msg))
                {
                    List<W83SupInOutSummaryInfo> litem = new List<W83SupInOutSummaryInfo>();
                    // Runs the report query. Only the first table is mapped.
                    DataSet ds = DBHelper.ExecuteDataSet(sql, lsqlp.ToArray());
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            W83SupInOutSummaryInfo sup = new W83SupInOutSummaryInfo();
                            // Each report row is mapped onto a new purchase summary model.
                            sup = (W83SupInOutSummaryInfo)GlobalHelper.SetVal(sup, dr);
                            litem.Add(sup);
                        }
                    }
                    // Only the encoding depends on isCompress.
                    if (!isCompress)
                    {
                        var buff = Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(litem));
                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }
                    else
                    {
                        // The JSON bytes are compressed before being returned.
                        var buff = JsonTools.Compression(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(litem)), System.IO.Compression.CompressionMode.Compress);

                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }

                }
                else
                {
                    // The AutoSql builder's refusal reason is returned.
                    return new W83ResultByteInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // Logs the exception text and returns the generic purchase summary report failure.
                LogUtility.WriteErrorLog("获取按仓库按单采购汇总报表信息失败，错误信息：" + ex.Message);
                return new W83ResultByteInfo()
                {
                    State = false,
                    Message = "获取按仓库按单采购汇总报表失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }

        /// <summary>
        /// Returns the item stock summary report for the conditions as JSON bytes, compressed on
        /// request, built through the AutoSql builder.
        /// </summary>
        public static W83ResultByteInfo GetStockItemStockSummaryInfo(bool isCompress, List<Conditions> where)
        {
            try
            {
                // sql receives the report SQL and msg any refusal reason.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // The blank W83StockItemStockSummaryInfo supplies the report definition.
                if (GlobalHelper.GetSelectSqlOfAutoSql(new W83StockItemStockSummaryInfo(), ref sql, where, ref lsqlp, ref msg))
                {
                    List<W83StockItemStockSummaryInfo> litem = new List<W83StockItemStockSummaryInfo>();
                    // Runs the report query. Only the first table is mapped.
                    DataSet ds = DBHelper.ExecuteDataSet(sql, lsqlp.ToArray());
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            W83StockItemStockSummaryInfo stock = new W83StockItemStockSummaryInfo();
                            // Each report row is mapped onto a new stock summary model.
                            stock = (W83StockItemStockSummaryInfo)GlobalHelper.SetVal(stock, dr);
                            litem.Add(stock);
                        }
                    }
                    // Only the encoding depends on isCompress.
                    if (!isCompress)
                    {
                        var buff = Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(litem));
                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }
                    else
                    {
                        // The JSON bytes are compressed before being returned.
                        var buff = JsonTools.Compression(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(litem)), System.IO.Compression.CompressionMode.Compress);

                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }

                }
                else
                {
                    // The AutoSql builder's refusal reason is returned.
                    return new W83ResultByteInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // Logs the exception text and returns the generic stock summary report failure.
                LogUtility.WriteErrorLog("获取商品库存汇总报表信息失败，错误信息：" + ex.Message);
                return new W83ResultByteInfo()
                {
                    State = false,
                    Message = "获取商品库存汇总报表失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }

        /// <summary>
        /// Returns the daily class gross-profit report for the conditions as JSON bytes, compressed
        /// on request, built through the AutoSql builder.
        /// </summary>
        public static W83ResultByteInfo GetItemClassProfitsDayInfo(bool isCompress, List<Conditions> where)
        {
            try
            {
                // sql receives the report SQL and msg any refusal reason.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // The blank W83ItemClassProfitsDayInfo supplies the report definition.
                if (GlobalHelper.GetSelectSqlOfAutoSql(new W83ItemClassProfitsDayInfo(), ref sql, where, ref lsqlp, ref msg))
                {
                    List<W83ItemClassProfitsDayInfo> litem = new List<W83ItemClassProfitsDayInfo>();
                    // Runs the report query. Only the first table is mapped.
                    DataSet ds = DBHelper.ExecuteDataSet(sql, lsqlp.ToArray());
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            W83ItemClassProfitsDayInfo itemClass = new W83ItemClassProfitsDayInfo();
                            // Each report row is mapped onto a new class profit model.
                            itemClass = (W83ItemClassProfitsDayInfo)GlobalHelper.SetVal(itemClass, dr);
                            litem.Add(itemClass);
                        }
                    }
                    // Only the encoding depends on isCompress.
                    if (!isCompress)
                    {
                        var buff = Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(litem));
                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }
                    else
                    {
                        // The JSON bytes are compressed before being returned.
                        var buff = JsonTools.Compression(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(litem)), System.IO.Compression.CompressionMode.Compress);

                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }

                }
                else
                {
                    // The AutoSql builder's refusal reason is returned.
                    return new W83ResultByteInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // Logs the exception text and returns the generic class profit report failure.
                LogUtility.WriteErrorLog("获取商品类别毛利日报表信息失败，错误信息：" + ex.Message);
                return new W83ResultByteInfo()
                {
                    State = false,
                    Message = "获取商品类别毛利日报表失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }

        /// <summary>
        /// Returns the daily item gross-profit report for the conditions as JSON bytes, compressed
        /// on request, built through the AutoSql builder.
        /// </summary>
        public static W83ResultByteInfo GetItemProfitsDayInfo(bool isCompress, List<Conditions> where)
        {
            try
            {
                // sql receives the report SQL and msg any refusal reason.
                string msg = "", sql = "";
                List<SqlParameter> lsqlp = new List<SqlParameter>();
                // The blank W83ItemProfitsDayInfo supplies the report definition.
                if (GlobalHelper.GetSelectSqlOfAutoSql(new W83ItemProfitsDayInfo(), ref sql, where, ref lsqlp, ref msg))
                {
                    List<W83ItemProfitsDayInfo> litem = new List<W83ItemProfitsDayInfo>();
                    // Runs the report query. Only the first table is mapped.
                    DataSet ds = DBHelper.ExecuteDataSet(sql, lsqlp.ToArray());
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            W83ItemProfitsDayInfo itemProfits = new W83ItemProfitsDayInfo();
                            // Each report row is mapped onto a new item profit model.
                            itemProfits = (W83ItemProfitsDayInfo)GlobalHelper.SetVal(itemProfits, dr);
                            litem.Add(itemProfits);
                        }
                    }
                    // Only the encoding depends on isCompress.
                    if (!isCompress)
                    {
                        var buff = Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(litem));
                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }
                    else
                    {
                        // The JSON bytes are compressed before being returned.
                        var buff = JsonTools.Compression(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(litem)), System.IO.Compression.CompressionMode.Compress);

                        return new W83ResultByteInfo()
                        {
                            Message = "获取成功！",
                            State = true,
                            Result = buff
                        };
                    }

                }
                else
                {
                    // The AutoSql builder's refusal reason is returned.
                    return new W83ResultByteInfo()
                    {
                        State = false,
                        Message = msg
                    };
                }

            }
            catch (Exception ex)
            {
                // Logs the exception text and returns the generic item profit report failure.
                LogUtility.WriteErrorLog("获取商品毛利日报表信息失败，错误信息：" + ex.Message);
                return new W83ResultByteInfo()
                {
                    State = false,
                    Message = "获取商品毛利日报表失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }

        /// <summary>
        /// Member consumption report: one query pair returns the flow headers (first result set)
        /// and their item lines (second result set), and each header is given the lines with the
        /// same FlowNo. Only StartDate and EndDate are read from the conditions, but an empty
        /// condition list is still rejected.
        /// </summary>
        public static W83ResultInfo GetPosItemDetailInfo(List<Conditions> where)
        {
            // The check runs before the query text is built and returns a message that the
            // conditions cannot be empty.
            if (where == null || where.Count == 0)
            {
                return new W83ResultInfo()
                {
                    State = false,
                    Message = "查询条件不能为空"
                };
            }

            try
            {
                // Both queries join the pay flow on flow_id = 1 so each sale flow matches a single
                // payment row. Joining every payment would repeat the sale lines and inflate the
                // sums. The inner join to pos_vip_info keeps only sales with a member card.
                var sql = @"select convert(varchar(20),s.oper_date,120) as SaleDate,
                            t.type_name as Organize,
                            s.flow_no as FlowNo,
                               v.vip_name as VipName,
                               p.vip_no as VipNo,
                               v.mobile_no as MobileNo,
                               SaleAmt = sum(s.sale_amt),
                               b.branch_name AS BranchName,
                               max(p.other1) as Other1 
                            from pos_t_saleflow s
                            inner join pos_t_payflow p on s.flow_no= p.flow_no and p.flow_id = 1
                            inner join pos_vip_info v on v.card_id= p.vip_no
                            left join pos_vip_type t on t.type_id = v.card_type
                            left join ba_stock_info b on s.branch_no= b.branch_no
                            where s.sale_way = 'A' 
                            and convert(varchar(10),s.oper_date,120) between @StartDate and @EndDate
                            group by s.oper_date,t.type_name,s.flow_no,p.vip_no,v.vip_name,v.mobile_no,b.branch_name
                            order by s.oper_date desc;
                            select s.flow_no as FlowNo,
                            s.item_no as ItemNo,
                            bi.item_name as ItemName,
                            bi.item_size as ItemSize,
                            u.unit_name as UnitName,
                            SaleQty = convert(decimal(16,4),s.sale_qty* case when bi.bind_flag='1' then bi.item_son_qty else 1 end),
                            Buytax = bi.buy_tax,
                            --sup_price_no_tax = in_price,
                            --sup_amt_no_tax = in_price * convert(decimal(16,4),s.sale_qty* case when bi.bind_flag='1' then bi.item_son_qty else 1 end),
                            --sup_sett_tax =in_price * convert(decimal(16,4),s.sale_qty* case when bi.bind_flag='1' then bi.item_son_qty else 1 end)* buy_tax,
                            --sup_sett_amt =in_price * convert(decimal(16,4),s.sale_qty* case when bi.bind_flag='1' then bi.item_son_qty else 1 end)* (1+buy_tax),          
                            SalePrice = convert(decimal(16,4),s.sale_price/case when bi.bind_flag='1' and isnull(bi.item_son_qty,1)<> 0 then isnull(bi.item_son_qty,1) else 1 end),
                            SaleAmt = s.sale_amt          
                            from pos_t_saleflow s
                            inner join pos_t_payflow p on s.flow_no= p.flow_no and p.flow_id = 1
                            inner join item bi with(nolock) on bi.item_no = s.item_no 
                            left join ba_unit_info u on bi.unit_no = u.unit_no
                            where s.sale_way = 'A' and convert(varchar(10),s.oper_date,120) between @StartDate and @EndDate";
                // The parameter names carry no "@" prefix. They bind to @StartDate and @EndDate,
                // which appear in both SELECTs of the batch.
                List<SqlParameter> plist = new List<SqlParameter>();
                // The first matching condition wins if StartDate appears more than once.
                var startdate = where.FirstOrDefault(a => a.AttributeName == "StartDate");
                // The first matching condition wins if EndDate appears more than once.
                var enddate = where.FirstOrDefault(a => a.AttributeName == "EndDate");
                // A missing date, or one with a null Value, defaults to today, so leaving both out
                // reports today only.
                plist.Add(new SqlParameter("StartDate", startdate.Value != null ? startdate.Value : DateTime.Now.ToString("yyyy-MM-dd")));
                plist.Add(new SqlParameter("EndDate", enddate.Value != null ? enddate.Value : DateTime.Now.ToString("yyyy-MM-dd")));
                List<W83PosFlowInfo> lorder = new List<W83PosFlowInfo>();
                // Both ends are compared as "yyyy-mm-dd" text with BETWEEN, so equal start and end
                // dates cover that whole day. For bound items the second set scales the line:
                // bind_flag '1', item_son_qty 6, sale_qty 2 and sale_price 60 give SaleQty 12 and
                // SalePrice 10, while SaleAmt stays as stored.
                DataSet ds = DBHelper.ExecuteDataSet(sql, plist.ToArray());
                // Only the table count is checked, and Tables[1] is assumed to exist because the
                // batch always returns two result sets.
                if (ds != null && ds.Tables?.Count > 0)
                {
                    // Holds every line of every flow in the range, before they are grouped by
                    // header.
                    List<W83PosFlowDetInfo> ldet = new List<W83PosFlowDetInfo>();
                    // Details are read first so each header can pick its own lines by FlowNo
                    // below.
                    foreach (DataRow dr in ds.Tables[1].Rows)
                    {
                        W83PosFlowDetInfo det = new W83PosFlowDetInfo();
                        // Each line row is mapped onto a W83PosFlowDetInfo.
                        det = (W83PosFlowDetInfo)GlobalHelper.SetVal(det, dr);
                        ldet.Add(det);
                    }
                    // Headers come in the first SELECT's order, newest oper_date first.
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        W83PosFlowInfo order = new W83PosFlowInfo();
                        // The header is mapped from its row before its lines are attached.
                        order = (W83PosFlowInfo)GlobalHelper.SetVal(order, dr);
                        // Matching is a linear scan of all lines for each header. A flow with no
                        // lines gets an empty list.
                        order.SaleDetail = ldet.Where(a => a.FlowNo == order.FlowNo).Select(a => new W83PosFlowDet
                        {
                            ItemNo = a.ItemNo,
                            ItemName = a.ItemName,
                            ItemSize = a.ItemSize,
                            SaleQty = a.SaleQty,
                            Buytax = a.Buytax,
                            UnitName = a.UnitName,
                            SalePrice = a.SalePrice,
                            SaleAmt = a.SaleAmt
                        }).ToList();

                        // Each header is added with its matched lines.
                        lorder.Add(order);
                    }
                }

                // Result is the JSON string of the headers, each carrying its SaleDetail list.
                // With no tables the list is empty and success is still reported.
                return new W83ResultInfo()
                {
                    Message = "获取成功！",
                    State = true,
                    Result = JsonTools.JavaObjectToJson(lorder)
                };
            }
            catch (Exception ex)
            {
                // Logs the exception text and returns the generic consumption report failure.
                LogUtility.WriteErrorLog("获取消费明细报表信息失败，错误信息：" + ex.Message);
                return new W83ResultInfo()
                {
                    State = false,
                    Message = "获取消费明细报表失败，详细信息请查看泰格第三方API数据接口程序日志。"
                };
            }
        }
    }

}
