/*
 * A one-value settings panel: a caption, a text box and a save button, with the load and save
 * delegates handed to Bind together with the button. The public constructor connects these
 * delegates to the self-pay helper's stored value, while the protected one lets a subclass pass
 * its own caption, control name and delegates. ShowSetting puts a value into the box and
 * ReadSetting returns its trimmed text.
 */
using System.Drawing;
using System.Windows.Forms;
using Ixdenex.MiddleWare.UI.Action.IxdenexSelfPay;

namespace Ixdenex.MiddleWare.UI.Action.TigerSelfPay
{
    /// <summary>
    /// 自助收银基础设置: the value that IxdenexSelfPayHelper saves under hospital_setting 'ixdenex_self_pay'
    /// (the panel UTigerSelfPayTab opens). The same one-value panel
    /// serves 掌上收银 (UBaseSet1).
    /// </summary>
    public class UBaseSet : USettingPanel<string>
    {
        private readonly TextBox tb_tsp;

        public UBaseSet()
            : this("自助收银设置", "UBaseSet",
                (out string tsp, ref string message) =>
                {
                    // A ref argument must be definitely assigned, so the out value is set empty
                    // before being passed on.
                    tsp = "";
                    return IxdenexSelfPayHelper._scbHelper.GetDatabaseIxdenexSelfPayInfo(ref tsp, ref message);
                },
                (string tsp, ref string message) => IxdenexSelfPayHelper._scbHelper.SaveIxdenexSelfPaySetting(tsp, ref message))
        {
        }

        protected UBaseSet(string caption, string name, LoadSetting load, SaveSetting save)
        {
            Label label = new Label() { Text = caption, AutoSize = true, Location = new Point(30, 33) };
            tb_tsp = new TextBox() { Name = "tb_tsp", Location = new Point(130, 30), Size = new Size(400, 21) };
            Button btn_enter = new Button() { Name = "btn_enter", Text = "保存", Location = new Point(130, 70), Size = new Size(139, 36) };
            Controls.AddRange(new Control[] { label, tb_tsp, btn_enter });
            Name = name;
            Size = new Size(750, 533);
            Bind(btn_enter, load, save);
        }

        protected override void ShowSetting(string tsp)
        {
            tb_tsp.Text = tsp;
        }

        protected override string ReadSetting()
        {
            // Surrounding spaces are dropped, so a value of only spaces is read back as empty.
            return tb_tsp.Text.Trim();
        }
    }
}
