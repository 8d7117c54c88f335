/*
 * Dialog for choosing between BestPay and Best2Pay: on load it may preselect Best2Pay from the
 * reported version, and the button stores the choice in isCheckBest2Pay, which callers read after
 * ShowDialog returns OK.
 */
using System;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.UI.Action.BestPay
{
    public partial class FrmCheckType : FrmNewBase
    {
        public FrmCheckType()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 是否是盒子
        /// </summary>
        public bool isCheckBest2Pay = false;
        private void btn_enter_Click(object sender, EventArgs e)
        {
            if (this.rbn_best2pay.Checked == true)
            {
                isCheckBest2Pay = true;
            }
            else
            {
                isCheckBest2Pay = false;
            }
            // Setting DialogResult on a modal form closes it and returns OK from ShowDialog.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }
        private void FrmCheckType_Load(object sender, EventArgs e)
        {
            try
            {
                string Version = BestPayHelper.GetVersion();
                // Null or a non-empty value other than "20" (e.g. "21") selects Best2Pay; "20" or
                // an empty string keeps the default, BestPay.
                if (Version == null || (Version.Length != 0 && Version != "20"))
                    this.rbn_best2pay.Checked = true;

            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
            }

        }
    }
}
