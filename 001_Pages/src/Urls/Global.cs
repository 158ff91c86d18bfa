/*
 * Defines a route value for the pages, a tagged union of eight cases, and converts it to and from
 * the list of path segments the router works with. `parseUrl` maps a segment list to a case by its
 * first segment, and `parseBack` builds the segment list back from a case. `getQueryParam` reads a
 * query value from the head of the router's URL history. Equality, hashing and ordering on `Url`
 * first separate values by the integer tag and only then look at each case's payload.
 */
using System;
using System.Collections;
using System.Text;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Urls
{
    public static partial class Global
    {
        internal static int CompareUrls(Url @this, Url obj) =>
            ComparePayloads(@this, obj, LanguagePrimitives.GenericComparer);

        internal static int CompareUrlsWith(IComparer comp, Url @this, Url obj)
        {
            if (obj == null)
            {
                return 1;
            }
            return ComparePayloads(@this, obj, comp);
        }

        /// <summary>
        /// Orders by tag first, so cases sort in `Tags` order whatever their payload. For example,
        /// Login (0) against Editor (7) returns -7. With equal tags, Setup compares its step number
        /// and the three path cases compare their lists structurally through the given comparer.
        /// The four payload-free cases are equal to each other.
        /// </summary>
        private static int ComparePayloads(Url left, Url right, IComparer comparer)
        {
            int tag = left._tag;
            int otherTag = right._tag;
            if (tag != otherTag)
            {
                return tag - otherTag;
            }
            switch (tag)
            {
                case Url.Tags.Setup:
                    return ((Url.Setup)left).item.CompareTo(((Url.Setup)right).item);
                case Url.Tags.Files:
                case Url.Tags.Preview:
                case Url.Tags.Editor:
                    return ((IStructuralComparable)Url.PathOf(left)).CompareTo(Url.PathOf(right), comparer);
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Only the first segment picks the case. An empty list, or an unrecognised first segment,
        /// becomes Files holding the whole list, first segment included. For example, ["docs"; "a"]
        /// gives Files ["docs"; "a"].
        /// </summary>
        public static Url parseUrl(FSharpList<string> segments)
        {
            if (segments.IsEmpty)
            {
                return Url.NewFiles(segments);
            }
            switch (segments.Head)
            {
                case "Downloads":
                    return Url.Downloads;
                case "Login":
                    return Url.Login;
                case "SignUp":
                    return Url.SignUp;
                case "Settings":
                    return Url.Settings;
                case "Setup":
                    // The step number defaults to 0 when no segment follows "Setup" or the next
                    // segment is not an integer. For example, ["Setup"; "3"] gives Setup 3, while
                    // ["Setup"] and ["Setup"; "x"] both give Setup 0.
                    FSharpList<string> rest = segments.Tail;
                    return Url.NewSetup(!rest.IsEmpty && int.TryParse(rest.Head, out int step) ? step : 0);
                case "Preview":
                    return Url.NewPreview(segments.Tail);
                case "Edit":
                    return Url.NewEditor(segments.Tail);
                default:
                    return Url.NewFiles(segments);
            }
        }

        /// <summary>
        /// Builds the segment list `parseUrl` reads, with the keyword as the first segment and the
        /// payload after it. For example, Setup 3 becomes ["Setup"; "3"] and Editor ["a"] becomes
        /// ["Edit"; "a"]. Files returns its stored list as is, with no keyword in front.
        /// </summary>
        public static FSharpList<string> parseBack(Url url)
        {
            switch (url.Tag)
            {
                case Url.Tags.Login:
                    return FSharpList<string>.Cons("Login", FSharpList<string>.Empty);
                case Url.Tags.SignUp:
                    return FSharpList<string>.Cons("SignUp", FSharpList<string>.Empty);
                case Url.Tags.Settings:
                    return FSharpList<string>.Cons("Settings", FSharpList<string>.Empty);
                case Url.Tags.Setup:
                    int step = ((Url.Setup)url).item;
                    return FSharpList<string>.Cons("Setup", FSharpList<string>.Cons(step.ToString(), FSharpList<string>.Empty));
                case Url.Tags.Files:
                    return ((Url.Files)url)._path;
                case Url.Tags.Preview:
                    return FSharpList<string>.Cons("Preview", ((Url.Preview)url)._path);
                case Url.Tags.Editor:
                    return FSharpList<string>.Cons("Edit", ((Url.Editor)url)._path);
                // Downloads is the only tag left once the other seven cases are handled, so it
                // takes the default branch.
                default:
                    return FSharpList<string>.Cons("Downloads", FSharpList<string>.Empty);
            }
        }

        /// <summary>
        /// The value of a query parameter of the current route (the newest router history entry),
        /// or None when the route has no such key.
        /// </summary>
        public static FSharpOption<string> getQueryParam(string key)
        {
            // Each history entry pairs the path segments with the query as a list of key/value
            // pairs. When the history is empty, TryHead yields None, which is null.
            FSharpOption<Tuple<FSharpList<string>, FSharpList<Tuple<string, string>>>> head = ListModule.TryHead(Feliz.Router.urlHistory);
            if (head == null)
                return null;
            // Keys are matched with ordinal, case-sensitive string equality. When a key repeats,
            // the first pair in the list wins.
            FSharpOption<Tuple<string, string>> pair = ListModule.TryFind(FSharpFunc<Tuple<string, string>, bool>.FromConverter(param => string.Equals(param.Item1, key)), head.Value.Item2);
            return pair == null ? null : FSharpOption<string>.Some(pair.Value.Item2);
        }

        [Serializable]
        public class Url : IEquatable<Url>, IStructuralEquatable, IComparable<Url>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Identifies the case and picks the subclass. Every cast to Setup, Files, Preview or
            /// Editor below relies on this tag matching the runtime subclass.
            /// </summary>
            internal readonly int _tag;

            /// <summary>
            /// The four payload-free cases are shared single instances, so each property returns
            /// the same object on every call.
            /// </summary>
            internal static readonly Url _unique_Login = new Url(Tags.Login);
            internal static readonly Url _unique_SignUp = new Url(Tags.SignUp);
            internal static readonly Url _unique_Downloads = new Url(Tags.Downloads);
            internal static readonly Url _unique_Settings = new Url(Tags.Settings);

            internal Url(int tag)
            {
                _tag = tag;
            }

            public static Url Login => _unique_Login;

            public bool IsLogin => Tag == Tags.Login;

            public static Url SignUp => _unique_SignUp;

            public bool IsSignUp => Tag == Tags.SignUp;

            public static Url Downloads => _unique_Downloads;

            public bool IsDownloads => Tag == Tags.Downloads;

            public static Url Settings => _unique_Settings;

            public bool IsSettings => Tag == Tags.Settings;

            public static Url NewSetup(int item) => new Setup(item);

            public bool IsSetup => Tag == Tags.Setup;

            public static Url NewFiles(FSharpList<string> path) => new Files(path);

            public bool IsFiles => Tag == Tags.Files;

            public static Url NewPreview(FSharpList<string> path) => new Preview(path);

            public bool IsPreview => Tag == Tags.Preview;

            public static Url NewEditor(FSharpList<string> path) => new Editor(path);

            public bool IsEditor => Tag == Tags.Editor;

            public int Tag => _tag;

            public static class Tags
            {
                public const int Login = 0;
                public const int SignUp = 1;
                public const int Downloads = 2;
                public const int Settings = 3;
                public const int Setup = 4;
                public const int Files = 5;
                public const int Preview = 6;
                public const int Editor = 7;
            }

            /// <summary>
            /// Returns the list for the three path-carrying cases and null for every other case.
            /// Callers only pass values whose tag is Files, Preview or Editor.
            /// </summary>
            internal static FSharpList<string> PathOf(Url url)
            {
                switch (url)
                {
                    case Files files:
                        return files._path;
                    case Preview preview:
                        return preview._path;
                    case Editor editor:
                        return editor._path;
                    default:
                        return null;
                }
            }

            /// <summary>
            /// Produces an F#-style list literal with each segment in double quotes and separated
            /// by "; ". For example, ["a"; "b"] prints as ["a"; "b"] with quoted items, and an
            /// empty list prints as [].
            /// </summary>
            private static string FormatPath(FSharpList<string> path)
            {
                var builder = new StringBuilder("[");
                bool first = true;
                foreach (string segment in path)
                {
                    if (!first)
                    {
                        builder.Append("; ");
                    }
                    builder.Append('"').Append(segment).Append('"');
                    first = false;
                }
                return builder.Append(']').ToString();
            }

            public override string ToString()
            {
                switch (Tag)
                {
                    case Tags.Login:
                        return "Login";
                    case Tags.SignUp:
                        return "SignUp";
                    case Tags.Downloads:
                        return "Downloads";
                    case Tags.Settings:
                        return "Settings";
                    case Tags.Setup:
                        return "Setup " + ((Setup)this).item;
                    case Tags.Files:
                        return "Files " + FormatPath(((Files)this)._path);
                    case Tags.Preview:
                        return "Preview " + FormatPath(((Preview)this)._path);
                    // Editor is the only tag not handled by an earlier case.
                    default:
                        return "Editor " + FormatPath(((Editor)this)._path);
                }
            }

            /// <summary>
            /// A non-null instance always ranks above null.
            /// </summary>
            public int CompareTo(Url obj)
            {
                if (obj != null)
                {
                    return CompareUrls(this, obj);
                }
                return 1;
            }

            /// <summary>
            /// Casting null gives a null Url, which returns 1. Any other non-Url argument makes the
            /// cast throw.
            /// </summary>
            public int CompareTo(object obj) => CompareTo((Url)obj);

            public int CompareTo(object obj, IComparer comp) => CompareUrlsWith(comp, this, (Url)obj);

            /// <summary>
            /// Mixes the tag into the payload hash. For Setup 10 with tag 4: 4&lt;&lt;6 is 256 and
            /// 4&gt;&gt;2 is 1, giving 257 + 10 = 267, which is then added to -1640531527. The sum
            /// wraps around in the default unchecked context rather than throwing.
            /// </summary>
            private static int CombineHash(int tag, int payloadHash) =>
                -1640531527 + (payloadHash + ((tag << 6) + (tag >> 2)));

            public int GetHashCode(IEqualityComparer comp)
            {
                switch (Tag)
                {
                    case Tags.Setup:
                        return CombineHash(4, ((Setup)this).item);
                    case Tags.Files:
                    case Tags.Preview:
                    case Tags.Editor:
                        return CombineHash(Tag, ((IStructuralEquatable)PathOf(this)).GetHashCode(comp));
                    default:
                        // For the payload-free cases the hash is the tag itself, for example 0 for
                        // Login.
                        return _tag;
                }
            }

            /// <summary>
            /// Uses the generic equality comparer so that the hash agrees with structural equality
            /// on the path lists.
            /// </summary>
            public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            public bool Equals(object obj, IEqualityComparer comp)
            {
                Url other = obj as Url;
                // Values with different tags are never equal, so the payload casts below only ever
                // see matching subclasses.
                if (other == null || _tag != other._tag)
                {
                    return false;
                }
                switch (Tag)
                {
                    case Tags.Setup:
                        return ((Setup)this).item == ((Setup)other).item;
                    case Tags.Files:
                    case Tags.Preview:
                    case Tags.Editor:
                        return ((IStructuralEquatable)PathOf(this)).Equals(PathOf(other), comp);
                    default:
                        return true;
                }
            }

            public bool Equals(Url obj)
            {
                if (obj == null || _tag != obj._tag)
                {
                    return false;
                }
                switch (Tag)
                {
                    case Tags.Setup:
                        return ((Setup)this).item == ((Setup)obj).item;
                    case Tags.Files:
                    case Tags.Preview:
                    case Tags.Editor:
                        // Compares the path lists element by element through the list's own
                        // equality.
                        return PathOf(this).Equals(PathOf(obj));
                    default:
                        return true;
                }
            }

            public sealed override bool Equals(object obj) => obj is Url url && Equals(url);

            [Serializable]
            public class Setup : Url
            {
                /// <summary>
                /// The setup step number. After parsing it is 0 when the URL carried no valid step.
                /// </summary>
                internal readonly int item;

                internal Setup(int item) : base(Tags.Setup)
                {
                    this.item = item;
                }

                public int Item => item;
            }

            [Serializable]
            public class Files : Url
            {
                /// <summary>
                /// The path segments after the case keyword. For Files this is the whole segment
                /// list, because Files has no keyword.
                /// </summary>
                internal readonly FSharpList<string> _path;

                internal Files(FSharpList<string> path) : base(Tags.Files)
                {
                    _path = path;
                }

                public FSharpList<string> path => _path;
            }

            [Serializable]
            public class Preview : Url
            {
                internal readonly FSharpList<string> _path;

                internal Preview(FSharpList<string> path) : base(Tags.Preview)
                {
                    _path = path;
                }

                public FSharpList<string> path => _path;
            }

            [Serializable]
            public class Editor : Url
            {
                internal readonly FSharpList<string> _path;

                internal Editor(FSharpList<string> path) : base(Tags.Editor)
                {
                    _path = path;
                }

                public FSharpList<string> path => _path;
            }
        }
    }
}
