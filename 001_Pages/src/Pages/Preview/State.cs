/*
 * Builds and updates the state of the file preview screen. init turns route segments into a file
 * path, sets up the first model, and returns one command that checks the file exists, reads its
 * metadata, opens it and picks a preview kind. update applies the messages that come back. The
 * loading work runs on a new thread and races a ten-minute timer; two cancellation sources let
 * only the first finisher deliver a message. Opened streams are not closed here but added to the
 * shared static disposeAfterDone list.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Pages.Preview
{
    public static partial class State
    {
        /// <summary>
        /// Static and shared by every preview load; each successful open adds one stream, and
        /// nothing in this class removes entries.
        /// </summary>
        private static readonly List<IDisposable> disposeAfterDoneList = new List<IDisposable>();

        public static List<IDisposable> disposeAfterDone => disposeAfterDoneList;

        private static FSharpAsyncBuilder asyncBuilder => ExtraTopLevelOperators.DefaultAsyncBuilder;

        /// <summary>
        /// Casts the VFS on every access, so a VFS that does not implement IFileSystem throws
        /// InvalidCastException at the first file call.
        /// </summary>
        private static WelsaRen.Dependencies.IFileSystem fileSystem =>
            (WelsaRen.Dependencies.IFileSystem)Helper.coreClient.Model.VFS;

        /// <summary>
        /// Wraps C# lambdas as F# functions so the async builder calls below can be composed by
        /// hand.
        /// </summary>
        private static FSharpFunc<TArg, TResult> Fn<TArg, TResult>(Func<TArg, TResult> f) => FuncConvert.FromFunc(f);

        /// <summary>
        /// Delay means the stream is only read when the async runs; the whole content is buffered
        /// into a Raw preview.
        /// </summary>
        internal static FSharpAsync<Types.Preview> rawLoader(WelsaRen.Streams.IStream stream)
        {
            return asyncBuilder.Delay(Fn((Unit unit) =>
                asyncBuilder.Bind(WelsaRen.Streams.streamToBytes(stream), Fn((byte[] bytes) =>
                    asyncBuilder.Return(Types.Preview.NewRaw(bytes))))));
        }

        /// <summary>
        /// Audio, image and video keep the open stream as a Streamable preview, text is read fully
        /// through rawLoader, and every other type becomes Unavailable.
        /// </summary>
        internal static FSharpAsync<Types.Preview> previewType(string path, Shared.FileMetaData fileMetadata, WelsaRen.Streams.IStream fileStream)
        {
            return asyncBuilder.Delay(Fn((Unit unit) =>
            {
                var fileType = WelsaRen.CoreTypes.mimeTypeToFileType(fileMetadata.MimeType);

                if (fileType.IsAudio || fileType.IsImage || fileType.IsVideo)
                {
                    return asyncBuilder.Return(Types.Preview.NewStreamable(fileStream));
                }

                if (fileType.IsText)
                {
                    return rawLoader(fileStream);
                }

                return asyncBuilder.Return(Types.Preview.Unavailable);
            }));
        }

        /// <summary>
        /// Logs to the console and the event log, then turns any failure into NotFound, which
        /// update handles by going back to the file list.
        /// </summary>
        internal static FSharpAsync<Types.Msg> exnHandler(Exception e)
        {
            Console.WriteLine("Error: {0} {1}", e.Message, e.StackTrace);
            WelsaRen.CoreState.logEvent.Invoke(Shared.EventType.NewError(e.Message, e.StackTrace));
            return asyncBuilder.Return(Types.Msg.NotFound);
        }

        public static Tuple<Types.Model, FSharpList<FSharpFunc<FSharpFunc<Types.Msg, Unit>, Unit>>> init(FSharpList<string> segments)
        {
            var startTime = DateTime.Now;
            // Drops a trailing query segment; for example ["a","b","?x=1"] reverses to
            // ["?x=1","b","a"], the head starts with "?", so the reversed tail gives ["a","b"] and
            // filePath "/a/b". Only the last segment is checked.
            var reversed = ListModule.Reverse(segments);
            FSharpList<string> pathSegments;
            if (reversed.IsEmpty)
            {
                pathSegments = FSharpList<string>.Empty;
            }
            else if (reversed.Head.StartsWith("?"))
            {
                pathSegments = ListModule.Reverse(reversed.Tail);
            }
            else
            {
                pathSegments = ListModule.Reverse(reversed);
            }

            // Empty segments give filePath "/".
            var filePath = string.Concat("/", string.Join('/', pathSegments));
            var fileName = WelsaRen.Config.nameFromPath(Helper.coreClient.Model.VFS.GetMountNormalizedPath(filePath));

            // isInDownloads is true only when the path maps to a download id, that id is present
            // in Downloads, and its state is Finished; a miss at any step gives false.
            var downloadId = Helper.downloadManager.Model.CopyFromMap.TryFind(filePath);
            var downloads = Helper.downloadManager.Model.Downloads;
            var isInDownloads = OptionModule.DefaultValue(false,
                OptionModule.Map(Fn((Services.DownloadManager.Types.DownloadModel d) => d.State.IsFinished),
                    OptionModule.Bind(Fn((Guid id) => downloads.TryFind(id)), downloadId)));

            bool isDownloadable;
            // Paths under /_Downloads are always downloadable; otherwise the path must start with
            // "/" plus the logged-in device id, and with no login token the result is false.
            if (filePath.StartsWith("/_Downloads"))
            {
                isDownloadable = true;
            }
            else if (Helper.coreClient.Model.LoginToken != null)
            {
                isDownloadable = filePath.StartsWith(string.Concat("/", Helper.coreClient.Model.LoginToken.Value.DeviceId.ToString()));
            }
            else
            {
                isDownloadable = false;
            }

            // Arguments are positional: update reads the seventh as downloading and the eighth as
            // isNative, and loading starts as true.
            var model = new Types.Model(Types.Preview.Unavailable, WelsaRen.Streams.FileType.Unknown, filePath, fileName, "", true, isInDownloads, isDownloadable);

            // Message delivered when the ten-minute timer wins the race.
            var defaultCmd = Types.Msg.NotFound;

            // Steps run in order: existence check, metadata, open, classify. A missing file stops
            // early with NotFound, and the time since init is logged with the result.
            var runner = asyncBuilder.Delay(Fn((Unit unit) =>
            {
                Console.WriteLine("Loading preview: {0}", model.fileName);
                return asyncBuilder.Bind(fileSystem.FileExists(filePath), Fn((bool fExists) =>
                {
                    if (!fExists)
                    {
                        return asyncBuilder.Return(Types.Msg.NotFound);
                    }

                    return asyncBuilder.Bind(fileSystem.GetFileMetadata(filePath), Fn((Shared.FileMetaData metadata) =>
                        asyncBuilder.Bind(fileSystem.OpenFile(filePath), Fn((WelsaRen.Streams.IStream fileStream) =>
                        {
                            // The stream is registered before classification because a Streamable
                            // preview keeps using it after this async returns.
                            disposeAfterDone.Add((IDisposable)fileStream);
                            return asyncBuilder.Bind(previewType(filePath, metadata, fileStream), Fn((Types.Preview preview) =>
                            {
                                var nowTime = DateTime.Now;
                                WelsaRen.CoreState.logEvent.Invoke(Shared.EventType.NewPreviewFile(metadata.MimeType, metadata.Size,
                                    WelsaRen.Config.getIdsFromPath(filePath), nowTime - startTime));
                                return asyncBuilder.Return(Types.Msg.NewPreviewLoaded(preview, metadata));
                            }));
                        }))));
                }));
            }));

            // Any exception from runner becomes a NotFound message through exnHandler instead of
            // escaping the command.
            var aCmd = asyncBuilder.Delay(Fn((Unit unit) =>
                asyncBuilder.TryWith(runner, Fn((Exception exn) => exnHandler(exn)))));

            // Only the success continuation is used; errors and timeouts are both reported as
            // ordinary messages.
            var timedCmd = FSharpAsync.FromContinuations<Types.Msg>(Fn((Tuple<FSharpFunc<Types.Msg, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> continuations) =>
            {
                var success = continuations.Item1;
                var cancelTimeout = new CancellationTokenSource();
                var cancelRequest = new CancellationTokenSource();

                // Moves the load onto a new thread, with a second try-with that passes failures to
                // handleCommandError.
                var threadedCmd = asyncBuilder.Delay(Fn((Unit unit) =>
                    asyncBuilder.Bind(FSharpAsync.SwitchToNewThread(), Fn((Unit switched) =>
                        asyncBuilder.TryWith(asyncBuilder.Delay(Fn((Unit started) => aCmd)),
                            Fn((Exception exn) => handleCommandError(defaultCmd, exn)))))));

                // 600000 ms is ten minutes. If the load has not already cancelled this timer, it
                // marks the request cancelled and delivers defaultCmd.
                var timeout = asyncBuilder.Delay(Fn((Unit unit) =>
                    asyncBuilder.Bind(FSharpAsync.Sleep(600000), Fn((Unit slept) =>
                    {
                        if (!cancelTimeout.IsCancellationRequested)
                        {
                            cancelRequest.Cancel();
                            success.Invoke(defaultCmd);
                        }

                        return asyncBuilder.Zero();
                    }))));
                // Starting the timer with cancelTimeout's token means cancelling that source also
                // ends the Sleep early.
                FSharpAsync.Start(timeout, FSharpOption<CancellationToken>.Some(cancelTimeout.Token));

                FSharpAsync.Start(asyncBuilder.Delay(Fn((Unit unit) =>
                    asyncBuilder.TryWith(
                        asyncBuilder.Delay(Fn((Unit started) =>
                            asyncBuilder.Bind(threadedCmd, Fn((Types.Msg res) =>
                            {
                                // A result that arrives after the timeout fired is dropped.
                                // Cancelling the timer stops it from calling success a second
                                // time.
                                if (!cancelRequest.IsCancellationRequested)
                                {
                                    cancelTimeout.Cancel();
                                    success.Invoke(res);
                                }

                                return asyncBuilder.Zero();
                            })))),
                        Fn((Exception exn) => handleTimeoutError(defaultCmd, success, cancelTimeout, cancelRequest, exn))))), null);

                // Returns at once; the message reaches Fabulous later through success.
                return default(Unit);
            }));

            return Tuple.Create(model, Fabulous.Cmd.ofAsyncMsg(timedCmd));
        }

        /// <summary>
        /// Maps each message to a new model and router commands; T is only the message type of
        /// those navigation commands.
        /// </summary>
        public static Tuple<Types.Model, FSharpList<FSharpFunc<FSharpFunc<T, Unit>, Unit>>> update<T>(Types.Msg msg, Types.Model model)
        {
            var none = FSharpList<FSharpFunc<FSharpFunc<T, Unit>, Unit>>.Empty;

            if (msg.IsPreviewLoaded)
            {
                var previewLoaded = (Types.Msg.PreviewLoaded)msg;
                var preview = previewLoaded.Item1;
                var fileMetadata = previewLoaded.Item2;
                Console.WriteLine("Preview loaded: {0}", model.fileName);
                // Replaces the preview, gets the file type from the MIME type, takes the name from
                // metadata and clears loading, while keeping downloading and isNative.
                return Tuple.Create(new Types.Model(preview, WelsaRen.CoreTypes.mimeTypeToFileType(fileMetadata.MimeType), model.filePath,
                    fileMetadata.Name, fileMetadata.MimeType, false, model.downloading, model.isNative), none);
            }

            if (msg.IsNotFound)
            {
                // Shows a toast, then navigates to the root of the Files view (no segments) and
                // leaves the model as it is.
                Helper.uiDependencies.Toast.Invoke("Failed to load file");
                return Tuple.Create(model, Feliz.Router.Cmd.navigate<T>(
                    Urls.Global.parseBack(Urls.Global.Url.NewFiles(FSharpList<string>.Empty)),
                    FSharpList<Tuple<string, string>>.Empty));
            }

            if (msg.IsOpen)
            {
                Helper.coreClient.Model.Dependencies.OpenFile.Invoke(model.filePath);
                return Tuple.Create(model, none);
            }

            if (msg.IsBack)
            {
                return Tuple.Create(model, Feliz.Router.Cmd.navigateBack<T>());
            }

            // A second Download while downloading is already set does nothing, so the same file is
            // not queued twice; otherwise it is queued and downloading becomes true.
            if (msg.IsDownload)
            {
                if (model.downloading)
                {
                    return Tuple.Create(model, none);
                }

                Helper.uiDependencies.Toast.Invoke($"{model.fileName} added to downloads");
                Helper.downloadManager.Dispatch(Services.DownloadManager.Types.Msg.NewAddDownloadDefault(
                    Services.DownloadManager.Types.FileSource.NewPath(model.filePath), model.fileName));
                return Tuple.Create(new Types.Model(model.preview, model.fileType, model.filePath, model.fileName,
                    model.mimeType, model.loading, true, model.isNative), none);
            }

            // Messages not matched above leave the model unchanged and issue no command.
            return Tuple.Create(model, none);
        }
    }
}
