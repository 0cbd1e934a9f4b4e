/*
 * Connects the calendar's COM events to .NET delegates through a connection point. Each add finds
 * the connection point through Init if none is held, then creates a sink helper, advises it,
 * stores the cookie and handler in it, and keeps it in a list. Each remove finds the first helper
 * holding an equal delegate and unadvises it by its cookie. When that helper was the last one,
 * remove releases the connection point and drops the list, so the next add starts over. All adds
 * and removes lock on this instance, which guards this shared state.
 */
namespace ZalleVio
{
    using System.Threading;
    using System.Runtime.InteropServices;
    using System;
    using System.Collections;

    internal sealed partial class _ICalendarEvents_EventProvider : _ICalendarEvents_Event, IDisposable
    {


        /// <summary>
        /// Init must run first because it sets both the connection point and the list. The helper
        /// joins the list only after Advise returns, so if Advise throws, nothing is left to
        /// remove.
        /// </summary>
        public void add_OnTabOrEnterClicked(_ICalendarEvents_OnTabOrEnterClickedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                _ICalendarEvents_SinkHelper helper = new _ICalendarEvents_SinkHelper();
                // Advise writes the cookie straight into the helper; remove needs this cookie to
                // unadvise that exact sink.
                m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_OnTabOrEnterClickedDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        

        
        /// <summary>
        /// Only the first matching helper is removed, so a handler added twice needs two removes.
        /// Matching uses Equals, so an equal delegate matches too, and with no match nothing
        /// changes.
        /// </summary>
        public void remove_OnTabOrEnterClicked(_ICalendarEvents_OnTabOrEnterClickedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                int index = 0;
                // The list is null before the first add and after the last remove.
                int count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;

                while (index < count)
                {
                    _ICalendarEvents_SinkHelper helper = (_ICalendarEvents_SinkHelper) m_aEventSinkHelpers[index];

                    if ((helper.m_OnTabOrEnterClickedDelegate != null) && helper.m_OnTabOrEnterClickedDelegate.Equals(handler))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        // count was read before RemoveAt, so a count of 1 means the list is now
                        // empty. With two helpers, count is 2 and the connection point stays.
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                    index++;
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }



        public void add_OnDateChanged(_ICalendarEvents_OnDateChangedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                _ICalendarEvents_SinkHelper helper = new _ICalendarEvents_SinkHelper();
                m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_OnDateChangedDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }


        /// <summary>
        /// Matches on the date-changed field only. Helpers whose field for this event is null are
        /// skipped.
        /// </summary>
        public void remove_OnDateChanged(_ICalendarEvents_OnDateChangedEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                int index = 0;
                int count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;

                while (index < count)
                {
                    _ICalendarEvents_SinkHelper helper = (_ICalendarEvents_SinkHelper) m_aEventSinkHelpers[index];

                    if ((helper.m_OnDateChangedDelegate != null) && helper.m_OnDateChangedDelegate.Equals(handler))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if (count <= 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                    index++;
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }


        /// <summary>
        /// The cast happens here, so an object without the container interface fails at
        /// construction rather than at the first add.
        /// </summary>
        public _ICalendarEvents_EventProvider(object container)
        {
            m_ConnectionPointContainer = (UCOMIConnectionPointContainer) container;
        }
        public void Dispose()
        {
            this.Finalize();
            GC.SuppressFinalize(this);
        }

        private void Init()
        {
            // The connection point is looked up by the GUID of the events interface.
            Guid iidEventsGuid = typeof(_ICalendarEvents).GUID;
            m_ConnectionPointContainer.FindConnectionPoint(ref iidEventsGuid, out m_ConnectionPoint);
            m_aEventSinkHelpers = new ArrayList();
        }

        private ArrayList m_aEventSinkHelpers;
        private UCOMIConnectionPoint m_ConnectionPoint;
        private UCOMIConnectionPointContainer m_ConnectionPointContainer;
    }
}
