/*
 * Models the bridge connection state as a closed set of three shared instances with tags 0 to 2,
 * so callers test a state through Tag or the Is properties.
 */
using System;
using Microsoft.FSharp.Core;

namespace Shared
{
    /// <summary>
    /// The state of the client's connection to the SignalR bridge.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed class BridgeConnectionState : StructuralValue<BridgeConnectionState>
    {
        internal readonly int _tag;

        /// <summary>
        /// The private constructor means only the three static instances below can exist.
        /// </summary>
        private BridgeConnectionState(int tag)
        {
            _tag = tag;
        }

        public int Tag => _tag;

        internal override object[] Fields => new object[] { _tag };

        /// <summary>
        /// Each case is created once at type initialisation and returned by its property on every
        /// read.
        /// </summary>
        private static readonly BridgeConnectionState _unique_Disconnected = new BridgeConnectionState(0);
        private static readonly BridgeConnectionState _unique_Connecting = new BridgeConnectionState(1);
        private static readonly BridgeConnectionState _unique_Connected = new BridgeConnectionState(2);

        public static BridgeConnectionState Disconnected
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            get { return _unique_Disconnected; }
        }

        public static BridgeConnectionState Connecting
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            get { return _unique_Connecting; }
        }

        public static BridgeConnectionState Connected
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            get { return _unique_Connected; }
        }

        /// <summary>
        /// Each test compares the tag, so IsConnected is true only for Connected (tag 2).
        /// </summary>
        public bool IsDisconnected => _tag == 0;
        public bool IsConnecting => _tag == 1;
        public bool IsConnected => _tag == 2;
    }
}
