// Stands in for the macOS Foundation framework binding (Xamarin.Mac `Foundation`): plain C# types
// with the members the app, the service and the File Provider extension call.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Foundation
{
    /// <summary>Objective-C selector a member answers to; the stand-in reads it to find optional protocol members.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class ExportAttribute : Attribute
    {
        public ExportAttribute(string selector) { Selector = selector; }

        public string Selector { get; }

        /// <summary>Value of the property exported under the selector, or null when the object has none.</summary>
        internal static T Read<T>(object target, string selector) where T : class
        {
            var property = target?.GetType()
                .GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .FirstOrDefault(p => p.GetCustomAttribute<ExportAttribute>()?.Selector == selector);
            return property?.GetValue(target) as T;
        }
    }

    public class NSObject : IDisposable
    {
        public virtual bool IsEqual(NSObject anObject) => Equals(anObject);

        /// <summary>Runs the action on the UI thread when an Eto application exists, else on the calling thread.</summary>
        public void InvokeOnMainThread(Action action)
        {
            var application = Eto.Forms.Application.Instance;
            if (application != null) application.Invoke(action);
            else action();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) { }
    }

    public class NSString : NSObject
    {
        readonly string value;

        public NSString(string str) { value = str; }

        public static implicit operator string(NSString str) => str?.value;

        public override bool Equals(object obj) => obj is NSString other && other.value == value;

        public override int GetHashCode() => value?.GetHashCode() ?? 0;

        public override string ToString() => value;
    }

    public class NSDictionary : NSObject
    {
    }

    public class NSData : NSObject
    {
        readonly byte[] bytes;

        NSData(byte[] bytes) { this.bytes = bytes; }

        public static NSData FromArray(byte[] buffer) => new NSData((byte[])buffer.Clone());

        public byte[] ToArray() => (byte[])bytes.Clone();
    }

    /// <summary>A file URL: it wraps a path on this machine.</summary>
    public class NSUrl : NSObject
    {
        NSUrl(string path) { Path = path; }

        public static NSUrl FromFilename(string path) => new NSUrl(System.IO.Path.GetFullPath(path));

        public string Path { get; }

        public string LastPathComponent => System.IO.Path.GetFileName(Path.TrimEnd('/'));

        public NSUrl Append(string pathComponent, bool isDirectory) => new NSUrl(System.IO.Path.Combine(Path, pathComponent));

        public override string ToString() => new Uri(Path).AbsoluteUri;
    }

    public class NSError : NSObject
    {
        public NSError() { }

        public NSError(NSString domain, nint code, NSDictionary userInfo)
        {
            Domain = domain;
            Code = code;
            UserInfo = userInfo;
        }

        public string Domain { get; }

        public nint Code { get; }

        public NSDictionary UserInfo { get; }

        public override string ToString() => $"Error Domain={Domain ?? "(null)"} Code={Code}";
    }

    public class NSErrorException : Exception
    {
        public NSErrorException(NSError error) : base(error?.ToString()) { Error = error; }

        public NSError Error { get; }
    }

    public class NSProgress : NSObject
    {
        public static NSProgress FromTotalUnitCount(long unitCount) => new NSProgress { TotalUnitCount = unitCount };

        public long TotalUnitCount { get; set; }

        public long CompletedUnitCount { get; set; }

        public double FractionCompleted => TotalUnitCount > 0 ? (double)CompletedUnitCount / TotalUnitCount : 0;
    }

    public struct NSRange
    {
        public nint Location;
        public nint Length;

        public NSRange(nint start, nint len)
        {
            Location = start;
            Length = len;
        }

        public override string ToString() => $"[Location={Location}, Length={Length}]";
    }

    public class NSNumber : NSObject
    {
        readonly long value;

        public NSNumber(long value) { this.value = value; }

        public nint NIntValue => (nint)value;

        public override string ToString() => value.ToString();
    }

    /// <summary>Runs operations one after another on the thread pool; the main queue runs them on the Eto UI thread.</summary>
    public class NSOperationQueue : NSObject
    {
        readonly bool isMainQueue;
        readonly object gate = new object();
        Task last = Task.CompletedTask;

        public NSOperationQueue() { }

        NSOperationQueue(bool isMainQueue) { this.isMainQueue = isMainQueue; }

        public static NSOperationQueue MainQueue { get; } = new NSOperationQueue(true);

        public void AddOperation(Action operation)
        {
            var application = isMainQueue ? Eto.Forms.Application.Instance : null;
            if (application != null)
            {
                application.AsyncInvoke(operation);
                return;
            }
            lock (gate)
            {
                last = last.ContinueWith(_ => operation(), TaskScheduler.Default);
            }
        }
    }

    public class NSFileManager : NSObject
    {
        public static NSFileManager DefaultManager { get; } = new NSFileManager();

        /// <summary>The app-group container: a folder under the app data folder, named by the group.</summary>
        public NSUrl GetContainerUrl(string securityApplicationGroupIdentifier)
        {
            if (string.IsNullOrEmpty(securityApplicationGroupIdentifier)) return null;
            return NSUrl.FromFilename(AppDataFolder.Create("AppGroup", securityApplicationGroupIdentifier));
        }
    }

    /// <summary>The folder all kept files live under: APP_DATA_DIR, else ~/.local/share/albevex.</summary>
    internal static class AppDataFolder
    {
        internal static string Create(params string[] parts)
        {
            var root = Environment.GetEnvironmentVariable("APP_DATA_DIR");
            if (string.IsNullOrEmpty(root))
            {
                root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "albevex");
            }
            var folder = Path.Combine(new[] { root }.Concat(parts).ToArray());
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
