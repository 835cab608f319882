using Xunit;

public class AxDragGetWndTests
{
    // The multicaster is the sink that CreateSink advises on the control; here the test calls it
    // as the control does on a drop.
    [Fact]
    public void DropRaisesGetWndOKWithTheControlAsSender()
    {
        using (var control = new AxgetDragHwand.AxDragGetWnd())
        {
            var sink = new AxgetDragHwand.AxDragGetWndEventMulticaster(control);
            sink.GetWndOK(11, 22);

            object sender = null;
            AxgetDragHwand.__DragGetWnd_GetWndOKEvent received = null;
            control.GetWndOK += (s, e) => { sender = s; received = e; };
            sink.GetWndOK(0x1234, 5678);

            Assert.Same(control, sender);
            Assert.Equal(0x1234, received.hWnd);
            Assert.Equal(5678, received.processID);
        }
    }
}
