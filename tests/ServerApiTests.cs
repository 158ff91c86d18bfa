/*
 * Starts the server program on loopback port 0, so the operating system picks a free port. The
 * bound address is read back from App.Urls to build an ApiClient. xunit creates one ServerFixture
 * for all of ServerApiTests and disposes it after the last test. The tests sign in with seeded
 * accounts and check login errors, how tokens and devices are kept, refusal of an unknown token,
 * user search and share membership. F# async calls become tasks through StartAsTask so xunit can
 * await them.
 */
extern alias ServerStub;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Shared;
using Xunit;
using ApiClient = ServerStub::WelsaRen.ApiClient;

/// <summary>The server stand-in on a free loopback port, called through ApiClient.</summary>
public sealed class ServerFixture : IDisposable
{
    /// <summary>
    /// Port 0 asks for an ephemeral port, and App.Urls reports the real address only after
    /// StartAsync has run.
    /// </summary>
    public readonly WebApplication App = ServerStub::Server.Program.build(new[] { "--urls", "http://127.0.0.1:0" });
    public readonly IDefaultApi Api;

    public ServerFixture()
    {
        App.StartAsync().GetAwaiter().GetResult();
        string url = App.Urls.First();
        // The client asks this function for its base address, and it always returns the bound
        // loopback URL.
        Api = ApiClient.create(FSharpFunc<Unit, string>.FromConverter(_ => url));
    }

    public void Dispose() => App.StopAsync().GetAwaiter().GetResult();
}

public class ServerApiTests : IClassFixture<ServerFixture>
{
    readonly IDefaultApi api;

    public ServerApiTests(ServerFixture server) => api = server.Api;

    static Task<T> Run<T>(FSharpAsync<T> call) => FSharpAsync.StartAsTask(call, null, null);

    Task<FSharpResult<TokenResult, FSharpList<LoginError>>> Login(string email, string password, string pubKey) =>
        Run(api.Login.Invoke(Tuple.Create(new LoginModel(email, password), new DeviceRegistration(pubKey, FSharpOption<string>.None, DeviceType.Linux, "test", "test box", "1.0"))));

    /// <summary>
    /// The key is derived from the email, so repeated sign-ins of one account always present the
    /// same key.
    /// </summary>
    async Task<TokenResult> SignIn(string email, string password) => (await Login(email, password, "key-" + email)).ResultValue;

    [Fact]
    public async Task LoginChecksThePasswordAndKeepsTheDevice()
    {
        var wrong = await Login("ann@example.com", "not-her-password", "key-1");
        Assert.True(wrong.IsError);
        // A wrong password gives exactly one error, UsernameOrPasswordIncorrect.
        Assert.Equal(LoginError.UsernameOrPasswordIncorrect, Assert.Single(wrong.ErrorValue));

        // The email is matched without regard to case, so a differently cased address logs in.
        // Each login issues a new token, but the same key keeps the same device, and the account
        // holds all permissions.
        var first = await Login("Ann@Example.com", "ann-password", "key-1");
        var again = await Login("ann@example.com", "ann-password", "key-1");
        Assert.True(first.IsOk);
        Assert.NotEqual(first.ResultValue.Token, again.ResultValue.Token);
        Assert.Equal(first.ResultValue.DeviceId, again.ResultValue.DeviceId);
        Assert.Equal(Security.UserPermissionsModule.All, first.ResultValue.MyPermissions);

        // No device filter is given, and the list of ids is empty. The device name "test box"
        // comes back from the registration.
        var devices = await Run(api.GetDevicesForUser.Invoke(Tuple.Create(again.ResultValue.Token, (FSharpOption<Guid>)null, FSharpList<Guid>.Empty)));
        Assert.Equal("test box", devices[first.ResultValue.DeviceId].Name);
    }

    [Fact]
    public async Task AnUnknownTokenIsRefused()
    {
        // The client reports the refusal as an HttpRequestException whose status code is 401
        // Unauthorized.
        var refused = await Assert.ThrowsAsync<HttpRequestException>(() => Run(api.Search.Invoke(Tuple.Create("not-a-token", "ann"))));
        Assert.Equal(HttpStatusCode.Unauthorized, refused.StatusCode);
    }

    [Fact]
    public async Task SearchFindsSeededUsersByNameOrEmail()
    {
        TokenResult bob = await SignIn("bob@example.com", "bob-password");
        // Search ignores case and matches on display name or email. The uppercase surname and an
        // email prefix both find the same single user.
        var byName = await Run(api.Search.Invoke(Tuple.Create(bob.Token, "ARCHER")));
        Assert.Equal("Ann Archer", Assert.Single(byName).DisplayName);
        Assert.Equal(Assert.Single(byName).Id, Assert.Single(await Run(api.Search.Invoke(Tuple.Create(bob.Token, "ann@")))).Id);
    }

    [Fact]
    public async Task ShareMembersAreKept()
    {
        TokenResult ann = await SignIn("ann@example.com", "ann-password");
        TokenResult bob = await SignIn("bob@example.com", "bob-password");
        // The creator of a share is its only member, with FullControl.
        var created = await Run(api.CreateShare.Invoke(Tuple.Create(ann.Token, "Photos", EntryMetadata.Folder, ann.DeviceId)));
        Guid shareId = created.Item1;
        Assert.Equal(Security.PermissionsModule.FullControl, Assert.Single(created.Item2).Permissions);

        Member bobMember = Assert.Single(await Run(api.Search.Invoke(Tuple.Create(ann.Token, "bob"))));
        // An owner adding a member with Read gets true, and the share then lists that member with
        // Read.
        Assert.True(await Run(api.AddOrUpdateShareMember.Invoke(Tuple.Create(ann.Token, shareId, new ShareMember(bobMember, Security.PermissionsModule.Read)))));
        var share = await Run(api.GetShare.Invoke(Tuple.Create(ann.Token, shareId)));
        Assert.Equal("Photos", share.Item1);
        Assert.Equal(Security.PermissionsModule.Read, share.Item2.Single(member => member.Member.Id == bobMember.Id).Permissions);

        var sharedWithBob = await Run(api.GetSharedWithMe.Invoke(bob.Token));
        Assert.Equal(shareId, Assert.Single(sharedWithBob[ann.DeviceId]).ShareId);
        // A member who only has Read cannot change permissions, even their own; the call returns
        // false instead of throwing.
        Assert.False(await Run(api.AddOrUpdateShareMember.Invoke(Tuple.Create(bob.Token, shareId, new ShareMember(bobMember, Security.PermissionsModule.FullControl)))));

        // After removal the member is gone from the share, and their shared-with-me map is empty.
        Assert.True(await Run(api.RemoveFromShare.Invoke(Tuple.Create(ann.Token, shareId, bobMember.Id))));
        Assert.DoesNotContain((await Run(api.GetShare.Invoke(Tuple.Create(ann.Token, shareId)))).Item2, member => member.Member.Id == bobMember.Id);
        Assert.True((await Run(api.GetSharedWithMe.Invoke(bob.Token))).IsEmpty);
    }
}
