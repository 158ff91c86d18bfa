/*
 * Defines value types for a form with login and registration choices: two tag-only unions
 * (Login/Register and Create/Join), a record of fourteen strings, flags and union values, and a
 * seventeen-case message union. In the message union, the cases that carry data are nested
 * subclasses. Each type supplies value equality, hashing, ordering and FSharp.Core text
 * formatting. Unions order by integer tag first and then by payload. The record orders field by
 * field in declaration order. The shared helpers CombineHash, HashString and the two tail
 * comparers are called by the Model and Msg members, so editing a helper changes those types'
 * hashes or ordering together.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;

namespace Pages.Login
{
  /// <summary>
  /// CompilationMapping(Module) lets FSharp.Core reflection treat this static class as a module.
  /// Its internal helpers serve the Model and Msg members nested below, and the nested types form
  /// the public surface.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Module)]
  public static class Types
  {
    /// <summary>
    /// Mixes one value into a running hash. It adds the hash shifted left by 6, the hash shifted
    /// right by 2 (an arithmetic shift that keeps the sign), the value, and a fixed negative
    /// constant. Example: CombineHash(0, 1) = -1640531527 + (1 + 0 + 0) = -1640531526. Each step
    /// feeds on the previous result, so the order of calls decides the final hash. Reordering calls
    /// changes every hash but never which values are equal.
    /// </summary>
    internal static int CombineHash(int hash, int value)
    {
      // Both shifts read the same input hash, so the left and right shifted copies overlap and
      // spread high and low bits into the next step.
      return -1640531527 + (value + ((hash << 6) + (hash >> 2)));
    }

    /// <summary>
    /// Gives a null string the hash 0 instead of throwing, so records and messages holding unset
    /// strings can still be hashed. A non-null string uses its own content-based GetHashCode, so
    /// strings that string.Equals calls equal hash alike.
    /// </summary>
    internal static int HashString(string value)
    {
      return value == null ? 0 : value.GetHashCode();
    }

    /// <summary>
    /// Finishes Model.CompareTo after its first nine fields. It compares showSpinner,
    /// betaRegistrationKey, acceptedTerms, fullName and email in that order and returns at the
    /// first nonzero result. Neither argument is null-checked here, so the caller must rule out a
    /// null second Model first, as CompareTo(Model) does.
    /// </summary>
    internal static int CompareModelTail(Model model, Model other)
    {
      // Mapping each flag to 0 or 1 and subtracting yields -1, 0 or 1. So false sorts before true:
      // false versus true gives 0 - 1 = -1.
      int result = (model.showSpinner ? 1 : 0) - (other.showSpinner ? 1 : 0);
      if (result != 0)
      {
        return result;
      }
      // CompareOrdinal compares UTF-16 code units, not culture rules, so 'Z' (90) sorts before 'a'
      // (97) and results do not depend on the current culture. A null string sorts before any
      // non-null string, and two nulls compare equal.
      result = string.CompareOrdinal(model.betaRegistrationKey,
                                     other.betaRegistrationKey);
      if (result != 0)
      {
        return result;
      }
      // Same flag-to-int subtraction as showSpinner: accepting terms sorts after not accepting
      // them.
      result = (model.acceptedTerms ? 1 : 0)
               - (other.acceptedTerms ? 1 : 0);
      if (result != 0)
      {
        return result;
      }
      result = string.CompareOrdinal(model.fullName, other.fullName);
      if (result != 0)
      {
        return result;
      }
      // The last field's result, including 0 when every field matched, becomes the overall
      // comparison result.
      return string.CompareOrdinal(model.email, other.email);
    }

    /// <summary>
    /// Applies the same five fields, order and rules as CompareModelTail, for the
    /// IStructuralComparable path. No comparer is passed in, so a caller's IComparer never affects
    /// these fields. Keeping the two helpers identical keeps CompareTo(Model) and CompareTo(object,
    /// IComparer) consistent.
    /// </summary>
    internal static int CompareModelTailStructural(Model model, Model other)
    {
      int result = (model.showSpinner ? 1 : 0) - (other.showSpinner ? 1 : 0);
      if (result != 0)
      {
        return result;
      }
      result = string.CompareOrdinal(model.betaRegistrationKey,
                                     other.betaRegistrationKey);
      if (result != 0)
      {
        return result;
      }
      result = (model.acceptedTerms ? 1 : 0)
               - (other.acceptedTerms ? 1 : 0);
      if (result != 0)
      {
        return result;
      }
      result = string.CompareOrdinal(model.fullName, other.fullName);
      if (result != 0)
      {
        return result;
      }
      return string.CompareOrdinal(model.email, other.email);
    }

    /// <summary>
    /// Two-case union with no payload: Login is tag 0 and Register is tag 1. The constructor is
    /// internal, and the code here only creates the two cached instances. Equality, ordering and
    /// hashing read the tag alone, so any two instances with the same tag behave as the same value.
    /// </summary>
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto),
     Serializable,
     DebuggerDisplay("{__DebugDisplay(),nq}"),
     CompilationMapping(SourceConstructFlags.SumType)]
    public sealed class LoginType : IEquatable<LoginType>,
                                    IStructuralEquatable,
                                    IComparable<LoginType>,
                                    IComparable,
                                    IStructuralComparable
    {
      /// <summary>
      /// Case number, 0 for Login and 1 for Register. It is readonly, so an instance never changes
      /// case after construction.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _tag;
      /// <summary>
      /// Shared Login instance, returned by the Login property so that no allocation happens per
      /// use.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly LoginType _unique_Login = new LoginType(0);
      /// <summary>
      /// Shared Register instance, handed out by the Register property.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly LoginType _unique_Register =
        new LoginType(1);

      /// <summary>
      /// Internal, so outside code can only get the cached cases. Any int is stored, but IsLogin
      /// and IsRegister recognise only 0 and 1.
      /// </summary>
      [DebuggerNonUserCode]
      internal LoginType(int _tag)
      {
        this._tag = _tag;
      }

      /// <summary>
      /// Returns the shared tag-0 instance. CompilationMapping(UnionCase, 0) links the property to
      /// case 0 for FSharp.Core reflection.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase,
                          0)]
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static LoginType Login
      {
        [DebuggerNonUserCode,
         CompilationMapping(SourceConstructFlags.UnionCase,
                            0)]
        get
        {
          return _unique_Login;
        }
      }

      /// <summary>
      /// Tests Tag rather than reference identity, so it is true for any instance built with tag 0,
      /// not only the cached one.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsLogin
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 0;
        }
      }

      /// <summary>
      /// Returns the shared tag-1 instance. The union-case index 1 in the attribute must stay equal
      /// to the tag passed to its constructor.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase,
                          1)]
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static LoginType Register
      {
        [DebuggerNonUserCode,
         CompilationMapping(SourceConstructFlags.UnionCase,
                            1)]
        get
        {
          return _unique_Register;
        }
      }

      /// <summary>
      /// True exactly when Tag is 1, regardless of which instance holds it.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsRegister
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 1;
        }
      }

      /// <summary>
      /// Public read-only view of _tag. The Is* properties read it, and callers can switch on the
      /// case number with it.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public int Tag
      {
        [DebuggerNonUserCode]
        get
        {
          return _tag;
        }
      }

      /// <summary>
      /// The class's DebuggerDisplay attribute calls this method, and its 'nq' option drops the
      /// quotes around the text. It formats through FSharp.Core's %A structured printing, using a
      /// format string different from the one in ToString.
      /// </summary>
      [SpecialName,
       DebuggerNonUserCode]
      internal object __DebugDisplay()
      {
        return ExtraTopLevelOperators
          .PrintFormatToString<FSharpFunc<LoginType, string>>(
            new PrintfFormat<FSharpFunc<LoginType, string>, Unit, string,
                             string, string>("%+0.8A"))
          .Invoke(this);
      }

      /// <summary>
      /// Each call builds a PrintfFormat, turns it into a function and invokes that function on
      /// this instance, so a formatting object is allocated every time.
      /// </summary>
      public override string ToString()
      {
        return ExtraTopLevelOperators
          .PrintFormatToString<FSharpFunc<LoginType, string>>(
            new PrintfFormat<FSharpFunc<LoginType, string>, Unit, string,
                             string, LoginType>("%+A"))
          .Invoke(this);
      }

      /// <summary>
      /// Orders by tag, so Login sorts before Register. Example: Login.CompareTo(Register) gives 0
      /// - 1 = -1, and the reverse gives 1. A null argument gives 1, so null sorts first. Tags are
      /// 0 or 1, so the subtraction cannot overflow.
      /// </summary>
      public int CompareTo(LoginType obj)
      {
        if (obj != null)
        {
          int i = _tag;
          int j = obj._tag;

          if (i == j)
          {
            return 0;
          }
          return i - j;
        }
        return 1;
      }

      /// <summary>
      /// Casts without a type test. An object of another type throws InvalidCastException, while
      /// null passes the cast and yields 1.
      /// </summary>
      public int CompareTo(object obj)
      {
        return CompareTo((LoginType)obj);
      }

      /// <summary>
      /// Structural comparison entry point. The comparer goes unused because this case has no
      /// payload, and the cast and null rules match CompareTo(object).
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
        LoginType other = (LoginType)obj;

        if (other != null)
        {
          int i = _tag;
          int j = other._tag;

          if (i == j)
          {
            return 0;
          }
          return i - j;
        }
        return 1;
      }

      /// <summary>
      /// The hash is the tag itself: 0 for Login and 1 for Register. The comparer is ignored.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        return _tag;
      }

      /// <summary>
      /// Routes through the structural overload with FSharp.Core's generic equality comparer, so
      /// both hash entry points give the same number.
      /// </summary>
      public sealed override int GetHashCode()
      {
        return ((IStructuralEquatable)this).GetHashCode(LanguagePrimitives
          .GenericEqualityComparer);
      }

      /// <summary>
      /// Uses 'as', so a null or differently typed argument returns false instead of throwing.
      /// Otherwise two instances are equal exactly when their tags match.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        LoginType _tmp = obj as LoginType;
        if (_tmp != null)
        {
          int i = _tag;
          int j = _tmp._tag;

          return i == j;
        }
        return false;
      }

      /// <summary>
      /// Tag equality, with null giving false. This agrees with GetHashCode, since equal tags
      /// produce equal hashes.
      /// </summary>
      public bool Equals(LoginType obj)
      {
        if (obj != null)
        {
          int i = _tag;
          int j = obj._tag;

          return i == j;
        }
        return false;
      }

      /// <summary>
      /// Delegates to the typed overload after the non-throwing 'as' cast.
      /// </summary>
      public sealed override bool Equals(object obj)
      {
        LoginType _tmp = obj as LoginType;
        if (_tmp != null)
        {
          return Equals(_tmp);
        }
        return false;
      }
    }

    /// <summary>
    /// Two-case union with the same layout as LoginType: Create is tag 0 and Join is tag 1. All
    /// ordering, equality and hashing use the tag alone, so Create sorts before Join.
    /// </summary>
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto),
     Serializable,
     DebuggerDisplay("{__DebugDisplay(),nq}"),
     CompilationMapping(SourceConstructFlags.SumType)]
    public sealed class ConnectionGroup : IEquatable<ConnectionGroup>,
                                          IStructuralEquatable,
                                          IComparable<ConnectionGroup>,
                                          IComparable,
                                          IStructuralComparable
    {
      /// <summary>
      /// Case number, 0 for Create and 1 for Join. It is fixed at construction.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _tag;
      /// <summary>
      /// Cached Create instance, returned on every Create access.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly ConnectionGroup _unique_Create =
        new ConnectionGroup(0);
      /// <summary>
      /// Cached Join instance, returned on every Join access.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly ConnectionGroup _unique_Join =
        new ConnectionGroup(1);

      /// <summary>
      /// Internal constructor. Outside code reaches only the two cached cases.
      /// </summary>
      [DebuggerNonUserCode]
      internal ConnectionGroup(int _tag)
      {
        this._tag = _tag;
      }

      /// <summary>
      /// Returns the shared tag-0 instance. The attribute's index 0 identifies the case for
      /// FSharp.Core reflection.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase,
                          0)]
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static ConnectionGroup Create
      {
        [DebuggerNonUserCode,
         CompilationMapping(SourceConstructFlags.UnionCase,
                            0)]
        get
        {
          return _unique_Create;
        }
      }

      /// <summary>
      /// Compares Tag with 0, so it is true for any tag-0 instance, cached or not.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsCreate
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 0;
        }
      }

      /// <summary>
      /// Returns the shared tag-1 instance. Its union-case index must match the tag given in
      /// _unique_Join.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase,
                          1)]
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static ConnectionGroup Join
      {
        [DebuggerNonUserCode,
         CompilationMapping(SourceConstructFlags.UnionCase,
                            1)]
        get
        {
          return _unique_Join;
        }
      }

      /// <summary>
      /// True exactly when Tag is 1.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsJoin
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 1;
        }
      }

      /// <summary>
      /// Read-only view of _tag, used by IsCreate and IsJoin.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public int Tag
      {
        [DebuggerNonUserCode]
        get
        {
          return _tag;
        }
      }

      /// <summary>
      /// Debugger text for this union, produced by the FSharp.Core %A printer with its own format
      /// string.
      /// </summary>
      [SpecialName,
       DebuggerNonUserCode]
      internal object __DebugDisplay()
      {
        return ExtraTopLevelOperators
          .PrintFormatToString<FSharpFunc<ConnectionGroup, string>>(
            new PrintfFormat<FSharpFunc<ConnectionGroup, string>, Unit,
                             string, string, string>("%+0.8A"))
          .Invoke(this);
      }

      /// <summary>
      /// Formats through FSharp.Core's printf machinery, allocating a format object per call.
      /// </summary>
      public override string ToString()
      {
        return ExtraTopLevelOperators
          .PrintFormatToString<FSharpFunc<ConnectionGroup, string>>(
            new PrintfFormat<FSharpFunc<ConnectionGroup, string>, Unit,
                             string, string, ConnectionGroup>("%+A"))
          .Invoke(this);
      }

      /// <summary>
      /// Tag order: Create (0) before Join (1), so Create.CompareTo(Join) returns -1. A null
      /// argument returns 1.
      /// </summary>
      public int CompareTo(ConnectionGroup obj)
      {
        if (obj != null)
        {
          int i = _tag;
          int j = obj._tag;

          if (i == j)
          {
            return 0;
          }
          return i - j;
        }
        return 1;
      }

      /// <summary>
      /// An argument of another type throws InvalidCastException at the cast, and null yields 1.
      /// </summary>
      public int CompareTo(object obj)
      {
        return CompareTo((ConnectionGroup)obj);
      }

      /// <summary>
      /// The comparer is unused: only the tag is compared, with the same null rule as the typed
      /// overload.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
        ConnectionGroup other = (ConnectionGroup)obj;

        if (other != null)
        {
          int i = _tag;
          int j = other._tag;

          if (i == j)
          {
            return 0;
          }
          return i - j;
        }
        return 1;
      }

      /// <summary>
      /// Returns the tag, 0 or 1, as the hash and ignores the comparer.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        return _tag;
      }

      /// <summary>
      /// Uses FSharp.Core's generic equality comparer through the structural overload, so both hash
      /// paths agree.
      /// </summary>
      public sealed override int GetHashCode()
      {
        return ((IStructuralEquatable)this).GetHashCode(LanguagePrimitives
          .GenericEqualityComparer);
      }

      /// <summary>
      /// A null or non-ConnectionGroup argument gives false. Otherwise the tags decide.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        ConnectionGroup _tmp = obj as ConnectionGroup;
        if (_tmp != null)
        {
          int i = _tag;
          int j = _tmp._tag;

          return i == j;
        }
        return false;
      }

      /// <summary>
      /// Equal exactly when both tags match. Null gives false.
      /// </summary>
      public bool Equals(ConnectionGroup obj)
      {
        if (obj != null)
        {
          int i = _tag;
          int j = obj._tag;

          return i == j;
        }
        return false;
      }

      /// <summary>
      /// Forwards to the typed Equals after an 'as' cast, which cannot throw.
      /// </summary>
      public sealed override bool Equals(object obj)
      {
        ConnectionGroup _tmp = obj as ConnectionGroup;
        if (_tmp != null)
        {
          return Equals(_tmp);
        }
        return false;
      }
    }

    /// <summary>
    /// Record of fourteen values. The constructor sets each field once, and outside code sees only
    /// getters. The fields are internal and not readonly, so within the assembly they remain
    /// assignable. Equality checks every field, ordering compares fields in declaration order and
    /// stops at the first difference, and hashing folds all fields in reverse order. group and
    /// login are called through directly in those members, so they must be non-null there.
    /// </summary>
    [Serializable,
     CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class Model : IEquatable<Model>,
                                IStructuralEquatable,
                                IComparable<Model>,
                                IComparable,
                                IStructuralComparable
    {
      /// <summary>
      /// Backing fields are hidden from the debugger, which shows the public properties instead.
      /// Their declaration order matches the CompilationMapping field indices 0 to 13 on those
      /// properties.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string name;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string password;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string password2;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string joinGroupId;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string createGroupId;
      /// <summary>
      /// Compared, hashed and equated through its own tag-based members. A null here makes Model's
      /// CompareTo, GetHashCode and Equals throw NullReferenceException.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal Types.ConnectionGroup group;
      /// <summary>
      /// Same rule as group: it is dereferenced by every comparison, hash and equality member, so
      /// it needs a non-null value.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal Types.LoginType login;
      /// <summary>
      /// Boolean flags take part in ordering as 0 or 1 and in hashing through CombineHash.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal bool loading;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal bool shareLocally;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal bool showSpinner;
      /// <summary>
      /// String fields may be null. Comparison, equality and hashing all accept null strings.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string betaRegistrationKey;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal bool acceptedTerms;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string fullName;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string email;

      /// <summary>
      /// CompilationMapping(Field, 0) records this as field 0 of the record. FSharp.Core reflection
      /// reads fields in this index order.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field,
                          0)]
      public string Name
      {
        get
        {
          return name;
        }
      }

      /// <summary>
      /// Field index 1. The getter returns the stored string as is.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field,
                          1)]
      public string Password
      {
        get
        {
          return password;
        }
      }

      /// <summary>
      /// Field index 2, compared right after Password.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field,
                          2)]
      public string Password2
      {
        get
        {
          return password2;
        }
      }

      /// <summary>
      /// Field index 3. The ordering compares it before CreateGroupId.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field,
                          3)]
      public string JoinGroupId
      {
        get
        {
          return joinGroupId;
        }
      }

      /// <summary>
      /// Field index 4, the last of the five leading string fields compared ordinally.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field,
                          4)]
      public string CreateGroupId
      {
        get
        {
          return createGroupId;
        }
      }

      /// <summary>
      /// Field index 5. Its value orders as a ConnectionGroup tag.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field,
                          5)]
      public Types.ConnectionGroup Group
      {
        get
        {
          return group;
        }
      }

      /// <summary>
      /// Field index 6. Its value orders as a LoginType tag.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field,
                          6)]
      public Types.LoginType Login
      {
        get
        {
          return login;
        }
      }

      /// <summary>
      /// Field index 7, the first boolean in comparison order.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field,
                          7)]
      public bool Loading
      {
        get
        {
          return loading;
        }
      }

      /// <summary>
      /// Field index 8, the last field that CompareTo checks inline before calling the shared tail
      /// helper.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field,
                          8)]
      public bool ShareLocally
      {
        get
        {
          return shareLocally;
        }
      }

      /// <summary>
      /// Field index 9, the first field handled by CompareModelTail.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field,
                          9)]
      public bool ShowSpinner
      {
        get
        {
          return showSpinner;
        }
      }

      /// <summary>
      /// Field index 10, compared ordinally within the tail helper.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field,
                          10)]
      public string BetaRegistrationKey
      {
        get
        {
          return betaRegistrationKey;
        }
      }

      /// <summary>
      /// Field index 11.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field,
                          11)]
      public bool AcceptedTerms
      {
        get
        {
          return acceptedTerms;
        }
      }

      /// <summary>
      /// Field index 12.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field,
                          12)]
      public string FullName
      {
        get
        {
          return fullName;
        }
      }

      /// <summary>
      /// Field index 13, compared last and hashed first.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field,
                          13)]
      public string Email
      {
        get
        {
          return email;
        }
      }

      /// <summary>
      /// Stores every argument as given, without null checks or validation. Null strings are kept
      /// and handled later by the null-tolerant comparison, equality and hashing. A null group or
      /// login is also accepted here, but it will fail in those members.
      /// </summary>
      public Model(
        string name,
        string password,
        string password2,
        string joinGroupId,
        string createGroupId,
        Types.ConnectionGroup group,
        Types.LoginType login,
        bool loading,
        bool shareLocally,
        bool showSpinner,
        string betaRegistrationKey,
        bool acceptedTerms,
        string fullName,
        string email)
      {
        this.name = name;
        this.password = password;
        this.password2 = password2;
        this.joinGroupId = joinGroupId;
        this.createGroupId = createGroupId;
        this.group = group;
        this.login = login;
        this.loading = loading;
        this.shareLocally = shareLocally;
        this.showSpinner = showSpinner;
        this.betaRegistrationKey = betaRegistrationKey;
        this.acceptedTerms = acceptedTerms;
        this.fullName = fullName;
        this.email = email;
      }

      /// <summary>
      /// Renders every field through FSharp.Core's %A printer, so the result includes password and
      /// password2 as stored.
      /// </summary>
      public override string ToString()
      {
        return ExtraTopLevelOperators
          .PrintFormatToString<FSharpFunc<Model, string>>(
            new PrintfFormat<FSharpFunc<Model, string>, Unit, string,
                             string, Model>("%+A"))
          .Invoke(this);
      }

      /// <summary>
      /// Lexicographic order over all fields: name, password, password2, joinGroupId,
      /// createGroupId, group, login, loading and shareLocally, then the five fields in
      /// CompareModelTail. Example: two models that differ only in loading (false versus true) get
      /// 0 at every earlier step and return 0 - 1 = -1 at the loading step. A null argument returns
      /// 1.
      /// </summary>
      public int CompareTo(Model obj)
      {
        if (obj == null)
        {
          return 1;
        }
        // Only the union comparisons receive this comparer, and they ignore it and compare tags.
        IComparer comp = LanguagePrimitives.GenericComparer;

        // Ordinal string order. A null name sorts before any non-null name.
        int result = string.CompareOrdinal(name, obj.name);
        if (result != 0)
        {
          return result;
        }
        result = string.CompareOrdinal(password, obj.password);
        if (result != 0)
        {
          return result;
        }
        result = string.CompareOrdinal(password2, obj.password2);
        if (result != 0)
        {
          return result;
        }
        result = string.CompareOrdinal(joinGroupId, obj.joinGroupId);
        if (result != 0)
        {
          return result;
        }
        result = string.CompareOrdinal(createGroupId, obj.createGroupId);
        if (result != 0)
        {
          return result;
        }
        // Union fields compare by tag, so Create sorts before Join and Login before Register.
        result = group.CompareTo(obj.group, comp);
        if (result != 0)
        {
          return result;
        }
        result = login.CompareTo(obj.login, comp);
        if (result != 0)
        {
          return result;
        }
        // false sorts before true, because the flags map to 0 and 1 and are subtracted.
        result = (loading ? 1 : 0) - (obj.loading ? 1 : 0);
        if (result != 0)
        {
          return result;
        }
        result = (shareLocally ? 1 : 0) - (obj.shareLocally ? 1 : 0);
        if (result != 0)
        {
          return result;
        }
        // The remaining five fields go to the shared helper. Any field added to the record must go
        // into both tail helpers and into this method and CompareTo(object, IComparer) to keep the
        // orderings identical.
        return Types.CompareModelTail(this, obj);
      }

      /// <summary>
      /// Casts without a type test: another type throws InvalidCastException, while null becomes a
      /// null Model and returns 1.
      /// </summary>
      public int CompareTo(object obj)
      {
        return CompareTo((Model)obj);
      }

      /// <summary>
      /// Same field order as CompareTo(Model), but the caller's comparer is passed to the union
      /// fields, which ignore it. The string and boolean steps never consult it.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
        Model other = (Model)obj;

        if (other == null)
        {
          return 1;
        }
        int result = string.CompareOrdinal(name, other.name);
        if (result != 0)
        {
          return result;
        }
        result = string.CompareOrdinal(password, other.password);
        if (result != 0)
        {
          return result;
        }
        result = string.CompareOrdinal(password2, other.password2);
        if (result != 0)
        {
          return result;
        }
        result = string.CompareOrdinal(joinGroupId, other.joinGroupId);
        if (result != 0)
        {
          return result;
        }
        result = string.CompareOrdinal(createGroupId, other.createGroupId);
        if (result != 0)
        {
          return result;
        }
        // The caller's comparer is passed through here but has no effect, since ConnectionGroup
        // compares tags.
        result = group.CompareTo(other.group, comp);
        if (result != 0)
        {
          return result;
        }
        result = login.CompareTo(other.login, comp);
        if (result != 0)
        {
          return result;
        }
        result = (loading ? 1 : 0) - (other.loading ? 1 : 0);
        if (result != 0)
        {
          return result;
        }
        result = (shareLocally ? 1 : 0) - (other.shareLocally ? 1 : 0);
        if (result != 0)
        {
          return result;
        }
        // Ends with the structural tail helper, which applies the same rules as CompareModelTail.
        return Types.CompareModelTailStructural(this, other);
      }

      /// <summary>
      /// Folds every field through CombineHash starting from 0, email first and name last, which is
      /// the reverse of the comparison order. Null strings contribute 0, booleans 0 or 1, and
      /// unions their tag. Strings use their own hash rather than the comparer, so the comparer
      /// reaches only the two union fields, which ignore it. Every field Equals checks is hashed,
      /// so equal models hash alike.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        int hash = 0;
        // First step: with hash 0 both shifts are 0, so the result is the email hash minus
        // 1640531527. An email of null gives -1640531527.
        hash = Types.CombineHash(hash, Types.HashString(email));
        hash = Types.CombineHash(hash, Types.HashString(fullName));
        hash = Types.CombineHash(hash, acceptedTerms ? 1 : 0);
        hash = Types.CombineHash(hash,
                                 Types.HashString(betaRegistrationKey));
        hash = Types.CombineHash(hash, showSpinner ? 1 : 0);
        hash = Types.CombineHash(hash, shareLocally ? 1 : 0);
        hash = Types.CombineHash(hash, loading ? 1 : 0);
        // Union fields add their tag (0 or 1) here. A null login throws at this call.
        hash = Types.CombineHash(hash, login.GetHashCode(comp));
        hash = Types.CombineHash(hash, group.GetHashCode(comp));
        hash = Types.CombineHash(hash, Types.HashString(createGroupId));
        hash = Types.CombineHash(hash, Types.HashString(joinGroupId));
        hash = Types.CombineHash(hash, Types.HashString(password2));
        hash = Types.CombineHash(hash, Types.HashString(password));
        // name is mixed in last, so it has the least time to be spread by later shifts. Keep this
        // order fixed.
        hash = Types.CombineHash(hash, Types.HashString(name));
        return hash;
      }

      /// <summary>
      /// The parameterless hash delegates to the structural one with FSharp.Core's generic equality
      /// comparer, so both agree.
      /// </summary>
      public sealed override int GetHashCode()
      {
        return ((IStructuralEquatable)this).GetHashCode(LanguagePrimitives
          .GenericEqualityComparer);
      }

      /// <summary>
      /// Checks every field with short-circuit &amp;&amp;, stopping at the first mismatch.
      /// string.Equals compares ordinally and treats two nulls as equal, booleans compare directly,
      /// and unions compare tags through the comparer overload. A null or non-Model argument gives
      /// false.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        Model other = obj as Model;
        if (other == null)
        {
          return false;
        }
        return string.Equals(name, other.name)
               && string.Equals(password, other.password)
               && string.Equals(password2, other.password2)
               && string.Equals(joinGroupId, other.joinGroupId)
               && string.Equals(createGroupId, other.createGroupId)
               && group.Equals(other.group, comp)
               && login.Equals(other.login, comp)
               && loading == other.loading
               && shareLocally == other.shareLocally
               && showSpinner == other.showSpinner
               && string.Equals(betaRegistrationKey,
                                other.betaRegistrationKey)
               && acceptedTerms == other.acceptedTerms
               && string.Equals(fullName, other.fullName)
               && string.Equals(email, other.email);
      }

      /// <summary>
      /// Same fields and order as the structural Equals, but the unions use their typed Equals.
      /// Both routes compare only tags, so the two overloads always agree.
      /// </summary>
      public bool Equals(Model obj)
      {
        if (obj == null)
        {
          return false;
        }
        return string.Equals(name, obj.name)
               && string.Equals(password, obj.password)
               && string.Equals(password2, obj.password2)
               && string.Equals(joinGroupId, obj.joinGroupId)
               && string.Equals(createGroupId, obj.createGroupId)
               && group.Equals(obj.group)
               && login.Equals(obj.login)
               && loading == obj.loading
               && shareLocally == obj.shareLocally
               && showSpinner == obj.showSpinner
               && string.Equals(betaRegistrationKey,
                                obj.betaRegistrationKey)
               && acceptedTerms == obj.acceptedTerms
               && string.Equals(fullName, obj.fullName)
               && string.Equals(email, obj.email);
      }

      /// <summary>
      /// Forwards to the typed Equals after a non-throwing 'as' cast, so null or another type gives
      /// false.
      /// </summary>
      public sealed override bool Equals(object obj)
      {
        Model _tmp = obj as Model;
        if (_tmp != null)
        {
          return Equals(_tmp);
        }
        return false;
      }
    }

    /// <summary>
    /// Union of seventeen cases, keyed by _tag 0 to 16. Cases without data (OK 0,
    /// ToggleShareLocally 8, ToggleTermsAggreement 11, ForgotPassword 15, NoOp 16) are cached
    /// singletons. Cases with data are nested subclasses created by the New* factories; each stores
    /// one item and passes its fixed tag to the base constructor. The class is not sealed because
    /// those subclasses derive from it. The internal constructors keep the pairing between tag and
    /// subclass that the casts in CompareTo, Equals and GetHashCode depend on.
    /// </summary>
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto),
     DebuggerDisplay("{__DebugDisplay(),nq}"),
     Serializable,
     CompilationMapping(SourceConstructFlags.SumType)]
    public class Msg : IEquatable<Msg>,
                       IStructuralEquatable,
                       IComparable<Msg>,
                       IComparable,
                       IStructuralComparable
    {
      /// <summary>
      /// Case number. Each subclass constructor and each singleton fixes it, and the switches below
      /// branch on it.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _tag;
      /// <summary>
      /// Singleton for the payload-free OK case, tag 0.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly Msg _unique_OK = new Msg(0);
      /// <summary>
      /// Singleton for tag 8. Tags 1 to 7 belong to subclasses, so the singleton tags are not
      /// consecutive.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly Msg _unique_ToggleShareLocally =
        new Msg(8);
      /// <summary>
      /// Singleton for tag 11.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly Msg _unique_ToggleTermsAggreement =
        new Msg(11);
      /// <summary>
      /// Singleton for tag 15.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly Msg _unique_ForgotPassword = new Msg(15);
      /// <summary>
      /// Singleton for tag 16, the highest tag in the union.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly Msg _unique_NoOp = new Msg(16);

      /// <summary>
      /// Internal, so only this assembly can pick a tag. The subclasses call it with their own
      /// fixed numbers.
      /// </summary>
      [DebuggerNonUserCode]
      internal Msg(int _tag)
      {
        this._tag = _tag;
      }

      /// <summary>
      /// Returns the cached tag-0 instance. No allocation occurs.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase,
                          0)]
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static Msg OK
      {
        [DebuggerNonUserCode,
         CompilationMapping(SourceConstructFlags.UnionCase,
                            0)]
        get
        {
          return _unique_OK;
        }
      }

      /// <summary>
      /// True for any instance whose tag is 0.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsOK
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 0;
        }
      }

      /// <summary>
      /// Allocates a new NameUpdate on each call. Two calls with the same string give distinct
      /// objects that are still Equal and hash alike.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase,
                          1)]
      public static Msg NewNameUpdate(string item)
      {
        return new Msg.NameUpdate(item);
      }

      /// <summary>
      /// Tag 1 is produced only by the NameUpdate constructor, so a true result makes a cast to
      /// NameUpdate valid.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsNameUpdate
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 1;
        }
      }

      /// <summary>
      /// Creates a tag-2 case holding the given string. Null is stored as is.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase,
                          2)]
      public static Msg NewPasswordUpdate(string item)
      {
        return new Msg.PasswordUpdate(item);
      }

      /// <summary>
      /// Checks for tag 2, the PasswordUpdate subclass.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsPasswordUpdate
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 2;
        }
      }

      /// <summary>
      /// Creates a tag-3 case. Its payload compares and hashes like the tag-2 payload, but the
      /// different tag keeps the two cases apart.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase,
                          3)]
      public static Msg NewPassword2Update(string item)
      {
        return new Msg.Password2Update(item);
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsPassword2Update
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 3;
        }
      }

      /// <summary>
      /// Wraps a ConnectionGroup as tag 4. A null item is stored, but comparing, hashing or
      /// equating such a message later dereferences it and throws.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase,
                          4)]
      public static Msg NewGroupUpdate(Types.ConnectionGroup item)
      {
        return new Msg.GroupUpdate(item);
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsGroupUpdate
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 4;
        }
      }

      /// <summary>
      /// Wraps a LoginType as tag 5. The same non-null requirement applies as for GroupUpdate.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase,
                          5)]
      public static Msg NewLoginUpdate(Types.LoginType item)
      {
        return new Msg.LoginUpdate(item);
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsLoginUpdate
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 5;
        }
      }

      /// <summary>
      /// Creates a tag-6 case with a string payload.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase,
                          6)]
      public static Msg NewGroupIdUpdate(string item)
      {
        return new Msg.GroupIdUpdate(item);
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsGroupIdUpdate
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 6;
        }
      }

      /// <summary>
      /// Keeps the array reference as given; the constructor makes no copy. Later changes to the
      /// caller's array show through Item and change this message's equality, ordering and hash.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase,
                          7)]
      public static Msg NewGroupPublicKeyGenerated(byte[] item)
      {
        return new Msg.GroupPublicKeyGenerated(item);
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsGroupPublicKeyGenerated
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 7;
        }
      }

      /// <summary>
      /// Returns the cached tag-8 instance.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase,
                          8)]
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static Msg ToggleShareLocally
      {
        [DebuggerNonUserCode,
         CompilationMapping(SourceConstructFlags.UnionCase,
                            8)]
        get
        {
          return _unique_ToggleShareLocally;
        }
      }

      /// <summary>
      /// True for tag 8.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsToggleShareLocally
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 8;
        }
      }

      /// <summary>
      /// Creates a tag-9 case. Tag 8 is payload-free, so the string-payload cases skip that number.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase,
                          9)]
      public static Msg NewNotificationJoin(string item)
      {
        return new Msg.NotificationJoin(item);
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsNotificationJoin
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 9;
        }
      }

      /// <summary>
      /// Creates a tag-10 case holding a boolean. A new object is allocated even though only two
      /// payload values exist.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase,
                          10)]
      public static Msg NewLoginResult(bool item)
      {
        return new Msg.LoginResult(item);
      }

      /// <summary>
      /// True for tag 10, the only case with a boolean payload.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsLoginResult
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 10;
        }
      }

      /// <summary>
      /// Returns the cached tag-11 instance.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase,
                          11)]
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static Msg ToggleTermsAggreement
      {
        [DebuggerNonUserCode,
         CompilationMapping(SourceConstructFlags.UnionCase,
                            11)]
        get
        {
          return _unique_ToggleTermsAggreement;
        }
      }

      /// <summary>
      /// True for tag 11.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsToggleTermsAggreement
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 11;
        }
      }

      /// <summary>
      /// Creates a tag-12 case with a string payload.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase,
                          12)]
      public static Msg NewFullNameUpdate(string item)
      {
        return new Msg.FullNameUpdate(item);
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsFullNameUpdate
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 12;
        }
      }

      /// <summary>
      /// Creates a tag-13 case with a string payload.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase,
                          13)]
      public static Msg NewEmailUpdate(string item)
      {
        return new Msg.EmailUpdate(item);
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsEmailUpdate
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 13;
        }
      }

      /// <summary>
      /// Creates a tag-14 case. Its message text is kept as given, null included.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase,
                          14)]
      public static Msg NewShowErrorMessage(string item)
      {
        return new Msg.ShowErrorMessage(item);
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsShowErrorMessage
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 14;
        }
      }

      /// <summary>
      /// Returns the cached tag-15 instance.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase,
                          15)]
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static Msg ForgotPassword
      {
        [DebuggerNonUserCode,
         CompilationMapping(SourceConstructFlags.UnionCase,
                            15)]
        get
        {
          return _unique_ForgotPassword;
        }
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsForgotPassword
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 15;
        }
      }

      /// <summary>
      /// Returns the cached tag-16 instance.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase,
                          16)]
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static Msg NoOp
      {
        [DebuggerNonUserCode,
         CompilationMapping(SourceConstructFlags.UnionCase,
                            16)]
        get
        {
          return _unique_NoOp;
        }
      }

      /// <summary>
      /// True for tag 16, which the hash also uses directly as its value.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsNoOp
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 16;
        }
      }

      /// <summary>
      /// Read-only view of _tag that drives every switch in this class.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public int Tag
      {
        [DebuggerNonUserCode]
        get
        {
          return _tag;
        }
      }

      /// <summary>
      /// Debugger text through FSharp.Core %A formatting. For data cases this includes the payload.
      /// </summary>
      [SpecialName,
       DebuggerNonUserCode]
      internal object __DebugDisplay()
      {
        return ExtraTopLevelOperators
          .PrintFormatToString<FSharpFunc<Msg, string>>(
            new PrintfFormat<FSharpFunc<Msg, string>, Unit, string,
                             string, string>("%+0.8A"))
          .Invoke(this);
      }

      /// <summary>
      /// Formats the case name and payload through FSharp.Core printf, allocating per call.
      /// </summary>
      public override string ToString()
      {
        return ExtraTopLevelOperators
          .PrintFormatToString<FSharpFunc<Msg, string>>(
            new PrintfFormat<FSharpFunc<Msg, string>, Unit, string,
                             string, Msg>("%+A"))
          .Invoke(this);
      }

      /// <summary>
      /// Orders first by case number: any NameUpdate (1) sorts before any EmailUpdate (13), because
      /// 1 - 13 = -12. Only when the tags match is the payload compared. Tags lie between 0 and 16,
      /// so the subtraction cannot overflow. A null argument returns 1.
      /// </summary>
      public int CompareTo(Msg obj)
      {
        if (obj == null)
        {
          return 1;
        }
        int thisTag = _tag;
        int otherTag = obj._tag;

        if (thisTag != otherTag)
        {
          return thisTag - otherTag;
        }
        // Only the union and byte-array branches use this comparer. Strings and booleans are
        // compared directly.
        IComparer comp = LanguagePrimitives.GenericComparer;
        // The tags are equal at this point, and each tag belongs to exactly one subclass, so
        // casting both sides to the same subclass cannot fail.
        switch (Tag)
        {
          case 1:
            return string.CompareOrdinal(((NameUpdate)this).item,
                                         ((NameUpdate)obj).item);
          case 2:
            return string.CompareOrdinal(((PasswordUpdate)this).item,
                                         ((PasswordUpdate)obj).item);
          case 3:
            return string.CompareOrdinal(((Password2Update)this).item,
                                         ((Password2Update)obj).item);
          case 4:
            // ConnectionGroup compares by tag, so GroupUpdate(Create) sorts before
            // GroupUpdate(Join).
            return ((GroupUpdate)this).item.CompareTo(
              ((GroupUpdate)obj).item, comp);
          case 5:
            return ((LoginUpdate)this).item.CompareTo(
              ((LoginUpdate)obj).item, comp);
          case 6:
            return string.CompareOrdinal(((GroupIdUpdate)this).item,
                                         ((GroupIdUpdate)obj).item);
          // FSharp.Core generic comparison compares the two arrays' contents rather than their
          // references. Separately allocated arrays with identical bytes compare as 0.
          case 7:
            return LanguagePrimitives.HashCompare
              .GenericComparisonWithComparerIntrinsic<byte[]>(
                comp,
                ((GroupPublicKeyGenerated)this).item,
                ((GroupPublicKeyGenerated)obj).item);
          case 9:
            return string.CompareOrdinal(((NotificationJoin)this).item,
                                         ((NotificationJoin)obj).item);
          // false sorts before true: LoginResult(false) versus LoginResult(true) gives -1.
          case 10:
            return (((LoginResult)this).item ? 1 : 0)
                   - (((LoginResult)obj).item ? 1 : 0);
          case 12:
            return string.CompareOrdinal(((FullNameUpdate)this).item,
                                         ((FullNameUpdate)obj).item);
          case 13:
            return string.CompareOrdinal(((EmailUpdate)this).item,
                                         ((EmailUpdate)obj).item);
          case 14:
            return string.CompareOrdinal(((ShowErrorMessage)this).item,
                                         ((ShowErrorMessage)obj).item);
          // Payload-free cases (0, 8, 11, 15, 16) with equal tags carry nothing else, so they
          // compare equal.
          default:
            return 0;
        }
      }

      /// <summary>
      /// Casts without a type test: another type throws InvalidCastException, while null returns 1.
      /// </summary>
      public int CompareTo(object obj)
      {
        return CompareTo((Msg)obj);
      }

      /// <summary>
      /// Same ordering as CompareTo(Msg), but the caller's comparer is used for the union and
      /// byte-array payloads instead of the generic one.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
        Msg other = (Msg)obj;

        if (other == null)
        {
          return 1;
        }
        int thisTag = _tag;
        int otherTag = other._tag;

        if (thisTag != otherTag)
        {
          return thisTag - otherTag;
        }
        // Matching tags guarantee matching subclasses, so the casts in each branch are valid.
        switch (Tag)
        {
          case 1:
            return string.CompareOrdinal(((NameUpdate)this).item,
                                         ((NameUpdate)other).item);
          case 2:
            return string.CompareOrdinal(((PasswordUpdate)this).item,
                                         ((PasswordUpdate)other).item);
          case 3:
            return string.CompareOrdinal(((Password2Update)this).item,
                                         ((Password2Update)other).item);
          case 4:
            return ((GroupUpdate)this).item.CompareTo(
              ((GroupUpdate)other).item, comp);
          case 5:
            return ((LoginUpdate)this).item.CompareTo(
              ((LoginUpdate)other).item, comp);
          case 6:
            return string.CompareOrdinal(((GroupIdUpdate)this).item,
                                         ((GroupIdUpdate)other).item);
          // The caller's comparer decides how the byte arrays compare.
          case 7:
            return LanguagePrimitives.HashCompare
              .GenericComparisonWithComparerIntrinsic<byte[]>(
                comp,
                ((GroupPublicKeyGenerated)this).item,
                ((GroupPublicKeyGenerated)other).item);
          case 9:
            return string.CompareOrdinal(((NotificationJoin)this).item,
                                         ((NotificationJoin)other).item);
          case 10:
            return (((LoginResult)this).item ? 1 : 0)
                   - (((LoginResult)other).item ? 1 : 0);
          case 12:
            return string.CompareOrdinal(((FullNameUpdate)this).item,
                                         ((FullNameUpdate)other).item);
          case 13:
            return string.CompareOrdinal(((EmailUpdate)this).item,
                                         ((EmailUpdate)other).item);
          case 14:
            return string.CompareOrdinal(((ShowErrorMessage)this).item,
                                         ((ShowErrorMessage)other).item);
          default:
            return 0;
        }
      }

      /// <summary>
      /// Data cases seed CombineHash with their tag, so the same payload in different cases usually
      /// hashes differently. Example: LoginResult(true) gives CombineHash(10, 1) = -1640531527 + (1
      /// + 640 + 2) = -1640530884. Payload-free cases hash to their tag, so NoOp gives 16 and OK
      /// gives 0.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        switch (Tag)
        {
          case 1:
            // Seeding with 1: 1 << 6 is 64 and 1 >> 2 is 0, so the result is the string hash + 64
            // - 1640531527.
            return Types.CombineHash(
              1, Types.HashString(((NameUpdate)this).item));
          case 2:
            return Types.CombineHash(
              2, Types.HashString(((PasswordUpdate)this).item));
          case 3:
            return Types.CombineHash(
              3, Types.HashString(((Password2Update)this).item));
          case 4:
            // The group's hash is its tag, so GroupUpdate has only two possible hashes.
            return Types.CombineHash(
              4, ((GroupUpdate)this).item.GetHashCode(comp));
          case 5:
            return Types.CombineHash(
              5, ((LoginUpdate)this).item.GetHashCode(comp));
          case 6:
            return Types.CombineHash(
              6, Types.HashString(((GroupIdUpdate)this).item));
          // The byte array is hashed through FSharp.Core with the given comparer, based on its
          // contents, so arrays that compare equal by content hash alike.
          case 7:
            return Types.CombineHash(
              7,
              LanguagePrimitives.HashCompare
                .GenericHashWithComparerIntrinsic<byte[]>(
                  comp, ((GroupPublicKeyGenerated)this).item));
          case 9:
            return Types.CombineHash(
              9, Types.HashString(((NotificationJoin)this).item));
          case 10:
            return Types.CombineHash(
              10, ((LoginResult)this).item ? 1 : 0);
          case 12:
            return Types.CombineHash(
              12, Types.HashString(((FullNameUpdate)this).item));
          case 13:
            return Types.CombineHash(
              13, Types.HashString(((EmailUpdate)this).item));
          case 14:
            return Types.CombineHash(
              14, Types.HashString(((ShowErrorMessage)this).item));
          // Reached only by tags 0, 8, 11, 15 and 16, which have no payload.
          default:
            return _tag;
        }
      }

      /// <summary>
      /// Uses FSharp.Core's generic equality comparer so the two hash entry points agree.
      /// </summary>
      public sealed override int GetHashCode()
      {
        return ((IStructuralEquatable)this).GetHashCode(LanguagePrimitives
          .GenericEqualityComparer);
      }

      /// <summary>
      /// A null or non-Msg argument gives false. After that, the tags must match and then the
      /// payload decides.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        Msg other = obj as Msg;
        if (other == null)
        {
          return false;
        }
        // Different cases are never equal. This early exit also guarantees that the casts in the
        // switch below succeed.
        if (_tag != other._tag)
        {
          return false;
        }
        switch (Tag)
        {
          case 1:
            return string.Equals(((NameUpdate)this).item,
                                 ((NameUpdate)other).item);
          case 2:
            return string.Equals(((PasswordUpdate)this).item,
                                 ((PasswordUpdate)other).item);
          case 3:
            return string.Equals(((Password2Update)this).item,
                                 ((Password2Update)other).item);
          case 4:
            return ((GroupUpdate)this).item.Equals(
              ((GroupUpdate)other).item, comp);
          case 5:
            return ((LoginUpdate)this).item.Equals(
              ((LoginUpdate)other).item, comp);
          case 6:
            return string.Equals(((GroupIdUpdate)this).item,
                                 ((GroupIdUpdate)other).item);
          // The caller's comparer decides byte-array equality, consistent with GetHashCode(comp)
          // using the same comparer for the hash.
          case 7:
            return LanguagePrimitives.HashCompare
              .GenericEqualityWithComparerIntrinsic<byte[]>(
                comp,
                ((GroupPublicKeyGenerated)this).item,
                ((GroupPublicKeyGenerated)other).item);
          case 9:
            return string.Equals(((NotificationJoin)this).item,
                                 ((NotificationJoin)other).item);
          case 10:
            // Boolean payloads compare directly.
            return ((LoginResult)this).item == ((LoginResult)other).item;
          case 12:
            return string.Equals(((FullNameUpdate)this).item,
                                 ((FullNameUpdate)other).item);
          case 13:
            return string.Equals(((EmailUpdate)this).item,
                                 ((EmailUpdate)other).item);
          case 14:
            return string.Equals(((ShowErrorMessage)this).item,
                                 ((ShowErrorMessage)other).item);
          // Payload-free cases with equal tags are always equal.
          default:
            return true;
        }
      }

      /// <summary>
      /// Typed equality with the same case-by-case logic as the structural overload. The unions use
      /// their own typed Equals, which compare tags.
      /// </summary>
      public bool Equals(Msg obj)
      {
        if (obj == null)
        {
          return false;
        }
        if (_tag != obj._tag)
        {
          return false;
        }
        switch (Tag)
        {
          case 1:
            return string.Equals(((NameUpdate)this).item,
                                 ((NameUpdate)obj).item);
          case 2:
            return string.Equals(((PasswordUpdate)this).item,
                                 ((PasswordUpdate)obj).item);
          case 3:
            return string.Equals(((Password2Update)this).item,
                                 ((Password2Update)obj).item);
          case 4:
            return ((GroupUpdate)this).item.Equals(((GroupUpdate)obj).item);
          case 5:
            return ((LoginUpdate)this).item.Equals(((LoginUpdate)obj).item);
          case 6:
            return string.Equals(((GroupIdUpdate)this).item,
                                 ((GroupIdUpdate)obj).item);
          // FSharp.Core generic equality compares the arrays by content, so two separately
          // allocated arrays with the same bytes count as equal.
          case 7:
            return LanguagePrimitives.HashCompare
              .GenericEqualityERIntrinsic<byte[]>(
                ((GroupPublicKeyGenerated)this).item,
                ((GroupPublicKeyGenerated)obj).item);
          case 9:
            return string.Equals(((NotificationJoin)this).item,
                                 ((NotificationJoin)obj).item);
          case 10:
            return ((LoginResult)this).item == ((LoginResult)obj).item;
          case 12:
            return string.Equals(((FullNameUpdate)this).item,
                                 ((FullNameUpdate)obj).item);
          case 13:
            return string.Equals(((EmailUpdate)this).item,
                                 ((EmailUpdate)obj).item);
          case 14:
            return string.Equals(((ShowErrorMessage)this).item,
                                 ((ShowErrorMessage)obj).item);
          // Reached only by the payload-free tags once the tags have matched.
          default:
            return true;
        }
      }

      /// <summary>
      /// Forwards to the typed overload after an 'as' cast, so null or another type returns false.
      /// </summary>
      public sealed override bool Equals(object obj)
      {
        Msg _tmp = obj as Msg;
        if (_tmp != null)
        {
          return Equals(_tmp);
        }
        return false;
      }

      /// <summary>
      /// Tag-1 case carrying one string. DebuggerTypeProxy makes the debugger show the proxy's Item
      /// instead of the hidden field.
      /// </summary>
      [DebuggerDisplay("{__DebugDisplay(),nq}"),
       DebuggerTypeProxy(typeof(Msg.NameUpdateDebugTypeProxy)),
       SpecialName,
       Serializable]
      public class NameUpdate : Msg
      {
        /// <summary>
        /// Payload, set once by the constructor and read directly by Msg's switch branches.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item;

        /// <summary>
        /// Internal, so callers use Msg.NewNameUpdate. Passing 1 to base is what routes this object
        /// to case 1 in every switch.
        /// </summary>
        [DebuggerNonUserCode]
        internal NameUpdate(string item)
            : base(1)
        {
          this.item = item;
        }

        /// <summary>
        /// CompilationMapping(Field, 1, 0) marks this as field 0 of case 1 for FSharp.Core
        /// reflection.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field,
                            1,
                            0)]
        [DebuggerNonUserCode]
        public string Item
        {
          [DebuggerNonUserCode]
          get
          {
            return item;
          }
        }
      }

      /// <summary>
      /// Tag-2 case holding one string. Its payload is compared, equated and hashed like any other
      /// string payload.
      /// </summary>
      [DebuggerDisplay("{__DebugDisplay(),nq}"),
       DebuggerTypeProxy(typeof(Msg.PasswordUpdateDebugTypeProxy)),
       SpecialName,
       Serializable]
      public class PasswordUpdate : Msg
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item;

        /// <summary>
        /// Fixes tag 2 through the base constructor. That tag must match the case index on the Item
        /// attribute.
        /// </summary>
        [DebuggerNonUserCode]
        internal PasswordUpdate(string item)
            : base(2)
        {
          this.item = item;
        }

        /// <summary>
        /// Field 0 of case 2.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field,
                            2,
                            0)]
        [DebuggerNonUserCode]
        public string Item
        {
          [DebuggerNonUserCode]
          get
          {
            return item;
          }
        }
      }

      /// <summary>
      /// Tag-3 case with one string payload.
      /// </summary>
      [DebuggerDisplay("{__DebugDisplay(),nq}"),
       DebuggerTypeProxy(typeof(Msg.Password2UpdateDebugTypeProxy)),
       SpecialName,
       Serializable]
      public class Password2Update : Msg
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item;

        /// <summary>
        /// Passes tag 3, which makes every Msg switch treat this object as a Password2Update.
        /// </summary>
        [DebuggerNonUserCode]
        internal Password2Update(string item)
            : base(3)
        {
          this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field,
                            3,
                            0)]
        [DebuggerNonUserCode]
        public string Item
        {
          [DebuggerNonUserCode]
          get
          {
            return item;
          }
        }
      }

      /// <summary>
      /// Tag-4 case wrapping a ConnectionGroup, whose ordering and hash come from its tag.
      /// </summary>
      [DebuggerDisplay("{__DebugDisplay(),nq}"),
       DebuggerTypeProxy(typeof(Msg.GroupUpdateDebugTypeProxy)),
       SpecialName,
       Serializable]
      public class GroupUpdate : Msg
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Types.ConnectionGroup item;

        /// <summary>
        /// The stored union is dereferenced by Msg's comparison, hash and equality members.
        /// </summary>
        [DebuggerNonUserCode]
        internal GroupUpdate(Types.ConnectionGroup item)
            : base(4)
        {
          this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field,
                            4,
                            0)]
        [DebuggerNonUserCode]
        public Types.ConnectionGroup Item
        {
          [DebuggerNonUserCode]
          get
          {
            return item;
          }
        }
      }

      /// <summary>
      /// Tag-5 case wrapping a LoginType.
      /// </summary>
      [DebuggerDisplay("{__DebugDisplay(),nq}"),
       DebuggerTypeProxy(typeof(Msg.LoginUpdateDebugTypeProxy)),
       SpecialName,
       Serializable]
      public class LoginUpdate : Msg
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Types.LoginType item;

        /// <summary>
        /// Passes tag 5. Msg's switch casts to LoginUpdate whenever it sees that tag.
        /// </summary>
        [DebuggerNonUserCode]
        internal LoginUpdate(Types.LoginType item)
            : base(5)
        {
          this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field,
                            5,
                            0)]
        [DebuggerNonUserCode]
        public Types.LoginType Item
        {
          [DebuggerNonUserCode]
          get
          {
            return item;
          }
        }
      }

      /// <summary>
      /// Tag-6 case with one string payload.
      /// </summary>
      [DebuggerDisplay("{__DebugDisplay(),nq}"),
       DebuggerTypeProxy(typeof(Msg.GroupIdUpdateDebugTypeProxy)),
       SpecialName,
       Serializable]
      public class GroupIdUpdate : Msg
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item;

        [DebuggerNonUserCode]
        internal GroupIdUpdate(string item)
            : base(6)
        {
          this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field,
                            6,
                            0)]
        [DebuggerNonUserCode]
        public string Item
        {
          [DebuggerNonUserCode]
          get
          {
            return item;
          }
        }
      }

      /// <summary>
      /// Tag-7 case holding a byte array. Equality, ordering and hashing go through FSharp.Core's
      /// content-based array routines.
      /// </summary>
      [DebuggerDisplay("{__DebugDisplay(),nq}"),
       DebuggerTypeProxy(typeof(Msg.GroupPublicKeyGeneratedDebugTypeProxy)),
       SpecialName,
       Serializable]
      public class GroupPublicKeyGenerated : Msg
      {
        /// <summary>
        /// Holds the caller's array reference. The field is readonly, but the array's elements are
        /// not, so the content can still change.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly byte[] item;

        [DebuggerNonUserCode]
        internal GroupPublicKeyGenerated(byte[] item)
            : base(7)
        {
          this.item = item;
        }

        /// <summary>
        /// Item returns the same array instance, not a copy, so callers can change what this
        /// message compares and hashes by.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field,
                            7,
                            0)]
        [DebuggerNonUserCode]
        public byte[] Item
        {
          [DebuggerNonUserCode]
          get
          {
            return item;
          }
        }
      }

      /// <summary>
      /// Tag-9 case with one string payload. Tag 8 is the cached ToggleShareLocally singleton.
      /// </summary>
      [DebuggerDisplay("{__DebugDisplay(),nq}"),
       DebuggerTypeProxy(typeof(Msg.NotificationJoinDebugTypeProxy)),
       SpecialName,
       Serializable]
      public class NotificationJoin : Msg
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item;

        [DebuggerNonUserCode]
        internal NotificationJoin(string item)
            : base(9)
        {
          this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field,
                            9,
                            0)]
        [DebuggerNonUserCode]
        public string Item
        {
          [DebuggerNonUserCode]
          get
          {
            return item;
          }
        }
      }

      /// <summary>
      /// Tag-10 case carrying a boolean. Its hash is either CombineHash(10, 0) or CombineHash(10,
      /// 1).
      /// </summary>
      [DebuggerDisplay("{__DebugDisplay(),nq}"),
       DebuggerTypeProxy(typeof(Msg.LoginResultDebugTypeProxy)),
       SpecialName,
       Serializable]
      public class LoginResult : Msg
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly bool item;

        /// <summary>
        /// Passes tag 10. The Msg switches cast to LoginResult on that tag.
        /// </summary>
        [DebuggerNonUserCode]
        internal LoginResult(bool item)
            : base(10)
        {
          this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field,
                            10,
                            0)]
        [DebuggerNonUserCode]
        public bool Item
        {
          [DebuggerNonUserCode]
          get
          {
            return item;
          }
        }
      }

      /// <summary>
      /// Tag-12 case with one string payload.
      /// </summary>
      [DebuggerDisplay("{__DebugDisplay(),nq}"),
       DebuggerTypeProxy(typeof(Msg.FullNameUpdateDebugTypeProxy)),
       SpecialName,
       Serializable]
      public class FullNameUpdate : Msg
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item;

        [DebuggerNonUserCode]
        internal FullNameUpdate(string item)
            : base(12)
        {
          this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field,
                            12,
                            0)]
        [DebuggerNonUserCode]
        public string Item
        {
          [DebuggerNonUserCode]
          get
          {
            return item;
          }
        }
      }

      /// <summary>
      /// Tag-13 case with one string payload.
      /// </summary>
      [DebuggerDisplay("{__DebugDisplay(),nq}"),
       DebuggerTypeProxy(typeof(Msg.EmailUpdateDebugTypeProxy)),
       SpecialName,
       Serializable]
      public class EmailUpdate : Msg
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item;

        [DebuggerNonUserCode]
        internal EmailUpdate(string item)
            : base(13)
        {
          this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field,
                            13,
                            0)]
        [DebuggerNonUserCode]
        public string Item
        {
          [DebuggerNonUserCode]
          get
          {
            return item;
          }
        }
      }

      /// <summary>
      /// Tag-14 case carrying message text.
      /// </summary>
      [DebuggerDisplay("{__DebugDisplay(),nq}"),
       DebuggerTypeProxy(typeof(Msg.ShowErrorMessageDebugTypeProxy)),
       SpecialName,
       Serializable]
      public class ShowErrorMessage : Msg
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item;

        /// <summary>
        /// Passes tag 14, the highest tag that has a payload. Tags 15 and 16 are singletons.
        /// </summary>
        [DebuggerNonUserCode]
        internal ShowErrorMessage(string item)
            : base(14)
        {
          this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field,
                            14,
                            0)]
        [DebuggerNonUserCode]
        public string Item
        {
          [DebuggerNonUserCode]
          get
          {
            return item;
          }
        }
      }

      /// <summary>
      /// Debugger view of NameUpdate. The debugger constructs it with the displayed instance and
      /// shows Item in place of the hidden field.
      /// </summary>
      [SpecialName]
      internal class NameUpdateDebugTypeProxy
      {
        /// <summary>
        /// Instance being displayed. Item reads its payload directly.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal NameUpdate _obj;

        [DebuggerNonUserCode]
        public NameUpdateDebugTypeProxy(NameUpdate obj)
        {
          _obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field,
                            1,
                            0)]
        [DebuggerNonUserCode]
        public string Item
        {
          [DebuggerNonUserCode]
          get
          {
            return _obj.item;
          }
        }
      }

      /// <summary>
      /// Debugger view for PasswordUpdate. It exposes the stored string as Item.
      /// </summary>
      [SpecialName]
      internal class PasswordUpdateDebugTypeProxy
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal PasswordUpdate _obj;

        [DebuggerNonUserCode]
        public PasswordUpdateDebugTypeProxy(PasswordUpdate obj)
        {
          _obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field,
                            2,
                            0)]
        [DebuggerNonUserCode]
        public string Item
        {
          [DebuggerNonUserCode]
          get
          {
            return _obj.item;
          }
        }
      }

      /// <summary>
      /// Debugger view for Password2Update.
      /// </summary>
      [SpecialName]
      internal class Password2UpdateDebugTypeProxy
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Password2Update _obj;

        [DebuggerNonUserCode]
        public Password2UpdateDebugTypeProxy(Password2Update obj)
        {
          _obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field,
                            3,
                            0)]
        [DebuggerNonUserCode]
        public string Item
        {
          [DebuggerNonUserCode]
          get
          {
            return _obj.item;
          }
        }
      }

      /// <summary>
      /// Debugger view for GroupUpdate. It shows the wrapped ConnectionGroup.
      /// </summary>
      [SpecialName]
      internal class GroupUpdateDebugTypeProxy
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GroupUpdate _obj;

        [DebuggerNonUserCode]
        public GroupUpdateDebugTypeProxy(GroupUpdate obj)
        {
          _obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field,
                            4,
                            0)]
        [DebuggerNonUserCode]
        public Types.ConnectionGroup Item
        {
          [DebuggerNonUserCode]
          get
          {
            return _obj.item;
          }
        }
      }

      /// <summary>
      /// Debugger view for LoginUpdate. It shows the wrapped LoginType.
      /// </summary>
      [SpecialName]
      internal class LoginUpdateDebugTypeProxy
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal LoginUpdate _obj;

        [DebuggerNonUserCode]
        public LoginUpdateDebugTypeProxy(LoginUpdate obj)
        {
          _obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field,
                            5,
                            0)]
        [DebuggerNonUserCode]
        public Types.LoginType Item
        {
          [DebuggerNonUserCode]
          get
          {
            return _obj.item;
          }
        }
      }

      /// <summary>
      /// Debugger view for GroupIdUpdate.
      /// </summary>
      [SpecialName]
      internal class GroupIdUpdateDebugTypeProxy
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GroupIdUpdate _obj;

        [DebuggerNonUserCode]
        public GroupIdUpdateDebugTypeProxy(GroupIdUpdate obj)
        {
          _obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field,
                            6,
                            0)]
        [DebuggerNonUserCode]
        public string Item
        {
          [DebuggerNonUserCode]
          get
          {
            return _obj.item;
          }
        }
      }

      /// <summary>
      /// Debugger view for GroupPublicKeyGenerated. Item returns the live array, so the debugger
      /// shows its current bytes.
      /// </summary>
      [SpecialName]
      internal class GroupPublicKeyGeneratedDebugTypeProxy
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GroupPublicKeyGenerated _obj;

        [DebuggerNonUserCode]
        public GroupPublicKeyGeneratedDebugTypeProxy(
          GroupPublicKeyGenerated obj)
        {
          _obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field,
                            7,
                            0)]
        [DebuggerNonUserCode]
        public byte[] Item
        {
          [DebuggerNonUserCode]
          get
          {
            return _obj.item;
          }
        }
      }

      /// <summary>
      /// Debugger view for NotificationJoin.
      /// </summary>
      [SpecialName]
      internal class NotificationJoinDebugTypeProxy
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal NotificationJoin _obj;

        [DebuggerNonUserCode]
        public NotificationJoinDebugTypeProxy(NotificationJoin obj)
        {
          _obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field,
                            9,
                            0)]
        [DebuggerNonUserCode]
        public string Item
        {
          [DebuggerNonUserCode]
          get
          {
            return _obj.item;
          }
        }
      }

      /// <summary>
      /// Debugger view for LoginResult. It shows the boolean payload.
      /// </summary>
      [SpecialName]
      internal class LoginResultDebugTypeProxy
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal LoginResult _obj;

        [DebuggerNonUserCode]
        public LoginResultDebugTypeProxy(LoginResult obj)
        {
          _obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field,
                            10,
                            0)]
        [DebuggerNonUserCode]
        public bool Item
        {
          [DebuggerNonUserCode]
          get
          {
            return _obj.item;
          }
        }
      }

      /// <summary>
      /// Debugger view for FullNameUpdate.
      /// </summary>
      [SpecialName]
      internal class FullNameUpdateDebugTypeProxy
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FullNameUpdate _obj;

        [DebuggerNonUserCode]
        public FullNameUpdateDebugTypeProxy(FullNameUpdate obj)
        {
          _obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field,
                            12,
                            0)]
        [DebuggerNonUserCode]
        public string Item
        {
          [DebuggerNonUserCode]
          get
          {
            return _obj.item;
          }
        }
      }

      /// <summary>
      /// Debugger view for EmailUpdate.
      /// </summary>
      [SpecialName]
      internal class EmailUpdateDebugTypeProxy
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal EmailUpdate _obj;

        [DebuggerNonUserCode]
        public EmailUpdateDebugTypeProxy(EmailUpdate obj)
        {
          _obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field,
                            13,
                            0)]
        [DebuggerNonUserCode]
        public string Item
        {
          [DebuggerNonUserCode]
          get
          {
            return _obj.item;
          }
        }
      }

      /// <summary>
      /// Debugger view for ShowErrorMessage. Its CompilationMapping index 14 matches the case's
      /// tag.
      /// </summary>
      [SpecialName]
      internal class ShowErrorMessageDebugTypeProxy
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ShowErrorMessage _obj;

        [DebuggerNonUserCode]
        public ShowErrorMessageDebugTypeProxy(ShowErrorMessage obj)
        {
          _obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field,
                            14,
                            0)]
        [DebuggerNonUserCode]
        public string Item
        {
          [DebuggerNonUserCode]
          get
          {
            return _obj.item;
          }
        }
      }
    }
  }
}
