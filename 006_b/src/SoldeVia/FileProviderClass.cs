/*
 * Implements the replicated file provider extension and its partial-content fetching for one
 * domain. Each instance keeps three memory caches keyed by path; removeAndParent evicts a path and
 * its parent from them, and Invalidate disposes them. All instances share one static core client,
 * built under SyncRoot on first use and then reused, and a settings store kept as a JSON
 * dictionary in an app-group file, read and written under a lock on the type. Item and
 * GetEnumerator block until their asynchronous work ends. The other host calls make an NSProgress
 * of one unit, start the work, and return the progress at once, routing faults to a failure
 * reporter.
 */
namespace SoldeVia {
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Threading;
  using System.Threading.Tasks;
  using Foundation;
  using FileProvider;
  using Microsoft.Extensions.Caching.Memory;
  using Microsoft.FSharp.Collections;
  using Microsoft.FSharp.Control;
  using Microsoft.FSharp.Core;
  using static WelsaRen.CoreTypes;
  
  /// <summary>
  /// The extension's principal class: the host builds it for a domain and calls it for items,
  /// enumerators, contents and changes. Each call returns at once; its handler fires later.
  /// </summary>
  [global::System.Serializable]
  [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
  public class FileProviderClass : NSObject, INSFileProviderReplicatedExtension, INSFileProviderPartialContentFetching {
    
    /// <summary>
    /// Group identifier for the settings file built by BuildCoreClient; the IPC files use
    /// ContainerGroupIdentifier instead.
    /// </summary>
    public static string AppGroupIdentifier;
    public static int InitializationStep;
    public static ICoreClient<CoreModel, CoreMsg> CachedValue;
    /// <summary>
    /// Must be set before CreateOrGetCoreClient runs, since lock on a null reference throws
    /// ArgumentNullException.
    /// </summary>
    public static object SyncRoot;
    /// <summary>
    /// New for each core build; it names that build's tms- and tmc- files.
    /// </summary>
    public static Guid SessionId;
    public static DateTime LastUpdated;
    public static string ContainerGroupIdentifier;
    
    /// <summary>
    /// Caches keyed by path, evicted per path and parent by removeAndParent.
    /// </summary>
    internal NSFileProviderDomain domain;
    internal MemoryCache cacheEntryExistsProvider;
    internal MemoryCache cacheInfoProvider;
    internal MemoryCache cacheListProvider;
    
    /// <summary>
    /// The statics are set by the extension module's initializer.
    /// </summary>
    static FileProviderClass() {
      // RunClassConstructor runs that type's static constructor at most once, here before any
      // static of this class is first read.
      global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::AlbeVexFileProvider.FileProvider).TypeHandle);
    }
    
    [Export("initWithDomain:")]
    public FileProviderClass(NSFileProviderDomain domain) {
      this.domain = domain;
      // Each instance gets its own caches with default options, so entries have no size limit.
      this.cacheEntryExistsProvider = new MemoryCache(new MemoryCacheOptions());
      this.cacheInfoProvider = new MemoryCache(new MemoryCacheOptions());
      this.cacheListProvider = new MemoryCache(new MemoryCacheOptions());
    }
    
