using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Xunit;
using Login = Pages.Login.Types;
using LoginState = Pages.Login.State;
using Sub = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Pages.Login.Types.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>;

/// <summary>The Login page sets Helper's and the core's shared state, so it runs alone.</summary>
[CollectionDefinition("Login", DisableParallelization = true)]
public class LoginCollection { }

/// <summary>
/// The Login page's update against the server stand-in (found through the core's "Server"
/// setting), with UI services that record what they show and answer prompts from a queue.
/// </summary>
[Collection("Login")]
public class LoginTests : IClassFixture<ServerFixture>
{
    readonly TestCore core;
    readonly List<string> shown = new List<string>();
    /// <summary>
    /// Prompts take answers from the front of this queue, so a test must enqueue one answer before
    /// each prompt it causes. Dequeue throws if the queue is empty.
    /// </summary>
    readonly Queue<string> answers = new Queue<string>();

    /// <summary>
    /// xUnit builds a new instance for each test, so `shown` and `answers` start empty every time.
    /// The ServerFixture is shared by the whole class, so accounts registered on the server remain
    /// for later tests.
    /// </summary>
    public LoginTests(ServerFixture server)
    {
        core = new TestCore(new Dictionary<string, string> { ["Server"] = server.App.Urls.First() });
        Helper.coreClient = core.Client;
        // Of these dependencies, only the one-string action, the (title, text) notice and the
        // (title, text) prompt are given. The notice records only its title. Any test whose path
        // reaches one of the nulls fails.
        Helper.uiDependencies = new UIDependencies.Dependencies(null, null, null, null,
            FuncConvert.FromAction<string>(shown.Add),
            null,
            FuncConvert.FromFunc<string, string, FSharpAsync<Unit>>((title, text) => { shown.Add(title); return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero(); }),
            FuncConvert.FromFunc<string, string, FSharpAsync<string>>((title, text) => ExtraTopLevelOperators.DefaultAsyncBuilder.Return(answers.Dequeue())),
            null, null, FSharpList<string>.Empty, null, null, Tuple.Create(400.0, 600.0));
    }

    static Login.Model Form(Login.LoginType type, string name, string password, string password2 = "", bool terms = false) =>
        new Login.Model(name, password, password2, "", "", Login.ConnectionGroup.Create, type, false, true, false, "", terms, "Cara Cole", "cara@example.com");

    /// <summary>Runs the commands and gives the messages they send, waiting up to 10 s for count of them.</summary>
    static List<Login.Msg> Messages(FSharpList<Sub> cmds, int count = 1)
    {
        var sent = new BlockingCollection<Login.Msg>();
        // Each command is called with a dispatch that adds to a thread-safe collection, because
        // the commands may send their messages later from other threads.
        foreach (var sub in cmds) sub.Invoke(FuncConvert.FromAction<Login.Msg>(sent.Add));
        var messages = new List<Login.Msg>();
        while (messages.Count < count && sent.TryTake(out var msg, TimeSpan.FromSeconds(10))) messages.Add(msg);
        // The loop above stops at `count` messages or at the first 10-second wait that brings
        // none. A slow or missing reply therefore fails here, and any messages after the first
        // `count` are ignored.
        Assert.Equal(count, messages.Count);
        return messages;
    }

    [Fact]
    public void SignInWithTheRightPasswordOpensSetupFirstAndFilesOnceSetupHasRun()
    {
        var (locked, cmds) = LoginState.update(Login.Msg.OK, Form(Login.LoginType.Login, "ann@example.com", "ann-password"));
        // OK locks the form before any reply arrives, so the form should be marked as loading at
        // this point.
        Assert.True(locked.Loading);
        var result = Messages(cmds).Single();
        Assert.Equal(Login.Msg.NewLoginResult(true), result);
        // A successful sign-in stores the username in the core's settings.
        Assert.Equal("ann@example.com", core.Settings["Username"]);

        var reported = new List<FSharpList<string>>();
        // The router's URL-change hook is swapped for a recorder, so the navigation the commands
        // ask for can be checked.
        Feliz.Router.urlChanged = FuncConvert.FromAction<FSharpList<string>>(reported.Add);
        foreach (var sub in LoginState.update(result, locked).Item2) sub.Invoke(FuncConvert.FromAction<Login.Msg>(_ => { }));
        // The same LoginResult is applied twice to the same locked model. Setup has not run yet,
        // so the first pass is expected to route to ["Setup", "0"].
        Assert.Equal(new[] { "Setup", "0" }, reported.Last());

        core.Settings["SetupRun"] = true.ToString();
        core.Settings["DownloadPath"] = "/tmp";
        // Once SetupRun and DownloadPath are set, the same message is expected to route to the
        // empty path.
        foreach (var sub in LoginState.update(result, locked).Item2) sub.Invoke(FuncConvert.FromAction<Login.Msg>(_ => { }));
        Assert.Empty(reported.Last());
    }

