namespace SoldeVia {
  using System;
  using Microsoft.FSharp.Core;
  using Microsoft.FSharp.Control;
  
  [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
  public static class ServiceHelper {
    
    /// <summary>
    /// The work's result, or onTimeout() when it takes longer than ms (the work is then cancelled,
    /// so it cannot answer a second time) or fails.
    /// </summary>
    public static FSharpAsync<T> timeoutAsync<T>(int ms, FSharpFunc<Unit, T> onTimeout, FSharpAsync<T> work) {
      FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
      FSharpAsync<FSharpAsync<T>> child = FSharpAsync.StartChild(work, FSharpOption<int>.Some(ms));
      return builder.Bind(child, FSharpFunc<FSharpAsync<T>, FSharpAsync<T>>.FromConverter(result => builder.TryWith(result, FSharpFunc<Exception, FSharpAsync<T>>.FromConverter(e => {
        Console.WriteLine("Timed out or failed: " + e.Message);
        return builder.Return(onTimeout.Invoke(null));
      }))));
    }
  }
}
