/*
 * Bundles forty-two asynchronous operations into one object shaped as an F# record, each stored as
 * an FSharpFunc that takes a single argument (often a System.Tuple) and returns an FSharpAsync
 * describing the work. The constructor receives every function positionally and keeps it in an
 * internal field, and a getter-only property hands that same function back. So a caller reads a
 * property, invokes the function with its argument, then starts the returned async to get the
 * result. The type holds no logic of its own; what each call does depends entirely on the
 * functions passed in. ToString renders the whole record through F#'s structured %+A formatting.
 */
using System;
using RTC;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Shared
{
  /// <summary>
  /// [Serializable] opts the class into runtime serialization, which can only succeed if every
  /// stored function object is itself serializable. The RecordType mapping lets F# code and
  /// FSharp.Core reflection, such as FSharpType.IsRecord, FSharpValue.GetRecordFields and
  /// FSharpValue.MakeRecord, treat this class as a record rather than a plain class.
  /// </summary>
  [Serializable]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class IDefaultApi
    {
        /// <summary>
        /// Every backing field here follows this pattern. It is internal and hidden from the
        /// debugger's variable view, so a debugger shows only the public property. It is not
        /// readonly, but in the shown code only the constructor assigns it.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpFunc<global::Shared.RegisterModel, global::Microsoft.FSharp.Control.FSharpAsync<string>> register;

        /// <summary>
        /// The index 0 must match this value's position among the constructor parameters. F#
        /// reflection reads fields in index order, and MakeRecord passes values to the constructor
        /// in that same order. Moving a property or parameter without renumbering every index would
        /// wire functions into the wrong slots. This function takes a RegisterModel directly and
        /// completes with a string.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::Shared.RegisterModel, global::Microsoft.FSharp.Control.FSharpAsync<string>> Register
        {
            get
            {
                // Returns the stored function object itself, not a wrapper, so callers get exactly
                // what was passed to the constructor. If null was passed, null comes back here,
                // and invoking it throws NullReferenceException.
                return this.register;
            }
        }

        /// <summary>
        /// Takes one System.Tuple of a LoginModel and a DeviceRegistration, not two curried
        /// arguments, so a C# caller writes Invoke(Tuple.Create(model, registration)). The async
        /// yields an FSharpResult. Ok carries a TokenResult. Error carries an FSharpList of
        /// LoginError, which can hold several errors.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Shared.LoginModel, global::Shared.DeviceRegistration>, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::Shared.TokenResult, global::Microsoft.FSharp.Collections.FSharpList<global::Shared.LoginError>>>> login;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Shared.LoginModel, global::Shared.DeviceRegistration>, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::Shared.TokenResult, global::Microsoft.FSharp.Collections.FSharpList<global::Shared.LoginError>>>> Login
        {
            get
            {
                // Reading this property has no side effects and starts nothing. Work wrapped in
                // the FSharpAsync runs only after the function is invoked and the async is
                // started, for example with FSharpAsync.StartAsTask or
                // FSharpAsync.RunSynchronously.
                return this.login;
            }
        }

        /// <summary>
        /// A four-part tuple of three strings and an optional Guid, completing with a bool.
        /// FSharpOption None is null at runtime, so a C# caller passes null or
        /// FSharpOption&lt;Guid&gt;.None for the absent case, and FSharpOption&lt;Guid&gt;.Some(id)
        /// otherwise.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, string, string, global::Microsoft.FSharp.Core.FSharpOption<global::System.Guid>>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> changePasswordForUser;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, string, string, global::Microsoft.FSharp.Core.FSharpOption<global::System.Guid>>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> ChangePasswordForUser
        {
            get
            {
                return this.changePasswordForUser;
            }
        }

        /// <summary>
        /// A Unit-taking function has no real input. A caller invokes it with the F# unit value,
        /// which is a null Unit reference at runtime, and gets an FSharpAsync&lt;string&gt; to
        /// start.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<string>> apiVersion;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<string>> ApiVersion
        {
            get
            {
                return this.apiVersion;
            }
        }

        /// <summary>
        /// Takes the same argument shape as getDevicesForUser in the next slot: a string, an
        /// optional Guid and an FSharpList of Guid. An empty list is FSharpList&lt;Guid&gt;.Empty
        /// rather than null. It completes with Unit, so a caller can observe only that the async
        /// finished or threw.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::Microsoft.FSharp.Core.FSharpOption<global::System.Guid>, global::Microsoft.FSharp.Collections.FSharpList<global::System.Guid>>, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> notifyDevicesForUser;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::Microsoft.FSharp.Core.FSharpOption<global::System.Guid>, global::Microsoft.FSharp.Collections.FSharpList<global::System.Guid>>, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> NotifyDevicesForUser
        {
            get
            {
                return this.notifyDevicesForUser;
            }
        }

        /// <summary>
        /// Completes with an FSharpMap keyed by Guid, an immutable sorted map. Indexing it with a
        /// missing key throws KeyNotFoundException, while TryFind returns None.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::Microsoft.FSharp.Core.FSharpOption<global::System.Guid>, global::Microsoft.FSharp.Collections.FSharpList<global::System.Guid>>, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, global::Shared.Device>>> getDevicesForUser;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::Microsoft.FSharp.Core.FSharpOption<global::System.Guid>, global::Microsoft.FSharp.Collections.FSharpList<global::System.Guid>>, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, global::Shared.Device>>> GetDevicesForUser
        {
            get
            {
                return this.getDevicesForUser;
            }
        }

        /// <summary>
        /// Takes a pair of strings and completes with an FSharpList of Member. Callers can
        /// enumerate that list with foreach or check IsEmpty, because an F# list value is an object
        /// even when it has no items.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, string>, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Collections.FSharpList<global::Shared.Member>>> search;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 6)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, string>, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Collections.FSharpList<global::Shared.Member>>> Search
        {
            get
            {
                return this.search;
            }
        }

        /// <summary>
        /// A four-part argument of two strings, an EntryMetadata and a Guid. The async yields a
        /// pair: Item1 is a Guid and Item2 is an FSharpList of ShareMember.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, string, global::Shared.EntryMetadata, global::System.Guid>, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Tuple<global::System.Guid, global::Microsoft.FSharp.Collections.FSharpList<global::Shared.ShareMember>>>> createShare;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 7)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, string, global::Shared.EntryMetadata, global::System.Guid>, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Tuple<global::System.Guid, global::Microsoft.FSharp.Collections.FSharpList<global::Shared.ShareMember>>>> CreateShare
        {
            get
            {
                return this.createShare;
            }
        }

        /// <summary>
        /// Completes with a System.Tuple read through Item1, a string, and Item2, the same
        /// ShareMember list type that createShare returns. F# callers can destructure it directly
        /// with a tuple pattern.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::System.Guid>, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Tuple<string, global::Microsoft.FSharp.Collections.FSharpList<global::Shared.ShareMember>>>> getShare;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 8)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::System.Guid>, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Tuple<string, global::Microsoft.FSharp.Collections.FSharpList<global::Shared.ShareMember>>>> GetShare
        {
            get
            {
                return this.getShare;
            }
        }

        /// <summary>
        /// A three-part argument ending in a ShareMember value, completing with a bool. This
        /// signature differs from addToGroup at index 14 only in that last tuple element's type.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::System.Guid, global::Shared.ShareMember>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> addOrUpdateShareMember;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 9)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::System.Guid, global::Shared.ShareMember>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> AddOrUpdateShareMember
        {
            get
            {
                return this.addOrUpdateShareMember;
            }
        }

        /// <summary>
        /// The two Guids in this tuple have the same type, so passing them in swapped order
        /// compiles silently. Their meaning is fixed only by the function supplied to the
        /// constructor. removeFromGroup at index 15 has exactly the same signature, so those two
        /// constructor arguments can also be swapped without a compile error.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::System.Guid, global::System.Guid>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> removeFromShare;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 10)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::System.Guid, global::System.Guid>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> RemoveFromShare
        {
            get
            {
                return this.removeFromShare;
            }
        }

        /// <summary>
        /// disableShare and disableGroup share the signature Tuple&lt;string, Guid&gt; to
        /// FSharpAsync&lt;bool&gt;, so the compiler cannot catch them being passed in each other's
        /// constructor position. getShare and getGroup take the same input tuple but differ in
        /// result type, so a mix-up there would fail to compile.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::System.Guid>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> disableShare;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 11)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::System.Guid>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> DisableShare
        {
            get
            {
                return this.disableShare;
            }
        }

        /// <summary>
        /// setShareName, setGroupName and setDeviceName all have the type Tuple&lt;string, Guid,
        /// string&gt; to FSharpAsync&lt;bool&gt;. The constructor therefore accepts any of the
        /// three in any of those three slots. Keep their argument order in step with the mapping
        /// indices 12, 17 and 20.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::System.Guid, string>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> setShareName;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 12)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::System.Guid, string>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> SetShareName
        {
            get
            {
                return this.setShareName;
            }
        }

        /// <summary>
        /// Takes the same input as getShare, but the list in its result holds Member values, not
        /// ShareMember values.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::System.Guid>, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Tuple<string, global::Microsoft.FSharp.Collections.FSharpList<global::Shared.Member>>>> getGroup;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 13)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::System.Guid>, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Tuple<string, global::Microsoft.FSharp.Collections.FSharpList<global::Shared.Member>>>> GetGroup
        {
            get
            {
                return this.getGroup;
            }
        }

        /// <summary>
        /// A three-part argument ending in a whole Member value, completing with a bool that the
        /// record passes through unchanged.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::System.Guid, global::Shared.Member>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> addToGroup;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 14)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::System.Guid, global::Shared.Member>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> AddToGroup
        {
            get
            {
                return this.addToGroup;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::System.Guid, global::System.Guid>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> removeFromGroup;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 15)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::System.Guid, global::System.Guid>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> RemoveFromGroup
        {
            get
            {
                return this.removeFromGroup;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::System.Guid>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> disableGroup;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 16)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::System.Guid>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> DisableGroup
        {
            get
            {
                return this.disableGroup;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::System.Guid, string>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> setGroupName;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 17)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::System.Guid, string>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> SetGroupName
        {
            get
            {
                return this.setGroupName;
            }
        }

        /// <summary>
        /// Takes a bare string, not a tuple. It completes with an FSharpMap from Guid to an
        /// FSharpList of SharedWithMe, so one key can map to several entries or to an empty list.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, global::Microsoft.FSharp.Collections.FSharpList<global::Shared.SharedWithMe>>>> getSharedWithMe;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 18)]
        public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, global::Microsoft.FSharp.Collections.FSharpList<global::Shared.SharedWithMe>>>> GetSharedWithMe
        {
            get
            {
                return this.getSharedWithMe;
            }
        }

        /// <summary>
        /// The leading string is optional here, unlike the plain strings in neighbouring tuples.
        /// FSharpOption&lt;string&gt; allows None, which is null at runtime, and Some of a string;
        /// Some(null) is a distinct, non-null option. The result is an optional SharedWithMe, so a
        /// null result from the async means None.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<string>, global::System.Guid, global::System.Guid>, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpOption<global::Shared.SharedWithMe>>> isSharedWithMe;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 19)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<string>, global::System.Guid, global::System.Guid>, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpOption<global::Shared.SharedWithMe>>> IsSharedWithMe
        {
            get
            {
                return this.isSharedWithMe;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::System.Guid, string>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> setDeviceName;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 20)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::System.Guid, string>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> SetDeviceName
        {
            get
            {
                return this.setDeviceName;
            }
        }

        /// <summary>
        /// setDeviceEnabled, setUserEnabled and changeSubscription share the type Tuple&lt;string,
        /// Guid, bool&gt; to FSharpAsync&lt;bool&gt;. The bool goes in as the third tuple element,
        /// and another bool comes back when the async completes.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::System.Guid, bool>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> setDeviceEnabled;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 21)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::System.Guid, bool>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> SetDeviceEnabled
        {
            get
            {
                return this.setDeviceEnabled;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::System.Guid, bool>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> setUserEnabled;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 22)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::System.Guid, bool>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> SetUserEnabled
        {
            get
            {
                return this.setUserEnabled;
            }
        }

        /// <summary>
        /// Takes a single string and completes with an FSharpList of AdminUserDevices.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Collections.FSharpList<global::Shared.AdminUserDevices>>> adminGetUsersAndDevices;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 23)]
        public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Collections.FSharpList<global::Shared.AdminUserDevices>>> AdminGetUsersAndDevices
        {
            get
            {
                return this.adminGetUsersAndDevices;
            }
        }

        /// <summary>
        /// Takes a pair of a string and an AdminNewUser, and completes with a bool.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::Shared.AdminNewUser>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> adminNewUser;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 24)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::Shared.AdminNewUser>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> AdminNewUser
        {
            get
            {
                return this.adminNewUser;
            }
        }

        /// <summary>
        /// Takes a ContactUsModel directly with no leading string, the same way register at index 0
        /// takes its model.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpFunc<global::Shared.ContactUsModel, global::Microsoft.FSharp.Control.FSharpAsync<bool>> contactUs;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 25)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::Shared.ContactUsModel, global::Microsoft.FSharp.Control.FSharpAsync<bool>> ContactUs
        {
            get
            {
                return this.contactUs;
            }
        }

        /// <summary>
        /// Backing field for the Event property. It is named eventCall because event is a C#
        /// keyword. The argument pairs an optional string, null for None, with an EventType, and
        /// the async yields Unit.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<string>, global::Shared.EventType>, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> eventCall;

        /// <summary>
        /// F# reflection reports this member as Event at index 26, using the property name rather
        /// than the backing field's name.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 26)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<string>, global::Shared.EventType>, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> Event
        {
            get
            {
                return this.eventCall;
            }
        }

        /// <summary>
        /// Takes a Guid alone. It completes with an optional pair of strings: None arrives as null,
        /// and Some wraps a Tuple&lt;string, string&gt; read through Value.Item1 and Value.Item2.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpFunc<global::System.Guid, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpOption<global::System.Tuple<string, string>>>> getBetaKeyNameEmail;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 27)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Guid, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpOption<global::System.Tuple<string, string>>>> GetBetaKeyNameEmail
        {
            get
            {
                return this.getBetaKeyNameEmail;
            }
        }

        /// <summary>
        /// Unit in, and the async completes with a 64-bit long. The record places no range or unit
        /// on that number.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<long>> ticks;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 28)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<long>> Ticks
        {
            get
            {
                return this.ticks;
            }
        }

        /// <summary>
        /// Takes a string and completes with an optional BillingMethod. addOrUpdateBillingMethod at
        /// index 30 takes a pair of strings and yields a BillingMethod that is not wrapped in an
        /// option.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpOption<global::Shared.BillingMethod>>> getBillingMethod;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 29)]
        public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpOption<global::Shared.BillingMethod>>> GetBillingMethod
        {
            get
            {
                return this.getBillingMethod;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, string>, global::Microsoft.FSharp.Control.FSharpAsync<global::Shared.BillingMethod>> addOrUpdateBillingMethod;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 30)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, string>, global::Microsoft.FSharp.Control.FSharpAsync<global::Shared.BillingMethod>> AddOrUpdateBillingMethod
        {
            get
            {
                return this.addOrUpdateBillingMethod;
            }
        }

        /// <summary>
        /// Completes with a Subscription itself rather than an option, so the type offers no None
        /// case. A caller can only meet absence through the Subscription value or through an
        /// exception raised by the async.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<global::Shared.Subscription>> getCurrentSubscription;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 31)]
        public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<global::Shared.Subscription>> GetCurrentSubscription
        {
            get
            {
                return this.getCurrentSubscription;
            }
        }

        /// <summary>
        /// Takes a string and yields a string. It is the only member typed string to string.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<string>> requestCardSetupIntent;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 32)]
        public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<string>> RequestCardSetupIntent
        {
            get
            {
                return this.requestCardSetupIntent;
            }
        }

        /// <summary>
        /// Unit in, completing with a .NET array of Offer. This and getIceServers are the only
        /// members returning arrays rather than F# lists. Arrays are mutable, so changes a caller
        /// makes to the returned array are visible to anyone else holding that same array.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Shared.Offer[]>> offers;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 33)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Shared.Offer[]>> Offers
        {
            get
            {
                return this.offers;
            }
        }

        /// <summary>
        /// cancelSubscription, restartSubscription and emailExists all have the type string to
        /// FSharpAsync&lt;bool&gt;, so positional mix-ups among these three constructor arguments
        /// also compile.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<bool>> cancelSubscription;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 34)]
        public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<bool>> CancelSubscription
        {
            get
            {
                return this.cancelSubscription;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<bool>> restartSubscription;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 35)]
        public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<bool>> RestartSubscription
        {
            get
            {
                return this.restartSubscription;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::System.Guid, bool>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> changeSubscription;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 36)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::System.Guid, bool>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> ChangeSubscription
        {
            get
            {
                return this.changeSubscription;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<bool>> emailExists;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 37)]
        public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<bool>> EmailExists
        {
            get
            {
                return this.emailExists;
            }
        }

        /// <summary>
        /// Unit in, string out: the same signature as apiVersion at index 3, so those two
        /// constructor arguments can be swapped without a compile error.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<string>> getPKey;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 38)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<string>> GetPKey
        {
            get
            {
                return this.getPKey;
            }
        }

        /// <summary>
        /// Takes a string and completes with Unit. As with notifyDevicesForUser, a caller learns
        /// only whether the async finished or threw.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> forgotPassword;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 39)]
        public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> ForgotPassword
        {
            get
            {
                return this.forgotPassword;
            }
        }

        /// <summary>
        /// Takes a pair of strings and completes with a bool. search and addOrUpdateBillingMethod
        /// take the same input type but have different result types.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, string>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> resetPassword;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 40)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, string>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> ResetPassword
        {
            get
            {
                return this.resetPassword;
            }
        }

        /// <summary>
        /// Takes a string and completes with an array of RTC.RTCIceServer. This is the only member
        /// whose types come from the RTC namespace.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<global::RTC.RTCIceServer[]>> getIceServers;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 41)]
        public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<global::RTC.RTCIceServer[]>> GetIceServers
        {
            get
            {
                return this.getIceServers;
            }
        }

        /// <summary>
        /// Positional constructor with one parameter per field, in mapping-index order from 0 to
        /// 41. F# record construction and FSharpValue.MakeRecord both call it with values in that
        /// order. No argument is checked, so a null is stored as-is and fails only when someone
        /// invokes the function read from the matching property.
        /// </summary>
        public IDefaultApi(global::Microsoft.FSharp.Core.FSharpFunc<global::Shared.RegisterModel, global::Microsoft.FSharp.Control.FSharpAsync<string>> register, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Shared.LoginModel, global::Shared.DeviceRegistration>, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::Shared.TokenResult, global::Microsoft.FSharp.Collections.FSharpList<global::Shared.LoginError>>>> login, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, string, string, global::Microsoft.FSharp.Core.FSharpOption<global::System.Guid>>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> changePasswordForUser, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<string>> apiVersion, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::Microsoft.FSharp.Core.FSharpOption<global::System.Guid>, global::Microsoft.FSharp.Collections.FSharpList<global::System.Guid>>, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> notifyDevicesForUser, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::Microsoft.FSharp.Core.FSharpOption<global::System.Guid>, global::Microsoft.FSharp.Collections.FSharpList<global::System.Guid>>, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, global::Shared.Device>>> getDevicesForUser, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, string>, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Collections.FSharpList<global::Shared.Member>>> search, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, string, global::Shared.EntryMetadata, global::System.Guid>, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Tuple<global::System.Guid, global::Microsoft.FSharp.Collections.FSharpList<global::Shared.ShareMember>>>> createShare, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::System.Guid>, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Tuple<string, global::Microsoft.FSharp.Collections.FSharpList<global::Shared.ShareMember>>>> getShare, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::System.Guid, global::Shared.ShareMember>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> addOrUpdateShareMember, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::System.Guid, global::System.Guid>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> removeFromShare, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::System.Guid>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> disableShare, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::System.Guid, string>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> setShareName, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::System.Guid>, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Tuple<string, global::Microsoft.FSharp.Collections.FSharpList<global::Shared.Member>>>> getGroup, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::System.Guid, global::Shared.Member>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> addToGroup, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::System.Guid, global::System.Guid>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> removeFromGroup, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::System.Guid>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> disableGroup, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::System.Guid, string>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> setGroupName, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Collections.FSharpMap<global::System.Guid, global::Microsoft.FSharp.Collections.FSharpList<global::Shared.SharedWithMe>>>> getSharedWithMe, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<string>, global::System.Guid, global::System.Guid>, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpOption<global::Shared.SharedWithMe>>> isSharedWithMe, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::System.Guid, string>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> setDeviceName, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::System.Guid, bool>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> setDeviceEnabled, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::System.Guid, bool>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> setUserEnabled, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Collections.FSharpList<global::Shared.AdminUserDevices>>> adminGetUsersAndDevices, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::Shared.AdminNewUser>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> adminNewUser, global::Microsoft.FSharp.Core.FSharpFunc<global::Shared.ContactUsModel, global::Microsoft.FSharp.Control.FSharpAsync<bool>> contactUs, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<string>, global::Shared.EventType>, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> @event, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Guid, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpOption<global::System.Tuple<string, string>>>> getBetaKeyNameEmail, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<long>> ticks, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpOption<global::Shared.BillingMethod>>> getBillingMethod, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, string>, global::Microsoft.FSharp.Control.FSharpAsync<global::Shared.BillingMethod>> addOrUpdateBillingMethod, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<global::Shared.Subscription>> getCurrentSubscription, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<string>> requestCardSetupIntent, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Shared.Offer[]>> offers, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<bool>> cancelSubscription, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<bool>> restartSubscription, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, global::System.Guid, bool>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> changeSubscription, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<bool>> emailExists, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<string>> getPKey, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> forgotPassword, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, string>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> resetPassword, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<global::RTC.RTCIceServer[]>> getIceServers)
        {
            // Plain reference assignments. Each function object is shared, not copied, so two
            // records built from the same function share whatever state its closure holds.
            this.register = register;
            this.login = login;
            this.changePasswordForUser = changePasswordForUser;
            this.apiVersion = apiVersion;
            this.notifyDevicesForUser = notifyDevicesForUser;
            this.getDevicesForUser = getDevicesForUser;
            this.search = search;
            this.createShare = createShare;
            this.getShare = getShare;
            this.addOrUpdateShareMember = addOrUpdateShareMember;
            this.removeFromShare = removeFromShare;
            this.disableShare = disableShare;
            this.setShareName = setShareName;
            this.getGroup = getGroup;
            this.addToGroup = addToGroup;
            this.removeFromGroup = removeFromGroup;
            this.disableGroup = disableGroup;
            this.setGroupName = setGroupName;
            this.getSharedWithMe = getSharedWithMe;
            this.isSharedWithMe = isSharedWithMe;
            this.setDeviceName = setDeviceName;
            this.setDeviceEnabled = setDeviceEnabled;
            this.setUserEnabled = setUserEnabled;
            this.adminGetUsersAndDevices = adminGetUsersAndDevices;
            this.adminNewUser = adminNewUser;
            this.contactUs = contactUs;
            // The @ prefix lets the C# keyword event serve as the parameter name. Its value lands
            // in eventCall, which the Event property returns.
            this.eventCall = @event;
            this.getBetaKeyNameEmail = getBetaKeyNameEmail;
            this.ticks = ticks;
            this.getBillingMethod = getBillingMethod;
            this.addOrUpdateBillingMethod = addOrUpdateBillingMethod;
            this.getCurrentSubscription = getCurrentSubscription;
            this.requestCardSetupIntent = requestCardSetupIntent;
            this.offers = offers;
            this.cancelSubscription = cancelSubscription;
            this.restartSubscription = restartSubscription;
            this.changeSubscription = changeSubscription;
            this.emailExists = emailExists;
            this.getPKey = getPKey;
            this.forgotPassword = forgotPassword;
            this.resetPassword = resetPassword;
            // Last of the forty-two assignments. Adding a member needs a new field, a property
            // with mapping index 42, a constructor parameter in the matching position, and an
            // assignment here.
            this.getIceServers = getIceServers;
        }

        /// <summary>
        /// Overrides only ToString. Equals and GetHashCode stay the object defaults, so two
        /// instances built from the very same functions still compare unequal unless they are the
        /// same reference.
        /// </summary>
        public override string ToString()
        {
            // The PrintfFormat type arguments declare a format that consumes one IDefaultApi and
            // produces a string. PrintFormatToString turns that format into a function, and
            // Invoke(this) supplies the record. %A lays out the record's fields, with function
            // values printed as opaque placeholders rather than code, and the + flag also asks for
            // non-public representation details.
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Shared.IDefaultApi, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Shared.IDefaultApi, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Shared.IDefaultApi>("%+A")).Invoke(this);
        }
    }
}
