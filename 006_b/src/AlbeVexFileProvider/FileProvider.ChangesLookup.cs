/*
 * Builds the F# async pipelines behind two cache-entry loaders for the enumerator's path, and the
 * step that ends a change enumeration. The existence loader picks a file or directory query on the
 * virtual file system and yields a pair of booleans. The metadata loader fetches file metadata.
 * Each loader sets a sliding expiration on its cache entry, runs its work inside a try-with whose
 * handler hands any exception to a retry helper, and starts the result as a Task.
 * FinishChangesContinuation compares the metadata's modification ticks with stored ticks and
 * reports the outcome to the change observer.
 */
namespace AlbeVexFileProvider {
    using System;
    using System.Diagnostics;
    using System.Threading.Tasks;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Control;
    using Microsoft.FSharp.Collections;
    
    internal static partial class FileProvider {
        internal sealed partial class BindTupleContinuation : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Tuple<bool, bool>>, Microsoft.FSharp.Control.AsyncReturn> {
            
            /// <summary>
            /// Keeps the boolean existence query and the binder that turns its answer into the
            /// final pair, so the two run in order when the async is activated.
            /// </summary>
            [DebuggerNonUserCode()]
            internal BindTupleContinuation(Microsoft.FSharp.Control.FSharpAsync<bool> computation, Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Control.FSharpAsync<Tuple<bool, bool>>> binder) {
                this.computation = computation;
                this.binder = binder;
            }

            /// <summary>
            /// Bind runs the query, passes its boolean to the binder, and continues the activation
            /// with the binder's result. An exception from either one travels through the
            /// activation to the try-with set up by TryExistenceCheck.
            /// </summary>
            public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Tuple<bool, bool>> ctxt) {
                return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Tuple<bool, bool>, bool>(ctxt, this.computation, this.binder);
            }
        }
        
        /// <summary>
        /// Body of the existence check, run when the delayed computation starts. It captures the
        /// enumerator whose fileName is checked, the core client whose model supplies the virtual
        /// file system, and the cache entry being filled.
        /// </summary>
        [Serializable()]
        internal sealed class ResolveExistenceCheck : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Tuple<bool, bool>>> {
            public SoldeVia.AlbeVexFileProviderEnumerator @this;
            public WelsaRen.CoreTypes.ICoreClient<WelsaRen.CoreTypes.CoreModel, WelsaRen.CoreTypes.CoreMsg> coreClient;
            public Microsoft.Extensions.Caching.Memory.ICacheEntry entry;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ResolveExistenceCheck(SoldeVia.AlbeVexFileProviderEnumerator @this, WelsaRen.CoreTypes.ICoreClient<WelsaRen.CoreTypes.CoreModel, WelsaRen.CoreTypes.CoreMsg> coreClient, Microsoft.Extensions.Caching.Memory.ICacheEntry entry)
            {
                this.@this = @this;
                this.coreClient = coreClient;
                this.entry = entry;
            }
            
