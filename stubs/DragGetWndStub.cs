// Stand-in for the getDragHwand ActiveX control (CLSID 45608cf5-73c8-4b41-aab7-52d01ce9561b),
// which is Windows-only COM and can't be had here. It is the control object that both libraries
// are handed: its connection point for __DragGetWnd, and Drop standing for the user's drag onto
// a window.
namespace Stubs
{
    public sealed class DragGetWndStub : getDragHwand._DragGetWnd, System.Runtime.InteropServices.ComTypes.IConnectionPointContainer, System.Runtime.InteropServices.ComTypes.IConnectionPoint
    {
        // CONNECT_E_NOCONNECTION, what a COM control answers for an unknown IID or cookie.
        private const int NoConnection = unchecked((int)0x80040200);

        private readonly System.Collections.Generic.Dictionary<int, object> sinks = new System.Collections.Generic.Dictionary<int, object>();

        private int lastCookie;

        /// <summary>
        /// The user's drop on the window hWnd of process processID: each __DragGetWnd sink advised
        /// now gets GetWndOK with those values.
        /// </summary>
        public void Drop(int hWnd, int processID)
        {
            foreach (getDragHwand.__DragGetWnd sink in System.Linq.Enumerable.ToList(System.Linq.Enumerable.OfType<getDragHwand.__DragGetWnd>(sinks.Values)))
            {
                sink.GetWndOK(hWnd, processID);
            }
        }

        public void FindConnectionPoint(ref System.Guid riid, out System.Runtime.InteropServices.ComTypes.IConnectionPoint ppCP)
        {
            if (riid != typeof(getDragHwand.__DragGetWnd).GUID)
            {
                throw new System.Runtime.InteropServices.COMException("No connection point for " + riid, NoConnection);
            }
            ppCP = this;
        }

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            pdwCookie = ++lastCookie;
            sinks.Add(pdwCookie, pUnkSink);
        }

        public void Unadvise(int dwCookie)
        {
            if (!sinks.Remove(dwCookie))
            {
                throw new System.Runtime.InteropServices.COMException("No sink for cookie " + dwCookie, NoConnection);
            }
        }

        public void EnumConnectionPoints(out System.Runtime.InteropServices.ComTypes.IEnumConnectionPoints ppEnum) { throw new System.NotImplementedException(); }

        public void GetConnectionInterface(out System.Guid pIID) { throw new System.NotImplementedException(); }

        public void GetConnectionPointContainer(out System.Runtime.InteropServices.ComTypes.IConnectionPointContainer ppCPC) { throw new System.NotImplementedException(); }

        public void EnumConnections(out System.Runtime.InteropServices.ComTypes.IEnumConnections ppEnum) { throw new System.NotImplementedException(); }
    }
}
