/*
 * Drives the Share dialog's init, update and view against a live server fixture, through a core
 * that really signed in. The constructor waits for the core's login token. It then puts that core
 * and a set of recording UI callbacks into the process-wide Helper fields, so copies, toasts and
 * messages land in shown in call order. Open runs init and its startup command, and Drive then
 * feeds update every message that commands post until none is left. Tests chain the models these
 * return.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Shared;
using Xunit;
using static WelsaRen.CoreTypes;
using Permissions = Shared.Security.PermissionsModule;
using ShareTypes = Widgets.Share.Types;
using ShareState = Widgets.Share.State;
using ShareView = Widgets.Share.View;

// Helper.coreClient, Helper.uiDependencies and the core's current storage (CoreTypes.API's server
// address) are process-wide and set by test classes in several collections, so no two run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The Share dialog's update against the server stand-in, through a core signed in as Ann (the
/// update reads Helper.coreClient and CoreTypes.API, which follows the core's "Server" setting).
/// </summary>
[Collection("core")]
public class ShareTests : IClassFixture<ServerFixture>
{
    readonly ServerFixture server;
    readonly TestCore core;
    /// <summary>
    /// xUnit builds a new instance per test, so this list starts empty and holds only that test's
    /// output.
    /// </summary>
    readonly List<string> shown = new List<string>();

    public ShareTests(ServerFixture server)
    {
        this.server = server;
        // The same fixture serves every test in the class, so shares made by one test stay on the
        // server for the rest.
        core = new TestCore(new Dictionary<string, string> { ["Server"] = server.App.Urls.First() });
        string token = null;
        // Only the third callback, on success, sets token; the failure callback does nothing, so
        // the wait below holds the constructor until sign-in finishes.
        core.Client.Dispatch(CoreMsg.NewLoginAttempt(new LoginModel("ann@example.com", "ann-password"), FuncConvert.FromAction(() => { }), FuncConvert.FromAction<string>(t => token = t)));
        TestCore.WaitFor(() => token != null);
        Helper.coreClient = core.Client;
        // By position, the fourth slot records copies as "copied <text>", the fifth toasts as
        // "toast <text>" and the seventh messages as "<title>: <text>". The third slot, the
        // platform share service, is null, which F# reads as None.
        Helper.uiDependencies = new UIDependencies.Dependencies(null, null, null,
            FuncConvert.FromFunc<string, FSharpAsync<Unit>>(text => { shown.Add("copied " + text); return FSharpAsync.AwaitTask(System.Threading.Tasks.Task.CompletedTask); }),
            FuncConvert.FromAction<string>(text => shown.Add("toast " + text)), null,
            FuncConvert.FromFunc<string, string, FSharpAsync<Unit>>((title, text) => { shown.Add(title + ": " + text); return FSharpAsync.AwaitTask(System.Threading.Tasks.Task.CompletedTask); }),
            null, null, null, FSharpList<string>.Empty, FuncConvert.FromFunc<string, FSharpFunc<Icon, Eto.Drawing.Image>>(_ => FuncConvert.FromFunc<Icon, Eto.Drawing.Image>(_ => null)), null, Tuple.Create(0.0, 0.0));
    }

    /// <summary>Runs the update on msg and then on every message its commands send, until none is left.</summary>
    static ShareTypes.Model Drive(ShareTypes.Msg msg, ShareTypes.Model model)
    {
        var inbox = new BlockingCollection<ShareTypes.Msg> { msg };
        // pending counts one expected message per command run, so a command that posts nothing
        // leaves TryTake waiting the full ten seconds and the assertion fails.
        var pending = 1;
        while (pending > 0)
        {
            Assert.True(inbox.TryTake(out var next, TimeSpan.FromSeconds(10)));
            pending--;
            var (updated, cmd, _) = ShareState.update(next, model);
            model = updated;
            // For example, a message whose update returns one server-calling command takes pending
            // from 0 to 1; the reply arrives, its update returns no command, and the loop ends.
            foreach (var sub in cmd)
            {
                pending++;
                sub.Invoke(FuncConvert.FromAction<ShareTypes.Msg>(inbox.Add));
            }
        }
        return model;
    }

    static ShareTypes.Model Open(string path)
    {
        var (model, cmd) = ShareState.init("docs", path, EntryMetadata.Folder);
        var first = new List<ShareTypes.Msg>();
        // The startup command must post its one message before Invoke returns, since first is
        // checked right after.
        Assert.Single(cmd).Invoke(FuncConvert.FromAction<ShareTypes.Msg>(first.Add));
        return Drive(Assert.Single(first), model);
    }

    /// <summary>
    /// The model Drive returns is dropped, so the caller's model keeps its own search state.
    /// </summary>
    static Member Bob(ShareTypes.Model model) => Assert.Single(Drive(ShareTypes.Msg.NewSearch("bob@"), model).SearchResults);

    [Fact]
    public void OpeningCreatesTheShareAndOpeningAgainLoadsIt()
    {
        // Each test opens its own path, so opening here creates a share whose only member is the
        // owner, with full control.
        var created = Open("/docs");
        Assert.False(created.Loading);
        Assert.NotEqual(Guid.Empty, created.ShareId);
        var owner = Assert.Single(created.Sharing);
        Assert.Equal("Ann Archer", owner.Member.DisplayName);
        Assert.Equal(Permissions.FullControl, owner.Permissions);

        var loaded = Open("/docs");
        Assert.Equal(created.ShareId, loaded.ShareId);
        Assert.Equal(created.Sharing, loaded.Sharing);
        Assert.NotEqual(created.ShareId, Open("/other").ShareId);
    }

    [Fact]
    public void SearchListsThePeopleFound()
    {
        var model = Drive(ShareTypes.Msg.NewSearch("bob"), Open("/search"));
        Assert.Equal("bob", model.Search);
        Assert.Equal("Bob Baker", Assert.Single(model.SearchResults).DisplayName);
        Assert.Empty(Drive(ShareTypes.Msg.NewSearch("nobody"), model).SearchResults);
    }

    [Fact]
    public void APersonIsAddedTheirLevelChangedAndTheyAreRemoved()
    {
        var model = Open("/team");
        var bob = Bob(model);
        // Adds right after a fresh search, so the checks below show that adding clears both the
        // search text and its results.
        model = Drive(ShareTypes.Msg.NewAddOrUpdateMember(new ShareMember(bob, Permissions.Read)), Drive(ShareTypes.Msg.NewSearch("bob@"), model));
        Assert.Equal("", model.Search);
        Assert.Empty(model.SearchResults);
        Assert.Equal(Permissions.Read, model.Sharing.Single(member => member.Member.Id == bob.Id).Permissions);

        // Adding a member already on the share replaces their permissions in place, leaving just
        // the owner and that member.
        model = Drive(ShareTypes.Msg.NewAddOrUpdateMember(new ShareMember(bob, Permissions.Read | Permissions.Write)), model);
        Assert.Equal(Permissions.Read | Permissions.Write, model.Sharing.Single(member => member.Member.Id == bob.Id).Permissions);
        Assert.Equal(2, model.Sharing.Length);

        model = Drive(ShareTypes.Msg.NewRemoveMember(bob.Id), model);
        Assert.DoesNotContain(model.Sharing, member => member.Member.Id == bob.Id);
    }

    [Fact]
    public void RemovingTheOwnerIsRefusedAndShownAsAnError()
    {
        var model = Open("/refused");
        // The server refuses to remove the owner's own entry, and the update shows this as a
        // message titled "Error".
        model = Drive(ShareTypes.Msg.NewRemoveMember(model.CurrentMemberId), model);
        Assert.Equal("Error: The person could not be removed.", Assert.Single(shown));
        Assert.False(model.Loading);
        Assert.Single(model.Sharing);
    }

    [Fact]
    public void TheCopiedLinkNamesTheShareAndTheOwnersDevice()
    {
        var model = Open("/linked");
        model = Drive(ShareTypes.Msg.NewAddOrUpdateMember(new ShareMember(Bob(model), Permissions.Read)), model);
        Drive(ShareTypes.Msg.CopyLink, model);
        Assert.Equal("toast Link copied", shown.Last());
        // The first entry is the copied link, as adding the member records nothing; its last three
        // segments are "share", the owner's device id and the share id.
        var parts = shown.First().Split('/');
        Assert.Equal(new[] { "share", core.Client.Model.LoginToken.Value.DeviceId.ToString(), model.ShareId.ToString() }, parts.Skip(parts.Length - 3));

        var bobToken = FSharpAsync.RunSynchronously(server.Api.Login.Invoke(Tuple.Create(new LoginModel("bob@example.com", "bob-password"),
            new DeviceRegistration("bob-key", FSharpOption<string>.None, DeviceType.Linux, "t", "bob box", "1"))), null, null).ResultValue.Token;
        var shared = FSharpAsync.RunSynchronously(server.Api.GetSharedWithMe.Invoke(bobToken), null, null);
        // Items shared with the added account are keyed by the owner's device id, so the link's
        // two ids find the share.
        Assert.Contains(shared[Guid.Parse(parts[^2])], item => item.ShareId == Guid.Parse(parts[^1]));
    }

    [Fact]
    public void TheLinkGoesToThePlatformsShareServiceWhereThereIsOne()
    {
        var model = Open("/shared-out");
        // With the share service slot None, ShareLink issues no command.
        Assert.Empty(ShareState.update(ShareTypes.Msg.ShareLink, model).Item2);
        var ui = Helper.uiDependencies;
        Helper.uiDependencies = new UIDependencies.Dependencies(null, null,
            FSharpOption<FSharpFunc<string, FSharpFunc<string, FSharpAsync<Unit>>>>.Some(FuncConvert.FromFunc<string, string, FSharpAsync<Unit>>((title, text) =>
            {
                shown.Add(title + " " + text);
                return FSharpAsync.AwaitTask(System.Threading.Tasks.Task.CompletedTask);
            })), ui.CopyAsync, ui.Toast, null, ui.Message, null, null, null, FSharpList<string>.Empty, null, null, ui.InitialWindowSize);
        Drive(ShareTypes.Msg.ShareLink, model);
        // The title is the dialog name given to init and the text is the link; shown holds only
        // this entry, so no copy or toast happened.
        Assert.Equal("Share docs " + ShareState.link(model), Assert.Single(shown));
    }

    [Fact]
    public void CloseGivesTheCloseIntent()
    {
        var model = Open("/close");
        // Close leaves the model alone and returns the close intent as the third item; NoOp
        // returns the very same model instance.
        Assert.Equal(ShareTypes.Intent.CloseIntent, ShareState.update(ShareTypes.Msg.Close, model).Item3.Value);
        Assert.Same(model, ShareState.update(ShareTypes.Msg.NoOp, model).Item1);
    }

    [Fact]
    public void TheSearchResultsShownLeaveOutThePeopleOnTheShare()
    {
        var model = Open("/members");
        var ann = model.Sharing.Head.Member;
        var bob = Bob(model);
        model = Drive(ShareTypes.Msg.NewAddOrUpdateMember(new ShareMember(bob, Permissions.Read)), model);
        var carol = new Member(Guid.NewGuid(), "Carol Cole", MemberType.Account);
        // Loads results straight into update with no server call: the owner, the added member and
        // a person not on the share.
        model = ShareState.update(ShareTypes.Msg.NewSearchLoaded(ListModule.OfArray(new[] { ann, bob, carol })), model).Item1;
        var texts = WidgetTree.Texts(ShareView.view<ShareTypes.Msg, Fabulous.Eto.IForm>(model, FuncConvert.FromFunc<ShareTypes.Msg, ShareTypes.Msg>(msg => msg)).Item4.Compile());
        Assert.Single(texts, "Add");
        // Only the person not on the share gets an Add button, and the member list after it shows
        // the added member but not the owner.
        Assert.Equal(new[] { "Carol Cole", "Add", "People with access", bob.DisplayName }, texts.SkipWhile(text => text != "Carol Cole").Take(4));
        Assert.DoesNotContain(ann.DisplayName, texts);
    }

    [Fact]
    public void TheMemberListLeavesOutTheOwnersOwnEntry()
    {
        var owner = new ShareMember(new Member(Guid.NewGuid(), "Ann", MemberType.Account), Permissions.FullControl);
        var bob = new ShareMember(new Member(Guid.NewGuid(), "Bob", MemberType.Account), Permissions.Read);
        var model = new ShareTypes.Model(false, "docs", "/docs", EntryMetadata.Folder, Guid.NewGuid(), ListModule.OfArray(new[] { owner, bob }), "", FSharpList<Member>.Empty);
        // The model is built directly, with no server, and filtering keeps only the second entry.
        Assert.Equal(new[] { bob }, ListModule.Filter(new ShareView.NotCurrentMemberFilter(model), model.Sharing));
    }
}
