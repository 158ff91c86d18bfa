/*
 * Keeps a mount table for a virtual file system and the file and directory operations of an
 * in-memory file system. Mount operations work on vfs.mountDictionary, which maps each mount path
 * to a pair of the file system and a MountedFileSystemInfo snapshot taken at mount time.
 * MountedFileSystemInfo and IconOverrides are immutable records whose ordering and hashing walk
 * their fields in a fixed order. The in-memory operations first pass every path through
 * pathResolver, then check that the source or parent exists, then update three stores keyed by
 * resolved path: fileStore for chunk lists, metadataStore for file metadata, and folderStore for
 * each directory's set of child paths.
 */
using System;
using System.Collections.Generic;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Microsoft.FSharp.Core.LanguagePrimitives;

namespace WelsaRen
{
    public static partial class Dependencies
    {
        [Serializable]
        public sealed partial class MountedFileSystemInfo : IEquatable<MountedFileSystemInfo>, System.Collections.IStructuralEquatable, IComparable<MountedFileSystemInfo>, IComparable, System.Collections.IStructuralComparable
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal string _name;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal string _mountedAt;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal string _nativePath;

            /// <summary>
            /// Orders false before true, and hashes as 0 or 1.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal bool _hidden;

            /// <summary>
            /// The fifth sort key, after hidden. Lower values sort first.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal int _orderPriority;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal Shared.EntryMetadata _metadata;

            /// <summary>Get the display name of the mounted file system</summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string Name
            {
                get
                {
                    return _name;
                }
            }

            /// <summary>Get the location where the file system is mounted</summary>
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public string MountedAt
            {
                get
                {
                    return _mountedAt;
                }
            }

            /// <summary>Get the native directory path that the file system maps to</summary>
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public string NativePath
            {
                get
                {
                    return _nativePath;
                }
            }