            public override Microsoft.FSharp.Control.FSharpAsync<Tuple<bool, bool>> Invoke(Microsoft.FSharp.Core.Unit unitVar) {
                // Set inside the body, so the lifetime is applied each time the loader actually
                // runs. With a sliding expiration, an entry not read for 15 seconds is evicted and
                // the next lookup runs the check again.
                this.entry.SlidingExpiration = TimeSpan.FromSeconds(15D);
                bool isFile = false;
                // A path is taken as a file only if its last segment contains a dot.
                // "docs/report.pdf" splits into ["docs", "report.pdf"] and counts as a file.
                // "docs/archive", "docs/", "" and "/" all stay as directories. A directory named
                // like "v1.2" would also be classified as a file by this rule.
                if (!this.@this.fileName.EndsWith('/') && !string.Equals(this.@this.fileName, "") && !string.Equals(this.@this.fileName, "/")) {
                    // RemoveEmptyEntries drops the empty pieces produced by doubled or leading
                    // slashes, so "/a//b.txt" gives ["a", "b.txt"]. The guard above keeps the
                    // array non-empty: the string is non-empty and does not end in '/', so its
                    // last segment has at least one character. That means ArrayModule.Last cannot
                    // fail here.
                    string[] source = this.@this.fileName.Split('/', StringSplitOptions.RemoveEmptyEntries);
                    isFile = ArrayModule.Last<string>(source).Contains('.');
                }

                // Directory branch: the DirectoryExists result is handed to DirectoryExistsCheck,
                // and DirectoryPairBind chains the two so this method returns an unstarted async
                // rather than a finished answer.
                if (!isFile) {
                    Microsoft.FSharp.Control.FSharpAsync<bool> computation = ((WelsaRen.Dependencies.IFileSystem)this.coreClient.Model.VFS).DirectoryExists(this.@this.fileName);
                    Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Control.FSharpAsync<Tuple<bool, bool>>> binder = new FileProvider.DirectoryExistsCheck(this.@this, this.coreClient);
                    return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Tuple<bool, bool>>(new FileProvider.DirectoryPairBind(computation, binder));
                }

                {
                    // File branch: same shape as the directory branch, using FileExists with
                    // FileExistsCheck joined by BindTupleContinuation. Only one of the two
                    // branches runs per call.
                    Microsoft.FSharp.Control.FSharpAsync<bool> computation = ((WelsaRen.Dependencies.IFileSystem)this.coreClient.Model.VFS).FileExists(this.@this.fileName);
                    Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Control.FSharpAsync<Tuple<bool, bool>>> binder = new FileProvider.FileExistsCheck(this.@this, this.coreClient);
                    return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Tuple<bool, bool>>(new FileProvider.BindTupleContinuation(computation, binder));
                }
            }
        }
        
        /// <summary>
        /// Completes an existence activation straight away with a pair fixed at construction. No
        /// file system call is involved.
        /// </summary>
        [Serializable()]
        internal sealed class SucceedWithExistence : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Tuple<bool, bool>>, Microsoft.FSharp.Control.AsyncReturn> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Tuple<bool, bool> value;
            
            [DebuggerNonUserCode()]
            internal SucceedWithExistence(Tuple<bool, bool> value) {
                this.value = value;
            }

