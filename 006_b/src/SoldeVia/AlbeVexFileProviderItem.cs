/*
 * Presents one entry, given by a path and its metadata, as a file provider item. Size and content
 * type come from the metadata and the path's extension. Filename blocks on an async name lookup.
 * Identifier and ParentIdentifier build identifiers by prefixing paths with the root container's
 * identifier.
 */
namespace SoldeVia {
  using System;
  using Microsoft.FSharp.Core;
  
  [global::System.Serializable]
  [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
  public class AlbeVexFileProviderItem : global::Foundation.NSObject, global::FileProvider.INSFileProviderItem {
    
    internal string path;
    internal global::Shared.EntryMetadata metadata;
    
    public AlbeVexFileProviderItem(string path, global::Shared.EntryMetadata metadata) {
      this.path = path;
      this.metadata = metadata;
    }
    
    /// <summary>
    /// The size of a file's content; folders have none.
    /// </summary>
    [global::Foundation.ExportAttribute("documentSize")]
    public global::Foundation.NSNumber DocumentSize {
      get {
        return this.metadata is global::Shared.EntryMetadata.File file ? new global::Foundation.NSNumber(file.Item.Size) : null;
      }
    }
    
    [global::Foundation.ExportAttribute("contentType")]
    public global::UniformTypeIdentifiers.UTType ContentType {
      get {
        // Folder is compared structurally with the F# equality comparer, so any Folder value
        // matches.
        global::Shared.EntryMetadata folder = global::Shared.EntryMetadata.Folder;
        if (this.metadata.Equals(folder, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer)) {
          return global::UniformTypeIdentifiers.UTTypes.Directory;
        }
        else {
          try {
            // For /docs/a.pdf, Extension is .pdf and Substring(1) drops the dot, so pdf is looked
            // up. A path with no extension has an empty Extension, Substring throws, and the catch
            // returns the generic Item type, as does an extension that yields null.
            global::UniformTypeIdentifiers.UTType utType = global::UniformTypeIdentifiers.UTType.CreateFromExtension(new global::System.IO.FileInfo(this.path).Extension.Substring(1));
            if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<global::UniformTypeIdentifiers.UTType>(utType, null)) {
              return global::UniformTypeIdentifiers.UTTypes.Item;
            }
            else {
              return utType;
            }
          }
          catch (global::System.Exception) {
            return global::UniformTypeIdentifiers.UTTypes.Item;
          }
        }
      }
    }
    
    /// <summary>
    /// This property is synchronous, so the lookup blocks the caller. It is capped at 5000 ms, and
    /// on timeout ErrorStringFunc supplies the name.
    /// </summary>
    string global::FileProvider.INSFileProviderItem.Filename {
      get {
        global::Microsoft.FSharp.Control.FSharpAsync<string> files = ServiceHelper.timeoutAsync<string>(5000, global::AlbeVexFileProvider.FileProvider.ErrorStringFunc.Instance, global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<string>(new global::AlbeVexFileProvider.FileProvider.ItemNameFunc(this)));
        // RunSynchronously has no timeout of its own and uses the default cancellation token, so
        // the 5000 ms cap inside the async is what bounds the wait.
        return global::Microsoft.FSharp.Control.FSharpAsync.RunSynchronously<string>(files, null, null);
      }
    }
    
    string global::FileProvider.INSFileProviderItem.Identifier {
      get {
        // Null, empty and slash all name the root, which gets the root container identifier
        // itself.
        if (string.Equals(this.path, null) || string.Equals(this.path, "") || string.Equals(this.path, "/")) {
          return global::FileProvider.NSFileProviderItemIdentifier.RootContainer.ToString();
        }
        else {
          // The path is appended as it is, so /a/b becomes the root container identifier followed
          // by /a/b.
          return (global::FileProvider.NSFileProviderItemIdentifier.RootContainer.ToString() + this.path);
        }
      }
    }
    
    string global::FileProvider.INSFileProviderItem.ParentIdentifier {
      get {
        // Parents are built the same way as Identifier so the two can be paired. If getParent
        // gives /a for /a/b, the result equals the Identifier of the item at /a.
        string parent = global::WelsaRen.Config.getParent(this.path);
        if (string.Equals(parent, "") || string.Equals(parent, "/")) {
          return global::FileProvider.NSFileProviderItemIdentifier.RootContainer.ToString();
        }
        else {
          return (global::FileProvider.NSFileProviderItemIdentifier.RootContainer.ToString() + parent);
        }
      }
    }
  }
}
