/*
 * Runs, as chained F# async function objects, the steps for answering a change request and for
 * listing a folder, using two memory caches on the enumerator. For changes, CacheExistenceCheck
 * gets a cached pair of flags for the enumerator's fileName, and ChangesContinuationState picks
 * one outcome from them: expire the sync anchor after 30 seconds, report no changes, load metadata
 * and hand it to a further continuation, or report that the item does not exist. For listing,
 * EnumerateEntriesStep reads the virtual file system's entries into an array. FileArrayCacheStep
 * then stores each file's metadata in cacheInfoProvider under its path and returns the same array,
 * and TryWithFileArrayStep sends any failure to OnListFailure. Each small class holds captured
 * values and performs one Bind, Success or TryWith, so the steps run in the order they are
 * chained.
 */
using System;
using System.IO;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static WelsaRen.CoreTypes;
using static WelsaRen.Dependencies;
using Shared;

namespace AlbeVexFileProvider
{
  internal static partial class FileProvider
  {
    internal sealed partial class ChangesContinuationState : FSharpFunc<Tuple<bool, bool>, FSharpAsync<Unit>>
    {
      /// <summary>
      /// Receives the cached pair of flags and ends the change request in one of four ways; every
      /// branch either tells the observer it is done or passes that duty to a continuation.
      /// </summary>
      public override
      FSharpAsync<Unit>
      Invoke(Tuple<bool, bool> existence)
      {
        bool fileExists;
        // The second flag matters only when the first is false: it decides between loading
        // metadata and reporting that the item does not exist.
        fileExists = existence.Item2;
        if (existence.Item1)
        {
          FSharpFunc<string, FSharpFunc<string, Unit>> formatter;
          PrintfFormat<FSharpFunc<string, FSharpFunc<string, Unit>>, TextWriter, Unit, Unit> format;
          // The anchor counts as stale only when it is more than 30 seconds older than the local
          // clock. For example, 31 seconds old gives a Compare result below zero and expires the
          // anchor, while exactly 30 seconds gives zero and still counts as up to date.
          if (DateTime.Compare(dateTime.AddSeconds(30d), global::System.DateTime.Now) < 0)
          {
            // This format takes two %s values, so the curried formatter built from it needs two
            // string arguments, the file name and the anchor time.
            format =
              new PrintfFormat<FSharpFunc<string, FSharpFunc<string, Unit>>, TextWriter, Unit, Unit, Tuple<string, string>>(
                "Updating sync anchor for folder: %s %s"
              );

            formatter = PrintfModule.PrintFormatLineToTextWriter(Console.Out, format);

            // The closure adapts the two-argument formatter, and InvokeFast applies both strings
            // in one call, which writes a single log line.
            FSharpFunc<string, string>.InvokeFast<Unit>(new FileProvider.PrintLineCurriedClosure(formatter), @this.fileName, dateTime.ToString());

            // Reporting SyncAnchorExpired ends this request without any change list, so the
            // observer has to start again from a fresh anchor.
            observer.FinishEnumerating(new global::Foundation.NSError(
              global::FileProvider.NSFileProviderErrorExtensions.GetDomain(global::FileProvider.NSFileProviderError.SyncAnchorExpired),
              (nint)(long)global::FileProvider.NSFileProviderError.SyncAnchorExpired,
              null
            ));

            // Zero is an async that finishes at once with no value, because the observer has
            // already been told the outcome.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
          }
          else
          {
            PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string> upToDateFormat =
              new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>(
                "Sync anchor up to date: %s"
              );

            PrintfModule.PrintFormatLineToTextWriter(Console.Out, upToDateFormat).Invoke(@this.fileName);
            // Passes back the anchor it was given along with false, so the anchor stays the same
            // and no further changes are pending.
            observer.FinishEnumeratingChanges(syncAnchor, false);

            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
          }
        }
        else if (fileExists)
        {
          // Metadata for fileName comes from cacheInfoProvider, and MetaDataLoader runs only when
          // that key is not yet cached; the task is turned into an F# async so it can be bound.
          FSharpAsync<FileMetaData> computation2 =
            FSharpAsync.AwaitTask(
              CacheExtensions.GetOrCreateAsync<FileMetaData>(@this.cacheInfoProvider, @this.fileName,
                new Func<ICacheEntry, global::System.Threading.Tasks.Task<FileMetaData>>(
                  new FileProvider.MetaDataLoader(@this, coreClient).Invoke
                )
              )
            );

          // The metadata, together with the observer, anchor and ticks, goes to
          // FinishChangesContinuation, which has to end the request on this path.
          FSharpFunc<FileMetaData, FSharpAsync<Unit>> binder = new FileProvider.FinishChangesContinuation(@this, observer, syncAnchor, ticks);
          return AsyncPrimitives.MakeAsync<Unit>(new FileProvider.AwaitThenBindAsync(computation2, binder));
        }
        else
        {
          // Neither flag is set, so the request ends with NoSuchItem.
          observer.FinishEnumerating(new global::Foundation.NSError(
            global::FileProvider.NSFileProviderErrorExtensions.GetDomain(global::FileProvider.NSFileProviderError.NoSuchItem),
            (nint)(long)global::FileProvider.NSFileProviderError.NoSuchItem,
            null
          ));

          return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
      }
    }

