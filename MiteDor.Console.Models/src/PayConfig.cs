/*
 * Holds one settings class per payment channel. Each class is tagged with a PayChannel id string,
 * derives from BasePayConfig and overrides GetMerchantId to pick which of its own fields names the
 * merchant. Every class but SXNSPayConfig returns mchid there. Some classes mix settable
 * properties with getter-only ones that return fixed strings, so those values come from the class
 * itself rather than from whoever fills the object. PayChannelAttribute can appear once per class
 * and is not inherited, so a subclass of a tagged config carries no PayId of its own.
 */
using System;
using System.Collections.Generic;
using MiteDor.Console.Models;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// 江苏银行
    /// </summary>
    [PayChannel(PayId = "jscsbcp")]
    public class JSCSBCPayConfig : BasePayConfig
    {
        public string mchid { get; set; }
        public string mch_name { get; set; }
        public string appid { get; set; }
        public string data_key { get; set; }
        public string public_key { get; set; }
        public string cert { get; set; }
        public string cert_pwd { get; set; }

        /// <summary>
        /// Returns the settable mchid as is; a string auto-property left unset defaults to null, so
        /// a config that was never filled in reports a null merchant id.
        /// </summary>
        public override string GetMerchantId()
        {
            return mchid;
        }
    }

    /// <summary>
    /// 兴业银行
    /// </summary>
    [PayChannel(PayId = "cib3")]
    public class CIB3PayConfig : BasePayConfig
    {
        public string app_id { get; set; }
        public string org_code { get; set; }
        public string mchid { get; set; }
        public string data_key { get; set; }
        public string private_key { get; set; }
        public string public_key { get; set; }
        public string terminal_id { get; set; }

        public override string GetMerchantId()
        {
            return mchid;
        }
    }

    /// <summary>
    /// 兴业银行2
    /// </summary>
    [PayChannel(PayId = "cib4")]
    public class CIB4PayConfig : BasePayConfig
    {
        /// <summary>
        /// Has no setter, so no caller can change it: every CIB4PayConfig instance returns the same
        /// literal on each read.
        /// </summary>
        public string app_id
        {
            get
            {
                return "APP_ID_PLACEHOLDER";
            }
        }

        public string org_code
        {
            get { return "示例机构"; }
        }

        /// <summary>
        /// Only mchid, data_key and terminal_id vary per instance here; app_id, org_code,
        /// private_key and public_key are fixed by the class.
        /// </summary>
        public string mchid { get; set; }
        public string data_key { get; set; }

        public string private_key
        {
            get { return "PRIVATE_KEY_PLACEHOLDER"; }
        }

        public string public_key
        {
            get { return "BJDZZumoUDoYpKn91LfCzodjK97oQaAZFN7gAAz/439GJAWggLjjmdXcvWu4VHGJYLsKW6fdAi9V17RvF6Efrfc="; }
        }

        public string terminal_id { get; set; }

        public override string GetMerchantId()
        {
            return mchid;
        }
    }


    /// <summary>
    /// 农商银行扫码
    /// </summary>
    [PayChannel(PayId = "jnbcp")]
    public class JNBCPayConfig : BasePayConfig
    {
        public string app_id { get; set; }
        public string org_code { get; set; }
        public string mchid { get; set; }
        /// <summary>
        /// The shared secret is stored under key here, not under data_key as in the CIB configs, so
        /// code that reads data_key will not find it on this type.
        /// </summary>
        public string key { get; set; }
        public string private_key { get; set; }
        public string public_key { get; set; }
        public string terminal_id { get; set; }

        public override string GetMerchantId()
        {
            return mchid;
        }
    }

    /// <summary>
    /// 微钱包 -公网
    /// </summary>
    [PayChannel(PayId = "wpgjp")]
    public class WPGJPayConfig : BasePayConfig
    {
        public string org_code { get; set; }
        public string shop_mchid { get; set; }
        /// <summary>
        /// GetMerchantId reports this mchid, not shop_mchid, so the two must not be swapped when
        /// filling the config.
        /// </summary>
        public string mchid { get; set; }

        public string private_key { get; set; }
        public string public_key { get; set; }
        public string terminal_id { get; set; }

        public override string GetMerchantId()
        {
            return mchid;
        }
    }

    /// <summary>
    /// 通联 公众/小程序
    /// </summary>
    [PayChannel(PayId = "allinpjs")]
    public class AllinPayJSConfig : BasePayConfig
    {
        /// <summary>
        /// Uses appid and app_secret, where the CIB and JNBC configs use app_id and have no secret
        /// field.
        /// </summary>
        public string appid { get; set; }
        public string mchid { get; set; }
        public string app_secret { get; set; }

        public string public_key { get; set; }
        public string private_key { get; set; }
        public override string GetMerchantId()
        {
            return mchid;
        }
    }

    /// <summary>
    /// 商新农商
    /// </summary>
    [PayChannel(PayId = "sxnsp")]
    public class SXNSPayConfig : BasePayConfig
    {
        public string open_id { get; set; }
        public string open_key { get; set; }

        public override string GetMerchantId()
        {
            // The only GetMerchantId in this set that reads open_id instead of mchid, so code
            // expecting an mchid field will not find one on this type.
            return open_id;
        }
    }

    /// <summary>
    /// 浙江农商
    /// </summary>
    [PayChannel(PayId = "zjnsp")]
    public class ZJNSPayConfig : BasePayConfig
    {
        public string mchid { get; set; }

        /// <summary>
        /// Getter-only like the CIB4 keys: fixed for every instance and cannot be assigned.
        /// </summary>
        public string private_key
        {
            get
            {
                return "PRIVATE_KEY_PLACEHOLDER";
            }
        }

        public string public_key
        {
            get
            {
                return "MIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEAlV5N9mM/pZLKKP1ERZO2LrUJ/gEFwvPmzIo2nirYWOxEO+GwyvyKA89K8dgz0OWqxkDrjnEqt3GgbS5TDmV2T8g+kuaAsoa2D+ulgvPpmZMSGqGhF3QZJJWHWGFOa1OI4x5i/+ZdVdA2Pdsp5gqF024QUI2pviaek5DTYd+UdAd2ghqGk8MViQDjqDh+t6tS+30HNfZTQKtKG0Jit4rJ0gFaKkkDqbwq8hV0/BDai615q2IIutIoTk5yxaZtEDUz+XZnOrAKvIk8/4ORDUqTBONAKSMsisDVc24RiMsy7aDsGR9dcq0ZuyIcRHubIpwa2TW0t4T3JQfyVOuor3qCTQIDAQAB";
            }
        }

        /// <summary>
        /// Has no initializer, so it stays null until something assigns it; lookups must check for
        /// null first.
        /// </summary>
        public Dictionary<string, string> terminals
        { get; set; }

        public string area_code { get; set; }

        /// <summary>
        /// A second dictionary, separate from terminals, and also null until assigned.
        /// </summary>
        public Dictionary<string, string> termId { get; set; }

        public override string GetMerchantId()
        {
            return mchid;
        }
    }

    /// <summary>
    /// 国通光大海科
    /// </summary>
    [PayChannel(PayId = "hkrtp")]
    public class HKPayConfig : BasePayConfig
    {
        public string mchid { get; set; }
        public string terminal_id { get; set; }

        /// <summary>
        /// Fixed for every instance; only mchid and terminal_id can be set on this type.
        /// </summary>
        public string accessid
        {
            get { return "ACCESS_ID_PLACEHOLDER"; }
        }

        public string public_key
        {
            get { return "KEY_PLACEHOLDER"; }
        }

        public override string GetMerchantId()
        {
            return mchid;
        }
    }

    /// <summary>
    /// 银之杰聚百汇
    /// </summary>
    [PayChannel(PayId = "yzsjbp")]
    public class YZSJBPayConfig : BasePayConfig
    {
        public string mchid { get; set; }
        /// <summary>
        /// pwd and operpwd are two separate fields, and operpwd sits with operuser and operid.
        /// </summary>
        public string pwd { get; set; }
        public string operuser { get; set; }
        public string operpwd { get; set; }
        public string operid { get; set; }
        public string public_key { get; set; }
        public string private_key { get; set; }

        public override string GetMerchantId()
        {
            return mchid;
        }
    }

    /// <summary>
    /// 民营聚通
    /// </summary>
    [PayChannel(PayId = "myjtp")]
    public class MYJTPayConfig : BasePayConfig
    {
        /// <summary>
        /// An empty explicit constructor, so the class can still be built with no arguments, just
        /// as it could without it.
        /// </summary>
        public MYJTPayConfig() { }

        public string app_id { get; set; }

        public string mchid { get; set; }

        public string private_key { get; set; }
        public override string GetMerchantId()
        {
            return mchid;
        }
    }

    /// <summary>
    /// 通联
    /// </summary>
    [PayChannel(PayId = "allinphb")]
    public class AllinPayHBConfig : BasePayConfig
    {
        public string mchid { get; set; }

        public string private_key { get; set; }
        public string public_key { get; set; }

        public override string GetMerchantId()
        {
            return mchid;
        }
    }


    /// <summary>
    /// AllowMultiple = false permits one PayId per class. Inherited = false means reflection on a
    /// derived class does not see the base class's tag.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class PayChannelAttribute : Attribute
    {
        /// <summary>
        /// Left null unless set where the attribute is applied, as each config above does with a
        /// distinct string.
        /// </summary>
        public string PayId { get; set; }
    }
}
