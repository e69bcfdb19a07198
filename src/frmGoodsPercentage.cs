/*
 * Edits commission percentage sheets, each with a header (sheet number, manual number, effective
 * and expiry dates, remark) and detail rows giving, per goods number, a company share and a
 * delivery-company share. The inherited list grid shows the sheets found through the filter panel.
 * Moving focus in that list calls ShowData, which loads the chosen sheet through KS2_Commission
 * into _DsMain and shows it in the bound editors and the detail grid. The toolbar buttons move the
 * form between the None, New and Edit states through SetControlStatus. Saving validates the sheet,
 * asks KS2_Commission whether any goods have a conflicting date range, and saves only when none is
 * returned.
 */
namespace Torvoza.Brineren.CommissionGoods
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;
	using Torvoza.Core;
	using Torvoza.Common;
	using Torvoza.Eip;
	using Torvoza.Brineren.Agent;
	using Torvoza.Fgs.Agent;
	using Torvoza.Controls;

	/// <summary>
	/// 按时间段设置货品分成比例。
	/// </summary>
	public class frmGoodsPercentage : FormBillNormal
	{
        #region 控件声明
        private DevExpress.XtraEditors.SimpleButton btnFind;
        private DevExpress.XtraEditors.TextEdit txtCommissionID;
        private DevExpress.XtraEditors.TextEdit txtManual_ID;
        private DevExpress.XtraEditors.DateEdit dtEffectiveDate;
        private DevExpress.XtraEditors.DateEdit dtExpiryDate;
        private DevExpress.XtraEditors.TextEdit txtRemark;
        private GoodsPercentageFilter goodsPercentageFilter1;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private Torvoza.Controls.DevGridControl devGridControl2;
        private DevExpress.XtraGrid.Views.Grid.GridView gvGoodsPercentage;


        #endregion

		/// <summary>
		/// Working copy of the shown sheet: table 0 holds the header (at most one row) and table 1
		/// holds the detail rows. It stays null until the first ShowData call creates it and binds
		/// the editors to table 0.
		/// </summary>
		private DataSet _DsMain=null;
		private DataSet _DsSystem=null;
		/// <summary>
		/// Stays null until ToolBarSetting runs; SetControlStatus and ShowData both use it.
		/// </summary>
		private ToolbarManager _BarManager=null;
		private System.ComponentModel.IContainer components = null;

		public frmGoodsPercentage()
		{
			// Windows.Form 设计器支持所必需的
			InitializeComponent();
			// Changing focus in the list reloads the sheet, and each new data source re-applies
			// the column captions.
			this.devGridView1.FocusedRowChanged+=new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(devGridView1_FocusedRowChanged);
			this.devGridControl1.DataSourceChanged+=new EventHandler(devGridControl1_DataSourceChanged);
            this.devGridControl2.DataSourceChanged += new EventHandler(devGridControl2_DataSourceChanged);
		}

        private void devGridControl2_DataSourceChanged(object sender, EventArgs e)
        {
            // Field names and captions are paired by position, so both lists must keep the same
            // order and length.
            GenericCommon.GridViewSetCaption(gvGoodsPercentage, "货品比例历史", "Goods_No,Goods_Name,CompanyPercentage,DeliveryPercentage".Split(','), "货号,货品名称,公司占比,发货公司占比".Split(','));
            // Every row belongs to the same sheet, so its ID column is hidden; these columns must
            // exist in the bound table or the indexer returns null and the assignment throws.
            gvGoodsPercentage.Columns["CommissionID"].Visible = false;
            gvGoodsPercentage.Columns["Goods_Name"].VisibleIndex = 1;
        }

		private void devGridControl1_DataSourceChanged(object sender, EventArgs e)
		{
			GenericCommon.GridViewSetCaption(devGridView1,
				"商品分成比例编辑精简",
				"CommissionID,Manual_ID,InputDate,EffectiveDate,ExpiryDate".Split(','),
				"比例调整单号,手工单号,录入日期,生效日期,截止日期".Split(','));
			// Remark, UpdateDate and Operator are hidden in the list, and the list's data source
			// must contain those columns.
			this.devGridView1.Columns["Remark"].Visible=false;
			this.devGridView1.Columns["UpdateDate"].Visible=false;
			this.devGridView1.Columns["Operator"].Visible=false;
		}
		private void devGridView1_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			// An empty id tells ShowData to use the CommissionID of the newly focused row.
			ShowData("");
		}

		/// <summary>
		/// Must run only once per form, because binding the same editor property a second time
		/// makes DataBindings.Add throw; ShowData calls it only on the first load.
		/// </summary>
		private void SetDataBinding()
		{
			DataTable dt=this._DsMain.Tables[0];
			this.txtCommissionID.DataBindings.Add("EditValue",dt,"CommissionID");
			this.txtManual_ID.DataBindings.Add("EditValue",dt,"Manual_ID");
			this.dtEffectiveDate.DataBindings.Add("EditValue",dt,"EffectiveDate");
			this.dtExpiryDate.DataBindings.Add("EditValue",dt,"ExpiryDate");
			this.txtRemark.DataBindings.Add("EditValue",dt,"Remark");
		}
		
				
		private void ShowData(string id)
		{
			// The id is chosen in this order: the argument if it is not empty, then the focused
			// list row, and an empty string when the list has no rows.
			string	ID=string.Empty;
			if(!String.IsNullOrEmpty(id))
			{
				ID=id;
			}
			else
			{
				if(this.devGridView1.RowCount>0)
				{
					ID=Convert.ToString(this.devGridView1.GetFocusedDataRow()["CommissionID"]);
				}
			}
			DataSet ds=KS2_Commission.SelectByID(ID);
			// The header table is renamed before use, so the later copy into _DsMain keeps that
			// table name.
			ds.Tables[0].TableName="KS2_Commission";

			//上次是否已加载过
			if(_DsMain==null || _DsMain.Tables[0]==null)
			{
				//设置界面显示
				_DsMain=ds.Copy();

				// After the first load, the editors stay bound to this DataTable, so later loads
				// copy data into it instead of replacing _DsMain, which would leave the bindings
				// pointing at a detached table.
				SetDataBinding();
			}
				//非首次加载界面
			else
			{
				// If the lookup returns no header, no sheet is shown.
				if(ds.Tables[0].Rows.Count>0)
				{
					//如果有数据但单据记录数=0
					if(_DsMain.Tables[0].Rows.Count==0)
					{
						// A header row is added only when the table is empty, for example after a
						// lookup that found nothing, so there is always a row 0 for the bound
						// editors.
						DataRow drMain=_DsMain.Tables[0].NewRow();
						_DsMain.Tables[0].Rows.Add(drMain);
					}
					GenericCommon.CopyDataRow(_DsMain.Tables[0].Rows[0],ds.Tables[0].Rows[0]);
					// The detail rows are rebuilt from scratch, and only these five columns are
					// carried over from the lookup result.
					_DsMain.Tables[1].Clear();
					for(int i=0;i<ds.Tables[1].Rows.Count;i++)
					{
						DataRow dr=_DsMain.Tables[1].NewRow();
						dr["CommissionID"]=ds.Tables[1].Rows[i]["CommissionID"];
						dr["Goods_No"]=ds.Tables[1].Rows[i]["Goods_No"];
						dr["CompanyPercentage"]=ds.Tables[1].Rows[i]["CompanyPercentage"];
						dr["DeliveryPercentage"]=ds.Tables[1].Rows[i]["DeliveryPercentage"];
						dr["Goods_Name"] = ds.Tables[1].Rows[i]["Goods_Name"];
						
						_DsMain.Tables[1].Rows.Add(dr);
					}
				}
				else
				{
					_DsMain.Tables[0].Clear();
					_DsMain.Tables[1].Clear();
				}
			}
            // The detail grid is given the table again after each load.
            this.devGridControl2.DataSource = _DsMain.Tables[1];

            _BarManager.SetBarItemStatus(base.CurrentEditStatus);
			// Marks the loaded state as unchanged, which is the state that RejectChanges in
			// ToolbarCancel_Click returns to.
			this._DsMain.AcceptChanges();
		}

		// 窗体加载
		private void frmGoodsPercentage_Load(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor=Cursors.WaitCursor;

                // Must come before SetControlStatus, because that method calls into _BarManager.
                ToolBarSetting();

				this.SetControlStatus(EditStatus.None);
                xtraTabControl1.SelectedTabPageIndex = 0;
                this.barStatus.Visible = false;
			}
			finally
			{
				// Restores the cursor even if toolbar setup throws.
				this.Cursor=Cursors.Default;
			}
		}


		//设置界面上控件是否可用的方法
		private void SetControlStatus(EditStatus currentEditStatus)
		{
			// These controls are passed to GenericCommon.SetControlStatus as exceptions to the
			// bulk switch over tableLayoutPanel2; the list grid and the find button are then set
			// one by one below.
			Control[] controlsException=new System.Windows.Forms.Control[]{
				this.btnFind,
				this.devGridControl1,
                this.goodsPercentageFilter1,
                this.devGridControl2
																		 };
			//据操作状态来设置控件状态
			switch(currentEditStatus)
			{
				// Browsing mode: header editors and the detail grid are read-only, while the list
				// and the find button stay usable.
				case EditStatus.None:
					GenericCommon.SetControlStatus(this.tableLayoutPanel2.Controls,false,controlsException);
					this.devGridControl1.Enabled=true;
					this.btnFind.Enabled=true;
					this.gvGoodsPercentage.OptionsBehavior.Editable = false;
					break;
					//修改
				case EditStatus.Edit:
					// Edit and New set the same controls: the header and detail can be edited, and
					// the list and the find button are locked so focus cannot move to another
					// sheet while editing.
					GenericCommon.SetControlStatus(this.tableLayoutPanel2.Controls,true,controlsException);
					this.devGridControl1.Enabled=false;
					this.btnFind.Enabled=false;
					this.gvGoodsPercentage.OptionsBehavior.Editable=true;
					break;
					//新增
				case EditStatus.New:
					GenericCommon.SetControlStatus(this.tableLayoutPanel2.Controls,true,controlsException);
					this.devGridControl1.Enabled=false;
					this.btnFind.Enabled=false;
					this.gvGoodsPercentage.OptionsBehavior.Editable = true;
					break;
			}

			//设置工具栏
			_BarManager.SetBarItemStatus(currentEditStatus);
			//设置窗体字段
			base.CurrentEditStatus=currentEditStatus;

		}

		private void ToolBarSetting()
		{
			this._BarManager=new ToolbarManager(this.barNavigation,this.imageList1,this.barStatus);
			this._BarManager.InitToolbarNormal2();

			// Access rights for the toolbar are applied under the key "KS_GoodsPercentage" before
			// the click handlers are attached.
			Torvoza.Eip.AccessRightManager.SetAccessRight(this._BarManager,"KS_GoodsPercentage");

			this._BarManager.GetBarItem(ToolbarItems.Save).ItemClick+=new DevExpress.XtraBars.ItemClickEventHandler(ToolbarSave_Click);
			this._BarManager.GetBarItem(ToolbarItems.Cancel).ItemClick+=new DevExpress.XtraBars.ItemClickEventHandler(ToolbarCancel_Click);
			this._BarManager.GetBarItem(ToolbarItems.New).ItemClick+=new DevExpress.XtraBars.ItemClickEventHandler(ToolbarNew_Click);
			this._BarManager.GetBarItem(ToolbarItems.Modify).ItemClick+=new DevExpress.XtraBars.ItemClickEventHandler(ToolbarModify_Click);
			this._BarManager.GetBarItem(ToolbarItems.Delete).ItemClick+=new DevExpress.XtraBars.ItemClickEventHandler(ToolbarDelete_Click);

			this._BarManager.GetBarItem(ToolbarItems.Export).Visibility=DevExpress.XtraBars.BarItemVisibility.Never;
			this._BarManager.GetBarItem(ToolbarItems.Print).Visibility=DevExpress.XtraBars.BarItemVisibility.Never;
		}
		
		/// <summary>
		/// Returns false at the first failing rule and shows a message for empty dates and empty
		/// cells. An empty detail grid and a share sum above 100 also return false, but without a
		/// message.
		/// </summary>
		private bool CheckBefore()
		{
            // Commits the cell being edited into its DataRow so the checks below see the value
            // just typed.
            gvGoodsPercentage.CloseEditor();
            gvGoodsPercentage.UpdateCurrentRow();
            //必填项检查


            if(Convert.ToString(this.dtEffectiveDate.EditValue)=="")
            {
                BusinessCommon.ShowMessage("生效日期不能空！！","提示");
                return false;
            }

            if(Convert.ToString(this.dtExpiryDate.EditValue)=="")
            {
                BusinessCommon.ShowMessage("截止日期不能空！！", "提示");
                return false;
            }



			//货号检查

			if(this.gvGoodsPercentage.RowCount==0)
			{
				return false;
			}
            // Each row is checked in turn. Goods number, company share and delivery share must all
            // be non-blank after trimming.
            for (int i = 0; i < gvGoodsPercentage.RowCount; i++)
            {
                DataRow dr = gvGoodsPercentage.GetDataRow(i);
                if (Convert.ToString(dr["Goods_No"]).Trim() == "")
                {
                    BusinessCommon.ShowMessage("货号不能为空！","提示");
                    return false;
                }
 
                if (Convert.ToString(dr["CompanyPercentage"]).Trim() == "")
                {
                    BusinessCommon.ShowMessage("公司占比不能为空！","提示");
                    return false;
                }

                if (Convert.ToString(dr["DeliveryPercentage"]).Trim() == "")
                {
                    BusinessCommon.ShowMessage("发货公司占比不能为空！","提示");
                    return false;
                }

                // The two shares are converted to integers and summed; for example 60 + 40 = 100
                // passes and 60 + 50 = 110 fails. A share that cannot be converted to an integer
                // throws here.
                int pre = Convert.ToInt32(dr["CompanyPercentage"]) + Convert.ToInt32(dr["DeliveryPercentage"]);
                if (pre > 100)
                {
                    return false;
                }
            }
            return true;
		}

		//保存单据
		private void ToolbarSave_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
            gvGoodsPercentage.PostEditor();
            this.gvGoodsPercentage.UpdateCurrentRow();
			if(!CheckBefore())return;

			//强制执行绑定行结束编辑
			this.BindingContext[this._DsMain.Tables[0]].EndCurrentEdit();
			DataRow dr=_DsMain.Tables[0].Rows[0];
			bool isEdit=false;
			if(base.CurrentEditStatus==EditStatus.Edit)
			{
				isEdit=true;
			}

			_DsMain.AcceptChanges();

			// The sheet number in the header editor is written into each detail row that has both
			// a goods number and a company share.
			foreach (DataRow row in _DsMain.Tables[1].Rows)
			{
				if (row["Goods_No"].ToString()!="" && row["CompanyPercentage"].ToString()!="")
				   row["CommissionID"] = this.txtCommissionID.Text;
			}
            // Detail rows whose goods number is empty or null are dropped before the conflict
            // check and the save.
            DataRow[] dr1 = _DsMain.Tables[1].Select("Goods_No = '' OR Goods_No is null");
            foreach (DataRow dr2 in dr1)
            {
                _DsMain.Tables[1].Rows.Remove(dr2);
            }
            // Builds a single-column table named "VerificationGoodsNo" holding the goods number of
            // every remaining detail row, for the conflict query.
            DataSet dsName = new DataSet();
            DataTable dtName = new DataTable();
            DataColumn dcName = new DataColumn("Goods_No", typeof(System.String));
            dtName.Columns.Add(dcName);
            dtName.TableName = "VerificationGoodsNo";
            dsName.Tables.Add(dtName);
            foreach (DataRow drDetail in _DsMain.Tables[1].Rows)
            {
                DataRow drName = dtName.NewRow();
                drName["Goods_No"] = drDetail["Goods_No"];
                dtName.Rows.Add(drName);
            }


            DataSet data = KS2_Commission.VerificationGoodsNo(dsName, this.txtCommissionID.Text.Trim(), this.dtEffectiveDate.DateTime, this.dtExpiryDate.DateTime);
            // Any row returned counts as a date-range conflict. In that case nothing is saved and
            // the form stays in its current edit state, so the user can change the dates or the
            // goods.
            if (data.Tables[0].Rows.Count > 0)
            {
                BusinessCommon.ShowMessage("存在货品分成比例设置的时间有冲突！", "提示");
            }
            else
            {
                KS2_Commission.Save(this._DsMain, isEdit, this.txtCommissionID.Text.Trim(), Torvoza.Common.GlobalObject.UserID);

                //更新当前记录
                if (this.CurrentEditStatus == EditStatus.New)
                {
                    // A newly created sheet is added to the list's data source; a null result
                    // leaves the list unchanged.
                    DataTable dtList = BusinessCommon.BillListAddNewRow(base.DataSource,
                        this.txtCommissionID.Text,
                        "CommissionID",
                        typeof(KS2_Commission),
                        "CommissionID,Manual_ID,EffectiveDate,ExpiryDate,Remark".Split(','),
                        new string[] { this.txtCommissionID.Text, this.txtManual_ID.Text, this.dtEffectiveDate.EditValue.ToString(), this.dtExpiryDate.EditValue.ToString() });
                    if (dtList != null)
                    {
                        base.DataSource = dtList;
                    }
                    // Focusing the last list row reloads that sheet through
                    // devGridView1_FocusedRowChanged whenever the focus actually moves.
                    this.devGridView1.MoveLast();
                }
                //更新界面显示状态反映保存结果
                this.SetControlStatus(EditStatus.None);
            }
		}

		//取消
		private void ToolbarCancel_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// The default button is No, so pressing Enter keeps the unsaved edits. On Yes, the
			// form leaves edit mode, rolls the data back to its last accepted state, and reloads
			// the focused sheet.
			if(DevExpress.XtraEditors.XtraMessageBox.Show("数据未保存，是否撤消？","提示",
				MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2)
				==DialogResult.Yes)
			{
					//还原界面控件
					SetControlStatus(EditStatus.None);
					//还原数据集数据
					_DsMain.RejectChanges();
					//还原界面箭头状态
					ShowData("");
			}
		}

		//新增
		private void ToolbarNew_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// On first use, ShowData creates _DsMain and the editor bindings before the tables are
			// cleared below.
			if(_DsMain==null)
			{
				ShowData("");
			}			

			SetControlStatus(EditStatus.New);

            xtraTabControl1.SelectedTabPageIndex = 1;


            //把单据主表加入dr,并相关默认信息
            _DsMain.Tables[0].Rows.Clear();
            // The header is reset to one blank row so the bound editors start empty.
            DataRow dr=_DsMain.Tables[0].NewRow();
            _DsMain.Tables[0].Rows.Add(dr);
            // Asks for a new sheet number with prefix "CA" from the CommissionID column of
            // KS2_Commission; the ID stays editable for a new sheet.
            string strNewID = Generic.GetNewBillNo("CA", "KS2_Commission", "CommissionID", "");
            this.txtCommissionID.Text = strNewID;
            this.txtCommissionID.Properties.ReadOnly = false; 

			//清除明细表数据界面赋值
            _DsMain.Tables[1].Rows.Clear();

            // Starts the detail grid with one blank row to type into.
            this.gvGoodsPercentage.AddNewRow();

		}


		//修改
		private void ToolbarModify_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
            // With no sheet shown there is nothing to modify.
            if (_DsMain == null || _DsMain.Tables[0].Rows.Count == 0) return;
            // The sheet number is locked during Edit because saving uses it to identify the sheet
            // being updated.
            this.CurrentEditStatus=EditStatus.Edit;
			SetControlStatus(EditStatus.Edit);
            xtraTabControl1.SelectedTabPageIndex = 1;
            this.txtCommissionID.Focus();
            this.txtCommissionID.Properties.ReadOnly = true;

            // A sheet with no detail rows gets one blank row so the grid can still take input.
            if (this.gvGoodsPercentage.RowCount == 0)
            {
                this.gvGoodsPercentage.AddNewRow();
            }

		}

		//删除
		private void ToolbarDelete_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if(DevExpress.XtraEditors.XtraMessageBox.Show("是否确定删除？","提示信息",
				MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2)
				==DialogResult.Yes)
			{
                // Deletes the sheet shown in the editors by its number, then removes the matching
                // row from the list.
                KS2_Commission.DeleteByID(this.txtCommissionID.Text, Torvoza.Common.GlobalObject.UserID);
                BusinessCommon.DeleteListRow(this.devGridView1, "CommissionID", this.txtCommissionID.Text);
			}
		}

        private void btnFind_Click(object sender, EventArgs e)
        {

            // The filter control's dataset is passed to KS2_Commission.Find, and the first table
            // of the result becomes the list's data source.
            DataSet ds = this.goodsPercentageFilter1.GetFilter();
            DataSet data = KS2_Commission.Find(ds);
            base.DataSource = data.Tables[0];
        }

        /// <summary>
        /// Works only while the detail grid is editable.
        /// </summary>
        private void gvGoodsPercentage_KeyDown(object sender, KeyEventArgs e)
        {
            //按回车键选择货品，按下键在末行新增一行
            if (this.gvGoodsPercentage.OptionsBehavior.Editable)
            {
                if (e.KeyCode == Keys.Return)
                {
                    // Enter is marked handled so the grid does not process it any further.
                    e.Handled = true;

                    if (this.gvGoodsPercentage.FocusedColumn.FieldName == "Goods_No")
                    {
                        this.gvGoodsPercentage.CloseEditor();

                        // The goods picker opens only when the goods number cell is empty after
                        // the editor closes, so Enter on a filled cell does nothing here.
                        if (Convert.ToString(this.gvGoodsPercentage.GetFocusedRowCellValue("Goods_No")) == "")
                        {
                            EnterToGetGoodsIDNew();
                        }

                    }
                }
                // KeyData includes modifier keys, so only a plain Down arrow on the last row adds
                // a new row; Shift+Down does not.
                if (e.KeyData == Keys.Down)
                {
                    if (this.gvGoodsPercentage.FocusedRowHandle == this.gvGoodsPercentage.RowCount - 1)
                    {
                        this.gvGoodsPercentage.AddNewRow();
                    }
                }
            }
        }
        private void EnterToGetGoodsIDNew()
        {
            string goodsID = "";

            // Opens a goods picker dialog; if it is cancelled, the focused row is left unchanged.
            FormFilterTableGoods frm = new FormFilterTableGoods();
            frm.FormID = "AcceptGoods";
            frm.Text = LanguageManager.GetLanguage("Common", "PleaseSelectOneRow");//请选择一行数据

            frm.FilterTagID = LanguageManager.GetLanguage("Common", "GoodsOrZhuJiMa");//输入货号或助记码

            using (frm)
            {
                if (frm.ShowDialog() != DialogResult.OK) return;
                // The picked row's GoodsID is stored as the detail row's Goods_No, and then its
                // name is looked up.
                goodsID = ConvertService.ConvertToString(frm.DataRowReturn["GoodsID"]);
                DataRow dr = this.gvGoodsPercentage.GetDataRow(this.gvGoodsPercentage.FocusedRowHandle);
                dr["Goods_No"] = goodsID;
                InitGoods(goodsID, dr);
            }
        }
        /// <summary>
        /// 选择货品后明细行的处理
        /// </summary>
        /// <param name="goodsNo">货号</param>
        /// <param name="FocusRow">当前明细行</param>
        private void InitGoods(string goodsNo, DataRow FocusRow)
        {
            // Looks up the goods by number and takes the name from the first match; if nothing is
            // found, the row's current name is kept.
            DataTable ds = Goods.Select(goodsNo, null, "Goods.Goods_Name");
            if (ds.Rows.Count > 0)
            {
                FocusRow["Goods_Name"] = ds.Rows[0]["Goods_Name"];
            }
        }

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// tableLayoutPanel1, holding the filter panel and the find button, sits in panelControl1.
		/// tableLayoutPanel2, which SetControlStatus switches as a whole, holds the header editors
		/// in row 1, the remark spanning seven columns in row 2, and the detail grid spanning all
		/// eight columns in row 3, which takes the remaining height.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmGoodsPercentage));
			this.btnFind = new DevExpress.XtraEditors.SimpleButton();
			this.txtCommissionID = new DevExpress.XtraEditors.TextEdit();
			this.txtManual_ID = new DevExpress.XtraEditors.TextEdit();
			this.dtEffectiveDate = new DevExpress.XtraEditors.DateEdit();
			this.dtExpiryDate = new DevExpress.XtraEditors.DateEdit();
			this.txtRemark = new DevExpress.XtraEditors.TextEdit();
			this.goodsPercentageFilter1 = new GoodsPercentageFilter();
			this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
			this.devGridControl2 = new Torvoza.Controls.DevGridControl();
			this.gvGoodsPercentage = new DevExpress.XtraGrid.Views.Grid.GridView();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			this.xtraTabPage2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
			this.xtraTabControl1.SuspendLayout();
			this.xtraTabPage1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.popupMenuContext)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCommissionID.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtManual_ID.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtEffectiveDate.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtEffectiveDate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtExpiryDate.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtExpiryDate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtRemark.Properties)).BeginInit();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
			this.panelControl2.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
			this.groupControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.devGridControl2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvGoodsPercentage)).BeginInit();
			this.SuspendLayout();
			// 
			// panelControl1
			// 
			this.panelControl1.Controls.Add(this.tableLayoutPanel1);
			this.panelControl1.Location = new System.Drawing.Point(0, 418);
			this.panelControl1.Size = new System.Drawing.Size(964, 121);
			// 
			// xtraTabPage2
			// 
			this.xtraTabPage2.Controls.Add(this.tableLayoutPanel2);
			// 
			// xtraTabControl1
			// 
			this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
			this.xtraTabControl1.Size = new System.Drawing.Size(970, 568);
			// 
			// xtraTabPage1
			// 
			this.xtraTabPage1.Size = new System.Drawing.Size(964, 539);
			// 
			// btnFind
			// 
			this.btnFind.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnFind.Location = new System.Drawing.Point(2, 2);
			this.btnFind.Margin = new System.Windows.Forms.Padding(0);
			this.btnFind.Name = "btnFind";
			this.btnFind.Size = new System.Drawing.Size(75, 26);
			this.btnFind.TabIndex = 1;
			this.btnFind.Text = "查找";
			this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
			// 
			// txtCommissionID
			// 
			this.txtCommissionID.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtCommissionID.EnterMoveNextControl = true;
			this.txtCommissionID.Location = new System.Drawing.Point(48, 18);
			this.txtCommissionID.Name = "txtCommissionID";
			this.txtCommissionID.Size = new System.Drawing.Size(98, 20);
			this.txtCommissionID.TabIndex = 0;
			// 
			// txtManual_ID
			// 
			this.txtManual_ID.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtManual_ID.EnterMoveNextControl = true;
			this.txtManual_ID.Location = new System.Drawing.Point(206, 18);
			this.txtManual_ID.Name = "txtManual_ID";
			this.txtManual_ID.Size = new System.Drawing.Size(98, 20);
			this.txtManual_ID.TabIndex = 1;
			// 
			// dtEffectiveDate
			// 
			this.dtEffectiveDate.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dtEffectiveDate.EditValue = null;
			this.dtEffectiveDate.EnterMoveNextControl = true;
			this.dtEffectiveDate.Location = new System.Drawing.Point(364, 18);
			this.dtEffectiveDate.Name = "dtEffectiveDate";
			this.dtEffectiveDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dtEffectiveDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.dtEffectiveDate.Size = new System.Drawing.Size(98, 20);
			this.dtEffectiveDate.TabIndex = 2;
			// 
			// dtExpiryDate
			// 
			this.dtExpiryDate.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dtExpiryDate.EditValue = null;
			this.dtExpiryDate.EnterMoveNextControl = true;
			this.dtExpiryDate.Location = new System.Drawing.Point(522, 18);
			this.dtExpiryDate.Name = "dtExpiryDate";
			this.dtExpiryDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dtExpiryDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.dtExpiryDate.Size = new System.Drawing.Size(101, 20);
			this.dtExpiryDate.TabIndex = 3;
			// 
			// txtRemark
			// 
			this.tableLayoutPanel2.SetColumnSpan(this.txtRemark, 7);
			this.txtRemark.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtRemark.EnterMoveNextControl = true;
			this.txtRemark.Location = new System.Drawing.Point(48, 43);
			this.txtRemark.Name = "txtRemark";
			this.txtRemark.Size = new System.Drawing.Size(575, 20);
			this.txtRemark.TabIndex = 4;
			// 
			// goodsPercentageFilter1
			// 
			this.goodsPercentageFilter1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.goodsPercentageFilter1.Location = new System.Drawing.Point(0, 0);
			this.goodsPercentageFilter1.Margin = new System.Windows.Forms.Padding(0);
			this.goodsPercentageFilter1.Name = "goodsPercentageFilter1";
			this.goodsPercentageFilter1.Size = new System.Drawing.Size(960, 75);
			this.goodsPercentageFilter1.TabIndex = 0;
			// 
			// labelControl5
			// 
			this.labelControl5.Location = new System.Drawing.Point(3, 43);
			this.labelControl5.Name = "labelControl5";
			this.labelControl5.Padding = new System.Windows.Forms.Padding(15, 3, 0, 0);
			this.labelControl5.Size = new System.Drawing.Size(39, 17);
			this.labelControl5.TabIndex = 4;
			this.labelControl5.Text = "备注";
			// 
			// labelControl4
			// 
			this.labelControl4.Location = new System.Drawing.Point(468, 18);
			this.labelControl4.Name = "labelControl4";
			this.labelControl4.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
			this.labelControl4.Size = new System.Drawing.Size(48, 17);
			this.labelControl4.TabIndex = 3;
			this.labelControl4.Text = "截止日期";
			// 
			// labelControl3
			// 
			this.labelControl3.Location = new System.Drawing.Point(310, 18);
			this.labelControl3.Name = "labelControl3";
			this.labelControl3.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
			this.labelControl3.Size = new System.Drawing.Size(48, 17);
			this.labelControl3.TabIndex = 2;
			this.labelControl3.Text = "生效日期";
			// 
			// labelControl2
			// 
			this.labelControl2.Location = new System.Drawing.Point(152, 18);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
			this.labelControl2.Size = new System.Drawing.Size(48, 17);
			this.labelControl2.TabIndex = 1;
			this.labelControl2.Text = "手工单号";
			// 
			// labelControl1
			// 
			this.labelControl1.Location = new System.Drawing.Point(3, 18);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Padding = new System.Windows.Forms.Padding(15, 3, 0, 0);
			this.labelControl1.Size = new System.Drawing.Size(39, 17);
			this.labelControl1.TabIndex = 0;
			this.labelControl1.Text = "单号";
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.Controls.Add(this.goodsPercentageFilter1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.panelControl2, 0, 1);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(2, 2);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.Size = new System.Drawing.Size(960, 117);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// panelControl2
			// 
			this.panelControl2.Controls.Add(this.btnFind);
			this.panelControl2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelControl2.Location = new System.Drawing.Point(0, 75);
			this.panelControl2.Margin = new System.Windows.Forms.Padding(0);
			this.panelControl2.Name = "panelControl2";
			this.panelControl2.Size = new System.Drawing.Size(960, 30);
			this.panelControl2.TabIndex = 0;
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.ColumnCount = 8;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanel2.Controls.Add(this.txtRemark, 1, 2);
			this.tableLayoutPanel2.Controls.Add(this.labelControl5, 0, 2);
			this.tableLayoutPanel2.Controls.Add(this.labelControl4, 6, 1);
			this.tableLayoutPanel2.Controls.Add(this.dtExpiryDate, 7, 1);
			this.tableLayoutPanel2.Controls.Add(this.labelControl3, 4, 1);
			this.tableLayoutPanel2.Controls.Add(this.txtCommissionID, 1, 1);
			this.tableLayoutPanel2.Controls.Add(this.labelControl2, 2, 1);
			this.tableLayoutPanel2.Controls.Add(this.dtEffectiveDate, 5, 1);
			this.tableLayoutPanel2.Controls.Add(this.txtManual_ID, 3, 1);
			this.tableLayoutPanel2.Controls.Add(this.labelControl1, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this.groupControl1, 0, 3);
			this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 5;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel2.Size = new System.Drawing.Size(626, 376);
			this.tableLayoutPanel2.TabIndex = 0;
			// 
			// groupControl1
			// 
			this.tableLayoutPanel2.SetColumnSpan(this.groupControl1, 8);
			this.groupControl1.Controls.Add(this.devGridControl2);
			this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupControl1.Location = new System.Drawing.Point(3, 68);
			this.groupControl1.Name = "groupControl1";
			this.groupControl1.Size = new System.Drawing.Size(620, 305);
			this.groupControl1.TabIndex = 18;
			this.groupControl1.Text = "分成比例";
			// 
			// devGridControl2
			// 
			this.devGridControl2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.devGridControl2.Location = new System.Drawing.Point(2, 22);
			this.devGridControl2.MainView = this.gvGoodsPercentage;
			this.devGridControl2.Name = "devGridControl2";
			this.devGridControl2.Size = new System.Drawing.Size(616, 281);
			this.devGridControl2.TabIndex = 5;
			this.devGridControl2.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.gvGoodsPercentage});
			// 
			// gvGoodsPercentage
			// 
			this.gvGoodsPercentage.GridControl = this.devGridControl2;
			this.gvGoodsPercentage.Name = "gvGoodsPercentage";
			this.gvGoodsPercentage.OptionsView.ShowGroupPanel = false;
			this.gvGoodsPercentage.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gvGoodsPercentage_KeyDown);
			// 
			// frmGoodsPercentage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(970, 616);
			this.Name = "frmGoodsPercentage";
			this.Text = "按时间段设置货品分成比例";
			this.Load += new System.EventHandler(this.frmGoodsPercentage_Load);
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			this.xtraTabPage2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
			this.xtraTabControl1.ResumeLayout(false);
			this.xtraTabPage1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.popupMenuContext)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCommissionID.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtManual_ID.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dtEffectiveDate.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dtEffectiveDate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dtExpiryDate.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dtExpiryDate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtRemark.Properties)).EndInit();
			this.tableLayoutPanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
			this.panelControl2.ResumeLayout(false);
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
			this.groupControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.devGridControl2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvGoodsPercentage)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
