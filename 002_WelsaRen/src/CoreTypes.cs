/*
 * Defines immutable value types for a WebRTC-based peer setup: connection records, a two-case
 * download kind, and a file transfer request. Each type stores its constructor arguments in
 * readonly fields and exposes them through getters, with no validation. AuxConnection,
 * DownloadType and TransferRequest compare and hash structurally, field by field, through the F#
 * core library's generic equality and hashing helpers. TransferRequest's ordering and hash build
 * on DownloadType's tag-based CompareTo and GetHashCode. Peer groups a main connection with arrays
 * of AuxConnection records and optional virtual channel managers. Text output for all shown types
 * goes through F# "%+A" formatting.
 */
namespace WelsaRen {
  public static partial class CoreTypes {
    public sealed partial class MappedPermission : global::System.IEquatable<global::WelsaRen.CoreTypes.MappedPermission>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::WelsaRen.CoreTypes.MappedPermission>, global::System.IComparable, global::System.Collections.IStructuralComparable {
      /// <summary>
      /// Any object that is not a MappedPermission, including null, gives false. Otherwise the call
      /// goes to the typed Equals overload, which holds the actual field comparison.
      /// </summary>
      public sealed override bool Equals(object obj) {
        var casted = obj as global::WelsaRen.CoreTypes.MappedPermission;
        if (casted != null) {
          return this.Equals(casted);
        }
        return false;
      }
    }
    /// <summary>
    ///  AuxConnection A type that represents an auxiliary connection to a server.
    ///  Connection - The underlying connection object to the server.
    ///  DataChannel - The data channel that is used for communication with the server.
    ///  VirtualDataChannel - The virtual data channel that is used for multiplexed communication with the server.
    ///  ConnectionStatus - The status of the connection to the server.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed partial class AuxConnection : global::System.IEquatable<global::WelsaRen.CoreTypes.AuxConnection>, global::System.Collections.IStructuralEquatable {
      /// <summary>
      /// The peer connection this auxiliary link runs over. It is not optional, unlike the two
      /// channel fields below.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly global::WelsaRen.WebRTC.IRTCPeerConnection _connection;

      /// <summary>
      /// Main data channel for this link. FSharpOption lets it be absent, for example before a
      /// channel has been opened.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly Microsoft.FSharp.Core.FSharpOption<global::WelsaRen.WebRTC.RTCDataChannelBase> _dataChannel;

      /// <summary>
      /// Optional channel for multiplexed traffic, held apart from the plain data channel so either
      /// can be absent on its own.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly Microsoft.FSharp.Core.FSharpOption<global::WelsaRen.WebRTC.RTCDataChannelBase> _virtualDataChannel;

      /// <summary>
      /// Status held in this record. A changed status needs a new AuxConnection, because the field
      /// is readonly.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly global::WelsaRen.CoreTypes.ConnectionStatus _connectionStatus;

      /// <summary>
      /// The CompilationMapping index gives this getter's position in record field order (0 here, 1
      /// to 3 below). F# reflection and printing rely on that order.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
      public global::WelsaRen.WebRTC.IRTCPeerConnection Connection {
        get {
          return this._connection;
        }
      }

      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
      public Microsoft.FSharp.Core.FSharpOption<global::WelsaRen.WebRTC.RTCDataChannelBase> DataChannel {
        get {
          return this._dataChannel;
        }
      }

      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
      public Microsoft.FSharp.Core.FSharpOption<global::WelsaRen.WebRTC.RTCDataChannelBase> VirtualDataChannel {
        get {
          return this._virtualDataChannel;
        }
      }

      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
      public global::WelsaRen.CoreTypes.ConnectionStatus ConnectionStatus {
        get {
          return this._connectionStatus;
        }
      }

