/*
 * Nested helpers for the JingDong config control. One flattens a TOBPTempSku and its SPU into a
 * DisplaySku row. One holds a page and a branch binding so a parameterless Run can start that
 * page's monitor task. One holds a branch number and, as an event handler, asks the middleware
 * service to run a UI action for it and shows the reply.
 */
using System;
using System.Windows.Forms;
using Ixdenex.MiddleWare.UI.ServiceReference1;
using Ixdenex.TOBPService.Client.Abstracts.Models;

namespace Ixdenex.MiddleWare.UI.Action.JingDong
{
    public partial class JingDongConfig : UserControl
    {
        private sealed partial class SkuRowMapper
        {
            /// <summary>
            /// Requires sku.SPU to be non-null; the original sku is kept in source.
            /// </summary>
            internal DisplaySku ToDisplaySku(TOBPTempSku sku)
            {
                return new DisplaySku()
                {
                    sku_code = sku.sku_code,
                    local_sku_code = sku.local_sku_code,
                    spu_code = sku.SPU.spu_code,
                    cat_code = sku.SPU.cat_code,
                    cat_name = sku.SPU.cat_name,
                    item_name = sku.SPU.item_name,
                    upc = sku.upc,
                    spec = sku.spec,
                    unit = sku.unit,
                    source = sku,
                    batch_no = sku.batch_no,
                    price = sku.price
                };
            }

            internal string GetBatchNo(DisplaySku a)
            {
                return ((DisplaySku)a).batch_no;
            }
        }

        /// <summary>
        /// Set prev to a BranchBindInfo (or null) before calling Run, or the cast throws.
        /// </summary>
        private sealed class MonitorTaskStarter
        {
            public object prev;
            public JingDongConfig page;

            internal void Run()
            {
                ((JingDongConfig)page).RunMonitorTask((BranchBindInfo)prev);
            }
        }

        private sealed class UIRunActionHandler
        {
            public string branch_no;

            /// <summary>
            /// Matches the EventHandler signature, so it can be attached directly to a control
            /// event.
            /// </summary>
            internal void Run(object sender, EventArgs e)
            {
                string result = "";
                result = WCFClient.GetClient(GlobalHelper._Global._MiddleWareArgs.Port.ToString()).TigerActionBackJson(
                    "TigerMark", "UIRunAction",
                    branch_no, "", "", "", "", "", null, null
                );
                // A reply containing "Exception" is read as the LAN ERP program being unreachable.
                // Any other reply, even an empty one, is shown with the current time.
                if (!string.IsNullOrEmpty(result) && result.Contains("Exception"))
                {
                    MessageBox.Show("请检查局域网ERP程序是否正在运行,可以使用浏览器访问http://IP:5772，能访问并有”天鹰商城API已启动“字样表示程序启动正常");
                    return;
                }
                MessageBox.Show(DateTime.Now.ToString() + " : " + result);
            }
        }
    }
}
