/*
 * Defines two immutable types for describing an entry: FileMetaData, a record holding a name, byte
 * size, MIME type and last-modified time, and EntryMetadata, which is either a File case wrapping
 * one FileMetaData or the single shared Folder value. Both types give structural equality, hashing
 * and ordering rather than reference semantics, so instances can be compared, sorted and used as
 * dictionary or set keys by content. FileMetaData orders by name, then size, then MIME type, then
 * last-modified time, and stops at the first field that differs. EntryMetadata first compares its
 * Tag, so every File sorts before the Folder value, and only when both sides are files does it
 * pass the comparison down to FileMetaData. Hashing and equality follow the same fields, so two
 * values that compare equal also hash equally.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;

namespace Shared
{
    /// <summary>
    /// Marked as an F# record, so its four fields are set once in the constructor and never change
    /// afterwards, which keeps hash codes stable while an instance sits in a hashed collection.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class FileMetaData : IEquatable<FileMetaData>, IStructuralEquatable, IComparable<FileMetaData>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Backing fields are internal so that EntryMetadata and the comparison code can read them
        /// directly without going through the properties.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string fileName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly long fileSize;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string fileMimeType;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly DateTime fileLastModified;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string Name
        {
            get
            {
                return fileName;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public long Size
        {
            get
            {
                return fileSize;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public string MimeType
        {
            get
            {
                return fileMimeType;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public DateTime LastModified
        {
            get
            {
                return fileLastModified;
            }
        }

        /// <summary>
        /// Stores the arguments as given with no validation; null strings and negative sizes are
        /// accepted, and the comparison, equality and hash methods below all tolerate null names
        /// and MIME types.
        /// </summary>
        public FileMetaData(string name, long size, string mimeType, DateTime lastModified)
        {
            this.fileName = name;
            this.fileSize = size;
            this.fileMimeType = mimeType;
            this.fileLastModified = lastModified;
        }

        public override string ToString()
        {
            // Produces F#'s structured "%+A" text, which prints the record with its field names
            // and values.
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<FileMetaData, string>, Unit, string, string, FileMetaData>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Returns a negative, zero or positive number rather than strictly -1, 0 or 1, because the
        /// string steps pass CompareOrdinal's raw difference through unchanged. For example,
        /// ("a.txt", 10, ...) against ("a.txt", 20, ...) has equal names, so size decides and the
        /// result is -1.
        /// </summary>
        public int CompareTo(FileMetaData obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    // Ordinal comparison works on character codes rather than culture rules, so
                    // "B" sorts before "a", and a null name sorts before any non-null name.
                    var nameComp = string.CompareOrdinal(this.fileName, obj.fileName);
                    if (nameComp < 0)
                    {
                        return nameComp;
                    }
                    else if (nameComp > 0)
                    {
                        return nameComp;
                    }
                    else
                    {
                        // Builds -1, 0 or 1 from two boolean tests instead of subtracting the
                        // sizes, because subtracting two longs and narrowing to int could overflow
                        // and flip the sign. With sizes 5 and 9 this gives 0 - 1 = -1.
                        var sizeComp = (this.fileSize > obj.fileSize ? 1 : 0) - (this.fileSize < obj.fileSize ? 1 : 0);
                        if (sizeComp < 0)
                        {
                            return sizeComp;
                        }
                        else if (sizeComp > 0)
                        {
                            return sizeComp;
                        }
                        else
                        {
                            var mimeComp = string.CompareOrdinal(this.fileMimeType, obj.fileMimeType);
                            if (mimeComp < 0)
                            {
                                return mimeComp;
                            }
                            else if (mimeComp > 0)
                            {
                                return mimeComp;
                            }
                            else
                            {
                                // DateTime.CompareTo looks only at the tick count, so two times
                                // with the same ticks but a different Kind compare as equal.
                                return this.fileLastModified.CompareTo(obj.fileLastModified);
                            }
                        }
                    }
                }
                else
                {
                    // A non-null instance always ranks above a null argument.
                    return 1;
                }
            }
            else
            {
                if (obj != null)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException when obj is some other type; a null obj casts to
        /// null and the result is 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.CompareTo((FileMetaData)obj);
        }

        /// <summary>
        /// Applies the same field order and null rules as the typed overload, and EntryMetadata
        /// calls this form when it compares two File cases.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            var tupledArg = (FileMetaData)obj;
            if (this != null)
            {
                if ((FileMetaData)obj != null)
                {
                    var nameComp = string.CompareOrdinal(this.fileName, tupledArg.fileName);
                    if (nameComp < 0)
                    {
                        return nameComp;
                    }
                    else if (nameComp > 0)
                    {
                        return nameComp;
                    }
                    else
                    {
                        var sizeComp = (this.fileSize > tupledArg.fileSize ? 1 : 0) - (this.fileSize < tupledArg.fileSize ? 1 : 0);
                        if (sizeComp < 0)
                        {
                            return sizeComp;
                        }
                        else if (sizeComp > 0)
                        {
                            return sizeComp;
                        }
                        else
                        {
                            var mimeComp = string.CompareOrdinal(this.fileMimeType, tupledArg.fileMimeType);
                            if (mimeComp < 0)
                            {
                                return mimeComp;
                            }
                            else if (mimeComp > 0)
                            {
                                return mimeComp;
                            }
                            else
                            {
                                return this.fileLastModified.CompareTo(tupledArg.fileLastModified);
                            }
                        }
                    }
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                if ((FileMetaData)obj != null)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Folds the fields in reverse order, last-modified first and name last, using the step h =
        /// -1640531527 + fieldHash + (h &lt;&lt; 6) + (h &gt;&gt; 2). Because the fields are mixed
        /// in sequence, swapping two field values usually changes the result. The trailing "| 0"
        /// leaves each value unchanged.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                var hashCode = 0;
                // On this first step h is still 0, so the shifts add nothing and the result is
                // just the constant plus the date's hash.
                hashCode = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTime>(comp, this.fileLastModified) + ((hashCode << 6) + (hashCode >> 2)))) | 0;
                // A null MIME type contributes 0 rather than throwing.
                hashCode = (-1640531527 + ((this.fileMimeType == null ? 0 : ((object)this.fileMimeType).GetHashCode()) + ((hashCode << 6) + (hashCode >> 2)))) | 0;
                // Folds the 64-bit size into 32 bits by XOR-ing its low and high halves; for
                // example, a size of 0x1_0000_0001 gives 1 ^ 1 = 0.
                hashCode = (-1640531527 + (((int)this.fileSize ^ (int)(this.fileSize >> 32)) + ((hashCode << 6) + (hashCode >> 2)))) | 0;
                // The name is mixed in last, and a null name contributes 0.
                hashCode = (-1640531527 + ((this.fileName == null ? 0 : ((object)this.fileName).GetHashCode()) + ((hashCode << 6) + (hashCode >> 2)))) | 0;
                return hashCode;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Routes through the comparer-taking overload so that plain GetHashCode and structural
        /// hashing produce the same value.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Returns false for null or any object that is not a FileMetaData. Otherwise it checks
        /// name, size, MIME type and last-modified time in that order and stops at the first
        /// mismatch.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj is FileMetaData tupledArg)
                {
                    // string.Equals with two strings is an ordinal, case-sensitive test, and two
                    // null names count as equal.
                    if (string.Equals(this.fileName, tupledArg.fileName))
                    {
                        if (this.fileSize == tupledArg.fileSize)
                        {
                            if (string.Equals(this.fileMimeType, tupledArg.fileMimeType))
                            {
                                // DateTime.Equals compares ticks only, matching the ordering step
                                // in CompareTo.
                                return this.fileLastModified.Equals(tupledArg.fileLastModified);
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
                if (obj != null)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Typed equality with the same field order as the structural overload; a null argument
        /// gives false for any non-null instance.
        /// </summary>
        public bool Equals(FileMetaData obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (string.Equals(this.fileName, obj.fileName))
                    {
                        if (this.fileSize == obj.fileSize)
                        {
                            if (string.Equals(this.fileMimeType, obj.fileMimeType))
                            {
                                return this.fileLastModified.Equals(obj.fileLastModified);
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
                if (obj != null)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Any argument that is not a FileMetaData, including null, is unequal; everything else
        /// goes through the typed Equals.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            if (obj is FileMetaData tupledArg)
            {
                return this.Equals(tupledArg);
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Two-case union whose constructor is internal and whose cases are nested, so callers obtain
    /// values only through NewFile or the static Folder property. Ordering, hashing and equality
    /// are decided by Tag first and by the wrapped FileMetaData second.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [RequireQualifiedAccess]
    [CompilationMapping(SourceConstructFlags.SumType)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public abstract class EntryMetadata : IEquatable<EntryMetadata>, IStructuralEquatable, IComparable<EntryMetadata>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Case with Tag 0, carrying exactly one FileMetaData; callers read it through Item after
        /// checking IsFile or testing the type.
        /// </summary>
        [Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [DebuggerTypeProxy(typeof(FileDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class File : EntryMetadata
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FileMetaData item;

            /// <summary>
            /// Internal, so code outside the assembly builds this case through NewFile.
            /// </summary>
            [DebuggerNonUserCode]
            internal File(FileMetaData item)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public FileMetaData Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Case with Tag 1 that holds no data; a single instance is kept in _unique_Folder and
        /// shared.
        /// </summary>
        [Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [DebuggerTypeProxy(typeof(FolderDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        internal class _Folder : EntryMetadata
        {
            [DebuggerNonUserCode]
            internal _Folder()
            {
            }
        }

        /// <summary>
        /// Debugger proxy that shows a File's wrapped FileMetaData as an Item entry in place of the
        /// raw field.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class FileDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal File _obj;

            [DebuggerNonUserCode]
            public FileDebugView(File obj)
            {
                this._obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public FileMetaData Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this._obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger proxy for the Folder case, which has no fields to display.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class FolderDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal _Folder _obj;

            [DebuggerNonUserCode]
            public FolderDebugView(_Folder obj)
            {
                this._obj = obj;
            }
        }

        /// <summary>
        /// Created once when the type initializes and returned by every read of Folder, so all
        /// Folder values obtained through that property are the same object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly EntryMetadata _unique_Folder = new _Folder();

        [DebuggerNonUserCode]
        internal EntryMetadata()
        {
        }

        /// <summary>
        /// No null check: NewFile(null) yields a File whose Item is null.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static EntryMetadata NewFile(FileMetaData item)
        {
            return new File(item);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsFile
        {
            [DebuggerNonUserCode]
            get
            {
                return this is File;
            }
        }

        /// <summary>
        /// Returns the shared instance rather than a new object each time, so reference comparisons
        /// between Folder values read from here succeed.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static EntryMetadata Folder
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            get
            {
                return _unique_Folder;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsFolder
        {
            [DebuggerNonUserCode]
            get
            {
                return this is _Folder;
            }
        }

        /// <summary>
        /// 0 for File and 1 for Folder; the ordering, equality and hashing methods all start from
        /// this number.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public int Tag
        {
            [DebuggerNonUserCode]
            get
            {
                int tag;
                if (this is _Folder)
                {
                    tag = 1;
                }
                else
                {
                    tag = 0;
                }
                return tag;
            }
        }

        /// <summary>
        /// Backs the DebuggerDisplay attributes on this type and its cases, printing the value in
        /// F#'s structured format.
        /// </summary>
        [DebuggerNonUserCode]
        [System.Runtime.CompilerServices.SpecialName]
        internal object __DebugDisplay()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<EntryMetadata, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<EntryMetadata, string>, Unit, string, string, EntryMetadata>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders by Tag, so a File against the Folder gives 0 - 1 = -1 and files always sort ahead
        /// of the folder. Two folders compare as 0, and two files are ordered by their
        /// FileMetaData.
        /// </summary>
        public int CompareTo(EntryMetadata obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    var index1_cs = this.Tag;
                    var index2_cs = obj.Tag;
                    if (index1_cs == index2_cs)
                    {
                        var e1__cs = this as File;
                        if (e1__cs != null)
                        {
                            // This cast cannot fail, because equal tags with this being a File
                            // mean obj is a File as well.
                            var e2__cs = (File)obj;
                            var compare__cs = LanguagePrimitives.GenericComparer;
                            // Uses the F# generic comparer here, since this overload has no
                            // comparer of its own to pass down.
                            return e1__cs.item.CompareTo(e2__cs.item, compare__cs);
                        }
                        else
                        {
                            return 0;
                        }
                    }
                    else
                    {
                        // Tags are only 0 or 1, so this difference is always -1 or 1.
                        return index1_cs - index2_cs;
                    }
                }
                else
                {
                    // Any non-null value ranks above null.
                    return 1;
                }
            }
            else
            {
                if (obj != null)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }

        public int CompareTo(object obj)
        {
            // Throws InvalidCastException if obj is not an EntryMetadata; null gives 1.
            return this.CompareTo((EntryMetadata)obj);
        }

        /// <summary>
        /// Same tag-first order as the typed overload, but passes the caller's comparer down to
        /// FileMetaData.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            var objTyped = (EntryMetadata)obj;
            if (this != null)
            {
                if ((EntryMetadata)obj != null)
                {
                    var index1_cs = this.Tag;
                    var index2_cs = objTyped.Tag;
                    if (index1_cs == index2_cs)
                    {
                        var e1__cs = this as File;
                        if (e1__cs != null)
                        {
                            // Compare the elements as tuples
                            var e2__cs = (File)objTyped;
                            return e1__cs.item.CompareTo(e2__cs.item, comp);
                        }
                        else
                        {
                            // Nullary constructors are always equal
                            return 0;
                        }
                    }
                    else
                    {
                        // With only two tags, this is -1 when this is a File and obj is the
                        // Folder, and 1 the other way round.
                        return index1_cs - index2_cs;
                    }
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                if ((EntryMetadata)obj != null)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// A File's hash is the constant plus its FileMetaData hash, since the running value starts
        /// at 0 and both shifts add nothing.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                var i = this.Tag;
                var hashCode = 0;
                if (this is File file)
                {
                    hashCode = (-1640531527 + (file.item.GetHashCode(comp) + ((hashCode << 6) + (hashCode >> 2)))) | 0;
                    return hashCode;
                }
                else
                {
                    // The Folder case has Tag 1, so its hash is always 1.
                    return 0 | i;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Plain GetHashCode uses the F# generic equality comparer, so it agrees with structural
        /// hashing.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Returns false for null or non-EntryMetadata arguments and for values with different
        /// tags; for two files it defers to FileMetaData's structural Equals.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj is EntryMetadata objTyped)
                {
                    var index1_cs = this.Tag;
                    var index2_cs = objTyped.Tag;
                    if (index1_cs == index2_cs)
                    {
                        var e1__cs = this as File;
                        if (e1__cs != null)
                        {
                            // Compare the elements as tuples
                            var e2__cs = (File)objTyped;
                            return e1__cs.item.Equals(e2__cs.item, comp);
                        }
                        else
                        {
                            // Nullary constructors are always equal
                            return true;
                        }
                    }
                    else
                    {
                        // A File never equals the Folder.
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
                if (obj != null)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Typed equality: different tags are unequal, two folders are equal, and two files are
        /// equal when their FileMetaData values match field by field.
        /// </summary>
        public bool Equals(EntryMetadata obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    var index1_cs = this.Tag;
                    var index2_cs = obj.Tag;
                    if (index1_cs == index2_cs)
                    {
                        var e1__cs = this as File;
                        if (e1__cs != null)
                        {
                            // Compare the elements as tuples
                            var e2__cs = (File)obj;
                            return e1__cs.item.Equals(e2__cs.item);
                        }
                        else
                        {
                            // Nullary constructors are always equal
                            return true;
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
                if (obj != null)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Anything that is not an EntryMetadata, including null, is unequal; everything else is
        /// handled by the typed Equals.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            if (obj is EntryMetadata tupledArg)
            {
                return this.Equals(tupledArg);
            }
            else
            {
                return false;
            }
        }
    }
}
