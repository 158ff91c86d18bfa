using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Shared;
using WelsaRen;
using Xunit;
using static WelsaRen.CoreTypes;

/// <summary>
/// Sign-in through the core against the server stand-in, which the core finds at SERVER_URL or
/// http://127.0.0.1:5080 (start it with `dotnet run --project stubs/Server -- --urls http://127.0.0.1:5080`).
/// DISABLED until stubs/Server and the real 002_WelsaRen/src/ApiClient.cs are merged: set
/// NeedsServer to null to run them.
/// </summary>
[Collection("core")]
public class CoreLoginTests
{
    const string NeedsServer = "Needs stubs/Server running and the real ApiClient.cs (set NeedsServer to null once merged)";

    [Fact(Skip = NeedsServer)]
    public void TheRightPasswordPutsTheTokenInTheModelAndCallsOnSuccess()
    {
        var core = new TestCore();
        string token = null;
        var failed = false;
        core.Client.Dispatch(CoreMsg.NewLoginAttempt(new LoginModel("ann@example.com", "ann-password"), FuncConvert.FromAction(() => failed = true), FuncConvert.FromAction<string>(t => token = t)));
        TestCore.WaitFor(() => token != null || failed);
        Assert.False(failed);
        Assert.Equal(token, core.Client.Model.LoginToken.Value.Token);
        Assert.Equal(core.Client.Model.LoginToken.Value.DeviceId.ToString(), core.Settings["DeviceId"]);
    }

    [Fact(Skip = NeedsServer)]
    public void AWrongPasswordCallsOnErrorAndLeavesNoToken()
    {
        var core = new TestCore();
        var succeeded = false;
        var failed = false;
        core.Client.Dispatch(CoreMsg.NewLoginAttempt(new LoginModel("ann@example.com", "wrong-password"), FuncConvert.FromAction(() => failed = true), FuncConvert.FromAction<string>(_ => succeeded = true)));
        TestCore.WaitFor(() => failed || succeeded);
        Assert.False(succeeded);
        Assert.Null(core.Client.Model.LoginToken);
    }
}
