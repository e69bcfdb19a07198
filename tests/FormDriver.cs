using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using Torvoza.Brineren.CommissionGoods;
using Torvoza.Core;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the program's window as a user does, on a new database made from the schema and the sample rows.
/// Dialogs that an action opens are answered, and what each says is kept in Said.
/// </summary>
public abstract class FormDriver : IDisposable
{
    protected Form Window;
    protected readonly List<string> Said = new List<string>();

    protected FormDriver()
    {
        File.Delete(Bin("Tests.db"));
        DataAccess.Execute(run => run(File.ReadAllText(Bin("GoodsPercentage.sql")) + File.ReadAllText(Bin("SampleData.sql"))));
    }

    public void Dispose() => Window?.Dispose();

    private static string Bin(string file) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);

    protected void Open()
    {
        Window = Program.CreateMainForm();
        Window.Show();
    }

    protected static void Sql(string sql, params object[] values) => DataAccess.Execute(run => run(sql, values));

    protected static DataTable Rows(string sql, params object[] values) => DataAccess.Query(sql, values);

    /// <summary>A stored sheet with its goods rows, each "goods,company,delivery".</summary>
    protected static void AddSheet(string id, string from, string to, params string[] goods)
    {
        Sql("INSERT INTO KS2_Commission (CommissionID, Manual_ID, EffectiveDate, ExpiryDate, Remark) VALUES (@p0, @p0, @p1, @p2, 'stored')",
            id, DateTime.Parse(from), DateTime.Parse(to));
        foreach (string[] g in goods.Select(x => x.Split(',')))
            Sql("INSERT INTO KS2_CommissionGoods VALUES (@p0, @p1, @p2, @p3)", id, g[0], int.Parse(g[1]), int.Parse(g[2]));
    }

    protected T Find<T>(string name, Control within = null) where T : Control => (T)(within ?? Window).Controls.Find(name, true).Single();

    protected BarItem Item(string caption) =>
        Window.Controls.OfType<Bar>().SelectMany(bar => bar.Items.OfType<BarItem>()).Single(item => item.Text == caption);

    protected GridControl List => Find<GridControl>("devGridControl1");
    protected GridControl Goods => Find<GridControl>("devGridControl2");

    /// <summary>Runs the action while every dialog it opens is answered by pressing <paramref name="button"/>.</summary>
    protected void Do(Action action, string button = "OK") => Do(action, dialog => Press(dialog, button));

    protected void Do(Action action, Action<Form> answer)
    {
        HashSet<Form> answered = new HashSet<Form>();
        using (Timer timer = new Timer { Interval = 20 })
        {
            timer.Tick += (sender, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible && !answered.Contains(f));
                if (dialog == null) return;
                answered.Add(dialog);
                Said.Add(dialog.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(dialog) as string ?? dialog.Text);
                answer(dialog);
            };
            timer.Start();
            action();
        }
    }

    protected void Click(string caption, string button = "OK") => Do(() => Item(caption).PerformClick(), button);

    protected static void Press(Form dialog, string button) =>
        AllControls(dialog).OfType<Button>().First(b => b.Text == button).PerformClick();

    private static IEnumerable<Control> AllControls(Control parent) =>
        parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));

    /// <summary>Focuses the cell and types the text into it.</summary>
    protected static void Type(GridControl grid, int row, string field, string text)
    {
        Focus(grid, row, field);
        grid.BeginEdit(true);
        grid.EditingControl.Text = text;
        grid.EndEdit();
    }

    protected static void Focus(GridControl grid, int row, string field) =>
        grid.CurrentCell = grid.Rows[row].Cells[grid.Columns.Cast<DataGridViewColumn>().Single(c => c.DataPropertyName == field).Index];

    /// <summary>A key pressed in the control, as the window hands it on before the control acts on it.</summary>
    protected static void Key(Control control, Keys key)
    {
        Message message = Message.Create(control.Handle, 0x100, (IntPtr)(int)key, IntPtr.Zero);
        control.PreProcessMessage(ref message);
    }

    protected static object Cell(GridControl grid, int row, string field) => ((DataRowView)grid.Rows[row].DataBoundItem)[field];
}
