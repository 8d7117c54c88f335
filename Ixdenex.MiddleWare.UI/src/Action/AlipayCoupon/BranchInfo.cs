/*
 * Holds one store's Alipay role row as shown in the editor grid. It also carries the rules that
 * check the row and compare it with its loaded copy to choose the SQL action for saving.
 */
using System;

namespace Ixdenex.MiddleWare.UI.Action.AlipayCoupon {
    public partial class AlipayCouponConfigEditor : System.Windows.Forms.UserControl {

        enum ModifyType
        {
            None,
            Add,
            Update,
            Delete,
        }


        class BranchInfo
        {
            public string branch_no { get; set; }
            public string branch_name { get; set; }
            public string ali_shop_id { get; set; }
            public bool coupon_role { get; set; }
            public bool eshop_role { get; set; }
            /// <summary>
            /// True when the store had no row in downer_ali_shop_role at load time.
            /// </summary>
            public bool needCreate { get; set; }

            /// <summary>
            /// A field-by-field copy taken at load, so later grid edits don't change the baseline.
            /// </summary>
            public BranchInfo Clone()
            {
                BranchInfo r = new BranchInfo();

                r.branch_no = branch_no;
                r.branch_name = branch_name;
                r.ali_shop_id = ali_shop_id;
                r.coupon_role = coupon_role;
                r.eshop_role = eshop_role;
                r.needCreate = needCreate;

                return r;
            }

            /// <summary>
            /// Called on the loaded copy with the edited row. A store with no row gets Add once any
            /// role is checked or a shop code typed. A store with a row whose roles are both
            /// unchecked and whose shop code is cleared gets Delete. Unchanged values give None,
            /// and anything else gives Update.
            /// </summary>
            public ModifyType CheckModifyType(BranchInfo newVer)
            {
                if (needCreate)//初始无记录
                {
                    if (newVer.coupon_role || newVer.eshop_role || string.IsNullOrEmpty(newVer.ali_shop_id) == false)//新值有创建记录
                    {
                        return ModifyType.Add;
                    }

                    return ModifyType.None;
                }
                else if (newVer.coupon_role == false && newVer.eshop_role == false && string.IsNullOrEmpty(newVer.ali_shop_id))
                {
                    return ModifyType.Delete;
                }
                else if (coupon_role == newVer.coupon_role && eshop_role == newVer.eshop_role && ali_shop_id == newVer.ali_shop_id)//两者相同
                {
                    return ModifyType.None;
                }
                else
                {
                    return ModifyType.Update;
                }
            }

            /// <summary>
            /// A role may be checked only together with a shop code. btnSave_Click shows the
            /// message to the user.
            /// </summary>
            public bool IsValid(out string errMsg)
            {
                errMsg = null;

                if ((eshop_role || coupon_role) && string.IsNullOrEmpty(ali_shop_id))
                {
                    errMsg = "门店勾选了对接支付宝，但是没有填写支付宝门店编码";
                    return false;
                }


                return true;
            }
        }


    }
}
