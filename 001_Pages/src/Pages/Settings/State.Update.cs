/*
 * Implements the Settings page's update and its helpers. Messages change the model through copy,
 * store settings as strings in the core's storage, and manage shared folders by both recording
 * their paths and mounting them in the core's VFS. Folder picking, the password change and log-out
 * run through withTimeout, which starts the command and a 60-second timer together and coordinates
 * them through two cancellation token sources. update first matches the messages that carry data,
 * then switches on Tag for the ones that don't.
 */
using System;
using System.Linq;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static WelsaRen.CoreTypes;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using MountedFileSystemInfo = WelsaRen.Dependencies.MountedFileSystemInfo;

namespace Pages.Settings
{
    using Cmd = FSharpList<FSharpFunc<FSharpFunc<Types.Msg, Unit>, Unit>>;
    using Continuations = Tuple<FSharpFunc<Types.Msg, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>;

    public static partial class State
    {
        /// <summary>
        /// Looked up from the core client on every access rather than cached.
        /// </summary>
        private static StringStorage storage => Helper.coreClient.Model.Dependencies.Storage;

        /// <summary>
        /// The empty command, for updates that only change the model.
        /// </summary>
        private static readonly Cmd none = Cmd.Empty;

        /// <summary>
        /// Navigates to the Login URL with no query parameters.
        /// </summary>
        private static Cmd toLogin => Feliz.Router.Cmd.navigate<Types.Msg>(Urls.Global.parseBack(Urls.Global.Url.Login), FSharpList<Tuple<string, string>>.Empty);

        /// <summary>
        /// The shared folders: the mounts of the core's VFS that have a folder of this machine behind
        /// them, except the hidden download folder.
        /// </summary>
        internal static MountedFileSystemInfo[] drives()
        {
            var vfs = Helper.coreClient.Model.VFS;
            // Without a VFS the list is empty. Hidden mounts and mounts with no native path are
            // left out, and ordinal sorting by path keeps the order stable between calls; for
            // example, "/home/a" comes before "/home/b".
            return vfs == null
                ? Array.Empty<MountedFileSystemInfo>()
                : vfs.GetMounts().Select(mount => mount.Value).Where(drive => !drive.Hidden && !string.IsNullOrEmpty(drive.NativePath)).OrderBy(drive => drive.NativePath, StringComparer.Ordinal).ToArray();
        }

        /// <summary>Setup has run ("SetupRun" is true) and chose a download folder.</summary>
        internal static bool setupDone() =>
            string.Equals(storage.Get.Invoke("SetupRun"), true.ToString()) && !string.IsNullOrEmpty(storage.Get.Invoke("DownloadPath"));

        /// <summary>Shares a folder: stored in "DrivePaths" and, once a sign-in has given the device id, mounted under This Device by its name.</summary>
        internal static void addDrive(string nativePath)
        {
            var dependencies = Helper.coreClient.Model.Dependencies;
            dependencies.Storage.SetDrives(dependencies.Storage.GetDrives().Add(nativePath));
            // Read only to build the mount path.
            var deviceId = dependencies.Storage.Get.Invoke("DeviceId");
            // FSCreator may return None for a path it can't open; in that case the folder is
            // stored but not mounted.
            var fs = dependencies.FSCreator.Invoke(nativePath);
            // The mount path is the device id followed by the folder's name; for example, device
            // "d1" and a folder named "Photos" give "/d1/Photos".
            if (!string.IsNullOrEmpty(deviceId) && fs != null)
                Helper.coreClient.Model.VFS.Mount("/" + deviceId + "/" + fs.Value.Name(), fs.Value, false, 0, Shared.EntryMetadata.Folder);
        }

        /// <summary>Stops sharing a folder: out of "DrivePaths" and unmounted; false when it was neither.</summary>
        internal static bool removeDrive(string nativePath)
        {
            // stored keeps the list as it was read before the change, so the return value below
            // still sees whether the path was stored.
            var stored = storage.GetDrives();
            if (stored.Contains(nativePath))
                storage.SetDrives(stored.Remove(nativePath));
            // Matches the native path exactly, and unmounts every mount that has it, not just the
            // first.
            var mounted = drives().Where(drive => drive.NativePath == nativePath).ToArray();
            foreach (var drive in mounted)
                Helper.coreClient.Model.VFS.Unmount(drive.MountedAt);
            return stored.Contains(nativePath) || mounted.Length > 0;
        }

