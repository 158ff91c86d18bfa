/*
 * Exercises the Settings page's init, update and view, the app's URL handling and the first-run
 * Setup wizard over a TestCore. Sign-in and log-out go to the ServerFixture server. Start replaces
 * the Helper globals with that core, a download manager that records its messages, and UI
 * services. In those services the folder picker returns pickedFolder (or nothing when it is null),
 * the title-and-text question always answers true, and toasts are kept in a list. Run executes a
 * command and waits for a given number of messages. Tests feed those messages back into update and
 * check the stored settings, the core model and the router history.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Shared;
using Xunit;
using static WelsaRen.CoreTypes;
using Msg = Pages.Settings.Types.Msg;
using Model = Pages.Settings.Types.Model;
using SettingsState = Pages.Settings.State;
using Cmd = Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Pages.Settings.Types.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>;

/// <summary>The Settings page's update and the Setup wizard's Next button, on a real core.</summary>
[Collection("Shell")]
public class SettingsTests : IClassFixture<ServerFixture>
{
    readonly string url;
    readonly IDefaultApi api;
    readonly List<string> toasts = new List<string>();
    readonly List<Services.DownloadManager.Types.Msg> downloadMessages = new List<Services.DownloadManager.Types.Msg>();
    /// <summary>
    /// The picker reads this field when it runs. Tests set it before a pick and set it to null to
    /// make the picker return nothing.
    /// </summary>
    string pickedFolder;

    public SettingsTests(ServerFixture server)
    {
        url = server.App.Urls.First();
        api = server.Api;
    }

    /// <summary>
    /// Model can be set, and Dispatch hands every message to the Sent delegate.
    /// </summary>
    sealed class Recorder<TModel, TMsg> : ICoreClient<TModel, TMsg>
    {
        public TModel Model { get; set; }
        public Action<TMsg> Sent;
        public void Dispatch(TMsg msg) => Sent(msg);
    }

    /// <summary>A core as the app builds it, plus UI services that answer yes, pick pickedFolder and keep toasts.</summary>
    TestCore Start(Dictionary<string, string> settings = null)
    {
        // Passing null settings gives the core an empty settings store.
        var core = new TestCore(settings ?? new Dictionary<string, string>());
        Helper.coreClient = core.Client;
        Helper.downloadManager = new Recorder<Services.DownloadManager.Types.Model, Services.DownloadManager.Types.Msg> { Sent = downloadMessages.Add };
        // The first service is the folder picker, the fifth adds toasts, and the sixth takes a
        // title and text and always returns true.
        Helper.uiDependencies = new UIDependencies.Dependencies(
            FuncConvert.FromFunc<Unit, FSharpAsync<FSharpOption<string>>>(_ => FSharpAsync.AwaitTask(System.Threading.Tasks.Task.FromResult(pickedFolder == null ? null : FSharpOption<string>.Some(pickedFolder)))),
            null, null, null, FuncConvert.FromAction<string>(toasts.Add),
            FuncConvert.FromFunc<string, string, FSharpAsync<bool>>((title, text) => FSharpAsync.AwaitTask(System.Threading.Tasks.Task.FromResult(true))),
            null, null, null, null, FSharpList<string>.Empty, null, null, Tuple.Create(800.0, 600.0));
        return core;
    }

    /// <summary>Runs a command and waits for the messages it sends.</summary>
    static List<Msg> Run(Cmd cmd, int count)
    {
        var sent = new List<Msg>();
        foreach (var sub in cmd)
            sub.Invoke(FuncConvert.FromAction<Msg>(msg => { lock (sent) sent.Add(msg); }));
        // With a count of 0 this returns at once with whatever has been sent so far. That count is
        // used for commands whose effect on the router is all that gets checked.
        TestCore.WaitFor(() => { lock (sent) return sent.Count >= count; });
        return sent;
    }

    /// <summary>
    /// Builds a model that stands on Setup page `page` with the given name and download folder, and
    /// fills every other field with a fixed value.
    /// </summary>
    static Model Setup(int page, string name = "", string downloadName = "") =>
        new Model(name, downloadName, Array.Empty<WelsaRen.Dependencies.MountedFileSystemInfo>(), Theme.Light, "", "", "", false, false, FSharpOption<int>.Some(page), false, null, 0L);

    [Fact]
    public void NameIsStoredAndShown()
    {
        var core = Start();
        // NameChange stores the name at once, so running init again reads "Studio" back.
        var (model, _) = SettingsState.update(Msg.NewNameChange("Studio"), SettingsState.init(null).Item1);
        Assert.Equal("Studio", model.Name);
        Assert.Equal("Studio", core.Settings["Name"]);
        Assert.Equal("Studio", SettingsState.init(null).Item1.Name);
    }

    [Fact]
    public void ThemeIsAppliedAtOnceAndStored()
    {
        var core = Start();
        var applied = 0;
        // Counts calls to the theme-change hook. ThemeChange must store "Dark", switch
        // currentTheme to the dark theme object and call the hook exactly once.
        Helper.onThemechange = FuncConvert.FromAction(() => applied++);
        var (model, _) = SettingsState.update(Msg.NewThemeChange(Theme.Dark), SettingsState.init(null).Item1);
        Assert.Equal(Theme.Dark, model.Theme);
        Assert.Equal("Dark", core.Settings["Theme"]);
        Assert.Same(Helper.darkTheme, Helper.currentTheme);
        Assert.Equal(1, applied);
        SettingsState.update(Msg.NewThemeChange(Theme.Light), model);
        Assert.Same(Helper.lightTheme, Helper.currentTheme);
    }

    [Fact]
    public void AddedFolderIsMountedUnderThisDeviceAndRemovedFromItsRow()
    {
        var deviceId = Guid.NewGuid().ToString();
        var core = Start(new Dictionary<string, string> { ["DeviceId"] = deviceId });
        pickedFolder = Directory.CreateTempSubdirectory("shared-").FullName;
        try
        {
            var model = SettingsState.init(null).Item1;
            Assert.Empty(model.Drives);
            // Choosing a drive runs the picker and answers UpdatePaths. Updating with it reloads
            // the drives from storage and shows the new one mounted at "/<device id>/<folder
            // name>".
            var sent = Run(SettingsState.update(Msg.NewChoosePath(Pages.Settings.Types.PathLocation.Drive), model).Item2, 1);
            Assert.Equal(Msg.UpdatePaths, sent.Single());
            model = SettingsState.update(Msg.UpdatePaths, model).Item1;
            var drive = Assert.Single(model.Drives);
            Assert.Equal(pickedFolder, drive.NativePath);
            Assert.Equal("/" + deviceId + "/" + Path.GetFileName(pickedFolder), drive.MountedAt);
            Assert.Contains(pickedFolder, core.Client.Model.Dependencies.Storage.GetDrives());

            // RemoveDrive drops the drive from the model, the VFS mounts and storage. Calling
            // removeDrive a second time returns false.
            model = SettingsState.update(Msg.NewRemoveDrive(pickedFolder), model).Item1;
            Assert.Empty(model.Drives);
            Assert.DoesNotContain(drive.MountedAt, core.Client.Model.VFS.GetMounts().Select(mount => mount.Key));
            Assert.Empty(core.Client.Model.Dependencies.Storage.GetDrives());
            // Removing it again finds nothing to remove.
            Assert.False(SettingsState.removeDrive(pickedFolder));
        }
        finally
        {
            // A non-recursive delete is enough because the test writes nothing into the picked
            // folder.
            Directory.Delete(pickedFolder);
            pickedFolder = null;
        }
    }

    [Fact]
    public void DownloadFolderIsStoredAndACancelledPickerChangesNothing()
    {
        var core = Start();
        // This path is only stored as text and is never created on disk.
        pickedFolder = "/tmp/downloads-here";
        var model = SettingsState.init(null).Item1;
        Assert.Equal(Msg.UpdatePaths, Run(SettingsState.update(Msg.NewChoosePath(Pages.Settings.Types.PathLocation.Download), model).Item2, 1).Single());
        Assert.Equal("/tmp/downloads-here", SettingsState.update(Msg.UpdatePaths, model).Item1.DownloadName);
        pickedFolder = null;
        // When the picker returns nothing, ChoosePath answers NoOp and the stored DownloadPath
        // stays as it was.
        Assert.Equal(Msg.NoOp, Run(SettingsState.update(Msg.NewChoosePath(Pages.Settings.Types.PathLocation.Download), model).Item2, 1).Single());
        Assert.Equal("/tmp/downloads-here", core.Settings["DownloadPath"]);
    }

    [Fact]
    public void MismatchedNewPasswordsAreRefusedWithoutAServerCall()
    {
        Start();
        var model = SettingsState.init(null).Item1;
        model = SettingsState.update(Msg.NewCurrentPasswordChange("ann-password"), model).Item1;
        model = SettingsState.update(Msg.NewNewPassword1Change("new-one"), model).Item1;
        model = SettingsState.update(Msg.NewNewPassword2Change("new-two"), model).Item1;
        // Two different new passwords leave Loading false, and the command answers
        // ShowErrorMessage. Updating with that message toasts exactly its text.
        var (after, cmd) = SettingsState.update(Msg.ChangePassword, model);
        Assert.False(after.Loading);
        var error = Assert.IsType<Msg.ShowErrorMessage>(Run(cmd, 1).Single());
        SettingsState.update(error, after);
        Assert.Equal(error.Item, toasts.Single());
    }

    [Fact]
    public void LogOutDisablesTheDeviceClearsStorageKeepsThemeAndServerAndGoesToLogin()
    {
        // The settings give the server URL, a dark theme and SetupRun. Login goes through the
        // core's dispatch, and the success callback captures the token.
        var core = Start(new Dictionary<string, string> { ["Server"] = url, ["Theme"] = "Dark", ["SetupRun"] = "True" });
        string token = null;
        core.Client.Dispatch(CoreMsg.NewLoginAttempt(new LoginModel("bob@example.com", "bob-password"), FuncConvert.FromAction(() => { }), FuncConvert.FromAction<string>(t => token = t)));
        TestCore.WaitFor(() => token != null);
        var deviceId = core.Client.Model.LoginToken.Value.DeviceId;
        // Asks the server, with the token, whether this device is currently marked online.
        bool Online() => FSharpAsync.RunSynchronously(api.GetDevicesForUser.Invoke(Tuple.Create(token, (FSharpOption<Guid>)null, FSharpList<Guid>.Empty)), null, null)[deviceId].IsOnline;
        Assert.True(Online());

        var model = SettingsState.init(null).Item1;
        // With the question answered yes, IntentLogOut answers LogOut. By then the device is
        // offline and only Theme and Server remain (PrivateKey is left out of the comparison). The
        // dark theme stays, the token is cleared, and the download manager got LogOut.
        var sent = Run(SettingsState.update(Msg.IntentLogOut, model).Item2, 1);
        Assert.Equal(Msg.LogOut, sent.Single());
        Assert.False(Online());
        Assert.Equal(new Dictionary<string, string> { ["Theme"] = "Dark", ["Server"] = url }, core.Settings.Where(setting => setting.Key != "PrivateKey").ToDictionary(setting => setting.Key, setting => setting.Value));
        Assert.Same(Helper.darkTheme, Helper.currentTheme);
        Assert.Null(core.Client.Model.LoginToken);
        Assert.Equal(Services.DownloadManager.Types.Msg.LogOut, downloadMessages.Single());

        Feliz.Router.urlChanged = FuncConvert.FromAction<FSharpList<string>>(_ => { });
        // The LogOut command moves the router to the Login page.
        Run(SettingsState.update(Msg.LogOut, model).Item2, 0);
        Assert.Equal(ListModule.OfArray(new[] { "Login" }), Feliz.Router.urlHistory.Head.Item1);
        // Leaving Settings does not pass the cleared name to the core, which signs in with it.
        UILibrary.Eto.State.handleUrlChanged(new Types.Model(Helper.uiDependencies, false, null, null, Urls.Global.Url.Settings, true, false, false, Tuple.Create(800.0, 600.0)), Urls.Global.Url.Login, null);
        // Waits 200 ms for any work started by the URL change, then checks the display name is
        // still "test machine".
        System.Threading.Thread.Sleep(200);
        Assert.Equal("test machine", core.Client.Model.DisplayName);
    }

    [Fact]
    public void RestartCoreEndsOnTheLoginPage()
    {
        Start();
        Feliz.Router.urlChanged = FuncConvert.FromAction<FSharpList<string>>(_ => { });
        // RestartCore's command also moves the router to the Login page.
        Run(SettingsState.update(Msg.RestartCore, SettingsState.init(null).Item1).Item2, 0);
        Assert.Equal(ListModule.OfArray(new[] { "Login" }), Feliz.Router.urlHistory.Head.Item1);
    }

    [Fact]
    public void TheServerBoxShowsOnlyWithTheDevSettingsSwitchOn()
    {
        // Starts a core with the given settings, renders the view with a dispatch that returns
        // each message unchanged, and collects the texts. "SERVER" shows only when DevSettings is
        // "True"; "False" or no setting hides it.
        List<string> Shown(Dictionary<string, string> settings)
        {
            Start(settings);
            return WidgetTree.Texts(Pages.Settings.View.view(SettingsState.init(null).Item1, FuncConvert.FromFunc<Msg, Msg>(msg => msg)).Compile());
        }
        Assert.Contains("SERVER", Shown(new Dictionary<string, string> { ["DevSettings"] = "True" }));
        Assert.DoesNotContain("SERVER", Shown(new Dictionary<string, string> { ["DevSettings"] = "False" }));
        Assert.DoesNotContain("SERVER", Shown(null));
    }

    [Fact]
    public void TheStoredChunkSizeIsTheOneStreamsAndDownloadsUse()
    {
        Start();
        // Expects 65536 right after Start. Applying SetChunkSize then changes the global
        // Config.chunkSize to 4096 at once.
        Assert.Equal(65536L, WelsaRen.Config.chunkSize);
        SettingsState.update(Msg.NewSetChunkSize(4096L), SettingsState.init(null).Item1);
        Assert.Equal(4096L, WelsaRen.Config.chunkSize);
    }

    [Fact]
    public void AfterSignInFilesWaitsForTheFirstRunSetup()
    {
        // Signed in, but with no SetupRun setting: a URL change to Files is sent to Setup page 0
        // in the router history instead.
        var core = Start(new Dictionary<string, string> { ["Server"] = url });
        string token = null;
        core.Client.Dispatch(CoreMsg.NewLoginAttempt(new LoginModel("bob@example.com", "bob-password"), FuncConvert.FromAction(() => { }), FuncConvert.FromAction<string>(t => token = t)));
        TestCore.WaitFor(() => token != null);
        var app = new Types.Model(Helper.uiDependencies, false, null, null, Urls.Global.Url.Login, false, false, false, Tuple.Create(800.0, 600.0));
        Feliz.Router.urlChanged = FuncConvert.FromAction<FSharpList<string>>(_ => { });
        foreach (var sub in UILibrary.Eto.State.update(Types.Msg.NewUrlChanged(Urls.Global.Url.NewFiles(FSharpList<string>.Empty)), app).Item2)
            sub.Invoke(FuncConvert.FromAction<Types.Msg>(_ => { }));
        Assert.Equal(Urls.Global.Url.NewSetup(0), Urls.Global.parseUrl(Feliz.Router.urlHistory.Head.Item1));
    }

    [Fact]
    public void NextFollowsTheWizardPagesAndFinishingStoresSetupRunAndOpensFiles()
    {
        var core = Start();
        // The button text depends on the page: 0 shows "Let's Get Started", 1 shows "Next" and 3
        // shows "Finish".
        Assert.Equal("Let's Get Started", Pages.Settings.Types.nextButtonText(Setup(0)));
        Assert.Equal("Next", Pages.Settings.Types.nextButtonText(Setup(1)));
        Assert.Equal("Finish", Pages.Settings.Types.nextButtonText(Setup(3)));
        // Page 1 needs a device name, page 2 a download folder.
        Assert.False(Pages.Settings.Types.nextButtonEnabled(Setup(1)));
        // SetupNext on page 1 with no name returns the model unchanged; with a name it moves to
        // page 2.
        Assert.Equal(Setup(1), SettingsState.update(Msg.SetupNext, Setup(1)).Item1);
        Assert.Equal(FSharpOption<int>.Some(2), SettingsState.update(Msg.SetupNext, Setup(1, name: "Desk")).Item1.Setup);
        Assert.False(Pages.Settings.Types.nextButtonEnabled(Setup(2, name: "Desk")));
        // Page 2 with a download folder moves on to page 3, and SetupBack goes from page 2 back to
        // page 1.
        Assert.Equal(FSharpOption<int>.Some(3), SettingsState.update(Msg.SetupNext, Setup(2, "Desk", "/tmp")).Item1.Setup);
        Assert.Equal(FSharpOption<int>.Some(1), SettingsState.update(Msg.SetupBack, Setup(2, "Desk", "/tmp")).Item1.Setup);
        // On page 3 the button's command is SetupFinish(false).
        Assert.Equal(Msg.NewSetupFinish(false), Pages.Settings.Types.nextButtonCommand(Setup(3)));

        Feliz.Router.urlChanged = FuncConvert.FromAction<FSharpList<string>>(_ => { });
        // Running the finish command stores SetupRun as "True" and opens the Files root. The
        // core's display name becomes "Desk" asynchronously, so the test waits for it.
        Run(SettingsState.update(Pages.Settings.Types.nextButtonCommand(Setup(3, "Desk", "/tmp")), Setup(3, "Desk", "/tmp")).Item2, 0);
        Assert.Equal("True", core.Settings["SetupRun"]);
        Assert.Equal(Urls.Global.Url.NewFiles(FSharpList<string>.Empty), Urls.Global.parseUrl(Feliz.Router.urlHistory.Head.Item1));
        TestCore.WaitFor(() => core.Client.Model.DisplayName == "Desk");
    }
}
