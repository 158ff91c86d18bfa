/*
 * Resolves a file-provider item for an identifier as a chain of async steps. DelayedItem wraps the
 * lookup in a try-with handler. CheckExistsAsync cleans the identifier and fetches a cached
 * (folder, file) existence pair, and FileItemClosure turns that pair into one of three results: a
 * folder item, a metadata-backed file item, or a NoSuchItem error reported through the completion
 * handler. The small classes carry captured values between steps and feed AsyncPrimitives.Bind,
 * TryWith and MakeAsync. The action wrappers at the end take a version, fields, URL, options and
 * request one argument at a time.
 */
using System;
using Foundation;
using FileProvider;
using static WelsaRen.CoreTypes;
using Shared;
using SoldeVia;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace AlbeVexFileProvider;

internal static partial class FileProvider
{
    internal sealed partial class FileItemClosure : FSharpFunc<Tuple<bool, bool>, FSharpAsync<AlbeVexFileProviderItem>>
    {
        /// <summary>
        /// Item1 is tested before Item2, so a pair of (true, true) yields a folder item and never
        /// reaches the metadata path.
        /// </summary>
        public override FSharpAsync<AlbeVexFileProviderItem> Invoke(Tuple<bool, bool> existence)
        {
            bool isFile = existence.Item2;

            if (existence.Item1)
            {
                var folder = new AlbeVexFileProviderItem(fileName, EntryMetadata.Folder);
                // The handler is optional. When it is set, it receives a folder item and a null
                // error as soon as Invoke runs, before the returned async is started.
                if (completionHandler != null)
                {
                    completionHandler.Invoke(new AlbeVexFileProviderItem(fileName, EntryMetadata.Folder), null);
                }
                // Zero is an async that completes with unit. It is sequenced ahead of the delayed
                // step built from the folder item, and that step supplies the final result.
                FSharpAsync<Unit> notify = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                FSharpAsync<AlbeVexFileProviderItem> result =
                    ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<AlbeVexFileProviderItem>(new ItemAsyncFactory(folder));
                var next = new ItemAsyncPassthrough(result);
                return AsyncPrimitives.MakeAsync<AlbeVexFileProviderItem>(new ItemSequence(notify, next));
            }

            if (isFile)
            {
                // Metadata is cached per fileName in cacheInfoProvider, separately from the
                // existence cache, so FileMetaLoader runs only when that name has no entry. The
                // handler is not called here; it is passed to FileItemCompletion together with
                // progress and fileName.
                FSharpAsync<FileMetaData> metadata = FSharpAsync.AwaitTask<FileMetaData>(
                    @this.cacheInfoProvider.GetOrCreateAsync<FileMetaData>(fileName, new FileMetaLoader(coreClient, fileName).Invoke));
                var complete = new FileItemCompletion(completionHandler, progress, fileName);
                return AsyncPrimitives.MakeAsync<AlbeVexFileProviderItem>(new MetaItemBind(metadata, complete));
            }

            // The name is neither a folder nor a file. The handler, if present, gets a null item
            // and an NSError built from the NoSuchItem domain and code.
            if (completionHandler != null)
            {
                completionHandler.Invoke(null, new NSError(NSFileProviderError.NoSuchItem.GetDomain(), (nint)(long)NSFileProviderError.NoSuchItem, null));
            }
            // After the error is reported, the returned async does not throw. It completes through
            // a unit step bound to the delayed EmptyItemFactory step.
            FSharpAsync<Unit> failed = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            FSharpAsync<AlbeVexFileProviderItem> empty =
                ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<AlbeVexFileProviderItem>(EmptyItemFactory.Instance);
            var then = new ConstantItemThunk(empty);
            return AsyncPrimitives.MakeAsync<AlbeVexFileProviderItem>(new UnitItemBindStep(failed, then));
        }
    }

    /// <summary>
    /// Runs the existence computation on the given activation and passes the resulting pair to
    /// binder, whose async supplies the final item.
    /// </summary>
    internal sealed class BindExistsCheck : FSharpFunc<AsyncActivation<AlbeVexFileProviderItem>, AsyncReturn>
    {
        public FSharpAsync<Tuple<bool, bool>> computation;
        public FSharpFunc<Tuple<bool, bool>, FSharpAsync<AlbeVexFileProviderItem>> binder;

