/*
 * Builds F# function objects that turn an id into an IPC handler backed by temp files in a shared
 * group folder, plus helpers that delete such files and move byte arrays through a channel. The
 * copy factory names two files "tmc-<id>.bin" and "tms-<id>.bin" and gives the handler a cleanup
 * that does nothing. The stream factory first creates empty "tmss-<id>.bin" and "tmsc-<id>.bin"
 * files, logs each step to the console, and gives the handler a cleanup that deletes both files.
 * The static constructor resets FQFS.temp before any member of Mac is used.
 */
using System;
using Foundation;
using System.Text.Json;
using static WelsaRen.CoreClient;
using System.Runtime.InteropServices;
using System.IO.Pipes;
using AppKit;
using System.Text.Json.Serialization;
using System.Net.Sockets;
using IOPath = System.IO.Path;
using UniformTypeIdentifiers;
using System.Collections.Concurrent;
using System.Threading.Channels;
using System.IO;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Service;
using AlnoMex.Shared;
using CoreGraphics;
using System.Linq;
using System.Buffers;

namespace Closures.TempFileHandling;

static partial class Mac
{
  /// <summary>
  /// Volatile.Write has release semantics, so a thread that reads initializationStep as 2 also sees
  /// the empty temp value written just before it.
  /// </summary>
  static Mac()
  {
    FQFS.temp = "";
    System.Threading.Volatile.Write(ref FQFS.initializationStep, 2);
  }

  internal static int Counter;

  /// <summary>
  /// The returned closure keeps groupUrl, so each later call with an id builds a new handler under
  /// the same folder.
  /// </summary>
  internal static FSharpFunc<T, IPCHandler> CreateCopyHandlerFactory<T>(Foundation.NSUrl groupUrl) => 
    new CopyHandlerFactory<T>(groupUrl);

  internal static FSharpFunc<T, IPCHandler> CreateStreamHandlerFactory<T>(Foundation.NSUrl groupUrl) => 
    new StreamHandlerFactory<T>(groupUrl);

  [Serializable]
  internal sealed class TempFileDeleter : FSharpFunc<FileInfo, Microsoft.FSharp.Core.Unit>
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal TempFileDeleter()
    {
    }

    public override Microsoft.FSharp.Core.Unit Invoke(FileInfo file)
    {
      // Only files named like this factory's outputs are removed: "tmss-7.bin" (Extension ".bin")
      // is deleted, while "log.bin" or "tmss-7.txt" is left alone; both branches return null, the
      // F# unit value.
      if (file.Name.StartsWith("tm") && file.Extension.EndsWith("bin"))
      {
        file.Delete();
        return null;
      }
      return null;
    }

