using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using static WelsaRen.CoreTypes;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Pages.Settings;
using static Pages.Settings.State;

namespace Pages.Settings {
  public static partial class State {
      /// <summary>
      /// Last step of the log-out chain: it refreshes the theme, restarts the core client and logs
      /// out the download manager, then returns ReturnLogOut.Instance after the pause.
      /// </summary>
      [Serializable,
       CompilerGenerated] internal sealed class LocalLogOutStep :
        FSharpFunc<
            Unit, FSharpAsync<Types.Msg>
        > {
      [DebuggerNonUserCode]
      internal LocalLogOutStep() {}

      public override FSharpAsync<Types.Msg> Invoke(
          Unit unitVar) {
        // Invoked with null, after OnLogOutAnswer has already set Helper.currentTheme, so the
        // handler runs with the theme chosen during log-out.
        Helper
            .onThemechange
            .Invoke(null);

        // This step is the binder of DisableDeviceThenLocalLogOut, so the restart is sent only
        // after the device-disable call has completed, and the login token read by
        // DisableDeviceStep is taken before the restart.
        Helper
            .coreClient
            .Dispatch(CoreMsg.Restart);

        Helper
            .downloadManager
            .Dispatch(Services
                          .DownloadManager
                          .Types
                          .Msg
                          .LogOut);

        // The 1000 ms sleep is only built here, not started, and PauseThenLogOut receives it
        // together with ReturnLogOut.Instance. The three dispatches above have already happened by
        // the time Invoke returns, while the pause and the final message belong to the returned
        // async.
        FSharpAsync<Unit> delay
            = FSharpAsync.Sleep(1000);

        return AsyncPrimitives
                   .MakeAsync<Types.Msg>(
                       new PauseThenLogOut(
                           delay, ReturnLogOut.Instance));
      }

      /// <summary>
      /// The step holds no state, so one shared instance serves every log-out.
      /// </summary>
      internal static readonly LocalLogOutStep Instance
          = new LocalLogOutStep();
    }

    /// <summary>
    /// Runs the device-disable call and then LocalLogOutStep, so the local restart never begins
    /// before the server call has finished.
    /// </summary>
    [Serializable,
     DebuggerNonUserCode,
     CompilerGenerated] internal sealed class DisableDeviceThenLocalLogOut :
        FSharpFunc<
    	     AsyncActivation<Types.Msg>,
    	     AsyncReturn
    	 > {
      /// <summary>
      /// Server call whose bool result has already been dropped by FSharpAsync.Ignore, so only its
      /// completion or failure matters here.
      /// </summary>
      public FSharpAsync<Unit> computation;

      /// <summary>
      /// Continuation that receives the unit result; the only construction of this class passes
      /// LocalLogOutStep.Instance.
      /// </summary>
      public
      FSharpFunc<
          Unit, FSharpAsync<Types.Msg>> binder;

      [DebuggerNonUserCode]
      internal DisableDeviceThenLocalLogOut(
          FSharpAsync<Unit> computation,
          FSharpFunc<
              Unit,
              FSharpAsync<Types.Msg>> binder)
          {
        this.computation
            = computation;

        this.binder
            = binder;
      }

      /// <summary>
      /// Bind starts computation with the activation's context and calls binder only when it
      /// succeeds. If the server call throws, binder never runs, the local restart is skipped and
      /// the failure flows on through ctxt.
      /// </summary>
      public override AsyncReturn Invoke(
          AsyncActivation<Types.Msg> ctxt) {
        return AsyncPrimitives
                   .Bind<Types.Msg, Unit>(
                       ctxt, computation, binder);
      }
    }

