/*
 * Builds the top-level model for the UI, routes URLs to page models, and applies window-size
 * rules. init puts the clients and dependencies into Helper's static fields and parses the
 * start-up URL. urlChanged then builds the matching page, and init returns the model with a batch
 * of commands. The page's own commands are not returned directly: they ride inside an
 * AnonymousLoaded message once loadAsync completes. loadSuccess and initializeUpdateProcessor are
 * replaceable hooks that those commands read only when they run. handleWindowResized accepts or
 * rejects a reported size and hands rejected or unchanged sizes to handleResize.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace UILibrary.Eto
{
    using MsgCmd = FSharpList<FSharpFunc<FSharpFunc<Types.Msg, Unit>, Unit>>;

    public static partial class State
    {
        /// <summary>
        /// Both hooks default to no-ops. The commands built in init read the property when they
        /// execute, so a handler assigned after init but before the command runs is the one
        /// invoked.
        /// </summary>
        private static FSharpFunc<Unit, Unit> loadSuccessHandler = FuncConvert.FromAction(() => { });
        private static FSharpFunc<Unit, Unit> initializeUpdateProcessorHandler = FuncConvert.FromAction(() => { });
        /// <summary>
        /// Zero completes at once with unit, so the startup async in init produces its
        /// AnonymousLoaded message without waiting on anything.
        /// </summary>
        private static readonly FSharpAsync<Unit> loadAsyncValue = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        /// <summary>
        /// The body returns Zero, so once started the processor ends immediately; nothing in this
        /// class starts it.
        /// </summary>
        private static readonly FSharpMailboxProcessor<Unit> updateProcessorValue =
            new FSharpMailboxProcessor<Unit>(
                FuncConvert.FromFunc<FSharpMailboxProcessor<Unit>, FSharpAsync<Unit>>(_ => ExtraTopLevelOperators.DefaultAsyncBuilder.Zero()),
                null);

        public static FSharpFunc<Unit, Unit> loadSuccess
        {
            get { return loadSuccessHandler; }
            set { loadSuccessHandler = value; }
        }

        public static FSharpFunc<Unit, Unit> initializeUpdateProcessor
        {
            get { return initializeUpdateProcessorHandler; }
            set { initializeUpdateProcessorHandler = value; }
        }

        public static FSharpAsync<Unit> loadAsync
        {
            get { return loadAsyncValue; }
        }

        public static FSharpMailboxProcessor<Unit> updateProcessor
        {
            get { return updateProcessorValue; }
        }

        /// <summary>
        /// Each URL case calls that page's init and lifts its commands into Types.Msg with Cmd.map,
        /// so the page's dispatches arrive wrapped in the matching top-level message case. Login
        /// and SignUp share Page.Login and differ only in the LoginType passed.
        /// </summary>
        public static Tuple<Types.Page, MsgCmd> urlChanged(Urls.Global.Url url)
        {
            switch (url.Tag)
            {
                case Urls.Global.Url.Tags.Login:
                {
                    var (model, cmds) = Pages.Login.State.init(Pages.Login.Types.LoginType.Login);
                    return Tuple.Create(Types.Page.NewLogin(model), Fabulous.Cmd.map(FuncConvert.FromFunc<Pages.Login.Types.Msg, Types.Msg>(msg => Types.Msg.NewLoginMsg(msg)), cmds));
                }
                case Urls.Global.Url.Tags.SignUp:
                {
                    var (model, cmds) = Pages.Login.State.init(Pages.Login.Types.LoginType.Register);
                    return Tuple.Create(Types.Page.NewLogin(model), Fabulous.Cmd.map(FuncConvert.FromFunc<Pages.Login.Types.Msg, Types.Msg>(msg => Types.Msg.NewLoginMsg(msg)), cmds));
                }
                case Urls.Global.Url.Tags.Downloads:
                {
                    var (model, cmds) = Pages.Downloads.State.init<Pages.Downloads.Types.Msg>();
                    return Tuple.Create(Types.Page.NewDownloads(model), Fabulous.Cmd.map(FuncConvert.FromFunc<Pages.Downloads.Types.Msg, Types.Msg>(msg => Types.Msg.NewDownloadsMsg(msg)), cmds));
                }
                case Urls.Global.Url.Tags.Setup:
                {
                    // Setup carries an int that is forwarded as Some, while the default branch
                    // passes None, so Settings can tell a setup code from a plain visit.
                    int code = ((Urls.Global.Url.Setup)url).Item;
                    var (model, cmds) = Pages.Settings.State.init(FSharpOption<int>.Some(code));
                    return Tuple.Create(Types.Page.NewSettings(model), Fabulous.Cmd.map(FuncConvert.FromFunc<Pages.Settings.Types.Msg, Types.Msg>(msg => Types.Msg.NewSettingsMsg(msg)), cmds));
                }
                case Urls.Global.Url.Tags.Files:
                {
                    FSharpList<string> path = ((Urls.Global.Url.Files)url).path;
                    var (model, cmds) = Pages.Files.State.init(path);
                    return Tuple.Create(Types.Page.NewFiles(model), Fabulous.Cmd.map(FuncConvert.FromFunc<Pages.Files.Types.Msg, Types.Msg>(msg => Types.Msg.NewFilesMsg(msg)), cmds));
                }
                case Urls.Global.Url.Tags.Preview:
                {
                    FSharpList<string> path = ((Urls.Global.Url.Preview)url).path;
                    var (model, cmds) = Pages.Preview.State.init(path);
                    return Tuple.Create(Types.Page.NewPreview(model), Fabulous.Cmd.map(FuncConvert.FromFunc<Pages.Preview.Types.Msg, Types.Msg>(msg => Types.Msg.NewPreviewMsg(msg)), cmds));
                }
                case Urls.Global.Url.Tags.Editor:
                {
                    // Editor has no init of its own: the command list is empty, so the map lambda
                    // never runs, and the page is built with a null model.
                    var cmds = FSharpList<FSharpFunc<FSharpFunc<Unit, Unit>, Unit>>.Empty;
                    return Tuple.Create(Types.Page.NewEditor(null), Fabulous.Cmd.map(FuncConvert.FromFunc<Unit, Types.Msg>(file => Types.Msg.NewEditorMsg(null)), cmds));
                }
                default:
                {
                    // Any tag not listed above lands on Settings with no code.
                    var (model, cmds) = Pages.Settings.State.init(null);
                    return Tuple.Create(Types.Page.NewSettings(model), Fabulous.Cmd.map(FuncConvert.FromFunc<Pages.Settings.Types.Msg, Types.Msg>(msg => Types.Msg.NewSettingsMsg(msg)), cmds));
                }
            }
        }

        public static Tuple<Types.Model, MsgCmd> init(WelsaRen.CoreTypes.ICoreClient<WelsaRen.CoreTypes.CoreModel, WelsaRen.CoreTypes.CoreMsg> coreClient, WelsaRen.CoreTypes.ICoreClient<Services.DownloadManager.Types.Model, Services.DownloadManager.Types.Msg> downloadManager, UIDependencies.Dependencies dependencies)
        {
            // These are process-wide statics that a second init call replaces. The storage lookups
            // below go through Helper.coreClient, so this assignment must come first.
            Helper.coreClient = coreClient;
            Helper.uiDependencies = dependencies;
            Helper.downloadManager = downloadManager;

            // Router history starts with a single entry: the start-up URL segments with an empty
            // query list.
            Feliz.Router.urlHistory = FSharpList<Tuple<FSharpList<string>, FSharpList<Tuple<string, string>>>>.Cons(
                Tuple.Create(dependencies.Url, FSharpList<Tuple<string, string>>.Empty),
                FSharpList<Tuple<FSharpList<string>, FSharpList<Tuple<string, string>>>>.Empty);
            // Only a stored Dark theme selects darkTheme; any other stored value falls back to
            // lightTheme.
            Helper.currentTheme = coreClient.Model.Dependencies.Storage.GetTheme() == WelsaRen.CoreTypes.Theme.Dark
                ? Helper.darkTheme
                : Helper.lightTheme;

            // Each hook is wrapped as a command that ignores dispatch and invokes the property at
            // execution time, passing null as the F# unit value.
            MsgCmd delayedLoader = MsgCmd.Cons(
                FuncConvert.FromFunc<FSharpFunc<Types.Msg, Unit>, Unit>(dispatch => loadSuccess.Invoke(null)),
                MsgCmd.Empty);
            MsgCmd updateCommand = MsgCmd.Cons(
                FuncConvert.FromFunc<FSharpFunc<Types.Msg, Unit>, Unit>(dispatch => initializeUpdateProcessor.Invoke(null)),
                MsgCmd.Empty);

            Urls.Global.Url url = Urls.Global.parseUrl(dependencies.Url);
            PrintfModule.PrintFormatLineToTextWriter<FSharpFunc<Urls.Global.Url, Unit>>(
                Console.Out,
                new PrintfFormat<FSharpFunc<Urls.Global.Url, Unit>, TextWriter, Unit, Unit, Urls.Global.Url>("Url: %A")).Invoke(url);

            // The page's commands are not returned here; startup below carries them in
            // AnonymousLoaded.
            var (page, cmds) = urlChanged(url);
            Helper.windowSize = dependencies.InitialWindowSize;

            // Files are viewable only when SetupRun equals true.ToString(), which is "True", and
            // DownloadPath is neither null nor empty. The comparison is ordinal and
            // case-sensitive, so a stored "true" fails it.
            bool canViewFiles = string.Equals(Helper.coreClient.Model.Dependencies.Storage.Get.Invoke("SetupRun"), true.ToString())
                && !string.IsNullOrEmpty(Helper.coreClient.Model.Dependencies.Storage.Get.Invoke("DownloadPath"));

            // The window size comes from the same value just copied into Helper.windowSize, so the
            // two start out in step.
            var model = new Types.Model(dependencies, false, null, page, url, canViewFiles, false, false, dependencies.InitialWindowSize);

            MsgCmd urlCommands;
            // When Types.loaded is already set, no router bridge is installed and this call adds
            // no URL command.
            if (Types.loaded)
            {
                urlCommands = MsgCmd.Empty;
            }
            else
            {
                // Until the runtime supplies dispatch, router URL changes are queued in this list.
                // The command then points the router callback straight at dispatch and replays the
                // queue in arrival order as UrlChanged messages.
                var pendingUrls = new List<FSharpList<string>>();
                Feliz.Router.urlChanged = FuncConvert.FromAction<FSharpList<string>>(pendingUrls.Add);
                urlCommands = MsgCmd.Cons(
                    FuncConvert.FromFunc<FSharpFunc<Types.Msg, Unit>, Unit>(dispatch =>
                    {
                        // Rebinding before the replay routes any later change directly to
                        // dispatch, so the list stops growing while it is being iterated.
                        Feliz.Router.urlChanged = FuncConvert.FromAction<FSharpList<string>>(changed => dispatch.Invoke(Types.Msg.NewUrlChanged(Urls.Global.parseUrl(changed))));
                        foreach (var pending in pendingUrls)
                        {
                            dispatch.Invoke(Types.Msg.NewUrlChanged(Urls.Global.parseUrl(pending)));
                        }
                        return null;
                    }),
                    MsgCmd.Empty);
            }

            // One message is built here and reused for every failure of startup.
            Types.Msg errorMessage = Types.Msg.NewShowErrorMessage("Something went wrong, please try again later");
            // Delay defers the chain until the async is started, so loadAsync is awaited only when
            // the command actually runs.
            FSharpAsync<Types.Msg> startup = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
                FuncConvert.FromFunc<Unit, FSharpAsync<Types.Msg>>(_ =>
                    ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(
                        loadAsync,
                        FuncConvert.FromFunc<Unit, FSharpAsync<Types.Msg>>(loaded =>
                            ExtraTopLevelOperators.DefaultAsyncBuilder.Return(Types.Msg.NewAnonymousLoaded(false, cmds))))));
            // A success result passes straight through. An exception is replaced by errorMessage
            // on the success continuation, and cancellation is forwarded. Cmd.ofAsyncMsg therefore
            // gets a message rather than an error in every case except cancellation.
            FSharpAsync<Types.Msg> loader = FSharpAsync.FromContinuations<Types.Msg>(
                FuncConvert.FromFunc<Tuple<FSharpFunc<Types.Msg, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit>(continuations =>
                {
                    FSharpAsync.StartWithContinuations(
                        startup,
                        continuations.Item1,
                        FuncConvert.FromAction<Exception>(error => continuations.Item1.Invoke(errorMessage)),
                        continuations.Item3,
                        null);
                    return null;
                }));

            // The batch lists the URL bridge, the loader, the loadSuccess hook and the
            // update-processor hook, in that order.
            return Tuple.Create(model, Fabulous.Cmd.batch<FSharpList<MsgCmd>, Types.Msg>(
                FSharpList<MsgCmd>.Cons(urlCommands,
                FSharpList<MsgCmd>.Cons(Fabulous.Cmd.ofAsyncMsg<Types.Msg>(loader),
                FSharpList<MsgCmd>.Cons(delayedLoader,
                FSharpList<MsgCmd>.Cons(updateCommand, FSharpList<MsgCmd>.Empty))))));
        }

        /// <summary>
        /// Reached only after handleWindowResized has decided the size cannot be applied. Off the auth
        /// pages the model falls back to minimumSize. On Login or SignUp it keeps loginSize unless
        /// the requested size is exactly loginSize while the current size is not.
        /// </summary>
        internal static Tuple<Types.Model, MsgCmd> handleResize(Types.Model model, double height, double width, bool canResize)
        {
            // When called from handleWindowResized, canResize being true means the size was
            // acceptable but equal to the current one, so the model passes through unchanged.
            if (!canResize)
            {
                bool useMinimumSize;
                if (!model.CurrentUrl.Equals(Urls.Global.Url.Login) && !model.CurrentUrl.Equals(Urls.Global.Url.SignUp))
                {
                    useMinimumSize = true;
                }
                else
                {
                    // Example: on Login with the window already at loginSize, useMinimumSize is
                    // false and loginSize is kept. From handleWindowResized, a request that makes
                    // this true would also have set canResize true, so from there this branch
                    // always ends with loginSize.
                    bool isLoginSize = model.WindowSize.Item1 == Helper.loginSize.Item1 && model.WindowSize.Item2 == Helper.loginSize.Item2;
                    useMinimumSize = !isLoginSize && width == Helper.loginSize.Item1 && height == Helper.loginSize.Item2;
                }

                if (!useMinimumSize)
                {
                    return Tuple.Create(new Types.Model(model.UIDependencies, model.DrawerOpened, model.Anonymous, model.CurrentPage, model.CurrentUrl, model.SetupRun, model.BillingProfilePrompt, model.IsEnabledPrompt, Helper.loginSize), MsgCmd.Empty);
                }

                return Tuple.Create(new Types.Model(model.UIDependencies, model.DrawerOpened, model.Anonymous, model.CurrentPage, model.CurrentUrl, model.SetupRun, model.BillingProfilePrompt, model.IsEnabledPrompt, Helper.minimumSize), MsgCmd.Empty);
            }

            return Tuple.Create(model, MsgCmd.Empty);
        }

        internal static Tuple<Types.Model, MsgCmd> handleWindowResized(Types.Model model, double height, double width)
        {
            // The tuple order is (width, height), matching Item1 and Item2 of minimumSize,
            // loginSize and WindowSize, even though the parameters arrive height first.
            var currentSize = Tuple.Create(width, height);

            bool isAuthPage = model.CurrentUrl.Equals(Urls.Global.Url.Login) || model.CurrentUrl.Equals(Urls.Global.Url.SignUp);
            bool canResize;
            // Off the auth pages a size is accepted when both absolute dimensions reach the
            // minimum; with a minimum of (800, 600), (1024, 768) passes and (1024, 500) fails.
            // Otherwise, including every size on Login or SignUp, only an exact loginSize request
            // is accepted, and only while the window is not already that size.
            if (Math.Abs(width) >= Math.Abs(Helper.minimumSize.Item1)
                && Math.Abs(height) >= Math.Abs(Helper.minimumSize.Item2)
                && !isAuthPage)
            {
                canResize = true;
            }
            else
            {
                bool isLoginSize = model.WindowSize.Item1 == Helper.loginSize.Item1 && model.WindowSize.Item2 == Helper.loginSize.Item2;
                canResize = !isLoginSize && width == Helper.loginSize.Item1 && height == Helper.loginSize.Item2;
            }

            // An accepted size equal to the current one falls through to handleResize and comes
            // back unchanged. Rejected sizes go there too and become loginSize or minimumSize.
            bool sameSize = model.WindowSize.Item1 == width && model.WindowSize.Item2 == height;
            if (!sameSize && canResize)
            {
                // Helper.windowSize is updated only on an accepted change, keeping it in step with
                // model.WindowSize.
                Helper.windowSize = currentSize;

                return Tuple.Create(new Types.Model(model.UIDependencies, model.DrawerOpened, model.Anonymous, model.CurrentPage, model.CurrentUrl, model.SetupRun, model.BillingProfilePrompt, model.IsEnabledPrompt, currentSize), MsgCmd.Empty);
            }

            // No Helper.windowSize update happens on this path, even when handleResize substitutes
            // loginSize or minimumSize into the model.
            return handleResize(model, height, width, canResize);
        }
    }
}
