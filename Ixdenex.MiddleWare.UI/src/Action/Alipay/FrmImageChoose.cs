using System;
using System.Linq;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    /// <summary>
    /// Picks one image (or several) among the images uploaded to Alipay (AlipayHelper.Images); the
    /// choice is the image ids, comma-separated (ImageVal). The ids already chosen start checked.
    /// </summary>
    public class FrmImageChoose : FrmOkCancel
    {
        private readonly bool multiple;
        private readonly CheckedListBox lstImages = new CheckedListBox();

        public FrmImageChoose(string value, bool multiple)
        {
            this.multiple = multiple;
            string[] chosen = (value ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            lstImages.Dock = DockStyle.Fill;
            lstImages.CheckOnClick = true;
            lstImages.DisplayMember = "ImageName";
            if (AlipayHelper._AlipayHelper != null && AlipayHelper._AlipayHelper.Images != null)
            {
                foreach (AlipayBranchImageInfo image in AlipayHelper._AlipayHelper.Images)
                {
                    lstImages.Items.Add(image, chosen.Contains(image.ImageID));
                }
            }
            lstImages.ItemCheck += LstImages_ItemCheck;
            PlaceContent(lstImages, "选择图片", 420);
        }

        /// <summary>The chosen image ids, comma-separated.</summary>
        public string ImageVal
        {
            get
            {
                return string.Join(",", lstImages.CheckedItems.Cast<AlipayBranchImageInfo>().Select(x => x.ImageID));
            }
        }

        private void LstImages_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // A single-image field keeps only the last image checked.
            if (!multiple && e.NewValue == CheckState.Checked)
            {
                foreach (int index in lstImages.CheckedIndices.Cast<int>().ToArray())
                {
                    if (index != e.Index)
                    {
                        lstImages.SetItemChecked(index, false);
                    }
                }
            }
        }
    }
}
