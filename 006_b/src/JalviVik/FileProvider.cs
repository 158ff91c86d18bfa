using System;
using System.Threading.Tasks;
using Foundation;
using FileProvider;
using static WelsaRen.Dependencies;
using Microsoft.FSharp.Control;
using Shared;
using SoldeVia;

namespace JalviVik;
static partial class FileProvider
{
    /// <summary>
    ///  Asks the replicated extension for the item with the given identifier
    /// </summary>
    /// <param name="identifier">The NSFileProviderItemIdentifier value of the wanted item.</param>
    /// <param name="request">An NSFileProviderRequest instance containing information about how the request was initiated.</param>
    /// <returns>The item; fails when the extension reports an error or returns no item.</returns>
    internal static Task<INSFileProviderItem> GetItemAsync (
          FileProviderClass @this, string identifier, NSFileProviderRequest request)
    {
      // The callback completes this source exactly once: an error takes priority over a missing
      // item, and only a non-null item with no error succeeds.
      var result = new TaskCompletionSource<INSFileProviderItem> ();
      ((INSFileProviderReplicatedExtension)@this).GetItem (identifier, request, (item, error) =>
      {
        if (error != null)
        {
          result.SetException (new Exception (error.ToString ()));
          return;
        }
        if (item == null)
        {
          result.SetException (new Exception ("Item null"));
          return;
        }
        result.SetResult (item);
      });
      return result.Task;
    }

    /// <summary>
    ///  Removes the item with the given identifier from the virtual file system and reports completion
    /// </summary>
    /// <param name="identifier">The NSFileProviderItemIdentifier value of the item to delete.</param>
    /// <param name="request">An NSFileProviderRequest instance containing information about how the request was initiated.</param>
    /// <param name="completionHandler">Called with no error once the item has been removed.</param>
    /// <param name="progress">Progress object that is marked as completed at the end.</param>
    internal static async Task DeleteItemAsync (
          FileProviderClass @this, string identifier, NSFileProviderRequest request,
          Action<NSError> completionHandler, NSProgress progress)
    {
      var coreClient = FileProviderClass.CreateOrGetCoreClient ();
      var path = @this.fileNameCleaner (coreClient, identifier);

      // The cast assumes the extension only returns AlbeVexFileProviderItem; any other item type
      // throws here, before anything is deleted.
      var item = (AlbeVexFileProviderItem)await GetItemAsync (@this, identifier, request);
      var fileSystem = (IFileSystem)coreClient.Model.VFS;
      // Folders and files go through separate calls on the virtual file system, chosen by the
      // item's metadata rather than by the path.
      if (item.metadata.Equals (EntryMetadata.Folder))
        await FSharpAsync.StartAsTask (fileSystem.DeleteDirectory (path), null, null);
      else
        await FSharpAsync.StartAsTask (fileSystem.DeleteFile (path), null, null);

      // Runs only after the delete has finished; if the lookup or the delete throws, this step,
      // the completion handler and the progress update are all skipped.
      @this.removeAndParent (path);
      completionHandler?.Invoke (null);
      CompleteProgress (progress);
    }

    /// <summary>
    ///  Reports a failed fetch to the completion handler
    /// </summary>
    internal static void FailFetch (NSFileProviderFetchContentsCompletionHandler completionHandler)
    {
      // A null item and URL together with an error tell the system the fetch failed.
      completionHandler?.Invoke (null, null, new NSError ());
    }

    /// <summary>
    ///  Sets the completed unit count to 1
    /// </summary>
    internal static void CompleteProgress (NSProgress progress)
    {
      // Setting one completed unit marks the work as finished only if the progress was created
      // with a total count of 1.
      progress.CompletedUnitCount = 1;
    }
}
