/*
 * Answers the file provider system's enumeration calls for one folder. Each exported method wraps
 * its work in an F# async built from a closure over this enumerator. It places that async under
 * ServiceHelper.timeoutAsync, with a fallback that completes the system's handler or observer, and
 * starts it without waiting. The method therefore returns at once and the reply comes later. Three
 * memory caches received at construction are kept in fields for that work.
 */
namespace SoldeVia {
  using System;
  using Microsoft.FSharp.Core;
  
  [global::System.Serializable]
  [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
  public class AlbeVexFileProviderEnumerator : global::Foundation.NSObject, global::FileProvider.INSFileProviderEnumerator {
    
    /// <summary>
    /// Optional folder name, written to the console with %A when changes are enumerated.
    /// </summary>
    internal global::Microsoft.FSharp.Core.FSharpOption<string> specialFolder;
    internal string fileName;
    /// <summary>
    /// Caches passed in from outside and held by reference, so any expiry rules are those of
    /// whoever created them.
    /// </summary>
    internal global::Microsoft.Extensions.Caching.Memory.MemoryCache cacheListProvider;
    internal global::Microsoft.Extensions.Caching.Memory.MemoryCache cacheInfoProvider;
    internal global::Microsoft.Extensions.Caching.Memory.MemoryCache cacheEntryExistsProvider;
    
    /// <summary>
    /// The caches come in the order the extension passes them: exists, info, list.
    /// </summary>
    public AlbeVexFileProviderEnumerator(global::Microsoft.FSharp.Core.FSharpOption<string> specialFolder, string fileName, global::Microsoft.Extensions.Caching.Memory.MemoryCache cacheEntryExistsProvider, global::Microsoft.Extensions.Caching.Memory.MemoryCache cacheInfoProvider, global::Microsoft.Extensions.Caching.Memory.MemoryCache cacheListProvider) {
      this.specialFolder = specialFolder;
      this.fileName = fileName;
      this.cacheListProvider = cacheListProvider;
      this.cacheInfoProvider = cacheInfoProvider;
      this.cacheEntryExistsProvider = cacheEntryExistsProvider;
    }
    
    /// <summary>
    /// The caches belong to the extension, so the enumerator has nothing of its own to release.
    /// </summary>
    public void Invalidate() {
    }
    
    [global::Foundation.ExportAttribute("currentSyncAnchorWithCompletionHandler:")]
    public void CurrentSyncAnchor(global::System.Action<global::Foundation.NSData> completionHandler) {
      global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>, global::System.IO.TextWriter, global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> anchorFormat = new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>, global::System.IO.TextWriter, global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit, string>("Getting sync anchor %s");
      global::Microsoft.FSharp.Core.PrintfModule.PrintFormatLineToTextWriter<global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>(global::System.Console.Out, anchorFormat).Invoke(this.fileName);
      // On timeout the fallback is a CompletionHandlerInvoker wrapping the same completion handler
      // that ExistsCheckStarter receives.
      global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onTimeoutFunc = new global::AlbeVexFileProvider.FileProvider.CompletionHandlerInvoker(completionHandler);
      global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> ignore = ServiceHelper.timeoutAsync<global::Microsoft.FSharp.Core.Unit>(5000, onTimeoutFunc, global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>(new global::AlbeVexFileProvider.FileProvider.ExistsCheckStarter(this, completionHandler)));
      // Start with a null token runs the async on the thread pool with the default cancellation
      // token, so this method returns before the handler is called.
      global::Microsoft.FSharp.Control.FSharpAsync.Start(ignore, null);
    }
    
    [global::Foundation.ExportAttribute("enumerateChangesForObserver:fromSyncAnchor:")]
    public void EnumerateChanges(global::FileProvider.INSFileProviderChangeObserver observer, global::Foundation.NSData syncAnchor) {
      global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<string>, global::Microsoft.FSharp.Core.Unit>, global::System.IO.TextWriter, global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> changesFormat = new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<string>, global::Microsoft.FSharp.Core.Unit>, global::System.IO.TextWriter, global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.FSharpOption<string>>("Enumerating Changes %A");
      global::Microsoft.FSharp.Core.PrintfModule.PrintFormatLineToTextWriter<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<string>, global::Microsoft.FSharp.Core.Unit>>(global::System.Console.Out, changesFormat).Invoke(this.specialFolder);
      // A null anchor ends the enumeration at once with a NoSuchItem error built from the
      // NSFileProviderError domain and code.
      if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<global::Foundation.NSData>(syncAnchor, null)) {
        observer.FinishEnumerating(new global::Foundation.NSError(global::FileProvider.NSFileProviderErrorExtensions.GetDomain(global::FileProvider.NSFileProviderError.NoSuchItem), (nint)(long)global::FileProvider.NSFileProviderError.NoSuchItem, null));
      }
      else {
        byte[] anchorBytes = syncAnchor.ToArray();
        // An anchor must be exactly eight bytes holding DateTime ticks. A 3-byte or 12-byte anchor
        // fails the same way as a null one.
        if ((anchorBytes.Length != 8)) {
          observer.FinishEnumerating(new global::Foundation.NSError(global::FileProvider.NSFileProviderErrorExtensions.GetDomain(global::FileProvider.NSFileProviderError.NoSuchItem), (nint)(long)global::FileProvider.NSFileProviderError.NoSuchItem, null));
        }
        else {
          // The ticks are read in the machine's byte order, so this must match how the anchor was
          // written.
          long anchorTicks = global::System.BitConverter.ToInt64(anchorBytes, 0);
          // CacheExistenceCheck receives the raw anchor, the ticks and the DateTime made from
          // them.
          global::System.DateTime date = new global::System.DateTime(anchorTicks);
          global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onTimeout = new global::AlbeVexFileProvider.FileProvider.FinishEnumeratingAction(observer);
          // After 5000 ms FinishEnumeratingAction finishes the observer, so it is always completed
          // even when the lookup stalls.
          global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> ignore = ServiceHelper.timeoutAsync<global::Microsoft.FSharp.Core.Unit>(5000, onTimeout, global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>(new global::AlbeVexFileProvider.FileProvider.CacheExistenceCheck(this, observer, syncAnchor, anchorTicks, date)));
          global::Microsoft.FSharp.Control.FSharpAsync.Start(ignore, null);
        }
      }
    }
    
    /// <summary>
    /// startPage is not passed on, so the listing work is never told which page was requested.
    /// </summary>
    void global::FileProvider.INSFileProviderEnumerator.EnumerateItems(global::FileProvider.INSFileProviderEnumerationObserver observer, global::Foundation.NSData startPage) {
      // Listing a folder gets 25000 ms, far longer than the 5000 ms used for changes. When the
      // time is up, EnumerationCompletion finishes the observer.
      global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> ignore = ServiceHelper.timeoutAsync<global::Microsoft.FSharp.Core.Unit>(25000, new global::AlbeVexFileProvider.FileProvider.EnumerationCompletion(observer), global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>(new global::AlbeVexFileProvider.FileProvider.EnumerateItemsAsyncStarter(this, observer)));
      global::Microsoft.FSharp.Control.FSharpAsync.Start(ignore, null);
    }
  }
}
