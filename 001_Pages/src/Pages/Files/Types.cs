/*
 * Holds the Files page's fixed menu and sort labels, the RowData record for one listed entry, and
 * the Model record for the page state. Ordering, hashing and equality for RowData are split
 * between the record's methods and static helpers. CompareTo handles icon and color itself, then
 * CompareRowDataBody covers path through size and CompareRowDataTail covers the rest. The *With
 * variants pass a caller's comparer through the same chain. Equality follows the same split,
 * HashRowData folds the fields in reverse order, and Model's hash comes from HashModel in the
 * other part of Types.
 */
using System;
using System.Collections;
using System.Diagnostics;
using FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Shared;
using static WelsaRen.Streams;

namespace Pages.Files
{
    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class Types
    {
        /// <summary>
        /// Public constants, so their text is copied into any calling assembly at build time.
        /// Changing a string here requires rebuilding those callers to see the new text.
        /// </summary>
        public const string NEW_FOLDER_ACTION = "New Folder";
        public const string UPLOAD_FILES_ACTION = "Upload Files";
        public const string NEW_FILE_ACTION = "New File";
        public const string TAKE_PICTURE = "Take Picture";
        public const string TAKE_VIDEO = "Take Video";
        public const string UPLOAD_PICTURE = "Upload Picture";
        public const string UPLOAD_VIDEO = "Upload Video";
        public const string SORT_BY = "Sort By";
        public const string SELECT_ALL = "Select All";
        /// <summary>
        /// The six sort labels come in ascending and descending pairs for name, modification time
        /// and size.
        /// </summary>
        public const string NAME_ASC = "File name (A to Z)";
        public const string NAME_DESC = "File name (Z to A)";
        public const string MODIFIED_DESC = "Modified (newest first)";
        public const string MODIFIED_ASC = "Modified (oldest first)";
        public const string SIZE_DESC = "Size (largest first)";
        public const string SIZE_ASC = "Size (smallest first)";

        /// <summary>
        /// One listed entry of the Files page. It supports equality, hashing and a total order that
        /// compares fields in declaration order: icon, color, path, name, isFolder, size,
        /// dateModified, availability, type and mimeType.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class RowData : IEquatable<RowData>, IStructuralEquatable, IComparable<RowData>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Stores the arguments as they are, with no validation. Null strings are allowed, and
            /// the comparison and hashing helpers handle them.
            /// </summary>
            public RowData(Icon icon, string color, string path, string name, bool isFolder, long size, DateTime dateModified, double availability, FileType type, string mimeType)
            {
                this.icon = icon;
                this.color = color;
                this.path = path;
                this.name = name;
                this.isFolder = isFolder;
                this.size = size;
                this.dateModified = dateModified;
                this.availability = availability;
                this.type = type;
                this.mimeType = mimeType;
            }

            /// <summary>
            /// The backing fields are internal and not readonly. The static helpers read them
            /// directly, and the public properties only return them.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Icon icon;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string color;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string path;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string name;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal bool isFolder;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal long size;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal DateTime dateModified;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal double availability;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FileType type;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string mimeType;

            /// <summary>
            /// Returns the Shared.Icon value, which takes part first in both ordering and equality.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public Shared.Icon Icon
            {
                get
                {
                    return this.icon;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public string Color
            {
                get
                {
                    return this.color;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public string Path
            {
                get
                {
                    return this.path;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public string Name
            {
                get
                {
                    return this.name;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public bool IsFolder
            {
                get
                {
                    return this.isFolder;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public long Size
            {
                get
                {
                    return this.size;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 6)]
            public DateTime DateModified
            {
                get
                {
                    return this.dateModified;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 7)]
            public double Availability
            {
                get
                {
                    return this.availability;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 8)]
            public FileType Type
            {
                get
                {
                    return this.type;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 9)]
            public string MimeType
            {
                get
                {
                    return this.mimeType;
                }
            }

            /// <summary>
            /// Renders the record with F# %+A structured formatting, listing each field by name.
            /// </summary>
            public override string ToString()
            {
                FSharpFunc<RowData, string> format = ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<RowData, string>>(new PrintfFormat<FSharpFunc<RowData, string>, Unit, string, string, RowData>("%+A"));
                return format.Invoke(this);
            }

            /// <summary>
            /// Orders rows field by field. Null sorts below any row, icon and color are checked
            /// here, and the remaining fields go to CompareRowDataBody. Any nonzero step ends the
            /// comparison.
            /// </summary>
            public int CompareTo(RowData obj)
            {
                if (obj == null)
                {
                    return 1;
                }
                // The icon is compared structurally with the default generic comparer; only a tie
                // moves on to color.
                int compareResult = this.icon.CompareTo(obj.icon, LanguagePrimitives.GenericComparer);
                if (compareResult != 0)
                {
                    return compareResult;
                }
                // Colors are compared ordinally, so a null color sorts before any non-null color.
                compareResult = string.CompareOrdinal(this.color, obj.color);
                if (compareResult != 0)
                {
                    return compareResult;
                }
                // Hands off path, name, isFolder and size, which in turn hand off the remaining
                // fields to CompareRowDataTail.
                return CompareRowDataBody(this, obj, null);
            }

            /// <summary>
            /// The cast throws for a non-RowData argument. A null argument reaches the typed
            /// overload and returns 1.
            /// </summary>
            public int CompareTo(object obj)
            {
                return this.CompareTo((RowData)obj);
            }

            /// <summary>
            /// The same order as CompareTo(RowData), except that the caller's comparer is passed
            /// into icon, type and the NaN case of availability through CompareRowDataBodyWith.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                RowData other = (RowData)obj;
                if (other == null)
                {
                    return 1;
                }
                int compareResult = this.icon.CompareTo(other.icon, comp);
                if (compareResult != 0)
                {
                    return compareResult;
                }
                compareResult = string.CompareOrdinal(this.color, other.color);
                if (compareResult != 0)
                {
                    return compareResult;
                }
                return CompareRowDataBodyWith(comp, this, other, null);
            }

            /// <summary>
            /// Delegates to HashRowData, so the typed and comparer-based hashes share one field
            /// fold.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                return HashRowData(comp, this, null);
            }

            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Comparer-based equality. The icon is checked here with the comparer, and the
            /// remaining fields, starting with color, are checked by EqualsRowDataWith.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                RowData other = obj as RowData;
                if (other == null)
                {
                    return false;
                }
                if (this.icon.Equals(other.icon, comp))
                {
                    return EqualsRowDataWith(this, other, comp, null);
                }
                return false;
            }

            /// <summary>
            /// Typed equality. Icon and color are checked here and the rest by EqualsRowData, which
            /// also treats two NaN availabilities as equal.
            /// </summary>
            public bool Equals(RowData obj)
            {
                if (obj == null)
                {
                    return false;
                }
                if (this.icon.Equals(obj.icon))
                {
                    if (string.Equals(this.color, obj.color))
                    {
                        return EqualsRowData(this, obj, null);
                    }
                    return false;
                }
                return false;
            }

            /// <summary>
            /// Non-RowData objects and null are never equal to a row.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                RowData that = obj as RowData;
                if (that != null)
                    return Equals(that);
                else
                    return false;
            }
        }

        /// <summary>
        /// The Files page state. It has thirteen fields, covering the current path, listed rows,
        /// loading flag, open dialog, selection, sort, filter, paging, search bar and initial load
        /// time. It supports equality and hashing but no ordering.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class Model : IEquatable<Model>, IStructuralEquatable
        {
            /// <summary>
            /// The path whose entries are listed. Equality checks it first, using ordinal string
            /// comparison.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string CurrentPath
            {
                get
                {
                    return this.currentPath;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public FSharpList<RowData> Entries
            {
                get
                {
                    return this.entries;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public bool Loading
            {
                get
                {
                    return this.loading;
                }
            }

            /// <summary>
            /// The open dialog, if any; None and each Some(DialogType) are distinct.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public FSharpOption<DialogType> Dialog
            {
                get
                {
                    return this.dialog;
                }
            }

            /// <summary>
            /// A set of strings, so duplicates collapse and equality ignores insertion order.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public FSharpSet<string> Selection
            {
                get
                {
                    return this.selection;
                }
            }

            /// <summary>
            /// The sort setting is an option: None is kept apart from any Some, and equality
            /// compares the whole option.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public FSharpOption<string> SortBy
            {
                get
                {
                    return this.sortBy;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 6)]
            public FSharpOption<bool> IsAsc
            {
                get
                {
                    return this.isAsc;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 7)]
            public FSharpOption<string> Filter
            {
                get
                {
                    return this.filter;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 8)]
            public FSharpOption<bool> ShowMore
            {
                get
                {
                    return this.showMore;
                }
            }

            /// <summary>
            /// A plain bool, folded into the hash as 1 or 0.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 9)]
            public bool HasAnotherPage
            {
                get
                {
                    return this.hasAnotherPage;
                }
            }

            /// <summary>
            /// The async query of (string, EntryMetadata) tuples. Model equality and hashing
            /// include it through the generic helpers.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 10)]
            public IAsyncEnumerable<Tuple<string, EntryMetadata>> Query
            {
                get
                {
                    return this.query;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 11)]
            public bool SearchBarOpen
            {
                get
                {
                    return this.searchBarOpen;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 12)]
            public DateTime InitialLoadOn
            {
                get
                {
                    return this.initialLoadOn;
                }
            }

            /// <summary>
            /// Stores all thirteen values as given, in the same order as the properties' field
            /// indexes 0 to 12.
            /// </summary>
            public Model(string currentPath, FSharpList<RowData> entries, bool loading, FSharpOption<DialogType> dialog, FSharpSet<string> selection, FSharpOption<string> sortBy, FSharpOption<bool> isAsc, FSharpOption<string> filter, FSharpOption<bool> showMore, bool hasAnotherPage, IAsyncEnumerable<Tuple<string, EntryMetadata>> query, bool searchBarOpen, DateTime initialLoadOn)
            {
                this.currentPath = currentPath;
                this.entries = entries;
                this.loading = loading;
                this.dialog = dialog;
                this.selection = selection;
                this.sortBy = sortBy;
                this.isAsc = isAsc;
                this.filter = filter;
                this.showMore = showMore;
                this.hasAnotherPage = hasAnotherPage;
                this.query = query;
                this.searchBarOpen = searchBarOpen;
                this.initialLoadOn = initialLoadOn;
            }

            /// <summary>
            /// Internal backing fields read directly by HashModel and the equality helpers.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string currentPath;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpList<RowData> entries;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal bool loading;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpOption<DialogType> dialog;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpSet<string> selection;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpOption<string> sortBy;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpOption<bool> isAsc;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpOption<string> filter;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpOption<bool> showMore;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal bool hasAnotherPage;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal IAsyncEnumerable<Tuple<string, EntryMetadata>> query;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal bool searchBarOpen;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal DateTime initialLoadOn;

            /// <summary>
            /// Renders the whole state with F# %+A structured formatting.
            /// </summary>
            public override string ToString()
            {
                FSharpFunc<Model, string> format = ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Model, string>>(new PrintfFormat<FSharpFunc<Model, string>, Unit, string, string, Model>("%+A"));
                return format.Invoke(this);
            }

            /// <summary>
            /// Delegates to HashModel, which folds every field from initialLoadOn back to
            /// currentPath.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                return HashModel(comp, this, null);
            }

            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Comparer-based equality. It checks currentPath, entries, loading and dialog in that
            /// order, each only if the previous one matched, then hands off to EqualsModelWith.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                Model other = obj as Model;
                if (other == null)
                {
                    return false;
                }
                if (string.Equals(this.currentPath, other.currentPath))
                {
                    if (this.entries.Equals(other.entries, comp))
                    {
                        if (this.loading == other.loading)
                        {
                            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.dialog, other.dialog))
                            {
                                return EqualsModelWith(this, other, comp, null);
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
            /// Typed equality. It checks currentPath, the entry lists and loading, then hands the
            /// remaining comparison to EqualsModel.
            /// </summary>
            public bool Equals(Model obj)
            {
                if (obj == null)
                {
                    return false;
                }
                if (string.Equals(this.currentPath, obj.currentPath))
                {
                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.entries, obj.entries))
                    {
                        if (this.loading == obj.loading)
                        {
                            return EqualsModel(this, obj, null);
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }

            public sealed override bool Equals(object obj)
            {
                Model that = obj as Model;
                if (that != null)
                    return Equals(that);
                else
                    return false;
            }
        }

        /// <summary>
        /// Finishes the typed RowData order after path, name, isFolder and size tie. It compares
        /// dateModified, then availability, then type, then mimeType, and returns at the first
        /// difference.
        /// </summary>
        internal static int CompareRowDataTail(RowData @this, RowData obj, Unit unitVar)
        {
            // The default generic comparer, used for the NaN fallback and for comparing type
            // values.
            IComparer comparer = LanguagePrimitives.GenericComparer;
            // DateTime.Compare looks only at ticks, so two times with the same ticks but different
            // Kind compare as equal.
            int compareResult = DateTime.Compare(@this.dateModified, obj.dateModified);
            if (compareResult != 0)
            {
                return compareResult;
            }
            double left = @this.availability;
            double right = obj.availability;
            // The three ordinary tests cover all non-NaN values. The else branch is reached only
            // when at least one availability is NaN, and it defers to the generic comparer.
            if (left < right)
            {
                compareResult = -1;
            }
            else if (left > right)
            {
                compareResult = 1;
            }
            else if (left == right)
            {
                compareResult = 0;
            }
            else
            {
                compareResult = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comparer, left, right);
            }
            if (compareResult != 0)
            {
                return compareResult;
            }
            // The file type is compared structurally with the same default comparer.
            compareResult = @this.type.CompareTo(obj.type, comparer);
            if (compareResult != 0)
            {
                return compareResult;
            }
            // The last tie-breaker is the ordinal MIME type, with null sorting first.
            return string.CompareOrdinal(@this.mimeType, obj.mimeType);
        }

        /// <summary>
        /// The middle of the typed RowData order: path and name ordinally, then isFolder, then
        /// size, and finally CompareRowDataTail.
        /// </summary>
        internal static int CompareRowDataBody(RowData @this, RowData obj, Unit unitVar)
        {
            int compareResult = string.CompareOrdinal(@this.path, obj.path);
            if (compareResult != 0)
            {
                return compareResult;
            }
            compareResult = string.CompareOrdinal(@this.name, obj.name);
            if (compareResult != 0)
            {
                return compareResult;
            }
            // Maps the bools to 1 and 0, so a file (false) sorts before a folder (true). Example:
            // false against true gives 0 - 1 = -1.
            compareResult = (@this.isFolder ? 1 : 0) - (obj.isFolder ? 1 : 0);
            if (compareResult != 0)
            {
                return compareResult;
            }
            // Yields -1, 0 or 1 without subtracting the longs, which would not fit the int result.
            // Example: size 5 against 9 gives 0 - 1 = -1.
            compareResult = (@this.size > obj.size ? 1 : 0) - (@this.size < obj.size ? 1 : 0);
            if (compareResult != 0)
            {
                return compareResult;
            }
            return CompareRowDataTail(@this, obj, null);
        }

        /// <summary>
        /// The comparer-threading twin of CompareRowDataTail: the same field order, with the
        /// caller's comparer used for the NaN fallback and for type.
        /// </summary>
        internal static int CompareRowDataTailWith(IComparer comp, RowData @this, RowData objTemp, Unit unitVar)
        {
            int compareResult = DateTime.Compare(@this.dateModified, objTemp.dateModified);
            if (compareResult != 0)
            {
                return compareResult;
            }
            double left = @this.availability;
            double right = objTemp.availability;
            if (left < right)
            {
                compareResult = -1;
            }
            else if (left > right)
            {
                compareResult = 1;
            }
            else if (left == right)
            {
                compareResult = 0;
            }
            else
            {
                compareResult = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, left, right);
            }
            if (compareResult != 0)
            {
                return compareResult;
            }
            compareResult = @this.type.CompareTo(objTemp.type, comp);
            if (compareResult != 0)
            {
                return compareResult;
            }
            return string.CompareOrdinal(@this.mimeType, objTemp.mimeType);
        }

        /// <summary>
        /// The comparer-threading twin of CompareRowDataBody. It ends in CompareRowDataTailWith, so
        /// the caller's comparer reaches the tail fields.
        /// </summary>
        internal static int CompareRowDataBodyWith(IComparer comp, RowData @this, RowData objTemp, Unit unitVar)
        {
            int compareResult = string.CompareOrdinal(@this.path, objTemp.path);
            if (compareResult != 0)
            {
                return compareResult;
            }
            compareResult = string.CompareOrdinal(@this.name, objTemp.name);
            if (compareResult != 0)
            {
                return compareResult;
            }
            compareResult = (@this.isFolder ? 1 : 0) - (objTemp.isFolder ? 1 : 0);
            if (compareResult != 0)
            {
                return compareResult;
            }
            compareResult = (@this.size > objTemp.size ? 1 : 0) - (@this.size < objTemp.size ? 1 : 0);
            if (compareResult != 0)
            {
                return compareResult;
            }
            return CompareRowDataTailWith(comp, @this, objTemp, null);
        }

        /// <summary>
        /// Hashes a row to agree with its equality. Fields are folded from mimeType back to icon,
        /// each with hash = constant + (fieldHash + (hash &lt;&lt; 6) + (hash &gt;&gt; 2)),
        /// starting from 0.
        /// </summary>
        internal static int HashRowData(IEqualityComparer comp, RowData @this, Unit unitVar)
        {
            int hash = 0;
            hash = -1640531527 + ((@this.mimeType == null ? 0 : @this.mimeType.GetHashCode()) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (@this.type.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            // The availability and dateModified values go through the generic hasher; their
            // equality is checked with == and DateTime.Equals.
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.availability) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.dateModified) + ((hash << 6) + (hash >> 2)));
            long size = @this.size;
            // Folds the 64-bit size into 32 bits by XORing its low and high halves. Example: size
            // = 2^32 + 3 gives 3 ^ 1 = 2.
            hash = -1640531527 + (((int)size ^ (int)(size >> 32)) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((@this.isFolder ? 1 : 0) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((@this.name == null ? 0 : @this.name.GetHashCode()) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((@this.path == null ? 0 : @this.path.GetHashCode()) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((@this.color == null ? 0 : @this.color.GetHashCode()) + ((hash << 6) + (hash >> 2)));
            // The icon is folded last through its structural hash, so it has the strongest effect
            // on the final mix.
            hash = -1640531527 + (@this.icon.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        /// <summary>
        /// Comparer-based check of every field after icon: color through mimeType in declaration
        /// order. It returns false at the first mismatch, and passes the comparer only to the type
        /// comparison.
        /// </summary>
        internal static bool EqualsRowDataWith(RowData @this, RowData that, IEqualityComparer comp, Unit unitVar)
        {
            if (string.Equals(@this.color, that.color))
            {
                if (string.Equals(@this.path, that.path))
                {
                    if (string.Equals(@this.name, that.name))
                    {
                        if (@this.isFolder == that.isFolder)
                        {
                            if (@this.size == that.size)
                            {
                                if (DateTime.Equals(@this.dateModified, that.dateModified))
                                {
                                    // Availability is compared with ==, so two NaN values count as
                                    // unequal here.
                                    if (@this.availability == that.availability)
                                    {
                                        if (@this.type.Equals(that.type, comp))
                                        {
                                            return string.Equals(@this.mimeType, that.mimeType);
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Typed check of the fields after icon and color: path, name, isFolder, size,
        /// dateModified, availability, type and mimeType. It returns false at the first mismatch.
        /// </summary>
        internal static bool EqualsRowData(RowData @this, RowData obj, Unit unitVar)
        {
            if (!string.Equals(@this.path, obj.path))
            {
                return false;
            }
            if (!string.Equals(@this.name, obj.name))
            {
                return false;
            }
            if (@this.isFolder != obj.isFolder)
            {
                return false;
            }
            if (@this.size != obj.size)
            {
                return false;
            }
            if (!DateTime.Equals(@this.dateModified, obj.dateModified))
            {
                return false;
            }
            double left = @this.availability;
            double right = obj.availability;
            // Two NaN availabilities count as equal here, so a row whose availability is NaN still
            // equals itself.
            if (!((left == right) || (double.IsNaN(left) && double.IsNaN(right))))
            {
                return false;
            }
            if (!@this.type.Equals(obj.type))
            {
                return false;
            }
            return string.Equals(@this.mimeType, obj.mimeType);
        }
    }
}
