/*
 * Holds the download manager's state and the messages that change it, all as immutable values
 * apart from one concurrent map. DownloadDependencies pairs the core client with that map of
 * cancellation sources for running copies, keyed by download id. Model keeps two immutable F#
 * maps: downloads by id, and source path to id. Each Msg case names one change, and OfDownload
 * gathers the cases that carry a single download id. DownloadModel.with builds a new value that
 * keeps a download's identity fields and swaps only its progress and state.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static WelsaRen.CoreTypes;

namespace Services.DownloadManager
{
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class Types
    {
        /// <summary>What the download manager works with: the core whose VFS it copies from.</summary>
        public sealed class DownloadDependencies
        {
            /// <summary>
            /// Get-only, so it is set once in the constructor and never replaced afterwards.
            /// </summary>
            public ICoreClient<CoreModel, CoreMsg> CoreClient { get; }

            /// <summary>The copies in progress, by download id, each stopped through its token.</summary>
            internal readonly ConcurrentDictionary<Guid, CancellationTokenSource> running = new ConcurrentDictionary<Guid, CancellationTokenSource>();

            /// <summary>
            /// Only the core client is supplied; the running map always starts empty.
            /// </summary>
            public DownloadDependencies(ICoreClient<CoreModel, CoreMsg> coreClient) => CoreClient = coreClient;
        }

        /// <summary>Where a download comes from: a path in the core's VFS.</summary>
        [CompilationMapping(SourceConstructFlags.SumType)]
        public abstract class FileSource
        {
            /// <summary>
            /// Path's own constructor is internal, so code outside this assembly makes a Path
            /// source through this factory.
            /// </summary>
            public static FileSource NewPath(string item) => new Path(item);

            public sealed class Path : FileSource
            {
                public string Item { get; }

                internal Path(string item) => Item = item;

                /// <summary>
                /// Wraps the path in quotes, so NewPath("/docs/a.txt") prints as Path
                /// "/docs/a.txt".
                /// </summary>
                public override string ToString() => "Path \"" + Item + "\"";
            }
        }

        [CompilationMapping(SourceConstructFlags.SumType)]
        public sealed class DownloadState
        {
            /// <summary>
            /// The values run 0 to 4, and ToString indexes its name array by them, so this order
            /// must stay in step with that array.
            /// </summary>
            public static class Tags
            {
                public const int Downloading = 0;
                public const int Paused = 1;
                public const int Cancelled = 2;
                public const int Failed = 3;
                public const int Finished = 4;
            }

            /// <summary>
            /// Internal and sealed, so outside this assembly the only states are the four shared
            /// instances and those made by NewFailed.
            /// </summary>
            internal DownloadState(int tag, string error)
            {
                Tag = tag;
                Error = error;
            }

            public int Tag { get; }

            /// <summary>Why a Failed download failed.</summary>
            public string Error { get; }

            /// <summary>
            /// DownloadState does not override Equals, so two Failed states with the same text are
            /// different objects; test a case with Tag or the Is properties rather than by
            /// reference.
            /// </summary>
            public static DownloadState Downloading { get; } = new DownloadState(Tags.Downloading, null);
            public static DownloadState Paused { get; } = new DownloadState(Tags.Paused, null);
            public static DownloadState Cancelled { get; } = new DownloadState(Tags.Cancelled, null);
            public static DownloadState Finished { get; } = new DownloadState(Tags.Finished, null);

            /// <summary>
            /// Makes a new object on every call; only this case carries text, and the shared cases
            /// leave Error null.
            /// </summary>
            public static DownloadState NewFailed(string error) => new DownloadState(Tags.Failed, error);

            public bool IsDownloading => Tag == Tags.Downloading;
            public bool IsPaused => Tag == Tags.Paused;
            public bool IsCancelled => Tag == Tags.Cancelled;
            public bool IsFailed => Tag == Tags.Failed;
            public bool IsFinished => Tag == Tags.Finished;

            /// <summary>
            /// Failed prints with its text, e.g. NewFailed("disk full") gives "Failed: disk full";
            /// any other case looks up its name by Tag, so Tag 1 gives "Paused".
            /// </summary>
            public override string ToString() => IsFailed ? "Failed: " + Error : new[] { "Downloading", "Paused", "Cancelled", "Failed", "Finished" }[Tag];
        }

        /// <summary>One download: its source, name, the file it writes, progress (Speed in bits per second) and state.</summary>
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class DownloadModel
        {
            /// <summary>
            /// The key of this download in Model.Downloads.
            /// </summary>
            public Guid Id { get; }
            public FileSource Source { get; }
            public string Name { get; }
            public string Destination { get; }
            /// <summary>
            /// BytesCopied and TotalBytes are byte counts, while Speed is in bits per second, so a
            /// maintainer must not divide one by the other without converting.
            /// </summary>
            public long BytesCopied { get; }
            public long TotalBytes { get; }
            public long Speed { get; }
            public DownloadState State { get; }

            public DownloadModel(Guid id, FileSource source, string name, string destination, long bytesCopied, long totalBytes, long speed, DownloadState state)
            {
                Id = id;
                Source = source;
                Name = name;
                Destination = destination;
                BytesCopied = bytesCopied;
                TotalBytes = totalBytes;
                Speed = speed;
                State = state;
            }

            /// <summary>
            /// Keeps Id, Source, Name and Destination and replaces the rest; e.g. with(0, 0, 0,
            /// DownloadState.Downloading) gives the same download with its counters at zero.
            /// </summary>
            internal DownloadModel with(long bytesCopied, long totalBytes, long speed, DownloadState state) =>
                new DownloadModel(Id, Source, Name, Destination, bytesCopied, totalBytes, speed, state);
        }

        /// <summary>The downloads by id, and the id of the download of each source path.</summary>
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class Model
        {
            public FSharpMap<Guid, DownloadModel> Downloads { get; }

            public FSharpMap<string, Guid> CopyFromMap { get; }

            /// <summary>
            /// Both maps are immutable F# maps, so an update builds a new Model rather than
            /// changing this one.
            /// </summary>
            public Model(FSharpMap<Guid, DownloadModel> downloads, FSharpMap<string, Guid> copyFromMap)
            {
                Downloads = downloads;
                CopyFromMap = copyFromMap;
            }
        }

        /// <summary>
        /// Add a download into the download folder; pause, resume, cancel, restart or retry one;
        /// log out (stop all, forget all); and the copy's reports: progress and its end.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.SumType)]
        public abstract class Msg
        {
            public static Msg NewAddDownloadDefault(FileSource item1, string item2) => new AddDownloadDefault(item1, item2);
            public static Msg NewPause(Guid item) => new Pause(item);
            public static Msg NewResume(Guid item) => new Resume(item);
            public static Msg NewCancel(Guid item) => new Cancel(item);
            public static Msg NewRestart(Guid item) => new Restart(item);
            public static Msg NewRetry(Guid item) => new Retry(item);
            /// <summary>
            /// There is one shared instance, and _LogOut is internal, so code outside the assembly
            /// recognises this case by comparing the reference against this property.
            /// </summary>
            public static Msg LogOut { get; } = new _LogOut();
            public static Msg NewProgress(Guid item1, long item2, long item3, long item4) => new Progress(item1, item2, item3, item4);
            public static Msg NewEnded(Guid item1, DownloadState item2) => new Ended(item1, item2);

            public sealed class AddDownloadDefault : Msg
            {
                public FileSource Item1 { get; }
                public string Item2 { get; }

                internal AddDownloadDefault(FileSource item1, string item2)
                {
                    Item1 = item1;
                    Item2 = item2;
                }
            }

            /// <summary>The cases that name one download.</summary>
            public abstract class OfDownload : Msg
            {
                public Guid Item { get; }

                /// <summary>
                /// The constructor is internal, so the five cases below are the only subclasses
                /// outside this assembly.
                /// </summary>
                internal OfDownload(Guid item) => Item = item;
            }

            public sealed class Pause : OfDownload
            {
                internal Pause(Guid item) : base(item) { }
            }

            public sealed class Resume : OfDownload
            {
                internal Resume(Guid item) : base(item) { }
            }

            public sealed class Cancel : OfDownload
            {
                internal Cancel(Guid item) : base(item) { }
            }

            public sealed class Restart : OfDownload
            {
                internal Restart(Guid item) : base(item) { }
            }

            public sealed class Retry : OfDownload
            {
                internal Retry(Guid item) : base(item) { }
            }

            internal sealed class _LogOut : Msg
            {
            }

            /// <summary>Bytes copied, total bytes and speed (bits per second) of a running copy.</summary>
            public sealed class Progress : Msg
            {
                public Guid Item1 { get; }
                /// <summary>
                /// Item2, Item3 and Item4 follow DownloadModel's BytesCopied, TotalBytes and Speed
                /// in that order.
                /// </summary>
                public long Item2 { get; }
                public long Item3 { get; }
                public long Item4 { get; }

                internal Progress(Guid item1, long item2, long item3, long item4)
                {
                    Item1 = item1;
                    Item2 = item2;
                    Item3 = item3;
                    Item4 = item4;
                }
            }

            /// <summary>A copy stopped by itself: Finished or Failed.</summary>
            public sealed class Ended : Msg
            {
                public Guid Item1 { get; }
                /// <summary>
                /// The state the copy stopped in; a Failed state carries its reason in Error.
                /// </summary>
                public DownloadState Item2 { get; }

                internal Ended(Guid item1, DownloadState item2)
                {
                    Item1 = item1;
                    Item2 = item2;
                }
            }
        }
    }
}
