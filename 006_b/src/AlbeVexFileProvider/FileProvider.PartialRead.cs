/*
 * Serves a partial content fetch by copying one byte range of a source stream into a local
 * temporary file and handing that file back to the system. UsingStreamClosure wraps the stream in
 * an async using block and passes it to ReadRangeClosure. ReadRangeClosure creates the temp file,
 * seeks the stream and reads the range into a buffer. AfterReadClosure writes the bytes to the
 * temp file at the same offset, then AfterWriteClosure closes the file, calls the completion
 * handler and marks the progress as done. The handler, progress, item, range and URLs are copied
 * from each closure into the next, so every step sees the same request.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Foundation;
using FileProvider;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using static Microsoft.FSharp.Core.ByRefKinds;
using static Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicOperators;
using static Microsoft.FSharp.Core.LanguagePrimitives;
using UniformTypeIdentifiers;
using static WelsaRen.Streams;
using Shared;
using SoldeVia;
using System.Threading.Channels;
using System.Runtime.CompilerServices;


namespace AlbeVexFileProvider {
  internal static partial class FileProvider {
    /// <summary>
    /// Wraps a curried five-argument function so that applying the first argument returns a
    /// FourArgUnitClosure around the rest.
    /// </summary>
    [Serializable]
    internal sealed class FiveArgUnitClosure : FSharpFunc<nint, FSharpFunc<nint, FSharpFunc<nint, FSharpFunc<nint, FSharpFunc<nint, Unit>>>>> {
      /// <summary>
      /// The fully curried function; each Invoke applies one argument and wraps what remains.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<nint, FSharpFunc<nint, FSharpFunc<nint, FSharpFunc<nint, FSharpFunc<nint, Unit>>>>> curried;
      [DebuggerNonUserCode]
      internal FiveArgUnitClosure(FSharpFunc<nint, FSharpFunc<nint, FSharpFunc<nint, FSharpFunc<nint, FSharpFunc<nint, Unit>>>>> curried) {
        this.curried = curried;
      }
      /// <summary>
      /// Only the first argument is applied here; the remaining four are left to FourArgUnitClosure.
      /// </summary>
      public override FSharpFunc<nint, FSharpFunc<nint, FSharpFunc<nint, FSharpFunc<nint, Unit>>>> Invoke(nint value) {
        // Applying one argument yields a four-argument function, so the later arguments can still
        // be supplied one at a time.
        FSharpFunc<nint, FSharpFunc<nint, FSharpFunc<nint, FSharpFunc<nint, Unit>>>> rest = this.curried.Invoke(value);
        return new FourArgUnitClosure(rest);
      }
    }
    /// <summary>
    /// Reports a failed partial fetch by calling the completion handler with no URL, no item, an
    /// empty range, no flags and an error.
    /// </summary>
    [Serializable]
    internal sealed class FailPartialFetchClosure : FSharpFunc<Unit, Unit> {
      public NSFileProviderPartialContentFetchingCompletionHandler completionHandler;
      [DebuggerNonUserCode]
      internal FailPartialFetchClosure(NSFileProviderPartialContentFetchingCompletionHandler completionHandler) {
        this.completionHandler = completionHandler;
      }
      public override Unit Invoke(Unit unitVar0) {
        // A null handler is skipped, so invoking this on a request with no handler does nothing
        // and still returns unit.
        if (!HashCompare.GenericEqualityIntrinsic<NSFileProviderPartialContentFetchingCompletionHandler>(this.completionHandler, (NSFileProviderPartialContentFetchingCompletionHandler)null)) {
          NSRange range; 
          range = default(NSRange);
          // default(NSRange) has location 0 and length 0, so the failure report claims no bytes
          // were provided.
          this.completionHandler(null, null, range, (NSFileProviderMaterializationFlags)0L, new NSError());
          return null;
        }
        return null;
      }
    }
    /// <summary>
    /// Adapts the callback-based GetItem call to a tuple of success, failure and cancel
    /// continuations, so the item lookup can be used as an async step.
    /// </summary>
    [Serializable]
    internal sealed class GetItemAsyncClosure : FSharpFunc<Tuple<FSharpFunc<INSFileProviderItem, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> {
      public FileProviderClass @this;
      public string identifier;
      public NSFileProviderRequest request;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal GetItemAsyncClosure(FileProviderClass @this, string identifier, NSFileProviderRequest request)
      {
        this.@this = @this;
        this.identifier = identifier;
        this.request = request;
      }

      public override Unit Invoke(Tuple<FSharpFunc<INSFileProviderItem, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> tupledArg) {
        FSharpFunc<INSFileProviderItem, Unit> onSuccess = tupledArg.Item1;
        FSharpFunc<Exception, Unit> onFailure = tupledArg.Item2;
        FSharpFunc<OperationCanceledException, Unit> onCancel = tupledArg.Item3;
        // GetItemCallback decides from the item and error it receives whether to call the success
        // or the failure continuation. The returned NSProgress is held only in a local.
        NSProgress progress = ((INSFileProviderReplicatedExtension)this.@this).GetItem(this.identifier, this.request, new Action<INSFileProviderItem, NSError>(new GetItemCallback(onSuccess, onFailure).Invoke));
        return null;
      }
    }
    /// <summary>
    /// Pass-through wrapper around the second stage of a two-argument range formatter; Invoke
    /// forwards the length to the wrapped function.
    /// </summary>
    [Serializable]
    internal sealed class RangeFormatInnerClosure : FSharpFunc<nint, string> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<nint, string> inner;
      [DebuggerNonUserCode]
      internal RangeFormatInnerClosure(FSharpFunc<nint, string> inner) {
        this.inner = inner;
      }
      public override string Invoke(nint value) {
        return this.inner.Invoke(value);
      }
    }
    /// <summary>
    /// Applies the first formatter argument, the range location, and wraps the resulting
    /// one-argument function in RangeFormatInnerClosure.
    /// </summary>
    [Serializable]
    internal sealed class RangeFormatClosure : FSharpFunc<nint, FSharpFunc<nint, string>> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<nint, FSharpFunc<nint, string>> curried;
      [DebuggerNonUserCode]
      internal RangeFormatClosure(FSharpFunc<nint, FSharpFunc<nint, string>> curried) {
        this.curried = curried;
      }
      public override FSharpFunc<nint, string> Invoke(nint value) {
        FSharpFunc<nint, string> rest = this.curried.Invoke(value);
        return new RangeFormatInnerClosure(rest);
      }
    }
    /// <summary>
    /// Same shape as RangeFormatInnerClosure; it holds the formatter after the location has been
    /// applied.
    /// </summary>
    [Serializable]
    internal sealed class TempRangeFormatInnerClosure : FSharpFunc<nint, string> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<nint, string> inner;
      [DebuggerNonUserCode]
      internal TempRangeFormatInnerClosure(FSharpFunc<nint, string> inner) {
        this.inner = inner;
      }
      public override string Invoke(nint value) {
        return this.inner.Invoke(value);
      }
    }
    [Serializable]
    internal sealed class TempRangeFormatClosure : FSharpFunc<nint, FSharpFunc<nint, string>> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<nint, FSharpFunc<nint, string>> curried;
      [DebuggerNonUserCode]
      internal TempRangeFormatClosure(FSharpFunc<nint, FSharpFunc<nint, string>> curried) {
        this.curried = curried;
      }
      public override FSharpFunc<nint, string> Invoke(nint value) {
        FSharpFunc<nint, string> rest = this.curried.Invoke(value);
        return new TempRangeFormatInnerClosure(rest);
      }
    }
    /// <summary>
    /// Final step of the chain; it runs only after the completion handler has been called or
    /// skipped.
    /// </summary>
    [Serializable]
    internal sealed class CompleteProgressClosure : FSharpFunc<Unit, FSharpAsync<Unit>> {
      public NSProgress progress;
      [DebuggerNonUserCode]
      internal CompleteProgressClosure(NSProgress progress) {
        this.progress = progress;
      }
      public override FSharpAsync<Unit> Invoke(Unit unitVar) {
        // The count is set to 1 rather than incremented. Whether this reads as finished depends on
        // the total unit count set when the progress object was made.
        this.progress.CompletedUnitCount = 1L;
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
    }
    /// <summary>
    /// Ignores its unit argument and returns the stored computation unchanged, so that computation
    /// becomes the second half of BindUnitClosure.
    /// </summary>
    [Serializable]
    internal sealed class ReturnComputationClosure : FSharpFunc<Unit, FSharpAsync<Unit>> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation2;
      [DebuggerNonUserCode]
      internal ReturnComputationClosure(FSharpAsync<Unit> computation2) {
        this.computation2 = computation2;
      }
      public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
        return this.computation2;
      }
    }
    /// <summary>
    /// Sequences two async steps: computation1 runs first, and then part2 is given its unit result.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitClosure : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
      [DebuggerNonUserCode]
      internal BindUnitClosure(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
        this.computation1 = computation1;
        this.part2 = part2;
      }
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
        // If computation1 throws or is cancelled, part2 is not run, so the progress update depends
        // on the handler call succeeding.
        return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation1, this.part2);
      }
    }
    /// <summary>
    /// Runs after the write to the temp file finishes; it closes the file before the system is told
    /// about it.
    /// </summary>
    [Serializable]
    internal sealed class AfterWriteClosure : FSharpFunc<Unit, FSharpAsync<Unit>> {
      public NSFileProviderPartialContentFetchingCompletionHandler completionHandler;
      public NSProgress progress;
      public AlbeVexFileProviderItem item;
      public NSRange requestedRange;
      public NSUrl tempFileUrl;
      public FileStream tempFile;
      [DebuggerNonUserCode]
      internal AfterWriteClosure(NSFileProviderPartialContentFetchingCompletionHandler completionHandler, NSProgress progress, AlbeVexFileProviderItem item, NSRange requestedRange, NSUrl tempFileUrl, FileStream tempFile) {
        this.completionHandler = completionHandler;
        this.progress = progress;
        this.item = item;
        this.requestedRange = requestedRange;
        this.tempFileUrl = tempFileUrl;
        this.tempFile = tempFile;
      }
      public override FSharpAsync<Unit> Invoke(Unit unitVar) {
        // Flush(true) also flushes to the disk, so the data is on the file system before the URL
        // is passed to the completion handler and read from there.
        this.tempFile.Flush(true);
        ((IDisposable)this.tempFile).Dispose();
        PrintfFormat<Unit, TextWriter, Unit, Unit, Unit> format = new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("Success Partial read");
        PrintfModule.PrintFormatLineToTextWriter<Unit>((TextWriter)Console.Out, format);
        FSharpAsync<Unit> notified;
        if (!HashCompare.GenericEqualityIntrinsic<NSFileProviderPartialContentFetchingCompletionHandler>(this.completionHandler, (NSFileProviderPartialContentFetchingCompletionHandler)null)) {
          // The range sent back is a new NSRange with the same location and length as the one
          // passed in, so the system is told exactly that range was provided.
          this.completionHandler(this.tempFileUrl, this.item, new NSRange(this.requestedRange.Location, this.requestedRange.Length), (NSFileProviderMaterializationFlags)0L, null);
          notified = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        } else {
          notified = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        // Delay defers the progress update until the bound computation runs, so it comes strictly
        // after the handler call.
        FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CompleteProgressClosure(this.progress));
        FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new ReturnComputationClosure(computation2);
        // MakeAsync builds a computation that is not started here; it runs when the caller's async
        // workflow binds to it.
        return AsyncPrimitives.MakeAsync<Unit>(new BindUnitClosure(notified, part2));
      }
    }
    [Serializable]
    internal sealed class BindWriteClosure : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
      [DebuggerNonUserCode]
      internal BindWriteClosure(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
        this.computation = computation;
        this.binder = binder;
      }
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
        return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
      }
    }
    /// <summary>
    /// Receives the number of bytes actually read. It carries the open temp file and the read
    /// buffer, so the write can use the same offsets as the read.
    /// </summary>
    [Serializable]
    internal sealed class AfterReadClosure : FSharpFunc<int, FSharpAsync<Unit>> {
      public NSFileProviderPartialContentFetchingCompletionHandler completionHandler;
      public NSProgress progress;
      public AlbeVexFileProviderItem item;
      public NSRange requestedRange;
      public FileMetaData metadata;
      public NSUrl groupUrl;
      public NSUrl tempFileUrl;
      public FileStream tempFile;
      public byte[] data;
      [DebuggerNonUserCode]
      internal AfterReadClosure(NSFileProviderPartialContentFetchingCompletionHandler completionHandler, NSProgress progress, AlbeVexFileProviderItem item, NSRange requestedRange, FileMetaData metadata, NSUrl groupUrl, NSUrl tempFileUrl, FileStream tempFile, byte[] data) {
        this.completionHandler = completionHandler;
        this.progress = progress;
        this.item = item;
        this.requestedRange = requestedRange;
        this.metadata = metadata;
        this.groupUrl = groupUrl;
        this.tempFileUrl = tempFileUrl;
        this.tempFile = tempFile;
        this.data = data;
      }
      /// <summary>
      /// The byte count from the read arrives here; only that many bytes are written and reported.
      /// </summary>
      public override FSharpAsync<Unit> Invoke(int bytesRead) {
        string text = Guid.NewGuid().ToString();
        FSharpFunc<nint, FSharpFunc<nint, string>> rangeFormat = PrintfModule.PrintFormatToStringThen<FSharpFunc<nint, FSharpFunc<nint, string>>>(new PrintfFormat<FSharpFunc<nint, FSharpFunc<nint, string>>, Unit, string, string, Tuple<nint, nint>>("__%A_to_%A__"));
        string path = this.groupUrl.Append(text + FSharpFunc<nint, nint>.InvokeFast<string>(new TempRangeFormatClosure(rangeFormat), this.requestedRange.Location, this.requestedRange.Length) + "bkp" + this.metadata.Name, false).Path;
        // The temp file uses the same offset as the source, so the bytes land at their original
        // position. For example, location 4096 with 1000 bytes read leaves the file 5096 bytes
        // long.
        this.tempFile.Position = this.requestedRange.Location;
        // Only the first bytesRead bytes of the buffer are written. A short read at the end of the
        // stream leaves the rest of the buffer, still zero, out of the file.
        ReadOnlyMemory<byte> source = new ReadOnlyMemory<byte>(this.data, 0, bytesRead);
        ValueTask valueTask = this.tempFile.WriteAsync(source, default(CancellationToken));
        FSharpAsync<Unit> computation = FSharpAsync.AwaitTask(valueTask.AsTask());
        // The range passed on keeps the requested location but uses bytesRead as its length, so
        // the handler is told what was really written. For example, a request of (4096, 8192)
        // against a 10000-byte stream reads 5904 bytes and reports (4096, 5904).
        FSharpFunc<Unit, FSharpAsync<Unit>> binder = new AfterWriteClosure(this.completionHandler, this.progress, this.item, new NSRange(this.requestedRange.Location, bytesRead), this.tempFileUrl, this.tempFile);
        // The write is awaited before AfterWriteClosure runs, so the flush and dispose never race
        // with the pending write.
        return AsyncPrimitives.MakeAsync<Unit>(new BindWriteClosure(computation, binder));
      }
    }
    /// <summary>
    /// Binds the read's int result to AfterReadClosure; the count flows from ReadFullAsync into the
    /// write step.
    /// </summary>
    [Serializable]
    internal sealed class BindReadClosure : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<int> computation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpAsync<Unit>> binder;
      [DebuggerNonUserCode]
      internal BindReadClosure(FSharpAsync<int> computation, FSharpFunc<int, FSharpAsync<Unit>> binder) {
        this.computation = computation;
        this.binder = binder;
      }
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
        return AsyncPrimitives.Bind<Unit, int>(ctxt, this.computation, this.binder);
      }
    }
    /// <summary>
    /// Called with the opened source stream; sets up the temp file and buffer, then starts the
    /// read.
    /// </summary>
    [Serializable]
    internal sealed class ReadRangeClosure : FSharpFunc<IStream, FSharpAsync<Unit>> {
      public NSFileProviderPartialContentFetchingCompletionHandler completionHandler;
      public NSProgress progress;
      public AlbeVexFileProviderItem item;
      public NSRange requestedRange;
      public FileMetaData metadata;
      public NSUrl groupUrl;
      public NSUrl tempFileUrl;
      [DebuggerNonUserCode]
      internal ReadRangeClosure(NSFileProviderPartialContentFetchingCompletionHandler completionHandler, NSProgress progress, AlbeVexFileProviderItem item, NSRange requestedRange, FileMetaData metadata, NSUrl groupUrl, NSUrl tempFileUrl) {
        this.completionHandler = completionHandler;
        this.progress = progress;
        this.item = item;
        this.requestedRange = requestedRange;
        this.metadata = metadata;
        this.groupUrl = groupUrl;
        this.tempFileUrl = tempFileUrl;
      }
      public override FSharpAsync<Unit> Invoke(IStream stream) {
        string path = this.tempFileUrl.Path;
        // File.Create truncates an existing file at this path, so an earlier temp file at the same
        // URL is overwritten, not appended to.
        FileStream tempFile = File.Create(path);
        // The source is positioned at the requested location before reading, so byte 0 of the
        // buffer is byte Location of the source.
        stream.Position = (long)this.requestedRange.Location;
        // The buffer is exactly the requested length. A length of 0 gives an empty array, so the
        // read loop does not run and 0 bytes are reported.
        byte[] data = ArrayModule.ZeroCreate<byte>((int)this.requestedRange.Length);
        // ReadAsync is called until the buffer is full or the stream ends; the total read is
        // passed on so only those bytes are written out.
        FSharpAsync<int> computation = FSharpAsync.AwaitTask(ReadFullAsync(stream, data));
        FSharpFunc<int, FSharpAsync<Unit>> binder = new AfterReadClosure(this.completionHandler, this.progress, this.item, this.requestedRange, this.metadata, this.groupUrl, this.tempFileUrl, tempFile, data);
        return AsyncPrimitives.MakeAsync<Unit>(new BindReadClosure(computation, binder));
      }
      /// <summary>
      /// Returns the number of bytes placed in data, from 0 up to data.Length. The count is less
      /// than data.Length only when the stream ends first.
      /// </summary>
      private static async Task<int> ReadFullAsync(IStream stream, byte[] data) {
        int total = 0;
        // Each pass asks only for the space still free, offset by total, so later reads fill the
        // buffer after the earlier ones and never overwrite them.
        while (total < data.Length) {
          int n = await FSharpAsync.StartAsTask<int>(stream.ReadAsync(new Memory<byte>(data, total, data.Length - total)), null, null);
          // A read of zero or fewer bytes is taken as end of stream. Stopping here keeps the loop
          // from spinning at the end of a short source.
          if (n <= 0) {
            break;
          }
          total += n;
        }
        return total;
      }
    }
    /// <summary>
    /// Outermost step for an opened stream; it ties the stream's lifetime to the whole
    /// read-write-complete chain.
    /// </summary>
    [Serializable]
    internal sealed class UsingStreamClosure : FSharpFunc<IStream, FSharpAsync<Unit>> {
      public NSFileProviderPartialContentFetchingCompletionHandler completionHandler;
      public NSProgress progress;
      public AlbeVexFileProviderItem item;
      public NSRange requestedRange;
      public FileMetaData metadata;
      public NSUrl groupUrl;
      public NSUrl tempFileUrl;
      [DebuggerNonUserCode]
      internal UsingStreamClosure(NSFileProviderPartialContentFetchingCompletionHandler completionHandler, NSProgress progress, AlbeVexFileProviderItem item, NSRange requestedRange, FileMetaData metadata, NSUrl groupUrl, NSUrl tempFileUrl) {
        this.completionHandler = completionHandler;
        this.progress = progress;
        this.item = item;
        this.requestedRange = requestedRange;
        this.metadata = metadata;
        this.groupUrl = groupUrl;
        this.tempFileUrl = tempFileUrl;
      }
      public override FSharpAsync<Unit> Invoke(IStream stream) {
        ReadRangeClosure binder = new ReadRangeClosure(this.completionHandler, this.progress, this.item, this.requestedRange, this.metadata, this.groupUrl, this.tempFileUrl);
        // Using disposes the stream once the chain finishes or fails, so the source stays open
        // through the read and the later steps.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Using<IStream, Unit>(stream, binder);
      }
    }
  }

}
