// Plays macOS fileproviderd's part for one domain: it builds the extension's principal class and
// calls it the way the system does (enumerate, sync anchor, changes, item, whole and partial
// contents, create, modify, delete, invalidate), waits for each completion handler and prints
// what comes back. The extension's VFS is the service's, so run the service first.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using FileProvider;
using Foundation;
using SoldeVia;
using UniformTypeIdentifiers;

namespace FileProviderHost;

static class Program
{
    static readonly TimeSpan Wait = TimeSpan.FromSeconds(30);
    static readonly string Root = NSFileProviderItemIdentifier.RootContainer;

    static int Main(string[] args)
    {
        if (args.Length != 1)
        {
            Console.WriteLine("usage: FileProviderHost <VFS folder, e.g. /<device id>/<shared folder>>");
            return 2;
        }
        // The system runs the extension in its own process and gives it a domain that was added
        // through the manager. Here the extension is built in this process with a fixed domain
        // that is never added.
        var extension = new FileProviderClass(new NSFileProviderDomain("io.albevex.albevexMacOSService", "AlbeVex"));
        var replicated = (INSFileProviderReplicatedExtension)extension;
        string folder = Root + args[0].TrimEnd('/');

        var rootEnumerator = Enumerate(replicated, Root);
        var folderEnumerator = Enumerate(replicated, folder);
        var anchor = Result<NSData>(done => Selector(folderEnumerator, "currentSyncAnchorWithCompletionHandler:", new Action<NSData>(done)));
        Console.WriteLine($"Sync anchor of {folder}: {(anchor == null ? "none" : new DateTime(BitConverter.ToInt64(anchor.ToArray(), 0)).ToString("O"))}");
        var changes = new ChangeObserver();
        Selector(folderEnumerator, "enumerateChangesForObserver:fromSyncAnchor:", changes, anchor);
        Console.WriteLine($"EnumerateChanges since the anchor: {(changes.Finished.Task.Wait(Wait) ? changes.Finished.Task.Result : "timed out")}");

        string file = folderEnumerator.Items.FirstOrDefault(item => item.GetContentType()?.ConformsTo(UTTypes.Directory) != true)?.Identifier;
        if (file != null)
        {
            Print("GetItem", GetItem(replicated, file));
            var whole = Result<NSUrl>(done => replicated.FetchContents(file, null, null, (url, item, error) => done(Report("FetchContents", url, error))));
            if (whole != null) Console.WriteLine($"  {File.ReadAllBytes(whole.Path).Length} bytes: {Head(File.ReadAllBytes(whole.Path))}");
            var partial = Result<(NSUrl, NSRange)>(done => ((INSFileProviderPartialContentFetching)extension).FetchPartialContents(file, null, null, new NSRange(2, 5), 1, 0,
                (url, item, range, flags, error) => done((Report("FetchPartialContents", url, error), range))));
            if (partial.Item1 != null)
            {
                var bytes = File.ReadAllBytes(partial.Item1.Path).Skip((int)partial.Item2.Location).Take((int)partial.Item2.Length).ToArray();
                Console.WriteLine($"  range {partial.Item2.Location}+{partial.Item2.Length}: {Head(bytes)}");
            }
        }
        else
        {
            Console.WriteLine($"No file in {folder} to get or fetch");
        }

        var createdFolder = Create(replicated, new TemplateItem(folder, "host-folder", UTTypes.Directory), null);
        string local = Path.Combine(Path.GetTempPath(), "host-file-" + Guid.NewGuid() + ".txt");
        File.WriteAllText(local, "written by the host, then shortened");
        var createdFile = Create(replicated, new TemplateItem(folder, "host-file.txt", UTType.CreateFromExtension("txt")), NSUrl.FromFilename(local));
        File.WriteAllText(local, "modified");
        if (createdFile != null)
        {
            // The system passes the base version of the item it last saw. This host passes null
            // here and to DeleteItem.
            Print("ModifyItem", Result<INSFileProviderItem>(done => replicated.ModifyItem(createdFile, null, NSFileProviderItemFields.Contents, NSUrl.FromFilename(local), 0, null,
                (item, pending, fetch, error) => done(Report("ModifyItem", item, error)))));
            var modified = Result<NSUrl>(done => replicated.FetchContents(createdFile.Identifier, null, null, (url, item, error) => done(Report("FetchContents after modify", url, error))));
            if (modified != null) Console.WriteLine($"  {Head(File.ReadAllBytes(modified.Path))}");
        }
        File.Delete(local);
        if (createdFolder != null)
        {
            var deleted = Result<NSError>(done => replicated.DeleteItem(createdFolder.Identifier, null, 0, null, done));
            Console.WriteLine($"DeleteItem {createdFolder.Identifier}: {(deleted == null ? "deleted" : "error " + deleted.Code)}");
            Print("GetItem of the deleted folder", GetItem(replicated, createdFolder.Identifier));
        }

        rootEnumerator.Enumerator.Invalidate();
        folderEnumerator.Enumerator.Invalidate();
        replicated.Invalidate();
        Console.WriteLine("Invalidated the enumerators and the extension");
        return 0;
    }