    /// <summary>
    /// Wraps one Bind of the flag lookup into the continuation that chooses the outcome, so the
    /// continuation receives the lookup result inside the same async activation.
    /// </summary>
    [System.Serializable]
    internal sealed class AsyncBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpAsync<Tuple<bool, bool>> computation;
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<Tuple<bool, bool>, FSharpAsync<Unit>> binder;

      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal AsyncBindStep(FSharpAsync<Tuple<bool, bool>> computation,
        FSharpFunc<Tuple<bool, bool>, FSharpAsync<Unit>> binder)
      {
        this.computation = computation;
        this.binder = binder;
      }

      public override
      AsyncReturn
      Invoke(AsyncActivation<Unit> ctxt)
      {
        return AsyncPrimitives.Bind(ctxt, computation, binder);
      }
    }

    /// <summary>
    /// Starting point of a change request. It captures the enumerator, observer, anchor, ticks and
    /// anchor time, and builds the async chain that looks up the flags and then picks the outcome.
    /// </summary>
    [System.Serializable]
    internal sealed class CacheExistenceCheck : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      public SoldeVia.AlbeVexFileProviderEnumerator @this;
      public global::FileProvider.INSFileProviderChangeObserver observer;
      public global::Foundation.NSData syncAnchor;
      public long ticks;
      public global::System.DateTime dateTime;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal CacheExistenceCheck(SoldeVia.AlbeVexFileProviderEnumerator @this, global::FileProvider.INSFileProviderChangeObserver observer, global::Foundation.NSData syncAnchor, long ticks, global::System.DateTime dateTime)
      {
        this.@this = @this;
        this.observer = observer;
        this.syncAnchor = syncAnchor;
        this.ticks = ticks;
        this.dateTime = dateTime;
      }

      public override
      FSharpAsync<Unit>
      Invoke(Unit unitVar)
      {
        ICoreClient<CoreModel, CoreMsg> coreClient;
        FSharpAsync<Tuple<bool, bool>> computation;
        FSharpFunc<Tuple<bool, bool>, FSharpAsync<Unit>> binder;
        // A single core client is fetched here and shared with both the existence loader and the
        // continuation that may later load metadata.
        coreClient = SoldeVia.FileProviderClass.CreateOrGetCoreClient();
        // The pair of flags is cached in cacheEntryExistsProvider under fileName.
        // CacheEntryExistsLoader runs only when that key is missing, so repeated requests within
        // the cache lifetime reuse the same flags.
        computation = FSharpAsync.AwaitTask(
          CacheExtensions.GetOrCreateAsync<Tuple<bool, bool>>(@this.cacheEntryExistsProvider, @this.fileName,
            new Func<ICacheEntry, global::System.Threading.Tasks.Task<Tuple<bool, bool>>>(
              new FileProvider.CacheEntryExistsLoader(@this, coreClient).Invoke
            )
          )
        );
        binder = new FileProvider.ChangesContinuationState(@this, observer, syncAnchor, ticks, dateTime, coreClient);
        // Nothing runs until the returned async is started, because MakeAsync only wraps the bind
        // step.
        return AsyncPrimitives.MakeAsync<Unit>(new FileProvider.AsyncBindStep(computation, binder));
      }
    }

