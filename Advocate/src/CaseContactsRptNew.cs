using CrystalDecisions.CrystalReports.Engine;

namespace Advocate
{
    /// <summary>
    /// The case contacts report, over the tables its form's query reads.
    /// </summary>
    public class CaseContactsRptNew : ReportClass
    {
        public CaseContactsRptNew() : base("ContactsSetup", "Firm", "CauseSetup")
        {
        }
    }
}
