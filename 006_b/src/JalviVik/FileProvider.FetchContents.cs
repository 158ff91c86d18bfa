/*
 * Serves file contents to a file-provider extension. FetchContentsAsync resolves the identifier to
 * a VFS path and an item, copies the VFS stream into a uniquely named file in the shared app-group
 * container, and passes that file's URL to the completion handler. If the item is not a file
 * entry, the handler gets an error instead. PathExistsAsync asks about a directory before a file,
 * and FailItem reports an error and yields null.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using FileProvider;
using static WelsaRen.CoreTypes;
using static WelsaRen.Dependencies;
using static WelsaRen.StreamExtensions;
using static WelsaRen.Streams;
using Foundation;
using Microsoft.FSharp.Control;
using SoldeVia;

namespace JalviVik;

internal static partial class FileProvider
{
    internal static async Task FetchContentsAsync(
        FileProviderClass @this,
        string identifier,
        NSFileProviderRequest request,
        NSFileProviderFetchContentsCompletionHandler completionHandler,
        NSProgress progress)
    {
        var coreClient = FileProviderClass.CreateOrGetCoreClient();
        var path = @this.fileNameCleaner(coreClient, identifier);

        INSFileProviderItem foundItem = @this.Item(identifier, request);

        // A hard cast, so any other item type throws InvalidCastException; a null item stays null
        // and falls to the error branch.
        var fileProviderItem = (AlbeVexFileProviderItem)foundItem;

        if (fileProviderItem?.metadata is Shared.EntryMetadata.File fileEntry)
        {
            var metadata = fileEntry.Item;
            IStream stream = await FSharpAsync.StartAsTask(coreClient.Model.VFS.OpenFile(path), null, null);

            var containerUrl = NSFileManager.DefaultManager.GetContainerUrl(FileProviderClass.ContainerGroupIdentifier);
            // The GUID prefix keeps repeated fetches of the same name from colliding: "a.txt"
            // becomes the GUID text directly followed by "a.txt", with no separator.
            var applicationDataFolderPath = containerUrl.Append(Guid.NewGuid().ToString() + metadata.Name, false).Path;

            Console.WriteLine($"Loading {path} to {applicationDataFolderPath}");
            var tempFile = File.Create(applicationDataFolderPath);

            await FSharpAsync.StartAsTask(
                stream.CopyToAsync(new SystemStreamStream(tempFile, null), null, null, null, null, null),
                null,
                null);

            Console.WriteLine($"Loaded {path} to {applicationDataFolderPath}");
            Console.WriteLine(fileProviderItem.DocumentSize);
            // The file is flushed and disposed before its URL is handed out, so the reader sees
            // complete content.
            tempFile.Flush(true);
            tempFile.Dispose();
            stream.Close();

            if (completionHandler != null)
            {
                completionHandler.Invoke(NSUrl.FromFilename(applicationDataFolderPath), fileProviderItem, null);
            }

            Console.WriteLine($"Current task progress {progress?.FractionCompleted}");
        }
        else
        {
            if (completionHandler != null)
            {
                completionHandler.Invoke(null, null, new NSError());
            }
        }
    }

    internal static async Task<Tuple<bool, bool>> PathExistsAsync(
        ICoreClient<CoreModel, CoreMsg> coreClient,
        string fileName,
        FSharpAsync<bool> directoryExists)
    {
        // File existence is only queried when no directory exists, giving (true,false) for a
        // folder, (false,true) for a file and (false,false) for neither.
        bool dExists = await FSharpAsync.StartAsTask(directoryExists, null, null);

        bool fExists;
        if (dExists)
        {
            fExists = false;
        }
        else
        {
            fExists = await FSharpAsync.StartAsTask(coreClient.Model.VFS.FileExists(fileName), null, null);
        }

        return new Tuple<bool, bool>(dExists, fExists);
    }

    internal static AlbeVexFileProviderItem FailItem(Action<INSFileProviderItem, NSError> completionHandler)
    {
        if (completionHandler != null)
        {
            completionHandler.Invoke(null, new NSError());
        }

        // Null lets callers return this call directly as their failed item.
        return null;
    }
}