    /// <summary>
    /// Second phase of a confirmed log-out, reached through Delay in OnLogOutAnswer, which turns a
    /// unit into the server step.
    /// </summary>
    [Serializable,
     DebuggerNonUserCode,
     CompilerGenerated] internal sealed class DisableDeviceStep :
        FSharpFunc<
            Unit, FSharpAsync<Types.Msg>
        > {
      [DebuggerNonUserCode]
      internal DisableDeviceStep() {}

      /// <summary>
      /// Builds the server step: disable this device for the current token, then continue with
      /// LocalLogOutStep.
      /// </summary>
      public override FSharpAsync<Types.Msg> Invoke(
          Unit unitVar) {
        // Arguments for SetDeviceEnabled are the login token, the device id and false, so the call
        // asks the server to set this device as not enabled. Both values come from
        // LoginToken.Value, so this step expects the model to still hold a login token when it
        // runs.
        Tuple<string, Guid, bool>
            tupledArg =
          Tuple
              .Create(Helper
                          .coreClient
                          .Model
                          .LoginToken
                          .Value
                          .Token, Helper
                                      .coreClient
                                      .Model
                                      .LoginToken
                                      .Value
                                      .DeviceId, false);

        // The bool answer is discarded: a false reply does not stop the chain, and only an
        // exception from the call would.
        FSharpAsync<Unit>
            logOutNetwork
                = FSharpAsync
                      .Ignore<
                           bool
                       >(API
                             .SetDeviceEnabled
                             .Invoke(tupledArg));

        return AsyncPrimitives
                   .MakeAsync<Types.Msg>(
                       new DisableDeviceThenLocalLogOut(
                           logOutNetwork,
                           LocalLogOutStep.Instance));
      }

      internal static readonly DisableDeviceStep Instance
          = new DisableDeviceStep();
    }

    /// <summary>
    /// Adapts a ready async into a unit continuation so Bind can run it after the theme step.
    /// Invoke ignores its argument and returns the same computation2 object on every call.
    /// </summary>
    [Serializable,
     DebuggerNonUserCode,
     CompilerGenerated] internal sealed class ServerAndRestartSteps :
        FSharpFunc<
            Unit, FSharpAsync<Types.Msg>
        > {
      public FSharpAsync<Types.Msg>
          computation2;

      [DebuggerNonUserCode]
      internal ServerAndRestartSteps(
          FSharpAsync<Types.Msg>
              computation2) {
        this.computation2 = computation2;
      }

      public override FSharpAsync<Types.Msg> Invoke(
          Unit unitVar0) {
        return computation2;
      }
    }

    [Serializable,
     DebuggerNonUserCode,
     CompilerGenerated] internal sealed class ThemeThenServerSteps :
        FSharpFunc<AsyncActivation<Types.Msg>,
                   AsyncReturn> {
      /// <summary>
      /// Theme step. In OnLogOutAnswer both theme branches set it to an empty async that completes
      /// at once, because the theme itself is assigned synchronously.
      /// </summary>
      public FSharpAsync<Unit> computation1;

      public
      FSharpFunc<
          Unit, FSharpAsync<Types.Msg>> part2;

      [DebuggerNonUserCode]
      internal ThemeThenServerSteps(
          FSharpAsync<Unit> computation1,
          FSharpFunc<
              Unit,
              FSharpAsync<Types.Msg>> part2) {
        this.computation1
            = computation1;

        this.part2 = part2;
      }

      /// <summary>
      /// Because part2 yields the delayed DisableDeviceStep, the server call is set up only after
      /// computation1 has completed.
      /// </summary>
      public override AsyncReturn Invoke(
          AsyncActivation<Types.Msg> ctxt) {
        return AsyncPrimitives
                   .Bind<Types.Msg, Unit>(
                       ctxt, computation1, part2);
      }
    }

    /// <summary>
    /// Completes the async at once with the stored message, without awaiting anything; the
    /// declined-dialog path uses it to return NoOp.
    /// </summary>
    [Serializable,
     DebuggerNonUserCode,
     CompilerGenerated] internal sealed class ReturnMsg :
        FSharpFunc<AsyncActivation<Types.Msg>,
                   AsyncReturn> {
      public Types.Msg value;

      [DebuggerNonUserCode]
      internal ReturnMsg(Types.Msg value) {
        this.value = value;
      }

      public override AsyncReturn Invoke(
          AsyncActivation<Types.Msg> ctxt) {
        return AsyncActivation<Types.Msg>
                   .Success(ctxt, value);
      }
    }

