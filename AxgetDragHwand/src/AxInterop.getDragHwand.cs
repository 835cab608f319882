/*
 * Hosts an ActiveX control in Windows Forms and relays its GetWndOK COM event to .NET handlers.
 * AttachInterfaces caches the control's interface in ocx, and CreateSink then uses ocx to connect
 * a multicaster to the control's event source. When the control fires GetWndOK, the multicaster
 * wraps the window handle and process ID in an event object and calls back into the host, which
 * raises its own GetWndOK event. DetachSink disconnects that connection.
 */
namespace AxgetDragHwand
{
    [System.ComponentModel.DesignTimeVisible(true), System.ComponentModel.DefaultEvent("GetWndOK"), System.Windows.Forms.AxHost.ClsidAttribute("{45608cf5-73c8-4b41-aab7-52d01ce9561b}")]
    public class AxDragGetWnd : System.Windows.Forms.AxHost
    {

        private getDragHwand._DragGetWnd ocx;

        private AxDragGetWndEventMulticaster eventMulticaster;

        private System.Windows.Forms.AxHost.ConnectionPointCookie cookie;

        public AxDragGetWnd() :
                base("45608cf5-73c8-4b41-aab7-52d01ce9561b")
        {
        }

        public event __DragGetWnd_GetWndOKEventHandler GetWndOK;

        protected override void CreateSink()
        {
            try
            {
                this.eventMulticaster = new AxDragGetWndEventMulticaster(this);
                // Connects the multicaster to the control's __DragGetWnd event interface;
                // DetachSink needs the cookie kept here to disconnect.
                this.cookie = new System.Windows.Forms.AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(getDragHwand.__DragGetWnd));
            }
            catch (System.Exception ex)
            {
                // Failures are only written to debug output, so GetWndOK then never fires.
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
        }

        protected override void DetachSink()
        {
            try
            {
                // If CreateSink failed, cookie may be null; the resulting exception is caught and
                // logged below.
                this.cookie.Disconnect();
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
        }

        protected override void AttachInterfaces()
        {
            try
            {
                // The cast result is cached for CreateSink, which passes it as the event source.
                this.ocx = (getDragHwand._DragGetWnd)this.GetOcx();
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
        }

        internal void RaiseOnGetWndOK(object sender, __DragGetWnd_GetWndOKEvent e)
        {
            // The event is raised only when at least one handler is subscribed.
            if (this.GetWndOK != null)
            {
                this.GetWndOK(sender, e);
            }
        }
    }

    public class __DragGetWnd_GetWndOKEvent
    {
        public int hWnd;

        public int processID;

        public __DragGetWnd_GetWndOKEvent(int hWnd, int processID)
        {
            this.hWnd = hWnd;
            this.processID = processID;
        }
    }
    /// <summary>
    /// ClassInterfaceType.None makes COM see only the implemented __DragGetWnd interface.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class AxDragGetWndEventMulticaster : getDragHwand.__DragGetWnd
    {
        private AxDragGetWnd parent;

        public AxDragGetWndEventMulticaster(AxDragGetWnd parent)
        {
            this.parent = parent;
        }

        public virtual void GetWndOK(int hWnd, int processID)
        {
            __DragGetWnd_GetWndOKEvent e = new __DragGetWnd_GetWndOKEvent(hWnd, processID);
            // The host control, not the multicaster, is passed as sender.
            this.parent.RaiseOnGetWndOK(this.parent, e);
        }
    }
    public delegate void __DragGetWnd_GetWndOKEventHandler(object sender, __DragGetWnd_GetWndOKEvent e);
}
