using CrystalDecisions.CrystalReports.Engine;

namespace Advocate
{
    /// <summary>
    /// The discovery report, over the tables its form's query reads.
    /// </summary>
    public class CaseDiscover : ReportClass
    {
        public CaseDiscover() : base("DiscoverySetup", "CauseSetup", "Firm")
        {
        }
    }
}
