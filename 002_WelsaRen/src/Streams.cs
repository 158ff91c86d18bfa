/*
 * Defines the byte stream abstraction whose reads and writes are F# asyncs, along with helpers
 * that bridge those asyncs and .NET tasks. ofTask wraps a task-returning function as an async, and
 * run starts an async as a task; the copy loop, the byte reader and the adapters are built on
 * these two. MemoryStream keeps its bytes in a list of chunks that several streams may share. The
 * extension module adapts .NET streams to IStream and back, and FileType is a closed set of
 * content kinds with equality and ordering by tag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace WelsaRen
{
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class Streams
    {
        /// <summary>A readable, writable, seekable byte stream whose operations are F# asyncs.</summary>
        public interface IStream : IDisposable
        {
            /// <summary>
            /// Read and set directly; in the implementations here, reads and writes move it by the
            /// bytes they transfer.
            /// </summary>
            long Position { get; set; }

            long Length { get; }

            /// <summary>
            /// Completes with the number of bytes read, which is 0 at the end of the stream; the
            /// copy loop and streamToBytes stop on 0.
            /// </summary>
            FSharpAsync<int> ReadAsync(Memory<byte> buffer);

            FSharpAsync<Unit> WriteAsync(ReadOnlyMemory<byte> buffer);

            /// <summary>
            /// Copies from the current position to the end into destination. The optional
            /// arguments: the buffer size (default Config.chunkSize), a callback told the total
            /// bytes copied after each buffer, the most bytes to copy, a token that stops the copy
            /// between buffers, and whether to close destination at the end (default false).
            /// </summary>
            FSharpAsync<Unit> CopyToAsync(IStream destination, FSharpOption<int> bufferSize, FSharpOption<FSharpFunc<long, Unit>> onProgress, FSharpOption<long> count, FSharpOption<CancellationToken> cancellationToken, FSharpOption<bool> closeDestination);

            /// <summary>
            /// What Close releases differs by implementation; RemoteStream and SystemStreamStream
            /// also call it from Dispose.
            /// </summary>
            void Close();
        }

        /// <summary>The kind of content a MIME type names, for previews and icons.</summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public sealed class FileType : IEquatable<FileType>, IStructuralEquatable, IComparable<FileType>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Each tag number is that case's index in ToString's names and sets the order that
            /// CompareTo uses.
            /// </summary>
            public static class Tags
            {
                public const int Unknown = 0;
                public const int Audio = 1;
                public const int Image = 2;
                public const int Video = 3;
                public const int Text = 4;
                public const int Document = 5;
            }

            /// <summary>
            /// Each case is one shared instance, but equality compares tags, so any FileType built
            /// with the same tag still equals it.
            /// </summary>
            internal readonly int _tag;

            internal FileType(int tag)
            {
                _tag = tag;
            }

            public int Tag => _tag;

            public static FileType Unknown { get; } = new FileType(Tags.Unknown);
            public static FileType Audio { get; } = new FileType(Tags.Audio);
            public static FileType Image { get; } = new FileType(Tags.Image);
            public static FileType Video { get; } = new FileType(Tags.Video);
            public static FileType Text { get; } = new FileType(Tags.Text);
            public static FileType Document { get; } = new FileType(Tags.Document);

            public bool IsUnknown => _tag == Tags.Unknown;
            public bool IsAudio => _tag == Tags.Audio;
            public bool IsImage => _tag == Tags.Image;
            public bool IsVideo => _tag == Tags.Video;
            public bool IsText => _tag == Tags.Text;
            public bool IsDocument => _tag == Tags.Document;

            /// <summary>
            /// Indexes the names by tag, so the order of names must match Tags.
            /// </summary>
            public override string ToString() => new[] { "Unknown", "Audio", "Image", "Video", "Text", "Document" }[_tag];

            /// <summary>
            /// Any FileType sorts after null; otherwise tags compare, so Unknown comes first and
            /// Document last.
            /// </summary>
            public int CompareTo(FileType obj) => obj == null ? 1 : _tag.CompareTo(obj._tag);

            /// <summary>
            /// An argument that is not a FileType throws InvalidCastException.
            /// </summary>
            public int CompareTo(object obj) => CompareTo((FileType)obj);

            public int CompareTo(object obj, IComparer comp) => CompareTo((FileType)obj);

            public bool Equals(FileType obj) => obj != null && _tag == obj._tag;

            public override bool Equals(object obj) => Equals(obj as FileType);

            public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as FileType);

            /// <summary>
            /// The tag itself is the hash, consistent with Equals comparing tags.
            /// </summary>
            public override int GetHashCode() => _tag;

            public int GetHashCode(IEqualityComparer comp) => _tag;
        }

        /// <summary>
        /// An F# async that runs the task function each time it is started; a fault reaches the
        /// async as the task's own exception, not wrapped in an AggregateException.
        /// </summary>
        internal static FSharpAsync<T> ofTask<T>(Func<Task<T>> start)
        {
            // The continuations tuple holds success, error and cancellation, in that order.
            return FSharpAsync.FromContinuations(FSharpFunc<Tuple<FSharpFunc<T, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit>.FromConverter(continuations =>
            {
                Task<T> task;
                try
                {
                    // start runs when the async is started, not when ofTask is called, and a
                    // synchronous throw goes to the error continuation instead of escaping.
                    task = start();
                }
                catch (Exception e)
                {
                    continuations.Item2.Invoke(e);
                    return null;
                }
                // ExecuteSynchronously runs the continuation on the thread that finished the task
                // when it can.
                task.ContinueWith(t =>
                {
                    // A canceled task cancels the async with a new OperationCanceledException; a
                    // fault with one inner exception passes that exception, and with several it
                    // passes the AggregateException.
                    if (t.IsCanceled) continuations.Item3.Invoke(new OperationCanceledException());
                    else if (t.IsFaulted) continuations.Item2.Invoke(t.Exception.InnerExceptions.Count == 1 ? t.Exception.InnerException : t.Exception);
                    else continuations.Item1.Invoke(t.Result);
                }, TaskContinuationOptions.ExecuteSynchronously);
                return null;
            }));
        }

        internal static FSharpAsync<Unit> ofTask(Func<Task> start)
        {
            // Adapts to the generic version, completing with null as F#'s Unit.
            return ofTask<Unit>(async () =>
            {
                await start();
                return null;
            });
        }

        /// <summary>
        /// Starts the async at once with default task options and no cancellation token.
        /// </summary>
        internal static Task<T> run<T>(FSharpAsync<T> computation) => FSharpAsync.StartAsTask(computation, null, null);

        /// <summary>Reads the stream from its current position to the end.</summary>
        public static FSharpAsync<byte[]> streamToBytes(IStream stream)
        {
            return ofTask(async () =>
            {
                // Grows to hold everything after the position, so memory use matches the stream's
                // remaining length.
                var result = new System.IO.MemoryStream();
                // Each read asks for at most Config.chunkSize bytes.
                var buffer = new byte[Config.chunkSize];
                int read;
                // Stops only on a 0-byte read; a short read just continues.
                while ((read = await run(stream.ReadAsync(buffer))) > 0)
                {
                    result.Write(buffer, 0, read);
                }
                return result.ToArray();
            });
        }

        /// <summary>The shared copy loop behind every IStream's CopyToAsync.</summary>
        internal static FSharpAsync<Unit> copyStream(IStream source, IStream destination, FSharpOption<int> bufferSize, FSharpOption<FSharpFunc<long, Unit>> onProgress, FSharpOption<long> count, FSharpOption<CancellationToken> cancellationToken, FSharpOption<bool> closeDestination)
        {
            return ofTask(async () =>
            {
                // A None option means the default; the default buffer size is Config.chunkSize
                // cast to int.
                var buffer = new byte[bufferSize == null ? (int)Config.chunkSize : bufferSize.Value];
                // Without a count the limit is long.MaxValue, so the copy ends only at the end of
                // the source.
                var remaining = count == null ? long.MaxValue : count.Value;
                long copied = 0L;
                while (remaining > 0)
                {
                    // Checked once per buffer, so cancellation stops the copy between buffers, not
                    // during a read or write.
                    cancellationToken?.Value.ThrowIfCancellationRequested();
                    // Each read is capped by what count still allows: with a 4096-byte buffer and
                    // 1000 bytes left, it asks for 1000.
                    var read = await run(source.ReadAsync(new Memory<byte>(buffer, 0, (int)Math.Min(buffer.Length, remaining))));
                    // The end of the source ends the copy even if count is not used up, and
                    // destination is still closed below when asked.
                    if (read == 0) break;
                    await run(destination.WriteAsync(new ReadOnlyMemory<byte>(buffer, 0, read)));
                    copied += read;
                    remaining -= read;
                    // Reports the running total, not the size of this buffer.
                    onProgress?.Value.Invoke(copied);
                }
                // Reached only after the loop ends normally; a failure or cancellation skips it
                // and leaves destination open.
                if (closeDestination != null && closeDestination.Value) destination.Close();
            });
        }

        /// <summary>
        /// A stream over a list of byte chunks that stays live: writes change the chunks in the
        /// list, so every stream opened on the same list sees them. New bytes past the end go into
        /// new chunks of at most bufferSize bytes.
        /// </summary>
        public sealed class MemoryStream : IStream
        {
            /// <summary>
            /// Used only for chunks appended past the end; existing chunks keep their sizes.
            /// </summary>
            internal readonly int bufferSize;

            /// <summary>
            /// The caller's list itself, not a copy; it is also the lock object, so transfers on
            /// streams sharing it do not interleave.
            /// </summary>
            internal readonly List<Memory<byte>> chunks;

            public MemoryStream(int bufferSize, List<Memory<byte>> chunks)
            {
                // A size below 1 becomes 1, so appending always makes progress.
                this.bufferSize = Math.Max(bufferSize, 1);
                this.chunks = chunks;
            }

            public long Position { get; set; }

            /// <summary>
            /// Summed over the chunks on each get.
            /// </summary>
            public long Length
            {
                get
                {
                    long length = 0L;
                    foreach (var chunk in chunks) length += chunk.Length;
                    return length;
                }
            }

            /// <summary>Copies between buffer and the chunks from Position on; returns the bytes moved.</summary>
            internal int transfer(Memory<byte> readInto, ReadOnlyMemory<byte> writeFrom, bool write)
            {
                // Walks the chunks keeping chunkStart, the stream offset of the current chunk; at
                // is where the next byte falls inside that chunk.
                lock (chunks)
                {
                    var wanted = write ? writeFrom.Length : readInto.Length;
                    int moved = 0;
                    long chunkStart = 0L;
                    foreach (var chunk in chunks)
                    {
                        if (moved == wanted) break;
                        // For example, with two 4-byte chunks, Position 6 and a 3-byte read, the
                        // first chunk gives at 6, past its length, so it is skipped. The second
                        // gives at 2 and copies min(4 - 2, 3) = 2 bytes, so the read returns 2.
                        var at = Position + moved - chunkStart;
                        // A chunk wholly before the position is skipped; once bytes have moved, at
                        // lands on 0 in each following chunk.
                        if (at < chunk.Length)
                        {
                            var n = (int)Math.Min(chunk.Length - at, wanted - moved);
                            if (write) writeFrom.Slice(moved, n).CopyTo(chunk.Slice((int)at, n));
                            else chunk.Slice((int)at, n).CopyTo(readInto.Slice(moved, n));
                            moved += n;
                        }
                        chunkStart += chunk.Length;
                    }
                    // A write running past the last chunk appends new chunks of copied bytes,
                    // while a read returns short at the end. Writing 10 bytes at the end with
                    // bufferSize 4 adds chunks of 4, 4 and 2.
                    while (write && moved < wanted)
                    {
                        var n = Math.Min(bufferSize, wanted - moved);
                        chunks.Add(new Memory<byte>(writeFrom.Slice(moved, n).ToArray()));
                        moved += n;
                    }
                    // Position advances by what was moved, so a read at the end returns 0.
                    Position += moved;
                    return moved;
                }
            }

            /// <summary>
            /// The transfer happens when ReadAsync is called, not when the async is started; the
            /// async only hands back the count.
            /// </summary>
            public FSharpAsync<int> ReadAsync(Memory<byte> buffer) => FSharpAsync.AwaitTask(Task.FromResult(transfer(buffer, default, false)));

            /// <summary>
            /// Unlike ReadAsync, the write runs each time the async is started.
            /// </summary>
            public FSharpAsync<Unit> WriteAsync(ReadOnlyMemory<byte> buffer) => ofTask(() => { transfer(default, buffer, true); return Task.CompletedTask; });

            public FSharpAsync<Unit> CopyToAsync(IStream destination, FSharpOption<int> bufferSize, FSharpOption<FSharpFunc<long, Unit>> onProgress, FSharpOption<long> count, FSharpOption<CancellationToken> cancellationToken, FSharpOption<bool> closeDestination) =>
                copyStream(this, destination, bufferSize, onProgress, count, cancellationToken, closeDestination);

            /// <summary>
            /// Close and Dispose do nothing, leaving the chunks in the list for other streams on
            /// it.
            /// </summary>
            public void Close()
            {
            }

            public void Dispose()
            {
            }
        }
    }

    [CompilationMapping(SourceConstructFlags.Module)]
    public static class StreamExtensions
    {
        /// <summary>A .NET stream as an IStream; closing it closes the .NET stream unless closeStream is Some false.</summary>
        public sealed class SystemStreamStream : Streams.IStream
        {
            internal readonly System.IO.Stream stream;

            internal readonly bool closeStream;

            public SystemStreamStream(System.IO.Stream stream, FSharpOption<bool> closeStream)
            {
                this.stream = stream;
                // None means close; only Some false keeps the .NET stream open.
                this.closeStream = closeStream == null || closeStream.Value;
            }

            public long Position
            {
                // Position and Length pass straight through, so seeking needs a .NET stream that
                // supports it.
                get => stream.Position;
                set => stream.Position = value;
            }

            public long Length => stream.Length;

            /// <summary>
            /// Each start issues a new ReadAsync on the .NET stream; AsTask turns its ValueTask
            /// into the Task that ofTask needs.
            /// </summary>
            public FSharpAsync<int> ReadAsync(Memory<byte> buffer) => Streams.ofTask(() => stream.ReadAsync(buffer).AsTask());

            public FSharpAsync<Unit> WriteAsync(ReadOnlyMemory<byte> buffer) => Streams.ofTask(() => stream.WriteAsync(buffer).AsTask());

            public FSharpAsync<Unit> CopyToAsync(Streams.IStream destination, FSharpOption<int> bufferSize, FSharpOption<FSharpFunc<long, Unit>> onProgress, FSharpOption<long> count, FSharpOption<CancellationToken> cancellationToken, FSharpOption<bool> closeDestination) =>
                Streams.copyStream(this, destination, bufferSize, onProgress, count, cancellationToken, closeDestination);

            public void Close()
            {
                // When the stream is kept open it is flushed instead, so written bytes reach it.
                if (closeStream) stream.Close();
                else stream.Flush();
            }

            public void Dispose() => Close();
        }

        /// <summary>An IStream as a .NET stream; disposing it closes the IStream unless closeStream is Some false.</summary>
        public sealed class IStreamWrapper : System.IO.Stream
        {
            internal readonly Streams.IStream stream;

            internal readonly bool closeStream;

            public IStreamWrapper(Streams.IStream stream, FSharpOption<bool> closeStream)
            {
                this.stream = stream;
                // None means close; only Some false leaves the IStream open on dispose.
                this.closeStream = closeStream == null || closeStream.Value;
            }

            /// <summary>
            /// Reported as true for every wrapped IStream, since the interface has reads, writes
            /// and a settable Position.
            /// </summary>
            public override bool CanRead => true;

            public override bool CanSeek => true;

            public override bool CanWrite => true;

            public override long Length => stream.Length;

            public override long Position
            {
                get => stream.Position;
                set => stream.Position = value;
            }

            /// <summary>
            /// Blocks until the async read finishes and returns 0 at the end, as a .NET stream
            /// does.
            /// </summary>
            public override int Read(byte[] buffer, int offset, int count) => Streams.run(stream.ReadAsync(new Memory<byte>(buffer, offset, count))).GetAwaiter().GetResult();

            public override void Write(byte[] buffer, int offset, int count) => Streams.run(stream.WriteAsync(new ReadOnlyMemory<byte>(buffer, offset, count))).GetAwaiter().GetResult();

            public override long Seek(long offset, System.IO.SeekOrigin origin)
            {
                // Turns the origin into an absolute Position: for End the offset is added to
                // Length, so -10 lands 10 bytes before the end.
                stream.Position = origin == System.IO.SeekOrigin.Begin ? offset : origin == System.IO.SeekOrigin.Current ? stream.Position + offset : stream.Length + offset;
                return stream.Position;
            }

            /// <summary>
            /// Nothing is buffered at this layer; each Write reaches the IStream before it returns.
            /// </summary>
            public override void Flush()
            {
            }

            /// <summary>
            /// IStream has no way to set a length.
            /// </summary>
            public override void SetLength(long value) => throw new NotSupportedException();

            protected override void Dispose(bool disposing)
            {
                // Closes the IStream only on Dispose, not from a finalizer, and only when
                // closeStream allows.
                if (disposing && closeStream) stream.Close();
                base.Dispose(disposing);
            }
        }
    }
}
