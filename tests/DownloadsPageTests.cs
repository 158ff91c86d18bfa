/*
 * Tests the downloads page's state and view against fakes. Client records dispatched messages
 * instead of acting, Manager builds a download-manager model from given downloads, and the page
 * reaches these through the static Helper fields the tests set. The state tests check that init
 * and DownloadManagerChanged read the rows from the manager and that each row action sends its
 * state's message. The view tests compile the page and read back its texts and progress value
 * through WidgetTree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fabulous;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Xunit;
using static Services.DownloadManager.Types;
using static WelsaRen.CoreTypes;
using PageMsg = Pages.Downloads.Types.Msg;
using RowData = Pages.Downloads.Types.RowData;

/// <summary>A compiled view's widgets, the root first, and the texts they show.</summary>
static class WidgetTree
{
    /// <summary>
    /// Walks the tree root first, then each single-child attribute, then each collection attribute,
    /// taking only the first Item1 widgets of the Item2 array as children.
    /// </summary>
    public static IEnumerable<Widget> All(Widget widget) =>
        new[] { widget }
            .Concat(widget.WidgetAttributes.SelectMany(child => All(child.Value)))
            .Concat(widget.WidgetCollectionAttributes.SelectMany(children => children.Value.Item2.Take(children.Value.Item1).SelectMany(All)));

    /// <summary>
    /// Collects every Text attribute in walk order, which fixes the order the view tests expect.
    /// </summary>
    public static List<string> Texts(Widget widget) =>
        All(widget).SelectMany(each => each.ScalarAttributes).Where(scalar => scalar.Key == Fabulous.Eto.TextControl.Text.Key).Select(scalar => (string)scalar.Value).ToList();
}

/// <summary>
/// Tests in the Shell collection run one at a time, so the static Helper fields set by one test are
/// not replaced by another test in that collection while it runs.
/// </summary>
[Collection("Shell")]
public class DownloadsPageTests
{
    sealed class Client<TModel, TMsg> : ICoreClient<TModel, TMsg>
    {
        public TModel Model { get; set; }
        public readonly List<TMsg> Sent = new List<TMsg>();
        public void Dispatch(TMsg msg) => Sent.Add(msg);
    }

    /// <summary>
    /// The source is "/device/{name}" and the target "/tmp/{name}"; bytes copied, total bytes,
    /// speed and state are passed on in the helper's order.
    /// </summary>
    static DownloadModel Download(string name, long copied, long total, long speed, DownloadState state) =>
        new DownloadModel(Guid.NewGuid(), FileSource.NewPath("/device/" + name), name, "/tmp/" + name, copied, total, speed, state);

    /// <summary>
    /// Keys each download by its Id; CopyFromMap stays empty because nothing here looks up a source
    /// path.
    /// </summary>
    static Client<Model, Msg> Manager(params DownloadModel[] downloads) => new Client<Model, Msg>
    {
        Model = new Model(MapModule.OfSeq(downloads.Select(download => Tuple.Create(download.Id, download))), MapModule.Empty<string, Guid>())
    };

    [Fact]
    public void RowButtonsSendTheirStatesMessageToTheDownloadManager()
    {
        var downloading = Download("a.bin", 10, 100, 800, DownloadState.Downloading);
        var paused = Download("b.bin", 10, 100, 0, DownloadState.Paused);
        var cancelled = Download("c.bin", 10, 100, 0, DownloadState.Cancelled);
        var failed = Download("d.bin", 10, 100, 0, DownloadState.NewFailed("gone"));
        var finished = Download("e.bin", 100, 100, 0, DownloadState.Finished);
        var manager = Manager(downloading, paused, cancelled, failed, finished);
        Helper.downloadManager = manager;
        // init reads its rows from Helper.downloadManager, which is assigned just before.
        var (model, _) = Pages.Downloads.State.init<PageMsg>();
        Assert.Equal(5, model.Rows.Length);
        // A row's speed is taken from its download.
        Assert.Equal(800L, model.Rows.Single(row => row.Download.Id == downloading.Id).Speed);

        // Each update's returned model is ignored; only the messages the fake manager records are
        // checked.
        foreach (var download in new[] { downloading, paused, cancelled, failed, finished })
            Pages.Downloads.State.update(PageMsg.NewRowAction(new RowData(download, 0L)), model);

        // Five actions give four messages: Downloading sends Pause, Paused sends Resume, Cancelled
        // sends Restart and Failed sends Retry, while a Finished row sends nothing.
        Assert.Collection(manager.Sent,
            msg => Assert.Equal(downloading.Id, Assert.IsType<Msg.Pause>(msg).Item),
            msg => Assert.Equal(paused.Id, Assert.IsType<Msg.Resume>(msg).Item),
            msg => Assert.Equal(cancelled.Id, Assert.IsType<Msg.Restart>(msg).Item),
            msg => Assert.Equal(failed.Id, Assert.IsType<Msg.Retry>(msg).Item));
    }

    [Fact]
    public void ManagerChangeReadsTheRowsAgain()
    {
        var manager = Manager();
        Helper.downloadManager = manager;
        var (model, _) = Pages.Downloads.State.init<PageMsg>();
        Assert.Empty(model.Rows);

        var added = Download("a.bin", 0, 0, 0, DownloadState.Downloading);
        // Replaces the manager's model with one holding a new download; the page sees it only
        // after DownloadManagerChanged.
        manager.Model = new Model(manager.Model.Downloads.Add(added.Id, added), manager.Model.CopyFromMap);
        var (changed, _) = Pages.Downloads.State.update(PageMsg.DownloadManagerChanged, model);
        Assert.Equal(added, Assert.Single(changed.Rows).Download);
    }

    /// <summary>The texts of the row's labels and buttons, and the progress bar's value.</summary>
    static (List<string> texts, int progress) Shown(RowData row)
    {
        // Gives Helper.coreClient a model whose device name is "Device", with Linux dependencies
        // and every other field null, false or default; it is assigned before the view is built.
        Helper.coreClient = new Client<CoreModel, CoreMsg>
        {
            Model = new CoreModel(null, null, null, null, default, null, new Dependencies(null, null, null, null, null, null, null, Shared.DeviceType.Linux, "test"),
                "Device", null, null, null, null, null, null, false, null, null, false)
        };
        // Maps each message to itself, since only the compiled widgets are inspected.
        var view = Pages.Downloads.View.view(new Pages.Downloads.Types.Model(ListModule.OfSeq(new[] { row })), FuncConvert.FromFunc<PageMsg, PageMsg>(msg => msg)).Compile();
        // Takes the last ProgressBar Value attribute as an int, or -1 when the view has no
        // progress bar.
        var progress = WidgetTree.All(view).Where(widget => widget.Key == Fabulous.Eto.ProgressBar.WidgetKey)
            .SelectMany(widget => widget.ScalarAttributes).Where(scalar => scalar.Key == Fabulous.Eto.ProgressBar.Value.Key).Select(scalar => (int)scalar.NumericValue).DefaultIfEmpty(-1).Last();
        return (WidgetTree.Texts(view), progress);
    }

    [Fact]
    public void DownloadingRowShowsBytesSpeedTimeLeftAndProgress()
    {
        var download = Download("movie.mp4", 250000, 1000000, 200000, DownloadState.Downloading);
        var (texts, progress) = Shown(new RowData(download, download.Speed));
        // The status line shows copied and total size, speed and time left; 30 seconds matches the
        // 750,000 bytes left read as 6,000,000 bits at 200,000 bits per second.
        Assert.Equal(new[] { "movie.mp4", "Pause", "250 KB / 1 MB · 200 Kbps · 30 seconds" }, texts);
        // Both rows fit a per-thousand scale: 250,000 of 1,000,000 bytes gives 250.
        Assert.Equal(250, progress);
    }

    [Fact]
    public void PausedRowShowsItsStateAndProgress()
    {
        var download = Download("notes.txt", 500, 1000, 0, DownloadState.Paused);
        var (texts, progress) = Shown(new RowData(download, 0L));
        // A paused row shows its state in place of sizes, speed and time, and its button offers
        // Resume.
        Assert.Equal(new[] { "notes.txt", "Resume", "Paused" }, texts);
        // 500 of 1000 bytes gives 500 on the same scale.
        Assert.Equal(500, progress);
    }
}
