/*
 * Gives the calendar's COM event interface its two events by sending each add or remove to the
 * provider's add_ and remove_ methods, and tears the connection down in Finalize. Finalize runs
 * under a lock on the provider. It gives every stored sink's cookie back to the connection point,
 * empties the sink list and releases the connection point.
 */
namespace ZalleVio
{
    using System;
    using System.Runtime.InteropServices;
    using System.Threading;

    internal sealed partial class _ICalendarEvents_EventProvider
    {
        /// <summary>
        /// This is an explicit interface implementation, so the event can only be subscribed
        /// through an _ICalendarEvents_Event reference, as ControlsTests does.
        /// </summary>
        event _ICalendarEvents_OnTabOrEnterClickedEventHandler _ICalendarEvents_Event.OnTabOrEnterClicked
        {
            add { add_OnTabOrEnterClicked(value); }
            remove { remove_OnTabOrEnterClicked(value); }
        }

        event _ICalendarEvents_OnDateChangedEventHandler _ICalendarEvents_Event.OnDateChanged
        {
            add { add_OnDateChanged(value); }
            remove { remove_OnDateChanged(value); }
        }

        /// <summary>
        /// Unadvises every sink still connected and releases the connection point.
        /// </summary>
        public void Finalize()
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint != null)
                {
                    foreach (_ICalendarEvents_SinkHelper helper in m_aEventSinkHelpers)
                    {
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    }
                    m_aEventSinkHelpers.Clear();
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // This runs in the finally block, so the field is cleared even when a failure
                // inside the try is swallowed. A repeat call then finds it null and skips the
                // unadvise loop.
                m_ConnectionPoint = null;
                Monitor.Exit(this);
            }
        }
    }
}
