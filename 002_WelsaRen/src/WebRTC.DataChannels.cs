using System;
using System.Buffers;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace WelsaRen
{
    public static partial class WebRTC
    {
        public sealed partial class RTCIceComponent
        {
            public int CompareTo(RTCIceComponent obj) => obj == null ? 1 : _tag.CompareTo(obj._tag);

            public int CompareTo(object obj) => CompareTo((RTCIceComponent)obj);

            public int CompareTo(object obj, IComparer comp) => CompareTo((RTCIceComponent)obj);

            public bool Equals(RTCIceComponent obj) => obj != null && _tag == obj._tag;

            public override bool Equals(object obj) => Equals(obj as RTCIceComponent);

            public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as RTCIceComponent);

            public override int GetHashCode() => _tag;

            public int GetHashCode(IEqualityComparer comp) => _tag;
        }

        public enum RTCDataChannelState
        {
            Connecting,
            Open,
            Closing,
            Closed
        }

        /// <summary>A peer connection of the WebRTC library the program used; none is opened here.</summary>
        public interface IRTCPeerConnection
        {
        }

        /// <summary>
        /// A text data channel. Text that arrives before OnStringMessage is set is kept and handed
        /// over, oldest first, when it is set.
        /// </summary>
        public abstract class RTCDataChannelBase
        {
            internal bool messageStringListCleared;

            internal readonly List<string> messageStringList = new List<string>();

            internal FSharpFunc<string, Unit> onStringMessage;

            public string Label { get; }

            protected RTCDataChannelBase(string label) => Label = label;

            public RTCDataChannelState InternalReadyState { get; set; } = RTCDataChannelState.Connecting;

            public FSharpFunc<Unit, Unit> OnOpen { get; set; } = FSharpFunc<Unit, Unit>.FromConverter(_ => null);

            public FSharpFunc<Unit, Unit> OnClose { get; set; } = FSharpFunc<Unit, Unit>.FromConverter(_ => null);

            public FSharpFunc<string, Unit> OnStringMessage
            {
                get => onStringMessage;
                set => setOnStringMessage(this, value, null);
            }

            /// <summary>Text received from the other side: delivered, or kept until a handler is set.</summary>
            public void ReceiveString(string message) => receiveString(new FSharpRef<RTCDataChannelBase>(this), this, message, null);

            public abstract FSharpAsync<Unit> SendMsg(string message);

            public abstract void Close();
        }

        /// <summary>Replays one buffered text to the handler just set.</summary>
        internal sealed class ReplayBufferedMessage
        {
            internal readonly RTCDataChannelBase @this;

            internal ReplayBufferedMessage(RTCDataChannelBase @this) => this.@this = @this;

            internal void Invoke(string message) => @this.onStringMessage.Invoke(message);
        }

        /// <summary>Marks one channel of a manager Closed and tells its owner.</summary>
        [Serializable]
        internal sealed class MarkChannelClosed : FSharpFunc<KeyValuePair<Guid, VirtualDataChannel>, Unit>
        {
            internal readonly VirtualDataChannelManager @this;

            internal MarkChannelClosed(VirtualDataChannelManager @this) => this.@this = @this;

            public override Unit Invoke(KeyValuePair<Guid, VirtualDataChannel> channel)
            {
                channel.Value.InternalReadyState = RTCDataChannelState.Closed;
                channel.Value.OnClose.Invoke(null);
                return null;
            }
        }

        /// <summary>One of the channels a VirtualDataChannelManager carries over its single channel.</summary>
        public sealed class VirtualDataChannel : RTCDataChannelBase
        {
            internal readonly VirtualDataChannelManager manager;

            public Guid Id { get; }

            public VirtualDataChannel(VirtualDataChannelManager manager, string label, Guid id) : base(label)
            {
                this.manager = manager;
                Id = id;
            }

            /// <summary>Sends a data frame: the id, "0", the text.</summary>
            public override FSharpAsync<Unit> SendMsg(string message) => manager.managerOutDC.SendMsg(Id.ToString() + "0" + message);

            /// <summary>Sends a close frame (the id, "3"), forgets the channel and raises OnClose.</summary>
            public override void Close()
            {
                FSharpAsync.StartImmediate(manager.managerOutDC.SendMsg(Id.ToString() + "3"), null);
                manager.RemoveDataChannel(Id, this);
                OnClose.Invoke(null);
            }
        }

        /// <summary>
        /// Carries many channels over one: each frame is a channel id (36 characters), a selector
        /// ("0" data, "1" open with the label, "2" open confirmed, "3" close) and the payload.
        /// </summary>
        public sealed class VirtualDataChannelManager
        {
            internal readonly Dictionary<Guid, VirtualDataChannel> dataChannels = new Dictionary<Guid, VirtualDataChannel>();

            internal readonly RTCDataChannelBase managerOutDC;

            public FSharpFunc<RTCDataChannelBase, Unit> OnDataChannel { get; set; } = FSharpFunc<RTCDataChannelBase, Unit>.FromConverter(_ => null);

            public VirtualDataChannelManager(RTCDataChannelBase managerOutDC)
            {
                this.managerOutDC = managerOutDC;
                var self = new FSharpRef<VirtualDataChannelManager>(this);
                managerOutDC.OnStringMessage = FSharpFunc<string, Unit>.FromConverter(message =>
                {
                    if (message.Length >= 37 && Guid.TryParse(message.Substring(0, 36), out var id))
                    {
                        lock (dataChannels) dispatchMessage(self, this, message, message.Substring(36, 1), new FSharpRef<Guid>(id), null);
                    }
                    return null;
                });
            }

            public void RemoveDataChannel(Guid id, VirtualDataChannel channel) => removeDataChannel(this, id, channel, null);

            public VirtualDataChannel GetDataChannel(Guid id) => getDataChannel(this, id, null);

            /// <summary>Opens a channel: registers it and sends the open frame; it is Open once the other side confirms.</summary>
            public VirtualDataChannel CreateDataChannel(string label)
            {
                var id = Guid.NewGuid();
                VirtualDataChannel channel;
                lock (dataChannels) channel = createDataChannel(this, label, id, null);
                FSharpAsync.StartImmediate(managerOutDC.SendMsg(id.ToString() + "1" + label), null);
                return channel;
            }

            public void CloseAll() => closeAll(this, null);
        }
    }
}

namespace StartupCode
{
    /// <summary>Startup values of the WebRTC module.</summary>
    internal static class WebRTC
    {
        internal static readonly System.Buffers.ArrayPool<byte> webRTCArrayPool = System.Buffers.ArrayPool<byte>.Create();
    }
}