    /// <summary>
    /// The deleter holds no state, so one shared instance serves every caller.
    /// </summary>
    internal static readonly TempFileDeleter Instance = new TempFileDeleter();
  }

  [Serializable]
  internal sealed class PathToFileInfo : FSharpFunc<string, FileInfo>
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal PathToFileInfo()
    {
    }

    public override FileInfo Invoke(string path) => new FileInfo(path);

    internal static readonly PathToFileInfo Instance = new PathToFileInfo();
  }

  [Serializable]
  internal sealed class ChannelWriteAction : FSharpFunc<byte[], Microsoft.FSharp.Core.Unit>
  {
    public System.Threading.Channels.Channel<byte[]> channel;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal ChannelWriteAction(System.Threading.Channels.Channel<byte[]> channel) =>
      this.channel = channel;

    public override Microsoft.FSharp.Core.Unit Invoke(byte[] data)
    {
      // TryWrite returns at once and never waits for space in the channel; the function returns
      // unit in every case.
      bool written = channel.Writer.TryWrite(data);
      return null;
    }
  }

  [Serializable]
  internal sealed class NoOpAction : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
  {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal NoOpAction()
    {
    }

    /// <summary>
    /// Passed where a handler needs a cleanup action but has no files of its own to remove.
    /// </summary>
    public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar) => 
      null;

    internal static readonly NoOpAction Instance = new NoOpAction();
  }

  [Serializable]
  internal sealed class CopyHandlerFactory<T> : FSharpFunc<T, IPCHandler>
  {
    public Foundation.NSUrl groupUrl;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal CopyHandlerFactory(Foundation.NSUrl groupUrl) =>
      this.groupUrl = groupUrl;

    /// <summary>
    /// The id is formatted through ToString and F# "%s", so id 42 gives "tmc-42.bin" and
    /// "tms-42.bin" under groupUrl; the false flag marks each appended path as a file, not a
    /// directory.
    /// </summary>
    public override IPCHandler Invoke(T id) => 
      new AlbeVexIPCHandler(groupUrl.Append(
        PrintfModule.PrintFormatToStringThen<FSharpFunc<string, string>>(
          new PrintfFormat<FSharpFunc<string, string>, Microsoft.FSharp.Core.Unit, string, string, string>(
            "tmc-%s.bin")).Invoke(((object) id).ToString())
        , false), groupUrl.Append(
      PrintfModule.PrintFormatToStringThen<FSharpFunc<string, string>>(
        new PrintfFormat<FSharpFunc<string, string>, Microsoft.FSharp.Core.Unit, string, string, string>(
          "tms-%s.bin")).Invoke(((object) id).ToString())
      , false), NoOpAction.Instance);
  }

  [Serializable]
  internal sealed class TempFileCleanupAction : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
  {
    public Foundation.NSUrl tmssUrl;
    public Foundation.NSUrl tmscUrl;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal TempFileCleanupAction(Foundation.NSUrl tmssUrl, Foundation.NSUrl tmscUrl)
    {
      this.tmssUrl = tmssUrl;
      this.tmscUrl = tmscUrl;
    }

    /// <summary>
    /// File.Delete does not throw when a file is already gone, so running this cleanup twice is
    /// harmless for missing files.
    /// </summary>
    public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
    {
      File.Delete(tmssUrl.Path);
      File.Delete(tmscUrl.Path);
      return null;
    }
  }

  [Serializable]
  internal sealed class StreamHandlerFactory<T> : FSharpFunc<T, IPCHandler>
  {
    public Foundation.NSUrl groupUrl;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal StreamHandlerFactory(Foundation.NSUrl groupUrl) =>
      this.groupUrl = groupUrl;

    /// <summary>
    /// Both files are created before the handler is built, so each path already exists when the
    /// handler receives it.
    /// </summary>
    public override IPCHandler Invoke(T streamId)
    {
      PrintfModule.PrintFormatLineToTextWriter(Console.Out,
        new PrintfFormat<Microsoft.FSharp.Core.Unit, TextWriter, Microsoft.FSharp.Core.Unit,
          Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("Building Stream"));
      var tmssUrl = groupUrl.Append(
        PrintfModule.PrintFormatToStringThen<FSharpFunc<string, string>>(
          new PrintfFormat<FSharpFunc<string, string>, Microsoft.FSharp.Core.Unit, string, string, string>(
            "tmss-%s.bin")).Invoke(((object) streamId).ToString()), false);
      var tmscUrl = groupUrl.Append(
        PrintfModule.PrintFormatToStringThen<FSharpFunc<string, string>>(
          new PrintfFormat<FSharpFunc<string, string>, Microsoft.FSharp.Core.Unit, string, string, string>(
            "tmsc-%s.bin")).Invoke(((object) streamId).ToString()), false);
      // Writing an empty string creates the file, or truncates it to zero length if a file from an
      // earlier stream with the same id is still there.
      File.WriteAllText(tmssUrl.Path, "");
      printStreamFile(tmssUrl.Path);
      File.WriteAllText(tmscUrl.Path, "");
      printStreamFile(tmscUrl.Path);      
      PrintfModule.PrintFormatLineToTextWriter(Console.Out,
        new PrintfFormat<Microsoft.FSharp.Core.Unit, TextWriter, Microsoft.FSharp.Core.Unit,
          Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("Files Created"));
      // The handler gets tmscUrl first and tmssUrl second, the reverse of the order in which they
      // were created, and gets a cleanup action that deletes both.
      IPCHandler presenter = new AlbeVexIPCHandler(tmscUrl,
        tmssUrl, new TempFileCleanupAction(tmssUrl, tmscUrl));
      PrintfModule.PrintFormatLineToTextWriter(Console.Out,
        new PrintfFormat<Microsoft.FSharp.Core.Unit, TextWriter, Microsoft.FSharp.Core.Unit,
          Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>("Presenter added"));
      return presenter;
    }
  }

  [Serializable]
  internal sealed class ChannelReadAction : FSharpFunc<Microsoft.FSharp.Core.Unit, ReadOnlyMemory<byte>>
  {
    public System.Threading.Channels.Channel<byte[]> channel;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal ChannelReadAction(System.Threading.Channels.Channel<byte[]> channel) =>
      this.channel = channel;

    /// <summary>
    /// RunSynchronously blocks the calling thread until an item arrives; the default token never
    /// cancels, so the call waits indefinitely on an empty channel, and it throws if the channel
    /// has been completed and drained.
    /// </summary>
    public override ReadOnlyMemory<byte> Invoke(Microsoft.FSharp.Core.Unit unitVar0) => 
      new ReadOnlyMemory<byte>(
        FSharpAsync.RunSynchronously(
          FSharpAsync.AwaitTask(channel.Reader.ReadAsync(new System.Threading.CancellationToken()).AsTask()),
          (FSharpOption<int>) null, (FSharpOption<System.Threading.CancellationToken>) null));
  }
}
