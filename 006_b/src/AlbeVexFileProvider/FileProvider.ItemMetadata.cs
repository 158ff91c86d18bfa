/*
 * Builds the F# async steps that fetch a file's metadata and turn it into a file-provider item for
 * the completion callback. FileMetaLoader starts the chain for a cache entry. DelayedFileMetaFetch
 * wraps a CacheMetaDataLoader in a try-with (FileMetaTryWith), and its handler,
 * CacheEntryFaultHandler, passes any exception to OnMetadataLookupFailure. MetaItemBind binds a
 * metadata async to a binder such as FileItemCompletion, which reports to the callback and then
 * yields the item, or null when the metadata is null. Each small FSharpFunc class only holds what
 * its step needs and does its work when the surrounding async runs, not when it is constructed.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using static WelsaRen.CoreTypes;
using Foundation;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Options;
using FileProvider;
using Shared;
using SoldeVia;

namespace AlbeVexFileProvider;

internal static partial class FileProvider {
  internal sealed partial class CacheEntryFaultHandler : Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Shared.FileMetaData>>> {
    /// <summary>
    /// Returning Some marks the exception as handled, so the try-with does not rethrow it. The
    /// async from OnMetadataLookupFailure, given the cache entry and the exception, supplies the
    /// metadata result in its place.
    /// </summary>
    public override Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Shared.FileMetaData>> Invoke(System.Exception exn) {
      return Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Shared.FileMetaData>>.Some(FileProvider.OnMetadataLookupFailure(entry, exn));
    }
  }
  /// <summary>
  /// Runs a metadata computation inside AsyncPrimitives.TryWith. Any exception it raises goes to a
  /// fresh CacheEntryFaultHandler bound to the same cache entry.
  /// </summary>
  [System.Serializable]
  internal sealed class FileMetaTryWith : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Shared.FileMetaData>, Microsoft.FSharp.Control.AsyncReturn> {
    /// <summary>
    /// The cache entry passed on to the fault handler, so a failure can be tied to the entry being
    /// filled.
    /// </summary>
    public Microsoft.Extensions.Caching.Memory.ICacheEntry entry;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<Shared.FileMetaData> computation;
    [System.Diagnostics.DebuggerNonUserCode]
    internal FileMetaTryWith(Microsoft.Extensions.Caching.Memory.ICacheEntry entry, Microsoft.FSharp.Control.FSharpAsync<Shared.FileMetaData> computation) : base() {
      this.entry = entry;
      this.computation = computation;
    }
    /// <summary>
    /// Gives the caller's continuation to TryWith: success flows straight through, and an exception
    /// is routed through the handler instead of failing the activation.
    /// </summary>
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Shared.FileMetaData> ctxt) {
      return Microsoft.FSharp.Control.AsyncPrimitives.TryWith<Shared.FileMetaData>(ctxt, computation, (Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Shared.FileMetaData>>>)new FileProvider.CacheEntryFaultHandler(entry));
    }
  }
  /// <summary>
  /// Delayed body of the fetch started by FileMetaLoader. On each start it builds a new lookup and
  /// wraps it in the try-with, so exceptions raised while the loader is created are caught too.
  /// </summary>
  [System.Serializable]
  internal sealed class DelayedFileMetaFetch : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Shared.FileMetaData>> {
    /// <summary>
    /// Client used by CacheMetaDataLoader to perform the lookup.
    /// </summary>
    public ICoreClient<CoreModel, CoreMsg> coreClient;
    /// <summary>
    /// Name of the file whose metadata is requested. It is passed unchanged to the loader.
    /// </summary>
    public string fileName;
    /// <summary>
    /// Shared by the loader and the fault handler, so both see the same cache entry.
    /// </summary>
    public Microsoft.Extensions.Caching.Memory.ICacheEntry entry;
    [System.Diagnostics.DebuggerNonUserCode]
    internal DelayedFileMetaFetch(ICoreClient<CoreModel, CoreMsg> coreClient, string fileName, Microsoft.Extensions.Caching.Memory.ICacheEntry entry) : base() {
      this.coreClient = coreClient;
      this.fileName = fileName;
      this.entry = entry;
    }
    public override Microsoft.FSharp.Control.FSharpAsync<Shared.FileMetaData> Invoke(Microsoft.FSharp.Core.Unit unitVar) {
      // Delay defers constructing and running CacheMetaDataLoader until this async is actually
      // run.
      Microsoft.FSharp.Control.FSharpAsync<Shared.FileMetaData> lookup = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Shared.FileMetaData>((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Shared.FileMetaData>>)new FileProvider.CacheMetaDataLoader(coreClient, fileName, entry));
      // MakeAsync turns the try-with step into an FSharpAsync. The result is the lookup with its
      // failure path attached.
      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Shared.FileMetaData>((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Shared.FileMetaData>, Microsoft.FSharp.Control.AsyncReturn>)new FileProvider.FileMetaTryWith(entry, lookup));
    }
  }
  /// <summary>
  /// Entry point of the metadata fetch. It captures the client and file name once and can then
  /// start a fetch for any cache entry it is given.
  /// </summary>
  [System.Serializable]
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class FileMetaLoader {
    /// <summary>
    /// Captured at construction and reused for every Invoke call.
    /// </summary>
    public ICoreClient<CoreModel, CoreMsg> coreClient;
    /// <summary>
    /// The file looked up on every Invoke.
    /// </summary>
    public string fileName;
    public FileMetaLoader(ICoreClient<CoreModel, CoreMsg> coreClient, string fileName) {
      this.coreClient = coreClient;
      this.fileName = fileName;
    }
    /// <summary>
    /// Its signature fits a callback that takes an ICacheEntry and returns a Task of metadata. Each
    /// call creates and starts a separate async.
    /// </summary>
    internal Task<Shared.FileMetaData> Invoke(Microsoft.Extensions.Caching.Memory.ICacheEntry entry) {
      // The fetch is delayed, so nothing in DelayedFileMetaFetch runs until StartImmediateAsTask
      // starts it.
      Microsoft.FSharp.Control.FSharpAsync<Shared.FileMetaData> fetch = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Shared.FileMetaData>((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Shared.FileMetaData>>)new FileProvider.DelayedFileMetaFetch(coreClient, fileName, entry));
      // StartImmediateAsTask runs the async on the calling thread until its first asynchronous
      // wait, then finishes as a Task. A null option means None, so no cancellation token is
      // given.
      return Microsoft.FSharp.Control.FSharpAsync.StartImmediateAsTask<Shared.FileMetaData>(fetch, (Microsoft.FSharp.Core.FSharpOption<CancellationToken>)null);
    }
  }
  /// <summary>
  /// Completes an item async at once with a stored value. EmptyItemAsync uses it with null.
  /// </summary>
  [System.Serializable]
  internal sealed class ItemValueContinuation : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<SoldeVia.AlbeVexFileProviderItem>, Microsoft.FSharp.Control.AsyncReturn> {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public SoldeVia.AlbeVexFileProviderItem value;
    [System.Diagnostics.DebuggerNonUserCode]
    internal ItemValueContinuation(SoldeVia.AlbeVexFileProviderItem value) : base() {
      this.value = value;
    }
    /// <summary>
    /// Success passes the value straight to the continuation, without scheduling.
    /// </summary>
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<SoldeVia.AlbeVexFileProviderItem> ctxt) {
      return Microsoft.FSharp.Control.AsyncActivation<SoldeVia.AlbeVexFileProviderItem>.Success(ctxt, value);
    }
  }
  /// <summary>
  /// Stateless factory for an async that yields a null item. It is the result path of
  /// FileItemCompletion when the metadata is null.
  /// </summary>
  [System.Serializable]
  internal sealed class EmptyItemAsync : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<SoldeVia.AlbeVexFileProviderItem>> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal EmptyItemAsync() : base() {
    }
    public override Microsoft.FSharp.Control.FSharpAsync<SoldeVia.AlbeVexFileProviderItem> Invoke(Microsoft.FSharp.Core.Unit unitVar) {
      // Null is the "no item" result. The error was already reported to the completion handler
      // before this runs.
      SoldeVia.AlbeVexFileProviderItem noItem = null;
      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<SoldeVia.AlbeVexFileProviderItem>((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<SoldeVia.AlbeVexFileProviderItem>, Microsoft.FSharp.Control.AsyncReturn>)new FileProvider.ItemValueContinuation(noItem));
    }
    /// <summary>
    /// One shared instance is enough because the class holds no state.
    /// </summary>
    internal static readonly FileProvider.EmptyItemAsync Instance = new FileProvider.EmptyItemAsync();
  }
  /// <summary>
  /// Ignores its unit argument and returns the same prebuilt computation, so it can act as the
  /// second half of a Bind.
  /// </summary>
  [System.Serializable]
  internal sealed class ConstantItemAsync : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<SoldeVia.AlbeVexFileProviderItem>> {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<SoldeVia.AlbeVexFileProviderItem> computation2;
    [System.Diagnostics.DebuggerNonUserCode]
    internal ConstantItemAsync(Microsoft.FSharp.Control.FSharpAsync<SoldeVia.AlbeVexFileProviderItem> computation2) : base() {
      this.computation2 = computation2;
    }
    /// <summary>
    /// Each call returns the same async object, and that async re-runs its own delayed body each
    /// time it is started.
    /// </summary>
    public override Microsoft.FSharp.Control.FSharpAsync<SoldeVia.AlbeVexFileProviderItem> Invoke(Microsoft.FSharp.Core.Unit unitVar0) {
      return computation2;
    }
  }
  /// <summary>
  /// Runs a unit-returning step, then the item-producing step from part2. It pairs the notify step
  /// with the result step in the null-metadata path of FileItemCompletion.
  /// </summary>
  [System.Serializable]
  internal sealed class UnitThenItemBind : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<SoldeVia.AlbeVexFileProviderItem>, Microsoft.FSharp.Control.AsyncReturn> {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<SoldeVia.AlbeVexFileProviderItem>> part2;
    [System.Diagnostics.DebuggerNonUserCode]
    internal UnitThenItemBind(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<SoldeVia.AlbeVexFileProviderItem>> part2) : base() {
      this.computation1 = computation1;
      this.part2 = part2;
    }
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<SoldeVia.AlbeVexFileProviderItem> ctxt) {
      // Bind chains the two steps: an exception in computation1 skips part2.
      return Microsoft.FSharp.Control.AsyncPrimitives.Bind<SoldeVia.AlbeVexFileProviderItem, Microsoft.FSharp.Core.Unit>(ctxt, computation1, part2);
    }
  }
  /// <summary>
  /// Completes with the stored item. CompleteProgressItem uses it after marking progress.
  /// </summary>
  [System.Serializable]
  internal sealed class ResultItemContinuation : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<SoldeVia.AlbeVexFileProviderItem>, Microsoft.FSharp.Control.AsyncReturn> {
    public SoldeVia.AlbeVexFileProviderItem res;
    [System.Diagnostics.DebuggerNonUserCode]
    internal ResultItemContinuation(SoldeVia.AlbeVexFileProviderItem res) : base() {
      this.res = res;
    }
    /// <summary>
    /// Success delivers res to the activation's continuation.
    /// </summary>
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<SoldeVia.AlbeVexFileProviderItem> ctxt) {
      return Microsoft.FSharp.Control.AsyncActivation<SoldeVia.AlbeVexFileProviderItem>.Success(ctxt, res);
    }
  }
  /// <summary>
  /// Final step of the found-metadata path: it marks progress as complete and then yields the item.
  /// </summary>
  [System.Serializable]
  internal sealed class CompleteProgressItem : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<SoldeVia.AlbeVexFileProviderItem>> {
    /// <summary>
    /// Progress object shared with the caller. Only CompletedUnitCount is changed here.
    /// </summary>
    public NSProgress progress;
    /// <summary>
    /// The item built from the fetched metadata. It becomes the result of the whole async.
    /// </summary>
    public SoldeVia.AlbeVexFileProviderItem res;
    [System.Diagnostics.DebuggerNonUserCode]
    internal CompleteProgressItem(NSProgress progress, SoldeVia.AlbeVexFileProviderItem res) : base() {
      this.progress = progress;
      this.res = res;
    }
    /// <summary>
    /// Runs inside Delay, so progress is updated only when the async reaches this step. That is
    /// after the completion handler has already received the item.
    /// </summary>
    public override Microsoft.FSharp.Control.FSharpAsync<SoldeVia.AlbeVexFileProviderItem> Invoke(Microsoft.FSharp.Core.Unit unitVar) {
      // Sets the completed count to the fixed value 1. The total unit count is not set here.
      progress.CompletedUnitCount = 1L;
      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<SoldeVia.AlbeVexFileProviderItem>((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<SoldeVia.AlbeVexFileProviderItem>, Microsoft.FSharp.Control.AsyncReturn>)new FileProvider.ResultItemContinuation(res));
    }
  }
  /// <summary>
  /// Same shape as ConstantItemAsync. It returns the delayed progress-and-result step for the
  /// found-metadata path.
  /// </summary>
  [System.Serializable]
  internal sealed class ConstantItemDelay : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<SoldeVia.AlbeVexFileProviderItem>> {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<SoldeVia.AlbeVexFileProviderItem> computation2;
    [System.Diagnostics.DebuggerNonUserCode]
    internal ConstantItemDelay(Microsoft.FSharp.Control.FSharpAsync<SoldeVia.AlbeVexFileProviderItem> computation2) : base() {
      this.computation2 = computation2;
    }
    /// <summary>
    /// Returns the stored async unchanged, whatever the unit argument.
    /// </summary>
    public override Microsoft.FSharp.Control.FSharpAsync<SoldeVia.AlbeVexFileProviderItem> Invoke(Microsoft.FSharp.Core.Unit unitVar0) {
      return computation2;
    }
  }
  /// <summary>
  /// Same shape as UnitThenItemBind. It joins the notify step and the progress step when metadata
  /// was found.
  /// </summary>
  [System.Serializable]
  internal sealed class UnitItemBind : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<SoldeVia.AlbeVexFileProviderItem>, Microsoft.FSharp.Control.AsyncReturn> {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<SoldeVia.AlbeVexFileProviderItem>> part2;
    [System.Diagnostics.DebuggerNonUserCode]
    internal UnitItemBind(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<SoldeVia.AlbeVexFileProviderItem>> part2) : base() {
      this.computation1 = computation1;
      this.part2 = part2;
    }
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<SoldeVia.AlbeVexFileProviderItem> ctxt) {
      // computation1 runs first and then part2. An exception in computation1 stops the chain
      // before part2.
      return Microsoft.FSharp.Control.AsyncPrimitives.Bind<SoldeVia.AlbeVexFileProviderItem, Microsoft.FSharp.Core.Unit>(ctxt, computation1, part2);
    }
  }
  /// <summary>
  /// Binder that turns fetched metadata into a provider item and reports it. It calls the
  /// completion handler synchronously while building the async, and the returned async yields the
  /// item or null.
  /// </summary>
  [System.Serializable]
  internal sealed class FileItemCompletion : Microsoft.FSharp.Core.FSharpFunc<FileMetaData, Microsoft.FSharp.Control.FSharpAsync<SoldeVia.AlbeVexFileProviderItem>> {
    /// <summary>
    /// May be null. Each use is guarded, so a null handler only skips the callback.
    /// </summary>
    public Action<INSFileProviderItem, NSError> completionHandler;
    /// <summary>
    /// Marked complete only when metadata was found. The null path leaves it unchanged.
    /// </summary>
    public NSProgress progress;
    /// <summary>
    /// Used in the log line and as the new item's name.
    /// </summary>
    public string fileName;
    [System.Diagnostics.DebuggerNonUserCode]
    internal FileItemCompletion(Action<INSFileProviderItem, NSError> completionHandler, NSProgress progress, string fileName) : base() {
      this.completionHandler = completionHandler;
      this.progress = progress;
      this.fileName = fileName;
    }
    /// <summary>
    /// Two paths. With null metadata, the handler gets a null item and a new NSError, and the async
    /// yields null. Otherwise, for a file such as "a.txt", it logs "Got item a.txt", builds the
    /// item, passes it with a null error, then sets progress to 1 and yields it.
    /// </summary>
    public override Microsoft.FSharp.Control.FSharpAsync<SoldeVia.AlbeVexFileProviderItem> Invoke(FileMetaData fInfo) {
      Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> notifyStep;
      Microsoft.FSharp.Control.FSharpAsync<SoldeVia.AlbeVexFileProviderItem> resultStep;
      Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<SoldeVia.AlbeVexFileProviderItem>> continuation;
      // Null metadata is treated as "not found". It is not treated as an exception, so no
      // exception reaches the caller.
      if (fInfo == null) {
        Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> notifyMissing;
        // GenericEqualityIntrinsic against null is a null test. Both branches produce Zero, so the
        // only difference between them is whether the callback fires.
        if (!Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<Action<INSFileProviderItem, NSError>>(completionHandler, (Action<INSFileProviderItem, NSError>)null)) {
          // A new NSError with no domain or code is what the handler receives as the error.
          completionHandler.Invoke((INSFileProviderItem)null, new NSError());
          notifyMissing = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        } else {
          notifyMissing = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        notifyStep = notifyMissing;
        // The result is delayed, so the shared EmptyItemAsync is invoked only when the async runs.
        resultStep = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<SoldeVia.AlbeVexFileProviderItem>((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<SoldeVia.AlbeVexFileProviderItem>>)FileProvider.EmptyItemAsync.Instance);
        continuation = new FileProvider.ConstantItemAsync(resultStep);
        // The chain is: the notify step (already done), then the null result.
        return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<SoldeVia.AlbeVexFileProviderItem>((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<SoldeVia.AlbeVexFileProviderItem>, Microsoft.FSharp.Control.AsyncReturn>)new FileProvider.UnitThenItemBind(notifyStep, continuation));
      }
      // F# printf format with one string slot, written to standard output. Holes use F#-style
      // specifiers, not .NET placeholders.
      Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> format = new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, string>("Got item %s");
      Microsoft.FSharp.Core.PrintfModule.PrintFormatLineToTextWriter<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>>((System.IO.TextWriter)System.Console.Out, format).Invoke(fileName);
      // EntryMetadata.NewFile wraps the metadata as the file case before the item is built.
      SoldeVia.AlbeVexFileProviderItem item = new SoldeVia.AlbeVexFileProviderItem(fileName, EntryMetadata.NewFile(fInfo));
      Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> notifyFound;
      if (!Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<Action<INSFileProviderItem, NSError>>(completionHandler, (Action<INSFileProviderItem, NSError>)null)) {
        // The item goes to the handler with a null error, which signals success. This happens
        // before the async starts.
        completionHandler.Invoke((INSFileProviderItem)item, (NSError)null);
        notifyFound = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      } else {
        notifyFound = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      notifyStep = notifyFound;
      // The progress update is wrapped in Delay, so it happens when the async reaches it and not
      // while Invoke is running.
      resultStep = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<SoldeVia.AlbeVexFileProviderItem>((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<SoldeVia.AlbeVexFileProviderItem>>)new FileProvider.CompleteProgressItem(progress, item));
      continuation = new FileProvider.ConstantItemDelay(resultStep);
      // The chain is: the notify step (already done), then the progress step, which yields the
      // item.
      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<SoldeVia.AlbeVexFileProviderItem>((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<SoldeVia.AlbeVexFileProviderItem>, Microsoft.FSharp.Control.AsyncReturn>)new FileProvider.UnitItemBind(notifyStep, continuation));
    }
  }
  /// <summary>
  /// Binds a metadata async to a binder. The binder receives the metadata, which may be null, and
  /// returns the item async to continue with.
  /// </summary>
  [System.Serializable]
  internal sealed class MetaItemBind : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<SoldeVia.AlbeVexFileProviderItem>, Microsoft.FSharp.Control.AsyncReturn> {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<FileMetaData> computation;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<FileMetaData, Microsoft.FSharp.Control.FSharpAsync<SoldeVia.AlbeVexFileProviderItem>> binder;
    [System.Diagnostics.DebuggerNonUserCode]
    internal MetaItemBind(Microsoft.FSharp.Control.FSharpAsync<FileMetaData> computation, Microsoft.FSharp.Core.FSharpFunc<FileMetaData, Microsoft.FSharp.Control.FSharpAsync<SoldeVia.AlbeVexFileProviderItem>> binder) : base() {
      this.computation = computation;
      this.binder = binder;
    }
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<SoldeVia.AlbeVexFileProviderItem> ctxt) {
      // Bind starts the computation and passes its result into the binder inside the same
      // activation.
      return Microsoft.FSharp.Control.AsyncPrimitives.Bind<SoldeVia.AlbeVexFileProviderItem, FileMetaData>(ctxt, computation, binder);
    }
  }
  /// <summary>
  /// Completes with a stored item. It has the same behavior as ItemValueContinuation.
  /// </summary>
  [System.Serializable]
  internal sealed class ItemSuccessContinuation : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<SoldeVia.AlbeVexFileProviderItem>, Microsoft.FSharp.Control.AsyncReturn> {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public SoldeVia.AlbeVexFileProviderItem value;
    [System.Diagnostics.DebuggerNonUserCode]
    internal ItemSuccessContinuation(SoldeVia.AlbeVexFileProviderItem value) : base() {
      this.value = value;
    }
    /// <summary>
    /// Success hands the value to the continuation immediately.
    /// </summary>
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<SoldeVia.AlbeVexFileProviderItem> ctxt) {
      return Microsoft.FSharp.Control.AsyncActivation<SoldeVia.AlbeVexFileProviderItem>.Success(ctxt, value);
    }
  }
  /// <summary>
  /// Stateless producer of an async yielding a null item, held as a single shared Instance.
  /// </summary>
  [System.Serializable]
  internal sealed class EmptyItemFactory : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<SoldeVia.AlbeVexFileProviderItem>> {
    [System.Diagnostics.DebuggerNonUserCode]
    internal EmptyItemFactory() : base() {
    }
    public override Microsoft.FSharp.Control.FSharpAsync<SoldeVia.AlbeVexFileProviderItem> Invoke(Microsoft.FSharp.Core.Unit unitVar) {
      // Null stands for "no item".
      SoldeVia.AlbeVexFileProviderItem noItem = null;
      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<SoldeVia.AlbeVexFileProviderItem>((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<SoldeVia.AlbeVexFileProviderItem>, Microsoft.FSharp.Control.AsyncReturn>)new FileProvider.ItemSuccessContinuation(noItem));
    }
    /// <summary>
    /// One instance is enough because nothing is captured.
    /// </summary>
    internal static readonly FileProvider.EmptyItemFactory Instance = new FileProvider.EmptyItemFactory();
  }
  /// <summary>
  /// Returns a fixed prebuilt item async whatever the unit argument, so it can follow a unit step
  /// in Bind.
  /// </summary>
  [System.Serializable]
  internal sealed class ConstantItemThunk : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<SoldeVia.AlbeVexFileProviderItem>> {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<SoldeVia.AlbeVexFileProviderItem> computation2;
    [System.Diagnostics.DebuggerNonUserCode]
    internal ConstantItemThunk(Microsoft.FSharp.Control.FSharpAsync<SoldeVia.AlbeVexFileProviderItem> computation2) : base() {
      this.computation2 = computation2;
    }
    public override Microsoft.FSharp.Control.FSharpAsync<SoldeVia.AlbeVexFileProviderItem> Invoke(Microsoft.FSharp.Core.Unit unitVar0) {
      return computation2;
    }
  }
  /// <summary>
  /// Runs a unit step, then the item step supplied by part2. Its behavior matches UnitThenItemBind.
  /// </summary>
  [System.Serializable]
  internal sealed class UnitItemBindStep : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<SoldeVia.AlbeVexFileProviderItem>, Microsoft.FSharp.Control.AsyncReturn> {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<SoldeVia.AlbeVexFileProviderItem>> part2;
    [System.Diagnostics.DebuggerNonUserCode]
    internal UnitItemBindStep(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation1, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<SoldeVia.AlbeVexFileProviderItem>> part2) : base() {
      this.computation1 = computation1;
      this.part2 = part2;
    }
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<SoldeVia.AlbeVexFileProviderItem> ctxt) {
      // part2 is called only if computation1 succeeds.
      return Microsoft.FSharp.Control.AsyncPrimitives.Bind<SoldeVia.AlbeVexFileProviderItem, Microsoft.FSharp.Core.Unit>(ctxt, computation1, part2);
    }
  }
  [System.Serializable]
  internal sealed partial class FileItemClosure : Microsoft.FSharp.Core.FSharpFunc<Tuple<bool, bool>, Microsoft.FSharp.Control.FSharpAsync<SoldeVia.AlbeVexFileProviderItem>> {
    /// <summary>
    /// Provider instance captured by this closure. Together with the fields below, it holds
    /// everything the closure needs: the completion callback, progress object, core client and file
    /// name.
    /// </summary>
    public SoldeVia.FileProviderClass @this;
    public Action<INSFileProviderItem, NSError> completionHandler;
    public NSProgress progress;
    public ICoreClient<CoreModel, CoreMsg> coreClient;
    public string fileName;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal FileItemClosure(SoldeVia.FileProviderClass @this, Action<INSFileProviderItem, NSError> completionHandler, NSProgress progress, ICoreClient<CoreModel, CoreMsg> coreClient, string fileName)
    {
        this.@this = @this;
        this.completionHandler = completionHandler;
        this.progress = progress;
        this.coreClient = coreClient;
        this.fileName = fileName;
    }

  }
}
