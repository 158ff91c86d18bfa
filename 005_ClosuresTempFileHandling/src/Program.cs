using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Closures.TempFileHandling;
using Foundation;
using Microsoft.FSharp.Core;
using SoldeVia;
using static WelsaRen.CoreClient;
using static WelsaRen.CoreTypes;

namespace Service;

/// <summary>What the service mode keeps for the whole run.</summary>
public static class FQFS
{
  /// <summary>The user given after -d.</summary>
  public static string User;

  public static string temp;

  /// <summary>The Mac module's initializer stores its step number here.</summary>
  public static int initializationStep;
}

/// <summary>
/// The service (-d user): the core over the app's storage, with the app's file systems, served
/// to the extension over the temp-file IPC in the app-group container until SIGINT or SIGTERM.
/// Each client announces itself with an empty tmc-&lt;id&gt;.bin; the service answers on tms-&lt;id&gt;.bin.
/// </summary>
public static class Program
{
  public static int main(string[] args)
  {
    Console.WriteLine($"Service for user {FQFS.User}");
    NSUrl groupUrl = NSFileManager.DefaultManager.GetContainerUrl(FileProviderClass.AppGroupIdentifier);
    foreach (string leftover in Directory.GetFiles(groupUrl.Path))
    {
      Mac.TempFileDeleter.Instance.Invoke(Mac.PathToFileInfo.Instance.Invoke(leftover));
    }
    ICoreClient<CoreModel, CoreMsg> core = FileProviderClass.BuildCoreClient(ServiceDependencies.Instance);
    foreach (var mount in core.Model.VFS.GetMounts())
    {
      Console.WriteLine($"Serving {mount.Key} ({mount.Value.Name}) from {(mount.Value.NativePath == "" ? "memory" : mount.Value.NativePath)}");
    }
    using CancellationTokenSource stop = new CancellationTokenSource();
    Action<PosixSignalContext> onSignal = signal => { signal.Cancel = true; stop.Cancel(); };
    using PosixSignalRegistration interrupt = PosixSignalRegistration.Create(PosixSignal.SIGINT, onSignal);
    using PosixSignalRegistration terminate = PosixSignalRegistration.Create(PosixSignal.SIGTERM, onSignal);
    serve(groupUrl, core, stop.Token);
    Console.WriteLine("Service stopped");
    return 0;
  }

  /// <summary>Serves the core to each client that announces itself in the folder, until stopped.</summary>
  internal static void serve(NSUrl groupUrl, ICoreClient<CoreModel, CoreMsg> core, CancellationToken stop)
  {
    WelsaRen.IPC.IPCServer server = WelsaRen.IPC.createIPCServer(core, Mac.CreateStreamHandlerFactory<Guid>(groupUrl));
    FSharpFunc<string, IPCHandler> clientHandlers = Mac.CreateCopyHandlerFactory<string>(groupUrl);
    Console.WriteLine($"Listening in {groupUrl.Path}");
    HashSet<string> served = new HashSet<string>();
    List<Task> sessions = new List<Task>();
    while (!stop.IsCancellationRequested)
    {
      foreach (string announced in Directory.GetFiles(groupUrl.Path, "tmc-*.bin"))
      {
        string id = Path.GetFileNameWithoutExtension(announced).Substring("tmc-".Length);
        if (served.Add(id))
        {
          Console.WriteLine($"Serving client {id}");
          sessions.Add(server.Serve(clientHandlers.Invoke(id), stop));
        }
      }
      stop.WaitHandle.WaitOne(200);
    }
    Task.WaitAll(sessions.ToArray(), 5000);
  }

  /// <summary>The app's dependencies for a Mac desktop core: shared folders are local folders.</summary>
  [Serializable]
  internal sealed class ServiceDependencies : FSharpFunc<StringStorage, Dependencies>
  {
    public override Dependencies Invoke(StringStorage storage) =>
      new Dependencies(storage, AlbeVexFileProvider.FileProvider.MachineNameProvider.Instance, AlbeVexFileProvider.FileProvider.NotificationIgnorer.Instance, FileSystemCreator.Instance,
        AlbeVexFileProvider.FileProvider.EmptyStringProvider.Instance, AlbeVexFileProvider.FileProvider.StringIgnorer.Instance, AlbeVexFileProvider.FileProvider.AlwaysFalse.Instance, Shared.DeviceType.Mac, RuntimeInformation.RuntimeIdentifier);

    internal static readonly ServiceDependencies Instance = new ServiceDependencies();
  }

  [Serializable]
  internal sealed class FileSystemCreator : FSharpFunc<string, FSharpOption<WelsaRen.Dependencies.IFileSystem>>
  {
    public override FSharpOption<WelsaRen.Dependencies.IFileSystem> Invoke(string path) =>
      FSharpOption<WelsaRen.Dependencies.IFileSystem>.Some(WelsaRen.FileSystem.FS(path, Mac.NoOpAction.Instance));

    internal static readonly FileSystemCreator Instance = new FileSystemCreator();
  }
}
