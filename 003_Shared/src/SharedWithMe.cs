/*
 * Bundles a name, a share identifier, permission bits, the Device the share belongs to and the
 * entry's metadata into an immutable record with structural equality, hashing and ordering.
 * Ordering runs name, shareId, permissions, device, metadata and stops at the first difference.
 * Equality checks the same fields in the same order, while the hash folds them in reverse. Device
 * and EntryMetadata take part through their own CompareTo, Equals and GetHashCode, called on the
 * fields directly, so both fields must be non-null when these members run.
 */
namespace Shared
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Microsoft.FSharp.Core;
    using Microsoft;

    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class SharedWithMe : IEquatable<SharedWithMe>, IStructuralEquatable, IComparable<SharedWithMe>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// name is compared ordinally and by string.Equals, so it is case- and culture-sensitive at
        /// the level of raw char codes.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string name;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal Guid shareId;
        /// <summary>
        /// Compared as a signed long, so a value with the top bit set sorts below every
        /// non-negative value.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal long permissions;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal Device device;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal EntryMetadata metadata;
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string Name => this.name;
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public Guid ShareId => this.shareId;
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public long Permissions => this.permissions;
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public Device Device => this.device;
        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public EntryMetadata Metadata => this.metadata;

        /// <summary>
        /// Stores the arguments unchecked; a null device or metadata is accepted here but makes
        /// comparison, hashing and equality throw later.
        /// </summary>
        public SharedWithMe(string name, Guid shareId, long permissions, Device device, EntryMetadata metadata)
        {
            this.name = name;
            this.shareId = shareId;
            this.permissions = permissions;
            this.device = device;
            this.metadata = metadata;
        }

        public override string ToString() => 
            ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SharedWithMe, string>>(new PrintfFormat<FSharpFunc<SharedWithMe, string>, Unit, string, string, SharedWithMe>("%+A")).Invoke(this);

        /// <summary>
        /// Each step returns as soon as it finds a difference, and ties fall through to the next
        /// field. For example, with equal names and shareIds, permissions 3 and 7 give 0 - 1 = -1
        /// before device is looked at. A null argument gives 1, and a null receiver against a
        /// non-null argument gives -1.
        /// </summary>
        public int CompareTo(SharedWithMe obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int num;
                    IComparer comparer = LanguagePrimitives.GenericComparer;
                    // CompareOrdinal compares UTF-16 code units, so "Z" (90) sorts before "a"
                    // (97), and a null name sorts before any non-null name.
                    num = string.CompareOrdinal(this.name, obj.name);
                    if (num < 0)
                    {
                        return num;
                    }
                    if (num > 0)
                    {
                        return num;
                    }
                    num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Guid>(LanguagePrimitives.GenericComparer, this.shareId, obj.shareId);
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
                    num = ((mine > theirs) ? 1 : 0) - ((mine < theirs) ? 1 : 0);
                    if (num < 0)
                    {
                        return num;
                    }
                    if (num > 0)
                    {
                        return num;
                    }
                    comparer = LanguagePrimitives.GenericComparer;
                    // Device.CompareTo keeps Device's own ordering, including its null handling of
                    // the argument, but it is called on this.device.
                    num = this.device.CompareTo(obj.device, comparer);
                    if (num < 0)
                    {
                        return num;
                    }
                    if (num > 0)
                    {
                        return num;
                    }
                    comparer = LanguagePrimitives.GenericComparer;
                    EntryMetadata entry = this.metadata;
                    EntryMetadata that = obj.metadata;
                    return entry.CompareTo(that, comparer);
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
        /// The cast throws for a non-SharedWithMe object; null sorts first through the typed
        /// overload.
        /// </summary>
        public int CompareTo(object obj) => 
            this.CompareTo((SharedWithMe) obj);

        /// <summary>
        /// Mirrors the typed overload step for step, passing comp to the Guid, device and metadata
        /// comparisons instead of the generic comparer; name and permissions do not use comp.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            SharedWithMe me = (SharedWithMe) obj;
            if (this != null)
            {
                if (((SharedWithMe) obj) != null)
                {
                    int num = string.CompareOrdinal(this.name, me.name);
                    if (num < 0)
                    {
                        return num;
                    }
                    if (num > 0)
                    {
                        return num;
                    }
                    num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Guid>(comp, this.shareId, me.shareId);
                    if (num < 0)
                    {
                        return num;
                    }
                    if (num > 0)
                    {
                        return num;
                    }
                    long mine = this.permissions;
                    long theirs = me.permissions;
                    num = ((mine > theirs) ? 1 : 0) - ((mine < theirs) ? 1 : 0);
                    if (num < 0)
                    {
                        return num;
                    }
                    if (num > 0)
                    {
                        return num;
                    }
                    num = this.device.CompareTo(me.device, comp);
                    if (num < 0)
                    {
                        return num;
                    }
                    if (num > 0)
                    {
                        return num;
                    }
                    EntryMetadata entry = this.metadata;
                    EntryMetadata that = me.metadata;
                    return entry.CompareTo(that, comp);
                }
                return 1;
            }
            if (((SharedWithMe) obj) != null)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Starts from 0 and folds metadata, device, permissions, shareId and name, in that order,
        /// as constant + (hash + (num &lt;&lt; 6) + (num &gt;&gt; 2)). Permissions are first cut to
        /// an int as low 32 bits XOR high 32 bits, and a null name contributes 0. A field added to
        /// Equals must be added here too, so equal records keep equal hashes.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int num = 0;
                num = -1640531527 + (this.metadata.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (this.device.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                int num2 = -1640531527;
                long perms = this.permissions;
                num = num2 + (((int) perms) ^ ((int) (perms >> 0x20))) + ((num << 6) + (num >> 2));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Guid>(comp, this.shareId) + ((num << 6) + (num >> 2)));
                string text = this.name;
                int num3 = (text == null) ? 0 : ((object)text).GetHashCode();
                return (-1640531527 + (num3 + ((num << 6) + (num >> 2))));
            }
            return 0;
        }

        public sealed override int GetHashCode() => 
            this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// The cheap checks (type, name, shareId under comp and permissions) run before the nested
        /// device and metadata comparisons, which also receive comp.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            SharedWithMe me;
            if (this == null)
            {
                return (obj == null);
            }
            if ((((me = obj as SharedWithMe) != null) && string.Equals(this.name, me.name)) && (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Guid>(comp, this.shareId, me.shareId) && (this.permissions == me.permissions)))
            {
                return (this.device.Equals(me.device, comp) && this.metadata.Equals(me.metadata, comp));
            }
            return false;
        }

        /// <summary>
        /// Checks the same fields in the same order with default equality, using the typed Equals
        /// of Device and EntryMetadata for the last two.
        /// </summary>
        public bool Equals(SharedWithMe obj)
        {
            if (this != null)
            {
                if (obj == null)
                {
                    return false;
                }
                if (!string.Equals(this.name, obj.name))
                {
                    return false;
                }
                if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Guid>(this.shareId, obj.shareId))
                {
                    return false;
                }
                if (this.permissions != obj.permissions)
                {
                    return false;
                }
                return (this.device.Equals(obj.device) && this.metadata.Equals(obj.metadata));
            }
            return (obj == null);
        }

        /// <summary>
        /// Null and objects of any other type are unequal; otherwise the typed overload decides.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            SharedWithMe me = obj as SharedWithMe;
            if (me != null)
            {
                return this.Equals(me);
            }
            return false;
        }
    }
}
