/*
 * Holds a company's registration numbers, account counts, network settings and an array of
 * OtherRegisterInfo records as settable auto-properties with no logic of their own. The whole
 * graph can be filled in and passed around as one object. Both classes carry [Serializable], so
 * runtime serializers that honour that attribute write out every property's backing field. Nothing
 * here checks that the counts agree with the identifiers beside them.
 */
using System;

namespace Ixdenex.MiddleWare.Models
{
    [Serializable]
    public class CompanytInfo
    {
        /// <summary>
        /// 企业流水号
        /// </summary>
        public string SerialNo
        {
            get;
            set;
        }

        /// <summary>
        /// 药监局ERP子系统登录帐号
        /// </summary>
        public string RegNo
        {
            get;
            set;
        }

        /// <summary>
        /// 注册号数量(已注册数量)
        /// </summary>
        public int RegNums
        {
            // As an int this defaults to 0 when never set, so an unset count cannot be told apart
            // from a real zero.
            get;
            set;
        }

        /// <summary>
        /// 供应商跟客户id
        /// </summary>
        public string W82RegNo
        {
            get;
            set;
        }

        /// <summary>
        /// 总供应商跟客户的数量
        /// </summary>
        public int W82RegNums
        {
            get;
            set;
        }

        /// <summary>
        /// 平等价
        /// </summary>
        public string PdjSerialNo
        {
            get;
            set;
        }

        /// <summary>
        /// 平等价编码
        /// </summary>
        public string PdjRegNo
        {
            get;
            set;
        }

        /// <summary>
        /// 机构云
        /// </summary>
        public string CustInfo1
        {
            get;
            set;
        }

        /// <summary>
        /// A plain string like CustInfo1, null until assigned; the two names differ only in letter
        /// case.
        /// </summary>
        public string Custinfo2
        {
            get;
            set;
        }

        /// <summary>
        /// 绑定宏图机构账号个数
        /// </summary>
        public int BranchNums
        {
            get;
            set;
        }

        /// <summary>
        /// No range check is made, so a negative count is stored as given.
        /// </summary>
        public int CMBranchNums
        {
            get;
            set;
        }

        /// <summary>
        /// 宏图登录账号数量(共计7个有效期内登陆账号数量)
        /// </summary>
        public int HTLoginNumsIn7
        {
            get;
            set;
        }

        /// <summary>
        /// 下单账号数量(共计7个有效期内登陆账号数量)
        /// </summary>
        public int PosLoginNumsIn7
        {
            get;
            set;
        }

        /// <summary>
        /// 外网IP
        /// </summary>
        public string InternetIP
        {
            get;
            set;
        }

        /// <summary>
        /// 开放1433端口
        /// </summary>
        public string SqlPort
        {
            // Held as a string, so no numeric or port-range check happens when it is assigned.
            get;
            set;
        }

        /// <summary>
        /// 上传其他机构
        /// </summary>
        public OtherRegisterInfo[] OtherRegister
        {
            // Null until assigned, and null is a different state from an empty array, so callers
            // must handle both before iterating.
            get;
            set;
        }
    }

    /// <summary>
    /// Each entry pairs a SerialNo with another organisation's serial number and code, all
    /// free-form strings; nothing checks that SerialNo matches the parent CompanytInfo.
    /// </summary>
    [Serializable]
    public class OtherRegisterInfo
    {
        /// <summary>
        /// 机构流水号
        /// </summary>
        public string SerialNo
        {
            get;
            set;
        }

        /// <summary>
        /// 机构类型，药店或者医院
        /// </summary>
        public string RegType
        {
            get;
            set;
        }

        /// <summary>
        /// 机构饿流水号
        /// </summary>
        public string OtherSerialNo
        {
            get;
            set;
        }

        /// <summary>
        /// 机构编码
        /// </summary>
        public string OtherRegNo
        {
            get;
            set;
        }

    }
}
