/*
 * Builds two File Provider workflows as F# async closures: modifying an item and creating a
 * directory enumerator. For a modify, ModifyItemWorkflow writes the new contents through the core
 * client's VFS when the item is not a directory. RefreshModifiedItem then calls removeAndParent,
 * fetches the item again and passes it to ModifiedItemCompletion, which calls the completion
 * handler and then the progress step. For an enumerator, GetEnumeratorWorkflow wraps
 * BuildEnumerator in a try-with, so OnEnumeratorFailure's result replaces any exception. The Bind
 * classes pair a first computation with the continuation that gets its result, and the four nint
 * closures adapt a curried function one argument at a time.
 */
using Foundation;
using System;
using System.IO;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Diagnostics;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;

using UniformTypeIdentifiers;
using static WelsaRen.Streams;
using static WelsaRen.Dependencies;
using FileProvider;
using SoldeVia;
using static WelsaRen.CoreTypes;

namespace AlbeVexFileProvider
{
  internal static partial class FileProvider
  {
    internal sealed partial class ModifiedItemCompletion : FSharpFunc<INSFileProviderItem, FSharpAsync<Unit>>
    {
      /// <summary>
      /// May be null; Invoke checks it before calling it.
      /// </summary>
      public NSFileProviderCreateOrModifyItemCompletionHandler completionHandler;
      public NSProgress progress;
      [DebuggerNonUserCode]
      internal ModifiedItemCompletion(NSFileProviderCreateOrModifyItemCompletionHandler completionHandler, NSProgress progress)
      {
        this.completionHandler = completionHandler;
        this.progress = progress;
      }
      /// <summary>
      /// Runs as the binder after the refreshed item has been fetched. The handler gets the item,
      /// an empty field set, false and a null error. The progress step is delayed, so it only
      /// starts once the handler call has returned.
      /// </summary>
      public override FSharpAsync<Unit> Invoke(INSFileProviderItem item)
      {
        FSharpAsync<Unit> notified;
        // Comparing with null acts as a null check here; with no handler the workflow still goes
        // on to the progress step.
        if (!FSharpFunc<NSFileProviderCreateOrModifyItemCompletionHandler, Unit>.Equals(completionHandler, null))
        {
          NSFileProviderItemFields noFields = default(NSFileProviderItemFields);
          completionHandler.Invoke(item, noFields, false, null);
          notified = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        else
        {
          notified = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        // Delay holds back CompleteProgressClosure until the bound async reaches it, so it does
        // not run while the workflow is being assembled.
        FSharpAsync<Unit> progressStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CompleteProgressClosure(progress));
        FSharpFunc<Unit, FSharpAsync<Unit>> thenProgress = new ReturnComputationClosure(progressStep);
        // Runs notified and then the progress step. notified is Zero in both branches because the
        // handler was already called synchronously above.
        return AsyncPrimitives.MakeAsync(new BindUnitClosure(notified, thenProgress));
      }
    }

    /// <summary>
    /// Async body that runs computation and passes its item to binder. If computation throws, Bind
    /// sends the exception to the error continuation and binder never runs.
    /// </summary>
    [Serializable]
    internal sealed class BindModifiedItem : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<INSFileProviderItem> computation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<INSFileProviderItem, FSharpAsync<Unit>> binder;
      [DebuggerNonUserCode]
      internal BindModifiedItem(FSharpAsync<INSFileProviderItem> computation, FSharpFunc<INSFileProviderItem, FSharpAsync<Unit>> binder)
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
    internal sealed partial class RefreshModifiedItem : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      public FileProviderClass @this;
      public INSFileProviderItem item;
      public NSFileProviderCreateOrModifyItemCompletionHandler completionHandler;
      public NSProgress progress;
      /// <summary>
      /// The cleaned VFS name, not the item identifier. removeAndParent receives this name, while
      /// the re-fetch uses item.Identifier.
      /// </summary>
      public string fileName;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal RefreshModifiedItem(FileProviderClass @this, INSFileProviderItem item, NSFileProviderCreateOrModifyItemCompletionHandler completionHandler, NSProgress progress, string fileName)
      {
        this.@this = @this;
        this.item = item;
        this.completionHandler = completionHandler;
        this.progress = progress;
        this.fileName = fileName;
      }

