/*
 * Produces a sync anchor for the enumerator's file name and passes it to a completion callback,
 * using F# async building blocks: activation functions, binders and binds. The start step reads a
 * cached pair of flags, directory exists and file exists, keyed by the file name. The result
 * handler then picks a branch. A directory yields the current time's ticks, a file yields the
 * last-modified ticks from its cached metadata, and anything else yields null. Each anchor is the
 * eight bytes of a tick count wrapped in NSData. The check steps ask the core client's virtual
 * file system about one kind of entry and skip the second query once the first succeeds, so at
 * most one flag in the pairs they build is true.
 */
using System;
using System.Threading.Tasks;
using static WelsaRen.CoreTypes;
using Foundation;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Shared;
using SoldeVia;

namespace AlbeVexFileProvider;

internal static partial class FileProvider
{
    [Serializable]
    internal sealed partial class FileMetaDataFactory
    {
        /// <summary>
        /// Enumerator whose fileName keys the metadata cache; it is handed on to
        /// CachedMetadataWorkflow.
        /// </summary>
        public AlbeVexFileProviderEnumerator @this;
        /// <summary>
        /// Client obtained by ExistsCheckStarter, so the metadata lookup uses the same client as
        /// the existence lookup.
        /// </summary>
        public ICoreClient<CoreModel, CoreMsg> coreClient;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal FileMetaDataFactory(AlbeVexFileProviderEnumerator @this, ICoreClient<CoreModel, CoreMsg> coreClient)
        {
            this.@this = @this;
            this.coreClient = coreClient;
        }

        /// <summary>
        /// Factory given to the metadata cache's GetOrCreateAsync, which runs it only when no entry
        /// is stored for the file name.
        /// </summary>
        internal Task<FileMetaData> Invoke(ICacheEntry entry)
        {
            // Delay defers building the workflow body until the async runs. StartImmediateAsTask
            // then starts it on the calling thread and returns it as a Task, with no cancellation
            // token supplied.
            var asyncComp = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FileMetaData>(
                new CachedMetadataWorkflow(@this, coreClient, entry));
            return FSharpAsync.StartImmediateAsTask(asyncComp, null);
        }
    }

    /// <summary>
    /// Binder that turns cached metadata into the anchor reply. The completion handler is called at
    /// most once, and the returned async is already complete.
    /// </summary>
    [Serializable]
    internal sealed class LastModifiedHandler : FSharpFunc<FileMetaData, FSharpAsync<Unit>>
    {
        public Action<NSData> completionHandler;

        internal LastModifiedHandler(Action<NSData> completionHandler)
        {
            this.completionHandler = completionHandler;
        }

