/*
 * Builds the offline pay configuration from tenant system options and the local service's pay
 * config. TryConvertConfigs reads a fixed option set once and passes that dictionary to the three
 * channel readers, each of which also fetches its own per-branch options by key prefix. It then
 * fetches the MiteDor config over HTTP and merges every merchant found into one searchable list.
 * The TigerPayLeshuaEnabled flag then picks the mode: when it is off, the polled channels are
 * stored as JSON strings; when it is on, the config takes the MiteDor config and the bank channel
 * rate. Each step reports through CloudPayActionResult.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.UI;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.UI.CloudPay;

namespace Ixdenex.MiddleWare.UI.CloudPay
{
    /// <summary>
    /// 云支付配置对象常用操作
    /// </summary>
    static class CloudPayUtility
    {

        /// <summary>
        /// 从参数集合中读取指定的配置值
        /// </summary>
        /// <param name="options">参数集合</param>
        /// <param name="key">参数名称</param>
        /// <param name="defaultVal">没有发现参数名称时、返回的默认值</param>
        /// <returns></returns>
        private static string GetOptionsVal(Dictionary<string, string> options, object key, object defaultVal)
        {
            string val = null;
            // Keys and defaults are typed object but cast to string, so callers must pass strings.
            // A missing key yields the default, while a key that is present returns its stored
            // value unchanged, even when that value is empty.
            if (!options.TryGetValue((string)key, out val))
            {
                return (string)defaultVal;
            }
            return val;
        }

        /// <summary>
        /// 云支付配置数据模型转换
        /// </summary>
        /// <returns>转换结果对象</returns>
        public static CloudPayActionResult<OfflinePayConfig> TryConvertConfigs()
        {
            // Everything below is covered by the catch at the end, including int.Parse and the
            // channel readers' parsing of option values, which turns any exception into an error
            // result.
            try
            {
                //从租户库中读取匹配的扫码点配置参数
                var options = GlobalHelper._Global.GetSysOptionValuesByKeys(new string[] {
                    "TigerPayLeshuaEnabled",
                    "BankChannelRate",
                    "OfficialWechatPayEnabled",
                    "OfficialAliPayEnabled",
                    "TigerPayLeshuaUrl",
                    "TigerPayLeshuaOrg",
                    "TigerPayLeshuaUpdateItems",
                    "WechatLeshuaMchNo",
                    "OfficialWechatUpdateItems",
                    "AliPayLeshuaMchNo",
                    "OfficialAliPayUpdateItems"
                });

                //是否开启了老虎付费功能
                var isOpenMiteDor = GetOptionsVal(options, "TigerPayLeshuaEnabled", "false") == "true";

                //乐刷轮询配置
                var leshuaTigerPayRes = GetTigerPayLeshuaPayConfig(options);

                //官方微信轮询配置
                var officalWechatConfigRes = GetOfficialWechatPayConfig(options);

                //官方支付宝轮询配置
                var officalAliConfigRes = GetOfficialAliPayConfig(options);

                //老虎付服务端配置
                var miteDorConfigRes = GetMiteDorConfigJson();

                //可查询的二维码收款支付配置
                HashSet<SearchableMerchant> searchList = new HashSet<SearchableMerchant>();

                // All four sources are fetched before the mode is known, so the HTTP call runs
                // even when TigerPayLeshuaEnabled is off, and its searchable merchants are merged
                // in both modes.
                if (miteDorConfigRes.Succed && miteDorConfigRes.Result.SearchableMerchants!=null)
                {
                    foreach (var it in miteDorConfigRes.Result.SearchableMerchants)
                    {
                        searchList.Add(it);
                    }
                }

                // A reader that succeeds with a null Result means the channel is not configured,
                // so Result is checked before BranchConfigs. Each branch then adds its merchant
                // number, tagged with the channel id.
                if (leshuaTigerPayRes.Succed && leshuaTigerPayRes.Result != null && leshuaTigerPayRes.Result.BranchConfigs.Length > 0)
                {
                    foreach (var it in leshuaTigerPayRes.Result.BranchConfigs)
                    {
                        searchList.Add(new SearchableMerchant()
                        {
                            ChannelId = "TigerPayLeshua",
                            MchNo = it.MchNo,
                        });
                    }
                }

                if (officalWechatConfigRes.Succed && officalWechatConfigRes.Result != null && officalWechatConfigRes.Result.BranchConfigs.Length > 0)
                {
                    foreach (var it in officalWechatConfigRes.Result.BranchConfigs)
                    {
                        searchList.Add(new SearchableMerchant()
                        {
                            ChannelId = "OfficialWechat",
                            MchNo=it.MchNo,
                        });
                    }
                }

                if (officalAliConfigRes.Succed && officalAliConfigRes.Result != null && officalAliConfigRes.Result.BranchConfigs.Length > 0)
                {
                    foreach (var it in officalAliConfigRes.Result.BranchConfigs)
                    {
                        // Alipay branches have no MchNo, so their Pid fills that field of the
                        // searchable entry.
                        searchList.Add(new SearchableMerchant()
                        {
                            ChannelId = "OfficialAlipay",
                            MchNo = it.Pid,
                        });
                    }
                }

                // PrioritySettings starts fresh, and each mode below fills only its own fields.
                var config = new OfflinePayConfig()
                {
                    PrioritySettings = new PayConfigPrioritySettings(),
                    SearchableMerchants = searchList.ToArray()
                };


                //未开启老虎付配置
                if (!isOpenMiteDor)
                {
                    //官方微信支付开关
                    bool openOfficialWechat = GetOptionsVal(options, "OfficialWechatPayEnabled", "false") == "true";

                    //官方支付宝支付支付开关
                    bool openOfficialAlipay = GetOptionsVal(options, "OfficialAliPayEnabled", "false") == "true";

                    // When either official channel is switched on, the TigerPayLeshua reader must
                    // have succeeded; for example, an org value other than TigerPayLeshua returns
                    // that reader's error here.
                    if (openOfficialWechat || openOfficialAlipay)
                    {
                        if (!leshuaTigerPayRes.Succed)
                        {
                            return CloudPayActionResult<OfflinePayConfig>.CreateError(leshuaTigerPayRes.ErrMsg);
                        }
                    }

                    //未开启官方微信支付且未能获取配置
                    if (!openOfficialWechat && !officalWechatConfigRes.Succed)
                    {
                        return CloudPayActionResult<OfflinePayConfig>.CreateError(officalWechatConfigRes.ErrMsg);
                    }

                    //未开启官方支付宝且未能获取配置
                    if (!openOfficialAlipay && !officalAliConfigRes.Succed)
                    {
                        return CloudPayActionResult<OfflinePayConfig>.CreateError(officalAliConfigRes.ErrMsg);
                    }


                    //非老虎付模式下、只能使用轮询
                    config.PrioritySettings.Priority = GlobalPriorityCategory.NoneMiteDor;
                    // Priority is fixed to NoneMiteDor just above, and the two official-channel
                    // switches are copied straight into the per-channel first flags.
                    config.PrioritySettings.AlipayTigerPayFirst = openOfficialAlipay;
                    config.PrioritySettings.WechatTigerPayFirst = openOfficialWechat;

                    if (leshuaTigerPayRes.Succed)
                    {
                        // Each channel is stored as a JSON string. A channel that succeeded with a
                        // null Result serializes to the text null rather than leaving the field
                        // unset.
                        config.TigerPayLeshua = JsonConvert.SerializeObject(leshuaTigerPayRes.Result);
                    }

                    if (officalWechatConfigRes.Succed)
                    {
                        config.OfficialWechat = JsonConvert.SerializeObject(officalWechatConfigRes.Result);
                    }

                    if (officalAliConfigRes.Succed)
                    {
                        config.OfficialAlipay = JsonConvert.SerializeObject(officalAliConfigRes.Result);
                    }

                    // MiteDor and BankChannelRate stay unset in this mode.
                    return CloudPayActionResult<OfflinePayConfig>.CreateSucced(config);
                }

                //开启了老虎付但不能获取到有效配置
                if (!miteDorConfigRes.Succed)
                {
                    // With the flag on, only the HTTP config has to succeed: channel reader errors
                    // are ignored here, and the channel JSON fields stay unset.
                    return CloudPayActionResult<OfflinePayConfig>.CreateError(miteDorConfigRes.ErrMsg);
                }

                config.MiteDor = miteDorConfigRes.Result.Config;

                //读取配置
                var _bankChannelRate = int.Parse(GetOptionsVal(options, "BankChannelRate", "-1000"));

                // A missing BankChannelRate defaults to -1000, and a value such as 35 gives 35. A
                // non-integer value makes int.Parse throw a FormatException, which the catch below
                // returns as an error.
                config.PrioritySettings.BankChannelRate = _bankChannelRate;

                return CloudPayActionResult<OfflinePayConfig>.CreateSucced(config);
            }
            catch (Exception ex)
            {
                // ex.ToString() includes the stack trace, unlike GetMiteDorConfigJson, which
                // appends only ex.Message.
                return CloudPayActionResult<OfflinePayConfig>.CreateError(ex.ToString());
            }
        }

        /// <summary>
        /// 判断是否开启了云支付功能
        /// </summary>
        /// <returns></returns>
        public static bool IsCloudPayOpen()
        {
            // Reads only this one flag and compares case-sensitively, so a stored True or 1 counts
            // as off; TryConvertConfigs applies the same test.
            return GlobalHelper._Global.GetSysOptionValue("TigerPayLeshuaEnabled", "false") == "true";
        }


        /// <summary>
        /// 获取老虎付聚合支付-乐刷通道分支配置
        /// </summary>
        /// <param name="options">面板参数集合</param>
        /// <returns></returns>
        private static CloudPayActionResult<LeshuaTigerPayConfig> GetTigerPayLeshuaPayConfig(Dictionary<string, string> options)
        {
            //商户号为空 则为不启用配置
            if (string.IsNullOrEmpty(GetOptionsVal(options, "TigerPayLeshuaUrl", "")))
            {
                // Success with a null Result means the channel is disabled, and callers tell this
                // apart from failure by Succed.
                return CloudPayActionResult<LeshuaTigerPayConfig>.CreateSucced(null);
            }
            //组织号为空 则为不启用配置
            string leshuaOrg = GetOptionsVal(options, "TigerPayLeshuaOrg", "");
            if (leshuaOrg == "")
            {
                return CloudPayActionResult<LeshuaTigerPayConfig>.CreateSucced(null);
            }

            // A blank org disables the channel, but any value other than TigerPayLeshua is
            // returned as a configuration error.
            if (leshuaOrg != "TigerPayLeshua")
            {
                return CloudPayActionResult<LeshuaTigerPayConfig>.CreateError("只支持乐刷支付(请确保组织号配置)");
            }

            //获取分支商户配置
            var branches = GlobalHelper._Global.GetSysOptionValuesByKeyPrefix(CloudPayConsts.TigerPayLeshuaBranchPrefix);

            List<LeshuaBranchMerchant> leshuaTigerPayBranchConfigs = new List<LeshuaBranchMerchant>();

            foreach (var c in branches)
            {
                leshuaTigerPayBranchConfigs.Add(new LeshuaBranchMerchant()
                {
                    BranchNo = c.Key.Replace(CloudPayConsts.TigerPayLeshuaBranchPrefix, ""),
                    MchNo = c.Value,
                });
            }

            // A channel with no branch entries is treated like a disabled one, not as an error.
            if (leshuaTigerPayBranchConfigs.Count == 0)
            {
                return CloudPayActionResult<LeshuaTigerPayConfig>.CreateSucced(null);
            }

            //仅更新分支机构前序 序列
            bool updateItems = GetOptionsVal(options, "TigerPayLeshuaUpdateItems", "false") == "true";

            return CloudPayActionResult<LeshuaTigerPayConfig>.CreateSucced(new LeshuaTigerPayConfig()
            {
                UpdateItems = updateItems,
                BranchConfigs = leshuaTigerPayBranchConfigs.ToArray()
            });
        }

        /// <summary>
        /// 获取官方微信的通道配置
        /// </summary>
        /// <param name="options">参数集合</param>
        /// <returns></returns>
        public static CloudPayActionResult<OfficialWechatPayConfig> GetOfficialWechatPayConfig(Dictionary<string, string> options)
        {
            //商户号为空 则为不启用配置
            if (string.IsNullOrEmpty(GetOptionsVal(options, "WechatLeshuaMchNo", "")))
            {
                // WechatLeshuaMchNo only gates the channel; its value is not copied into the
                // config.
                return CloudPayActionResult<OfficialWechatPayConfig>.CreateSucced(null);
            }
            //获取分支商户配置
            var branches = GlobalHelper._Global.GetSysOptionValuesByKeyPrefix(CloudPayConsts.OfficialWechatPayBranchPrefix);

            List<WechatBranchMerchant> officialWechatBranchConfigs = new List<WechatBranchMerchant>();

            foreach (var c in branches)
            {
                // Each value is MchNo,FacePayMchNo, and any extra parts are ignored. For example,
                // A,B gives MchNo A and FacePayMchNo B, while A alone gives an empty FacePayMchNo.
                var tokens = c.Value.Split(',');
                officialWechatBranchConfigs.Add(new WechatBranchMerchant()
                {
                    BranchNo = c.Key.Replace(CloudPayConsts.OfficialWechatPayBranchPrefix, ""),
                    MchNo = tokens[0],
                    FacePayMchNo = tokens.Length < 2 ? "" : tokens[1],
                });
            }

            if (officialWechatBranchConfigs.Count == 0)
            {
                return CloudPayActionResult<OfficialWechatPayConfig>.CreateSucced(null);
            }

            // Every branch needs that second part, so one branch stored as A alone fails the whole
            // channel with this error.
            if (officialWechatBranchConfigs.Any(a => string.IsNullOrEmpty(a.FacePayMchNo)))
            {
                return CloudPayActionResult<OfficialWechatPayConfig>.CreateError(string.Format("存在微信分支未配置扫码商户号。"));
            }

            //仅更新分支机构前序 序列
            bool updateItems = GetOptionsVal(options, "OfficialWechatUpdateItems", "false") == "true";

            return CloudPayActionResult<OfficialWechatPayConfig>.CreateSucced(new OfficialWechatPayConfig()
            {
                UpdateItems = updateItems,
                BranchConfigs = officialWechatBranchConfigs.ToArray()
            });
        }

        /// <summary>
        /// 获取官方支付宝的通道配置
        /// </summary>
        /// <param name="options">参数集合</param>
        /// <returns></returns>
        public static CloudPayActionResult<OfficialAlipayPayConfig> GetOfficialAliPayConfig(Dictionary<string, string> options)
        {
            //商户号为空 则为不启用配置
            if (string.IsNullOrEmpty(GetOptionsVal(options, "AliPayLeshuaMchNo", "")))
            {
                // AliPayLeshuaMchNo likewise only gates the channel and is not copied into the
                // config.
                return CloudPayActionResult<OfficialAlipayPayConfig>.CreateSucced(null);
            }
            //获取分支商户配置
            var branches = GlobalHelper._Global.GetSysOptionValuesByKeyPrefix(CloudPayConsts.OfficialAlipayBranchPrefix);

            List<AlipayBranchMerchant> officialWechatBranchConfigs = new List<AlipayBranchMerchant>();

            foreach (var c in branches)
            {
                // Each value must hold at least Pid,Token. With no comma, reading tokens[1] throws
                // an IndexOutOfRangeException, which reaches the catch in TryConvertConfigs.
                var tokens = c.Value.Split(',');
                officialWechatBranchConfigs.Add(new AlipayBranchMerchant()
                {
                    BranchNo = c.Key.Replace(CloudPayConsts.OfficialAlipayBranchPrefix, ""),
                    Pid = tokens[0],
                    Token = tokens[1],
                });
            }

            if (officialWechatBranchConfigs.Count == 0)
            {
                return CloudPayActionResult<OfficialAlipayPayConfig>.CreateSucced(null);
            }

            //仅更新分支机构前序 序列
            bool updateItems = GetOptionsVal(options, "OfficialAliPayUpdateItems", "false") == "true";

            return CloudPayActionResult<OfficialAlipayPayConfig>.CreateSucced(new OfficialAlipayPayConfig()
            {
                UpdateItems = updateItems,
                BranchConfigs = officialWechatBranchConfigs.ToArray()
            });
        }

        /// <summary>
        /// 请求获取老虎付配置
        /// </summary>
        /// <returns>请求结果</returns>
        public static CloudPayActionResult<MiteDorConfig> GetMiteDorConfigJson()
        {
            try
            {
                // Posts an empty UTF-8 body to the GetPayConfig endpoint of the local service on
                // the middleware's configured port and reads the reply as JSON text.
                var serivceJson = Ixdenex.Global.HttpHelper.PostWebRequest($"http://127.0.0.1:{GlobalHelper._Global._MiddleWareArgs.Port}/api/MiddleSystem/GetPayConfig", "", System.Text.Encoding.UTF8, false, "");
                var config = JsonConvert.DeserializeObject<MiteDorConfig>(serivceJson);
                return CloudPayActionResult<MiteDorConfig>.CreateSucced(config);
            }
            catch (Exception ex)
            {
                // Request failures and JSON failures both become an error result that appends
                // ex.Message to a fixed message.
                return CloudPayActionResult<MiteDorConfig>.CreateError("无法获取老虎付服务配置，月底系统可能存在异常。" + ex.Message);
            }
        }
    }
}
