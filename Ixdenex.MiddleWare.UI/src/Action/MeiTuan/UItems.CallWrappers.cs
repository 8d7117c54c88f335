/*
 * Groups this control's static call helpers. Most of them cast their untyped object arguments to
 * one concrete WinForms, ADO.NET, string or service type, forward to a single member of it, and
 * return the result as object or as a value type. Apart from ReloadData, which reruns the
 * instance's loadData, none of them holds state. Any required call order comes from the objects
 * they touch: MoveNext before Current, SuspendLayout before ResumeLayout, BeginInit before
 * EndInit. Every method is marked NoInlining, so the JIT keeps each one as a separate call. An
 * argument of the wrong type fails with InvalidCastException at the cast, and a null target fails
 * with NullReferenceException at the member access.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using AopSdk;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.UI.ServiceReference1;
using Ixdenex.MiddleWare.Business;
using Ixdenex.TOBPService.Client;
using System.Linq;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Ixdenex.Global;
using Tiger.Utility.DbAccess;

namespace Ixdenex.MiddleWare.UI.Action.MeiTuan
{
	public partial class UItems : UserControl
	{
		/// <summary>
		/// Reruns the instance's loadData with no arguments; all refresh logic lives there, not
		/// here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReloadData()
		{
			loadData();
		}

		/// <summary>
		/// Returns the ValueMember property of the selected item, or the item itself when
		/// ValueMember is empty, and null when nothing is selected.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetSelectedValue(object target)
		{
			return ((ListControl)target).SelectedValue;
		}

		/// <summary>
		/// Both sides are cast to string, so == compares contents rather than references; two nulls
		/// are equal, null and "" are not, and a non-string argument throws InvalidCastException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool StringEquals(object left, object right)
		{
			return (string)left == (string)right;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ShowMessage(object text)
		{
			MessageBox.Show((string)text);
		}

		/// <summary>
		/// Takes any Control, so the same helper reads text boxes, combo boxes and buttons alike.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetControlText(object target)
		{
			return ((Control)target).Text;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDbHelper(object target)
		{
			return ((Ixdenex.MiddleWare.Business.GlobalHelper)target).GetDBHelper();
		}

		/// <summary>
		/// The SQL text and parameter array pass through unchanged; a null parameter array casts
		/// without error and reaches DbExecutor as null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ExecuteScalar(object executor, object sql, object parameters)
		{
			return ((DbExecutor)executor).ExecuteScalar((string)sql, (IDbDataParameter[])parameters);
		}

		/// <summary>
		/// Grid values are reached in steps: GetGridRows gives the collection, GetGridRow picks a
		/// row, GetRowCells and GetCell reach a cell, and GetCellValue reads it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetGridRows(object target)
		{
			return ((DataGridView)target).Rows;
		}

		/// <summary>
		/// The index must lie between 0 and Count - 1, else the collection throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetGridRow(object rows, int index)
		{
			return ((DataGridViewRowCollection)rows)[index];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetRowCells(object row)
		{
			return ((DataGridViewRow)row).Cells;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCell(object cells, int index)
		{
			return ((DataGridViewCellCollection)cells)[index];
		}

		/// <summary>
		/// An empty cell can hold null or DBNull. Passing that on to TrimString then fails, with
		/// NullReferenceException for null or InvalidCastException for DBNull.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCellValue(object cell)
		{
			return ((DataGridViewCell)cell).Value;
		}

		/// <summary>
		/// Strips only leading and trailing whitespace, so "  A 1 " becomes "A 1".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object TrimString(object text)
		{
			return ((string)text).Trim();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCellValue(object cell, object value)
		{
			((DataGridViewCell)cell).Value = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ExecuteNonQuery(object executor, object sql, object parameters)
		{
			((DbExecutor)executor).ExecuteNonQuery((string)sql, (IDbDataParameter[])parameters);
		}

		/// <summary>
		/// While AllowUserToAddRows is true, the count includes the uncommitted new-row
		/// placeholder, so a grid showing three data rows reports 4.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetGridRowCount(object rows)
		{
			return ((DataGridViewRowCollection)rows).Count;
		}

		/// <summary>
		/// The result is a DataSet; GetTables, GetTable and GetTableRows then walk down to the rows
		/// of one table.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ExecuteDataSet(object executor, object sql, object parameters)
		{
			return ((DbExecutor)executor).ExecuteDataSet((string)sql, (IDbDataParameter[])parameters);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetTables(object dataSet)
		{
			return ((DataSet)dataSet).Tables;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetTable(object tables, int index)
		{
			return ((DataTableCollection)tables)[index];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetTableRows(object table)
		{
			return ((DataTable)table).Rows;
		}

		/// <summary>
		/// Accepts DataTableCollection, DataRowCollection and other InternalDataCollectionBase
		/// types; the enumerator is then advanced with MoveNext and read with GetEnumeratorCurrent.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCollectionEnumerator(object collection)
		{
			return ((InternalDataCollectionBase)collection).GetEnumerator();
		}

		/// <summary>
		/// Current is meaningful only after MoveNext has returned true; reading it before that or
		/// after MoveNext returns false falls outside the enumerator contract.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetEnumeratorCurrent(object enumerator)
		{
			return ((IEnumerator)enumerator).Current;
		}

		/// <summary>
		/// Looks the column up by name; an unknown name makes DataRow throw ArgumentException, and
		/// a database null comes back as DBNull.Value, not null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetRowField(object row, object columnName)
		{
			return ((DataRow)row)[(string)columnName];
		}

		/// <summary>
		/// string.Concat treats null pieces as empty, so "A", null, "-", "1" gives "A-1".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object Concat4(object first, object second, object third, object fourth)
		{
			return string.Concat((string)first, (string)second, (string)third, (string)fourth);
		}

		/// <summary>
		/// For a three-row table this returns true three times, then false once the last row has
		/// been passed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool MoveNext(object enumerator)
		{
			return ((IEnumerator)enumerator).MoveNext();
		}

		/// <summary>
		/// The cast throws InvalidCastException if the object does not implement IDisposable.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DisposeObject(object target)
		{
			((IDisposable)target).Dispose();
		}

		/// <summary>
		/// Assigning a data source binds the combo box and can raise SelectedIndexChanged while the
		/// items load.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetComboDataSource(object combo, object value)
		{
			((ComboBox)combo).DataSource = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetDisplayMember(object list, object value)
		{
			((ListControl)list).DisplayMember = (string)value;
		}

		/// <summary>
		/// ValueMember names the item property that SelectedValue reads and writes;
		/// SetSelectedValue needs it to be non-empty.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetValueMember(object list, object value)
		{
			((ListControl)list).ValueMember = (string)value;
		}

		/// <summary>
		/// Each call adds one more subscription, so adding the same handler twice makes it run
		/// twice per change.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddSelectedIndexChanged(object combo, object handler)
		{
			((ComboBox)combo).SelectedIndexChanged += (EventHandler)handler;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetExceptionMessage(object exception)
		{
			return ((Exception)exception).Message;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetSelectedCells(object grid)
		{
			return ((DataGridView)grid).SelectedCells;
		}

		/// <summary>
		/// Casts to the Windows Forms BaseCollection, the base of
		/// DataGridViewSelectedCellCollection, so this pairs with GetSelectedCells and
		/// GetSelectedCell.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetCollectionCount(object collection)
		{
			return ((BaseCollection)collection).Count;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetSelectedCell(object cells, int index)
		{
			return ((DataGridViewSelectedCellCollection)cells)[index];
		}

		/// <summary>
		/// Gives the cell's zero-based row, which can serve as the index for GetGridRow.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetCellRowIndex(object cell)
		{
			return ((DataGridViewCell)cell).RowIndex;
		}

		/// <summary>
		/// Empty fields are kept: "a,b,,c" split on ',' yields four parts, with "" third. A null or
		/// empty separator array splits on whitespace.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object SplitString(object text, object separators)
		{
			return ((string)text).Split((char[])separators);
		}

		/// <summary>
		/// Selects the item whose ValueMember value equals the argument; with an empty ValueMember
		/// the ListControl throws InvalidOperationException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSelectedValue(object list, object value)
		{
			((ListControl)list).SelectedValue = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlText(object control, object value)
		{
			((Control)control).Text = (string)value;
		}

		/// <summary>
		/// Returns null while the control is not yet placed on a form, and CreateBusinessThread
		/// then fails on that null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FindParentForm(object control)
		{
			return ((Control)control).FindForm();
		}

		/// <summary>
		/// The form must be an FrmNewBase: a null form gives NullReferenceException and any other
		/// Form type gives InvalidCastException. Both delegates are passed through as EventHandler.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CreateBusinessThread(object form, object work, object completed)
		{
			((FrmNewBase)form).CreateThreadByBusiness((EventHandler)work, (EventHandler)completed);
		}

		/// <summary>
		/// Blocks until the user closes the box, then returns the button pressed, such as
		/// DialogResult.Yes or DialogResult.No.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static DialogResult ShowMessageBox(object text, object caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
			return MessageBox.Show((string)text, (string)caption, buttons, icon, defaultButton);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetPort(object args)
		{
			return ((MiddleWareArgs)args).Port;
		}

		/// <summary>
		/// Formats with a single argument: "Port {0}" with 9000 gives "Port 9000". A format with no
		/// {0} ignores the argument, and one with {1} throws FormatException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FormatString(object format, object arg)
		{
			return string.Format((string)format, arg);
		}

		/// <summary>
		/// The result is the object CallActionBackJson later casts to MiddleWareClient.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMiddleWareClient(object address)
		{
			return WCFClient.GetClient(address);
		}

		/// <summary>
		/// Forwards eight strings and two byte arrays by position. All ten are typed object here,
		/// so the compiler cannot catch a swap, and their order must match TigerActionBackJson's
		/// parameters.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CallActionBackJson(object client, object arg1, object arg2, object arg3, object arg4, object arg5, object arg6, object arg7, object arg8, object data1, object data2)
		{
			return ((MiddleWareClient)client).TigerActionBackJson((string)arg1, (string)arg2, (string)arg3, (string)arg4, (string)arg5, (string)arg6, (string)arg7, (string)arg8, (byte[])data1, (byte[])data2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static DialogResult ShowMessageBox(object text, object caption, MessageBoxButtons buttons)
		{
			return MessageBox.Show((string)text, (string)caption, buttons);
		}

		/// <summary>
		/// Only null and "" count as empty; a string of spaces returns false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsNullOrEmpty(object text)
		{
			return string.IsNullOrEmpty((string)text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object Concat3(object first, object second, object third)
		{
			return string.Concat((string)first, (string)second, (string)third);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object Concat2(object first, object second)
		{
			return string.Concat((string)first, (string)second);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetToolStripItemText(object item)
		{
			return ((ToolStripItem)item).Text;
		}

		/// <summary>
		/// Negates StringEquals on contents, so null versus "" counts as different.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool StringNotEquals(object left, object right)
		{
			return (string)left != (string)right;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ClearGridRows(object rows)
		{
			((DataGridViewRowCollection)rows).Clear();
		}

		/// <summary>
		/// Each element is turned into text by ToString and null elements become empty, so { "n=",
		/// 5, null } gives "n=5".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConcatAll(object values)
		{
			return string.Concat((object[])values);
		}

		/// <summary>
		/// Returns the index at which the cell was added.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int AddCell(object cells, object cell)
		{
			return ((DataGridViewCellCollection)cells).Add((DataGridViewCell)cell);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int AddGridRow(object rows, object row)
		{
			return ((DataGridViewRowCollection)rows).Add((DataGridViewRow)row);
		}

		/// <summary>
		/// Takes a zero-based index; a position past the last row makes DataRowCollection throw
		/// IndexOutOfRangeException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDataRow(object rows, int index)
		{
			return ((DataRowCollection)rows)[index];
		}

		/// <summary>
		/// Reads the field by column position rather than by name, so the result depends on the
		/// column order of the query.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetRowFieldAt(object row, int index)
		{
			return ((DataRow)row)[index];
		}

		/// <summary>
		/// Parsing allows a sign and surrounding whitespace: " 42 " gives 42, while "4.2" throws
		/// FormatException, null throws ArgumentNullException and "3000000000" throws
		/// OverflowException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int ParseInt(object text)
		{
			return int.Parse((string)text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetToolStripItemText(object item, object value)
		{
			((ToolStripItem)item).Text = (string)value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetToolStripItemEnabled(object item, bool value)
		{
			((ToolStripItem)item).Enabled = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Type GetTypeFromHandle(RuntimeTypeHandle handle)
		{
			return Type.GetTypeFromHandle(handle);
		}

		/// <summary>
		/// A matching EndInit on the same object must follow before the object is used.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void BeginInit(object target)
		{
			((ISupportInitialize)target).BeginInit();
		}

		/// <summary>
		/// Layout stays suspended until a matching ResumeLayout; suspensions nest and need one
		/// resume each.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SuspendControlLayout(object control)
		{
			((Control)control).SuspendLayout();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SuspendChildLayout(object control)
		{
			((Control)control).SuspendLayout();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlEnabled(object control, bool value)
		{
			((Control)control).Enabled = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlLocation(object control, Point value)
		{
			((Control)control).Location = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlName(object control, object value)
		{
			((Control)control).Name = (string)value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetTextReadOnly(object textBox, bool value)
		{
			((TextBoxBase)textBox).ReadOnly = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlSize(object control, Size value)
		{
			((Control)control).Size = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlTabIndex(object control, int value)
		{
			((Control)control).TabIndex = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlAutoSize(object control, bool value)
		{
			((Control)control).AutoSize = value;
		}

		/// <summary>
		/// Setting this to false hides the placeholder row, so GetGridRowCount then counts data
		/// rows only.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAllowUserToAddRows(object grid, bool value)
		{
			((DataGridView)grid).AllowUserToAddRows = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color GetWhiteColor()
		{
			return Color.White;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetGridBackgroundColor(object grid, Color value)
		{
			((DataGridView)grid).BackgroundColor = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetColumnHeadersHeightSizeMode(object grid, DataGridViewColumnHeadersHeightSizeMode value)
		{
			((DataGridView)grid).ColumnHeadersHeightSizeMode = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetGridColumns(object grid)
		{
			return ((DataGridView)grid).Columns;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddGridColumns(object columns, object value)
		{
			((DataGridViewColumnCollection)columns).AddRange((DataGridViewColumn[])value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlDock(object control, DockStyle value)
		{
			((Control)control).Dock = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color GetControlColor()
		{
			return SystemColors.Control;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetGridColor(object grid, Color value)
		{
			((DataGridView)grid).GridColor = value;
		}

		/// <summary>
		/// The template supplies defaults such as height for rows created afterwards; changing its
		/// height with SetRowHeight leaves existing rows unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetRowTemplate(object grid)
		{
			return ((DataGridView)grid).RowTemplate;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetRowHeight(object row, int value)
		{
			((DataGridViewRow)row).Height = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddCellMouseClick(object grid, object handler)
		{
			((DataGridView)grid).CellMouseClick += (DataGridViewCellMouseEventHandler)handler;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetColumnHeaderText(object column, object value)
		{
			((DataGridViewColumn)column).HeaderText = (string)value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetColumnName(object column, object value)
		{
			((DataGridViewColumn)column).Name = (string)value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetBandReadOnly(object band, bool value)
		{
			((DataGridViewBand)band).ReadOnly = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetColumnWidth(object column, int value)
		{
			((DataGridViewColumn)column).Width = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetBandVisible(object band, bool value)
		{
			((DataGridViewBand)band).Visible = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetButtonUseVisualStyleBackColor(object button, bool value)
		{
			((ButtonBase)button).UseVisualStyleBackColor = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddClick(object control, object handler)
		{
			((Control)control).Click += (EventHandler)handler;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetDropDownStyle(object combo, ComboBoxStyle value)
		{
			((ComboBox)combo).DropDownStyle = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetFormattingEnabled(object list, bool value)
		{
			((ListControl)list).FormattingEnabled = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetControls(object control)
		{
			return ((Control)control).Controls;
		}

		/// <summary>
		/// A control that already has a parent is moved into this collection.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddControl(object controls, object control)
		{
			((Control.ControlCollection)controls).Add((Control)control);
		}

		/// <summary>
		/// Values below -1 make TabControl throw ArgumentOutOfRangeException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSelectedTabIndex(object tabControl, int value)
		{
			((TabControl)tabControl).SelectedIndex = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetTabPageLocation(object tabPage, Point value)
		{
			((TabPage)tabPage).Location = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlPadding(object control, Padding value)
		{
			((Control)control).Padding = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetTabPageTabIndex(object tabPage, int value)
		{
			((TabPage)tabPage).TabIndex = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetTabPageUseVisualStyleBackColor(object tabPage, bool value)
		{
			((TabPage)tabPage).UseVisualStyleBackColor = value;
		}

		/// <summary>
		/// The navigator wires this item's Click to add a new record through its binding source.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetNavigatorAddNewItem(object navigator, object item)
		{
			((BindingNavigator)navigator).AddNewItem = (ToolStripItem)item;
		}

		/// <summary>
		/// The navigator rewrites this item's Text with the record count, using its
		/// CountItemFormat.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetNavigatorCountItem(object navigator, object item)
		{
			((BindingNavigator)navigator).CountItem = (ToolStripItem)item;
		}
	}
}