        internal BindExistsCheck(FSharpAsync<Tuple<bool, bool>> computation, FSharpFunc<Tuple<bool, bool>, FSharpAsync<AlbeVexFileProviderItem>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<AlbeVexFileProviderItem> ctxt)
        {
            return AsyncPrimitives.Bind<AlbeVexFileProviderItem, Tuple<bool, bool>>(ctxt, computation, binder);
        }
    }

    internal sealed class CheckExistsAsync : FSharpFunc<Unit, FSharpAsync<AlbeVexFileProviderItem>>
    {
        public FileProviderClass @this;
        public string identifier;
        public Action<INSFileProviderItem, NSError> completionHandler;
        public NSProgress progress;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal CheckExistsAsync(FileProviderClass @this, string identifier, Action<INSFileProviderItem, NSError> completionHandler, NSProgress progress)
        {
            this.@this = @this;
            this.identifier = identifier;
            this.completionHandler = completionHandler;
            this.progress = progress;
        }

        public override FSharpAsync<AlbeVexFileProviderItem> Invoke(Unit unitVar)
        {
            // The core client is obtained on each run and shared by the file-name cleaner, the
            // existence lookup and the item closure.
            ICoreClient<CoreModel, CoreMsg> coreClient = FileProviderClass.CreateOrGetCoreClient();
            string fileName = @this.fileNameCleaner(coreClient, identifier);
            // Existence is cached by cleaned name rather than raw identifier, so two identifiers
            // that clean to the same name share one entry. LookupRunner runs only on a cache miss.
            FSharpAsync<Tuple<bool, bool>> existence = FSharpAsync.AwaitTask<Tuple<bool, bool>>(
                @this.cacheEntryExistsProvider.GetOrCreateAsync<Tuple<bool, bool>>(fileName, new LookupRunner(coreClient, fileName).Invoke));
            var itemForExistence = new FileItemClosure(@this, completionHandler, progress, coreClient, fileName);
            return AsyncPrimitives.MakeAsync<AlbeVexFileProviderItem>(new BindExistsCheck(existence, itemForExistence));
        }
    }

    /// <summary>
    /// Completes the activation directly with the stored value, which may be null, without awaiting
    /// anything.
    /// </summary>
    internal sealed class ReturnItemContinuation : FSharpFunc<AsyncActivation<AlbeVexFileProviderItem>, AsyncReturn>
    {
        public AlbeVexFileProviderItem value;

