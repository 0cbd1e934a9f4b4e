// Stand-in for the Windows shell's type library (Shell32): only the members that AxShell32 calls.
// There is no COM here, so these are plain interfaces that the wrapper and a test can implement.
namespace Shell32
{
    public interface IFolderViewOC
    {
        void SetFolderView(object pdisp);
    }

    public interface DShellFolderViewEvents
    {
        void SelectionChanged();

        void EnumDone();
    }
}
