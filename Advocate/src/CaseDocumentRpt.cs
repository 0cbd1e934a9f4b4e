using CrystalDecisions.CrystalReports.Engine;

namespace Advocate
{
    /// <summary>
    /// The documents report, over the tables its form's query reads.
    /// </summary>
    public class CaseDocumentRpt : ReportClass
    {
        public CaseDocumentRpt() : base("DocumentSetup", "CauseSetup", "Firm")
        {
        }
    }
}
