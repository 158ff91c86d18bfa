/*
 * Builds and updates the model of a file-listing page, one step per message, on an Elmish-style
 * pattern. Route segments and query parameters go into an initial Model, and an asynchronous first
 * query is scheduled. That query's result, filter text, dialog submission and share-dialog
 * messages each produce a new Model plus a list of commands. init first checks memoryCache by the
 * joined route and reuses a hit without querying. Filter text that does not start with "/" is sent
 * as a search through the one searchAgent mailbox shared by the class.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using Urls;
using static Pages.Files.Types;
using System;
using System.IO;
using System.Collections.Generic;

namespace Pages.Files;

public static partial class State
{
    /// <summary>
    /// Created once when the class is first used and shared by every search; its messages pair a
    /// string with a callback, and events and exceptions go to the core state's log functions.
    /// </summary>
    static FSharpMailboxProcessor<Tuple<string, FSharpFunc<Unit, Unit>>> searchAgent =
        SearchProcessor.searchProcessor(WelsaRen.CoreState.logEvent, WelsaRen.CoreState.logException);

    public static FSharpMailboxProcessor<Tuple<string, FSharpFunc<Unit, Unit>>> searchProcessor { get => searchAgent; }

    /// <summary>
    /// Returns true only when all of these hold: the path is neither "" nor "/", it does not start
    /// with "/" plus the device's public id, and no filter is set. For example, "/abc/docs" with
    /// device id "xyz" and no filter gives true; the same path with filter Some "x" gives false.
    /// </summary>
    internal static bool shouldShowLoad(Model model)
    {
        bool showLoad;
        if ((model.currentPath).Equals("") == false && (model.currentPath).Equals("/") == false)
        {
            var deviceStr = PrintfModule.PrintFormatToStringThen(new PrintfFormat<FSharpFunc<string, string>, Unit, string, string, string>("/%s")).Invoke(Helper.coreClient.Model.Id.PublicStr);
            showLoad = (model.currentPath.StartsWith(deviceStr) == false ? model.filter == null : false);
        }
        else
        {
            showLoad = false;
        }
        return showLoad;
    }

    /// <summary>
    /// Splits currentPath on '/' and drops empty pieces, so "/a//b/" becomes ["a"; "b"]. Query
    /// parameters are added in a fixed order and only for options that are set. Booleans are
    /// lowercased ("True" becomes "true") and read back by bool.Parse in generateInitialModel.
    /// </summary>
    internal static FSharpList<FSharpFunc<FSharpFunc<TMsg, Unit>, Unit>> modelToNav<TMsg>(Model model)
    {
        var segments = Urls.Global.parseBack(Urls.Global.Url.NewFiles(ListModule.OfArray(model.currentPath.Split('/', StringSplitOptions.RemoveEmptyEntries))));
        var queryParams = new List<Tuple<string, string>>();
        if (model.sortBy != null)
            queryParams.Add(new Tuple<string, string>("sortBy", model.sortBy.Value));
        if (model.isAsc != null)
            queryParams.Add(new Tuple<string, string>("isAsc", model.isAsc.Value.ToString().ToLower()));
        if (model.filter != null)
            queryParams.Add(new Tuple<string, string>("filter", model.filter.Value));
        if (model.showMore != null)
            queryParams.Add(new Tuple<string, string>("showMore", model.showMore.Value.ToString().ToLower()));
        return Feliz.Router.Cmd.navigate<TMsg>(segments, ListModule.OfSeq(queryParams));
    }

    /// <summary>
    /// Keyed by the route segments joined with '/' and no leading slash, the same key that init
    /// builds.
    /// </summary>
    internal static Dictionary<string, Model> memoryCache = new Dictionary<string, Model>();

    internal static Model saveModel(Model model)
    {
        return model;
    }

    /// <summary>
    /// A last segment starting with "?" is a query string and is dropped from the path. For
    /// example, ["a"; "b"; "?x=1"] gives "/a/b", while an empty list gives "/".
    /// </summary>
    internal static Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>> generateInitialModel(FSharpList<string> segments)
    {
        var reversed = ListModule.Reverse(segments);
        var pathSegments = reversed.IsEmpty
            ? FSharpList<string>.Empty
            : reversed.Head.StartsWith("?") ? ListModule.Reverse(reversed.Tail) : segments;
        var joinedPath = "/" + string.Join('/', pathSegments);
        // The bare root is replaced by "/" plus the DeviceId value held in storage.
        var path = string.Equals(joinedPath, "/") ? "/" + Helper.coreClient.Model.Dependencies.Storage.Get.Invoke("DeviceId") : joinedPath;

        var defaultSortBy = Global.getQueryParam("sortBy");
        // bool.Parse accepts only true/false, ignoring case; any other isAsc or showMore value
        // throws and stops initialisation.
        var defaultSortAsc = OptionModule.Map(FSharpFunc<string, bool>.FromConverter(bool.Parse), Global.getQueryParam("isAsc"));
        var defaultFilterText = Global.getQueryParam("filter");
        var defaultShowMore = OptionModule.Map(FSharpFunc<string, bool>.FromConverter(bool.Parse), Global.getQueryParam("showMore"));
        var entryStream = FSharp.Control.AsyncSeq.empty<Tuple<string, Shared.EntryMetadata>>();
        // The search bar starts open only when a non-empty filter parameter is present.
        var searchEnabled = string.Equals(OptionModule.DefaultValue("", Global.getQueryParam("filter")), "") == false;
        var startTime = DateTime.Now;
        // This first model exists only so shouldShowLoad can inspect it; model2 copies it with the
        // computed loading flag and hasAnotherPage false.
        var model = new Model(path, FSharpList<RowData>.Empty, false, null, SetModule.Empty<string>(), defaultSortBy, defaultSortAsc, defaultFilterText, defaultShowMore, false, entryStream, searchEnabled, startTime);
        var model2 = new Model(path, model.entries, shouldShowLoad(model), model.dialog, model.selection, model.sortBy, model.isAsc, model.filter, model.showMore, false, model.query, model.searchBarOpen, model.initialLoadOn);

        var errorMsg = Msg.NewShowErrorMessage("Something went wrong, please try again later");
        // Delay keeps queryInitialEntries from running until the command executes; fallbackOnError
        // pairs it with the error message to send instead of a result.
        var initialQuery = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Msg>>.FromConverter(_ => queryInitialEntries(path, model2)));
        var initialQueryCmd = FSharpAsync.FromContinuations(fallbackOnError(errorMsg, initialQuery));

        return new Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>(model2, Fabulous.Cmd.ofAsyncMsg(initialQueryCmd));
    }

    public static Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>> init(FSharpList<string> segments)
    {
        var routeStr = string.Join('/', segments);
        Model state;
        Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>> retVal;

        // A cache hit returns the stored model with no command, so no new listing query is issued.
        if (memoryCache.TryGetValue(routeStr, out state))
        {
            retVal = new Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>(state, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
        }
        else
        {
            retVal = generateInitialModel(segments);
        }
        return retVal;
    }

    /// <summary>
    /// Takes the stream and first batch from the InitialQuery message and logs a ListFiles event
    /// with the distinct entry paths and the time since initialLoadOn. It then stores the entries,
    /// clears loading and records whether a further page may exist.
    /// </summary>
    internal static Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>> onInitialQuery(Msg msg, Model model, Unit unitVar)
    {
        var initialQuery = (Msg.InitialQuery)msg;
        var entryStream = initialQuery.Item1;
        var entries = initialQuery.Item2;
        var paths = ListModule.Distinct(ListModule.Map(FSharpFunc<RowData, string>.FromConverter(row => row.path), entries));
        var pathsFSet = new FSharpSet<string>(paths);

        // Writes the batch size to standard output.
        PrintfModule.PrintFormatLineToTextWriter(Console.Out, new PrintfFormat<FSharpFunc<int, Unit>, TextWriter, Unit, Unit, int>("Initial Query Length: %i")).Invoke(entries.Length);

        var endTime = DateTime.Now;
        WelsaRen.CoreState.logEvent.Invoke(Shared.EventType.NewListFiles(pathsFSet, 0, WelsaRen.Config.getIdsFromPath(model.currentPath), endTime - model.initialLoadOn));

        // When the listing comes back empty for this fixed path, createDesktopFolder is started
        // without awaiting; its outcome does not change the model returned here.
        if (entries.Length == 0 && string.Equals(model.currentPath, "/8ddcca43-3362-48cb-b076-bdd604e05722"))
        {
            var mkDirCmd = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ => createDesktopFolder()));
            FSharpAsync.Start(mkDirCmd, null);
        }

        // hasAnotherPage is true only when exactly 100 entries came back: 100 gives true, 99 gives
        // false.
        var model2 = new Model(model.currentPath, entries, false, model.dialog, model.selection, model.sortBy, model.isAsc, model.filter, model.showMore, entries.Length == 100, entryStream, model.searchBarOpen, model.initialLoadOn);

        return new Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>(model2, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
    }

    /// <summary>
    /// Puts "(index)" before the last dot, or at the end when there is no dot. For example,
    /// ("report.txt", 2) gives "report(2).txt" and ("notes", 3) gives "notes(3)".
    /// </summary>
    internal static string renameFileIfDuplicate(string path, int index)
    {
        var index2 = path.LastIndexOf('.');
        return index2 > -1
            ? FSharpFunc<string, int>.InvokeFast(PrintfModule.PrintFormatToStringThen(new PrintfFormat<FSharpFunc<string, FSharpFunc<int, FSharpFunc<string, string>>>, Unit, string, string, Tuple<string, int, string>>("%s(%i)%s")), path.Substring(0, index2), index, path.Substring(index2))
            : FSharpFunc<string, int>.InvokeFast(PrintfModule.PrintFormatToStringThen(new PrintfFormat<FSharpFunc<string, FSharpFunc<int, string>>, Unit, string, string, Tuple<string, int>>("%s(%i)")), path, index);
    }

    /// <summary>
    /// For a new-file or new-folder dialog, the dialog is closed and loading is set before the
    /// create call runs. Any other dialog state returns the model unchanged with no commands.
    /// </summary>
    internal static Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>> submitDialog(Model model, Unit unitVar)
    {
        var dialog = model.dialog;
        if (dialog != null && dialog.Value is DialogType.NewFileDialog newFileDialog)
        {
            var name = newFileDialog.Item;
            var model2 = new Model(model.currentPath, model.entries, true, null, model.selection, model.sortBy, model.isAsc, model.filter, model.showMore, model.hasAnotherPage, model.query, model.searchBarOpen, model.initialLoadOn);
            var errorMsg = Msg.NewShowErrorMessage("Something went wrong, please try again later");
            // The create call receives the model as it was before the dialog was cleared.
            var fileQuery = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Msg>>.FromConverter(_ => createFile(model, name)));
            var fileCmd = FSharpAsync.FromContinuations(fallbackOnError(errorMsg, fileQuery));

            return new Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>(model2, Fabulous.Cmd.ofAsyncMsg(fileCmd));
        }
        else if (dialog != null && dialog.Value is DialogType.NewFolderDialog newFolderDialog)
        {
            var name = newFolderDialog.Item;
            var model2 = new Model(model.currentPath, model.entries, true, null, model.selection, model.sortBy, model.isAsc, model.filter, model.showMore, model.hasAnotherPage, model.query, model.searchBarOpen, model.initialLoadOn);
            var errorMsg = Msg.NewShowErrorMessage("Something went wrong, please try again later");
            var folderQuery = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Msg>>.FromConverter(_ => createFolder(model, name)));
            var fileCmd = FSharpAsync.FromContinuations(fallbackOnError(errorMsg, folderQuery));

            return new Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>(model2, Fabulous.Cmd.ofAsyncMsg(fileCmd));
        }

        return new Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>(model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
    }

    /// <summary>
    /// Text starting with "/" is treated as a command and never triggers a search. Two exact values
    /// switch the DevSettings storage flag and show a toast; any text is still stored as the
    /// filter.
    /// </summary>
    internal static Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>> onFilter(Msg msg, Model model, Unit unitVar)
    {
        var item = ((Msg.Filter)msg).Item;
        if (item.StartsWith("/"))
        {
            if (string.Equals(item, "/EnableDevSettings"))
            {
                // Stored as bool.ToString(), so the value written is "True" or "False".
                FSharpFunc<string, string>.InvokeFast(Helper.coreClient.Model.Dependencies.Storage.Set, "DevSettings", true.ToString());
                Helper.uiDependencies.Toast.Invoke("Dev Settings Enabled");
            }
            else if (string.Equals(item, "/DisableDevSettings"))
            {
                FSharpFunc<string, string>.InvokeFast(Helper.coreClient.Model.Dependencies.Storage.Set, "DevSettings", false.ToString());
                Helper.uiDependencies.Toast.Invoke("Dev Settings Disabled");
            }

            return new Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>(new Model(model.currentPath, model.entries, model.loading, model.dialog, model.selection, model.sortBy, model.isAsc, FSharpOption<string>.Some(item), model.showMore, model.hasAnotherPage, model.query, model.searchBarOpen, model.initialLoadOn), FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
        }

        // Any other text becomes the filter and issues a search through the shared processor,
        // using the current path and sort settings.
        return new Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>(new Model(model.currentPath, model.entries, model.loading, model.dialog, model.selection, model.sortBy, model.isAsc, FSharpOption<string>.Some(item), model.showMore, model.hasAnotherPage, model.query, model.searchBarOpen, model.initialLoadOn), ListModule.OfSeq(new FSharpFunc<FSharpFunc<Msg, Unit>, Unit>[] { Global.Cmds.doSearchPrincipal(searchProcessor, item, model.currentPath, model.sortBy, model.isAsc, WelsaRen.CoreState.logEvent, WelsaRen.CoreState.logException) }));
    }

    /// <summary>
    /// Passes the message to the share widget only while a share dialog is open; otherwise the
    /// message is ignored.
    /// </summary>
    internal static Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>> onShareMsg(Msg msg, Model model, Unit unitVar)
    {
        var msg_ = ((Msg.ShareMsg)msg).Item;
        var _match_after6 = model.dialog;

        if (_match_after6 != null && _match_after6.Value is DialogType.ShareDialog shareDialog)
        {
            var patternInput_before = Widgets.Share.State.update(msg_, shareDialog.Item);
            var model_2 = patternInput_before.Item1;
            var intent = patternInput_before.Item3;
            var cmds_2 = patternInput_before.Item2;
            // When the widget returns an intent, the dialog closes and the widget's commands are
            // dropped.
            if (intent != null)
                return new Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>(new Model(model.currentPath, model.entries, model.loading, null, model.selection, model.sortBy, model.isAsc, model.filter, model.showMore, model.hasAnotherPage, model.query, model.searchBarOpen, model.initialLoadOn), FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);

            // Otherwise the updated widget model goes back into the dialog, and its commands are
            // mapped through NewShareMsg so their results return here.
            var copiedModel = new Model(model.currentPath, model.entries, model.loading, FSharpOption<DialogType>.Some(DialogType.NewShareDialog(model_2)), model.selection, model.sortBy, model.isAsc, model.filter, model.showMore, model.hasAnotherPage, model.query, model.searchBarOpen, model.initialLoadOn);
            return new Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>(copiedModel, Fabulous.Cmd.map(FSharpFunc<Widgets.Share.Types.Msg, Msg>.FromConverter(Msg.NewShareMsg), cmds_2));
        }

        return new Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>(model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>.Empty);
    }
}
