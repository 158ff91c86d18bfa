/*
 * Holds the client core's data. StringStorage is a key-value store made of functions, with typed
 * helpers that save drive paths, mapped paths, the theme and a private key as strings.
 * Dependencies bundles host-supplied functions and device facts, and the immutable CoreModel
 * record holds connection, peer, login and file-system state. CoreModel holds a Dependencies,
 * which holds the StringStorage, so code with a model reaches persistence through
 * model.Dependencies.Storage. The storage helpers write JSON through Thoth.Json with the shared
 * Config.extra coders, and on reading fall back to an empty collection or a default instead of
 * failing. Debugger views for UploadProgress cases show each case's fields as named properties.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System.Net.Http;
using Microsoft.FSharp.Control;
using Thoth.Json.Net;

namespace WelsaRen
{
    public static partial class CoreTypes
    {
        public abstract partial class UploadProgress : System.IEquatable<UploadProgress>, System.IComparable<UploadProgress>, System.Collections.IStructuralEquatable, System.Collections.IStructuralComparable, System.IComparable
        {
            internal partial class PreparingDebugView
            {
                /// <summary>
                /// Shows the current file of a Preparing progress value as a named property in the
                /// debugger. It reads the case's stored field directly on each access.
                /// </summary>
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 1)]
                [System.Diagnostics.DebuggerNonUserCode()]
                public string currentFile
                {
                    [System.Diagnostics.DebuggerNonUserCode()]
                    get
                    {
                        return _obj._currentFile;
                    }
                }
            }

            /// <summary>
            /// Debugger display for an Uploading progress value: it wraps the case object and
            /// exposes percent and bps as read-only properties, so inspecting an upload shows its
            /// numbers rather than the backing fields.
            /// </summary>
            [System.Runtime.CompilerServices.SpecialName]
            internal class UploadingDebugView
            {
                /// <summary>
                /// Hidden from the debugger so only the named properties below appear, not the
                /// wrapped object as a second entry.
                /// </summary>
                [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
                internal UploadProgress.Uploading _obj;

                /// <summary>
                /// Keeps a reference to the Uploading case rather than copying its fields, so each
                /// property reads the object as it is when inspected.
                /// </summary>
                [System.Diagnostics.DebuggerNonUserCode()]
                public UploadingDebugView(UploadProgress.Uploading obj)
                {
                    _obj = obj;
                }

                /// <summary>
                /// Returns the stored percent as a double exactly as held; nothing here clamps it
                /// to a 0 to 100 range.
                /// </summary>
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
                [System.Diagnostics.DebuggerNonUserCode()]
                public double percent
                {
                    [System.Diagnostics.DebuggerNonUserCode()]
                    get
                    {
                        return _obj._percent;
                    }
                }

                /// <summary>
                /// The bps value is a long, passed through as stored with no conversion or scaling.
                /// </summary>
                [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 1)]
                [System.Diagnostics.DebuggerNonUserCode()]
                public long bps
                {
                    [System.Diagnostics.DebuggerNonUserCode()]
                    get
                    {
                        return _obj._bps;
                    }
                }
            }
        }

        /// <summary>
        /// Record of three functions over a string key-value store: Get looks a key up, Set is
        /// curried (key first, then value) and Clear takes unit. The typed methods below are built
        /// only on Get and Set, each with a fixed key, so any store that supplies these functions
        /// also gets drive, theme, key and mapped-path persistence.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        [System.Serializable()]
        public sealed class StringStorage
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly FSharpFunc<string, string> _get;

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
            public FSharpFunc<string, string> Get => _get;

            /// <summary>
            /// Because Set is curried, a write is _set.Invoke(key).Invoke(value), which is the
            /// shape used by SetDrives, SetMappedPaths and CreateOrGetPrivateKey.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly FSharpFunc<string, FSharpFunc<string, Unit>> _set;

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
            public FSharpFunc<string, FSharpFunc<string, Unit>> Set => _set;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly FSharpFunc<Unit, Unit> _clear;

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
            public FSharpFunc<Unit, Unit> Clear => _clear;

            /// <summary>
            /// Stores the three functions as given; none is checked for null here, so a null only
            /// shows up when a helper invokes it.
            /// </summary>
            public StringStorage(FSharpFunc<string, string> get, FSharpFunc<string, FSharpFunc<string, Unit>> set, FSharpFunc<Unit, Unit> clear)
            {
                this._get = get;
                this._set = set;
                this._clear = clear;
            }

            /// <summary>
            /// Formats the record with F#'s %+A structured printer, the same pattern the other two
            /// records in this class use.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<StringStorage, System.String>, Unit, System.String, System.String, StringStorage>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Reads the "DrivePaths" entry and decodes it as a set of strings. A null from Get is
            /// turned into an empty string first, so the decoder is never handed null. Any decode
            /// error yields an empty set, so a missing or damaged entry reads as no drives rather
            /// than an exception.
            /// </summary>
            public FSharpSet<String> GetDrives()
            {
                // The decoder is generated with Config.extra, the same extra coders SetDrives uses
                // to encode, which keeps a write followed by a read consistent.
                var r = Thoth.Json.Net.Decode.fromString(Thoth.Json.Net.Decode.Auto.generateDecoder<FSharpSet<string>>(null, FSharpOption<ExtraCoders>.Some(Config.extra)),
                    Operators.DefaultArg(Microsoft.FSharp.Core.OptionModule.OfObj(_get.Invoke("DrivePaths")), ""));

                // Only an Ok result is returned; an Error's message is discarded, so callers
                // cannot tell a missing entry from a malformed one.
                if (r.IsOk) return r.ResultValue;
                else return SetModule.Empty<string>();
            }

            /// <summary>
            /// Overwrites the whole "DrivePaths" entry with the JSON of the given set. Nothing is
            /// merged with what was stored, so callers must pass the complete set, for example the
            /// result of GetDrives with a path added.
            /// </summary>
            public void SetDrives(FSharpSet<String> drives)
            {
                // The 4 is the indentation width passed to Thoth's Auto.toString; the Config.extra
                // coders match those used by GetDrives.
                _set.Invoke("DrivePaths").Invoke(Thoth.Json.Net.Encode.Auto.toString(4, drives, null, FSharpOption<ExtraCoders>.Some(Config.extra), null));
            }

            /// <summary>
            /// Parses the "Theme" entry as a Theme member name, falling back to Theme.Light. A null
            /// entry becomes an empty string before parsing, and any text TryParse rejects also
            /// gives Light. The fallback is not written back, so the store stays unchanged until
            /// something else sets the theme.
            /// </summary>
            public Theme GetTheme()
            {
                Theme parse;

                // This Enum.TryParse overload is case-sensitive, and it also accepts a numeric
                // string, returning that number as a Theme even if no member has that value.
                if (Enum.TryParse(Operators.DefaultArg(Microsoft.FSharp.Core.OptionModule.OfObj(_get.Invoke("Theme")), ""), out parse))
                    return parse;
                else return Theme.Light;
            }

            /// <summary>
            /// Returns the stored private key when the "PrivateKey" entry, decoded by
            /// Shared.Security.FromURIBase64, is exactly 32 bytes long. Otherwise it creates a
            /// random key through the ed25519 dependency, stores it encoded with ToURIBase64, and
            /// returns it. A stored value of another length, for example 16 bytes, is replaced and
            /// its old contents lost.
            /// </summary>
            public byte[] CreateOrGetPrivateKey()
            {
                FSharpOption<byte[]> storedKey = Shared.Security.FromURIBase64(_get.Invoke("PrivateKey"));
                byte[] newKey;

                // The type pattern does not match None, which F# represents as null. A None result
                // therefore falls to the else branch along with a key of the wrong length.
                if (storedKey is FSharpOption<byte[]> key && key.Value.Length == 32) return key.Value;
                else
                {
                    newKey = DependenciesImplementation.ed25519.CreateRandomPrivateKey();
                    // Written before returning so the next call finds a 32-byte key and returns
                    // it, instead of generating a different one each time.
                    _set.Invoke("PrivateKey").Invoke(Shared.Security.ToURIBase64(newKey));
                    return newKey;
                }
            }

            /// <summary>
            /// Same read-and-decode pattern as GetDrives, for the "MappedPaths" entry, which
            /// decodes as a map from Guid to path string. A null entry becomes an empty string, and
            /// any decode error gives an empty map.
            /// </summary>
            public FSharpMap<Guid, string> GetMappedPaths()
            {
                var r = Thoth.Json.Net.Decode.fromString(Thoth.Json.Net.Decode.Auto.generateDecoder<FSharpMap<Guid, string>>(null, FSharpOption<ExtraCoders>.Some(Config.extra)),
                    Operators.DefaultArg(Microsoft.FSharp.Core.OptionModule.OfObj(_get.Invoke("MappedPaths")), ""));

                // As with drives, only Ok is returned and the error text is dropped.
                if (r.IsOk) return r.ResultValue;
                else return MapModule.Empty<System.Guid, string>();
            }

            /// <summary>
            /// Replaces the whole "MappedPaths" entry with the JSON of the given map, so keys left
            /// out of the argument are removed from storage; GetMappedPaths reads it back with the
            /// same coders.
            /// </summary>
            public void SetMappedPaths(FSharpMap<Guid, string> mappedPaths)
            {
                _set.Invoke("MappedPaths").Invoke(Thoth.Json.Net.Encode.Auto.toString(4, mappedPaths, null, FSharpOption<ExtraCoders>.Some(Config.extra), null));
            }
        }

        /// <summary>
        /// Record of what the host platform supplies to the core: the StringStorage, functions for
        /// the device name and mount point, a function that yields an optional file system for a
        /// string, functions to open a file and to test whether one can be opened, a notification
        /// sink, plus the device type and a device info string. Fields are set once in the
        /// constructor and exposed only through read-only properties.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        [System.Serializable()]
        public sealed class Dependencies
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly global::WelsaRen.CoreTypes.StringStorage _storage;
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
            public global::WelsaRen.CoreTypes.StringStorage Storage => _storage;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, string> _getName;
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
            public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, string> GetName => _getName;
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Microsoft.FSharp.Core.FSharpFunc<Notification, Microsoft.FSharp.Core.Unit> _notificationHandler;

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
            public Microsoft.FSharp.Core.FSharpFunc<Notification, Microsoft.FSharp.Core.Unit> NotificationHandler => _notificationHandler;

            /// <summary>
            /// Returns an option, so callers must handle None rather than expect a file system for
            /// every string passed in.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpOption<global::WelsaRen.Dependencies.IFileSystem>> _fsCreator;
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
            public Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpOption<global::WelsaRen.Dependencies.IFileSystem>> FSCreator => _fsCreator;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Microsoft.FSharp.Core.FSharpFunc<Unit, string> _getMountPoint;

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
            public Microsoft.FSharp.Core.FSharpFunc<Unit, string> GetMountPoint => _getMountPoint;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Microsoft.FSharp.Core.FSharpFunc<string, Unit> _openFile;

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
            public Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> OpenFile => _openFile;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Microsoft.FSharp.Core.FSharpFunc<string, bool> _canOpenFile;

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 6)]
            public Microsoft.FSharp.Core.FSharpFunc<string, bool> CanOpenFile => _canOpenFile;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly global::Shared.DeviceType _deviceType;

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 7)]
            public global::Shared.DeviceType DeviceType => _deviceType;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly System.String _deviceInfo;

            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 8)]
            public System.String DeviceInfo => _deviceInfo;

            /// <summary>
            /// Arguments follow the record's field order, indices 0 to 8 in the mapping attributes;
            /// values are stored as passed with no validation.
            /// </summary>
            public Dependencies(global::WelsaRen.CoreTypes.StringStorage storage, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, System.String> getName, Microsoft.FSharp.Core.FSharpFunc<Notification, Microsoft.FSharp.Core.Unit> notificationHandler, Microsoft.FSharp.Core.FSharpFunc<System.String, Microsoft.FSharp.Core.FSharpOption<global::WelsaRen.Dependencies.IFileSystem>> fSCreator, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, System.String> getMountPoint, Microsoft.FSharp.Core.FSharpFunc<System.String, Microsoft.FSharp.Core.Unit> openFile, Microsoft.FSharp.Core.FSharpFunc<System.String, System.Boolean> canOpenFile, global::Shared.DeviceType deviceType, System.String deviceInfo)
            {
                this._storage = storage;
                this._getName = getName;
                this._notificationHandler = notificationHandler;
                this._fsCreator = fSCreator;
                this._getMountPoint = getMountPoint;
                this._openFile = openFile;
                this._canOpenFile = canOpenFile;
                this._deviceType = deviceType;
                this._deviceInfo = deviceInfo;
            }

            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Dependencies, string>, Unit, string, string, Dependencies>("%+A")).Invoke(this);
            }
        }

        /// <summary>
        /// Immutable state record for the core. All 18 fields are readonly and set only by the
        /// constructor, so any change means building a new CoreModel with every value supplied. It
        /// holds the key pair, peers by string key, pending connections with times, per-Guid
        /// callbacks, the bridge connection state and optional hub, the Dependencies, naming and
        /// login data, path and share mappings, devices, the mountable file system and per-key
        /// scheduled bridge messages.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        [System.Serializable()]
        public sealed class CoreModel
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly global::Shared.Client.KeyPair _id;
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
            public global::Shared.Client.KeyPair Id => _id;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Microsoft.FSharp.Collections.FSharpMap<string, CoreTypes.Peer> _peers;
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
            public Microsoft.FSharp.Collections.FSharpMap<System.String, global::WelsaRen.CoreTypes.Peer> Peers => _peers;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Microsoft.FSharp.Collections.FSharpMap<System.Guid, System.DateTime> _pendingConnections;
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
            public Microsoft.FSharp.Collections.FSharpMap<System.Guid, System.DateTime> PendingConnections => _pendingConnections;

            /// <summary>
            /// Each entry, keyed by Guid, pairs a Type with a function taking the result as object
            /// and a function taking an exception, so a single entry can report either success or
            /// failure.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Microsoft.FSharp.Collections.FSharpMap<System.Guid, System.Tuple<System.Type, Microsoft.FSharp.Core.FSharpFunc<System.Object, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit>>> _callbacks;
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
            public Microsoft.FSharp.Collections.FSharpMap<System.Guid, System.Tuple<System.Type, Microsoft.FSharp.Core.FSharpFunc<System.Object, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit>>> Callbacks => _callbacks;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly global::Shared.BridgeConnectionState _bridgeConnected;
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
            public global::Shared.BridgeConnectionState BridgeConnected => _bridgeConnected;

            /// <summary>
            /// Optional: None means no hub is held, so code must match on it before sending bridge
            /// messages through it.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Microsoft.FSharp.Core.FSharpOption<Fable.SignalR.Elmish.Elmish.Hub<global::Shared.BridgeMessages.ServerBridgeMsg, global::Shared.BridgeMessages.ClientBridgeMsg>> _hub;
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
            public Microsoft.FSharp.Core.FSharpOption<Fable.SignalR.Elmish.Elmish.Hub<global::Shared.BridgeMessages.ServerBridgeMsg, global::Shared.BridgeMessages.ClientBridgeMsg>> Hub => _hub;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly global::WelsaRen.CoreTypes.Dependencies _dependencies;
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 6)]
            public WelsaRen.CoreTypes.Dependencies Dependencies => _dependencies;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly System.String _displayName;
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 7)]
            public System.String DisplayName => _displayName;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Microsoft.FSharp.Collections.FSharpSet<System.String> _localGroups;
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 8)]
            public Microsoft.FSharp.Collections.FSharpSet<System.String> LocalGroups => _localGroups;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Microsoft.FSharp.Core.FSharpOption<global::Shared.TokenResult> _loginToken;
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 9)]
            public Microsoft.FSharp.Core.FSharpOption<global::Shared.TokenResult> LoginToken => _loginToken;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Microsoft.FSharp.Collections.FSharpMap<System.Guid, System.String> _mappedPaths;
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 10)]
            public Microsoft.FSharp.Collections.FSharpMap<System.Guid, System.String> MappedPaths => _mappedPaths;

            /// <summary>
            /// MappedShares maps strings to Guids, while MappedPaths maps Guids to strings; this
            /// record does not keep the two consistent, so code updating one must decide what to do
            /// with the other.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Microsoft.FSharp.Collections.FSharpMap<System.String, System.Guid> _mappedShares;
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 11)]
            public Microsoft.FSharp.Collections.FSharpMap<System.String, System.Guid> MappedShares => _mappedShares;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Microsoft.FSharp.Collections.FSharpMap<System.Guid, global::Shared.Device> _devices;
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 12)]
            public Microsoft.FSharp.Collections.FSharpMap<System.Guid, global::Shared.Device> Devices => _devices;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly global::WelsaRen.Dependencies.IMountableFileSystem _vfs;
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 13)]
            public global::WelsaRen.Dependencies.IMountableFileSystem VFS => _vfs;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly System.Boolean _loggingIn;
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 14)]
            public System.Boolean LoggingIn => _loggingIn;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Microsoft.FSharp.Core.FSharpOption<System.Boolean> _apiVersionCompatible;
            /// <summary>
            /// Three states: None, Some true and Some false. None is a separate state from Some
            /// false and must be handled on its own.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 15)]
            public Microsoft.FSharp.Core.FSharpOption<System.Boolean> ApiVersionCompatible => _apiVersionCompatible;

            /// <summary>
            /// Holds a list of client bridge messages for each string key; the map and lists are
            /// immutable, so adding a message means building a new map and a new CoreModel.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Microsoft.FSharp.Collections.FSharpMap<System.String, Microsoft.FSharp.Collections.FSharpList<global::Shared.BridgeMessages.ClientBridgeMsg>> _scheduledBridgeMessages;
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 16)]
            public Microsoft.FSharp.Collections.FSharpMap<string, Microsoft.FSharp.Collections.FSharpList<global::Shared.BridgeMessages.ClientBridgeMsg>> ScheduledBridgeMessages => _scheduledBridgeMessages;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly System.Boolean _idReceived;
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 17)]
            public System.Boolean IdReceived => _idReceived;

            /// <summary>
            /// Parameters follow field indices 0 to 17 and are stored as passed; nothing is
            /// checked, so a null Dependencies or VFS is only noticed when used.
            /// </summary>
            public CoreModel(global::Shared.Client.KeyPair id, Microsoft.FSharp.Collections.FSharpMap<System.String, global::WelsaRen.CoreTypes.Peer> peers, Microsoft.FSharp.Collections.FSharpMap<System.Guid, System.DateTime> pendingConnections, Microsoft.FSharp.Collections.FSharpMap<System.Guid, System.Tuple<System.Type, Microsoft.FSharp.Core.FSharpFunc<System.Object, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit>>> callbacks, global::Shared.BridgeConnectionState bridgeConnected, Microsoft.FSharp.Core.FSharpOption<Fable.SignalR.Elmish.Elmish.Hub<global::Shared.BridgeMessages.ServerBridgeMsg, global::Shared.BridgeMessages.ClientBridgeMsg>> hub, global::WelsaRen.CoreTypes.Dependencies dependencies, System.String displayName, Microsoft.FSharp.Collections.FSharpSet<System.String> localGroups, Microsoft.FSharp.Core.FSharpOption<global::Shared.TokenResult> loginToken, Microsoft.FSharp.Collections.FSharpMap<System.Guid, System.String> mappedPaths, Microsoft.FSharp.Collections.FSharpMap<System.String, System.Guid> mappedShares, Microsoft.FSharp.Collections.FSharpMap<System.Guid, global::Shared.Device> devices, global::WelsaRen.Dependencies.IMountableFileSystem vFS, System.Boolean loggingIn, Microsoft.FSharp.Core.FSharpOption<System.Boolean> apiVersionCompatible, Microsoft.FSharp.Collections.FSharpMap<System.String, Microsoft.FSharp.Collections.FSharpList<global::Shared.BridgeMessages.ClientBridgeMsg>> scheduledBridgeMessages, System.Boolean idReceived)
            {
                this._id = id;
                this._peers = peers;
                this._pendingConnections = pendingConnections;
                this._callbacks = callbacks;
                this._bridgeConnected = bridgeConnected;
                this._hub = hub;
                this._dependencies = dependencies;
                this._displayName = displayName;
                this._localGroups = localGroups;
                this._loginToken = loginToken;
                this._mappedPaths = mappedPaths;
                this._mappedShares = mappedShares;
                this._devices = devices;
                this._vfs = vFS;
                this._loggingIn = loggingIn;
                this._apiVersionCompatible = apiVersionCompatible;
                this._scheduledBridgeMessages = scheduledBridgeMessages;
                this._idReceived = idReceived;
            }

            /// <summary>
            /// Uses the same %+A structured formatting as StringStorage and Dependencies.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<CoreModel, string>, Unit, string, string, CoreModel>("%+A")).Invoke(this);
            }
        }
    }
}
