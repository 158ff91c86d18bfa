/*
 * Holds WebRTC helper types and the routines that deliver text over real and virtual data
 * channels. PeerConfig and PermisionGroup are immutable records with field-by-field equality,
 * ordering and hashing, and RTCIceComponent is a two-case tag type. receiveString and
 * setOnStringMessage share the channel's message list and lock, so text that arrives before a
 * handler exists is queued and later replayed in order. dispatchMessage gets a payload, a
 * one-character selector and a GUID, and routes them through a GUID-keyed dictionary of
 * VirtualDataChannel objects: "0" delivers text, "1" opens a channel requested by the peer, "2"
 * confirms a channel opened locally, and "3" closes one. createDataChannel, removeDataChannel and
 * closeAll change the same dictionary, so a channel exists for dispatch only between registration
 * and removal.
 */
using Dbg = System.Diagnostics.Debug;
using Cnv = System.Convert;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;

using System.Linq;
using FSharp.Control;
using Microsoft.FSharp.Control;
using System.IO;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.LanguagePrimitives;


namespace WelsaRen
{
	[CompilationMapping(SourceConstructFlags.Module)]
	public static partial class WebRTC
	{
		/// <summary>
		/// One pool shared by every caller. The getter returns the same static field from
		/// StartupCode each time, so it never creates a new pool.
		/// </summary>
		[CompilationMapping(SourceConstructFlags.Value)]
		public static System.Buffers.ArrayPool<byte> webRTCArrayPool
		{
			get
			{
                return StartupCode.WebRTC.webRTCArrayPool;
			}
		}

		[Serializable]
		[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
		[DebuggerDisplay("{__DebugDisplay(),nq}")]
		[CompilationMapping(SourceConstructFlags.SumType)]
		public sealed partial class RTCIceComponent : IEquatable<RTCIceComponent>, System.Collections.IStructuralEquatable, IComparable<RTCIceComponent>, IComparable, System.Collections.IStructuralComparable
		{
			/// <summary>
			/// 0 means RTP and 1 means RTCP. IsRTP, IsRTCP and Tag all read this value.
			/// </summary>
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal readonly int _tag;

			/// <summary>
			/// Each case is built once here, and the RTP and RTCP getters return these same
			/// objects, so every use of a case refers to one shared instance.
			/// </summary>
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal static readonly RTCIceComponent _unique_RTP = new RTCIceComponent(0);

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal static readonly RTCIceComponent _unique_RTCP = new RTCIceComponent(1);

			[DebuggerNonUserCode]
			internal RTCIceComponent(int _tag)
			{
				this._tag = _tag;
			}

            [DebuggerNonUserCode]
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public static RTCIceComponent RTP
			{
				[CompilationMapping(SourceConstructFlags.UnionCase, 0)]
				get
				{
					return _unique_RTP;
				}
			}

			[DebuggerNonUserCode]
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public bool IsRTP
			{
				[DebuggerNonUserCode]
				get
				{
					return Tag == 0;
				}
			}

            [DebuggerNonUserCode]
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public static RTCIceComponent RTCP
			{
				[CompilationMapping(SourceConstructFlags.UnionCase, 1)]
				get
				{
					return _unique_RTCP;
				}
			}

			[DebuggerNonUserCode]
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public bool IsRTCP
			{
				[DebuggerNonUserCode]
				get
				{
					return Tag == 1;
				}
			}

			[DebuggerNonUserCode]
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public int Tag
			{
				[DebuggerNonUserCode]
				get
				{
					return _tag;
				}
			}
		}

		/// <summary>
		/// A record of six fields, set only by the constructor. Equality, ordering and hashing all
		/// use these six fields.
		/// </summary>
		[Serializable]
		[CompilationMapping(SourceConstructFlags.RecordType)]
		public sealed class PeerConfig : IEquatable<PeerConfig>, System.Collections.IStructuralEquatable, IComparable<PeerConfig>, IComparable, System.Collections.IStructuralComparable
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal string name;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal Shared.DeviceType deviceType;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal string peerApiVersion;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal long supportedCapabilities;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal long requestedCapabilities;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal int maxAuxConnections;

			[CompilationMapping(SourceConstructFlags.Field, 0)]
			public string Name
			{
				get
				{
					return name;
				}
			}

			[CompilationMapping(SourceConstructFlags.Field, 1)]
			public Shared.DeviceType DeviceType
			{
				get
				{
					return deviceType;
				}
			}

			[CompilationMapping(SourceConstructFlags.Field, 2)]
			public string PeerApiVersion
			{
				get
				{
					return peerApiVersion;
				}
			}

			[CompilationMapping(SourceConstructFlags.Field, 3)]
			public long SupportedCapabilities
			{
				get
				{
					return supportedCapabilities;
				}
			}

			[CompilationMapping(SourceConstructFlags.Field, 4)]
			public long RequestedCapabilities
			{
				get
				{
					return requestedCapabilities;
				}
			}

			[CompilationMapping(SourceConstructFlags.Field, 5)]
			public int MaxAuxConnections
			{
				get
				{
					return maxAuxConnections;
				}
			}

			public PeerConfig(string name, Shared.DeviceType deviceType, string peerApiVersion, long supportedCapabilities, long requestedCapabilities, int maxAuxConnections)
			{
				this.name = name;
				this.deviceType = deviceType;
				this.peerApiVersion = peerApiVersion;
				this.supportedCapabilities = supportedCapabilities;
				this.requestedCapabilities = requestedCapabilities;
				this.maxAuxConnections = maxAuxConnections;
			}

			public override string ToString()
			{
				// "%+A" is F#'s structured print format; it writes the record with its field names
				// and values.
				return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<PeerConfig, string>, Unit, string, string, PeerConfig>("%+A")).Invoke(this);
			}

