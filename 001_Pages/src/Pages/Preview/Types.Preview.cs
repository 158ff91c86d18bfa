/*
 * Preview describes the content the page can show: an IStream (Streamable), a byte array (Raw), or
 * the data-less Unavailable marker. Unlike Msg, the case is known from the runtime subclass, and
 * Tag is computed from type tests rather than stored. Equality and hashing compare the case first,
 * then the payload through FSharp.Core generic equality and hashing. Model's own equality and hash
 * depend on this, since they include the preview field.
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
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace Pages.Preview
{
  public static partial class Types
  {
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class Preview : IEquatable<Preview>, IStructuralEquatable
    {
      [DebuggerNonUserCode]
      internal Preview() { }
      [DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      public static Preview NewStreamable(IStream item)
      {
        return new Streamable(item);
      }
      [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
      public bool IsStreamable
      {
        [DebuggerNonUserCode]
        get { return this is Streamable; }
      }
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [Serializable]
      public class Streamable : Preview
      {
        [DebuggerNonUserCode]
        internal Streamable(IStream item) {
          this.item = item;
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly IStream item;
        [DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public IStream Item {
          [DebuggerNonUserCode]
          get { return item; }
        }
      }
      [DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      public static Preview NewRaw(byte[] item)
      {
        return new Raw(item);
      }
      [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
      public bool IsRaw
      {
        [DebuggerNonUserCode]
        get { return this is Raw; }
      }
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [Serializable]
      public class Raw : Preview
      {
        [DebuggerNonUserCode]
        internal Raw(byte[] item) {
          this.item = item;
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly byte[] item;
        [DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public byte[] Item {
          [DebuggerNonUserCode]
          get { return item; }
        }
      }
      /// <summary>
      /// Unavailable has no public subclass. It is reached through the shared Unavailable instance
      /// and detected with IsUnavailable.
      /// </summary>
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [Serializable]
      internal class _Unavailable : Preview
      {
        [DebuggerNonUserCode]
        internal _Unavailable() { }
      }
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly Preview _unique_Unavailable = new _Unavailable();

      [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
      public static Preview Unavailable
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        get { return _unique_Unavailable; }
      }
      [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
      public bool IsUnavailable
      {
        [DebuggerNonUserCode]
        get { return this is _Unavailable; }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
      public int Tag
      {
        [DebuggerNonUserCode]
        get {
          // Unavailable gives 2, Raw gives 1, and anything else counts as Streamable with 0. The
          // order of these tests is what keeps Streamable as the fallback.
          return this is _Unavailable ? 2 : (this is Raw ? 1 : 0);
        }
      }

      [DebuggerNonUserCode, SpecialName]
      internal object __DebugDisplay()
      {
        return PrintFormatToString(
            new PrintfFormat<FSharpFunc<Preview, string>, Unit, string, string, string>(
              "%+0.8A"
            )
          ).Invoke(
            this
          );
      }

      public override string ToString()
      {
        return PrintFormatToString(
            new PrintfFormat<FSharpFunc<Preview, string>, Unit, string, string, Preview>(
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
          Preview preview = this;
          // Each case with data seeds the mix with its tag. For a payload hash h, Streamable gives
          // -1640531527 + h, while Raw gives -1640531527 + h + 64, since 1 << 6 is 64 and 1 >> 2
          // is 0. So equal payload hashes still differ between the cases.
          if (preview is Streamable streamable)
          {
            num = 0;
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<IStream>(comp, streamable.item) + ((num << 6) + (num >> 2)));
            return num;
          }
          if (preview is Raw raw)
          {
            num = 1;
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<byte[]>(comp, raw.item) + ((num << 6) + (num >> 2)));
            return num;
          }
          // Unavailable carries no data and hashes to its tag, 2.
          return Tag;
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
          Preview preview = obj as Preview;
          if (preview != null)
          {
            // The tags are compared first, so a Streamable and a Raw are never equal. When the
            // tags match and neither pair of type tests applies, both values are Unavailable and
            // the method returns true.
            if (Tag == preview.Tag)
            {
              if (this is Streamable streamable && preview is Streamable streamable2)
              {
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<IStream>(comp, streamable.item, streamable2.item);
              }
              if (this is Raw raw && preview is Raw raw2)
              {
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<byte[]>(comp, raw.item, raw2.item);
              }
              return true;
            }
            return false;
          }
          return false;
        }
        return obj == null;
      }

      public bool Equals(Preview obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            if (Tag == obj.Tag)
            {
              if (this is Streamable streamable && obj is Streamable streamable2)
              {
                // Uses F# generic equality, which compares arrays element by element. Two Raw
                // previews with equal byte contents are therefore equal even when they are
                // different arrays.
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<IStream>(streamable.item, streamable2.item);
              }
              if (this is Raw raw && obj is Raw raw2)
              {
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<byte[]>(raw.item, raw2.item);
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
        Preview preview = obj as Preview;
        if (preview != null)
        {
          return Equals(preview);
        }
        return false;
      }
    }
  }
}
