/*
 * Builds the bill forms' shared window, their toolbar logic and a goods picker. FormBillNormal
 * lays out a list tab, with a read-only grid over a bottom query panel, and a bill tab, between a
 * top toolbar and a bottom status bar. ToolbarManager needs InitToolbarNormal2 to run before its
 * other members. DenyItem then records the buttons the user may not use, and SetBarItemStatus
 * keeps them off as it swaps the browsing and editing buttons. FormFilterTableGoods queries the
 * goods again as the filter text changes and keeps the focused row when it closes with OK.
 */
namespace Torvoza.Controls
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Windows.Forms;
	using DevExpress.XtraBars;
	using DevExpress.XtraEditors;
	using DevExpress.XtraGrid;
	using DevExpress.XtraGrid.Views.Grid;
	using DevExpress.XtraTab;
	using Torvoza.Common;
	using Torvoza.Core;

	public class DevGridControl : GridControl { }

	/// <summary>
	/// 单据窗体基类：列表页（单据列表，底部为查询面板）、单据页、工具栏与状态栏。
	/// </summary>
	public class FormBillNormal : Form
	{
		protected DevGridControl devGridControl1;
		protected GridView devGridView1;
		protected XtraTabControl xtraTabControl1;
		protected XtraTabPage xtraTabPage1;
		protected XtraTabPage xtraTabPage2;
		protected PanelControl panelControl1;
		protected PopupMenu popupMenuContext;
		protected Bar barNavigation;
		protected Bar barStatus;
		protected ImageList imageList1;

		public FormBillNormal()
		{
			this.devGridView1 = new GridView();
			this.devGridControl1 = new DevGridControl { Name = "devGridControl1", Dock = DockStyle.Fill, MainView = this.devGridView1 };
			this.devGridControl1.ViewCollection.Add(this.devGridView1);
			this.devGridView1.OptionsBehavior.Editable = false;
			this.popupMenuContext = new PopupMenu();
			this.panelControl1 = new PanelControl { Name = "panelControl1", Dock = DockStyle.Bottom };
			this.xtraTabPage1 = new XtraTabPage { Name = "xtraTabPage1", Text = "列表" };
			// Docking runs from the last added control back to the first, so the bottom panel
			// takes its strip before the grid, which was added first, fills the rest; the bars
			// below rely on the same order.
			this.xtraTabPage1.Controls.Add(this.devGridControl1);
			this.xtraTabPage1.Controls.Add(this.panelControl1);
			this.xtraTabPage2 = new XtraTabPage { Name = "xtraTabPage2", Text = "单据" };
			this.xtraTabControl1 = new XtraTabControl { Name = "xtraTabControl1", Dock = DockStyle.Fill };
			this.xtraTabControl1.TabPages.Add(this.xtraTabPage1);
			this.xtraTabControl1.TabPages.Add(this.xtraTabPage2);
			this.imageList1 = new ImageList();
			this.barNavigation = new Bar { Name = "barNavigation", Dock = DockStyle.Top };
			this.barStatus = new Bar { Name = "barStatus", Dock = DockStyle.Bottom };
			this.Controls.Add(this.xtraTabControl1);
			this.Controls.Add(this.barNavigation);
			this.Controls.Add(this.barStatus);
		}

		/// <summary>单据列表的数据。</summary>
		protected DataTable DataSource
		{
			// This is a direct cast: a DataTable or no source works, and any other source type
			// throws InvalidCastException.
			get { return (DataTable)this.devGridControl1.DataSource; }
			set { this.devGridControl1.DataSource = value; }
		}

		protected EditStatus CurrentEditStatus { get; set; }
	}

	/// <summary>
	/// 单据工具栏：浏览时可新增、修改、删除，编辑时可保存、取消；无权限的按钮始终不可用。
	/// </summary>
	public class ToolbarManager
	{
		private readonly Bar _Navigation;
		/// <summary>
		/// Filled by InitToolbarNormal2; before that call, the other members throw
		/// KeyNotFoundException.
		/// </summary>
		private readonly Dictionary<ToolbarItems, BarItem> _Items = new Dictionary<ToolbarItems, BarItem>();
		private readonly List<ToolbarItems> _Denied = new List<ToolbarItems>();

		public ToolbarManager(Bar navigation, ImageList images, Bar status)
		{
			_Navigation = navigation;
			_Navigation.ImageList = images;
		}

		public void InitToolbarNormal2()
		{
			string[] captions = { "新增", "修改", "删除", "保存", "取消", "导出", "打印" };
			foreach (ToolbarItems item in Enum.GetValues(typeof(ToolbarItems)))
			{
				// The caption is picked by the enum's number, so captions must follow ToolbarItems
				// from New = 0 to Print = 6.
				_Items[item] = new BarItem(captions[(int)item]);
				_Navigation.Items.Add(_Items[item]);
			}
		}

		public BarItem GetBarItem(ToolbarItems item) => _Items[item];

		/// <summary>The user has no right to <paramref name="item"/>: it stays off.</summary>
		public void DenyItem(ToolbarItems item)
		{
			_Denied.Add(item);
			_Items[item].Enabled = false;
		}

		public void SetBarItemStatus(EditStatus status)
		{
			foreach (KeyValuePair<ToolbarItems, BarItem> pair in _Items)
			{
				bool forEditing = pair.Key == ToolbarItems.Save || pair.Key == ToolbarItems.Cancel;
				// A button is on when its group matches the status and it is not denied. With
				// status New, Save and Cancel are on, and New, Modify, Delete, Export and Print
				// are off; with None it is the other way round; a denied Save stays off in both.
				pair.Value.Enabled = forEditing == (status != EditStatus.None) && !_Denied.Contains(pair.Key);
			}
		}
	}

	/// <summary>
	/// 选择货品：按输入的货号或助记码开头筛选货品，确定时返回所选行（GoodsID 为货号）。
	/// </summary>
	public class FormFilterTableGoods : Form
	{
		private readonly LabelControl lblFilter = new LabelControl { Name = "lblFilter", Dock = DockStyle.Top };
		private readonly TextEdit txtFilter = new TextEdit { Name = "txtFilter", Dock = DockStyle.Top };
		private readonly DevGridControl grdGoods = new DevGridControl { Name = "grdGoods", Dock = DockStyle.Fill };
		private readonly GridView gvGoods = new GridView();

		public FormFilterTableGoods()
		{
			this.grdGoods.MainView = this.gvGoods;
			this.gvGoods.OptionsBehavior.Editable = false;
			// The captions are set again after each new data source, because the columns come from
			// the new table; the field names must match the column aliases in ShowGoods' query.
			this.grdGoods.DataSourceChanged += (sender, e) => GenericCommon.GridViewSetCaption(this.gvGoods, "货品",
				"GoodsID,Goods_Name,ZhuJiMa".Split(','), "货号,货品名称,助记码".Split(','));
			SimpleButton btnOK = new SimpleButton { Name = "btnOK", Text = "确定", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
			SimpleButton btnCancel = new SimpleButton { Name = "btnCancel", Text = "取消", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
			PanelControl buttons = new PanelControl { Dock = DockStyle.Bottom, Height = 30 };
			buttons.Controls.Add(btnCancel);
			buttons.Controls.Add(btnOK);
			this.Controls.Add(this.grdGoods);
			this.Controls.Add(this.txtFilter);
			this.Controls.Add(this.lblFilter);
			this.Controls.Add(buttons);
			this.AcceptButton = btnOK;
			this.CancelButton = btnCancel;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new System.Drawing.Size(480, 360);
			this.txtFilter.TextChanged += (sender, e) => ShowGoods();
			this.Load += (sender, e) => ShowGoods();
		}

		public string FormID { get; set; }

		public string FilterTagID
		{
			get { return this.lblFilter.Text; }
			set { this.lblFilter.Text = value; }
		}

		public DataRow DataRowReturn { get; private set; }

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (this.DialogResult == DialogResult.OK)
			{
				// On OK the focused goods row is kept. When there is none, as with an empty list,
				// the close is cancelled and the dialog stays open; Cancel closes without touching
				// DataRowReturn.
				this.DataRowReturn = this.gvGoods.GetFocusedDataRow();
				e.Cancel = this.DataRowReturn == null;
			}
			base.OnFormClosing(e);
		}

		private void ShowGoods()
		{
			// This is a prefix match on goods number or mnemonic code: the filter "A1" becomes
			// 'A1%', and an empty filter becomes '%', which lists every goods row. A typed % or _
			// also acts as a SQLite wildcard, and SQLite's LIKE ignores ASCII case.
			this.grdGoods.DataSource = DataAccess.Query(
				"SELECT Goods_No AS GoodsID, Goods_Name, ZhuJiMa FROM Goods WHERE Goods_No LIKE @p0 OR ZhuJiMa LIKE @p0 ORDER BY Goods_No",
				this.txtFilter.Text.Trim() + "%");
		}
	}
}
