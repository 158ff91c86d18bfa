using System;
using System.Threading;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace Pages.Login
{
    public static partial class State
    {
        /// <summary>A failed sign-in: the page shows the failed result.</summary>
        internal static FSharpAsync<Types.Msg> loginError(Exception exn) => DefaultAsyncBuilder.Return(Types.Msg.NewLoginResult(false));

        /// <summary>A sign-in command that threw gives its default message.</summary>
        internal static FSharpAsync<Types.Msg> loginCommandError(Types.Msg defaultCmd, Exception exn) => DefaultAsyncBuilder.Return(defaultCmd);

        internal static FSharpAsync<Types.Msg> forgotPasswordCommandError(Types.Msg defaultCmd, Exception exn) => DefaultAsyncBuilder.Return(defaultCmd);

        /// <summary>
        /// The request failed before the timer fired: stop the timer and report the default
        /// message once; after a timeout (request cancelled) nothing more is reported.
        /// </summary>
        internal static FSharpAsync<Unit> loginTimeoutError(Types.Msg defaultCmd, FSharpFunc<Types.Msg, Unit> success, CancellationTokenSource cancelTimeout, CancellationTokenSource cancelRequest, Exception exn)
        {
            if (!cancelRequest.IsCancellationRequested)
            {
                cancelTimeout.Cancel();
                success.Invoke(defaultCmd);
            }
            return DefaultAsyncBuilder.Zero();
        }

        internal static FSharpAsync<Unit> forgotPasswordTimeoutError(Types.Msg defaultCmd, FSharpFunc<Types.Msg, Unit> success, CancellationTokenSource cancelTimeout, CancellationTokenSource cancelRequest, Exception exn) =>
            loginTimeoutError(defaultCmd, success, cancelTimeout, cancelRequest, exn);

        /// <summary>No invite found for the key: the sign-up form stays empty.</summary>
        internal static FSharpAsync<Unit> inviteLookupError(Exception exn) => DefaultAsyncBuilder.Zero();
    }
}