            public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Tuple<bool, bool>> ctxt) {
                return Microsoft.FSharp.Control.AsyncActivation<Tuple<bool, bool>>.Success(ctxt, this.value);
            }
        }
        
        /// <summary>
        /// Error handler for the existence check. It always returns Some, so every exception is
        /// treated as handled. The async that replaces the failed result comes from
        /// OnEntryFailureRetry, which receives the same cache entry and the exception.
        /// </summary>
        [Serializable()]
        internal sealed class ExistenceErrorHandler : Microsoft.FSharp.Core.FSharpFunc<Exception, FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Tuple<bool, bool>>>> {
            public Microsoft.Extensions.Caching.Memory.ICacheEntry entry;
            
            [DebuggerNonUserCode()]
            internal ExistenceErrorHandler(Microsoft.Extensions.Caching.Memory.ICacheEntry entry) {
                this.entry = entry;
            }

            public override FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Tuple<bool, bool>>> Invoke(Exception exn) {
                return FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Tuple<bool, bool>>>.Some(FileProvider.OnEntryFailureRetry(this.entry, exn));
            }
        }
        
        /// <summary>
        /// Pairs the existence computation with its cache entry so that, once activated, the
        /// computation runs under TryWith with an ExistenceErrorHandler bound to that entry.
        /// </summary>
        [Serializable()]
        internal sealed class TryExistenceCheck : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Tuple<bool, bool>>, Microsoft.FSharp.Control.AsyncReturn> {
            public Microsoft.Extensions.Caching.Memory.ICacheEntry entry;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Control.FSharpAsync<Tuple<bool, bool>> computation;
            
            [DebuggerNonUserCode()]
            internal TryExistenceCheck(Microsoft.Extensions.Caching.Memory.ICacheEntry entry, Microsoft.FSharp.Control.FSharpAsync<Tuple<bool, bool>> computation) {
                this.entry = entry;
                this.computation = computation;
            }

            /// <summary>
            /// TryWith runs the computation in the given activation. If it throws, the handler's
            /// Some value is run in its place and its result continues the activation.
            /// </summary>
            public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Tuple<bool, bool>> ctxt) {
                return Microsoft.FSharp.Control.AsyncPrimitives.TryWith<Tuple<bool, bool>>(ctxt, this.computation, new FileProvider.ExistenceErrorHandler(this.entry));
            }
        }
        
        /// <summary>
        /// Outer delayed step of the existence loader. The inner Delay around ResolveExistenceCheck
        /// makes the body (the expiration assignment, path splitting and the DirectoryExists or
        /// FileExists calls) run inside the TryWith. An exception thrown synchronously by any of
        /// those steps is then caught by ExistenceErrorHandler instead of escaping the loader.
        /// </summary>
        [Serializable()]
        internal sealed class DelayedExistenceCheck : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Tuple<bool, bool>>> {
            public SoldeVia.AlbeVexFileProviderEnumerator @this;
            public WelsaRen.CoreTypes.ICoreClient<WelsaRen.CoreTypes.CoreModel, WelsaRen.CoreTypes.CoreMsg> coreClient;
            public Microsoft.Extensions.Caching.Memory.ICacheEntry entry;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal DelayedExistenceCheck(SoldeVia.AlbeVexFileProviderEnumerator @this, WelsaRen.CoreTypes.ICoreClient<WelsaRen.CoreTypes.CoreModel, WelsaRen.CoreTypes.CoreMsg> coreClient, Microsoft.Extensions.Caching.Memory.ICacheEntry entry)
            {
                this.@this = @this;
                this.coreClient = coreClient;
                this.entry = entry;
            }
            
            public override Microsoft.FSharp.Control.FSharpAsync<Tuple<bool, bool>> Invoke(Microsoft.FSharp.Core.Unit unitVar) {
                Microsoft.FSharp.Control.FSharpAsync<Tuple<bool, bool>> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Tuple<bool, bool>>(new FileProvider.ResolveExistenceCheck(this.@this, this.coreClient, this.entry));
                return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Tuple<bool, bool>>(new FileProvider.TryExistenceCheck(this.entry, computation));
            }
        }
        
        /// <summary>
        /// Existence loader with the shape of a cache factory: given an ICacheEntry it returns a
        /// Task of the boolean pair. It keeps the enumerator and core client so each call can build
        /// a fresh pipeline for the entry it is given.
        /// </summary>
        [Serializable()]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class CacheEntryExistsLoader {
            public SoldeVia.AlbeVexFileProviderEnumerator @this;
            public WelsaRen.CoreTypes.ICoreClient<WelsaRen.CoreTypes.CoreModel, WelsaRen.CoreTypes.CoreMsg> coreClient;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CacheEntryExistsLoader(SoldeVia.AlbeVexFileProviderEnumerator @this, WelsaRen.CoreTypes.ICoreClient<WelsaRen.CoreTypes.CoreModel, WelsaRen.CoreTypes.CoreMsg> coreClient)
            {
                this.@this = @this;
                this.coreClient = coreClient;
            }
            
            /// <summary>
            /// Each call builds a new computation for its own entry. Nothing is shared between
            /// calls apart from the captured enumerator and core client.
            /// </summary>
            internal Task<Tuple<bool, bool>> Invoke(Microsoft.Extensions.Caching.Memory.ICacheEntry entry) {
                Microsoft.FSharp.Control.FSharpAsync<Tuple<bool, bool>> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Tuple<bool, bool>>(new FileProvider.DelayedExistenceCheck(this.@this, this.coreClient, entry));
                // Passing null as the optional cancellation token means no token is given, so the
                // default token applies. StartImmediateAsTask begins on the calling thread, so the
                // sliding expiration is set before the first asynchronous wait.
                return FSharpAsync.StartImmediateAsTask<Tuple<bool, bool>>(computation, null);
            }
        }
        
        /// <summary>
        /// Wraps a one-string function and forwards each call to it unchanged, returning its Unit
        /// result.
        /// </summary>
        [Serializable()]
        internal sealed class PrintLineClosure : Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> Inner;
            
            [DebuggerNonUserCode()]
            internal PrintLineClosure(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> inner) {
                this.Inner = inner;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(string value) {
                return this.Inner.Invoke(value);
            }
        }
        
        /// <summary>
        /// Curried two-string function wrapper. Applying the first string yields the inner
        /// function, which is wrapped in a PrintLineClosure so the second string is forwarded to
        /// it.
        /// </summary>
        [Serializable()]
        internal sealed class PrintLineCurriedClosure : Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>> Curried;
            
            [DebuggerNonUserCode()]
            internal PrintLineCurriedClosure(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>> curried) {
                this.Curried = curried;
            }

            public override Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> Invoke(string value) {
                // The first argument is applied at once, so any work the curried function does on
                // its first argument happens here, not when the second string arrives.
                Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> rest = this.Curried.Invoke(value);
                return new FileProvider.PrintLineClosure(rest);
            }
        }
        
        /// <summary>
        /// Completes a metadata activation straight away with the captured metadata value, which
        /// may be null.
        /// </summary>
        [Serializable()]
        internal sealed class SucceedWithMetadata : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Shared.FileMetaData>, Microsoft.FSharp.Control.AsyncReturn> {
            public Shared.FileMetaData fInfo;
            
            [DebuggerNonUserCode()]
            internal SucceedWithMetadata(Shared.FileMetaData fInfo) {
                this.fInfo = fInfo;
            }

            public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Shared.FileMetaData> ctxt) {
                return Microsoft.FSharp.Control.AsyncActivation<Shared.FileMetaData>.Success(ctxt, this.fInfo);
            }
        }
        
        /// <summary>
        /// Binder that returns the fetched metadata unchanged as a completed async. Binding through
        /// it keeps the same Bind-then-continue structure that the existence path uses.
        /// </summary>
        [Serializable()]
        internal sealed class MetadataPassthrough : Microsoft.FSharp.Core.FSharpFunc<Shared.FileMetaData, Microsoft.FSharp.Control.FSharpAsync<Shared.FileMetaData>> {
            
            [DebuggerNonUserCode()]
            internal MetadataPassthrough() {
            }

            public override Microsoft.FSharp.Control.FSharpAsync<Shared.FileMetaData> Invoke(Shared.FileMetaData fInfo) {
                return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Shared.FileMetaData>(new FileProvider.SucceedWithMetadata(fInfo));
            }
            
            /// <summary>
            /// The binder keeps no state, so this one shared instance serves every metadata fetch.
            /// </summary>
            internal static readonly MetadataPassthrough Passthrough = new MetadataPassthrough();
        }
        
        /// <summary>
        /// Keeps the GetFileMetadata computation and its binder until activation, then chains them
        /// with Bind.
        /// </summary>
        [Serializable()]
        internal sealed class BindMetadataContinuation : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Shared.FileMetaData>, Microsoft.FSharp.Control.AsyncReturn> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Control.FSharpAsync<Shared.FileMetaData> computation;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<Shared.FileMetaData, Microsoft.FSharp.Control.FSharpAsync<Shared.FileMetaData>> binder;
            
            [DebuggerNonUserCode()]
            internal BindMetadataContinuation(Microsoft.FSharp.Control.FSharpAsync<Shared.FileMetaData> computation, Microsoft.FSharp.Core.FSharpFunc<Shared.FileMetaData, Microsoft.FSharp.Control.FSharpAsync<Shared.FileMetaData>> binder) {
                this.computation = computation;
                this.binder = binder;
            }

            public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Shared.FileMetaData> ctxt) {
                // The computation's metadata goes to the binder, and the binder's async decides
                // what continues the activation; with Passthrough that is the same value.
                return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Shared.FileMetaData, Shared.FileMetaData>(ctxt, this.computation, this.binder);
            }
        }
        
        /// <summary>
        /// Body of the metadata fetch, run when the delayed computation starts. It captures the
        /// enumerator for its fileName, the core client for the virtual file system, and the cache
        /// entry to configure.
        /// </summary>
        [Serializable()]
        internal sealed class MetadataFetch : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Shared.FileMetaData>> {
            public SoldeVia.AlbeVexFileProviderEnumerator @this;
            public WelsaRen.CoreTypes.ICoreClient<WelsaRen.CoreTypes.CoreModel, WelsaRen.CoreTypes.CoreMsg> coreClient;
            public Microsoft.Extensions.Caching.Memory.ICacheEntry entry;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal MetadataFetch(SoldeVia.AlbeVexFileProviderEnumerator @this, WelsaRen.CoreTypes.ICoreClient<WelsaRen.CoreTypes.CoreModel, WelsaRen.CoreTypes.CoreMsg> coreClient, Microsoft.Extensions.Caching.Memory.ICacheEntry entry)
            {
                this.@this = @this;
                this.coreClient = coreClient;
                this.entry = entry;
            }
            
            public override Microsoft.FSharp.Control.FSharpAsync<Shared.FileMetaData> Invoke(Microsoft.FSharp.Core.Unit unitVar) {
                // Metadata entries use a shorter 10-second sliding window than the 15 seconds used
                // for existence entries, so they are refreshed more often while being read.
                this.entry.SlidingExpiration = TimeSpan.FromSeconds(10D);
                // The result is passed on unchanged even when null. FinishChangesContinuation
                // later treats a null value as a missing item.
                Microsoft.FSharp.Control.FSharpAsync<Shared.FileMetaData> computation = ((WelsaRen.Dependencies.IFileSystem)this.coreClient.Model.VFS).GetFileMetadata(this.@this.fileName);
                Microsoft.FSharp.Core.FSharpFunc<Shared.FileMetaData, Microsoft.FSharp.Control.FSharpAsync<Shared.FileMetaData>> binder = FileProvider.MetadataPassthrough.Passthrough;
                return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Shared.FileMetaData>(new FileProvider.BindMetadataContinuation(computation, binder));
            }
        }
        
        /// <summary>
        /// Completes a metadata activation with a value fixed at construction.
        /// </summary>
        [Serializable()]
        internal sealed class MetadataResult : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Shared.FileMetaData>, Microsoft.FSharp.Control.AsyncReturn> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Shared.FileMetaData value;
            
            [DebuggerNonUserCode()]
            internal MetadataResult(Shared.FileMetaData value) {
                this.value = value;
            }

            public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Shared.FileMetaData> ctxt) {
                return Microsoft.FSharp.Control.AsyncActivation<Shared.FileMetaData>.Success(ctxt, this.value);
            }
        }
        
        /// <summary>
        /// Error handler for the metadata fetch. It always returns Some, so every exception is
        /// replaced by the async from OnMetadataFailureRetry, which receives the cache entry and
        /// the exception.
        /// </summary>
        [Serializable()]
        internal sealed class ChangesMetadataErrorHandler : Microsoft.FSharp.Core.FSharpFunc<Exception, FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Shared.FileMetaData>>> {
            public Microsoft.Extensions.Caching.Memory.ICacheEntry entry;
            
            [DebuggerNonUserCode()]
            internal ChangesMetadataErrorHandler(Microsoft.Extensions.Caching.Memory.ICacheEntry entry) {
                this.entry = entry;
            }

            public override FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Shared.FileMetaData>> Invoke(Exception exn) {
                return FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Shared.FileMetaData>>.Some(FileProvider.OnMetadataFailureRetry(this.entry, exn));
            }
        }
        
        [Serializable()]
        internal sealed class TryMetadataFetch : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Shared.FileMetaData>, Microsoft.FSharp.Control.AsyncReturn> {
            public Microsoft.Extensions.Caching.Memory.ICacheEntry entry;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Control.FSharpAsync<Shared.FileMetaData> computation;
            
            [DebuggerNonUserCode()]
            internal TryMetadataFetch(Microsoft.Extensions.Caching.Memory.ICacheEntry entry, Microsoft.FSharp.Control.FSharpAsync<Shared.FileMetaData> computation) {
                this.entry = entry;
                this.computation = computation;
            }

            public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Shared.FileMetaData> ctxt) {
                // The metadata computation runs under TryWith with ChangesMetadataErrorHandler
                // holding the same entry that received the 10-second lifetime.
                return Microsoft.FSharp.Control.AsyncPrimitives.TryWith<Shared.FileMetaData>(ctxt, this.computation, new FileProvider.ChangesMetadataErrorHandler(this.entry));
            }
        }
        
        /// <summary>
        /// Outer delayed step of the metadata loader. Wrapping MetadataFetch in Delay keeps the
        /// expiration assignment and the GetFileMetadata call inside the TryWith, so a synchronous
        /// throw from them reaches ChangesMetadataErrorHandler.
        /// </summary>
        [Serializable()]
        internal sealed class DelayedMetadataFetch : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Shared.FileMetaData>> {
            public SoldeVia.AlbeVexFileProviderEnumerator @this;
            public WelsaRen.CoreTypes.ICoreClient<WelsaRen.CoreTypes.CoreModel, WelsaRen.CoreTypes.CoreMsg> coreClient;
            public Microsoft.Extensions.Caching.Memory.ICacheEntry entry;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal DelayedMetadataFetch(SoldeVia.AlbeVexFileProviderEnumerator @this, WelsaRen.CoreTypes.ICoreClient<WelsaRen.CoreTypes.CoreModel, WelsaRen.CoreTypes.CoreMsg> coreClient, Microsoft.Extensions.Caching.Memory.ICacheEntry entry)
            {
                this.@this = @this;
                this.coreClient = coreClient;
                this.entry = entry;
            }
            
            public override Microsoft.FSharp.Control.FSharpAsync<Shared.FileMetaData> Invoke(Microsoft.FSharp.Core.Unit unitVar) {
                Microsoft.FSharp.Control.FSharpAsync<Shared.FileMetaData> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Shared.FileMetaData>(new FileProvider.MetadataFetch(this.@this, this.coreClient, this.entry));
                return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Shared.FileMetaData>(new FileProvider.TryMetadataFetch(this.entry, computation));
            }
        }
        
        /// <summary>
        /// Metadata loader with the cache-factory shape: given an ICacheEntry it returns a Task of
        /// the metadata. It mirrors CacheEntryExistsLoader in structure.
        /// </summary>
        [Serializable()]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class MetaDataLoader {
            public SoldeVia.AlbeVexFileProviderEnumerator @this;
            public WelsaRen.CoreTypes.ICoreClient<WelsaRen.CoreTypes.CoreModel, WelsaRen.CoreTypes.CoreMsg> coreClient;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal MetaDataLoader(SoldeVia.AlbeVexFileProviderEnumerator @this, WelsaRen.CoreTypes.ICoreClient<WelsaRen.CoreTypes.CoreModel, WelsaRen.CoreTypes.CoreMsg> coreClient)
            {
                this.@this = @this;
                this.coreClient = coreClient;
            }
            
            internal Task<Shared.FileMetaData> Invoke(Microsoft.Extensions.Caching.Memory.ICacheEntry entry) {
                Microsoft.FSharp.Control.FSharpAsync<Shared.FileMetaData> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Shared.FileMetaData>(new FileProvider.DelayedMetadataFetch(this.@this, this.coreClient, entry));
                // As in the existence loader, the null token means no token is supplied, and work
                // starts on the calling thread.
                return FSharpAsync.StartImmediateAsTask<Shared.FileMetaData>(computation, null);
            }
        }
        
        /// <summary>
        /// Final step of a change enumeration. It receives the current metadata and calls exactly
        /// one finishing method on the observer. The stored ticks are the value to compare against
        /// LastModified, and syncAnchor is what gets returned when they match.
        /// </summary>
        [Serializable()]
        internal sealed class FinishChangesContinuation : Microsoft.FSharp.Core.FSharpFunc<Shared.FileMetaData, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
            public SoldeVia.AlbeVexFileProviderEnumerator @this;
            public global::FileProvider.INSFileProviderChangeObserver observer;
            public Foundation.NSData syncAnchor;
            public long ticks;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal FinishChangesContinuation(SoldeVia.AlbeVexFileProviderEnumerator @this, global::FileProvider.INSFileProviderChangeObserver observer, Foundation.NSData syncAnchor, long ticks)
            {
                this.@this = @this;
                this.observer = observer;
                this.syncAnchor = syncAnchor;
                this.ticks = ticks;
            }
            
            public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Shared.FileMetaData fInfo) {
                // A null metadata result ends the enumeration with a NoSuchItem error. The NSError
                // is built from that error's domain and numeric code, with no user info.
                if (fInfo == null) {
                    this.observer.FinishEnumerating(unchecked(new Foundation.NSError(global::FileProvider.NSFileProviderErrorExtensions.GetDomain(global::FileProvider.NSFileProviderError.NoSuchItem), (nint)(long)global::FileProvider.NSFileProviderError.NoSuchItem, null)));
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }

                // Any difference in ticks, newer or older, counts as a change. With stored ticks
                // 100 and a LastModified of 150, the anchor is reported as expired. With 100 and
                // 100, the unchanged path below runs.
                if (fInfo.LastModified.Ticks != this.ticks) {
                    Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, string> anchorExpiredFormat = new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, string>("Updating sync anchor: %s");
                    // Writes "Updating sync anchor: " followed by fileName and a newline to
                    // standard output before reporting the expiry.
                    PrintfModule.PrintFormatLineToTextWriter<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>>(System.Console.Out, anchorExpiredFormat).Invoke(this.@this.fileName);
                    // Ends with a SyncAnchorExpired error instead of listing changes, so the
                    // observer is told the anchor it sent is no longer current.
                    this.observer.FinishEnumerating(unchecked(new Foundation.NSError(global::FileProvider.NSFileProviderErrorExtensions.GetDomain(global::FileProvider.NSFileProviderError.SyncAnchorExpired), (nint)(long)global::FileProvider.NSFileProviderError.SyncAnchorExpired, null)));
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }

                Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, string> anchorUpToDateFormat = new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, string>("Sync anchor up to date: %s");
                PrintfModule.PrintFormatLineToTextWriter<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>>(System.Console.Out, anchorUpToDateFormat).Invoke(this.@this.fileName);
                // Returns the same anchor the caller supplied, because nothing changed. The false
                // argument tells the observer that no further batches of changes will follow.
                this.observer.FinishEnumeratingChanges(this.syncAnchor, false);
                // Every branch returns Zero after calling the observer, so the async yields Unit
                // and the outcome is reported only through the observer calls.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }
        
        /// <summary>
        /// Chains a metadata computation into a binder that produces Unit;
        /// FinishChangesContinuation has exactly that binder shape.
        /// </summary>
        [Serializable()]
        internal sealed class AwaitThenBindAsync : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Control.FSharpAsync<Shared.FileMetaData> computation;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<Shared.FileMetaData, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;
            
            [DebuggerNonUserCode()]
            internal AwaitThenBindAsync(Microsoft.FSharp.Control.FSharpAsync<Shared.FileMetaData> computation, Microsoft.FSharp.Core.FSharpFunc<Shared.FileMetaData, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> binder) {
                this.computation = computation;
                this.binder = binder;
            }

            public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) {
                // Bind waits for the metadata, hands it to the binder, and completes the Unit
                // activation with the binder's result.
                return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Shared.FileMetaData>(ctxt, this.computation, this.binder);
            }
        }
        
        [Serializable()]
        internal sealed partial class ChangesContinuationState : Microsoft.FSharp.Core.FSharpFunc<Tuple<bool, bool>, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
            /// <summary>
            /// State kept for the step that receives the boolean existence pair and produces a Unit
            /// async. It carries the enumerator, the change observer, the caller's sync anchor, the
            /// stored ticks, a DateTime value and the core client.
            /// </summary>
            public SoldeVia.AlbeVexFileProviderEnumerator @this;
            public global::FileProvider.INSFileProviderChangeObserver observer;
            public Foundation.NSData syncAnchor;
            /// <summary>
            /// The same kind of tick value that FinishChangesContinuation compares against
            /// LastModified.Ticks.
            /// </summary>
            public long ticks;
            public System.DateTime dateTime;
            public WelsaRen.CoreTypes.ICoreClient<WelsaRen.CoreTypes.CoreModel, WelsaRen.CoreTypes.CoreMsg> coreClient;
            /// <summary>
            /// All fields are assigned from the arguments as given; no value is checked or copied
            /// here.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ChangesContinuationState(SoldeVia.AlbeVexFileProviderEnumerator @this, global::FileProvider.INSFileProviderChangeObserver observer, Foundation.NSData syncAnchor, long ticks, System.DateTime dateTime, WelsaRen.CoreTypes.ICoreClient<WelsaRen.CoreTypes.CoreModel, WelsaRen.CoreTypes.CoreMsg> coreClient)
            {
                this.@this = @this;
                this.observer = observer;
                this.syncAnchor = syncAnchor;
                this.ticks = ticks;
                this.dateTime = dateTime;
                this.coreClient = coreClient;
            }

        }
    }
}
