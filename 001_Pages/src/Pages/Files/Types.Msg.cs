/*
 * Defines the Files page's two union types and one hashing helper. DialogType says which dialog is
 * open and what it holds, and Msg lists every event the page can receive. Each case is a nested
 * subclass that passes a fixed tag to the base constructor. Cases without data are single shared
 * instances. Equality, hashing and, for DialogType, ordering all check the tag first and only then
 * look at the case's fields. HashModel folds every field of the page Model (declared in the other
 * part of Types) into one int, so Model's hashing matches its field-by-field equality.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Shared;
using static WelsaRen.Streams;
using FSharp.Control;

namespace Pages.Files
{
    public static partial class Types
    {
        /// <summary>
        /// The dialog the Files page can show, as a closed set of seven cases tagged 0 to 6. Four
        /// cases carry data: an optional string, a folder name, a file name, or a Share widget
        /// model. Three carry nothing. Unlike Msg, it also supports ordering: cases sort by tag,
        /// and cases with the same tag sort by their data.
        /// </summary>
        [Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public class DialogType : IEquatable<DialogType>, IStructuralEquatable, IComparable<DialogType>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// The case number, fixed at construction. Every Is* property, Equals, GetHashCode and
            /// CompareTo switch on it, so the number chosen by each subclass constructor must match
            /// the case index in its CompilationMapping attribute.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _tag;
            /// <summary>
            /// Shared instances for the three cases without data. MoreDialog, SortDialog and
            /// DeleteDialog always return these same objects. Equality still goes through the tag,
            /// so a separately built instance with tag 4 would compare equal to MoreDialog.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly DialogType _unique_MoreDialog = new DialogType(4);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly DialogType _unique_SortDialog = new DialogType(5);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly DialogType _unique_DeleteDialog = new DialogType(6);

            /// <summary>
            /// Internal, so outside code can only get a DialogType through the New* factories or
            /// the static singleton properties. That keeps the tag and the subclass in step.
            /// </summary>
            [DebuggerNonUserCode]
            internal DialogType(int _tag)
            {
                this._tag = _tag;
            }

            /// <summary>
            /// Builds case 0. Its option payload lets None and Some(text) be told apart; equality
            /// and ordering compare that option with F# generic semantics.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            public static DialogType NewAddDialog(FSharpOption<string> item)
            {
                return new AddDialog(item);
            }

            /// <summary>
            /// Each Is* property is a plain tag test and does not check the runtime subclass. It is
            /// the cheap way to branch before casting to AddDialog and reading Item.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsAddDialog
            {
                get
                {
                    return this._tag == 0;
                }
            }

            /// <summary>
            /// Builds case 1 with a string. Null is accepted here; equality, hashing and ordering
            /// all treat a null name as a value of its own.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            public static DialogType NewNewFolderDialog(string item)
            {
                return new NewFolderDialog(item);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsNewFolderDialog
            {
                get
                {
                    return this._tag == 1;
                }
            }

            /// <summary>
            /// Builds case 2. It is handled exactly like NewFolderDialog, but the different tag
            /// keeps a folder dialog and a file dialog with the same text unequal.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            public static DialogType NewNewFileDialog(string item)
            {
                return new NewFileDialog(item);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsNewFileDialog
            {
                get
                {
                    return this._tag == 2;
                }
            }

            /// <summary>
            /// Builds case 3, wrapping a Share widget model. Comparison, hashing and equality of
            /// this case defer to that model's own structural methods.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
            public static DialogType NewShareDialog(Widgets.Share.Types.Model item)
            {
                return new ShareDialog(item);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsShareDialog
            {
                get
                {
                    return this._tag == 3;
                }
            }

            /// <summary>
            /// Returns the shared tag-4 instance instead of allocating, so repeated reads give the
            /// same reference.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static DialogType MoreDialog
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
                get
                {
                    return _unique_MoreDialog;
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsMoreDialog
            {
                get
                {
                    return this._tag == 4;
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static DialogType SortDialog
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
                get
                {
                    return _unique_SortDialog;
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsSortDialog
            {
                get
                {
                    return this._tag == 5;
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static DialogType DeleteDialog
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
                get
                {
                    return _unique_DeleteDialog;
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsDeleteDialog
            {
                get
                {
                    return this._tag == 6;
                }
            }

            /// <summary>
            /// Exposes the raw case number 0 to 6. It can be used for a switch, or as a stable
            /// order key matching CompareTo's first step.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public int Tag
            {
                get
                {
                    return _tag;
                }
            }

            /// <summary>
            /// Feeds the DebuggerDisplay attribute. It prints the value with F# structured
            /// formatting, the %A family, with a precision setting that limits how deeply nested
            /// data is expanded in the debugger.
            /// </summary>
            [DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                FSharpFunc<DialogType, string> format = ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DialogType, string>>(new PrintfFormat<FSharpFunc<DialogType, string>, Unit, string, string, string>("%+0.8A"));
                return format.Invoke(this);
            }

            /// <summary>
            /// Prints the case name and its data using F# %+A structured formatting, so a
            /// NewFolderDialog shows its string payload.
            /// </summary>
            public override string ToString()
            {
                FSharpFunc<DialogType, string> format = ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DialogType, string>>(new PrintfFormat<FSharpFunc<DialogType, string>, Unit, string, string, DialogType>("%+A"));
                return format.Invoke(this);
            }

            /// <summary>
            /// Total order over DialogType. Null sorts below every value, then the tag decides, and
            /// only equal tags compare their payloads with the generic comparer.
            /// </summary>
            public int CompareTo(DialogType obj)
            {
                // Any non-null value is greater than null, so sorting a list that contains nulls
                // puts them first.
                if (obj == null)
                {
                    return 1;
                }
                // The tag difference is returned directly; tags span 0 to 6, so the subtraction
                // cannot overflow. Example: AddDialog (0) against DeleteDialog (6) gives 0 - 6 =
                // -6, so AddDialog sorts first.
                if (_tag != obj._tag)
                {
                    return _tag - obj._tag;
                }
                switch (this.Tag)
                {
                    case 0:
                        // Compares the option payloads with F# generic comparison, so None sorts
                        // before any Some and two Some values compare by their strings.
                        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, ((AddDialog)this).item, ((AddDialog)obj).item);
                    case 1:
                        // An ordinal, culture-free comparison of the raw UTF-16 code units, so "B"
                        // sorts before "a". A null name sorts before any non-null name.
                        return string.CompareOrdinal(((NewFolderDialog)this).item, ((NewFolderDialog)obj).item);
                    case 2:
                        return string.CompareOrdinal(((NewFileDialog)this).item, ((NewFileDialog)obj).item);
                    case 3:
                        // Delegates to the Share model's structural CompareTo and passes the
                        // generic comparer down, so nested fields are ordered the same way.
                        return ((ShareDialog)this).item.CompareTo(((ShareDialog)obj).item, LanguagePrimitives.GenericComparer);
                    // Tags 4, 5 and 6 have no data, so once the tags match the values are equal.
                    default:
                        return 0;
                }
            }

            /// <summary>
            /// The cast throws InvalidCastException for a non-DialogType argument. A null argument
            /// survives the cast and yields 1 through the typed overload.
            /// </summary>
            public int CompareTo(object obj)
            {
                return this.CompareTo((DialogType)obj);
            }

            /// <summary>
            /// The same ordering as CompareTo(DialogType), except that the caller's comparer is
            /// passed to the option and Share payloads instead of the default generic comparer.
            /// Structural sorts in F# collections use this overload.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                DialogType objTemp = (DialogType)obj;
                if (objTemp == null)
                {
                    return 1;
                }
                if (_tag != objTemp._tag)
                {
                    return _tag - objTemp._tag;
                }
                switch (this.Tag)
                {
                    case 0:
                        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, ((AddDialog)this).item, ((AddDialog)objTemp).item);
                    case 1:
                        return string.CompareOrdinal(((NewFolderDialog)this).item, ((NewFolderDialog)objTemp).item);
                    case 2:
                        return string.CompareOrdinal(((NewFileDialog)this).item, ((NewFileDialog)objTemp).item);
                    case 3:
                        return ((ShareDialog)this).item.CompareTo(((ShareDialog)objTemp).item, comp);
                    default:
                        return 0;
                }
            }

            /// <summary>
            /// Hashes to agree with Equals. Each case seeds the hash with its tag and then mixes in
            /// its payload, so the same text in NewFolderDialog and NewFileDialog still gives
            /// different hashes.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                int hash;
                switch (_tag)
                {
                    case 0:
                        {
                            var impl = (AddDialog)this;
                            // Starting from the tag keeps cases apart. Every case with data uses
                            // the same mix, hash = constant + (payloadHash + (hash << 6) + (hash
                            // >> 2)).
                            hash = 0;
                            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, impl.item) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }
                    case 1:
                        {
                            var impl = (NewFolderDialog)this;
                            hash = 1;
                            // A null name adds 0. Example: hash starts at 1, (1 << 6) + (1 >> 2) =
                            // 64 + 0 = 64, so a null name gives the constant plus 64.
                            hash = -1640531527 + ((impl.item == null ? 0 : impl.item.GetHashCode()) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }
                    case 2:
                        {
                            var impl = (NewFileDialog)this;
                            hash = 2;
                            hash = -1640531527 + ((impl.item == null ? 0 : impl.item.GetHashCode()) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }
                    case 3:
                        {
                            var impl = (ShareDialog)this;
                            hash = 3;
                            // The Share model hashes itself with the same comparer, which keeps
                            // this case consistent with the comparer-based Equals.
                            hash = -1640531527 + (impl.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }
                    // Cases without data hash to their tag alone, so MoreDialog hashes to 4,
                    // SortDialog to 5 and DeleteDialog to 6.
                    default:
                        {
                            return _tag;
                        }
                }
            }

            /// <summary>
            /// Uses F# generic equality semantics, so the value works as a key in .NET dictionaries
            /// and hash sets in line with Equals(object).
            /// </summary>
            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Structural equality with a caller-supplied comparer. A different type, a null, or a
            /// different tag returns false before any payload is examined.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                DialogType other = obj as DialogType;
                // The tag check has to come first: the casts in the switch below are only valid
                // when both values are the same subclass.
                if (other == null || this._tag != other._tag)
                {
                    return false;
                }
                switch (this.Tag)
                {
                    case 0:
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, ((AddDialog)this).item, ((AddDialog)other).item);
                    case 1:
                        // Ordinal, case-sensitive string equality, in which two null names count
                        // as equal.
                        return string.Equals(((NewFolderDialog)this).item, ((NewFolderDialog)other).item);
                    case 2:
                        return string.Equals(((NewFileDialog)this).item, ((NewFileDialog)other).item);
                    case 3:
                        return ((ShareDialog)this).item.Equals(((ShareDialog)other).item, comp);
                    default:
                        // Same tag and no data means equal.
                        return true;
                }
            }

            /// <summary>
            /// Typed equality for IEquatable. It uses F# equivalence-relation equality for the
            /// option payload and the Share model's own Equals, without any external comparer.
            /// </summary>
            public bool Equals(DialogType obj)
            {
                if (obj == null || this._tag != obj._tag)
                {
                    return false;
                }
                switch (this.Tag)
                {
                    case 0:
                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(((AddDialog)this).item, ((AddDialog)obj).item);
                    case 1:
                        return string.Equals(((NewFolderDialog)this).item, ((NewFolderDialog)obj).item);
                    case 2:
                        return string.Equals(((NewFileDialog)this).item, ((NewFileDialog)obj).item);
                    case 3:
                        return ((ShareDialog)this).item.Equals(((ShareDialog)obj).item);
                    default:
                        return true;
                }
            }

            /// <summary>
            /// Routes object equality to the typed overload. Non-DialogType objects and null are
            /// never equal to a DialogType.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                DialogType that = obj as DialogType;
                if (that != null)
                    return Equals(that);
                else
                    return false;
            }

            /// <summary>
            /// Case 0. Its payload is an optional string.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class AddDialog : DialogType
            {
                /// <summary>
                /// The payload backing the public Item property; the equality, hashing and ordering
                /// code reads it directly.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly FSharpOption<string> item;

                [DebuggerNonUserCode]
                internal AddDialog(FSharpOption<string> item) : base(0)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                [DebuggerNonUserCode]
                public FSharpOption<string> Item
                {
                    get
                    {
                        return this.item;
                    }
                }
            }

            /// <summary>
            /// Case 1. Its payload is a single string, which may be null.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class NewFolderDialog : DialogType
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                [DebuggerNonUserCode]
                internal NewFolderDialog(string item) : base(1)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                [DebuggerNonUserCode]
                public string Item
                {
                    get
                    {
                        return this.item;
                    }
                }
            }

            /// <summary>
            /// Case 2. Its data has the same shape as NewFolderDialog but a different tag.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class NewFileDialog : DialogType
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                [DebuggerNonUserCode]
                internal NewFileDialog(string item) : base(2)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
                [DebuggerNonUserCode]
                public string Item
                {
                    get
                    {
                        return this.item;
                    }
                }
            }

            /// <summary>
            /// Case 3. It holds the Share widget's own model.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class ShareDialog : DialogType
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Widgets.Share.Types.Model item;

                [DebuggerNonUserCode]
                internal ShareDialog(Widgets.Share.Types.Model item) : base(3)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
                [DebuggerNonUserCode]
                public Widgets.Share.Types.Model Item
                {
                    get
                    {
                        return this.item;
                    }
                }
            }
        }

        /// <summary>
        /// Every event the Files page can handle, as 24 cases tagged 0 to 23. It offers equality
        /// and hashing but no ordering. Some payloads are async query streams and IStream values,
        /// and these are compared with the generic equality helpers rather than by ordinal value.
        /// </summary>
        [Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public class Msg : IEquatable<Msg>, IStructuralEquatable
        {
            /// <summary>
            /// The case number, set once by each subclass constructor. The equality and hashing
            /// switches depend on it matching the CompilationMapping case index.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _tag;
            /// <summary>
            /// Shared instances for the seven cases without data: tags 1, 6, 9, 16, 19, 20 and 22.
            /// The matching static properties return these objects.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Msg _unique_LoadNextPage = new Msg(1);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Msg _unique_SubmitDialog = new Msg(6);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Msg _unique_DeleteSelection = new Msg(9);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Msg _unique_ShowMore = new Msg(16);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Msg _unique_DownloadManagerChanged = new Msg(19);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Msg _unique_ToggleSearchBar = new Msg(20);
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Msg _unique_NoOp = new Msg(22);

            /// <summary>
            /// Internal, so callers can only get a Msg through the New* factories and the static
            /// properties, which keeps the tag and the subclass consistent.
            /// </summary>
            [DebuggerNonUserCode]
            internal Msg(int _tag)
            {
                this._tag = _tag;
            }

            /// <summary>
            /// Case 0. It pairs an async sequence of (string, EntryMetadata) tuples with an already
            /// materialized list of rows, and both take part in equality and hashing.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            public static Msg NewInitialQuery(IAsyncEnumerable<Tuple<string, EntryMetadata>> item1, FSharpList<RowData> item2)
            {
                return new InitialQuery(item1, item2);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsInitialQuery
            {
                get
                {
                    return this._tag == 0;
                }
            }

            /// <summary>
            /// Case 1, a shared instance without data.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static Msg LoadNextPage
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
                get
                {
                    return _unique_LoadNextPage;
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsLoadNextPage
            {
                get
                {
                    return this._tag == 1;
                }
            }

            /// <summary>
            /// Case 2. It carries a list of rows, compared element by element.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            public static Msg NewNewData(FSharpList<RowData> item)
            {
                return new NewData(item);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsNewData
            {
                get
                {
                    return this._tag == 2;
                }
            }

            /// <summary>
            /// Case 3. It carries one RowData, compared with RowData's own equality.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
            public static Msg NewOpen(RowData item)
            {
                return new Open(item);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsOpen
            {
                get
                {
                    return this._tag == 3;
                }
            }

            /// <summary>
            /// Case 4. Its single bool payload distinguishes RefreshData(true) from
            /// RefreshData(false).
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
            public static Msg NewRefreshData(bool item)
            {
                return new RefreshData(item);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsRefreshData
            {
                get
                {
                    return this._tag == 4;
                }
            }

            /// <summary>
            /// Case 5. It holds an optional DialogType, so None and each Some(dialog) are distinct
            /// messages.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
            public static Msg NewDialog(FSharpOption<DialogType> item)
            {
                return new Dialog(item);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsDialog
            {
                get
                {
                    return this._tag == 5;
                }
            }

            /// <summary>
            /// Case 6, a shared instance without data.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static Msg SubmitDialog
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
                get
                {
                    return _unique_SubmitDialog;
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsSubmitDialog
            {
                get
                {
                    return this._tag == 6;
                }
            }

            /// <summary>
            /// Case 7. It carries a list of (string, IStream) pairs, compared through generic
            /// equality.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
            public static Msg NewUploadFiles(FSharpList<Tuple<string, IStream>> item)
            {
                return new UploadFiles(item);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsUploadFiles
            {
                get
                {
                    return this._tag == 7;
                }
            }

            /// <summary>
            /// Case 8. It carries two rows, stored as _oldData and _newData and exposed as oldData
            /// and newData.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
            public static Msg NewUpdate(RowData _oldData, RowData _newData)
            {
                return new Update(_oldData, _newData);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsUpdate
            {
                get
                {
                    return this._tag == 8;
                }
            }

            /// <summary>
            /// Case 9, a shared instance without data.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static Msg DeleteSelection
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
                get
                {
                    return _unique_DeleteSelection;
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsDeleteSelection
            {
                get
                {
                    return this._tag == 9;
                }
            }

            /// <summary>
            /// Case 10. It carries an F# set of strings, so equality ignores insertion order and
            /// duplicates.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
            public static Msg NewSelectionChanged(FSharpSet<string> item)
            {
                return new SelectionChanged(item);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsSelectionChanged
            {
                get
                {
                    return this._tag == 10;
                }
            }

            /// <summary>
            /// Case 11. It carries one string, compared ordinally.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 11)]
            public static Msg NewSelect(string item)
            {
                return new Select(item);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsSelect
            {
                get
                {
                    return this._tag == 11;
                }
            }

            /// <summary>
            /// Case 12. It has the same shape as Select but a different tag, so Select(x) never
            /// equals DeSelect(x).
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 12)]
            public static Msg NewDeSelect(string item)
            {
                return new DeSelect(item);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsDeSelect
            {
                get
                {
                    return this._tag == 12;
                }
            }

            /// <summary>
            /// Case 13. It carries a string and a bool, and both must match for equality.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 13)]
            public static Msg NewSortBy(string item1, bool item2)
            {
                return new SortBy(item1, item2);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsSortBy
            {
                get
                {
                    return this._tag == 13;
                }
            }

            /// <summary>
            /// Case 14. It holds one string; a distinct tag keeps it apart from SubmitFilter with
            /// the same text.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 14)]
            public static Msg NewFilter(string item)
            {
                return new Filter(item);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsFilter
            {
                get
                {
                    return this._tag == 14;
                }
            }

            /// <summary>
            /// Case 15. It holds one string, compared ordinally.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 15)]
            public static Msg NewSubmitFilter(string item)
            {
                return new SubmitFilter(item);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsSubmitFilter
            {
                get
                {
                    return this._tag == 15;
                }
            }

            /// <summary>
            /// Case 16, a shared instance without data.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static Msg ShowMore
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 16)]
                get
                {
                    return _unique_ShowMore;
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsShowMore
            {
                get
                {
                    return this._tag == 16;
                }
            }

            /// <summary>
            /// Case 17. It carries one RowData.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 17)]
            public static Msg NewShare(RowData item)
            {
                return new Share(item);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsShare
            {
                get
                {
                    return this._tag == 17;
                }
            }

            /// <summary>
            /// Case 18. It wraps a message of the Share widget, whose own Equals and GetHashCode
            /// decide equality and hashing here.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 18)]
            public static Msg NewShareMsg(Widgets.Share.Types.Msg item)
            {
                return new ShareMsg(item);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsShareMsg
            {
                get
                {
                    return this._tag == 18;
                }
            }

            /// <summary>
            /// Case 19, a shared instance without data.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static Msg DownloadManagerChanged
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 19)]
                get
                {
                    return _unique_DownloadManagerChanged;
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsDownloadManagerChanged
            {
                get
                {
                    return this._tag == 19;
                }
            }

            /// <summary>
            /// Case 20, a shared instance without data.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static Msg ToggleSearchBar
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 20)]
                get
                {
                    return _unique_ToggleSearchBar;
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsToggleSearchBar
            {
                get
                {
                    return this._tag == 20;
                }
            }

            /// <summary>
            /// Case 21. It carries an int, which is also added straight into the hash.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 21)]
            public static Msg NewGoToTab(int item)
            {
                return new GoToTab(item);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsGoToTab
            {
                get
                {
                    return this._tag == 21;
                }
            }

            /// <summary>
            /// Case 22, a shared instance without data.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public static Msg NoOp
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 22)]
                get
                {
                    return _unique_NoOp;
                }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsNoOp
            {
                get
                {
                    return this._tag == 22;
                }
            }

            /// <summary>
            /// Case 23. It holds one string, which may be null.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 23)]
            public static Msg NewShowErrorMessage(string item)
            {
                return new ShowErrorMessage(item);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsShowErrorMessage
            {
                get
                {
                    return this._tag == 23;
                }
            }

            /// <summary>
            /// The raw case number 0 to 23. It is the value every switch in this class branches on.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public int Tag
            {
                get
                {
                    return _tag;
                }
            }

            /// <summary>
            /// Backs the DebuggerDisplay attribute with F# structured formatting, limiting how much
            /// nested data the debugger expands.
            /// </summary>
            [DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                FSharpFunc<Msg, string> format = ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Msg, string>>(new PrintfFormat<FSharpFunc<Msg, string>, Unit, string, string, string>("%+0.8A"));
                return format.Invoke(this);
            }

            public override string ToString()
            {
                FSharpFunc<Msg, string> format = ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Msg, string>>(new PrintfFormat<FSharpFunc<Msg, string>, Unit, string, string, Msg>("%+A"));
                return format.Invoke(this);
            }

            /// <summary>
            /// Hashes so that values Equals treats as equal get equal hashes. Cases with data seed
            /// from their tag and mix each field in. Cases with several fields fold the later field
            /// first: item2 before item1, and _newData before _oldData.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                int hash;
                switch (_tag)
                {
                    case 0:
                        {
                            var impl = (InitialQuery)this;
                            hash = 0;
                            // item2, the row list, is mixed in before item1, so swapping the order
                            // of these two lines would change every InitialQuery hash.
                            hash = -1640531527 + (impl.item2.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                            // The async query is hashed with the generic hasher, which gives
                            // whatever hash that object itself reports.
                            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, impl.item1) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }
                    case 2:
                        {
                            var impl = (NewData)this;
                            hash = 2;
                            hash = -1640531527 + (impl.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }
                    case 3:
                        {
                            var impl = (Open)this;
                            hash = 3;
                            hash = -1640531527 + (impl.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }
                    case 4:
                        {
                            var impl = (RefreshData)this;
                            hash = 4;
                            // A bool contributes 1 or 0. For tag 4: (4 << 6) + (4 >> 2) = 256 + 1
                            // = 257, so true gives the constant plus 258 and false the constant
                            // plus 257.
                            hash = -1640531527 + ((impl.item ? 1 : 0) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }
                    case 5:
                        {
                            var impl = (Dialog)this;
                            hash = 5;
                            // The optional dialog is hashed with the generic hasher. None and each
                            // Some(dialog) therefore hash differently, in line with DialogType's
                            // own GetHashCode.
                            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, impl.item) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }
                    case 7:
                        {
                            var impl = (UploadFiles)this;
                            hash = 7;
                            hash = -1640531527 + (impl.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }
                    case 8:
                        {
                            var impl = (Update)this;
                            hash = 8;
                            // The new row goes in first and the old row second. Update(a, b) and
                            // Update(b, a) are unequal and will usually hash differently, because
                            // the mix depends on order.
                            hash = -1640531527 + (impl._newData.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                            hash = -1640531527 + (impl._oldData.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }
                    case 10:
                        {
                            var impl = (SelectionChanged)this;
                            hash = 10;
                            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, impl.item) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }
                    case 11:
                        {
                            var impl = (Select)this;
                            hash = 11;
                            hash = -1640531527 + ((impl.item == null ? 0 : impl.item.GetHashCode()) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }
                    case 12:
                        {
                            var impl = (DeSelect)this;
                            hash = 12;
                            hash = -1640531527 + ((impl.item == null ? 0 : impl.item.GetHashCode()) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }
                    case 13:
                        {
                            var impl = (SortBy)this;
                            hash = 13;
                            // The bool is folded first, then the string. A null string adds 0.
                            hash = -1640531527 + ((impl.item2 ? 1 : 0) + ((hash << 6) + (hash >> 2)));
                            hash = -1640531527 + ((impl.item1 == null ? 0 : impl.item1.GetHashCode()) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }
                    case 14:
                        {
                            var impl = (Filter)this;
                            hash = 14;
                            hash = -1640531527 + ((impl.item == null ? 0 : impl.item.GetHashCode()) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }
                    case 15:
                        {
                            var impl = (SubmitFilter)this;
                            hash = 15;
                            hash = -1640531527 + ((impl.item == null ? 0 : impl.item.GetHashCode()) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }
                    case 17:
                        {
                            var impl = (Share)this;
                            hash = 17;
                            hash = -1640531527 + (impl.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }
                    case 18:
                        {
                            var impl = (ShareMsg)this;
                            hash = 18;
                            hash = -1640531527 + (impl.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }
                    case 21:
                        {
                            var impl = (GoToTab)this;
                            hash = 21;
                            // The int payload is added as is. Example: GoToTab(2) has hash 21, and
                            // (21 << 6) + (21 >> 2) = 1344 + 5 = 1349, so the result is the
                            // constant plus 1351.
                            hash = -1640531527 + (impl.item + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }
                    case 23:
                        {
                            var impl = (ShowErrorMessage)this;
                            hash = 23;
                            hash = -1640531527 + ((impl.item == null ? 0 : impl.item.GetHashCode()) + ((hash << 6) + (hash >> 2)));
                            return hash;
                        }
                    // Tags 1, 6, 9, 16, 19, 20 and 22 carry nothing, so their hash is just the tag
                    // number.
                    default:
                        {
                            return _tag;
                        }
                }
            }

            /// <summary>
            /// Fixes object hashing to F# generic equality semantics, so a Msg can be used as a
            /// dictionary key in line with Equals(object).
            /// </summary>
            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Structural equality with a caller comparer. The tags must match, and then each field
            /// is compared with the comparer or with ordinal string and primitive equality.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                Msg other = obj as Msg;
                // Rejecting a different tag first is what makes the casts in each case below
                // valid.
                if (other == null || this._tag != other._tag)
                {
                    return false;
                }
                switch (this.Tag)
                {
                    case 0:
                        {
                            var impl = (InitialQuery)this;
                            var target = (InitialQuery)other;
                            // The two fields are checked in order: the row list is only compared
                            // once the query objects are found equal.
                            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, impl.item1, target.item1))
                            {
                                return impl.item2.Equals(target.item2, comp);
                            }
                            return false;
                        }
                    case 2:
                        return ((NewData)this).item.Equals(((NewData)other).item, comp);
                    case 3:
                        return ((Open)this).item.Equals(((Open)other).item, comp);
                    case 4:
                        // A plain bool match: RefreshData(true) equals only RefreshData(true).
                        return ((RefreshData)this).item == ((RefreshData)other).item;
                    case 5:
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, ((Dialog)this).item, ((Dialog)other).item);
                    case 7:
                        return ((UploadFiles)this).item.Equals(((UploadFiles)other).item, comp);
                    case 8:
                        {
                            var impl = (Update)this;
                            var target = (Update)other;
                            // The old rows are compared first and the new rows only if the old
                            // ones match. Both must be equal.
                            if (impl._oldData.Equals(target._oldData, comp))
                            {
                                return impl._newData.Equals(target._newData, comp);
                            }
                            return false;
                        }
                    case 10:
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, ((SelectionChanged)this).item, ((SelectionChanged)other).item);
                    case 11:
                        return string.Equals(((Select)this).item, ((Select)other).item);
                    case 12:
                        return string.Equals(((DeSelect)this).item, ((DeSelect)other).item);
                    case 13:
                        {
                            var impl = (SortBy)this;
                            var target = (SortBy)other;
                            // Both the string (ordinal, null equals null) and the bool must match.
                            if (string.Equals(impl.item1, target.item1))
                            {
                                return impl.item2 == target.item2;
                            }
                            return false;
                        }
                    case 14:
                        return string.Equals(((Filter)this).item, ((Filter)other).item);
                    case 15:
                        return string.Equals(((SubmitFilter)this).item, ((SubmitFilter)other).item);
                    case 17:
                        return ((Share)this).item.Equals(((Share)other).item, comp);
                    case 18:
                        return ((ShareMsg)this).item.Equals(((ShareMsg)other).item, comp);
                    case 21:
                        return ((GoToTab)this).item == ((GoToTab)other).item;
                    case 23:
                        return string.Equals(((ShowErrorMessage)this).item, ((ShowErrorMessage)other).item);
                    // Same tag and no data: equal.
                    default:
                        return true;
                }
            }

            /// <summary>
            /// Typed equality for IEquatable. It applies F# equivalence-relation equality to lists,
            /// options and sets, and the payload types' own Equals elsewhere, with no external
            /// comparer.
            /// </summary>
            public bool Equals(Msg obj)
            {
                if (obj == null || this._tag != obj._tag)
                {
                    return false;
                }
                switch (this.Tag)
                {
                    case 0:
                        {
                            var impl = (InitialQuery)this;
                            var target = (InitialQuery)obj;
                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(impl.item1, target.item1))
                            {
                                // The row lists are compared element by element with RowData's
                                // equality.
                                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(impl.item2, target.item2);
                            }
                            return false;
                        }
                    case 2:
                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(((NewData)this).item, ((NewData)obj).item);
                    case 3:
                        // Uses RowData.Equals(RowData), which checks icon, color and then every
                        // other field.
                        return ((Open)this).item.Equals(((Open)obj).item);
                    case 4:
                        return ((RefreshData)this).item == ((RefreshData)obj).item;
                    case 5:
                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(((Dialog)this).item, ((Dialog)obj).item);
                    case 7:
                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(((UploadFiles)this).item, ((UploadFiles)obj).item);
                    case 8:
                        {
                            var impl = (Update)this;
                            var target = (Update)obj;
                            if (impl._oldData.Equals(target._oldData))
                            {
                                return impl._newData.Equals(target._newData);
                            }
                            return false;
                        }
                    case 10:
                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(((SelectionChanged)this).item, ((SelectionChanged)obj).item);
                    case 11:
                        return string.Equals(((Select)this).item, ((Select)obj).item);
                    case 12:
                        return string.Equals(((DeSelect)this).item, ((DeSelect)obj).item);
                    case 13:
                        {
                            var impl = (SortBy)this;
                            var target = (SortBy)obj;
                            if (string.Equals(impl.item1, target.item1))
                            {
                                return impl.item2 == target.item2;
                            }
                            return false;
                        }
                    case 14:
                        return string.Equals(((Filter)this).item, ((Filter)obj).item);
                    case 15:
                        return string.Equals(((SubmitFilter)this).item, ((SubmitFilter)obj).item);
                    case 17:
                        return ((Share)this).item.Equals(((Share)obj).item);
                    case 18:
                        return ((ShareMsg)this).item.Equals(((ShareMsg)obj).item);
                    case 21:
                        return ((GoToTab)this).item == ((GoToTab)obj).item;
                    case 23:
                        return string.Equals(((ShowErrorMessage)this).item, ((ShowErrorMessage)obj).item);
                    default:
                        return true;
                }
            }

            /// <summary>
            /// Routes object equality to the typed overload. Null or any non-Msg object is never
            /// equal.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                Msg that = obj as Msg;
                if (that != null)
                    return Equals(that);
                else
                    return false;
            }

            /// <summary>
            /// Case 0's subclass. It holds the async query and its first rows.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class InitialQuery : Msg
            {
                /// <summary>
                /// The async sequence of (string, EntryMetadata) tuples, exposed as Item1.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly IAsyncEnumerable<Tuple<string, EntryMetadata>> item1;
                /// <summary>
                /// The list of rows, exposed as Item2.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly FSharpList<RowData> item2;

                [DebuggerNonUserCode]
                internal InitialQuery(IAsyncEnumerable<Tuple<string, EntryMetadata>> item1, FSharpList<RowData> item2) : base(0)
                {
                    this.item1 = item1;
                    this.item2 = item2;
                }

                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                [DebuggerNonUserCode]
                public IAsyncEnumerable<Tuple<string, EntryMetadata>> Item1
                {
                    get
                    {
                        return this.item1;
                    }
                }

                [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
                [DebuggerNonUserCode]
                public FSharpList<RowData> Item2
                {
                    get
                    {
                        return this.item2;
                    }
                }
            }

            /// <summary>
            /// Case 2's subclass. It holds a list of rows.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class NewData : Msg
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly FSharpList<RowData> item;

                [DebuggerNonUserCode]
                internal NewData(FSharpList<RowData> item) : base(2)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
                [DebuggerNonUserCode]
                public FSharpList<RowData> Item
                {
                    get
                    {
                        return this.item;
                    }
                }
            }

            /// <summary>
            /// Case 3's subclass. It holds a single row.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Open : Msg
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly RowData item;

                [DebuggerNonUserCode]
                internal Open(RowData item) : base(3)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
                [DebuggerNonUserCode]
                public RowData Item
                {
                    get
                    {
                        return this.item;
                    }
                }
            }

            /// <summary>
            /// Case 4's subclass. It holds a bool.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class RefreshData : Msg
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly bool item;

                [DebuggerNonUserCode]
                internal RefreshData(bool item) : base(4)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
                [DebuggerNonUserCode]
                public bool Item
                {
                    get
                    {
                        return this.item;
                    }
                }
            }

            /// <summary>
            /// Case 5's subclass. It holds an optional dialog.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Dialog : Msg
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly FSharpOption<DialogType> item;

                [DebuggerNonUserCode]
                internal Dialog(FSharpOption<DialogType> item) : base(5)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
                [DebuggerNonUserCode]
                public FSharpOption<DialogType> Item
                {
                    get
                    {
                        return this.item;
                    }
                }
            }

            /// <summary>
            /// Case 7's subclass. It holds the list of (string, IStream) pairs.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class UploadFiles : Msg
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly FSharpList<Tuple<string, IStream>> item;

                [DebuggerNonUserCode]
                internal UploadFiles(FSharpList<Tuple<string, IStream>> item) : base(7)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
                [DebuggerNonUserCode]
                public FSharpList<Tuple<string, IStream>> Item
                {
                    get
                    {
                        return this.item;
                    }
                }
            }

            /// <summary>
            /// Case 8's subclass. Its fields keep leading underscores, while the public properties
            /// use the lowercase names oldData and newData.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Update : Msg
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly RowData _oldData;
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly RowData _newData;

                [DebuggerNonUserCode]
                internal Update(RowData _oldData, RowData _newData) : base(8)
                {
                    this._oldData = _oldData;
                    this._newData = _newData;
                }

                /// <summary>
                /// Exposes the first constructor argument, which the factory receives as _oldData.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
                [DebuggerNonUserCode]
                public RowData oldData
                {
                    get
                    {
                        return this._oldData;
                    }
                }

                [CompilationMapping(SourceConstructFlags.Field, 8, 1)]
                [DebuggerNonUserCode]
                public RowData newData
                {
                    get
                    {
                        return this._newData;
                    }
                }
            }

            /// <summary>
            /// Case 10's subclass. It holds a set of strings.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class SelectionChanged : Msg
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly FSharpSet<string> item;

                [DebuggerNonUserCode]
                internal SelectionChanged(FSharpSet<string> item) : base(10)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
                [DebuggerNonUserCode]
                public FSharpSet<string> Item
                {
                    get
                    {
                        return this.item;
                    }
                }
            }

            /// <summary>
            /// Case 11's subclass. It holds one string.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Select : Msg
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                [DebuggerNonUserCode]
                internal Select(string item) : base(11)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 11, 0)]
                [DebuggerNonUserCode]
                public string Item
                {
                    get
                    {
                        return this.item;
                    }
                }
            }

            /// <summary>
            /// Case 12's subclass. It holds one string.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class DeSelect : Msg
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                [DebuggerNonUserCode]
                internal DeSelect(string item) : base(12)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 12, 0)]
                [DebuggerNonUserCode]
                public string Item
                {
                    get
                    {
                        return this.item;
                    }
                }
            }

            /// <summary>
            /// Case 13's subclass. It holds the string as item1 and the bool as item2.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class SortBy : Msg
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item1;
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly bool item2;

                [DebuggerNonUserCode]
                internal SortBy(string item1, bool item2) : base(13)
                {
                    this.item1 = item1;
                    this.item2 = item2;
                }

                [CompilationMapping(SourceConstructFlags.Field, 13, 0)]
                [DebuggerNonUserCode]
                public string Item1
                {
                    get
                    {
                        return this.item1;
                    }
                }

                [CompilationMapping(SourceConstructFlags.Field, 13, 1)]
                [DebuggerNonUserCode]
                public bool Item2
                {
                    get
                    {
                        return this.item2;
                    }
                }
            }

            /// <summary>
            /// Case 14's subclass. It holds one string.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Filter : Msg
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                [DebuggerNonUserCode]
                internal Filter(string item) : base(14)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 14, 0)]
                [DebuggerNonUserCode]
                public string Item
                {
                    get
                    {
                        return this.item;
                    }
                }
            }

            /// <summary>
            /// Case 15's subclass. It holds one string.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class SubmitFilter : Msg
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                [DebuggerNonUserCode]
                internal SubmitFilter(string item) : base(15)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 15, 0)]
                [DebuggerNonUserCode]
                public string Item
                {
                    get
                    {
                        return this.item;
                    }
                }
            }

            /// <summary>
            /// Case 17's subclass. It holds one row.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Share : Msg
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly RowData item;

                [DebuggerNonUserCode]
                internal Share(RowData item) : base(17)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 17, 0)]
                [DebuggerNonUserCode]
                public RowData Item
                {
                    get
                    {
                        return this.item;
                    }
                }
            }

            /// <summary>
            /// Case 18's subclass. It holds the Share widget's message.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class ShareMsg : Msg
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Widgets.Share.Types.Msg item;

                [DebuggerNonUserCode]
                internal ShareMsg(Widgets.Share.Types.Msg item) : base(18)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 18, 0)]
                [DebuggerNonUserCode]
                public Widgets.Share.Types.Msg Item
                {
                    get
                    {
                        return this.item;
                    }
                }
            }

            /// <summary>
            /// Case 21's subclass. It holds an int.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class GoToTab : Msg
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly int item;

                [DebuggerNonUserCode]
                internal GoToTab(int item) : base(21)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 21, 0)]
                [DebuggerNonUserCode]
                public int Item
                {
                    get
                    {
                        return this.item;
                    }
                }
            }

            /// <summary>
            /// Case 23's subclass. It holds one string.
            /// </summary>
            [Serializable]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class ShowErrorMessage : Msg
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                [DebuggerNonUserCode]
                internal ShowErrorMessage(string item) : base(23)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 23, 0)]
                [DebuggerNonUserCode]
                public string Item
                {
                    get
                    {
                        return this.item;
                    }
                }
            }
        }

        /// <summary>
        /// Produces Model's hash for both of Model's GetHashCode overloads. It folds all thirteen
        /// fields in reverse declaration order, from initialLoadOn to currentPath, each with hash =
        /// constant + (fieldHash + (hash &lt;&lt; 6) + (hash &gt;&gt; 2)). A field added to Model
        /// must also be added here, or values that Equals tells apart would collide more often.
        /// </summary>
        internal static int HashModel(IEqualityComparer comp, Model @this, Unit unitVar)
        {
            int hash;
            // The fold starts from 0, because Model is a record and has no tag to seed from.
            hash = 0;
            // The timestamp is hashed first. Because the fold depends on order, moving this line
            // changes every Model hash.
            hash = -1640531527 + (((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.initialLoadOn)) + ((hash << 6) + (hash >> 2))));
            // Bools add 1 or 0 directly rather than going through the generic hasher.
            hash = -1640531527 + (((@this.searchBarOpen ? 1 : 0) + ((hash << 6) + (hash >> 2))));
            // The async query is hashed with the generic hasher, as are the option, set and dialog
            // fields below.
            hash = -1640531527 + (((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.query)) + ((hash << 6) + (hash >> 2))));
            hash = -1640531527 + (((@this.hasAnotherPage ? 1 : 0) + ((hash << 6) + (hash >> 2))));
            hash = -1640531527 + (((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.showMore)) + ((hash << 6) + (hash >> 2))));
            hash = -1640531527 + (((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.filter)) + ((hash << 6) + (hash >> 2))));
            hash = -1640531527 + (((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.isAsc)) + ((hash << 6) + (hash >> 2))));
            hash = -1640531527 + (((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.sortBy)) + ((hash << 6) + (hash >> 2))));
            hash = -1640531527 + (((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.selection)) + ((hash << 6) + (hash >> 2))));
            hash = -1640531527 + (((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.dialog)) + ((hash << 6) + (hash >> 2))));
            hash = -1640531527 + (((@this.loading ? 1 : 0) + ((hash << 6) + (hash >> 2))));
            // The entry list hashes its rows through the same comparer, which in turn reaches
            // HashRowData for each row.
            hash = -1640531527 + ((((@this.entries).GetHashCode(comp)) + ((hash << 6) + (hash >> 2))));
            // currentPath is folded last; a null path adds 0.
            hash = -1640531527 + ((((@this.currentPath) == null ? 0 : ((@this.currentPath).GetHashCode())) + ((hash << 6) + (hash >> 2))));
            return hash;
        }
    }
}
