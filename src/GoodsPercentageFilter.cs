/*
 * Lays out four captioned search editors in a flow panel and packs their values into a one-table,
 * one-row DataSet for KS2_Commission.Find. Find reads that row by column name, so the column names
 * here must match the ones Find uses.
 */
namespace Torvoza.Brineren.CommissionGoods
{
	using System;
	using System.Data;
	using System.Windows.Forms;
	using DevExpress.XtraEditors;

	/// <summary>
	/// 货品分成比例单的查询条件：单号、手工单号、货号、生效于某日；空的条件不限制。
	/// </summary>
	public class GoodsPercentageFilter : UserControl
	{
		private readonly TextEdit txtCommissionID = new TextEdit { Name = "txtFilterCommissionID" };
		private readonly TextEdit txtManual_ID = new TextEdit { Name = "txtFilterManual_ID" };
		private readonly TextEdit txtGoods_No = new TextEdit { Name = "txtFilterGoods_No" };
		private readonly DateEdit dtValidDate = new DateEdit { Name = "dtFilterValidDate" };

		public GoodsPercentageFilter()
		{
			FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill };
			// Captions and editors pair by index, so both arrays must keep the same order.
			string[] captions = { "单号", "手工单号", "货号", "生效于" };
			Control[] editors = { txtCommissionID, txtManual_ID, txtGoods_No, dtValidDate };
			for (int i = 0; i < editors.Length; i++)
			{
				panel.Controls.Add(new LabelControl { Text = captions[i], Padding = new Padding(15, 6, 0, 0) });
				panel.Controls.Add(editors[i]);
			}
			this.Controls.Add(panel);
		}

		/// <summary>One row of the conditions, as KS2_Commission.Find reads them.</summary>
		public DataSet GetFilter()
		{
			DataTable filter = new DataTable("GoodsPercentageFilter");
			filter.Columns.Add("CommissionID", typeof(string));
			filter.Columns.Add("Manual_ID", typeof(string));
			filter.Columns.Add("Goods_No", typeof(string));
			filter.Columns.Add("ValidDate", typeof(DateTime));
			// Trimming turns a blank box into '', which Find treats as no condition. An empty date
			// gives null, which is stored as DBNull so that Find's @p3 IS NULL holds.
			filter.Rows.Add(txtCommissionID.Text.Trim(), txtManual_ID.Text.Trim(), txtGoods_No.Text.Trim(), dtValidDate.EditValue ?? DBNull.Value);
			DataSet ds = new DataSet();
			ds.Tables.Add(filter);
			return ds;
		}
	}
}
