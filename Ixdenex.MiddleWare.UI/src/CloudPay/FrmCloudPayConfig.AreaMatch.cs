/*
 * Tests whether a server area's area_id equals the AreaId held in the form's cloudPayArgs field.
 */
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Business.CloudPay;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility.DbAccess;
using Tiger.Utility.Product;

namespace Ixdenex.MiddleWare.UI.CloudPay
{
    public partial class FrmCloudPayConfig : FrmNewBase
    {
        /// <summary>
        /// Only the ids are compared, so other fields of the area do not affect the match.
        /// </summary>
        private bool IsCurrentArea(ServerAreaInfo a) { return a.area_id == cloudPayArgs.AreaId; }
    }
}
