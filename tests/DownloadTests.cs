/*
 * Drives the download manager built over a TestCore. It copies files from a temp folder, mounted
 * in the VFS as "/src", into a temp download folder. The tests check finishing, adding the same
 * path twice, pause and resume, failure followed by retry or re-add, and log-out. xUnit makes a
 * new instance per test, so each test gets its own folders, and Dispose logs out and deletes them.
 * Add and Current read the manager's model right after Dispatch, while the copy runs in the
 * background and is awaited with WaitFor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Shared;
using WelsaRen;
using Xunit;
using static Services.DownloadManager.Types;
using DownloadCommands = Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Services.DownloadManager.Types.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>;

[Collection("core")]
public sealed class DownloadTests : IDisposable
{
    readonly string source = Directory.CreateTempSubdirectory("source-").FullName;
    readonly string downloads = Directory.CreateTempSubdirectory("downloads-").FullName;
    readonly TestCore core;
    readonly CoreTypes.ICoreClient<Model, Msg> manager;

    public DownloadTests()
    {
        core = new TestCore(new Dictionary<string, string> { ["DownloadPath"] = downloads });
        // Mounts the source folder at "/src", so a download path such as "/src/photo.png" names a
        // file in it.
        core.Client.Model.VFS.Mount("/src", FileSystem.FS(source, FuncConvert.FromAction(() => { })), false, 0, EntryMetadata.Folder);
        var deps = new DownloadDependencies(core.Client);
        // Built as 004's Program builds the download client.
        manager = CoreClient.createCoreClient(deps,
            FuncConvert.FromFunc<DownloadDependencies, Tuple<Model, DownloadCommands>>(Services.DownloadManager.State.init),
            FuncConvert.FromFunc<Msg, Model, Tuple<Model, DownloadCommands>>((msg, model) => Services.DownloadManager.State.update(deps, msg, model)),
            FuncConvert.FromAction<Model>(_ => { }));
    }

    public void Dispose()
    {
        manager.Dispatch(Msg.LogOut);
        // Logging out stops any copy still running, and the short sleep gives it time to end
        // before its folders are deleted.
        Thread.Sleep(50);
        Directory.Delete(source, true);
        Directory.Delete(downloads, true);
    }

    byte[] SourceFile(string name, int length)
    {
        var bytes = new byte[length];
        // Seeding Random with the length makes the content depend only on the length; the bytes
        // are returned so the copy can be compared with them.
        new Random(length).NextBytes(bytes);
        File.WriteAllBytes(Path.Combine(source, name), bytes);
        return bytes;
    }

    DownloadModel Add(string path, string name)
    {
        manager.Dispatch(Msg.NewAddDownloadDefault(FileSource.NewPath(path), name));
        // The new entry's id is found through CopyFromMap, which maps the source path to the
        // download id, so the entry must exist as soon as Dispatch returns.
        return manager.Model.Downloads[manager.Model.CopyFromMap[path]];
    }

    /// <summary>
    /// Returns the latest record for the download, because the record passed in is a snapshot from
    /// when it was read.
    /// </summary>
    DownloadModel Current(DownloadModel download) => manager.Model.Downloads[download.Id];

    [Fact]
    public void CopiesAVfsFileIntoTheDownloadFolderOnce()
    {
        var bytes = SourceFile("photo.png", 300_000);
        var download = Add("/src/photo.png", "photo.png");
        TestCore.WaitFor(() => Current(download).State.IsFinished);
        Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(downloads, "photo.png")));
        Assert.Equal(300_000L, Current(download).BytesCopied);
        Assert.Equal(300_000L, Current(download).TotalBytes);

        // Adding the same path a second time creates no new entry.
        Add("/src/photo.png", "photo.png");
        Assert.Single(manager.Model.Downloads);
    }

    [Fact]
    public void PauseStopsTheCopyAndResumeFinishesIt()
    {
        // 24 MB, so the copy is still running when Pause is sent right after Add.
        var bytes = SourceFile("video.mp4", 24_000_000);
        var download = Add("/src/video.mp4", "video.mp4");
        manager.Dispatch(Msg.NewPause(download.Id));
        Thread.Sleep(1000);
        var paused = Current(download);
        Assert.True(paused.State.IsPaused);
        var onDisk = new FileInfo(Path.Combine(downloads, "video.mp4")).Length;
        // The partial file is smaller than the source and does not grow over a further 200 ms,
        // showing the copy really stopped.
        Assert.True(onDisk < 24_000_000);
        Thread.Sleep(200);
        Assert.Equal(onDisk, new FileInfo(Path.Combine(downloads, "video.mp4")).Length);

        manager.Dispatch(Msg.NewResume(download.Id));
        TestCore.WaitFor(() => Current(download).State.IsFinished);
        Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(downloads, "video.mp4")));
    }

    [Fact]
    public void APathThatDoesNotExistEndsFailedAndRetryStartsAgain()
    {
        var download = Add("/src/missing.txt", "missing.txt");
        // The missing source makes the entry end Failed; once the file exists, Retry restarts the
        // same entry.
        TestCore.WaitFor(() => Current(download).State.IsFailed);

        var bytes = SourceFile("missing.txt", 1000);
        manager.Dispatch(Msg.NewRetry(download.Id));
        TestCore.WaitFor(() => Current(download).State.IsFinished);
        Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(downloads, "missing.txt")));
    }

    [Fact]
    public void AddingAFailedPathAgainDownloadsIt()
    {
        var download = Add("/src/late.txt", "late.txt");
        TestCore.WaitFor(() => Current(download).State.IsFailed);

        var bytes = SourceFile("late.txt", 1000);
        // Adding a path whose entry failed returns that same entry and starts it again rather than
        // making a new one.
        Assert.Equal(download.Id, Add("/src/late.txt", "late.txt").Id);
        TestCore.WaitFor(() => Current(download).State.IsFinished);
        Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(downloads, "late.txt")));
    }

    [Fact]
    public void LogOutStopsAndClearsEverything()
    {
        SourceFile("a.bin", 24_000_000);
        Add("/src/a.bin", "a.bin");
        manager.Dispatch(Msg.LogOut);
        // LogOut empties both maps at once, and after 300 ms they are still empty, so the
        // interrupted copy does not add its entry back.
        Assert.Empty(manager.Model.Downloads);
        Assert.Empty(manager.Model.CopyFromMap);
        Thread.Sleep(300);
        Assert.Empty(manager.Model.Downloads);
    }
}
