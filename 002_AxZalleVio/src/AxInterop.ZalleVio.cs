namespace AxZalleVio {
    using System;
    using System.Windows.Forms;
    
    
    /// <summary>
    /// Receives the control's event calls and re-raises each on the wrapper passed in.
    /// </summary>
    public class AxPjCalendarEventMulticaster : ZalleVio._ICalendarEvents {
        
        private AxZalleVio.AxPjCalendar parent;
        
        public AxPjCalendarEventMulticaster(AxZalleVio.AxPjCalendar parent) {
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
