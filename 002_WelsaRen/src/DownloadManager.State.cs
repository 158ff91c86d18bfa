/*
 * Runs copies of files from the core's virtual file system onto local disk, as a model-and-update
 * loop in which init and update return a new Model plus commands, each a function given dispatch.
 * update keeps each download's state (Downloading, Paused, Cancelled, Failed or Finished) and
 * issues commands that call startCopy or stopCopy. startCopy works on a background task and
 * reports back only through Progress and Ended messages keyed by download id. The cancellation
 * sources of running copies live in deps.running, which commands and tasks share. CopyFromMap maps
 * each source path to its download, and destinationFor keeps destination files distinct.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using WelsaRen;
using static Services.DownloadManager.Types;

namespace Services.DownloadManager
{
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class State
    {
        /// <summary>
        /// Wraps each action as an F# command taking dispatch, with null as F#'s unit result. With
        /// no actions it gives the empty list used for "no commands".
        /// </summary>
        internal static FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>> commands(params Action<FSharpFunc<Msg, Unit>>[] actions) =>
            ListModule.OfSeq(actions.Select(action => FSharpFunc<FSharpFunc<Msg, Unit>, Unit>.FromConverter(dispatch =>
            {
                action(dispatch);
                return null;
            })));

        /// <summary>The download folder: the core's "DownloadPath" setting, else Downloads in the app data folder.</summary>
        internal static string downloadFolder(DownloadDependencies deps)
        {
            var stored = deps.CoreClient.Model.Dependencies.Storage.Get.Invoke("DownloadPath");
            if (!string.IsNullOrEmpty(stored)) return stored;
            var appData = Environment.GetEnvironmentVariable("APP_DATA_DIR");
            // Without APP_DATA_DIR, falls back to a folder under the user profile's .local/share.
            if (string.IsNullOrEmpty(appData)) appData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "albevex");
            return Path.Combine(appData, "Downloads");
        }

        /// <summary>A file in the folder named name, or "name (2)", "name (3)"… when that is taken on disk or by another download.</summary>
        internal static string destinationFor(string folder, string name, Model model)
        {
            // Destinations of every download in the model count as taken, finished or not, so two
            // downloads with the same name get distinct files.
            var taken = new HashSet<string>(model.Downloads.Select(download => download.Value.Destination));
            var destination = Path.Combine(folder, name);
            for (var index = 2; File.Exists(destination) || taken.Contains(destination); index++)
            {
                // For example, if "report.pdf" is taken, the next try is "report (2).pdf", then
                // "report (3).pdf". Only the last extension moves, so "a.tar.gz" becomes "a.tar
                // (2).gz".
                destination = Path.Combine(folder, Path.GetFileNameWithoutExtension(name) + " (" + index + ")" + Path.GetExtension(name));
            }
            return destination;
        }

        /// <summary>
        /// Copies the download's source into its destination chunk by chunk, from the start or
        /// from what the destination already holds, reporting progress; stops after the current
        /// chunk once its token is cancelled.
        /// </summary>
        internal static void startCopy(DownloadDependencies deps, DownloadModel download, bool fromStart, FSharpFunc<Msg, Unit> dispatch)
        {
            var stop = new CancellationTokenSource();
            // Registers this run's token under the download id and cancels any earlier run for it,
            // so that copy stops at its next check.
            deps.running.AddOrUpdate(download.Id, stop, (id, previous) =>
            {
                previous.Cancel();
                return stop;
            });
            // The copy runs on a background task, and dispatch is called from there.
            Task.Run(async () =>
            {
                try
                {
                    var fileSystem = (WelsaRen.Dependencies.IFileSystem)deps.CoreClient.Model.VFS;
                    // A source that is not a path fails this cast, and the catch below reports it
                    // as Failed.
                    var path = ((FileSource.Path)download.Source).Item;
                    var totalBytes = (await Streams.run(fileSystem.GetFileMetadata(path))).Size;
                    Directory.CreateDirectory(Path.GetDirectoryName(download.Destination));
                    // From the start, the file is truncated; otherwise its existing bytes are kept
                    // and copying resumes after them.
                    using var destination = new FileStream(download.Destination, fromStart ? FileMode.Create : FileMode.OpenOrCreate, FileAccess.Write);
                    using var source = await Streams.run(fileSystem.OpenFile(path));
                    // The resume point is what the destination already holds: with 4,194,304 bytes
                    // on disk, both streams move to that offset.
                    var copied = destination.Length;
                    destination.Position = copied;
                    source.Position = copied;
                    var buffer = new byte[Config.chunkSize];
                    var clock = Stopwatch.StartNew();
                    long copiedNow = 0L, speed = 0L, reported = 0L;
                    // A first report goes out before any read, with speed 0.
                    dispatch.Invoke(Msg.NewProgress(download.Id, copied, totalBytes, speed));
                    while (!stop.IsCancellationRequested)
                    {
                        var read = await Streams.run(source.ReadAsync(buffer));
                        // A read of 0 bytes marks the end of the source: flush, send the final
                        // progress, then Finished.
                        if (read == 0)
                        {
                            destination.Flush();
                            dispatch.Invoke(Msg.NewProgress(download.Id, copied, totalBytes, speed));
                            dispatch.Invoke(Msg.NewEnded(download.Id, DownloadState.Finished));
                            return;
                        }
                        await destination.WriteAsync(buffer, 0, read);
                        copied += read;
                        copiedNow += read;
                        // Bits per second over the bytes of this run only, excluding bytes resumed
                        // from disk; 2,000,000 bytes in 2 s gives 8,000,000. The 0.001 s floor
                        // avoids dividing by zero.
                        speed = (long)(copiedNow * 8 / Math.Max(clock.Elapsed.TotalSeconds, 0.001));
                        // Progress goes out at most every 100 ms; other chunks only update the
                        // counters.
                        if (clock.ElapsedMilliseconds - reported >= 100)
                        {
                            reported = clock.ElapsedMilliseconds;
                            dispatch.Invoke(Msg.NewProgress(download.Id, copied, totalBytes, speed));
                        }
                    }
                    // Once cancelled, the copy reports where it stopped with speed 0 but sends no
                    // Ended; the message that stopped it has already set the state.
                    dispatch.Invoke(Msg.NewProgress(download.Id, copied, totalBytes, 0L));
                }
                catch (Exception e)
                {
                    // Errors after cancellation are dropped, so a stopped copy is not marked
                    // Failed.
                    if (!stop.IsCancellationRequested) dispatch.Invoke(Msg.NewEnded(download.Id, DownloadState.NewFailed(e.Message)));
                }
                finally
                {
                    // Removes the entry only while it still holds this run's token, so the token
                    // of a newer run registered by AddOrUpdate stays.
                    deps.running.TryRemove(new KeyValuePair<Guid, CancellationTokenSource>(download.Id, stop));
                }
            });
        }

        internal static void stopCopy(DownloadDependencies deps, Guid id)
        {
            // Nothing happens for an id with no running copy.
            if (deps.running.TryRemove(id, out var stop)) stop.Cancel();
        }

        public static Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>> init(DownloadDependencies deps)
        {
            // No downloads, no path map, no commands.
            return Tuple.Create(new Model(MapModule.Empty<Guid, DownloadModel>(), MapModule.Empty<string, Guid>()), commands());
        }

        public static Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>> update(DownloadDependencies deps, Msg msg, Model model)
        {
            // Map.Add replaces the entry that has the same id.
            Model withDownload(DownloadModel download) => new Model(model.Downloads.Add(download.Id, download), model.CopyFromMap);
            var none = commands();
            switch (msg)
            {
                case Msg.AddDownloadDefault add:
                {
                    var path = ((FileSource.Path)add.Item1).Item;
                    // A path seen before is not copied twice; one whose download failed starts again, as Retry does.
                    if (model.CopyFromMap.TryGetValue(path, out var seen))
                        return model.Downloads[seen].State.IsFailed ? update(deps, Msg.NewRetry(seen), model) : Tuple.Create(model, none);
                    // Counters start at 0 and the destination is fixed now, so later adds already
                    // see it as taken.
                    var download = new DownloadModel(Guid.NewGuid(), add.Item1, add.Item2, destinationFor(downloadFolder(deps), add.Item2, model), 0L, 0L, 0L, DownloadState.Downloading);
                    // Recording the source path here lets a second add of the same path be caught
                    // above.
                    return Tuple.Create(new Model(model.Downloads.Add(download.Id, download), model.CopyFromMap.Add(path, download.Id)),
                        commands(dispatch => startCopy(deps, download, true, dispatch)));
                }
                case Msg._LogOut:
                    // The model is reset at once; the command then stops every copy the old model
                    // knew.
                    return Tuple.Create(init(deps).Item1, commands(dispatch =>
                    {
                        foreach (var id in model.Downloads.Select(download => download.Key)) stopCopy(deps, id);
                    }));
                // Progress and Ended for unknown ids, such as those from copies cleared at logout,
                // fall to default and are ignored.
                case Msg.Progress progress when model.Downloads.ContainsKey(progress.Item1):
                {
                    var download = model.Downloads[progress.Item1];
                    // Keeps the current state; only the counters and speed change.
                    return Tuple.Create(withDownload(download.with(progress.Item2, progress.Item3, progress.Item4, download.State)), none);
                }
                case Msg.Ended ended when model.Downloads.ContainsKey(ended.Item1):
                {
                    var download = model.Downloads[ended.Item1];
                    // Only a Downloading or Paused download can end, so a late Finished or Failed
                    // cannot override Cancelled.
                    if (!download.State.IsDownloading && !download.State.IsPaused) return Tuple.Create(model, none);
                    return Tuple.Create(withDownload(download.with(download.BytesCopied, download.TotalBytes, 0L, ended.Item2)), none);
                }
                case Msg.OfDownload one when model.Downloads.ContainsKey(one.Item):
                {
                    var download = model.Downloads[one.Item];
                    var state = download.State;
                    switch (one)
                    {
                        // Pause works only while downloading: speed is zeroed and the copy
                        // stopped, and the bytes on disk stay for Resume.
                        case Msg.Pause _ when state.IsDownloading:
                            return Tuple.Create(withDownload(download.with(download.BytesCopied, download.TotalBytes, 0L, DownloadState.Paused)), commands(dispatch => stopCopy(deps, download.Id)));
                        // Cancel works from Downloading or Paused, and the partial file is left on
                        // disk.
                        case Msg.Cancel _ when state.IsDownloading || state.IsPaused:
                            return Tuple.Create(withDownload(download.with(download.BytesCopied, download.TotalBytes, 0L, DownloadState.Cancelled)), commands(dispatch => stopCopy(deps, download.Id)));
                        case Msg.Resume _ when state.IsPaused:
                        {
                            var resumed = download.with(download.BytesCopied, download.TotalBytes, 0L, DownloadState.Downloading);
                            // With fromStart false, copying continues after the bytes already in
                            // the destination.
                            return Tuple.Create(withDownload(resumed), commands(dispatch => startCopy(deps, resumed, false, dispatch)));
                        }
                        // Restart and Retry do the same thing: counters reset to 0 and the file is
                        // rewritten from the start.
                        case Msg.Restart _ when state.IsCancelled || state.IsFailed:
                        case Msg.Retry _ when state.IsCancelled || state.IsFailed:
                        {
                            var again = download.with(0L, download.TotalBytes, 0L, DownloadState.Downloading);
                            return Tuple.Create(withDownload(again), commands(dispatch => startCopy(deps, again, true, dispatch)));
                        }
                        // Any command not valid in the current state leaves the model as it is.
                        default:
                            return Tuple.Create(model, none);
                    }
                }
                default:
                    return Tuple.Create(model, none);
            }
        }
    }
}
