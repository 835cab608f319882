/*
 * Connects a COM object's GetWndOK event to .NET delegates. Adding a handler makes the event
 * provider find the object's connection point for the __DragGetWnd interface and register a new
 * sink helper there. When the object raises the event, that sink passes hWnd and ProcessID on to
 * its one delegate. Removing a handler unregisters its sink, and removing the last one releases
 * the connection point, so the next add looks it up again. Both add and remove run under a lock on
 * the provider.
 */
namespace getDragHwand
{
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class __DragGetWnd_SinkHelper : getDragHwand.__DragGetWnd
    {
        /// <summary>
        /// The one delegate this sink forwards to. It stays null until after Advise has returned,
        /// so an event that arrives in that gap is dropped by the null check in GetWndOK.
        /// </summary>
        public getDragHwand.__DragGetWnd_GetWndOKEventHandler m_GetWndOKDelegate;

        /// <summary>
        /// The cookie that Advise returns. remove_GetWndOK passes it to Unadvise to unregister
        /// exactly this sink.
        /// </summary>
        public int m_dwCookie;

        public void GetWndOK(int hWnd, int ProcessID)
        {
            if (m_GetWndOKDelegate != null)
            {
                m_GetWndOKDelegate(hWnd, ProcessID);
            }
        }

        internal __DragGetWnd_SinkHelper()
        {
            m_dwCookie = 0;
            m_GetWndOKDelegate = null;
        }
    }

    internal sealed partial class __DragGetWnd_EventProvider : getDragHwand.__DragGetWnd_Event, System.IDisposable
    {
        /// <summary>
        /// Set by the constructor and needed by Init. The constructor's cast throws if the object
        /// does not implement IConnectionPointContainer.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// Holds one sink per added handler and is null until the first add. Adding the same
        /// delegate twice registers two sinks, and each remove takes away only the first match.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;

        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Finds the connection point by the GUID of __DragGetWnd and starts an empty sink list. It
        /// runs on the first add and again on any add after the last handler was removed.
        /// </summary>
        private void Init()
        {
            System.Guid interfaceId = typeof(getDragHwand.__DragGetWnd).GUID;
            m_ConnectionPointContainer.FindConnectionPoint(ref interfaceId, out m_ConnectionPoint);
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        public void add_GetWndOK(getDragHwand.__DragGetWnd_GetWndOKEventHandler handler)
        {
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                getDragHwand.__DragGetWnd_SinkHelper sinkHelper;
                sinkHelper = new getDragHwand.__DragGetWnd_SinkHelper();
                // Advise fills the cookie field straight away. The sink is kept in the list so
                // that remove can find it by its delegate.
                m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
                sinkHelper.m_GetWndOKDelegate = handler;
                m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        public void remove_GetWndOK(getDragHwand.__DragGetWnd_GetWndOKEventHandler handler)
        {
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if (m_aEventSinkHelpers != null)
                {
                    int count;
                    // This count is taken before RemoveAt. A value of 1 therefore means the list
                    // becomes empty with this removal: a list of one drops to zero, and the
                    // connection point is then released.
                    count = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; index++)
                    {
                        getDragHwand.__DragGetWnd_SinkHelper sinkHelper;
                        sinkHelper = ((getDragHwand.__DragGetWnd_SinkHelper)(m_aEventSinkHelpers[index]));
                        if (sinkHelper.m_GetWndOKDelegate != null && sinkHelper.m_GetWndOKDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // Releasing the connection point and nulling both fields sends the
                            // next add back through Init. A handler that matches no sink changes
                            // nothing.
                            if (count <= 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        public __DragGetWnd_EventProvider(object connectionPointContainer)
        {
            m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(connectionPointContainer));
        }

        public void Dispose()
        {
            this.Finalize();
            System.GC.SuppressFinalize(this);
        }
    }

    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden | System.Runtime.InteropServices.TypeLibTypeFlags.FNonExtensible | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.Guid("DA24A5C7-0A98-4272-A4E0-BF1E2666DAFA")]
    public interface __DragGetWnd
    {
        /// <summary>
        /// The dispatch ID under which the object calls GetWndOK on the sink through IDispatch.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImplAttribute((System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall))]
        void GetWndOK([System.Runtime.InteropServices.InAttribute()] int hWnd, [System.Runtime.InteropServices.InAttribute()] int ProcessID);
    }

    /// <summary>
    /// The control's events as .NET events; the attribute names the provider that connects them.
    /// </summary>
    [System.Runtime.InteropServices.ComEventInterface(typeof(getDragHwand.__DragGetWnd), typeof(getDragHwand.__DragGetWnd_EventProvider))]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface __DragGetWnd_Event
    {
        event getDragHwand.__DragGetWnd_GetWndOKEventHandler GetWndOK;
    }

    /// <summary>
    /// The control's own interface. None of its members is called, so it declares none.
    /// </summary>
    public interface _DragGetWnd
    {
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void __DragGetWnd_GetWndOKEventHandler([System.Runtime.InteropServices.InAttribute()] int hWnd, [System.Runtime.InteropServices.InAttribute()] int ProcessID);
}
