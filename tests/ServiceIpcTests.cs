/*
 * Runs the service side in process and reaches it two ways. One is an IPC client paired with an
 * IPC server that exchange temp files in the test folder. The other is the file provider extension
 * talking to a served core found through the app group container. Both read a drive folder holding
 * docs/a.txt ("hello world", 11 bytes), mounted under "/<device id>/drive". The class changes
 * process-wide state (APP_DATA_DIR and the extension's cached core), so it sits in a collection
 * with parallel runs switched off. Dispose cancels the servers, clears that state and deletes the
 * folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using AlnoMex.Shared;
using FileProvider;
using Foundation;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Shared;
using SoldeVia;
using WelsaRen;
using Xunit;
using static WelsaRen.CoreTypes;

/// <summary>These set the app data folder and the extension's core, so they run alone.</summary>
[CollectionDefinition("service", DisableParallelization = true)]
public class ServiceCollection
{
}

[Collection("service")]
public class ServiceIpcTests : IDisposable
{
    readonly string folder = Directory.CreateTempSubdirectory("service-ipc-").FullName;
    readonly string deviceId = Guid.NewGuid().ToString();
    readonly string drive;
    /// <summary>
    /// Cancelled in Dispose to stop Serve and the service loop that the tests start.
    /// </summary>
    readonly CancellationTokenSource stop = new CancellationTokenSource();

    public ServiceIpcTests()
    {
        drive = Directory.CreateDirectory(Path.Combine(folder, "drive")).FullName;
        Directory.CreateDirectory(Path.Combine(drive, "docs"));
        File.WriteAllText(Path.Combine(drive, "docs", "a.txt"), "hello world");
    }

    public void Dispose()
    {
        stop.Cancel();
        lock (FileProviderClass.SyncRoot) FileProviderClass.CachedValue = null;
        Environment.SetEnvironmentVariable("APP_DATA_DIR", null);
        Directory.Delete(folder, true);
    }

    /// <summary>
    /// The mount key is a slash, the device id, and then the drive folder's name "drive".
    /// </summary>
    string DriveKey => "/" + deviceId + "/drive";

    static T Run<T>(FSharpAsync<T> computation) => FSharpAsync.RunSynchronously(computation, null, null);

    static byte[] ReadAll(Streams.IStream stream)
    {
        using var copy = new MemoryStream();
        // Blocks until the remote stream has been copied into memory, then returns the bytes.
        Run(stream.CopyToAsync(new StreamExtensions.SystemStreamStream(copy, FSharpOption<bool>.Some(false)), null, null, null, null, null));
        return copy.ToArray();
    }

    [Fact]
    public void ClientMirrorsTheModelCallsTheVfsAndStreamsAFile()
    {
        var core = new TestCore(new Dictionary<string, string> { ["DeviceId"] = deviceId, ["DrivePaths"] = "[\"" + drive + "\"]" });
        var url = NSUrl.FromFilename(folder);
        // The client handler's two files and the server's stream and copy handlers all live in the
        // same folder URL. The server is served with the copy handler for "1", and the test
        // expects the client to reach it through these files.
        var clientHandler = new AlbeVexIPCHandler(url.Append("tms-1.bin", false), url.Append("tmc-1.bin", false), FuncConvert.FromAction<Unit>(_ => { }));
        var server = IPC.createIPCServer(core.Client, Closures.TempFileHandling.Mac.CreateStreamHandlerFactory<Guid>(url));
        _ = server.Serve(Closures.TempFileHandling.Mac.CreateCopyHandlerFactory<string>(url).Invoke("1"), stop.Token);
        var client = IPC.createIPCClient(core.Client.Model.Dependencies, clientHandler, AlbeVexFileProvider.FileProvider.CreateIpcHandler<Guid>(url));

        // The client mirrors the core's model, so it has the same public key. A rename dispatched
        // through the client changes the display name on both sides.
        Assert.Equal(core.Client.Model.Id.PublicKey, client.Model.Id.PublicKey);
        client.Dispatch(CoreMsg.NewName("renamed"));
        TestCore.WaitFor(() => client.Model.DisplayName == "renamed");
        Assert.Equal("renamed", core.Client.Model.DisplayName);

        // Listing docs over IPC gives one entry: its full VFS path and file metadata with size 11.
        var entries = Run(FSharp.Control.AsyncSeq.toArrayAsync(client.Model.VFS.EnumerateEntries(DriveKey + "/docs", null, null, null, null, null)));
        var file = Assert.Single(entries);
        Assert.Equal(DriveKey + "/docs/a.txt", file.Item1);
        Assert.Equal(11L, ((EntryMetadata.File)file.Item2).Item.Size);
        // A missing file comes back through IPC as an IOException whose message contains "No such
        // file".
        var missing = Assert.Throws<IOException>(() => Run(client.Model.VFS.GetFileMetadata(DriveKey + "/none.txt")));
        Assert.Contains("No such file", missing.Message);

        // The same stream both reads and writes. After writing "hi" at position 0 the drive file
        // holds only "hi", not "hillo world".
        using (var stream = Run(client.Model.VFS.OpenFile(DriveKey + "/docs/a.txt")))
        {
            Assert.Equal("hello world", Encoding.UTF8.GetString(ReadAll(stream)));
            stream.Position = 0;
            Run(stream.WriteAsync(Encoding.UTF8.GetBytes("hi")));
        }
        Assert.Equal("hi", File.ReadAllText(Path.Combine(drive, "docs", "a.txt")));
        // Waits until the stream's "tmss-" temp files have been removed from the folder after
        // disposal.
        TestCore.WaitFor(() => Directory.GetFiles(folder, "tmss-*").Length == 0);
    }

    [Fact]
    public void ExtensionEnumeratesAndFetchesThroughTheServiceCore()
    {
        // APP_DATA_DIR is set before the core is built. settings.json in the group container gives
        // the core the device id and the drive.
        Environment.SetEnvironmentVariable("APP_DATA_DIR", Path.Combine(folder, "appdata"));
        var groupUrl = NSFileManager.DefaultManager.GetContainerUrl(FileProviderClass.AppGroupIdentifier);
        File.WriteAllText(Path.Combine(groupUrl.Path, "settings.json"), System.Text.Json.JsonSerializer.Serialize(new Dictionary<string, string> { ["DeviceId"] = deviceId, ["DrivePaths"] = "[\"" + drive + "\"]" }));
        var core = FileProviderClass.BuildCoreClient(Service.Program.ServiceDependencies.Instance);
        Task.Run(() => Service.Program.serve(groupUrl, core, stop.Token));
        // The cached core is cleared so the extension does not reuse a core set by another test;
        // the assertions expect answers from the core served here.
        lock (FileProviderClass.SyncRoot) FileProviderClass.CachedValue = null;
        INSFileProviderReplicatedExtension extension = new FileProviderClass(new NSFileProviderDomain("io.albevex.tests", "Tests"));
        string root = NSFileProviderItemIdentifier.RootContainer;

        // Enumerates the docs folder by its identifier, and the observer is given up to 30 seconds
        // to finish.
        var enumerator = extension.GetEnumerator(root + DriveKey + "/docs", null, out NSError enumeratorError);
        Assert.Null(enumeratorError);
        var observer = new Observer();
        enumerator.EnumerateItems(observer, null);
        Assert.True(observer.Finished.Wait(TimeSpan.FromSeconds(30)));
        Assert.Equal(new[] { "a.txt" }, observer.Items.Select(item => item.Filename).ToArray());

        var fetched = new TaskCompletionSource<string>();
        // FetchContents hands back a URL to a local copy, which the callback reads. On an error
        // the result is "error", which fails the equality check.
        extension.FetchContents(root + DriveKey + "/docs/a.txt", null, null, (url, item, error) => fetched.TrySetResult(error == null ? File.ReadAllText(url.Path) : "error"));
        Assert.Equal("hello world", fetched.Task.Result);

        var missing = new TaskCompletionSource<NSError>();
        extension.GetItem(root + DriveKey + "/none.txt", null, (item, error) => missing.TrySetResult(error));
        // The enum is cast through long to nint so it can be compared with the NSError's Code,
        // which must be NoSuchItem.
        Assert.Equal((nint)(long)NSFileProviderError.NoSuchItem, missing.Task.Result.Code);
    }

    /// <summary>
    /// Collects enumerated items and sets Finished on either kind of finish. A failed enumeration
    /// therefore shows up as the wrong items rather than as a timeout.
    /// </summary>
    sealed class Observer : NSObject, INSFileProviderEnumerationObserver
    {
        public readonly List<INSFileProviderItem> Items = new List<INSFileProviderItem>();
        public readonly ManualResetEventSlim Finished = new ManualResetEventSlim();

        public void DidEnumerateItems(INSFileProviderItem[] updatedItems) => Items.AddRange(updatedItems);

        public void FinishEnumerating(NSData nextPage) => Finished.Set();

        public void FinishEnumerating(NSError error) => Finished.Set();
    }
}
