namespace Advocate
{
    /// <summary>
    /// Adds an area of practice to AreasofPractice.
    /// </summary>
    public class FrmAreaOfPractice : FrmLookupEntry
    {
        public FrmAreaOfPractice()
            : base("Area Of Practice", "insert into AreasofPractice (AreaofPractice) values (@entry)")
        {
        }
    }
}
