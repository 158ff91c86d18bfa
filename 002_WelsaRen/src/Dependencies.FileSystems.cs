/*
 * Defines the file-system interface and four implementations. VFS routes each path to a file
 * system mounted under a path key, InMemoryFileSystem keeps files and folders in concurrent
 * dictionaries, NullFileSystem holds nothing and fails every change, and wrapFileSystem renames
 * another file system. Listings from VFS and InMemoryFileSystem go through listing, which filters
 * by name, sorts with sortEntriesFunc and then skips and takes; asyncSeqOf makes that work lazy,
 * so it runs when the sequence is read. Mount keys are matched with mountHolds and ordered longest
 * first by compareMountKeys, and the small FSharpFunc classes wrap these as F# functions.
 * Operations that put their work inside the lambda given to ofTask do their lookups only when
 * ofTask invokes it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using FSharp.Control;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Shared;
using static Microsoft.FSharp.Core.LanguagePrimitives;
using static WelsaRen.Streams;

namespace WelsaRen
{
    internal static class ErrorStrings
    {
        internal const string InputArrayEmptyString = "The input array was empty.";
    }

    public static partial class Dependencies
    {
        /// <summary>
        /// A file system under '/' paths. Listing returns (full path, metadata) pairs; its optional
        /// arguments are the sort key ("name", "size" or "date"; default name), ascending (default
        /// true), a text the names must contain, and how many entries to skip and to take.
        /// </summary>
        public interface IFileSystem
        {
            string Name();

            string NativePath();

            FSharpAsync<bool> FileExists(string path);

            FSharpAsync<bool> DirectoryExists(string path);

            FSharpAsync<FileMetaData> GetFileMetadata(string path);

            FSharpAsync<IStream> OpenFile(string path);

            FSharpAsync<Unit> CreateFile(string path);

            FSharpAsync<Unit> CreateDirectory(string path);

            FSharpAsync<Unit> DeleteFile(string path);

            FSharpAsync<Unit> DeleteDirectory(string path);

            FSharp.Control.IAsyncEnumerable<Tuple<string, EntryMetadata>> EnumerateEntries(string path, FSharpOption<string> sortBy, FSharpOption<bool> isAscending, FSharpOption<string> filter, FSharpOption<int> skip, FSharpOption<int> take);
        }

        /// <summary>A file system that other file systems are mounted into, each under a path key.</summary>
        public interface IMountableFileSystem : IFileSystem
        {
            bool Mount(string mountTo, IFileSystem fs, bool hidden, int orderPriority, EntryMetadata metadata);

            bool Unmount(string mount);

            FSharpMap<string, MountedFileSystemInfo> GetMounts();

            /// <summary>The path with each mount key in it replaced by that mount's name.</summary>
            string GetMountNormalizedPath(string path);
        }

        public sealed partial class MountedFileSystemInfo
        {
            /// <summary>
            /// Uses F#'s ER comparer for the metadata comparison.
            /// </summary>
            public bool Equals(MountedFileSystemInfo obj)
            {
                return Equals(obj, GenericEqualityERComparer);
            }

            /// <summary>
            /// Equal when all six fields match: names and paths by ordinal string.Equals, flags and
            /// priority by value, and metadata through comp. A null obj, or one of another type,
            /// gives false.
            /// </summary>
            public bool Equals(object obj, System.Collections.IEqualityComparer comp)
            {
                return obj is MountedFileSystemInfo other && string.Equals(_name, other._name) && string.Equals(_mountedAt, other._mountedAt)
                    && string.Equals(_nativePath, other._nativePath) && _hidden == other._hidden && _orderPriority == other._orderPriority
                    && _metadata.Equals(other._metadata, comp);
            }

            /// <summary>
            /// Passes to the typed overload; an object of any other type arrives as null and so
            /// compares unequal.
            /// </summary>
            public override bool Equals(object obj)
            {
                return Equals(obj as MountedFileSystemInfo);
            }
        }

        /// <summary>The entries listed, filtered, sorted and paged as IFileSystem.EnumerateEntries says.</summary>
        internal static FSharp.Control.IAsyncEnumerable<Tuple<string, EntryMetadata>> listing(Func<Task<IEnumerable<Tuple<string, EntryMetadata>>>> entries, FSharpOption<string> sortBy, FSharpOption<bool> isAscending, FSharpOption<string> filter, FSharpOption<int> skip, FSharpOption<int> take)
        {
            // The filter looks only at the name part of each path, ignoring case; with no filter
            // every entry passes. entries() is not called until the sequence is read.
            var filtered = asyncSeqOf(async () => (await entries()).Where(entry => filter == null || Config.nameFromPath(entry.Item1).Contains(filter.Value, StringComparison.OrdinalIgnoreCase)));
            // Ascending unless false was given.
            var isAsc = isAscending == null || isAscending.Value;
            // sortBy is lowercased first, so "Size" also sorts by size, and any other value sorts
            // by name. Under size and date, folders get 0 and DateTime.MinValue, so an ascending
            // sort puts them first. Names compare lowercased.
            var sorted = (sortBy == null ? "name" : sortBy.Value.ToLowerInvariant()) switch
            {
                "size" => sortEntries(isAsc, FSharpFunc<Tuple<string, EntryMetadata>, long>.FromConverter(entry => entry.Item2 is EntryMetadata.File file ? file.Item.Size : 0L)).Invoke(filtered),
                "date" => sortEntries(isAsc, FSharpFunc<Tuple<string, EntryMetadata>, DateTime>.FromConverter(entry => entry.Item2 is EntryMetadata.File file ? file.Item.LastModified : DateTime.MinValue)).Invoke(filtered),
                _ => sortEntries(isAsc, FSharpFunc<Tuple<string, EntryMetadata>, string>.FromConverter(entry => Config.nameFromPath(entry.Item1).ToLowerInvariant())).Invoke(filtered),
            };
            // Paging comes after sorting the whole filtered list: skip 20 with take 10 yields
            // sorted entries 21 to 30.
            var skipped = skip == null ? sorted : AsyncSeq.skip(skip.Value, sorted);
            return take == null ? skipped : AsyncSeq.take(take.Value, skipped);
        }

        /// <summary>A lazy async sequence: the function runs when the sequence is first read.</summary>
        internal static FSharp.Control.IAsyncEnumerable<T> asyncSeqOf<T>(Func<Task<IEnumerable<T>>> items)
        {
            // A one-element sequence of the task's result, flattened into its items.
            return AsyncSeq.concatSeq<IEnumerable<T>, T>(AsyncSeq.ofSeqAsync(new[] { ofTask(items) }));
        }

        /// <summary>
        /// Sorts an async sequence by a key, ascending or reversed.
        /// </summary>
        [Serializable]
        internal sealed class sortEntriesFunc<T, U> : FSharpFunc<FSharp.Control.IAsyncEnumerable<T>, FSharp.Control.IAsyncEnumerable<T>>
        {
            public bool isAsc;

            public FSharpFunc<T, U> sortKey;

            internal sortEntriesFunc(bool isAsc, FSharpFunc<T, U> sortKey)
            {
                this.isAsc = isAsc;
                this.sortKey = sortKey;
            }

            public override FSharp.Control.IAsyncEnumerable<T> Invoke(FSharp.Control.IAsyncEnumerable<T> source)
            {
                return asyncSeqOf<T>(async () =>
                {
                    // The whole source is read into memory before sorting, so a sorted listing is
                    // not streamed.
                    var items = await run(AsyncSeq.toArrayAsync(source));
                    // Keys compare with F# generic comparison: strings ordinally, longs and
                    // DateTimes by value.
                    var sorted = ArrayModule.SortWith(FSharpFunc<T, FSharpFunc<T, int>>.FromConverter(a => FSharpFunc<T, int>.FromConverter(b => HashCompare.GenericComparisonIntrinsic(sortKey.Invoke(a), sortKey.Invoke(b)))), items);
                    // Descending is the ascending result reversed, so entries with equal keys also
                    // swap their relative order.
                    return isAsc ? sorted : sorted.Reverse();
                });
            }
        }

        /// <summary>
        /// Copies a chunk into a fresh array, so the result no longer shares the source's buffer.
        /// </summary>
        [Serializable]
        internal sealed class copyChunk : FSharpFunc<Memory<byte>, Memory<byte>>
        {
            internal static readonly copyChunk Instance = new copyChunk();

            public override Memory<byte> Invoke(Memory<byte> chunk) => new Memory<byte>(chunk.ToArray());
        }

        /// <summary>
        /// Drops the file system from a mount-table entry, keeping the key and its info.
        /// </summary>
        [Serializable]
        internal sealed class getMountsPair : FSharpFunc<KeyValuePair<string, Tuple<IFileSystem, MountedFileSystemInfo>>, Tuple<string, MountedFileSystemInfo>>
        {
            internal static readonly getMountsPair Instance = new getMountsPair();

            public override Tuple<string, MountedFileSystemInfo> Invoke(KeyValuePair<string, Tuple<IFileSystem, MountedFileSystemInfo>> pair) => Tuple.Create(pair.Key, pair.Value.Item2);
        }

        /// <summary>A mount key holds a path when the path is the key or lies under it.</summary>
        internal static bool mountHolds(string key, string path) => string.Equals(path, key) || path.StartsWith(key.EndsWith("/") ? key : key + "/", StringComparison.Ordinal);

        /// <summary>Longest key first, so the innermost mount wins; equal lengths in ordinal order.</summary>
        internal static int compareMountKeys(string a, string b) => b.Length != a.Length ? b.Length.CompareTo(a.Length) : string.CompareOrdinal(a, b);

        /// <summary>
        /// Pairs a mount key with its file system and info; the key must be in the table, or the
        /// indexer throws.
        /// </summary>
        [Serializable]
        internal sealed class tryGetMetaEntry : FSharpFunc<string, Tuple<string, Tuple<IFileSystem, MountedFileSystemInfo>>>
        {
            public VFS vfs;

            internal tryGetMetaEntry(VFS vfs) => this.vfs = vfs;

            public override Tuple<string, Tuple<IFileSystem, MountedFileSystemInfo>> Invoke(string key) => Tuple.Create(key, vfs.mountDictionary[key]);
        }

        /// <summary>
        /// Key predicate for the captured path. For example, key "/a" holds "/a" and "/a/b" but not
        /// "/ab", and key "/" holds every path that starts with "/".
        /// </summary>
        [Serializable]
        internal sealed class tryGetMetaMatches : FSharpFunc<string, bool>
        {
            public string path;

            internal tryGetMetaMatches(string path) => this.path = path;

            public override bool Invoke(string key) => mountHolds(key, path);
        }

        /// <summary>
        /// Orders keys innermost first, e.g. "/a/b" before "/a".
        /// </summary>
        [Serializable]
        internal sealed class tryGetMetaOrder : OptimizedClosures.FSharpFunc<string, string, int>
        {
            internal static readonly tryGetMetaOrder Instance = new tryGetMetaOrder();

            public override int Invoke(string a, string b) => compareMountKeys(a, b);
        }

        /// <summary>
        /// Maps a mount key to its file system only; the key must be present.
        /// </summary>
        [Serializable]
        internal sealed class tryLocateFileSystemOfKey : FSharpFunc<string, IFileSystem>
        {
            public VFS vfs;

            internal tryLocateFileSystemOfKey(VFS vfs) => this.vfs = vfs;

            public override IFileSystem Invoke(string key) => vfs.mountDictionary[key].Item1;
        }

        /// <summary>
        /// The same key predicate as tryGetMetaMatches, for the captured path.
        /// </summary>
        [Serializable]
        internal sealed class tryLocateFileSystemMatches : FSharpFunc<string, bool>
        {
            public string path;

            internal tryLocateFileSystemMatches(string path) => this.path = path;

            public override bool Invoke(string key) => mountHolds(key, path);
        }

        /// <summary>
        /// The same innermost-first key order as tryGetMetaOrder.
        /// </summary>
        [Serializable]
        internal sealed class tryLocateFileSystemOrder : OptimizedClosures.FSharpFunc<string, string, int>
        {
            internal static readonly tryLocateFileSystemOrder Instance = new tryLocateFileSystemOrder();

            public override int Invoke(string a, string b) => compareMountKeys(a, b);
        }

        /// <summary>
        /// The virtual file system: file systems mounted under path keys ("/&lt;id&gt;", ...). Each call
        /// goes to the innermost mount holding the path, with the mount key cut off the front;
        /// listings put it back and add the mounts that sit directly under the listed folder.
        /// </summary>
        public sealed class VFS : IMountableFileSystem
        {
            /// <summary>
            /// Maps each mount key to the mounted file system and its info. Being a
            /// ConcurrentDictionary, it can be enumerated by childMounts and DirectoryExists while
            /// mounts change.
            /// </summary>
            internal readonly IDictionary<string, Tuple<IFileSystem, MountedFileSystemInfo>> mountDictionary = new ConcurrentDictionary<string, Tuple<IFileSystem, MountedFileSystemInfo>>();

            public bool Mount(string mountTo, IFileSystem fs, bool hidden, int orderPriority, EntryMetadata metadata) => tryMountFileSystem(this, mountTo, fs, hidden, orderPriority, metadata, null);

            public bool Unmount(string mount) => tryUnmountFileSystem(this, mount, null);

            public FSharpMap<string, MountedFileSystemInfo> GetMounts() => getMounts(this, null);

            public string GetMountNormalizedPath(string path)
            {
                // The mount entry tryGetMeta finds for path; with none, path comes back unchanged.
                var entry = tryGetMeta(this, path, null);
                if (entry == null) return path;
                var key = entry.Value.Item1;
                var parent = Config.getParent(key);
                // Rebuilds the path from the top: the key's parent is normalized recursively, the
                // mount's name stands in for the key's last part, and the rest of path follows. If
                // "/x" sits under "/" and is named Docs, "/x/a.txt" becomes "/Docs/a.txt". A
                // further mount "/x/y" named Pics turns "/x/y/b" into "/Docs/Pics/b".
                return (string.Equals(parent, "/") ? "" : GetMountNormalizedPath(parent)) + "/" + entry.Value.Item2.Item2.Name + path.Substring(key.Length);
            }

            /// <summary>
            /// The VFS has no name or native folder of its own.
            /// </summary>
            public string Name() => "";

            public string NativePath() => "";

            /// <summary>The file system holding path and the path inside it, or None.</summary>
            internal Tuple<IFileSystem, string> locate(string path)
            {
                var entry = tryGetMeta(this, path, null);
                // What follows the mount key is the path the mounted file system sees: key "/x"
                // turns "/x/a.txt" into "/a.txt" and "/x" itself into "".
                return entry == null ? null : Tuple.Create(entry.Value.Item2.Item1, path.Substring(entry.Value.Item1.Length));
            }

            internal Tuple<IFileSystem, string> locateOrFail(string path)
            {
                // A path that no mount holds becomes a FileNotFoundException.
                return locate(path) ?? throw new FileNotFoundException("No file system is mounted at " + path, path);
            }

            /// <summary>The mounts directly under a folder that listings show.</summary>
            internal IEnumerable<Tuple<string, EntryMetadata>> childMounts(string folder)
            {
                // Mounts whose key's parent equals folder, both compared without trailing slashes,
                // are its children. Hidden mounts are left out, the rest are ordered by
                // OrderPriority, and ToArray takes a snapshot of the table.
                var parent = folder.TrimEnd('/');
                return mountDictionary
                    .Where(mount => !mount.Value.Item2.Hidden && string.Equals(Config.getParent(mount.Key).TrimEnd('/'), parent))
                    .OrderBy(mount => mount.Value.Item2.OrderPriority)
                    .Select(mount => Tuple.Create(mount.Key, mount.Value.Item2.Metadata))
                    .ToArray();
            }

            public FSharpAsync<bool> FileExists(string path)
            {
                var located = locate(path);
                // With no mount holding path, the file does not exist.
                return located == null ? FSharpAsync.AwaitTask(Task.FromResult(false)) : located.Item1.FileExists(located.Item2);
            }

            public FSharpAsync<bool> DirectoryExists(string path)
            {
                var located = locate(path);
                // Without a mount, a path still counts as a folder when it is the root or some
                // mount key lies at or under it: with "/a/b" mounted, "/a" and "/a/" both count.
                return located != null ? located.Item1.DirectoryExists(located.Item2)
                    : FSharpAsync.AwaitTask(Task.FromResult(string.Equals(path.TrimEnd('/'), "") || mountDictionary.Keys.Any(key => mountHolds(path.TrimEnd('/'), key))));
            }

            /// <summary>
            /// Locating happens inside the lambda handed to ofTask, not when this method is called;
            /// the next five methods follow the same pattern.
            /// </summary>
            public FSharpAsync<FileMetaData> GetFileMetadata(string path) => ofTask(() => run(locateOrFail(path).Item1.GetFileMetadata(locateOrFail(path).Item2)));

            public FSharpAsync<IStream> OpenFile(string path) => ofTask(() => run(locateOrFail(path).Item1.OpenFile(locateOrFail(path).Item2)));

            public FSharpAsync<Unit> CreateFile(string path) => ofTask(() => run(locateOrFail(path).Item1.CreateFile(locateOrFail(path).Item2)));

            public FSharpAsync<Unit> CreateDirectory(string path) => ofTask(() => run(locateOrFail(path).Item1.CreateDirectory(locateOrFail(path).Item2)));

            public FSharpAsync<Unit> DeleteFile(string path) => ofTask(() => run(locateOrFail(path).Item1.DeleteFile(locateOrFail(path).Item2)));

            public FSharpAsync<Unit> DeleteDirectory(string path) => ofTask(() => run(locateOrFail(path).Item1.DeleteDirectory(locateOrFail(path).Item2)));

            public FSharp.Control.IAsyncEnumerable<Tuple<string, EntryMetadata>> EnumerateEntries(string path, FSharpOption<string> sortBy, FSharpOption<bool> isAscending, FSharpOption<string> filter, FSharpOption<int> skip, FSharpOption<int> take)
            {
                return listing(async () =>
                {
                    // Child mounts and the located file system are both read when the listing is
                    // read, not when it is requested.
                    var mounts = childMounts(path);
                    var located = locate(path);
                    if (located == null)
                    {
                        // An unmounted path lists only its child mounts; with no child mounts it
                        // must at least pass DirectoryExists, or the listing fails.
                        if (!mounts.Any() && !await run(DirectoryExists(path))) throw new DirectoryNotFoundException("No file system is mounted at " + path);
                        return mounts;
                    }
                    // The mount key as it appears in path, without a trailing slash: path
                    // "/x/docs" with inner path "/docs" gives "/x".
                    var prefix = path.Substring(0, path.Length - located.Item2.Length).TrimEnd('/');
                    // The inner listing is fetched whole, unsorted and unpaged, so listing can
                    // filter, sort and page it together with the mounts.
                    var entries = await run(AsyncSeq.toArrayAsync(located.Item1.EnumerateEntries(located.Item2, null, null, null, null, null)));
                    // Inner paths get the prefix back, so "/docs/a.txt" becomes "/x/docs/a.txt";
                    // child mounts are appended after them.
                    return entries.Select(entry => Tuple.Create(prefix + entry.Item1, entry.Item2)).Concat(mounts);
                }, sortBy, isAscending, filter, skip, take);
            }
        }

        /// <summary>
        /// A file system kept in memory: files as lists of byte chunks, folders as sets of child
        /// paths. Paths are resolved to "a/b" form; the root folder is "".
        /// </summary>
        public sealed class InMemoryFileSystem : IFileSystem
        {
            internal readonly string name;

            /// <summary>
            /// File metadata by resolved path.
            /// </summary>
            internal readonly IDictionary<string, FileMetaData> metadataStore = new ConcurrentDictionary<string, FileMetaData>();

            /// <summary>
            /// File contents by resolved path, as a list of chunks.
            /// </summary>
            internal readonly IDictionary<string, List<Memory<byte>>> fileStore = new ConcurrentDictionary<string, List<Memory<byte>>>();

            /// <summary>
            /// Each folder's children, stored as resolved paths such as "a/b".
            /// </summary>
            internal readonly IDictionary<string, FSharpSet<string>> folderStore = new ConcurrentDictionary<string, FSharpSet<string>>();

            public InMemoryFileSystem(string name)
            {
                this.name = name;
                // The root always exists, so "/" resolves to a folder from the start.
                folderStore[""] = SetModule.Empty<string>();
            }

            /// <summary>
            /// Drops empty segments: "/a//b/" becomes "a/b" and "/" becomes "".
            /// </summary>
            internal string pathResolver(string path) => string.Join('/', path.Split('/', StringSplitOptions.RemoveEmptyEntries));

            internal void checkFileExists(string resolvedPath)
            {
                // Messages show the path with its leading "/" put back.
                if (!fileStore.ContainsKey(resolvedPath)) throw new FileNotFoundException("No such file: /" + resolvedPath, resolvedPath);
            }

            internal void checkDirExists(string resolvedPath)
            {
                if (!folderStore.ContainsKey(resolvedPath)) throw new DirectoryNotFoundException("No such folder: /" + resolvedPath);
            }

            /// <summary>
            /// action runs only when ofTask invokes the lambda, not when apply is called.
            /// </summary>
            internal static FSharpAsync<T> apply<T>(Func<T> action) => ofTask(() => Task.FromResult(action()));

            internal static FSharpAsync<Unit> apply(Action action) => ofTask(() => { action(); return Task.CompletedTask; });

            public string Name() => name;

            public string NativePath() => "";

            public FSharpAsync<bool> FileExists(string path) => apply(() => fileStore.ContainsKey(pathResolver(path)));

            public FSharpAsync<bool> DirectoryExists(string path) => apply(() => folderStore.ContainsKey(pathResolver(path)));

            public FSharpAsync<FileMetaData> GetFileMetadata(string path) => apply(() =>
            {
                var resolvedPath = pathResolver(path);
                checkFileExists(resolvedPath);
                // The size is the length that a Streams.MemoryStream over the stored chunks
                // reports, combined with the stored metadata by withFileLength.
                return withFileLength(this, resolvedPath, new Streams.MemoryStream(1, fileStore[resolvedPath]).Length, null);
            });

            public FSharpAsync<IStream> OpenFile(string path) => apply(() => openFile(this, path, null));

            public FSharpAsync<Unit> CreateFile(string path) => apply(() => createFile(this, path, null));

            public FSharpAsync<Unit> CreateDirectory(string path) => apply(() => createDirectory(this, path, null));

            public FSharpAsync<Unit> DeleteFile(string path) => apply(() => deleteFile(this, path, null));

            public FSharpAsync<Unit> DeleteDirectory(string path) => apply(() => deleteDirectory(this, path, null));

            public FSharpAsync<Unit> CopyFile(string pathTo, string pathFrom) => apply(() => copyFile(this, pathTo, pathFrom, null));

            public FSharpAsync<Unit> MoveFile(string pathTo, string pathFrom) => apply(() => moveFile(this, pathTo, pathFrom, null));

            public FSharpAsync<Unit> MoveDirectory(string pathTo, string pathFrom) => apply(() => moveDirectory(this, pathTo, pathFrom, null));

            /// <summary>The folder's children; paths its set still names but no store holds are gone.</summary>
            public FSharp.Control.IAsyncEnumerable<Tuple<string, EntryMetadata>> EnumerateEntries(string path, FSharpOption<string> sortBy, FSharpOption<bool> isAscending, FSharpOption<string> filter, FSharpOption<int> skip, FSharpOption<int> take)
            {
                return listing(() =>
                {
                    var resolvedPath = pathResolver(path);
                    checkDirExists(resolvedPath);
                    var entries = new List<Tuple<string, EntryMetadata>>();
                    // Children come in the set's order; listing sorts them afterwards anyway.
                    foreach (var child in folderStore[resolvedPath])
                    {
                        // A child found in folderStore is listed as a folder even if fileStore
                        // also holds it, and one found in neither store is skipped. Listed paths
                        // gain a leading "/".
                        if (folderStore.ContainsKey(child)) entries.Add(Tuple.Create("/" + child, EntryMetadata.Folder));
                        else if (fileStore.ContainsKey(child)) entries.Add(Tuple.Create("/" + child, EntryMetadata.NewFile(withFileLength(this, child, new Streams.MemoryStream(1, fileStore[child]).Length, null))));
                    }
                    return Task.FromResult<IEnumerable<Tuple<string, EntryMetadata>>>(entries);
                }, sortBy, isAscending, filter, skip, take);
            }
        }

        /// <summary>A file system with nothing in it: nothing exists, listings are empty, changes fail.</summary>
        internal sealed class NullFileSystem : IFileSystem
        {
            /// <summary>
            /// The exception is thrown from inside the lambda, when ofTask invokes it.
            /// </summary>
            internal static FSharpAsync<T> fail<T>(string path) => ofTask<T>(() => throw new FileNotFoundException("Nothing exists in the null file system", path));

            public string Name() => "";

            public string NativePath() => "";

            /// <summary>
            /// Both existence checks answer false without looking at path.
            /// </summary>
            public FSharpAsync<bool> FileExists(string path) => FSharpAsync.AwaitTask(Task.FromResult(false));

            public FSharpAsync<bool> DirectoryExists(string path) => FSharpAsync.AwaitTask(Task.FromResult(false));

            public FSharpAsync<FileMetaData> GetFileMetadata(string path) => fail<FileMetaData>(path);

            public FSharpAsync<IStream> OpenFile(string path) => fail<IStream>(path);

            public FSharpAsync<Unit> CreateFile(string path) => fail<Unit>(path);

            public FSharpAsync<Unit> CreateDirectory(string path) => fail<Unit>(path);

            public FSharpAsync<Unit> DeleteFile(string path) => fail<Unit>(path);

            public FSharpAsync<Unit> DeleteDirectory(string path) => fail<Unit>(path);

            /// <summary>
            /// Every listing is empty, whatever the options.
            /// </summary>
            public FSharp.Control.IAsyncEnumerable<Tuple<string, EntryMetadata>> EnumerateEntries(string path, FSharpOption<string> sortBy, FSharpOption<bool> isAscending, FSharpOption<string> filter, FSharpOption<int> skip, FSharpOption<int> take) => AsyncSeq.empty<Tuple<string, EntryMetadata>>();
        }

        /// <summary>
        /// A single shared instance; the class holds no state.
        /// </summary>
        internal static readonly IFileSystem nullFileSystem = new NullFileSystem();

        /// <summary>A file system shown under another name (key); every call goes to the wrapped one.</summary>
        public sealed class wrapFileSystem : IFileSystem
        {
            /// <summary>
            /// The name this wrapper reports in place of fs.Name().
            /// </summary>
            internal readonly string key;

            internal readonly IFileSystem fs;

            public wrapFileSystem(string key, IFileSystem fs)
            {
                this.key = key;
                this.fs = fs;
            }

            public string Name() => key;

            /// <summary>
            /// Every call except Name passes straight to fs, with paths unchanged.
            /// </summary>
            public string NativePath() => fs.NativePath();

            public FSharpAsync<bool> FileExists(string path) => fs.FileExists(path);

            public FSharpAsync<bool> DirectoryExists(string path) => fs.DirectoryExists(path);

            public FSharpAsync<FileMetaData> GetFileMetadata(string path) => fs.GetFileMetadata(path);

            public FSharpAsync<IStream> OpenFile(string path) => fs.OpenFile(path);

            public FSharpAsync<Unit> CreateFile(string path) => fs.CreateFile(path);

            public FSharpAsync<Unit> CreateDirectory(string path) => fs.CreateDirectory(path);

            public FSharpAsync<Unit> DeleteFile(string path) => fs.DeleteFile(path);

            public FSharpAsync<Unit> DeleteDirectory(string path) => fs.DeleteDirectory(path);

            public FSharp.Control.IAsyncEnumerable<Tuple<string, EntryMetadata>> EnumerateEntries(string path, FSharpOption<string> sortBy, FSharpOption<bool> isAscending, FSharpOption<string> filter, FSharpOption<int> skip, FSharpOption<int> take) => fs.EnumerateEntries(path, sortBy, isAscending, filter, skip, take);
        }
    }
}
