/*
 * Tests the core's state handling through TestCore, a core client whose settings storage is a
 * plain dictionary. A test can seed settings, read back what the core wrote, and build a second
 * client over the same dictionary to check that a value survives a restart. The tests cover the
 * first start, mounting local folders, naming the device, and accepting, refusing and clearing a
 * sign-in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Shared;
using WelsaRen;
using Xunit;
using static WelsaRen.CoreTypes;
using CoreCommands = Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<WelsaRen.CoreTypes.CoreMsg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>;

/// <summary>A core client built as FileProviderClass.BuildCoreClient builds it, over settings kept in a dictionary.</summary>
public sealed class TestCore
{
    public readonly Dictionary<string, string> Settings;
    public readonly ICoreClient<CoreModel, CoreMsg> Client;
    public int ModelChanges;

    public TestCore(Dictionary<string, string> settings = null)
    {
        Settings = settings ?? new Dictionary<string, string>();
        // A read returns null for a missing key, a write overwrites, and clear empties the whole
        // dictionary; a write returns null because that is how F# unit appears in C#.
        var storage = new StringStorage(
            FuncConvert.FromFunc<string, string>(key => Settings.TryGetValue(key, out var value) ? value : null),
            FuncConvert.FromFunc<string, string, Unit>((key, value) => { Settings[key] = value; return null; }),
            FuncConvert.FromAction<Unit>(_ => Settings.Clear()));
        // The display-name function returns "test machine", which the first-start test expects as
        // DisplayName; notifications are dropped, and any path gets a FileSystem.FS over it.
        var dependencies = new CoreTypes.Dependencies(storage, FuncConvert.FromFunc<Unit, string>(_ => "test machine"),
            FuncConvert.FromAction<Notification>(_ => { }),
            FuncConvert.FromFunc<string, FSharpOption<WelsaRen.Dependencies.IFileSystem>>(path => FSharpOption<WelsaRen.Dependencies.IFileSystem>.Some(FileSystem.FS(path, FuncConvert.FromAction(() => { })))),
            FuncConvert.FromFunc<Unit, string>(_ => "/"), FuncConvert.FromAction<string>(_ => { }), FuncConvert.FromFunc<string, bool>(_ => true),
            DeviceType.Linux, "test");
        // The update closure captures the same dependencies as init, and the change callback only
        // counts calls: after one Name message the count is 1, so building the client does not add
        // to it.
        Client = CoreClient.createCoreClient(dependencies,
            FuncConvert.FromFunc<CoreTypes.Dependencies, Tuple<CoreModel, CoreCommands>>(CoreState.init),
            FuncConvert.FromFunc<CoreMsg, CoreModel, Tuple<CoreModel, CoreCommands>>((msg, model) => CoreState.update(dependencies, msg, model)),
            FuncConvert.FromAction<CoreModel>(_ => ModelChanges++));
    }

    /// <summary>
    /// Polls every 10 ms for up to 10 seconds, then asserts the condition once more, so a timeout
    /// fails the test instead of returning quietly.
    /// </summary>
    public static void WaitFor(Func<bool> condition)
    {
        var deadline = DateTime.UtcNow.AddSeconds(10);
        while (!condition() && DateTime.UtcNow < deadline) Thread.Sleep(10);
        Assert.True(condition());
    }
}

[Collection("core")]
public class CoreTests
{
    /// <summary>
    /// Static, so one accepted login result with a random device id is shared by every test in this
    /// class.
    /// </summary>
    static readonly TokenResult Token = new TokenResult("token-1", MapModule.Empty<Guid, FSharpMap<Guid, ShareMember>>(), Guid.NewGuid(), true, 0L, false, 30);

    [Fact]
    public void StartsSignedOutWithAKeyPairAndTheSidebarFolders()
    {
        var core = new TestCore();
        var model = core.Client.Model;
        Assert.Null(model.LoginToken);
        Assert.Equal("test machine", model.DisplayName);
        // A fresh core makes a key pair whose public key is 32 bytes long.
        Assert.Equal(32, model.Id.PublicKey.Length);
        // The private key is persisted in URI-safe base64 under "PrivateKey", and decoding that
        // setting gives back the model's key.
        Assert.Equal(model.Id.PrivateKey, Security.FromURIBase64(core.Settings["PrivateKey"]).Value);
        // A second client over the same settings has the same public key, so the pair is loaded
        // from storage rather than made again.
        Assert.Equal(model.Id.PublicKey, new TestCore(core.Settings).Client.Model.Id.PublicKey);
        // With no device id or drive paths set, exactly these two mount keys exist; they are
        // sorted so the test does not depend on the order GetMounts returns.
        Assert.Equal(new[] { "/8ddcca43-3362-48cb-b076-bdd604e05722", "/e6a7bfe6-74ce-4d55-9811-1286e53230f3" }, model.VFS.GetMounts().Select(m => m.Key).OrderBy(k => k).ToArray());
    }

    [Fact]
    public void MountsThisDeviceWithItsSharedFoldersAndTheDownloadFolder()
    {
        var drive = Directory.CreateTempSubdirectory("drive-").FullName;
        var downloads = Directory.CreateTempSubdirectory("downloads-").FullName;
        try
        {
            var deviceId = Guid.NewGuid().ToString();
            // DrivePaths holds a JSON array with one folder path.
            var core = new TestCore(new Dictionary<string, string> { ["DeviceId"] = deviceId, ["DownloadPath"] = downloads, ["DrivePaths"] = "[\"" + drive + "\"]" });
            var mounts = core.Client.Model.VFS.GetMounts();
            // A shared folder mounts under the device id followed by its folder name; for example,
            // a folder named drive-x gives "/<deviceId>/drive-x".
            var driveKey = "/" + deviceId + "/" + Path.GetFileName(drive);
            Assert.Equal(drive, mounts[driveKey].NativePath);
            Assert.Equal("This Device", mounts["/" + deviceId].Name);
            Assert.True(mounts["/_Downloads"].Hidden);
            // Normalizing replaces the device-id segment with the device root's name, so
            // "/<deviceId>/drive-x/a.txt" becomes "/This Device/drive-x/a.txt".
            Assert.Equal("/This Device/" + Path.GetFileName(drive) + "/a.txt", core.Client.Model.VFS.GetMountNormalizedPath(driveKey + "/a.txt"));
        }
        finally
        {
            // Runs in finally, so both temp folders are removed even when an assertion fails.
            Directory.Delete(drive, true);
            Directory.Delete(downloads, true);
        }
    }

    [Fact]
    public void NameIsStoredAndBecomesTheDisplayName()
    {
        var core = new TestCore();
        core.Client.Dispatch(CoreMsg.NewName("Work laptop"));
        Assert.Equal("Work laptop", core.Settings["Name"]);
        Assert.Equal("Work laptop", core.Client.Model.DisplayName);
        // One dispatched message produced exactly one model change.
        Assert.Equal(1, core.ModelChanges);
        // A new client over the same settings shows the stored name.
        Assert.Equal("Work laptop", new TestCore(core.Settings).Client.Model.DisplayName);
    }

    [Fact]
    public void AnAcceptedSignInKeepsTheTokenAndRestartSignsOut()
    {
        var core = new TestCore();
        string givenToken = null;
        // The result is handled during Dispatch, so the model and settings can be checked right
        // after it; onSuccess receives the token string.
        core.Client.Dispatch(CoreMsg.NewLoginResult(FSharpOption<TokenResult>.Some(Token), FuncConvert.FromAction(() => { }), FuncConvert.FromAction<string>(t => givenToken = t)));
        Assert.Equal(Token, core.Client.Model.LoginToken.Value);
        Assert.Equal("token-1", givenToken);
        Assert.Equal(Token.DeviceId.ToString(), core.Settings["DeviceId"]);
        // Accepting the token also mounts a folder keyed by its device id.
        Assert.Contains("/" + Token.DeviceId, core.Client.Model.VFS.GetMounts().Select(m => m.Key));

        // Restart clears both the token and the logging-in flag.
        core.Client.Dispatch(CoreMsg.Restart);
        Assert.Null(core.Client.Model.LoginToken);
        Assert.False(core.Client.Model.LoggingIn);
    }

    [Fact]
    public void ARefusedOrUnreachableSignInCallsOnErrorAndLeavesNoToken()
    {
        // Points the core at port 1 on the loopback address, where the test expects the request to
        // fail.
        var core = new TestCore(new Dictionary<string, string> { ["Server"] = "http://127.0.0.1:1" });
        var failed = false;
        core.Client.Dispatch(CoreMsg.NewLoginAttempt(new LoginModel("ann@example.com", "ann-password"), FuncConvert.FromAction(() => failed = true), FuncConvert.FromAction<string>(_ => { })));
        TestCore.WaitFor(() => failed);
        Assert.Null(core.Client.Model.LoginToken);
        // A failed attempt also leaves LoggingIn false.
        Assert.False(core.Client.Model.LoggingIn);
    }
}
