/*
 * Declares the types that the core's update loop and its hosts share: the CoreMsg union, simple
 * enums and records, and the server API handle. CoreMsg and UploadProgress are laid out as F#
 * unions, each with a tag per case, a nested sealed class per case holding its items, New…
 * factories and Is… tests. MappedPermission is laid out as an F# record. Comparison, equality and
 * hashing go through F#'s structural helpers over an array of field values. API builds the HTTP
 * client on first use, and that client reads serverUrl on every call, so a changed "Server"
 * setting takes effect without rebuilding it.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;
using Shared;
using static Microsoft.FSharp.Core.LanguagePrimitives;

namespace WelsaRen
{
    public static partial class CoreTypes
    {
        /// <summary>A running core (or download manager): its current model and the way to send it messages.</summary>
        public interface ICoreClient<TModel, TMsg>
        {
            TModel Model { get; }

            void Dispatch(TMsg msg);
        }

        /// <summary>
        /// The messages the core takes: sign in (the login, then what to run on failure and on
        /// success with the token), set this device's name, start over signed out, and the
        /// server's answer to a sign-in (the token, or None when refused or unreachable).
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public abstract class CoreMsg
        {
            /// <summary>
            /// The numbers that Tag returns for each case; the Is… properties compare against them.
            /// </summary>
            public static class Tags
            {
                public const int LoginAttempt = 0;
                public const int Name = 1;
                public const int Restart = 2;
                public const int LoginResult = 3;
            }

            /// <summary>
            /// Set once by each case's constructor and never changed.
            /// </summary>
            internal readonly int _tag;

            internal CoreMsg(int tag) => _tag = tag;

            public int Tag => _tag;

            /// <summary>
            /// The items are the login, the callback to run if sign-in fails, and the callback that
            /// gets the token on success; update passes items 2 and 3 unchanged into the
            /// LoginResult.
            /// </summary>
            public static CoreMsg NewLoginAttempt(LoginModel item1, FSharpFunc<Unit, Unit> item2, FSharpFunc<string, Unit> item3) => new LoginAttempt(item1, item2, item3);

            public static CoreMsg NewName(string item) => new Name(item);

            /// <summary>
            /// Restart carries no items, so this property returns the same instance every time.
            /// </summary>
            public static CoreMsg Restart { get; } = new _Restart();

            /// <summary>
            /// Item1 is None (null) when the server refused or could not be reached; update
            /// branches on exactly that.
            /// </summary>
            public static CoreMsg NewLoginResult(FSharpOption<TokenResult> item1, FSharpFunc<Unit, Unit> item2, FSharpFunc<string, Unit> item3) => new LoginResult(item1, item2, item3);

            public bool IsLoginResult => _tag == Tags.LoginResult;

            public bool IsLoginAttempt => _tag == Tags.LoginAttempt;

            public bool IsName => _tag == Tags.Name;

            public bool IsRestart => _tag == Tags.Restart;

            public sealed class LoginAttempt : CoreMsg
            {
                public LoginModel Item1 { get; }

                public FSharpFunc<Unit, Unit> Item2 { get; }

                public FSharpFunc<string, Unit> Item3 { get; }

                internal LoginAttempt(LoginModel item1, FSharpFunc<Unit, Unit> item2, FSharpFunc<string, Unit> item3) : base(Tags.LoginAttempt)
                {
                    Item1 = item1;
                    Item2 = item2;
                    Item3 = item3;
                }
            }

            public sealed class LoginResult : CoreMsg
            {
                public FSharpOption<TokenResult> Item1 { get; }

                public FSharpFunc<Unit, Unit> Item2 { get; }

                public FSharpFunc<string, Unit> Item3 { get; }

                internal LoginResult(FSharpOption<TokenResult> item1, FSharpFunc<Unit, Unit> item2, FSharpFunc<string, Unit> item3) : base(Tags.LoginResult)
                {
                    Item1 = item1;
                    Item2 = item2;
                    Item3 = item3;
                }
            }

            public sealed class Name : CoreMsg
            {
                public string Item { get; }

                internal Name(string item) : base(Tags.Name) => Item = item;
            }

            /// <summary>
            /// Internal, so code outside this assembly recognises a restart by IsRestart or Tag
            /// rather than by type.
            /// </summary>
            internal sealed class _Restart : CoreMsg
            {
                internal _Restart() : base(Tags.Restart)
                {
                }
            }

            /// <summary>
            /// Prints with F#'s %+A format, which shows the case name and its items.
            /// </summary>
            public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<CoreMsg, string>, Unit, string, string, CoreMsg>("%+A")).Invoke(this);
        }

        public enum Theme
        {
            Light = 0,
            Dark = 1
        }

        public enum ConnectionStatus
        {
            Disconnected = 0,
            Connecting = 1,
            Connected = 2
        }

        /// <summary>A notice the core hands to the host's notification handler.</summary>
        [Serializable]
        public sealed class Notification
        {
            public string Title { get; }

            public string Body { get; }

            public Notification(string title, string body)
            {
                Title = title;
                Body = body;
            }
        }

        /// <summary>The calls a connected peer answers (no call is made in this program yet).</summary>
        public interface IPeerAPI
        {
        }

        public static class AdditionalTypes
        {
        }

        /// <summary>The file type a MIME type names: by its top-level type, then a few text-like and document types.</summary>
        public static Streams.FileType mimeTypeToFileType(string mimeType)
        {
            // Null counts as empty and case is ignored, so "Image/PNG" gives Image and both null
            // and "" give Unknown.
            var mime = (mimeType ?? "").ToLowerInvariant();
            if (mime.StartsWith("audio/")) return Streams.FileType.Audio;
            if (mime.StartsWith("image/")) return Streams.FileType.Image;
            if (mime.StartsWith("video/")) return Streams.FileType.Video;
            // Checked after the media prefixes: JSON and XML count as text, while
            // "application/zip" reaches none of these tests and gives Unknown.
            if (mime.StartsWith("text/") || mime == "application/json" || mime == "application/xml") return Streams.FileType.Text;
            // Any vendor type counts as a document, including the Office types in Config's table,
            // such as "application/vnd.ms-excel".
            if (mime == "application/pdf" || mime == "application/msword" || mime.StartsWith("application/vnd.")) return Streams.FileType.Document;
            return Streams.FileType.Unknown;
        }

        /// <summary>F# structural comparison, equality and hash over field arrays, for the records below.</summary>
        internal static int compareFields(object[] a, object[] b, IComparer comp) => HashCompare.GenericComparisonWithComparerIntrinsic(comp, a, b);

        /// <summary>
        /// The comparer passed in decides how floats compare: the ER comparer that the typed Equals
        /// methods pass treats NaN as equal to NaN.
        /// </summary>
        internal static bool equalFields(object[] a, object[] b, IEqualityComparer comp) => HashCompare.GenericEqualityWithComparerIntrinsic(comp, a, b);

        /// <summary>
        /// Hashes the field array as a whole, so records with equal fields hash alike.
        /// </summary>
        internal static int hashFields(object[] a, IEqualityComparer comp) => HashCompare.GenericHashWithComparerIntrinsic(comp, a);

        /// <summary>A shared folder mapped to a share: its path on this device and the share id.</summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed partial class MappedPermission
        {
            /// <summary>
            /// The field positions let F# code treat this as a record with Path first and ShareId
            /// second.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string Path { get; }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public Guid ShareId { get; }

            public MappedPermission(string path, Guid shareId)
            {
                Path = path;
                ShareId = shareId;
            }

            /// <summary>
            /// A new array on each read, in declaration order, so comparison orders by Path first
            /// and then by ShareId.
            /// </summary>
            internal object[] fields => new object[] { Path, ShareId };

            /// <summary>
            /// Any instance sorts after null.
            /// </summary>
            public int CompareTo(MappedPermission obj) => obj == null ? 1 : compareFields(fields, obj.fields, GenericComparer);

            /// <summary>
            /// A null argument gives 1, and a non-null object of another type makes the cast throw
            /// InvalidCastException.
            /// </summary>
            public int CompareTo(object obj) => CompareTo((MappedPermission)obj);

            public int CompareTo(object obj, IComparer comp) => obj == null ? 1 : compareFields(fields, ((MappedPermission)obj).fields, comp);

            /// <summary>
            /// Null is never equal, and the ER comparer keeps equality reflexive even for unusual
            /// values.
            /// </summary>
            public bool Equals(MappedPermission obj) => obj != null && equalFields(fields, obj.fields, GenericEqualityERComparer);

            public bool Equals(object obj, IEqualityComparer comp) => obj is MappedPermission other && equalFields(fields, other.fields, comp);

            /// <summary>
            /// Hashes the same fields that equality reads, so equal records hash alike.
            /// </summary>
            public override int GetHashCode() => hashFields(fields, GenericEqualityComparer);

            public int GetHashCode(IEqualityComparer comp) => hashFields(fields, comp);
        }

        /// <summary>Upload progress: Preparing(totalBytes, currentFile) or Uploading(percent, bps).</summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public abstract partial class UploadProgress
        {
            /// <summary>
            /// 0 for Preparing and 1 for Uploading, set by each case's constructor.
            /// </summary>
            internal readonly int _tag;

            internal UploadProgress(int tag) => _tag = tag;

            public int Tag => _tag;

            /// <summary>
            /// Each case lists its own values, which comparison, equality and hashing read after
            /// the tag.
            /// </summary>
            internal abstract object[] fields { get; }

            public static UploadProgress NewPreparing(long totalBytes, string currentFile) => new Preparing(totalBytes, currentFile);

            public static UploadProgress NewUploading(double percent, long bps) => new Uploading(percent, bps);

            public bool IsPreparing => _tag == 0;

            public bool IsUploading => _tag == 1;

            [System.Diagnostics.DebuggerTypeProxy(typeof(PreparingDebugView))]
            public sealed class Preparing : UploadProgress
            {
                internal readonly long _totalBytes;

                internal readonly string _currentFile;

                internal Preparing(long totalBytes, string currentFile) : base(0)
                {
                    _totalBytes = totalBytes;
                    _currentFile = currentFile;
                }

                public long totalBytes => _totalBytes;

                public string currentFile => _currentFile;

                internal override object[] fields => new object[] { _totalBytes, _currentFile };
            }

            [System.Diagnostics.DebuggerTypeProxy(typeof(UploadingDebugView))]
            public sealed class Uploading : UploadProgress
            {
                internal readonly double _percent;

                internal readonly long _bps;

                internal Uploading(double percent, long bps) : base(1)
                {
                    _percent = percent;
                    _bps = bps;
                }

                public double percent => _percent;

                public long bps => _bps;

                internal override object[] fields => new object[] { _percent, _bps };
            }

            internal partial class PreparingDebugView
            {
                internal Preparing _obj;

                public PreparingDebugView(Preparing obj) => _obj = obj;

                public long totalBytes => _obj._totalBytes;
            }

            /// <summary>
            /// Different cases order by tag, so any Preparing sorts before any Uploading. Within
            /// the same case the fields compare in order: Uploading(50.0, 10) sorts before
            /// Uploading(50.0, 20), because percent ties and bps decides. A null argument gives 1.
            /// </summary>
            internal int compare(UploadProgress obj, IComparer comp) => obj == null ? 1 : _tag != obj._tag ? _tag.CompareTo(obj._tag) : compareFields(fields, obj.fields, comp);

            public int CompareTo(UploadProgress obj) => compare(obj, GenericComparer);

            /// <summary>
            /// A null argument gives 1, and an object of another type makes the cast throw
            /// InvalidCastException.
            /// </summary>
            public int CompareTo(object obj) => compare((UploadProgress)obj, GenericComparer);

            public int CompareTo(object obj, IComparer comp) => compare((UploadProgress)obj, comp);

            public bool Equals(UploadProgress obj) => Equals(obj, GenericEqualityERComparer);

            /// <summary>
            /// The tag check comes first, so values of different cases are unequal without any
            /// field being compared.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp) => obj is UploadProgress other && _tag == other._tag && equalFields(fields, other.fields, comp);

            /// <summary>
            /// The as cast turns another type into null, which the typed Equals then reports as
            /// unequal.
            /// </summary>
            public override bool Equals(object obj) => Equals(obj as UploadProgress);

            public override int GetHashCode() => GetHashCode(GenericEqualityComparer);

            /// <summary>
            /// The tag is multiplied by 31 and added to the field hash, so cases with alike fields
            /// tend to hash apart.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp) => _tag * 31 + hashFields(fields, comp);
        }

        /// <summary>The server API client, at the address of DESIGN.md: the stored "Server" setting of the running core, else SERVER_URL, else loopback.</summary>
        public static IDefaultApi API => api ??= ApiClient.create(FSharpFunc<Unit, string>.FromConverter(_ => serverUrl()));

        /// <summary>
        /// Null until API is first read; from then on the same client is returned.
        /// </summary>
        internal static IDefaultApi api;

        /// <summary>Storage of the running core, read for the "Server" and "ChunkSize" settings; CoreState.init sets it.</summary>
        internal static StringStorage currentStorage;

        /// <summary>
        /// Looked up on every request: a non-empty stored "Server" wins, then a non-empty
        /// SERVER_URL variable, else the loopback address. An empty string counts as unset at both
        /// steps.
        /// </summary>
        public static string serverUrl()
        {
            // Before any core has started, currentStorage is null, and the ?. operator makes
            // stored null as well.
            var stored = currentStorage?.Get.Invoke("Server");
            if (!string.IsNullOrEmpty(stored)) return stored;
            var fromEnvironment = Environment.GetEnvironmentVariable("SERVER_URL");
            return string.IsNullOrEmpty(fromEnvironment) ? "http://127.0.0.1:5080" : fromEnvironment;
        }
    }
}
