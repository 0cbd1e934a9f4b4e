/*
 * Checks the ActiveX wrappers and the calendar event provider without a live control. Multicasters
 * must raise the wrappers' events with the wrapper as sender, and wrapper methods must throw
 * before the control exists. FakeControl plays the control's connection point: it records the
 * requested interface id and keeps each advised sink under a cookie. This lets the tests fire sink
 * methods directly and count which handlers ran.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AxShell32;
using AxZalleVio;
using Xunit;
using ZalleVio;

public class ControlsTests
{
    [Fact]
    public void MulticastersRaiseTheWrappersEventsWithTheWrapperAsSender()
    {
        // The wrappers are never sited, so only their managed events take part here.
        var calendar = new AxPjCalendar();
        var folderView = new AxShellFolderViewOC();
        var seen = new List<string>();
        calendar.OnDateChanged += (s, e) => seen.Add("date:" + (s == calendar));
        calendar.OnTabOrEnterClicked += (s, e) => seen.Add("tab:" + (s == calendar));
        folderView.EnumDone += (s, e) => seen.Add("enum:" + (s == folderView));
        folderView.SelectionChanged += (s, e) => seen.Add("selection:" + (s == folderView));

        new AxPjCalendarEventMulticaster(calendar).OnDateChanged();
        new AxPjCalendarEventMulticaster(calendar).OnTabOrEnterClicked();
        new AxShellFolderViewOCEventMulticaster(folderView).EnumDone();
        new AxShellFolderViewOCEventMulticaster(folderView).SelectionChanged();

        // Each entry records whether the sender was the very wrapper the multicaster was built on.
        Assert.Equal(new[] { "date:True", "tab:True", "enum:True", "selection:True" }, seen);
    }

    [Fact]
    public void ControlMethodsBeforeTheControlExistsThrow()
    {
        // Every control method is expected to fail the same way while the ActiveX control has not
        // been created.
        Assert.Throws<AxHost.InvalidActiveXStateException>(() => new AxPjCalendar().Init(1033));
        Assert.Throws<AxHost.InvalidActiveXStateException>(() => new AxPjCalendar().SetFocusOnCal());
        Assert.Throws<AxHost.InvalidActiveXStateException>(() => new AxShellFolderViewOC().SetFolderView(null));
    }

    [Fact]
    public void ProviderConnectsHandlersThroughTheControlsConnectionPoint()
    {
        var control = new FakeControl();
        _ICalendarEvents_Event events = new _ICalendarEvents_EventProvider(control);
        int dates = 0, tabs = 0;
        events.OnDateChanged += () => dates++;
        events.OnTabOrEnterClicked += () => tabs++;

        // The provider is expected to ask the container for the _ICalendarEvents interface id by
        // the time handlers are added.
        Assert.Equal(typeof(_ICalendarEvents).GUID, control.RequestedIid);
        // Every sink gets both calls, and each counter ends at 1. So each handler is reached
        // exactly once, and only through the sink kind that matches its event.
        foreach (var sink in control.Sinks.Values) { sink.OnDateChanged(); sink.OnTabOrEnterClicked(); }
        Assert.Equal(1, dates);
        Assert.Equal(1, tabs);
    }

    [Fact]
    public void RemovingOneOfTwoHandlersLeavesTheOtherConnected()
    {
        var control = new FakeControl();
        var provider = new _ICalendarEvents_EventProvider(control);
        int first = 0, second = 0;
        _ICalendarEvents_OnDateChangedEventHandler firstHandler = () => first++;
        // Removing handlers that were never added must not throw or touch the connection point.
        provider.remove_OnDateChanged(firstHandler);
        provider.remove_OnTabOrEnterClicked(() => { });
        provider.add_OnDateChanged(firstHandler);
        provider.add_OnDateChanged(() => second++);

        // Two adds gave two sinks. Removing the first handler leaves one sink, so each add advises
        // its own sink and each remove unadvises only the matching one.
        provider.remove_OnDateChanged(firstHandler);
        foreach (var sink in control.Sinks.Values) sink.OnDateChanged();

        Assert.Single(control.Sinks);
        Assert.Equal(0, first);
        Assert.Equal(1, second);
    }

    /// <summary>Plays the calendar control's connection point container and connection point.</summary>
    class FakeControl : UCOMIConnectionPointContainer, UCOMIConnectionPoint
    {
        public Guid RequestedIid;
        public readonly Dictionary<int, _ICalendarEvents> Sinks = new Dictionary<int, _ICalendarEvents>();
        int nextCookie = 1;

        public void FindConnectionPoint(ref Guid riid, out UCOMIConnectionPoint ppCP) { RequestedIid = riid; ppCP = this; }
        public void Advise(object pUnkSink, out int pdwCookie) { pdwCookie = nextCookie++; Sinks.Add(pdwCookie, (_ICalendarEvents)pUnkSink); }
        public void Unadvise(int dwCookie) => Sinks.Remove(dwCookie);
        public void EnumConnectionPoints(out UCOMIEnumConnectionPoints ppEnum) => throw new NotSupportedException();
        public void GetConnectionInterface(out Guid pIID) => throw new NotSupportedException();
        public void GetConnectionPointContainer(out UCOMIConnectionPointContainer ppCPC) => throw new NotSupportedException();
        public void EnumConnections(out UCOMIEnumConnections ppEnum) => throw new NotSupportedException();
    }
}