    /// <summary>Starts a call whose completion handler runs later, and waits for what it hands back.</summary>
    static T Result<T>(Action<Action<T>> start)
    {
        var result = new TaskCompletionSource<T>();
        start(value => result.TrySetResult(value));
        if (!result.Task.Wait(Wait)) throw new TimeoutException("No completion handler call within " + Wait);
        return result.Task.Result;
    }

    static T Report<T>(string call, T value, NSError error) where T : class
    {
        if (error != null) Console.WriteLine($"{call}: error {error.Code}");
        return error == null ? value : null;
    }

    /// <summary>The optional protocol members the extension exports are called by their selectors.</summary>
    static void Selector(Observer enumerator, string selector, params object[] arguments) =>
        enumerator.Enumerator.GetType().GetMethods().First(method => method.GetCustomAttribute<ExportAttribute>()?.Selector == selector).Invoke(enumerator.Enumerator, arguments);

    static Observer Enumerate(INSFileProviderReplicatedExtension extension, string container)
    {
        // The system passes a request object to this call and to each later one. This host passes
        // null for every request, so extension code that reads one gets null.
        var observer = new Observer { Enumerator = extension.GetEnumerator(container, null, out NSError error) };
        if (error != null)
        {
            Console.WriteLine($"No enumerator for {container}: error {error.Code} (is the service running?)");
            Environment.Exit(1);
        }
        // The system starts enumeration with one of its initial page constants rather than null,
        // and calls again with each non-null next page it is handed.
        observer.Enumerator.EnumerateItems(observer, null);
        var finished = observer.Finished.Task.Wait(Wait) ? observer.Finished.Task.Result : "timed out";
        Console.WriteLine($"EnumerateItems {container}: {finished}");
        foreach (var item in observer.Items) Print("  ", item);
        return observer;
    }

    static INSFileProviderItem GetItem(INSFileProviderReplicatedExtension extension, string identifier) =>
        Result<INSFileProviderItem>(done => extension.GetItem(identifier, null, (item, error) => done(Report("GetItem " + identifier, item, error))));

    static INSFileProviderItem Create(INSFileProviderReplicatedExtension extension, TemplateItem template, NSUrl contents)
    {
        var item = Result<INSFileProviderItem>(done => extension.CreateItem(template, NSFileProviderItemFields.Contents | NSFileProviderItemFields.Filename, contents, 0, null,
            (created, pending, fetch, error) => done(Report("CreateItem " + template.Filename, created, error))));
        Print("CreateItem", item);
        return item;
    }

    static void Print(string label, INSFileProviderItem item)
    {
        if (item == null) return;
        var size = item.GetType().GetProperties().FirstOrDefault(p => p.GetCustomAttribute<ExportAttribute>()?.Selector == "documentSize")?.GetValue(item) as NSNumber;
        Console.WriteLine($"{label} {item.Identifier} name={item.Filename} parent={item.ParentIdentifier} type={item.GetContentType()?.Identifier}{(size == null ? "" : " size=" + size.NIntValue)}");
    }

    static string Head(byte[] bytes) => "\"" + Encoding.UTF8.GetString(bytes.Take(80).ToArray()) + "\"";

    sealed class Observer : NSObject, INSFileProviderEnumerationObserver
    {
        public INSFileProviderEnumerator Enumerator;
        public readonly List<INSFileProviderItem> Items = new List<INSFileProviderItem>();
        public readonly TaskCompletionSource<string> Finished = new TaskCompletionSource<string>();

        public void DidEnumerateItems(INSFileProviderItem[] updatedItems) => Items.AddRange(updatedItems);

        /// <summary>
        /// The next page is dropped, so only the first page of a paged enumeration is ever listed
        /// here.
        /// </summary>
        public void FinishEnumerating(NSData nextPage) => Finished.TrySetResult($"{Items.Count} items");

        public void FinishEnumerating(NSError error) => Finished.TrySetResult($"error {error.Code}");
    }

    sealed class ChangeObserver : NSObject, INSFileProviderChangeObserver
    {
        public readonly TaskCompletionSource<string> Finished = new TaskCompletionSource<string>();

        /// <summary>
        /// The new anchor is not kept, and more coming starts no further call. The system would ask
        /// again for changes from that anchor.
        /// </summary>
        public void FinishEnumeratingChanges(NSData anchor, bool moreComing) => Finished.TrySetResult("no changes, more coming: " + moreComing);

        public void FinishEnumerating(NSError error) => Finished.TrySetResult(error == null ? "finished" : $"error {error.Code}");
    }

    /// <summary>The item the system hands to CreateItem: where, what name and what kind.</summary>
    sealed class TemplateItem : NSObject, INSFileProviderItem
    {
        public TemplateItem(string parentIdentifier, string filename, UTType contentType)
        {
            ParentIdentifier = parentIdentifier;
            Filename = filename;
            ContentType = contentType;
        }

        public string Identifier => ParentIdentifier + "/" + Filename;

        public string ParentIdentifier { get; }

        public string Filename { get; }

        [Export("contentType")]
        public UTType ContentType { get; }
    }
}
