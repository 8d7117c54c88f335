/*
 * A two-button tab that chooses which editor fills the host form's pn_activity panel: the coupon
 * channel config editor or a coupon item plans manager set to the Kuaishou type. On load it runs
 * the first button's handler, so the channel editor appears first. Each click builds a new control
 * and passes it to CheckControl under a fixed name. CheckControl shows the panel child with that
 * name, hides and undocks the others, and adds the new control only when no child has that name
 * yet.
 */
using System;
using System.Linq;
using System.Windows.Forms;
 
using Ixdenex.Global;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Business.TOBP;
using Ixdenex.MiddleWare.UI.Action.DouyinCoupon;
using Tiger.Utility.DbAccess;

namespace Ixdenex.MiddleWare.UI.Action.KuaishouCoupon
{
    public partial class KuaishouCouponTab : UserControl
    {
        public KuaishouCouponTab()
        {
            InitializeComponent();
            this.Load += DouyinCouponTab_Load;
        }

        private void DouyinCouponTab_Load(object sender, EventArgs e)
        {
            // Called directly with null event args, so the channel editor shows as soon as the tab
            // loads.
            this.btn_base_Click(this, null);
        }

        private void btn_base_Click( object sender , EventArgs e )
        {
            string basectrlname = "KuaishouCouponConfigEditor";
            // A new editor is built on every click, but it is added only the first time; later
            // clicks reuse the child that already has this name.
            Ixdenex.MiddleWare.UI.Action.KuaishouCoupon.KuaishouCouponConfigEditor basectrl = new Ixdenex.MiddleWare.UI.Action.KuaishouCoupon.KuaishouCouponConfigEditor();
            basectrl.Name = "KuaishouCouponConfigEditor";
            basectrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CheckControl( basectrlname , basectrl );
        }
        private void CheckControl( string name , Control uControl )
        {
            // ContainsKey looks only at the form's direct children, while Find also searches
            // nested controls. So if pn_activity is not a direct child of the form, nothing is
            // switched.
            if( !this.FindForm().Controls.ContainsKey( "pn_activity" ) )
                return;
            Panel container = this.FindForm().Controls.Find( "pn_activity" , true ).First() as Panel;

            foreach( Control ctrl in container.Controls )
            {
                if( ctrl.Name == name )
                {
                    ctrl.Dock = System.Windows.Forms.DockStyle.Fill;
                    ctrl.Visible = true;
                    continue;
                }
                else
                {
                    ctrl.Dock = System.Windows.Forms.DockStyle.None;
                    ctrl.Visible = false;
                }
            }

            // On the first visit the loop has already hidden every existing child. The new control
            // is then added docked Fill.
            if( !container.Controls.ContainsKey( name ) )
                container.Controls.Add( uControl );
        }
        private void btn_desc_Click( object sender , EventArgs e )
        {
            string ctrlname = "DouyinItemUrlPlanConfigEditor";
            CouponItemPlansManager basectrl = new CouponItemPlansManager( TOBPCouponType.Kuaishou );
            // This name is the key CheckControl matches, so repeated clicks bring back the same
            // plans manager.
            basectrl.Name = "DouyinItemUrlPlanConfigEditor";
            basectrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CheckControl( ctrlname , basectrl );
        }
    }
}