        public override FSharpAsync<Unit> Invoke(FileMetaData fInfo)
        {
            // A null metadata result means no anchor can be formed, so the callback receives null
            // instead of bytes.
            if (fInfo == null)
            {
                if (completionHandler != null)
                {
                    completionHandler(null);
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }

                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // The log line is written even when no completion handler is set.
            Console.WriteLine("Creating Sync Anchor");
            if (completionHandler != null)
            {
                // The anchor is the eight bytes of the LastModified tick count in machine byte
                // order. For example, a tick count of 1 on a little-endian machine gives 01
                // followed by seven zero bytes.
                completionHandler(NSData.FromArray(BitConverter.GetBytes(fInfo.LastModified.Ticks)));
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Joins the awaited metadata lookup to LastModifiedHandler and continues in the caller's
    /// activation context.
    /// </summary>
    [Serializable]
    internal sealed class FileMetaDataBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<FileMetaData> computation;
        public FSharpFunc<FileMetaData, FSharpAsync<Unit>> binder;

        internal FileMetaDataBind(FSharpAsync<FileMetaData> computation,
            FSharpFunc<FileMetaData, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed partial class ExistsResultHandler : FSharpFunc<Tuple<bool, bool>, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Enumerator supplying the file name and both caches.
        /// </summary>
        public AlbeVexFileProviderEnumerator @this;
        public Action<NSData> completionHandler;
        public ICoreClient<CoreModel, CoreMsg> coreClient;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ExistsResultHandler(AlbeVexFileProviderEnumerator @this, Action<NSData> completionHandler, ICoreClient<CoreModel, CoreMsg> coreClient)
        {
            this.@this = @this;
            this.completionHandler = completionHandler;
            this.coreClient = coreClient;
        }

        /// <summary>
        /// Item1 is the directory flag and Item2 the file flag, matching the order the pairing
        /// binders use. Because the directory test comes first, a pair with both flags true would
        /// be answered as a directory.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Tuple<bool, bool> item)
        {
            var fExists = item.Item2;
            if (item.Item1)
            {
                Console.WriteLine("Creating Sync Anchor");
                if (completionHandler != null)
                {
                    // No stored timestamp is read for a directory, so the anchor is the current
                    // local time's ticks and changes on every call.
                    completionHandler(NSData.FromArray(BitConverter.GetBytes(DateTime.Now.Ticks)));
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }

                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            if (fExists)
            {
                // The second cache lookup is keyed by the same file name. GetOrCreateAsync is
                // called right here when this branch is chosen, and AwaitTask only wraps the
                // resulting task for the bind below.
                var cachedFileInfo = FSharpAsync.AwaitTask(
                    @this.cacheInfoProvider.GetOrCreateAsync(
                        @this.fileName,
                        new Func<ICacheEntry, Task<FileMetaData>>(new FileMetaDataFactory(@this, coreClient).Invoke)));
                var resultAwaiter = new LastModifiedHandler(completionHandler);
                return AsyncPrimitives.MakeAsync<Unit>(new FileMetaDataBind(cachedFileInfo, resultAwaiter));
            }

            // Neither a directory nor a file was found, so the callback gets null as the anchor.
            if (completionHandler != null)
            {
                completionHandler(null);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Joins the existence-pair lookup to ExistsResultHandler, which decides the anchor from the
    /// two flags.
    /// </summary>
    [Serializable]
    internal sealed class ExistsResultBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Tuple<bool, bool>> computation;
        public FSharpFunc<Tuple<bool, bool>, FSharpAsync<Unit>> binder;

        internal ExistsResultBind(FSharpAsync<Tuple<bool, bool>> computation,
            FSharpFunc<Tuple<bool, bool>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed partial class ExistsCheckStarter : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public AlbeVexFileProviderEnumerator @this;
        public Action<NSData> completionHandler;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ExistsCheckStarter(AlbeVexFileProviderEnumerator @this, Action<NSData> completionHandler)
        {
            this.@this = @this;
            this.completionHandler = completionHandler;
        }

        /// <summary>
        /// Entry step of the chain; its Unit argument lets it serve as the body of a delayed async.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The client is fetched once and passed to the existence factory, the result handler
            // and through it the metadata factory, so every step reads the same model.
            var coreClient = FileProviderClass.CreateOrGetCoreClient();
            // The existence cache lookup starts as soon as Invoke runs. CachedExistenceFactory is
            // used only on a cache miss for this file name.
            var cacheEntryExists = FSharpAsync.AwaitTask(
                @this.cacheEntryExistsProvider.GetOrCreateAsync(
                    @this.fileName,
                    new Func<ICacheEntry, Task<Tuple<bool, bool>>>(new CachedExistenceFactory(@this, coreClient).Invoke)));
            var complete = new ExistsResultHandler(@this, completionHandler, coreClient);
            return AsyncPrimitives.MakeAsync<Unit>(new ExistsResultBind(cacheEntryExists, complete));
        }
    }

    [Serializable]
    internal sealed class FinishEnumeratingAction : FSharpFunc<Unit, Unit>
    {
        public global::FileProvider.INSFileProviderChangeObserver observer;

        internal FinishEnumeratingAction(global::FileProvider.INSFileProviderChangeObserver observer)
        {
            this.observer = observer;
        }

        /// <summary>
        /// Ends the observer's enumeration by passing a newly constructed NSError. The null return
        /// is how F# represents Unit.
        /// </summary>
        public override Unit Invoke(Unit unitVar)
        {
            observer.FinishEnumerating(new NSError());
            return null;
        }
    }

    /// <summary>
    /// Activation that completes at once with false. It holds no state, so one shared instance
    /// serves every call.
    /// </summary>
    [Serializable]
    internal sealed class FalseActivation : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        internal FalseActivation()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncActivation<bool>.Success(ctxt, false);
        }

        internal static readonly FalseActivation FalseInstance = new FalseActivation();
    }

    /// <summary>
    /// Delay body that yields an async of false. It stands in for the file query when a directory
    /// was already found.
    /// </summary>
    [Serializable]
    internal sealed class FalseAsyncFactory : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        internal FalseAsyncFactory()
        {
        }

        public override FSharpAsync<bool> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<bool>(FalseActivation.FalseInstance);
        }

        internal static readonly FalseAsyncFactory FalseAsyncInstance = new FalseAsyncFactory();
    }

    /// <summary>
    /// Completes the async with the pair it was built with.
    /// </summary>
    [Serializable]
    internal sealed class TupleResult : FSharpFunc<AsyncActivation<Tuple<bool, bool>>, AsyncReturn>
    {
        public Tuple<bool, bool> value;

        internal TupleResult(Tuple<bool, bool> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<bool, bool>> ctxt)
        {
            return AsyncActivation<Tuple<bool, bool>>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Binder run after the file query. For example, a directory result of false and a file result
    /// of true give (false, true), keeping the directory flag in Item1.
    /// </summary>
    [Serializable]
    internal sealed class DirectoryExistsPairing : FSharpFunc<bool, FSharpAsync<Tuple<bool, bool>>>
    {
        public bool dExists;

        internal DirectoryExistsPairing(bool dExists)
        {
            this.dExists = dExists;
        }

        public override FSharpAsync<Tuple<bool, bool>> Invoke(bool fExists)
        {
            var item = new Tuple<bool, bool>(dExists, fExists);
            return AsyncPrimitives.MakeAsync<Tuple<bool, bool>>(new TupleResult(item));
        }
    }

    /// <summary>
    /// Joins the file query to DirectoryExistsPairing in the caller's context.
    /// </summary>
    [Serializable]
    internal sealed class ExistsPairBind : FSharpFunc<AsyncActivation<Tuple<bool, bool>>, AsyncReturn>
    {
        public FSharpAsync<bool> computation;
        public FSharpFunc<bool, FSharpAsync<Tuple<bool, bool>>> binder;

        internal ExistsPairBind(FSharpAsync<bool> computation,
            FSharpFunc<bool, FSharpAsync<Tuple<bool, bool>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<bool, bool>> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed partial class DirectoryExistsCheck : FSharpFunc<bool, FSharpAsync<Tuple<bool, bool>>>
    {
        public AlbeVexFileProviderEnumerator @this;
        public ICoreClient<CoreModel, CoreMsg> coreClient;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal DirectoryExistsCheck(AlbeVexFileProviderEnumerator @this, ICoreClient<CoreModel, CoreMsg> coreClient)
        {
            this.@this = @this;
            this.coreClient = coreClient;
        }

        /// <summary>
        /// Queries the file only when no directory exists. For example, dExists true makes the file
        /// flag false without asking the VFS, which yields (true, false).
        /// </summary>
        public override FSharpAsync<Tuple<bool, bool>> Invoke(bool dExists)
        {
            FSharpAsync<bool> fileExists;
            if (dExists)
            {
                fileExists = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(FalseAsyncFactory.FalseAsyncInstance);
            }
            else
            {
                // The model's VFS is cast to IFileSystem, and its FileExists returns an async bool
                // for the same name.
                fileExists = ((WelsaRen.Dependencies.IFileSystem)coreClient.Model.VFS).FileExists(@this.fileName);
            }

            var pairWithDirectory = new DirectoryExistsPairing(dExists);
            return AsyncPrimitives.MakeAsync<Tuple<bool, bool>>(new ExistsPairBind(fileExists, pairWithDirectory));
        }
    }

    /// <summary>
    /// Runs a bool query and hands its result to a pairing binder, continuing in the caller's
    /// context.
    /// </summary>
    [Serializable]
    internal sealed class DirectoryPairBind : FSharpFunc<AsyncActivation<Tuple<bool, bool>>, AsyncReturn>
    {
        public FSharpAsync<bool> computation;
        public FSharpFunc<bool, FSharpAsync<Tuple<bool, bool>>> binder;

        internal DirectoryPairBind(FSharpAsync<bool> computation,
            FSharpFunc<bool, FSharpAsync<Tuple<bool, bool>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<bool, bool>> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Activation that completes at once with false, as a shared stateless instance.
    /// </summary>
    [Serializable]
    internal sealed class FalseOutcome : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        internal FalseOutcome()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncActivation<bool>.Success(ctxt, false);
        }

        internal static readonly FalseOutcome FalseOutcomeInstance = new FalseOutcome();
    }

    /// <summary>
    /// Delay body that yields an async of false. It stands in for the directory query when a file
    /// was already found.
    /// </summary>
    [Serializable]
    internal sealed class FalseOutcomeFactory : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        internal FalseOutcomeFactory()
        {
        }

        public override FSharpAsync<bool> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<bool>(FalseOutcome.FalseOutcomeInstance);
        }

        internal static readonly FalseOutcomeFactory FalseOutcomeAsyncInstance = new FalseOutcomeFactory();
    }

    /// <summary>
    /// Completes the async with its stored pair.
    /// </summary>
    [Serializable]
    internal sealed class TupleSuccess : FSharpFunc<AsyncActivation<Tuple<bool, bool>>, AsyncReturn>
    {
        public Tuple<bool, bool> value;

        internal TupleSuccess(Tuple<bool, bool> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<bool, bool>> ctxt)
        {
            return AsyncActivation<Tuple<bool, bool>>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Binder run after the directory query. It still places dExists in Item1, so both check orders
    /// give the same layout. For example, fExists false and a directory result of true give (true,
    /// false).
    /// </summary>
    [Serializable]
    internal sealed class FileExistsPairing : FSharpFunc<bool, FSharpAsync<Tuple<bool, bool>>>
    {
        public bool fExists;

        internal FileExistsPairing(bool fExists)
        {
            this.fExists = fExists;
        }

        public override FSharpAsync<Tuple<bool, bool>> Invoke(bool dExists)
        {
            var item = new Tuple<bool, bool>(dExists, fExists);
            return AsyncPrimitives.MakeAsync<Tuple<bool, bool>>(new TupleSuccess(item));
        }
    }

    /// <summary>
    /// Joins the directory query to FileExistsPairing in the caller's context.
    /// </summary>
    [Serializable]
    internal sealed class FileExistsBind : FSharpFunc<AsyncActivation<Tuple<bool, bool>>, AsyncReturn>
    {
        public FSharpAsync<bool> computation;
        public FSharpFunc<bool, FSharpAsync<Tuple<bool, bool>>> binder;

        internal FileExistsBind(FSharpAsync<bool> computation,
            FSharpFunc<bool, FSharpAsync<Tuple<bool, bool>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<bool, bool>> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed partial class FileExistsCheck : FSharpFunc<bool, FSharpAsync<Tuple<bool, bool>>>
    {
        public AlbeVexFileProviderEnumerator @this;
        public ICoreClient<CoreModel, CoreMsg> coreClient;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal FileExistsCheck(AlbeVexFileProviderEnumerator @this, ICoreClient<CoreModel, CoreMsg> coreClient)
        {
            this.@this = @this;
            this.coreClient = coreClient;
        }

        /// <summary>
        /// Mirror of DirectoryExistsCheck: the directory is queried only when no file exists. For
        /// example, fExists true yields (false, true) with no VFS call.
        /// </summary>
        public override FSharpAsync<Tuple<bool, bool>> Invoke(bool fExists)
        {
            FSharpAsync<bool> directoryExists;
            if (fExists)
            {
                directoryExists = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(FalseOutcomeFactory.FalseOutcomeAsyncInstance);
            }
            else
            {
                // Asks the VFS whether a directory exists at the file name, which returns an async
                // bool.
                directoryExists = ((WelsaRen.Dependencies.IFileSystem)coreClient.Model.VFS).DirectoryExists(@this.fileName);
            }

            var pairWithFile = new FileExistsPairing(fExists);
            return AsyncPrimitives.MakeAsync<Tuple<bool, bool>>(new FileExistsBind(directoryExists, pairWithFile));
        }
    }

    [Serializable]
    internal sealed partial class BindTupleContinuation : FSharpFunc<AsyncActivation<Tuple<bool, bool>>, AsyncReturn>
    {
        /// <summary>
        /// The bool query whose result is passed to binder to form an existence pair.
        /// </summary>
        public FSharpAsync<bool> computation;
        public FSharpFunc<bool, FSharpAsync<Tuple<bool, bool>>> binder;
    }
}
