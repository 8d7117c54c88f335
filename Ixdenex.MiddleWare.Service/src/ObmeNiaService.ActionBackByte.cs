/*
 * Exposes a POST endpoint that reads name/value pairs from the request body and routes the call by
 * its "category" value to one business handler. Each handler's result is serialized and
 * AES-encrypted into the returned bytes. Matching categories are tested in sequence and the first
 * match returns, so order decides which handler wins if two category values were equal. A request
 * whose category matches nothing gets an encrypted failure object instead of an error.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;
using System.Web;

using System.Web.Services.Protocols;

using Ixdenex.MiddleWare.Service.BLL;
using Tiger.Utility;
using static Ixdenex.MiddleWare.Service.Common;
using RalriTix.Client.Model;
using DataSet = System.Data.DataSet;


namespace Ixdenex.MiddleWare.Service
{
    /// <summary>
    /// ObmeNia
    /// </summary>
    public partial class ObmeNiaService
    {
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json,
            ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "IxdenexActionBackByte")]
      
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Byte[] IxdenexActionBackByte(System.IO.Stream stream)
        {
          
            // The whole body is consumed here, so every later branch reads only from this
            // collection and never from the stream.
            NameValueCollection columns = ParseQueryString(stream);
            var json = "";
            string token= "";
            string platform = "";

            // Absent keys become empty strings rather than null, so the Equals checks below can
            // run without a null check and simply fail to match.
            string category = columns.AllKeys.Contains("category") ? (string)columns["category"] : "";
            string parameter = columns.AllKeys.Contains("parameter") ? (string)columns["parameter"] : "";

            string operation_id = columns.AllKeys.Contains("operation_id") ? (string)columns["operation_id"] : "";
            string brand_code = columns.AllKeys.Contains("brand_code") ? (string)columns["brand_code"] : "";
            string shop_code= columns.AllKeys.Contains("shop_code") ? (string)columns["shop_code"] : "";

            if (columns.AllKeys.Contains("json"))
            {
                json = (string)columns["json"];
            }
            if (columns.AllKeys.Contains("token"))
            {
                token = (string)columns["token"];
            }
            if (columns.AllKeys.Contains("platform"))
            {
                platform = (string)columns["platform"];
            }
            //用户中心发送的数据
            if (category.Equals("ixdenex52_AccountCenter_send_to_pos"))
            {
                // The first two branches act under a fixed caller identity with user id "0" and a
                // branch-specific TM_CODE; later branches set no TM_CODE.
                var appInfo = new AndroidInfo();
                appInfo.UserId = "0";
                appInfo.UserName = "用户中心";
                appInfo.TM_CODE = "10000";
                  
                var data = new ObmeNiaBLL(appInfo);

                // These first two categories return before the token and platform check below, so
                // they never write the iOS log entry.
                return EncryptHelper.AesBackByteStr(data.AndroidAccountMessage(parameter));
            }//统计中心发送的数据
            else if (category.Equals("youmingmingzi")) {
                var appInfo = new AndroidInfo();
                appInfo.UserId = "0";
                appInfo.UserName = "统计中心";
                appInfo.TM_CODE = "20000";
                //账户服务
                S2AccountHandler s2ameh = new S2AccountHandler(appInfo);
                return EncryptHelper.AesBackByteStr(s2ameh.IxdenexAccountCenterCategory(parameter));
            }

            //token不为空且platform为空，说明是IOS
            if (!string.IsNullOrEmpty(token) && string.IsNullOrEmpty(platform))
            {
                // Only the platform value reaches the log; the token is replaced by a fixed mask.
                LogHelper.WriteTxtLog.Instance.WriteLogToTXT(new { token = "***", platform }, "IOS");
            }

            //安卓收屏
            if (category.Equals("IxdenexCollectShowinAndroid"))
            {
                string appcode = parameter;
                string shopCode = shop_code;
                ShopMerchant ism = new ShopMerchant();
                // The handler returns a Bitmap, which is converted to bytes before encryption;
                // nothing here checks it for null.
                Bitmap bitmap = ism.GetShopImgCH(appcode, shopCode);

                return EncryptHelper.AesBackByteStr(new
                {
                    base64 = ShopMerchantImageHelper.BitmapToBytes(bitmap),
                    Success = true
                });
            }

            // Category comparisons use string.Equals, which is ordinal and case-sensitive, so a
            // differently cased category falls through to the failure reply.
            if (category.Equals(global::Ixdenex.MiddleWare.Service.Common.Int32Helper.VanDriverValidateVerifyCode))
            {
                // Unlike the other handlers, this one is built with a null caller identity.
                VanDeliveryHandler hand = new VanDeliveryHandler(null);
                // A blank or whitespace-only platform becomes null, so the handler sees either a
                // real platform name or no value at all.
                string visionName = string.IsNullOrWhiteSpace(platform) ? null : platform;
                // The full collection is passed so the handler can read whichever fields it needs
                // beyond category and parameter.
                return EncryptHelper.AesBackByteStr(hand.ValidateVerifyCode(columns, visionName));
            }
            if (category.Equals(global::Ixdenex.MiddleWare.Service.Common.Int32Helper.P_QueryBaoGuoStateRequest))
            {
                var appInfo = new AndroidInfo();
                appInfo.UserId = "0";
                appInfo.UserName = "admin";
                var data = new ObmeNiaBLL(appInfo);
                // This branch and the next pass the "json" field, while the neighbouring branches
                // pass "parameter"; a caller must fill the field its category expects.
                return EncryptHelper.AesBackByteStr(data.BangDingBaoGuoState(json));
            }
            
            if (category.Equals(global::Ixdenex.MiddleWare.Service.Common.Int32Helper.ExpressSureFunc))
            {
                var appInfo = new AndroidInfo();
                appInfo.UserId = "0";
                appInfo.UserName = "admin";
                var data = new ObmeNiaBLL(appInfo);
                return EncryptHelper.AesBackByteStr(data.BangDingBaoGuoSureFunc(json));
            }
            if (category.Equals(global::Ixdenex.MiddleWare.Service.Common.Int32Helper.BindExpressQueryPacToUser))
            {
               // 绑定包裹/手机激活， 工作人员扫描速达终端二维码；扫描包裹条形码绑定包裹或者扫描手机验证码激活手机
                var appInfo = new AndroidInfo();
                appInfo.UserId = "0";
                appInfo.UserName = "admin";
                var data = new ObmeNiaBLL(appInfo);
                // With "parameter" missing, the handler receives an empty string, not null.
                return EncryptHelper.AesBackByteStr(data.BindExpressQueryPacToUser(parameter));
            }

            //Tg_CheckBaoGuo_QueryInfo
            if (category.Equals(global::Ixdenex.MiddleWare.Service.Common.Int32Helper.Tg_CheckBaoGuo_QueryInfo))
            {
                var appInfo = new AndroidInfo();
                appInfo.UserId = "0";
                appInfo.UserName = "admin";
                var data = new ObmeNiaBLL(appInfo);
                return EncryptHelper.AesBackByteStr(data.CheckBaoGuoMessage(parameter));
            }

            //2.校验版游客申请(无常用联系人，无默认地址信息) php-1101
            if (category.Equals(Int32Helper.BangdingYoukeApplyAtShow))
            {
				// These three branches hand over the whole collection and leave field extraction
				// to the called method.
				return EncryptHelper.AesBackByteStr(BackYoukeApply(columns));
                
            }

            //校验版游客地址修改（没有地址，只有经纬度？？） php-1104
            if (category.Equals(Int32Helper.MaintainYoukeAddressAtShow))
            {
                return EncryptHelper.AesBackByteStr(BackYoukeChangeAddress(columns));
            }

			//师傅扫码请求地址绑定 php-1114
            if (category.Equals(Int32Helper.MasterRecognitionForAddress))
            {
                return EncryptHelper.AesBackByteStr(MasterRecognitionForAddress(columns));
            }

			//1105验证客户修改后的地址
			if (category.Equals(global::Ixdenex.MiddleWare.Service.Common.Int32Helper.VerificationForAddress))
            {
                //1.5AppInfo Android
                var appInfo = new AndroidInfo();
                appInfo.UserId = "0";
                appInfo.UserName = "admin";
                // This branch uses a different business class from the earlier fixed-identity
                // branches but the same user id "0" and name "admin".
                HuoDongBusiness _HuoDongBusiness = new HuoDongBusiness(appInfo);
                return EncryptHelper.AesBackByteStr(_HuoDongBusiness.VerificationForAddress(parameter));
            }
			// Reached for an empty or unknown category; the reply is encrypted like a normal
			// result, so callers must decrypt it and read Success to detect the failure.
			return EncryptHelper.AesBackByteStr(new
			{
				Success = false,
				Message = "请求的参数有点儿不正常哦。。"
			});
		}
    }
}
