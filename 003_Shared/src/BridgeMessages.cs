/*
 * Defines the two message unions carried over the bridge: ClientBridgeMsg with fourteen cases
 * numbered 0 to 13, and ServerBridgeMsg with four cases numbered 0 to 3. Each case with data is a
 * nested subclass that keeps its payload in readonly fields and passes its fixed tag to the base
 * constructor. Every switch in the file reads Tag and then casts to the matching subclass, so each
 * subclass's tag must agree with its case index. ClientBridgeMsg does its hashing and equality
 * inline, while ServerBridgeMsg forwards to three static helpers in BridgeMessages that follow the
 * same pattern. Hashes start from the case tag and fold in fields from last to first, and equality
 * needs equal tags and then compares fields in declared order, stopping at the first mismatch.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Shared.Client;
using RTC;
using static Shared.Security;

namespace Shared;

/// <summary>
/// Static helpers that hold ServerBridgeMsg's hashing and equality logic. ServerBridgeMsg's
/// GetHashCode and Equals overloads call in here, and each helper switches on the case tag.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class BridgeMessages {
  /// <summary>
  /// Hashes a ServerBridgeMsg by seeding num with its tag and folding in each field, last field
  /// first, as num = C + (fieldHash + (num &lt;&lt; 6) + (num &gt;&gt; 2)) with the fixed constant
  /// C. For a PeerConnected whose signed message hashes to h: num starts at 2, 2 &lt;&lt; 6 is 128
  /// and 2 &gt;&gt; 2 is 0, so the result is C + h + 128. In an unchecked context these sums wrap
  /// around instead of throwing. A tag outside 0 to 3 returns 0.
  /// </summary>
  internal static int ComputeServerMsgHash(IEqualityComparer comp, ServerBridgeMsg @this, Unit unitVar) {
    int num = 0;
    switch (@this.Tag) {
      case 0:
        ServerBridgeMsg.PassDescription passDescription = (ServerBridgeMsg.PassDescription) @this;
        num = 0;
        // The session description is folded in before the peer id. Swapping these two steps
        // changes every PassDescription hash but leaves equality unchanged.
        num = -1640531527 + (passDescription.item2.GetHashCode(comp) + (num << 6) + (num >> 2));
        num = -1640531527 + (passDescription.item1.GetHashCode(comp) + (num << 6) + (num >> 2));
        return num;
      case 1:
        ServerBridgeMsg.PassCandidate passCandidate = (ServerBridgeMsg.PassCandidate) @this;
        num = 1;
        // The candidate payload is typed object, so it goes through F#'s generic hash with the
        // given comparer. That helper hashes the value structurally and gives 0 for null instead
        // of calling a method on it.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<object>(comp, passCandidate.item2) + (num << 6) + (num >> 2));
        num = -1640531527 + (passCandidate.item1.GetHashCode(comp) + (num << 6) + (num >> 2));
        return num;
      case 2:
        ServerBridgeMsg.PeerConnected peerConnected = (ServerBridgeMsg.PeerConnected) @this;
        num = 2;
        // Single-field case: one folding step from the tag seed, as in the worked example above.
        num = -1640531527 + (peerConnected.item.GetHashCode(comp) + (num << 6) + (num >> 2));
        return num;
      case 3:
        ServerBridgeMsg.ConnectToDevice connectToDevice = (ServerBridgeMsg.ConnectToDevice) @this;
        num = 3;
        // The Guid is folded in before the optional string. An option of None is null at run time,
        // and the generic hash helper accepts it.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Guid>(comp, connectToDevice.item2) + (num << 6) + (num >> 2));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, connectToDevice.item1) + (num << 6) + (num >> 2));
        return num;
    }
    return 0;
  }

  internal static bool ServerMsgEqualsWithComparer(ServerBridgeMsg @this, ServerBridgeMsg that, IEqualityComparer comp, Unit unitVar) {
    switch (@this.Tag) {
      case 0:
        ServerBridgeMsg.PassDescription passDescription1 = (ServerBridgeMsg.PassDescription) @this;
        ServerBridgeMsg.PassDescription passDescription2 = (ServerBridgeMsg.PassDescription) that;
        PeerId peerId1 = passDescription1.item1;
        PeerId peerId2 = passDescription2.item1;
        // Peer ids are compared first. The session descriptions are compared only when the peer
        // ids match.
        if (peerId1.Equals((object) peerId2, comp)) {
          RTCSessionDescription sessionDescription1 = passDescription1.item2;
          RTCSessionDescription sessionDescription2 = passDescription2.item2;
          return sessionDescription1.Equals((object) sessionDescription2, comp);
        }
        return false;
      case 1:
        ServerBridgeMsg.PassCandidate passCandidate1 = (ServerBridgeMsg.PassCandidate) @this;
        ServerBridgeMsg.PassCandidate passCandidate2 = (ServerBridgeMsg.PassCandidate) that;
        PeerId peerId3 = passCandidate1.item1;
        PeerId peerId4 = passCandidate2.item1;
        // The object-typed candidates are compared with F#'s generic structural equality under the
        // same comparer, which also handles null on either side.
        if (peerId3.Equals((object) peerId4, comp))
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<object>(comp, passCandidate1.item2, passCandidate2.item2);
        return false;
      case 2:
        ServerBridgeMsg.PeerConnected peerConnected1 = (ServerBridgeMsg.PeerConnected) @this;
        ServerBridgeMsg.PeerConnected peerConnected2 = (ServerBridgeMsg.PeerConnected) that;
        SignedMessage<ConnectionMsg> signedMessage1 = peerConnected1.item;
        SignedMessage<ConnectionMsg> signedMessage2 = peerConnected2.item;
        // PeerConnected holds a single signed message, so that message's equality is the whole
        // result.
        return signedMessage1.Equals((object) signedMessage2, comp);
      case 3:
        ServerBridgeMsg.ConnectToDevice connectToDevice1 = (ServerBridgeMsg.ConnectToDevice) @this;
        ServerBridgeMsg.ConnectToDevice connectToDevice2 = (ServerBridgeMsg.ConnectToDevice) that;
        // None equals only None, and two Some values compare their strings. The Guid is checked
        // only after the options match.
        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, connectToDevice1.item1, connectToDevice2.item1))
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Guid>(comp, connectToDevice1.item2, connectToDevice2.item2);
        return false;
    }
    // Reached only for a tag outside 0 to 3.
    return false;
  }

  /// <summary>
  /// Typed equality used by IEquatable&lt;ServerBridgeMsg&gt;. Unlike the comparer variant, it
  /// checks obj for null and for a matching tag itself, so it returns false instead of casting when
  /// obj is null or of another case. Fields use their own Equals or the ER form of F#'s generic
  /// equality in place of a passed comparer.
  /// </summary>
  internal static bool ServerMsgEquals(ServerBridgeMsg @this, ServerBridgeMsg obj, Unit unitVar) {
    if (obj != null && @this._tag == obj._tag) {
      switch (@this.Tag) {
        case 0:
          ServerBridgeMsg.PassDescription passDescription1 = (ServerBridgeMsg.PassDescription) @this;
          ServerBridgeMsg.PassDescription passDescription2 = (ServerBridgeMsg.PassDescription) obj;
          // Peer id first, then the session description, with each type's own Equals.
          if (passDescription1.item1.Equals(passDescription2.item1))
            return passDescription1.item2.Equals(passDescription2.item2);
          return false;
        case 1:
          ServerBridgeMsg.PassCandidate passCandidate1 = (ServerBridgeMsg.PassCandidate) @this;
          ServerBridgeMsg.PassCandidate passCandidate2 = (ServerBridgeMsg.PassCandidate) obj;
          if (passCandidate1.item1.Equals(passCandidate2.item1))
            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<object>(passCandidate1.item2, passCandidate2.item2);
          return false;
        case 2:
          ServerBridgeMsg.PeerConnected peerConnected1 = (ServerBridgeMsg.PeerConnected) @this;
          ServerBridgeMsg.PeerConnected peerConnected2 = (ServerBridgeMsg.PeerConnected) obj;
          return peerConnected1.item.Equals(peerConnected2.item);
        case 3:
          ServerBridgeMsg.ConnectToDevice connectToDevice1 = (ServerBridgeMsg.ConnectToDevice) @this;
          ServerBridgeMsg.ConnectToDevice connectToDevice2 = (ServerBridgeMsg.ConnectToDevice) obj;
          // Options are compared first, and the Guids only when both options are None or hold
          // equal strings.
          if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(connectToDevice1.item1, connectToDevice2.item1))
            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Guid>(connectToDevice1.item2, connectToDevice2.item2);
          return false;
      }
    }
    // Reached when obj is null, the tags differ, or the tag is outside 0 to 3.
    return false;
  }

  /// <summary>
  /// Union of messages for the client side of the bridge. The class is not abstract, because the
  /// two fieldless cases, SendId with tag 7 and IdReceived with tag 13, are plain ClientBridgeMsg
  /// instances shared through static fields. The other twelve cases are nested subclasses that
  /// carry payload. Only Tag tells the cases apart, and every switch below casts according to it.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public class ClientBridgeMsg : IEquatable<ClientBridgeMsg>, IStructuralEquatable {
    /// <summary>
    /// Case number from 0 to 13, set once by the constructor. It must match the concrete subclass,
    /// since hashing and equality cast by it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    /// <summary>
    /// The one shared instance returned by the SendId property. It has no payload, so it is built
    /// directly from the base class with tag 7.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ClientBridgeMsg _unique_SendId = new ClientBridgeMsg(7);
    /// <summary>
    /// The one shared instance returned by the IdReceived property, built from the base class with
    /// tag 13.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ClientBridgeMsg _unique_IdReceived = new ClientBridgeMsg(13);
    /// <summary>
    /// Internal, so outside code cannot make an instance with an arbitrary tag. A tag that does not
    /// match the object's class would make later casts throw.
    /// </summary>
    [DebuggerNonUserCode]
    internal ClientBridgeMsg(int _tag) {
      this._tag = _tag;
    }

    /// <summary>
    /// Factory for case 0. The UnionCase index here matches the tag that the ReceivedDescription
    /// constructor passes to the base.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static ClientBridgeMsg NewReceivedDescription(PeerId item1, RTCSessionDescription item2) {
      return new ClientBridgeMsg.ReceivedDescription(item1, item2);
    }

    /// <summary>
    /// Each Is property compares Tag with its case's fixed number. These properties are hidden from
    /// the debugger's member list.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsReceivedDescription {
      [DebuggerNonUserCode]
      get {
        return this.Tag == 0;
      }
    }

    /// <summary>
    /// Factory for case 1. The candidate is stored as object, so any value, null included, is
    /// accepted and later hashed and compared through F#'s generic helpers.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static ClientBridgeMsg NewReceivedIceCandidate(PeerId item1, object item2) {
      return new ClientBridgeMsg.ReceivedIceCandidate(item1, item2);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsReceivedIceCandidate {
      [DebuggerNonUserCode]
      get {
        return this.Tag == 1;
      }
    }

    /// <summary>
    /// Case 2 has the same shape as case 1 under a different tag. A SendCandidate therefore never
    /// equals a ReceivedIceCandidate with the same fields, and the tag seed keeps their hashes
    /// apart.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static ClientBridgeMsg NewSendCandidate(PeerId item1, object item2) {
      return new ClientBridgeMsg.SendCandidate(item1, item2);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsSendCandidate {
      [DebuggerNonUserCode]
      get {
        return this.Tag == 2;
      }
    }

    /// <summary>
    /// Case 3 mirrors case 0 under tag 3, and hashing and equality treat the two the same except
    /// for the tag.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static ClientBridgeMsg NewSendDescription(PeerId item1, RTCSessionDescription item2) {
      return new ClientBridgeMsg.SendDescription(item1, item2);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsSendDescription {
      [DebuggerNonUserCode]
      get {
        return this.Tag == 3;
      }
    }

    /// <summary>
    /// Case 4 pairs a set of Guids with a peer id. F# sets compare by their elements, so two
    /// NewPeer values whose sets hold the same Guids and whose peer ids match are equal however the
    /// sets were built.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static ClientBridgeMsg NewNewPeer(FSharpSet<Guid> item1, PeerId item2) {
      return new ClientBridgeMsg.NewPeer(item1, item2);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsNewPeer {
      [DebuggerNonUserCode]
      get {
        return this.Tag == 4;
      }
    }

    /// <summary>
    /// Case 5 carries a list of set and peer id pairs. F# lists compare element by element, so list
    /// order and length matter for both equality and hashing.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
    public static ClientBridgeMsg NewInitialPeers(FSharpList<Tuple<FSharpSet<Guid>, PeerId>> item) {
      return new ClientBridgeMsg.InitialPeers(item);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsInitialPeers {
      [DebuggerNonUserCode]
      get {
        return this.Tag == 5;
      }
    }

    /// <summary>
    /// Case 6 carries only the peer id.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
    public static ClientBridgeMsg NewPeerDisconnected(PeerId item) {
      return new ClientBridgeMsg.PeerDisconnected(item);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPeerDisconnected {
      [DebuggerNonUserCode]
      get {
        return this.Tag == 6;
      }
    }

    /// <summary>
    /// Returns the shared tag 7 instance instead of allocating. This case has no factory method
    /// because it has no fields.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static ClientBridgeMsg SendId {
      [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
      get {
        return ClientBridgeMsg._unique_SendId;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsSendId {
      [DebuggerNonUserCode]
      get {
        return this.Tag == 7;
      }
    }

    /// <summary>
    /// Case 8 wraps a single Guid, which is hashed and compared through F#'s generic helpers. Tag 7
    /// before it belongs to the fieldless SendId.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
    public static ClientBridgeMsg NewBeginConnectToDevice(Guid item) {
      return new ClientBridgeMsg.BeginConnectToDevice(item);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsBeginConnectToDevice {
      [DebuggerNonUserCode]
      get {
        return this.Tag == 8;
      }
    }

    /// <summary>
    /// Case 9 carries a SignedMessage of ConnectionMsg, the same payload type as
    /// ServerBridgeMsg.PeerConnected.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
    public static ClientBridgeMsg NewSendSignedMessage(SignedMessage<ConnectionMsg> item) {
      return new ClientBridgeMsg.SendSignedMessage(item);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsSendSignedMessage {
      [DebuggerNonUserCode]
      get {
        return this.Tag == 9;
      }
    }

    /// <summary>
    /// Case 10 carries a BridgeConnectionState, which is compared through that type's own
    /// structural Equals.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
    public static ClientBridgeMsg NewBridgeConnected(BridgeConnectionState item) {
      return new ClientBridgeMsg.BridgeConnected(item);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsBridgeConnected {
      [DebuggerNonUserCode]
      get {
        return this.Tag == 10;
      }
    }

    /// <summary>
    /// Case 11 stores its two strings in underscore-prefixed fields and exposes them as
    /// encryptedGroupId and publicKey. Either string may be null: hashing maps null to 0, and
    /// equality uses static string.Equals, which accepts null.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 11)]
    public static ClientBridgeMsg NewLocalGroupsResponse(string _encryptedGroupId, string _publicKey) {
      return new ClientBridgeMsg.LocalGroupsResponse(_encryptedGroupId, _publicKey);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsLocalGroupsResponse {
      [DebuggerNonUserCode]
      get {
        return this.Tag == 11;
      }
    }

    /// <summary>
    /// Case 12 takes the public key first and the connection id second. Hashing folds them in the
    /// reverse order.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 12)]
    public static ClientBridgeMsg NewEncryptLocalGroup(string _publicKey, string _connectionId) {
      return new ClientBridgeMsg.EncryptLocalGroup(_publicKey, _connectionId);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsEncryptLocalGroup {
      [DebuggerNonUserCode]
      get {
        return this.Tag == 12;
      }
    }

    /// <summary>
    /// Returns the shared tag 13 instance. Like SendId it has no payload, so its hash is just its
    /// tag.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static ClientBridgeMsg IdReceived {
      [CompilationMapping(SourceConstructFlags.UnionCase, 13)]
      get {
        return ClientBridgeMsg._unique_IdReceived;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsIdReceived {
      [DebuggerNonUserCode]
      get {
        return this.Tag == 13;
      }
    }

    /// <summary>
    /// Returns the stored case number. Every Is property and both equality overloads branch on it.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag {
      [DebuggerNonUserCode]
      get {
        return this._tag;
      }
    }

    /// <summary>
    /// Formats the value with F#'s %A structured printer, using the flags and precision in the
    /// format string. The DebuggerDisplay attributes on the class and its cases call this method by
    /// name, so renaming it breaks the debugger display.
    /// </summary>
    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ClientBridgeMsg, string>>(new PrintfFormat<FSharpFunc<ClientBridgeMsg, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    /// <summary>
    /// Prints the case name and its fields through F#'s structured %+A formatting. The result is
    /// text for reading and is not parsed anywhere in this code.
    /// </summary>
    public override string ToString() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ClientBridgeMsg, string>>(new PrintfFormat<FSharpFunc<ClientBridgeMsg, string>, Unit, string, string, ClientBridgeMsg>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Structural hash used through IStructuralEquatable and, through the parameterless override,
    /// by hashed collections. It seeds num with the tag and folds in each field from last to first
    /// as num = C + (fieldHash + (num &lt;&lt; 6) + (num &gt;&gt; 2)). The fieldless cases 7 and 13
    /// have no arm and fall through to return the tag itself.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) {
      if (this != null) {
        int num = 0;
        switch (this.Tag) {
          case 0:
            ClientBridgeMsg.ReceivedDescription receivedDescription = (ClientBridgeMsg.ReceivedDescription) this;
            num = 0;
            // Session description first, then peer id, as in ServerBridgeMsg's case 0. A
            // ReceivedDescription and a PassDescription with equal fields therefore hash alike,
            // but they are never equal, since each Equals accepts only its own union type.
            num = -1640531527 + (receivedDescription.item2.GetHashCode(comp) + (num << 6) + (num >> 2));
            num = -1640531527 + (receivedDescription.item1.GetHashCode(comp) + (num << 6) + (num >> 2));
            return num;
          case 1:
            ClientBridgeMsg.ReceivedIceCandidate receivedIceCandidate = (ClientBridgeMsg.ReceivedIceCandidate) this;
            num = 1;
            // The object-typed candidate goes through F#'s generic hash with the same comparer,
            // and a null candidate contributes 0. With tag 1 the seed adds 1 << 6, which is 64,
            // and 1 >> 2, which is 0.
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<object>(comp, receivedIceCandidate.item2) + (num << 6) + (num >> 2));
            num = -1640531527 + (receivedIceCandidate.item1.GetHashCode(comp) + (num << 6) + (num >> 2));
            return num;
          case 2:
            ClientBridgeMsg.SendCandidate sendCandidate = (ClientBridgeMsg.SendCandidate) this;
            num = 2;
            // The tag 2 seed adds 128 against the 64 that tag 1 adds, so a SendCandidate hashes
            // apart from a ReceivedIceCandidate with the same fields.
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<object>(comp, sendCandidate.item2) + (num << 6) + (num >> 2));
            num = -1640531527 + (sendCandidate.item1.GetHashCode(comp) + (num << 6) + (num >> 2));
            return num;
          case 3:
            ClientBridgeMsg.SendDescription sendDescription = (ClientBridgeMsg.SendDescription) this;
            num = 3;
            // The same steps as case 0 from seed 3: 3 << 6 is 192 and 3 >> 2 is 0.
            num = -1640531527 + (sendDescription.item2.GetHashCode(comp) + (num << 6) + (num >> 2));
            num = -1640531527 + (sendDescription.item1.GetHashCode(comp) + (num << 6) + (num >> 2));
            return num;
          case 4:
            ClientBridgeMsg.NewPeer newPeer = (ClientBridgeMsg.NewPeer) this;
            num = 4;
            // The peer id is folded in before the Guid set, last field first. The set goes through
            // the generic helper, so its hash depends on its elements.
            num = -1640531527 + (newPeer.item2.GetHashCode(comp) + (num << 6) + (num >> 2));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpSet<Guid>>(comp, newPeer.item1) + (num << 6) + (num >> 2));
            return num;
          case 5:
            ClientBridgeMsg.InitialPeers initialPeers = (ClientBridgeMsg.InitialPeers) this;
            num = 5;
            // Single-field cases take one folding step. For tag 5 with list hash h: 5 << 6 is 320
            // and 5 >> 2 is 1, so the hash is C + h + 321.
            num = -1640531527 + (initialPeers.item.GetHashCode(comp) + (num << 6) + (num >> 2));
            return num;
          case 6:
            ClientBridgeMsg.PeerDisconnected peerDisconnected = (ClientBridgeMsg.PeerDisconnected) this;
            num = 6;
            // Tag 6 gives 6 << 6 = 384 and 6 >> 2 = 1, so the hash is C + h + 385.
            num = -1640531527 + (peerDisconnected.item.GetHashCode(comp) + (num << 6) + (num >> 2));
            return num;
          case 8:
            ClientBridgeMsg.BeginConnectToDevice beginConnectToDevice = (ClientBridgeMsg.BeginConnectToDevice) this;
            num = 8;
            // Tag 8 gives 512 + 2, so the hash is C + hash(Guid) + 514.
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Guid>(comp, beginConnectToDevice.item) + (num << 6) + (num >> 2));
            return num;
          case 9:
            ClientBridgeMsg.SendSignedMessage sendSignedMessage = (ClientBridgeMsg.SendSignedMessage) this;
            num = 9;
            // Tag 9 gives 576 + 2, so the hash is C + h + 578.
            num = -1640531527 + (sendSignedMessage.item.GetHashCode(comp) + (num << 6) + (num >> 2));
            return num;
          case 10:
            ClientBridgeMsg.BridgeConnected bridgeConnected = (ClientBridgeMsg.BridgeConnected) this;
            num = 10;
            // Tag 10 gives 640 + 2, so the hash is C + h + 642.
            num = -1640531527 + (bridgeConnected.item.GetHashCode(comp) + (num << 6) + (num >> 2));
            return num;
          // Case 12 sits before case 11 here, and the order of switch arms has no effect. These
          // string cases call string.GetHashCode directly and ignore comp, so any comparer yields
          // the same hash for them.
          case 12:
            ClientBridgeMsg.EncryptLocalGroup encryptLocalGroup = (ClientBridgeMsg.EncryptLocalGroup) this;
            num = 12;
            int hashcode4 = -1640531527;
            string _connectionId = encryptLocalGroup._connectionId;
            int hashcode5;
            // A null connection id contributes 0 instead of throwing.
            if (_connectionId == null)
              hashcode5 = 0;
            else
              hashcode5 = _connectionId.GetHashCode();
            // First step from tag 12: 12 << 6 is 768 and 12 >> 2 is 3, so num becomes C +
            // hash(connectionId) + 771.
            num = hashcode4 + (hashcode5 + (num << 6) + (num >> 2));
            int hashcode6 = -1640531527;
            // The same local is reused for the public key, which is folded in second, following
            // last field first.
            _connectionId = encryptLocalGroup._publicKey;
            int hashcode7;
            // A null public key contributes 0 as well.
            if (_connectionId == null)
              hashcode7 = 0;
            else
              hashcode7 = _connectionId.GetHashCode();
            num = hashcode6 + (hashcode7 + (num << 6) + (num >> 2));
            return num;
          case 11:
            ClientBridgeMsg.LocalGroupsResponse localGroupsResponse = (ClientBridgeMsg.LocalGroupsResponse) this;
            num = 11;
            int hashcode8 = -1640531527;
            // Tag 11 seeds the sum with 704 + 2. The public key is folded in before the encrypted
            // group id, last field first as elsewhere.
            string _publicKey = localGroupsResponse._publicKey;
            int hashcode9;
            if (_publicKey == null)
              hashcode9 = 0;
            else
              hashcode9 = _publicKey.GetHashCode();
            num = hashcode8 + (hashcode9 + (num << 6) + (num >> 2));
            int hashcode10 = -1640531527;
            _publicKey = localGroupsResponse._encryptedGroupId;
            int hashcode11;
            if (_publicKey == null)
              hashcode11 = 0;
            else
              hashcode11 = _publicKey.GetHashCode();
            num = hashcode10 + (hashcode11 + (num << 6) + (num >> 2));
            return num;
        }
        // Reached for tags that have no arm above. Among 0 to 13 these are SendId (7) and
        // IdReceived (13), whose hash is their tag.
        return this._tag;
      }
      return 0;
    }

    /// <summary>
    /// Uses F#'s generic equality comparer, so the plain hash matches the structural hash under
    /// that comparer. It is sealed, so the case subclasses cannot replace it.
    /// </summary>
    public sealed override int GetHashCode() {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Structural equality for IStructuralEquatable. A null obj, an obj that is not a
    /// ClientBridgeMsg, or a different tag gives false. Past that point, each case compares its
    /// fields in declared order with comp, and the first mismatch returns false.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) {
      if (this != null) {
        ClientBridgeMsg clientBridgeMsg = obj as ClientBridgeMsg;
        // The tag check must come first: every arm below casts clientBridgeMsg to the same
        // subclass as this, and those casts rely on equal tags.
        if (clientBridgeMsg != null && this._tag == clientBridgeMsg._tag) {
          switch (this.Tag) {
            case 0:
              ClientBridgeMsg.ReceivedDescription receivedDescription1 = (ClientBridgeMsg.ReceivedDescription) this;
              ClientBridgeMsg.ReceivedDescription receivedDescription2 = (ClientBridgeMsg.ReceivedDescription) clientBridgeMsg;
              PeerId peerId1 = receivedDescription1.item1;
              PeerId peerId2 = receivedDescription2.item1;
              // Peer ids are compared with comp before the session descriptions.
              if (peerId1.Equals((object) peerId2, comp)) {
                RTCSessionDescription sessionDescription1 = receivedDescription1.item2;
                RTCSessionDescription sessionDescription2 = receivedDescription2.item2;
                return sessionDescription1.Equals((object) sessionDescription2, comp);
              }
              return false;
            case 1:
              ClientBridgeMsg.ReceivedIceCandidate receivedIceCandidate1 = (ClientBridgeMsg.ReceivedIceCandidate) this;
              ClientBridgeMsg.ReceivedIceCandidate receivedIceCandidate2 = (ClientBridgeMsg.ReceivedIceCandidate) clientBridgeMsg;
              PeerId peerId3 = receivedIceCandidate1.item1;
              PeerId peerId4 = receivedIceCandidate2.item1;
              // Candidates are compared with F#'s generic equality under comp, which accepts null
              // on either side.
              if (peerId3.Equals((object) peerId4, comp))
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<object>(comp, receivedIceCandidate1.item2, receivedIceCandidate2.item2);
              return false;
            case 2:
              ClientBridgeMsg.SendCandidate sendCandidate1 = (ClientBridgeMsg.SendCandidate) this;
              ClientBridgeMsg.SendCandidate sendCandidate2 = (ClientBridgeMsg.SendCandidate) clientBridgeMsg;
              PeerId peerId5 = sendCandidate1.item1;
              PeerId peerId6 = sendCandidate2.item1;
              // The same check as case 1, reached only when both values carry tag 2.
              if (peerId5.Equals((object) peerId6, comp))
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<object>(comp, sendCandidate1.item2, sendCandidate2.item2);
              return false;
            case 3:
              ClientBridgeMsg.SendDescription sendDescription1 = (ClientBridgeMsg.SendDescription) this;
              ClientBridgeMsg.SendDescription sendDescription2 = (ClientBridgeMsg.SendDescription) clientBridgeMsg;
              PeerId peerId7 = sendDescription1.item1;
              PeerId peerId8 = sendDescription2.item1;
              // The same field order as case 0, under tag 3.
              if (peerId7.Equals((object) peerId8, comp)) {
                RTCSessionDescription sessionDescription1 = sendDescription1.item2;
                RTCSessionDescription sessionDescription2 = sendDescription2.item2;
                return sessionDescription1.Equals((object) sessionDescription2, comp);
              }
              return false;
            case 4:
              ClientBridgeMsg.NewPeer newPeer1 = (ClientBridgeMsg.NewPeer) this;
              ClientBridgeMsg.NewPeer newPeer2 = (ClientBridgeMsg.NewPeer) clientBridgeMsg;
              // The Guid sets are compared by content through the generic helper, and the peer ids
              // are compared only if the sets match.
              if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpSet<Guid>>(comp, newPeer1.item1, newPeer2.item1)) {
                PeerId peerId11 = newPeer1.item2;
                PeerId peerId12 = newPeer2.item2;
                return peerId11.Equals((object) peerId12, comp);
              }
              return false;
            case 5:
              ClientBridgeMsg.InitialPeers initialPeers1 = (ClientBridgeMsg.InitialPeers) this;
              ClientBridgeMsg.InitialPeers initialPeers2 = (ClientBridgeMsg.InitialPeers) clientBridgeMsg;
              FSharpList<Tuple<FSharpSet<Guid>, PeerId>> peerInfo1 = initialPeers1.item;
              FSharpList<Tuple<FSharpSet<Guid>, PeerId>> peerInfo2 = initialPeers2.item;
              // List equality walks both lists element by element, so order and length must match.
              return peerInfo1.Equals((object) peerInfo2, comp);
            case 6:
              ClientBridgeMsg.PeerDisconnected peerDisconnected1 = (ClientBridgeMsg.PeerDisconnected) this;
              ClientBridgeMsg.PeerDisconnected peerDisconnected2 = (ClientBridgeMsg.PeerDisconnected) clientBridgeMsg;
              PeerId peerId9 = peerDisconnected1.item;
              PeerId peerId10 = peerDisconnected2.item;
              // Single field, so the peer id comparison is the whole result.
              return peerId9.Equals((object) peerId10, comp);
            case 8:
              ClientBridgeMsg.BeginConnectToDevice beginConnectToDevice1 = (ClientBridgeMsg.BeginConnectToDevice) this;
              ClientBridgeMsg.BeginConnectToDevice beginConnectToDevice2 = (ClientBridgeMsg.BeginConnectToDevice) clientBridgeMsg;
              // The Guids are compared through the generic helper with comp.
              return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Guid>(comp, beginConnectToDevice1.item, beginConnectToDevice2.item);
            case 9:
              ClientBridgeMsg.SendSignedMessage sendSignedMessage1 = (ClientBridgeMsg.SendSignedMessage) this;
              ClientBridgeMsg.SendSignedMessage sendSignedMessage2 = (ClientBridgeMsg.SendSignedMessage) clientBridgeMsg;
              SignedMessage<ConnectionMsg> signedMessage1 = sendSignedMessage1.item;
              SignedMessage<ConnectionMsg> signedMessage2 = sendSignedMessage2.item;
              // The signed messages are compared with comp through their own structural Equals.
              return signedMessage1.Equals((object) signedMessage2, comp);
            case 10:
              ClientBridgeMsg.BridgeConnected bridgeConnected1 = (ClientBridgeMsg.BridgeConnected) this;
              ClientBridgeMsg.BridgeConnected bridgeConnected2 = (ClientBridgeMsg.BridgeConnected) clientBridgeMsg;
              BridgeConnectionState connectionState1 = bridgeConnected1.item;
              BridgeConnectionState connectionState2 = bridgeConnected2.item;
              // The connection states are compared with comp through their own structural Equals.
              return connectionState1.Equals((object) connectionState2, comp);
            case 11:
              ClientBridgeMsg.LocalGroupsResponse localGroupsResponse1 = (ClientBridgeMsg.LocalGroupsResponse)this;
              ClientBridgeMsg.LocalGroupsResponse localGroupsResponse2 = (ClientBridgeMsg.LocalGroupsResponse)clientBridgeMsg;
              // Static string.Equals is an ordinal, case-sensitive comparison that treats two
              // nulls as equal and ignores comp. The public key is checked only after the
              // encrypted group ids match.
              if (string.Equals(localGroupsResponse1._encryptedGroupId, localGroupsResponse2._encryptedGroupId))
                return string.Equals(localGroupsResponse1._publicKey, localGroupsResponse2._publicKey);
              return false;
            case 12:
              ClientBridgeMsg.EncryptLocalGroup encryptLocalGroup1 = (ClientBridgeMsg.EncryptLocalGroup) this;
              ClientBridgeMsg.EncryptLocalGroup encryptLocalGroup2 = (ClientBridgeMsg.EncryptLocalGroup) clientBridgeMsg;
              // Public key first, then connection id, with the same ordinal null-tolerant
              // comparison.
              if (string.Equals(encryptLocalGroup1._publicKey, encryptLocalGroup2._publicKey))
                return string.Equals(encryptLocalGroup1._connectionId, encryptLocalGroup2._connectionId);
              return false;
          }
          // Equal tags with no arm above means a fieldless case, SendId or IdReceived, which has
          // nothing else to compare.
          return true;
        }
        return false;
      }
      return obj == null;
    }

    /// <summary>
    /// Typed equality for IEquatable, which the object override also uses. It follows the same
    /// field order and null and tag checks as the comparer overload, but calls each field's own
    /// Equals or the ER form of F#'s generic equality instead of using a comparer.
    /// </summary>
    public bool Equals(ClientBridgeMsg obj) {
      if (this != null) {
        if (obj != null && this._tag == obj._tag) {
          switch (this.Tag) {
            case 0:
              ClientBridgeMsg.ReceivedDescription receivedDescription1 = (ClientBridgeMsg.ReceivedDescription) this;
              ClientBridgeMsg.ReceivedDescription receivedDescription2 = (ClientBridgeMsg.ReceivedDescription) obj;
              // Peer ids are compared with their own Equals first, then the session descriptions.
              if (receivedDescription1.item1.Equals(receivedDescription2.item1))
                return receivedDescription1.item2.Equals(receivedDescription2.item2);
              return false;
            case 1:
              ClientBridgeMsg.ReceivedIceCandidate receivedIceCandidate1 = (ClientBridgeMsg.ReceivedIceCandidate) this;
              ClientBridgeMsg.ReceivedIceCandidate receivedIceCandidate2 = (ClientBridgeMsg.ReceivedIceCandidate) obj;
              if (receivedIceCandidate1.item1.Equals(receivedIceCandidate2.item1))
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<object>(receivedIceCandidate1.item2, receivedIceCandidate2.item2);
              return false;
            case 2:
              ClientBridgeMsg.SendCandidate sendCandidate1 = (ClientBridgeMsg.SendCandidate) this;
              ClientBridgeMsg.SendCandidate sendCandidate2 = (ClientBridgeMsg.SendCandidate) obj;
              if (sendCandidate1.item1.Equals(sendCandidate2.item1))
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<object>(sendCandidate1.item2, sendCandidate2.item2);
              return false;
            case 3:
              ClientBridgeMsg.SendDescription sendDescription1 = (ClientBridgeMsg.SendDescription) this;
              ClientBridgeMsg.SendDescription sendDescription2 = (ClientBridgeMsg.SendDescription) obj;
              if (sendDescription1.item1.Equals(sendDescription2.item1))
                return sendDescription1.item2.Equals(sendDescription2.item2);
              return false;
            case 4:
              ClientBridgeMsg.NewPeer newPeer1 = (ClientBridgeMsg.NewPeer) this;
              ClientBridgeMsg.NewPeer newPeer2 = (ClientBridgeMsg.NewPeer) obj;
              // The sets are compared by content through ER generic equality, then the peer ids.
              if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpSet<Guid>>(newPeer1.item1, newPeer2.item1))
                return newPeer1.item2.Equals(newPeer2.item2);
              return false;
            case 5:
              ClientBridgeMsg.InitialPeers initialPeers1 = (ClientBridgeMsg.InitialPeers) this;
              ClientBridgeMsg.InitialPeers initialPeers2 = (ClientBridgeMsg.InitialPeers) obj;
              // Whole lists are compared with ER generic equality, element by element.
              return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<Tuple<FSharpSet<Guid>, PeerId>>>(initialPeers1.item, initialPeers2.item);
            case 6:
              ClientBridgeMsg.PeerDisconnected peerDisconnected1 = (ClientBridgeMsg.PeerDisconnected) this;
              ClientBridgeMsg.PeerDisconnected peerDisconnected2 = (ClientBridgeMsg.PeerDisconnected) obj;
              return peerDisconnected1.item.Equals(peerDisconnected2.item);
            case 8:
              ClientBridgeMsg.BeginConnectToDevice beginConnectToDevice1 = (ClientBridgeMsg.BeginConnectToDevice) this;
              ClientBridgeMsg.BeginConnectToDevice beginConnectToDevice2 = (ClientBridgeMsg.BeginConnectToDevice) obj;
              // The Guids are compared through ER generic equality.
              return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Guid>(beginConnectToDevice1.item, beginConnectToDevice2.item);
            case 9:
              ClientBridgeMsg.SendSignedMessage sendSignedMessage1 = (ClientBridgeMsg.SendSignedMessage) this;
              ClientBridgeMsg.SendSignedMessage sendSignedMessage2 = (ClientBridgeMsg.SendSignedMessage) obj;
              return sendSignedMessage1.item.Equals(sendSignedMessage2.item);
            case 10:
              ClientBridgeMsg.BridgeConnected bridgeConnected1 = (ClientBridgeMsg.BridgeConnected) this;
              ClientBridgeMsg.BridgeConnected bridgeConnected2 = (ClientBridgeMsg.BridgeConnected) obj;
              return bridgeConnected1.item.Equals(bridgeConnected2.item);
            case 11:
              ClientBridgeMsg.LocalGroupsResponse localGroupsResponse1 = (ClientBridgeMsg.LocalGroupsResponse) this;
              ClientBridgeMsg.LocalGroupsResponse localGroupsResponse2 = (ClientBridgeMsg.LocalGroupsResponse) obj;
              // The same ordinal, null-tolerant string comparison as the comparer overload.
              if (string.Equals(localGroupsResponse1._encryptedGroupId, localGroupsResponse2._encryptedGroupId))
                return string.Equals(localGroupsResponse1._publicKey, localGroupsResponse2._publicKey);
              return false;
            case 12:
              ClientBridgeMsg.EncryptLocalGroup encryptLocalGroup1 = (ClientBridgeMsg.EncryptLocalGroup) this;
              ClientBridgeMsg.EncryptLocalGroup encryptLocalGroup2 = (ClientBridgeMsg.EncryptLocalGroup) obj;
              if (string.Equals(encryptLocalGroup1._publicKey, encryptLocalGroup2._publicKey))
                return string.Equals(encryptLocalGroup1._connectionId, encryptLocalGroup2._connectionId);
              return false;
          }
          // The same fall-through as the comparer overload: equal tags on a fieldless case mean
          // equal.
          return true;
        }
        return false;
      }
      return obj == null;
    }

    /// <summary>
    /// Sealed override that converts obj with as and defers to the typed Equals. Any obj that is
    /// not a ClientBridgeMsg, null included, gives false.
    /// </summary>
    public sealed override bool Equals(object obj) {
      ClientBridgeMsg clientBridgeMsg = obj as ClientBridgeMsg;
      if (clientBridgeMsg != null)
        return this.Equals(clientBridgeMsg);
      return false;
    }

    /// <summary>
    /// Case 0 payload: a peer id and a session description. The fields are readonly and never
    /// browsable, and the proxy named in DebuggerTypeProxy shows them in the debugger instead.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof (ClientBridgeMsg.ReceivedDescriptionDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class ReceivedDescription : ClientBridgeMsg {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly PeerId item1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly RTCSessionDescription item2;

      /// <summary>
      /// Passes tag 0 to the base. This number must match the case index in the attributes and the
      /// switch arms that cast to this class.
      /// </summary>
      [DebuggerNonUserCode]
      internal ReceivedDescription(PeerId item1, RTCSessionDescription item2)
        : base(0) {
        this.item1 = item1;
        this.item2 = item2;
      }

      /// <summary>
      /// The Field attribute records case 0 and position 0, the place F# reflection and printing
      /// give this value.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public PeerId Item1 {
        [DebuggerNonUserCode]
        get {
          return this.item1;
        }
      }

      /// <summary>
      /// Position 1 of case 0: the session description.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
      [DebuggerNonUserCode]
      public RTCSessionDescription Item2 {
        [DebuggerNonUserCode]
        get {
          return this.item2;
        }
      }
    }

    /// <summary>
    /// Case 1 payload: a peer id and an untyped candidate object.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof (ClientBridgeMsg.ReceivedIceCandidateDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class ReceivedIceCandidate : ClientBridgeMsg {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly PeerId item1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly object item2;

      /// <summary>
      /// Passes tag 1, which the switch arms for ReceivedIceCandidate rely on when they cast.
      /// </summary>
      [DebuggerNonUserCode]
      internal ReceivedIceCandidate(PeerId item1, object item2)
        : base(1) {
        this.item1 = item1;
        this.item2 = item2;
      }

      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public PeerId Item1 {
        [DebuggerNonUserCode]
        get {
          return this.item1;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
      [DebuggerNonUserCode]
      public object Item2 {
        [DebuggerNonUserCode]
        get {
          return this.item2;
        }
      }
    }

    /// <summary>
    /// Case 2 payload, with the same fields as case 1 under tag 2.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof (ClientBridgeMsg.SendCandidateDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class SendCandidate : ClientBridgeMsg {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly PeerId item1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly object item2;

      /// <summary>
      /// Passes tag 2 to the base.
      /// </summary>
      [DebuggerNonUserCode]
      internal SendCandidate(PeerId item1, object item2)
        : base(2) {
        this.item1 = item1;
        this.item2 = item2;
      }

      [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
      [DebuggerNonUserCode]
      public PeerId Item1 {
        [DebuggerNonUserCode]
        get {
          return this.item1;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
      [DebuggerNonUserCode]
      public object Item2 {
        [DebuggerNonUserCode]
        get {
          return this.item2;
        }
      }
    }

    /// <summary>
    /// Case 3 payload, with the same fields as case 0 under tag 3.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof (ClientBridgeMsg.SendDescriptionDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class SendDescription : ClientBridgeMsg {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly PeerId item1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly RTCSessionDescription item2;

      /// <summary>
      /// Passes tag 3 to the base.
      /// </summary>
      [DebuggerNonUserCode]
      internal SendDescription(PeerId item1, RTCSessionDescription item2)
        : base(3) {
        this.item1 = item1;
        this.item2 = item2;
      }

      [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
      [DebuggerNonUserCode]
      public PeerId Item1 {
        [DebuggerNonUserCode]
        get {
          return this.item1;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 3, 1)]
      [DebuggerNonUserCode]
      public RTCSessionDescription Item2 {
        [DebuggerNonUserCode]
        get {
          return this.item2;
        }
      }
    }

    /// <summary>
    /// Case 4 payload: a Guid set and a peer id, in that order. Hashing folds them in reverse.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof (ClientBridgeMsg.NewPeerDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class NewPeer : ClientBridgeMsg {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpSet<Guid> item1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly PeerId item2;

      /// <summary>
      /// Passes tag 4 to the base.
      /// </summary>
      [DebuggerNonUserCode]
      internal NewPeer(FSharpSet<Guid> item1, PeerId item2)
        : base(4) {
        this.item1 = item1;
        this.item2 = item2;
      }

      [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
      [DebuggerNonUserCode]
      public FSharpSet<Guid> Item1 {
        [DebuggerNonUserCode]
        get {
          return this.item1;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 4, 1)]
      [DebuggerNonUserCode]
      public PeerId Item2 {
        [DebuggerNonUserCode]
        get {
          return this.item2;
        }
      }
    }

    /// <summary>
    /// Case 5 payload: one list of set and peer id tuples.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof (ClientBridgeMsg.InitialPeersDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class InitialPeers : ClientBridgeMsg {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpList<Tuple<FSharpSet<Guid>, PeerId>> item;

      /// <summary>
      /// Passes tag 5 to the base.
      /// </summary>
      [DebuggerNonUserCode]
      internal InitialPeers(FSharpList<Tuple<FSharpSet<Guid>, PeerId>> item)
        : base(5) {
        this.item = item;
      }

      [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
      [DebuggerNonUserCode]
      public FSharpList<Tuple<FSharpSet<Guid>, PeerId>> Item {
        [DebuggerNonUserCode]
        get {
          return this.item;
        }
      }
    }

    /// <summary>
    /// Case 6 payload: a single peer id.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof (ClientBridgeMsg.PeerDisconnectedDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class PeerDisconnected : ClientBridgeMsg {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly PeerId item;

      /// <summary>
      /// Passes tag 6 to the base.
      /// </summary>
      [DebuggerNonUserCode]
      internal PeerDisconnected(PeerId item)
        : base(6) {
        this.item = item;
      }

      [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
      [DebuggerNonUserCode]
      public PeerId Item {
        [DebuggerNonUserCode]
        get {
          return this.item;
        }
      }
    }

    /// <summary>
    /// Case 8 payload: a Guid. Tag 7 is taken by the fieldless SendId, which has no subclass.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof (ClientBridgeMsg.BeginConnectToDeviceDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class BeginConnectToDevice : ClientBridgeMsg {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Guid item;

      /// <summary>
      /// Passes tag 8, skipping 7, which belongs to the shared SendId instance.
      /// </summary>
      [DebuggerNonUserCode]
      internal BeginConnectToDevice(Guid item)
        : base(8) {
        this.item = item;
      }

      [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
      [DebuggerNonUserCode]
      public Guid Item {
        [DebuggerNonUserCode]
        get {
          return this.item;
        }
      }
    }

    /// <summary>
    /// Case 9 payload: a signed connection message.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof (ClientBridgeMsg.SendSignedMessageDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class SendSignedMessage : ClientBridgeMsg {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly SignedMessage<ConnectionMsg> item;

      /// <summary>
      /// Passes tag 9 to the base.
      /// </summary>
      [DebuggerNonUserCode]
      internal SendSignedMessage(SignedMessage<ConnectionMsg> item)
        : base(9) {
        this.item = item;
      }

      [CompilationMapping(SourceConstructFlags.Field, 9, 0)]
      [DebuggerNonUserCode]
      public SignedMessage<ConnectionMsg> Item {
        [DebuggerNonUserCode]
        get {
          return this.item;
        }
      }
    }

    /// <summary>
    /// Case 10 payload: a bridge connection state.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof (ClientBridgeMsg.BridgeConnectedDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class BridgeConnected : ClientBridgeMsg {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly BridgeConnectionState item;

      /// <summary>
      /// Passes tag 10 to the base.
      /// </summary>
      [DebuggerNonUserCode]
      internal BridgeConnected(BridgeConnectionState item)
        : base(10) {
        this.item = item;
      }

      [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
      [DebuggerNonUserCode]
      public BridgeConnectionState Item {
        [DebuggerNonUserCode]
        get {
          return this.item;
        }
      }
    }

    /// <summary>
    /// Case 11 payload. Its underscore-prefixed fields back the lower-case properties, and hashing
    /// and equality read the fields directly.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof (ClientBridgeMsg.LocalGroupsResponseDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class LocalGroupsResponse : ClientBridgeMsg {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly string _encryptedGroupId;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly string _publicKey;

      /// <summary>
      /// Passes tag 11 and stores both strings as given, null included.
      /// </summary>
      [DebuggerNonUserCode]
      internal LocalGroupsResponse(string _encryptedGroupId, string _publicKey)
        : base(11) {
        this._encryptedGroupId = _encryptedGroupId;
        this._publicKey = _publicKey;
      }

      /// <summary>
      /// Returns the encrypted group id as stored, which may be null.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 11, 0)]
      [DebuggerNonUserCode]
      public string encryptedGroupId {
        [DebuggerNonUserCode]
        get {
          return this._encryptedGroupId;
        }
      }

      /// <summary>
      /// Returns the public key as stored, which may be null.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 11, 1)]
      [DebuggerNonUserCode]
      public string publicKey {
        [DebuggerNonUserCode]
        get {
          return this._publicKey;
        }
      }
    }

    /// <summary>
    /// Case 12 payload: public key, then connection id. After it, tag 13 belongs to the fieldless
    /// IdReceived.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof (ClientBridgeMsg.EncryptLocalGroupDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class EncryptLocalGroup : ClientBridgeMsg {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly string _publicKey;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly string _connectionId;

      /// <summary>
      /// Passes tag 12 and stores both strings as given, null included.
      /// </summary>
      [DebuggerNonUserCode]
      internal EncryptLocalGroup(string _publicKey, string _connectionId)
        : base(12) {
        this._publicKey = _publicKey;
        this._connectionId = _connectionId;
      }

      [CompilationMapping(SourceConstructFlags.Field, 12, 0)]
      [DebuggerNonUserCode]
      public string publicKey {
        [DebuggerNonUserCode]
        get {
          return this._publicKey;
        }
      }

      /// <summary>
      /// Position 1 of case 12: the connection id, which hashing folds in before the public key.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 12, 1)]
      [DebuggerNonUserCode]
      public string connectionId {
        [DebuggerNonUserCode]
        get {
          return this._connectionId;
        }
      }
    }

    /// <summary>
    /// Debugger proxy for case 0. It wraps one instance and re-exposes its internal fields as
    /// properties, since the fields themselves are never browsable.
    /// </summary>
    [SpecialName]
    internal class ReceivedDescriptionDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ClientBridgeMsg.ReceivedDescription _obj;

      /// <summary>
      /// Keeps a reference to the instance, and the properties read its fields on each access.
      /// </summary>
      [DebuggerNonUserCode]
      public ReceivedDescriptionDebugView(ClientBridgeMsg.ReceivedDescription obj) {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public PeerId Item1 {
        [DebuggerNonUserCode]
        get {
          return this._obj.item1;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
      [DebuggerNonUserCode]
      public RTCSessionDescription Item2 {
        [DebuggerNonUserCode]
        get {
          return this._obj.item2;
        }
      }
    }

    /// <summary>
    /// Debugger proxy for case 1, showing the peer id and the raw candidate object.
    /// </summary>
    [SpecialName]
    internal class ReceivedIceCandidateDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ClientBridgeMsg.ReceivedIceCandidate _obj;

      [DebuggerNonUserCode]
      public ReceivedIceCandidateDebugView(ClientBridgeMsg.ReceivedIceCandidate obj) {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public PeerId Item1 {
        [DebuggerNonUserCode]
        get {
          return this._obj.item1;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
      [DebuggerNonUserCode]
      public object Item2 {
        [DebuggerNonUserCode]
        get {
          return this._obj.item2;
        }
      }
    }

    /// <summary>
    /// Debugger proxy for case 2, laid out like the case 1 proxy.
    /// </summary>
    [SpecialName]
    internal class SendCandidateDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ClientBridgeMsg.SendCandidate _obj;

      [DebuggerNonUserCode]
      public SendCandidateDebugView(ClientBridgeMsg.SendCandidate obj) {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
      [DebuggerNonUserCode]
      public PeerId Item1 {
        [DebuggerNonUserCode]
        get {
          return this._obj.item1;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
      [DebuggerNonUserCode]
      public object Item2 {
        [DebuggerNonUserCode]
        get {
          return this._obj.item2;
        }
      }
    }

    /// <summary>
    /// Debugger proxy for case 3, laid out like the case 0 proxy.
    /// </summary>
    [SpecialName]
    internal class SendDescriptionDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ClientBridgeMsg.SendDescription _obj;

      [DebuggerNonUserCode]
      public SendDescriptionDebugView(ClientBridgeMsg.SendDescription obj) {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
      [DebuggerNonUserCode]
      public PeerId Item1 {
        [DebuggerNonUserCode]
        get {
          return this._obj.item1;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 3, 1)]
      [DebuggerNonUserCode]
      public RTCSessionDescription Item2 {
        [DebuggerNonUserCode]
        get {
          return this._obj.item2;
        }
      }
    }

    /// <summary>
    /// Debugger proxy for case 4, showing the Guid set and the peer id.
    /// </summary>
    [SpecialName]
    internal class NewPeerDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ClientBridgeMsg.NewPeer _obj;

      [DebuggerNonUserCode]
      public NewPeerDebugView(ClientBridgeMsg.NewPeer obj) {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
      [DebuggerNonUserCode]
      public FSharpSet<Guid> Item1 {
        [DebuggerNonUserCode]
        get {
          return this._obj.item1;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 4, 1)]
      [DebuggerNonUserCode]
      public PeerId Item2 {
        [DebuggerNonUserCode]
        get {
          return this._obj.item2;
        }
      }
    }

    /// <summary>
    /// Debugger proxy for case 5, showing the whole tuple list.
    /// </summary>
    [SpecialName]
    internal class InitialPeersDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ClientBridgeMsg.InitialPeers _obj;

      [DebuggerNonUserCode]
      public InitialPeersDebugView(ClientBridgeMsg.InitialPeers obj) {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
      [DebuggerNonUserCode]
      public FSharpList<Tuple<FSharpSet<Guid>, PeerId>> Item {
        [DebuggerNonUserCode]
        get {
          return this._obj.item;
        }
      }
    }

    /// <summary>
    /// Debugger proxy for case 6, showing the peer id.
    /// </summary>
    [SpecialName]
    internal class PeerDisconnectedDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ClientBridgeMsg.PeerDisconnected _obj;

      [DebuggerNonUserCode]
      public PeerDisconnectedDebugView(ClientBridgeMsg.PeerDisconnected obj) {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
      [DebuggerNonUserCode]
      public PeerId Item {
        [DebuggerNonUserCode]
        get {
          return this._obj.item;
        }
      }
    }

    /// <summary>
    /// Debugger proxy for case 8, showing the Guid. Case 7 has no fields and so no proxy.
    /// </summary>
    [SpecialName]
    internal class BeginConnectToDeviceDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ClientBridgeMsg.BeginConnectToDevice _obj;

      [DebuggerNonUserCode]
      public BeginConnectToDeviceDebugView(ClientBridgeMsg.BeginConnectToDevice obj) {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
      [DebuggerNonUserCode]
      public Guid Item {
        [DebuggerNonUserCode]
        get {
          return this._obj.item;
        }
      }
    }

    /// <summary>
    /// Debugger proxy for case 9, showing the signed message.
    /// </summary>
    [SpecialName]
    internal class SendSignedMessageDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ClientBridgeMsg.SendSignedMessage _obj;

      [DebuggerNonUserCode]
      public SendSignedMessageDebugView(ClientBridgeMsg.SendSignedMessage obj) {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 9, 0)]
      [DebuggerNonUserCode]
      public SignedMessage<ConnectionMsg> Item {
        [DebuggerNonUserCode]
        get {
          return this._obj.item;
        }
      }
    }

    /// <summary>
    /// Debugger proxy for case 10, showing the connection state.
    /// </summary>
    [SpecialName]
    internal class BridgeConnectedDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ClientBridgeMsg.BridgeConnected _obj;

      [DebuggerNonUserCode]
      public BridgeConnectedDebugView(ClientBridgeMsg.BridgeConnected obj) {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
      [DebuggerNonUserCode]
      public BridgeConnectionState Item {
        [DebuggerNonUserCode]
        get {
          return this._obj.item;
        }
      }
    }

    /// <summary>
    /// Debugger proxy for case 11. It reads the underscore-prefixed fields and shows them under the
    /// same lower-case names as the case's own properties.
    /// </summary>
    [SpecialName]
    internal class LocalGroupsResponseDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ClientBridgeMsg.LocalGroupsResponse _obj;

      [DebuggerNonUserCode]
      public LocalGroupsResponseDebugView(ClientBridgeMsg.LocalGroupsResponse obj) {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 11, 0)]
      [DebuggerNonUserCode]
      public string encryptedGroupId {
        [DebuggerNonUserCode]
        get {
          return this._obj._encryptedGroupId;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 11, 1)]
      [DebuggerNonUserCode]
      public string publicKey {
        [DebuggerNonUserCode]
        get {
          return this._obj._publicKey;
        }
      }
    }

    /// <summary>
    /// Debugger proxy for case 12, showing the public key and the connection id.
    /// </summary>
    [SpecialName]
    internal class EncryptLocalGroupDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ClientBridgeMsg.EncryptLocalGroup _obj;

      [DebuggerNonUserCode]
      public EncryptLocalGroupDebugView(ClientBridgeMsg.EncryptLocalGroup obj) {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 12, 0)]
      [DebuggerNonUserCode]
      public string publicKey {
        [DebuggerNonUserCode]
        get {
          return this._obj._publicKey;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 12, 1)]
      [DebuggerNonUserCode]
      public string connectionId {
        [DebuggerNonUserCode]
        get {
          return this._obj._connectionId;
        }
      }
    }
  }

  /// <summary>
  /// Union of messages for the server side of the bridge, with four cases that are all nested
  /// subclasses. The class is abstract, since every case carries data. Its hashing and equality
  /// forward to the helpers in BridgeMessages.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public abstract class ServerBridgeMsg : IEquatable<ServerBridgeMsg>, IStructuralEquatable {
    /// <summary>
    /// Case number from 0 to 3. The BridgeMessages helpers switch on it and cast to the matching
    /// subclass.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// Internal, so only the nested case classes set a tag, and each passes its own fixed number.
    /// </summary>
    [DebuggerNonUserCode]
    internal ServerBridgeMsg(int _tag) {
      this._tag = _tag;
    }

    /// <summary>
    /// Factory for case 0: a peer id and a session description, the same shape as the client's
    /// ReceivedDescription and SendDescription.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static ServerBridgeMsg NewPassDescription(PeerId item1, RTCSessionDescription item2) {
      return new ServerBridgeMsg.PassDescription(item1, item2);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPassDescription {
      [DebuggerNonUserCode]
      get {
        return this.Tag == 0;
      }
    }

    /// <summary>
    /// Factory for case 1. The candidate is stored as object and goes through F#'s generic helpers
    /// when hashed or compared.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static ServerBridgeMsg NewPassCandidate(PeerId item1, object item2) {
      return new ServerBridgeMsg.PassCandidate(item1, item2);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPassCandidate {
      [DebuggerNonUserCode]
      get {
        return this.Tag == 1;
      }
    }

    /// <summary>
    /// Factory for case 2. It takes a signed connection message, the same type the client's
    /// SendSignedMessage carries.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static ServerBridgeMsg NewPeerConnected(SignedMessage<ConnectionMsg> item) {
      return new ServerBridgeMsg.PeerConnected(item);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPeerConnected {
      [DebuggerNonUserCode]
      get {
        return this.Tag == 2;
      }
    }

    /// <summary>
    /// Factory for case 3: an optional string, where None is null at run time, and a Guid.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static ServerBridgeMsg NewConnectToDevice(FSharpOption<string> item1, Guid item2) {
      return new ServerBridgeMsg.ConnectToDevice(item1, item2);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsConnectToDevice {
      [DebuggerNonUserCode]
      get {
        return this.Tag == 3;
      }
    }

    /// <summary>
    /// Returns the stored case number that the BridgeMessages helpers branch on.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag {
      [DebuggerNonUserCode]
      get {
        return this._tag;
      }
    }

    /// <summary>
    /// Formats the value with F#'s %A printer for the DebuggerDisplay attributes, which call this
    /// method by name.
    /// </summary>
    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ServerBridgeMsg, string>>(new PrintfFormat<FSharpFunc<ServerBridgeMsg, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    /// <summary>
    /// Prints the case and its fields through F#'s structured %+A formatting.
    /// </summary>
    public override string ToString() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ServerBridgeMsg, string>>(new PrintfFormat<FSharpFunc<ServerBridgeMsg, string>, Unit, string, string, ServerBridgeMsg>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Delegates to ComputeServerMsgHash, which seeds with the tag and folds in fields from last to
    /// first.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) {
      if (this != null) {
        return BridgeMessages.ComputeServerMsgHash(comp, this, null);
      }
      return 0;
    }

    /// <summary>
    /// Uses F#'s generic equality comparer, so the plain hash matches the structural hash under
    /// that comparer.
    /// </summary>
    public sealed override int GetHashCode() {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Checks type and tag here before calling ServerMsgEqualsWithComparer. That helper casts both
    /// sides to the same case and would throw if the cases differed.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) {
      if (this != null) {
        ServerBridgeMsg serverBridgeMsg = obj as ServerBridgeMsg;
        if (serverBridgeMsg != null && this._tag == serverBridgeMsg._tag)
          return BridgeMessages.ServerMsgEqualsWithComparer(this, serverBridgeMsg, comp, null);
        return false;
      }
      return obj == null;
    }

    /// <summary>
    /// Typed equality. ServerMsgEquals does its own null and tag checks, so obj may be null or of
    /// any case.
    /// </summary>
    public bool Equals(ServerBridgeMsg obj) {
      if (this != null) {
        return BridgeMessages.ServerMsgEquals(this, obj, null);
      }
      return obj == null;
    }

    /// <summary>
    /// Sealed override that converts obj with as and defers to the typed Equals. Anything that is
    /// not a ServerBridgeMsg, null included, gives false.
    /// </summary>
    public sealed override bool Equals(object obj) {
      ServerBridgeMsg serverBridgeMsg = obj as ServerBridgeMsg;
      if (serverBridgeMsg != null)
        return this.Equals(serverBridgeMsg);
      return false;
    }

    /// <summary>
    /// Case 0 payload: a peer id and a session description, folded into the hash in reverse order.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof (ServerBridgeMsg.PassDescriptionDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class PassDescription : ServerBridgeMsg {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly PeerId item1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly RTCSessionDescription item2;

      /// <summary>
      /// Passes tag 0, which the helper switches rely on when they cast to PassDescription.
      /// </summary>
      [DebuggerNonUserCode]
      internal PassDescription(PeerId item1, RTCSessionDescription item2)
        : base(0) {
        this.item1 = item1;
        this.item2 = item2;
      }

      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public PeerId Item1 {
        [DebuggerNonUserCode]
        get {
          return this.item1;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
      [DebuggerNonUserCode]
      public RTCSessionDescription Item2 {
        [DebuggerNonUserCode]
        get {
          return this.item2;
        }
      }
    }

    /// <summary>
    /// Case 1 payload: a peer id and an untyped candidate object.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof (ServerBridgeMsg.PassCandidateDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class PassCandidate : ServerBridgeMsg {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly PeerId item1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly object item2;

      /// <summary>
      /// Passes tag 1 to the base.
      /// </summary>
      [DebuggerNonUserCode]
      internal PassCandidate(PeerId item1, object item2)
        : base(1) {
        this.item1 = item1;
        this.item2 = item2;
      }

      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public PeerId Item1 {
        [DebuggerNonUserCode]
        get {
          return this.item1;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
      [DebuggerNonUserCode]
      public object Item2 {
        [DebuggerNonUserCode]
        get {
          return this.item2;
        }
      }
    }

    /// <summary>
    /// Case 2 payload: a single signed connection message.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof (ServerBridgeMsg.PeerConnectedDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class PeerConnected : ServerBridgeMsg {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly SignedMessage<ConnectionMsg> item;

      /// <summary>
      /// Passes tag 2 to the base.
      /// </summary>
      [DebuggerNonUserCode]
      internal PeerConnected(SignedMessage<ConnectionMsg> item)
        : base(2) {
        this.item = item;
      }

      [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
      [DebuggerNonUserCode]
      public SignedMessage<ConnectionMsg> Item {
        [DebuggerNonUserCode]
        get {
          return this.item;
        }
      }
    }

    /// <summary>
    /// Case 3 payload: an optional string and a Guid. Hashing folds in the Guid first.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof (ServerBridgeMsg.ConnectToDeviceDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class ConnectToDevice : ServerBridgeMsg {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpOption<string> item1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Guid item2;

      /// <summary>
      /// Passes tag 3 and stores the option as given, so None is kept as null.
      /// </summary>
      [DebuggerNonUserCode]
      internal ConnectToDevice(FSharpOption<string> item1, Guid item2)
        : base(3) {
        this.item1 = item1;
        this.item2 = item2;
      }

      [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
      [DebuggerNonUserCode]
      public FSharpOption<string> Item1 {
        [DebuggerNonUserCode]
        get {
          return this.item1;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 3, 1)]
      [DebuggerNonUserCode]
      public Guid Item2 {
        [DebuggerNonUserCode]
        get {
          return this.item2;
        }
      }
    }

    /// <summary>
    /// Debugger proxy for case 0. It re-exposes the fields hidden by DebuggerBrowsable Never.
    /// </summary>
    [SpecialName]
    internal class PassDescriptionDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ServerBridgeMsg.PassDescription _obj;

      [DebuggerNonUserCode]
      public PassDescriptionDebugView(ServerBridgeMsg.PassDescription obj) {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public PeerId Item1 {
        [DebuggerNonUserCode]
        get {
          return this._obj.item1;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
      [DebuggerNonUserCode]
      public RTCSessionDescription Item2 {
        [DebuggerNonUserCode]
        get {
          return this._obj.item2;
        }
      }
    }

    /// <summary>
    /// Debugger proxy for case 1, showing the peer id and the raw candidate object.
    /// </summary>
    [SpecialName]
    internal class PassCandidateDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ServerBridgeMsg.PassCandidate _obj;

      [DebuggerNonUserCode]
      public PassCandidateDebugView(ServerBridgeMsg.PassCandidate obj) {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public PeerId Item1 {
        [DebuggerNonUserCode]
        get {
          return this._obj.item1;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
      [DebuggerNonUserCode]
      public object Item2 {
        [DebuggerNonUserCode]
        get {
          return this._obj.item2;
        }
      }
    }

    /// <summary>
    /// Debugger proxy for case 2, showing the signed message.
    /// </summary>
    [SpecialName]
    internal class PeerConnectedDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ServerBridgeMsg.PeerConnected _obj;

      [DebuggerNonUserCode]
      public PeerConnectedDebugView(ServerBridgeMsg.PeerConnected obj) {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
      [DebuggerNonUserCode]
      public SignedMessage<ConnectionMsg> Item {
        [DebuggerNonUserCode]
        get {
          return this._obj.item;
        }
      }
    }

    /// <summary>
    /// Debugger proxy for case 3, showing the option and the Guid.
    /// </summary>
    [SpecialName]
    internal class ConnectToDeviceDebugView {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ServerBridgeMsg.ConnectToDevice _obj;

      [DebuggerNonUserCode]
      public ConnectToDeviceDebugView(ServerBridgeMsg.ConnectToDevice obj) {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
      [DebuggerNonUserCode]
      public FSharpOption<string> Item1 {
        [DebuggerNonUserCode]
        get {
          return this._obj.item1;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 3, 1)]
      [DebuggerNonUserCode]
      public Guid Item2 {
        [DebuggerNonUserCode]
        get {
          return this._obj.item2;
        }
      }
    }
  }
}
