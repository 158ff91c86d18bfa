/*
 * Carries byte messages between two processes over a pair of shared files. The receive presenter's
 * change callback is Enqueue, which puts each incoming payload into an unbounded channel. Receive
 * builds an async from an IPCReceive closure over this handler. Send copies the buffer and builds
 * an async from an IPCSend closure. Dispose releases both presenters and then calls onDispose.
 */
namespace AlnoMex.Shared {
  using System;
  using Microsoft.FSharp.Core;
  
  [global::System.Serializable]
  [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
  public class AlbeVexIPCHandler : global::System.IDisposable, global::WelsaRen.CoreClient.IPCHandler {
    
    internal global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onDispose;
    internal global::System.Threading.Channels.Channel<byte[]> channel;
    internal AlbeVexFilePresenter sendFilePresenter;
    internal AlbeVexFilePresenter receiveFilePresenter;
    
    /// <summary>
    /// Messages are received from readUrl and sent to writeUrl; the other side passes the two
    /// files the other way round.
    /// </summary>
    public AlbeVexIPCHandler(global::Foundation.NSUrl readUrl, global::Foundation.NSUrl writeUrl, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onDispose) {
      this.onDispose = onDispose;
      // Because the channel is unbounded, TryWrite in Enqueue never turns an item away for lack of
      // space. A failed read in the receive presenter arrives here as a null array.
      this.channel = global::System.Threading.Channels.Channel.CreateUnbounded<byte[]>();
      // The send presenter watches the file this side writes to, and its change callback is
      // ByteArrayIgnorer.Instance.
      this.sendFilePresenter = new AlbeVexFilePresenter(writeUrl, global::AlbeVexFileProvider.FileProvider.ByteArrayIgnorer.Instance);
      this.receiveFilePresenter = new AlbeVexFilePresenter(readUrl, global::Microsoft.FSharp.Core.FuncConvert.FromAction<byte[]>(this.Enqueue));
    }
    
    internal void Enqueue(byte[] data) {
      this.channel.Writer.TryWrite(data);
    }
    
    global::Microsoft.FSharp.Control.FSharpAsync<global::System.ReadOnlyMemory<byte>> global::WelsaRen.CoreClient.IPCHandler.Receive(global::System.Threading.CancellationToken cancellationToken) {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::System.ReadOnlyMemory<byte>>(new global::FileProviderClosures.IPCReceive(this, cancellationToken));
    }
    
    global::Microsoft.FSharp.Control.FSharpAsync<bool> global::WelsaRen.CoreClient.IPCHandler.Send(global::System.ReadOnlySpan<byte> buffer) {
      // The span is copied to an array because a ReadOnlySpan cannot be captured by a closure that
      // outlives this call.
      byte[] data = buffer.ToArray();
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new global::FileProviderClosures.IPCSend(this, data));
    }
    
    /// <summary>
    /// Both presenters are disposed before onDispose runs. KeepAlive keeps sendFilePresenter from
    /// being collected before this point.
    /// </summary>
    void global::System.IDisposable.Dispose() {
      global::System.GC.KeepAlive(this.sendFilePresenter);
      this.sendFilePresenter.Dispose();
      this.receiveFilePresenter.Dispose();
      // Null is the F# unit value passed to the callback.
      this.onDispose.Invoke(null);
    }
  }
}