    /// <summary>
    /// Binder for the confirmation result. A false answer yields NoOp and leaves storage and theme
    /// untouched, while a true answer runs the full log-out.
    /// </summary>
    [Serializable,
     DebuggerNonUserCode,
     CompilerGenerated] internal sealed class OnLogOutAnswer :
        FSharpFunc<bool, FSharpAsync<Types.Msg>> {
      [DebuggerNonUserCode] internal OnLogOutAnswer() {}

      public override FSharpAsync<Types.Msg> Invoke(
          bool res) {
        if (res) {
          // Stored data is wiped first, and the theme is read back from storage right after. The
          // switch below therefore depends on GetTheme still giving Light or Dark once Clear has
          // run, so the chosen theme outlives the log-out: it is written back after Clear, and so is
          // the server address, which the device-disable call below still needs.
          Theme chosenTheme = Helper.coreClient.Model.Dependencies.Storage.GetTheme();
          string server = Helper.coreClient.Model.Dependencies.Storage.Get.Invoke("Server");
          Helper
              .coreClient
              .Model
              .Dependencies
              .Storage
              .Clear
              .Invoke(null);
          // chosenTheme.ToString() stores the enum name under "Theme", so Dark is written back as
          // the string "Dark".
          FSharpFunc<string, string>.InvokeFast(Helper.coreClient.Model.Dependencies.Storage.Set, "Theme", chosenTheme.ToString());
          // A null or empty server value is not written back, so after log-out such a server stays
          // absent from storage.
          if (!string.IsNullOrEmpty(server)) FSharpFunc<string, string>.InvokeFast(Helper.coreClient.Model.Dependencies.Storage.Set, "Server", server);

          FSharpAsync<Unit> part1;

          // The theme is assigned here, while OnLogOutAnswer itself runs, before any part of the
          // returned async starts. Example: when GetTheme returns Dark, Helper.currentTheme
          // becomes Helper.darkTheme and part1 is just the empty Zero step.
          switch (Helper
                      .coreClient
                      .Model
                      .Dependencies
                      .Storage
                      .GetTheme()) {
            case Theme.Light:
              Helper.currentTheme
                  = Helper.lightTheme;

              part1
                  = ExtraTopLevelOperators
                        .DefaultAsyncBuilder
                        .Zero();

              break;
            case Theme.Dark:
              Helper.currentTheme
                  = Helper.darkTheme;

              part1
                  = ExtraTopLevelOperators
                        .DefaultAsyncBuilder
                        .Zero();

              break;
            // Any other theme value ends the log-out with MatchFailureException; at that point
            // storage has already been cleared and partly rewritten.
            default:
              throw new MatchFailureException(
                  "/Users/developer/Documents/safewelsaren/src/UILibrary/Pages/Settings/State.fs",
                  132, 22);
          }

          // Delay defers DisableDeviceStep.Invoke, so the login token is read and the server call
          // is built only when this part starts.
          FSharpAsync<Types.Msg>
              part2
                  = ExtraTopLevelOperators
                        .DefaultAsyncBuilder
                        .Delay<Types.Msg>(
                            DisableDeviceStep.Instance);

          // Resulting order on the confirmed path: the empty theme step, then the server call,
          // then the local restart, the pause and ReturnLogOut.
          return AsyncPrimitives
                     .MakeAsync<Types.Msg>(
                         new ThemeThenServerSteps(
                             part1,
                             new ServerAndRestartSteps(part2)));
        }

        Types.Msg value = Types.Msg.NoOp;
        return AsyncPrimitives
                   .MakeAsync<Types.Msg>(new ReturnMsg(value));
      }

      internal static readonly OnLogOutAnswer Instance
          = new OnLogOutAnswer();
    }

    /// <summary>
    /// Binds the dialog's bool to the answer handler, so nothing after the dialog begins until the
    /// ConfirmAsync computation completes.
    /// </summary>
    [Serializable,
     DebuggerNonUserCode,
     CompilerGenerated] internal sealed class ConfirmThenAnswer :
        FSharpFunc<AsyncActivation<Types.Msg>,
                   AsyncReturn> {
      public
      FSharpAsync<bool> computation;

      public
      FSharpFunc<
          bool, FSharpAsync<Types.Msg>> binder;

      [DebuggerNonUserCode]
      internal ConfirmThenAnswer(
          FSharpAsync<bool> computation,
          FSharpFunc<
              bool,
              FSharpAsync<Types.Msg>> binder) {
        this.computation
            = computation;

        this.binder
            = binder;
      }

      public override AsyncReturn Invoke(
          AsyncActivation<Types.Msg> ctxt) {
        return AsyncPrimitives
                   .Bind<Types.Msg, bool>(
                       ctxt, computation, binder);
      }
    }

