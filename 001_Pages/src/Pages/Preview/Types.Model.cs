/*
 * Model holds the preview page's state: the content to show, its file type, path, name and MIME
 * type, and three flags for loading, downloading and native handling. Msg is a closed set of six
 * cases, told apart by an integer tag; only PreviewLoaded carries data, a Preview plus
 * FileMetaData. Both types follow FSharp.Core record and union conventions: CompilationMapping
 * attributes give field and case order, and ToString prints with "%+A". Equality and hashing walk
 * every field. The IEqualityComparer overloads pass the comparer down to Preview, FileType and
 * FileMetaData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using static WelsaRen.Streams;
using Fabulous;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Shared;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace Pages.Preview {
  public static partial class Types {
    /// <summary>
    /// Each field is a private backing value exposed through a get-only property. Two Models are
    /// equal only when all eight fields match.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class Model : IEquatable<Model>, IStructuralEquatable {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal Preview preview;
      /// <summary>
      /// The Field indices 0 to 7 set the record's field order for FSharp.Core reflection and %A
      /// printing. They follow the constructor's parameter order, so keep the two in step when
      /// adding or reordering fields.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public Preview Preview => preview;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal FileType fileType;
      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public FileType FileType => fileType;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string filePath;
      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public string FilePath => filePath;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string fileName;
      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public string FileName => fileName;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string mimeType;
      [CompilationMapping(SourceConstructFlags.Field, 4)]
      public string MimeType => mimeType;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal bool loading;
      [CompilationMapping(SourceConstructFlags.Field, 5)]
      public bool Loading => loading;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal bool downloading;
      [CompilationMapping(SourceConstructFlags.Field, 6)]
      public bool Downloading => downloading;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal bool isNative;
      [CompilationMapping(SourceConstructFlags.Field, 7)]
      public bool IsNative => isNative;
      /// <summary>
      /// Stores every argument as given, with no checks. Null strings are accepted: hashing counts
      /// them as 0, and equality matches them only to another null.
      /// </summary>
      public Model(Preview preview, FileType fileType, string filePath, string fileName, string mimeType, bool loading, bool downloading, bool isNative) {
        this.preview = preview;
        this.fileType = fileType;
        this.filePath = filePath;
        this.fileName = fileName;
        this.mimeType = mimeType;
        this.loading = loading;
        this.downloading = downloading;
        this.isNative = isNative;
      }
      public override string ToString() {
        // "%+A" prints the record structurally, with field names, by way of the FSharp.Core format
        // machinery.
        return PrintFormatToString(new PrintfFormat<FSharpFunc<Model, string>, Unit, string, string, Model>("%+A")).Invoke(this);
      }
      /// <summary>
      /// Folds the fields into one hash in reverse declaration order, isNative first and preview
      /// last. Each step adds the field's hash to (num &lt;&lt; 6) + (num &gt;&gt; 2), then adds
      /// the fixed constant.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp) {
        if (this != null) {
          int num = 0;
          // Starting from num = 0 with isNative true gives -1640531527 + (1 + 0) = -1640531526. A
          // false flag contributes 0 instead of 1.
          num = -1640531527 + ((isNative ? 1 : 0) + ((num << 6) + (num >> 2)));
          num = -1640531527 + ((downloading ? 1 : 0) + ((num << 6) + (num >> 2)));
          num = -1640531527 + ((loading ? 1 : 0) + ((num << 6) + (num >> 2)));
          // Strings use their own GetHashCode. The comparer is only passed to the FileType and
          // Preview hashes below.
          num = -1640531527 + ((mimeType == null ? 0 : mimeType.GetHashCode()) + ((num << 6) + (num >> 2)));
          num = -1640531527 + ((fileName == null ? 0 : fileName.GetHashCode()) + ((num << 6) + (num >> 2)));
          num = -1640531527 + ((filePath == null ? 0 : filePath.GetHashCode()) + ((num << 6) + (num >> 2)));
          num = -1640531527 + (fileType.GetHashCode(comp) + ((num << 6) + (num >> 2)));
          num = -1640531527 + (preview.GetHashCode(comp) + ((num << 6) + (num >> 2)));
          return num;
        }
        return 0;
      }
      /// <summary>
      /// Hashes through FSharp.Core's GenericEqualityComparer, so callers without a comparer get
      /// the same result as the structural overload.
      /// </summary>
      public sealed override int GetHashCode() {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }
      /// <summary>
      /// Structural equality with a supplied comparer, used for preview and fileType. Strings are
      /// compared ordinally with the null-tolerant static string.Equals, and flags are compared
      /// directly. The first mismatch returns false, in declaration order.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp) {
        if (this != null) {
          // A null or non-Model argument yields null here, so the method returns false.
          Model model = obj as Model;
          if (model != null) {
            Preview preview = this.preview;
            Preview preview2 = model.preview;
            if (preview.Equals(preview2, comp)) {
              FileType fileType = this.fileType;
              FileType fileType2 = model.fileType;
              if (fileType.Equals(fileType2, comp)) {
                if (string.Equals(filePath, model.filePath)) {
                  if (string.Equals(fileName, model.fileName)) {
                    if (string.Equals(mimeType, model.mimeType)) {
                      if (loading == model.loading) {
                        if (downloading == model.downloading) {
                          return isNative == model.isNative;
                        }
                        return false;
                      }
                      return false;
                    }
                    return false;
                  }
                  return false;
                }
                return false;
              }
              return false;
            }
            return false;
          }
          return false;
        }
        return obj == null;
      }
      /// <summary>
      /// Compares the same fields in the same order as the comparer overload, but calls Preview's
      /// and FileType's own Equals without a comparer.
      /// </summary>
      public bool Equals(Model obj) {
        if (this != null) {
          if (obj != null) {
            if (preview.Equals(obj.preview)) {
              if (fileType.Equals(obj.fileType)) {
                if (string.Equals(filePath, obj.filePath)) {
                  if (string.Equals(fileName, obj.fileName)) {
                    if (string.Equals(mimeType, obj.mimeType)) {
                      if (loading == obj.loading) {
                        if (downloading == obj.downloading) {
                          return isNative == obj.isNative;
                        }
                        return false;
                      }
                      return false;
                    }
                    return false;
                  }
                  return false;
                }
                return false;
              }
              return false;
            }
            return false;
          }
          return false;
        }
        return obj == null;
      }
      /// <summary>
      /// Sends Model arguments to the typed Equals. Null and any other type are unequal.
      /// </summary>
      public sealed override bool Equals(object obj) {
        Model model = obj as Model;
        if (model != null) {
          return Equals(model);
        }
        return false;
      }
    }
    /// <summary>
    /// The case is identified by the stored _tag, not by the runtime type alone. PreviewLoaded is a
    /// subclass that carries data, while the other five cases are plain Msg instances.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public class Msg : IEquatable<Msg>, IStructuralEquatable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _tag;
      [DebuggerNonUserCode]
      internal Msg(int _tag)
      {
        this._tag = _tag;
      }
      [DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      public static Msg NewPreviewLoaded(Preview item1, FileMetaData item2)
      {
        return new PreviewLoaded(item1, item2);
      }
      [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
      public bool IsPreviewLoaded
      {
        [DebuggerNonUserCode]
        get { return Tag == 0; }
      }
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [Serializable]
      public class PreviewLoaded : Msg
      {
        [DebuggerNonUserCode]
        internal PreviewLoaded(Preview item1, FileMetaData item2) : base(0)
        {
          this.item1 = item1;
          this.item2 = item2;
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Preview item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FileMetaData item2;
        [DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public Preview Item1
        {
          [DebuggerNonUserCode]
          get { return item1; }
        }
        [DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.Field, 0, 1)]
        public FileMetaData Item2
        {
          [DebuggerNonUserCode]
          get { return item2; }
        }
      }

      /// <summary>
      /// Each data-less case is one shared instance created once. Every read of NotFound, Open,
      /// Back, NoOp or Download returns the same object, so reference comparison also tells these
      /// cases apart.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly Msg _unique_NotFound = new Msg(1);

      [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
      public static Msg NotFound
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        get { return _unique_NotFound; }
      }
      [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
      public bool IsNotFound
      {
        [DebuggerNonUserCode]
        get { return Tag == 1; }
      }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly Msg _unique_Open = new Msg(2);

      [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
      public static Msg Open
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        get { return _unique_Open; }
      }
      [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
      public bool IsOpen
      {
        [DebuggerNonUserCode]
        get { return Tag == 2; }
      }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly Msg _unique_Back = new Msg(3);

      [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
      public static Msg Back
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
        get { return _unique_Back; }
      }
      [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
      public bool IsBack
      {
        [DebuggerNonUserCode]
        get { return Tag == 3; }
      }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly Msg _unique_NoOp = new Msg(4);

      [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
      public static Msg NoOp
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
        get { return _unique_NoOp; }
      }
      [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
      public bool IsNoOp
      {
        [DebuggerNonUserCode]
        get { return Tag == 4; }
      }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly Msg _unique_Download = new Msg(5);

      [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
      public static Msg Download
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
        get { return _unique_Download; }
      }
      [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
      public bool IsDownload
      {
        [DebuggerNonUserCode]
        get { return Tag == 5; }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
      public int Tag
      {
        [DebuggerNonUserCode]
        get {
          return _tag;
        }
      }

      [DebuggerNonUserCode, SpecialName]
      internal object __DebugDisplay()
      {
        return PrintFormatToString(
            new PrintfFormat<FSharpFunc<Msg, string>, Unit, string, string, string>(
              "%+0.8A"
            )
          ).Invoke(
            this
          );
      }

      public override string ToString()
      {
        return PrintFormatToString(
            new PrintfFormat<FSharpFunc<Msg, string>, Unit, string, string, Msg>(
              "%+A"
            )
          ).Invoke(
            this
          );
      }

      public int GetHashCode(IEqualityComparer comp)
      {
        if (this != null)
        {
          int num = 0;
          // For PreviewLoaded the hash mixes item2 first, then item1, starting from 0. Every other
          // case hashes to its tag, so Open hashes to 2 and Download to 5.
          if (Tag == 0)
          {
            var item_rec = (PreviewLoaded) this;
            num = 0;
            num = -1640531527 + (item_rec.item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (item_rec.item1.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            return num;
          }
          return this._tag;
        }
        return 0;
      }
      public sealed override int GetHashCode()
      {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      public bool Equals(object obj, IEqualityComparer comp)
      {
        if (this != null)
        {
          Msg msg = obj as Msg;
          if (msg != null)
          {
            int instanceTag = this._tag;
            int msg_tag = msg._tag;
            // Different tags are never equal, even for two data-less cases. Equal tags on
            // data-less cases return true, because these cases carry no data.
            if (instanceTag == msg_tag)
            {
              if (Tag == 0)
              {
                // This cast is valid because tag 0 is only ever created by PreviewLoaded.
                PreviewLoaded _this = (PreviewLoaded) this;
                PreviewLoaded preview_loaded = (PreviewLoaded) msg;
                Preview item = _this.item1;
                Preview item2 = preview_loaded.item1;
                if (item.Equals(item2, comp))
                {
                  FileMetaData item3 = _this.item2;
                  FileMetaData item4 = preview_loaded.item2;
                  return item3.Equals(item4, comp);
                }
                return false;
              }
              return true;
            }
            return false;
          }
          return false;
        }
        return obj == null;
      }
      /// <summary>
      /// Matches the comparer overload case for case, but compares the Preview and FileMetaData
      /// payloads with their own Equals.
      /// </summary>
      public bool Equals(Msg obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            int instanceTag = this._tag;
            int objTag = obj._tag;
            if (instanceTag == objTag)
            {
              if (Tag == 0)
              {
                PreviewLoaded _this = (PreviewLoaded) this;
                PreviewLoaded preview_loaded = (PreviewLoaded) obj;
                if (_this.item1.Equals(preview_loaded.item1))
                {
                  return _this.item2.Equals(preview_loaded.item2);
                }
                return false;
              }
              return true;
            }
            return false;
          }
          return false;
        }
        return obj == null;
      }
      public sealed override bool Equals(object obj)
      {
        Msg msg = obj as Msg;
        if (msg != null)
        {
          return Equals(msg);
        }
        return false;
      }
    }
  }
}
