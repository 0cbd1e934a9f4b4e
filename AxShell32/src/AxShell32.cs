/*
 * Wraps the Shell32 COM ActiveX control with this CLSID as a Windows Forms control, forwarding
 * SetFolderView to it and turning its EnumDone and SelectionChanged COM events into .NET events.
 * AxHost calls AttachInterfaces to cache the control's IFolderViewOC interface, then CreateSink to
 * hook a multicaster to the DShellFolderViewEvents connection point. DetachSink disconnects that
 * hook. Each COM event reaches the multicaster, which calls the matching internal Raise method on
 * the wrapper.
 */
namespace AxShell32
{
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;

    using Shell32;

    [ 
     AxHost.ClsidAttribute("{9ba05971-f6a8-11cf-a442-00a0c90a8f39}"),
     DesignTimeVisible(true)
    ]
    public class AxShellFolderViewOC : AxHost
    {
        private IFolderViewOC ocx;
        private AxShellFolderViewOCEventMulticaster eventMulticaster = null;
        private AxHost.ConnectionPointCookie cookie;
        public AxShellFolderViewOC() : base("9ba05971-f6a8-11cf-a442-00a0c90a8f39") 
        {
        }

        public event System.EventHandler EnumDone;

	    public event System.EventHandler SelectionChanged;

        public virtual void SetFolderView(object pdisp)
        {
            // ocx stays null until AttachInterfaces has cast the control successfully, so calls
            // made before then throw.
            if (ocx == null)
	        {
                throw new AxHost.InvalidActiveXStateException("SetFolderView", AxHost.ActiveXInvokeKind.MethodInvoke);	
	        }
            ocx.SetFolderView( pdisp );
        }


        protected override void CreateSink() 
        {
            // Any exception here is discarded, leaving a control that still works but raises no
            // events.
            try 
            {
                eventMulticaster = new AxShellFolderViewOCEventMulticaster(this);
                cookie = new AxHost.ConnectionPointCookie(ocx, eventMulticaster,  typeof(Shell32.DShellFolderViewEvents));
            }
            catch (Exception) 
            {
            }
        }

        protected override void DetachSink() 
        {
            try 
            {
                // Exceptions from disconnecting are discarded, so teardown continues.
                cookie.Disconnect();
            }
            catch (Exception)
            {
            }
        }


        protected override void AttachInterfaces() 
        {
            try 
            {
                // If the cast throws, ocx remains null and SetFolderView later throws
                // InvalidActiveXStateException.
                ocx = (IFolderViewOC)GetOcx();
            }
            catch (Exception) 
            {
            }
        }

        internal void RaiseOnEnumDone(object sender,System.EventArgs e) 
        {
            // With no subscribers the event is null and nothing is raised.
            if (EnumDone != null) 
            {
                EnumDone(sender, e);
            }
        }

        internal void RaiseOnSelectionChanged(object sender,System.EventArgs e) 
        {
            if (SelectionChanged != null) 
            {
                SelectionChanged(sender, e);
            }
        }
    }

    public class AxShellFolderViewOCEventMulticaster : Shell32.DShellFolderViewEvents
    {
        private AxShellFolderViewOC parent;

        public AxShellFolderViewOCEventMulticaster(AxShellFolderViewOC parent)
        {
            this.parent = parent;
        }

        public virtual void EnumDone()
        {
            EventArgs e = new EventArgs();
            // The wrapper control, not the COM object, is passed as the event sender.
            parent.RaiseOnEnumDone(parent, e);
        }

        public virtual void SelectionChanged()
        {
            EventArgs e = new EventArgs();
            parent.RaiseOnSelectionChanged(parent, e);
        }

    }
}
