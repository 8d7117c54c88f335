/*
 * Lists offline devices from the middleware service in a grid, and asks the service to remove the
 * binding of the selected device. The query and update buttons each post form fields to an
 * endpoint under the configured Port value. Each reply has its backslashes and quote-bracket pairs
 * removed, is Base64-decoded as UTF-8 and parsed as a ResultInfo. A query binds the result's Value
 * to the grid as result_info rows. An update reads device_sn and device_guid from the selected row
 * and shows the reply's message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.TigerSelfPay
{
    public partial class UDeviceBind : UserControl
    {
        public UDeviceBind()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 查询离线终端号列表
        /// </summary>
        /// <returns></returns>
        public static string GetOfflineDevice(string type, int time = 1)
        {
            // When called with the default time of 1, a failure retries once with time 2. A
            // failure at time 2 or above is rethrown, so one call makes at most two requests.
            try
            {
                // The helper fills this through ref. If it never writes to it, the empty string is
                // returned.
                string result = "";
                // The URL is the Port setting followed by the endpoint path, for example
                // "{Port}/getOfflineDeviceList". The body is the form string app_key=type.
                if (time == 1)
                    ObmeNia.Service.Utility.HttpHelper.PostWebRequest(string.Format("{0}/getOfflineDeviceList", GlobalHelper._Global._MiddleWareArgs.Port), "app_key=" + type, Encoding.UTF8, ref result, GlobalHelper._Global._MiddleWareArgs.HttpsTls);
                else
                    ObmeNia.Service.Utility.HttpHelper.PostWebRequest(string.Format("{0}/getOfflineDeviceList", GlobalHelper._Global._MiddleWareArgs.Port), "app_key=" + type, Encoding.UTF8, ref result, GlobalHelper._Global._MiddleWareArgs.HttpsTls);
                return result;
            }
            catch (Exception ex)
            {
                if (time > 1)
                    throw ex;
                else
                    return GetOfflineDevice(type, 2);
            }

        }

        /// <summary>
        /// 查询离线终端号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_query_Click(object sender, EventArgs e)
        {
            try
            {
                // Every backslash and every quote followed by [ is stripped before decoding.
                // Convert.FromBase64String throws FormatException on leftover text that is not
                // Base64, and the catch below shows that error.
                var result = GetOfflineDevice("tiger_print").Replace(@"\", "").Replace("\"[", "");

                var json = Ixdenex.Global.JsonTools.JavaJsonToObject<RalriTix.ClientModels.ResultInfo>(Encoding.UTF8.GetString(Convert.FromBase64String(result)));
                // When State is false, the server message is shown and the grid keeps whatever it
                // displayed before.
                if (!json.State)
                    MessageBox.Show(json.Message);
                else
                {
                    // Value is serialized and parsed again so that its untyped content becomes a
                    // list of result_info. The grid binds each column through its
                    // DataPropertyName.
                    dataGridView1.DataSource = Global.JsonTools.JavaJsonToObject<List<result_info>>(Global.JsonTools.JavaObjectToJson(json.Value));
                }


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Each property name must equal a grid column's DataPropertyName, or that column stays
        /// empty after binding.
        /// </summary>
        public class result_info
        {
            /// <summary>
            /// 设备注册号
            /// </summary>
            public string register_serial_no { get; set; }
            /// <summary>
            /// 设备序列号
            /// </summary>
            public string device_sn { get; set; }
            /// <summary>
            /// 设备终端号
            /// </summary>
            public string device_guid { get; set; }
            /// <summary>
            /// 设备插入时间
            /// </summary>
            public string create_time { get; set; }
        }

        /// <summary>
        /// 删除终端号
        /// </summary>
        /// <param name="type">业务类型</param>
        /// <param name="device_guid">终端号</param>
        /// <returns></returns>
        public static string DelOfflineDevice(string type, string device_sn, string device_guid, int time = 1)
        {
            // Uses the same one-retry rule as GetOfflineDevice, on the delOfflineDeviceInfo
            // endpoint.
            try
            {
                string result = "";
                // For example, tiger_print, A1 and G1 give the body
                // app_key=tiger_print&device_sn=A1&device_guid=G1.
                if (time == 1)
                    ObmeNia.Service.Utility.HttpHelper.PostWebRequest(
                        string.Format("{0}/delOfflineDeviceInfo", GlobalHelper._Global._MiddleWareArgs.Port),
                        string.Concat(
                        "app_key=", type
                        , "&device_sn=", device_sn
                        , "&device_guid=", device_guid
                        ), Encoding.UTF8, ref result, GlobalHelper._Global._MiddleWareArgs.HttpsTls);
                else
                    ObmeNia.Service.Utility.HttpHelper.PostWebRequest(
                        string.Format("{0}/delOfflineDeviceInfo", GlobalHelper._Global._MiddleWareArgs.Port),
                        string.Concat(
                        "app_key=", type
                        , "&device_sn=", device_sn
                        , "&device_guid=", device_guid
                        ), Encoding.UTF8, ref result, GlobalHelper._Global._MiddleWareArgs.HttpsTls);
                return result;
            }
            catch (Exception ex)
            {
                if (time > 1)
                    throw ex;
                else
                    return DelOfflineDevice(type, device_sn, device_guid, 2);
            }

        }

        /// <summary>
        /// 更新离线终端号绑定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_del_Click(object sender, EventArgs e)
        {
            try
            {
                if (dataGridView1.SelectedCells == null)
                {
                    MessageBox.Show("请选择更新的离线机器");
                    return;
                }
                // An empty selection returns silently, with no message.
                if (dataGridView1.SelectedCells.Count == 0)
                    return;
                // Only the row of the first selected cell is used. A null cell value throws here,
                // and the catch shows that error.
                var device_sn = dataGridView1.Rows[dataGridView1.SelectedCells[0].RowIndex].Cells["device_sn"].Value.ToString();
                var device_guid = dataGridView1.Rows[dataGridView1.SelectedCells[0].RowIndex].Cells["device_guid"].Value.ToString();

                // The reply is cleaned and decoded as in the query. Only its Message is shown,
                // whatever its State.
                var result = DelOfflineDevice("tiger_print", device_sn, device_guid).Replace(@"\", "").Replace("\"[", "");
                MessageBox.Show(Ixdenex.Global.JsonTools.JavaJsonToObject<RalriTix.ClientModels.ResultInfo>(Encoding.UTF8.GetString(Convert.FromBase64String(result))).Message);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }
    }
}
