/*
 * Tests a manager that carries labelled virtual channels over one underlying channel. It uses a
 * loopback pair where each end's send calls the other end's ReceiveString directly. One test
 * opens, messages and closes a channel between two managers. Another feeds malformed or
 * unaddressed frames and checks that no channel opens. The last checks that text received before a
 * handler exists is delivered in order once one is set.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using WelsaRen;
using Xunit;
using static WelsaRen.WebRTC;

public class VirtualChannelTests
{
    /// <summary>One end of a channel whose sends arrive at the other end.</summary>
    sealed class BackToBackChannel : RTCDataChannelBase
    {
        public BackToBackChannel Other;

        public BackToBackChannel() : base("manager")
        {
        }

        /// <summary>
        /// Delay defers delivery until the async is run, so RunSynchronously delivers to the other
        /// end on the calling thread.
        /// </summary>
        public override FSharpAsync<Unit> SendMsg(string message) =>
            ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FuncConvert.FromFunc<Unit, FSharpAsync<Unit>>(_ =>
            {
                Other.ReceiveString(message);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }));

        public override void Close()
        {
        }
    }

    static void WaitFor(Func<bool> condition)
    {
        // Polls every 10 ms for up to 5 seconds, then asserts once more so that a timeout fails
        // the test.
        var deadline = DateTime.UtcNow.AddSeconds(5);
        while (!condition() && DateTime.UtcNow < deadline) Thread.Sleep(10);
        Assert.True(condition());
    }

    [Fact]
    public void OpenDataAndCloseFramesTravelBetweenTwoManagers()
    {
        var a = new BackToBackChannel();
        var b = new BackToBackChannel { Other = a };
        a.Other = b;
        var managerA = new VirtualDataChannelManager(a);
        var managerB = new VirtualDataChannelManager(b);
        RTCDataChannelBase opened = null;
        var receivedByB = new List<string>();
        var receivedByA = new List<string>();
        var closedOnB = false;
        managerB.OnDataChannel = FuncConvert.FromAction<RTCDataChannelBase>(channel =>
        {
            opened = channel;
            channel.OnStringMessage = FuncConvert.FromAction<string>(receivedByB.Add);
            channel.OnClose = FuncConvert.FromAction(() => closedOnB = true);
        });

        var channelA = managerA.CreateDataChannel("files");
        channelA.OnStringMessage = FuncConvert.FromAction<string>(receivedByA.Add);
        Assert.Equal("files", opened.Label);
        Assert.Equal(RTCDataChannelState.Open, opened.InternalReadyState);
        Assert.Same(opened, managerB.GetDataChannel(channelA.Id));
        // The receiving side is checked as Open at once, but the creating side is polled because
        // the test allows it to reach Open later.
        WaitFor(() => channelA.InternalReadyState == RTCDataChannelState.Open);

        FSharpAsync.RunSynchronously(channelA.SendMsg("hello"), null, null);
        FSharpAsync.RunSynchronously(opened.SendMsg("back"), null, null);
        Assert.Equal(new[] { "hello" }, receivedByB);
        Assert.Equal(new[] { "back" }, receivedByA);

        channelA.Close();
        Assert.True(closedOnB);
        Assert.Equal(RTCDataChannelState.Closed, opened.InternalReadyState);
        Assert.Equal(RTCDataChannelState.Closed, channelA.InternalReadyState);
        // After close, neither manager finds the id, and GetDataChannel throws instead of
        // returning null.
        Assert.ThrowsAny<Exception>(() => managerB.GetDataChannel(channelA.Id));
        Assert.ThrowsAny<Exception>(() => managerA.GetDataChannel(channelA.Id));
    }

    [Fact]
    public void FramesForUnknownChannelsAndMalformedFramesAreDropped()
    {
        var a = new BackToBackChannel();
        var b = new BackToBackChannel { Other = a };
        a.Other = b;
        var managerB = new VirtualDataChannelManager(b);
        var opened = 0;
        managerB.OnDataChannel = FuncConvert.FromAction<RTCDataChannelBase>(_ => opened++);

        // These cover an id no channel has, a header with nothing after it, a string shorter than
        // a Guid, and a 36-character id that is not a Guid.
        b.ReceiveString(Guid.NewGuid() + "0data for nobody");
        b.ReceiveString(Guid.NewGuid() + "3");
        b.ReceiveString("too short");
        b.ReceiveString(new string('x', 36) + "1label");
        Assert.Equal(0, opened);
    }

    [Fact]
    public void TextArrivingBeforeAHandlerIsKeptInOrder()
    {
        var channel = new BackToBackChannel();
        channel.ReceiveString("first");
        channel.ReceiveString("second");
        var received = new List<string>();
        channel.OnStringMessage = FuncConvert.FromAction<string>(received.Add);
        channel.ReceiveString("third");
        Assert.Equal(new[] { "first", "second", "third" }, received);
    }
}
