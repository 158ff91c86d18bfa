/*
 * Holds the core's start and its message handling in the update-loop shape: init builds a
 * signed-out model and its VFS, and update turns each CoreMsg into a new model plus a list of
 * commands. Each command is a function that receives the dispatcher and may dispatch a later
 * message. init sets the static currentStorage and clears currentToken; the server address, the
 * chunk size and the event log all read these. Sign-in is asynchronous: LoginAttempt marks the
 * model as logging in and starts the API call. Its outcome comes back as a LoginResult, which ends
 * logging in and runs the caller's failure or success callback.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Shared;
using static WelsaRen.CoreTypes;

namespace WelsaRen
{
    /// <summary>The core's init and update, and the event log that posts to the server.</summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class CoreState
    {
        /// <summary>The folders the sidebar links to besides this device's own.</summary>
        internal const string MyDevicesPath = "/8ddcca43-3362-48cb-b076-bdd604e05722";

        /// <summary>
        /// init mounts this as an in-memory folder named Shared, passing 2 where My Devices gets 1
        /// and the other mounts get 0.
        /// </summary>
        internal const string SharedPath = "/e6a7bfe6-74ce-4d55-9811-1286e53230f3";

        /// <summary>
        /// A fixed path for the download folder, unlike This Device, which sits under the device
        /// id; init mounts it hidden, and only when storage holds a "DownloadPath".
        /// </summary>
        internal const string DownloadsPath = "/_Downloads";

        /// <summary>The login token of the running core, sent with logged events.</summary>
        internal static FSharpOption<string> currentToken;

        /// <summary>
        /// A fresh empty command list, for updates that start nothing.
        /// </summary>
        internal static FSharpList<FSharpFunc<FSharpFunc<CoreMsg, Unit>, Unit>> noCommands => FSharpList<FSharpFunc<FSharpFunc<CoreMsg, Unit>, Unit>>.Empty;

        /// <summary>A command that runs the async and dispatches the message it gives.</summary>
        internal static FSharpList<FSharpFunc<FSharpFunc<CoreMsg, Unit>, Unit>> commandOfAsync(FSharpAsync<CoreMsg> computation)
        {
            // The computation starts only when the loop runs the command with its dispatcher, not
            // when the list is built, and the command returns at once.
            return FSharpList<FSharpFunc<FSharpFunc<CoreMsg, Unit>, Unit>>.Cons(FSharpFunc<FSharpFunc<CoreMsg, Unit>, Unit>.FromConverter(dispatch =>
            {
                // The message is dispatched only when the task ran to completion, so a faulted or
                // cancelled run dispatches nothing. Any failure must therefore become a message
                // inside the computation, as the sign-in's try/catch does.
                Streams.run(computation).ContinueWith(task => dispatch.Invoke(task.Result), TaskContinuationOptions.OnlyOnRanToCompletion);
                return null;
            }), FSharpList<FSharpFunc<FSharpFunc<CoreMsg, Unit>, Unit>>.Empty);
        }

        /// <summary>
        /// The action runs synchronously when the loop executes the command and dispatches nothing;
        /// update uses it to call back into the host after the new model is built.
        /// </summary>
        internal static FSharpList<FSharpFunc<FSharpFunc<CoreMsg, Unit>, Unit>> commandOfAction(Action action)
        {
            return FSharpList<FSharpFunc<FSharpFunc<CoreMsg, Unit>, Unit>>.Cons(FSharpFunc<FSharpFunc<CoreMsg, Unit>, Unit>.FromConverter(dispatch =>
            {
                action();
                return null;
            }), FSharpList<FSharpFunc<FSharpFunc<CoreMsg, Unit>, Unit>>.Empty);
        }

        /// <summary>Mounts one folder through the host's FSCreator; a host that makes none mounts nothing.</summary>
        internal static void mountFolder(Dependencies.IMountableFileSystem vfs, CoreTypes.Dependencies deps, string nativePath, bool hidden, Func<Dependencies.IFileSystem, string> mountKey)
        {
            // An empty or missing setting mounts nothing, so a path that was never stored leaves
            // no folder.
            if (string.IsNullOrEmpty(nativePath)) return;
            // FSCreator returns an F# option, where null is None, so a host that opens nothing
            // leaves the VFS unchanged.
            var fs = deps.FSCreator.Invoke(nativePath);
            // The mount key is computed from the created file system, which lets mountDevice name
            // each folder after it.
            if (fs != null) vfs.Mount(mountKey(fs.Value), fs.Value, hidden, 0, EntryMetadata.Folder);
        }

        /// <summary>This device's folder: "This Device" with the shared folders of "DrivePaths" mounted in it by name.</summary>
        internal static void mountDevice(Dependencies.IMountableFileSystem vfs, CoreTypes.Dependencies deps, string deviceId)
        {
            var devicePath = "/" + deviceId;
            // When Mount returns false, none of the drives below are mounted under this path.
            if (!vfs.Mount(devicePath, new Dependencies.InMemoryFileSystem("This Device"), false, 0, EntryMetadata.Folder)) return;
            // Each drive path from storage becomes a folder under This Device, keyed by its file
            // system's Name: a file system naming itself Photos mounts at /{deviceId}/Photos.
            foreach (var drive in deps.Storage.GetDrives())
            {
                mountFolder(vfs, deps, drive, false, fs => devicePath + "/" + fs.Name());
            }
        }

        /// <summary>
        /// The core as it starts, signed out: the device key pair from storage, the display name,
        /// and the VFS with My Devices, Shared, the download folder and, once a sign-in has
        /// stored the device id, This Device with its shared folders.
        /// </summary>
        public static Tuple<CoreModel, FSharpList<FSharpFunc<FSharpFunc<CoreMsg, Unit>, Unit>>> init(CoreTypes.Dependencies deps)
        {
            // This is set first because serverUrl and Config.chunkSize read the static; a restart
            // through init clears the token but keeps this storage.
            CoreTypes.currentStorage = deps.Storage;
            currentToken = null;
            var storage = deps.Storage;
            // Storage supplies the 32-byte seed, and the public key is derived from it each time
            // init runs.
            var keyPair = DependenciesImplementation.ed25519.KeyPairFromPrivateKey(storage.CreateOrGetPrivateKey());
            var displayName = storage.Get.Invoke("Name");
            var vfs = new Dependencies.VFS();
            vfs.Mount(MyDevicesPath, new Dependencies.InMemoryFileSystem("My Devices"), false, 1, EntryMetadata.Folder);
            vfs.Mount(SharedPath, new Dependencies.InMemoryFileSystem("Shared"), false, 2, EntryMetadata.Folder);
            mountFolder(vfs, deps, storage.Get.Invoke("DownloadPath"), true, fs => DownloadsPath);
            // The device id is stored only after a successful sign-in, so a first run shows no
            // This Device until then.
            var deviceId = storage.Get.Invoke("DeviceId");
            if (!string.IsNullOrEmpty(deviceId)) mountDevice(vfs, deps, deviceId);
            var mappedPaths = storage.GetMappedPaths();
            // The mapped paths are turned around so that each value keys its own key; if two keys
            // share one value, MapModule.OfSeq keeps the later pair.
            var mappedShares = MapModule.OfSeq(mappedPaths.Select(pair => Tuple.Create(pair.Value, pair.Key)));
            // The core starts signed out, not logging in, with the bridge disconnected and no
            // peers or devices; when no name is stored, the display name falls back to the host's
            // GetName.
            var model = new CoreModel(keyPair, MapModule.Empty<string, Peer>(), MapModule.Empty<Guid, DateTime>(),
                MapModule.Empty<Guid, Tuple<Type, FSharpFunc<object, Unit>, FSharpFunc<Exception, Unit>>>(), BridgeConnectionState.Disconnected, null, deps,
                string.IsNullOrEmpty(displayName) ? deps.GetName.Invoke(null) : displayName, SetModule.Empty<string>(), null, mappedPaths, mappedShares,
                MapModule.Empty<Guid, Device>(), vfs, false, null, MapModule.Empty<string, FSharpList<BridgeMessages.ClientBridgeMsg>>(), false);
            return Tuple.Create(model, noCommands);
        }

        /// <summary>
        /// Copies every field of the model except the token, the logging-in flag and the display
        /// name, which the update cases change.
        /// </summary>
        internal static CoreModel withLogin(CoreModel model, FSharpOption<TokenResult> loginToken, bool loggingIn, string displayName)
        {
            return new CoreModel(model.Id, model.Peers, model.PendingConnections, model.Callbacks, model.BridgeConnected, model.Hub, model.Dependencies,
                displayName, model.LocalGroups, loginToken, model.MappedPaths, model.MappedShares, model.Devices, model.VFS, loggingIn,
                model.ApiVersionCompatible, model.ScheduledBridgeMessages, model.IdReceived);
        }

        /// <summary>Signs in, names the device, or starts over signed out (a fresh model from init).</summary>
        public static Tuple<CoreModel, FSharpList<FSharpFunc<FSharpFunc<CoreMsg, Unit>, Unit>>> update(CoreTypes.Dependencies deps, CoreMsg msg, CoreModel model)
        {
            switch (msg)
            {
                case CoreMsg.LoginAttempt attempt:
                {
                    // The registration sent with the login carries this device's public key, its
                    // type and info, its display name and this assembly's version.
                    var registration = new DeviceRegistration(model.Id.PublicStr, null, deps.DeviceType, deps.DeviceInfo, model.DisplayName,
                        typeof(CoreState).Assembly.GetName().Version.ToString());
                    // The try/catch turns an unreachable server or a bad reply into a LoginResult
                    // without a token. Without it, commandOfAsync would dispatch nothing for the
                    // faulted task, and logging in would never end.
                    var login = Streams.ofTask(async () =>
                    {
                        try
                        {
                            var result = await Streams.run(API.Login.Invoke(Tuple.Create(attempt.Item1, registration)));
                            // An Error result from the server is handled like an exception: no
                            // token, and the failure callback runs.
                            return CoreMsg.NewLoginResult(result.IsOk ? FSharpOption<TokenResult>.Some(result.ResultValue) : null, attempt.Item2, attempt.Item3);
                        }
                        catch (Exception e)
                        {
                            Console.Error.WriteLine("Sign-in failed: " + e.Message);
                            return CoreMsg.NewLoginResult(null, attempt.Item2, attempt.Item3);
                        }
                    });
                    // The current token is kept while the model is marked as logging in; both
                    // callbacks travel on inside the result message.
                    return Tuple.Create(withLogin(model, model.LoginToken, true, model.DisplayName), commandOfAsync(login));
                }
                // Only a result carrying a token lands here; None falls through to the next case.
                case CoreMsg.LoginResult answer when answer.Item1 != null:
                {
                    var token = answer.Item1.Value;
                    // This is set before the callback, so events logged from then on carry the
                    // token.
                    currentToken = FSharpOption<string>.Some(token.Token);
                    // The device id is stored so later runs of init mount This Device, and it is
                    // mounted right away for this session.
                    deps.Storage.Set.Invoke("DeviceId").Invoke(token.DeviceId.ToString());
                    mountDevice(model.VFS, deps, token.DeviceId.ToString());
                    // The success callback runs as a command, after the model has left the
                    // logging-in state.
                    return Tuple.Create(withLogin(model, answer.Item1, false, model.DisplayName), commandOfAction(() => answer.Item3.Invoke(token.Token)));
                }
                case CoreMsg.LoginResult refused:
                    // A refused or failed sign-in drops any earlier token and runs the failure
                    // callback with unit.
                    return Tuple.Create(withLogin(model, null, false, model.DisplayName), commandOfAction(() => refused.Item2.Invoke(null)));
                case CoreMsg.Name name:
                {
                    // The name is stored even when signed out, and init reads it back as the
                    // display name.
                    deps.Storage.Set.Invoke("Name").Invoke(name.Item);
                    var token = model.LoginToken;
                    // Only a signed-in core tells the server. The call is not awaited, and a
                    // failure only reaches the error console.
                    var tellServer = token == null ? noCommands : commandOfAction(() => FSharpAsync.Start(Streams.ofTask(async () =>
                    {
                        try
                        {
                            await Streams.run(API.SetDeviceName.Invoke(Tuple.Create(token.Value.Token, token.Value.DeviceId, name.Item)));
                        }
                        catch (Exception e)
                        {
                            Console.Error.WriteLine("Setting the device name failed: " + e.Message);
                        }
                    }), null));
                    return Tuple.Create(withLogin(model, model.LoginToken, model.LoggingIn, name.Item), tellServer);
                }
                // The only other message is Restart. init builds a new model and VFS and clears
                // currentToken, so the earlier token, peers and devices are gone.
                default:
                    // Restart
                    return init(deps);
            }
        }

        /// <summary>Posts an event to the server's log with the signed-in token, if any; failures only reach the console.</summary>
        [CompilationMapping(SourceConstructFlags.Value)]
        public static FSharpFunc<EventType, Unit> logEvent { get; } = FSharpFunc<EventType, Unit>.FromConverter(eventType =>
        {
            // The token is read when the event is logged, not when the post runs, so a later
            // sign-in or restart does not change it.
            var token = currentToken;
            // Started without waiting and without a cancellation token, so the caller returns at
            // once.
            FSharpAsync.Start(Streams.ofTask(async () =>
            {
                try
                {
                    // The token may be None, in which case the event is posted without one.
                    await Streams.run(API.Event.Invoke(Tuple.Create(token, eventType)));
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("Logging an event failed: " + e.Message);
                }
            }), null);
            return null;
        });

        /// <summary>
        /// Sends an exception as an Error event with its message and stack trace through logEvent,
        /// so it is just as unawaited.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Value)]
        public static FSharpFunc<Exception, Unit> logException { get; } = FSharpFunc<Exception, Unit>.FromConverter(e => logEvent.Invoke(EventType.NewError(e.Message, e.StackTrace)));
    }
}
