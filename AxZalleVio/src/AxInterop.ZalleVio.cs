/*
 * Hosts an ActiveX calendar control in Windows Forms, forwarding two methods to it and turning its
 * COM events into .NET events. AxHost calls AttachInterfaces to fetch the control's interface into
 * ocx, then CreateSink connects a multicaster to the control's event connection point, and
 * DetachSink later disconnects it. The multicaster calls the wrapper's internal raise methods,
 * which invoke subscribed handlers.
 */
namespace AxZalleVio {
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;
    
    
    /// <summary>
    /// The attribute and the base constructor carry the same class identifier, which AxHost uses to
    /// create the control.
    /// </summary>
    [AxHost.ClsidAttribute("{a709ec93-e1f9-4bc4-a9cb-7fdb51cd0ef1}")]
    [DesignTimeVisible(true)]
    public class AxPjCalendar : AxHost {
        
        private ZalleVio.PjCalendar ocx;
        
        private AxPjCalendarEventMulticaster eventMulticaster;
        
        /// <summary>
        /// Holds the connection made in CreateSink so DetachSink can undo it.
        /// </summary>
        private AxHost.ConnectionPointCookie cookie;
        
        public AxPjCalendar() : base("a709ec93-e1f9-4bc4-a9cb-7fdb51cd0ef1") {
        }
        
        public event System.EventHandler OnTabOrEnterClicked;
        
        public event System.EventHandler OnDateChanged;
        
        public virtual void Init(int lCID, int bAllowBlankValues = 0) {
            // ocx is set only once AttachInterfaces succeeds, so calls made before the control is
            // created throw instead.
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("Init", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Init(lCID, bAllowBlankValues);
        }
        
        public virtual void SetFocusOnCal() {
            // Same guard as Init.
            if ((this.ocx == null)) {
                throw new AxHost.InvalidActiveXStateException("SetFocusOnCal", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetFocusOnCal();
        }
        
        protected override void CreateSink() {
            try {
                this.eventMulticaster = new AxPjCalendarEventMulticaster(this);
                // Any failure here is swallowed, leaving the control usable but with neither event
                // ever raised.
                this.cookie = new AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(ZalleVio._ICalendarEvents));
            }
            catch (System.Exception) {
            }
        }
        
        protected override void DetachSink() {
            try {
                // If CreateSink failed, cookie may still be null; the resulting exception is
                // caught here as well.
                this.cookie.Disconnect();
            }
            catch (System.Exception) {
            }
        }
        
        protected override void AttachInterfaces() {
            try {
                // A failed GetOcx call or cast leaves ocx null, so later Init or SetFocusOnCal
                // calls throw InvalidActiveXStateException.
                this.ocx = ((ZalleVio.PjCalendar)(this.GetOcx()));
            }
            catch (System.Exception) {
            }
        }
        
        internal void RaiseOnOnTabOrEnterClicked(object sender, System.EventArgs e) {
            // Raising is skipped when no handler is subscribed.
            if ((this.OnTabOrEnterClicked != null)) {
                this.OnTabOrEnterClicked(sender, e);
            }
        }
        
        internal void RaiseOnOnDateChanged(object sender, System.EventArgs e) {
            if ((this.OnDateChanged != null)) {
                this.OnDateChanged(sender, e);
            }
        }
    }
    
    /// <summary>
    /// Receives the control's event calls and re-raises each on the wrapper passed in.
    /// </summary>
    public class AxPjCalendarEventMulticaster : ZalleVio._ICalendarEvents {
        
        private AxZalleVio.AxPjCalendar parent;
        
        public AxPjCalendarEventMulticaster(AxZalleVio.AxPjCalendar parent) {
            // The wrapper must be set here, since each event method forwards through it.
            this.parent = parent;
        }
        
        public virtual void OnTabOrEnterClicked() {
            System.EventArgs e = new System.EventArgs();
            // The wrapper is the sender, so handlers see the form-hosted control rather than this
            // object.
            this.parent.RaiseOnOnTabOrEnterClicked(this.parent, e);
        }
        
        public virtual void OnDateChanged() {
            System.EventArgs e = new System.EventArgs();
            this.parent.RaiseOnOnDateChanged(this.parent, e);
        }
    }
}
