using System;
using Microsoft.FSharp.Core;

namespace Shared.Client
{
    /// <summary>
    /// A peer on the bridge: the device it runs on and the bridge connection that reaches it.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class PeerId : StructuralValue<PeerId>
    {
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public Guid DeviceId { get; }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string ConnectionId { get; }

        public PeerId(Guid deviceId, string connectionId)
        {
            DeviceId = deviceId;
            ConnectionId = connectionId;
        }

        internal override object[] Fields => new object[] { DeviceId, ConnectionId };
    }

    /// <summary>
    /// The device's Ed25519 key pair: the 32-byte private key and its public key. PublicStr is the
    /// public key in the URL-safe Base64 of Security, as devices are named by it.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class KeyPair : StructuralValue<KeyPair>
    {
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public byte[] PrivateKey { get; }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public byte[] PublicKey { get; }

        public KeyPair(byte[] privateKey, byte[] publicKey)
        {
            PrivateKey = privateKey;
            PublicKey = publicKey;
        }

        public string PublicStr => Security.ToURIBase64(PublicKey);

        internal override object[] Fields => new object[] { PrivateKey, PublicKey };
    }

    /// <summary>
    /// A request to connect to a device, signed by the sender and carried in
    /// Security.SignedMessage through the bridge.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ConnectionMsg : StructuralValue<ConnectionMsg>
    {
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public PeerId From { get; }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public Guid ToDevice { get; }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public DateTime Sent { get; }

        public ConnectionMsg(PeerId from, Guid toDevice, DateTime sent)
        {
            From = from;
            ToDevice = toDevice;
            Sent = sent;
        }

        internal override object[] Fields => new object[] { From, ToDevice, Sent };
    }
}
