/*
 * Builds F# async workflows for a macOS file provider extension, bridging between Foundation
 * completion handlers and F# Async. A create request joins the parent identifier and file name
 * into a path. The core client's virtual file system creates a directory or a file, and file data
 * is written from the supplied URL. The item is then fetched back through the extension's own
 * GetItem. The failure helpers reply with a fresh NSError when a handler is present.
 */
using System;
using System.Linq;
using ObjCRuntime;
using Foundation;
using UniformTypeIdentifiers;
using System.IO;

using FileProvider;
using static WelsaRen.CoreTypes;
using static WelsaRen.Dependencies;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using static SoldeVia.FileProviderClass;

namespace AlbeVexFileProviderMac;

internal static partial class FileProvider
{
    internal static FSharpAsync<INSFileProviderItem> CreateImpl(this SoldeVia.FileProviderClass @this, string ogPath, UTType contentType, NSUrl url)
    {
        var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;

        // Delay defers all work, including obtaining the core client, until the async is started.
        return builder.Delay(FSharpFunc<Unit, FSharpAsync<INSFileProviderItem>>.FromConverter(start =>
        {
            var coreClient = CreateOrGetCoreClient();
            var fileName = @this.fileNameCleaner(coreClient, ogPath);
            var fileSystem = (IFileSystem)coreClient.Model.VFS;

            FSharpAsync<Unit> createNewItem;
            // A null content type falls through to the file branch, so only a type conforming to
            // Directory creates a directory.
            if (contentType != null && contentType.ConformsTo(UTTypes.Directory))
            {
                Console.WriteLine($"Create Directory: {fileName}");
                createNewItem = builder.Bind(fileSystem.CreateDirectory(fileName),
                    FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(created => builder.Zero()));
            }
            else
            {
                Console.WriteLine($"Create File: {fileName}");
                // After the empty file exists, its contents are written from the provider's URL
                // using the same cleaned file name.
                createNewItem = builder.Bind(fileSystem.CreateFile(fileName),
                    FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(created => new global::AlbeVexFileProvider.FileProvider.WriteFileData(url, coreClient, fileName).Invoke(created)));
            }

            var fetchItem = builder.Delay(FSharpFunc<Unit, FSharpAsync<INSFileProviderItem>>.FromConverter(next =>
            {
                // This runs only after creation and writing finish, because fetchItem is bound
                // after createNewItem.
                @this.removeAndParent(fileName);
                // The lookup uses the original uncleaned path as the item identifier, not the
                // cleaned file name.
                var item = FSharpAsync.FromContinuations(new global::AlbeVexFileProvider.FileProvider.GetItemRequest(@this, ogPath));
                return builder.Bind(item,
                    FSharpFunc<INSFileProviderItem, FSharpAsync<INSFileProviderItem>>.FromConverter(createdItem => global::AlbeVexFileProvider.FileProvider.ReturnItemBinder.Instance.Invoke(createdItem)));
            }));

            return builder.Bind(createNewItem,
                FSharpFunc<Unit, FSharpAsync<INSFileProviderItem>>.FromConverter(done => fetchItem));
        }));
    }

    internal static FSharpAsync<Unit> CreateItemAsync(this SoldeVia.FileProviderClass @this, INSFileProviderItem itemTemplate, NSUrl url, NSFileProviderCreateOrModifyItemCompletionHandler completionHandler, NSProgress progress)
    {
        var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;

        return builder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(start =>
        {
            // The parent identifier and file name are joined with a slash, so "root" and "a.txt"
            // give "root/a.txt".
            var path = string.Concat(itemTemplate.ParentIdentifier, "/", itemTemplate.Filename);
            Console.WriteLine($"Create Item: {path}");
            var contentType = itemTemplate.GetContentType();

            return builder.Bind(@this.CreateImpl(path, contentType, url),
                FSharpFunc<INSFileProviderItem, FSharpAsync<Unit>>.FromConverter(item =>
                {
                    // The single progress unit is marked complete before the caller is notified.
                    progress.CompletedUnitCount = 1;
                    if (completionHandler != null)
                    {
                        // The handler gets the created item with empty changed fields, false for
                        // the flag and no error.
                        completionHandler(item, default(NSFileProviderItemFields), false, null);
                    }
                    return builder.Zero();
                }));
        }));
    }

    internal static void ReportCreateFailure(NSFileProviderCreateOrModifyItemCompletionHandler completionHandler)
    {
        if (completionHandler != null)
        {
            // The failure reply carries no item, no fields and a newly created NSError.
            completionHandler(null, default(NSFileProviderItemFields), false, new NSError());
        }
    }

    internal static void ReportFailure(Action<NSError> completionHandler)
    {
        if (completionHandler != null)
        {
            completionHandler(new NSError());
        }
    }

    internal static FSharpAsync<INSFileProviderItem> GetItemAsync(this SoldeVia.FileProviderClass @this, string identifier, NSFileProviderRequest request)
    {
        return FSharpAsync.FromContinuations(
            FSharpFunc<Tuple<FSharpFunc<INSFileProviderItem, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit>.FromConverter(continuations =>
            {
                var onSuccess = continuations.Item1;
                var onError = continuations.Item2;

                ((INSFileProviderReplicatedExtension)@this).GetItem(identifier, request, (item, error) =>
                {
                    // An error takes precedence over any item returned alongside it.
                    if (error != null)
                    {
                        onError.Invoke(new Exception(error.ToString()));
                        return;
                    }
                    // A call that succeeds but returns no item is treated as an error, so callers
                    // never receive null.
                    if (item == null)
                    {
                        onError.Invoke(new Exception("Item null"));
                        return;
                    }
                    onSuccess.Invoke(item);
                });
                // The return value is F# unit, which is null in C#, and the result arrives later
                // through the callbacks.
                return null;
            }));
    }

    internal static FSharpAsync<Unit> CompleteProgress(NSProgress progress)
    {
        var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;

        // The progress is updated only when the returned async runs, not when this method is
        // called.
        return builder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(start =>
        {
            progress.CompletedUnitCount = 1;
            return builder.Zero();
        }));
    }
}
