using CrystalDecisions.CrystalReports.Engine;

namespace Advocate
{
    /// <summary>
    /// The case and court details report, over the tables its form's query reads.
    /// </summary>
    public class CaseDetails : ReportClass
    {
        public CaseDetails() : base("JurisSetup", "Firm", "CauseSetup")
        {
        }
    }
}
