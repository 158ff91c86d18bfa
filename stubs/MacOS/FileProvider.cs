// Stands in for the macOS FileProvider framework binding (Xamarin.Mac `FileProvider`): the protocols
// the extension implements and the host calls, its enums and handlers, and a manager that keeps the
// registered domains in memory and gives each a user-visible folder under the app data folder.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Foundation;
using UniformTypeIdentifiers;

namespace FileProvider
{
    public enum NSFileProviderError : long
    {
        SyncAnchorExpired = -1002,
        NoSuchItem = -1005,
    }

    public static class NSFileProviderErrorExtensions
    {
        public static NSString GetDomain(this NSFileProviderError self) => new NSString("NSFileProviderErrorDomain");
    }

    public static class NSFileProviderItemIdentifier
    {
        public static NSString RootContainer { get; } = new NSString("NSFileProviderRootContainerItemIdentifier");

        public static NSString WorkingSetContainer { get; } = new NSString("NSFileProviderWorkingSetContainerItemIdentifier");

        public static NSString TrashContainer { get; } = new NSString("NSFileProviderTrashContainerItemIdentifier");
    }

    [Flags]
    public enum NSFileProviderItemFields : ulong
    {
        Contents = 1,
        Filename = 2,
    }

    [Flags]
    public enum NSFileProviderCreateItemOptions : ulong
    {
        MayAlreadyExist = 1,
    }

    [Flags]
    public enum NSFileProviderModifyItemOptions : ulong
    {
        MayAlreadyExist = 1,
    }

    [Flags]
    public enum NSFileProviderDeleteItemOptions : ulong
    {
        Recursive = 1,
    }

    [Flags]
    public enum NSFileProviderFetchContentsOptions : ulong
    {
        StrictVersioning = 1,
    }

    [Flags]
    public enum NSFileProviderMaterializationFlags : ulong
    {
        KnownSparseRanges = 1,
    }

    public class NSFileProviderRequest : NSObject
    {
    }

    public class NSFileProviderItemVersion : NSObject
    {
    }

    public delegate void NSFileProviderFetchContentsCompletionHandler(NSUrl fileContents, INSFileProviderItem item, NSError error);

    public delegate void NSFileProviderCreateOrModifyItemCompletionHandler(INSFileProviderItem item, NSFileProviderItemFields stillPendingFields, bool shouldFetchContent, NSError error);

    public delegate void NSFileProviderPartialContentFetchingCompletionHandler(NSUrl fileContents, INSFileProviderItem item, NSRange retrievedRange, NSFileProviderMaterializationFlags flags, NSError error);

    public interface INSFileProviderItem
    {
        string Identifier { get; }

        string ParentIdentifier { get; }

        string Filename { get; }
    }

    public static class NSFileProviderItem_Extensions
    {
        /// <summary>The item's optional "contentType" member, or null when it has none.</summary>
        public static UTType GetContentType(this INSFileProviderItem This) => ExportAttribute.Read<UTType>(This, "contentType");
    }

    public interface INSFileProviderEnumerationObserver
    {
        void DidEnumerateItems(INSFileProviderItem[] updatedItems);

        void FinishEnumerating(NSData nextPage);

        void FinishEnumerating(NSError error);
    }

    public interface INSFileProviderChangeObserver
    {
        void FinishEnumeratingChanges(NSData anchor, bool moreComing);

        void FinishEnumerating(NSError error);
    }

    /// <summary>Required members; CurrentSyncAnchor and EnumerateChanges are optional and found by their [Export].</summary>
    public interface INSFileProviderEnumerator
    {
        void Invalidate();

        void EnumerateItems(INSFileProviderEnumerationObserver observer, NSData startPage);
    }

    public interface INSFileProviderEnumerating
    {
        INSFileProviderEnumerator GetEnumerator(string containerItemIdentifier, NSFileProviderRequest request, out NSError error);
    }

    /// <summary>The calls the host (fileproviderd) makes on the extension; the extension is built with its domain.</summary>
    public interface INSFileProviderReplicatedExtension : INSFileProviderEnumerating
    {
        void Invalidate();

        NSProgress GetItem(string identifier, NSFileProviderRequest request, Action<INSFileProviderItem, NSError> completionHandler);

        NSProgress FetchContents(string itemIdentifier, NSFileProviderItemVersion requestedVersion, NSFileProviderRequest request, NSFileProviderFetchContentsCompletionHandler completionHandler);

