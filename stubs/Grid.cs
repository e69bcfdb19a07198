// Stand-in for DevExpress XtraGrid: a GridControl that is a System.Windows.Forms.DataGridView, and a
// GridView that reads and moves its rows, raises FocusedRowChanged and takes the keys pressed in it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public class GridControl : DataGridView
    {
        private BaseView _MainView;

        public GridControl()
        {
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        public List<BaseView> ViewCollection { get; } = new List<BaseView>();

        public BaseView MainView
        {
            get { return _MainView; }
            set { _MainView = value; ((GridView)value).GridControl = this; }
        }

        // The grid makes its columns anew when its window is made; they keep the settings they had.
        protected override void OnHandleCreated(EventArgs e)
        {
            List<DataGridViewColumn> kept = Columns.Cast<DataGridViewColumn>().OrderBy(c => c.DisplayIndex).ToList();
            base.OnHandleCreated(e);
            foreach (DataGridViewColumn old in kept)
            {
                DataGridViewColumn column = Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.DataPropertyName == old.DataPropertyName);
                if (column == null || column == old) continue;
                column.HeaderText = old.HeaderText;
                column.Visible = old.Visible;
                column.DisplayIndex = old.DisplayIndex;
            }
        }

        internal static List<DataGridViewColumn> VisibleColumns(DataGridView grid) =>
            grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToList();

        // Keys reach the view first, also while a cell is being edited; a key it handles goes no further.
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            KeyEventArgs e = new KeyEventArgs(keyData);
            (MainView as GridView)?.RaiseKeyDown(e);
            return e.Handled || base.ProcessCmdKey(ref msg, keyData);
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn
    {
        private readonly DataGridViewColumn _Column;

        internal GridColumn(DataGridViewColumn column) { _Column = column; }

        public string FieldName => _Column.DataPropertyName;

        public string Caption
        {
            get { return _Column.HeaderText; }
            set { _Column.HeaderText = value; }
        }

        public bool Visible
        {
            get { return _Column.Visible; }
            set { _Column.Visible = value; }
        }

        /// <summary>The place among the visible columns.</summary>
        public int VisibleIndex
        {
            get { return Visibles().IndexOf(_Column); }
            // The value is a place among the visible columns, capped at the last one. A negative
            // value throws here, whereas DevExpress hides the column for -1.
            set { List<DataGridViewColumn> visibles = Visibles(); _Column.DisplayIndex = visibles[Math.Min(value, visibles.Count - 1)].DisplayIndex; }
        }

        private List<DataGridViewColumn> Visibles() => GridControl.VisibleColumns(_Column.DataGridView);
    }

    public class GridColumnCollection
    {
        private readonly DataGridView _Grid;

        internal GridColumnCollection(DataGridView grid) { _Grid = grid; }

        public GridColumn this[string fieldName]
        {
            get
            {
                foreach (DataGridViewColumn column in _Grid.Columns)
                    if (column.DataPropertyName == fieldName) return new GridColumn(column);
                return null;
            }
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle)
        {
            PrevFocusedRowHandle = prevFocusedRowHandle;
            FocusedRowHandle = focusedRowHandle;
        }

        public int PrevFocusedRowHandle { get; }
        public int FocusedRowHandle { get; }
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid
{
    using DevExpress.XtraGrid.Columns;

    public class GridOptionsView
    {
        /// <summary>
        /// This is only a flag here: the stub draws no group panel, while in DevExpress false hides
        /// the panel above the column headers.
        /// </summary>
        public bool ShowGroupPanel { get; set; } = true;
    }

    public class GridOptionsBehavior
    {
        internal GridView View;

        public bool Editable
        {
            get { return !View.GridControl.ReadOnly; }
            set { View.GridControl.ReadOnly = !value; }
        }
    }

    public class GridView : BaseView
    {
        // A new data source always reports its focused row.
        private static readonly object Unset = new object();
        private object _FocusedRow = Unset;
        private int _Focused = -1;
        private GridControl _GridControl;

        public GridView() { OptionsBehavior = new GridOptionsBehavior { View = this }; }

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event KeyEventHandler KeyDown;

        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsBehavior OptionsBehavior { get; }

        public GridControl GridControl
        {
            get { return _GridControl; }
            set
            {
                if (_GridControl == value) return;
                _GridControl = value;
                value.CurrentCellChanged += (sender, e) => CheckFocusedRow();
                // A removed focused row hands the focus on to the row now in its place, or to the last row.
                value.RowsRemoved += (sender, e) => { if (_FocusedRow is DataRow && GetFocusedDataRow() == null) { FocusRow(Math.Min(_Focused, RowCount - 1)); CheckFocusedRow(); } };
                value.DataSourceChanged += (sender, e) =>
                {
                    _FocusedRow = Unset;
                    if (value.CurrentCell == null) FocusRow(0);
                    CheckFocusedRow();
                };
            }
        }

        public GridColumnCollection Columns => new GridColumnCollection(GridControl);

        public int RowCount => GridControl.Rows.Count;

        /// <summary>
        /// With no current cell this gives -1; DevExpress gives GridControl.InvalidRowHandle when
        /// the view has no rows.
        /// </summary>
        public int FocusedRowHandle => GridControl.CurrentCellAddress.Y;

        public GridColumn FocusedColumn => GridControl.CurrentCell == null ? null : new GridColumn(GridControl.CurrentCell.OwningColumn);

        public DataRow GetDataRow(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < RowCount ? (GridControl.Rows[rowHandle].DataBoundItem as DataRowView)?.Row : null;
        }

        public DataRow GetFocusedDataRow() => GetDataRow(FocusedRowHandle);

        public object GetFocusedRowCellValue(string fieldName) => GetFocusedDataRow()?[fieldName];

        /// <summary>Adds an empty row to the bound table and focuses it.</summary>
        public void AddNewRow()
        {
            // Here the row enters the table at once and MoveLast focuses it. In DevExpress the new
            // row for a table source reaches the table only when its edit ends, as by
            // UpdateCurrentRow or by moving off it.
            DataTable table = (DataTable)GridControl.DataSource;
            table.Rows.Add(table.NewRow());
            MoveLast();
        }

        public void MoveLast() { FocusRow(RowCount - 1); }

        private void FocusRow(int rowHandle)
        {
            DataGridViewColumn column = GridControl.CurrentCell?.OwningColumn ?? GridControl.VisibleColumns(GridControl).FirstOrDefault();
            if (rowHandle >= 0 && rowHandle < RowCount && column != null) GridControl.CurrentCell = GridControl.Rows[rowHandle].Cells[column.Index];
        }

        public void CloseEditor() { GridControl.EndEdit(); }

        public void PostEditor() { GridControl.CommitEdit(DataGridViewDataErrorContexts.Commit); }

        public void UpdateCurrentRow()
        {
            GridControl.EndEdit();
            if (GridControl.DataSource != null) GridControl.BindingContext[GridControl.DataSource].EndCurrentEdit();
        }

        internal void RaiseKeyDown(KeyEventArgs e) { KeyDown?.Invoke(this, e); }

        // Raised once the focused row is another data row, not while the grid is still filling or removing rows.
        private void CheckFocusedRow()
        {
            DataRow row = GetFocusedDataRow();
            if (RowCount > 0 && row == null || row == _FocusedRow && FocusedRowHandle == _Focused) return;
            int previous = _Focused;
            _Focused = FocusedRowHandle;
            _FocusedRow = row;
            FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(previous, _Focused));
        }
    }
}
