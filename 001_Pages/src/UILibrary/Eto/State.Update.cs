/*
 * Routes each app message to a new model and a list of commands. URL changes go to
 * handleUrlChanged, except that a signed-in move to Files is sent to Setup until setupDone reports
 * true. A page message reaches that page's own update only while the model's CurrentPage is that
 * page. The page's new model is put back with withPage, and Cmd.map wraps its commands back into
 * the app message, so their results return here. Messages that none of the typed cases match fall
 * to a switch on the union tag, where unknown tags change nothing.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace UILibrary.Eto
{
    using MsgCmd = FSharpList<FSharpFunc<FSharpFunc<Types.Msg, Unit>, Unit>>;

    public static partial class State
    {
        /// <summary>
        /// The app update: page messages go to the current page's update when that page is shown,
        /// and their commands are lifted into the app message.
        /// </summary>
        public static Tuple<Types.Model, MsgCmd> update(Types.Msg msg, Types.Model model)
        {
            switch (msg)
            {
                // This guarded case must stay ahead of the plain UrlChanged case below, since a
                // switch takes the first matching case and the plain one would otherwise catch
                // every URL.
                case Types.Msg.UrlChanged urlChanged when urlChanged.Item.IsFiles && Helper.coreClient.Model.LoginToken != null && !Pages.Settings.State.setupDone():
                    // After a sign-in, Files waits until the first-run Setup is done.
                    return Tuple.Create(model, Feliz.Router.Cmd.navigate<Types.Msg>(Urls.Global.parseBack(Urls.Global.Url.NewSetup(Pages.Settings.Types.SETUP_START)), FSharpList<Tuple<string, string>>.Empty));
                case Types.Msg.UrlChanged urlChanged:
                    return handleUrlChanged(model, urlChanged.Item, null);
                case Types.Msg.NavigateTo navigateTo:
                    // The model is left as it is; CurrentPage changes only when handleUrlChanged
                    // runs for a UrlChanged message.
                    return Tuple.Create(model, Feliz.Router.Cmd.navigate<Types.Msg>(Urls.Global.parseBack(navigateTo.Item), FSharpList<Tuple<string, string>>.Empty));
                // The when clause ties a message to its page: a Login message that arrives after
                // the page changed skips this case and ends in the no-op default below.
                case Types.Msg.LoginMsg loginMsg when model.CurrentPage is Types.Page.Login login:
                {
                    var (page, cmds) = Pages.Login.State.update(loginMsg.Item, login.Item);
                    // Cmd.map wraps each message the page's commands dispatch in NewLoginMsg, so
                    // that message comes back through this same case.
                    return Tuple.Create(withPage(model, Types.Page.NewLogin(page)), Fabulous.Cmd.map(FuncConvert.FromFunc<Pages.Login.Types.Msg, Types.Msg>(Types.Msg.NewLoginMsg), cmds));
                }
                case Types.Msg.PreviewMsg previewMsg when model.CurrentPage is Types.Page.Preview preview:
                {
                    var (page, cmds) = Pages.Preview.State.update<Pages.Preview.Types.Msg>(previewMsg.Item, preview.Item);
                    return Tuple.Create(withPage(model, Types.Page.NewPreview(page)), Fabulous.Cmd.map(FuncConvert.FromFunc<Pages.Preview.Types.Msg, Types.Msg>(Types.Msg.NewPreviewMsg), cmds));
                }
                case Types.Msg.SettingsMsg settingsMsg when model.CurrentPage is Types.Page.Settings settings:
                {
                    var (page, cmds) = Pages.Settings.State.update(settingsMsg.Item, settings.Item);
                    return Tuple.Create(withPage(model, Types.Page.NewSettings(page)), Fabulous.Cmd.map(FuncConvert.FromFunc<Pages.Settings.Types.Msg, Types.Msg>(Types.Msg.NewSettingsMsg), cmds));
                }
                case Types.Msg.FilesMsg filesMsg when model.CurrentPage is Types.Page.Files files:
                {
                    var (page, cmds) = Pages.Files.State.update(filesMsg.Item, files.Item);
                    return Tuple.Create(withPage(model, Types.Page.NewFiles(page)), Fabulous.Cmd.map(FuncConvert.FromFunc<Pages.Files.Types.Msg, Types.Msg>(Types.Msg.NewFilesMsg), cmds));
                }
                case Types.Msg.DownloadsMsg downloadsMsg when model.CurrentPage is Types.Page.Downloads downloads:
                {
                    var (page, cmds) = Pages.Downloads.State.update(downloadsMsg.Item, downloads.Item);
                    return Tuple.Create(withPage(model, Types.Page.NewDownloads(page)), Fabulous.Cmd.map(FuncConvert.FromFunc<Pages.Downloads.Types.Msg, Types.Msg>(Types.Msg.NewDownloadsMsg), cmds));
                }
                case Types.Msg.AnonymousLoaded anonymousLoaded:
                    return handleAnonymousLoaded(model, anonymousLoaded.Item2, anonymousLoaded.Item1, null);
                case Types.Msg.ShowErrorMessage showErrorMessage:
                    // The toast runs here as a side effect; the model comes back unchanged and
                    // with no command.
                    model.UIDependencies.Toast.Invoke(showErrorMessage.Item);
                    return Tuple.Create(model, MsgCmd.Empty);
                case Types.Msg.WindowResized windowResized:
                    return handleWindowResized(model, windowResized.Item2, windowResized.Item1);
                default:
                    // Every message that none of the cases above matched ends up here, including
                    // page messages whose page is not current.
                    switch (msg.Tag)
                    {
                        case 2:
                            return Tuple.Create(model, Feliz.Router.Cmd.navigateBack<Types.Msg>());
                        case 3:
                            // Model is built positionally, and every field is copied except
                            // DrawerOpened, which is flipped. A field added to Model therefore has
                            // to be passed through here and through withPage.
                            return Tuple.Create(new Types.Model(model.UIDependencies, !model.DrawerOpened, model.Anonymous, model.CurrentPage, model.CurrentUrl, model.SetupRun, model.BillingProfilePrompt, model.IsEnabledPrompt, model.WindowSize), MsgCmd.Empty);
                        case 10:
                            // This sets a static flag on Types that lives outside the model, and
                            // leaves the model itself unchanged.
                            Types.loaded = true;
                            return Tuple.Create(model, MsgCmd.Empty);
                        default:
                            // NoOp, a page message for a page that is no longer shown, and the
                            // Settings and Editor messages, whose page updates
                            // come with those pages.
                            return Tuple.Create(model, MsgCmd.Empty);
                    }
            }
        }

        /// <summary>
        /// Copies every field but CurrentPage; CurrentUrl is kept, so a page update never changes
        /// the URL recorded in the model.
        /// </summary>
        private static Types.Model withPage(Types.Model model, Types.Page page) =>
            new Types.Model(model.UIDependencies, model.DrawerOpened, model.Anonymous, page, model.CurrentUrl, model.SetupRun, model.BillingProfilePrompt, model.IsEnabledPrompt, model.WindowSize);
    }
}
