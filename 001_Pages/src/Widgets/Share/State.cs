/*
 * Holds the share dialog's state and talks to the server for it. init looks up a share id already
 * recorded for the path in storage's mapped paths and queues LoadShare. That step either creates
 * the share and records the new mapping, or reads the existing share, and replies with
 * ShareLoaded. Every server request goes through call and then, so its result becomes a message
 * and a thrown exception becomes ShowErrorMessage. Member changes reload the share on success, and
 * Close hands an intent to the hosting page instead of changing the model.
 */
using System;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace Widgets.Share
{
    using Cmd = FSharpList<FSharpFunc<FSharpFunc<Types.Msg, Unit>, Unit>>;

    public static partial class State
    {
        /// <summary>
        /// This is read from the core client on each use, so building a server command needs a
        /// signed-in user whose LoginToken holds a value at that moment.
        /// </summary>
        private static string token => Helper.coreClient.Model.LoginToken.Value.Token;

        private static WelsaRen.CoreTypes.StringStorage storage => Helper.coreClient.Model.Dependencies.Storage;

        /// <summary>
        /// Opens the dialog on a file or folder: the share already made for the path (the stored
        /// mapped paths) is loaded, else LoadShare creates one.
        /// </summary>
        public static Tuple<Types.Model, Cmd> init(string name, string pathToShare, Shared.EntryMetadata metadata)
        {
            // With no mapping for the path, FirstOrDefault yields a default pair whose Key is
            // Guid.Empty, which the load step treats as "create a new share". If several ids map
            // to the path, the first one enumerated wins.
            var shareId = storage.GetMappedPaths().FirstOrDefault(mapped => mapped.Value == pathToShare).Key;
            // Loading starts true with empty member and search lists; the queued LoadShare fills
            // them.
            return Tuple.Create(new Types.Model(true, name, pathToShare, metadata, shareId, FSharpList<Shared.ShareMember>.Empty, "", FSharpList<Shared.Member>.Empty),
                Fabulous.Cmd.ofMsg(Types.Msg.LoadShare));
        }

        /// <summary>
        /// The share's link: the server address (the stored "Server" setting, else SERVER_URL, else
        /// loopback), the owner's device id and the share id, the two ids IsSharedWithMe takes.
        /// </summary>
        public static string link(Types.Model model)
        {
            // TrimEnd drops trailing slashes, so a server address ending in '/' does not produce
            // '//share'. The guarded cases in update build this link only once ShareId is set.
            return $"{WelsaRen.CoreTypes.serverUrl().TrimEnd('/')}/share/{Helper.coreClient.Model.LoginToken.Value.DeviceId}/{model.ShareId}";
        }

        /// <summary>
        /// On success the share is read again, so the member list shows the server's state; on
        /// false the given text becomes the error message.
        /// </summary>
        private static Types.Msg reloadOr(bool done, string failure) => done ? Types.Msg.LoadShare : Types.Msg.NewShowErrorMessage(failure);

        /// <summary>
        /// Name, PathToShare and Metadata always come from the model passed in; the caller sets
        /// every other field.
        /// </summary>
        private static Types.Model with(Types.Model model, bool loading, Guid shareId, FSharpList<Shared.ShareMember> sharing, string search, FSharpList<Shared.Member> searchResults) =>
            new Types.Model(loading, model.Name, model.PathToShare, model.Metadata, shareId, sharing, search, searchResults);

        /// <summary>
        /// Runs a server call; its message, or ShowErrorMessage when it throws.
        /// </summary>
        private static Cmd call(FSharpAsync<Types.Msg> work) =>
            Fabulous.Cmd.ofAsyncMsg(DefaultAsyncBuilder.TryWith(work,
                FSharpFunc<Exception, FSharpAsync<Types.Msg>>.FromConverter(exn => DefaultAsyncBuilder.Return(Types.Msg.NewShowErrorMessage(exn.Message)))));

        /// <summary>
        /// The resulting async does nothing until the command built by call starts it.
        /// </summary>
        private static FSharpAsync<Types.Msg> then<T>(FSharpAsync<T> work, Func<T, Types.Msg> msg) =>
            DefaultAsyncBuilder.Bind(work, FSharpFunc<T, FSharpAsync<Types.Msg>>.FromConverter(result => DefaultAsyncBuilder.Return(msg(result))));

        /// <summary>
        /// The share dialog's update: searches and member changes go to the server; Close gives the
        /// close intent to the page that hosts the dialog.
        /// </summary>
        public static Tuple<Types.Model, Cmd, FSharpOption<Types.Intent>> update(Types.Msg msg, Types.Model model)
        {
            var none = Cmd.Empty;
            switch (msg)
            {
                case Types.Msg.Search search:
                    // The typed text is stored at once, and each change sends its own request.
                    // SearchLoaded replaces the results whatever the text is by then.
                    return Tuple.Create(with(model, model.Loading, model.ShareId, model.Sharing, search.Item, model.SearchResults),
                        call(then(WelsaRen.CoreTypes.API.Search.Invoke(Tuple.Create(token, search.Item)), Types.Msg.NewSearchLoaded)), (FSharpOption<Types.Intent>)null);
                case Types.Msg.SearchLoaded searchLoaded:
                    return Tuple.Create(with(model, model.Loading, model.ShareId, model.Sharing, model.Search, searchLoaded.Item), none, (FSharpOption<Types.Intent>)null);
                case Types.Msg.AddOrUpdateMember addOrUpdate:
                    // Clearing the search and its results hides the row just picked. Loading stays
                    // true until the reload's ShareLoaded arrives or an error resets it.
                    return Tuple.Create(with(model, true, model.ShareId, model.Sharing, "", FSharpList<Shared.Member>.Empty),
                        call(then(WelsaRen.CoreTypes.API.AddOrUpdateShareMember.Invoke(Tuple.Create(token, model.ShareId, addOrUpdate.Item)), done => reloadOr(done, "The person could not be given access."))), (FSharpOption<Types.Intent>)null);
                case Types.Msg.RemoveMember removeMember:
                    return Tuple.Create(with(model, true, model.ShareId, model.Sharing, model.Search, model.SearchResults),
                        call(then(WelsaRen.CoreTypes.API.RemoveFromShare.Invoke(Tuple.Create(token, model.ShareId, removeMember.Item)), done => reloadOr(done, "The person could not be removed."))), (FSharpOption<Types.Intent>)null);
                case Types.Msg.ShareLoaded shareLoaded:
                    // The loaded model is the base, so its id and members win. Search and
                    // SearchResults come from the current model, because the user may have typed
                    // while the request ran.
                    return Tuple.Create(with(shareLoaded.Item, false, shareLoaded.Item.ShareId, shareLoaded.Item.Sharing, model.Search, model.SearchResults), none, (FSharpOption<Types.Intent>)null);
                case Types.Msg.ShowErrorMessage showError:
                    // StartImmediate begins the message box without waiting for it. Loading is
                    // cleared so that a failed request does not leave the dialog loading.
                    FSharpAsync.StartImmediate(FSharpFunc<string, string>.InvokeFast(Helper.uiDependencies.Message, "Error", showError.Item), null);
                    return Tuple.Create(with(model, false, model.ShareId, model.Sharing, model.Search, model.SearchResults), none, (FSharpOption<Types.Intent>)null);
            }
            switch (msg.Tag)
            {
                case 4:
                    // A new share is created for the path (and the path mapped to it); an existing
                    // one is read again.
                    var mappedPaths = storage;
                    var load = model.ShareId == Guid.Empty
                        ? then(WelsaRen.CoreTypes.API.CreateShare.Invoke(Tuple.Create(token, model.PathToShare, model.Metadata, Helper.coreClient.Model.LoginToken.Value.DeviceId)),
                            created =>
                            {
                                // The path is recorded only after creation succeeds, so a later
                                // init for the same path finds the id and this branch reads the
                                // share instead of making another.
                                mappedPaths.SetMappedPaths(mappedPaths.GetMappedPaths().Add(created.Item1, model.PathToShare));
                                return Types.Msg.NewShareLoaded(with(model, false, created.Item1, created.Item2, model.Search, model.SearchResults));
                            })
                        : then(WelsaRen.CoreTypes.API.GetShare.Invoke(Tuple.Create(token, model.ShareId)),
                            loaded => Types.Msg.NewShareLoaded(with(model, false, model.ShareId, loaded.Item2, model.Search, model.SearchResults)));
                    // The reply arrives as ShareLoaded, or as ShowErrorMessage if the request
                    // throws.
                    return Tuple.Create(with(model, true, model.ShareId, model.Sharing, model.Search, model.SearchResults), call(load), (FSharpOption<Types.Intent>)null);
                case 6:
                    return Tuple.Create(model, none, FSharpOption<Types.Intent>.Some(Types.Intent.CloseIntent));
                case 7 when model.ShareId != Guid.Empty && Helper.uiDependencies.ShareAsync != null:
                    // The result of ShareAsync is discarded as NoOp; only a thrown exception
                    // reaches the user, through call.
                    return Tuple.Create(model, call(then(FSharpFunc<string, string>.InvokeFast(Helper.uiDependencies.ShareAsync.Value, "Share " + model.Name, link(model)), _ => Types.Msg.NoOp)), (FSharpOption<Types.Intent>)null);
                case 8 when model.ShareId != Guid.Empty:
                    return Tuple.Create(model, call(then(Helper.uiDependencies.CopyAsync.Invoke(link(model)), _ =>
                    {
                        // The toast waits for the copy to finish; a failing copy shows the error
                        // dialog instead.
                        Helper.uiDependencies.Toast.Invoke("Link copied");
                        return Types.Msg.NoOp;
                    })), (FSharpOption<Types.Intent>)null);
                default:
                    // NoOp, and ShareLink/CopyLink before the share exists or where the platform
                    // has no share service.
                    return Tuple.Create(model, none, (FSharpOption<Types.Intent>)null);
            }
        }
    }
}
