/*
 * Serves a partial-content read for a file provider item. It resolves the item through the
 * callback-based Item method, clamps the requested range to the document size, and, for file
 * metadata, opens the file through the core client's VFS and hands the stream to
 * UsingStreamClosure with a container URL for the copy. A directory gets an error through the
 * completion handler. retrievePartialContents wraps the fetch so that any exception goes to
 * OnPartialReadFailure.
 */
using System;
using System.Threading.Tasks;
using Foundation;
using FileProvider;
using Microsoft.FSharp.Control;
using static WelsaRen.Dependencies;
using Shared;
using SoldeVia;

namespace AlbeVexFileProvider;

internal static partial class FileProvider
{
    internal static async Task fetchContents(FileProviderClass @this, string identifier, NSFileProviderRequest request, NSFileProviderPartialContentFetchingCompletionHandler completionHandler, nint alignedStart, nint alignedLength, NSProgress progress)
    {
        var coreClient = FileProviderClass.CreateOrGetCoreClient();
        var path = @this.fileNameCleaner(coreClient, identifier);
        // Turns the callback into an awaitable task. An error becomes an NSErrorException, which
        // the await rethrows into the caller's catch.
        var itemSource = new TaskCompletionSource<INSFileProviderItem>();
        @this.Item(identifier, request, (fproviderItem, error) =>
        {
            if (error == null)
                itemSource.SetResult(fproviderItem);
            else
                itemSource.SetException(new NSErrorException(error));
        });
        var providerItem = await itemSource.Task;

        // A provider item of any other type throws an InvalidCastException here, which the
        // wrapper's catch also handles.
        var item = (AlbeVexFileProviderItem)providerItem;
        // Trims the length so the range ends at the document end. For example, size 100, start 64
        // and length 64 give min(36, 64) = 36, so the range is 64 to 100.
        var replacementRange = new NSRange(alignedStart, Math.Min((nint)item.DocumentSize.NIntValue - alignedStart, alignedLength));
        Console.WriteLine($"Type: {item.ContentType}");
        if (item.metadata is EntryMetadata.File data)
        {
            var result = data.Item;
            var containerUrl = NSFileManager.DefaultManager.GetContainerUrl(FileProviderClass.ContainerGroupIdentifier);
            // The GUID prefix keeps the names of concurrent fetches of the same file apart, and
            // the name also carries the range bounds.
            var url = containerUrl.Append(Guid.NewGuid().ToString() + $"__{replacementRange.Location}n_to_{replacementRange.Length}n__" + result.Name, false);
            var localFileData = await FSharpAsync.StartAsTask(coreClient.Model.VFS.OpenFile(path), null, null);
            await FSharpAsync.StartAsTask(new UsingStreamClosure(completionHandler, progress, item, replacementRange, result, containerUrl, url).Invoke(localFileData), null, null);
        }
        else if (completionHandler != null)
        {
            //The item was a directory, not a file:
            completionHandler.Invoke(null, null, replacementRange, (NSFileProviderMaterializationFlags)0, new NSError());
        }
    }

    internal static async Task retrievePartialContents(FileProviderClass @this, string identifier, NSFileProviderRequest request, NSFileProviderPartialContentFetchingCompletionHandler completionHandler, nint alignedStart, nint alignedLength, NSProgress progress)
    {
        try
        {
            await fetchContents(@this, identifier, request, completionHandler, alignedStart, alignedLength, progress);
        }
        catch (Exception exn)
        {
            // Every failure in the fetch, including the item lookup, the cast and the file open,
            // is reported here rather than thrown to the system.
            await FSharpAsync.StartAsTask(OnPartialReadFailure(completionHandler, exn), null, null);
        }
    }
}