    [Serializable,
     DebuggerNonUserCode,
     CompilerGenerated] internal sealed class LogOutCommand :
        FSharpFunc<
            Unit, FSharpAsync<Types.Msg>
        > {
      [DebuggerNonUserCode]
      internal LogOutCommand() {}

      /// <summary>
      /// Entry point of the log-out command. It shows the confirmation dialog and passes the
      /// boolean answer to OnLogOutAnswer.
      /// </summary>
      public override FSharpAsync<Types.Msg> Invoke(
          Unit unitVar) {
        // InvokeFast applies both strings, the title and the question, to the two-argument
        // ConfirmAsync in one call.
        FSharpAsync<bool> computation
            = FSharpFunc<string, string>
                  .InvokeFast<FSharpAsync<bool>>(
                      Helper
                          .uiDependencies
                          .ConfirmAsync,
                      "Log Out?",
                      "Are you sure you want to log out?");

        return AsyncPrimitives
                   .MakeAsync<Types.Msg>(
                       new ConfirmThenAnswer(
                           computation, OnLogOutAnswer.Instance));
      }

      internal static readonly LogOutCommand Instance
          = new LogOutCommand();
    }

    /// <summary>
    /// Returns the already built aCmd when invoked. Wrapped in Delay, it lets TryWith see failures
    /// that occur while aCmd runs.
    /// </summary>
    [Serializable,
     DebuggerNonUserCode,
     CompilerGenerated] internal sealed class ReturnCmd :
        FSharpFunc<
            Unit, FSharpAsync<Types.Msg>
        > {
      public FSharpAsync<Types.Msg>
          aCmd;

      [DebuggerNonUserCode]
      internal ReturnCmd(
          FSharpAsync<Types.Msg>
              aCmd) {
        this.aCmd = aCmd;
      }

      public override FSharpAsync<Types.Msg> Invoke(
          Unit unitVar) {
        return aCmd;
      }
    }

    [Serializable,
     DebuggerNonUserCode,
     CompilerGenerated] internal sealed partial class ReturnDefaultCmd :
        FSharpFunc<AsyncActivation<Types.Msg>,
                   AsyncReturn> {
      public Types.Msg defaultCmd;

      [DebuggerNonUserCode]
      internal ReturnDefaultCmd(
          Types.Msg defaultCmd) {
        this.defaultCmd = defaultCmd;
      }
    }

    /// <summary>
    /// Exception handler for TryWith: returning Some marks the exception as handled, and the async
    /// inside it replaces the failed command.
    /// </summary>
    [Serializable,
     DebuggerNonUserCode,
     CompilerGenerated] internal sealed class HandleCommandError :
        FSharpFunc<
            Exception,
            FSharpOption<
                FSharpAsync<Types.Msg>>
        > {
      public Types.Msg defaultCmd;

      [DebuggerNonUserCode]
      internal HandleCommandError(
          Types.Msg defaultCmd) {
        this.defaultCmd
            = defaultCmd;
      }

      public override
      FSharpOption<FSharpAsync<Types.Msg>>
      Invoke(Exception exn) {
        // commandError receives both the fallback message and the exception, and its async becomes
        // the result of the whole guarded command.
        return FSharpOption<
                   FSharpAsync<Types.Msg>>.Some(
                   commandError(defaultCmd, exn));
      }
    }

    [Serializable,
     DebuggerNonUserCode,
     CompilerGenerated] internal sealed class TryCommand :
        FSharpFunc<AsyncActivation<Types.Msg>,
                   AsyncReturn> {
      public Types.Msg defaultCmd;

      public
      FSharpAsync<Types.Msg> computation;

      [DebuggerNonUserCode]
      internal TryCommand(
          Types.Msg defaultCmd,
          FSharpAsync<Types.Msg>
              computation) {
        this.defaultCmd
            = defaultCmd;

        this.computation
            = computation;
      }

      /// <summary>
      /// Any exception from the command is handled: the handler always returns Some, so no failure
      /// passes through, and commandError decides the message from defaultCmd and the exception.
      /// </summary>
      public override AsyncReturn Invoke(
          AsyncActivation<Types.Msg> ctxt) {
        FSharpFunc<
            Exception,
            FSharpOption<FSharpAsync<Types.Msg>>>
            func
                = new HandleCommandError(defaultCmd);

        // TryWith catches exceptions raised while computation runs. Cancellation through the
        // async's token follows the cancellation path rather than this handler, so it is not
        // turned into a message.
        return AsyncPrimitives
                   .TryWith<Types.Msg>(
                       ctxt, computation, func);
      }
    }

