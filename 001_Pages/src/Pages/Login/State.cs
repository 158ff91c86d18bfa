/*
 * Drives the login and registration page as an update function over an immutable page model. init
 * builds the first model from query parameters and stored credentials, and update maps each
 * message to a new model plus a list of commands, each of which receives a dispatch function.
 * Every sign-in goes through loginLogic, which sets the loading flag and returns one command. That
 * command sends a login attempt to the core client and races it against a 60-second timer.
 * Registration first passes validateRegistration and creates the account, and only then runs that
 * same sign-in command. The stored "Username" and "Password" entries are shared state: init reads
 * and may write both, a successful sign-in writes the username, and a password field showing the
 * mask makes update read the stored password.
 */
using System;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace Pages.Login
{
    using Continuations = System.Tuple<Microsoft.FSharp.Core.FSharpFunc<Types.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.FSharpFunc<System.OperationCanceledException, Microsoft.FSharp.Core.Unit>>;
    using Sub = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Types.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>;
    using UpdateResult = System.Tuple<Types.Model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Types.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>;

    public static partial class State
    {
        /// <summary>
        /// Put in the password field instead of a stored password, so the real value never enters
        /// the model. Update's submit case replaces any field value equal to this text with the
        /// stored password, and that includes a user typing exactly these ten asterisks.
        /// </summary>
        public const string PASSWORD_MASK = "**********";

        /// <summary>
        /// Builds the sign-in for the given model and password without running any of it. It
        /// returns the model with loading (its eighth constructor field) set to true, plus one
        /// command. Nothing is sent until that command runs, so a caller can hold it back, as
        /// validateRegistration does. The password is a separate argument because the model may
        /// hold only the mask.
        /// </summary>
        internal static UpdateResult loginLogic(Types.Model model, string password)
        {
            // Turns the core client's callback-style login into an async. The failure callback
            // raises a fixed "Failed to login" exception, and the success callback passes the
            // core's string straight through. The cancellation continuation is not used.
            FSharpAsync<string> aCmd = FSharpAsync.FromContinuations<string>(FSharpFunc<Tuple<FSharpFunc<string, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit>.FromConverter(tupledArg =>
            {
                FSharpFunc<string, Unit> success = tupledArg.Item1;
                FSharpFunc<Exception, Unit> error = tupledArg.Item2;

                Helper.coreClient.Dispatch(WelsaRen.CoreTypes.CoreMsg.NewLoginAttempt(new Shared.LoginModel(model.name, password), FSharpFunc<Unit, Unit>.FromConverter(_arg1 => error.Invoke(new Exception("Failed to login"))), success));

                // null is the F# unit value the converter must return. The async completes only
                // when the core calls one of the two callbacks.
                return null;
            }));
            // A copy of the model with loading set to true; the other thirteen fields are
            // unchanged.
            Types.Model model2 = new Types.Model(model.name, model.password, model.password2, model.joinGroupId, model.createGroupId, model.Group, model.login, true, model.shareLocally, model.showSpinner, model.betaRegistrationKey, model.acceptedTerms, model.fullName, model.email);

            // Delivered if the 60-second timer wins the race, and handed to the error handlers
            // below.
            Types.Msg defaultCmd = Types.Msg.NewShowErrorMessage("Something went wrong, please try again later");

            // On success this stores the signed-in name as "Username" for the next init and yields
            // LoginResult true, ignoring the string the core returned. A failed attempt raises
            // inside aCmd and goes to loginError, so the Username entry is written only after a
            // successful attempt.
            FSharpAsync<Types.Msg> finalCmd = DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Types.Msg>>.FromConverter(unitVar =>
                DefaultAsyncBuilder.TryWith(
                    DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Types.Msg>>.FromConverter(unitVar2 =>
                        DefaultAsyncBuilder.Bind(aCmd, FSharpFunc<string, FSharpAsync<Types.Msg>>.FromConverter(_arg1 =>
                        {
                            FSharpFunc<string, string>.InvokeFast<Unit>(Helper.coreClient.Model.Dependencies.Storage.Set, "Username", model.name);

                            return DefaultAsyncBuilder.Return(Types.Msg.NewLoginResult(true));
                        })))),
                    FSharpFunc<Exception, FSharpAsync<Types.Msg>>.FromConverter(loginError))));

            // Fabulous receives an async that completes once, with whichever of two concurrent
            // computations finishes first: the sign-in (runner) or a 60-second timer. Each winner
            // sets the loser's flag before calling success. The timer cancels cancelRequest and
            // the sign-in cancels cancelTimeout, so the later one sees the flag and stays silent.
            return new UpdateResult(model2, Fabulous.Cmd.ofAsyncMsg(FSharpAsync.FromContinuations<Types.Msg>(FSharpFunc<Continuations, Unit>.FromConverter(tupledArg =>
            {
                FSharpFunc<Types.Msg, Unit> success = tupledArg.Item1;

                // cancelTimeout serves both as the timer's cancellation token and as a flag.
                // cancelRequest is only a flag, because the sign-in is started without a token, so
                // a timeout drops the sign-in's later result but does not stop the request itself.
                CancellationTokenSource cancelTimeout = new CancellationTokenSource();
                CancellationTokenSource cancelRequest = new CancellationTokenSource();

                // Moves the sign-in onto a new thread. Any exception that escapes finalCmd's own
                // handler becomes a message through loginCommandError, using the default error
                // message.
                FSharpAsync<Types.Msg> runner = DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Types.Msg>>.FromConverter(unitVar =>
                    DefaultAsyncBuilder.Bind(FSharpAsync.SwitchToNewThread(), FSharpFunc<Unit, FSharpAsync<Types.Msg>>.FromConverter(_arg1 =>
                        DefaultAsyncBuilder.TryWith(
                            DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Types.Msg>>.FromConverter(unitVar2 => finalCmd)),
                            FSharpFunc<Exception, FSharpAsync<Types.Msg>>.FromConverter(exn => loginCommandError(defaultCmd, exn)))))));

                // Example: a sign-in that answers after 5 s cancels cancelTimeout, which stops
                // this sleep, so the body never runs. One that takes 70 s finds cancelTimeout
                // still clear at 60 s, so the error message is delivered here, and the result at
                // 70 s is dropped by the check in computation2.
                FSharpAsync<Unit> computation = DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(unitVar =>
                    DefaultAsyncBuilder.Bind(FSharpAsync.Sleep(60000), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_arg3 =>
                    {
                        if (!cancelTimeout.IsCancellationRequested)
                        {
                            cancelRequest.Cancel();
                            success.Invoke(defaultCmd);
                        }
                        return DefaultAsyncBuilder.Zero();
                    }))));
                // Started with cancelTimeout's token, so a finished sign-in cancels the pending
                // sleep.
                FSharpAsync.Start(computation, FSharpOption<CancellationToken>.Some(cancelTimeout.Token));

                // Exceptions from runner, or from calling success, go to loginTimeoutError, which
                // receives the success continuation and both token sources.
                FSharpAsync<Unit> computation2 = DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(unitVar =>
                    DefaultAsyncBuilder.TryWith(
                        DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(unitVar2 =>
                            DefaultAsyncBuilder.Bind(runner, FSharpFunc<Types.Msg, FSharpAsync<Unit>>.FromConverter(res =>
                            {
                                // Delivers only if the timer has not already delivered. Cancelling
                                // cancelTimeout first stops the timer from delivering a second
                                // message.
                                if (!cancelRequest.IsCancellationRequested)
                                {
                                    cancelTimeout.Cancel();
                                    success.Invoke(res);
                                }
                                return DefaultAsyncBuilder.Zero();
                            })))),
                        FSharpFunc<Exception, FSharpAsync<Unit>>.FromConverter(exn => loginTimeoutError(defaultCmd, success, cancelTimeout, cancelRequest, exn)))));
                FSharpAsync.Start(computation2, null);

                return null;
            }))));
        }

        /// <summary>
        /// Builds the page's first state. Missing query parameters count as empty strings. "user"
        /// and "token", when both are present, overwrite the stored credentials before they are
        /// read, and "key" becomes the betaRegistrationKey. With both credentials stored, it starts
        /// a sign-in at once. Otherwise it shows the form and, for the Register type, tries to
        /// prefill it from the invite key.
        /// </summary>
        public static UpdateResult init(Types.LoginType loginType)
        {
            string username = OptionModule.DefaultValue("", Urls.Global.getQueryParam("user"));
            string password = OptionModule.DefaultValue("", Urls.Global.getQueryParam("token"));
            string inviteKey = OptionModule.DefaultValue("", Urls.Global.getQueryParam("key"));
            // Clears the router's URL history each time the page is initialised; a successful
            // sign-in clears it again before navigating.
            Feliz.Router.urlHistory = FSharpList<Tuple<FSharpList<string>, FSharpList<Tuple<string, string>>>>.Empty;
            // Both values must be non-empty. A link with only one of them leaves both stored
            // entries untouched.
            if (!string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password))
            {
                FSharpFunc<string, string>.InvokeFast<Unit>(Helper.coreClient.Model.Dependencies.Storage.Set, "Username", username);
                FSharpFunc<string, string>.InvokeFast<Unit>(Helper.coreClient.Model.Dependencies.Storage.Set, "Password", password);
            }
            string storedUsername = Helper.coreClient.Model.Dependencies.Storage.Get.Invoke("Username");
            string storedPassword = Helper.coreClient.Model.Dependencies.Storage.Get.Invoke("Password");
            // The stored username fills the model's first field (name); the model's email field
            // starts empty.
            string email = storedUsername;
            string text;
            // The model gets the mask only when a password is stored, and never the stored
            // password itself.
            if (string.IsNullOrEmpty(storedPassword))
            {
                text = "";
            }
            else
            {
                text = PASSWORD_MASK;
            }
            // Starting values: group Create, not loading, shareLocally true, no spinner, terms not
            // accepted, and empty confirmation, group ids, full name and email.
            Types.Model model = new Types.Model(email, text, "", "", "", Types.ConnectionGroup.Create, loginType, false, true, false, inviteKey, false, "", "");
            // If either stored entry is empty, there is no automatic sign-in.
            if (string.IsNullOrEmpty(storedUsername) || string.IsNullOrEmpty(storedPassword))
            {
                Types.Model model2 = model;
                Types.LoginType a = Types.LoginType.Register;
                FSharpList<Sub> cmds;
                // Only the Register type gets a command; all other types start with no commands.
                if (loginType.Equals(a, LanguagePrimitives.GenericEqualityComparer))
                {
                    cmds = FSharpList<Sub>.Cons(FSharpFunc<FSharpFunc<Types.Msg, Unit>, Unit>.FromConverter(dispatch =>
                    {
                        // Looks up the name and email tied to the invite key. A key that does not
                        // parse as a GUID, including the empty key from a link without "key",
                        // throws "Not found", and so does a key the API answers with None. Both
                        // cases end in inviteLookupError.
                        FSharpAsync<Unit> computation = DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(unitVar =>
                            DefaultAsyncBuilder.TryWith(
                                DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(unitVar2 =>
                                {
                                    Guid betaKey;
                                    if (Guid.TryParse(model.betaRegistrationKey, out betaKey))
                                    {
                                        return DefaultAsyncBuilder.Bind(WelsaRen.CoreTypes.API.GetBetaKeyNameEmail.Invoke(betaKey), FSharpFunc<FSharpOption<Tuple<string, string>>, FSharpAsync<Unit>>.FromConverter(nameAndEmail =>
                                        {
                                            if (nameAndEmail != null)
                                            {
                                                string name = nameAndEmail.Value.Item1;
                                                string foundEmail = nameAndEmail.Value.Item2;
                                                // After a 100 ms pause, the full name and then the
                                                // email are dispatched as ordinary update messages,
                                                // cases 12 and 13.
                                                return DefaultAsyncBuilder.Bind(FSharpAsync.Sleep(100), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_arg2 =>
                                                {
                                                    dispatch.Invoke(Types.Msg.NewFullNameUpdate(name));
                                                    dispatch.Invoke(Types.Msg.NewEmailUpdate(foundEmail));
                                                    return DefaultAsyncBuilder.Zero();
                                                }));
                                            }
                                            throw new Exception("Not found");
                                        }));
                                    }
                                    throw new Exception("Not found");
                                })),
                                FSharpFunc<Exception, FSharpAsync<Unit>>.FromConverter(inviteLookupError))));
                        // Started without a cancellation token; the Sub returns at once and the
                        // lookup dispatches later.
                        FSharpAsync.Start(computation, null);
                        return null;
                    }), FSharpList<Sub>.Empty);
                }
                else
                {
                    cmds = FSharpList<Sub>.Empty;
                }
                return new UpdateResult(model2, cmds);
            }
            else
            {
                Types.Model model3 = model;
                // Automatic sign-in. The model keeps the mask as its password and turns
                // showSpinner (tenth field) on, while the real stored password is passed to
                // loginLogic, which also sets loading.
                return loginLogic(new Types.Model(storedUsername, model3.password, "", "", "", model3.Group, loginType, false, true, true, model3.betaRegistrationKey, false, "", ""), storedPassword);
            }
        }

        /// <summary>
        /// Checks the registration form in order: email, full name, name and password all present;
        /// then terms accepted; then password strength. The first check that fails shows a message
        /// and returns the model unchanged with no commands.
        /// </summary>
        internal static UpdateResult validateRegistration(Types.Model model)
        {
            if (string.IsNullOrEmpty(model.email) || string.IsNullOrEmpty(model.fullName) || string.IsNullOrEmpty(model.name) || string.IsNullOrEmpty(model.password))
            {
                Helper.uiDependencies.Toast.Invoke("Please fill in all fields");

                return new UpdateResult(model, FSharpList<Sub>.Empty);
            }
            if (!model.acceptedTerms)
            {
                Helper.uiDependencies.Toast.Invoke("Please accept terms");

                return new UpdateResult(model, FSharpList<Sub>.Empty);
            }
            // Strength rule: at least 6 characters, with at least one uppercase letter, one
            // lowercase letter, one digit and one character that is neither a letter nor a digit.
            // "Abc12!" passes, "Abcdef1" fails for lack of a symbol, and "A1b!" fails on length.
            if (model.password.Length >= 6
                && StringModule.Exists(FSharpFunc<char, bool>.FromConverter(c => char.IsUpper(c)), model.password)
                && StringModule.Exists(FSharpFunc<char, bool>.FromConverter(c => char.IsLower(c)), model.password)
                && StringModule.Exists(FSharpFunc<char, bool>.FromConverter(c => char.IsDigit(c)), model.password)
                && StringModule.Exists(FSharpFunc<char, bool>.FromConverter(c => !char.IsLetterOrDigit(c)), model.password))
            {
                // A valid sign-up creates the account, then signs in with it; a refused one ends
                // as a failed sign-in, which says "Failed to register".
                UpdateResult login = loginLogic(model, model.password);
                // Keeps loginLogic's model, with loading set, but replaces its commands with one
                // that calls Register first. loginLogic's commands then run with the same dispatch
                // only after Register returns, and the string it returns is ignored. RegisterModel
                // gets the full name, email and password, with empty strings and Guid.Empty in its
                // other three positions.
                return new UpdateResult(login.Item1, FSharpList<Sub>.Cons(FSharpFunc<FSharpFunc<Types.Msg, Unit>, Unit>.FromConverter(dispatch =>
                {
                    FSharpAsync<Unit> computation = DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(unitVar =>
                        DefaultAsyncBuilder.TryWith(
                            DefaultAsyncBuilder.Bind(WelsaRen.CoreTypes.API.Register.Invoke(new Shared.RegisterModel(model.fullName, model.email, "", Guid.Empty, "", model.password)), FSharpFunc<string, FSharpAsync<Unit>>.FromConverter(_arg1 =>
                            {
                                foreach (Sub cmd in login.Item2) cmd.Invoke(dispatch);
                                return DefaultAsyncBuilder.Zero();
                            })),
                            FSharpFunc<Exception, FSharpAsync<Unit>>.FromConverter(exn =>
                            {
                                // Any exception from Register becomes LoginResult false, which
                                // clears the loading and spinner flags that loginLogic set.
                                dispatch.Invoke(Types.Msg.NewLoginResult(false));
                                return DefaultAsyncBuilder.Zero();
                            }))));
                    FSharpAsync.Start(computation, null);
                    return null;
                }), FSharpList<Sub>.Empty));
            }
            // The message async for a weak password is started directly rather than returned as a
            // command, and the model is returned unchanged.
            FSharpAsync<Unit> aCmd = FSharpFunc<string, string>.InvokeFast<FSharpAsync<Unit>>(Helper.uiDependencies.Message, "Invalid Password", "Password must be at least 6 characters long and contain an uppercase character, lowercase character, a digit, and a symbol");
            FSharpAsync.Start(aCmd, null);

            return new UpdateResult(model, FSharpList<Sub>.Empty);
        }

        /// <summary>
        /// Maps each message, by its union tag, to the next model and commands. Tag 0 and any tag
        /// not listed share the submit branch. Cases 7, 9, 10 and 15 do more than copy a field:
        /// they validate, chain updates, navigate or prompt.
        /// </summary>
        public static UpdateResult update(Types.Msg msg, Types.Model model)
        {
            switch (msg.Tag)
            {
                case 0:
                default:
                    {
                        // A login type with tag 1 takes the registration path below. Every other
                        // type signs in with the field's password, or with the stored one when the
                        // field holds the mask.
                        if (model.login.Tag != 1)
                        {
                            string password;
                            if (string.Equals(model.password, PASSWORD_MASK))
                            {
                                password = Helper.coreClient.Model.Dependencies.Storage.Get.Invoke("Password");
                            }
                            else
                            {
                                password = model.password;
                            }
                            return loginLogic(model, password);
                        }
                        // The two password fields must match exactly, as an ordinal,
                        // case-sensitive comparison, before validateRegistration runs.
                        if (!string.Equals(model.password, model.password2))
                        {
                            Helper.uiDependencies.Toast.Invoke("Passwords do not match");
                            return new UpdateResult(model, FSharpList<Sub>.Empty);
                        }
                        return validateRegistration(model);
                    }
                // This case and cases 2 to 6, 12 and 13 each copy the model, replace the one field
                // the message carries, and issue no commands.
                case 1:
                    {
                        Types.Msg.NameUpdate NameUpdate = (Types.Msg.NameUpdate)msg;
                        string name = NameUpdate.item;
                        return new UpdateResult(new Types.Model(name, model.password, model.password2, model.joinGroupId, model.createGroupId, model.Group, model.login, model.loading, model.shareLocally, model.showSpinner, model.betaRegistrationKey, model.acceptedTerms, model.fullName, model.email), FSharpList<Sub>.Empty);
                    }
                case 2:
                    {
                        Types.Msg.PasswordUpdate PasswordUpdate = (Types.Msg.PasswordUpdate)msg;
                        string password = PasswordUpdate.item;
                        return new UpdateResult(new Types.Model(model.name, password, model.password2, model.joinGroupId, model.createGroupId, model.Group, model.login, model.loading, model.shareLocally, model.showSpinner, model.betaRegistrationKey, model.acceptedTerms, model.fullName, model.email), FSharpList<Sub>.Empty);
                    }
                case 3:
                    {
                        Types.Msg.Password2Update Password2Update = (Types.Msg.Password2Update)msg;
                        string confirmPassword = Password2Update.item;
                        return new UpdateResult(new Types.Model(model.name, model.password, confirmPassword, model.joinGroupId, model.createGroupId, model.Group, model.login, model.loading, model.shareLocally, model.showSpinner, model.betaRegistrationKey, model.acceptedTerms, model.fullName, model.email), FSharpList<Sub>.Empty);
                    }
                case 4:
                    {
                        Types.Msg.GroupUpdate GroupUpdate = (Types.Msg.GroupUpdate)msg;
                        Types.ConnectionGroup Group = GroupUpdate.item;
                        return new UpdateResult(new Types.Model(model.name, model.password, model.password2, model.joinGroupId, model.createGroupId, Group, model.login, model.loading, model.shareLocally, model.showSpinner, model.betaRegistrationKey, model.acceptedTerms, model.fullName, model.email), FSharpList<Sub>.Empty);
                    }
                case 5:
                    {
                        Types.Msg.LoginUpdate LoginUpdate = (Types.Msg.LoginUpdate)msg;
                        Types.LoginType loginType = LoginUpdate.item;
                        return new UpdateResult(new Types.Model(model.name, model.password, model.password2, model.joinGroupId, model.createGroupId, model.Group, loginType, model.loading, model.shareLocally, model.showSpinner, model.betaRegistrationKey, model.acceptedTerms, model.fullName, model.email), FSharpList<Sub>.Empty);
                    }
                case 6:
                    {
                        Types.Msg.GroupIdUpdate GroupIdUpdate = (Types.Msg.GroupIdUpdate)msg;
                        string groupId = GroupIdUpdate.item;
                        return new UpdateResult(new Types.Model(model.name, model.password, model.password2, groupId, model.createGroupId, model.Group, model.login, model.loading, model.shareLocally, model.showSpinner, model.betaRegistrationKey, model.acceptedTerms, model.fullName, model.email), FSharpList<Sub>.Empty);
                    }
                case 7:
                    {
                        string groupId;
                        // Group tag 1 checks the join id; any other group checks the create id.
                        if (model.Group.Tag == 1)
                        {
                            groupId = model.joinGroupId;
                        }
                        else
                        {
                            groupId = model.createGroupId;
                        }

                        // The id must decode through FromURIBase64 to exactly 32 bytes, or update
                        // throws. When it passes, the model and commands are unchanged.
                        FSharpOption<byte[]> groupKey = Shared.Security.FromURIBase64(groupId);
                        if (groupKey == null || groupKey.Value.Length != 32)
                        {
                            throw new Exception("Should be valid");
                        }

                        return new UpdateResult(model, FSharpList<Sub>.Empty);
                    }
                case 8:
                    {
                        // Flips shareLocally and leaves everything else as is.
                        return new UpdateResult(new Types.Model(model.name, model.password, model.password2, model.joinGroupId, model.createGroupId, model.Group, model.login, model.loading, !model.shareLocally, model.showSpinner, model.betaRegistrationKey, model.acceptedTerms, model.fullName, model.email), FSharpList<Sub>.Empty);
                    }
                case 9:
                    {
                        Types.Msg.NotificationJoin NotificationJoin = (Types.Msg.NotificationJoin)msg;
                        string groupId = NotificationJoin.item;
                        // Reuses update twice: first it sets the group to Join, then it sets the
                        // join id on the resulting model. Their command lists, empty for those
                        // cases, are dropped, and the OK message is issued as the only command.
                        UpdateResult joined = update(Types.Msg.NewGroupUpdate(Types.ConnectionGroup.Join), model);
                        UpdateResult runner = update(Types.Msg.NewGroupIdUpdate(groupId), joined.Item1);
                        return new UpdateResult(runner.Item1, Fabulous.Cmd.ofMsg(Types.Msg.OK));
                    }
                case 10:
                    {
                        Types.Msg.LoginResult loginResult = (Types.Msg.LoginResult)msg;
                        bool success = loginResult.item;

                        if (success)
                        {
                            Types.Model model2 = model;
                            // A redirectTo value becomes a route by splitting on '/' and dropping
                            // empty pieces, so "/files/docs//a/" gives ["files", "docs", "a"].
                            // With no redirectTo the value stays None.
                            FSharpOption<FSharpList<string>> maybeUrl = OptionModule.Map(FSharpFunc<string, FSharpList<string>>.FromConverter(param => ArrayModule.ToList(param.Split('/', StringSplitOptions.RemoveEmptyEntries))), Urls.Global.getQueryParam("redirectTo"));
                            Feliz.Router.urlHistory = FSharpList<Tuple<FSharpList<string>, FSharpList<Tuple<string, string>>>>.Empty;

                            // On the first run (setup not done, as the app's init tests it) sign-in opens Setup.
                            bool setupRun = string.Equals(Helper.coreClient.Model.Dependencies.Storage.Get.Invoke("SetupRun"), true.ToString())
                                && !string.IsNullOrEmpty(Helper.coreClient.Model.Dependencies.Storage.Get.Invoke("DownloadPath"));
                            // setupRun needs "SetupRun" stored as true.ToString(), "True" compared
                            // case-sensitively, and a non-empty "DownloadPath". If either is
                            // missing, the Setup route replaces any redirectTo target.
                            if (!setupRun)
                            {
                                maybeUrl = FSharpOption<FSharpList<string>>.Some(Urls.Global.parseBack(Urls.Global.Url.NewSetup(0)));
                            }

                            // With no redirect and setup done, navigation goes to the Files route
                            // with an empty path. The model is returned as is, so loading stays
                            // set.
                            return new UpdateResult(model2, Feliz.Router.Cmd.navigate<Types.Msg>(OptionModule.DefaultValue(Urls.Global.parseBack(Urls.Global.Url.NewFiles(FSharpList<string>.Empty)), maybeUrl), FSharpList<Tuple<string, string>>.Empty));
                        }
                        else
                        {
                            Types.LoginType a = Types.LoginType.Login;
                            // For the Login type the failure is a short toast. Any other type gets
                            // a registration dialog, started on its own rather than as a command.
                            if (model.login.Equals(a, LanguagePrimitives.GenericEqualityComparer))
                            {
                                Helper.uiDependencies.Toast.Invoke("Incorrect username or password");
                            }
                            else
                            {
                                FSharpAsync<Unit> aCmd = FSharpFunc<string, string>.InvokeFast<FSharpAsync<Unit>>(Helper.uiDependencies.Message, "Failed to register", "Please verify all information and make sure you are using the link from the registration email.");
                                FSharpAsync.Start(aCmd, null);
                            }
                            // Turns off loading and showSpinner so the form can be submitted
                            // again; every other field is kept.
                            return new UpdateResult(new Types.Model(model.name, model.password, model.password2, model.joinGroupId, model.createGroupId, model.Group, model.login, false, model.shareLocally, false, model.betaRegistrationKey, model.acceptedTerms, model.fullName, model.email), FSharpList<Sub>.Empty);
                        }
                    }
                case 11:
                    {
                        // Flips acceptedTerms, which validateRegistration requires before it
                        // checks the password.
                        return new UpdateResult(new Types.Model(model.name, model.password, model.password2, model.joinGroupId, model.createGroupId, model.Group, model.login, model.loading, model.shareLocally, model.showSpinner, model.betaRegistrationKey, !model.acceptedTerms, model.fullName, model.email), FSharpList<Sub>.Empty);
                    }
                case 12:
                    {
                        Types.Msg.FullNameUpdate FullNameUpdate = (Types.Msg.FullNameUpdate)msg;
                        string fullName = FullNameUpdate.item;
                        return new UpdateResult(new Types.Model(model.name, model.password, model.password2, model.joinGroupId, model.createGroupId, model.Group, model.login, model.loading, model.shareLocally, model.showSpinner, model.betaRegistrationKey, model.acceptedTerms, fullName, model.email), FSharpList<Sub>.Empty);
                    }
                case 13:
                    {
                        Types.Msg.EmailUpdate EmailUpdate = (Types.Msg.EmailUpdate)msg;
                        string email = EmailUpdate.item;
                        return new UpdateResult(new Types.Model(model.name, model.password, model.password2, model.joinGroupId, model.createGroupId, model.Group, model.login, model.loading, model.shareLocally, model.showSpinner, model.betaRegistrationKey, model.acceptedTerms, model.fullName, email), FSharpList<Sub>.Empty);
                    }
                case 14:
                    {
                        // Shows the carried text as a toast. The model change is the same as for a
                        // failed LoginResult.
                        Types.Msg.ShowErrorMessage ShowErrorMessage = (Types.Msg.ShowErrorMessage)msg;
                        string message = ShowErrorMessage.item;
                        Helper.uiDependencies.Toast.Invoke(message);
                        // Sent when a sign-in times out or fails outright: the form unlocks.
                        return new UpdateResult(new Types.Model(model.name, model.password, model.password2, model.joinGroupId, model.createGroupId, model.Group, model.login, false, model.shareLocally, false, model.betaRegistrationKey, model.acceptedTerms, model.fullName, model.email), FSharpList<Sub>.Empty);
                    }
                case 15:
                    {
                        // The model is not changed. All the work runs in one command whose
                        // delivered message is always NoOp, whether it finishes, fails or times
                        // out.
                        Types.Model exn = model;
                        Types.Msg defaultCmd = Types.Msg.NoOp;
                        FSharpAsync<Types.Msg> forgotPasswordCmd = DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Types.Msg>>.FromConverter(unitVar =>
                            DefaultAsyncBuilder.Bind(FSharpFunc<string, string>.InvokeFast<FSharpAsync<string>>(Helper.uiDependencies.PromptAsync, "Enter Email", "Email"), FSharpFunc<string, FSharpAsync<Types.Msg>>.FromConverter(email =>
                            {
                                FSharpAsync<Unit> computation1;
                                if (!string.IsNullOrWhiteSpace(email))
                                {
                                    bool isEmail = email.Contains('@');
                                    if (!isEmail)
                                    {
                                        FSharpAsync<Unit> computation = FSharpFunc<string, string>.InvokeFast<FSharpAsync<Unit>>(Helper.uiDependencies.Message, "Invalid Email", "Please enter a valid email");
                                        computation1 = DefaultAsyncBuilder.Bind(computation, FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_arg2 => DefaultAsyncBuilder.Return<Unit>(null)));
                                    }
                                    else
                                    {
                                        FSharpAsync<Unit> computation = WelsaRen.CoreTypes.API.ForgotPassword.Invoke(email.Trim());
                                        computation1 = DefaultAsyncBuilder.Bind(computation, FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_arg3 =>
                                            DefaultAsyncBuilder.Bind(FSharpFunc<string, string>.InvokeFast<FSharpAsync<Unit>>(Helper.uiDependencies.Message, "Email Sent", "We sent an email to reset your password if the account exists"), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_arg4 => DefaultAsyncBuilder.Return<Unit>(null)))));
                                    }
                                }
                                else
                                {
                                    computation1 = DefaultAsyncBuilder.Zero();
                                }

                                // Whichever branch ran, the resulting message is NoOp.
                                FSharpAsync<Types.Msg> computation2 = DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Types.Msg>>.FromConverter(unitVar2 => DefaultAsyncBuilder.Return(Types.Msg.NoOp)));

                                return DefaultAsyncBuilder.Bind(computation1, FSharpFunc<Unit, FSharpAsync<Types.Msg>>.FromConverter(unitVar0 => computation2));
                            }))));

                        // The same 60-second race as in loginLogic, with NoOp as the timer's
                        // message and the forgot-password error handlers. The minute includes the
                        // time the prompt stays open. A user who answers later still sends the
                        // request, but its NoOp is dropped because the timer has already
                        // delivered.
                        return new UpdateResult(exn, Fabulous.Cmd.ofAsyncMsg(FSharpAsync.FromContinuations<Types.Msg>(FSharpFunc<Continuations, Unit>.FromConverter(tupledArg =>
                        {
                            FSharpFunc<Types.Msg, Unit> success = tupledArg.Item1;

                            CancellationTokenSource cancelTimeout = new CancellationTokenSource();
                            CancellationTokenSource cancelRequest = new CancellationTokenSource();

                            FSharpAsync<Types.Msg> runner = DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Types.Msg>>.FromConverter(unitVar =>
                                DefaultAsyncBuilder.Bind(FSharpAsync.SwitchToNewThread(), FSharpFunc<Unit, FSharpAsync<Types.Msg>>.FromConverter(_arg1 =>
                                    DefaultAsyncBuilder.TryWith(
                                        DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Types.Msg>>.FromConverter(unitVar2 => forgotPasswordCmd)),
                                        FSharpFunc<Exception, FSharpAsync<Types.Msg>>.FromConverter(error => forgotPasswordCommandError(defaultCmd, error)))))));

                            FSharpAsync<Unit> computation = DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(unitVar =>
                                DefaultAsyncBuilder.Bind(FSharpAsync.Sleep(60000), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_arg3 =>
                                {
                                    if (!cancelTimeout.IsCancellationRequested)
                                    {
                                        cancelRequest.Cancel();
                                        success.Invoke(defaultCmd);
                                    }
                                    return DefaultAsyncBuilder.Zero();
                                }))));
                            FSharpAsync.Start(computation, FSharpOption<CancellationToken>.Some(cancelTimeout.Token));

                            FSharpAsync<Unit> computation2 = DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(unitVar =>
                                DefaultAsyncBuilder.TryWith(
                                    DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(unitVar2 =>
                                        DefaultAsyncBuilder.Bind(runner, FSharpFunc<Types.Msg, FSharpAsync<Unit>>.FromConverter(res =>
                                        {
                                            if (!cancelRequest.IsCancellationRequested)
                                            {
                                                cancelTimeout.Cancel();
                                                success.Invoke(res);
                                            }
                                            return DefaultAsyncBuilder.Zero();
                                        })))),
                                    FSharpFunc<Exception, FSharpAsync<Unit>>.FromConverter(error => forgotPasswordTimeoutError(defaultCmd, success, cancelTimeout, cancelRequest, error)))));
                            FSharpAsync.Start(computation2, null);

                            return null;
                        }))));
                    }
                case 16:
                    {
                        // Tag 16 keeps the model and issues no commands.
                        return new UpdateResult(model, FSharpList<Sub>.Empty);
                    }
            }
        }
    }
}
