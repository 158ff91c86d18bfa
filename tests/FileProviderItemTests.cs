/*
 * Tests the file provider extension's item lookup against a real core. The constructor points the
 * app data directory at a fresh temporary folder and writes docs/notes.txt under a "shared"
 * folder. It mounts that folder at "/shared" in a core's VFS and stores the core as the
 * extension's cached value before building the extension. Each test asks for an item by path and
 * checks its identifier, parent, name and content type, or that a missing path fails. Dispose
 * invalidates the extension and deletes the folder.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using FileProvider;
using Foundation;
using Microsoft.FSharp.Core;
using Shared;
using SoldeVia;
using UniformTypeIdentifiers;
using Xunit;
using static WelsaRen.Dependencies;

namespace Tests
{
    /// <summary>The extension's items, got from the host's GetItem over a core whose VFS holds a temporary folder.</summary>
    public class FileProviderItemTests : IDisposable
    {
        /// <summary>
        /// A new GUID for each test instance gives every test its own folder, so runs never share
        /// files.
        /// </summary>
        readonly string appData = Path.Combine(Path.GetTempPath(), "fileprovider-tests-" + Guid.NewGuid().ToString("N"));
        readonly FileProviderClass extension;

        public FileProviderItemTests()
        {
            Environment.SetEnvironmentVariable("APP_DATA_DIR", appData);
            // CreateDirectory returns the "docs" directory, so its Parent is "shared", which is
            // the folder that gets mounted. notes.txt then goes inside docs.
            string folder = Directory.CreateDirectory(Path.Combine(appData, "shared", "docs")).Parent.FullName;
            File.WriteAllText(Path.Combine(folder, "docs", "notes.txt"), "hello");
            var core = FileProviderClass.BuildCoreClient(AlbeVexFileProvider.FileProvider.CreateDependencies.Instance);
            ((VFS)core.Model.VFS).Mount("/shared", WelsaRen.FileSystem.FS(folder, FuncConvert.FromAction<Unit>(_ => { })), false, 0, EntryMetadata.Folder);
            // The core is set under SyncRoot before the extension is constructed. The assertions
            // rely on the extension answering from this core and its "/shared" mount.
            lock (FileProviderClass.SyncRoot) FileProviderClass.CachedValue = core;
            extension = new FileProviderClass(new NSFileProviderDomain("io.albevex.tests", "Tests"));
        }

        public void Dispose()
        {
            extension.Invalidate();
            Directory.Delete(appData, true);
        }

        Task<INSFileProviderItem> GetItem(string path)
        {
            var result = new TaskCompletionSource<INSFileProviderItem>();
            // An identifier is the root container identifier followed by the VFS path, for example
            // root + "/shared/docs". The callback turns an NSError into a faulted task and an item
            // into the task's result.
            extension.GetItem(NSFileProviderItemIdentifier.RootContainer + path, null, (item, error) =>
            {
                if (error != null) result.TrySetException(new NSErrorException(error));
                else result.TrySetResult(item);
            });
            // WaitAsync makes a test fail with a timeout after 20 seconds if the callback never
            // runs, so the test cannot hang.
            return result.Task.WaitAsync(TimeSpan.FromSeconds(20));
        }

        [Fact]
        public async Task FolderItem()
        {
            INSFileProviderItem item = await GetItem("/shared/docs");
            string root = NSFileProviderItemIdentifier.RootContainer;
            Assert.Equal(root + "/shared/docs", item.Identifier);
            Assert.Equal(root + "/shared", item.ParentIdentifier);
            Assert.Equal("docs", item.Filename);
            Assert.Equal(UTTypes.Directory, item.GetContentType());
        }

        [Fact]
        public async Task FileItem()
        {
            INSFileProviderItem item = await GetItem("/shared/docs/notes.txt");
            string root = NSFileProviderItemIdentifier.RootContainer;
            Assert.Equal(root + "/shared/docs/notes.txt", item.Identifier);
            Assert.Equal(root + "/shared/docs", item.ParentIdentifier);
            Assert.Equal("notes.txt", item.Filename);
            Assert.Equal(UTType.CreateFromExtension("txt"), item.GetContentType());
        }

        [Fact]
        public async Task MissingItemIsAnError()
        {
            await Assert.ThrowsAsync<NSErrorException>(() => GetItem("/shared/docs/missing.txt"));
        }
    }
}