    /// <summary>
    /// A core over settings kept in a file in the app-group container, with the dependencies the
    /// factory makes around that storage.
    /// </summary>
    public static ICoreClient<CoreModel, CoreMsg> BuildCoreClient(FSharpFunc<StringStorage, Dependencies> dependenciesFactory) {
      // Append with false marks settings.json as a file, and Path gives its file-system path.
      string storagePath = NSFileManager.DefaultManager.GetContainerUrl(AppGroupIdentifier).Append("settings.json", false).Path;
      // Storage callbacks hold no values in memory. Each get rereads the whole file and gives null
      // for a missing key. Each set or clear rewrites the file. For example, set("a","1") on a
      // file holding {"b":"2"} reads that dictionary, adds a, and writes {"b":"2","a":"1"}.
      StringStorage storage = new StringStorage(
        FuncConvert.FromFunc<string, string>(key => { string value; return ReadStorage(storagePath).TryGetValue(key, out value) ? value : null; }),
        FuncConvert.FromFunc<string, string, Unit>((key, value) => { UpdateStorage(storagePath, values => values[key] = value); return null; }),
        FuncConvert.FromAction<Unit>(unitVar => UpdateStorage(storagePath, values => values.Clear())));
      // The factory sees the storage first, and update closes over the same dependencies that init
      // receives.
      Dependencies dependencies = dependenciesFactory.Invoke(storage);
      return global::WelsaRen.CoreClient.createCoreClient(
        dependencies,
        FuncConvert.FromFunc<Dependencies, Tuple<CoreModel, FSharpList<FSharpFunc<FSharpFunc<CoreMsg, Unit>, Unit>>>>(global::WelsaRen.CoreState.init),
        FuncConvert.FromFunc<CoreMsg, CoreModel, Tuple<CoreModel, FSharpList<FSharpFunc<FSharpFunc<CoreMsg, Unit>, Unit>>>>((msg, model) => global::WelsaRen.CoreState.update(dependencies, msg, model)),
        FuncConvert.FromAction<CoreModel>(model => { }));
    }
    
