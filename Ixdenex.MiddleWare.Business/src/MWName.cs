/*
 * Lists what a server mode provides as ProductInfo entries. For the central server there is one
 * entry per subsystem code from SystemModel.All, with SysCode and ProductName set to the code,
 * followed by one entry per service name in CentralServices, with MwName and ProductName set to
 * the name. Any other mode gets an empty array. Each name constant's value equals its identifier,
 * and that value is what lands in MwName.
 */
using System.Collections.Generic;
using System.Linq;
using Tiger.Utility.Product;

namespace Ixdenex.MiddleWare.Business
{
    /// <summary>
    /// 中间件服务名（ProductInfo.MwName），以及各服务器模式提供的子系统与服务。
    /// </summary>
    public static class MWName
    {
        public const string BSPRemote = "BSPRemote";
        public const string ElasticService = "ElasticService";
        public const string BSP_SLI = "BSP_SLI";
        public const string BSP_DataSync_MSMQ = "BSP_DataSync_MSMQ";
        public const string MemApplyTimes_Liff = "MemApplyTimes_Liff";
        public const string MemApplyProgress_Liff = "MemApplyProgress_Liff";
        public const string MemIdentifyNotice_Liff = "MemIdentifyNotice_Liff";
        public const string MemAssetsDisplay_Liff = "MemAssetsDisplay_Liff";
        public const string MemPosHistory_Liff = "MemPosHistory_Liff";
        public const string MemPreferentialStatus_Liff = "MemPreferentialStatus_Liff";
        public const string MemImmMessage_Liff = "MemImmMessage_Liff";
        public const string MemTransactionHistory_Liff = "MemTransactionHistory_Liff";
        public const string PaymentMethods_Liff = "PaymentMethods_Liff";
        public const string Orderregister_Liff = "Orderregister_Liff";
        public const string MemberInfo = "MemberInfo";
        public const string BindMemberCard_Liff = "BindMemberCard_Liff";
        public const string BindAccountInfo = "BindAccountInfo";

        /// <summary>
        /// The order here sets the order of the service entries in GetProvideServices' result. A
        /// constant declared above but left out of this array is never offered.
        /// </summary>
        private static readonly string[] CentralServices =
        {
            BSPRemote, ElasticService, BSP_SLI, BSP_DataSync_MSMQ, MemApplyTimes_Liff, MemApplyProgress_Liff,
            MemIdentifyNotice_Liff, MemAssetsDisplay_Liff, MemPosHistory_Liff, MemPreferentialStatus_Liff,
            MemImmMessage_Liff, MemTransactionHistory_Liff, PaymentMethods_Liff, Orderregister_Liff,
            MemberInfo, BindMemberCard_Liff, BindAccountInfo
        };

        /// <summary>
        /// The central server provides every subsystem (one entry per SystemModel code) and every
        /// middleware service (one entry per name above); other models provide none.
        /// </summary>
        public static IEnumerable<ProductInfo> GetProvideServices(ServiceModel model)
        {
            // ServiceModel declares only CentralServer, so this branch is taken only for a value
            // cast from another number.
            if (model != ServiceModel.CentralServer)
                return new ProductInfo[0];
            // Subsystem entries come before service entries. With 12 codes and 17 names the array
            // holds 29 entries: the first 12 carry SysCode and the other 17 carry MwName.
            return SystemModel.All.Select(code => new ProductInfo { SysCode = code, ProductName = code })
                .Concat(CentralServices.Select(name => new ProductInfo { MwName = name, ProductName = name }))
                .ToArray();
        }
    }
}
