/*
 * Answers, asynchronously, whether a path in the core client's virtual file system is a directory,
 * a file, or neither, and loads file metadata. Both are built from small F# async function objects
 * that are chained together. LookupRunner.Invoke receives a memory-cache entry and starts the
 * lookup as a Task. The lookup sets the entry's sliding expiration and guesses from the last path
 * segment which existence check to run first. It skips the second check when the first one
 * succeeds and hands any exception to OnEntryCheckFailure with the same entry. CacheMetaDataLoader
 * follows the same cache-entry pattern for VFS metadata.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Caching;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Options;
using Microsoft.Extensions;
using Shared;
using SoldeVia;
using static WelsaRen.CoreTypes;
using static WelsaRen.Dependencies;

namespace AlbeVexFileProvider
{
  internal static partial class FileProvider
  {
    internal sealed partial class ReturnFalseContinuation : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
      /// <summary>
      /// Ends the async by reporting false to the continuation. No work is done and nothing is
      /// awaited.
      /// </summary>
      public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
      {
        return AsyncActivation<bool>.Success(ctxt, false);
      }

      /// <summary>
      /// A single shared instance is enough because the object holds no state.
      /// </summary>
      internal static readonly ReturnFalseContinuation ReturnFalseInstance = new ReturnFalseContinuation();
    }

    /// <summary>
    /// Produces an async that yields false. The existence checks use it in place of a VFS call when
    /// the other check has already decided the answer.
    /// </summary>
    internal sealed class ConstantFalseAsync : FSharpFunc<Unit, FSharpAsync<bool>>
    {
      public override FSharpAsync<bool> Invoke(Unit unitVar)
      {
        return AsyncPrimitives.MakeAsync<bool>(ReturnFalseContinuation.ReturnFalseInstance);
      }

      internal static readonly ConstantFalseAsync ConstantFalseInstance = new ConstantFalseAsync();
    }

    /// <summary>
    /// Completes an async with a pair that is already computed. It is used as the last step after
    /// both existence flags are known.
    /// </summary>
    internal sealed class PairResult : FSharpFunc<AsyncActivation<Tuple<bool, bool>>, AsyncReturn>
    {
      public Tuple<bool, bool> value;

      internal PairResult(Tuple<bool, bool> value)
      {
        this.value = value;
      }

      public override AsyncReturn Invoke(AsyncActivation<Tuple<bool, bool>> ctxt)
      {
        return AsyncActivation<Tuple<bool, bool>>.Success(ctxt, value);
      }
    }

    /// <summary>
    /// Captures the file result so that, after the directory check, both flags can be combined in
    /// (directory, file) order.
    /// </summary>
    internal sealed class ExistsPairBuilder : FSharpFunc<bool, FSharpAsync<Tuple<bool, bool>>>
    {
      public bool fExists;

      internal ExistsPairBuilder(bool fExists)
      {
        this.fExists = fExists;
      }

      public override FSharpAsync<Tuple<bool, bool>> Invoke(bool dExists)
      {
        // Puts the directory flag first to match the tuple order used by the rest of the lookup.
        // For example, a missing directory and an existing file give (false, true).
        var value = Tuple.Create(dExists, fExists);
        return AsyncPrimitives.MakeAsync<Tuple<bool, bool>>(new PairResult(value));
      }
    }

    /// <summary>
    /// Runs a boolean VFS check and passes its result to the binder, which yields the (directory,
    /// file) pair.
    /// </summary>
    internal sealed class ExistsBind : FSharpFunc<AsyncActivation<Tuple<bool, bool>>, AsyncReturn>
    {
      public FSharpAsync<bool> computation;
      public FSharpFunc<bool, FSharpAsync<Tuple<bool, bool>>> binder;

      internal ExistsBind(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Tuple<bool, bool>>> binder)
      {
        this.computation = computation;
        this.binder = binder;
      }

      public override AsyncReturn Invoke(AsyncActivation<Tuple<bool, bool>> ctxt)
      {
        return AsyncPrimitives.Bind<Tuple<bool, bool>, bool>(ctxt, computation, binder);
      }
    }

    /// <summary>
    /// Second step of the file-first path. It decides whether the directory check is needed once
    /// the file result is known.
    /// </summary>
    internal sealed class DirectoryCheckContinuation : FSharpFunc<bool, FSharpAsync<Tuple<bool, bool>>>
    {
      public ICoreClient<CoreModel, CoreMsg> coreClient;
      public string fileName;

      internal DirectoryCheckContinuation(ICoreClient<CoreModel, CoreMsg> coreClient, string fileName)
      {
        this.coreClient = coreClient;
        this.fileName = fileName;
      }

      public override FSharpAsync<Tuple<bool, bool>> Invoke(bool fExists)
      {
        // Once a file is found, the directory flag is forced to false without asking the VFS. Only
        // a missing file leads to a DirectoryExists call. This path therefore never reports both
        // flags as true.
        var computation = fExists ? ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(ConstantFalseAsync.ConstantFalseInstance) : coreClient.Model.VFS.DirectoryExists(fileName);

        // Carries the file flag forward so the final pair can include it.
        var binder = new ExistsPairBuilder(fExists);

        return AsyncPrimitives.MakeAsync<Tuple<bool, bool>>(new ExistsBind(computation, binder));
      }
    }

    /// <summary>
    /// Same bind shape as ExistsBind. It starts the first VFS check and feeds its boolean to the
    /// continuation that performs the second one.
    /// </summary>
    internal sealed class TupleBind : FSharpFunc<AsyncActivation<Tuple<bool, bool>>, AsyncReturn>
    {
      public FSharpAsync<bool> computation;
      public FSharpFunc<bool, FSharpAsync<Tuple<bool, bool>>> binder;

      internal TupleBind(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Tuple<bool, bool>>> binder)
      {
        this.computation = computation;
        this.binder = binder;
      }

      public override AsyncReturn Invoke(AsyncActivation<Tuple<bool, bool>> ctxt)
      {
        return AsyncPrimitives.Bind<Tuple<bool, bool>, bool>(ctxt, computation, binder);
      }
    }

    /// <summary>
    /// Runs after the directory check: a found directory is not also a file, else the file lookup
    /// gives the second flag of the pair (directory, file).
    /// </summary>
    internal sealed class FileLookupContinuation : FSharpFunc<bool, FSharpAsync<Tuple<bool, bool>>>
    {
      public ICoreClient<CoreModel, CoreMsg> coreClient;
      public string fileName;

      internal FileLookupContinuation(ICoreClient<CoreModel, CoreMsg> coreClient, string fileName)
      {
        this.coreClient = coreClient;
        this.fileName = fileName;
      }

      public override FSharpAsync<Tuple<bool, bool>> Invoke(bool dExists)
      {
        // Mirrors the file-first path: a directory that exists short-circuits to a constant false
        // instead of calling FileExists.
        var computation = dExists ? ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(ConstantFalseAsync.ConstantFalseInstance) : coreClient.Model.VFS.FileExists(fileName);

        return AsyncPrimitives.MakeAsync<Tuple<bool, bool>>(new ExistsBind(computation, new DirectoryExistsPairing(dExists)));
      }
    }

    /// <summary>
    /// Body of the cached lookup. It runs when the delayed async starts and returns the (directory,
    /// file) pair for fileName.
    /// </summary>
    internal sealed class CacheFileLookup : FSharpFunc<Unit, FSharpAsync<Tuple<bool, bool>>>
    {
      public ICoreClient<CoreModel, CoreMsg> coreClient;
      public string fileName;
      public ICacheEntry entry;

      internal CacheFileLookup(ICoreClient<CoreModel, CoreMsg> coreClient, string fileName, ICacheEntry entry)
      {
        this.coreClient = coreClient;
        this.fileName = fileName;
        this.entry = entry;
      }

      public override FSharpAsync<Tuple<bool, bool>> Invoke(Unit unitVar)
      {
        // Sets the expiration on the cache entry passed in by the runner. The entry is dropped
        // once it has gone unread for 15 seconds.
        entry.SlidingExpiration = TimeSpan.FromSeconds(15);
        var isFile = false;
        // A trailing slash, an empty string or "/" marks the path as a directory, so isFile stays
        // false and the directory check runs first.
        if (!fileName.EndsWith('/') && !string.Equals(fileName, "") && !string.Equals(fileName, "/"))
        {
          // Empty segments are removed, so "a//b.txt" yields ["a", "b.txt"]. The earlier checks
          // guarantee at least one non-slash character, so the array is never empty here.
          var fileNameParts = fileName.Split('/', StringSplitOptions.RemoveEmptyEntries);
          // The guess rests only on a dot in the last segment. "docs/readme.txt" is checked as a
          // file first, while "docs/readme" is checked as a directory first.
          isFile = fileNameParts[fileNameParts.Length - 1].Contains('.');
        }

        // The guess only sets the order of the checks. A wrong guess costs one extra VFS call and
        // does not change the result.
        if (isFile)  //file check first
        {
          var fileExists = coreClient.Model.VFS.FileExists(fileName);
          return AsyncPrimitives.MakeAsync<Tuple<bool, bool>>(new TupleBind(fileExists, new DirectoryCheckContinuation(coreClient, fileName)));
        }

        //directory check first
        var dirExists = coreClient.Model.VFS.DirectoryExists(fileName);
        // Directory-first path: FileLookupContinuation decides afterwards whether FileExists is
        // still needed.
        return AsyncPrimitives.MakeAsync<Tuple<bool, bool>>(new TupleBind(dirExists, new FileLookupContinuation(coreClient, fileName)));
      }
    }

    /// <summary>
    /// Completes an async with a fixed pair, in the same way as PairResult.
    /// </summary>
    internal sealed class PairValueResult : FSharpFunc<AsyncActivation<Tuple<bool, bool>>, AsyncReturn>
    {
      public Tuple<bool, bool> value;

      internal PairValueResult(Tuple<bool, bool> value)
      {
        this.value = value;
      }

      public override AsyncReturn Invoke(AsyncActivation<Tuple<bool, bool>> ctxt)
      {
        return AsyncActivation<Tuple<bool, bool>>.Success(ctxt, value);
      }
    }

    /// <summary>
    /// Turns any exception from the lookup into a fallback async produced by OnEntryCheckFailure.
    /// Because it always returns Some, every exception is handled rather than rethrown.
    /// </summary>
    internal sealed class CacheEntryErrorHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Tuple<bool, bool>>>>
    {
      public ICacheEntry entry;

      internal CacheEntryErrorHandler(ICacheEntry entry)
      {
        this.entry = entry;
      }

      public override FSharpOption<FSharpAsync<Tuple<bool, bool>>> Invoke(Exception exn)
      {
        // The cache entry is passed along so the failure path can act on the same entry that the
        // lookup was configured for.
        return FSharpOption<FSharpAsync<Tuple<bool, bool>>>.Some(OnEntryCheckFailure(entry, exn));
      }
    }

    /// <summary>
    /// Runs the lookup inside an F# try-with, with CacheEntryErrorHandler as the handler.
    /// </summary>
    internal sealed class TryWithCacheEntry : FSharpFunc<AsyncActivation<Tuple<bool, bool>>, AsyncReturn>
    {
      public ICacheEntry entry;
      public FSharpAsync<Tuple<bool, bool>> computation;

      internal TryWithCacheEntry(ICacheEntry entry, FSharpAsync<Tuple<bool, bool>> computation)
      {
        this.entry = entry;
        this.computation = computation;
      }

      public override AsyncReturn Invoke(AsyncActivation<Tuple<bool, bool>> ctxt)
      {
        // Errors raised while the computation runs reach the handler, which receives the entry
        // captured by this object.
        return AsyncPrimitives.TryWith<Tuple<bool, bool>>(ctxt, computation, new CacheEntryErrorHandler(entry));
      }
    }

    /// <summary>
    /// Assembles the protected lookup: the path checks wrapped in try-with, all bound to one cache
    /// entry.
    /// </summary>
    internal sealed class DelayedLookup : FSharpFunc<Unit, FSharpAsync<Tuple<bool, bool>>>
    {
      public ICoreClient<CoreModel, CoreMsg> coreClient;
      public string fileName;
      public ICacheEntry entry;

      internal DelayedLookup(ICoreClient<CoreModel, CoreMsg> coreClient, string fileName, ICacheEntry entry)
      {
        this.coreClient = coreClient;
        this.fileName = fileName;
        this.entry = entry;
      }

      public override FSharpAsync<Tuple<bool, bool>> Invoke(Unit unitVar)
      {
        // Delaying the lookup means the expiration setting and VFS calls run only when the async
        // starts, inside the try-with, and not while the chain is being built.
        var computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Tuple<bool, bool>>(new CacheFileLookup(coreClient, fileName, entry));
        return AsyncPrimitives.MakeAsync<Tuple<bool, bool>>(new TryWithCacheEntry(entry, computation));
      }
    }

    /// <summary>
    /// Keeps the client and path so the lookup can be started later with the cache entry that is
    /// being created.
    /// </summary>
    internal sealed class LookupRunner
    {
      public ICoreClient<CoreModel, CoreMsg> coreClient;
      public string fileName;

      public LookupRunner(ICoreClient<CoreModel, CoreMsg> coreClient, string fileName)
      {
        this.coreClient = coreClient;
        this.fileName = fileName;
      }

      /// <summary>
      /// Takes the cache entry and returns a Task of the (directory, file) pair.
      /// </summary>
      internal Task<Tuple<bool, bool>> Invoke(ICacheEntry entry)
      {
        var computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Tuple<bool, bool>>(new DelayedLookup(coreClient, fileName, entry));
        // StartImmediateAsTask runs on the calling thread until the first real asynchronous wait.
        // The null argument means no cancellation token is supplied.
        return FSharpAsync.StartImmediateAsTask<Tuple<bool, bool>>(computation, null);
      }
    }

    /// <summary>
    /// Completes an async with an item value that is already known.
    /// </summary>
    internal sealed class ItemResult : FSharpFunc<AsyncActivation<AlbeVexFileProviderItem>, AsyncReturn>
    {
      public AlbeVexFileProviderItem res;

      internal ItemResult(AlbeVexFileProviderItem res)
      {
        this.res = res;
      }

      public override AsyncReturn Invoke(AsyncActivation<AlbeVexFileProviderItem> ctxt)
      {
        return AsyncActivation<AlbeVexFileProviderItem>.Success(ctxt, res);
      }
    }

    /// <summary>
    /// Produces an async that simply returns the stored item.
    /// </summary>
    internal sealed class ItemAsyncFactory : FSharpFunc<Unit, FSharpAsync<AlbeVexFileProviderItem>>
    {
      public AlbeVexFileProviderItem res;

      internal ItemAsyncFactory(AlbeVexFileProviderItem res)
      {
        this.res = res;
      }

      public override FSharpAsync<AlbeVexFileProviderItem> Invoke(Unit unitVar)
      {
        return AsyncPrimitives.MakeAsync<AlbeVexFileProviderItem>(new ItemResult(res));
      }
    }

    /// <summary>
    /// Returns the stored async unchanged whenever it is invoked, so it can act as the second step
    /// of a sequence.
    /// </summary>
    internal sealed class ItemAsyncPassthrough : FSharpFunc<Unit, FSharpAsync<AlbeVexFileProviderItem>>
    {
      public FSharpAsync<AlbeVexFileProviderItem> computation2;

      internal ItemAsyncPassthrough(FSharpAsync<AlbeVexFileProviderItem> computation2)
      {
        this.computation2 = computation2;
      }

      public override FSharpAsync<AlbeVexFileProviderItem> Invoke(Unit unitVar0)
      {
        return computation2;
      }
    }

    /// <summary>
    /// Runs computation1 to completion and only then starts the item async from part2, giving a "do
    /// this, then return that" order.
    /// </summary>
    internal sealed class ItemSequence : FSharpFunc<AsyncActivation<AlbeVexFileProviderItem>, AsyncReturn>
    {
      public FSharpAsync<Unit> computation1;
      public FSharpFunc<Unit, FSharpAsync<AlbeVexFileProviderItem>> part2;

      internal ItemSequence(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<AlbeVexFileProviderItem>> part2)
      {
        this.computation1 = computation1;
        this.part2 = part2;
      }

      public override AsyncReturn Invoke(AsyncActivation<AlbeVexFileProviderItem> ctxt)
      {
        return AsyncPrimitives.Bind<AlbeVexFileProviderItem, Unit>(ctxt, computation1, part2);
      }
    }

    /// <summary>
    /// Completes an async with the metadata value it holds.
    /// </summary>
    internal sealed class MetaDataResult : FSharpFunc<AsyncActivation<FileMetaData>, AsyncReturn>
    {
      public FileMetaData fInfo;

      internal MetaDataResult(FileMetaData fInfo)
      {
        this.fInfo = fInfo;
      }

      public override AsyncReturn Invoke(AsyncActivation<FileMetaData> ctxt)
      {
        return AsyncActivation<FileMetaData>.Success(ctxt, fInfo);
      }
    }

    /// <summary>
    /// Identity step that re-wraps the metadata returned by the VFS as an async.
    /// </summary>
    internal sealed class MetaDataAsyncWrap : FSharpFunc<FileMetaData, FSharpAsync<FileMetaData>>
    {
      public override FSharpAsync<FileMetaData> Invoke(FileMetaData fInfo)
      {
        return AsyncPrimitives.MakeAsync<FileMetaData>(new MetaDataResult(fInfo));
      }

      /// <summary>
      /// Stateless, so a single instance is shared across all metadata loads.
      /// </summary>
      internal static readonly MetaDataAsyncWrap MetaDataPassthroughInstance = new MetaDataAsyncWrap();
    }

    /// <summary>
    /// Binds the VFS metadata call to the passthrough so the loader returns an async of the same
    /// metadata.
    /// </summary>
    internal sealed class MetaDataBind : FSharpFunc<AsyncActivation<FileMetaData>, AsyncReturn>
    {
      public FSharpAsync<FileMetaData> computation;
      public FSharpFunc<FileMetaData, FSharpAsync<FileMetaData>> binder;

      internal MetaDataBind(FSharpAsync<FileMetaData> computation, FSharpFunc<FileMetaData, FSharpAsync<FileMetaData>> binder)
      {
        this.computation = computation;
        this.binder = binder;
      }

      public override AsyncReturn Invoke(AsyncActivation<FileMetaData> ctxt)
      {
        return AsyncPrimitives.Bind<FileMetaData, FileMetaData>(ctxt, computation, binder);
      }
    }

    /// <summary>
    /// Loads file metadata for the cache. It sets expiration on the entry and then queries the VFS.
    /// </summary>
    internal sealed class CacheMetaDataLoader : FSharpFunc<Unit, FSharpAsync<FileMetaData>>
    {
      public ICoreClient<CoreModel, CoreMsg> coreClient;
      public string fileName;
      public ICacheEntry entry;

      internal CacheMetaDataLoader(ICoreClient<CoreModel, CoreMsg> coreClient, string fileName, ICacheEntry entry)
      {
        this.coreClient = coreClient;
        this.fileName = fileName;
        this.entry = entry;
      }

      public override FSharpAsync<FileMetaData> Invoke(Unit unitVar)
      {
        // Metadata expires after 10 seconds without access, sooner than the 15 seconds used for
        // existence results.
        entry.SlidingExpiration = TimeSpan.FromSeconds(10);
        var computation = coreClient.Model.VFS.GetFileMetadata(fileName);
        // Binding through the passthrough leaves the metadata value unchanged.
        return AsyncPrimitives.MakeAsync<FileMetaData>(new MetaDataBind(computation, MetaDataAsyncWrap.MetaDataPassthroughInstance));
      }
    }

    /// <summary>
    /// Completes an async with a fixed metadata value, like PairValueResult does for pairs.
    /// </summary>
    internal sealed class MetaDataValueResult : FSharpFunc<AsyncActivation<FileMetaData>, AsyncReturn>
    {
      public FileMetaData value;

      internal MetaDataValueResult(FileMetaData value)
      {
        this.value = value;
      }

      public override AsyncReturn Invoke(AsyncActivation<FileMetaData> ctxt)
      {
        return AsyncActivation<FileMetaData>.Success(ctxt, value);
      }
    }

    internal sealed partial class CacheEntryFaultHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<FileMetaData>>>
    {
      /// <summary>
      /// The cache entry that this handler's failure path is tied to.
      /// </summary>
      public ICacheEntry entry;

      internal CacheEntryFaultHandler(ICacheEntry entry)
      {
        this.entry = entry;
      }
    }
  }
}
