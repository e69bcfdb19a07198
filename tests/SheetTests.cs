/*
 * Tests for the commission sheet window, each driving it through FormDriver against a freshly
 * built database. Each test seeds rows with AddSheet or Sql, opens the window, clicks toolbar
 * items by caption and types into the list and goods grids. It then checks both the controls and
 * the tables the window writes. Said collects the text of every dialog an action opens, so an
 * empty Said means the action raised no message. xUnit makes a new instance per test, so the
 * driver's constructor rebuilds the database each time.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Xunit;

public class SheetTests : FormDriver
{
    [Fact]
    public void Opens_browsing_with_the_toolbar_and_sheet_fields_locked()
    {
        Open();
        Assert.Equal("按时间段设置货品分成比例", Window.Text);
        Assert.All(new[] { "新增", "修改", "删除" }, c => Assert.True(Item(c).Enabled));
        Assert.All(new[] { "保存", "取消" }, c => Assert.False(Item(c).Enabled));
        // Export and print are hidden outright (Available is false), not merely disabled.
        Assert.All(new[] { "导出", "打印" }, c => Assert.False(Item(c).Available));
        Assert.False(Find<Control>("barStatus").Visible);
        Assert.True(Find<TextEdit>("txtRemark").Properties.ReadOnly);
        Assert.True(Find<Control>("btnFind").Enabled);
    }

    [Fact]
    public void Find_lists_the_sheets_that_match_the_filter()
    {
        // The two sheets cover the first and second half of 2026, so the date filter below can
        // pick exactly one.
        AddSheet("CA1", "2026-01-01", "2026-06-30", "G001,60,40");
        AddSheet("CA2", "2026-07-01", "2026-12-31", "G002,50,50");
        Open();
        Find<Button>("btnFind").PerformClick();
        Assert.Equal(2, List.Rows.Count);
        Assert.Equal("比例调整单号", List.Columns["CommissionID"].HeaderText);
        Assert.False(List.Columns["Operator"].Visible);

        // Only CA2 holds G002, so the goods filter narrows the list to that sheet.
        Find<TextEdit>("txtFilterGoods_No").Text = "G002";
        Find<Button>("btnFind").PerformClick();
        Assert.Equal("CA2", Cell(List, 0, "CommissionID"));
        Assert.Equal(1, List.Rows.Count);

        Find<TextEdit>("txtFilterGoods_No").Text = "";
        // The goods filter is cleared first. 2026-03-01 falls only inside CA1's January to June
        // range.
        Find<TextEdit>("dtFilterValidDate").Text = "2026-03-01";
        Find<Button>("btnFind").PerformClick();
        Assert.Equal("CA1", Cell(List, 0, "CommissionID"));
        Assert.Equal(1, List.Rows.Count);
    }

    [Fact]
    public void Focusing_a_listed_sheet_shows_its_header_and_goods()
    {
        AddSheet("CA1", "2026-01-01", "2026-06-30", "G001,60,40");
        AddSheet("CA2", "2026-07-01", "2026-12-31", "G002,50,50", "G003,30,20");
        Open();
        Find<Button>("btnFind").PerformClick();
        // The list is expected to show CA2 second. Focusing its row loads that sheet into the
        // header fields.
        Focus(List, 1, "CommissionID");
        Assert.Equal("CA2", Find<TextEdit>("txtCommissionID").Text);
        Assert.Equal("2026-07-01", Find<TextEdit>("dtEffectiveDate").Text);
        Find<TabControl>("xtraTabControl1").SelectedIndex = 1;
        Assert.Equal(2, Goods.Rows.Count);
        // AddSheet stores no goods name, so this name has to come from the sample rows by goods
        // number.
        Assert.Equal("儿童外套", Cell(Goods, 1, "Goods_Name"));
        Assert.Equal("发货公司占比", Goods.Columns["DeliveryPercentage"].HeaderText);
        Assert.False(Goods.Columns["CommissionID"].Visible);
    }

    /// <summary>
    /// Clicks new and fills both dates. Each "goods,company,delivery" string goes into grid row i.
    /// Down is pressed before every row after the first because a new sheet starts with one goods
    /// row. Empty parts are skipped, leaving that cell blank for the save checks.
    /// </summary>
    private void NewSheet(string from, string to, params string[] goods)
    {
        Click("新增");
        Find<TextEdit>("dtEffectiveDate").Text = from;
        Find<TextEdit>("dtExpiryDate").Text = to;
        for (int i = 0; i < goods.Length; i++)
        {
            if (i > 0) Key(Goods, Keys.Down);
            string[] g = goods[i].Split(',');
            string[] fields = { "Goods_No", "CompanyPercentage", "DeliveryPercentage" };
            for (int j = 0; j < 3; j++)
                if (g[j] != "") Type(Goods, i, fields[j], g[j]);
        }
    }

    [Fact]
    public void New_sheet_is_saved_with_its_goods_and_listed()
    {
        Open();
        Click("新增");
        string id = Find<TextEdit>("txtCommissionID").Text;
        // The id is "CA", today's date and a counter. With no sheets stored, a sheet made on
        // 2026-03-05 would get CA202603050001.
        Assert.Equal("CA" + DateTime.Today.ToString("yyyyMMdd") + "0001", id);
        Assert.Equal(1, Goods.Rows.Count);
        NewSheet("2026-01-01", "2026-06-30", "G001,60,40", "G002,50,50");
        Click("保存");
        // Saving raised no dialog at all.
        Assert.Empty(Said);
        System.Data.DataRow header = Rows("SELECT * FROM KS2_Commission").Rows.Cast<System.Data.DataRow>().Single();
        Assert.Equal(id, header["CommissionID"]);
        Assert.Equal("admin", header["Operator"]);
        Assert.IsType<DateTime>(header["InputDate"]);
        Assert.IsType<DateTime>(header["UpdateDate"]);
        Assert.Equal(new DateTime(2026, 6, 30), header["ExpiryDate"]);
        Assert.Equal(2, Rows("SELECT * FROM KS2_CommissionGoods WHERE CommissionID = @p0", id).Rows.Count);
        Assert.Equal(id, Cell(List, 0, "CommissionID"));
        Assert.False(Item("保存").Enabled);
        Assert.True(Item("新增").Enabled);
    }

    [Fact]
    public void Save_checks_store_nothing_until_the_sheet_is_right()
    {
        AddSheet("CA1", "2026-01-01", "2026-06-30", "G001,60,40");
        Open();
        // Each attempt cancels the current edit, answering Yes, clears Said, builds a sheet and
        // saves. Said must then hold just the expected message, or nothing. The header count must
        // stay at the one seeded sheet.
        Action<string, string, string, string> attempt = (from, to, goods, said) =>
        {
            Click("取消", "Yes");
            Said.Clear();
            NewSheet(from, to, goods);
            Click("保存");
            Assert.Equal(said == null ? new string[0] : new[] { said }, Said);
            Assert.Equal(1, Rows("SELECT * FROM KS2_Commission").Rows.Count);
        };
        // Puts the window in new mode so the first attempt's cancel has an edit to undo.
        Click("新增");
        attempt("", "2026-12-31", "G002,60,40", "生效日期不能空！！");
        attempt("2026-07-01", "", "G002,60,40", "截止日期不能空！！");
        attempt("2026-07-01", "2026-12-31", ",60,40", "货号不能为空！");
        attempt("2026-07-01", "2026-12-31", "G002,,40", "公司占比不能为空！");
        attempt("2026-07-01", "2026-12-31", "G002,60,", "发货公司占比不能为空！");
        attempt("2026-07-01", "2026-12-31", "G002,60,50", null);
        // Starting on 2026-06-30, the very day CA1 ends for G001, still counts as a conflict.
        attempt("2026-06-30", "2026-12-31", "G001,60,40", "存在货品分成比例设置的时间有冲突！");
        // The rejected sheet is still on screen. Moving its start past CA1's end lets the same
        // sheet save.
        Find<TextEdit>("dtEffectiveDate").Text = "2026-07-01";
        Click("保存");
        Assert.Equal(2, Rows("SELECT * FROM KS2_Commission").Rows.Count);
    }

    [Fact]
    public void Modify_replaces_the_stored_header_and_goods()
    {
        AddSheet("CA1", "2026-01-01", "2026-06-30", "G001,60,40", "G002,30,30");
        Open();
        Find<Button>("btnFind").PerformClick();
        // Modify acts on the focused listed sheet, CA1 here.
        Click("修改");
        Assert.True(Find<TextEdit>("txtCommissionID").Properties.ReadOnly);
        Find<TextEdit>("txtRemark").Text = "changed";
        Type(Goods, 0, "CompanyPercentage", "55");
        // Down on the last goods row appends row 2 for the new goods.
        Focus(Goods, 1, "Goods_No");
        Key(Goods, Keys.Down);
        Type(Goods, 2, "Goods_No", "G003");
        Type(Goods, 2, "CompanyPercentage", "10");
        Type(Goods, 2, "DeliveryPercentage", "20");
        Click("保存");
        Assert.Empty(Said);
        Assert.Equal("changed", Rows("SELECT Remark FROM KS2_Commission WHERE CommissionID = 'CA1'").Rows[0][0]);
        // Goods are read back ordered by number. The percentages come back as long values, hence
        // 55L and the like. The edited 55 replaces the stored 60.
        Assert.Equal(new object[] { "G001", 55L, "G002", 30L, "G003", 10L },
            Rows("SELECT Goods_No, CompanyPercentage FROM KS2_CommissionGoods ORDER BY Goods_No").Rows.Cast<System.Data.DataRow>().SelectMany(r => r.ItemArray));
    }

    [Fact]
    public void Cancel_undoes_the_edits_and_shows_the_stored_sheet()
    {
        AddSheet("CA1", "2026-01-01", "2026-06-30", "G001,60,40");
        Open();
        Find<Button>("btnFind").PerformClick();
        Click("修改");
        Find<TextEdit>("txtRemark").Text = "changed";
        Type(Goods, 0, "CompanyPercentage", "10");
        // Cancel asks for confirmation, answered Yes here.
        Click("取消", "Yes");
        Assert.Equal("stored", Find<TextEdit>("txtRemark").Text);
        // The grid shows the stored 60 again, not the typed 10.
        Assert.Equal(60L, Cell(Goods, 0, "CompanyPercentage"));
        Assert.True(Find<TextEdit>("txtRemark").Properties.ReadOnly);
        Assert.Equal("stored", Rows("SELECT Remark FROM KS2_Commission").Rows[0][0]);
    }

    [Fact]
    public void Delete_removes_the_sheet_from_the_database_and_the_list()
    {
        AddSheet("CA1", "2026-01-01", "2026-06-30", "G001,60,40");
        AddSheet("CA2", "2026-07-01", "2026-12-31", "G002,50,50");
        Open();
        Find<Button>("btnFind").PerformClick();
        // Delete removes the focused sheet, CA1 as the first listed, together with its goods rows.
        Click("删除", "Yes");
        Assert.Equal("CA2", Rows("SELECT CommissionID FROM KS2_Commission").Rows.Cast<System.Data.DataRow>().Single()[0]);
        Assert.Empty(Rows("SELECT * FROM KS2_CommissionGoods WHERE CommissionID = 'CA1'").Rows);
        Assert.Equal("CA2", Cell(List, 0, "CommissionID"));
        Assert.Equal(1, List.Rows.Count);

        // After a delete the remaining sheet becomes the shown one.
        Assert.Equal("CA2", Find<TextEdit>("txtCommissionID").Text);
        Click("删除", "Yes");
        Assert.Equal(0, List.Rows.Count);
        // With the list empty, the header and goods are cleared. Modify then does not enter
        // editing, so save stays disabled.
        Assert.Equal("", Find<TextEdit>("txtCommissionID").Text);
        Assert.Equal(0, Goods.Rows.Count);
        Click("修改");
        Assert.False(Item("保存").Enabled);
    }

    [Fact]
    public void Enter_in_an_empty_goods_cell_picks_a_goods_and_Down_on_the_last_row_adds_one()
    {
        Open();
        Click("新增");
        Focus(Goods, 0, "Goods_No");
        Goods.BeginEdit(true);
        // Enter in the open editor of an empty goods cell opens a picker. The answer fills its
        // filter with "YDX" and confirms.
        Do(() => Key(Goods.EditingControl, Keys.Enter), picker =>
        {
            Assert.Equal("输入货号或助记码", Find<Control>("lblFilter", picker).Text);
            Find<TextEdit>("txtFilter", picker).Text = "YDX";
            Press(picker, "确定");
        });
        // Said holds the picker's own text, since Do records every modal form it answers.
        Assert.Equal(new[] { "请选择一行数据" }, Said);
        // The picked goods fills both the number and the name cell.
        Assert.Equal("G004", Cell(Goods, 0, "Goods_No"));
        Assert.Equal("运动鞋", Cell(Goods, 0, "Goods_Name"));

        // Enter on a cell that already holds goods opens no picker, so Said keeps one entry.
        Do(() => Key(Goods, Keys.Enter));
        Assert.Single(Said);

        // Down on the last row adds a row.
        Key(Goods, Keys.Down);
        Assert.Equal(2, Goods.Rows.Count);
        Focus(Goods, 1, "Goods_No");
        // The picker still opens and is recorded, but cancelling it leaves the cell empty
        // (DBNull).
        Do(() => Key(Goods, Keys.Enter), "取消");
        Assert.Equal(2, Said.Count);
        Assert.Equal(DBNull.Value, Cell(Goods, 1, "Goods_No"));
    }

    [Fact]
    public void Items_the_user_has_no_right_to_stay_off()
    {
        AddSheet("CA1", "2026-01-01", "2026-06-30", "G001,60,40");
        // Removing these access rows takes away the rights for new, modify and delete.
        Sql("DELETE FROM AccessRight WHERE ToolbarItem IN ('New', 'Modify', 'Delete')");
        Open();
        Find<Button>("btnFind").PerformClick();
        Assert.Equal(1, List.Rows.Count);
        // Even with a sheet listed and focused, the three items stay disabled.
        Assert.All(new[] { "新增", "修改", "删除" }, c => Assert.False(Item(c).Enabled));
    }
}
