/*
 * Declares the managed bindings for a COM calendar control: IPjCalendar exposes its Init and
 * SetFocusOnCal methods, and _ICalendarEvents lists the two notifications it raises. The coclass
 * pair PjCalendar and PjCalendarClass lets callers create the control and subscribe to those
 * notifications as ordinary .NET events through the provider named on _ICalendarEvents_Event.
 * _ICalendarEvents_SinkHelper implements the event interface and passes each callback on to the
 * delegate stored in it.
 */
namespace ZalleVio;

using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Dual interface, so calls can go through the vtable or through IDispatch; the DispIds must match
/// the control's own, since late-bound calls are resolved by them alone.
/// </summary>
[System.Runtime.InteropServices.ComImport]
[System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
[System.Runtime.InteropServices.Guid("0A96729D-395D-11D3-A0E9-00C04F72F311")]
public interface IPjCalendar
{
    [System.Runtime.InteropServices.DispId(0x2)]
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
    void Init(
        [System.Runtime.InteropServices.In] System.Int32 LCID,
        [System.Runtime.InteropServices.In] System.Int32 bAllowBlankValues = 0);

    [System.Runtime.InteropServices.DispId(0x7)]
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
    void SetFocusOnCal();
}

/// <summary>
/// Outgoing, dispatch-only interface: the control calls these methods on a subscriber to raise its
/// two notifications.
/// </summary>
[System.Runtime.InteropServices.ComImport]
[System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
[System.Runtime.InteropServices.Guid("C7CC1D85-CB79-484D-9F61-0AE71804E3C8")]
public interface _ICalendarEvents
{
    [System.Runtime.InteropServices.DispId(0x1)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void OnDateChanged();
    
    [System.Runtime.InteropServices.DispId(0x2)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void OnTabOrEnterClicked();
}

/// <summary>
/// Both delegates take no arguments, matching the parameterless event methods, so a handler
/// receives no data with the notification.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public delegate void _ICalendarEvents_OnTabOrEnterClickedEventHandler();

[System.Runtime.InteropServices.ComVisible(false)]
public delegate void _ICalendarEvents_OnDateChangedEventHandler();

/// <summary>
/// The control's events as .NET events; the runtime connects them through the event provider.
/// </summary>
[System.Runtime.InteropServices.ComEventInterface(typeof(_ICalendarEvents), typeof(_ICalendarEvents_EventProvider))]
[System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
[System.Runtime.InteropServices.ComVisible(false)]
public interface _ICalendarEvents_Event
{
    event _ICalendarEvents_OnTabOrEnterClickedEventHandler OnTabOrEnterClicked;
    event _ICalendarEvents_OnDateChangedEventHandler OnDateChanged;
}

/// <summary>
/// Shares IPjCalendar's GUID, and the CoClass attribute makes new PjCalendar() in C# create a
/// PjCalendarClass, so one type gives access to both the methods and the events.
/// </summary>
[System.Runtime.InteropServices.ComImport]
[System.Runtime.InteropServices.Guid("0A96729D-395D-11D3-A0E9-00C04F72F311")]
[System.Runtime.InteropServices.CoClass(typeof(PjCalendarClass))]
public interface PjCalendar : IPjCalendar, _ICalendarEvents_Event
{
}

/// <summary>
/// The ComSourceInterfaces string is a null-separated list ended by a double null, here naming one
/// event interface; the extern members have no bodies because the runtime binds them to the COM
/// object.
/// </summary>
[System.Runtime.InteropServices.ComImport]
[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
[System.Runtime.InteropServices.ComSourceInterfaces("ZalleVio._ICalendarEvents\0\0")]
[System.Runtime.InteropServices.Guid("A709EC93-E1F9-4BC4-A9CB-7FDB51CD0EF1")]
[System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
public class PjCalendarClass : IPjCalendar, PjCalendar, _ICalendarEvents_Event
{
    [System.Runtime.InteropServices.DispId(0x2)]
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void Init(
        [System.Runtime.InteropServices.In] System.Int32 LCID,
        [System.Runtime.InteropServices.In] System.Int32 bAllowBlankValues = 0);

    [System.Runtime.InteropServices.DispId(0x7)]
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void SetFocusOnCal();

    public virtual extern event _ICalendarEvents_OnTabOrEnterClickedEventHandler OnTabOrEnterClicked;

    public virtual extern event _ICalendarEvents_OnDateChangedEventHandler OnDateChanged;
}

/// <summary>
/// The object the control calls back into: each event method forwards to its delegate field.
/// </summary>
[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
public sealed class _ICalendarEvents_SinkHelper : _ICalendarEvents
{
    public _ICalendarEvents_OnTabOrEnterClickedEventHandler m_OnTabOrEnterClickedDelegate;
    public _ICalendarEvents_OnDateChangedEventHandler m_OnDateChangedDelegate;

    /// <summary>
    /// Cookie for this sink's connection; it starts at zero, and nothing in this class sets it
    /// again.
    /// </summary>
    public System.Int32 m_dwCookie;

    internal _ICalendarEvents_SinkHelper()
    {
        m_dwCookie = 0;
        m_OnTabOrEnterClickedDelegate = null;
        m_OnDateChangedDelegate = null;
    }

    public void OnDateChanged()
    {
        // With no handler attached, the notification returns without doing anything.
        if (m_OnDateChangedDelegate != null)
        {
            m_OnDateChangedDelegate();
        }
    }
    public void OnTabOrEnterClicked()
    {
        if (m_OnTabOrEnterClickedDelegate != null)
        {
            m_OnTabOrEnterClickedDelegate();
        }
    }
}
