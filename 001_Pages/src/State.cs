/*
 * Computes the new model and command list for two messages, where each command is a list of
 * functions that take the dispatch function. handleAnonymousLoaded records whether the session is
 * anonymous and either keeps the page commands or redirects to login. handleUrlChanged swaps in
 * the page for a new URL, cleans up after the preview page, passes a changed name on from the
 * settings page and reads the setup flag from storage. Both request a window resize: the login
 * size for sign-up and login, and the default size elsewhere.
 */
using Fabulous;
using Feliz;
using static WelsaRen.CoreTypes;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Pages.Preview;
using Pages.Settings;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using static Types;
using static Urls.Global;

namespace UILibrary.Eto;

public static partial class State
{
  /// <summary>
  /// pageCmd is batched with a window resize chosen by the current URL, and the model gets
  /// Anonymous set to Some(isAnonymous).
  /// </summary>
  internal static Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>> handleAnonymousLoaded(
    Model model,
    FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>> pageCmd,
    bool isAnonymous,
    Unit unitVar)
  {
    ListCollector<FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>> listCollector = new ();
    Model model1 = new Model(model.UIDependencies, model.DrawerOpened, FSharpOption<bool>.Some(isAnonymous), model.CurrentPage, model.CurrentUrl, model.SetupRun, model.BillingProfilePrompt, model.IsEnabledPrompt, model.WindowSize);
    listCollector.Add(pageCmd);
    FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>> cmd;
    // Sign-up and login request the login size; every other URL requests the default size.
    if (model.CurrentUrl.Equals(Url.SignUp) || model.CurrentUrl.Equals(Url.Login))
      listCollector.Add(Cmd.ofMsg<Msg>(Msg.NewWindowResized(Helper.loginSize.Item1, Helper.loginSize.Item2)));
    else if (!model.CurrentUrl.Equals(Url.SignUp) && !model.CurrentUrl.Equals(Url.Login))
      listCollector.Add(Cmd.ofMsg<Msg>(Msg.NewWindowResized(Helper.defaultSize.Item1, Helper.defaultSize.Item2)));
    cmd = Cmd.batch<FSharpList<FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>, Msg>(listCollector.Close());
    FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>> fsharpList;
    // Anonymous sessions and the sign-up and login pages keep the batched commands; other URLs
    // also need a login token from the core client.
    if (isAnonymous || model.CurrentUrl.Equals(Url.SignUp) || model.CurrentUrl.Equals(Url.Login))
    {
      fsharpList = Cmd.batch<FSharpList<FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>, Msg>(FSharpList<FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>.Cons(cmd, FSharpList<FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>.Empty));
    }
    else
    {
      FSharpOption<Shared.TokenResult> loginToken = Helper.coreClient.Model.LoginToken;
      // An F# option of None is represented as null, so a non-null token means a signed-in user.
      if (loginToken != null)
      {
        fsharpList = cmd;
      }
      else
      {
        // With no token, the page and resize commands are dropped and only a navigation to login
        // runs, with the current route in the redirectTo query; segments ["a","b"] give "a/b".
        FSharpList<string> urlSegs = parseBack(Url.Login);
        string key = "redirectTo";
        FSharpList<string> currentSegments = Feliz.Router.Url.currentUrl();
        string currentRoute = string.Join("/", (IEnumerable<string>) currentSegments);
        fsharpList = Cmd.batch<FSharpList<FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>, Msg>(FSharpList<FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>.Cons(Feliz.Router.Cmd.navigate<Msg>(urlSegs, FSharpList<Tuple<string, string>>.Cons(new Tuple<string, string>(key, currentRoute), FSharpList<Tuple<string, string>>.Empty)), FSharpList<FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>.Empty));
      }
    }
    return new Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>(model1, fsharpList);
  }