        NSProgress CreateItem(INSFileProviderItem itemTemplate, NSFileProviderItemFields fields, NSUrl url, NSFileProviderCreateItemOptions options, NSFileProviderRequest request, NSFileProviderCreateOrModifyItemCompletionHandler completionHandler);

        NSProgress ModifyItem(INSFileProviderItem item, NSFileProviderItemVersion version, NSFileProviderItemFields changedFields, NSUrl newContents, NSFileProviderModifyItemOptions options, NSFileProviderRequest request, NSFileProviderCreateOrModifyItemCompletionHandler completionHandler);

        NSProgress DeleteItem(string identifier, NSFileProviderItemVersion version, NSFileProviderDeleteItemOptions options, NSFileProviderRequest request, Action<NSError> completionHandler);
    }

    public interface INSFileProviderPartialContentFetching
    {
        NSProgress FetchPartialContents(string itemIdentifier, NSFileProviderItemVersion requestedVersion, NSFileProviderRequest request, NSRange requestedRange, nuint alignment, NSFileProviderFetchContentsOptions options, NSFileProviderPartialContentFetchingCompletionHandler completionHandler);
    }

    public class NSFileProviderDomain : NSObject
    {
        public NSFileProviderDomain(string identifier, string displayName)
        {
            Identifier = identifier;
            DisplayName = displayName;
        }

        public string Identifier { get; }

        public string DisplayName { get; }

        public override bool Equals(object obj) => obj is NSFileProviderDomain other && other.Identifier == Identifier;

        public override int GetHashCode() => Identifier?.GetHashCode() ?? 0;

        public override string ToString() => $"{Identifier} ({DisplayName})";
    }

    /// <summary>Domains live in memory for the life of the process; completion handlers run before the call returns.</summary>
    public class NSFileProviderManager : NSObject
    {
        static readonly List<NSFileProviderDomain> Domains = new List<NSFileProviderDomain>();

        readonly NSFileProviderDomain domain;

        NSFileProviderManager(NSFileProviderDomain domain) { this.domain = domain; }

        public static NSFileProviderManager FromDomain(NSFileProviderDomain domain) => domain == null ? null : new NSFileProviderManager(domain);

        public static void AddDomain(NSFileProviderDomain domain, Action<NSError> completionHandler)
        {
            lock (Domains)
            {
                Domains.Remove(domain);
                Domains.Add(domain);
            }
            completionHandler?.Invoke(null);
        }

        public static void RemoveDomain(NSFileProviderDomain domain, Action<NSError> completionHandler)
        {
            bool removed;
            lock (Domains)
            {
                removed = Domains.Remove(domain);
            }
            completionHandler?.Invoke(removed ? null : NoSuchItem());
        }

        public static void GetDomains(Action<NSFileProviderDomain[], NSError> completionHandler)
        {
            NSFileProviderDomain[] domains;
            lock (Domains)
            {
                domains = Domains.ToArray();
            }
            // The list belongs to this process alone, so a domain added by another process, such
            // as the service, is not returned. The system's registered domains are shared between
            // processes and outlast them.
            completionHandler(domains, null);
        }

        /// <summary>The root container's folder, under the app data folder and named by the domain's display name.</summary>
        public Task<NSUrl> GetUserVisibleUrlAsync(NSString itemIdentifier)
        {
            bool registered;
            lock (Domains)
            {
                registered = Domains.Contains(domain);
            }
            // Only the root container gets a URL in this stub. The system also returns the
            // user-visible URL of other items in a registered domain.
            if (!registered || !itemIdentifier.Equals(NSFileProviderItemIdentifier.RootContainer))
            {
                return Task.FromException<NSUrl>(new NSErrorException(NoSuchItem()));
            }
            return Task.FromResult(NSUrl.FromFilename(AppDataFolder.Create("CloudStorage", domain.DisplayName)));
        }

        /// <summary>No system here re-enumerates; the signal is only written to the console.</summary>
        public void SignalEnumerator(string containerItemIdentifier, Action<NSError> completion)
        {
            Console.WriteLine($"Signalled enumerator {containerItemIdentifier} of domain {domain}");
            completion?.Invoke(null);
        }

        static NSError NoSuchItem() =>
            new NSError(NSFileProviderError.NoSuchItem.GetDomain(), (nint)(long)NSFileProviderError.NoSuchItem, null);
    }
}
