/*
 * Lists the entries of a File Provider enumerator's directory and reports them to an enumeration
 * observer, using hand-built F# async closures. EnumerateItemsAsyncStarter is the entry point: it
 * delays EnumerateItemsWorkflow and wraps it in a TryWith whose handler calls OnEnumerationFailure
 * with the same observer. For the root ("" or "/"), the workflow reads the listing straight from
 * the core client's VFS. For any other fileName it goes through the enumerator's memory cache,
 * where CacheEntryTaskFactory and EnumerateEntriesThunk build the array on a miss.
 * EnumerationCompleteHandler turns the resulting name/metadata pairs into items, hands them to the
 * observer and finishes the enumeration; the remaining classes are small function values for IPC
 * stream setup, console logging and no-op callbacks.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Foundation;
using AppKit;
using static WelsaRen.CoreClient;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Shared;
using DateTime = System.DateTime;
using Delegate = System.Delegate;
using Math = System.Math;
using String = System.String;
using Task = System.Threading.Tasks.Task;
using Unit = Microsoft.FSharp.Core.Unit;
using SoldeVia;
using static WelsaRen.CoreTypes;
using Microsoft.Extensions.Caching.Memory;
using static WelsaRen.Dependencies;
using FSharp.Control;
using FileProvider;
using AlnoMex.Shared;


namespace AlbeVexFileProvider
{
    static partial class FileProvider
    {
        [Serializable]
        internal sealed partial class EnumerateEntriesThunk : FSharpFunc<Unit,FSharpAsync<Tuple<string, EntryMetadata>[]>>
        {
            /// <summary>
            /// Builds the listing for one cache miss. The enumerator and core client go to
            /// EnumerateEntriesStep, and the cache entry goes to both EnumerateEntriesStep and
            /// TryWithFileArrayStep.
            /// </summary>
            public AlbeVexFileProviderEnumerator @this;

            public ICoreClient<CoreModel,CoreMsg> coreClient;

            public ICacheEntry entry;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal EnumerateEntriesThunk(AlbeVexFileProviderEnumerator @this, ICoreClient<CoreModel,CoreMsg> coreClient, ICacheEntry entry)
            {
                this.@this = @this;
                this.coreClient = coreClient;
                this.entry = entry;
            }

            /// <summary>
            /// Delay keeps EnumerateEntriesStep from running until the returned async is started.
            /// That delayed computation, together with the cache entry, becomes the body of
            /// TryWithFileArrayStep, which MakeAsync turns into the async handed back to the
            /// caller.
            /// </summary>
            public override FSharpAsync<Tuple<string, EntryMetadata>[]> Invoke(Unit unitVar)
            {
                FSharpAsync<Tuple<string, EntryMetadata>[]> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Tuple<string, EntryMetadata>[]>(new EnumerateEntriesStep(@this, coreClient, entry));
                return AsyncPrimitives.MakeAsync<Tuple<string, EntryMetadata>[]>(new TryWithFileArrayStep(entry, computation));
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class CacheEntryTaskFactory
        {
            /// <summary>
            /// Called by GetOrCreateAsync with the new entry for a key that is missing.
            /// StartAsTask, with null task options and the default cancellation token, queues the
            /// work on the thread pool, and the cache stores the array that the task yields.
            /// </summary>
            internal Task<Tuple<string, EntryMetadata>[]> Invoke(ICacheEntry entry)
            {
                FSharpAsync<Tuple<string, EntryMetadata>[]> fromConstant = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Tuple<string, EntryMetadata>[]>(new EnumerateEntriesThunk(@this, coreClient, entry));
                return FSharpAsync.StartAsTask(fromConstant, null, null);
            }

            /// <summary>
            /// Captured from the enumeration call that created this factory, so a cache miss uses
            /// that call's enumerator and core client.
            /// </summary>
            public AlbeVexFileProviderEnumerator @this;

            public ICoreClient<CoreModel,CoreMsg> coreClient;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CacheEntryTaskFactory(AlbeVexFileProviderEnumerator @this, ICoreClient<CoreModel,CoreMsg> coreClient)
            {
                this.@this = @this;
                this.coreClient = coreClient;
            }

        }

        /// <summary>
        /// Final step of the workflow: turns the fetched pairs into File Provider items and closes
        /// the enumeration.
        /// </summary>
        [Serializable]
        internal sealed class EnumerationCompleteHandler : FSharpFunc<Tuple<string, EntryMetadata>[],FSharpAsync<Unit>>
        {
            public INSFileProviderEnumerationObserver observer;

            [DebuggerNonUserCode]
            internal EnumerationCompleteHandler(INSFileProviderEnumerationObserver observer)
            {
                this.observer = observer;
            }
            /// <summary>
            /// Each pair becomes an AlbeVexFileProviderItem at the same index, so order is kept.
            /// For a two-element array, the observer gets one batch of two items and then
            /// FinishEnumerating. An empty array still makes both calls, the first with an empty
            /// batch. A null array throws ArgumentNullException named "array", which the
            /// surrounding TryWith passes to OnEnumerationFailure.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Tuple<string, EntryMetadata>[] files)
            {
                if (files == null)
                {
                    throw new ArgumentNullException("array");
                }
                INSFileProviderItem[] items = new INSFileProviderItem[files.Length];
                for (int i = 0; i < items.Length; i++)
                {
                    Tuple<string, EntryMetadata> entry = files[i];
                    string name = entry.Item1;
                    EntryMetadata metadata = entry.Item2;
                    items[i] = new AlbeVexFileProviderItem(name, metadata);
                }
                // Items have to be delivered before FinishEnumerating: a null page there tells the
                // observer that no further page follows, so everything goes out in this single
                // batch.
                observer.DidEnumerateItems(items);
                observer.FinishEnumerating((NSData)null);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Joins the awaited listing to its handler. AsyncPrimitives.Bind runs computation in the
        /// given activation and passes the resulting array to binder, so cancellation and
        /// exceptions travel through the same context.
        /// </summary>
        [Serializable]
        internal sealed class BindEnumerationContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerNonUserCode]
            internal BindEnumerationContinuation(FSharpAsync<Tuple<string, EntryMetadata>[]> computation, FSharpFunc<Tuple<string, EntryMetadata>[], FSharpAsync<Unit>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, Tuple<string, EntryMetadata>[]>(ctxt, computation, binder);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Tuple<string, EntryMetadata>[]> computation;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Tuple<string, EntryMetadata>[], FSharpAsync<Unit>> binder;
        }

        [Serializable]
        internal sealed partial class EnumerateItemsWorkflow : FSharpFunc<Unit,FSharpAsync<Unit>>
        {
            public AlbeVexFileProviderEnumerator @this;

            public INSFileProviderEnumerationObserver observer;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal EnumerateItemsWorkflow(AlbeVexFileProviderEnumerator @this, INSFileProviderEnumerationObserver observer)
            {
                this.@this = @this;
                this.observer = observer;
            }

            /// <summary>
            /// The core client is fetched on every enumeration, inside the delayed workflow, so a
            /// failure here also reaches the TryWith set up by EnumerateItemsAsyncStarter.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                ICoreClient<CoreModel,CoreMsg> coreClient = FileProviderClass.CreateOrGetCoreClient();
                Task<Tuple<string, EntryMetadata>[]> task;
                // "" and "/" both mean the root. That listing is enumerated again on every call
                // and never cached. Any other fileName is a key in cacheListProvider, so later
                // enumerations of the same path reuse the stored array for as long as the cache
                // keeps it.
                if (String.Equals(@this.fileName, "") || (String.Equals(@this.fileName, "/")))
                {
                    string fileName = @this.fileName;
                    // The five null arguments are passed through unchanged. toArrayAsync collects
                    // the whole async sequence before anything is reported, which is why the
                    // observer later gets one complete batch.
                    FSharpAsync<Tuple<string, EntryMetadata>[]> fromConstant = AsyncSeq.toArrayAsync<Tuple<string,EntryMetadata>>(coreClient.Model.VFS.EnumerateEntries(fileName, null, null, null, null, null));
                    // StartImmediateAsTask runs on the current thread up to the first asynchronous
                    // wait, whereas the cache path's StartAsTask starts on the thread pool.
                    task = FSharpAsync.StartImmediateAsTask(fromConstant, null);
                }
                else
                {
                    // On a hit the stored array comes back without calling the factory. On a miss
                    // the factory's task is awaited and its array is stored under fileName.
                    task = CacheExtensions.GetOrCreateAsync<Tuple<string, EntryMetadata>[]>(@this.cacheListProvider, @this.fileName, new CacheEntryTaskFactory(@this, coreClient).Invoke);
                }
                // Both branches end in a Task, so they share one await. A faulted task rethrows
                // here, inside the workflow, and so reaches the error handler.
                FSharpAsync<Tuple<string, EntryMetadata>[]> computation = FSharpAsync.AwaitTask<Tuple<string,EntryMetadata>[]>(task);

                FSharpFunc<Tuple<string, EntryMetadata>[], FSharpAsync<Unit>> binder = new EnumerationCompleteHandler(observer);
                return AsyncPrimitives.MakeAsync<Unit>(new BindEnumerationContinuation(computation, binder));
            }
        }

        /// <summary>
        /// Error filter for the TryWith: it returns Some for every exception, which marks the error
        /// as handled. The workflow then completes with the async from OnEnumerationFailure instead
        /// of rethrowing.
        /// </summary>
        [Serializable]
        internal sealed class EnumerationErrorHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
        {
            public INSFileProviderEnumerationObserver observer;

            [DebuggerNonUserCode]
            internal EnumerationErrorHandler(INSFileProviderEnumerationObserver observer)
            {
                this.observer = observer;
            }
            public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception exn)
            {
                return FSharpOption<FSharpAsync<Unit>>.Some(OnEnumerationFailure(observer, exn));
            }
        }

        /// <summary>
        /// Puts that filter around the whole workflow. Because computation is delayed, exceptions
        /// from creating the core client, awaiting the listing and calling the observer all pass
        /// through it.
        /// </summary>
        [Serializable]
        internal sealed class TryWithEnumerationAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerNonUserCode]
            internal TryWithEnumerationAsync(INSFileProviderEnumerationObserver observer, FSharpAsync<Unit> computation)
            {
                this.observer = observer;
                this.computation = computation;
            }
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.TryWith<Unit>(ctxt, computation, new EnumerationErrorHandler(observer));
            }

            public INSFileProviderEnumerationObserver observer;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;
        }

        [Serializable]
        internal sealed partial class EnumerateItemsAsyncStarter : FSharpFunc<Unit,FSharpAsync<Unit>>
        {
            public SoldeVia.AlbeVexFileProviderEnumerator @this;

            public INSFileProviderEnumerationObserver observer;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal EnumerateItemsAsyncStarter(SoldeVia.AlbeVexFileProviderEnumerator @this, INSFileProviderEnumerationObserver observer)
            {
                this.@this = @this;
                this.observer = observer;
            }

            /// <summary>
            /// Entry point of an enumeration. Delay keeps any workflow code from running until this
            /// async is started, and MakeAsync wraps it with the error handling for the same
            /// observer.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new EnumerateItemsWorkflow(@this, observer));
                return AsyncPrimitives.MakeAsync<Unit>(new TryWithEnumerationAsync(observer, computation));
            }
        }

        /// <summary>
        /// Callback that discards a byte array. It has no state, so the single Instance is shared.
        /// </summary>
        [Serializable]
        internal sealed class ByteArrayIgnorer : FSharpFunc<byte[], Unit>
        {
            [DebuggerNonUserCode]
            internal ByteArrayIgnorer()
            {
            }
            public override Unit Invoke(byte[] bytes)
            {
                return null;
            }

            internal static readonly ByteArrayIgnorer Instance = new ByteArrayIgnorer();
        }

        /// <summary>
        /// Removes the two files at the URLs' paths, the first before the second. If the first
        /// File.Delete throws, the second is not attempted. File.Delete does not throw for a file
        /// that is already gone.
        /// </summary>
        [Serializable]
        internal sealed class DeleteUrlsFunc : FSharpFunc<Unit, Unit>
        {
            [DebuggerNonUserCode]
            internal DeleteUrlsFunc(NSUrl tmsUrl, NSUrl tmcUrl)
            {
                this.tmsUrl = tmsUrl;
                this.tmcUrl = tmcUrl;
            }
            public override Unit Invoke(Unit unitVar)
            {
                File.Delete(this.tmsUrl.Path);
                System.IO.File.Delete(this.tmcUrl.Path);
                return null;
            }

            public NSUrl tmsUrl;

            public NSUrl tmcUrl;
        }

        /// <summary>
        /// Wraps the second stage of a curried printf function so that IPCHandlerFactory can apply
        /// it to the stream id.
        /// </summary>
        [Serializable]
        internal sealed class ForwardingLogSink<T> : FSharpFunc<T, Unit>
        {
            [DebuggerNonUserCode]
            internal ForwardingLogSink(FSharpFunc<T, Unit> innerSink)
            {
                this.InnerSink = innerSink;
            }
            public override Unit Invoke(T value)
            {
                return this.InnerSink.Invoke(value);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<T, Unit> InnerSink;
        }

        /// <summary>
        /// Applies the inner printf factory to the timestamp and wraps the sink it returns;
        /// IPCHandlerFactory uses it for the "Stream Received" line.
        /// </summary>
        [Serializable]
        internal sealed class TimestampedLoggerFactory<T> : FSharpFunc<DateTime, FSharpFunc<T, Unit>>
        {
            public override FSharpFunc<T, Unit> Invoke(DateTime value)
            {
                FSharpFunc<T, Unit> tupledArg = this.InnerFactory.Invoke(value);
                return new ForwardingLogSink<T>(tupledArg);
            }

            [DebuggerNonUserCode]
            internal TimestampedLoggerFactory(FSharpFunc<DateTime, FSharpFunc<T, Unit>> innerFactory)
            {
                this.InnerFactory = innerFactory;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<DateTime, FSharpFunc<T, Unit>> InnerFactory;
        }

        /// <summary>
        /// Unit-to-unit callback that does nothing; it is the third argument to AlbeVexIPCHandler.
        /// </summary>
        [Serializable]
        internal sealed class NoOpUnitFunc : FSharpFunc<Unit, Unit>
        {
            [DebuggerNonUserCode]
            internal NoOpUnitFunc()
            {
            }
            public override Unit Invoke(Unit unitVar)
            {
                return null;
            }

            internal static readonly NoOpUnitFunc Instance = new NoOpUnitFunc();
        }

        /// <summary>
        /// Same forwarding pattern as ForwardingLogSink, used for the "Stream Created" line.
        /// </summary>
        [Serializable]
        internal sealed class ForwardingSink<T> : FSharpFunc<T, Unit>
        {
            public override Unit Invoke(T value)
            {
                return this.InnerSink.Invoke(value);
            }

            [DebuggerNonUserCode]
            internal ForwardingSink(FSharpFunc<T, Unit> innerSink)
            {
                this.InnerSink = innerSink;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<T, Unit> InnerSink;
        }

        /// <summary>
        /// Applies the inner factory to the timestamp and wraps the result in ForwardingSink.
        /// </summary>
        [Serializable]
        internal sealed class TimestampedSinkFactory<T> : FSharpFunc<DateTime, FSharpFunc<T, Unit>>
        {
            public override FSharpFunc<T, Unit> Invoke(DateTime value)
            {
                FSharpFunc<T, Unit> tupledArg = this.InnerFactory.Invoke(value);
                return new ForwardingSink<T>(tupledArg);
            }

            [DebuggerNonUserCode]
            internal TimestampedSinkFactory(FSharpFunc<DateTime, FSharpFunc<T, Unit>> innerFactory)
            {
                this.InnerFactory = innerFactory;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<DateTime, FSharpFunc<T, Unit>> InnerFactory;
        }

        /// <summary>
        /// Builds the IPC handler for one stream id from two per-stream files under groupUrl, and
        /// logs a line to the console before and after creating it.
        /// </summary>
        [Serializable]
        internal sealed class IPCHandlerFactory<T> : FSharpFunc<T, IPCHandler>
        {
            public NSUrl groupUrl;

            [DebuggerNonUserCode]
            internal IPCHandlerFactory(NSUrl groupUrl)
            {
                this.groupUrl = groupUrl;
            }
            public override IPCHandler Invoke(T streamId)
            {
                // A format with two %A placeholders gives a curried function, timestamp then
                // stream id, that writes one line to Console.Out.
                FSharpFunc<DateTime, FSharpFunc<T, Unit>> tupledArg = (FSharpFunc<DateTime, FSharpFunc<T, Unit>>)PrintfModule.PrintFormatLineToTextWriter<FSharpFunc<DateTime, FSharpFunc<T, Unit>>>(Console.Out, new PrintfFormat<FSharpFunc<DateTime, FSharpFunc<T, Unit>>, TextWriter, Unit, Unit, Tuple<DateTime, T>>("Stream Received: %A %A"));
                // InvokeFast passes both arguments in one call instead of applying them one after
                // the other.
                FSharpFunc<DateTime, T>.InvokeFast<Unit>(new TimestampedLoggerFactory<T>(tupledArg), DateTime.Now, streamId);
                // The id's ToString() fills %s: for stream id 7 this gives "tmss-7.bin", and the
                // next line gives "tmsc-7.bin". The false argument marks each URL as a file, not a
                // directory.
                NSUrl dataStreamPathServer = this.groupUrl.Append(PrintfModule.PrintFormatToStringThen<FSharpFunc<string, string>>(new PrintfFormat<FSharpFunc<string, string>, Unit, string, string, string>("tmss-%s.bin")).Invoke(streamId.ToString()), false);
                NSUrl commandStreamPathClient = this.groupUrl.Append(PrintfModule.PrintFormatToStringThen<FSharpFunc<string, string>>(new PrintfFormat<FSharpFunc<string, string>, Unit, string, string, string>("tmsc-%s.bin")).Invoke(streamId.ToString()), false);
                // The handler is created between the two log lines, so "Stream Created" is printed
                // only if the AlbeVexIPCHandler constructor returns.
                IPCHandler result = new AlbeVexIPCHandler(dataStreamPathServer, commandStreamPathClient, NoOpUnitFunc.Instance);
                tupledArg = (FSharpFunc<DateTime, FSharpFunc<T, Unit>>)PrintfModule.PrintFormatLineToTextWriter<FSharpFunc<DateTime, FSharpFunc<T, Unit>>>(Console.Out, new PrintfFormat<FSharpFunc<DateTime, FSharpFunc<T, Unit>>, TextWriter, Unit, Unit, Tuple<DateTime, T>>("Stream Created: %A %A"));
                FSharpFunc<DateTime, T>.InvokeFast<Unit>(new TimestampedSinkFactory<T>(tupledArg), DateTime.Now, streamId);
                return result;
            }
        }

        /// <summary>
        /// Forwards an int to the inner sink; this is the last stage of a curried string-then-int
        /// function.
        /// </summary>
        [Serializable]
        internal sealed class ForwardingIntSink : FSharpFunc<int,Unit>
        {
            [DebuggerNonUserCode]
            internal ForwardingIntSink(FSharpFunc<int, Unit> innerSink)
            {
                this.InnerSink = innerSink;
            }
            public override Unit Invoke(int value)
            {
                return this.InnerSink.Invoke(value);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, Unit> InnerSink;
        }

        /// <summary>
        /// Applies the inner function to the string and wraps the int sink it returns in
        /// ForwardingIntSink.
        /// </summary>
        [Serializable]
        internal sealed class CurriedStringIntSink : FSharpFunc<string, FSharpFunc<int, Unit>>
        {
            public override FSharpFunc<int, Unit> Invoke(string value)
            {
                FSharpFunc<int, Unit> tupledArg = this.InnerFunc.Invoke(value);
                return new ForwardingIntSink(tupledArg);
            }

            [DebuggerNonUserCode]
            internal CurriedStringIntSink(FSharpFunc<string, FSharpFunc<int, Unit>> innerFunc)
            {
                this.InnerFunc = innerFunc;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<int, Unit>> InnerFunc;
        }

        /// <summary>
        /// "%s" formats a string unchanged, so the result equals Environment.MachineName.
        /// </summary>
        [Serializable]
        internal sealed class MachineNameProvider : FSharpFunc<Unit, string>
        {
            [DebuggerNonUserCode]
            internal MachineNameProvider()
            {
            }
            public override string Invoke(Unit unitVar0)
            {
                return PrintfModule.PrintFormatToStringThen<FSharpFunc<string, string>>(new PrintfFormat<FSharpFunc<string, string>, Unit, string, string, string>("%s")).Invoke(Environment.MachineName);
            }

            internal static readonly MachineNameProvider Instance = new MachineNameProvider();
        }

        /// <summary>
        /// Callback that discards every Notification; the stateless Instance is shared.
        /// </summary>
        [Serializable]
        internal sealed class NotificationIgnorer : FSharpFunc<Notification, Unit>
        {
            [DebuggerNonUserCode]
            internal NotificationIgnorer()
            {
            }
            public override Unit Invoke(Notification notification)
            {
                return null;
            }

            internal static readonly NotificationIgnorer Instance = new NotificationIgnorer();
        }

        /// <summary>
        /// null is the F# representation of None for option values, so this resolver reports no
        /// file system for any path.
        /// </summary>
        [Serializable]
        internal sealed class NoFileSystemResolver : FSharpFunc<string, FSharpOption<IFileSystem>>
        {
            [DebuggerNonUserCode]
            internal NoFileSystemResolver()
            {
            }
            public override FSharpOption<IFileSystem> Invoke(string path)
            {
                return null;
            }

            internal static readonly NoFileSystemResolver Instance = new NoFileSystemResolver();
        }

        /// <summary>
        /// Function that returns the empty string for any call.
        /// </summary>
        [Serializable]
        internal sealed class EmptyStringProvider : FSharpFunc<Unit, string>
        {
            [DebuggerNonUserCode]
            internal EmptyStringProvider()
            {
            }
            public override string Invoke(Unit unitVar0)
            {
                return "";
            }

            internal static readonly EmptyStringProvider Instance = new EmptyStringProvider();
        }

        /// <summary>
        /// Callback that discards a string; the stateless Instance is shared.
        /// </summary>
        [Serializable]
        internal sealed class StringIgnorer : FSharpFunc<string, Unit>
        {
            [DebuggerNonUserCode]
            internal StringIgnorer()
            {
            }
            public override Unit Invoke(string text)
            {
                return null;
            }

            internal static readonly StringIgnorer Instance = new StringIgnorer();
        }
    }
}
