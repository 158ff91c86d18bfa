/*
 * Tests the desktop shell: URLs parsed and formatted back, the page each URL opens, and router
 * navigation with its history and query parameters. It also covers window-size rules and a full
 * program run that builds the Eto window. Core clients are replaced by Client, which only records
 * dispatched messages, and Core builds a core model over dictionary storage, signed in or not.
 * Each test sets the process-wide Helper fields or router history it needs before acting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Xunit;
using static Urls.Global;
using static WelsaRen.CoreTypes;
using MsgCmd = Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Types.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>;

/// <summary>
/// Runs serially with the rest of the assembly, since these tests set Helper fields and the
/// router's static history.
/// </summary>
[Collection("Shell")]
public class ShellTests
{
    static FSharpList<string> Segments(params string[] segments) => ListModule.OfArray(segments);

    static Types.Model ModelAt(Url url, double width, double height) =>
        new Types.Model(null, false, null, null, url, true, false, false, Tuple.Create(width, height));

    /// <summary>
    /// Runs each command with sent.Add as dispatch, so only messages posted before Invoke returns
    /// are seen.
    /// </summary>
    static void Run(MsgCmd cmd, List<Types.Msg> sent)
    {
        foreach (var sub in cmd)
            sub.Invoke(FuncConvert.FromAction<Types.Msg>(sent.Add));
    }

    /// <summary>
    /// A core client whose Dispatch only records messages, so the shell's calls can be inspected
    /// without a running core.
    /// </summary>
    sealed class Client<TModel, TMsg> : ICoreClient<TModel, TMsg>
    {
        public TModel Model { get; set; }
        public readonly List<TMsg> Sent = new List<TMsg>();
        public void Dispatch(TMsg msg) => Sent.Add(msg);
    }

    /// <summary>A core with in-memory storage, signed in when loggedIn.</summary>
    static Client<CoreModel, CoreMsg> Core(bool loggedIn, Dictionary<string, string> store)
    {
        // Reads return null for a missing key, and writes and clear go straight to the caller's
        // dictionary, so a test seeds settings by filling it.
        var storage = new StringStorage(
            FuncConvert.FromFunc<string, string>(key => store.TryGetValue(key, out var value) ? value : null),
            FuncConvert.FromFunc<string, FSharpFunc<string, Unit>>(key => FuncConvert.FromAction<string>(value => store[key] = value)),
            FuncConvert.FromAction<Unit>(_ => store.Clear()));
        var dependencies = new Dependencies(storage, null, null, null, null, null, null, Shared.DeviceType.Linux, "test");
        // A token makes the core signed in; null is F#'s None, signed out.
        var token = loggedIn
            ? FSharpOption<Shared.TokenResult>.Some(new Shared.TokenResult("token", MapModule.Empty<Guid, FSharpMap<Guid, Shared.ShareMember>>(), Guid.NewGuid(), true, 0L, false, 0))
            : null;
        var model = new CoreModel(null, null, null, null, default, null, dependencies, "Device", null, token, null, null, null, null, false, null, null, false);
        return new Client<CoreModel, CoreMsg> { Model = model };
    }

    [Fact]
    public void UrlGivesItsPageAndParsesBack()
    {
        Assert.Equal(Url.Downloads, parseUrl(Segments("Downloads")));
        Assert.Equal(Url.NewSetup(2), parseUrl(Segments("Setup", "2")));
        // An empty path parses to the Files page at the root, and a Preview path survives
        // formatting and parsing back.
        Assert.Equal(Url.NewFiles(FSharpList<string>.Empty), parseUrl(FSharpList<string>.Empty));
        Assert.Equal(Url.NewPreview(Segments("a", "b.txt")), parseUrl(parseBack(Url.NewPreview(Segments("a", "b.txt")))));

        // The Settings page built by urlChanged takes its Name, "Desk", from this core's storage.
        Helper.coreClient = Core(false, new Dictionary<string, string> { ["Name"] = "Desk", ["Server"] = "http://127.0.0.1:5080" });
        var (page, _) = UILibrary.Eto.State.urlChanged(Url.NewSetup(1));
        var settings = Assert.IsType<Types.Page.Settings>(page);
        // Setup 1 opens Settings with that step, and plain Settings opens the same page.
        Assert.Equal(FSharpOption<int>.Some(1), settings.Item.Setup);
        Assert.Equal("Desk", settings.Item.Name);
        Assert.IsType<Types.Page.Settings>(UILibrary.Eto.State.urlChanged(Url.Settings).Item1);
    }

    [Fact]
    public void NavigateThenBackReturnsAndQueryParametersReadBack()
    {
        var reported = new List<FSharpList<string>>();
        // Router history starts with one entry: Settings with no query.
        Feliz.Router.urlHistory = FSharpList<Tuple<FSharpList<string>, FSharpList<Tuple<string, string>>>>.Cons(
            Tuple.Create(Segments("Settings"), FSharpList<Tuple<string, string>>.Empty),
            FSharpList<Tuple<FSharpList<string>, FSharpList<Tuple<string, string>>>>.Empty);
        Feliz.Router.urlChanged = FuncConvert.FromAction<FSharpList<string>>(reported.Add);
        var sent = new List<Types.Msg>();

        var model = ModelAt(Url.Settings, -1024, -700);
        // NavigateTo returns the model unchanged; the route changes only when its command runs and
        // the router reports back.
        var (same, navigate) = UILibrary.Eto.State.update(Types.Msg.NewNavigateTo(Url.Downloads), model);
        Assert.Same(model, same);
        Assert.Equal(FSharpOption<string>.None, getQueryParam("sortBy"));
        Run(navigate, sent);
        Run(Feliz.Router.Cmd.navigate<Types.Msg>(Segments("docs"), ListModule.OfArray(new[] { Tuple.Create("sortBy", "name"), Tuple.Create("filter", "a b") })), sent);
        // The query rides as a final segment with the space percent-encoded, and getQueryParam
        // decodes it.
        Assert.Equal(Segments("docs", "?sortBy=name&filter=a%20b"), reported.Last());
        Assert.Equal("name", getQueryParam("sortBy").Value);
        Assert.Equal("a b", getQueryParam("filter").Value);
        // A name absent from the query gives None.
        Assert.Null(getQueryParam("isAsc"));

        // History is now Settings, Downloads, docs, so back goes to Downloads and then to
        // Settings, dropping the query.
        Run(UILibrary.Eto.State.update(Types.Msg.NavigateBack, model).Item2, sent);
        Assert.Equal(Segments("Downloads"), reported.Last());
        Run(Feliz.Router.Cmd.navigateBack<Types.Msg>(), sent);
        Assert.Equal(Segments("Settings"), reported.Last());
        Assert.Null(getQueryParam("sortBy"));
        // The first entry stays: going back from it reports it again.
        Run(Feliz.Router.Cmd.navigateBack<Types.Msg>(), sent);
        Assert.Equal(Segments("Settings"), reported.Last());
        // Only the first entry is left, so there is no more history.
        Assert.False(Feliz.Router.router.hasHistory());
        // None of these commands dispatched a message; routes came back only through urlChanged.
        Assert.Empty(sent);
    }

    [Fact]
    public void HandleResizeKeepsTheSizeRules()
    {
        // Off the sign-in pages a size at least the minimum is taken; width comes first in the message.
        var files = ModelAt(Url.NewFiles(FSharpList<string>.Empty), 0, 0);
        Assert.Equal(Tuple.Create(-1024.0, -700.0), UILibrary.Eto.State.update(Types.Msg.NewWindowResized(-1024, -700), files).Item1.WindowSize);
        Assert.Equal(Tuple.Create(1200.0, 800.0), UILibrary.Eto.State.update(Types.Msg.NewWindowResized(1200, 800), files).Item1.WindowSize);
        // update also stores the size it takes in Helper.windowSize.
        Assert.Equal(Tuple.Create(1200.0, 800.0), Helper.windowSize);
        // Smaller than the minimum snaps to the minimum.
        Assert.Equal(Helper.minimumSize, UILibrary.Eto.State.handleWindowResized(files, 300, 900).Item1.WindowSize);
        Assert.Equal(Helper.minimumSize, UILibrary.Eto.State.handleWindowResized(files, 900, 300).Item1.WindowSize);

        // On Login only the login size is taken, anything else snaps back to it.
        var login = ModelAt(Url.Login, -1024, -700);
        Assert.Equal(Helper.loginSize, UILibrary.Eto.State.handleWindowResized(login, Helper.loginSize.Item2, Helper.loginSize.Item1).Item1.WindowSize);
        Assert.Equal(Helper.loginSize, UILibrary.Eto.State.handleWindowResized(login, 900, 1200).Item1.WindowSize);
        // SignUp follows the same rule as Login, even when the window already has the login size.
        var atLoginSize = ModelAt(Url.SignUp, Helper.loginSize.Item1, Helper.loginSize.Item2);
        Assert.Equal(Helper.loginSize, UILibrary.Eto.State.handleWindowResized(atLoginSize, Helper.loginSize.Item2, Helper.loginSize.Item1).Item1.WindowSize);
        Assert.Equal(Helper.loginSize, UILibrary.Eto.State.handleWindowResized(atLoginSize, 300, 300).Item1.WindowSize);
    }

    [Fact]
    public void ProgramRunnerShowsTheShellAndChangesTheLabelInPlace()
    {
        var store = new Dictionary<string, string> { ["Name"] = "Desk", ["SetupRun"] = "True", ["DownloadPath"] = "/tmp" };
        Helper.coreClient = Core(true, store);
        // A download manager client with empty state, passed to init along with the core.
        Helper.downloadManager = new Client<Services.DownloadManager.Types.Model, Services.DownloadManager.Types.Msg> { Model = new Services.DownloadManager.Types.Model(MapModule.Empty<Guid, Services.DownloadManager.Types.DownloadModel>(), MapModule.Empty<string, Guid>()) };
        // Reuses the process's Eto application if one exists, else creates one on Gtk.
        var application = Eto.Forms.Application.Instance ?? new Eto.Forms.Application(Eto.Platforms.Gtk);
        // Every icon resolves to this one-pixel image, so views get a real image.
        var blank = new Eto.Drawing.Bitmap(1, 1, Eto.Drawing.PixelFormat.Format32bppRgba);
        // The start route is Settings and the initial size comes last; toast does nothing.
        var dependencies = new UIDependencies.Dependencies(null, null, null, null, FuncConvert.FromAction<string>(_ => { }), null, null, null, null, null,
            Segments("Settings"), FuncConvert.FromFunc<string, FSharpFunc<Shared.Icon, Eto.Drawing.Image>>(_ => FuncConvert.FromFunc<Shared.Icon, Eto.Drawing.Image>(_ => blank)), null, Tuple.Create(-1024.0, -700.0));
        var program = Fabulous.Program.statefulWithCmd<Tuple<ICoreClient<CoreModel, CoreMsg>, ICoreClient<Services.DownloadManager.Types.Model, Services.DownloadManager.Types.Msg>, UIDependencies.Dependencies>, Types.Model, Types.Msg, Fabulous.Eto.IApplication>(
            FuncConvert.FromFunc<Tuple<ICoreClient<CoreModel, CoreMsg>, ICoreClient<Services.DownloadManager.Types.Model, Services.DownloadManager.Types.Msg>, UIDependencies.Dependencies>, Tuple<Types.Model, MsgCmd>>(args => UILibrary.Eto.State.init(args.Item1, args.Item2, args.Item3)),
            FuncConvert.FromFunc<Types.Msg, FSharpFunc<Types.Model, Tuple<Types.Model, MsgCmd>>>(msg => FuncConvert.FromFunc<Types.Model, Tuple<Types.Model, MsgCmd>>(m => UILibrary.Eto.State.update(msg, m))),
            FuncConvert.FromFunc<Types.Model, Fabulous.WidgetBuilder<Types.Msg, Fabulous.Eto.IApplication>>(View.view));
        // The runner's actions run through the application's AsyncInvoke.
        var runner = new Fabulous.Runner<Tuple<ICoreClient<CoreModel, CoreMsg>, ICoreClient<Services.DownloadManager.Types.Model, Services.DownloadManager.Types.Msg>, UIDependencies.Dependencies>, Types.Model, Types.Msg, Fabulous.Eto.IApplication>(program, action => application.AsyncInvoke(action));

        var root = Assert.IsType<Eto.Forms.Application>(runner.Start(Tuple.Create<ICoreClient<CoreModel, CoreMsg>, ICoreClient<Services.DownloadManager.Types.Model, Services.DownloadManager.Types.Msg>, UIDependencies.Dependencies>(Helper.coreClient, Helper.downloadManager, dependencies)));
        var form = root.MainForm;
        // The shell is a splitter, with the sidebar on the left and the page in a Scrollable on
        // the right.
        var splitter = Assert.IsType<Eto.Forms.Splitter>(form.Content);
        var sidebar = Assert.IsType<Eto.Forms.StackLayout>(splitter.Panel1);
        string[] Captions() => sidebar.Children.OfType<Eto.Forms.Label>().Select(label => label.Text).ToArray();
        Assert.Equal(new[] { "Nova", "Forge", "This Device", "My Devices", "Shared", "Downloads", "Settings" }, Captions());
        Assert.IsType<Eto.Forms.StackLayout>(Assert.IsType<Eto.Forms.Scrollable>(splitter.Panel2).Content);
        Assert.Equal(new Eto.Drawing.Size(1024, 700), form.Size);

        // NavigateTo goes through the router, which reports the new route back as UrlChanged.
        runner.Dispatch(Types.Msg.NewNavigateTo(Url.Downloads));
        // The same form and splitter remain after navigation, so the view changes its widgets in
        // place rather than building a new window.
        Assert.Same(form, root.MainForm);
        Assert.Same(splitter, form.Content);
        Assert.IsType<Eto.Forms.StackLayout>(((Eto.Forms.Scrollable)splitter.Panel2).Content);
        Assert.Equal(Url.Downloads, runner.Model.CurrentUrl);
        runner.Dispatch(Types.Msg.NavigateBack);
        // Back returns to the start route, Settings.
        Assert.Equal(Url.Settings, runner.Model.CurrentUrl);
        Assert.IsType<Eto.Forms.StackLayout>(((Eto.Forms.Scrollable)splitter.Panel2).Content);

        // Login is shown without the sidebar.
        runner.Dispatch(Types.Msg.NewUrlChanged(Url.Login));
        // The content is the Scrollable itself, with no splitter around it.
        Assert.IsType<Eto.Forms.Scrollable>(root.MainForm.Content);
    }
}
