/*
 * Drives the cause-of-action screen through its controls against seeded NewCaseWizard,
 * AreasofPractice and causeofaction rows. The tests check what it prefills, the messages it shows,
 * the CauseSetup row it saves, the Globe values it sets and the forms it opens. The Advocate
 * collection keeps these tests from running in parallel with the other classes in that collection,
 * which share the same tables and open forms.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Advocate;
using Advocate.GeneralVariables;
using Xunit;

[Collection("Advocate")]
public class CauseOfActionTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so Reset runs before every test.
    /// </summary>
    public CauseOfActionTests()
    {
        Ui.Reset();
    }

    /// <summary>
    /// Case 2 is inserted after case 1 and is the one the screen is expected to prefill. Its role
    /// is 'Plaintiff ' with a trailing space, yet the tests still expect radPlain to be checked.
    /// The empty result from Answering means opening the screen must show no message.
    /// </summary>
    static FrmCauseOfAct OpenWithCase()
    {
        Ui.Sql("insert into AreasofPractice values ('Criminal'), ('Family Law'); insert into causeofaction values ('Divorce'); " +
               "insert into NewCaseWizard values (1, 'Old', 'Case', 'Defendant', 0, 'Criminal', 'Theft', 'M-1', 'C-1'); " +
               "insert into NewCaseWizard values (2, 'Smith', 'Jones', 'Plaintiff ', 1, 'Family Law', 'Divorce', 'M-2', 'C-2')");
        var form = new FrmCauseOfAct();
        Assert.Empty(Ui.Answering(form.Show));
        return form;
    }

    [Fact]
    public void ScreenFillsItsListsAndPrefillsFromTheNewestCase()
    {
        var form = OpenWithCase();

        // The status list is fixed, while the area list comes from the AreasofPractice rows seeded
        // above, in insertion order.
        Assert.Equal(new[] { "Open", "Pending", "Closed" }, Ui.Get<ComboBox>(form, "cmbCaseStat").Items.Cast<string>());
        Assert.Equal("Open", Ui.Get<ComboBox>(form, "cmbCaseStat").Text);
        Assert.Equal(new[] { "Criminal", "Family Law" }, Ui.Get<ComboBox>(form, "cmbArea").Items.Cast<string>());
        Assert.Equal("Family Law", Ui.Get<ComboBox>(form, "cmbArea").Text);
        Assert.Equal("Divorce", Ui.Get<ComboBox>(form, "cmbCause").Text);
        Assert.Equal("C-2", Ui.Get<TextBox>(form, "txtCase").Text);
        Assert.Equal("M-2", Ui.Get<TextBox>(form, "txtMatter").Text);
        // The remark joins the case's two names with two spaces on each side of Vs. The same text
        // is later expected in CauseSetup and Globe.CaseStyle.
        Assert.Equal("Smith  Vs  Jones", Ui.Get<TextBox>(form, "txtRemark").Text);
        Assert.True(Ui.Get<RadioButton>(form, "radPlain").Checked);
        Assert.True(Ui.Get<CheckBox>(form, "chkCounter").Checked);
        // Close stays disabled until Update has saved, as the update test confirms.
        Assert.False(Ui.Get<Button>(form, "btnClose").Enabled);
    }

    [Fact]
    public void ScreenWithNoCaseSaysSoAndSavesNothing()
    {
        var form = new FrmCauseOfAct();
        // With no NewCaseWizard rows, opening the screen and pressing Update each show the same
        // single message, and nothing reaches CauseSetup.
        Assert.Equal(new[] { "There is No valid Case !" }, Ui.Answering(form.Show));
        Assert.Equal(new[] { "There is No valid Case !" }, Ui.Answering(Ui.Get<Button>(form, "btnUpdate").PerformClick));
        Assert.Empty(Ui.Sql("select * from CauseSetup").Rows);

        // Renaming the table makes the screen's load fail, and a single message naming casestatus
        // is expected. The finally block renames it back so later tests find the table.
        Ui.Sql("alter table casestatus rename to casestatus_old");
        try { Assert.Contains("casestatus", Assert.Single(Ui.Answering(new FrmCauseOfAct().Show))); }
        finally { Ui.Sql("alter table casestatus_old rename to casestatus"); }
    }

    [Fact]
    public void UpdateSavesTheCauseSetupAndSetsTheCase()
    {
        var form = OpenWithCase();
        // The first Update runs before any field is changed. The Single call below then shows that
        // the second Update replaces the saved row instead of adding a second one.
        Assert.Equal(new[] { "Updated!" }, Ui.Answering(Ui.Get<Button>(form, "btnUpdate").PerformClick));
        Ui.Get<RadioButton>(form, "radDefen").Checked = true;
        Ui.Get<CheckBox>(form, "chkMember").Checked = true;
        // The apostrophe checks that the party name reaches the database without breaking the SQL.
        Ui.Get<TextBox>(form, "txtParty").Text = "O'Neil";
        Ui.Get<DateTimePicker>(form, "dtp1").Value = new DateTime(2026, 3, 4);

        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        // Under en-GB, 4 March 2026 prints as 04/03/2026, which an invariant-culture parse would
        // read as 3 April. Reading back 4 March proves the saved date does not depend on the
        // current culture.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
        try { Assert.Equal(new[] { "Updated!" }, Ui.Answering(Ui.Get<Button>(form, "btnUpdate").PerformClick)); }
        finally { Thread.CurrentThread.CurrentCulture = culture; }

        DataRow saved = Ui.Sql("select * from CauseSetup").Rows.Cast<DataRow>().Single();
        // Columns 3 and 8 are left out here, and the date column is checked on its own below.
        Assert.Equal(new object[] { 2, "C-2", "Open", "M-2", "Smith  Vs  Jones", "Family Law", "Divorce", "Defendant", true, true, "O'Neil" },
            saved.ItemArray.Where((value, i) => i != 3 && i != 8));
        Assert.Equal(new DateTime(2026, 3, 4), Convert.ToDateTime(saved[3], CultureInfo.InvariantCulture));
        Assert.Equal("C-2", Globe.CaseNO);
        Assert.Equal("Smith  Vs  Jones", Globe.CaseStyle);
        Assert.True(Ui.Get<Button>(form, "btnClose").Enabled);
    }

    [Fact]
    public void CloseOpensTheCaseSetupWithTheSavedCase()
    {
        var form = OpenWithCase();
        Ui.Answering(Ui.Get<Button>(form, "btnUpdate").PerformClick);

        Ui.Get<Button>(form, "btnClose").PerformClick();

        // Close is expected to open the case setup screen, filled with the case number and style
        // just saved, and to dispose the cause-of-action screen.
        var setup = Ui.Open<FrmCaseSetup>();
        Assert.Equal("C-2", Ui.Get<TextBox>(setup, "txtCase").Text);
        Assert.Equal("Smith  Vs  Jones", Ui.Get<TextBox>(setup, "txtStyle").Text);
        Assert.True(form.IsDisposed);
    }

    [Fact]
    public void AddFormsAddTheirEntries()
    {
        var form = OpenWithCase();

        // Each add button opens its own entry form. Pressing that form's Add button is expected to
        // append the text to its table and close the form.
        Ui.Get<Button>(form, "btnAddArea").PerformClick();
        var area = Ui.Open<FrmAreaOfPractice>();
        Ui.Get<TextBox>(area, "txtEntry").Text = "Workers' Compensation";
        Ui.Get<Button>(area, "btnAdd").PerformClick();
        Ui.Get<Button>(form, "btnAddCause").PerformClick();
        var cause = Ui.Open<FrmCauseOfAction>();
        Ui.Get<TextBox>(cause, "txtEntry").Text = "Fraud";
        Ui.Get<Button>(cause, "btnAdd").PerformClick();

        Assert.Equal(new object[] { "Criminal", "Family Law", "Workers' Compensation" }, Ui.Sql("select AreaofPractice from AreasofPractice").Rows.Cast<DataRow>().Select(r => r[0]));
        Assert.Equal(new object[] { "Divorce", "Fraud" }, Ui.Sql("select causeofAction from causeofaction").Rows.Cast<DataRow>().Select(r => r[0]));
        Assert.True(area.IsDisposed && cause.IsDisposed);
    }
}
