/*
 * Supplies the fallbacks used when file-provider work fails, plus small F# function objects that
 * build async results. Each cache-backed handler (OnEntryFailure, OnMetadataFailure, OnListFailure
 * and their Retry/Check/Lookup variants) does three things: it shortens the cache entry's life,
 * prints the exception message to the console and returns an async built from a neutral value.
 * Handlers that take a system completion handler or observer report an NSError through it before
 * returning. The static constructor fills SoldeVia.FileProviderClass fields in a fixed order,
 * publishing a step counter after each one.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.LanguagePrimitives;
using static Microsoft.FSharp.Core.PrintfModule;
using static Microsoft.FSharp.Control.AsyncPrimitives;
using WelsaRen;
using static WelsaRen.CoreTypes;
using FileProvider;
using Foundation;
using Shared;
using SoldeVia;

namespace AlbeVexFileProvider
{
    internal static partial class FileProvider
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int RetryCount;

        /// <summary>
        /// A 1 ms sliding expiration makes the MemoryCache drop this failed entry almost at once,
        /// so the next lookup recomputes instead of reusing the (false, false) fallback; the other
        /// cache handlers below set it for the same reason.
        /// </summary>
        internal static FSharpAsync<Tuple<bool, bool>> OnEntryFailure(ICacheEntry entry, Exception e)
        {
            entry.SlidingExpiration = TimeSpan.FromMilliseconds(1.0);

            PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit> format =
                new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>("Error Getting Entry: %s");

            PrintFormatLineToTextWriter<FSharpFunc<string, Unit>>(Console.Out, format).Invoke(e.Message);

            // The fallback pair is (false, false); it is handed to ExistenceTupleResult, which
            // MakeAsync turns into the returned async.
            Tuple<bool, bool> result = new Tuple<bool, bool>(false, false);

            return MakeAsync<Tuple<bool, bool>>(new ExistenceTupleResult(result));
        }

        internal static FSharpAsync<FileMetaData> OnMetadataFailure(ICacheEntry entry, Exception e)
        {
            entry.SlidingExpiration = TimeSpan.FromMilliseconds(1.0);

            PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit> format =
                new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>(
                    "Error Getting Metadata: %s");

            PrintFormatLineToTextWriter<FSharpFunc<string, Unit>>(Console.Out, format).Invoke(e.Message);

            // The null metadata goes to MetadataSuccessActivation rather than an exception, so the
            // caller gets a value and must handle null itself.
            FileMetaData result = null;

            return MakeAsync<FileMetaData>(new MetadataSuccessActivation(result));
        }

        /// <summary>
        /// This does the same work as OnEntryFailure: it shortens the entry, logs and returns the
        /// (false, false) fallback. The difference is that the pair is wrapped in
        /// SucceedWithExistence.
        /// </summary>
        internal static FSharpAsync<Tuple<bool, bool>> OnEntryFailureRetry(ICacheEntry entry, Exception e)
        {
            entry.SlidingExpiration = TimeSpan.FromMilliseconds(1.0);

            PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit> format =
                new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>("Error Getting Entry: %s");

            PrintFormatLineToTextWriter<FSharpFunc<string, Unit>>(Console.Out, format).Invoke(e.Message);

            Tuple<bool, bool> result = new Tuple<bool, bool>(false, false);

            return MakeAsync<Tuple<bool, bool>>(new SucceedWithExistence(result));
        }

        /// <summary>
        /// This matches OnMetadataFailure, except that the null result is wrapped in
        /// MetadataResult.
        /// </summary>
        internal static FSharpAsync<FileMetaData> OnMetadataFailureRetry(ICacheEntry entry, Exception e)
        {
            entry.SlidingExpiration = TimeSpan.FromMilliseconds(1.0);

            PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit> format =
                new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>(
                    "Error Getting Metadata: %s");

            PrintFormatLineToTextWriter<FSharpFunc<string, Unit>>(Console.Out, format).Invoke(e.Message);

            FileMetaData result = null;

            return MakeAsync<FileMetaData>(new MetadataResult(result));
        }

        internal static FSharpAsync<Tuple<string, EntryMetadata>[]> OnListFailure(ICacheEntry entry, Exception e)
        {
            entry.SlidingExpiration = TimeSpan.FromMilliseconds(1.0);

            PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit> format =
                new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>("Error Getting List: %s");

            PrintFormatLineToTextWriter<FSharpFunc<string, Unit>>(Console.Out, format).Invoke(e.Message);

            // An empty array, not null, is returned, so a caller that iterates the listing after a
            // failure sees zero entries.
            Tuple<string, EntryMetadata>[] result = Array.Empty<Tuple<string, EntryMetadata>>();

            return MakeAsync<Tuple<string, EntryMetadata>[]>(new FileArrayValueResult(result));
        }

        /// <summary>
        /// Unlike the cache handlers, this one reports through CoreState.logEvent as an error event
        /// that carries the message and the stack trace, and it leaves no cache entry to expire.
        /// </summary>
        internal static FSharpAsync<Unit> OnEnumerationFailure(INSFileProviderEnumerationObserver observer, Exception e)
        {
            CoreState.logEvent.Invoke(EventType.NewError(PrintFormatToStringThen<FSharpFunc<string, string>>(
                new PrintfFormat<FSharpFunc<string, string>, Unit, string, string, string>(
                    "Enumerating Error %s ")).Invoke(e.Message), e.StackTrace));

            // The observer must be told the enumeration ended; FinishEnumerating with an NSError
            // closes it as failed.
            observer.FinishEnumerating(new NSError());

            // Zero is an async of unit that does nothing; the real work has already run at this
            // point.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        /// <summary>
        /// Returns a function that builds an IPCHandler from a T, with the group URL captured in
        /// IPCHandlerFactory.
        /// </summary>
        internal static FSharpFunc<T, WelsaRen.CoreClient.IPCHandler> CreateIpcHandler<T>(NSUrl groupUrl)
        {
            return new IPCHandlerFactory<T>(groupUrl);
        }

        internal static FSharpAsync<Tuple<bool, bool>> OnEntryCheckFailure(ICacheEntry entry, Exception e)
        {
            entry.SlidingExpiration = TimeSpan.FromMilliseconds(1.0);

            PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit> format =
                new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>("Error Getting Entry: %s");

            PrintFormatLineToTextWriter<FSharpFunc<string, Unit>>(Console.Out, format).Invoke(e.Message);

            Tuple<bool, bool> result = new Tuple<bool, bool>(false, false);

            return MakeAsync<Tuple<bool, bool>>(new PairValueResult(result));
        }

        /// <summary>
        /// This handler keeps the same pattern as the other metadata handlers: it expires the
        /// entry, logs and returns null wrapped in MetaDataValueResult.
        /// </summary>
        internal static FSharpAsync<FileMetaData> OnMetadataLookupFailure(ICacheEntry entry, Exception e)
        {
            entry.SlidingExpiration = TimeSpan.FromMilliseconds(1.0);

            PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit> format =
                new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>(
                    "Error Getting Metadata: %s");

            PrintFormatLineToTextWriter<FSharpFunc<string, Unit>>(Console.Out, format).Invoke(e.Message);

            FileMetaData result = null;

            return MakeAsync<FileMetaData>(new MetaDataValueResult(result));
        }

        /// <summary>
        /// The error is logged first; after that, the completion handler, if one is present, is
        /// called synchronously before the async is returned.
        /// </summary>
        internal static FSharpAsync<AlbeVexFileProviderItem> OnItemFailure(Action<INSFileProviderItem, NSError> completionHandler,
            Exception e)
        {
            CoreState.logEvent.Invoke(EventType.NewError(PrintFormatToStringThen<FSharpFunc<string, string>>(
                new PrintfFormat<FSharpFunc<string, string>, Unit, string, string, string>(
                    "Error Getting Item %s ")).Invoke(e.Message), e.StackTrace));

            FSharpAsync<Unit> notified;

            // F# generic equality treats a null handler as equal to null, so a missing handler is
            // skipped rather than invoked.
            if (HashCompare.GenericEqualityIntrinsic(completionHandler, null))
            {
                notified = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                // The handler receives no item and an NSError; both branches then continue with
                // the same no-op async.
                completionHandler.Invoke(null, new NSError());
                notified = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // Delay defers building the fallback item until the async runs, using
            // EmptyItem.Instance as the generator.
            FSharpAsync<AlbeVexFileProviderItem> fallback =
                ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<AlbeVexFileProviderItem>(EmptyItem.Instance);

            FSharpFunc<Unit, FSharpAsync<AlbeVexFileProviderItem>> continuation = new ConstantComputation(fallback);

            // SequenceThen runs the no-op notified step first and then the continuation, which
            // yields the delayed fallback.
            return MakeAsync<AlbeVexFileProviderItem>(new SequenceThen(notified, continuation));
        }

        internal static FSharpAsync<AlbeVexFileProviderEnumerator> OnEnumeratorFailure(Exception e)
        {
            // %A prints the whole exception through F# structured formatting, not only its Message
            // as the other handlers do.
            PrintfFormat<FSharpFunc<Exception, Unit>, TextWriter, Unit, Unit> format =
                new PrintfFormat<FSharpFunc<Exception, Unit>, TextWriter, Unit, Unit, Exception>(
                    "Error Enumerating %A ");

            PrintFormatLineToTextWriter<FSharpFunc<Exception, Unit>>(Console.Out, format).Invoke(e);

            AlbeVexFileProviderEnumerator enumerator = null;

            // A null enumerator goes into EnumeratorFailureResult, so callers have to check for
            // null.
            return MakeAsync<AlbeVexFileProviderEnumerator>(new EnumeratorFailureResult(enumerator));
        }

        internal static FSharpAsync<Unit> OnPartialReadFailure(NSFileProviderPartialContentFetchingCompletionHandler completionHandler,
            Exception e)
        {
            FSharpFunc<string, FSharpFunc<string, Unit>> printer;

            // The format is curried over two strings, so the printer it creates takes the message
            // and then the stack trace.
            PrintfFormat<FSharpFunc<string, FSharpFunc<string, Unit>>, TextWriter, Unit, Unit, Tuple<string, string>> format =
                new PrintfFormat<FSharpFunc<string, FSharpFunc<string, Unit>>, TextWriter, Unit, Unit,
                    Tuple<string, string>>("Error Partial read: %s - %s");

            printer = PrintFormatLineToTextWriter<FSharpFunc<string, FSharpFunc<string, Unit>>>(Console.Out, format);

            // InvokeFast passes both arguments in a single call; the output line is "Error Partial
            // read: <message> - <stack trace>".
            FSharpFunc<string, string>.InvokeFast<Unit>(new PrintTwoStringArgs(printer), e.Message, e.StackTrace);

            if (!HashCompare.GenericEqualityIntrinsic(completionHandler, null))
            {
                // The default NSRange and default materialization flags are zero values that go
                // with the NSError.
                NSRange range = default(NSRange);

                // The handler gets null for the URL and the item, which signals that no partial
                // content was fetched.
                completionHandler.Invoke(null, null, range, default(NSFileProviderMaterializationFlags), new NSError());
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        /// <summary>
        /// Fields are assigned one at a time, and InitializationStep is advanced from 7 to 11 with
        /// a volatile write after each. Because a volatile write has release semantics, a thread
        /// that reads a given step also sees every field assigned before it.
        /// </summary>
        static FileProvider()
        {
            SoldeVia.FileProviderClass.AppGroupIdentifier = "YOUR_TEAM_ID.group.io.albevex.albevexMacOS";
            // This must run after the line above, since the container identifier copies the app
            // group identifier.
            SoldeVia.FileProviderClass.ContainerGroupIdentifier = SoldeVia.FileProviderClass.AppGroupIdentifier;
            Volatile.Write(ref SoldeVia.FileProviderClass.InitializationStep,
                7);
            // Clearing CachedValue, together with setting SessionId to Guid.Empty and LastUpdated
            // to DateTime.MinValue below, leaves these fields at their empty starting values.
            SoldeVia.FileProviderClass.CachedValue = null;
            Volatile.Write(ref SoldeVia.FileProviderClass.InitializationStep,
                8);
            SoldeVia.FileProviderClass.SyncRoot = new object();
            Volatile.Write(ref SoldeVia.FileProviderClass.InitializationStep,
                9);
            SoldeVia.FileProviderClass.SessionId = Guid.Empty;
            Volatile.Write(ref SoldeVia.FileProviderClass.InitializationStep,
                10);
            SoldeVia.FileProviderClass.LastUpdated = DateTime.MinValue;
            Volatile.Write(ref SoldeVia.FileProviderClass.InitializationStep,
                11);
        }

        /// <summary>
        /// This is a unit function that always returns the literal "Error".
        /// </summary>
        [Serializable]
        internal sealed class ErrorStringFunc : FSharpFunc<Unit, string>
        {
            [DebuggerNonUserCode]
            internal ErrorStringFunc()
            {
            }

            public override string Invoke(Unit unitVar0) { return "Error"; }

            internal static readonly ErrorStringFunc Instance = new ErrorStringFunc();
        }

        /// <summary>
        /// This is an async body that completes at once with "/", the name used for the root item.
        /// </summary>
        [Serializable]
        internal sealed class RootPathFunc : FSharpFunc<AsyncActivation<string>, AsyncReturn>
        {
            [DebuggerNonUserCode]
            internal RootPathFunc()
            {
            }

            public override AsyncReturn Invoke(AsyncActivation<string> ctxt) { return AsyncActivation<string>.Success(ctxt, "/"); }

            internal static readonly RootPathFunc Instance = new RootPathFunc();
        }

        /// <summary>
        /// This async body completes at once with the string captured at construction.
        /// </summary>
        [Serializable]
        internal sealed class ConstantStringFunc : FSharpFunc<AsyncActivation<string>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string value;

            [DebuggerNonUserCode]
            internal ConstantStringFunc(string value) { this.value = value; }

            public override AsyncReturn Invoke(AsyncActivation<string> ctxt) { return AsyncActivation<string>.Success(ctxt, value); }
        }

        [Serializable]
        internal sealed class ItemNameFunc : FSharpFunc<Unit, FSharpAsync<string>>
        {
            public AlbeVexFileProviderItem @this;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ItemNameFunc(AlbeVexFileProviderItem @this)
            {
                this.@this = @this;
            }

            /// <summary>
            /// The null, empty and "/" paths all count as the root; String.Equals(null, null) is
            /// true, so a null path also yields "/".
            /// </summary>
            public override FSharpAsync<string> Invoke(Unit unitVar)
            {
                AlbeVexFileProviderItem th = @this;

                if (String.Equals(th.path, null) || String.Equals(th.path, "") || String.Equals(th.path, "/"))
                {
                    return MakeAsync<string>(RootPathFunc.Instance);
                }

                string name;

                // For any other path, the name comes from the shared core client's model.
                CoreModel model = SoldeVia.FileProviderClass.CreateOrGetCoreClient().Model;

                string path = th.path;

                // The path is first normalized against the VFS mount and then reduced to a name by
                // Config.nameFromPath; the name is wrapped in ConstantStringFunc so the async
                // returns it unchanged.
                name = Config.nameFromPath(model.VFS.GetMountNormalizedPath(path));

                return MakeAsync<string>(new ConstantStringFunc(name));
            }
        }

        /// <summary>
        /// As an F# unit function, this calls the stored NSData handler with null when one is set
        /// and does nothing otherwise. Either way it returns null as the unit value.
        /// </summary>
        [Serializable]
        internal sealed class CompletionHandlerInvoker : FSharpFunc<Unit, Unit>
        {
            public Action<NSData> completionHandler;

            [DebuggerNonUserCode]
            internal CompletionHandlerInvoker(Action<NSData> completionHandler) { this.completionHandler = completionHandler; }

            public override Unit Invoke(Unit unitVar0)
            {
                if (!HashCompare.GenericEqualityIntrinsic(completionHandler, null))
                {
                    completionHandler.Invoke(null);
                    return null;
                }

                return null;
            }
        }

        /// <summary>
        /// This async body completes at once with false; FalseAsyncFunc wraps it as a unit-to-async
        /// function.
        /// </summary>
        [Serializable]
        internal sealed class FalseResultFunc : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
        {
            [DebuggerNonUserCode]
            internal FalseResultFunc()
            {
            }

            public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) { return AsyncActivation<bool>.Success(ctxt, false); }

            internal static readonly FalseResultFunc Instance = new FalseResultFunc();
        }

        [Serializable]
        internal sealed class FalseAsyncFunc : FSharpFunc<Unit, FSharpAsync<bool>>
        {
            [DebuggerNonUserCode]
            internal FalseAsyncFunc()
            {
            }

            public override FSharpAsync<bool> Invoke(Unit unitVar) { return MakeAsync<bool>(FalseResultFunc.Instance); }

            internal static readonly FalseAsyncFunc Instance = new FalseAsyncFunc();
        }

        /// <summary>
        /// This async body completes at once with the captured pair.
        /// </summary>
        [Serializable]
        internal sealed class TupleResultFunc : FSharpFunc<AsyncActivation<Tuple<bool, bool>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Tuple<bool, bool> value;

            [DebuggerNonUserCode]
            internal TupleResultFunc(Tuple<bool, bool> value) { this.value = value; }

            public override AsyncReturn Invoke(AsyncActivation<Tuple<bool, bool>> ctxt) { return AsyncActivation<Tuple<bool, bool>>.Success(ctxt, value); }
        }

        /// <summary>
        /// The first flag is captured at construction and the second arrives as the argument. For
        /// example, dExists = true and fExists = false yield (true, false).
        /// </summary>
        [Serializable]
        internal sealed class ExistsPairFunc : FSharpFunc<bool, FSharpAsync<Tuple<bool, bool>>>
        {
            public bool dExists;

            [DebuggerNonUserCode]
            internal ExistsPairFunc(bool dExists) { this.dExists = dExists; }

            public override FSharpAsync<Tuple<bool, bool>> Invoke(bool fExists)
            {
                Tuple<bool, bool> pair = new Tuple<bool, bool>(dExists, fExists);

                return MakeAsync<Tuple<bool, bool>>(new TupleResultFunc(pair));
            }
        }

        /// <summary>
        /// Bind runs the bool computation and feeds its result to the binder. With an
        /// ExistsPairFunc as the binder, the async produces the captured flag paired with the
        /// computed one.
        /// </summary>
        [Serializable]
        internal sealed class BindExistsFunc : FSharpFunc<AsyncActivation<Tuple<bool, bool>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<bool> computation;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<bool, FSharpAsync<Tuple<bool, bool>>> binder;

            [DebuggerNonUserCode]
            internal BindExistsFunc(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Tuple<bool, bool>>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }

            public override AsyncReturn Invoke(AsyncActivation<Tuple<bool, bool>> ctxt)
            {
                return Bind<Tuple<bool, bool>, bool>(ctxt, computation, binder);
            }
        }

        [Serializable]
        internal sealed partial class SyncAnchorDirectoryCheckContinuation : FSharpFunc<bool, FSharpAsync<Tuple<bool, bool>>>
        {
            /// <summary>
            /// The enumerator and the core client are captured here so that the continuation can
            /// use them when it receives its bool.
            /// </summary>
            public AlbeVexFileProviderEnumerator @this;

            public ICoreClient<CoreModel, CoreMsg> coreClient;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SyncAnchorDirectoryCheckContinuation(AlbeVexFileProviderEnumerator @this, ICoreClient<CoreModel, CoreMsg> coreClient)
            {
                this.@this = @this;
                this.coreClient = coreClient;
            }

        }
    }
}