      /// <summary>
      /// Runs when the delayed refresh step starts, which is after the write step has finished.
      /// removeAndParent is called synchronously first. The item is then requested again by its
      /// identifier, and the result goes to ModifiedItemCompletion.
      /// </summary>
      public override FSharpAsync<Unit> Invoke(Unit unitVar)
      {
        var item = this.item;
        var completionHandler = this.completionHandler;
        var progress = this.progress;
        @this.removeAndParent(fileName);
        // FromContinuations lets GetItemRequest deliver the item through callbacks. Nothing is
        // requested until this async is started by the Bind below.
        FSharpAsync<INSFileProviderItem> refreshedItem = FSharpAsync.FromContinuations<INSFileProviderItem>(new GetItemRequest(@this, item.Identifier));
        FSharpFunc<INSFileProviderItem, FSharpAsync<Unit>> reportCompletion = new ModifiedItemCompletion(completionHandler, progress);
        return AsyncPrimitives.MakeAsync(new BindModifiedItem(refreshedItem, reportCompletion));
      }
    }

    /// <summary>
    /// Continuation for the write step: it ignores the unit result and returns the refresh
    /// computation that was built beforehand, so that computation runs after the write.
    /// </summary>
    [Serializable]
    internal sealed class ReturnRefreshStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation2;
      [DebuggerNonUserCode]
      internal ReturnRefreshStep(FSharpAsync<Unit> computation2)
      {
        this.computation2 = computation2;
      }
      public override FSharpAsync<Unit> Invoke(Unit unitVar0)
      {
        return computation2;
      }
    }

