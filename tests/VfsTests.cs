/*
 * Tests a virtual file system that mounts file system backends at virtual paths, using a temporary
 * disk folder mounted at "/dev" and sometimes an in-memory backend. Each test instance builds a
 * folder holding a.txt and sub/b.png, mounts it, and deletes it in Dispose, so no test sees
 * another's changes. Two helpers run F# async computations synchronously and gather async entry
 * sequences into arrays. The tests cover listing, metadata, reading and writing, creating and
 * deleting, paths outside any mount, moves onto the same path, normalized paths and unmounting.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using FSharp.Control;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Shared;
using WelsaRen;
using Xunit;

public sealed class VfsTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own temporary folder.
    /// </summary>
    readonly string folder = Directory.CreateTempSubdirectory("vfs-").FullName;
    readonly Dependencies.VFS vfs = new Dependencies.VFS();

    public VfsTests()
    {
        File.WriteAllText(Path.Combine(folder, "a.txt"), "hello");
        Directory.CreateDirectory(Path.Combine(folder, "sub"));
        File.WriteAllBytes(Path.Combine(folder, "sub", "b.png"), new byte[] { 1, 2, 3 });
        // Setup asserts that Mount returns true, so a failed mount fails the test at once instead
        // of in later assertions.
        Assert.True(vfs.Mount("/dev", FileSystem.FS(folder, FuncConvert.FromAction(() => { })), false, 0, EntryMetadata.Folder));
    }

    public void Dispose() => Directory.Delete(folder, true);

    /// <summary>
    /// The two nulls are the timeout and cancellation-token options, so the run has no timeout and
    /// uses the default token.
    /// </summary>
    static T Run<T>(FSharpAsync<T> computation) => FSharpAsync.RunSynchronously(computation, null, null);

    static Tuple<string, EntryMetadata>[] List(Dependencies.IFileSystem fs, string path) =>
        Run(AsyncSeq.toArrayAsync(fs.EnumerateEntries(path, null, null, null, null, null)));

    [Fact]
    public void ListsAMountedFolderAndTheMountAtTheRoot()
    {
        var entries = List(vfs, "/dev");
        // Entries are full virtual paths that carry the mount prefix, and the file is expected
        // before the folder.
        Assert.Equal(new[] { "/dev/a.txt", "/dev/sub" }, entries.Select(e => e.Item1).ToArray());
        Assert.True(entries[0].Item2.IsFile);
        Assert.Equal(EntryMetadata.Folder, entries[1].Item2);
        Assert.Equal("/dev/sub/b.png", List(vfs, "/dev/sub").Single().Item1);
        // At the root, the mount point itself is the only entry.
        Assert.Equal("/dev", List(vfs, "/").Single().Item1);
    }

    [Fact]
    public void ReadsMetadataAndContent()
    {
        var metadata = Run(vfs.GetFileMetadata("/dev/sub/b.png"));
        Assert.Equal("b.png", metadata.Name);
        Assert.Equal(3L, metadata.Size);
        Assert.Equal("image/png", metadata.MimeType);
        using var stream = Run(vfs.OpenFile("/dev/a.txt"));
        Assert.Equal("hello", Encoding.UTF8.GetString(Run(Streams.streamToBytes(stream))));
    }

    [Fact]
    public void CreatesWritesAndDeletesOnDisk()
    {
        Run(vfs.CreateFile("/dev/sub/new.txt"));
        using (var stream = Run(vfs.OpenFile("/dev/sub/new.txt")))
        {
            // The write sits in its own using block, so the stream is disposed before the file is
            // read straight from disk.
            Run(stream.WriteAsync(Encoding.UTF8.GetBytes("written")));
        }
        Assert.Equal("written", File.ReadAllText(Path.Combine(folder, "sub", "new.txt")));
        Run(vfs.CreateDirectory("/dev/made"));
        Assert.True(Directory.Exists(Path.Combine(folder, "made")));

        Run(vfs.DeleteFile("/dev/sub/new.txt"));
        Assert.False(File.Exists(Path.Combine(folder, "sub", "new.txt")));
        Assert.False(Run(vfs.FileExists("/dev/sub/new.txt")));
        Run(vfs.DeleteDirectory("/dev/made"));
        Assert.False(Run(vfs.DirectoryExists("/dev/made")));
        // Deleting the file a second time must throw an IOException or a subclass.
        Assert.ThrowsAny<IOException>(() => Run(vfs.DeleteFile("/dev/sub/new.txt")));
    }

    [Fact]
    public void APathNoMountHoldsDoesNotExistAndFails()
    {
        Assert.False(Run(vfs.FileExists("/other/a.txt")));
        Assert.False(Run(vfs.DirectoryExists("/other")));
        // "/devx" begins with "/dev" but still is not inside it, so mounts must match whole path
        // segments.
        Assert.False(Run(vfs.FileExists("/devx/a.txt")));
        Assert.Throws<FileNotFoundException>(() => Run(vfs.OpenFile("/other/a.txt")));
        Assert.Throws<FileNotFoundException>(() => Run(vfs.CreateFile("/other/a.txt")));
        Assert.Throws<DirectoryNotFoundException>(() => List(vfs, "/other"));
        // A ".." that climbs out of the mount throws instead of returning false.
        Assert.Throws<UnauthorizedAccessException>(() => Run(vfs.FileExists("/dev/../outside.txt")));
    }

    [Fact]
    public void AFileOrFolderMovedInMemoryOntoItsOwnPathStays()
    {
        var memory = new Dependencies.InMemoryFileSystem("This Device");
        Run(memory.CreateFile("/a.txt"));
        using (var stream = Run(memory.OpenFile("/a.txt")))
        {
            Run(stream.WriteAsync(Encoding.UTF8.GetBytes("kept")));
        }
        // "a.txt" and "/a.txt" name the same file; a size of 4, the length of "kept", shows the
        // content survived the move.
        Run(memory.MoveFile("a.txt", "/a.txt"));
        Assert.Equal(4L, Run(memory.GetFileMetadata("/a.txt")).Size);
        Run(memory.CreateDirectory("/d"));
        Run(memory.MoveDirectory("d/", "/d"));
        Assert.True(Run(memory.DirectoryExists("/d")));
    }

    [Fact]
    public void NormalizedPathsUseMountNamesAndUnmountStopsAtWholeSegments()
    {
        var memory = new Dependencies.InMemoryFileSystem("This Device");
        Assert.True(vfs.Mount("/id", memory, false, 0, EntryMetadata.Folder));
        Assert.True(vfs.Mount("/id/docs", FileSystem.FS(folder, FuncConvert.FromAction(() => { })), false, 0, EntryMetadata.Folder));
        // Each mount prefix is replaced by its backend's name: "/id/docs/a.txt" becomes "/This
        // Device/" plus the folder name plus "/a.txt".
        Assert.Equal("/This Device/" + Path.GetFileName(folder) + "/a.txt", vfs.GetMountNormalizedPath("/id/docs/a.txt"));
        Assert.Equal("/id/docs", List(vfs, "/id").Single().Item1);

        Assert.True(vfs.Mount("/idle", memory, false, 0, EntryMetadata.Folder));
        // Removing "/id" also removes "/id/docs" but keeps "/idle", so the second Unmount finds
        // nothing and returns false.
        Assert.True(vfs.Unmount("/id"));
        Assert.Equal(new[] { "/dev", "/idle" }, vfs.GetMounts().Select(m => m.Key).ToArray());
        Assert.False(vfs.Unmount("/id"));
    }
}
