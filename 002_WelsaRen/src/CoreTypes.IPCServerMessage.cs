/*
 * Gives the IPC copies of peers and of the core model their ordering, hashing and equality. It
 * also converts peers to and from the form that crosses the process boundary, and defines the
 * messages the server sends. Comparison and equality check the id first and then the remaining
 * fields, which peerFieldsAfterId and modelFieldsAfterId gather in a fixed order so both sides
 * line up index by index. The message subclasses carry either a model snapshot with a core
 * message, or a reply keyed by a callback id, and each passes its own tag, 1 to 4, to the base
 * constructor.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Shared.Client;
using static Microsoft.FSharp.Core.LanguagePrimitives;

namespace WelsaRen
{
    public static partial class CoreTypes
    {
        public static partial class IPCTypes
        {
            /// <summary>
            /// Every field of a peer except its id, with the connection status as an int. Both
            /// sides of a comparison come from this function, so their arrays line up by position.
            /// </summary>
            internal static object[] peerFieldsAfterId(PeerIPC peer) => new object[] { peer._config, peer._permissions, (int)peer._connectionStatus };

            /// <summary>
            /// The model's nine fields after its id, in the one order shared by comparison,
            /// equality and hashing; a field left out of this array takes no part in any of the
            /// three.
            /// </summary>
            internal static object[] modelFieldsAfterId(CoreModelIPCData model) => new object[]
            {
                model._peers, model._pendingConnections, model._loginToken, model._displayName, model._apiVersionCompatible,
                model._devices, model._mappedPaths, model._mappedShares, model._idReceived
            };

            /// <summary>
            /// Default ordering: the generic comparer, with obj passed both untyped and typed.
            /// </summary>
            internal static int ComparePeerIPC(PeerIPC @this, PeerIPC obj, Unit unitVar) => ComparePeerIPCStructural(GenericComparer, @this, obj, obj, unitVar);

            internal static int ComparePeerIPCStructural(IComparer comp, PeerIPC @this, object obj, PeerIPC objTyped, Unit unitVar)
            {
                // Any peer sorts after null: comparing against null gives 1.
                if (objTyped == null) return 1;
                // The id decides first, compared structurally with comp; only when ids tie at 0
                // are the other fields compared.
                var c = ((IStructuralComparable)@this._id).CompareTo(objTyped._id, comp);
                return c != 0 ? c : compareFields(peerFieldsAfterId(@this), peerFieldsAfterId(objTyped), comp);
            }

            /// <summary>Called once the key pairs compared not below zero: a key-pair result above zero stands.</summary>
            internal static int CompareCoreModelIPCData(CoreModelIPCData @this, CoreModelIPCData obj, int keyPairResult, Unit unitVar) =>
                CompareCoreModelIPCDataStructural(GenericComparer, @this, obj, keyPairResult, unitVar);

            /// <summary>
            /// A key-pair result above zero is returned unchanged; 0 or below falls through to the
            /// fields. For example, keyPairResult 3 gives 3, while keyPairResult 0 gives whatever
            /// compareFields returns for the two field arrays.
            /// </summary>
            internal static int CompareCoreModelIPCDataStructural(IComparer comp, CoreModelIPCData @this, CoreModelIPCData obj, int keyPairResult, Unit unitVar) =>
                keyPairResult > 0 ? keyPairResult : compareFields(modelFieldsAfterId(@this), modelFieldsAfterId(obj), comp);

            /// <summary>
            /// The fields' hash times 31 plus the id's structural hash under the same comparer, so
            /// fields and id don't add symmetrically.
            /// </summary>
            internal static int HashCoreModelIPCData(IEqualityComparer comp, CoreModelIPCData @this, Unit unitVar) =>
                hashFields(modelFieldsAfterId(@this), comp) * 31 + ((IStructuralEquatable)@this._id).GetHashCode(comp);

            /// <summary>
            /// The id is checked first and short-circuits; the remaining fields use F#'s ER
            /// comparer.
            /// </summary>
            internal static bool EqualsCoreModelIPCData(CoreModelIPCData @this, CoreModelIPCData obj, Unit unitVar) =>
                @this._id.Equals(obj._id) && equalFields(modelFieldsAfterId(@this), modelFieldsAfterId(obj), GenericEqualityERComparer);

            /// <summary>
            /// Compares only the fields after the id, using the caller's comparer; the id is not
            /// part of this check.
            /// </summary>
            internal static bool EqualsCoreModelIPCDataStructural(CoreModelIPCData @this, CoreModelIPCData obj, IEqualityComparer comp, Unit unitVar) =>
                equalFields(modelFieldsAfterId(@this), modelFieldsAfterId(obj), comp);

            /// <summary>The part of a peer that crosses the process boundary.</summary>
            public static PeerIPC peerToIPC(Peer peer) => new PeerIPC(peer.Id, peer.Config, peer.Permissions, peer.ConnectionStatus);

            /// <summary>A peer rebuilt on the other side: its API through peerProxy, with no connection or channels.</summary>
            public static Peer ipcToPeer(FSharpFunc<PeerId, IPeerAPI> peerProxy, PeerIPC peer) =>
                new Peer(peer.Id, peer.ConnectionStatus, peer.Config, null, null, peerProxy.Invoke(peer.Id), peer.Permissions, new AuxConnection[0], new FSharpOption<WebRTC.VirtualDataChannelManager>[0]);

            public abstract partial class IPCServerMessage
            {
                /// <summary>
                /// Tag 1: a core-model snapshot paired with a core message.
                /// </summary>
                public class Events : IPCServerMessage
                {
                    internal readonly CoreModelIPCData item1;

                    internal readonly CoreMsg item2;

                    internal Events(CoreModelIPCData item1, CoreMsg item2) : base(1)
                    {
                        this.item1 = item1;
                        this.item2 = item2;
                    }

                    public CoreModelIPCData Item1 => item1;

                    public CoreMsg Item2 => item2;
                }

                /// <summary>
                /// Tag 2: a call finished; callBackId pairs it with its request and res carries the
                /// result as a string.
                /// </summary>
                public class FuncSuccess : IPCServerMessage
                {
                    internal readonly Guid callBackId;

                    internal readonly string res;

                    internal FuncSuccess(Guid callBackId, string res) : base(2)
                    {
                        this.callBackId = callBackId;
                        this.res = res;
                    }

                    public Guid _callBackId => callBackId;

                    public string _res => res;
                }

                /// <summary>
                /// Tag 3: a call whose result is a stream, named by streamId rather than sent
                /// inline.
                /// </summary>
                public class FuncSuccessStream : IPCServerMessage
                {
                    internal readonly Guid callBackId;

                    internal readonly Guid streamId;

                    internal FuncSuccessStream(Guid callBackId, Guid streamId) : base(3)
                    {
                        this.callBackId = callBackId;
                        this.streamId = streamId;
                    }

                    public Guid _callBackId => callBackId;

                    public Guid _streamId => streamId;
                }

                /// <summary>
                /// Tag 4: a call failed; err carries the message for callBackId.
                /// </summary>
                public class FuncError : IPCServerMessage
                {
                    internal readonly Guid callBackId;

                    internal readonly string err;

                    internal FuncError(Guid callBackId, string err) : base(4)
                    {
                        this.callBackId = callBackId;
                        this.err = err;
                    }

                    public Guid _callBackId => callBackId;

                    public string _err => err;
                }

                /// <summary>
                /// Debugger view of an InitialModel message, showing only its model data as Item.
                /// </summary>
                internal class InitialModelDebugView
                {
                    internal InitialModel _obj;

                    public InitialModelDebugView(InitialModel obj) => _obj = obj;

                    public CoreModelIPCData Item => _obj.item;
                }
            }
        }
    }
}
