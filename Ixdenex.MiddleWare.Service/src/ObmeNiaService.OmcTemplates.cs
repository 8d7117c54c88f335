/*
 * Exposes template, dish item, item class, screen, image and option operations as REST-style WCF
 * endpoints that return JSON text. Each endpoint writes a start entry to TigerLog, hands its
 * inputs to a static method of BLL.Monitoer.MonitoerHelper, and serializes whatever that method
 * returns with JsonConvert. When an exception is thrown inside the try block, the full exception
 * text is logged and a MonitoerResult with Success set to false and a fixed message is serialized
 * instead. The caller gets a JSON error object rather than a service fault. The two POST endpoints
 * first read the request body into form fields and check the required ones; the GET endpoints
 * forward their query values as bound by WCF.
 */
using System;
using System.ServiceModel.Configuration;
using System.Web;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Activation;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Description;
using System.IO;
using System.IO.Compression;
using System.Web.Security;
using System.Web.UI;
using System.Web.Hosting;
using Newtonsoft.Json;
using System.Collections.Specialized;

using Ixdenex.Global;
using Ixdenex.MiddleWare.Service.BLL;

using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using ICSharpCode.SharpZipLib.Zip;
using System.Web.Services;
using Ixdenex.MiddleWare.Models.MonitoerInfo;
using System.Web.Script.Serialization;
using System.Xml.Serialization;
using System.Collections.Concurrent;


using System.Web.Services.Protocols;
using Dapper;
using RalriTix.Client.Model;
using LitJson;
using Ixdenex.MiddleWare.Service.BLL.Alipay;

using System.Security.AccessControl;
using System.Security.Principal;
using System.Management;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Drawing.Imaging;

namespace Ixdenex.MiddleWare.Service
{
    /// <summary>
    /// WCF应用层服务接口服务实现类
    /// </summary>
    public partial class ObmeNiaService
    {

        #region 方案模板


        /// <summary>
        /// 添加礼品模板
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [OperationContract]
        [WebGet(BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "/OMCAddTemplate?template_name={template_name}&template_type={template_type}")]
        public string OMCAddTemplate(string template_name, int template_type)
        {
            // The start entry is written before the try block, so an exception raised while
            // logging is not turned into a MonitoerResult here and leaves the method.
            TigerLog.Register("TigerGift", "CallService", "开始", TigerLogType.Normal);

            try
            {
                // template_type is an int bound from the query string by the UriTemplate, so text
                // that cannot be converted fails during WCF parameter conversion, before this line
                // runs.
                var result = BLL.Monitoer.MonitoerHelper.AddTemplate(template_name, template_type);

                // The helper's result is serialized as is, so the JSON shape on success is
                // whatever AddTemplate returns, while the catch path always produces a
                // MonitoerResult shape.
                return JsonConvert.SerializeObject(result);
            }
            catch (Exception ex)
            {
                // ex.ToString() includes the exception type, message, stack trace and inner
                // exceptions, so the log holds the full detail while the client only sees the
                // fixed message below.
                TigerLog.Register("TigerGift", "CallService", $"异常:{ex.ToString()}", TigerLogType.Error);

                var result = new MonitoerResult();
                result.Success = false;
                result.Message = "OMC新增模板异常";

                return JsonConvert.SerializeObject(result);
            }
        }