			/// <summary>
			/// Orders field by field in declaration order and stops at the first field that
			/// differs: name, then deviceType, then the four fields handled by
			/// ComparePeerConfigRest. A null argument sorts before any instance, so a non-null
			/// object compared with null returns 1.
			/// </summary>
			public int CompareTo(PeerConfig obj)
			{
				if (this != null)
				{
					if (obj != null)
					{
						int num = default(int);
						// string.CompareOrdinal compares character codes and can return any
						// negative or positive number, not just -1 or 1. Callers must test the
						// sign only.
						num = string.CompareOrdinal(name, obj.name);
						if (num < 0)
						{
							return num;
						}
						if (num > 0)
						{
							return num;
						}
						int num2 = default(int);
						Shared.DeviceType deviceType = this.deviceType;
						Shared.DeviceType deviceType2 = obj.deviceType;
						int num3;
						// The enum values are compared by their underlying numbers, so the result
						// is the order of declaration only if the enum values rise in that order.
						if (deviceType < deviceType2)
						{
							num3 = -1;
						}
						else
						{
							num3 = ((deviceType > deviceType2) ? 1 : 0);
						}
						num2 = num3;
						if (num2 < 0)
						{
							return num2;
						}
						if (num2 > 0)
						{
							return num2;
						}
						return ComparePeerConfigRest(this, obj, null);
					}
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
				// The cast throws InvalidCastException for any object that is not a PeerConfig. A
				// null argument casts to null and returns 1.
				return CompareTo((PeerConfig)obj);
			}

			/// <summary>
			/// Gives the same order as CompareTo(PeerConfig). The comparer comp is never passed on,
			/// so a custom comparer has no effect on this record.
			/// </summary>
			public int CompareTo(object obj, System.Collections.IComparer comp)
			{
				PeerConfig objTemp = (PeerConfig)obj;
				if (this != null)
				{
					if (objTemp != null)
					{
						int num = default(int);
						num = string.CompareOrdinal(name, objTemp.name);
						if (num < 0)
						{
							return num;
						}
						if (num > 0)
						{
							return num;
						}
						int num2 = default(int);
						Shared.DeviceType deviceType = this.deviceType;
						Shared.DeviceType deviceType2 = objTemp.deviceType;
						int num3;
						if (deviceType < deviceType2)
						{
							num3 = -1;
						}
						else
						{
							num3 = ((deviceType > deviceType2) ? 1 : 0);
						}
						num2 = num3;
						if (num2 < 0)
						{
							return num2;
						}
						if (num2 > 0)
						{
							return num2;
						}
						return ComparePeerConfigRestStructural(this, objTemp, null);
					}
					return 1;
				}
				if (objTemp != null)
				{
					return -1;
				}
				return 0;
			}

			public int GetHashCode(System.Collections.IEqualityComparer comp)
			{
				if (this != null)
				{
					// Also ignores comp. It hashes the same six fields that Equals compares, so
					// equal records always give equal hashes.
					return HashPeerConfig(this, null);
				}
				return 0;
			}

			public sealed override int GetHashCode()
			{
				return GetHashCode(GenericEqualityComparer);
			}

			/// <summary>
			/// Uses ordinal string equality and exact equality of numbers and enums. Every field
			/// must match, and a non-PeerConfig argument or null returns false.
			/// </summary>
			public bool Equals(object obj, System.Collections.IEqualityComparer comp)
			{
				if (this != null)
				{
					PeerConfig obj2 = obj as PeerConfig;
					if (obj2 != null)
					{
						if (string.Equals(this.name, obj2.name))
						{
							if (this.deviceType == obj2.deviceType)
							{
								if (string.Equals(this.peerApiVersion, obj2.peerApiVersion))
								{
									if (this.supportedCapabilities == obj2.supportedCapabilities)
									{
										if (this.requestedCapabilities == obj2.requestedCapabilities)
										{
											return this.maxAuxConnections == obj2.maxAuxConnections;
										}
										return false;
									}
									return false;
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

			public bool Equals(PeerConfig obj)
			{
				if (this != null)
				{
					if (obj != null)
					{
						if (string.Equals(this.name, obj.name))
						{
							if (this.deviceType == obj.deviceType)
							{
								if (string.Equals(this.peerApiVersion, obj.peerApiVersion))
								{
									if (this.supportedCapabilities == obj.supportedCapabilities)
									{
										if (this.requestedCapabilities == obj.requestedCapabilities)
										{
											return this.maxAuxConnections == obj.maxAuxConnections;
										}
										return false;
									}
									return false;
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
				// The as cast gives null for null or for another type. Both cases return false
				// without calling Equals(PeerConfig).
				PeerConfig obj2 = obj as PeerConfig;
				if (obj2 != null)
				{
					return Equals(obj2);
				}
				return false;
			}

			/// <summary>
			/// Compares the fields that follow name and deviceType. Each long comparison is reduced
			/// to -1, 0 or 1 before the cast to int, so a large difference cannot overflow or flip
			/// the sign. The unitVar argument is not used.
			/// </summary>
			internal static int ComparePeerConfigRest(PeerConfig @this, PeerConfig obj, Unit unitVar)
			{
				int dependentTemp = default(int);
				dependentTemp = string.CompareOrdinal(@this.peerApiVersion, obj.peerApiVersion);
				if (dependentTemp < 0)
				{
					return dependentTemp;
				}
				if (dependentTemp > 0)
				{
					return dependentTemp;
				}
				long result = 0;

				if (@this.supportedCapabilities.CompareTo(obj.supportedCapabilities) < 0)
				{
					result = -1;
				}
				else
				{
					result = (@this.supportedCapabilities.CompareTo(obj.supportedCapabilities) > 0) ? 1 : 0;
				}

				dependentTemp = (int)result;
				if (dependentTemp < 0)
				{
					return dependentTemp;
				}
				if (dependentTemp > 0)
				{
					return dependentTemp;
				}
				long num;

				if (@this.requestedCapabilities.CompareTo(obj.requestedCapabilities) < 0)
				{
					num = -1;
				}
				else
				{
					num = (@this.requestedCapabilities.CompareTo(obj.requestedCapabilities) > 0) ? 1 : 0;
				}

				int result2 = (int)num;
				if (result2 < 0)
				{
					return result2;
				}
				if (result2 > 0)
				{
					return result2;
				}

				// The last tie-breaker. Only when all six fields are equal does the whole
				// comparison return 0.
				int num2 = @this.maxAuxConnections;
				int num3 = obj.maxAuxConnections;
				if (num2 < num3)
				{
					return -1;
				}
				return (num2 > num3) ? 1 : 0;
			}
			/// <summary>
			/// Does the same steps as ComparePeerConfigRest, in the same order. The structural
			/// CompareTo calls it, so both comparison paths always agree.
			/// </summary>
			internal static int ComparePeerConfigRestStructural(PeerConfig @this, PeerConfig objTemp, Unit unitVar)
			{
				int dependentTemp = string.CompareOrdinal(@this.peerApiVersion, objTemp.peerApiVersion);
				if (dependentTemp < 0)
				{
					return dependentTemp;
				}
				if (dependentTemp > 0)
				{
					return dependentTemp;
				}
				long result = 0;

				if (@this.supportedCapabilities.CompareTo(objTemp.supportedCapabilities) < 0)
				{
					result = -1;
				}
				else
				{
					result = (@this.supportedCapabilities.CompareTo(objTemp.supportedCapabilities) > 0) ? 1 : 0;
				}


				dependentTemp = (int)result;
				if (dependentTemp < 0)
				{
					return dependentTemp;
				}
				if (dependentTemp > 0)
				{
					return dependentTemp;
				}
				long result2 = 0;

				if (@this.requestedCapabilities.CompareTo(objTemp.requestedCapabilities) < 0)
				{
					result2 = -1;
				}
				else
				{
					result2 = (@this.requestedCapabilities.CompareTo(objTemp.requestedCapabilities) > 0) ? 1 : 0;
				}


				int result3 = (int)result2;
				if (result3 < 0)
				{
					return result3;
				}
				if (result3 > 0)
				{
					return result3;
				}
				int num = @this.maxAuxConnections;
				int num2 = objTemp.maxAuxConnections;
				if (num < num2)
				{
					return -1;
				}
				return (num > num2) ? 1 : 0;
			}
			/// <summary>
			/// Starts at 0 and folds the fields in reverse order, from maxAuxConnections to name,
			/// using num = -1640531527 + (field + (num &lt;&lt; 6) + (num &gt;&gt; 2)). Example:
			/// with maxAuxConnections = 2, the first step gives -1640531527 + (2 + 0 + 0) =
			/// -1640531525.
			/// </summary>
			internal static int HashPeerConfig(PeerConfig @this, Unit unitVar)
			{
				int num = 0;
				num = -1640531527 + (@this.maxAuxConnections + ((num << 6) + (num >> 2)));
				long value = @this.requestedCapabilities;
				// A long becomes an int by XORing its low and high 32 bits. For example,
				// 0x1_00000001 folds to 1 ^ 1 = 0.
				num = -1640531527 + (((int)value ^ (int)(value >> 32)) + ((num << 6) + (num >> 2)));
				value = @this.supportedCapabilities;
				num = -1640531527 + (((int)value ^ (int)(value >> 32)) + ((num << 6) + (num >> 2)));
				num = -1640531527 + (((@this.peerApiVersion == null) ? 0 : @this.peerApiVersion.GetHashCode()) + ((num << 6) + (num >> 2)));
				num = -1640531527 + ((int)@this.deviceType + ((num << 6) + (num >> 2)));
				return -1640531527 + (((@this.name == null) ? 0 : @this.name.GetHashCode()) + ((num << 6) + (num >> 2)));
			}
		}

		/// <summary>
		/// A record that pairs a permission id with a tick count. Equality, ordering and hashing
		/// use both fields, id first.
		/// </summary>
		[Serializable]
		[CompilationMapping(SourceConstructFlags.RecordType)]
		public sealed class PermisionGroup : IEquatable<PermisionGroup>, System.Collections.IStructuralEquatable, IComparable<PermisionGroup>, IComparable, System.Collections.IStructuralComparable
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal string permissionId;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal long ticks;

			[CompilationMapping(SourceConstructFlags.Field, 0)]
			public string PermissionId
			{
				get
				{
					return permissionId;
				}
			}

			[CompilationMapping(SourceConstructFlags.Field, 1)]
			public long Ticks
			{
				get
				{
					return ticks;
				}
			}

			public PermisionGroup(string permissionId, long ticks)
			{
				this.permissionId = permissionId;
				this.ticks = ticks;
			}

			public override string ToString()
			{
				return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<PermisionGroup, string>, Unit, string, string, PermisionGroup>("%+A")).Invoke(this);
			}

			/// <summary>
			/// Orders by permissionId (ordinal) and then by ticks. The ticks result is always -1, 0
			/// or 1, so the cast from long to int cannot lose the sign.
			/// </summary>
			public int CompareTo(PermisionGroup obj)
			{
				if (this != null)
				{
					if (obj != null)
					{
						int result = default(int);
						result = string.CompareOrdinal(permissionId, obj.permissionId);
						if (result < 0)
						{
							return result;
						}
						if (result > 0)
						{
							return result;
						}
						long result2 = default(long);
						if (ticks < obj.ticks)
						{
							result2 = -1L;
						}
						else
						{
							result2 = ((ticks > obj.ticks) ? 1 : 0);
						}
						return (int)result2;
					}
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
				return CompareTo((PermisionGroup)obj);
			}

			/// <summary>
			/// Gives the same order as CompareTo(PermisionGroup) and ignores comp. Any argument
			/// that is not a PermisionGroup fails at the cast.
			/// </summary>
			public int CompareTo(object obj, System.Collections.IComparer comp)
			{
				PermisionGroup obj2 = (PermisionGroup)obj;
				if (this != null)
				{
					if (obj2 != null)
					{
						int num = string.CompareOrdinal(permissionId, obj2.permissionId);
						if (num < 0)
						{
							return num;
						}
						if (num > 0)
						{
							return num;
						}
						long num2 = ticks;
						long num3 = obj2.ticks;
						if (num2 < num3)
						{
							return -1;
						}
						return (num2 > num3) ? 1 : 0;
					}
					return 1;
				}
				if (obj2 != null)
				{
					return -1;
				}
				return 0;
			}

			/// <summary>
			/// Folds ticks and then permissionId in the same way as HashPeerConfig. A null id adds
			/// 0.
			/// </summary>
			public int GetHashCode(System.Collections.IEqualityComparer comp)
			{
				if (this != null)
				{
					int num = 0;
					long value = ticks;
					num = -1640531527 + (((int)value ^ (int)(value >> 32)) + ((num << 6) + (num >> 2)));
					num = -1640531527 + (((permissionId == null) ? 0 : permissionId.GetHashCode()) + ((num << 6) + (num >> 2)));
					return num;
				}
				return 0;
			}

			public sealed override int GetHashCode()
			{
				return GetHashCode(GenericEqualityComparer);
			}

			public bool Equals(object obj, System.Collections.IEqualityComparer comp)
			{
				if (this != null)
				{
					PermisionGroup obj2 = obj as PermisionGroup;
					if (obj2 != null)
					{
						if (string.Equals(this.permissionId, obj2.permissionId))
						{
							return this.ticks == obj2.ticks;
						}
						return false;
					}
					return false;
				}
				return obj == null;
			}

			public bool Equals(PermisionGroup obj)
			{
				if (this != null)
				{
					if (obj != null)
					{
						if (string.Equals(this.permissionId, obj.permissionId))
						{
							return this.ticks == obj.ticks;
						}
						return false;
					}
					return false;
				}
				return obj == null;
			}

			public sealed override bool Equals(object obj)
			{
				PermisionGroup obj2 = obj as PermisionGroup;
				if (obj2 != null)
				{
					return Equals(obj2);
				}
				return false;
			}
		}

		/// <summary>
		/// Runs for each incoming text on a real channel. It holds the same lock as
		/// setOnStringMessage, so a message is either in the list before the replay or sent to the
		/// handler after it, never lost.
		/// </summary>
		internal static void receiveString(FSharpRef<RTCDataChannelBase> self, RTCDataChannelBase channel, string message, Unit unitVar0)
		{
			lock (channel.messageStringList)
			{
				// Before a handler is set, the flag is false and text is kept in arrival order.
				// Once it is true, text skips the list.
				if (channel.messageStringListCleared)
				{
					// The handler runs while the lock is held, so a slow handler delays every
					// other receiveString and setOnStringMessage call on this channel.
					IntrinsicFunctions.CheckThis(self.contents).OnStringMessage.Invoke(message);
				}
				else
				{
					channel.messageStringList.Add(message);
				}
			}
		}

		/// <summary>
		/// Sets the text handler and replays everything buffered so far, oldest first. The order
		/// matters: the handler is stored before the replay, and the flag is set only after Clear.
		/// Both run under the list's lock, so messages that arrive meanwhile wait for the replay
		/// and then go straight to the handler.
		/// </summary>
		internal static void setOnStringMessage(RTCDataChannelBase @this, FSharpFunc<string, Unit> messageHandler, Unit unitVar0)
		{
			lock (@this.messageStringList)
			{
				@this.onStringMessage = messageHandler;
				// Replays buffered text in the order it was added. If nothing was buffered,
				// ForEach does nothing and only the flag changes.
				@this.messageStringList.ForEach(new ReplayBufferedMessage(@this).Invoke);
				@this.messageStringList.Clear();
				// From here on receiveString delivers directly; this is never reset in the shown code, so
				// buffering happens only once per channel.
				@this.messageStringListCleared = true;
			}
		}

		/// <summary>
		/// Routes one message to the virtual channel keyed by guid. manager supplies the dictionary
		/// and outgoing channel, while self.contents receives the manager-level calls. A selector
		/// other than "0" to "3" does nothing.
		/// </summary>
		internal static void dispatchMessage(FSharpRef<VirtualDataChannelManager> self, VirtualDataChannelManager manager, string msg, string msgSelector, FSharpRef<Guid> guid, Unit unitVar0)
		{
			// "0" carries text for a channel that already exists. If the GUID is unknown, an error
			// is written to the console and the text is dropped.
			if (string.Equals(msgSelector, "0"))
			{
				VirtualDataChannel value = null;
				if (manager.dataChannels.TryGetValue(guid.contents, out value))
				{                 
					// Substring(37) keeps what follows the first 37 characters. That prefix
					// matches a 36-character GUID plus a one-character selector, like the
					// confirmation built below. A msg shorter than 37 characters throws
					// ArgumentOutOfRangeException, and one of exactly 37 gives an empty string.
					value.OnStringMessage.Invoke(msg.Substring(37));
				}
				else
				{
					PrintfModule.PrintFormatLineToTextWriter(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("Error: Virtual Datachannel not found"));
				}
				return;
			}
			// "1" means the peer opened a channel, and the payload is its label. If the GUID is
			// already registered, no channel is created and no confirmation is sent.
			if (string.Equals(msgSelector, "1"))
			{
				VirtualDataChannel value2 = null;
				if (manager.dataChannels.TryGetValue(guid.contents, out value2))
				{
					PrintfModule.PrintFormatLineToTextWriter(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("Error: Virtual Datachannel already exists"));
				}
				else
				{
					// The channel is registered and set Open before OnDataChannel runs, so the
					// handler can send on it and dispatchMessage can find it at once.
					VirtualDataChannel virtualDataChannel = new VirtualDataChannel(IntrinsicFunctions.CheckThis(self.contents), msg.Substring(37), guid.contents);
					manager.dataChannels[guid.contents] = virtualDataChannel;
					virtualDataChannel.InternalReadyState = RTCDataChannelState.Open;
					IntrinsicFunctions.CheckThis(self.contents).OnDataChannel.Invoke(virtualDataChannel);
                    // Confirmation is the GUID text followed by "2"; the peer handles it in the
                    // "2" branch below.
					// Started without awaiting and without a cancellation token, so a send failure
					// does not surface here and the local channel stays Open either way.
					FSharpAsync.Start(manager.managerOutDC.SendMsg(string.Concat(guid.contents.ToString(), "2")), null);
                }
				return;
			}
			// "2" is the peer's confirmation for a channel created locally through
			// createDataChannel. Here the channel is marked Open and OnOpen is raised.
			if (string.Equals(msgSelector, "2"))
			{
				VirtualDataChannel value3 = null;
				if (manager.dataChannels.TryGetValue(guid.contents, out value3))
				{
					value3.InternalReadyState = RTCDataChannelState.Open;
					value3.OnOpen.Invoke(null);
				}
				else
				{
					PrintfModule.PrintFormatLineToTextWriter(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("Error: Virtual Datachannel not found"));
				}
				return;
			}
			// "3" closes a channel. RemoveDataChannel runs before OnClose, so the handler sees the
			// channel Closed and already removed from the dictionary.
			if (string.Equals(msgSelector, "3"))
			{
				VirtualDataChannel value4 = null;
				if (manager.dataChannels.TryGetValue(guid.contents, out value4))
				{
					IntrinsicFunctions.CheckThis(self.contents).RemoveDataChannel(guid.contents, value4);
					value4.OnClose.Invoke(null);
				}
				else
				{
					PrintfModule.PrintFormatLineToTextWriter(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("Error: Virtual Datachannel not found"));
				}
			}
		}

		/// <summary>
		/// Unlike dispatchMessage, an unknown GUID is an error here. It writes to the console and
		/// then throws a plain Exception instead of returning null.
		/// </summary>
		internal static VirtualDataChannel getDataChannel(VirtualDataChannelManager @this, Guid guid, Unit unitVar0)
		{
			VirtualDataChannel result = null;
			if (@this.dataChannels.TryGetValue(guid, out result))
			{
				return result;
			}            
			PrintfModule.PrintFormatLineToTextWriter(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("Error: Virtual Datachannel not found"));
			throw new Exception("Error");
		}
		/// <summary>
		/// Registers a channel created locally. The indexer replaces any channel already stored
		/// under vDCId without closing it. Nothing here sets the channel Open; dispatchMessage does
		/// that only when the "2" confirmation arrives.
		/// </summary>
		internal static VirtualDataChannel createDataChannel(VirtualDataChannelManager @this, string label, Guid vDCId, Unit unitVar0)
		{
			VirtualDataChannel virtualDataChannel = new VirtualDataChannel(@this, label, vDCId);
			@this.dataChannels[vDCId] = virtualDataChannel;
			return virtualDataChannel;
		}

		/// <summary>
		/// Marks the channel Closed before removing it, so a caller still holding vDC sees the new
		/// state. Dictionary.Remove just returns false for an unknown id, so removing twice does
		/// not throw.
		/// </summary>
		internal static void removeDataChannel(VirtualDataChannelManager @this, Guid vcId, VirtualDataChannel vDC, Unit unitVar0)
		{
			vDC.InternalReadyState = RTCDataChannelState.Closed;
			@this.dataChannels.Remove(vcId);
		}

		/// <summary>
		/// Marks every registered channel Closed and raises its OnClose, then empties the dictionary. Clear
		/// comes after the iteration because a Dictionary throws if it is changed while being
		/// enumerated.
		/// </summary>
		internal static void closeAll(VirtualDataChannelManager @this, Unit unitVar0)
		{
			SeqModule.Iterate(new MarkChannelClosed(@this), @this.dataChannels);
			// After this, lookups by any old GUID in dispatchMessage or getDataChannel report the
			// channel as not found.
			@this.dataChannels.Clear();
		}
	}
}
