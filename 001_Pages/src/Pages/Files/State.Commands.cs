using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Pages.Files.Types;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace Pages.Files
{
    using Continuations = Tuple<FSharpFunc<Types.Msg, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>;

    public static partial class State
    {
        private static WelsaRen.Dependencies.IFileSystem fileSystem => Helper.coreClient.Model.VFS;

        /// <summary>
        /// Runs work and reports its message; when it throws, reports errorMsg instead.
        /// </summary>
        internal static FSharpFunc<Continuations, Unit> fallbackOnError(Msg errorMsg, FSharpAsync<Msg> work) =>
            FSharpFunc<Continuations, Unit>.FromConverter(continuations =>
            {
                FSharpAsync.StartWithContinuations(work, continuations.Item1,
                    FSharpFunc<Exception, Unit>.FromConverter(_ => continuations.Item1.Invoke(errorMsg)), continuations.Item3, null);
                return null;
            });

        /// <summary>
        /// One grid row for an entry of the file system at folder path; listings give the entry's
        /// full path, a bare name is taken as one in folder.
        /// </summary>
        internal static RowData toRowData(string folder, string name, Shared.EntryMetadata metadata)
        {
            string path = name.StartsWith("/") ? name : folder.TrimEnd('/') + "/" + name;
            name = WelsaRen.Config.nameFromPath(path);
            string color = Helper.currentTheme.Icon.ToHex(true);
            if (metadata is Shared.EntryMetadata.File file)
                return new RowData(Shared.Icon.NewFileIcon(file.Item.MimeType), color, path, name, false, file.Item.Size, file.Item.LastModified, 1.0,
                    WelsaRen.CoreTypes.mimeTypeToFileType(file.Item.MimeType), file.Item.MimeType);
            return new RowData(Shared.Icon.Folder, color, path, name, true, 0L, DateTime.MinValue, 1.0, WelsaRen.CoreTypes.mimeTypeToFileType(""), "");
        }

        /// <summary>
        /// The first page (100 entries) of the folder with the model's sort and filter; the rest of
        /// the listing stays in the query for the next pages.
        /// </summary>
        internal static FSharpAsync<Msg> queryInitialEntries(string path, Model model)
        {
            var entries = fileSystem.EnumerateEntries(path, model.sortBy, model.isAsc, model.filter, null, null);
            return DefaultAsyncBuilder.Bind(FSharp.Control.AsyncSeq.toListAsync(FSharp.Control.AsyncSeq.take(100, entries)),
                FSharpFunc<FSharpList<Tuple<string, Shared.EntryMetadata>>, FSharpAsync<Msg>>.FromConverter(first =>
                    DefaultAsyncBuilder.Return(Msg.NewInitialQuery(FSharp.Control.AsyncSeq.skip(100, entries),
                        ListModule.Map(FSharpFunc<Tuple<string, Shared.EntryMetadata>, RowData>.FromConverter(entry => toRowData(path, entry.Item1, entry.Item2)), first)))));
        }

        /// <summary>
        /// The first free path for name in folder: name itself, else name(1), name(2)...
        /// </summary>
        private static FSharpAsync<string> freePath(string folder, string name, int index, Func<string, FSharpAsync<bool>> exists)
        {
            string path = folder.TrimEnd('/') + "/" + (index == 0 ? name : renameFileIfDuplicate(name, index));
            return DefaultAsyncBuilder.Bind(exists(path), FSharpFunc<bool, FSharpAsync<string>>.FromConverter(taken =>
                taken ? freePath(folder, name, index + 1, exists) : DefaultAsyncBuilder.Return(path)));
        }

        private static FSharpAsync<Msg> create(Model model, string name, Func<string, FSharpAsync<Unit>> create, Func<string, FSharpAsync<bool>> exists) =>
            DefaultAsyncBuilder.Bind(freePath(model.currentPath, name, 0, exists), FSharpFunc<string, FSharpAsync<Msg>>.FromConverter(path =>
                DefaultAsyncBuilder.Bind(create(path), FSharpFunc<Unit, FSharpAsync<Msg>>.FromConverter(_ => DefaultAsyncBuilder.Return(Msg.NewRefreshData(true))))));

        /// <summary>Creates an empty file in the current folder, then refreshes the listing.</summary>
        internal static FSharpAsync<Msg> createFile(Model model, string name) =>
            create(model, name, fileSystem.CreateFile, path => DefaultAsyncBuilder.Bind(fileSystem.FileExists(path),
                FSharpFunc<bool, FSharpAsync<bool>>.FromConverter(file => file ? DefaultAsyncBuilder.Return(true) : fileSystem.DirectoryExists(path))));

        /// <summary>Creates a folder in the current folder, then refreshes the listing.</summary>
        internal static FSharpAsync<Msg> createFolder(Model model, string name) =>
            create(model, name, fileSystem.CreateDirectory, path => DefaultAsyncBuilder.Bind(fileSystem.FileExists(path),
                FSharpFunc<bool, FSharpAsync<bool>>.FromConverter(file => file ? DefaultAsyncBuilder.Return(true) : fileSystem.DirectoryExists(path))));

        /// <summary>The Desktop folder of the device folder whose first listing came back empty.</summary>
        internal static FSharpAsync<Unit> createDesktopFolder() =>
            fileSystem.CreateDirectory("/8ddcca43-3362-48cb-b076-bdd604e05722/Desktop");
    }

    /// <summary>
    /// The search agent: it takes (query, job) pairs and runs only the newest job waiting, so a
    /// search typed over an older one replaces it; a failing job is logged.
    /// </summary>
    public static class SearchProcessor
    {
        public static FSharpMailboxProcessor<Tuple<string, FSharpFunc<Unit, Unit>>> searchProcessor(FSharpFunc<Shared.EventType, Unit> logEvent, FSharpFunc<Exception, Unit> logException) =>
            FSharpMailboxProcessor<Tuple<string, FSharpFunc<Unit, Unit>>>.Start(
                FSharpFunc<FSharpMailboxProcessor<Tuple<string, FSharpFunc<Unit, Unit>>>, FSharpAsync<Unit>>.FromConverter(inbox => loop(inbox, logException)), null);

        private static FSharpAsync<Unit> loop(FSharpMailboxProcessor<Tuple<string, FSharpFunc<Unit, Unit>>> inbox, FSharpFunc<Exception, Unit> logException) =>
            DefaultAsyncBuilder.Bind(inbox.Receive(null), FSharpFunc<Tuple<string, FSharpFunc<Unit, Unit>>, FSharpAsync<Unit>>.FromConverter(job =>
            {
                while (inbox.CurrentQueueLength > 0)
                    job = FSharpAsync.RunSynchronously(inbox.Receive(null), null, null);
                try { job.Item2.Invoke(null); }
                catch (Exception exn) { logException.Invoke(exn); }
                return loop(inbox, logException);
            }));
    }
}
