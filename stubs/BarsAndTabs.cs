// Stand-in for DevExpress XtraBars and XtraTab: bars as tool strips with clickable items, a popup menu,
// and tab pages, built on System.Windows.Forms controls.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class Bar : ToolStrip { }

    /// <summary>
    /// Only Always and Never exist here; DevExpress's BarItemVisibility also has OnlyInCustomizing
    /// and OnlyInRuntime.
    /// </summary>
    public enum BarItemVisibility { Always, Never }

    public class BarItem : ToolStripButton
    {
        public BarItem(string caption) : base(caption) { }

        public event ItemClickEventHandler ItemClick;

        public BarItemVisibility Visibility
        {
            get { return Available ? BarItemVisibility.Always : BarItemVisibility.Never; }
            set { Available = value == BarItemVisibility.Always; }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            ItemClick?.Invoke(this, new ItemClickEventArgs(this));
        }
    }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }

        public BarItem Item { get; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class PopupMenu : ContextMenuStrip, ISupportInitialize
    {
        public void BeginInit() { SuspendLayout(); }
        public void EndInit() { ResumeLayout(); }
    }
}

namespace DevExpress.XtraTab
{
    public class XtraTabPage : TabPage { }

    public class XtraTabControl : TabControl, ISupportInitialize
    {
        public XtraTabPage SelectedTabPage
        {
            get { return (XtraTabPage)SelectedTab; }
            set { SelectedTab = value; }
        }

        public int SelectedTabPageIndex
        {
            get { return SelectedIndex; }
            set { SelectedIndex = value; }
        }

        public void BeginInit() { SuspendLayout(); }
        public void EndInit() { ResumeLayout(); }
    }
}