    /// <summary>
    /// Async body that sequences the write step (computation1) before the refresh (part2). A
    /// failure in the write propagates and skips part2.
    /// </summary>
    [Serializable]
    internal sealed class BindWriteThenRefresh : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
      [DebuggerNonUserCode]
      internal BindWriteThenRefresh(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
      {
        this.computation1 = computation1;
        this.part2 = part2;
      }
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
        return AsyncPrimitives.Bind(ctxt, computation1, part2);
      }
    }

    [Serializable]
    internal sealed partial class ModifyItemWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      public FileProviderClass @this;
      public INSFileProviderItem item;
      /// <summary>
      /// URL of the item's new data; it is only read in the file branch.
      /// </summary>
      public NSUrl newContents;
      public NSFileProviderCreateOrModifyItemCompletionHandler completionHandler;
      public NSProgress progress;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ModifyItemWorkflow(FileProviderClass @this, INSFileProviderItem item, NSUrl newContents, NSFileProviderCreateOrModifyItemCompletionHandler completionHandler, NSProgress progress)
      {
        this.@this = @this;
        this.item = item;
        this.newContents = newContents;
        this.completionHandler = completionHandler;
        this.progress = progress;
      }

      /// <summary>
      /// Runs when the delayed modify async starts. It logs the identifier, maps it to a VFS name
      /// with fileNameCleaner and picks a write step by content type. It then chains the refresh
      /// after that step.
      /// </summary>
      public override FSharpAsync<Unit> Invoke(Unit unitVar)
      {
        var item = this.item;
        var newContents = this.newContents;
        var completionHandler = this.completionHandler;
        var progress = this.progress;
        PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string> format = new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>("Modify Item: %s");
        _ = PrintfModule.PrintFormatLineToTextWriter(Console.Out, format).Invoke(item.Identifier);
        // The same client is passed to fileNameCleaner and, for files, used to open the VFS
        // target.
        ICoreClient<CoreModel, CoreMsg> coreClient = FileProviderClass.CreateOrGetCoreClient();
        string fsName = @this.fileNameCleaner(coreClient, item.Identifier);
        UTType? contentType = NSFileProviderItem_Extensions.GetContentType(item);
        FSharpAsync<Unit> writeStep;
        // A missing content type counts as a file, so only items whose type conforms to the
        // directory type skip writing. For example, a folder item gets Zero and goes straight to
        // the refresh.
        if (contentType != null && contentType.ConformsTo(UTTypes.Directory))
        {
          format = new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>("Modify Directory: %s");
          _ = PrintfModule.PrintFormatLineToTextWriter(Console.Out, format).Invoke(fsName);
          writeStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        else
        {
          format = new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>("Modify File: %s");
          _ = PrintfModule.PrintFormatLineToTextWriter(Console.Out, format).Invoke(fsName);
          // OpenFile gives the store stream for fsName. UsingStream then receives that stream
          // together with the new-contents URL and fsName.
          FSharpAsync<IStream> openStore = coreClient.Model.VFS.OpenFile(fsName);
          FSharpFunc<IStream, FSharpAsync<Unit>> writeContents = new UsingStream(newContents, fsName);
          writeStep = AsyncPrimitives.MakeAsync(new BindOpenFile(openStore, writeContents));
        }

        // The refresh is delayed and attached only after writeStep, so removeAndParent and the
        // re-fetch run once the contents are written. If the write throws, Bind skips the refresh,
        // and this workflow never calls the completion handler.
        FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new RefreshModifiedItem(@this, item, completionHandler, progress, fsName));
        FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new ReturnRefreshStep(computation2);
        return AsyncPrimitives.MakeAsync(new BindWriteThenRefresh(writeStep, part2));
      }
    }

    /// <summary>
    /// Returns a null enumerator for any unit argument. Instance is a single shared object because
    /// the function holds no state.
    /// </summary>
    [Serializable]
    internal sealed class NullEnumeratorFunc : FSharpFunc<Unit, AlbeVexFileProviderEnumerator>
    {
      [DebuggerNonUserCode]
      internal NullEnumeratorFunc()
      {
      }
      public override AlbeVexFileProviderEnumerator Invoke(Unit unitVar0)
      {
        return null;
      }
      internal static readonly NullEnumeratorFunc Instance = new NullEnumeratorFunc();
    }

    /// <summary>
    /// Completes an async at once with the enumerator captured at construction.
    /// </summary>
    [Serializable]
    internal sealed class EnumeratorResult : FSharpFunc<AsyncActivation<AlbeVexFileProviderEnumerator>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AlbeVexFileProviderEnumerator value;
      [DebuggerNonUserCode]
      internal EnumeratorResult(AlbeVexFileProviderEnumerator value)
      {
        this.value = value;
      }
      public override AsyncReturn Invoke(AsyncActivation<AlbeVexFileProviderEnumerator> ctxt)
      {
        return AsyncActivation<AlbeVexFileProviderEnumerator>.Success(ctxt, value);
      }
    }

    [Serializable]
    internal sealed partial class BuildEnumerator : FSharpFunc<Unit, FSharpAsync<AlbeVexFileProviderEnumerator>>
    {
      public FileProviderClass @this;
      public string containerItemIdentifier;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal BuildEnumerator(FileProviderClass @this, string containerItemIdentifier)
      {
        this.@this = @this;
        this.containerItemIdentifier = containerItemIdentifier;
      }

      /// <summary>
      /// Runs inside TryWithEnumerator, so any exception from logging, fileNameCleaner or the
      /// enumerator constructor goes to EnumeratorErrorHandler instead of escaping.
      /// </summary>
      public override FSharpAsync<AlbeVexFileProviderEnumerator> Invoke(Unit unitVar)
      {
        var containerItemIdentifier = this.containerItemIdentifier;
        PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string> format = new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>("container identifier %s");
        _ = PrintfModule.PrintFormatLineToTextWriter(Console.Out, format).Invoke(containerItemIdentifier);
        ICoreClient<CoreModel, CoreMsg> coreClient = FileProviderClass.CreateOrGetCoreClient();
        string fsName = @this.fileNameCleaner(coreClient, containerItemIdentifier);
        // Some only for the three system containers (root, working set, trash). For every other
        // identifier it is null, which is F#'s representation of None. For example, the root
        // container gives Some(root), while a folder identifier gives None.
        FSharpOption<string> parentIdentifier = string.Equals(containerItemIdentifier, (string)NSFileProviderItemIdentifier.RootContainer) || string.Equals(containerItemIdentifier, (string)NSFileProviderItemIdentifier.WorkingSetContainer) || string.Equals(containerItemIdentifier, (string)NSFileProviderItemIdentifier.TrashContainer) ? FSharpOption<string>.Some(containerItemIdentifier) : null;
        // The enumerator receives the cleaned name and this instance's three cache providers.
        AlbeVexFileProviderEnumerator value = new AlbeVexFileProviderEnumerator(parentIdentifier, fsName, @this.cacheEntryExistsProvider, @this.cacheInfoProvider, @this.cacheListProvider);
        return AsyncPrimitives.MakeAsync(new EnumeratorResult(value));
      }
    }

    /// <summary>
    /// Behaves exactly like EnumeratorResult: it completes with the captured enumerator.
    /// </summary>
    [Serializable]
    internal sealed class EnumeratorFailureResult : FSharpFunc<AsyncActivation<AlbeVexFileProviderEnumerator>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AlbeVexFileProviderEnumerator value;
      [DebuggerNonUserCode]
      internal EnumeratorFailureResult(AlbeVexFileProviderEnumerator value)
      {
        this.value = value;
      }
      public override AsyncReturn Invoke(AsyncActivation<AlbeVexFileProviderEnumerator> ctxt)
      {
        return AsyncActivation<AlbeVexFileProviderEnumerator>.Success(ctxt, value);
      }
    }

    /// <summary>
    /// Handler that catches every exception and turns it into the async produced by
    /// OnEnumeratorFailure, so enumeration failures never escape uncaught.
    /// </summary>
    [Serializable]
    internal sealed class EnumeratorErrorHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<AlbeVexFileProviderEnumerator>>>
    {
      [DebuggerNonUserCode]
      internal EnumeratorErrorHandler()
      {
      }
      public override FSharpOption<FSharpAsync<AlbeVexFileProviderEnumerator>> Invoke(Exception exn)
      {
        return FSharpOption<FSharpAsync<AlbeVexFileProviderEnumerator>>.Some(OnEnumeratorFailure(exn));
      }
      internal static readonly EnumeratorErrorHandler Instance = new EnumeratorErrorHandler();
    }

    /// <summary>
    /// Runs computation under TryWith with the shared error handler. That handler always returns
    /// Some, so every exception is replaced by OnEnumeratorFailure's async.
    /// </summary>
    [Serializable]
    internal sealed class TryWithEnumerator : FSharpFunc<AsyncActivation<AlbeVexFileProviderEnumerator>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<AlbeVexFileProviderEnumerator> computation;
      [DebuggerNonUserCode]
      internal TryWithEnumerator(FSharpAsync<AlbeVexFileProviderEnumerator> computation)
      {
        this.computation = computation;
      }
      public override AsyncReturn Invoke(AsyncActivation<AlbeVexFileProviderEnumerator> ctxt)
      {
        return AsyncPrimitives.TryWith(ctxt, computation, EnumeratorErrorHandler.Instance);
      }
    }

    [Serializable]
    internal sealed partial class GetEnumeratorWorkflow : FSharpFunc<Unit, FSharpAsync<AlbeVexFileProviderEnumerator>>
    {
      public FileProviderClass @this;
      public string containerItemIdentifier;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal GetEnumeratorWorkflow(FileProviderClass @this, string containerItemIdentifier)
      {
        this.@this = @this;
        this.containerItemIdentifier = containerItemIdentifier;
      }

      /// <summary>
      /// Delay is needed so BuildEnumerator's body runs only once TryWith is active. Building the
      /// enumerator eagerly here would let its exceptions escape from this Invoke.
      /// </summary>
      public override FSharpAsync<AlbeVexFileProviderEnumerator> Invoke(Unit unitVar)
      {
        FSharpAsync<AlbeVexFileProviderEnumerator> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<AlbeVexFileProviderEnumerator>(new BuildEnumerator(@this, containerItemIdentifier));
        return AsyncPrimitives.MakeAsync(new TryWithEnumerator(computation));
      }
    }

    /// <summary>
    /// Forwards one native-integer argument to the wrapped function; OneArgUnitClosure through
    /// FourArgUnitClosure together adapt a curried function of four native integers one argument
    /// at a time.
    /// </summary>
    [Serializable]
    internal sealed class OneArgUnitClosure : FSharpFunc<nint, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<nint, Unit> inner;
      [DebuggerNonUserCode]
      internal OneArgUnitClosure(FSharpFunc<nint, Unit> inner)
      {
        this.inner = inner;
      }
      public override Unit Invoke(nint value)
      {
        return inner.Invoke(value);
      }
    }

    /// <summary>
    /// Applies one argument to the curried function and wraps the remaining one-argument function
    /// in OneArgUnitClosure.
    /// </summary>
    [Serializable]
    internal sealed class TwoArgUnitClosure : FSharpFunc<nint, FSharpFunc<nint, Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<nint, FSharpFunc<nint, Unit>> curried;
      [DebuggerNonUserCode]
      internal TwoArgUnitClosure(FSharpFunc<nint, FSharpFunc<nint, Unit>> curried)
      {
        this.curried = curried;
      }
      public override FSharpFunc<nint, Unit> Invoke(nint value)
      {
        FSharpFunc<nint, Unit> rest = curried.Invoke(value);
        return new OneArgUnitClosure(rest);
      }
    }

    /// <summary>
    /// Applies one argument and wraps the remaining two-argument function in TwoArgUnitClosure.
    /// </summary>
    [Serializable]
    internal sealed class ThreeArgUnitClosure : FSharpFunc<nint, FSharpFunc<nint, FSharpFunc<nint, Unit>>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<nint, FSharpFunc<nint, FSharpFunc<nint, Unit>>> curried;
      [DebuggerNonUserCode]
      internal ThreeArgUnitClosure(FSharpFunc<nint, FSharpFunc<nint, FSharpFunc<nint, Unit>>> curried)
      {
        this.curried = curried;
      }
      public override FSharpFunc<nint, FSharpFunc<nint, Unit>> Invoke(nint value)
      {
        FSharpFunc<nint, FSharpFunc<nint, Unit>> rest = curried.Invoke(value);
        return new TwoArgUnitClosure(rest);
      }
    }

    /// <summary>
    /// Outermost adapter: applies the first of four arguments and wraps the rest in
    /// ThreeArgUnitClosure.
    /// </summary>
    [Serializable]
    internal sealed class FourArgUnitClosure : FSharpFunc<nint, FSharpFunc<nint, FSharpFunc<nint, FSharpFunc<nint, Unit>>>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<nint, FSharpFunc<nint, FSharpFunc<nint, FSharpFunc<nint, Unit>>>> curried;
      [DebuggerNonUserCode]
      internal FourArgUnitClosure(FSharpFunc<nint, FSharpFunc<nint, FSharpFunc<nint, FSharpFunc<nint, Unit>>>> curried)
      {
        this.curried = curried;
      }
      public override FSharpFunc<nint, FSharpFunc<nint, FSharpFunc<nint, Unit>>> Invoke(nint value)
      {
        FSharpFunc<nint, FSharpFunc<nint, FSharpFunc<nint, Unit>>> rest = curried.Invoke(value);
        return new ThreeArgUnitClosure(rest);
      }
    }
  }
}
