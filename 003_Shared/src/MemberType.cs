/*
 * Models a member kind as a closed set of five cases, each marked by an integer tag: Device 0,
 * User 1, Account 2, Group 3 and Anonymous 4. The three cases without data are shared single
 * instances exposed by static properties. User and Group are nested subclasses created through
 * NewUser and NewGroup, and each carries its own fields. Equality, hashing and ordering all
 * dispatch on the tag first and look at case fields only when both tags agree, casting to the
 * subclass the tag implies. Nested debug-view classes give the debugger a field listing for the
 * two data-carrying cases.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;

namespace Shared
{
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public class MemberType : IEquatable<MemberType>, IStructuralEquatable, IComparable<MemberType>, IComparable, IStructuralComparable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly MemberType _unique_Device = new MemberType(0);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly MemberType _unique_Account = new MemberType(2);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly MemberType _unique_Anonymous = new MemberType(4);

    [DebuggerNonUserCode]
    internal MemberType(int _tag)
    {
      this._tag = _tag;
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static MemberType Device
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)] get
      {
        return MemberType._unique_Device;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDevice
    {
      [DebuggerNonUserCode] get
      {
        return this.Tag == 0;
      }
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static MemberType NewUser(string _email, string _username)
    {
      return new MemberType.User(_email, _username);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsUser
    {
      [DebuggerNonUserCode] get
      {
        return this.Tag == 1;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static MemberType Account
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 2)] get
      {
        return MemberType._unique_Account;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsAccount
    {
      [DebuggerNonUserCode] get
      {
        return this.Tag == 2;
      }
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static MemberType NewGroup(int item)
    {
      return new MemberType.Group(item);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsGroup
    {
      [DebuggerNonUserCode] get
      {
        return this.Tag == 3;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static MemberType Anonymous
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 4)] get
      {
        return MemberType._unique_Anonymous;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsAnonymous
    {
      [DebuggerNonUserCode] get
      {
        return this.Tag == 4;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag
    {
      [DebuggerNonUserCode] get
      {
        return this._tag;
      }
    }

    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<MemberType, string>>(new PrintfFormat<FSharpFunc<MemberType, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
      // The F# %+A structured format prints the case name together with any field values.
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<MemberType, string>>(new PrintfFormat<FSharpFunc<MemberType, string>, Unit, string, string, MemberType>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Different tags order by their difference, so Device (0) against Anonymous (4) returns -4,
    /// and cases sort by tag number. Equal tags fall through to field comparison: User compares
    /// email then username ordinally, Group compares Item, and data-free cases compare equal. A
    /// null argument returns 1.
    /// </summary>
    public int CompareTo(MemberType obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int tag1 = this._tag;
          int tag2 = obj._tag;
          if (tag1 == tag2)
          {
            // Both tags already matched here, so the casts below always target the same subclass
            // on both sides.
            switch (this.Tag)
            {
              case 1:
                MemberType.User user1 = (MemberType.User) this;
                MemberType.User user2 = (MemberType.User) obj;
                // Email decides first; username is consulted only when the emails are ordinally
                // equal.
                int num1 = string.CompareOrdinal(user1._email, user2._email);
                if (num1 < 0)
                  return num1;
                if (num1 > 0)
                  return num1;
                return string.CompareOrdinal(user1._username, user2._username);
              case 3:
                MemberType.Group group1 = (MemberType.Group) this;
                MemberType.Group group2 = (MemberType.Group) obj;
                int num2 = group1.item;
                int num3 = group2.item;
                // Builds -1, 0 or 1 from two booleans instead of subtracting, so int.MinValue
                // against int.MaxValue cannot overflow into the wrong sign.
                return (num2 > num3 ? 1 : 0) - (num2 < num3 ? 1 : 0);
              default:
                return 0;
            }
          }
          else
            return tag1 - tag2;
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
    /// Throws InvalidCastException for a non-MemberType argument. A null argument goes to the typed
    /// overload and gives 1.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((MemberType) obj);
    }

    /// <summary>
    /// Mirrors the typed CompareTo case by case: tag difference first, then ordinal email and
    /// username for User, and the sign of the Item comparison for Group.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      MemberType memberType = (MemberType) obj;
      if (this != null)
      {
        if ((MemberType) obj != null)
        {
          int tag1 = this._tag;
          int tag2 = memberType._tag;
          if (tag1 == tag2)
          {
            switch (this.Tag)
            {
              case 1:
                MemberType.User user1 = (MemberType.User) this;
                MemberType.User user2 = (MemberType.User) memberType;
                int num1 = string.CompareOrdinal(user1._email, user2._email);
                if (num1 < 0)
                  return num1;
                if (num1 > 0)
                  return num1;
                return string.CompareOrdinal(user1._username, user2._username);
              case 3:
                MemberType.Group group1 = (MemberType.Group) this;
                MemberType.Group group2 = (MemberType.Group) memberType;
                int num2 = group1.item;
                int num3 = group2.item;
                return (num2 > num3 ? 1 : 0) - (num2 < num3 ? 1 : 0);
              default:
                return 0;
            }
          }
          else
            return tag1 - tag2;
        }
        else
          return 1;
      }
      else if ((MemberType) obj != null)
        return -1;
      else
        return 0;
    }

    /// <summary>
    /// Data-free cases hash to their tag, giving Device 0, Account 2 and Anonymous 4. User seeds
    /// the accumulator with 1 and mixes in username then email; Group seeds with 3 and mixes in
    /// Item. Each step is constant + (value + (acc &lt;&lt; 6) + (acc &gt;&gt; 2)), so Group(5)
    /// gives 192 + 5 = 197, plus -1640531527, for -1640531330.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (!(this == null))
      {
        int num1 = 0;
        switch (this.Tag)
        {
          case 1:
            MemberType.User user1 = (MemberType.User) this;
            num1 = 1;
            string username = user1._username;
            // A null username or email contributes 0 instead of throwing.
            int num2 = username == null ? 0 : username.GetHashCode();
            num1 = -1640531527 + (num2 + ((num1 << 6) + (num1 >> 2)));
            string email = user1._email;
            int num3 = email == null ? 0 : email.GetHashCode();
            num1 = -1640531527 + (num3 + ((num1 << 6) + (num1 >> 2)));
            return num1;
          case 3:
            MemberType.Group group1 = (MemberType.Group) this;
            num1 = 3;
            num1 = -1640531527 + (group1.item + ((num1 << 6) + (num1 >> 2)));
            return num1;
          default:
            return this._tag;
        }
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
    /// Returns false for null or a non-MemberType. With matching tags, User needs both strings
    /// ordinally equal, Group needs equal Item, and data-free cases are equal on tag alone.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        MemberType memberType1 = obj as MemberType;
        if (memberType1 != null)
        {
          int tag1 = this._tag;
          int tag2 = memberType1._tag;
          if (tag1 == tag2)
          {
            switch (this.Tag)
            {
              case 1:
                MemberType.User user1 = (MemberType.User) this;
                MemberType.User user2 = (MemberType.User) memberType1;
                return string.Equals(user1._email, user2._email) && string.Equals(user1._username, user2._username);
              case 3:
                MemberType.Group group1 = (MemberType.Group) this;
                MemberType.Group group2 = (MemberType.Group) memberType1;
                return group1.item == group2.item;
              default:
                return true;
            }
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
    /// Typed equality with the same per-case rules as the structural overload; a null argument
    /// returns false.
    /// </summary>
    public bool Equals(MemberType obj)
    {
      if (this != null)
      {
        if (!(obj == null))
        {
          int tag1 = this._tag;
          int tag2 = obj._tag;
          if (tag1 == tag2)
          {
            switch (this.Tag)
            {
              case 1:
                MemberType.User user1 = (MemberType.User) this;
                MemberType.User user2 = (MemberType.User) obj;
                return string.Equals(user1._email, user2._email) && string.Equals(user1._username, user2._username);
              case 3:
                MemberType.Group group1 = (MemberType.Group) this;
                MemberType.Group group2 = (MemberType.Group) obj;
                return group1.item == group2.item;
              default:
                return true;
            }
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
    /// Null and any non-MemberType argument return false before the typed check.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      MemberType memberType = obj as MemberType;
      if (memberType != null)
        return this.Equals(memberType);
      else
        return false;
    }

    /// <summary>
    /// Case with tag 1, carrying an email and a username. Its base call fixes the tag at 1, which
    /// the casts in the comparison methods rely on.
    /// </summary>
    [DebuggerTypeProxy(typeof (MemberType.UserDebugView))]
    [SpecialName]
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class User : MemberType
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly string _email;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly string _username;

      [DebuggerNonUserCode]
      internal User(string _email, string _username)
        : base(1)
      {
        this._email = _email;
        this._username = _username;
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      public string email
      {
        [DebuggerNonUserCode] get
        {
          return this._email;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
      [DebuggerNonUserCode]
      public string username
      {
        [DebuggerNonUserCode] get
        {
          return this._username;
        }
      }
    }

    /// <summary>
    /// Case with tag 3, carrying one integer exposed as Item. Its base call fixes the tag at 3.
    /// </summary>
    [SpecialName]
    [DebuggerTypeProxy(typeof (MemberType.GroupDebugView))]
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Group : MemberType
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int item;

      [DebuggerNonUserCode]
      internal Group(int item)
        : base(3)
      {
        this.item = item;
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
      public int Item
      {
        [DebuggerNonUserCode] get
        {
          return this.item;
        }
      }
    }

    /// <summary>
    /// Debugger proxy named by the DebuggerTypeProxy attribute on User. It reads the wrapped User's
    /// fields directly so the debugger lists email and username.
    /// </summary>
    [SpecialName]
    internal class UserDebugView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal MemberType.User _obj;

      [DebuggerNonUserCode]
      public UserDebugView(MemberType.User obj)
      {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public string email
      {
        [DebuggerNonUserCode] get
        {
          return this._obj._email;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
      [DebuggerNonUserCode]
      public string username
      {
        [DebuggerNonUserCode] get
        {
          return this._obj._username;
        }
      }
    }

    /// <summary>
    /// Debugger proxy named by the DebuggerTypeProxy attribute on Group, showing only its Item
    /// value.
    /// </summary>
    [SpecialName]
    internal class GroupDebugView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal MemberType.Group _obj;

      [DebuggerNonUserCode]
      public GroupDebugView(MemberType.Group obj)
      {
        this._obj = obj;
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
      public int Item
      {
        [DebuggerNonUserCode] get
        {
          return this._obj.item;
        }
      }
    }
  }
}
