/*
 * Holds the static storage behind the urlHistory and urlChanged properties of Feliz.Router, which
 * read and write these two values directly.
 */
namespace StartupCode.Routing
{
  internal static class Router
  {
    /// <summary>
    /// Starts as the empty list, so currentUrl returns [] and hasHistory returns false until the
    /// first navigate command runs.
    /// </summary>
    [field: global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<string>, global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<string, string>>>> urlHistory { [global::System.Runtime.CompilerServices.CompilerGenerated] get; [global::System.Runtime.CompilerServices.CompilerGenerated] set; } = global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<string>, global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<string, string>>>>.Empty;

    /// <summary>
    /// Starts as the shared no-op handler, so navigation commands run before a handler is assigned
    /// change only the history.
    /// </summary>
    [field: global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<string>, global::Microsoft.FSharp.Core.Unit> urlChanged { [global::System.Runtime.CompilerServices.CompilerGenerated] get; [global::System.Runtime.CompilerServices.CompilerGenerated] set; } = global::Feliz.Router.NoOpUrlChanged.Instance;
  }
}