            /// <summary>Whether to hide the file system while mounted</summary>
            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public bool Hidden
            {
                get
                {
                    return _hidden;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public int OrderPriority
            {
                get
                {
                    return _orderPriority;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public Shared.EntryMetadata Metadata
            {
                get
                {
                    return _metadata;
                }
            }

            /// <summary>
            /// Stores each argument as given, with no null or range checks.
            /// </summary>
            public MountedFileSystemInfo(string name, string mountedAt, string nativePath, bool hidden, int orderPriority, Shared.EntryMetadata metadata)
            {
                this._name = name;
                this._mountedAt = mountedAt;
                this._nativePath = nativePath;
                this._hidden = hidden;
                this._orderPriority = orderPriority;
                this._metadata = metadata;
            }

            public override string ToString()
            {
                // Formats the whole record with F#'s structured %+A printer, so the text shows
                // every field by name rather than a short summary.
                return PrintFormatToString<FSharpFunc<MountedFileSystemInfo, string>>(new PrintfFormat<FSharpFunc<MountedFileSystemInfo, string>, Unit, string, string, MountedFileSystemInfo>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Sorts by name, then mountedAt, then the keys in compareMountInfoRest. Strings
            /// compare ordinally, so "Docs" sorts before "docs" ('D' is 68 and 'd' is 100) whatever
            /// the other fields hold. CompareOrdinal returns a difference, not just -1 or 1, so
            /// callers must test only the sign.
            /// </summary>
            public int CompareTo(MountedFileSystemInfo obj)
            {
                if (this == null)
                {
                    return obj == null ? 0 : -1;
                }
                else
                {
                    if (obj != null)
                    {
                        int c;
                        c = System.String.CompareOrdinal(_name, obj._name);
                        if (c < 0)
                        {
                            return c;
                        }
                        else if (c > 0)
                        {
                            return c;
                        }
                        else
                        {
                            int c_2 = System.String.CompareOrdinal(_mountedAt, obj._mountedAt);
                            if (c_2 < 0)
                            {
                                return c_2;
                            }
                            else if (c_2 > 0)
                            {
                                return c_2;
                            }
                            else
                            {
                                return Dependencies.compareMountInfoRest(this, obj, null);
                            }
                        }
                    }
                    else
                    {
                        // A null argument sorts below any instance, so this one is greater.
                        return 1;
                    }
                }
            }

            public int CompareTo(object obj)
            {
                // An argument of another type throws InvalidCastException. A null argument passes
                // the cast and yields 1.
                return CompareTo((MountedFileSystemInfo)obj);
            }

            /// <summary>
            /// The supplied comparer reaches only the metadata comparison at the end. The string
            /// fields are always compared ordinally, whatever comparer is passed.
            /// </summary>
            public int CompareTo(object obj, System.Collections.IComparer comp)
            {
                object objTemp = obj;
                // The cast runs before the null test, so a wrong type throws even when it would
                // otherwise compare greater.
                MountedFileSystemInfo objTemp_1 = (MountedFileSystemInfo)objTemp;
                if (this == null)
                {
                    return objTemp != null ? -1 : 0;
                }
                else
                {
                    if (objTemp != null)
                    {
                        int c;
                        c = System.String.CompareOrdinal(_name, objTemp_1._name);
                        if (c < 0)
                        {
                            return c;
                        }
                        else if (c > 0)
                        {
                            return c;
                        }
                        else
                        {
                            int c_2 = System.String.CompareOrdinal(_mountedAt, objTemp_1._mountedAt);
                            if (c_2 < 0)
                            {
                                return c_2;
                            }
                            else if (c_2 > 0)
                            {
                                return c_2;
                            }
                            else
                            {
                                return Dependencies.compareMountInfoRestWith(comp, this, objTemp_1, null);
                            }
                        }
                    }
                    else
                    {
                        return 1;
                    }
                }
            }

            public int GetHashCode(System.Collections.IEqualityComparer comp)
            {
                if (this == null)
                {
                    return 0;
                }
                else
                {
                    // Delegates to hashMountInfo, which mixes all six fields.
                    return Dependencies.hashMountInfo(comp, this, null);
                }
            }

            public sealed override int GetHashCode()
            {
                // Uses F#'s generic equality comparer, so a plain hash matches the hash the
                // structural overload gives with that comparer.
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }
        }

        /// <summary>
        /// Holds two optional overrides, an icon and a colour string, each an F# option. Ordering
        /// and equality test the icon first and the colour second. Hashing mixes them in the
        /// reverse order.
        /// </summary>
        [Serializable]
        public sealed class IconOverrides : IEquatable<IconOverrides>, System.Collections.IStructuralEquatable, IComparable<IconOverrides>, IComparable, System.Collections.IStructuralComparable
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal FSharpOption<Shared.Icon> _icon;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal FSharpOption<string> _iconColorHex;

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public FSharpOption<Shared.Icon> Icon
            {
                get
                {
                    return _icon;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public FSharpOption<string> IconColorHex
            {
                get
                {
                    return _iconColorHex;
                }
            }

            public IconOverrides(FSharpOption<Shared.Icon> icon, FSharpOption<string> iconColorHex)
            {
                this._icon = icon;
                this._iconColorHex = iconColorHex;
            }

            public override string ToString()
            {
                return PrintFormatToString<FSharpFunc<IconOverrides, string>>(new PrintfFormat<FSharpFunc<IconOverrides, string>, Unit, string, string, IconOverrides>("%+A")).Invoke(this);
            }

            public int CompareTo(IconOverrides obj)
            {
                if (this == null)
                {
                    return (obj == null) ? 0 : -1;
                }
                else if (obj == null)
                {
                    return 1;
                }
                else
                {
                    // Generic comparison handles the option wrapper, so absent and present values
                    // are ordered without special cases here.
                    int c = HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<Shared.Icon>>(GenericComparer, _icon, obj._icon);
                    if (c < 0)
                    {
                        return c;
                    }
                    else if (c > 0)
                    {
                        return c;
                    }
                    else
                    {
                        // Reached only when the icons tie, so the colour breaks the tie.
                        return HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(GenericComparer, _iconColorHex, obj._iconColorHex);
                    }
                }
            }

            public int CompareTo(object obj)
            {
                return CompareTo((IconOverrides)obj);
            }

            public int CompareTo(object obj, System.Collections.IComparer comp)
            {
                // The cast comes before the null test, so a non-IconOverrides argument throws
                // rather than returning 1.
                IconOverrides objTemp = (IconOverrides)obj;
                if (this == null)
                {
                    return (objTemp == null) ? 0 : -1;
                }
                else if (objTemp == null)
                {
                    return 1;
                }
                else
                {
                    // This overload sends the caller's comparer into both field comparisons. The
                    // plain CompareTo uses GenericComparer.
                    int c = HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<Shared.Icon>>(comp, _icon, objTemp._icon);
                    if (c < 0)
                    {
                        return c;
                    }
                    else if (c > 0)
                    {
                        return c;
                    }
                    else
                    {
                        return HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, _iconColorHex, objTemp._iconColorHex);
                    }
                }
            }

            public int GetHashCode(System.Collections.IEqualityComparer comp)
            {
                if (this == null)
                {
                    return 0;
                }
                else
                {
                    // Starting from 0, the first step reduces to the constant plus the colour's
                    // hash, because 0 shifted either way is 0. The second step adds the icon's
                    // hash plus the first result shifted left 6 and arithmetically right 2. Sums
                    // wrap on overflow in C#'s default unchecked context.
                    int hashResult = 0;
                    hashResult = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, _iconColorHex) + ((hashResult << 6) + (hashResult >> 2)));
                    hashResult = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<Shared.Icon>>(comp, _icon) + ((hashResult << 6) + (hashResult >> 2)));
                    return hashResult;
                }
            }

            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Any object that is not an IconOverrides, including null, gives false. Both fields
            /// are tested with the caller's comparer.
            /// </summary>
            public bool Equals(object obj, System.Collections.IEqualityComparer comp)
            {
                if (this == null)
                {
                    return obj == null;
                }
                else
                {
                    var tmp2 = obj as IconOverrides;
                    return (tmp2 != null) && (HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<Shared.Icon>>(comp, _icon, tmp2._icon) && HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, _iconColorHex, tmp2._iconColorHex));
                }
            }

            public bool Equals(IconOverrides obj)
            {
                if (this == null)
                {
                    return obj == null;
                }
                else
                {
                    // Uses F#'s ER equality for both fields, the same semantics the default
                    // equality uses.
                    return (obj != null) && (HashCompare.GenericEqualityERIntrinsic<FSharpOption<Shared.Icon>>(_icon, obj._icon) && HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(_iconColorHex, obj._iconColorHex));
                }
            }

            public sealed override bool Equals(object obj)
            {
                // The "as" cast turns a wrong type or null into false, never an exception.
                var tmp = obj as IconOverrides;
                if (tmp != null)
                {
                    return Equals(tmp);
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Breaks ties left after name and mountedAt, in this order: native path (ordinal), hidden
        /// flag, order priority, then metadata. The first nonzero result wins. Unit is the ignored
        /// trailing argument.
        /// </summary>
        internal static int compareMountInfoRest(Dependencies.MountedFileSystemInfo @this, Dependencies.MountedFileSystemInfo obj, Unit unitVar)
        {
            int c = System.String.CompareOrdinal(@this._nativePath, obj._nativePath);
            if (c < 0)
            {
                return c;
            }
            else if (c > 0)
            {
                return c;
            }
            // Maps the flags to 0 and 1 so that false sorts first.
            int hiddenThis = @this._hidden ? 1 : 0;
            int hiddenOther = obj._hidden ? 1 : 0;
            int c_1;
            if (hiddenThis < hiddenOther)
            {
                c_1 = -1;
            }
            else
            {
                c_1 = hiddenThis > hiddenOther ? 1 : 0;
            }
            if (c_1 < 0)
            {
                return c_1;
            }
            else if (c_1 > 0)
            {
                return c_1;
            }
            // Compares with relational operators instead of subtraction. For int.MinValue against
            // 1, subtraction would overflow to a positive number, while this gives -1.
            int t0 = @this._orderPriority;
            int t1 = obj._orderPriority;
            int c_2;
            if (t0 < t1)
            {
                c_2 = -1;
            }
            else
            {
                c_2 = t0 > t1 ? 1 : 0;
            }
            if (c_2 < 0)
            {
                return c_2;
            }
            else if (c_2 > 0)
            {
                return c_2;
            }
            // The last key. Two infos equal on every earlier key are ordered by metadata alone.
            return @this._metadata.CompareTo(obj._metadata, GenericComparer);
        }

        /// <summary>
        /// Same key order as compareMountInfoRest, but the caller's comparer is passed to the
        /// metadata comparison.
        /// </summary>
        internal static int compareMountInfoRestWith(System.Collections.IComparer comp, Dependencies.MountedFileSystemInfo @this, Dependencies.MountedFileSystemInfo objTemp, Unit unitVar)
        {
            int c = System.String.CompareOrdinal(@this._nativePath, objTemp._nativePath);
            if (c < 0)
            {
                return c;
            }
            else if (c > 0)
            {
                return c;
            }
            int hiddenThis = @this._hidden ? 1 : 0;
            int hiddenOther = objTemp._hidden ? 1 : 0;
            int c_1;
            if (hiddenThis < hiddenOther)
            {
                c_1 = -1;
            }
            else
            {
                c_1 = hiddenThis > hiddenOther ? 1 : 0;
            }
            if (c_1 < 0)
            {
                return c_1;
            }
            else if (c_1 > 0)
            {
                return c_1;
            }
            int t0 = @this._orderPriority;
            int t1 = objTemp._orderPriority;
            int c_2;
            if (t0 < t1)
            {
                c_2 = -1;
            }
            else
            {
                c_2 = t0 > t1 ? 1 : 0;
            }
            if (c_2 < 0)
            {
                return c_2;
            }
            else if (c_2 > 0)
            {
                return c_2;
            }
            return @this._metadata.CompareTo(objTemp._metadata, comp);
        }

        /// <summary>
        /// Mixes the fields from last to first: metadata, priority, hidden, native path, mount
        /// location, name. Each step computes the constant plus the field hash plus the previous
        /// result shifted left 6 and right 2. Only the metadata hash uses comp; strings use their
        /// own GetHashCode, and a null string adds 0.
        /// </summary>
        internal static int hashMountInfo(System.Collections.IEqualityComparer comp, Dependencies.MountedFileSystemInfo @this, Unit unitVar)
        {
            int hashResult = 0;
            hashResult = -1640531527 + (@this._metadata.GetHashCode(comp) + ((hashResult << 6) + (hashResult >> 2)));
            hashResult = -1640531527 + (@this._orderPriority + ((hashResult << 6) + (hashResult >> 2)));
            // A hidden mount adds 1 at this step and a visible one adds 0.
            hashResult = -1640531527 + ((@this._hidden ? 1 : 0) + ((hashResult << 6) + (hashResult >> 2)));
            hashResult = -1640531527 + ((@this._nativePath != null ? @this._nativePath.GetHashCode() : 0) + ((hashResult << 6) + (hashResult >> 2)));
            hashResult = -1640531527 + ((@this._mountedAt != null ? @this._mountedAt.GetHashCode() : 0) + ((hashResult << 6) + (hashResult >> 2)));
            hashResult = -1640531527 + ((@this._name != null ? @this._name.GetHashCode() : 0) + ((hashResult << 6) + (hashResult >> 2)));
            return hashResult;
        }

        /// <summary>Determines whether a mount point is for the current user by comparing the first
        /// section of the location with the passed in owner string.</summary>
        /// <returns>Some () if the owner name matches the start of the mount point, None otherwise</returns>
        public static FSharpOption<Unit> isOwner(string path, string owner)
        {
            // Splits on '/' and drops empty segments, so "/alice/docs" and "alice/docs/" both give
            // first segment "alice" and match owner "alice" ordinally. A path with no segments
            // compares the default "" instead. A null path throws before any comparison.
            if (string.Equals(OptionModule.DefaultValue<string>("", ArrayModule.TryHead<string>(path.Split('/', StringSplitOptions.RemoveEmptyEntries))), owner))
            {
                // Some(null) is the F# value Some(), because unit is represented as null. The else
                // branch's null is None.
                return FSharpOption<Unit>.Some(null);
            }
            else
            {
                return null;
            }
        }

        [CompilationMapping(SourceConstructFlags.Value)]
        public static Dependencies.IFileSystem nullFS => nullFileSystem;

        /// <summary>
        /// Wraps fs in a wrapFileSystem under key. The key and fs are passed through unchanged.
        /// </summary>
        public static Dependencies.IFileSystem createWrapperFS(string key, Dependencies.IFileSystem fs)
        {
            return new Dependencies.wrapFileSystem(key, fs);
        }

        internal static bool tryMountFileSystem(Dependencies.VFS vfs, string mountTo, Dependencies.IFileSystem fs, bool hidden, int orderPriority, Shared.EntryMetadata metadata, Unit unitVar0)
        {
            // An existing mount at the same path is kept, and the call reports failure instead of
            // replacing it.
            if (vfs.mountDictionary.ContainsKey(mountTo))
            {
                return false;
            }
            else
            {
                // Name and NativePath are read once, here, so the stored info does not follow
                // later changes in the file system.
                var mountInfo = new Dependencies.MountedFileSystemInfo(fs.Name(), mountTo, fs.NativePath(), hidden, orderPriority, metadata);
                vfs.mountDictionary.Add(mountTo, new Tuple<Dependencies.IFileSystem, Dependencies.MountedFileSystemInfo>(fs, mountInfo));
                return true;
            }
        }

        internal static bool tryUnmountFileSystem(Dependencies.VFS vfs, string mount, Unit unitVar0)
        {
            int count;
            IDictionary<string, Tuple<Dependencies.IFileSystem, Dependencies.MountedFileSystemInfo>> mounts;
            // The count is taken before any removal, so the final comparison shows whether
            // anything was removed.
            count = vfs.mountDictionary.Count;
            int index;
            KeyValuePair<string, Tuple<Dependencies.IFileSystem, Dependencies.MountedFileSystemInfo>>[] source;
            mounts = vfs.mountDictionary;
            // Iterates a snapshot array, so removing keys from the live dictionary inside the loop
            // does not disturb the enumeration.
            source = SeqModule.ToArray<KeyValuePair<string, Tuple<Dependencies.IFileSystem, Dependencies.MountedFileSystemInfo>>>(mounts);
            if (source == null)
              throw new ArgumentNullException("array");
            for (index = 0; index < source.Length; ++index)
            {
                KeyValuePair<string, Tuple<Dependencies.IFileSystem, Dependencies.MountedFileSystemInfo>> keyValuePair;
                keyValuePair = source[index];
                // The mount and every mount under it are removed: unmounting "/alice" also removes
                // "/alice/docs", but not "/alicebob", as the match is on whole path segments.
                if (Dependencies.mountHolds(mount, keyValuePair.Key))
                {
                    vfs.mountDictionary.Remove(keyValuePair.Key);
                }
            }
            // True if at least one mount was removed. False when no key matched.
            return count > vfs.mountDictionary.Count;
        }

        internal static FSharpMap<string, Dependencies.MountedFileSystemInfo> getMounts(Dependencies.VFS vfs, Unit unitVar0)
        {
            // Keeps the mount path and info from each entry and drops the file system. The result
            // is an immutable F# map, so later mounts do not change it.
            return MapModule.OfSeq<string, Dependencies.MountedFileSystemInfo>(SeqModule.Map<KeyValuePair<string, Tuple<Dependencies.IFileSystem, Dependencies.MountedFileSystemInfo>>, Tuple<string, Dependencies.MountedFileSystemInfo>>(Dependencies.getMountsPair.Instance, vfs.mountDictionary));
        }

        internal static FSharpOption<Tuple<string, Tuple<Dependencies.IFileSystem, Dependencies.MountedFileSystemInfo>>> tryGetMeta(Dependencies.VFS @this, string path, Unit unitVar0)
        {
            // Returns the first mount key, in the order tryGetMetaOrder gives, that
            // tryGetMetaMatches accepts for path, together with its stored pair. Returns None when
            // no key matches.
            var toEntry = new Dependencies.tryGetMetaEntry(@this);
            var matchesPath = new Dependencies.tryGetMetaMatches(path);
            IEnumerable<string> source;
            source = @this.mountDictionary.Keys;
            if (source == null)
              throw new ArgumentNullException("source");
            // The keys are sorted on every call, so the cost grows with the number of mounts times
            // its logarithm. The first match in that order wins.
            return OptionModule.Map<string, Tuple<string, Tuple<Dependencies.IFileSystem, Dependencies.MountedFileSystemInfo>>>(toEntry, SeqModule.TryFind<string>(matchesPath, SeqModule.SortWith<string>(Dependencies.tryGetMetaOrder.Instance, source)));
        }

        /// <summary>
        /// Works like tryGetMeta with its own ordering and match closures, but returns only the
        /// file system of the selected mount.
        /// </summary>
        internal static FSharpOption<Dependencies.IFileSystem> tryLocateFileSystem(Dependencies.VFS @this, string path, Unit unitVar0)
        {
            Dependencies.VFS vfs;
            vfs = @this;
            var toFileSystem = new Dependencies.tryLocateFileSystemOfKey(vfs);
            var matchesPath = new Dependencies.tryLocateFileSystemMatches(path);
            IEnumerable<string> source;
            source = vfs.mountDictionary.Keys;
            if (source == null)
              throw new ArgumentNullException("source");
            return OptionModule.Map<string, Dependencies.IFileSystem>(toFileSystem, SeqModule.TryFind<string>(matchesPath, SeqModule.SortWith<string>(Dependencies.tryLocateFileSystemOrder.Instance, source)));
        }

        /// <summary>
        /// Uses path as given, without pathResolver, so callers must pass an already resolved key.
        /// Name, MIME type and last-modified time are kept and only the length changes. The new
        /// metadata is returned, not stored.
        /// </summary>
        internal static Shared.FileMetaData withFileLength(Dependencies.InMemoryFileSystem @this, string path, long length, Unit unitVar0)
        {
            var metadataOld = @this.metadataStore[path];
            return new Shared.FileMetaData(metadataOld.Name, length, metadataOld.MimeType, metadataOld.LastModified);
        }

        /// <summary>
        /// The target comes first and the source second. Only the source must exist, and an
        /// existing target is overwritten.
        /// </summary>
        internal static void copyFile(Dependencies.InMemoryFileSystem @this, string pathTo, string pathFrom, Unit unitVar0)
        {
            var resolvedFrom = @this.pathResolver(pathFrom);
            var resolvedTo = @this.pathResolver(pathTo);
            @this.checkFileExists(resolvedFrom);
            // Each chunk is mapped through copyChunk into a fresh list, so the target gets its own
            // list object rather than sharing the source's.
            @this.fileStore[resolvedTo] = new List<Memory<byte>>(SeqModule.Map<Memory<byte>, Memory<byte>>(Dependencies.copyChunk.Instance, @this.fileStore[resolvedFrom]));
            // The target gets the source's metadata as is, so its name field still holds the
            // source's file name.
            @this.metadataStore[resolvedTo] = @this.metadataStore[resolvedFrom];
        }

        /// <summary>
        /// Same argument order as copyFile: target first, then source.
        /// </summary>
        internal static void moveFile(Dependencies.InMemoryFileSystem @this, string pathTo, string pathFrom, Unit unitVar0)
        {
            string resolvedFrom;
            string resolvedTo;
            resolvedFrom = @this.pathResolver(pathFrom);
            resolvedTo = @this.pathResolver(pathTo);
            @this.checkFileExists(resolvedFrom);
            // The chunk list itself moves, with no copy. The source entries are removed only after
            // the target is written, and not when both resolve to one path, which keeps the file.
            @this.fileStore[resolvedTo] = @this.fileStore[resolvedFrom];
            @this.metadataStore[resolvedTo] = @this.metadataStore[resolvedFrom];
            if (!string.Equals(resolvedFrom, resolvedTo))
            {
                @this.fileStore.Remove(resolvedFrom);
                @this.metadataStore.Remove(resolvedFrom);
            }
        }

        /// <summary>
        /// No existence check is made, so deleting a missing path succeeds silently.
        /// </summary>
        internal static void deleteFile(Dependencies.InMemoryFileSystem @this, string path, Unit unitVar0)
        {
            // Removing a missing key is a no-op and does not throw.
            path = @this.pathResolver(path);
            @this.fileStore.Remove(path);
            @this.metadataStore.Remove(path);
        }

        internal static void createFile(Dependencies.InMemoryFileSystem @this, string path, Unit unitVar0)
        {
            string parentPath;
            string resolvedParent;
            path = @this.pathResolver(path);
            // Derives the parent by dropping the last segment. For "/a/b/c.txt" the segments
            // ["a","b","c.txt"] are reversed, the head "c.txt" is dropped, and the rest is
            // reversed back and joined as "a/b". That result is then resolved. A path with no
            // segments makes Tail throw.
            parentPath = string.Join('/', ArrayModule.Reverse<string>(ArrayModule.Tail<string>(ArrayModule.Reverse<string>(path.Split('/', StringSplitOptions.RemoveEmptyEntries)))));
            resolvedParent = @this.pathResolver(parentPath);
            // The parent must already exist. No missing directories are created along the way.
            @this.checkDirExists(resolvedParent);
            // The file is registered in its parent's folder set, and keyed in fileStore and
            // metadataStore, under the resolved path that open, copy and move look up.
            @this.folderStore[resolvedParent] = @this.folderStore[resolvedParent].Add(path);
            // Creating over an existing file replaces its chunks with an empty list, which
            // truncates the content.
            @this.fileStore[path] = new List<Memory<byte>>();
            var parts = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
            if (parts == null) throw new ArgumentNullException("array");
            if (parts.Length == 0) throw new ArgumentException(ErrorStrings.InputArrayEmptyString, "array");
            // The last segment becomes the file name stored in the metadata.
            string fileName = parts[parts.Length - 1];
            // New files start at length 0, stamped with the UTC time. The MIME type comes from the
            // file name, or is "" when none is found.
            @this.metadataStore[path] = new Shared.FileMetaData(fileName, 0L, OptionModule.DefaultValue<string>("", Config.tryFileMimeType(fileName)), DateTime.UtcNow);
        }

        internal static Streams.IStream openFile(Dependencies.InMemoryFileSystem @this, string path, Unit unitVar0)
        {
            string resolvedPath;
            resolvedPath = @this.pathResolver(path);
            @this.checkFileExists(resolvedPath);
            // The stored chunk list itself is passed to the stream, not a copy. The size argument
            // is computed as a 64-bit product and then narrowed to int.
            return new Streams.MemoryStream((int)(Config.chunkSize * 10L), @this.fileStore[resolvedPath]);
        }

        internal static void createDirectory(Dependencies.InMemoryFileSystem @this, string path, Unit unitVar0)
        {
            string resolvedPath;
            string parentPath;
            string resolvedParent;
            resolvedPath = @this.pathResolver(path);
            // Same parent derivation as createFile, but from the resolved path: "/a/b" gives
            // parent "a", which is then resolved again.
            parentPath = string.Join('/', ArrayModule.Reverse<string>(ArrayModule.Tail<string>(ArrayModule.Reverse<string>(resolvedPath.Split('/', StringSplitOptions.RemoveEmptyEntries)))));
            resolvedParent = @this.pathResolver(parentPath);
            @this.checkDirExists(resolvedParent);
            // The folder set is immutable. Add returns a new set, which must be stored back or the
            // change is lost.
            @this.folderStore[resolvedParent] = @this.folderStore[resolvedParent].Add(resolvedPath);
            // Recreating an existing directory replaces its child set with an empty one.
            @this.folderStore[resolvedPath] = SetModule.Empty<string>();
        }

        internal static FSharpFunc<FSharp.Control.IAsyncEnumerable<T>, FSharp.Control.IAsyncEnumerable<T>> sortEntries<T, U>(bool isAsc, FSharpFunc<T, U> sortKey)
        {
            // Returns a closure that holds isAsc and sortKey. Nothing is sorted until the returned
            // function is applied to an async sequence.
            return new Dependencies.sortEntriesFunc<T, U>(isAsc, sortKey);
        }

        internal static void deleteDirectory(Dependencies.InMemoryFileSystem @this, string path, Unit unitVar0)
        {
            string resolvedPath;
            resolvedPath = @this.pathResolver(path);
            // The directory must exist. Only its own key is removed; the parent's child set and
            // the stores for paths under it are left as they are.
            @this.checkDirExists(resolvedPath);
            @this.folderStore.Remove(resolvedPath);
        }

        /// <summary>
        /// The target comes first and the source second. Only the source must exist; a folder
        /// already at the target has its set replaced by the source's.
        /// </summary>
        internal static void moveDirectory(Dependencies.InMemoryFileSystem @this, string pathTo, string pathFrom, Unit unitVar0)
        {
            string resolvedFrom;
            string resolvedTo;
            resolvedFrom = @this.pathResolver(pathFrom);
            resolvedTo = @this.pathResolver(pathTo);
            @this.checkDirExists(resolvedFrom);
            // Only the folder's own key is rekeyed. Child paths stored in the set and in the other
            // stores keep their old prefixes. A move onto its own path leaves the folder in place.
            @this.folderStore[resolvedTo] = @this.folderStore[resolvedFrom];
            if (!string.Equals(resolvedFrom, resolvedTo))
            {
                @this.folderStore.Remove(resolvedFrom);
            }
        }

    }
}