    /// <summary>
    /// Completes an enumeration by passing the observer a newly constructed NSError with no
    /// arguments.
    /// </summary>
    [System.Serializable]
    internal sealed class EnumerationCompletion : FSharpFunc<Unit, Unit>
    {
      public global::FileProvider.INSFileProviderEnumerationObserver observer;

      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal EnumerationCompletion(global::FileProvider.INSFileProviderEnumerationObserver observer)
      {
        this.observer = observer;
      }

      public override
      Unit
      Invoke(Unit unitVar0)
      {
        observer.FinishEnumerating(new global::Foundation.NSError());
        // Returns null because the F# unit value is represented as null.
        return null;
      }
    }

    /// <summary>
    /// Finishes an async activation at once, using the metadata it captured as the result.
    /// </summary>
    [System.Serializable]
    internal sealed class SuccessfulMetaDataResult : FSharpFunc<AsyncActivation<FileMetaData>, AsyncReturn>
    {
      public FileMetaData fInfo;

      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal SuccessfulMetaDataResult(FileMetaData fInfo)
      {
        this.fInfo = fInfo;
      }

      public override
      AsyncReturn
      Invoke(AsyncActivation<FileMetaData> ctxt)
      {
        return AsyncActivation<FileMetaData>.Success(ctxt, fInfo);
      }
    }

    /// <summary>
    /// Delayed body of the metadata cache factory: it sets the entry's lifetime and then yields the
    /// metadata it was built with.
    /// </summary>
    [System.Serializable]
    internal sealed class SlidingMetaDataFactory : FSharpFunc<Unit, FSharpAsync<FileMetaData>>
    {
      public FileMetaData fInfo;
      public ICacheEntry entry;

      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal SlidingMetaDataFactory(FileMetaData fInfo, ICacheEntry entry)
      {
        this.fInfo = fInfo;
        this.entry = entry;
      }

      public override
      FSharpAsync<FileMetaData>
      Invoke(Unit unitVar)
      {
        // The sliding expiration of 10 seconds is reset by every read, so a path read at least
        // every 10 seconds stays cached, and one left unread for 10 seconds drops out.
        entry.SlidingExpiration = new TimeSpan?(TimeSpan.FromSeconds(10d));
        return AsyncPrimitives.MakeAsync(new FileProvider.SuccessfulMetaDataResult(fInfo));
      }
    }

