// Stand-in for DevExpress XtraEditors: the editors, buttons and message box that the form and the
// Torvoza code call, built on System.Windows.Forms controls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class SimpleButton : Button { }

    public class LabelControl : Label
    {
        public LabelControl() { AutoSize = true; }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        public void BeginInit() { SuspendLayout(); }
        public void EndInit() { ResumeLayout(); }
    }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        public void BeginInit() { SuspendLayout(); }
        public void EndInit() { ResumeLayout(); }
    }

    public class TextEdit : TextBox
    {
        public TextEdit() : this(new RepositoryItemTextEdit()) { }

        protected TextEdit(RepositoryItemTextEdit properties)
        {
            Properties = properties;
            properties.Owner = this;
            // The editors hand each change of EditValue to the bound row at once, and show no value
            // while the bound list is empty.
            DataBindings.CollectionChanged += (sender, e) =>
            {
                if (!(e.Element is Binding binding)) return;
                binding.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
                if ((binding.DataSource as IListSource)?.GetList() is IBindingList list)
                    list.ListChanged += (source, change) => { if (list.Count == 0) EditValue = null; };
            };
        }

        public RepositoryItemTextEdit Properties { get; }

        public bool EnterMoveNextControl { get; set; }

        public event EventHandler EditValueChanged;

        [Bindable(true)]
        public virtual object EditValue
        {
            // Reading gives the text, a string, so a value set as null or as a number comes back
            // as "" or as its text; DevExpress's TextEdit gives back the object that was set.
            get { return Text; }
            set { Text = Convert.ToString(value); }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            EditValueChanged?.Invoke(this, e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (EnterMoveNextControl && e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                Parent.SelectNextControl(this, true, true, true, true);
            }
            base.OnKeyDown(e);
        }
    }

    /// <summary>A date typed as text: EditValue is the date, or null while the text is no date.</summary>
    public class DateEdit : TextEdit
    {
        public DateEdit() : base(new RepositoryItemDateEdit()) { }

        public new RepositoryItemDateEdit Properties => (RepositoryItemDateEdit)base.Properties;

        public override object EditValue
        {
            get { return System.DateTime.TryParse(Text, out DateTime date) ? (object)date : null; }
            set { Text = value is DateTime date ? date.ToString("yyyy-MM-dd") : ""; }
        }

        public DateTime DateTime => (EditValue as DateTime?) ?? DateTime.MinValue;
    }

    public static class XtraMessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return MessageBox.Show(text, caption, buttons, icon, defaultButton);
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTextEdit : ISupportInitialize
    {
        internal TextBox Owner;

        public bool ReadOnly
        {
            get { return Owner.ReadOnly; }
            set { Owner.ReadOnly = value; }
        }

        public void BeginInit() { Owner.SuspendLayout(); }
        public void EndInit() { Owner.ResumeLayout(); }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public List<EditorButton> Buttons { get; } = new List<EditorButton>();
    }

    public class RepositoryItemDateEdit : RepositoryItemButtonEdit
    {
        private readonly RepositoryItemButtonEdit _CalendarTimeProperties = new RepositoryItemButtonEdit();

        public RepositoryItemButtonEdit CalendarTimeProperties
        {
            get { _CalendarTimeProperties.Owner = Owner; return _CalendarTimeProperties; }
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>
    /// Only two kinds exist here; DevExpress's ButtonPredefines has many more, such as Glyph,
    /// DropDown and Search.
    /// </summary>
    public enum ButtonPredefines { Ellipsis, Combo }

    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; }

        public ButtonPredefines Kind { get; }
    }
}
