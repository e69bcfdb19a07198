namespace Torvoza.Common
{
	using System;
	using System.Data;
	using System.Windows.Forms;
	using DevExpress.XtraEditors;
	using DevExpress.XtraGrid.Views.Grid;

	public static class GlobalObject
	{
		/// <summary>登录用户，由程序启动时从设置读入。</summary>
		public static string UserID { get; set; }
	}

	public static class GenericCommon
	{
		/// <summary>Gives the columns named in <paramref name="fields"/> the captions at the same places.</summary>
		public static void GridViewSetCaption(GridView view, string viewCaption, string[] fields, string[] captions)
		{
			for (int i = 0; i < fields.Length; i++)
			{
				view.Columns[fields[i]].Caption = captions[i];
			}
		}

		/// <summary>Copies the values of the columns that both rows have.</summary>
		public static void CopyDataRow(DataRow target, DataRow source)
		{
			foreach (DataColumn column in target.Table.Columns)
			{
				if (source.Table.Columns.Contains(column.ColumnName))
					target[column.ColumnName] = source[column.ColumnName];
			}
		}

		/// <summary>
		/// Opens or locks the editors among <paramref name="controls"/> and inside their containers,
		/// leaving out the controls in <paramref name="except"/>.
		/// </summary>
		public static void SetControlStatus(Control.ControlCollection controls, bool enabled, Control[] except)
		{
			foreach (Control control in controls)
			{
				if (Array.IndexOf(except, control) >= 0) continue;
				if (control is TextEdit edit)
					edit.Properties.ReadOnly = !enabled;
				else
					SetControlStatus(control.Controls, enabled, except);
			}
		}
	}

	public static class BusinessCommon
	{
		public static void ShowMessage(string text, string caption)
		{
			XtraMessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
		}

		/// <summary>
		/// Puts the values of a saved bill into its row of the bill list, adding the row when the list
		/// has none with that key. Without a list, one is made from the header schema of
		/// <paramref name="agent"/>'s SelectByID. The values fill the first fields in order.
		/// </summary>
		public static DataTable BillListAddNewRow(DataTable list, string id, string keyField, Type agent, string[] fields, string[] values)
		{
			if (list == null)
				list = ((DataSet)agent.GetMethod("SelectByID").Invoke(null, new object[] { "" })).Tables[0].Clone();
			DataRow row = null;
			foreach (DataRow existing in list.Rows)
			{
				if (Convert.ToString(existing[keyField]) == id) row = existing;
			}
			if (row == null)
			{
				row = list.NewRow();
				list.Rows.Add(row);
			}
			for (int i = 0; i < values.Length; i++)
			{
				row[fields[i]] = values[i];
			}
			return list;
		}

		/// <summary>Takes the row whose <paramref name="keyField"/> is <paramref name="id"/> out of the list.</summary>
		public static void DeleteListRow(GridView view, string keyField, string id)
		{
			for (int i = 0; i < view.RowCount; i++)
			{
				DataRow row = view.GetDataRow(i);
				if (Convert.ToString(row[keyField]) == id)
				{
					row.Table.Rows.Remove(row);
					return;
				}
			}
		}
	}
}