  /// <summary>
  /// Yields the login-size resize only when the target is sign-up or login and either the current
  /// URL is neither of those or the window is not exactly 400 by 600. Settings to Login yields it,
  /// while Login at 400 by 600 to SignUp yields nothing.
  /// </summary>
  internal static IEnumerable<FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>> loginSizeCmds(
    Model model,
    Url url,
    Unit unitVar)
  {
    return !(url.Equals(Url.SignUp) || url.Equals(Url.Login)) || !(!model.CurrentUrl.Equals(Url.SignUp) && !model.CurrentUrl.Equals(Url.Login) || model.WindowSize.Item1 != 400.0 || model.WindowSize.Item2 != 600.0) ? SeqModule.Empty<FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>() : SeqModule.Singleton<FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>(Cmd.ofMsg<Msg>(Msg.NewWindowResized(Helper.loginSize.Item1, Helper.loginSize.Item2)));
  }

  internal static Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>> handleUrlChanged(
    Model model,
    Url url,
    Unit unitVar)
  {
    // Leaving the preview page for a different URL disposes every resource the preview registered,
    // then empties the shared list so a later visit does not dispose them again.
    if (model.CurrentUrl.Tag == Url.Tags.Preview && !url.Equals(model.CurrentUrl))
    {
      SeqModule.Iterate<IDisposable>(FuncConvert.FromAction<IDisposable>(disposable => disposable.Dispose()), (IEnumerable<IDisposable>) Pages.Preview.State.disposeAfterDone);
      Pages.Preview.State.disposeAfterDone.Clear();
    }
    // urlChanged supplies both the new page and its start-up command.
    Tuple<Page, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>> tuple = State.urlChanged(url);
    Page page = tuple.Item1;
    FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>> pageCmd = tuple.Item2;
    if (model.CurrentUrl.Equals(Url.Settings) && !url.Equals(Url.Settings))
    {
      // The settings page writes the name to storage; on leaving it, the core client is told only
      // when the stored name differs from its display name, so an unchanged name dispatches
      // nothing; nor does a name that log-out has cleared.
      string name = Helper.coreClient.Model.Dependencies.Storage.Get.Invoke("Name");
      if (!string.IsNullOrEmpty(name) && !string.Equals(name, Helper.coreClient.Model.DisplayName))
        Helper.coreClient.Dispatch(CoreMsg.NewName(name));
    }
    // This is 1 only when moving from the setup page to another page.
    int leavingSetup;
    if (model.CurrentUrl.Tag == Url.Tags.Setup)
      leavingSetup = url.Tag != Url.Tags.Setup ? 1 : 0;
    else
      leavingSetup = 0;
    // On leaving setup, the flag is re-read from storage and is true only if the stored text
    // equals "True", the string form of true; any other value gives false. Otherwise the model
    // keeps its flag.
    bool setupRun = leavingSetup != 0 ? string.Equals(Helper.coreClient.Model.Dependencies.Storage.Get.Invoke("SetupRun"), true.ToString()) : model.SetupRun;
    Model model1 = new Model(model.UIDependencies, model.DrawerOpened, model.Anonymous, page, url, setupRun, model.BillingProfilePrompt, model.IsEnabledPrompt, model.WindowSize);
    ListCollector<FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>> listCollector = new ListCollector<FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>();
    listCollector.Add(pageCmd);
    // Leaving sign-up or login for any other page always restores the default size; other moves
    // defer to loginSizeCmds.
    if ((model.CurrentUrl.Equals(Url.SignUp) || model.CurrentUrl.Equals(Url.Login)) && !url.Equals(Url.SignUp) && !url.Equals(Url.Login))
      listCollector.Add(Cmd.ofMsg<Msg>(Msg.NewWindowResized(Helper.defaultSize.Item1, Helper.defaultSize.Item2)));
    else
      listCollector.AddMany(State.loginSizeCmds(model, url, null));
    // The page command comes first in the batch, followed by the resize command if there is one.
    return new Tuple<Model, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>(model1, Cmd.batch<FSharpList<FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>>>, Msg>(listCollector.Close()));
  }
}
