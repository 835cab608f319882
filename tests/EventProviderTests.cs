/*
 * Checks the event provider that the runtime picks from the event interface's ComEventInterface
 * attribute against a connection-point control. Adding a GetWndOK handler must advise one sink,
 * removing it must unadvise just one, and disposing the provider must stop all delivery. A second
 * test expects building a provider on an object with no connection points to fail.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using getDragHwand;
using Xunit;

public class EventProviderTests
{
    // As the runtime finds it: the provider type named by the event interface's attribute.
    private static __DragGetWnd_Event ProviderFor(object control)
    {
        var attribute = (ComEventInterfaceAttribute)Attribute.GetCustomAttribute(typeof(__DragGetWnd_Event), typeof(ComEventInterfaceAttribute));
        // Activator wraps any exception from the provider's constructor in
        // TargetInvocationException, which the refusal test unwraps.
        return (__DragGetWnd_Event)Activator.CreateInstance(attribute.EventProvider, control);
    }

    [Fact]
    public void HandlersAreAdvisedAndUnadvisedOneSinkEach()
    {
        var control = new Stubs.DragGetWndStub();
        var events = ProviderFor(control);
        var a = new List<string>();
        var b = new List<string>();
        __DragGetWnd_GetWndOKEventHandler handlerA = (hWnd, processID) => a.Add(hWnd + "/" + processID);
        __DragGetWnd_GetWndOKEventHandler handlerB = (hWnd, processID) => b.Add(hWnd + "/" + processID);

        events.GetWndOK += handlerA;
        events.GetWndOK += handlerB;
        control.Drop(100, 1);
        Assert.Equal(new[] { "100/1" }, a);
        Assert.Equal(new[] { "100/1" }, b);

        events.GetWndOK -= handlerA;
        control.Drop(200, 2);
        Assert.Equal(new[] { "100/1" }, a);
        Assert.Equal(new[] { "100/1", "200/2" }, b);

        // Added twice, removed once: one sink of handlerB is still advised.
        events.GetWndOK += handlerB;
        events.GetWndOK -= handlerB;
        control.Drop(300, 3);
        Assert.Equal(new[] { "100/1", "200/2", "300/3" }, b);

        // Removing a delegate that was never added must leave handlerB's remaining sink in place.
        events.GetWndOK -= (hWnd, processID) => { };
        control.Drop(400, 4);
        Assert.Equal(new[] { "100/1", "200/2", "300/3", "400/4" }, b);

        ((IDisposable)events).Dispose();
        // After Dispose no sink is left, so b stays at four entries.
        control.Drop(500, 5);
        Assert.Equal(new[] { "100/1", "200/2", "300/3", "400/4" }, b);
    }

    [Fact]
    public void ControlWithoutConnectionPointsIsRefused()
    {
        var error = Assert.Throws<System.Reflection.TargetInvocationException>(() => ProviderFor(new object()));
        Assert.IsType<InvalidCastException>(error.InnerException);
    }
}