    /// <summary>
    /// Unit continuation run after the thread switch. It wraps aCmd in Delay and TryCommand, so the
    /// command executes on the new thread and its exceptions become a message.
    /// </summary>
    [Serializable,
     DebuggerNonUserCode,
     CompilerGenerated] internal sealed class GuardedCommand :
        FSharpFunc<
            Unit, FSharpAsync<Types.Msg>
        > {
      public Types.Msg defaultCmd;

      public
      FSharpAsync<Types.Msg> aCmd;

      [DebuggerNonUserCode]
      internal GuardedCommand(
          Types.Msg defaultCmd,
          FSharpAsync<Types.Msg>
              aCmd) {
        this.defaultCmd
            = defaultCmd;

        this.aCmd
            = aCmd;
      }

      public override FSharpAsync<Types.Msg> Invoke(
          Unit unitVar) {
      FSharpAsync<Types.Msg> delay
            = ExtraTopLevelOperators
                  .DefaultAsyncBuilder
                  .Delay<Types.Msg>(new ReturnCmd(aCmd));

      FSharpFunc<AsyncActivation<Types.Msg>,
               AsyncReturn>
          func
              = new TryCommand(defaultCmd, delay);

        return AsyncPrimitives
                   .MakeAsync<Types.Msg>(func);
      }
    }

    /// <summary>
    /// Runs the thread switch first and then passes its unit result to binder, which starts the
    /// guarded command on that thread.
    /// </summary>
    [Serializable,
     DebuggerNonUserCode,
     CompilerGenerated] internal sealed class SwitchThreadThenRun :
        FSharpFunc<
    	     AsyncActivation<Types.Msg>,
    	     AsyncReturn
    	 > {
      public FSharpAsync<Unit> computation;

      public
      FSharpFunc<
          Unit, FSharpAsync<Types.Msg>> binder;

      [DebuggerNonUserCode]
      internal SwitchThreadThenRun(
          FSharpAsync<Unit> computation,
          FSharpFunc<
              Unit,
              FSharpAsync<Types.Msg>> binder)
          {
        this.computation
            = computation;

        this.binder
            = binder;
      }

      public override AsyncReturn Invoke(
          AsyncActivation<Types.Msg> ctxt) {
        return AsyncPrimitives
                   .Bind<Types.Msg, Unit>(
                       ctxt, computation, binder);
      }
    }

    /// <summary>
    /// Moves the command onto a dedicated thread through SwitchToNewThread and then runs
    /// GuardedCommand there. Example: if aCmd throws, TryCommand catches the exception, and
    /// commandError(defaultCmd, exn) supplies the message that RunOnNewThread's async returns.
    /// </summary>
    [Serializable,
     DebuggerNonUserCode,
     CompilerGenerated] internal sealed class RunOnNewThread :
        FSharpFunc<
            Unit, FSharpAsync<Types.Msg>
        > {
      public Types.Msg defaultCmd;

      public
      FSharpAsync<Types.Msg> aCmd;

      [DebuggerNonUserCode]
      internal RunOnNewThread(
          Types.Msg defaultCmd,
          FSharpAsync<Types.Msg>
              aCmd) {
        this.defaultCmd
            = defaultCmd;

        this.aCmd
            = aCmd;
      }

      public override FSharpAsync<Types.Msg> Invoke(
          Unit unitVar) {
        FSharpAsync<Unit>
            switchToNewThread
                = FSharpAsync
                      .SwitchToNewThread();

        FSharpFunc<
            Unit, FSharpAsync<Types.Msg>> part2
                = new GuardedCommand(defaultCmd, aCmd);

        return AsyncPrimitives
                   .MakeAsync<Types.Msg>(
                       new SwitchThreadThenRun(
                           switchToNewThread,
                           part2));
      }
    }

