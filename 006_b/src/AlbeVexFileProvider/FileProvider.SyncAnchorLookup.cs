/*
 * Answers two cacheable questions about the enumerator's fileName through the core client's VFS:
 * whether it exists as a directory and/or a file, and what its metadata is. Each answer is a chain
 * of async steps. A workflow object sets the cache entry's sliding expiration and issues the first
 * VFS lookup. It binds that result to a continuation, which either skips or runs the second lookup
 * and then packs both flags into a tuple. The Cached*Workflow types wrap these chains in a
 * try-with whose handler passes the cache entry and the exception to OnEntryFailure or
 * OnMetadataFailure. CachedExistenceFactory starts the existence chain as a Task for a given
 * ICacheEntry.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using static WelsaRen.Dependencies;
using static WelsaRen.CoreTypes;
using Shared;
using SoldeVia;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static WelsaRen.CoreData;
using static WelsaRen.CoreTypes.AdditionalTypes;
namespace AlbeVexFileProvider
{
    internal static partial class FileProvider
    {
        internal sealed partial class SyncAnchorDirectoryCheckContinuation : FSharpFunc<bool, FSharpAsync<Tuple<bool, bool>>>
        {
            /// <summary>
            /// Second step of the directory-first path, which receives whether the path is a
            /// directory. If it is, the file lookup is replaced by a delayed workflow from
            /// FalseAsyncFunc, so only one VFS query runs; otherwise FileExists is asked about the
            /// same fileName. Both flags then meet in ExistsPairFunc, which BindExistsFunc runs
            /// after the file check.
            /// </summary>
            public override FSharpAsync<Tuple<bool, bool>> Invoke(bool dExists)
            {
                FSharpAsync<bool> fileCheck;
                if (dExists)
                {
                    fileCheck = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(FalseAsyncFunc.Instance);
                }
                else
                {
                    fileCheck = coreClient.Model.VFS.FileExists(this.@this.fileName);
                }
                FSharpFunc<bool, FSharpAsync<Tuple<bool, bool>>> makePair = new ExistsPairFunc(dExists);
                return AsyncPrimitives.MakeAsync<Tuple<bool, bool>>(new BindExistsFunc(fileCheck, makePair));
            }
        }
        /// <summary>
        /// Runs computation and feeds its boolean to binder on the same activation context.
        /// ExistenceCheckWorkflow uses it to chain the DirectoryExists lookup to
        /// SyncAnchorDirectoryCheckContinuation.
        /// </summary>
        [Serializable]
        internal sealed class DirectoryCheckBind : FSharpFunc<AsyncActivation<Tuple<bool, bool>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<bool> computation;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<bool, FSharpAsync<Tuple<bool, bool>>> binder;
            [DebuggerNonUserCode]
            internal DirectoryCheckBind(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Tuple<bool, bool>>> binder)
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
        /// Async body that completes at once with false, without touching the VFS.
        /// </summary>
        [Serializable]
        internal sealed class FalseResultActivation : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
        {
            internal static readonly FalseResultActivation Instance = new FalseResultActivation();
            [DebuggerNonUserCode]
            internal FalseResultActivation()
            {
            }

            public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
            {
                return AsyncActivation<bool>.Success(ctxt, false);
            }
        }
        /// <summary>
        /// Deferred factory for the FalseResultActivation workflow. FileCheckContinuation uses it
        /// in place of DirectoryExists once the file is known to exist, so the file-first path
        /// never reports a path as both a file and a directory.
        /// </summary>
        [Serializable]
        internal sealed class DelayedFalseWorkflow : FSharpFunc<Unit, FSharpAsync<bool>>
        {
            internal static readonly DelayedFalseWorkflow Instance = new DelayedFalseWorkflow();
            [DebuggerNonUserCode]
            internal DelayedFalseWorkflow()
            {
            }

            public override FSharpAsync<bool> Invoke(Unit unitVar)
            {
                return AsyncPrimitives.MakeAsync<bool>(FalseResultActivation.Instance);
            }
        }
        /// <summary>
        /// Completes the activation with the stored existence tuple; ExistenceTupleContinuation
        /// creates one per result.
        /// </summary>
        [Serializable]
        internal sealed class ExistenceTupleSuccess : FSharpFunc<AsyncActivation<Tuple<bool, bool>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Tuple<bool, bool> value;
            [DebuggerNonUserCode]
            internal ExistenceTupleSuccess(Tuple<bool, bool> value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<Tuple<bool, bool>> ctxt)
            {
                return AsyncActivation<Tuple<bool, bool>>.Success(ctxt, value);
            }
        }
        /// <summary>
        /// Final step of the file-first path. fExists holds the file flag from the first lookup,
        /// and Invoke receives the directory flag. It builds the tuple in (directory, file) order,
        /// so "docs/readme.txt" found as a file yields (false, true).
        /// </summary>
        [Serializable]
        internal sealed class ExistenceTupleContinuation : FSharpFunc<bool, FSharpAsync<Tuple<bool, bool>>>
        {
            public bool fExists;
            [DebuggerNonUserCode]
            internal ExistenceTupleContinuation(bool fExists)
            {
                this.fExists = fExists;
            }

            public override FSharpAsync<Tuple<bool, bool>> Invoke(bool dExists)
            {
                Tuple<bool, bool> pair = new Tuple<bool, bool>(dExists, fExists);
                return AsyncPrimitives.MakeAsync<Tuple<bool, bool>>(new ExistenceTupleSuccess(pair));
            }
        }
        /// <summary>
        /// Same bind shape as DirectoryCheckBind. Here it runs the directory check, either the real
        /// one or the constant false, and passes its flag to ExistenceTupleContinuation.
        /// </summary>
        [Serializable]
        internal sealed class FileCheckBind : FSharpFunc<AsyncActivation<Tuple<bool, bool>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<bool> computation;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<bool, FSharpAsync<Tuple<bool, bool>>> binder;
            [DebuggerNonUserCode]
            internal FileCheckBind(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Tuple<bool, bool>>> binder)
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
        /// Second step of the file-first path; it keeps the enumerator and client so it can look up
        /// the same fileName again.
        /// </summary>
        [Serializable]
        internal sealed class FileCheckContinuation : FSharpFunc<bool, FSharpAsync<Tuple<bool, bool>>>
        {
            public AlbeVexFileProviderEnumerator @this;
            public ICoreClient<CoreModel, CoreMsg> coreClient;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal FileCheckContinuation(AlbeVexFileProviderEnumerator @this, ICoreClient<CoreModel, CoreMsg> coreClient)
            {
                this.@this = @this;
                this.coreClient = coreClient;
            }

            public override FSharpAsync<Tuple<bool, bool>> Invoke(bool fExists)
            {
                FSharpAsync<bool> directoryCheck;
                // A found file skips the directory query. Otherwise DirectoryExists decides, so a
                // folder whose last segment is dotted, such as "lib/v1.2", still ends as (true,
                // false) after the file lookup fails.
                if (fExists)
                {
                    directoryCheck = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(DelayedFalseWorkflow.Instance);
                }
                else {
                    directoryCheck = coreClient.Model.VFS.DirectoryExists(@this.fileName);
                }
                // The file flag is fixed here; the directory flag arrives only when FileCheckBind
                // finishes directoryCheck.
                FSharpFunc<bool, FSharpAsync<Tuple<bool, bool>>> makePair = new ExistenceTupleContinuation(fExists);
                return AsyncPrimitives.MakeAsync<Tuple<bool, bool>>(new FileCheckBind(directoryCheck, makePair));
            }
        }
        /// <summary>
        /// Bind used for the first step of the file-first path: the FileExists result flows into
        /// FileCheckContinuation.
        /// </summary>
        [Serializable]
        internal sealed class CombinedCheckBind : FSharpFunc<AsyncActivation<Tuple<bool, bool>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<bool> computation;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<bool, FSharpAsync<Tuple<bool, bool>>> binder;
            [DebuggerNonUserCode]
            internal CombinedCheckBind(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Tuple<bool, bool>>> binder)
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
        /// Existence check for one cache entry. It chooses which VFS lookup runs first from the
        /// shape of fileName and returns a workflow yielding the pair of existence flags.
        /// </summary>
        [Serializable]
        internal sealed class ExistenceCheckWorkflow : FSharpFunc<Unit, FSharpAsync<Tuple<bool, bool>>>
        {
            public AlbeVexFileProviderEnumerator @this;
            public ICoreClient<CoreModel, CoreMsg> coreClient;
            public ICacheEntry entry;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ExistenceCheckWorkflow(AlbeVexFileProviderEnumerator @this, ICoreClient<CoreModel, CoreMsg> coreClient, ICacheEntry entry)
            {
                this.@this = @this;
                this.coreClient = coreClient;
                this.entry = entry;
            }

            public override FSharpAsync<Tuple<bool, bool>> Invoke(Unit unitVar)
            {
                // The cached answer stays while it is read again within 15 seconds of its last
                // access. This is set each time the delayed workflow starts, that is, whenever the
                // entry is being filled.
                entry.SlidingExpiration = TimeSpan.FromSeconds(15);
                bool looksLikeFile = false;
                string[] array;
                // Paths that end in '/', are empty or are exactly "/" keep looksLikeFile false and
                // go directory-first. Any other path has a last character other than '/', so
                // splitting with RemoveEmptyEntries yields at least one segment. For example,
                // "docs/readme.txt" gives ["docs", "readme.txt"]; "docs/images" gives ["docs",
                // "images"].
                if (!this.@this.fileName.EndsWith('/') && !string.Equals(this.@this.fileName, "") && !string.Equals(this.@this.fileName, "/"))
                {
                    array = this.@this.fileName.Split('/', StringSplitOptions.RemoveEmptyEntries);
                    if (array == null)
                    {
                        throw new ArgumentNullException("array");
                    }
                    if (array.Length == 0)
                    {
                        throw new ArgumentException(LanguagePrimitives.ErrorStrings.InputArrayEmptyString, "array");
                    }
                    // Only the final segment is inspected, so a dot in a parent folder, as in
                    // "v1.2/notes", does not make the path look like a file. "readme.txt" contains
                    // '.' and goes file-first, while "images" goes directory-first.
                    looksLikeFile = array[array.Length - 1].Contains('.');
                }
                FSharpAsync<bool> firstCheck;
                FSharpFunc<bool, FSharpAsync<Tuple<bool, bool>>> continuation;
                // Directory-first path: the file lookup runs only if
                // SyncAnchorDirectoryCheckContinuation sees no directory.
                if (!looksLikeFile)
                {
                    firstCheck = coreClient.Model.VFS.DirectoryExists(this.@this.fileName);
                    continuation = new SyncAnchorDirectoryCheckContinuation(this.@this, coreClient);
                    return AsyncPrimitives.MakeAsync<Tuple<bool, bool>>(new DirectoryCheckBind(firstCheck, continuation));
                }
                // File-first path; the directory lookup runs only if FileExists returns false.
                firstCheck = coreClient.Model.VFS.FileExists(this.@this.fileName);
                continuation = new FileCheckContinuation(this.@this, coreClient);
                return AsyncPrimitives.MakeAsync<Tuple<bool, bool>>(new CombinedCheckBind(firstCheck, continuation));
            }
        }
        /// <summary>
        /// Completes the activation with a fixed existence tuple, in the same way as
        /// ExistenceTupleSuccess.
        /// </summary>
        [Serializable]
        internal sealed class ExistenceTupleResult : FSharpFunc<AsyncActivation<Tuple<bool, bool>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Tuple<bool, bool> value;
            [DebuggerNonUserCode]
            internal ExistenceTupleResult(Tuple<bool, bool> value) {
                this.value = value;
            }
            public override AsyncReturn Invoke(AsyncActivation<Tuple<bool, bool>> ctxt)
            {
                return AsyncActivation<Tuple<bool, bool>>.Success(ctxt, value);
            }
        }
        /// <summary>
        /// Turns every exception from the existence chain into Some of the workflow that
        /// OnEntryFailure builds for this cache entry. The try-with therefore treats the failure as
        /// handled, and the result comes from that workflow.
        /// </summary>
        [Serializable]
        internal sealed class ExistenceCacheErrorHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Tuple<bool, bool>>>>
        {
            public ICacheEntry entry;
            [DebuggerNonUserCode]
            internal ExistenceCacheErrorHandler(ICacheEntry entry)
            {
                this.entry = entry;
            }

            public override FSharpOption<FSharpAsync<Tuple<bool, bool>>> Invoke(Exception exn)
            {
                return FSharpOption<FSharpAsync<Tuple<bool, bool>>>.Some(FileProvider.OnEntryFailure(entry, exn));
            }
        }
        /// <summary>
        /// Runs computation under AsyncPrimitives.TryWith, so failures reach
        /// ExistenceCacheErrorHandler with the same cache entry the check was filling.
        /// </summary>
        [Serializable]
        internal sealed class ExistenceTryWith : FSharpFunc<AsyncActivation<Tuple<bool, bool>>, AsyncReturn>
        {
            public ICacheEntry entry;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Tuple<bool, bool>> computation;
            [DebuggerNonUserCode]
            internal ExistenceTryWith(ICacheEntry entry, FSharpAsync<Tuple<bool, bool>> computation)
            {
                this.entry = entry;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Tuple<bool, bool>> ctxt)
            {
                return AsyncPrimitives.TryWith(ctxt, computation, new ExistenceCacheErrorHandler(entry));
            }
        }
        /// <summary>
        /// Outermost existence workflow. ExistenceCheckWorkflow is delayed before it enters the
        /// try-with. As a result, the expiration assignment, the path split with its argument
        /// checks and the first VFS call all run inside the protected region, and exceptions they
        /// throw synchronously are handled too.
        /// </summary>
        [Serializable]
        internal sealed class CachedExistenceWorkflow : FSharpFunc<Unit, FSharpAsync<Tuple<bool, bool>>>
        {
            public AlbeVexFileProviderEnumerator @this;
            public ICoreClient<CoreModel, CoreMsg> coreClient;
            public ICacheEntry entry;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CachedExistenceWorkflow(AlbeVexFileProviderEnumerator @this, ICoreClient<CoreModel, CoreMsg> coreClient, ICacheEntry entry)
            {
                this.@this = @this;
                this.coreClient = coreClient;
                this.entry = entry;
            }

            public override FSharpAsync<Tuple<bool, bool>> Invoke(Unit unitVar)
            {
                FSharpAsync<Tuple<bool, bool>> value = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Tuple<bool, bool>>(new ExistenceCheckWorkflow(this.@this, coreClient, entry));
                return AsyncPrimitives.MakeAsync<Tuple<bool, bool>>(new ExistenceTryWith(entry, value));
            }
        }
        /// <summary>
        /// Entry point for the existence cache. It holds the enumerator and client and, for each
        /// ICacheEntry passed to Invoke, returns a Task of the existence flags.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class CachedExistenceFactory
        {
            public AlbeVexFileProviderEnumerator @this;
            public ICoreClient<CoreModel, CoreMsg> coreClient;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CachedExistenceFactory(AlbeVexFileProviderEnumerator @this, ICoreClient<CoreModel, CoreMsg> coreClient)
            {
                this.@this = @this;
                this.coreClient = coreClient;
            }

            internal Task<Tuple<bool, bool>> Invoke(ICacheEntry entry)
            {
                FSharpAsync<Tuple<bool, bool>> a = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Tuple<bool, bool>>(new CachedExistenceWorkflow(this.@this, coreClient, entry));
                // StartImmediateAsTask begins the workflow on the calling thread and returns when
                // it first yields or completes. The null argument supplies no token option, so the
                // default cancellation token applies.
                return FSharpAsync.StartImmediateAsTask(a, null);
            }
        }
        /// <summary>
        /// Completes with the metadata value it was built with.
        /// </summary>
        [Serializable]
        internal sealed class MetadataResultActivation : FSharpFunc<AsyncActivation<FileMetaData>, AsyncReturn>
        {
            public FileMetaData fInfo;
            [DebuggerNonUserCode]
            internal MetadataResultActivation(FileMetaData fInfo)
            {
                this.fInfo = fInfo;
            }
            public override AsyncReturn Invoke(AsyncActivation<FileMetaData> ctxt)
            {
                return AsyncActivation<FileMetaData>.Success(ctxt, fInfo);
            }
        }
        /// <summary>
        /// Identity continuation that returns a workflow yielding the fetched FileMetaData
        /// unchanged.
        /// </summary>
        [Serializable]
        internal sealed class MetadataAsyncReturn : FSharpFunc<FileMetaData, FSharpAsync<FileMetaData>>
        {
            internal static readonly MetadataAsyncReturn Instance = new MetadataAsyncReturn();
            [DebuggerNonUserCode]
            internal MetadataAsyncReturn()
            {
            }

            public override FSharpAsync<FileMetaData> Invoke(FileMetaData fInfo)
            {
                return AsyncPrimitives.MakeAsync<FileMetaData>(new MetadataResultActivation(fInfo));
            }
        }
        /// <summary>
        /// Runs the GetFileMetadata workflow and passes its value to MetadataAsyncReturn.
        /// </summary>
        [Serializable]
        internal sealed class MetadataBind : FSharpFunc<AsyncActivation<FileMetaData>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<FileMetaData> computation;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<FileMetaData, FSharpAsync<FileMetaData>> binder;
            [DebuggerNonUserCode]
            internal MetadataBind(FSharpAsync<FileMetaData> computation, FSharpFunc<FileMetaData, FSharpAsync<FileMetaData>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }

            public override AsyncReturn Invoke(AsyncActivation<FileMetaData> ctxt)
            {
                return AsyncPrimitives.Bind(ctxt, computation, binder);
            }
        }
        /// <summary>
        /// Metadata lookup for one cache entry, keyed on the enumerator's fileName.
        /// </summary>
        [Serializable]
        internal sealed class MetadataWorkflow : FSharpFunc<Unit, FSharpAsync<FileMetaData>>
        {
            public AlbeVexFileProviderEnumerator @this;
            public ICoreClient<CoreModel, CoreMsg> coreClient;
            public ICacheEntry entry;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal MetadataWorkflow(AlbeVexFileProviderEnumerator @this, ICoreClient<CoreModel, CoreMsg> coreClient, ICacheEntry entry)
            {
                this.@this = @this;
                this.coreClient = coreClient;
                this.entry = entry;
            }

            public override FSharpAsync<FileMetaData> Invoke(Unit unitVar)
            {
                // Metadata uses a 10-second sliding expiration, shorter than the 15 seconds used
                // for existence flags, so an idle metadata entry expires sooner.
                entry.SlidingExpiration = TimeSpan.FromSeconds(10);
                FSharpAsync<FileMetaData> fetchMetadata = coreClient.Model.VFS.GetFileMetadata(this.@this.fileName);
                FSharpFunc<FileMetaData, FSharpAsync<FileMetaData>> passThrough = MetadataAsyncReturn.Instance;
                return AsyncPrimitives.MakeAsync<FileMetaData>(new MetadataBind(fetchMetadata, passThrough));
            }
        }
        /// <summary>
        /// Completes with a stored FileMetaData value, like MetadataResultActivation.
        /// </summary>
        [Serializable]
        internal sealed class MetadataSuccessActivation : FSharpFunc<AsyncActivation<FileMetaData>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FileMetaData value;
            [DebuggerNonUserCode]
            internal MetadataSuccessActivation(FileMetaData value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<FileMetaData> ctxt)
            {
                return AsyncActivation<FileMetaData>.Success(ctxt, value);
            }
        }
        /// <summary>
        /// Every exception from the metadata chain is answered with the workflow from
        /// OnMetadataFailure for this entry, so the failure counts as handled.
        /// </summary>
        [Serializable]
        internal sealed class MetadataErrorHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<FileMetaData>>>
        {
            public ICacheEntry entry;
            [DebuggerNonUserCode]
            internal MetadataErrorHandler(ICacheEntry entry)
            {
                this.entry = entry;
            }
            public override FSharpOption<FSharpAsync<FileMetaData>> Invoke(Exception exn)
            {
                return FSharpOption<FSharpAsync<FileMetaData>>.Some(FileProvider.OnMetadataFailure(entry, exn));
            }
        }
        /// <summary>
        /// Runs the metadata computation under TryWith, with MetadataErrorHandler bound to the same
        /// cache entry.
        /// </summary>
        [Serializable]
        internal sealed class MetadataTryWith : FSharpFunc<AsyncActivation<FileMetaData>, AsyncReturn>
        {
            public ICacheEntry entry;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<FileMetaData> computation;
            [DebuggerNonUserCode]
            internal MetadataTryWith(ICacheEntry entry, FSharpAsync<FileMetaData> computation)
            {
                this.entry = entry;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<FileMetaData> ctxt)
            {
                return AsyncPrimitives.TryWith(ctxt, computation, new MetadataErrorHandler(entry));
            }
        }
        /// <summary>
        /// Outermost metadata workflow. As with CachedExistenceWorkflow, the inner MetadataWorkflow
        /// is delayed, so the expiration setting and the GetFileMetadata call happen inside the
        /// try-with.
        /// </summary>
        [Serializable]
        internal sealed class CachedMetadataWorkflow : FSharpFunc<Unit, FSharpAsync<FileMetaData>>
        {
            public AlbeVexFileProviderEnumerator @this;
            public ICoreClient<CoreModel, CoreMsg> coreClient;
            public ICacheEntry entry;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CachedMetadataWorkflow(AlbeVexFileProviderEnumerator @this, ICoreClient<CoreModel, CoreMsg> coreClient, ICacheEntry entry)
            {
                this.@this = @this;
                this.coreClient = coreClient;
                this.entry = entry;
            }

            public override FSharpAsync<FileMetaData> Invoke(Unit unitVar)
            {
                FSharpAsync<FileMetaData> value = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FileMetaData>(new MetadataWorkflow(this.@this, coreClient, entry));
                return AsyncPrimitives.MakeAsync<FileMetaData>(new MetadataTryWith(entry, value));
            }
        }
    }

}
