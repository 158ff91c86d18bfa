/*
 * Follows a shared file as an append-only log of framed messages. Registering with
 * NSFileCoordinator makes the system call PresentedItemChanged on this presenter's queue when the
 * file at url changes. Each call runs checkChange, which reads only the bytes past
 * currentReadLength, splits them into frames and hands every complete payload to onChange. A
 * failed read is reported to onChange as null and logged as an error event. Write returns an async
 * built from a PresenterWrite closure.
 */
namespace AlnoMex.Shared {
  using System;
  using Microsoft.FSharp.Core;
  
  [global::System.Serializable]
  [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
  public partial class AlbeVexFilePresenter : global::Foundation.NSFilePresenter {
    
    internal global::Foundation.NSUrl url;
    internal global::Microsoft.FSharp.Core.FSharpFunc<byte[], global::Microsoft.FSharp.Core.Unit> onChange;
    internal global::Foundation.NSOperationQueue queue;
    /// <summary>
    /// Byte offset up to which whole frames have been delivered. It starts at zero, so the first
    /// check reads the log from its first byte, and it is only advanced by whole frames.
    /// </summary>
    internal long currentReadLength;
    internal nuint zero;
    internal global::Microsoft.FSharp.Core.FSharpFunc<object, global::Microsoft.FSharp.Core.Unit> read;
    internal static byte[] magicNumber;
    internal static string version;
    internal bool canWrite;
    internal bool canRead;
    
    static AlbeVexFilePresenter() {
      magicNumber = new byte[] { 0x41, 0x56, 0x49, 0x50 };
      version = "1";
    }
    
    /// <summary>
    /// Watches the shared file at url; each message written to it after the presenter is added
    /// goes to onChange.
    /// </summary>
    public AlbeVexFilePresenter(global::Foundation.NSUrl url, global::Microsoft.FSharp.Core.FSharpFunc<byte[], global::Microsoft.FSharp.Core.Unit> onChange) {
      this.url = url;
      this.onChange = onChange;
      this.queue = new global::Foundation.NSOperationQueue();
      this.canWrite = true;
      this.canRead = true;
      // Registration comes last, after url, onChange and queue are set, because from here on the
      // system may ask for the URL and queue and deliver changes.
      global::Foundation.NSFileCoordinator.AddFilePresenter(this);
    }
    
    /// <summary>
    /// The file is a log of frames (magic number, Int32 length, payload). Reads the frames written
    /// since the last check and hands each payload to onChange; a frame still being written waits
    /// for the next change.
    /// </summary>
    internal void checkChange() {
      if (!global::System.IO.File.Exists(this.url.Path)) {
        return;
      }
      byte[] log;
      using (global::System.IO.FileStream file = new global::System.IO.FileStream(this.url.Path, global::System.IO.FileMode.Open, global::System.IO.FileAccess.Read, global::System.IO.FileShare.ReadWrite | global::System.IO.FileShare.Delete)) {
        // Clamping to the file length makes a file now shorter than currentReadLength give an
        // empty read rather than a position past the end. The share modes let a writer keep the
        // file open meanwhile.
        file.Position = global::System.Math.Min(this.currentReadLength, file.Length);
        log = new byte[file.Length - file.Position];
        file.ReadExactly(log);
      }
      // The header is the marker plus a four-byte length: 4 + 4 = 8 bytes.
      int header = magicNumber.Length + 4;
      int offset = 0;
      // Example: a 20-byte read holding one frame of length 10 uses 8 + 10 = 18 bytes, and offset
      // and currentReadLength both move by 18. The 2 leftover bytes are fewer than a header, so
      // they are read again on the next change.
      while (log.Length - offset >= header) {
        if (!new global::System.ReadOnlySpan<byte>(log, offset, magicNumber.Length).SequenceEqual(magicNumber)) {
          throw new global::System.IO.InvalidDataException("Bad frame in " + this.url.LastPathComponent);
        }
        // The length is read in the machine's byte order, so the writer must use the same order.
        int length = global::System.BitConverter.ToInt32(log, offset + magicNumber.Length);
        // A frame whose payload is not all in the file yet stops the loop without moving
        // currentReadLength, so the next change rereads it from its header.
        if (log.Length - offset - header < length) {
          break;
        }
        byte[] payload = new byte[length];
        global::System.Array.Copy(log, offset + header, payload, 0, length);
        offset += header + length;
        // currentReadLength advances before onChange runs, so a payload is not delivered again if
        // the callback throws. Frames delivered before a bad marker also stay counted.
        this.currentReadLength += header + length;
        this.onChange.Invoke(payload);
      }
    }
    
    public static byte[] MagicNumber {
      get {
        return magicNumber;
      }
    }
    
    public static string Version {
      get {
        return version;
      }
    }
    
    public global::Microsoft.FSharp.Core.FSharpFunc<object, global::Microsoft.FSharp.Core.Unit> Read {
      get {
        return this.read;
      }
      set {
        this.read = value;
      }
    }
    
    public bool CanWrite {
      get {
        return this.canWrite;
      }
      set {
        this.canWrite = value;
      }
    }
    
    public bool CanRead {
      get {
        return this.canRead;
      }
      set {
        this.canRead = value;
      }
    }
    
    public override void PresentedItemChanged() {
      try {
        global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>, global::System.IO.TextWriter, global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> changeFormat = new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>, global::System.IO.TextWriter, global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit, string>("Change: %s");
        global::Microsoft.FSharp.Core.PrintfModule.PrintFormatLineToTextWriter<global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>>(global::System.Console.Out, changeFormat).Invoke(this.url.LastPathComponent);
        this.checkChange();
      }
      catch (global::System.Exception e) {
        // Any failure, whether a bad marker, a read error or a throwing callback, reaches the
        // listener as a null payload before it is logged with its stack trace.
        this.onChange.Invoke(null);
        global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<string, string>, global::Microsoft.FSharp.Core.Unit, string, string> errorFormat = new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<string, string>, global::Microsoft.FSharp.Core.Unit, string, string, string>("Error Read App %s");
        string message = global::Microsoft.FSharp.Core.PrintfModule.PrintFormatToStringThen<global::Microsoft.FSharp.Core.FSharpFunc<string, string>>(errorFormat).Invoke(e.Message);
        global::WelsaRen.CoreState.logEvent.Invoke(global::Shared.EventType.NewError(message, e.StackTrace));
      }
    }
    
    /// <summary>
    /// FromContinuations defers the PresenterWrite work until the returned async is run, so calling
    /// Write alone writes nothing.
    /// </summary>
    public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Write(byte[] message) {
      return global::Microsoft.FSharp.Control.FSharpAsync.FromContinuations<global::Microsoft.FSharp.Core.Unit>(new global::FileProviderClosures.PresenterWrite(this, message));
    }
    
    /// <summary>
    /// The Export names bind these properties to the Objective-C selectors NSFilePresenter uses to
    /// find the presenter's queue and file.
    /// </summary>
    [global::Foundation.ExportAttribute("presentedItemOperationQueue")]
    public override global::Foundation.NSOperationQueue PesentedItemOperationQueue {
      get {
        return this.queue;
      }
    }
    
    [global::Foundation.ExportAttribute("presentedItemURL")]
    public override global::Foundation.NSUrl PresentedItemURL {
      get {
        return this.url;
      }
    }
  }
}