    /// <summary>
    /// Decides whether a command's message is reported; cancelRequest is checked at the moment the
    /// message arrives, not when this object is built.
    /// </summary>
    [Serializable,
     DebuggerNonUserCode,
     CompilerGenerated] internal sealed class ReportUnlessCancelled :
        FSharpFunc<
            Types.Msg, FSharpAsync<Unit>
        > {
      public
      FSharpFunc<Types.Msg, Unit>
          success;

      public
      CancellationTokenSource cancelTimeout;

      public
      CancellationTokenSource cancelRequest;

      [DebuggerNonUserCode]
      internal ReportUnlessCancelled(
          FSharpFunc<Types.Msg, Unit>
              success,
          CancellationTokenSource
              cancelTimeout,
          CancellationTokenSource
              cancelRequest) {
        this.success
            = success;

        this.cancelTimeout
            = cancelTimeout;

        this.cancelRequest
            = cancelRequest;
      }

      public override FSharpAsync<Unit> Invoke(
          Types.Msg res) {
        // If cancellation of the request has already been requested, the message is dropped and
        // cancelTimeout is left untouched.
        if (cancelRequest
                .IsCancellationRequested) {}
        else {
          // cancelTimeout is cancelled before success runs, so its token is already cancelled by
          // the time the callback receives the message.
          cancelTimeout.Cancel();
          success.Invoke(res);
          return ExtraTopLevelOperators
                     .DefaultAsyncBuilder
                     .Zero();
        }

        return ExtraTopLevelOperators
                   .DefaultAsyncBuilder
                   .Zero();
      }
    }

    /// <summary>
    /// Runs runner and passes its message to binder; an exception from runner skips binder, so
    /// nothing is reported and cancelTimeout is not cancelled.
    /// </summary>
    [Serializable,
     DebuggerNonUserCode,
     CompilerGenerated] internal sealed class RunThenReport :
        FSharpFunc<
    	     AsyncActivation<Unit>, AsyncReturn
    	 > {
      public
      FSharpAsync<Types.Msg> runner;

      public
      FSharpFunc<Types.Msg, FSharpAsync<Unit>>
          binder;

      [DebuggerNonUserCode]
      internal RunThenReport(
          FSharpAsync<Types.Msg> runner,
          FSharpFunc<
              Types.Msg,
              FSharpAsync<Unit>> binder) {
        this.runner
            = runner;

        this.binder
            = binder;
      }

      public override AsyncReturn Invoke(
          AsyncActivation<Unit> ctxt) {
        return AsyncPrimitives
                   .Bind<Unit, Types.Msg>(
                       ctxt, runner, binder);
      }
    }

    /// <summary>
    /// Holds the parts of one reported run: the command async, the success callback and both
    /// cancellation sources, which it forwards to ReportUnlessCancelled.
    /// </summary>
    [Serializable,
     DebuggerNonUserCode,
     CompilerGenerated] internal sealed class RunAndReport :
        FSharpFunc<
            Unit, FSharpAsync<Unit>
        > {
      public
      FSharpFunc<Types.Msg, Unit>
          success;

      public
      CancellationTokenSource cancelTimeout;

      public
      CancellationTokenSource cancelRequest;

      public
      FSharpAsync<Types.Msg> runner;

      [DebuggerNonUserCode]
      internal RunAndReport(
          FSharpFunc<Types.Msg, Unit>
              success,
          CancellationTokenSource
              cancelTimeout,
          CancellationTokenSource
              cancelRequest,
          FSharpAsync<Types.Msg>
              runner) {
        this.success
            = success;

        this.cancelTimeout
            = cancelTimeout;

        this.cancelRequest
            = cancelRequest;

        this.runner
            = runner;
      }

    /// <summary>
    /// Runs the command and hands its message to ReportUnlessCancelled, which reports it only when
    /// the request has not been cancelled.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(
          Unit unitVar) {
        FSharpFunc<
            Types.Msg, FSharpAsync<Unit>> part2
                = new ReportUnlessCancelled(success,
              cancelTimeout, cancelRequest);

        return AsyncPrimitives
                   .MakeAsync<Unit>(
                       new RunThenReport(
                           runner, part2));
      }
    }
  }
}
