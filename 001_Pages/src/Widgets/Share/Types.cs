/*
 * Holds the state record (Model), the message union (Msg) and a one-case intent union (Intent) for
 * a sharing widget, with F# structural equality, hashing and ordering spelled out by hand. Model's
 * ordering is split: CompareTo checks Loading, Name and PathToShare itself, then hands the
 * remaining five fields to one of two module-level helpers. Hashing and comparer-based equality go
 * through HashModel and EqualsModel. The Msg cases without data are shared static instances, and
 * the cases with data are nested subclasses picked out by an integer tag. Equals, GetHashCode and
 * CompareTo must all look at the same fields, so equal values hash alike and compare as zero.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Widgets.Share
{
    /// <summary>
    /// Static holder for the helper functions and the nested types. The helpers are internal so
    /// that Model's own methods can share them.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class Types
    {
        /// <summary>
        /// Second half of Model ordering, covering fields 3 to 7 in declaration order with the
        /// default generic comparer. CompareTo(Model) calls it only after Loading, Name and
        /// PathToShare have tied. The unitVar argument is ignored, and callers pass null.
        /// </summary>
        internal static int CompareRemainingFields(Model @this, Model obj, Unit unitVar)
        {
            // The first nonzero result decides the order, so a Metadata difference outranks every
            // later field.
            int metadataCompare = @this.Metadata.CompareTo((object)obj.Metadata, LanguagePrimitives.GenericComparer);
            if (metadataCompare != 0)
            {
                return metadataCompare;
            }

            // Guids are compared through the generic comparer rather than Guid.CompareTo directly,
            // which keeps this path in step with the comparer-taking overload below.
            int shareIdCompare = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Guid>(LanguagePrimitives.GenericComparer, @this.ShareId, obj.ShareId);
            if (shareIdCompare != 0)
            {
                return shareIdCompare;
            }

            // F# lists compare element by element, and a list that is a prefix of the other sorts
            // first. An empty Sharing therefore sorts before any non-empty one.
            int sharingCompare = @this.Sharing.CompareTo((object)obj.Sharing, LanguagePrimitives.GenericComparer);
            if (sharingCompare != 0)
            {
                return sharingCompare;
            }

            // Ordinal comparison works on UTF-16 code units and ignores culture, and null sorts
            // before any string. For example, "Bob" sorts before "alice" because 'B' (66) is below
            // 'a' (97).
            int searchCompare = string.CompareOrdinal(@this.Search, obj.Search);
            if (searchCompare != 0)
            {
                return searchCompare;
            }

            // The last field decides, so the whole comparison returns 0 only when all eight fields
            // tie.
            return @this.SearchResults.CompareTo((object)obj.SearchResults, LanguagePrimitives.GenericComparer);
        }

        /// <summary>
        /// Same field order as CompareRemainingFields, but every non-string field uses the caller's
        /// comparer. It backs the IStructuralComparable path. Search is still compared ordinally
        /// whatever comp is.
        /// </summary>
        internal static int CompareRemainingFieldsWith(IComparer comp, Model @this, Model objTemp, Unit unitVar)
        {
            int metadataCompare = @this.Metadata.CompareTo((object)objTemp.Metadata, comp);
            if (metadataCompare != 0)
            {
                return metadataCompare;
            }

            int shareIdCompare = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Guid>(comp, @this.ShareId, objTemp.ShareId);
            if (shareIdCompare != 0)
            {
                return shareIdCompare;
            }

            int sharingCompare = @this.Sharing.CompareTo((object)objTemp.Sharing, comp);
            if (sharingCompare != 0)
            {
                return sharingCompare;
            }

            // Strings ignore comp here, just as they do in the generic-comparer version.
            int searchCompare = string.CompareOrdinal(@this.Search, objTemp.Search);
            if (searchCompare != 0)
            {
                return searchCompare;
            }

            return @this.SearchResults.CompareTo((object)objTemp.SearchResults, comp);
        }

        /// <summary>
        /// Folds the eight field hashes in reverse declaration order, from SearchResults to
        /// Loading. Each step computes hash = -1640531527 + (fieldHash + (hash &lt;&lt; 6) + (hash
        /// &gt;&gt; 2)), so the same values in different fields give different results. The shifts
        /// and additions overflow routinely, so this relies on unchecked int arithmetic, which is
        /// the C# default.
        /// </summary>
        internal static int HashModel(IEqualityComparer comp, Model @this, Unit unitVar)
        {
            int hash = 0;
            // With the seed at 0, both shift terms are 0, and the first step reduces to
            // -1640531527 + SearchResults' hash. A null SearchResults list would throw here.
            hash = -1640531527 + (@this.SearchResults.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            string search = @this.Search;
            // A null string contributes 0. Strings use string.GetHashCode rather than comp, and
            // that value can differ between processes, so these hashes should not be stored or
            // sent anywhere.
            int searchHash = search == null ? 0 : search.GetHashCode();
            hash = -1640531527 + (searchHash + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (@this.Sharing.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Guid>(comp, @this.ShareId) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (@this.Metadata.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            string pathToShare = @this.PathToShare;
            int pathHash = pathToShare == null ? 0 : pathToShare.GetHashCode();
            hash = -1640531527 + (pathHash + ((hash << 6) + (hash >> 2)));
            string name = @this.Name;
            int nameHash = name == null ? 0 : name.GetHashCode();
            hash = -1640531527 + (nameHash + ((hash << 6) + (hash >> 2)));
            // Loading contributes 1 for true and 0 for false, and it is folded in last.
            hash = -1640531527 + ((@this.Loading ? 1 : 0) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        /// <summary>
        /// Checks equality field by field in declaration order and stops at the first mismatch. It
        /// backs Equals(object, IEqualityComparer). Its field set must match HashModel so that
        /// equal models always hash alike.
        /// </summary>
        internal static bool EqualsModel(Model @this, Model that, IEqualityComparer comp, Unit unitVar)
        {
            if (@this.Loading == that.Loading)
            {
                // string.Equals is ordinal and case-sensitive, and two nulls count as equal.
                if (string.Equals(@this.Name, that.Name))
                {
                    if (string.Equals(@this.PathToShare, that.PathToShare))
                    {
                        // Metadata, ShareId, Sharing and SearchResults go through comp, while the
                        // strings and the bool do not.
                        if (@this.Metadata.Equals((object)that.Metadata, comp))
                        {
                            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Guid>(comp, @this.ShareId, that.ShareId))
                            {
                                if (@this.Sharing.Equals((object)that.Sharing, comp))
                                {
                                    if (string.Equals(@this.Search, that.Search))
                                    {
                                        return @this.SearchResults.Equals((object)that.SearchResults, comp);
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

            return false;
        }

        /// <summary>
        /// Immutable-by-API record of the sharing widget's state: eight fields with getter-only
        /// properties. Equality, hashing and ordering cover all eight fields. CurrentMemberId is
        /// derived from Sharing and takes no part in any of them.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class Model : IEquatable<Model>, IStructuralEquatable, IComparable<Model>, IComparable, IStructuralComparable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal bool loading;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string name;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string pathToShare;

            /// <summary>
            /// Its type must support structural CompareTo, Equals and GetHashCode with a comparer,
            /// because the helpers call all three.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Shared.EntryMetadata metadata;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Guid shareId;

            /// <summary>
            /// CurrentMemberId reads the head of this list, and an empty list makes it Guid.Empty.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpList<Shared.ShareMember> sharing;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string search;

            /// <summary>
            /// Compared, hashed and tested for equality as a whole list, so reordering the same
            /// members gives a different model.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpList<Shared.Member> searchResults;

            /// <summary>
            /// The CompilationMapping index gives each property's position in the record. F#
            /// reflection and %A printing use that order.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public bool Loading => loading;

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public string Name => name;

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public string PathToShare => pathToShare;

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public Shared.EntryMetadata Metadata => metadata;

            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public Guid ShareId => shareId;

            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public FSharpList<Shared.ShareMember> Sharing => sharing;

            [CompilationMapping(SourceConstructFlags.Field, 6)]
            public string Search => search;

            [CompilationMapping(SourceConstructFlags.Field, 7)]
            public FSharpList<Shared.Member> SearchResults => searchResults;

            /// <summary>The share's owner, whose entry the server lists first (the dialog opens on the owner's own file or folder).</summary>
            public Guid CurrentMemberId => sharing.IsEmpty ? Guid.Empty : sharing.Head.Member.Id;

            /// <summary>
            /// Stores each argument as given, without checks. Null strings are handled everywhere.
            /// A null list, however, makes hashing, comparison and comparer-based equality throw,
            /// since they call methods on the lists directly.
            /// </summary>
            public Model(
                bool loading,
                string name,
                string pathToShare,
                Shared.EntryMetadata metadata,
                Guid shareId,
                FSharpList<Shared.ShareMember> sharing,
                string search,
                FSharpList<Shared.Member> searchResults)
            {
                this.loading = loading;
                this.name = name;
                this.pathToShare = pathToShare;
                this.metadata = metadata;
                this.shareId = shareId;
                this.sharing = sharing;
                this.search = search;
                this.searchResults = searchResults;
            }

            /// <summary>
            /// Prints the record through F#'s %+A structured formatting, which lists every field by
            /// name.
            /// </summary>
            public override string ToString() =>
                ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Model, string>>(new PrintfFormat<FSharpFunc<Model, string>, Unit, string, string, Model>("%+A")).Invoke(this);

            /// <summary>
            /// Orders by Loading, then Name, then PathToShare, then the remaining fields through
            /// CompareRemainingFields. A null argument sorts below any model.
            /// </summary>
            public int CompareTo(Model obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        // false counts as 0 and true as 1. A loading model compared with a
                        // non-loading one gives 1 - 0 = 1, so non-loading models sort first.
                        int loadingCompare = (loading ? 1 : 0) - (obj.loading ? 1 : 0);
                        if (loadingCompare != 0)
                        {
                            return loadingCompare;
                        }

                        int nameCompare = string.CompareOrdinal(name, obj.name);
                        if (nameCompare != 0)
                        {
                            return nameCompare;
                        }

                        int pathCompare = string.CompareOrdinal(pathToShare, obj.pathToShare);
                        if (pathCompare != 0)
                        {
                            return pathCompare;
                        }

                        // Only reached when the first three fields tie.
                        return CompareRemainingFields(this, obj, null);
                    }

                    // A non-null model is greater than null.
                    return 1;
                }

                return obj != null ? -1 : 0;
            }

            /// <summary>
            /// The cast throws InvalidCastException for a non-Model object. A null object becomes a
            /// null Model, and the result is 1.
            /// </summary>
            public int CompareTo(object obj) =>
                CompareTo((Model)obj);

            /// <summary>
            /// IStructuralComparable entry point. It uses the same first three steps as
            /// CompareTo(Model), then passes comp on to the helper.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                Model other = (Model)obj;
                if (this != null)
                {
                    if (other != null)
                    {
                        int loadingCompare = (loading ? 1 : 0) - (other.loading ? 1 : 0);
                        if (loadingCompare != 0)
                        {
                            return loadingCompare;
                        }

                        int nameCompare = string.CompareOrdinal(name, other.name);
                        if (nameCompare != 0)
                        {
                            return nameCompare;
                        }

                        int pathCompare = string.CompareOrdinal(pathToShare, other.pathToShare);
                        if (pathCompare != 0)
                        {
                            return pathCompare;
                        }

                        return CompareRemainingFieldsWith(comp, this, other, null);
                    }

                    return 1;
                }

                return other != null ? -1 : 0;
            }

            /// <summary>
            /// Hashes through HashModel with the given comparer.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp) =>
                this != null
                    ? HashModel(comp, this, null)
                    : 0;

            /// <summary>
            /// Uses the generic equality comparer, matching what Equals(object) treats as equal.
            /// </summary>
            public sealed override int GetHashCode() =>
                GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// Comparer-based equality. Any object that is not a Model, including null, yields
            /// false.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    Model other = obj as Model;
                    if (other != null)
                    {
                        return EqualsModel(this, other, comp, null);
                    }

                    return false;
                }

                return obj == null;
            }

            /// <summary>
            /// Checks the same fields in the same order as EqualsModel, but each field uses its own
            /// equality rather than a supplied comparer. Any field added to the record must be
            /// added here, in EqualsModel, in HashModel and in both comparison paths.
            /// </summary>
            public bool Equals(Model obj)
            {
                if (this != null)
                {
                    return obj != null
                        && loading == obj.loading
                        && string.Equals(name, obj.name)
                        && string.Equals(pathToShare, obj.pathToShare)
                        && metadata.Equals(obj.metadata)
                        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Guid>(shareId, obj.shareId)
                        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<Shared.ShareMember>>(sharing, obj.sharing)
                        && string.Equals(search, obj.search)
                        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<Shared.Member>>(searchResults, obj.searchResults);
                }

                return obj == null;
            }

            /// <summary>
            /// Null and objects of other types give false. Everything else goes to Equals(Model).
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                Model other = obj as Model;
                if (other != null)
                {
                    return Equals(other);
                }

                return false;
            }
        }

        /// <summary>
        /// Message union with eleven cases, tagged 0 to 10 in declaration order. Cases with a
        /// payload are nested subclasses. LoadShare, Close, ShareLink, CopyLink and NoOp carry no
        /// data and are plain Msg instances shared from static fields.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public class Msg : IEquatable<Msg>, IStructuralEquatable, IComparable<Msg>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Set once by the constructor. It must match the runtime subclass, because the
            /// compare, hash and equality code casts on the tag alone.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _tag;

            /// <summary>
            /// One shared instance per data-less case, so every read of LoadShare returns the same
            /// object.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Msg _unique_LoadShare = new Msg(4);

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Msg _unique_Close = new Msg(6);

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Msg _unique_ShareLink = new Msg(7);

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Msg _unique_CopyLink = new Msg(8);

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Msg _unique_NoOp = new Msg(9);

            /// <summary>
            /// Internal, so only this type and its nested cases can choose a tag. That keeps each
            /// tag paired with the right subclass.
            /// </summary>
            [DebuggerNonUserCode]
            internal Msg(int _tag)
            {
                this._tag = _tag;
            }

            /// <summary>
            /// Wraps the text in the Search subclass with tag 0. Null text is accepted.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            public static Msg NewSearch(string item) =>
                new Search(item);

            /// <summary>
            /// Each Is* property tests the tag rather than the runtime type.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsSearch
            {
                [DebuggerNonUserCode]
                get => Tag == 0;
            }

            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            public static Msg NewAddOrUpdateMember(Shared.ShareMember item) =>
                new AddOrUpdateMember(item);

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsAddOrUpdateMember
            {
                [DebuggerNonUserCode]
                get => Tag == 1;
            }

            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            public static Msg NewRemoveMember(Guid item) =>
                new RemoveMember(item);

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsRemoveMember
            {
                [DebuggerNonUserCode]
                get => Tag == 2;
            }

            [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
            public static Msg NewSearchLoaded(FSharpList<Shared.Member> item) =>
                new SearchLoaded(item);

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsSearchLoaded
            {
                [DebuggerNonUserCode]
                get => Tag == 3;
            }

            /// <summary>
            /// Returns the shared tag-4 instance instead of allocating a new one.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static Msg LoadShare
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
                get => _unique_LoadShare;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsLoadShare
            {
                [DebuggerNonUserCode]
                get => Tag == 4;
            }

            /// <summary>
            /// Carries a whole Model, so comparing or hashing this message walks all eight Model
            /// fields.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
            public static Msg NewShareLoaded(Model item) =>
                new ShareLoaded(item);

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsShareLoaded
            {
                [DebuggerNonUserCode]
                get => Tag == 5;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static Msg Close
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
                get => _unique_Close;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsClose
            {
                [DebuggerNonUserCode]
                get => Tag == 6;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static Msg ShareLink
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
                get => _unique_ShareLink;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsShareLink
            {
                [DebuggerNonUserCode]
                get => Tag == 7;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static Msg CopyLink
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
                get => _unique_CopyLink;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsCopyLink
            {
                [DebuggerNonUserCode]
                get => Tag == 8;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static Msg NoOp
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
                get => _unique_NoOp;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsNoOp
            {
                [DebuggerNonUserCode]
                get => Tag == 9;
            }

            [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
            public static Msg NewShowErrorMessage(string item) =>
                new ShowErrorMessage(item);

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsShowErrorMessage
            {
                [DebuggerNonUserCode]
                get => Tag == 10;
            }

            /// <summary>
            /// Ranges from 0 to 10 and decides the order between messages of different cases.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int Tag
            {
                [DebuggerNonUserCode]
                get => _tag;
            }

            /// <summary>
            /// Text shown in the debugger's value column, produced by F# printf formatting.
            /// </summary>
            [DebuggerNonUserCode]
            internal object __DebugDisplay() =>
                ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Msg, string>>(new PrintfFormat<FSharpFunc<Msg, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);

            public override string ToString() =>
                ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Msg, string>>(new PrintfFormat<FSharpFunc<Msg, string>, Unit, string, string, Msg>("%+A")).Invoke(this);

            /// <summary>
            /// Orders first by tag, then by payload when the tags match. A null argument sorts
            /// below any message.
            /// </summary>
            public int CompareTo(Msg obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int thisTag = _tag;
                        int objTag = obj._tag;
                        if (thisTag == objTag)
                        {
                            // The generic comparer is used for the payloads that are not strings.
                            IComparer comparer = LanguagePrimitives.GenericComparer;
                            switch (Tag)
                            {
                                case 0:
                                    return string.CompareOrdinal(((Search)this).item, ((Search)obj).item);
                                case 1:
                                    return ((AddOrUpdateMember)this).item.CompareTo((object)((AddOrUpdateMember)obj).item, comparer);
                                case 2:
                                    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Guid>(comparer, ((RemoveMember)this).item, ((RemoveMember)obj).item);
                                case 3:
                                    return ((SearchLoaded)this).item.CompareTo((object)((SearchLoaded)obj).item, comparer);
                                case 5:
                                    return ((ShareLoaded)this).item.CompareTo((object)((ShareLoaded)obj).item, comparer);
                                case 10:
                                    return string.CompareOrdinal(((ShowErrorMessage)this).item, ((ShowErrorMessage)obj).item);
                                // The five data-less cases have nothing to compare, so matching
                                // tags means equal.
                                default:
                                    return 0;
                            }
                        }

                        // Different cases are ordered by tag difference. For example, Search (0)
                        // against ShowErrorMessage (10) gives 0 - 10 = -10.
                        return thisTag - objTag;
                    }

                    return 1;
                }

                return obj != null ? -1 : 0;
            }

            /// <summary>
            /// Throws InvalidCastException for non-Msg objects.
            /// </summary>
            public int CompareTo(object obj) =>
                CompareTo((Msg)obj);

            /// <summary>
            /// Same logic as CompareTo(Msg), but non-string payloads use the supplied comparer.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                Msg other = (Msg)obj;
                if (this != null)
                {
                    if (other != null)
                    {
                        int thisTag = _tag;
                        int otherTag = other._tag;
                        if (thisTag == otherTag)
                        {
                            switch (Tag)
                            {
                                case 0:
                                    return string.CompareOrdinal(((Search)this).item, ((Search)other).item);
                                case 1:
                                    return ((AddOrUpdateMember)this).item.CompareTo((object)((AddOrUpdateMember)other).item, comp);
                                case 2:
                                    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Guid>(comp, ((RemoveMember)this).item, ((RemoveMember)other).item);
                                case 3:
                                    return ((SearchLoaded)this).item.CompareTo((object)((SearchLoaded)other).item, comp);
                                case 5:
                                    return ((ShareLoaded)this).item.CompareTo((object)((ShareLoaded)other).item, comp);
                                case 10:
                                    return string.CompareOrdinal(((ShowErrorMessage)this).item, ((ShowErrorMessage)other).item);
                                default:
                                    return 0;
                            }
                        }

                        return thisTag - otherTag;
                    }

                    return 1;
                }

                return other != null ? -1 : 0;
            }

            /// <summary>
            /// Seeds the hash with the tag and folds in the payload hash with the same step as
            /// HashModel. Data-less cases return their tag, so Close hashes to 6.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    int hash;
                    switch (Tag)
                    {
                        case 0:
                        {
                            // With seed 0, a Search holding null hashes to -1640531527 + (0 + 0 +
                            // 0) = -1640531527.
                            hash = 0;
                            string text = ((Search)this).item;
                            int textHash = text == null ? 0 : text.GetHashCode();
                            hash = -1640531527 + (textHash + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }
                        case 1:
                            hash = 1;
                            hash = -1640531527 + (((AddOrUpdateMember)this).item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        case 2:
                            // Seed 2 gives 2 << 6 = 128 and 2 >> 2 = 0, so the result is
                            // -1640531527 + Guid hash + 128.
                            hash = 2;
                            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Guid>(comp, ((RemoveMember)this).item) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        case 3:
                            hash = 3;
                            hash = -1640531527 + (((SearchLoaded)this).item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        case 5:
                            // Seed 5 gives 5 << 6 = 320 and 5 >> 2 = 1, so the result is
                            // -1640531527 + Model hash + 321.
                            hash = 5;
                            hash = -1640531527 + (((ShareLoaded)this).item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        case 10:
                        {
                            hash = 10;
                            string text = ((ShowErrorMessage)this).item;
                            int textHash = text == null ? 0 : text.GetHashCode();
                            hash = -1640531527 + (textHash + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }
                        default:
                            // Data-less cases hash to their tag (4, 6, 7, 8 or 9).
                            return _tag;
                    }
                }

                return 0;
            }

            public sealed override int GetHashCode() =>
                GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// Returns false for different tags or non-Msg objects. For matching tags it compares
            /// payloads with comp, except strings, which are compared ordinally.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    Msg other = obj as Msg;
                    if (other != null)
                    {
                        if (_tag == other._tag)
                        {
                            switch (Tag)
                            {
                                case 0:
                                    return string.Equals(((Search)this).item, ((Search)other).item);
                                case 1:
                                    return ((AddOrUpdateMember)this).item.Equals((object)((AddOrUpdateMember)other).item, comp);
                                case 2:
                                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Guid>(comp, ((RemoveMember)this).item, ((RemoveMember)other).item);
                                case 3:
                                    return ((SearchLoaded)this).item.Equals((object)((SearchLoaded)other).item, comp);
                                case 5:
                                    return ((ShareLoaded)this).item.Equals((object)((ShareLoaded)other).item, comp);
                                case 10:
                                    return string.Equals(((ShowErrorMessage)this).item, ((ShowErrorMessage)other).item);
                                default:
                                    return true;
                            }
                        }

                        return false;
                    }

                    return false;
                }

                return obj == null;
            }

            /// <summary>
            /// Typed equality. AddOrUpdateMember and ShareLoaded use the payload's own Equals,
            /// while RemoveMember and SearchLoaded use F# generic equality.
            /// </summary>
            public bool Equals(Msg obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (_tag == obj._tag)
                        {
                            switch (Tag)
                            {
                                case 0:
                                    return string.Equals(((Search)this).item, ((Search)obj).item);
                                case 1:
                                    return ((AddOrUpdateMember)this).item.Equals(((AddOrUpdateMember)obj).item);
                                case 2:
                                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Guid>(((RemoveMember)this).item, ((RemoveMember)obj).item);
                                case 3:
                                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<Shared.Member>>(((SearchLoaded)this).item, ((SearchLoaded)obj).item);
                                case 5:
                                    return ((ShareLoaded)this).item.Equals(((ShareLoaded)obj).item);
                                case 10:
                                    return string.Equals(((ShowErrorMessage)this).item, ((ShowErrorMessage)obj).item);
                                default:
                                    return true;
                            }
                        }

                        return false;
                    }

                    return false;
                }

                return obj == null;
            }

            /// <summary>
            /// Null and other types give false, and everything else goes to Equals(Msg).
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                Msg other = obj as Msg;
                if (other != null)
                {
                    return Equals(other);
                }

                return false;
            }

            /// <summary>
            /// Case with tag 0. It holds the search text, which may be null.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(SearchDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Search : Msg
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                [DebuggerNonUserCode]
                internal Search(string item) : base(0)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                public string Item
                {
                    [DebuggerNonUserCode]
                    get => item;
                }
            }

            /// <summary>
            /// Case with tag 1. It holds one share member.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(AddOrUpdateMemberDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class AddOrUpdateMember : Msg
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Shared.ShareMember item;

                [DebuggerNonUserCode]
                internal AddOrUpdateMember(Shared.ShareMember item) : base(1)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                public Shared.ShareMember Item
                {
                    [DebuggerNonUserCode]
                    get => item;
                }
            }

            /// <summary>
            /// Case with tag 2. It holds a Guid.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(RemoveMemberDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class RemoveMember : Msg
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Guid item;

                [DebuggerNonUserCode]
                internal RemoveMember(Guid item) : base(2)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
                public Guid Item
                {
                    [DebuggerNonUserCode]
                    get => item;
                }
            }

            /// <summary>
            /// Case with tag 3. It holds a list of members.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(SearchLoadedDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class SearchLoaded : Msg
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly FSharpList<Shared.Member> item;

                [DebuggerNonUserCode]
                internal SearchLoaded(FSharpList<Shared.Member> item) : base(3)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
                public FSharpList<Shared.Member> Item
                {
                    [DebuggerNonUserCode]
                    get => item;
                }
            }

            /// <summary>
            /// Case with tag 5. It holds a complete Model.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(ShareLoadedDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class ShareLoaded : Msg
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Model item;

                [DebuggerNonUserCode]
                internal ShareLoaded(Model item) : base(5)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
                public Model Item
                {
                    [DebuggerNonUserCode]
                    get => item;
                }
            }

            /// <summary>
            /// Case with tag 10. It holds a message string.
            /// </summary>
            [Serializable]
            [DebuggerTypeProxy(typeof(ShowErrorMessageDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class ShowErrorMessage : Msg
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                [DebuggerNonUserCode]
                internal ShowErrorMessage(string item) : base(10)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
                public string Item
                {
                    [DebuggerNonUserCode]
                    get => item;
                }
            }

            /// <summary>
            /// Debugger proxy that shows the payload as Item in place of the hidden field. The
            /// other five proxies below do the same for their cases.
            /// </summary>
            internal class SearchDebugView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Search _obj;

                [DebuggerNonUserCode]
                public SearchDebugView(Search obj) =>
                    _obj = obj;

                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                public string Item
                {
                    [DebuggerNonUserCode]
                    get => _obj.item;
                }
            }

            internal class AddOrUpdateMemberDebugView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal AddOrUpdateMember _obj;

                [DebuggerNonUserCode]
                public AddOrUpdateMemberDebugView(AddOrUpdateMember obj) =>
                    _obj = obj;

                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                public Shared.ShareMember Item
                {
                    [DebuggerNonUserCode]
                    get => _obj.item;
                }
            }

            internal class RemoveMemberDebugView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal RemoveMember _obj;

                [DebuggerNonUserCode]
                public RemoveMemberDebugView(RemoveMember obj) =>
                    _obj = obj;

                [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
                public Guid Item
                {
                    [DebuggerNonUserCode]
                    get => _obj.item;
                }
            }

            internal class SearchLoadedDebugView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal SearchLoaded _obj;

                [DebuggerNonUserCode]
                public SearchLoadedDebugView(SearchLoaded obj) =>
                    _obj = obj;

                [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
                public FSharpList<Shared.Member> Item
                {
                    [DebuggerNonUserCode]
                    get => _obj.item;
                }
            }

            internal class ShareLoadedDebugView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal ShareLoaded _obj;

                [DebuggerNonUserCode]
                public ShareLoadedDebugView(ShareLoaded obj) =>
                    _obj = obj;

                [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
                public Model Item
                {
                    [DebuggerNonUserCode]
                    get => _obj.item;
                }
            }

            internal class ShowErrorMessageDebugView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal ShowErrorMessage _obj;

                [DebuggerNonUserCode]
                public ShowErrorMessageDebugView(ShowErrorMessage obj) =>
                    _obj = obj;

                [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
                public string Item
                {
                    [DebuggerNonUserCode]
                    get => _obj.item;
                }
            }
        }

        /// <summary>
        /// Single-case union. Every non-null instance is equal, hashes to 0 and compares as 0.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public sealed class Intent : IEquatable<Intent>, IStructuralEquatable, IComparable<Intent>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// The one instance handed out by CloseIntent.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Intent _unique_CloseIntent = new Intent();

            /// <summary>
            /// Internal, so outside code reaches the value only through CloseIntent.
            /// </summary>
            [DebuggerNonUserCode]
            internal Intent()
            {
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static Intent CloseIntent
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
                get => _unique_CloseIntent;
            }

            /// <summary>
            /// Always 0, because there is only one case.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int Tag
            {
                [DebuggerNonUserCode]
                get => 0;
            }

            [DebuggerNonUserCode]
            internal object __DebugDisplay() =>
                ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Intent, string>>(new PrintfFormat<FSharpFunc<Intent, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);

            public override string ToString() =>
                ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Intent, string>>(new PrintfFormat<FSharpFunc<Intent, string>, Unit, string, string, Intent>("%+A")).Invoke(this);

            /// <summary>
            /// Any two non-null intents compare as 0, and null sorts below a non-null intent.
            /// </summary>
            public int CompareTo(Intent obj) =>
                this != null
                    ? obj != null
                        ? 0
                        : 1
                    : obj != null
                        ? -1
                        : 0;

            public int CompareTo(object obj) =>
                CompareTo((Intent)obj);

            /// <summary>
            /// The cast throws InvalidCastException for non-Intent objects before any comparison
            /// happens.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                Intent other = (Intent)obj;
                return this != null
                    ? other != null
                        ? 0
                        : 1
                    : other != null
                        ? -1
                        : 0;
            }

            /// <summary>
            /// A constant is consistent with every instance being equal.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp) =>
                0;

            public sealed override int GetHashCode() =>
                GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// Any Intent counts as equal, and comp is not used.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp) =>
                this != null
                    ? obj is Intent
                    : obj == null;

            public bool Equals(Intent obj) =>
                this != null
                    ? obj != null
                    : obj == null;

            /// <summary>
            /// Null and other types give false.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                Intent other = obj as Intent;
                if (other != null)
                {
                    return Equals(other);
                }

                return false;
            }
        }
    }
}