        /// <summary>
        /// Runs a Settings command on a thread of its own: a command that throws gives defaultCmd, and
        /// so does one that has not answered within 60 seconds (its late answer is dropped).
        /// </summary>
        internal static Cmd withTimeout(Types.Msg defaultCmd, FSharpAsync<Types.Msg> aCmd) =>
            Fabulous.Cmd.ofAsyncMsg(FSharpAsync.FromContinuations(FSharpFunc<Continuations, Unit>.FromConverter(continuations =>
            {
                // The success continuation is captured by both the timer and the runner.
                var success = continuations.Item1;
                var cancelTimeout = new CancellationTokenSource();
                var cancelRequest = new CancellationTokenSource();
                // RunOnNewThread receives the command together with defaultCmd.
                FSharpAsync<Types.Msg> runner = DefaultAsyncBuilder.Delay(new RunOnNewThread(defaultCmd, aCmd));
                FSharpAsync<Unit> timer = DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
                    DefaultAsyncBuilder.Bind(FSharpAsync.Sleep(60000), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(__ =>
                    {
                        // The timer reports only if the run has not cancelled it first.
                        if (!cancelTimeout.IsCancellationRequested)
                        {
                            // Cancels the request before reporting, so the run can tell that the
                            // timeout already answered.
                            cancelRequest.Cancel();
                            // After 60000 ms the default message is delivered in place of the
                            // command's own result.
                            success.Invoke(defaultCmd);
                        }
                        return DefaultAsyncBuilder.Zero();
                    }))));
                // Starting the timer with cancelTimeout's token lets a cancellation also stop the
                // 60-second sleep.
                FSharpAsync.Start(timer, FSharpOption<CancellationToken>.Some(cancelTimeout.Token));
                // RunAndReport gets both token sources and the success continuation, so the timer
                // and the run share this state.
                FSharpAsync.Start(DefaultAsyncBuilder.Delay(new RunAndReport(success, cancelTimeout, cancelRequest, runner)), null);
                // Null is the F# unit result of the FromContinuations callback.
                return null;
            })));

        /// <summary>The model with the given fields changed (an argument left null keeps its field).</summary>
        private static Types.Model copy(Types.Model model, string name = null, string downloadName = null, MountedFileSystemInfo[] drives = null, Theme? theme = null,
            string currentPassword = null, string newPassword1 = null, string newPassword2 = null, bool? loading = null, bool? useNative = null,
            FSharpOption<int> setup = null, string server = null, long? chunkSize = null) =>
            new Types.Model(name ?? model.Name, downloadName ?? model.DownloadName, drives ?? model.Drives, theme ?? model.Theme,
                currentPassword ?? model.CurrentPassword, newPassword1 ?? model.NewPassword1, newPassword2 ?? model.NewPassword2, loading ?? model.Loading,
                useNative ?? model.UseNative, setup ?? model.Setup, model.DevSettings, server ?? model.Server, chunkSize ?? model.ChunkSize);

        /// <summary>
        /// Opens the folder picker. A cancelled pick (None, which is null) gives NoOp. Otherwise
        /// the chosen callback runs inside the async, so its side effects happen before its message
        /// is returned.
        /// </summary>
        private static FSharpAsync<Types.Msg> afterPicking(Types.PathLocation location, Func<string, Types.Msg> chosen) =>
            DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Types.Msg>>.FromConverter(_ =>
                DefaultAsyncBuilder.Bind(Helper.uiDependencies.PickFolderAsync.Invoke(null), FSharpFunc<FSharpOption<string>, FSharpAsync<Types.Msg>>.FromConverter(folder =>
                    DefaultAsyncBuilder.Return(folder == null ? Types.Msg.NoOp : chosen(folder.Value))))));

        /// <summary>The page's update: each of the 22 messages.</summary>
        public static Tuple<Types.Model, Cmd> update(Types.Msg msg, Types.Model model)
        {
            // The guards are tried in order: a ChoosePath for the download folder, then for a
            // drive, then any other location.
            switch (msg)
            {
                case Types.Msg.ChoosePath choose when choose.Item.IsDownload:
                    // A failure or a timeout reports FailedToChoose for the same location.
                    return Tuple.Create(model, withTimeout(Types.Msg.NewFailedToChoose(choose.Item), afterPicking(choose.Item, folder =>
                    {
                        // The folder is stored before UpdatePaths, which reads it back from
                        // storage.
                        FSharpFunc<string, string>.InvokeFast(storage.Set, "DownloadPath", folder);
                        return Types.Msg.UpdatePaths;
                    })));
                case Types.Msg.ChoosePath choose when choose.Item.IsDrive:
                    return Tuple.Create(model, withTimeout(Types.Msg.NewFailedToChoose(choose.Item), afterPicking(choose.Item, folder =>
                    {
                        // Stores and, where possible, mounts the folder; UpdatePaths then
                        // refreshes the list from the VFS.
                        addDrive(folder);
                        return Types.Msg.UpdatePaths;
                    })));
                case Types.Msg.ChoosePath choose:
                    // The photo library exists only on the phone.
                    return Tuple.Create(model, Fabulous.Cmd.ofMsg(Types.Msg.NewFailedToChoose(choose.Item)));
                // The drive list is re-read from the VFS after removal; the result of removeDrive
                // is not used here.
                case Types.Msg.RemoveDrive remove:
                    removeDrive(remove.Item);
                    return Tuple.Create(copy(model, drives: drives()), none);
                case Types.Msg.NameChange name:
                    // The name is stored at once, but it is sent to the core only on SetupFinish.
                    FSharpFunc<string, string>.InvokeFast(storage.Set, "Name", name.Item);
                    return Tuple.Create(copy(model, name: name.Item), none);
                case Types.Msg.ThemeChange change:
                    // The theme is stored as its enum name.
                    FSharpFunc<string, string>.InvokeFast(storage.Set, "Theme", change.Item.ToString());
                    // The global theme is switched and the change callback invoked before the
                    // model is updated.
                    Helper.currentTheme = change.Item == Theme.Dark ? Helper.darkTheme : Helper.lightTheme;
                    Helper.onThemechange.Invoke(null);
                    return Tuple.Create(copy(model, theme: change.Item), none);
                // The three password fields live only in the model and are never stored.
                case Types.Msg.CurrentPasswordChange password:
                    return Tuple.Create(copy(model, currentPassword: password.Item), none);
                case Types.Msg.NewPassword1Change password:
                    return Tuple.Create(copy(model, newPassword1: password.Item), none);
                case Types.Msg.NewPassword2Change password:
                    return Tuple.Create(copy(model, newPassword2: password.Item), none);
                case Types.Msg.ChangePasswordResult result:
                    Helper.uiDependencies.Toast.Invoke(result.Item ? "Your password has been changed" : "The password was not changed");
                    // On success all three fields are cleared; either way loading ends.
                    return Tuple.Create(result.Item ? copy(model, currentPassword: "", newPassword1: "", newPassword2: "", loading: false) : copy(model, loading: false), none);
                case Types.Msg.FailedToChoose failed:
                    // The model stays unchanged; this message only shows a toast.
                    Helper.uiDependencies.Toast.Invoke("The folder could not be chosen");
                    return Tuple.Create(model, none);
                case Types.Msg.SetupFinish _:
                {
                    // Marks setup as run. setupDone also requires a download folder.
                    FSharpFunc<string, string>.InvokeFast(storage.Set, "SetupRun", true.ToString());
                    // The name goes to the core only when it is non-empty and differs from the
                    // current display name.
                    if (!string.IsNullOrEmpty(model.Name) && !string.Equals(model.Name, Helper.coreClient.Model.DisplayName))
                        Helper.coreClient.Dispatch(CoreMsg.NewName(model.Name));
                    // After setup, the page navigates to NewFiles at the root (an empty path
                    // list).
                    return Tuple.Create(model, Feliz.Router.Cmd.navigate<Types.Msg>(Urls.Global.parseBack(Urls.Global.Url.NewFiles(FSharpList<string>.Empty)), FSharpList<Tuple<string, string>>.Empty));
                }
                case Types.Msg.SetServer server:
                    FSharpFunc<string, string>.InvokeFast(storage.Set, "Server", server.Item);
                    return Tuple.Create(copy(model, server: server.Item), none);
                case Types.Msg.SetChunkSize chunkSize:
                    // The chunk size is stored as its decimal text.
                    FSharpFunc<string, string>.InvokeFast(storage.Set, "ChunkSize", chunkSize.Item.ToString());
                    return Tuple.Create(copy(model, chunkSize: chunkSize.Item), none);
                case Types.Msg.ShowErrorMessage error:
                    Helper.uiDependencies.Toast.Invoke(error.Item);
                    // Also ends loading, since this message is the fallback for a failed log-out
                    // and the password mismatch.
                    return Tuple.Create(copy(model, loading: false), none);
            }

            // The tag numbers follow the order of the Msg union; the comments name each case.
            switch (msg.Tag)
            {
                case 2: // LogOut: the log-out chain has finished.
                    // Clears loading and navigates to Login.
                    return Tuple.Create(copy(model, loading: false), toLogin);
                case 3: // IntentLogOut
                    // Loading is not set here. A failure or a timeout shows the error message
                    // instead of logging out.
                    return Tuple.Create(model, withTimeout(Types.Msg.NewShowErrorMessage("Logging out failed, please try again"), DefaultAsyncBuilder.Delay(LogOutCommand.Instance)));
                case 9: // ChangePassword
                {
                    // An empty new password or a repeat that differs stops the change before any
                    // request; the current password is not checked here.
                    if (string.IsNullOrEmpty(model.NewPassword1) || !string.Equals(model.NewPassword1, model.NewPassword2))
                        return Tuple.Create(model, Fabulous.Cmd.ofMsg(Types.Msg.NewShowErrorMessage("The new password and its repeat do not match")));
                    // The field values are copied into locals so that the request uses this
                    // model's values.
                    string currentPassword = model.CurrentPassword, newPassword = model.NewPassword1;
                    // LoginToken.Value assumes a signed-in core.
                    FSharpAsync<Types.Msg> change = DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Types.Msg>>.FromConverter(_ =>
                        DefaultAsyncBuilder.Bind(API.ChangePasswordForUser.Invoke(Tuple.Create(Helper.coreClient.Model.LoginToken.Value.Token, currentPassword, newPassword, (FSharpOption<Guid>)null)),
                            FSharpFunc<bool, FSharpAsync<Types.Msg>>.FromConverter(changed => DefaultAsyncBuilder.Return(Types.Msg.NewChangePasswordResult(changed))))));
                    // A throw or a timeout gives ChangePasswordResult(false), which shows a toast
                    // and clears loading.
                    return Tuple.Create(copy(model, loading: true), withTimeout(Types.Msg.NewChangePasswordResult(false), change));
                }
                case 11: // ToggleNative
                    // Only flips the model flag; nothing is stored.
                    return Tuple.Create(copy(model, useNative: !model.UseNative), none);
                case 12: // UpdatePaths
                    // A missing download path shows as "".
                    return Tuple.Create(copy(model, downloadName: storage.Get.Invoke("DownloadPath") ?? "", drives: drives()), none);
                case 14: // SetupNext
                    // Moves forward only inside the wizard, below SETUP_END, and when
                    // nextButtonEnabled allows it; for example, Setup Some 1 becomes Some 2.
                    return Tuple.Create(model.Setup != null && model.Setup.Value < Types.SETUP_END && Types.nextButtonEnabled(model) ? copy(model, setup: FSharpOption<int>.Some(model.Setup.Value + 1)) : model, none);
                case 15: // SetupBack
                    // Moves back only inside the wizard and above SETUP_START; otherwise the model
                    // is unchanged.
                    return Tuple.Create(model.Setup != null && model.Setup.Value > Types.SETUP_START ? copy(model, setup: FSharpOption<int>.Some(model.Setup.Value - 1)) : model, none);
                case 20: // RestartCore: the core starts again signed out, so the page goes to Login as log-out does.
                    Helper.coreClient.Dispatch(CoreMsg.Restart);
                    return Tuple.Create(model, toLogin);
                // Any tag not listed returns the model unchanged, with no command.
                default: // NoOp
                    return Tuple.Create(model, none);
            }
        }
    }
}
