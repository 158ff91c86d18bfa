/*
 * Holds an immutable-looking member record of a Guid id, a display name and a MemberType, with
 * value equality, hashing and ordering built from those three fields. Ordering and equality walk
 * the fields in the same order (id, then display name, then member type) and stop at the first
 * difference. The hash mixes the same fields in the reverse order. The overloads that take an
 * IComparer or IEqualityComparer pass it down to the Guid and to MemberType, so a supplied
 * comparer shapes those parts but not the display-name part, which is always ordinal. ToString
 * renders the record through F# printf formatting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;

namespace Shared
{

  /// <summary>
  /// The class exposes no setters, and the backing fields are assigned only in the constructor
  /// shown here.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class Member : IEquatable<Member>, IStructuralEquatable, IComparable<Member>, IComparable, IStructuralComparable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Guid id;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string displayName;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal MemberType memberType;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public Guid Id
    {
      get
      {
        return this.id;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string DisplayName
    {
      get
      {
        return this.displayName;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public MemberType MemberType
    {
      get
      {
        return this.memberType;
      }
    }

    /// <summary>
    /// No argument is checked, so a null displayName or memberType is stored as given.
    /// </summary>
    public Member(Guid id, string displayName, MemberType memberType)
    {
      this.id = id;
      this.displayName = displayName;
      this.memberType = memberType;
    }

    public override string ToString()
    {
      // The F# %+A structured format prints the record's field names alongside their values.
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Member, string>>(new PrintfFormat<FSharpFunc<Member, string>, Unit, string, string, Member>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Orders by id using the F# generic comparer, then by ordinal display name, then by MemberType
    /// ordering. For example, two members with equal ids and names "a" and "b" return a negative
    /// value at the second step. A null argument sorts before this instance, giving 1.
    /// </summary>
    public int CompareTo(Member obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int num1 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Guid>(LanguagePrimitives.GenericComparer, this.id, obj.id);
          if (num1 < 0)
            return num1;
          if (num1 > 0)
            return num1;
          // Ordinal comparison ignores culture and case rules, so "B" (code 66) sorts before "a"
          // (code 97).
          int num2 = string.CompareOrdinal(this.displayName, obj.displayName);
          if (num2 < 0)
            return num2;
          if (num2 > 0)
            return num2;
          IComparer genericComparer2 = LanguagePrimitives.GenericComparer;
          MemberType memberType1 = this.memberType;
          MemberType memberType2 = obj.memberType;
          return memberType1.CompareTo((object) memberType2, genericComparer2);
        }
        else
          return 1;
      }
      else if (obj != null)
        return -1;
      else
        return 0;
    }

    /// <summary>
    /// The hard cast throws InvalidCastException when obj is not a Member. A null obj reaches the
    /// typed overload and yields 1.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((Member) obj);
    }

    /// <summary>
    /// Uses the same field order as CompareTo(Member), but the supplied comparer replaces the
    /// default generic comparer for the Guid and is handed to MemberType.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      Member member = (Member) obj;
      if (this != null)
      {
        if ((Member) obj != null)
        {
          int num1 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Guid>(comp, this.id, member.id);
          if (num1 < 0)
            return num1;
          if (num1 > 0)
            return num1;
          int num2 = string.CompareOrdinal(this.displayName, member.displayName);
          if (num2 < 0)
            return num2;
          if (num2 > 0)
            return num2;
          MemberType memberType1 = this.memberType;
          MemberType memberType2 = member.memberType;
          return memberType1.CompareTo((object) memberType2, comp);
        }
        else
          return 1;
      }
      else if ((Member) obj != null)
        return -1;
      else
        return 0;
    }

    /// <summary>
    /// Seeds an accumulator with 0 and folds in member type, display name and id, each step
    /// computing constant + (fieldHash + (acc &lt;&lt; 6) + (acc &gt;&gt; 2)). On the first step
    /// acc is 0, so the result is just the constant plus the member type's hash.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (!(this == null))
      {
        int num1 = 0;
        num1 = -1640531527 + (this.memberType.GetHashCode(comp) + ((num1 << 6) + (num1 >> 2)));
        string displayName = this.displayName;
        // A null display name contributes 0 instead of throwing.
        int num2 = displayName == null ? 0 : displayName.GetHashCode();
        num1 = -1640531527 + (num2 + ((num1 << 6) + (num1 >> 2)));
        int num3 = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Guid>(comp, this.id);
        num1 = -1640531527 + (num3 + ((num1 << 6) + (num1 >> 2)));
        return num1;
      }
      else
        return 0;
    }

    /// <summary>
    /// Routes through the structural overload with the F# generic equality comparer, so there is
    /// one hashing path.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Returns false for null or any non-Member. Otherwise it requires equal ids under comp,
    /// ordinally equal display names and MemberType equality under comp.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        Member member;
        if ((member = obj as Member) != null)
        {
          if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Guid>(comp, this.id, member.id))
          {
            if (!string.Equals(this.displayName, member.displayName))
              return false;
            MemberType memberType1 = this.memberType;
            MemberType memberType2 = member.memberType;
            return memberType1.Equals((object) memberType2, comp);
          }
          else
            return false;
        }
        else
          return false;
      }
      else
      {
        if (obj != null)
          return false;
        else
          return true;
      }
    }

    /// <summary>
    /// Typed equality, also reached from Equals(object). It compares id, then display name with
    /// ordinal string.Equals, then member type through its own Equals, stopping at the first
    /// mismatch.
    /// </summary>
    public bool Equals(Member obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Guid>(this.id, obj.id))
          {
            if (!string.Equals(this.displayName, obj.displayName))
              return false;
            else
              return this.memberType.Equals(obj.memberType);
          }
          else
            return false;
        }
        else
          return false;
      }
      else
      {
        if (obj != null)
          return false;
        else
          return true;
      }
    }

    /// <summary>
    /// Null and any non-Member argument return false before the typed comparison runs.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      Member member = obj as Member;
      if (member != null)
        return this.Equals(member);
      else
        return false;
    }
  }
}