        internal ReturnItemContinuation(AlbeVexFileProviderItem value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<AlbeVexFileProviderItem> ctxt)
        {
            return AsyncActivation<AlbeVexFileProviderItem>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Stateless, with a shared Instance. Its async always yields a null item.
    /// </summary>
    internal sealed class EmptyItem : FSharpFunc<Unit, FSharpAsync<AlbeVexFileProviderItem>>
    {
        internal static readonly EmptyItem Instance = new EmptyItem();

        internal EmptyItem()
        {
        }

        public override FSharpAsync<AlbeVexFileProviderItem> Invoke(Unit unitVar)
        {
            AlbeVexFileProviderItem none = null;
            return AsyncPrimitives.MakeAsync<AlbeVexFileProviderItem>(new ReturnItemContinuation(none));
        }
    }

    /// <summary>
    /// Ignores its unit argument and returns the same stored async on every call. This lets a
    /// prebuilt computation be used where a unit-to-async function is required.
    /// </summary>
    internal sealed class ConstantComputation : FSharpFunc<Unit, FSharpAsync<AlbeVexFileProviderItem>>
    {
        public FSharpAsync<AlbeVexFileProviderItem> computation2;

        internal ConstantComputation(FSharpAsync<AlbeVexFileProviderItem> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<AlbeVexFileProviderItem> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs computation1 to completion, then hands its unit result to part2 and continues with the
    /// async that part2 returns.
    /// </summary>
    internal sealed class SequenceThen : FSharpFunc<AsyncActivation<AlbeVexFileProviderItem>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<AlbeVexFileProviderItem>> part2;

        internal SequenceThen(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<AlbeVexFileProviderItem>> part2)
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
    /// Always returns Some. As a result, every exception caught by TryWith is handed to
    /// OnItemFailure with the same completion handler instead of propagating.
    /// </summary>
    internal sealed class FallbackOnError : FSharpFunc<Exception, FSharpOption<FSharpAsync<AlbeVexFileProviderItem>>>
    {
        public Action<INSFileProviderItem, NSError> completionHandler;

        internal FallbackOnError(Action<INSFileProviderItem, NSError> completionHandler)
        {
            this.completionHandler = completionHandler;
        }

        public override FSharpOption<FSharpAsync<AlbeVexFileProviderItem>> Invoke(Exception exn)
        {
            return FSharpOption<FSharpAsync<AlbeVexFileProviderItem>>.Some(OnItemFailure(completionHandler, exn));
        }
    }

    /// <summary>
    /// Pairs a computation with the completion handler so that failures inside it can still be
    /// reported to the caller.
    /// </summary>
    internal sealed class TryWithHandler : FSharpFunc<AsyncActivation<AlbeVexFileProviderItem>, AsyncReturn>
    {
        public Action<INSFileProviderItem, NSError> completionHandler;
        public FSharpAsync<AlbeVexFileProviderItem> computation;

        internal TryWithHandler(Action<INSFileProviderItem, NSError> completionHandler, FSharpAsync<AlbeVexFileProviderItem> computation)
        {
            this.completionHandler = completionHandler;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<AlbeVexFileProviderItem> ctxt)
        {
            // Exceptions raised anywhere in computation reach FallbackOnError, including those
            // from the cache lookups and from FileItemClosure.
            return AsyncPrimitives.TryWith<AlbeVexFileProviderItem>(ctxt, computation, new FallbackOnError(completionHandler));
        }
    }

    /// <summary>
    /// Entry step of the item lookup, holding the same four captured values that it forwards to
    /// CheckExistsAsync.
    /// </summary>
    internal sealed class DelayedItem : FSharpFunc<Unit, FSharpAsync<AlbeVexFileProviderItem>>
    {
        public FileProviderClass @this;
        public string identifier;
        public Action<INSFileProviderItem, NSError> completionHandler;
        public NSProgress progress;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal DelayedItem(FileProviderClass @this, string identifier, Action<INSFileProviderItem, NSError> completionHandler, NSProgress progress)
        {
            this.@this = @this;
            this.identifier = identifier;
            this.completionHandler = completionHandler;
            this.progress = progress;
        }

        public override FSharpAsync<AlbeVexFileProviderItem> Invoke(Unit unitVar)
        {
            // Delay defers CheckExistsAsync until the async runs. Because of this, exceptions
            // thrown while cleaning the name or starting the cache lookups are raised inside
            // TryWith and caught there.
            FSharpAsync<AlbeVexFileProviderItem> lookup = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<AlbeVexFileProviderItem>(
                new CheckExistsAsync(@this, identifier, completionHandler, progress));
            return AsyncPrimitives.MakeAsync<AlbeVexFileProviderItem>(new TryWithHandler(completionHandler, lookup));
        }
    }

    /// <summary>
    /// Innermost wrapper: applies Inner to the request and returns its unit result unchanged.
    /// </summary>
    internal sealed class RequestAction : FSharpFunc<NSFileProviderRequest, Unit>
    {
        public FSharpFunc<NSFileProviderRequest, Unit> Inner;

        internal RequestAction(FSharpFunc<NSFileProviderRequest, Unit> inner)
        {
            Inner = inner;
        }

        public override Unit Invoke(NSFileProviderRequest request)
        {
            return Inner.Invoke(request);
        }
    }

    /// <summary>
    /// Applies Inner to the options and wraps the resulting request function in RequestAction, so
    /// each remaining argument still passes through one wrapper.
    /// </summary>
    internal sealed class ModifyOptionsAction : FSharpFunc<NSFileProviderModifyItemOptions, FSharpFunc<NSFileProviderRequest, Unit>>
    {
        public FSharpFunc<NSFileProviderModifyItemOptions, FSharpFunc<NSFileProviderRequest, Unit>> Inner;

        internal ModifyOptionsAction(FSharpFunc<NSFileProviderModifyItemOptions, FSharpFunc<NSFileProviderRequest, Unit>> inner)
        {
            Inner = inner;
        }

        public override FSharpFunc<NSFileProviderRequest, Unit> Invoke(NSFileProviderModifyItemOptions options)
        {
            FSharpFunc<NSFileProviderRequest, Unit> next = Inner.Invoke(options);
            return new RequestAction(next);
        }
    }

    /// <summary>
    /// Applies Inner to the URL and wraps the options-taking result in ModifyOptionsAction.
    /// </summary>
    internal sealed class UrlAction : FSharpFunc<NSUrl, FSharpFunc<NSFileProviderModifyItemOptions, FSharpFunc<NSFileProviderRequest, Unit>>>
    {
        public FSharpFunc<NSUrl, FSharpFunc<NSFileProviderModifyItemOptions, FSharpFunc<NSFileProviderRequest, Unit>>> Inner;

        internal UrlAction(FSharpFunc<NSUrl, FSharpFunc<NSFileProviderModifyItemOptions, FSharpFunc<NSFileProviderRequest, Unit>>> inner)
        {
            Inner = inner;
        }

        public override FSharpFunc<NSFileProviderModifyItemOptions, FSharpFunc<NSFileProviderRequest, Unit>> Invoke(NSUrl url)
        {
            FSharpFunc<NSFileProviderModifyItemOptions, FSharpFunc<NSFileProviderRequest, Unit>> next = Inner.Invoke(url);
            return new ModifyOptionsAction(next);
        }
    }

    /// <summary>
    /// Applies Inner to the item fields and wraps the URL-taking result in UrlAction.
    /// </summary>
    internal sealed class ItemFieldsAction : FSharpFunc<NSFileProviderItemFields, FSharpFunc<NSUrl, FSharpFunc<NSFileProviderModifyItemOptions, FSharpFunc<NSFileProviderRequest, Unit>>>>
    {
        public FSharpFunc<NSFileProviderItemFields, FSharpFunc<NSUrl, FSharpFunc<NSFileProviderModifyItemOptions, FSharpFunc<NSFileProviderRequest, Unit>>>> Inner;

        internal ItemFieldsAction(FSharpFunc<NSFileProviderItemFields, FSharpFunc<NSUrl, FSharpFunc<NSFileProviderModifyItemOptions, FSharpFunc<NSFileProviderRequest, Unit>>>> inner)
        {
            Inner = inner;
        }

        public override FSharpFunc<NSUrl, FSharpFunc<NSFileProviderModifyItemOptions, FSharpFunc<NSFileProviderRequest, Unit>>> Invoke(NSFileProviderItemFields fields)
        {
            FSharpFunc<NSUrl, FSharpFunc<NSFileProviderModifyItemOptions, FSharpFunc<NSFileProviderRequest, Unit>>> next = Inner.Invoke(fields);
            return new UrlAction(next);
        }
    }

    /// <summary>
    /// Outermost wrapper. Arguments are supplied in the order version, fields, URL, options,
    /// request. For example, applying a version returns ItemFieldsAction, applying fields to that
    /// returns UrlAction, and so on, until the request reaches the innermost function and returns
    /// unit.
    /// </summary>
    internal sealed class ItemVersionAction : FSharpFunc<NSFileProviderItemVersion, FSharpFunc<NSFileProviderItemFields, FSharpFunc<NSUrl, FSharpFunc<NSFileProviderModifyItemOptions, FSharpFunc<NSFileProviderRequest, Unit>>>>>
    {
        public FSharpFunc<NSFileProviderItemVersion, FSharpFunc<NSFileProviderItemFields, FSharpFunc<NSUrl, FSharpFunc<NSFileProviderModifyItemOptions, FSharpFunc<NSFileProviderRequest, Unit>>>>> Inner;

        internal ItemVersionAction(FSharpFunc<NSFileProviderItemVersion, FSharpFunc<NSFileProviderItemFields, FSharpFunc<NSUrl, FSharpFunc<NSFileProviderModifyItemOptions, FSharpFunc<NSFileProviderRequest, Unit>>>>> inner)
        {
            Inner = inner;
        }

        public override FSharpFunc<NSFileProviderItemFields, FSharpFunc<NSUrl, FSharpFunc<NSFileProviderModifyItemOptions, FSharpFunc<NSFileProviderRequest, Unit>>>> Invoke(NSFileProviderItemVersion version)
        {
            FSharpFunc<NSFileProviderItemFields, FSharpFunc<NSUrl, FSharpFunc<NSFileProviderModifyItemOptions, FSharpFunc<NSFileProviderRequest, Unit>>>> next = Inner.Invoke(version);
            return new ItemFieldsAction(next);
        }
    }
}
