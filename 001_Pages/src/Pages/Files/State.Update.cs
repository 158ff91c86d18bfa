/*
 * Handles each page message by returning a new Model and a Fabulous command. Every model change
 * goes through copy, which builds a fresh Model and edits only that copy. Work that touches the
 * file system runs inside command, so a thrown exception turns into the general error message
 * instead of escaping update. Actions that change files end with RefreshData(true): this turns the
 * spinner on and lists the folder again from its first page through queryInitialEntries. Paging
 * keeps model.query and model.entries in step, 100 rows at a time, between the LoadNextPage branch
 * and the NewData case.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Pages.Files.Types;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace Pages.Files
{
    using Cmd = FSharpList<FSharpFunc<FSharpFunc<Types.Msg, Unit>, Unit>>;

    public static partial class State
    {
        /// <summary>
        /// The message that command reports when its work throws; the ShowErrorMessage case shows
        /// it as a toast and turns off the spinner.
        /// </summary>
        private static readonly Msg somethingWentWrong = Msg.NewShowErrorMessage("Something went wrong, please try again later");

        /// <summary>A copy of the model with the given change made to the copy.</summary>
        private static Model copy(Model model, Action<Model> change)
        {
            // Each field is passed to a fresh Model, so change edits only the copy. The incoming
            // model stays as it was, and the case lambdas depend on that when they read
            // model.entries, model.selection or model.query to build the new value.
            var next = new Model(model.currentPath, model.entries, model.loading, model.dialog, model.selection, model.sortBy, model.isAsc, model.filter, model.showMore, model.hasAnotherPage, model.query, model.searchBarOpen, model.initialLoadOn);
            change(next);
            return next;
        }

        private static Tuple<Model, Cmd> result(Model model, Cmd cmd) => Tuple.Create(model, cmd);

        /// <summary>
        /// StartAsTask starts the async at once, so each await in the commands below runs its step
        /// eagerly and in order.
        /// </summary>
        private static Task<T> task<T>(FSharpAsync<T> work) => FSharpAsync.StartAsTask(work, null, null);

        /// <summary>Runs work when the command runs; its message, or the error message when it throws.</summary>
        private static Cmd command(Func<Task<Msg>> work) =>
            Fabulous.Cmd.ofAsyncMsg(FSharpAsync.FromContinuations(fallbackOnError(somethingWentWrong,
                DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Msg>>.FromConverter(_ => FSharpAsync.AwaitTask(work()))))));

        /// <summary>The first free path for name in folder, as createFile and createFolder pick it.</summary>
        private static Task<string> freePathOf(string folder, string name) =>
            task(freePath(folder, name, 0, path => DefaultAsyncBuilder.Bind(fileSystem.FileExists(path),
                FSharpFunc<bool, FSharpAsync<bool>>.FromConverter(file => file ? DefaultAsyncBuilder.Return(true) : fileSystem.DirectoryExists(path)))));

        /// <summary>Copies source into a new file at path and closes both streams.</summary>
        private static async Task copyInto(string path, WelsaRen.Streams.IStream source)
        {
            // The using block disposes source even when creating, opening or copying throws.
            using (source)
            {
                // The file is created first so that OpenFile on the next line has something to
                // open; callers pass a path from freePathOf, so nothing is overwritten.
                await task(fileSystem.CreateFile(path));
                var destination = await task(fileSystem.OpenFile(path));
                await task(source.CopyToAsync(destination, null, null, null, null, FSharpOption<bool>.Some(true)));
            }
        }

        /// <summary>Moves a file or folder (with all it holds) to path through the file system: copy, then delete.</summary>
        private static async Task move(string from, string to, bool isFolder)
        {
            // For a file, DeleteFile runs only after the copy has finished. If the copy throws,
            // the exception leaves the method first and the source stays in place.
            if (!isFolder)
            {
                await copyInto(to, await task(fileSystem.OpenFile(from)));
                await task(fileSystem.DeleteFile(from));
                return;
            }
            // For a folder, the target is created, every child is moved into it, and the emptied
            // source is deleted last. Example: moving /d/old to /d/new with child /d/old/x.txt
            // moves that child to /d/new/x.txt.
            await task(fileSystem.CreateDirectory(to));
            // The whole listing, unsorted and unfiltered, is read before any child moves, so the
            // deletes done while moving don't change the list being walked.
            var children = await task(FSharp.Control.AsyncSeq.toListAsync(fileSystem.EnumerateEntries(from, null, null, null, null, null)));
            foreach (var child in children)
                await move(child.Item1, to.TrimEnd('/') + "/" + WelsaRen.Config.nameFromPath(child.Item1), child.Item2.IsFolder);
            await task(fileSystem.DeleteDirectory(from));
        }

        /// <summary>The folder listed again from its first page.</summary>
        private static Cmd requery(Model model) => command(() => task(queryInitialEntries(model.currentPath, model)));

        /// <summary>
        /// Empty pieces are dropped: "/a//b/" gives ["a"; "b"], and "/" gives an empty list.
        /// </summary>
        private static FSharpList<string> segmentsOf(string path) => ListModule.OfArray(path.Split('/', StringSplitOptions.RemoveEmptyEntries));

        /// <summary>
        /// The page's update: listing and paging, opening rows, dialogs, changes through the VFS
        /// (create, upload, rename, delete), selection, sort, filter/search and the share dialog.
        /// </summary>
        public static Tuple<Model, Cmd> update(Msg msg, Model model)
        {
            var none = Cmd.Empty;
            switch (msg)
            {
                // Answers to queryInitialEntries are handled in onInitialQuery.
                case Msg.InitialQuery:
                    return onInitialQuery(msg, model, null);
                case Msg.NewData newData:
                    // The next page: it goes after the rows shown and the query moves past it.
                    return result(copy(model, m =>
                    {
                        m.entries = ListModule.Append(model.entries, newData.Item);
                        // NewData answers the LoadNextPage branch, which took 100 entries from
                        // model.query. Skipping 100 here moves the query to the start of the next
                        // page.
                        m.query = FSharp.Control.AsyncSeq.skip(100, model.query);
                        // A short page ends paging. 37 rows set the flag to false, so "Show more"
                        // is disabled. A listing of exactly 200 entries fetches one more, empty
                        // page before the flag turns false.
                        m.hasAnotherPage = newData.Item.Length == 100;
                        m.loading = false;
                    }), none);
                case Msg.Open open:
                    // Folders go to a Files url and files to a Preview url. For example,
                    // "/docs/a.txt" becomes Preview ["docs"; "a.txt"]. The model stays the same
                    // here.
                    var url = open.Item.isFolder ? Urls.Global.Url.NewFiles(segmentsOf(open.Item.path)) : Urls.Global.Url.NewPreview(segmentsOf(open.Item.path));
                    return result(model, Feliz.Router.Cmd.navigate<Msg>(Urls.Global.parseBack(url), FSharpList<Tuple<string, string>>.Empty));
                case Msg.RefreshData refresh:
                {
                    // refresh.Item only decides whether the spinner shows. The listing is queried
                    // with next, so it uses the current sort and filter.
                    var next = copy(model, m => m.loading = refresh.Item);
                    return result(next, requery(next));
                }
                // Only an AddDialog that carries an action matches here. Every other dialog value,
                // including None, goes to the next case and is stored as it is.
                case Msg.Dialog dialog when dialog.Item != null && dialog.Item.Value is DialogType.AddDialog add && add.item != null:
                    // An add action: the name dialogs open empty; Upload asks for files and copies them in.
                    switch (add.item.Value)
                    {
                        case NEW_FOLDER_ACTION:
                            return result(copy(model, m => m.dialog = FSharpOption<DialogType>.Some(DialogType.NewNewFolderDialog(""))), none);
                        case NEW_FILE_ACTION:
                            return result(copy(model, m => m.dialog = FSharpOption<DialogType>.Some(DialogType.NewNewFileDialog(""))), none);
                        case UPLOAD_FILES_ACTION:
                            // The bar closes right away. The file picker runs inside the command,
                            // and an empty pick returns NoOp, so nothing is reloaded.
                            return result(copy(model, m => m.dialog = null), command(async () =>
                            {
                                var files = await task(Helper.uiDependencies.PickFilesAsync.Invoke(null));
                                return files.IsEmpty ? Msg.NoOp : Msg.NewUploadFiles(files);
                            }));
                    }
                    // An action text that none of the three constants matches leaves the model
                    // unchanged.
                    return result(model, none);
                case Msg.Dialog dialog:
                    return result(copy(model, m => m.dialog = dialog.Item), none);
                case Msg.UploadFiles upload:
                    // Files are copied one at a time. Each free path is looked up after the
                    // earlier copies exist, so two picked files with the same name get distinct,
                    // numbered paths.
                    return result(copy(model, m => m.loading = true), command(async () =>
                    {
                        foreach (var file in upload.Item)
                            await copyInto(await freePathOf(model.currentPath, file.Item1), file.Item2);
                        return Msg.NewRefreshData(true);
                    }));
                case Msg.Update rename:
                    // The new name goes in the same folder; a name that is taken is numbered as
                    // New File and New Folder do.
                    return result(copy(model, m => m.loading = true), command(async () =>
                    {
                        // Renaming to the current name also counts as taken, because the old path
                        // still exists. /d/a.txt renamed to "a.txt" gets the first numbered name.
                        var to = await freePathOf(WelsaRen.Config.getParent(rename.oldData.path), rename.newData.name);
                        // move copies and then deletes, so renaming a folder copies everything it
                        // contains.
                        await move(rename.oldData.path, to, rename.oldData.isFolder);
                        return Msg.NewRefreshData(true);
                    }));
                case Msg.SelectionChanged selectionChanged:
                    return result(copy(model, m => m.selection = selectionChanged.Item), none);
                case Msg.Select select:
                    // Set semantics apply: adding a path already selected, or removing one not
                    // selected, leaves the set as it was.
                    return result(copy(model, m => m.selection = model.selection.Add(select.Item)), none);
                case Msg.DeSelect deSelect:
                    return result(copy(model, m => m.selection = model.selection.Remove(deSelect.Item)), none);
                case Msg.SortBy sortBy:
                {
                    var next = copy(model, m =>
                    {
                        // No requery starts in this case; the only command is the one modelToNav
                        // builds from the updated model.
                        m.sortBy = FSharpOption<string>.Some(sortBy.Item1);
                        m.isAsc = FSharpOption<bool>.Some(sortBy.Item2);
                        m.dialog = null;
                    });
                    return result(next, modelToNav<Msg>(next));
                }
                case Msg.Filter:
                    return onFilter(msg, model, null);
                case Msg.SubmitFilter submitFilter:
                {
                    // Empty text clears the filter to None instead of storing "".
                    var next = copy(model, m => m.filter = string.IsNullOrEmpty(submitFilter.Item) ? null : FSharpOption<string>.Some(submitFilter.Item));
                    return result(next, modelToNav<Msg>(next));
                }
                case Msg.Share share:
                {
                    var row = share.Item;
                    // Metadata is rebuilt from the row's own fields, so the share widget gets the
                    // same shape a listing gives.
                    var metadata = row.isFolder ? Shared.EntryMetadata.Folder
                        : Shared.EntryMetadata.NewFile(new Shared.FileMetaData(row.name, row.size, row.mimeType, row.dateModified));
                    var (shareModel, shareCmd) = Widgets.Share.State.init(row.name, row.path, metadata);
                    // Share commands are wrapped in ShareMsg, so their answers come back through
                    // onShareMsg.
                    return result(copy(model, m => m.dialog = FSharpOption<DialogType>.Some(DialogType.NewShareDialog(shareModel))),
                        Fabulous.Cmd.map(FSharpFunc<Widgets.Share.Types.Msg, Msg>.FromConverter(Msg.NewShareMsg), shareCmd));
                }
                case Msg.ShareMsg:
                    return onShareMsg(msg, model, null);
                case Msg.GoToTab:
                    // Tabs belong to the phone layout; on the desktop the sidebar changes the folder.
                    return result(model, none);
                case Msg.ShowErrorMessage error:
                    // The toast is shown synchronously inside update. Loading is cleared so that a
                    // failed command doesn't leave the spinner running.
                    Helper.uiDependencies.Toast.Invoke(error.Item);
                    return result(copy(model, m => m.loading = false), none);
            }
            // The remaining cases are matched by union tag number, so these numbers follow the
            // order of the Msg cases.
            switch (msg.Tag)
            {
                case 1:
                {
                    // LoadNextPage: one page at a time; the flag drops repeats until it arrives.
                    if (!model.hasAnotherPage)
                        return result(model, none);
                    // The query is captured now. NewData advances model.query by the same 100
                    // entries when the page arrives.
                    var query = model.query;
                    return result(copy(model, m => m.hasAnotherPage = false), command(async () =>
                    {
                        var page = await task(FSharp.Control.AsyncSeq.toListAsync(FSharp.Control.AsyncSeq.take(100, query)));
                        // Rows are built against the folder that is current when the request is
                        // made.
                        return Msg.NewNewData(ListModule.Map(FSharpFunc<Tuple<string, Shared.EntryMetadata>, RowData>.FromConverter(entry => toRowData(model.currentPath, entry.Item1, entry.Item2)), page));
                    }));
                }
                case 6:
                    return submitDialog(model, null);
                case 9:
                {
                    // DeleteSelection: files and folders of the selection, then the listing again.
                    var rows = model.entries.Where(row => model.selection.Contains(row.path)).ToArray();
                    // Only rows that are loaded and selected are deleted. The deletes run one by
                    // one, and a failure stops the rest and ends in the error message with no
                    // refresh.
                    return result(copy(model, m =>
                    {
                        m.dialog = null;
                        m.loading = true;
                        m.selection = SetModule.Empty<string>();
                    }), command(async () =>
                    {
                        foreach (var row in rows)
                            await task(row.isFolder ? fileSystem.DeleteDirectory(row.path) : fileSystem.DeleteFile(row.path));
                        return Msg.NewRefreshData(true);
                    }));
                }
                // A showMore of None counts as false, so the first toggle sets Some(true).
                case 16:
                    // ShowMore
                    return result(copy(model, m => m.showMore = FSharpOption<bool>.Some(!OptionModule.DefaultValue(false, model.showMore))), none);
                case 20:
                    // ToggleSearchBar
                    return result(copy(model, m => m.searchBarOpen = !model.searchBarOpen), none);
                default:
                    // NoOp and DownloadManagerChanged change nothing; the view is drawn again.
                    return result(model, none);
            }
        }
    }
}
