/*
 * Numbers four sync stages, from reading configuration through item, inventory-with-cost and price
 * sync, for use within the helper class.
 */
using TelroVo.Service;
using System.ServiceModel;
using Ixdenex.MiddleWare.Business;
using System.Security.Cryptography;
using Newtonsoft.Json;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility;
using Ixdenex.MiddleWare.Service.OtherUtility;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    public static partial class TigerHiboosHelper
    {
        /// <summary>
        /// Having no access modifier, this nested enum is private to TigerHiboosHelper and all its
        /// partial parts.
        /// </summary>
        enum Step
        { 
            GetConfig=0,
            SyncItem=1,
            SyncInventoryAndCost=2,
            SyncPrice=3
        }
    }
}
