namespace Advocate.GeneralVariables
{
    /// <summary>
    /// The case that the forms share: set when a cause of action is saved, read by the case setup
    /// and report forms. "" means there is no case.
    /// </summary>
    public class Globe
    {
        public static string CaseNO = "";
        public static string CaseStyle = "";
    }
}
