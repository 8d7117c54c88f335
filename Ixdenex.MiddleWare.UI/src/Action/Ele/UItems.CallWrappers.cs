/*
 * Static helpers that take untyped object arguments, cast them to a Windows Forms type
 * (ToolStripItem, DataGridViewColumn or DataGridViewBand, ContainerControl, Control, UserControl,
 * ISupportInitialize) and set one property, attach one handler or call one method, so setup code
 * can pass every value as object. A wrong argument type makes the cast throw InvalidCastException,
 * and a null target throws NullReferenceException. Two nested handler classes hold a branch
 * number. Their Run method, once attached to a Click event, sends a request through the WCF client
 * and shows the reply in a message box.
 */
using System;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;
using Tiger.Utility;

namespace Ixdenex.MiddleWare.UI.Action.Ele
{
    public partial class UItems : UserControl
    {
        /// <summary>
        /// A null value casts to a null string, but any other non-string value throws
        /// InvalidCastException.
        /// </summary>
        internal static void SetToolTipText(object item, object value)
        {
            ((System.Windows.Forms.ToolStripItem)item).ToolTipText = (string)value;
        }

        internal static void SetDisplayStyle(object item, System.Windows.Forms.ToolStripItemDisplayStyle value)
        {
            ((System.Windows.Forms.ToolStripItem)item).DisplayStyle = value;
        }

        internal static object GetResourceObject(object resources, object name)
        {
            // ResourceManager.GetObject returns null when no resource has that name, so callers
            // can receive null here.
            return ((System.Resources.ResourceManager)resources).GetObject((string)name);
        }

        /// <summary>
        /// Passing null clears the item's image.
        /// </summary>
        internal static void SetImage(object item, object value)
        {
            ((System.Windows.Forms.ToolStripItem)item).Image = (System.Drawing.Image)value;
        }

        internal static void SetRightToLeftAutoMirrorImage(object item, bool value)
        {
            ((System.Windows.Forms.ToolStripItem)item).RightToLeftAutoMirrorImage = value;
        }

        /// <summary>
        /// The handler must be an EventHandler. Each call adds another subscription, so calling
        /// twice with the same handler runs it twice per click.
        /// </summary>
        internal static void AddClickHandler(object item, object handler)
        {
            ((System.Windows.Forms.ToolStripItem)item).Click += (System.EventHandler)handler;
        }

        internal static void SetAccessibleName(object item, object value)
        {
            ((System.Windows.Forms.ToolStripItem)item).AccessibleName = (string)value;
        }

        internal static void SetAutoSize(object item, bool value)
        {
            ((System.Windows.Forms.ToolStripItem)item).AutoSize = value;
        }

        internal static System.Drawing.Color GetTransparentColor()
        {
            // Callers can pass this color to SetImageTransparentColor so that pixels of this exact
            // color draw as transparent.
            return System.Drawing.Color.Magenta;
        }

        internal static void SetImageTransparentColor(object item, System.Drawing.Color value)
        {
            ((System.Windows.Forms.ToolStripItem)item).ImageTransparentColor = value;
        }

        internal static void SetColumnHeaderText(object column, object value)
        {
            ((System.Windows.Forms.DataGridViewColumn)column).HeaderText = (string)value;
        }

        internal static void SetColumnName(object column, object value)
        {
            ((System.Windows.Forms.DataGridViewColumn)column).Name = (string)value;
        }

        /// <summary>
        /// DataGridViewBand is the base of both columns and rows, so either can be passed here and
        /// to SetBandVisible.
        /// </summary>
        internal static void SetBandReadOnly(object band, bool value)
        {
            ((System.Windows.Forms.DataGridViewBand)band).ReadOnly = (bool)value;
        }

        internal static void SetColumnWidth(object column, int value)
        {
            ((System.Windows.Forms.DataGridViewColumn)column).Width = (int)value;
        }

        internal static void SetBandVisible(object band, bool value)
        {
            ((System.Windows.Forms.DataGridViewBand)band).Visible = (bool)value;
        }

        internal static void SetAutoScaleDimensions(object control, System.Drawing.SizeF value)
        {
            ((System.Windows.Forms.ContainerControl)control).AutoScaleDimensions = value;
        }

        internal static void SetAutoScaleMode(object control, System.Windows.Forms.AutoScaleMode value)
        {
            ((System.Windows.Forms.ContainerControl)control).AutoScaleMode = value;
        }

        internal static object GetControls(object control)
        {
            // The collection is returned as object, so callers must cast it back before adding
            // child controls.
            return ((System.Windows.Forms.Control)control).Controls;
        }

        internal static void SetControlName(object control, object value)
        {
            ((System.Windows.Forms.Control)control).Name = (string)value;
        }

        internal static void SetControlSize(object control, System.Drawing.Size value)
        {
            ((System.Windows.Forms.Control)control).Size = (System.Drawing.Size)value;
        }

        internal static void AddLoadHandler(object control, object handler)
        {
            ((System.Windows.Forms.UserControl)control).Load += (System.EventHandler)handler;
        }

        internal static void EndInitialization(object component)
        {
            ((System.ComponentModel.ISupportInitialize)component).EndInit();
        }

        /// <summary>
        /// With performLayout true, layout requests that were held back run immediately. With
        /// false, they wait for a later PerformLayout call.
        /// </summary>
        internal static void ResumeChildLayout(object control, bool performLayout)
        {
            ((System.Windows.Forms.Control)control).ResumeLayout((bool)performLayout);
        }

        internal static void PerformChildLayout(object control)
        {
            ((System.Windows.Forms.Control)control).PerformLayout();
        }

        /// <summary>
        /// Same body as ResumeChildLayout; only the name differs.
        /// </summary>
        internal static void ResumeOwnLayout(object control, bool performLayout)
        {
            ((System.Windows.Forms.Control)control).ResumeLayout((bool)performLayout);
        }

        internal static void PerformOwnLayout(object control)
        {
            ((System.Windows.Forms.Control)control).PerformLayout();
        }

        /// <summary>
        /// Run reads branch_no when the click happens, so the field must be set before the
        /// instance's Run is attached as a handler.
        /// </summary>
        private sealed class HaierReceiveHandler
        {
            public string branch_no;

            /// <summary>
            /// The signature matches EventHandler, so Run can be passed to AddClickHandler.
            /// </summary>
            internal void Run(object sender, EventArgs e)
            {
                // Sends action code "100" with branch_no, empty strings and nulls for the
                // remaining arguments. The reply text is shown unchanged.
                string str_backjson = WCFClient.GetClient(string.Format("", GlobalHelper._Global._MiddleWareArgs.Port)).TigerActionBackJson("haier", "100", branch_no, "", "", "", "", "", null, null);
                MessageBox.Show(str_backjson);
            }
        }

        private sealed class HaierSendHandler
        {
            public string branch_no;

            internal void Run(object sender, EventArgs e)
            {
                // Same request shape as the other handler, but with action code "101".
                string str_backjson = WCFClient.GetClient(string.Format("", GlobalHelper._Global._MiddleWareArgs.Port)).TigerActionBackJson("haier", "101", branch_no, "", "", "", "", "", null, null);
                // Any reply containing this marker shows only a fixed message and returns before
                // the timestamped message.
                if (str_backjson.Contains("Error:errorcode:100"))
                {
                    MessageBox.Show("");
                    return;
                }
                // Otherwise the current time, formatted, is shown in front of the reply text.
                MessageBox.Show("" + DateTime.Now.ToString("") + "" + str_backjson);
            }
        }
    }
}
