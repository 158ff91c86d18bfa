/*
 * Holds the bodies of the IPC handler's receive and send and of the file presenter's write.
 * Receive takes the next message from the handler's channel. Send hands the bytes to the send-file
 * presenter's Write and reports true once it completes. Write appends one frame to the presented
 * file under a file coordinator.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Foundation;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using AlnoMex.Shared;

namespace FileProviderClosures
{
    /// <summary>
    /// Body of AlbeVexIPCHandler.Receive: the next message the presenter of the read file queued.
    /// </summary>
    [Serializable]
    internal sealed class IPCReceive : FSharpFunc<Unit, FSharpAsync<ReadOnlyMemory<byte>>>
    {
        public AlbeVexIPCHandler @this;
        public CancellationToken cancellationToken;

        [DebuggerNonUserCode]
        internal IPCReceive(AlbeVexIPCHandler @this, CancellationToken cancellationToken)
        {
            this.@this = @this;
            this.cancellationToken = cancellationToken;
        }

        public override FSharpAsync<ReadOnlyMemory<byte>> Invoke(Unit unitVar)
        {
            // ReadAsync waits until a message is queued or the token is cancelled; cancellation
            // ends the async without a value.
            FSharpAsync<byte[]> next = FSharpAsync.AwaitTask(@this.channel.Reader.ReadAsync(cancellationToken).AsTask());
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(next, FSharpFunc<byte[], FSharpAsync<ReadOnlyMemory<byte>>>.FromConverter(data => ExtraTopLevelOperators.DefaultAsyncBuilder.Return(new ReadOnlyMemory<byte>(data))));
        }
    }

    /// <summary>
    /// Body of AlbeVexIPCHandler.Send: writes the message to the send file; true once written.
    /// </summary>
    [Serializable]
    internal sealed class IPCSend : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        public AlbeVexIPCHandler @this;
        public byte[] data;

        [DebuggerNonUserCode]
        internal IPCSend(AlbeVexIPCHandler @this, byte[] data)
        {
            this.@this = @this;
            this.data = data;
        }

        public override FSharpAsync<bool> Invoke(Unit unitVar)
        {
            // The result is always true; a failed write surfaces as an exception from the async,
            // not as false.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(@this.sendFilePresenter.Write(data), FSharpFunc<Unit, FSharpAsync<bool>>.FromConverter(written => ExtraTopLevelOperators.DefaultAsyncBuilder.Return(true)));
        }
    }

    /// <summary>
    /// Body of AlbeVexFilePresenter.Write: appends one frame to the presented file through a file
    /// coordinator, which tells the file's other presenters.
    /// </summary>
    [Serializable]
    internal sealed class PresenterWrite : FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit>
    {
        public AlbeVexFilePresenter @this;
        public byte[] message;

        [DebuggerNonUserCode]
        internal PresenterWrite(AlbeVexFilePresenter @this, byte[] message)
        {
            this.@this = @this;
            this.message = message;
        }

        public override Unit Invoke(Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> tupledArg)
        {
            Exception failure = null;
            try
            {
                NSError error;
                // Passing the presenter to the coordinator keeps it from being told of its own
                // write.
                new NSFileCoordinator(@this).CoordinateWrite(@this.url, (NSFileCoordinatorWritingOptions)0, out error, writeUrl =>
                {
                    // Append keeps earlier frames, and the sharing flags let other holders keep
                    // the file open. A frame is MagicNumber, the payload length as four bytes in
                    // machine byte order, then the payload: a 10-byte message adds MagicNumber
                    // plus 14 bytes.
                    using (FileStream file = new FileStream(writeUrl.Path, FileMode.Append, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete))
                    {
                        file.Write(AlbeVexFilePresenter.MagicNumber);
                        file.Write(BitConverter.GetBytes(message.Length));
                        file.Write(message);
                    }
                });
                // The coordinator reports its failure through error rather than by throwing.
                if (error != null)
                {
                    failure = new NSErrorException(error);
                }
            }
            catch (Exception e)
            {
                failure = e;
            }
            // Runs after the try, so only one of success or failure is reported.
            return failure == null ? tupledArg.Item1.Invoke(null) : tupledArg.Item2.Invoke(failure);
        }
    }
}
