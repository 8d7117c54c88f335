/*
 * Lets a user build an ordered list of up to five banner images, each tagged with a screen type,
 * and save it together with a switch interval. On load it reads the saved interval and banners and
 * shows each banner as a thumbnail row in the grid. The add button reads a chosen file into a new
 * banner entry and appends a matching row. Grid rows and the sources list are linked by a GUID
 * string kept in the first cell's ToolTipText, which delete, preview and save use to find entries.
 * Save walks the rows in display order, so the up and down buttons set the stored order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using RalriTix.Client.Model;
using Tiger.Utility;
using TigerSelfPayHelper = Ixdenex.MiddleWare.UI.Action.IxdenexSelfPay.IxdenexSelfPayHelper;

namespace Ixdenex.MiddleWare.UI.Action.TigerSelfPay {
    /// <summary>
    /// 横幅
    /// </summary>



    public partial class UBanner : UserControl {
        /// <summary>
        /// Holds the full banner data, image bytes included, while the grid holds only thumbnails;
        /// the order of this list is not the saved order, the grid row order is.
        /// </summary>
        private List<IxdenexSelfBannerInfo> sources;

        public UBanner() {
            sources = new List<IxdenexSelfBannerInfo>();
            InitializeComponent();
        }


        private void banner_Click(object sender, EventArgs e) {
            try {
                OpenFileDialog od = new OpenFileDialog();
                od.Filter = "横幅图片(*.bmp;*.jpg;*.jpeg;*.png;*.gif)|*.bmp;*.jpg;*.jpeg;*.png;*.gif";
                if (od.ShowDialog() == DialogResult.OK) {
                    // 512000 bytes is 500 × 1024, so a 500 KB file passes and one byte more is
                    // rejected.
                    if (new FileInfo(od.FileName).Length > 512000) {
                        MessageBox.Show("横幅图片不能大于500K");
                        return;
                    }
                    // A count above 4 means five rows already exist; the user has already picked a
                    // file by the time this limit is checked.
                    if (dg_mchs.Rows.Count > 4) {
                        MessageBox.Show("横幅列表数量已达上限(5). 不允许继续添加!!");
                        return;
                    }


                    DataGridViewRow r;
                    DataGridViewImageCell i;
                    DataGridViewTextBoxCell t;
                    DataGridViewButtonCell b;
                    var guid = Guid.NewGuid();
                    var id = guid.ToString("N");
                    // flow_id takes the row count before the add, e.g. 0 for the first banner;
                    // moving or deleting rows here never changes it. SelectedItem is set in
                    // UBanner_Load; if it were null, ToString would throw and the catch below
                    // would show the exception.
                    sources.Add(new IxdenexSelfBannerInfo {
                        flow_id = dg_mchs.RowCount,
                        img_guid = id,
                        img_val = File.ReadAllBytes(od.FileName),
                        img_name = od.SafeFileName,
                        screen_type = comboBox1.SelectedItem.ToString()
                    });
                    tb_banner.Text = od.SafeFileName;

                    r = new DataGridViewRow();
                    i = new DataGridViewImageCell();
                    i.Value = GetImage(comboBox1.SelectedItem.ToString(), Image.FromFile(od.FileName));
                    // The GUID in the tooltip is the only link from this row back to its entry in
                    // sources.
                    i.ToolTipText = id;
                    r.Cells.Add(i);
                    t = new DataGridViewTextBoxCell();
                    t.Value = od.SafeFileName;
                    r.Cells.Add(t);
                    b = new DataGridViewButtonCell();
                    b.Value = "删除";
                    r.Cells.Add(b);
                    b = new DataGridViewButtonCell();
                    b.Value = "预览";
                    r.Cells.Add(b);
                    t = new DataGridViewTextBoxCell();
                    t.Value = comboBox1.SelectedItem.ToString();
                    r.Cells.Add(t);

                    dg_mchs.Rows.Add(r);
                    MessageBox.Show("");
                } //end si ok   
            } catch (Exception ex) {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Scales the whole source image into a fixed box, 120×50 for "宣传条标语" and 50×70 for any
        /// other type, without keeping the aspect ratio. For example, a 600×250 image fits 120×50
        /// exactly, while a 100×100 image is stretched to 50×70. If drawing fails, a message is
        /// shown and the bitmap is returned as far as it was drawn.
        /// </summary>
        private Image GetImage(string type, Image iSource) {
            Bitmap bitmap;
            switch (type) {
                case "宣传条标语":
                    bitmap = new Bitmap(120, 50);
                    break;
                default:
                    bitmap = new Bitmap(50, 70);
                    break;
            }
            try {
                Graphics graphic = Graphics.FromImage(bitmap);
                graphic.Clear(Color.WhiteSmoke);//clear the old contents and set the back color to white  
                graphic.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;// set the quality of our new image  
                graphic.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                graphic.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                graphic.DrawImage(iSource,
                                                new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height),
                                                0, 0, iSource.Width, iSource.Height,
                                                System.Drawing.GraphicsUnit.Pixel);
                graphic.Dispose();
                return bitmap;
            } catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }
            return bitmap;
        }

        /// <summary>  
        /// byte类型转换为Image类型  
        /// </summary>  
        /// <param name="Bytes">图像Byte类型数组</param>  
        /// <returns>如果转换成功返回Image类型图像，否则返回空</returns>  
        private Image byteArrayToImage(byte[] Bytes) {
            //声明一个内存类（此类主要用于存取内存中的信息）  
            MemoryStream ms = new MemoryStream(Bytes);
            // Copying into a new Bitmap lets both the stream and the decoded image be disposed
            // while the returned image stays usable, since GDI+ needs a stream-loaded image's
            // stream kept open.
            try {
                //将用于创建此图像的字节数组写入到内存类中  
                using (Image img = Image.FromStream(ms)) {
                    return new Bitmap(img);
                }
            } finally {
                if (ms != null) {
                    ms.Dispose();
                }
            }
        }

        private void UBanner_Load(object sender, EventArgs e) {
            try {
                // The stored interval is parsed as a decimal, so a stored value with a decimal part,
                // like the default "3.0", is accepted.
                numericUpDown1.Value = decimal.Parse(GlobalHelper._Global.GetSysOptionValue("BannerSwitchSecond", "3.0"));
                // Selecting an item here gives banner_Click a non-null SelectedItem to read.
                comboBox1.SelectedItem = "显示条标准";
                // Replaces the empty list made in the constructor, so rows built below line up
                // with these entries.
                sources = TigerSelfPayHelper.GetBanners();

                foreach (IxdenexSelfBannerInfo bi in sources) {
                    DataGridViewRow r = new DataGridViewRow();
                    DataGridViewImageCell i = new DataGridViewImageCell();
                    DataGridViewTextBoxCell t = new DataGridViewTextBoxCell();
                    DataGridViewButtonCell b = new DataGridViewButtonCell();
                    i.Value = GetImage(bi.screen_type, byteArrayToImage(bi.img_val));
                    i.ToolTipText = bi.img_guid;
                    r.Cells.Add(i);
                    t.Value = bi.img_name;
                    r.Cells.Add(t);
                    b.Value = "删除";
                    r.Cells.Add(b);
                    b = new DataGridViewButtonCell();
                    b.Value = "预览";
                    r.Cells.Add(b);
                    t = new DataGridViewTextBoxCell();
                    t.Value = bi.screen_type;
                    r.Cells.Add(t);
                    dg_mchs.Rows.Add(r);
                }
            } catch (Exception ex) {
                MessageBox.Show(ex.ToString());
            }
        }

        private void dg_mchs_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e) {
            if (dg_mchs.SelectedCells == null || dg_mchs.SelectedCells.Count <= 0) {
                return;
            }
            // Deletion removes the entry from sources by GUID and the row from the grid, so the
            // two stay matched; RemoveAll drops every entry sharing that GUID.
            if (e.ColumnIndex > -1 && dg_mchs.Columns[e.ColumnIndex].Name == "btn_del" && e.RowIndex >= 0) {
                sources.RemoveAll(k => k.img_guid == dg_mchs.Rows[e.RowIndex].Cells[0].ToolTipText);
                dg_mchs.Rows.RemoveAt(e.RowIndex);
            }
            if (e.ColumnIndex > -1 && dg_mchs.Columns[e.ColumnIndex].Name == "btn_see" && e.RowIndex >= 0) {
                new FrmShowImage(sources.Find(k => k.img_guid == dg_mchs.Rows[e.RowIndex].Cells[0].ToolTipText).img_val).ShowDialog();
            }
        }

        //上移
        private void btn_top_Click(object sender, EventArgs e) {
            if (dg_mchs.SelectedCells == null || dg_mchs.SelectedCells.Count == 0) {
                MessageBox.Show("选择需要操作的行");
                return;
            }

            // Only the grid row moves; sources is untouched because saving follows row order. The
            // first row returns early since it cannot move up.
            var row = dg_mchs.CurrentRow;
            if (row.Index <= 0) {
                return;
            }

            var curIndex = row.Index;
            dg_mchs.Rows.Remove(row);
            dg_mchs.Rows.Insert(curIndex - 1, row);
            row.Selected = true;
            dg_mchs.CurrentCell = row.Cells[0];
        }

        //下移
        private void btn_bottom_Click(object sender, EventArgs e) {
            if (dg_mchs.SelectedCells == null || dg_mchs.SelectedCells.Count == 0) {
                MessageBox.Show("选择需要操作的行");
                return;
            }
            //当前选中的行
            var row = dg_mchs.CurrentRow;
            // The last row returns early since it cannot move down.
            if (row.Index >= dg_mchs.Rows.Count - 1) {
                return;
            }
            var curIndex = row.Index;
            dg_mchs.Rows.Remove(row);
            dg_mchs.Rows.Insert(curIndex + 1, row);

            row.Selected = true;
            dg_mchs.CurrentCell = row.Cells[0];
        }

        

        private void btn_enter_Click(object sender, EventArgs e) {
            try {
                List<IxdenexSelfBannerInfo> l_banner = new List<IxdenexSelfBannerInfo>();
                var index = 0;
                // index is raised before being copied into i, so i steps 0, 1, 2 and each row is
                // visited once in display order; rows shown as C, A, B save as C, A, B whatever
                // order they were added in.
                for (int i = 0; i < dg_mchs.Rows.Count; ) {
                    index = index + 1;
                    if (dg_mchs.Rows.Count <= i) {
                        break;
                    }

                    l_banner.Add(sources.Find(k => k.img_guid == dg_mchs.Rows[i].Cells[0].ToolTipText));
                    i = index;
                }
                // The interval is written only when SetBanners returns true; a false result saves
                // no interval and shows no message.
                if (TigerSelfPayHelper.SetBanners(l_banner)) {
                    GlobalHelper._Global.SetSysOptionValue("BannerSwitchSecond", this.numericUpDown1.Value.ToString());
                    MessageBox.Show("保存成功");
                }
            } catch (Exception ex) {
                MessageBox.Show("保存失败" + ex.ToString());
            }
        }
    }
}
