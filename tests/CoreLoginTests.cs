using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Core;
using Shared;
using WelsaRen;
using Xunit;
using static WelsaRen.CoreTypes;

/// <summary>
/// Sign-in through the core against the server stand-in, which the core finds through its stored
/// "Server" setting.
/// </summary>
[Collection("core")]
public class CoreLoginTests : IClassFixture<ServerFixture>
{
    readonly string url;

    /// <summary>
    /// The first address the fixture's app is bound to, given to each test's core as its "Server"
    /// setting.
    /// </summary>
    public CoreLoginTests(ServerFixture server) => url = server.App.Urls.First();

    [Fact]
    public void TheRightPasswordPutsTheTokenInTheModelAndCallsOnSuccess()
    {
        var core = new TestCore(new Dictionary<string, string> { ["Server"] = url });
        string token = null;
        var failed = false;
        // Login runs asynchronously, so onError sets failed and onSuccess captures the token, and
        // WaitFor polls until either has run.
        core.Client.Dispatch(CoreMsg.NewLoginAttempt(new LoginModel("ann@example.com", "ann-password"), FuncConvert.FromAction(() => failed = true), FuncConvert.FromAction<string>(t => token = t)));
        TestCore.WaitFor(() => token != null || failed);
        Assert.False(failed);
        Assert.Equal(token, core.Client.Model.LoginToken.Value.Token);
        // A successful sign-in also stores the token's device id, as a string, under the
        // "DeviceId" setting.
        Assert.Equal(core.Client.Model.LoginToken.Value.DeviceId.ToString(), core.Settings["DeviceId"]);
    }

    [Fact]
    public void AWrongPasswordCallsOnErrorAndLeavesNoToken()
    {
        var core = new TestCore(new Dictionary<string, string> { ["Server"] = url });
        var succeeded = false;
        var failed = false;
        core.Client.Dispatch(CoreMsg.NewLoginAttempt(new LoginModel("ann@example.com", "wrong-password"), FuncConvert.FromAction(() => failed = true), FuncConvert.FromAction<string>(_ => succeeded = true)));
        TestCore.WaitFor(() => failed || succeeded);
        // Either callback ends the wait, but only onError may have run, and the model must then
        // hold no token.
        Assert.False(succeeded);
        Assert.Null(core.Client.Model.LoginToken);
    }
}
