/*
 * Carries a token string with a two-level map from Guid to Guid to ShareMember, a device id, an
 * enabled flag, a permissions value, a billing-profile flag and a count of trial days left, as an
 * immutable record. Equality is written out here over all seven fields. Ordering compares token,
 * the map and deviceId here and then passes the partial result to SharedComparers, and hashing is
 * done entirely by SharedComparers.HashTokenResult. A new field therefore has to be handled in
 * both Equals overloads and in those shared helpers.
 */
namespace Shared
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;
    using Microsoft;
    using App.Comparison;

    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class TokenResult : IEquatable<TokenResult>, IStructuralEquatable, IComparable<TokenResult>, IComparable, IStructuralComparable
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string token;
        /// <summary>
        /// An immutable F# map nested two levels deep, compared and tested for equality by content,
        /// so two distinct map instances with the same keys and equal ShareMember values count as
        /// equal.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal FSharpMap<Guid, FSharpMap<Guid, ShareMember>> sharingWith;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal Guid deviceId;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal bool isEnabled;
        /// <summary>
        /// A signed 64-bit value compared and tested only for exact equality; no bit layout is read
        /// here.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal long myPermissions;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal bool billingProfileAdded;
        /// <summary>
        /// Stored as given, with no range check, so zero or negative values pass through unchanged.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int trialDaysLeft;
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string Token => this.token;
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpMap<Guid, FSharpMap<Guid, ShareMember>> SharingWith => this.sharingWith;
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public Guid DeviceId => this.deviceId;
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public bool IsEnabled => this.isEnabled;
        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public long MyPermissions => this.myPermissions;
        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public bool BillingProfileAdded => this.billingProfileAdded;
        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public int TrialDaysLeft => this.trialDaysLeft;

        /// <summary>
        /// Keeps every argument as given; the map is held by reference, and because it is an
        /// immutable F# map it cannot be altered through that reference.
        /// </summary>
        public TokenResult(string token, FSharpMap<Guid, FSharpMap<Guid, ShareMember>> sharingWith, Guid deviceId, bool isEnabled, long myPermissions, bool billingProfileAdded, int trialDaysLeft)
        {
            this.token = token;
            this.sharingWith = sharingWith;
            this.deviceId = deviceId;
            this.isEnabled = isEnabled;
            this.myPermissions = myPermissions;
            this.billingProfileAdded = billingProfileAdded;
            this.trialDaysLeft = trialDaysLeft;
        }

        public override string ToString() => 
            ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TokenResult, string>>(new PrintfFormat<FSharpFunc<TokenResult, string>, Unit, string, string, TokenResult>("%+A")).Invoke(this);

        /// <summary>
        /// Compares token ordinally, then the sharing map and deviceId with the generic comparer,
        /// and returns at the first nonzero result of the first two steps. After deviceId only a
        /// negative result returns here. Zero or a positive value is passed as num, with both
        /// records, to SharedComparers.CompareTokenResults, whose result is final. A null argument
        /// gives 1, and two nulls give 0.
        /// </summary>
        public int CompareTo(TokenResult obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int num;
                    IComparer comp = LanguagePrimitives.GenericComparer;
                    num = string.CompareOrdinal(this.token, obj.token);
                    if (num < 0)
                    {
                        return num;
                    }
                    if (num > 0)
                    {
                        return num;
                    }
                    // The map comparison works by content, so the sharingWith entries decide ties
                    // between equal tokens.
                    num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpMap<Guid, FSharpMap<Guid, ShareMember>>>(LanguagePrimitives.GenericComparer, this.sharingWith, obj.sharingWith);
                    if (num < 0)
                    {
                        return num;
                    }
                    if (num > 0)
                    {
                        return num;
                    }
                    num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Guid>(LanguagePrimitives.GenericComparer, this.deviceId, obj.deviceId);
                    if (num < 0)
                    {
                        return num;
                    }
                    return SharedComparers.CompareTokenResults(this, obj, num, null);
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
        /// The cast throws for a non-TokenResult object; null sorts first through the typed
        /// overload.
        /// </summary>
        public int CompareTo(object obj) => 
            this.CompareTo((TokenResult) obj);

        /// <summary>
        /// Follows the same steps as the typed overload, with comp used for the map and the Guid.
        /// The last step goes to SharedComparers.CompareTokenResultsDirect, which receives both
        /// records and num but not comp.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            TokenResult result = (TokenResult) obj;
            if (this != null)
            {
                if (((TokenResult) obj) != null)
                {
                    int num = string.CompareOrdinal(this.token, result.token);
                    if (num < 0)
                    {
                        return num;
                    }
                    if (num > 0)
                    {
                        return num;
                    }
                    num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpMap<Guid, FSharpMap<Guid, ShareMember>>>(comp, this.sharingWith, result.sharingWith);
                    if (num < 0)
                    {
                        return num;
                    }
                    if (num > 0)
                    {
                        return num;
                    }
                    num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Guid>(comp, this.deviceId, result.deviceId);
                    if (num < 0)
                    {
                        return num;
                    }
                    return SharedComparers.CompareTokenResultsDirect(this, result, num, null);
                }
                return 1;
            }
            if (((TokenResult) obj) != null)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// The full field hash comes from SharedComparers.HashTokenResult with the given comparer;
        /// the null branch returns 0.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                return SharedComparers.HashTokenResult(comp, this, null);
            }
            return 0;
        }

        /// <summary>
        /// Uses the generic equality comparer, so the map is hashed by content to match Equals.
        /// </summary>
        public sealed override int GetHashCode() => 
            this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// The type, token and map checks sit in the outer condition. Once they pass, deviceId
        /// (under comp) and the four scalar fields are tested one at a time, and the first mismatch
        /// returns false.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            TokenResult result;
            if (this == null)
            {
                return (obj == null);
            }
            if (((result = obj as TokenResult) != null) && string.Equals(this.token, result.token) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpMap<Guid, FSharpMap<Guid, ShareMember>>>(comp, this.sharingWith, result.sharingWith))
            {
                if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Guid>(comp, this.deviceId, result.deviceId))
                {
                    return false;
                }
                if (this.isEnabled != result.isEnabled)
                {
                    return false;
                }
                if (this.myPermissions != result.myPermissions)
                {
                    return false;
                }
                if (this.billingProfileAdded != result.billingProfileAdded)
                {
                    return false;
                }
                return (this.trialDaysLeft == result.trialDaysLeft);
            }
            return false;
        }

        /// <summary>
        /// Tests the same seven fields in the same order with default equality for the map and the
        /// Guid; a null argument is unequal.
        /// </summary>
        public bool Equals(TokenResult obj)
        {
            if (this != null)
            {
                if (obj == null)
                {
                    return false;
                }
                if (!string.Equals(this.token, obj.token))
                {
                    return false;
                }
                if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpMap<Guid, FSharpMap<Guid, ShareMember>>>(this.sharingWith, obj.sharingWith))
                {
                    return false;
                }
                if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Guid>(this.deviceId, obj.deviceId))
                {
                    return false;
                }
                if (this.isEnabled != obj.isEnabled)
                {
                    return false;
                }
                if (this.myPermissions != obj.myPermissions)
                {
                    return false;
                }
                if (this.billingProfileAdded != obj.billingProfileAdded)
                {
                    return false;
                }
                return (this.trialDaysLeft == obj.trialDaysLeft);
            }
            return (obj == null);
        }

        /// <summary>
        /// Null and objects of any other type are never equal; otherwise the typed overload
        /// decides.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            TokenResult result = obj as TokenResult;
            if (result != null)
            {
                return this.Equals(result);
            }
            return false;
        }
    }
}
