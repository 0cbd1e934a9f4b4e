using CrystalDecisions.CrystalReports.Engine;

namespace Advocate
{
    /// <summary>
    /// The billing-terms report, over the tables its form's query reads.
    /// </summary>
    public class CryBillRpt : ReportClass
    {
        public CryBillRpt() : base("BillingSetup", "Firm", "CauseSetup")
        {
        }
    }
}
