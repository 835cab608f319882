/*
 * Exposes GetWndOK on the __DragGetWnd_Event interface and tears down the connection point
 * subscriptions; add and remove pass straight to add_GetWndOK and remove_GetWndOK, while Finalize,
 * holding the monitor on this object, unadvises every sink helper's cookie and releases the
 * connection point.
 */
namespace getDragHwand
{
    internal sealed partial class __DragGetWnd_EventProvider
    {
        event getDragHwand.__DragGetWnd_GetWndOKEventHandler getDragHwand.__DragGetWnd_Event.GetWndOK
        {
            add { add_GetWndOK(value); }
            remove { remove_GetWndOK(value); }
        }

        /// <summary>
        /// Unadvises every sink still in the list and releases the connection point; with no
        /// connection point it does nothing, and like a finalizer it lets no exception out.
        /// </summary>
#pragma warning disable 0465 // a plain method: Dispose calls it, and C# forbids calling a destructor
        public void Finalize()
#pragma warning restore 0465
        {
            bool lockTaken = false;
            try
            {
                // The ref overload sets lockTaken only once the lock is actually held, so the
                // finally block exits only a monitor this call entered.
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if (m_ConnectionPoint != null)
                {
                    int count;
                    count = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; index++)
                    {
                        getDragHwand.__DragGetWnd_SinkHelper sinkHelper;
                        sinkHelper = ((getDragHwand.__DragGetWnd_SinkHelper)(m_aEventSinkHelpers[index]));
                        // Each sink helper holds the cookie from its own Advise, which the
                        // connection point needs to find that subscription.
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                }
            }
            catch (System.Exception)
            {
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
    }
}