    [Fact]
    public void SignInWithAWrongPasswordShowsTheErrorAndUnlocksTheForm()
    {
        var (locked, cmds) = LoginState.update(Login.Msg.OK, Form(Login.LoginType.Login, "ann@example.com", "not-her-password"));
        var result = Messages(cmds).Single();
        Assert.Equal(Login.Msg.NewLoginResult(false), result);
        // A failed sign-in unlocks the form and returns no commands. The only thing shown is the
        // error text.
        var (unlocked, none) = LoginState.update(result, locked);
        Assert.False(unlocked.Loading);
        Assert.Empty(none);
        Assert.Equal("Incorrect username or password", shown.Single());
    }

    [Fact]
    public void TheTimeoutMessageUnlocksTheForm()
    {
        // The commands from OK are never run, so no request reaches the server. Only the message
        // passed in next unlocks the form.
        var locked = LoginState.update(Login.Msg.OK, Form(Login.LoginType.Login, "ann@example.com", "ann-password")).Item1;
        var (unlocked, _) = LoginState.update(Login.Msg.NewShowErrorMessage("Something went wrong, please try again later"), locked);
        Assert.False(unlocked.Loading);
        Assert.Equal("Something went wrong, please try again later", shown.Single());
    }

    [Fact]
    public void SignUpSaysWhenPasswordsDifferTermsAreNotAcceptedOrThePasswordIsWeak()
    {
        var differ = Form(Login.LoginType.Register, "cara@example.com", "Str0ng!pass", "Str0ng!pas");
        var noTerms = Form(Login.LoginType.Register, "cara@example.com", "Str0ng!pass", "Str0ng!pass");
        var weak = Form(Login.LoginType.Register, "cara@example.com", "weakpass", "weakpass", terms: true);
        // Each invalid form is checked before any request. The model comes back as the same
        // instance with no commands, and one message is shown per form, in the order the forms are
        // listed.
        foreach (var form in new[] { differ, noTerms, weak })
        {
            var (same, cmds) = LoginState.update(Login.Msg.OK, form);
            Assert.Same(form, same);
            Assert.Empty(cmds);
        }
        Assert.Equal(new[] { "Passwords do not match", "Please accept terms", "Invalid Password" }, shown);
    }

    [Fact]
    public void AValidSignUpOpensTheAccountAndSignsInAndASecondOneIsRefused()
    {
        var form = Form(Login.LoginType.Register, "cara@example.com", "Str0ng!pass", "Str0ng!pass", terms: true);
        var (locked, cmds) = LoginState.update(Login.Msg.OK, form);
        Assert.True(locked.Loading);
        Assert.Equal(Login.Msg.NewLoginResult(true), Messages(cmds).Single());
        Assert.Equal("cara@example.com", core.Settings["Username"]);

        // The same form is sent a second time. The server refuses to register an e-mail that
        // already has an account, so the page reports LoginResult(false).
        Assert.Equal(Login.Msg.NewLoginResult(false), Messages(LoginState.update(Login.Msg.OK, form).Item2).Single());
    }

    [Fact]
    public void AnInviteKeyFillsNameAndEmail()
    {
        // The router history is set to a SignUp route that carries a key query parameter. init
        // reads the key from this history.
        Feliz.Router.urlHistory = FSharpList<Tuple<FSharpList<string>, FSharpList<Tuple<string, string>>>>.Cons(
            Tuple.Create(ListModule.OfArray(new[] { "SignUp" }), ListModule.OfArray(new[] { Tuple.Create("key", "c4748631-a9a1-4189-9ea0-21ec1af37083") })),
            FSharpList<Tuple<FSharpList<string>, FSharpList<Tuple<string, string>>>>.Empty);
        var (model, cmds) = LoginState.init(Login.LoginType.Register);
        Assert.Equal("c4748631-a9a1-4189-9ea0-21ec1af37083", model.BetaRegistrationKey);
        // The key's name and e-mail come back from the server as two separate update messages, in
        // this order.
        Assert.Equal(new[] { Login.Msg.NewFullNameUpdate("Cara Cole"), Login.Msg.NewEmailUpdate("cara@example.com") }, Messages(cmds, 2));
    }

    [Fact]
    public void ForgotPasswordRefusesAnEntryWithoutAtAndSendsForAnAddress()
    {
        answers.Enqueue("not-an-address");
        // The prompt's answer has no '@', so the page shows "Invalid Email" and sends only NoOp,
        // with no server request.
        Assert.Equal(Login.Msg.NoOp, Messages(LoginState.update(Login.Msg.ForgotPassword, Form(Login.LoginType.Login, "", "")).Item2).Single());
        Assert.Equal("Invalid Email", shown.Single());

        answers.Enqueue("ann@example.com");
        Assert.Equal(Login.Msg.NoOp, Messages(LoginState.update(Login.Msg.ForgotPassword, Form(Login.LoginType.Login, "", "")).Item2).Single());
        // A well-formed address is sent to the server, and the notice title recorded last is
        // "Email Sent".
        Assert.Equal("Email Sent", shown.Last());
    }
}
