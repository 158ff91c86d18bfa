/*
 * Serves a folder on the local disk as an IFileSystem. Every path is '/'-separated and relative to
 * the root, and it is turned into a native path that refuses "..". Each operation runs its
 * blocking IO on the thread pool through Task.Run, and the task is wrapped as an F# async. A
 * FileSystemWatcher, created only when the root exists, calls onChange on any change beneath it.
 * OpenFile opens files for read and write where it can, cutting off any old tail after a rewrite,
 * and falls back to read-only. Listings are handed to listing for sorting, filtering and paging.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Shared;
using static WelsaRen.Dependencies;
using static WelsaRen.Streams;

namespace WelsaRen
{
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class FileSystem
    {
        /// <summary>The local-disk file system rooted at a folder; onChange runs when anything under it changes.</summary>
        public static IFileSystem FS(string path, FSharpFunc<Unit, Unit> onChange)
        {
            return new LocalFileSystem(path, onChange);
        }

        internal sealed class LocalFileSystem : IFileSystem
        {
            /// <summary>
            /// Resolved with GetFullPath, so a relative root is fixed against the current directory
            /// at construction.
            /// </summary>
            internal readonly string root;

            internal readonly FileSystemWatcher watcher;

            internal LocalFileSystem(string root, FSharpFunc<Unit, Unit> onChange)
            {
                this.root = Path.GetFullPath(root);
                // If the folder does not exist yet, the watcher stays null and no change is ever
                // reported.
                if (Directory.Exists(this.root))
                {
                    watcher = new FileSystemWatcher(this.root) { IncludeSubdirectories = true };
                    // The event details are dropped; onChange gets only unit, and it runs on the
                    // watcher's own threads.
                    FileSystemEventHandler changed = (sender, e) => onChange.Invoke(null);
                    watcher.Created += changed;
                    watcher.Changed += changed;
                    watcher.Deleted += changed;
                    // Renamed takes a RenamedEventHandler, so it needs its own lambda.
                    watcher.Renamed += (sender, e) => onChange.Invoke(null);
                    watcher.EnableRaisingEvents = true;
                }
            }

            /// <summary>The native path of a '/' path under the root; ".." may not leave it.</summary>
            internal string nativePathOf(string path)
            {
                // Empty parts go away, so "/a//b/" becomes root/a/b, and "" or "/" map to the root
                // itself; any ".." part, as in "a/../b", is refused before it is combined.
                var parts = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
                if (parts.Contains("..")) throw new UnauthorizedAccessException("The path leaves the mounted folder: " + path);
                return Path.Combine(new[] { root }.Concat(parts).ToArray());
            }

            internal static FileMetaData metadataOf(FileInfo file)
            {
                // The MIME type comes from the file name, or an empty string if none is known; the
                // time is the last write in UTC.
                return new FileMetaData(file.Name, file.Length, OptionModule.DefaultValue("", Config.tryFileMimeType(file.Name)), file.LastWriteTimeUtc);
            }

            /// <summary>
            /// Task.Run moves the blocking call to the thread pool, and ofTask turns that task into
            /// an F# async.
            /// </summary>
            internal static FSharpAsync<T> apply<T>(Func<T> action) => ofTask(() => Task.Run(action));

            internal static FSharpAsync<Unit> apply(Action action) => ofTask(() => Task.Run(action));

            /// <summary>
            /// The trailing separator is trimmed first, so a root of "/home/u/share/" is named
            /// "share".
            /// </summary>
            public string Name() => Path.GetFileName(root.TrimEnd(Path.DirectorySeparatorChar));

            public string NativePath() => root;

            public FSharpAsync<bool> FileExists(string path) => apply(() => File.Exists(nativePathOf(path)));

            public FSharpAsync<bool> DirectoryExists(string path) => apply(() => Directory.Exists(nativePathOf(path)));

            public FSharpAsync<FileMetaData> GetFileMetadata(string path) => apply(() =>
            {
                var file = new FileInfo(nativePathOf(path));
                // FileInfo.Exists is false for a folder, so a folder path throws here as well.
                if (!file.Exists) throw new FileNotFoundException("No such file: " + path, path);
                return metadataOf(file);
            });

            public FSharpAsync<IStream> OpenFile(string path) => apply<IStream>(() =>
            {
                var nativePath = nativePathOf(path);
                FileStream stream;
                try
                {
                    // Read-write first, so writes through the returned stream work; an
                    // UnauthorizedAccessException, as for a read-only file, falls back to a
                    // read-only open. Both opens let other handles read, write and delete
                    // meanwhile.
                    stream = new RewrittenFileStream(nativePath);
                }
                catch (UnauthorizedAccessException)
                {
                    stream = new FileStream(nativePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
                }
                return new StreamExtensions.SystemStreamStream(stream, null);
            });

            /// <summary>A file opened to read and write: once written, closing it ends the file where the writes ended, so a full rewrite leaves no old tail.</summary>
            internal sealed class RewrittenFileStream : FileStream
            {
                /// <summary>
                /// -1 means nothing has been written yet, and then Dispose leaves the length alone.
                /// </summary>
                internal long writtenTo = -1;

                internal RewrittenFileStream(string path) : base(path, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite | FileShare.Delete) { }

                public override async ValueTask WriteAsync(ReadOnlyMemory<byte> buffer, System.Threading.CancellationToken cancellationToken = default)
                {
                    await base.WriteAsync(buffer, cancellationToken);
                    // After the write, Position is the end of that write, and Max keeps the
                    // furthest end reached. For example, writing 40 bytes at 0 into a 100-byte
                    // file sets this to 40, and Dispose cuts the file to 40 bytes. Only writes
                    // through this overload move it.
                    writtenTo = Math.Max(writtenTo, Position);
                }

                protected override void Dispose(bool disposing)
                {
                    // Cuts the file only when it is longer than the furthest write; writes past
                    // the old end have already grown it.
                    if (disposing && writtenTo >= 0 && writtenTo < Length) SetLength(writtenTo);
                    base.Dispose(disposing);
                }
            }

            /// <summary>
            /// CreateNew throws if the file already exists; the stream is disposed at once, leaving
            /// an empty file.
            /// </summary>
            public FSharpAsync<Unit> CreateFile(string path) => apply(() => new FileStream(nativePathOf(path), FileMode.CreateNew).Dispose());

            public FSharpAsync<Unit> CreateDirectory(string path) => apply(() => { Directory.CreateDirectory(nativePathOf(path)); });

            public FSharpAsync<Unit> DeleteFile(string path) => apply(() =>
            {
                var nativePath = nativePathOf(path);
                // File.Delete does not throw for a missing file, so the check makes a missing path
                // an error.
                if (!File.Exists(nativePath)) throw new FileNotFoundException("No such file: " + path, path);
                File.Delete(nativePath);
            });

            /// <summary>
            /// Recursive: the folder is deleted with everything in it.
            /// </summary>
            public FSharpAsync<Unit> DeleteDirectory(string path) => apply(() => Directory.Delete(nativePathOf(path), true));

            public FSharp.Control.IAsyncEnumerable<Tuple<string, EntryMetadata>> EnumerateEntries(string path, FSharpOption<string> sortBy, FSharpOption<bool> isAscending, FSharpOption<string> filter, FSharpOption<int> skip, FSharpOption<int> take)
            {
                return listing(() => Task.Run<IEnumerable<Tuple<string, EntryMetadata>>>(() =>
                {
                    var folder = new DirectoryInfo(nativePathOf(path));
                    if (!folder.Exists) throw new DirectoryNotFoundException("No such folder: " + path);
                    // The folder path is normalised, so "docs//sub/" gives "/docs/sub"; the root
                    // gives "/", which the next line blanks so its entries read "/name".
                    var prefix = "/" + string.Join('/', path.Split('/', StringSplitOptions.RemoveEmptyEntries));
                    prefix = prefix.Length == 1 ? "" : prefix;
                    // ToArray runs the enumeration inside the task on the thread pool. Every entry
                    // that is not a FileInfo is listed as a Folder.
                    return folder.EnumerateFileSystemInfos().Select(entry => Tuple.Create(prefix + "/" + entry.Name,
                        entry is FileInfo file ? EntryMetadata.NewFile(metadataOf(file)) : EntryMetadata.Folder)).ToArray();
                }), sortBy, isAscending, filter, skip, take);
            }
        }
    }
}
