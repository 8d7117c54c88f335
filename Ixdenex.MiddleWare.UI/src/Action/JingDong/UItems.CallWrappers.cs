/*
 * Small stateless static helpers for UItems. Most take their arguments as object, cast them to a
 * concrete WinForms, ADO.NET or string type, and perform exactly one member access, call,
 * assignment or event subscription. The rest take plain values (int, bool, Point, Size, Color) or
 * no arguments at all. Every method is marked NoInlining so the JIT keeps it a distinct call.
 * Callers chain them: GetGridRows, GetGridRow, GetRowCells, GetCell and GetCellValue read one grid
 * cell, and ExecuteDataSet, GetTables, GetTable, GetTableRows and GetCollectionEnumerator walk
 * query results. A wrong argument type fails with InvalidCastException at the cast, while a null
 * passes the reference casts unchanged, so what follows depends on the member used.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.UI.Action;
using Tiger.Utility.DbAccess;

namespace Ixdenex.MiddleWare.UI.Action.JingDong
{
	public partial class UItems : UserControl
	{
		/// <summary>
		/// Returns the list's SelectedValue. When ValueMember is set, this is that member of the
		/// selected item; when nothing is selected, it is null. Any ListControl is accepted, so
		/// ComboBox and ListBox both work.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetSelectedValue(object target)
		{
			ListControl listControl = (ListControl)target;
			return listControl.SelectedValue;
		}

		/// <summary>
		/// Compares by string value with ordinal rules, not by reference. Two nulls are equal, and
		/// null never equals "". Both arguments must be strings or null, so a boxed number or
		/// DBNull throws InvalidCastException before any comparison.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool StringEquals(object left, object right)
		{
			return (string)left == (string)right;
		}

		/// <summary>
		/// Shows a modal box with only an OK button and blocks the calling thread until the user
		/// closes it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ShowMessage(object text)
		{
			MessageBox.Show((string)text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetControlText(object target)
		{
			Control control = (Control)target;
			return control.Text;
		}

		/// <summary>
		/// Returns whatever GlobalHelper.GetDBHelper yields, typed as object. ExecuteScalar,
		/// ExecuteNonQuery and ExecuteDataSet below need their executor argument to be a
		/// DbExecutor, or their cast throws.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDbHelper(object target)
		{
			Business.GlobalHelper globalHelper = (Business.GlobalHelper)target;
			return globalHelper.GetDBHelper();
		}

		/// <summary>
		/// Passes the SQL text and parameter array straight to DbExecutor.ExecuteScalar and returns
		/// the result untouched. Converting it, for example from DBNull or a boxed number, is left
		/// to the caller.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ExecuteScalar(object executor, object sqlText, object parameters)
		{
			DbExecutor dbExecutor = (DbExecutor)executor;
			string sql = (string)sqlText;
			IDbDataParameter[] param = (IDbDataParameter[])parameters;
			return dbExecutor.ExecuteScalar(sql, param);
		}

		/// <summary>
		/// First step of the row-reading chain: the DataGridViewRowCollection returned here is what
		/// GetGridRow, GetGridRowCount, AddGridRow and ClearGridRows operate on.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetGridRows(object target)
		{
			DataGridView dataGridView = (DataGridView)target;
			return dataGridView.Rows;
		}

		/// <summary>
		/// Rows are indexed from 0, and an index at or beyond Count throws
		/// ArgumentOutOfRangeException. With AllowUserToAddRows on, the last index is the empty
		/// new-row placeholder.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetGridRow(object target, int index)
		{
			DataGridViewRowCollection dataGridViewRowCollection = (DataGridViewRowCollection)target;
			return dataGridViewRowCollection[index];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetRowCells(object target)
		{
			DataGridViewRow dataGridViewRow = (DataGridViewRow)target;
			return dataGridViewRow.Cells;
		}

		/// <summary>
		/// Cells are indexed by the column's Index, its position in the Columns collection, which
		/// need not match the order the user sees on screen.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCell(object target, int index)
		{
			DataGridViewCellCollection dataGridViewCellCollection = (DataGridViewCellCollection)target;
			return dataGridViewCellCollection[index];
		}

		/// <summary>
		/// Returns the raw stored value, which is null for a cell never assigned. Passing it to the
		/// string helpers only works when the stored object really is a string.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCellValue(object target)
		{
			DataGridViewCell dataGridViewCell = (DataGridViewCell)target;
			return dataGridViewCell.Value;
		}

		/// <summary>
		/// Removes leading and trailing white space, so "  12 " becomes "12". A null argument
		/// throws NullReferenceException rather than giving null or "".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object TrimString(object target)
		{
			string text = (string)target;
			return text.Trim();
		}

		/// <summary>
		/// Stores the object as-is, keeping its own type; the grid only converts it for display
		/// through the cell's formatting.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCellValue(object target, object value)
		{
			DataGridViewCell dataGridViewCell = (DataGridViewCell)target;
			dataGridViewCell.Value = value;
		}

		/// <summary>
		/// Takes the same arguments as ExecuteScalar, but any result of the call is not returned to
		/// the caller.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ExecuteNonQuery(object executor, object sqlText, object parameters)
		{
			DbExecutor dbExecutor = (DbExecutor)executor;
			string sql = (string)sqlText;
			IDbDataParameter[] param = (IDbDataParameter[])parameters;
			dbExecutor.ExecuteNonQuery(sql, param);
		}

		/// <summary>
		/// Count includes the new-row placeholder when AllowUserToAddRows is true. A grid showing
		/// three data rows plus the placeholder reports 4, so loops over real rows must stop one
		/// short in that case.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetGridRowCount(object target)
		{
			DataGridViewRowCollection dataGridViewRowCollection = (DataGridViewRowCollection)target;
			return dataGridViewRowCollection.Count;
		}

		/// <summary>
		/// Returns the DataSet from DbExecutor.ExecuteDataSet as object, to be read through
		/// GetTables, GetTable and GetTableRows below.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ExecuteDataSet(object executor, object sqlText, object parameters)
		{
			DbExecutor dbExecutor = (DbExecutor)executor;
			string sql = (string)sqlText;
			IDbDataParameter[] param = (IDbDataParameter[])parameters;
			return dbExecutor.ExecuteDataSet(sql, param);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetTables(object target)
		{
			DataSet dataSet = (DataSet)target;
			return dataSet.Tables;
		}

		/// <summary>
		/// Tables are indexed from 0 in the order the DataSet holds them. An index with no table
		/// throws IndexOutOfRangeException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetTable(object target, int index)
		{
			DataTableCollection dataTableCollection = (DataTableCollection)target;
			return dataTableCollection[index];
		}

		/// <summary>
		/// The returned DataRowCollection can be indexed with GetDataRow or walked with
		/// GetCollectionEnumerator.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetTableRows(object target)
		{
			DataTable dataTable = (DataTable)target;
			return dataTable.Rows;
		}

		/// <summary>
		/// InternalDataCollectionBase is the shared base of DataRowCollection, DataTableCollection
		/// and DataColumnCollection, so rows, tables or columns can all be walked. Call MoveNext
		/// first, and read GetEnumeratorCurrent only after it has returned true.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCollectionEnumerator(object target)
		{
			InternalDataCollectionBase internalDataCollectionBase = (InternalDataCollectionBase)target;
			return internalDataCollectionBase.GetEnumerator();
		}

		/// <summary>
		/// Current is defined only after MoveNext has returned true. Before the first MoveNext, or
		/// after it has returned false, reading it is undefined or throws
		/// InvalidOperationException, depending on the enumerator.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetEnumeratorCurrent(object target)
		{
			IEnumerator enumerator = (IEnumerator)target;
			return enumerator.Current;
		}

		/// <summary>
		/// An unknown column name throws ArgumentException. A database null comes back as
		/// DBNull.Value rather than null, so casting the result to string fails for such fields.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetRowFieldByName(object target, object columnName)
		{
			DataRow dataRow = (DataRow)target;
			string name = (string)columnName;
			return dataRow[name];
		}

		/// <summary>
		/// string.Concat treats null arguments as empty, so ("a", null, "b", "c") gives "abc".
		/// Every argument must still be a string or null to pass the casts.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object Concat4(object first, object second, object third, object fourth)
		{
			return string.Concat((string)first, (string)second, (string)third, (string)fourth);
		}

		/// <summary>
		/// Advances the enumerator and reports whether an element is available. Once it returns
		/// false the walk is finished and Current must not be read.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool MoveNext(object target)
		{
			IEnumerator enumerator = (IEnumerator)target;
			return enumerator.MoveNext();
		}

		/// <summary>
		/// Accepts any IDisposable; objects that do not implement it throw InvalidCastException at
		/// the cast.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DisposeObject(object target)
		{
			IDisposable disposable = (IDisposable)target;
			disposable.Dispose();
		}

		/// <summary>
		/// Binding a new data source rebuilds the item list and can raise SelectedIndexChanged.
		/// Handlers attached earlier through AddSelectedIndexChanged may therefore run during
		/// binding.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetComboDataSource(object target, object value)
		{
			ComboBox comboBox = (ComboBox)target;
			comboBox.DataSource = value;
		}

		/// <summary>
		/// DisplayMember names the property or column shown for each item. An empty name shows each
		/// item's ToString result instead.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetDisplayMember(object target, object value)
		{
			ListControl listControl = (ListControl)target;
			listControl.DisplayMember = (string)value;
		}

		/// <summary>
		/// ValueMember names the property or column that GetSelectedValue returns and
		/// SetSelectedValue matches against.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetValueMember(object target, object value)
		{
			ListControl listControl = (ListControl)target;
			listControl.ValueMember = (string)value;
		}

		/// <summary>
		/// Subscribes with +=, so attaching the same handler twice makes it run twice on each
		/// selection change.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddSelectedIndexChanged(object target, object handler)
		{
			ComboBox comboBox = (ComboBox)target;
			comboBox.SelectedIndexChanged += (EventHandler)handler;
		}

		/// <summary>
		/// Returns the currently selected cells in no guaranteed order. The collection is counted
		/// with GetCollectionCount and read with GetSelectedCell.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetSelectedCells(object target)
		{
			DataGridView dataGridView = (DataGridView)target;
			return dataGridView.SelectedCells;
		}

		/// <summary>
		/// DataGridViewSelectedCellCollection derives from BaseCollection, so the result of
		/// GetSelectedCells fits this cast. The ADO.NET collections do not, and throw
		/// InvalidCastException here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetCollectionCount(object target)
		{
			BaseCollection baseCollection = (BaseCollection)target;
			return baseCollection.Count;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetSelectedCell(object target, int index)
		{
			DataGridViewSelectedCellCollection dataGridViewSelectedCellCollection = (DataGridViewSelectedCellCollection)target;
			return dataGridViewSelectedCellCollection[index];
		}

		/// <summary>
		/// Gives the index of the cell's row in the grid's Rows, for example to get from a selected
		/// cell back to GetGridRow. It is -1 for a cell that belongs to no row, such as a column
		/// header cell.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetCellRowIndex(object target)
		{
			DataGridViewCell dataGridViewCell = (DataGridViewCell)target;
			return dataGridViewCell.RowIndex;
		}

		/// <summary>
		/// Splits on any of the given characters and keeps empty parts: "a,,b" with ',' gives "a",
		/// "", "b". A null or empty separator array splits on white space instead, and a null text
		/// throws NullReferenceException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object SplitString(object target, object separators)
		{
			string text = (string)target;
			char[] separator = (char[])separators;
			return text.Split(separator);
		}

		/// <summary>
		/// Selects the item whose ValueMember value equals the argument. Setting it while
		/// ValueMember is empty throws InvalidOperationException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSelectedValue(object target, object value)
		{
			ListControl listControl = (ListControl)target;
			listControl.SelectedValue = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlText(object target, object value)
		{
			Control control = (Control)target;
			control.Text = (string)value;
		}

		/// <summary>
		/// FindForm returns the top-level Form hosting the control, or null while the control is on
		/// no form. CreateThreadByBusiness needs that form to be a FrmNewBase.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FindParentForm(object target)
		{
			Control control = (Control)target;
			return control.FindForm();
		}

		/// <summary>
		/// Passes both handlers to FrmNewBase.CreateThreadByBusiness unchanged. They must be
		/// EventHandler delegates or null, and the form must be a FrmNewBase, or the casts throw
		/// InvalidCastException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CreateThreadByBusiness(object form, object work, object onError)
		{
			FrmNewBase frmNewBase = (FrmNewBase)form;
			EventHandler easyDelegate = (EventHandler)work;
			EventHandler exceptionCallback = (EventHandler)onError;
			frmNewBase.CreateThreadByBusiness(easyDelegate, exceptionCallback);
		}

		/// <summary>
		/// Returns only the message text; inner exceptions and the stack trace are left out.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetExceptionMessage(object target)
		{
			Exception ex = (Exception)target;
			return ex.Message;
		}

		/// <summary>
		/// Returns the button the user pressed, for example DialogResult.Yes or DialogResult.No
		/// with MessageBoxButtons.YesNo, so callers branch on the result.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static DialogResult ShowMessageBox(object message, object title, MessageBoxButtons buttons)
		{
			string text = (string)message;
			string caption = (string)title;
			return MessageBox.Show(text, caption, buttons);
		}

		/// <summary>
		/// Only null and "" count as empty; a string of spaces such as " " gives false. Apply
		/// TrimString first when blanks must count as empty.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsNullOrEmpty(object target)
		{
			return string.IsNullOrEmpty((string)target);
		}

		/// <summary>
		/// Follows the same null-as-empty rule as Concat4 and Concat2: ("x", null, "y") gives "xy".
		/// </summary>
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
		internal static object GetToolStripItemText(object target)
		{
			ToolStripItem toolStripItem = (ToolStripItem)target;
			return toolStripItem.Text;
		}

		/// <summary>
		/// Negation of StringEquals: ordinal value comparison, where null differs from "" but not
		/// from another null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool StringNotEquals(object left, object right)
		{
			return (string)left != (string)right;
		}

		/// <summary>
		/// Removes every row. On a grid bound through DataSource this throws
		/// InvalidOperationException, so it fits grids filled row by row with AddGridRow.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ClearGridRows(object target)
		{
			DataGridViewRowCollection dataGridViewRowCollection = (DataGridViewRowCollection)target;
			dataGridViewRowCollection.Clear();
		}

		/// <summary>
		/// Concatenates each element's ToString result, treating null elements as empty: { "No.",
		/// 5, null, "!" } gives "No.5!". A string[] also passes the cast, because arrays of
		/// reference types convert to object[].
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConcatObjects(object values)
		{
			return string.Concat((object[])values);
		}

		/// <summary>
		/// Returns the index at which the cell was added to the collection.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int AddCell(object target, object cell)
		{
			DataGridViewCellCollection dataGridViewCellCollection = (DataGridViewCellCollection)target;
			DataGridViewCell value = (DataGridViewCell)cell;
			return dataGridViewCellCollection.Add(value);
		}

		/// <summary>
		/// Returns the index of the added row. A row that already belongs to a grid, or any row
		/// added to a data-bound grid, throws InvalidOperationException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int AddGridRow(object target, object row)
		{
			DataGridViewRowCollection dataGridViewRowCollection = (DataGridViewRowCollection)target;
			DataGridViewRow dataGridViewRow = (DataGridViewRow)row;
			return dataGridViewRowCollection.Add(dataGridViewRow);
		}

		/// <summary>
		/// Rows are indexed from 0, and an index with no row throws IndexOutOfRangeException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDataRow(object target, int index)
		{
			DataRowCollection dataRowCollection = (DataRowCollection)target;
			return dataRowCollection[index];
		}

		/// <summary>
		/// Columns are indexed from 0 by position. A database null is returned as DBNull.Value, not
		/// null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetRowFieldByIndex(object target, int index)
		{
			DataRow dataRow = (DataRow)target;
			return dataRow[index];
		}

		/// <summary>
		/// Parses with the current culture and allows surrounding white space and a leading sign,
		/// so " -12 " gives -12. "12.5" or "" throw FormatException, null throws
		/// ArgumentNullException, and values beyond int range throw OverflowException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int ParseInt(object target)
		{
			string s = (string)target;
			return int.Parse(s);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetToolStripItemText(object target, object value)
		{
			ToolStripItem toolStripItem = (ToolStripItem)target;
			toolStripItem.Text = (string)value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetToolStripItemEnabled(object target, bool value)
		{
			ToolStripItem toolStripItem = (ToolStripItem)target;
			toolStripItem.Enabled = value;
		}

		/// <summary>
		/// Disposes only when disposing is true; with false the control is left as it was.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DisposeContainer(object target, bool disposing)
		{
			ContainerControl containerControl = (ContainerControl)target;
			if (disposing) containerControl.Dispose();
		}

		/// <summary>
		/// Turns a runtime type handle back into its Type object.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Type TypeFromHandle(RuntimeTypeHandle handle)
		{
			return Type.GetTypeFromHandle(handle);
		}

		/// <summary>
		/// Puts the component into initialization mode, deferring property-dependent work until its
		/// EndInit is called, so the two calls must be paired.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void BeginInit(object target)
		{
			ISupportInitialize supportInitialize = (ISupportInitialize)target;
			supportInitialize.BeginInit();
		}

		/// <summary>
		/// SuspendLayout stops layout logic until ResumeLayout is called. Calls nest, so each
		/// suspension needs its own resume before layout runs again.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SuspendControlLayout(object target)
		{
			Control control = (Control)target;
			control.SuspendLayout();
		}

		/// <summary>
		/// Has the same effect as SuspendControlLayout; both accept any Control.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SuspendContainerLayout(object target)
		{
			Control control = (Control)target;
			control.SuspendLayout();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlEnabled(object target, bool value)
		{
			Control control = (Control)target;
			control.Enabled = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLocation(object target, Point value)
		{
			Control control = (Control)target;
			control.Location = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlName(object target, object value)
		{
			Control control = (Control)target;
			control.Name = (string)value;
		}

		/// <summary>
		/// TextBoxBase covers TextBox and RichTextBox. A read-only box still lets the user select
		/// and copy its text.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetTextBoxReadOnly(object target, bool value)
		{
			TextBoxBase textBoxBase = (TextBoxBase)target;
			textBoxBase.ReadOnly = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSize(object target, Size value)
		{
			Control control = (Control)target;
			control.Size = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetTabIndex(object target, int value)
		{
			Control control = (Control)target;
			control.TabIndex = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAutoSize(object target, bool value)
		{
			Control control = (Control)target;
			control.AutoSize = value;
		}

		/// <summary>
		/// When true, the grid keeps an empty new-row placeholder at the bottom that counts in
		/// Rows.Count. When false, Count equals the number of real rows.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAllowUserToAddRows(object target, bool value)
		{
			DataGridView dataGridView = (DataGridView)target;
			dataGridView.AllowUserToAddRows = value;
		}

		/// <summary>
		/// White from the fixed color palette, unlike GetControlColor, which follows the system
		/// color scheme.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color GetWhite()
		{
			return Color.White;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetBackgroundColor(object target, Color value)
		{
			DataGridView dataGridView = (DataGridView)target;
			dataGridView.BackgroundColor = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetColumnHeadersHeightSizeMode(object target, DataGridViewColumnHeadersHeightSizeMode value)
		{
			DataGridView dataGridView = (DataGridView)target;
			dataGridView.ColumnHeadersHeightSizeMode = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetColumns(object target)
		{
			DataGridView dataGridView = (DataGridView)target;
			return dataGridView.Columns;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddColumns(object target, object columns)
		{
			DataGridViewColumnCollection dataGridViewColumnCollection = (DataGridViewColumnCollection)target;
			DataGridViewColumn[] dataGridViewColumns = (DataGridViewColumn[])columns;
			dataGridViewColumnCollection.AddRange(dataGridViewColumns);
		}

		/// <summary>
		/// With DockStyle.Fill, the control takes whatever client area of its parent the other
		/// docked controls leave.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetDock(object target, DockStyle value)
		{
			Control control = (Control)target;
			control.Dock = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color GetControlColor()
		{
			return SystemColors.Control;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetGridColor(object target, Color value)
		{
			DataGridView dataGridView = (DataGridView)target;
			dataGridView.GridColor = value;
		}

		/// <summary>
		/// Settings on the row template, such as a height set through SetRowHeight, apply to rows
		/// created afterwards, not to rows already in the grid.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetRowTemplate(object target)
		{
			DataGridView dataGridView = (DataGridView)target;
			return dataGridView.RowTemplate;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetRowHeight(object target, int value)
		{
			DataGridViewRow dataGridViewRow = (DataGridViewRow)target;
			dataGridViewRow.Height = value;
		}

		/// <summary>
		/// Each call adds another subscription. CellMouseClick also fires for header cells, where
		/// the event's RowIndex or ColumnIndex is -1.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddCellMouseClick(object target, object handler)
		{
			DataGridView dataGridView = (DataGridView)target;
			dataGridView.CellMouseClick += (DataGridViewCellMouseEventHandler)handler;
		}

		/// <summary>
		/// HeaderText is what the user sees, while the Name set by SetColumnName is the key for
		/// finding the column in Columns.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetHeaderText(object target, object value)
		{
			DataGridViewColumn dataGridViewColumn = (DataGridViewColumn)target;
			dataGridViewColumn.HeaderText = (string)value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetColumnName(object target, object value)
		{
			DataGridViewColumn dataGridViewColumn = (DataGridViewColumn)target;
			dataGridViewColumn.Name = (string)value;
		}

		/// <summary>
		/// DataGridViewBand is the base of both DataGridViewRow and DataGridViewColumn, so this and
		/// SetBandVisible work on a row or a column.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetBandReadOnly(object target, bool value)
		{
			DataGridViewBand dataGridViewBand = (DataGridViewBand)target;
			dataGridViewBand.ReadOnly = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetColumnWidth(object target, int value)
		{
			DataGridViewColumn dataGridViewColumn = (DataGridViewColumn)target;
			dataGridViewColumn.Width = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetBandVisible(object target, bool value)
		{
			DataGridViewBand dataGridViewBand = (DataGridViewBand)target;
			dataGridViewBand.Visible = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetButtonUseVisualStyleBackColor(object target, bool value)
		{
			ButtonBase buttonBase = (ButtonBase)target;
			buttonBase.UseVisualStyleBackColor = value;
		}

		/// <summary>
		/// Subscribes with +=, so each call adds another handler run on every click.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddClick(object target, object handler)
		{
			Control control = (Control)target;
			control.Click += (EventHandler)handler;
		}

		/// <summary>
		/// ComboBoxStyle.DropDownList limits the box to its items and allows no typed text.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetDropDownStyle(object target, ComboBoxStyle value)
		{
			ComboBox comboBox = (ComboBox)target;
			comboBox.DropDownStyle = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetFormattingEnabled(object target, bool value)
		{
			ListControl listControl = (ListControl)target;
			listControl.FormattingEnabled = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetControls(object target)
		{
			Control control = (Control)target;
			return control.Controls;
		}

		/// <summary>
		/// Adding a control that already has a parent moves it out of that parent into this
		/// collection.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddControl(object target, object child)
		{
			Control.ControlCollection controlCollection = (Control.ControlCollection)target;
			Control value = (Control)child;
			controlCollection.Add(value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSelectedTabIndex(object target, int value)
		{
			TabControl tabControl = (TabControl)target;
			tabControl.SelectedIndex = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetTabPageLocation(object target, Point value)
		{
			TabPage tabPage = (TabPage)target;
			tabPage.Location = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetPadding(object target, Padding value)
		{
			Control control = (Control)target;
			control.Padding = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetTabPageTabIndex(object target, int value)
		{
			TabPage tabPage = (TabPage)target;
			tabPage.TabIndex = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetTabPageUseVisualStyleBackColor(object target, bool value)
		{
			TabPage tabPage = (TabPage)target;
			tabPage.UseVisualStyleBackColor = value;
		}

		/// <summary>
		/// The BindingNavigator handles clicks on an assigned item itself, acting on its bound
		/// source. The item is not put on the strip by this, which AddToolStripItems does.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAddNewItem(object target, object item)
		{
			BindingNavigator bindingNavigator = (BindingNavigator)target;
			ToolStripItem value = (ToolStripItem)item;
			bindingNavigator.AddNewItem = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCountItem(object target, object item)
		{
			BindingNavigator bindingNavigator = (BindingNavigator)target;
			ToolStripItem value = (ToolStripItem)item;
			bindingNavigator.CountItem = value;
		}

		/// <summary>
		/// The format's {0} is replaced by the record count, so "of {0}" with 5 records shows "of
		/// 5".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCountItemFormat(object target, object format)
		{
			BindingNavigator bindingNavigator = (BindingNavigator)target;
			bindingNavigator.CountItemFormat = (string)format;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetDeleteItem(object target, object item)
		{
			BindingNavigator bindingNavigator = (BindingNavigator)target;
			ToolStripItem value = (ToolStripItem)item;
			bindingNavigator.DeleteItem = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetToolStripItems(object target)
		{
			ToolStrip toolStrip = (ToolStrip)target;
			return toolStrip.Items;
		}

		/// <summary>
		/// Adds the items in array order, which becomes their order on the strip.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddToolStripItems(object target, object items)
		{
			ToolStripItemCollection toolStripItemCollection = (ToolStripItemCollection)target;
			ToolStripItem[] toolStripItems = (ToolStripItem[])items;
			toolStripItemCollection.AddRange(toolStripItems);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetMoveFirstItem(object target, object item)
		{
			BindingNavigator bindingNavigator = (BindingNavigator)target;
			ToolStripItem value = (ToolStripItem)item;
			bindingNavigator.MoveFirstItem = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetMoveLastItem(object target, object item)
		{
			BindingNavigator bindingNavigator = (BindingNavigator)target;
			ToolStripItem value = (ToolStripItem)item;
			bindingNavigator.MoveLastItem = value;
		}

		/// <summary>
		/// When the assigned item is clicked, the navigator moves its position forward by one. As
		/// with the other navigator item helpers, passing null detaches the current item.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetMoveNextItem(object target, object item)
		{
			BindingNavigator bindingNavigator = (BindingNavigator)target;
			ToolStripItem value = (ToolStripItem)item;
			bindingNavigator.MoveNextItem = value;
		}
	}
}