    /// <summary>
    /// Same lock as UpdateStorage, which calls this while holding it; Monitor locks are reentrant,
    /// so this does not deadlock. A missing file gives an empty dictionary.
    /// </summary>
    static Dictionary<string, string> ReadStorage(string storagePath) {
      lock (typeof(FileProviderClass)) {
        return File.Exists(storagePath) ? global::System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(storagePath)) : new Dictionary<string, string>();
      }
    }
    
    /// <summary>
    /// The read, change and write all run under one lock, so two updates in this process cannot
    /// interleave and lose a key; the lock does not reach other processes.
    /// </summary>
    static void UpdateStorage(string storagePath, Action<Dictionary<string, string>> change) {
      lock (typeof(FileProviderClass)) {
        Dictionary<string, string> values = ReadStorage(storagePath);
        change(values);
        File.WriteAllText(storagePath, global::System.Text.Json.JsonSerializer.Serialize(values));
      }
    }
    
    /// <summary>
    /// The one core of the extension, built on first use: the service's core, mirrored over the
    /// session's files in the app-group container (the extension reads tms-, the service tmc-;
    /// creating tmc- tells the service of the session). The extension's own core, which has no
    /// file-system creator, gives only the dependencies.
    /// </summary>
    public static ICoreClient<CoreModel, CoreMsg> CreateOrGetCoreClient() {
      // The lock makes the build happen once; later callers get the stored client without a new
      // session.
      lock (SyncRoot) {
        if (CachedValue == null) {
          SessionId = Guid.NewGuid();
          NSUrl groupUrl = NSFileManager.DefaultManager.GetContainerUrl(ContainerGroupIdentifier);
          // The GUID uses its default hyphenated format inside the name, as in tmc-<guid>.bin.
          NSUrl clientUrl = groupUrl.Append("tmc-" + SessionId + ".bin", false);
          global::AlnoMex.Shared.AlbeVexIPCHandler handler = new global::AlnoMex.Shared.AlbeVexIPCHandler(groupUrl.Append("tms-" + SessionId + ".bin", false), clientUrl, global::AlbeVexFileProvider.FileProvider.NoOpUnitFunc.Instance);
          // Writes an empty file, replacing any content the path already had.
          File.WriteAllBytes(clientUrl.Path, new byte[0]);
          CachedValue = global::WelsaRen.IPC.createIPCClient(BuildCoreClient(global::AlbeVexFileProvider.FileProvider.CreateDependencies.Instance).Model.Dependencies, handler, global::AlbeVexFileProvider.FileProvider.CreateIpcHandler<Guid>(groupUrl));
          // Local time of the build.
          LastUpdated = DateTime.Now;
        }
        return CachedValue;
      }
    }
    
    /// <summary>
    /// The VFS path of an identifier: the root container identifier is stripped ("/" for the root).
    /// </summary>
    public string fileNameCleaner(ICoreClient<CoreModel, CoreMsg> coreClient, string identifier) {
      // coreClient plays no part in the result. Identifiers are compared by ordinal, not culture.
      // If the root identifier were R, then "R/docs/a.txt" gives "/docs/a.txt", R alone gives "/",
      // and "x/y" comes back unchanged.
      string root = NSFileProviderItemIdentifier.RootContainer;
      if (!identifier.StartsWith(root, StringComparison.Ordinal)) {
        return identifier;
      }
      string path = identifier.Substring(root.Length);
      return path == "" ? "/" : path;
    }
    
    /// <summary>
    /// Drops what is cached about a changed path and its folder.
    /// </summary>
    public void removeAndParent(string path) {
      // Removing a key that is absent does nothing, so a path whose parent is itself is harmless.
      foreach (string key in new[] { path, global::WelsaRen.Config.getParent(path) }) {
        this.cacheEntryExistsProvider.Remove(key);
        this.cacheInfoProvider.Remove(key);
        this.cacheListProvider.Remove(key);
      }
    }
    
    /// <summary>
    /// The item, waited for; a missing item is an error.
    /// </summary>
    public INSFileProviderItem Item(string identifier, NSFileProviderRequest request) {
      // Blocks the calling thread with no timeout or cancellation (the nulls are None), and
      // rethrows on the caller any exception the continuation reports.
      return FSharpAsync.RunSynchronously(FSharpAsync.FromContinuations(new global::AlbeVexFileProvider.FileProvider.GetItemAsyncClosure(this, identifier, request)), null, null);
    }
    
    /// <summary>
    /// The cast reaches the interface's GetItem, and the NSProgress it returns is dropped.
    /// </summary>
    public void Item(string identifier, NSFileProviderRequest request, Action<INSFileProviderItem, NSError> completionHandler) {
      ((INSFileProviderReplicatedExtension)this).GetItem(identifier, request, completionHandler);
    }
    
    public NSProgress GetItem(string identifier, NSFileProviderRequest request, Action<INSFileProviderItem, NSError> completionHandler) {
      NSProgress progress = NSProgress.FromTotalUnitCount(1);
      // Starts the work on the thread pool with the default cancellation token and discards its
      // result; GetItem returns before the handler fires.
      FSharpAsync.Start(FSharpAsync.Ignore(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new global::AlbeVexFileProvider.FileProvider.DelayedItem(this, identifier, completionHandler, progress))), null);
      return progress;
    }
    
    /// <summary>
    /// A failed build gives no enumerator and NoSuchItem.
    /// </summary>
    public INSFileProviderEnumerator GetEnumerator(string containerItemIdentifier, NSFileProviderRequest request, out NSError error) {
      // Blocks until the workflow ends; a null enumerator is what selects the error below.
      AlbeVexFileProviderEnumerator enumerator = FSharpAsync.RunSynchronously(new global::AlbeVexFileProvider.FileProvider.GetEnumeratorWorkflow(this, containerItemIdentifier).Invoke(null), null, null);
      // The error takes NoSuchItem's domain and code, with no user info.
      error = enumerator == null ? new NSError(NSFileProviderError.NoSuchItem.GetDomain(), (nint)(long)NSFileProviderError.NoSuchItem, null) : null;
      return enumerator;
    }
    
    public NSProgress FetchContents(string itemIdentifier, NSFileProviderItemVersion requestedVersion, NSFileProviderRequest request, NSFileProviderFetchContentsCompletionHandler completionHandler) {
      NSProgress progress = NSProgress.FromTotalUnitCount(1);
      // The continuation acts only on a faulted task. GetBaseException unwraps the
      // AggregateException to the first cause. Completed and canceled tasks pass silently.
      global::JalviVik.FileProvider.FetchContentsAsync(this, itemIdentifier, request, completionHandler, progress).ContinueWith(fetch => {
        if (fetch.IsFaulted) {
          Console.WriteLine("Fetch failed: " + fetch.Exception.GetBaseException().Message);
          global::JalviVik.FileProvider.FailFetch(completionHandler);
        }
      });
      return progress;
    }
    
    /// <summary>
    /// The requested range is widened to whole multiples of the alignment before it is read.
    /// </summary>
    public NSProgress FetchPartialContents(string itemIdentifier, NSFileProviderItemVersion requestedVersion, NSFileProviderRequest request, NSRange requestedRange, nuint alignment, NSFileProviderFetchContentsOptions options, NSFileProviderPartialContentFetchingCompletionHandler completionHandler) {
      NSProgress progress = NSProgress.FromTotalUnitCount(1);
      // An alignment of 0 is treated as 1, which avoids dividing by zero and leaves the range as
      // requested.
      nint align = alignment == 0 ? 1 : (nint)alignment;
      nint alignedStart = requestedRange.Location / align * align;
      // Start rounds down and end rounds up. For example, location 5000, length 3000 and alignment
      // 4096 give start 0, end (8000+4095)/4096*4096 = 8192, so 8192 bytes are read.
      nint alignedEnd = (requestedRange.Location + requestedRange.Length + align - 1) / align * align;
      global::AlbeVexFileProvider.FileProvider.retrievePartialContents(this, itemIdentifier, request, completionHandler, alignedStart, alignedEnd - alignedStart, progress);
      return progress;
    }
    
    public NSProgress CreateItem(INSFileProviderItem itemTemplate, NSFileProviderItemFields fields, NSUrl url, NSFileProviderCreateItemOptions options, NSFileProviderRequest request, NSFileProviderCreateOrModifyItemCompletionHandler completionHandler) {
      NSProgress progress = NSProgress.FromTotalUnitCount(1);
      StartOrReport(global::AlbeVexFileProviderMac.FileProvider.CreateItemAsync(this, itemTemplate, url, completionHandler, progress), completionHandler);
      return progress;
    }
    
    public NSProgress ModifyItem(INSFileProviderItem item, NSFileProviderItemVersion version, NSFileProviderItemFields changedFields, NSUrl newContents, NSFileProviderModifyItemOptions options, NSFileProviderRequest request, NSFileProviderCreateOrModifyItemCompletionHandler completionHandler) {
      NSProgress progress = NSProgress.FromTotalUnitCount(1);
      StartOrReport(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new global::AlbeVexFileProvider.FileProvider.ModifyItemWorkflow(this, item, newContents, completionHandler, progress)), completionHandler);
      return progress;
    }
    
    /// <summary>
    /// StartWithContinuations begins the work on the calling thread. Success does nothing here. An
    /// exception is logged and its handler goes to ReportCreateFailure, for modify as well as
    /// create. Cancellation is ignored.
    /// </summary>
    static void StartOrReport(FSharpAsync<Unit> work, NSFileProviderCreateOrModifyItemCompletionHandler completionHandler) {
      FSharpAsync.StartWithContinuations(work, FuncConvert.FromAction<Unit>(done => { }), FuncConvert.FromAction<Exception>(e => {
        Console.WriteLine("Create or modify failed: " + e.Message);
        global::AlbeVexFileProviderMac.FileProvider.ReportCreateFailure(completionHandler);
      }), FuncConvert.FromAction<OperationCanceledException>(e => { }), null);
    }
    
    public NSProgress DeleteItem(string identifier, NSFileProviderItemVersion version, NSFileProviderDeleteItemOptions options, NSFileProviderRequest request, Action<NSError> completionHandler) {
      NSProgress progress = NSProgress.FromTotalUnitCount(1);
      global::JalviVik.FileProvider.DeleteItemAsync(this, identifier, request, completionHandler, progress).ContinueWith(delete => {
        if (delete.IsFaulted) {
          Console.WriteLine("Delete failed: " + delete.Exception.GetBaseException().Message);
          // Delete faults go to ReportFailure, while fetch faults go to FailFetch.
          global::AlbeVexFileProviderMac.FileProvider.ReportFailure(completionHandler);
        }
      });
      return progress;
    }
    
    /// <summary>
    /// The host is done with the extension: what it cached goes.
    /// </summary>
    public void Invalidate() {
      // After Dispose, a MemoryCache throws ObjectDisposedException on use, so removeAndParent
      // must not run after Invalidate.
      this.cacheEntryExistsProvider.Dispose();
      this.cacheInfoProvider.Dispose();
      this.cacheListProvider.Dispose();
    }
  }
}