    /// <summary>
    /// Adapts captured metadata into the Func form that GetOrCreateAsync expects, so an
    /// already-known value can be put into the cache without loading it.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [global::System.Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class MetaDataEntryFactory
    {
      public FileMetaData fInfo;

      public MetaDataEntryFactory(FileMetaData fInfo)
      {
        this.fInfo = fInfo;
      }

      internal global::System.Threading.Tasks.Task<FileMetaData>
      Invoke(ICacheEntry entry)
      {
        FSharpAsync<FileMetaData> computation;
        // Delay postpones setting the expiration until the computation starts, so it applies to
        // the entry being created.
        computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
            new FileProvider.SlidingMetaDataFactory(fInfo, entry)
          );

        // StartImmediateAsTask begins on the calling thread; the body has no suspension point, so
        // the returned task is already finished when it is handed back.
        return FSharpAsync.StartImmediateAsTask(computation, null);
      }
    }

    /// <summary>
    /// Per-item body of the listing's caching loop: folders are skipped, and each file's metadata
    /// is put into cacheInfoProvider under its path.
    /// </summary>
    [System.Serializable]
    internal sealed class FileMetaDataCacher : FSharpFunc<Tuple<string, EntryMetadata>, FSharpAsync<Unit>>
    {
      public global::SoldeVia.AlbeVexFileProviderEnumerator @this;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal FileMetaDataCacher(global::SoldeVia.AlbeVexFileProviderEnumerator @this)
      {
        this.@this = @this;
      }

      public override
      FSharpAsync<Unit>
      Invoke(Tuple<string, EntryMetadata> file)
      {
        // Folders produce no cache entry here, so only files are cached for later metadata
        // lookups.
        if (file.Item2.IsFolder)
        {
          return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        else
        {
          EntryMetadata.File fileEntry;
          string path;
          FileMetaData metaData;
          global::System.Threading.Tasks.Task<FileMetaData> cachedMetaData;
          // This cast holds because every EntryMetadata that is not a folder reaches this branch
          // as the File case.
          fileEntry = (EntryMetadata.File)file.Item2;
          path = file.Item1;
          metaData = fileEntry.Item;
          // If the path is already cached, GetOrCreateAsync keeps the existing value and the
          // factory does not run, so the listing does not replace fresher metadata. Otherwise the
          // factory finishes synchronously and the entry is stored during this call.
          cachedMetaData =
          CacheExtensions.GetOrCreateAsync<FileMetaData>(@this.cacheInfoProvider, path,
              new Func<ICacheEntry, global::System.Threading.Tasks.Task<FileMetaData>>(
                new FileProvider.MetaDataEntryFactory(metaData).Invoke
              )
            );
          return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
      }
    }

    /// <summary>
    /// Finishes an activation at once with the captured listing array.
    /// </summary>
    [System.Serializable]
    internal sealed class FileArrayResult : FSharpFunc<AsyncActivation<Tuple<string, EntryMetadata>[]>, AsyncReturn>
    {
      public Tuple<string, EntryMetadata>[] files;

      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal FileArrayResult(Tuple<string, EntryMetadata>[] files)
      {
        this.files = files;
      }

      public override
      AsyncReturn
      Invoke(AsyncActivation<Tuple<string, EntryMetadata>[]> ctxt)
      {
        return AsyncActivation<Tuple<string, EntryMetadata>[]>.Success(ctxt, files);
      }
    }

    /// <summary>
    /// Delayed wrapper that yields the captured array when it is run.
    /// </summary>
    [System.Serializable]
    internal sealed class FileArrayAsync : FSharpFunc<Unit, FSharpAsync<Tuple<string, EntryMetadata>[]>>
    {
      public Tuple<string, EntryMetadata>[] files;

      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal FileArrayAsync(Tuple<string, EntryMetadata>[] files)
      {
        this.files = files;
      }

      public override
      FSharpAsync<Tuple<string, EntryMetadata>[]>
      Invoke(Unit unitVar0)
      {
        return AsyncPrimitives.MakeAsync(new FileProvider.FileArrayResult(files));
      }
    }

    /// <summary>
    /// Second half of a sequence: it ignores the unit result of the caching loop and continues with
    /// the computation that returns the array.
    /// </summary>
    [System.Serializable]
    internal sealed class FileArrayContinuation : FSharpFunc<Unit, FSharpAsync<Tuple<string, EntryMetadata>[]>>
    {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpAsync<Tuple<string, EntryMetadata>[]> computation2;

      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal FileArrayContinuation(FSharpAsync<Tuple<string, EntryMetadata>[]> computation2)
      {
        this.computation2 = computation2;
      }

      public override
      FSharpAsync<Tuple<string, EntryMetadata>[]>
      Invoke(Unit unitVar0)
      {
        return computation2;
      }
    }

    /// <summary>
    /// Runs the caching loop first and then its continuation, so the array is returned only after
    /// every file has been handled.
    /// </summary>
    [System.Serializable]
    internal sealed class FileArrayBindStep : FSharpFunc<AsyncActivation<Tuple<string, EntryMetadata>[]>, AsyncReturn>
    {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation1;
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, FSharpAsync<Tuple<string, EntryMetadata>[]>> part2;

      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal FileArrayBindStep(FSharpAsync<Unit> computation1,
        FSharpFunc<Unit, FSharpAsync<Tuple<string, EntryMetadata>[]>> part2)
      {
        this.computation1 = computation1;
        this.part2 = part2;
      }

      public override
      AsyncReturn
      Invoke(AsyncActivation<Tuple<string, EntryMetadata>[]> ctxt)
      {
        return AsyncPrimitives.Bind(ctxt, computation1, part2);
      }
    }

    /// <summary>
    /// Takes the array read from the file system, caches file metadata from it, and returns the
    /// same array, folders included, unchanged and in the same order.
    /// </summary>
    [System.Serializable]
    internal sealed class FileArrayCacheStep : FSharpFunc<Tuple<string, EntryMetadata>[], FSharpAsync<Tuple<string, EntryMetadata>[]>>
    {
      public global::SoldeVia.AlbeVexFileProviderEnumerator @this;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal FileArrayCacheStep(global::SoldeVia.AlbeVexFileProviderEnumerator @this)
      {
        this.@this = @this;
      }

      public override
      FSharpAsync<Tuple<string, EntryMetadata>[]>
      Invoke(Tuple<string, EntryMetadata>[] files)
      {
        FSharpAsync<Unit> computation1;
        FSharpAsync<Tuple<string, EntryMetadata>[]> computation2;
        FSharpFunc<Unit, FSharpAsync<Tuple<string, EntryMetadata>[]>> part2;
        // The For builder visits the items one after another, in array order; an empty array
        // simply finishes the loop at once.
        computation1 =
        ExtraTopLevelOperators.DefaultAsyncBuilder.For<Tuple<string, EntryMetadata>>(files,
            new FileProvider.FileMetaDataCacher(@this)
          );
        computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
            new FileProvider.FileArrayAsync(files)
          );
        part2 = new FileProvider.FileArrayContinuation(computation2);
        // Chains the loop and then the array return into one async.
        return AsyncPrimitives.MakeAsync(new FileProvider.FileArrayBindStep(computation1, part2));
      }
    }

    /// <summary>
    /// Binds the array-producing computation to the caching step within one activation.
    /// </summary>
    [System.Serializable]
    internal sealed class FileArrayBindWrapper : FSharpFunc<AsyncActivation<Tuple<string, EntryMetadata>[]>, AsyncReturn>
    {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpAsync<Tuple<string, EntryMetadata>[]> computation;
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<Tuple<string, EntryMetadata>[], FSharpAsync<Tuple<string, EntryMetadata>[]>> binder;

      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal FileArrayBindWrapper(FSharpAsync<Tuple<string, EntryMetadata>[]> computation,
        FSharpFunc<Tuple<string, EntryMetadata>[], FSharpAsync<Tuple<string, EntryMetadata>[]>> binder)
      {
        this.computation = computation;
        this.binder = binder;
      }

      public override
      AsyncReturn
      Invoke(AsyncActivation<Tuple<string, EntryMetadata>[]> ctxt)
      {
        return AsyncPrimitives.Bind(ctxt, computation, binder);
      }
    }

    /// <summary>
    /// Body of the listing cache factory: it sets the listing entry's lifetime, reads the folder's
    /// entries, and caches their file metadata before returning the array.
    /// </summary>
    [System.Serializable]
    internal sealed class EnumerateEntriesStep : FSharpFunc<Unit, FSharpAsync<Tuple<string, EntryMetadata>[]>>
    {
      public global::SoldeVia.AlbeVexFileProviderEnumerator @this;
      public ICoreClient<CoreModel, CoreMsg> coreClient;
      public ICacheEntry entry;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal EnumerateEntriesStep(global::SoldeVia.AlbeVexFileProviderEnumerator @this, ICoreClient<CoreModel, CoreMsg> coreClient, ICacheEntry entry)
      {
        this.@this = @this;
        this.coreClient = coreClient;
        this.entry = entry;
      }

      public override
      FSharpAsync<Tuple<string, EntryMetadata>[]>
      Invoke(Unit unitVar)
      {
        FSharpAsync<Tuple<string, EntryMetadata>[]> computation;
        FSharpFunc<Tuple<string, EntryMetadata>[], FSharpAsync<Tuple<string, EntryMetadata>[]>> binder;
        // The listing entry gets the same 10-second sliding expiration that the per-file metadata
        // entries get.
        entry.SlidingExpiration = new TimeSpan?(TimeSpan.FromSeconds(10d));
        // The asynchronous sequence of (path, metadata) pairs under fileName is read in full into
        // an array before any caching starts, so a failure during reading happens before any file
        // metadata is stored.
        computation =
        global::FSharp.Control.AsyncSeq.toArrayAsync<Tuple<string, EntryMetadata>>(
            coreClient.Model.VFS.EnumerateEntries(@this.fileName, null, null, null, null, null)
          );

        binder = new FileProvider.FileArrayCacheStep(@this);
        return AsyncPrimitives.MakeAsync(new FileProvider.FileArrayBindWrapper(computation, binder));
      }
    }

    /// <summary>
    /// Finishes an activation at once with a stored array value.
    /// </summary>
    [System.Serializable]
    internal sealed class FileArrayValueResult : FSharpFunc<AsyncActivation<Tuple<string, EntryMetadata>[]>, AsyncReturn>
    {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Tuple<string, EntryMetadata>[] value;

      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal FileArrayValueResult(Tuple<string, EntryMetadata>[] value)
      {
        this.value = value;
      }

      public override
      AsyncReturn
      Invoke(AsyncActivation<Tuple<string, EntryMetadata>[]> ctxt)
      {
        return AsyncActivation<Tuple<string, EntryMetadata>[]>.Success(ctxt, value);
      }
    }

    /// <summary>
    /// Catch handler for listing: it never declines an exception, because it always returns Some.
    /// </summary>
    [System.Serializable]
    internal sealed class EnumerationExceptionHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Tuple<string, EntryMetadata>[]>>>
    {
      public ICacheEntry entry;

      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal EnumerationExceptionHandler(ICacheEntry entry)
      {
        this.entry = entry;
      }

      public override
      FSharpOption<FSharpAsync<Tuple<string, EntryMetadata>[]>>
      Invoke(Exception exn)
      {
        // The recovery async comes from OnListFailure, which gets the cache entry and the
        // exception so it can act on the entry being built.
        return new FSharpOption<FSharpAsync<Tuple<string, EntryMetadata>[]>>(
          FileProvider.OnListFailure(entry, exn)
        );
      }
    }

    /// <summary>
    /// Runs the listing computation inside TryWith, so that an exception from it is routed to the
    /// handler, with the captured cache entry.
    /// </summary>
    [System.Serializable]
    internal sealed class TryWithFileArrayStep : FSharpFunc<AsyncActivation<Tuple<string, EntryMetadata>[]>, AsyncReturn>
    {
      public ICacheEntry entry;
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpAsync<Tuple<string, EntryMetadata>[]> computation;

      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal TryWithFileArrayStep(ICacheEntry entry, FSharpAsync<Tuple<string, EntryMetadata>[]> computation)
      {
        this.entry = entry;
        this.computation = computation;
      }

      public override
      AsyncReturn
      Invoke(AsyncActivation<Tuple<string, EntryMetadata>[]> ctxt)
      {
        return AsyncPrimitives.TryWith(ctxt, computation, new FileProvider.EnumerationExceptionHandler(entry));
      }
    }
  }
}
