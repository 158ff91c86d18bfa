/*
 * Defines serializable, immutable-by-construction snapshots of core state built from F# maps, sets
 * and options, plus a tagged union of server messages. PeerIPC holds one peer's id, optional
 * config, permission Guid set and connection status, and CoreModelIPCData bundles the identity key
 * pair, a string-keyed map of PeerIPC values, pending connections, login token, devices, path and
 * share maps and flags. The FSharpFunc subclasses convert Peer to PeerIPC through peerToIPC and
 * back through ipcToPeer; the reverse direction needs a function that yields an IPeerAPI for each
 * PeerId. IPCServerMessage cases are told apart by the integer Tag fixed at construction. Both
 * record types implement value equality, hashing and ordering by comparing their fields in
 * declared order.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Shared;
using Shared.Client;
using static WelsaRen.WebRTC;


namespace WelsaRen
{
    public static partial class CoreTypes
    {
        public static partial class IPCTypes
        {
            /// <summary>
            /// Record for one peer; the shown code assigns its fields only in the constructor and
            /// exposes them through read-only properties, so equality and hash results stay stable
            /// after construction.
            /// </summary>
            [Serializable]
            [CompilationMapping(SourceConstructFlags.ObjectType)]
            public sealed class PeerIPC : IEquatable<PeerIPC>, IStructuralEquatable, IComparable<PeerIPC>, IComparable, IStructuralComparable
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal PeerId _id;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal FSharpOption<PeerConfig> _config;

                /// <summary>
                /// Permissions are a set of Guids, so duplicates collapse and equality and hashing
                /// treat two sets with the same members as the same.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal FSharpSet<Guid> _permissions;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal ConnectionStatus _connectionStatus;

                /// <summary>
                /// Field indices 0 to 3 record the declared field order, which F# reflection and %A
                /// printing read.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 0)]
                public PeerId Id => _id;

                [CompilationMapping(SourceConstructFlags.Field, 1)]
                public FSharpOption<PeerConfig> Config => _config;

                [CompilationMapping(SourceConstructFlags.Field, 2)]
                public FSharpSet<Guid> Permissions => _permissions;

                [CompilationMapping(SourceConstructFlags.Field, 3)]
                public ConnectionStatus ConnectionStatus => _connectionStatus;

                /// <summary>
                /// Arguments are stored as given; no null or range checks are made here.
                /// </summary>
                public PeerIPC(PeerId id, FSharpOption<PeerConfig> config, FSharpSet<Guid> permissions, ConnectionStatus connectionStatus)
                {
                    _id = id;
                    _config = config;
                    _permissions = permissions;
                    _connectionStatus = connectionStatus;
                }

                public override string ToString()
                {
                    // The "%+A" format prints the record through F# structured formatting with
                    // field names shown.
                    return ExtraTopLevelOperators.PrintFormatToString(new Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<PeerIPC, string>, Unit, string, string, PeerIPC>("%+A")).Invoke(this);
                }

                public int CompareTo(PeerIPC obj)
                {
                    if (this != null)
                    {
                        // Ordering is delegated to ComparePeerIPC with this and obj as they are.
                        return ComparePeerIPC(this, obj, null);
                    }
                    if (obj != null)
                    {
                        return -1;
                    }
                    return 0;
                }

                public int CompareTo(object obj)
                {
                    // The cast throws InvalidCastException when obj is some other type, while a
                    // null obj passes through as a null PeerIPC.
                    return CompareTo((PeerIPC)obj);
                }

                public int CompareTo(object obj, IComparer comp)
                {
                    PeerIPC peerIPC = (PeerIPC)obj;
                    if (this != null)
                    {
                        // Both the typed and the untyped argument go to ComparePeerIPCStructural
                        // together with comp, so the caller's comparer is used for the nested
                        // fields.
                        return ComparePeerIPCStructural(comp, this, obj, peerIPC, null);
                    }
                    if ((PeerIPC)obj != null)
                    {
                        return -1;
                    }
                    return 0;
                }

                public int GetHashCode(IEqualityComparer comp)
                {
                    if (this != null)
                    {
                        int num = 0;
                        // Fields are folded in reverse declaration order; each step adds the
                        // field's hash to the accumulator shifted left 6 and right 2, plus a fixed
                        // constant. For example, starting from num 0 with a status whose int value
                        // is 2, the first step gives the constant plus 2.
                        num = -1640531527 + ((int)_connectionStatus + (num << 6) + (num >> 2));
                        // The set and option are hashed through comp, so the caller's equality
                        // comparer reaches their elements and the hash agrees with Equals(object,
                        // IEqualityComparer).
                        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _permissions) + (num << 6) + (num >> 2));
                        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _config) + (num << 6) + (num >> 2));
                        // The id is hashed last through its own comparer-aware GetHashCode.
                        num = -1640531527 + (_id.GetHashCode(comp) + (num << 6) + (num >> 2));
                        return num;
                    }
                    return 0;
                }

                public sealed override int GetHashCode()
                {
                    // Routing through GenericEqualityComparer gives the plain hash the same value
                    // as the structural path with that comparer.
                    return ((IStructuralEquatable)this).GetHashCode(LanguagePrimitives.GenericEqualityComparer);
                }

                public bool Equals(object obj, IEqualityComparer comp)
                {
                    if (this != null)
                    {
                        // A null obj or one of another type fails the as-cast and yields false
                        // rather than throwing.
                        PeerIPC peerIPC = obj as PeerIPC;
                        if (peerIPC != null)
                        {
                            PeerId peerId = _id;
                            PeerId peerId2 = peerIPC._id;
                            // Fields are checked in order id, config, permissions, status, and the
                            // first mismatch returns false without examining the rest.
                            if (peerId.Equals((object)peerId2, comp))
                            {
                                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, _config, peerIPC._config))
                                {
                                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, _permissions, peerIPC._permissions))
                                    {
                                        return _connectionStatus == peerIPC._connectionStatus;
                                    }
                                    return false;
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    // Only reached when this is null; then two nulls count as equal.
                    return obj == null;
                }

                public bool Equals(PeerIPC obj)
                {
                    if (this != null)
                    {
                        if (obj != null)
                        {
                            // This typed overload compares fields with the F# generic equality
                            // intrinsics and no caller comparer, in the same order as the
                            // structural overload.
                            if (_id.Equals(obj._id))
                            {
                                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_config, obj._config))
                                {
                                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_permissions, obj._permissions))
                                    {
                                        return _connectionStatus == obj._connectionStatus;
                                    }
                                    return false;
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return obj == null;
                }

                public sealed override bool Equals(object obj)
                {
                    // Unlike CompareTo(object), a foreign type or null here gives false instead of
                    // an exception.
                    PeerIPC peerIPC = obj as PeerIPC;
                    if (peerIPC != null)
                    {
                        return Equals(peerIPC);
                    }
                    return false;
                }
            }
            
            /// <summary>
            /// Snapshot of the core model in record form; the shown code assigns its fields only in
            /// the constructor and exposes them read-only.
            /// </summary>
            [Serializable]
            [CompilationMapping(SourceConstructFlags.ObjectType)]
            public sealed class CoreModelIPCData : IEquatable<CoreModelIPCData>, IStructuralEquatable, IComparable<CoreModelIPCData>, IComparable, IStructuralComparable
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal KeyPair _id;

                /// <summary>
                /// Peers are keyed by string rather than by PeerId, which is why the map conversion
                /// functions below take a string key.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal FSharpMap<string, PeerIPC> _peers;

                /// <summary>
                /// Each pending connection Guid maps to a DateTime.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal FSharpMap<Guid, DateTime> _pendingConnections;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal FSharpOption<TokenResult> _loginToken;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal string _displayName;

                /// <summary>
                /// An option of bool has three states: None, Some true and Some false.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal FSharpOption<bool> _apiVersionCompatible;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal FSharpMap<Guid, Device> _devices;

                /// <summary>
                /// The two mapping maps key in opposite directions: Guid to string here and string
                /// to Guid in _mappedShares.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal FSharpMap<Guid, string> _mappedPaths;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal FSharpMap<string, Guid> _mappedShares;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal bool _idReceived;

                [CompilationMapping(SourceConstructFlags.Field, 0)]
                public KeyPair Id => _id;

                [CompilationMapping(SourceConstructFlags.Field, 1)]
                public FSharpMap<string, PeerIPC> Peers => _peers;

                [CompilationMapping(SourceConstructFlags.Field, 2)]
                public FSharpMap<Guid, DateTime> PendingConnections => _pendingConnections;

                [CompilationMapping(SourceConstructFlags.Field, 3)]
                public FSharpOption<TokenResult> LoginToken => _loginToken;

                [CompilationMapping(SourceConstructFlags.Field, 4)]
                public string DisplayName => _displayName;

                [CompilationMapping(SourceConstructFlags.Field, 5)]
                public FSharpOption<bool> ApiVersionCompatible => _apiVersionCompatible;

                [CompilationMapping(SourceConstructFlags.Field, 6)]
                public FSharpMap<Guid, Device> Devices => _devices;

                [CompilationMapping(SourceConstructFlags.Field, 7)]
                public FSharpMap<Guid, string> MappedPaths => _mappedPaths;

                [CompilationMapping(SourceConstructFlags.Field, 8)]
                public FSharpMap<string, Guid> MappedShares => _mappedShares;

                [CompilationMapping(SourceConstructFlags.Field, 9)]
                public bool IdReceived => _idReceived;

                /// <summary>
                /// All ten values are stored as given with no validation; a null displayName is
                /// kept as null.
                /// </summary>
                public CoreModelIPCData(KeyPair id, FSharpMap<string, PeerIPC> peers, FSharpMap<Guid, DateTime> pendingConnections, FSharpOption<TokenResult> loginToken, string displayName, FSharpOption<bool> apiVersionCompatible, FSharpMap<Guid, Device> devices, FSharpMap<Guid, string> mappedPaths, FSharpMap<string, Guid> mappedShares, bool idReceived)
                {
                    _id = id;
                    _peers = peers;
                    _pendingConnections = pendingConnections;
                    _loginToken = loginToken;
                    _displayName = displayName;
                    _apiVersionCompatible = apiVersionCompatible;
                    _devices = devices;
                    _mappedPaths = mappedPaths;
                    _mappedShares = mappedShares;
                    _idReceived = idReceived;
                }

                public override string ToString()
                {
                    // Prints the whole record, nested maps included, through the "%+A" format.
                    return ExtraTopLevelOperators.PrintFormatToString(new Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<CoreModelIPCData, string>, Unit, string, string, CoreModelIPCData>("%+A")).Invoke(this);
                }

                public int CompareTo(CoreModelIPCData obj)
                {
                    if (this != null)
                    {
                        if (obj != null)
                        {
                            int num;
                            // This overload compares the key pair with
                            // LanguagePrimitives.GenericComparer, whereas the IComparer overload
                            // uses the caller's comp.
                            IComparer genericComparer = LanguagePrimitives.GenericComparer;
                            KeyPair keyPair = _id;
                            KeyPair keyPair2 = obj._id;
                            num = ((IStructuralComparable)keyPair).CompareTo((object)keyPair2, genericComparer);
                            // A negative key comparison is final; zero or positive is handed with
                            // num to CompareCoreModelIPCData, which decides the result from there.
                            if (num < 0)
                            {
                                return num;
                            }
                            return CompareCoreModelIPCData(this, obj, num, null);
                        }
                        // A non-null instance compared with null returns 1, so null sorts first.
                        return 1;
                    }
                    if (obj != null)
                    {
                        return -1;
                    }
                    return 0;
                }

                public int CompareTo(object obj)
                {
                    return CompareTo((CoreModelIPCData)obj);
                }

                public int CompareTo(object obj, IComparer comp)
                {
                    // The cast throws InvalidCastException for a foreign type; null goes on to the
                    // null checks.
                    CoreModelIPCData coreModelIPCData = (CoreModelIPCData)obj;
                    if (this != null)
                    {
                        if ((CoreModelIPCData)obj != null)
                        {
                            int num;
                            KeyPair keyPair = _id;
                            KeyPair keyPair2 = coreModelIPCData._id;
                            num = ((IStructuralComparable)keyPair).CompareTo((object)keyPair2, comp);
                            if (num < 0)
                            {
                                return num;
                            }
                            // The comparer and the key result both go to the structural helper, so
                            // the remaining fields are compared with the same comp.
                            return CompareCoreModelIPCDataStructural(comp, this, coreModelIPCData, num, null);
                        }
                        return 1;
                    }
                    if ((CoreModelIPCData)obj != null)
                    {
                        return -1;
                    }
                    return 0;
                }

                public int GetHashCode(IEqualityComparer comp)
                {
                    if (this != null)
                    {
                        // Hashing of all fields is delegated to HashCoreModelIPCData with the
                        // caller's comparer.
                        return HashCoreModelIPCData(comp, this, null);
                    }
                    return 0;
                }

                public sealed override int GetHashCode()
                {
                    // Uses GenericEqualityComparer so this hash matches the comparer-based path.
                    return ((IStructuralEquatable)this).GetHashCode(LanguagePrimitives.GenericEqualityComparer);
                }

                public bool Equals(object obj, IEqualityComparer comp)
                {
                    if (this != null)
                    {
                        CoreModelIPCData coreModelIPCData = obj as CoreModelIPCData;
                        if (coreModelIPCData != null)
                        {
                            KeyPair keyPair = _id;
                            KeyPair keyPair2 = coreModelIPCData._id;
                            // The key pair is compared first; only when it matches does
                            // EqualsCoreModelIPCDataStructural check the remaining fields.
                            if (((IStructuralEquatable)keyPair).Equals((object)keyPair2, comp))
                            {
                                return EqualsCoreModelIPCDataStructural(this, coreModelIPCData, comp, null);
                            }
                            return false;
                        }
                        return false;
                    }
                    return obj == null;
                }

                public bool Equals(CoreModelIPCData obj)
                {
                    if (this != null)
                    {
                        if (obj != null)
                        {
                            // Field comparison is delegated to EqualsCoreModelIPCData once both
                            // sides are known to be non-null.
                            return EqualsCoreModelIPCData(this, obj, null);
                        }
                        return false;
                    }
                    return obj == null;
                }

                public sealed override bool Equals(object obj)
                {
                    // A null or foreign obj yields false rather than throwing.
                    CoreModelIPCData coreModelIPCData = obj as CoreModelIPCData;
                    if (coreModelIPCData != null)
                    {
                        return Equals(coreModelIPCData);
                    }
                    return false;
                }
            }

            /// <summary>
            /// Function object wrapping peerToIPC so it can be passed where an F# function from
            /// Peer to PeerIPC is expected.
            /// </summary>
            [Serializable]
            internal sealed class PeerToIpc : FSharpFunc<Peer, PeerIPC>
            {
                /// <summary>
                /// Holds no state, so one shared instance serves every caller.
                /// </summary>
                internal static readonly PeerToIpc Instance = new PeerToIpc();

                [DebuggerNonUserCode]
                internal PeerToIpc()
                {
                }

                public override PeerIPC Invoke(Peer peer)
                {
                    // Conversion is done entirely by peerToIPC.
                    return peerToIPC(peer);
                }
            }

            /// <summary>
            /// Has the curried key-then-value shape that Map.map takes: the key is accepted and
            /// ignored, and the returned function converts the value.
            /// </summary>
            [Serializable]
            internal sealed class PeerMapToIpc : FSharpFunc<string, FSharpFunc<Peer, PeerIPC>>
            {
                internal static readonly PeerMapToIpc Instance = new PeerMapToIpc();

                [DebuggerNonUserCode]
                internal PeerMapToIpc()
                {
                }

                public override FSharpFunc<Peer, PeerIPC> Invoke(string key)
                {
                    // Every key gets the same shared PeerToIpc instance, so the conversion never
                    // depends on the map key.
                    return PeerToIpc.Instance;
                }
            }

            /// <summary>
            /// Rebuilding a Peer needs a way to get an IPeerAPI for its PeerId, so that function is
            /// captured at construction and passed on each call.
            /// </summary>
            [Serializable]
            internal sealed class IpcToPeer : FSharpFunc<PeerIPC, Peer>
            {
                public FSharpFunc<PeerId, IPeerAPI> peerProxy;

                [DebuggerNonUserCode]
                internal IpcToPeer(FSharpFunc<PeerId, IPeerAPI> peerProxy)
                {
                    this.peerProxy = peerProxy;
                }

                public override Peer Invoke(PeerIPC peer)
                {
                    // Both the captured proxy function and the record go to ipcToPeer, which
                    // builds the Peer.
                    return ipcToPeer(peerProxy, peer);
                }
            }

            /// <summary>
            /// Curried key-then-value counterpart of IpcToPeer for string-keyed maps; it ignores
            /// the key.
            /// </summary>
            [Serializable]
            internal sealed class IpcMapToPeer : FSharpFunc<string, FSharpFunc<PeerIPC, Peer>>
            {
                public FSharpFunc<PeerId, IPeerAPI> peerProxy;

                [DebuggerNonUserCode]
                internal IpcMapToPeer(FSharpFunc<PeerId, IPeerAPI> peerProxy)
                {
                    this.peerProxy = peerProxy;
                }

                public override FSharpFunc<PeerIPC, Peer> Invoke(string key)
                {
                    // A new IpcToPeer is allocated per key, and every one of them shares the same
                    // peerProxy reference.
                    return new IpcToPeer(peerProxy);
                }
            }
            
            [Serializable]
            [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [CompilationMapping(SourceConstructFlags.SumType)]
            public abstract partial class IPCServerMessage
            {
                /// <summary>
                /// Case discriminator set once by the constructor; Tag and the Is properties read
                /// it, with values 0 to 4 for InitialModel, Events, FuncSuccess, FuncSuccessStream
                /// and FuncError.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int _tag;

                [DebuggerNonUserCode]
                internal IPCServerMessage(int _tag)
                {
                    this._tag = _tag;
                }

                /// <summary>
                /// Factory for case 0, which carries a full CoreModelIPCData snapshot.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
                public static IPCServerMessage NewInitialModel(CoreModelIPCData item)
                {
                    return new InitialModel(item);
                }

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                [DebuggerNonUserCode]
                public bool IsInitialModel => Tag == 0;

                /// <summary>
                /// Case 1 pairs a model snapshot with a CoreMsg.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
                public static IPCServerMessage NewEvents(CoreModelIPCData item1, CoreMsg item2)
                {
                    return new Events(item1, item2);
                }

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                [DebuggerNonUserCode]
                public bool IsEvents => Tag == 1;

                /// <summary>
                /// Case 2 carries a callback Guid with a string result.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
                public static IPCServerMessage NewFuncSuccess(Guid _callBackId, string _res)
                {
                    return new FuncSuccess(_callBackId, _res);
                }

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                [DebuggerNonUserCode]
                public bool IsFuncSuccess => Tag == 2;

                /// <summary>
                /// Case 3 carries a stream Guid alongside the callback Guid instead of an inline
                /// result.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
                public static IPCServerMessage NewFuncSuccessStream(Guid _callBackId, Guid _streamId)
                {
                    return new FuncSuccessStream(_callBackId, _streamId);
                }

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                [DebuggerNonUserCode]
                public bool IsFuncSuccessStream => Tag == 3;

                /// <summary>
                /// Case 4 carries a callback Guid with an error string.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
                public static IPCServerMessage NewFuncError(Guid _callBackId, string _err)
                {
                    return new FuncError(_callBackId, _err);
                }

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                [DebuggerNonUserCode]
                public bool IsFuncError => Tag == 4;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                [DebuggerNonUserCode]
                public int Tag => _tag;

                [CompilerGenerated]
                [DebuggerNonUserCode]
                internal object __DebugDisplay()
                {
                    // The debugger display uses the "%+0.8A" format, which is separate from the
                    // "%+A" that ToString uses.
                    return ExtraTopLevelOperators.PrintFormatToString(new Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<IPCServerMessage, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
                }

                public override string ToString()
                {
                    return ExtraTopLevelOperators.PrintFormatToString(new Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<IPCServerMessage, string>, Unit, string, string, IPCServerMessage>("%+A")).Invoke(this);
                }

                /// <summary>
                /// Case class for tag 0; it passes 0 to the base constructor and exposes its
                /// snapshot through Item.
                /// </summary>
                [Serializable]
                [CompilerGenerated]
                [DebuggerTypeProxy(typeof(InitialModelDebugView))]
                [DebuggerDisplay("{__DebugDisplay(),nq}")]
                public class InitialModel : IPCServerMessage
                {
                    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                    internal readonly CoreModelIPCData item;

                    [DebuggerNonUserCode]
                    internal InitialModel(CoreModelIPCData item)
                        : base(0)
                    {
                        // The snapshot is stored as given; a null item is not rejected.
                        this.item = item;
                    }

                    [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                    [DebuggerNonUserCode]
                    public CoreModelIPCData Item => item;
                }
            }
        }
    }
}
