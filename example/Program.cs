using System;
using System.Runtime.InteropServices;

// Plays the caller and the host: one drop of the stand-in control on a real window, reported
// through each library.
static class Program
{
    [STAThread]
    static void Main()
    {
        using (var target = new System.Windows.Forms.Form())
        using (var ax = new AxgetDragHwand.AxDragGetWnd())
        {
            var control = new Stubs.DragGetWndStub();

            // getDragHwand: the event provider that the runtime finds for the control object.
            var attribute = (ComEventInterfaceAttribute)Attribute.GetCustomAttribute(typeof(getDragHwand.__DragGetWnd_Event), typeof(ComEventInterfaceAttribute));
            var events = (getDragHwand.__DragGetWnd_Event)Activator.CreateInstance(attribute.EventProvider, control);
            events.GetWndOK += (hWnd, processID) => Console.WriteLine("getDragHwand:   hWnd=0x{0:X} ProcessID={1}", hWnd, processID);

            // AxgetDragHwand: the host advises the multicaster, as CreateSink does on Windows.
            ax.GetWndOK += (sender, e) => Console.WriteLine("AxgetDragHwand: hWnd=0x{0:X} processID={1}", e.hWnd, e.processID);
            int cookie;
            control.Advise(new AxgetDragHwand.AxDragGetWndEventMulticaster(ax), out cookie);

            control.Drop(target.Handle.ToInt32(), System.Diagnostics.Process.GetCurrentProcess().Id);
        }
    }
}
