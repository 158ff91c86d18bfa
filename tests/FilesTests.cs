/*
 * Drives the Files page's init and update functions against a temporary folder. That folder is a
 * drive of a test core whose device id is a random GUID, so the folder appears at "/<device
 * id>/<folder name>". The helpers run each returned command with a dispatch that records messages,
 * wait for the first message, and feed it back into update. This lets a test follow a full round
 * trip such as submit, refresh and relist. The constructor replaces the shared Helper and router
 * globals, so the class sits in the "Shell" collection and xunit runs it one at a time with the
 * other classes there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Pages.Files;
using Xunit;
using static Pages.Files.Types;
using Cmd = Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Pages.Files.Types.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>;

/// <summary>The Files page's update on a temporary folder mounted in This Device, as the app mounts a shared folder.</summary>
[Collection("Shell")]
public sealed class FilesTests : IDisposable
{
    readonly string folder = Directory.CreateTempSubdirectory("files-").FullName;
    /// <summary>
    /// This is a slash plus a GUID. The constructor's Substring(1) drops the slash to make the
    /// DeviceId setting, and FolderPath puts the slash back in front of the folder's name.
    /// </summary>
    readonly string devicePath = "/" + Guid.NewGuid();
    readonly List<string> toasts = new List<string>();
    readonly TestCore core;

    public FilesTests()
    {
        // DrivePaths is a JSON array string that holds this one folder path.
        core = new TestCore(new Dictionary<string, string> { ["DeviceId"] = devicePath.Substring(1), ["DrivePaths"] = "[\"" + folder + "\"]" });
        Helper.coreClient = core.Client;
        // Only the toast service is supplied, and it appends each text to the toasts list, which
        // the tests then assert on.
        Helper.uiDependencies = new UIDependencies.Dependencies(null, null, null, null, FuncConvert.FromAction<string>(toasts.Add), null, null, null, null, null,
            FSharpList<string>.Empty, null, null, Tuple.Create(-1024.0, -700.0));
        // Resets the router's recorded history and makes its change handler do nothing, so every
        // test starts from an empty history.
        Feliz.Router.urlHistory = FSharpList<Tuple<FSharpList<string>, FSharpList<Tuple<string, string>>>>.Empty;
        Feliz.Router.urlChanged = FuncConvert.FromAction<FSharpList<string>>(_ => { });
    }

    public void Dispose() => Directory.Delete(folder, true);

    string FolderPath => devicePath + "/" + Path.GetFileName(folder);

    /// <summary>Runs the commands and waits for the first message they send.</summary>
    static Msg Next(Cmd cmd)
    {
        // Dispatch may run on another thread, so sent is locked both when it is written and when
        // it is counted. Only the first message is returned, and any later ones are ignored.
        var sent = new List<Msg>();
        foreach (var sub in cmd)
            sub.Invoke(FuncConvert.FromAction<Msg>(msg => { lock (sent) sent.Add(msg); }));
        TestCore.WaitFor(() => { lock (sent) return sent.Count > 0; });
        return sent[0];
    }

    static Model Update(Msg msg, Model model) => State.update(msg, model).Item1;

    /// <summary>The page opened at path with its first listing in.</summary>
    static Model Open(string path)
    {
        // The path is split into segments with empty entries dropped, so "/abc/files-x" becomes
        // ["abc", "files-x"], the route form that init takes. Init's command must then answer
        // InitialQuery, and updating with that message fills in the first listing.
        var (model, cmd) = State.init(ListModule.OfArray(path.Split('/', StringSplitOptions.RemoveEmptyEntries)));
        return Update(Assert.IsType<Msg.InitialQuery>(Next(cmd)), model);
    }

    /// <summary>Sends msg and the message its command gives back (a refresh lists again).</summary>
    static Model Through(Msg msg, Model model)
    {
        // Expects the first answer to be RefreshData. It then runs the refresh's own command and
        // applies that reply, so the returned model holds the entries as listed again.
        var (next, cmd) = State.update(msg, model);
        var answer = Next(cmd);
        Assert.IsType<Msg.RefreshData>(answer);
        var (refreshed, requery) = State.update(answer, next);
        return Update(Next(requery), refreshed);
    }

    static string[] Names(Model model) => model.entries.Select(row => row.name).ToArray();

    [Fact]
    public void ListsCreatesRenamesAndDeletesThroughTheVfs()
    {
        File.WriteAllText(Path.Combine(folder, "a.txt"), "hello");
        Directory.CreateDirectory(Path.Combine(folder, "b"));

        // Rows come in name order with folders mixed in. a.txt has size 5 from "hello" and the
        // MIME type "text/plain".
        var model = Open(FolderPath);
        Assert.Equal(new[] { "a.txt", "b" }, Names(model));
        var a = model.entries.Head;
        Assert.Equal((FolderPath + "/a.txt", false, 5L, "text/plain"), (a.path, a.isFolder, a.size, a.mimeType));
        Assert.True(model.entries.Tail.Head.isFolder);
        Assert.False(model.hasAnotherPage);

        // The name dialogs open from the add actions; a taken name is numbered.
        model = Update(Msg.NewDialog(FSharpOption<DialogType>.Some(DialogType.NewAddDialog(FSharpOption<string>.Some(NEW_FOLDER_ACTION)))), model);
        // Picking the new-folder add action opens the new-folder dialog with an empty name.
        Assert.Equal(DialogType.NewNewFolderDialog(""), model.dialog.Value);
        model = Update(Msg.NewDialog(FSharpOption<DialogType>.Some(DialogType.NewNewFolderDialog("b"))), model);
        // Submitting "b" while a folder b already exists creates "b(1)" on disk, and the dialog is
        // closed once the refresh is done.
        model = Through(Msg.SubmitDialog, model);
        Assert.Null(model.dialog);
        Assert.True(Directory.Exists(Path.Combine(folder, "b(1)")));
        // Files follow the same rule: "a.txt" is taken, so the new file is named "a(1).txt", and
        // the expected order lists it before "a.txt".
        model = Update(Msg.NewDialog(FSharpOption<DialogType>.Some(DialogType.NewNewFileDialog("a.txt"))), model);
        model = Through(Msg.SubmitDialog, model);
        Assert.Equal(new[] { "a(1).txt", "a.txt", "b", "b(1)" }, Names(model));

        // Rename in place moves the file; its content goes along.
        var renamed = model.entries.First(row => row.name == "a.txt");
        // The new row copies every field except the name, so the only change is the rename. The
        // file moves on disk and keeps its content.
        model = Through(Msg.NewUpdate(renamed, new RowData(renamed.icon, renamed.color, renamed.path, "c.txt", false, renamed.size, renamed.dateModified, 1.0, renamed.type, renamed.mimeType)), model);
        Assert.Equal("hello", File.ReadAllText(Path.Combine(folder, "c.txt")));
        Assert.Equal(new[] { "a(1).txt", "b", "b(1)", "c.txt" }, Names(model));

        // Delete takes the selection, folders included.
        model = Update(Msg.NewSelectionChanged(new FSharpSet<string>(new[] { FolderPath + "/c.txt", FolderPath + "/b" })), model);
        // Both the file and folder b are deleted, and the selection is empty afterwards.
        model = Through(Msg.DeleteSelection, model);
        Assert.Equal(new[] { "a(1).txt", "b(1)" }, Names(model));
        Assert.False(File.Exists(Path.Combine(folder, "c.txt")));
        Assert.Empty(model.selection);
    }

    [Fact]
    public void ListsAHundredRowsAndTheNextPageOnDemand()
    {
        // Writes 150 empty files named f000 to f149; the zero padding makes name order match
        // numeric order.
        for (var index = 0; index < 150; index++)
            File.WriteAllText(Path.Combine(folder, $"f{index:000}.txt"), "");

        var model = Open(FolderPath);
        // The first listing stops at 100 rows and flags that another page exists.
        Assert.Equal(100, model.entries.Length);
        Assert.True(model.hasAnotherPage);

        // LoadNextPage clears hasAnotherPage at once. A second LoadNextPage while the page is
        // loading therefore gets no command and cannot fetch the page twice.
        var (waiting, cmd) = State.update(Msg.LoadNextPage, model);
        Assert.False(waiting.hasAnotherPage);
        Assert.Empty(State.update(Msg.LoadNextPage, waiting).Item2);
        // Applying the reply adds the remaining 50 rows, so all 150 appear in order with no
        // further page.
        model = Update(Next(cmd), waiting);
        Assert.Equal(Enumerable.Range(0, 150).Select(index => $"f{index:000}.txt"), Names(model));
        Assert.False(model.hasAnotherPage);
    }

    [Fact]
    public void SortsByAColumnBothWays()
    {
        File.WriteAllText(Path.Combine(folder, "small.txt"), "1");
        File.WriteAllText(Path.Combine(folder, "large.txt"), "123456");
        File.WriteAllText(Path.Combine(folder, "middle.txt"), "123");

        // SortBy("Size", false) marks the column "▼" and returns a command that writes sortBy into
        // the URL. Running that command with a dispatch that does nothing is enough to record it.
        // Reopening the page then picks up the sort and lists the largest file first: 6, then 3,
        // then 1 bytes.
        var (sorted, navigate) = State.update(Msg.NewSortBy("Size", false), Open(FolderPath));
        foreach (var sub in navigate)
            sub.Invoke(FuncConvert.FromAction<Msg>(_ => { }));
        Assert.Equal("Size", Urls.Global.getQueryParam("sortBy").Value);
        Assert.Equal("Size ▼", Pages.Files.View.columnHeader(sorted, "Size"));
        Assert.Equal(new[] { "large.txt", "middle.txt", "small.txt" }, Names(Open(FolderPath)));

        // Sorting ascending turns the order around, so the smallest file comes first.
        foreach (var sub in State.update(Msg.NewSortBy("Size", true), sorted).Item2)
            sub.Invoke(FuncConvert.FromAction<Msg>(_ => { }));
        Assert.Equal(new[] { "small.txt", "middle.txt", "large.txt" }, Names(Open(FolderPath)));
    }

    [Fact]
    public void DuplicateNamesGetTheirNumberBeforeTheExtension()
    {
        // The number goes before the last extension only, so "a.b.tar" with 3 becomes
        // "a.b(3).tar". A name with no dot gets the number at its end.
        Assert.Equal("a(2).txt", State.renameFileIfDuplicate("a.txt", 2));
        Assert.Equal("a(1)", State.renameFileIfDuplicate("a", 1));
        Assert.Equal("a.b(3).tar", State.renameFileIfDuplicate("a.b.tar", 3));
    }

    [Fact]
    public void AMissingPathEndsInTheErrorMessage()
    {
        // A path below the folder that does not exist makes init's command answer ShowErrorMessage
        // instead of InitialQuery. Updating with it stops loading, leaves entries empty and toasts
        // one generic text.
        var (model, cmd) = State.init(ListModule.OfArray((FolderPath + "/missing").Split('/', StringSplitOptions.RemoveEmptyEntries)));
        var error = Assert.IsType<Msg.ShowErrorMessage>(Next(cmd));
        var shown = Update(error, model);
        Assert.False(shown.loading);
        Assert.Empty(shown.entries);
        Assert.Equal(new[] { "Something went wrong, please try again later" }, toasts);
    }

    [Fact]
    public void SearchListsTheMatchesAndDevSettingsEntriesSetTheStoredSetting()
    {
        File.WriteAllText(Path.Combine(folder, "report.txt"), "");
        File.WriteAllText(Path.Combine(folder, "notes.txt"), "");
        var model = Open(FolderPath);
        // Filter stores the text and returns a search command whose reply lists only names that
        // contain "rep".
        var (filtered, search) = State.update(Msg.NewFilter("rep"), model);
        Assert.Equal("rep", filtered.filter.Value);
        Assert.Equal(new[] { "report.txt" }, Names(Update(Next(search), filtered)));

        // Filters "/EnableDevSettings" and "/DisableDevSettings" run no search. They store
        // DevSettings as "True" or "False" and toast a confirmation each time.
        Assert.Empty(State.update(Msg.NewFilter("/EnableDevSettings"), model).Item2);
        Assert.Equal("True", core.Settings["DevSettings"]);
        State.update(Msg.NewFilter("/DisableDevSettings"), model);
        Assert.Equal("False", core.Settings["DevSettings"]);
        Assert.Equal(new[] { "Dev Settings Enabled", "Dev Settings Disabled" }, toasts);
    }

    [Fact]
    public void SearchKeepsTheChosenSort()
    {
        File.WriteAllText(Path.Combine(folder, "report-a.txt"), "");
        File.WriteAllText(Path.Combine(folder, "report-b.txt"), "");
        // Sorting by Name descending before filtering makes the search results keep that order,
        // with "report-b.txt" before "report-a.txt".
        var sorted = Update(Msg.NewSortBy("Name", false), Open(FolderPath));
        var (filtered, search) = State.update(Msg.NewFilter("report"), sorted);
        Assert.Equal(new[] { "report-b.txt", "report-a.txt" }, Names(Update(Next(search), filtered)));
    }
}
