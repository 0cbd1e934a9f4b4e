namespace Advocate
{
    /// <summary>
    /// Adds a cause of action to causeofaction.
    /// </summary>
    public class FrmCauseOfAction : FrmLookupEntry
    {
        public FrmCauseOfAction()
            : base("Cause Of Action", "insert into causeofaction (causeofAction) values (@entry)")
        {
        }
    }
}
