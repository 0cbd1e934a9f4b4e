/*
 * Subscribes console handlers that print the sender's type name to the calendar and folder-view
 * wrappers. It then has each multicaster, built around its wrapper, call every event method once,
 * so each handler prints one line. Init is called last on a wrapper whose ActiveX control was
 * never created, and the program expects and prints the InvalidActiveXStateException.
 */
using System;
using System.Windows.Forms;
using AxShell32;
using AxZalleVio;

// Creates both control wrappers, delivers events through their multicasters as the controls
// would, and calls a control method before the control exists.
class Program
{
    static void Main()
    {
        var calendar = new AxPjCalendar();
        calendar.OnDateChanged += (sender, e) => Console.WriteLine("calendar: OnDateChanged from " + sender.GetType().Name);
        calendar.OnTabOrEnterClicked += (sender, e) => Console.WriteLine("calendar: OnTabOrEnterClicked from " + sender.GetType().Name);
        var folderView = new AxShellFolderViewOC();
        folderView.EnumDone += (sender, e) => Console.WriteLine("folder view: EnumDone from " + sender.GetType().Name);
        folderView.SelectionChanged += (sender, e) => Console.WriteLine("folder view: SelectionChanged from " + sender.GetType().Name);

        // Each multicaster is given the wrapper at construction, and its methods raise that
        // wrapper's events. This means the lines printed above name the wrapper type as the
        // sender.
        var calendarEvents = new AxPjCalendarEventMulticaster(calendar);
        calendarEvents.OnDateChanged();
        calendarEvents.OnTabOrEnterClicked();
        var folderEvents = new AxShellFolderViewOCEventMulticaster(folderView);
        folderEvents.EnumDone();
        folderEvents.SelectionChanged();

        try
        {
            // The wrapper is created with new and never sited on a form, so the call fails before
            // reaching the control. 1033 is just the argument passed to Init.
            calendar.Init(1033);
        }
        catch (AxHost.InvalidActiveXStateException ex)
        {
            Console.WriteLine("Init before the control exists: " + ex.GetType().Name + ": " + ex.Message);
        }
    }
}
