/*
 * A settings control whose button fetches the mobile-service addresses for this product and stores
 * them as system options. The click handler reads the product serial number and queries a REST
 * path with the serial appended. It parses the JSON reply, writes the agent and notice addresses,
 * contacts the agent address, and sets the hosting form's dialog result to OK. Each failure ends
 * the flow with a message box.
 */
using Ixdenex.Global;
using Ixdenex.MiddleWare.Business;
using Tiger.Utility.Product;
using System;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.MoblieApp
{
    public partial class MoblieAppSet : UserControl
    {
        protected string ip;
        public MoblieAppSet()
        {
            InitializeComponent();
            ip = string.Empty;
        }


        private void btn_enter_Click(object sender, EventArgs e)
        {
            try
            {
                string productserialno = ProductUtility.GetProductSerialNo(GlobalHelper._Global.GetDBHelper(), GlobalHelper._Global._MiddleWareArgs.Product.ProductType);
                // An empty serial stops the flow before any request is made.
                if (string.IsNullOrEmpty(productserialno)) { MessageBox.Show(("请检查客服中心序列号")); return; }
                string strUrl = "/rest/base/model/QueryServiceAppAddress" + productserialno;
                strUrl = HttpHelper.GetHttp(strUrl, GlobalHelper._Global._MiddleWareArgs.HttpsTls, 1000 * 60 * 3);
                if (string.IsNullOrEmpty(strUrl))
                {
                    MessageBox.Show(("获取口令返回值为空,请检查1000最新版或者2.0是否开启客服手机端开关!"));
                    return;
                }
                app_address app_model = Ixdenex.Global.JsonTools.JavaJsonToObject<app_address>(strUrl);
                // A non-empty reply that parses to nothing gets the same message as an empty one.
                if (app_model == null)
                {
                    MessageBox.Show(("获取口令返回值为空,请检查1000最新版或者2.0是否开启客服手机端开关!"));
                    return;
                }
                LinkAddrss url = new LinkAddrss(app_model.agent_host, app_model.agent_port);
                LinkAddrss noticeurl = new Ixdenex.Global.LinkAddrss(app_model.notice_host, app_model.notice_port);
                GlobalHelper._Global.SetSysOptionValue(("sms_code"), url.ToString());
                GlobalHelper._Global.SetSysOptionValue(("sms_code"), noticeurl.ToString());
                HttpHelper.GetHttp(new Ixdenex.Global.LinkAddrss(app_model.agent_host, app_model.agent_port).ToString(), GlobalHelper._Global._MiddleWareArgs.HttpsTls, 1000 * 60 * 3);
                // If the control sits on no form, FindForm returns null and the exception goes to
                // the catch below.
                this.FindForm().DialogResult = DialogResult.OK;
                MessageBox.Show(("获取成功!"));
            }
            catch (Exception ex)
            {
                // Any failure in lookup, request, parsing or option writes shows only the
                // exception's message.
                MessageBox.Show(ex.Message);
            }
        }
    }
}
