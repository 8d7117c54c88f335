/*
 * Builds JSON request envelopes for numbered medical insurance transactions, posts them through
 * HttpHelper.SDYBPostWebRequest and reads fields back from the reply's "output" object. A static
 * template dictionary holds the envelope fields that every request shares. Each public method
 * copies that template, sets "infno" to its transaction number, and stores its own parameters
 * under "input" as an object with a single "data" member. Sign, SignOut and GetCardAmount return
 * the reply's output.baseinfo_data or throw. Remind3161 and Remind3162 pass the raw reply to
 * GetRemindResult. The value Sign returns is what SignOut expects as sign_no.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Ixdenex.MiddleWare.Models;
using Ixdenex.Global;

namespace Ixdenex.MiddleWare.Service.BLL
{
    /// <summary>
    /// 日照市的医保中间件东软定点通用.
    /// </summary>
    public class SDYBHelper
    {
        /// <summary>
        /// Shared envelope template; callers never send it directly but copy it first, so per-call
        /// keys are set only on the copy.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, object> pub_pars;
        /// <summary>
        /// Runs once per process before the first use of the class, so every value set here is
        /// fixed for the process lifetime.
        /// </summary>
        static SDYBHelper()
        {
            // Because msgid is computed only here, every request made afterwards carries the same
            // value: a 14-digit yyyyMMddHHmmss stamp plus "001", giving 17 characters. The region
            // codes and receiver code are constants; the empty entries go out as empty strings
            // unless a method overwrites them on its copy.
            pub_pars = new Dictionary<string, object>()
            {
                {"infno",""},//交易编号
                {"msgid",DateTime.Now.ToString("yyyyMMddHHmmss")+"001"},//交易信息发送方报文标识号
                {"mdtrtarea_admvs","371122"},//就医地医保区划
                {"insuplc_admdvs","371122"},//参保地医保区划
                {"recer_sys_code","NS"},//接收方系统编号
                {"dev_no",""},//设备编号
                {"dev_safe_info",""},//设备安全信息
                {"cainfo",""},//cainfo
                {"signtype",""},//signtype
                {"inf_refmsgid",""},//原报报文id
                {"input",""}//业务数据段
            };
        }
        /// <summary>
        /// 查询银行卡剩余金额
        /// </summary>
        /// <param name="idn_no">个人编号</param>
        /// <param name="card_no">银行卡号</param>
        /// <returns></returns>
        public static string GetCardAmount(string idn_no, string card_no)
        {
            string str_result = string.Empty;
            try
            {
                // The copy constructor gives a new dictionary with the same keys and values, so
                // overwriting "infno" and "input" below leaves pub_pars as it was for later calls.
                Dictionary<string, object> dicpars = new Dictionary<string, object>(pub_pars);
                Dictionary<string, string> pars = new Dictionary<string, string>();
                dicpars["infno"] = "1301";

                pars.Add("idn_no", idn_no);
                pars.Add("cardno", card_no);

                // Serialized, this becomes "input":{"data":{"idn_no":...,"cardno":...}}, the shape
                // the other transactions also use.
                dicpars["input"] = new { data = pars };

                str_result = HttpHelper.SDYBPostWebRequest("http://sdyb.example/api", JsonTools.JavaObjectToJson(dicpars), Encoding.UTF8, GlobalHelper._Global._MiddleWareArgs.HttpsTls);

                // Any reply that fails to parse, or that parses but has no "output" key, ends in
                // an exception carrying the raw reply text, so the caller can see what came back.
                Dictionary<string, object> jobj = JsonTools.JavaJsonToObject<Dictionary<string, object>>(str_result);
                if (jobj == null || !jobj.ContainsKey("output"))
                {
                    throw new Exception("查询银行卡剩余金额失败！返回字符串：" + str_result);
                }
                // Serializing output back to JSON and reading it as a string dictionary reshapes
                // the loosely typed object so that its fields can be looked up as strings.
                Dictionary<string, string> data = JsonTools.JavaJsonToObject<Dictionary<string, string>>(JsonTools.JavaObjectToJson(jobj["output"]));
                // Success means only that the key is present; an empty baseinfo_data is still
                // returned as is.
                if (data != null && data.ContainsKey("baseinfo_data"))
                {
                    return data["baseinfo_data"];
                }
                else
                {
                    throw new Exception("查询银行卡剩余金额失败！返回字符串：" + str_result);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 签到
        /// </summary>
        /// <param name="cashier_no">操作员</param>
        /// <returns></returns>
        public static string Sign(string cashier_no)
        {
            string str_result = string.Empty;
            try
            {
                Dictionary<string, object> dicpars = new Dictionary<string, object>(pub_pars);
                Dictionary<string, string> pars = new Dictionary<string, string>();
                dicpars["infno"] = "1101";
                // The device number and IP go inside the input data. The envelope's own dev_no and
                // dev_safe_info keys stay empty from the template.
                pars.Add("dev_no", OtherHelper.GetMAC());
                pars.Add("dev_safe_info", OtherHelper.getip());
                pars.Add("operator", cashier_no);

                dicpars["input"] = new { data = pars };

                // This call sends the whole envelope, including "input", as do GetCardAmount,
                // SignOut and the prescription calls.
                str_result = HttpHelper.SDYBPostWebRequest("http://sdyb.example/api/sign", JsonTools.JavaObjectToJson(dicpars), Encoding.UTF8, GlobalHelper._Global._MiddleWareArgs.HttpsTls);

                Dictionary<string, object> jobj = JsonTools.JavaJsonToObject<Dictionary<string, object>>(str_result);
                if (jobj == null || !jobj.ContainsKey("output"))
                {
                    throw new Exception("医保签到失败！返回字符串：" + str_result);
                }
                Dictionary<string, string> data = JsonTools.JavaJsonToObject<Dictionary<string, string>>(JsonTools.JavaObjectToJson(jobj["output"]));
                if (data != null && data.ContainsKey("baseinfo_data"))
                {
                    return data["baseinfo_data"];
                }
                else
                {
                    throw new Exception("医保签到失败！返回字符串：" + str_result);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 签退
        /// </summary>
        /// <param name="cashier_no">收银员工号</param>
        /// <param name="sign_no">签到时返回的查询码</param>
        /// <returns></returns>
        public static string SignOut(string cashier_no, string sign_no)
        {
            string str_result = string.Empty;
            try
            {
                Dictionary<string, object> dicpars = new Dictionary<string, object>(pub_pars);
                Dictionary<string, string> pars = new Dictionary<string, string>();
                dicpars["infno"] = "1102";
                // The sign_no from an earlier Sign call is sent back under the same key,
                // baseinfo_data, under which Sign received it.
                pars.Add("baseinfo_data", sign_no);
                pars.Add("operator", cashier_no);
                dicpars["input"] = new { data = pars };

                str_result = HttpHelper.SDYBPostWebRequest("http://sdyb.example/api", JsonTools.JavaObjectToJson(dicpars), Encoding.UTF8, GlobalHelper._Global._MiddleWareArgs.HttpsTls);

                Dictionary<string, object> jobj = JsonTools.JavaJsonToObject<Dictionary<string, object>>(str_result);
                if (jobj == null || !jobj.ContainsKey("output"))
                {
                    throw new Exception("医保签退失败！返回字符串：" + str_result);
                }
                Dictionary<string, string> data = JsonTools.JavaJsonToObject<Dictionary<string, string>>(JsonTools.JavaObjectToJson(jobj["output"]));
                if (data != null && data.ContainsKey("baseinfo_data"))
                {
                    return data["baseinfo_data"];
                }
                else
                {
                    throw new Exception("医保签退失败！返回字符串：" + str_result);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #region 医保上传处方(第3161号交易)
        /// <summary>
        /// 医保上传处方(第3161号交易)
        /// </summary>
        /// <param name="flow_no">处方号（建议：日期+操作员+流水号）</param>
        /// <param name="cert_type">证件类型</param>
        /// <param name="cert_no">证件号码</param>
        /// <param name="code_type">社保编码类型</param>
        /// <param name="med_type">医疗类别</param>
        /// <param name="psn_no">人员编号</param>
        /// <param name="patn_name">患者姓名</param>
        /// <param name="gend">性别</param>
        /// <param name="brdy">出生日期</param>
        /// <param name="insutype">险种类型</param>
        /// <param name="phar_certno">药师证书编号</param>
        /// <param name="phar_name">药师姓名</param>
        /// <returns></returns>
        public static string Remind3161(string flow_no, string cert_type, string cert_no, string code_type, string med_type,
            string psn_no, string patn_name, string gend, string brdy, string insutype, string phar_certno, string phar_name)
        {
            try
            {
                Dictionary<string, object> dicpars = new Dictionary<string, object>(pub_pars);
                Dictionary<string, string> pars = new Dictionary<string, string>();
                dicpars["infno"] = "3161";
                pars.Add("cert_type", cert_type);
                pars.Add("cert_no", cert_no);
                pars.Add("code_type", code_type);
                pars.Add("flow_no", flow_no);
                pars.Add("med_type", med_type);
                pars.Add("psn_no", psn_no);
                pars.Add("patn_name", patn_name);
                pars.Add("gend", gend);
                pars.Add("brdy", brdy);
                pars.Add("insutype", insutype);
                pars.Add("phar_certno", phar_certno);
                pars.Add("phar_name", phar_name);
                // All twelve fields are sent as given, including nulls; no field is checked or
                // required here.
                dicpars["input"] = new { data = pars };
                // Reply handling is left entirely to GetRemindResult, so this method does not
                // check for "output" itself.
                return GetRemindResult(HttpHelper.SDYBPostWebRequest("http://sdyb.example/api", JsonTools.JavaObjectToJson(dicpars), Encoding.UTF8, GlobalHelper._Global._MiddleWareArgs.HttpsTls));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 医保上传处方(第3162号交易)
        /// </summary>
        /// <param name="flow_no">处方号（建议：日期+操作员+流水号）</param>
        /// <param name="cert_type">证件类型</param>
        /// <param name="cert_no">证件号码</param>
        /// <param name="code_type">社保编码类型</param>
        /// <param name="med_type">医疗类别(普通门诊、慢性病门诊、普通住院 为"21"；定点零售药店购药为“41”)</param>
        /// <param name="psn_no">人员编号</param>
        /// <param name="patn_name">患者姓名</param>
        /// <param name="gend">性别</param>
        /// <param name="brdy">出生日期</param>
        /// <param name="insutype">险种类型</param>
        /// <param name="phar_certno">药师证书编号</param>
        /// <param name="phar_name">药师姓名</param>
        /// <param name="detail_str">选药明细传入:
        /// 格式：各行之间以^分隔，每行各项之间以\t分隔，每行至少15项</param>
        /// <returns></returns>
        public static string Remind3162(string flow_no, string cert_type, string cert_no, string code_type, string med_type,
            string psn_no, string patn_name, string gend, string brdy, string insutype, string phar_certno, string phar_name,
            string detail_str)
        {
            try
            {
                Dictionary<string, object> dicpars = new Dictionary<string, object>(pub_pars);
                // The value type is object, not string, because this dictionary also has to hold
                // the detail list added under "data".
                Dictionary<string, object> pars = new Dictionary<string, object>();
                dicpars["infno"] = "3162";
                pars.Add("cert_type", cert_type);
                pars.Add("cert_no", cert_no);
                pars.Add("code_type", code_type);
                pars.Add("flow_no", flow_no);
                pars.Add("med_type", med_type);
                pars.Add("psn_no", psn_no);
                pars.Add("patn_name", patn_name);
                pars.Add("gend", gend);
                pars.Add("brdy", brdy);
                pars.Add("insutype", insutype);
                pars.Add("phar_certno", phar_certno);
                pars.Add("phar_name", phar_name);

                #region 明细数据
                List<object> details_list = new List<object>();

                // detail_str must not be null, since Split is called on it directly. Example:
                // "r1^r2^" gives three pieces, and the empty third piece is skipped below.
                string[] rows = detail_str.Split('^');
                foreach (string row in rows)
                {

                    // Blank pieces come from a leading, trailing or doubled '^' and are ignored,
                    // not treated as errors.
                    if (string.IsNullOrEmpty(row)) continue;

                    string[] items = row.Split('\t');

                    // A row with fewer than 15 tab-separated items aborts the whole request before
                    // anything is sent. Items past index 14 are accepted but never read.
                    if (items.Length < 15)
                    {
                        throw new Exception("明细行[" + row + "]格式错误");
                    }

                    // Fields map to fixed positions: items[0] through items[9] as commented, then
                    // items[10] to items[14] as spec, count, unit, price and total amount. Values
                    // are passed through as text, with no numeric parsing.
                    details_list.Add(new
                    {
                        medcinfo_code = items[0], //药品编码,国家、省平台提供的有医保编码的药品，传药品编码。
                        medc_admdvs = items[1],//给药途径 取值药品字典表，由其他处方接口提供
                        medc_prep_type = items[2],//药品剂型  取值药品字典表，由其他处方接口提供
                        itemno = items[3],//明细流水号  从1开始递增
                        borm_presc_det_no = items[4],//电子处方明细流水号
                        medc_comn_name = items[5],//药品通用名(20190627交易指南更新，在共享协议方式下（一体机无法联网）是必填项)  医保有编码按医保标准,无编码自己填写
                        hosp_exe_dept_code = items[6],//医师执行科室编码(20190627交易指南更新，在共享协议方式下（一体机无法联网）是必填项) 取值医疗机构科室字典
                        hosp_doc_type = items[7],//医师类别(20190627交易指南更新，在共享协议方式下（一体机无法联网）是必填项) 取值医师类型字典表,由其他处方接口提供
                        hosp_doc_no = items[8],//医师编号(20190627交易指南更新，在共享协议方式下（一体机无法联网）是必填项) 电子处方时，要求为医院提供的唯一编码
                        hosp_doc_name = items[9],//医师姓名(20190627交易指南更新，在共享协议方式下（一体机无法联网）是必填项)
                        medc_spec = items[10],
                        medc_cnt = items[11],
                        medc_unit = items[12],
                        medc_pric = items[13],
                        medc_sumamt = items[14],
                    });
                }

                #endregion

                // The result nests twice: input.data holds the header fields plus a "data" array
                // of detail rows.
                pars.Add("data", details_list);//药品详情
                dicpars["input"] = new { data = pars };
                return GetRemindResult(HttpHelper.SDYBPostWebRequest("http://sdyb.example/api", JsonTools.JavaObjectToJson(dicpars), Encoding.UTF8, GlobalHelper._Global._MiddleWareArgs.HttpsTls));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 得到处方提醒审核反参
        /// </summary>
        /// <param name="result_str">返回的参数</param>
        /// <returns></returns>
        private static string GetRemindResult(object result_str)
        {
            try
            {
                // Lookup tables map single-digit result codes "1" to "4" to their descriptions.
                Dictionary<string, string> dic_chkrslt_code = new Dictionary<string, string>()
                {
                    {"1","审核通过"},
                    {"2","审核不通过"},
                    {"3","暂停挂起"},
                    {"4","审核过程发生错误"},
                };
                Dictionary<string, string> dic_text_codg = new Dictionary<string, string>()
                {
                    {"1","审核通过"},
                    {"2","无电子处方"},
                    {"3","电子处方审核异常"},
                    {"4","其他异常"},
                };
                Dictionary<string, object> return_dic = new Dictionary<string, object>();
                // The parameter is an object, so ToString turns it into the JSON text. A null
                // argument would throw here and be rethrown.
                Dictionary<string, object> jobj = JsonTools.JavaJsonToObject<Dictionary<string, object>>(result_str.ToString());
                if (jobj != null && jobj.ContainsKey("output"))
                {
                    // The same serialize-then-parse round trip as in the other methods, but into
                    // object values, because detail_infos holds an array and not a string.
                    Dictionary<string, object> data = JsonTools.JavaJsonToObject<Dictionary<string, object>>(JsonTools.JavaObjectToJson(jobj["output"]));

                    // Every field falls back to "" when its key is absent. The two exec_mode
                    // descriptions look up dic_text_codg: a missing key defaults to "1" and yields
                    // its description, but a present value outside "1" to "4" makes the indexer
                    // throw KeyNotFoundException, which is rethrown.
                    return_dic.Add("probut", new
                    {
                        chkrslt_code = data.ContainsKey("chkrslt_code") ? data["chkrslt_code"].ToString() : "",
                        chkrslt_date = data.ContainsKey("chkrslt_date") ? data["chkrslt_date"].ToString() : "",
                        text_codg = data.ContainsKey("text_codg") ? data["text_codg"].ToString() : "",
                        conscd_chkrslt_memo = data.ContainsKey("conscd_chkrslt_memo") ? data["conscd_chkrslt_memo"].ToString() : "",
                        hi_chkrslt_memo = data.ContainsKey("hi_chkrslt_memo") ? data["hi_chkrslt_memo"].ToString() : "",
                        flow_no = data.ContainsKey("flow_no") ? data["flow_no"].ToString() : "",
                        empower_conscd_code = data.ContainsKey("empower_conscd_code") ? data["empower_conscd_code"].ToString() : "",
                        empower_hi_code = data.ContainsKey("empower_hi_code") ? data["empower_hi_code"].ToString() : "",
                        orig_presc_chkrslt_desc = data.ContainsKey("orig_presc_chkrslt_desc") ? data["orig_presc_chkrslt_desc"].ToString() : "",
                        exec_mode1 = data.ContainsKey("medc_exec_modl_i") ? data["medc_exec_modl_i"].ToString() : "",
                        exec_mode1_desc = dic_text_codg[(data.ContainsKey("medc_exec_modl_i") ? data["medc_exec_modl_i"].ToString() : "1")],
                        exec_mode2 = data.ContainsKey("exec_modl_ii") ? data["exec_modl_ii"].ToString() : "",
                        exec_mode2_desc = dic_text_codg[(data.ContainsKey("exec_modl_ii") ? data["exec_modl_ii"].ToString() : "1")],
                        cost_tag = data.ContainsKey("cost_tag") ? data["cost_tag"].ToString() : "",
                    });

                    // detail_infos is optional. When it is absent, only the "probut" entry is
                    // built.
                    if (data != null && data.ContainsKey("detail_infos"))
                    {
                        // The array is reshaped into a list of dictionaries so that each row's
                        // keys can be tested one by one.
                        List<Dictionary<string, object>> list = JsonTools.JavaJsonToObject<List<Dictionary<string, object>>>(JsonTools.JavaObjectToJson(data["detail_infos"]));
                        List<object> details_list = new List<object>();
                        foreach (var item in list)
                        {
                            // Each row follows the same rule as the header: a missing key becomes
                            // "". Some output names differ from their source keys, such as
                            // error_type taken from hi_chkrslt_memo and aprv_flag from
                            // empower_conscd_code.
                            details_list.Add(new
                            {
                                presc_chkrslt_code = item.ContainsKey("presc_chkrslt_code") ? item["presc_chkrslt_code"].ToString() : "",
                                error_type = item.ContainsKey("hi_chkrslt_memo") ? item["hi_chkrslt_memo"].ToString() : "",
                                flow_no = item.ContainsKey("flow_no") ? item["flow_no"].ToString() : "",
                                error_medc_codg = item.ContainsKey("error_medc_codg") ? item["error_medc_codg"].ToString() : "",
                                error_medc_name = item.ContainsKey("error_medc_name") ? item["error_medc_name"].ToString() : "",
                                presc_chkrslt_text = item.ContainsKey("error_medc_name") ? item["error_medc_name"].ToString() : "",
                                aprv_flag = item.ContainsKey("empower_conscd_code") ? item["empower_conscd_code"].ToString() : "",
                            });
                        }
                        // The detail rows sit next to "probut" in return_dic, under the same key
                        // name as in the reply.
                        return_dic.Add("detail_infos", details_list);
                    }
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region  上传销售单据(交易3801)
        /// <summary>
        /// 第3801号交易-上传销售单据
        /// </summary>
        public static string UploadSale()
        {
            try
            {
                return "";
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion
    }
}
