/*
 * Pairs a Member with a 64-bit permissions value in an immutable record that supports structural
 * equality, hashing and ordering. Ordering looks at the member first and uses permissions only to
 * break ties, and equality requires both to match. The member's own CompareTo, Equals and
 * GetHashCode are called on the field directly, so that field must be non-null whenever these run.
 */
namespace Shared
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;
    using Microsoft;

    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ShareMember : IEquatable<ShareMember>, IStructuralEquatable, IComparable<ShareMember>, IComparable, IStructuralComparable
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal Member sharedMember;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal long permissions;
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public Member Member => this.sharedMember;
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public long Permissions => this.permissions;

        /// <summary>
        /// Stores both values as given; nothing checks the member for null or the permissions for
        /// range.
        /// </summary>
        public ShareMember(Member member, long permissions)
        {
            this.sharedMember = member;
            this.permissions = permissions;
        }

        public override string ToString() => 
            ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ShareMember, string>>(new PrintfFormat<FSharpFunc<ShareMember, string>, Unit, string, string, ShareMember>("%+A")).Invoke(this);

        /// <summary>
        /// Any nonzero result from the member comparison is returned as is. On a tie, permissions
        /// give (mine &gt; theirs) minus (mine &lt; theirs), so 5 against 9 gives 0 - 1 = -1 with
        /// no risk of subtraction overflow. A null argument gives 1.
        /// </summary>
        public int CompareTo(ShareMember obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int num;
                    IComparer comparer = LanguagePrimitives.GenericComparer;
                    Member member = this.sharedMember;
                    Member that = obj.sharedMember;
                    num = member.CompareTo(that, comparer);
                    if (num < 0)
                    {
                        return num;
                    }
                    if (num > 0)
                    {
                        return num;
                    }
                    comparer = LanguagePrimitives.GenericComparer;
                    long mine = this.permissions;
                    long theirs = obj.permissions;
                    return ((mine > theirs) ? 1 : 0) - ((mine < theirs) ? 1 : 0);
                }
                return 1;
            }
            if (obj != null)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// The cast throws for a non-ShareMember object, and null sorts first through the typed
        /// overload.
        /// </summary>
        public int CompareTo(object obj) => 
            this.CompareTo((ShareMember) obj);

        /// <summary>
        /// Uses the same order as the typed overload, but passes comp into the member comparison;
        /// permissions are compared directly either way.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            ShareMember member = (ShareMember) obj;
            if (this != null)
            {
                if (((ShareMember) obj) != null)
                {
                    int num;
                    Member member2 = this.sharedMember;
                    Member that = member.sharedMember;
                    num = member2.CompareTo(that, comp);
                    if (num < 0)
                    {
                        return num;
                    }
                    if (num > 0)
                    {
                        return num;
                    }
                    long mine = this.permissions;
                    long theirs = member.permissions;
                    return ((mine > theirs) ? 1 : 0) - ((mine < theirs) ? 1 : 0);
                }
                return 1;
            }
            if (((ShareMember) obj) != null)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Folds permissions and then the member's hash with the shared mix step. The long is first
        /// cut to an int by XOR of its low and high 32 bits, so 0x1_00000003 becomes 3 ^ 1 = 2.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int num = 0;
                int num2 = -1640531527;
                long perms = this.permissions;
                num = num2 + (((int) perms) ^ ((int) (perms >> 0x20))) + ((num << 6) + (num >> 2));
                return (-1640531527 + (this.sharedMember.GetHashCode(comp) + ((num << 6) + (num >> 2))));
            }
            return 0;
        }

        public sealed override int GetHashCode() => 
            this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// True only when obj is a ShareMember whose member is equal under comp and whose
        /// permissions are identical.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            ShareMember member;
            if (this == null)
            {
                return (obj == null);
            }
            member = obj as ShareMember;
            return ((member != null) && this.sharedMember.Equals(member.sharedMember, comp) ? (this.permissions == member.permissions) : false);
        }

        /// <summary>
        /// A null receiver matches only a null argument; otherwise member equality and then
        /// permissions decide.
        /// </summary>
        public bool Equals(ShareMember obj) => 
            (this != null) ? ((obj != null) ? (this.sharedMember.Equals(obj.sharedMember) ? (this.permissions == obj.permissions) : false) : false) : (obj == null);

        /// <summary>
        /// Null and objects of any other type are never equal to a ShareMember.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            ShareMember member = obj as ShareMember;
            if (member != null)
            {
                return this.Equals(member);
            }
            return false;
        }
    }
}
