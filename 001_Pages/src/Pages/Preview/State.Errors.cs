using System;
using System.Threading;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Pages.Preview
{
    public static partial class State
    {
        /// <summary>A load command that threw gives its default message.</summary>
        internal static FSharpAsync<Types.Msg> handleCommandError(Types.Msg defaultCmd, Exception exn) => asyncBuilder.Return(defaultCmd);

        /// <summary>
        /// The load failed before the timer fired: stop the timer and report the default message
        /// once; after a timeout (request cancelled) nothing more is reported.
        /// </summary>
        internal static FSharpAsync<Unit> handleTimeoutError(Types.Msg defaultCmd, FSharpFunc<Types.Msg, Unit> success, CancellationTokenSource cancelTimeout, CancellationTokenSource cancelRequest, Exception exn)
        {
            if (!cancelRequest.IsCancellationRequested)
            {
                cancelTimeout.Cancel();
                success.Invoke(defaultCmd);
            }
            return asyncBuilder.Zero();
        }
    }
}
