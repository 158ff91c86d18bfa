// Stands in for Foundation's file coordination (NSFilePresenter, NSFileCoordinator): presenters of a
// file are told of writes to it made through a coordinator or seen by a FileSystemWatcher.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Foundation
{
    public abstract class NSFilePresenter : NSObject
    {
        [Export("presentedItemURL")]
        public abstract NSUrl PresentedItemURL { get; }

        // The binding spells this member without the "r"; the selector is the right one.
        [Export("presentedItemOperationQueue")]
        public abstract NSOperationQueue PesentedItemOperationQueue { get; }

        [Export("presentedItemDidChange")]
        public virtual void PresentedItemChanged() { }

        /// <summary>A disposed presenter is told of nothing more.</summary>
        protected override void Dispose(bool disposing)
        {
            NSFileCoordinator.RemoveFilePresenter(this);
            base.Dispose(disposing);
        }
    }

    [Flags]
    public enum NSFileCoordinatorWritingOptions : ulong
    {
        ForDeleting = 1,
        ForMoving = 2,
        ForMerging = 4,
        ForReplacing = 8,
        ContentIndependentMetadataOnly = 16,
    }

    public class NSFileCoordinator : NSObject
    {
        static readonly object Gate = new object();
        static readonly List<NSFilePresenter> Presenters = new List<NSFilePresenter>();
        static readonly Dictionary<string, FileSystemWatcher> Watchers = new Dictionary<string, FileSystemWatcher>();
        // Last state of each presented file that presenters were told about, so one write is told once.
        static readonly Dictionary<string, (DateTime, long)> LastSeen = new Dictionary<string, (DateTime, long)>();

        readonly NSFilePresenter filePresenter;

        public NSFileCoordinator(NSFilePresenter filePresenterOrNil) { filePresenter = filePresenterOrNil; }

        public static void AddFilePresenter(NSFilePresenter filePresenter)
        {
            var path = filePresenter.PresentedItemURL.Path;
            var folder = Path.GetDirectoryName(path);
            lock (Gate)
            {
                Presenters.Add(filePresenter);
                LastSeen[path] = StateOf(path);
                if (!Watchers.ContainsKey(folder) && Directory.Exists(folder))
                {
                    var watcher = new FileSystemWatcher(folder) { NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.Size | NotifyFilters.FileName };
                    watcher.Changed += (sender, e) => Tell(e.FullPath, null);
                    watcher.Created += (sender, e) => Tell(e.FullPath, null);
                    watcher.EnableRaisingEvents = true;
                    Watchers[folder] = watcher;
                }
            }
        }

        public static void RemoveFilePresenter(NSFilePresenter filePresenter)
        {
            lock (Gate)
            {
                Presenters.Remove(filePresenter);
            }
        }

        /// <summary>Runs the writer on the URL, then tells the file's other presenters of the change.</summary>
        public void CoordinateWrite(NSUrl url, NSFileCoordinatorWritingOptions options, out NSError outError, Action<NSUrl> byAccessor)
        {
            outError = null;
            byAccessor(url);
            Tell(url.Path, filePresenter);
        }

        static (DateTime, long) StateOf(string path)
        {
            var file = new FileInfo(path);
            return file.Exists ? (file.LastWriteTimeUtc, file.Length) : (DateTime.MinValue, -1);
        }

        static void Tell(string path, NSFilePresenter writer)
        {
            NSFilePresenter[] told;
            lock (Gate)
            {
                var presenters = Presenters.Where(p => p.PresentedItemURL?.Path == path).ToArray();
                var state = StateOf(path);
                if (presenters.Length == 0 || (LastSeen.TryGetValue(path, out var seen) && seen == state)) return;
                LastSeen[path] = state;
                told = presenters.Where(p => p != writer).ToArray();
            }
            foreach (var presenter in told)
            {
                var queue = presenter.PesentedItemOperationQueue;
                if (queue != null) queue.AddOperation(presenter.PresentedItemChanged);
                else Task.Run(presenter.PresentedItemChanged);
            }
        }
    }
}