        /// <summary>
        /// 设置模板属性
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json,
            Method = "POST", UriTemplate = "OMCSetTemplate")]
        public string OMCSetTemplate(Stream stream)
        {
            // result stays empty until the helper call at the end of the try block succeeds; every
            // validation failure returns its own JSON directly, so this value is only returned
            // after a successful call.
            string result = string.Empty;

            try
            {
                // The start entry is logged inside the try block here, so a logging exception is
                // caught and reported with the generic message like any other failure.
                TigerLog.Register("TigerGift", "CallService", "开始", TigerLogType.Normal);

                // NameValueCollection.Get returns null for a key that is absent, so the
                // IsNullOrEmpty checks below treat a missing field and an empty field the same
                // way.
                NameValueCollection dataForm = this.GetObject<NameValueCollection>(stream);


                string strTemplateNo = dataForm.Get("template_no");

                string strOption = dataForm.Get("option_key");

                string strValue = dataForm.Get("option_value");

                string strType = dataForm.Get("option_type");

                string strComment = dataForm.Get("comment");

                // The checks run in a fixed order and return on the first failure, so a request
                // missing both option_key and comment only reports the option_key message.
                if (string.IsNullOrEmpty(strTemplateNo))
                {
                    var resultD = new MonitoerResult();
                    resultD.Success = false;
                    resultD.Message = "参数template_no不能为空";

                    return JsonConvert.SerializeObject(resultD);

                }

                if (string.IsNullOrEmpty(strOption))
                {
                    var resultD = new MonitoerResult();
                    resultD.Success = false;
                    resultD.Message = "参数option_key不能为空";

                    return JsonConvert.SerializeObject(resultD);

                }

                if (string.IsNullOrEmpty(strValue))
                {
                    var resultD = new MonitoerResult();
                    resultD.Success = false;
                    resultD.Message = "参数option_value不能为空";

                    return JsonConvert.SerializeObject(resultD);

                }

                if (string.IsNullOrEmpty(strType))
                {
                    var resultD = new MonitoerResult();
                    resultD.Success = false;
                    resultD.Message = "参数option_type不能为空";

                    return JsonConvert.SerializeObject(resultD);

                }

                // Only null and empty text are rejected, so a comment made of spaces, for example
                // " ", passes this check and reaches SetTemplate.
                if (string.IsNullOrEmpty(strComment))
                {
                    var resultD = new MonitoerResult();
                    resultD.Success = false;
                    resultD.Message = "参数comment不能为空";

                    return JsonConvert.SerializeObject(resultD);

                }

                // Despite its name, iOption receives the parsed template number, which becomes the
                // first argument to SetTemplate; for example template_no "12" gives 12, while
                // "12a" or a value beyond the int range fails TryParse.
                int iOption = 0;
                if (!int.TryParse(strTemplateNo, out iOption))
                {
                    var resultD = new MonitoerResult();
                    resultD.Success = false;
                    resultD.Message = "参数strTemplateNo不是数字";

                    return JsonConvert.SerializeObject(resultD);
                }

                int iType = 0;
                // option_type must parse as an int, but option_value is not parsed and goes to
                // SetTemplate as text exactly as received.
                if (!int.TryParse(strType, out iType))
                {
                    var resultD = new MonitoerResult();
                    resultD.Success = false;
                    resultD.Message = "参数option_type不是数字";

                    return JsonConvert.SerializeObject(resultD);
                }


                // Arguments are passed in the order template number, option type, option key,
                // option value, comment; changing the helper signature means keeping this order in
                // step.
                result = JsonConvert.SerializeObject(BLL.Monitoer.MonitoerHelper.SetTemplate(iOption, iType, strOption, strValue, strComment));
            }
            catch (Exception ex)
            {
                TigerLog.Register("TigerGift", "CallService", $"异常:{ex.ToString()}", TigerLogType.Error);

                var resultE = new MonitoerResult();
                resultE.Success = false;
                resultE.Message = "OMC设置模板异常";

                return JsonConvert.SerializeObject(resultE);
            }

            // Reached only after SetTemplate returned and its result was serialized.
            return result;
        }


        /// <summary>
        /// 获得所有模板信息
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [OperationContract]
        [WebGet(BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json,
           UriTemplate = "/OMCGetTemplates")]
        public string OMCGetTemplates()
        {
            // As in OMCAddTemplate, this start entry sits outside the try block.
            TigerLog.Register("TigerGift", "CallService", "开始", TigerLogType.Normal);

            try
            {
                // GetTemplate takes no filter, so the response holds whatever full template list
                // the helper returns.
                return JsonConvert.SerializeObject(BLL.Monitoer.MonitoerHelper.GetTemplate());
            }
            catch (Exception ex)
            {
                TigerLog.Register("TigerGift", "CallService", $"异常:{ex.ToString()}", TigerLogType.Error);

                var result = new MonitoerResult();
                result.Success = false;
                // This message text matches the one in OMCAddTemplate, so the logged stack trace,
                // not the client message, shows which endpoint failed.
                result.Message = "OMC新增模板异常";

                return JsonConvert.SerializeObject(result);
            }
        }

        /// <summary>
        /// 获得模板菜品关联信息
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [OperationContract]
        [WebGet(BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "/OMCGetItems?pageIndex={pageIndex}&pageSize={pageSize}&sqlWhere={sqlWhere}")]
        public string OMCGetItems(int pageIndex, int pageSize, string sqlWhere)
        {
            TigerLog.Register("TigerGift", "CallService", "开始", TigerLogType.Normal);

            try
            {
                // pageIndex, pageSize and sqlWhere are forwarded with no checks here; which page
                // numbers, sizes and filter text are accepted is decided entirely inside GetItems.
                var result = BLL.Monitoer.MonitoerHelper.GetItems(pageIndex, pageSize, sqlWhere);

                return JsonConvert.SerializeObject(result);

            }
            catch (Exception ex)
            {
                TigerLog.Register("TigerGift", "CallService", $"异常:{ex.ToString()}", TigerLogType.Error);

                var result = new MonitoerResult();
                result.Success = false;
                // Several endpoints in this region return this same fixed message on failure, so
                // clients cannot tell them apart by message and the error log entry is the way to
                // identify the source.
                result.Message = "为模板增加菜品";

                return JsonConvert.SerializeObject(result);
            }
        }


        /// <summary>
        /// 获得完整的模板菜品关联信息
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [OperationContract]
        [WebGet(BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "/GetItemFulls?pageIndex={pageIndex}&pageSize={pageSize}&sqlWhere={sqlWhere}")]
        public string GetItemFulls(int pageIndex, int pageSize, string sqlWhere)
        {
            TigerLog.Register("TigerGift", "CallService", "开始", TigerLogType.Normal);

            try
            {
                // Same flow as OMCGetItems, with the same unchecked paging and filter values, but
                // the data comes from GetItemFulls.
                var result = BLL.Monitoer.MonitoerHelper.GetItemFulls(pageIndex, pageSize, sqlWhere);

                return JsonConvert.SerializeObject(result);

            }
            catch (Exception ex)
            {
                TigerLog.Register("TigerGift", "CallService", $"异常:{ex.ToString()}", TigerLogType.Error);

                var result = new MonitoerResult();
                result.Success = false;
                result.Message = "为模板增加菜品";

                return JsonConvert.SerializeObject(result);
            }
        }


        /// <summary>
        /// 获得菜品类别
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [OperationContract]
        [WebGet(BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json,
             UriTemplate = "/OMCGetItemClass")]
        public string OMCGetItemClass()
        {
            TigerLog.Register("TigerGift", "CallService", "开始", TigerLogType.Normal);

            try
            {
                // GetItemClass takes no input, so this endpoint fails only through an exception
                // inside the helper.
                var result = BLL.Monitoer.MonitoerHelper.GetItemClass();

                return JsonConvert.SerializeObject(result);

            }
            catch (Exception ex)
            {
                TigerLog.Register("TigerGift", "CallService", $"异常:{ex.ToString()}", TigerLogType.Error);

                var result = new MonitoerResult();
                result.Success = false;
                result.Message = "为模板增加菜品";

                return JsonConvert.SerializeObject(result);
            }
        }



        /// <summary>
        /// 为模板增加菜品
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json,
            Method = "POST", UriTemplate = "OMCAddTmeplateItem")]
        public string OMCAddTmeplateItem(Stream stream)
        {
            string result = string.Empty;

            // The start entry is logged before the try block, unlike OMCSetTemplate, where it is
            // inside.
            TigerLog.Register("TigerGift", "CallService", "开始", TigerLogType.Normal);

            try
            {
                // The body is read the same way as in OMCSetTemplate, so missing keys come back as
                // null.
                NameValueCollection dataForm = this.GetObject<NameValueCollection>(stream);


                string strTemplateNo = dataForm.Get("template_no");

                // items is kept as raw text; its inner format is interpreted by AddTmeplateItem,
                // not checked here beyond being non-empty.
                string strItemInfo = dataForm.Get("items");

                // Only two fields are required here; the numeric form of template_no is not
                // checked before conversion below.
                if (string.IsNullOrEmpty(strTemplateNo))
                {
                    var resultD = new MonitoerResult();
                    resultD.Success = false;
                    resultD.Message = "参数template_no不能为空";

                    return JsonConvert.SerializeObject(resultD);

                }

                if (string.IsNullOrEmpty(strItemInfo))
                {
                    var resultD = new MonitoerResult();
                    resultD.Success = false;
                    resultD.Message = "参数items不能为空";

                    return JsonConvert.SerializeObject(resultD);

                }

                // Convert.ToInt32 throws on non-numeric or out-of-range text, so a template_no
                // such as "abc" ends in the catch block and returns the generic message instead of
                // a field-specific validation message.
                result = JsonConvert.SerializeObject(BLL.Monitoer.MonitoerHelper.AddTmeplateItem(Convert.ToInt32(strTemplateNo), strItemInfo));
            }
            catch (Exception ex)
            {
                TigerLog.Register("TigerGift", "CallService", $"异常:{ex.ToString()}", TigerLogType.Error);

                var result1 = new MonitoerResult();
                result1.Success = false;
                result1.Message = "为模板增加菜品";

                return JsonConvert.SerializeObject(result1);
            }

            // Reached only after AddTmeplateItem returned and its result was serialized.
            return result;
        }



        /// <summary>
        /// 获得模板属性
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [OperationContract]
        [WebGet(BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json,
           UriTemplate = "/OMCGetTemplateProperty?template_no={template_no}")]
        public string OMCGetTemplateProperty(string template_no)
        {
            TigerLog.Register("TigerGift", "CallService", "开始", TigerLogType.Normal);

            try
            {

                // template_no is passed as a string with no emptiness or numeric check here,
                // unlike the POST endpoints, which parse their template number before calling the
                // helper.
                var result = BLL.Monitoer.MonitoerHelper.GetTemplateProperty(template_no);


                return JsonConvert.SerializeObject(result);

            }
            catch (Exception ex)
            {
                TigerLog.Register("TigerGift", "CallService", $"异常:{ex.ToString()}", TigerLogType.Error);

                var result = new MonitoerResult();
                result.Success = false;
                result.Message = "为模板增加菜品";

                return JsonConvert.SerializeObject(result);
            }
        }


        /// <summary>
        /// 获得屏幕模板对应信息
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [OperationContract]
        [WebGet(BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "/OMCGetBoothInfo?screen_no={screen_no}")]
        public string OMCGetBoothInfo(string screen_no)
        {
            TigerLog.Register("TigerGift", "CallService", "开始", TigerLogType.Normal);

            try
            {

                // The screen number from the query string goes to GetScreenProperty unchanged, so
                // any checking of screen_no happens in that helper.
                var result = BLL.Monitoer.MonitoerHelper.GetScreenProperty(screen_no);


                return JsonConvert.SerializeObject(result);

            }
            catch (Exception ex)
            {
                TigerLog.Register("TigerGift", "CallService", $"异常:{ex.ToString()}", TigerLogType.Error);

                var result = new MonitoerResult();
                result.Success = false;
                result.Message = "为模板增加菜品";

                return JsonConvert.SerializeObject(result);
            }
        }



        /// <summary>
        /// 获得图片信息
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [OperationContract]
        [WebGet(BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "/OMCGeImage?image_no={image_no}")]
        public string OMCGeImage(int image_no)
        {
            TigerLog.Register("TigerGift", "CallService", "开始", TigerLogType.Normal);

            try
            {
                // image_no is already an int bound by WCF from the query string, so non-numeric
                // input is rejected before this method runs and only helper failures reach the
                // catch block.
                return JsonConvert.SerializeObject(BLL.Monitoer.MonitoerHelper.GetImages(image_no));

            }
            catch (Exception ex)
            {
                TigerLog.Register("TigerGift", "CallService", $"异常:{ex.ToString()}", TigerLogType.Error);

                var result = new MonitoerResult();
                result.Success = false;
                result.Message = "为模板增加菜品";

                return JsonConvert.SerializeObject(result);
            }

        }



        /// <summary>
        /// 删除选项
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [OperationContract]
        [WebGet(BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "/OMCDelOption?option_key={option_key}")]
        public string OMCDelOption(string option_key)
        {
            TigerLog.Register("TigerGift", "CallService", "开始", TigerLogType.Normal);

            try
            {
                // option_key is forwarded unchanged to DelOption; there is no emptiness check
                // here, so an omitted or empty key reaches the helper as received.
                return JsonConvert.SerializeObject(BLL.Monitoer.MonitoerHelper.DelOption(option_key));
            }
            catch (Exception ex)
            {
                TigerLog.Register("TigerGift", "CallService", $"异常:{ex.ToString()}", TigerLogType.Error);

                var result = new MonitoerResult();
                result.Success = false;
                result.Message = "为模板增加菜品";

                // The serialized MonitoerResult carries Success false and the shared fixed
                // message, like every other catch block in this region.
                return JsonConvert.SerializeObject(result);
            }
        }

        #endregion





    }
}
