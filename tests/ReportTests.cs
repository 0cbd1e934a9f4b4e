/*
 * Opens each case report the way a user does, through Print on the cause-of-action screen and then
 * a report button. It checks that the rows shown belong only to the current case and carry the
 * firm name. The seeded case number 12'A contains an apostrophe, so each report's query must quote
 * it correctly. A second case, X-1, has rows in every table that must not appear.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Advocate;
using Advocate.GeneralVariables;
using Xunit;

[Collection("Advocate")]
public class ReportTests
{
    public ReportTests()
    {
        Ui.Reset();
        // In SQL the doubled quote in '12''A' stores the text 12'A, which the tests set as
        // Globe.CaseNO and expect to see in the results.
        Ui.Sql("insert into CauseSetup ([Case No], [Case Style]) values ('12''A', 'Smith  Vs  Jones'), ('X-1', 'Other  Vs  Case')");
        foreach (string row in new[] { "'12''A', '12''A #1'", "'12''A', '12''A #2'", "'X-1', 'X-1 #1'" })
            Ui.Sql($"insert into BillingSetup ([Case No], [AC No]) values ({row}); insert into JurisSetup (CaseNo, Court) values ({row}); " +
                   $"insert into ContactsSetup ([Case No], [First Name]) values ({row}); insert into DiscoverySetup ([Case No], [Discovery Details]) values ({row}); " +
                   $"insert into DocumentSetup ([Case No], [Document Details]) values ({row})");
    }

    /// <summary>Opens a report as a user does: Print on the cause-of-action screen, then the report's button.</summary>
    static Form OpenReport(string button)
    {
        var screen = new FrmCauseOfAct();
        Ui.Answering(screen.Show);
        Ui.Get<Button>(screen, "btnPrint").PerformClick();
        // The newest open selection form and the newest open form are taken as the ones just
        // opened.
        var selection = Application.OpenForms.OfType<FrmReportSelection>().Last();
        Assert.Empty(Ui.Answering(Ui.Get<Button>(selection, button).PerformClick));
        return Application.OpenForms.Cast<Form>().Last();
    }

    [Theory]
    [InlineData("btnDetails", "Court")]
    [InlineData("btnBill", "AC No")]
    [InlineData("btnDiscovery", "Discovery Details")]
    [InlineData("btnDocuments", "Document Details")]
    [InlineData("btnContacts", "First Name")]
    public void ReportShowsTheRowsOfItsCaseWithTheFirm(string button, string column)
    {
        Globe.CaseNO = "12'A";

        DataTable shown = Ui.Shown(OpenReport(button));

        // Two rows belong to 12'A and one to X-1, so exactly the two 12'A rows, in insertion
        // order, are expected.
        Assert.Equal(new object[] { "12'A #1", "12'A #2" }, shown.Rows.Cast<DataRow>().Select(r => r[column]));
        Assert.All(shown.Rows.Cast<DataRow>(), r => Assert.Equal("Your Firm", r["OrganizationName"]));
    }

    [Fact]
    public void ReportsOfNoCaseShowNothing()
    {
        // This test never sets Globe.CaseNO, and every report is then expected to show no table at
        // all.
        foreach (string button in new[] { "btnDetails", "btnBill", "btnDiscovery", "btnDocuments", "btnContacts" })
            Assert.Null(Ui.Shown(OpenReport(button)));
    }
}