      /// <summary>
      /// Stores all four arguments as given. Nothing is checked for null, and the option arguments
      /// can be None.
      /// </summary>
      public AuxConnection(global::WelsaRen.WebRTC.IRTCPeerConnection connection, Microsoft.FSharp.Core.FSharpOption<global::WelsaRen.WebRTC.RTCDataChannelBase> dataChannel, Microsoft.FSharp.Core.FSharpOption<global::WelsaRen.WebRTC.RTCDataChannelBase> virtualDataChannel, global::WelsaRen.CoreTypes.ConnectionStatus connectionStatus) {
        this._connection = connection;
        this._dataChannel = dataChannel;
        this._virtualDataChannel = virtualDataChannel;
        this._connectionStatus = connectionStatus;
      }

      /// <summary>
      /// "%+A" prints the record with its field names. It walks into the nested connection and
      /// channel objects, so the output depends on how those types print.
      /// </summary>
      public override string ToString() {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::WelsaRen.CoreTypes.AuxConnection, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::WelsaRen.CoreTypes.AuxConnection, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::WelsaRen.CoreTypes.AuxConnection>("%+A")).Invoke(this);
      }
      /// <summary>
      /// Mixes the fields in reverse declaration order: status, virtual channel, data channel, then
      /// connection. Each step computes hash = -1640531527 + (fieldHash + (hash &lt;&lt; 6) + (hash
      /// &gt;&gt; 2)) with wrapping int arithmetic. Example: starting from 0 with a status whose
      /// int value is 1, both shifts give 0, so the first step yields -1640531526. The shifts make
      /// the result depend on field order, so swapping two field values usually changes the hash.
      /// The comparer is passed down to the three reference fields.
      /// </summary>
      public int GetHashCode(global::System.Collections.IEqualityComparer comp) {
        if ((this != null)) {
          int hash = 0;
          // The status is cast to int and added directly, without a hash call.
          hash = -1640531527 + ((int)this._connectionStatus + ((hash << 6) + (hash >> 2)));
          hash = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, this._virtualDataChannel) + ((hash << 6) + (hash >> 2)));
          hash = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, this._dataChannel) + ((hash << 6) + (hash >> 2)));
          hash = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, this._connection) + ((hash << 6) + (hash >> 2)));
          return hash;
        }
        else
          return 0;
      }
      /// <summary>
      /// Uses F#'s default generic equality comparer. This stays consistent with the comparer-free
      /// Equals below, so equal records give equal hashes in dictionaries and sets.
      /// </summary>
      public sealed override int GetHashCode() {
        return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
      }
      /// <summary>
      /// Tests the connection and both channels through the given comparer, stopping at the first
      /// mismatch, and tests the status last with ==. A non-AuxConnection argument gives false
      /// instead of throwing.
      /// </summary>
      public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) {
        if ((this != null)) {
          var casted = obj as global::WelsaRen.CoreTypes.AuxConnection;
          if (casted != null)
            if ((global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this._connection, casted._connection) && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this._dataChannel, casted._dataChannel) && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this._virtualDataChannel, casted._virtualDataChannel)))
              return ((this._connectionStatus) == (casted._connectionStatus));
            else
              return false;
          else
            return false;
        }
        else {
          // Reached only if the receiver is null, which can happen through a non-virtual call. Two
          // nulls count as equal.
          return (obj == null);
        }
      }
      /// <summary>
      /// Same field order as the comparer overload, but it uses F#'s equivalence-relation equality
      /// (GenericEqualityERIntrinsic) with no external comparer. A null argument gives false.
      /// </summary>
      public bool Equals(global::WelsaRen.CoreTypes.AuxConnection obj) {
        if ((this != null)) {
          if ((obj != null))
            if ((global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._connection, obj._connection) && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._dataChannel, obj._dataChannel) && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._virtualDataChannel, obj._virtualDataChannel)))
              return ((this._connectionStatus) == (obj._connectionStatus));
            else
              return false;
          else
            return false;
        }
        else {
          return (obj == null);
        }
      }
      /// <summary>
      /// Sealed override so that object.Equals and IEquatable agree. It casts with as and hands off
      /// to the typed overload, so foreign types give false.
      /// </summary>
      public sealed override bool Equals(object obj) {
        var casted = obj as global::WelsaRen.CoreTypes.AuxConnection;
        if (casted != null) {
          return this.Equals(casted);
        }
        return false;
      }
    }
    /// <summary>
    ///  Peer A type that represents a welsaren peer. That is a computer that is connected to the server.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed partial class Peer {
      /// <summary>
      /// Peer identifier from the Shared.Client namespace. It is stored as given and not checked
      /// here.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly global::Shared.Client.PeerId _id;

      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly global::WelsaRen.CoreTypes.ConnectionStatus _connectionStatus;

      /// <summary>
      /// Configuration for this peer, optional through FSharpOption so a Peer can exist before any
      /// config is known.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly Microsoft.FSharp.Core.FSharpOption<global::WelsaRen.WebRTC.PeerConfig> _config;

      /// <summary>
      /// Main peer connection. It is required, while the data channel next to it is optional.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly global::WelsaRen.WebRTC.IRTCPeerConnection _connection;

      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly Microsoft.FSharp.Core.FSharpOption<global::WelsaRen.WebRTC.RTCDataChannelBase> _dataChannel;

      /// <summary>
      /// Peer API object held by the record. This file never calls it.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly global::WelsaRen.CoreTypes.IPeerAPI _api;

      /// <summary>
      /// Permission identifiers as an immutable F# set of Guids, so duplicates collapse and
      /// membership tests need no locking.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly Microsoft.FSharp.Collections.FSharpSet<global::System.Guid> _permissions;

      /// <summary>
      /// The readonly modifier only stops the field from being repointed; the array's elements can
      /// still be overwritten. The constructor stores the caller's array reference, so any element
      /// changes the caller makes are visible here.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly global::WelsaRen.CoreTypes.AuxConnection[] _auxConnections;

      /// <summary>
      /// One optional manager per slot. A None entry means that slot has no virtual channel
      /// manager. Like AuxConnections, this array is held by reference.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly Microsoft.FSharp.Core.FSharpOption<global::WelsaRen.WebRTC.VirtualDataChannelManager>[] _virtualDataChannelManagers;

      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
      public global::Shared.Client.PeerId Id {
        get {
          return this._id;
        }
      }

      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
      public global::WelsaRen.CoreTypes.ConnectionStatus ConnectionStatus {
        get {
          return this._connectionStatus;
        }
      }

      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
      public Microsoft.FSharp.Core.FSharpOption<global::WelsaRen.WebRTC.PeerConfig> Config {
        get {
          return this._config;
        }
      }

      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
      public global::WelsaRen.WebRTC.IRTCPeerConnection Connection {
        get {
          return this._connection;
        }
      }

      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
      public Microsoft.FSharp.Core.FSharpOption<global::WelsaRen.WebRTC.RTCDataChannelBase> DataChannel {
        get {
          return this._dataChannel;
        }
      }

      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
      public global::WelsaRen.CoreTypes.IPeerAPI Api {
        get {
          return this._api;
        }
      }

      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 6)]
      public Microsoft.FSharp.Collections.FSharpSet<global::System.Guid> Permissions {
        get {
          return this._permissions;
        }
      }

      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 7)]
      public global::WelsaRen.CoreTypes.AuxConnection[] AuxConnections {
        get {
          return this._auxConnections;
        }
      }

      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 8)]
      public Microsoft.FSharp.Core.FSharpOption<global::WelsaRen.WebRTC.VirtualDataChannelManager>[] VirtualDataChannelManagers {
        get {
          return this._virtualDataChannelManagers;
        }
      }

      /// <summary>
      /// Plain field-by-field assignment with no checks. Both arrays and the permission set are
      /// kept as references to the arguments, not copies.
      /// </summary>
      public Peer(global::Shared.Client.PeerId id, global::WelsaRen.CoreTypes.ConnectionStatus connectionStatus, Microsoft.FSharp.Core.FSharpOption<global::WelsaRen.WebRTC.PeerConfig> config, global::WelsaRen.WebRTC.IRTCPeerConnection connection, Microsoft.FSharp.Core.FSharpOption<global::WelsaRen.WebRTC.RTCDataChannelBase> dataChannel, global::WelsaRen.CoreTypes.IPeerAPI api, Microsoft.FSharp.Collections.FSharpSet<global::System.Guid> permissions, global::WelsaRen.CoreTypes.AuxConnection[] auxConnections, Microsoft.FSharp.Core.FSharpOption<global::WelsaRen.WebRTC.VirtualDataChannelManager>[] virtualDataChannelManagers) {
        this._id = id;
        this._connectionStatus = connectionStatus;
        this._config = config;
        this._connection = connection;
        this._dataChannel = dataChannel;
        this._api = api;
        this._permissions = permissions;
        this._auxConnections = auxConnections;
        this._virtualDataChannelManagers = virtualDataChannelManagers;
      }

      /// <summary>
      /// "%+A" prints every field by name, including both arrays and their elements, so output size
      /// grows with the number of auxiliary connections.
      /// </summary>
      public override string ToString() {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::WelsaRen.CoreTypes.Peer, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::WelsaRen.CoreTypes.Peer, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::WelsaRen.CoreTypes.Peer>("%+A")).Invoke(this);
      }
    }
    /// <summary>The different possible data that can be sent in a `Transfer`.</summary>
    [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
    [global::Microsoft.FSharp.Core.RequireQualifiedAccess]
    public sealed partial class DownloadType : global::System.IEquatable<global::WelsaRen.CoreTypes.DownloadType>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::WelsaRen.CoreTypes.DownloadType>, global::System.IComparable, global::System.Collections.IStructuralComparable {
      /// <summary>
      /// Case tag: 0 means String and 1 means Binary. Equality, ordering and hashing below read
      /// only this integer.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly int _tag;

      /// <summary>
      /// Neither case carries data, so each case is a single shared instance built once, and the
      /// String and Binary getters return it. Equality still compares tags rather than references.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly global::WelsaRen.CoreTypes.DownloadType _unique_String = new global::WelsaRen.CoreTypes.DownloadType(0);

      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly global::WelsaRen.CoreTypes.DownloadType _unique_Binary = new global::WelsaRen.CoreTypes.DownloadType(1);

      /// <summary>
      /// The constructor is internal, so outside callers can only get the two shared instances.
      /// Code in the same assembly could still build other tag values.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal DownloadType(int _tag) {
        this._tag = _tag;
      }

      /// <summary>
      /// Returns the shared String instance, which has tag 0.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public static global::WelsaRen.CoreTypes.DownloadType String {
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
        get {
          return global::WelsaRen.CoreTypes.DownloadType._unique_String;
        }
      }

      /// <summary>
      /// Tests the tag rather than the reference, so it is true for any DownloadType whose tag is
      /// 0.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsString {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          return (this.Tag == 0);
        }
      }

      /// <summary>
      /// Returns the shared Binary instance, which has tag 1.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public static global::WelsaRen.CoreTypes.DownloadType Binary {
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
        get {
          return global::WelsaRen.CoreTypes.DownloadType._unique_Binary;
        }
      }

      /// <summary>
      /// True only when the tag is 1.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsBinary {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          return (this.Tag == 1);
        }
      }

      /// <summary>
      /// Public view of the case number. Callers can switch on it: 0 for String, 1 for Binary.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public int Tag {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          return this._tag;
        }
      }

      /// <summary>
      /// Called by the DebuggerDisplay attribute on this class. The "%+0.8A" format limits how deep
      /// the printout nests, which keeps debugger tooltips short.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Runtime.CompilerServices.SpecialName]
      internal object __DebugDisplay() {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::WelsaRen.CoreTypes.DownloadType, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::WelsaRen.CoreTypes.DownloadType, string>, global::Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
      }
      public override string ToString() {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::WelsaRen.CoreTypes.DownloadType, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::WelsaRen.CoreTypes.DownloadType, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::WelsaRen.CoreTypes.DownloadType>("%+A")).Invoke(this);
      }
      /// <summary>
      /// Orders by tag, so String (0) sorts before Binary (1). For String against Binary, tag1 -
      /// tag2 = 0 - 1 = -1. Tags stay small, so the subtraction cannot overflow. A null argument
      /// sorts below any instance, so the result is 1.
      /// </summary>
      public int CompareTo(global::WelsaRen.CoreTypes.DownloadType obj) {
        if ((this != null)) {
          if ((obj != null)) {
            int tag1 = this._tag;
            int tag2 = obj._tag;
            if ((tag1 == tag2)) {
              return 0;
            }
            else {
              return (tag1) - (tag2);
            }
          }
          else
            return 1;
        }
        else {
          // Reached only if the receiver is null: two nulls compare as 0, and a null receiver
          // sorts below a real instance.
          return (obj == null) ? 0 : -1;
        }
      }
      /// <summary>
      /// Does a hard cast, so any argument that is not a DownloadType throws InvalidCastException
      /// rather than returning a value.
      /// </summary>
      public int CompareTo(object obj) {
        return this.CompareTo((global::WelsaRen.CoreTypes.DownloadType)obj);
      }
      /// <summary>
      /// The cast happens before the null checks, so a wrong argument type throws right away.
      /// Ordering is by tag, the same as the typed overload.
      /// </summary>
      public int CompareTo(object obj, global::System.Collections.IComparer comp) {
        var objTyped = ((global::WelsaRen.CoreTypes.DownloadType)obj);
        if ((this != null)) {
          if ((((global::WelsaRen.CoreTypes.DownloadType)obj) != null)) {
            int tag1 = this._tag;
            int tag2 = objTyped._tag;
            if ((tag1 == tag2)) {
              return 0;
            }
            else {
              return (tag1) - (tag2);
            }
          }
          else
            return 1;
        }
        else {
          return (((global::WelsaRen.CoreTypes.DownloadType)obj) == null) ? 0 : -1;
        }
      }
      /// <summary>
      /// The hash is the tag itself, so String hashes to 0 and Binary to 1.
      /// </summary>
      public int GetHashCode(global::System.Collections.IEqualityComparer comp) {
        if ((this != null))
          return _tag;
        else
          return 0;
      }
      public sealed override int GetHashCode() {
        return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
      }
      /// <summary>
      /// Two values are equal exactly when their tags match. Null, or an object of another type,
      /// gives false.
      /// </summary>
      public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) {
        if ((this != null)) {
          var casted = obj as global::WelsaRen.CoreTypes.DownloadType;
          if (casted != null)
            return ((this._tag) == (casted._tag));
          else
            return false;
        }
        else {
          return (obj == null);
        }
      }
      /// <summary>
      /// Tag comparison only. A null argument gives false, and a null receiver equals only null.
      /// </summary>
      public bool Equals(global::WelsaRen.CoreTypes.DownloadType obj) {
        if ((this != null)) {
          if ((obj != null))
            return ((this._tag) == (obj._tag));
          else
            return false;
        }
        else {
          return (obj == null);
        }
      }
      /// <summary>
      /// Routes through the typed overload after a safe cast, so comparing with any other type
      /// gives false.
      /// </summary>
      public sealed override bool Equals(object obj) {
        var casted = obj as global::WelsaRen.CoreTypes.DownloadType;
        if (casted != null) {
          return this.Equals(casted);
        }
        return false;
      }
    }
    /// <summary>
    ///  TransferRequest is a type that represents a request to download a file from a remote peer.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed partial class TransferRequest : global::System.IEquatable<global::WelsaRen.CoreTypes.TransferRequest>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::WelsaRen.CoreTypes.TransferRequest>, global::System.IComparable, global::System.Collections.IStructuralComparable {
      /// <summary>
      /// Guid for the request's context. It is the first key in ordering, so requests sort mainly
      /// by this value.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly global::System.Guid _context;

      /// <summary>
      /// Path of the file on the remote peer. It may be null: ordering and hashing below both
      /// handle a null path.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly string _path;

      /// <summary>
      /// Whether the transfer data is String or Binary. It is the third key in ordering.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly global::WelsaRen.CoreTypes.DownloadType _type;

      /// <summary>
      /// Largest chunk size requested for the transfer. It is stored as given, with no range check,
      /// so zero or negative values pass through.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly int _maxChunkSize;

      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
      public global::System.Guid Context {
        get {
          return this._context;
        }
      }

      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
      public string Path {
        get {
          return this._path;
        }
      }

      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
      public global::WelsaRen.CoreTypes.DownloadType Type {
        get {
          return this._type;
        }
      }

      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
      public int MaxChunkSize {
        get {
          return this._maxChunkSize;
        }
      }

      /// <summary>
      /// Assigns all four fields without validation or copying.
      /// </summary>
      public TransferRequest(global::System.Guid context, string path, global::WelsaRen.CoreTypes.DownloadType type, int maxChunkSize) {
        this._context = context;
        this._path = path;
        this._type = type;
        this._maxChunkSize = maxChunkSize;
      }

      /// <summary>
      /// Prints the request as a record with named fields, including the DownloadType case name.
      /// </summary>
      public override string ToString() {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::WelsaRen.CoreTypes.TransferRequest, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::WelsaRen.CoreTypes.TransferRequest, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::WelsaRen.CoreTypes.TransferRequest>("%+A")).Invoke(this);
      }
      /// <summary>
      /// Lexicographic order: context first, then path, then type, then max chunk size. The first
      /// non-zero result wins. Example: with equal contexts and paths, a String request sorts
      /// before a Binary one whatever their chunk sizes.
      /// </summary>
      public int CompareTo(global::WelsaRen.CoreTypes.TransferRequest obj) {
        if ((this != null)) {
          if ((obj != null)) {
            // Guids are compared through F#'s default generic comparer. Any non-zero result,
            // negative or positive, ends the comparison at once.
            int c = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this._context, obj._context);
            if ((c < 0))
              return c;
            else {
              if ((c > 0))
                return c;
              else {
                // Ordinal comparison sorts by raw UTF-16 code units, with no culture or case
                // folding, so "B" sorts before "a". A null path sorts before any non-null path.
                c = global::System.String.CompareOrdinal(this._path, obj._path);
                if ((c < 0))
                  return c;
                else {
                  if ((c > 0))
                    return c;
                  else {
                    // Calls DownloadType's comparer overload, so this key orders by tag (String
                    // before Binary).
                    c = this._type.CompareTo((object)obj._type, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer);
                    if ((c < 0))
                      return c;
                    else {
                      if ((c > 0))
                        return c;
                      else {
                        // Uses explicit less-than and greater-than tests, so the result is always
                        // -1, 0 or 1. Example: int.MinValue against int.MaxValue yields -1, where
                        // a subtraction would wrap around.
                        return (this._maxChunkSize < obj._maxChunkSize) ? -1 : ((this._maxChunkSize > obj._maxChunkSize) ? 1 : 0);
                      }
                    }
                  }
                }
              }
            }
          }
          else {
            return 1;
          }
        }
        else {
          // Reached only if the receiver is null: two nulls compare as 0, and otherwise the null
          // receiver sorts first.
          return (obj == null) ? 0 : -1;
        }
      }
      /// <summary>
      /// Hard cast, so any argument that is not a TransferRequest throws InvalidCastException.
      /// </summary>
      public int CompareTo(object obj) {
        return this.CompareTo((global::WelsaRen.CoreTypes.TransferRequest)obj);
      }
      /// <summary>
      /// The same key order as the typed overload. Here the given comparer is used for the context
      /// and the type, but the path is still compared ordinally whatever comparer is supplied.
      /// </summary>
      public int CompareTo(object obj, global::System.Collections.IComparer comp) {
        var objTyped = ((global::WelsaRen.CoreTypes.TransferRequest)obj);
        if ((this != null)) {
          if ((((global::WelsaRen.CoreTypes.TransferRequest)obj) != null)) {
            int c = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, this._context, objTyped._context);
            if ((c < 0))
              return c;
            else {
              if ((c > 0))
                return c;
              else {
                c = global::System.String.CompareOrdinal(this._path, objTyped._path);
                if ((c < 0))
                  return c;
                else {
                  if ((c > 0))
                    return c;
                  else {
                    c = this._type.CompareTo((object)objTyped._type, comp);
                    if ((c < 0))
                      return c;
                    else {
                      if ((c > 0))
                        return c;
                      else {
                        return (this._maxChunkSize < objTyped._maxChunkSize) ? -1 : ((this._maxChunkSize > objTyped._maxChunkSize) ? 1 : 0);
                      }
                    }
                  }
                }
              }
            }
          }
          else {
            return 1;
          }
        }
        else {
          return (((global::WelsaRen.CoreTypes.TransferRequest)obj) == null) ? 0 : -1;
        }
      }
      /// <summary>
      /// Mixes the fields in reverse order: chunk size, type tag, path, then context. It uses the
      /// same shift-and-add step as AuxConnection. Example: a chunk size of 16 gives a first step
      /// of -1640531527 + 16 = -1640531511. A null path adds 0 instead of calling GetHashCode.
      /// </summary>
      public int GetHashCode(global::System.Collections.IEqualityComparer comp) {
        if ((this != null)) {
          int hash = 0;
          hash = -1640531527 + (this._maxChunkSize + ((hash << 6) + (hash >> 2)));
          hash = -1640531527 + (this._type.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
          hash = -1640531527 + (((!(object.ReferenceEquals(_path, null))) ? ((_path).GetHashCode()) : (0)) + ((hash << 6) + (hash >> 2)));
          hash = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, this._context) + ((hash << 6) + (hash >> 2)));
          return hash;
        }
        else
          return 0;
      }
      /// <summary>
      /// Uses F#'s default comparer so the hash agrees with the comparer-free Equals.
      /// </summary>
      public sealed override int GetHashCode() {
        return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
      }
      /// <summary>
      /// Context goes through the given comparer, path through String.Equals (ordinal and
      /// case-sensitive, with null equal to null), and type through its tag. The chunk size is
      /// checked last. Any mismatch stops the checks early.
      /// </summary>
      public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) {
        if ((this != null)) {
          var casted = obj as global::WelsaRen.CoreTypes.TransferRequest;
          if (casted != null)
            if ((global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this._context, casted._context) && global::System.String.Equals(this._path, casted._path) && this._type.Equals((object)casted._type, comp)))
              return ((_maxChunkSize) == (casted._maxChunkSize));
            else
              return false;
          else
            return false;
        }
        else {
          return (obj == null);
        }
      }
      /// <summary>
      /// The same checks without an external comparer. The context uses equivalence-relation
      /// equality and the type uses its typed Equals. A null argument gives false.
      /// </summary>
      public bool Equals(global::WelsaRen.CoreTypes.TransferRequest obj) {
        if ((this != null)) {
          if ((obj != null))
            if ((global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._context, obj._context) && global::System.String.Equals(this._path, obj._path) && this._type.Equals(obj._type)))
              return ((_maxChunkSize) == (obj._maxChunkSize));
            else
              return false;
          else
            return false;
        }
        else {
          return (obj == null);
        }
      }
      /// <summary>
      /// Safe cast followed by the typed Equals. Null or an object of another type gives false.
      /// </summary>
      public sealed override bool Equals(object obj) {
        var casted = obj as global::WelsaRen.CoreTypes.TransferRequest;
        if (casted != null) {
          return this.Equals(casted);
        }
        return false;
      }
    }
  }
}
