/*
 * Holds two process-wide static values, an optional label and an integer counter, which start
 * empty and zero.
 */
using System.Diagnostics;
using System.Numerics;
using Microsoft.FSharp.Core;

namespace App.State
{
    internal static class SharedState
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal static FSharpOption<string> OptionalLabel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal static int Counter;

        static SharedState()
        {
            // F# represents None as a null FSharpOption, so the label starts with no value.
            SharedState.OptionalLabel = null;
        }
    }
}
