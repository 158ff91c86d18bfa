/*
 * Converts bytes to and from a Base64 variant whose characters are swapped through a shared pair
 * map. It also defines a generic record pairing a message with a signature string, and holds
 * bit-flag constants for user-level and item-level permissions. ToURIBase64 applies each map pair
 * forward and FromURIBase64 applies the same pairs backward, so text from one decodes with the
 * other while both read the same map. FromURIBase64 reports any failure as None instead of
 * throwing. SignedMessage orders, hashes and tests equality by message and signature together.
 */
using System;
using System.Collections;
using App.Comparison;
using Microsoft.FSharp.Core;

namespace Shared
{
    public static class Security
    {
        /// <summary>
        /// In each pair, Item1 is the character replaced in encoded text and Item2 is its
        /// substitute. Both conversion methods read this one map, so changing it stops text encoded
        /// earlier from decoding.
        /// </summary>
        internal static Tuple<char, char>[] b64CMap
        {
            get { return SharedComparers.UrlSafeCharMap; }
        }

        public static string ToURIBase64(byte[] bytes)
        {
            // A null array throws here, because nothing checks for it first; an empty array gives
            // an empty string.
            string str = Convert.ToBase64String(bytes);
            // Pairs are applied in map order. If one pair's Item2 is another pair's Item1, a later
            // replacement rewrites characters produced by an earlier one.
            foreach (Tuple<char, char> pair in b64CMap)
            {
                str = str.Replace(pair.Item1, pair.Item2);
            }
            return str;
        }

        public static FSharpOption<byte[]> FromURIBase64(string str)
        {
            // A null string, text that is not valid Base64 once restored, or any other exception
            // all end in None, so callers cannot tell the causes apart.
            try
            {
                string restored = str;
                foreach (Tuple<char, char> pair in b64CMap)
                {
                    // Swaps each Item2 back to Item1 in the same pair order, undoing the
                    // substitution done by ToURIBase64.
                    restored = restored.Replace(pair.Item2, pair.Item1);
                }
                return FSharpOption<byte[]>.Some(Convert.FromBase64String(restored));
            }
            catch (Exception)
            {
                return FSharpOption<byte[]>.None;
            }
        }

        /// <summary>
        /// F# record holding a message and its peer signature, set in the constructor and exposed
        /// read-only through properties.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class SignedMessage<T> : IEquatable<SignedMessage<T>>, IStructuralEquatable, IComparable<SignedMessage<T>>, IComparable, IStructuralComparable
        {
            internal T messageValue;
            internal string peerSignatureValue;

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public T Message
            {
                get { return messageValue; }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public string PeerSignature
            {
                get { return peerSignatureValue; }
            }

            public SignedMessage(T message, string peerSignature)
            {
                messageValue = message;
                peerSignatureValue = peerSignature;
            }

            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString(
                    new PrintfFormat<FSharpFunc<SignedMessage<T>, string>, Unit, string, string, SignedMessage<T>>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Orders by message using F#'s generic comparer, then by signature using ordinal
            /// comparison of character codes. Any instance sorts after null.
            /// </summary>
            public int CompareTo(SignedMessage<T> obj)
            {
                if (obj == null)
                {
                    return 1;
                }
                int result = LanguagePrimitives.GenericComparisonWithComparer<T>(LanguagePrimitives.GenericComparer, messageValue, obj.messageValue);
                if (result != 0)
                {
                    return result;
                }
                return string.CompareOrdinal(peerSignatureValue, obj.peerSignatureValue);
            }

            /// <summary>
            /// An argument of another type throws InvalidCastException, while null casts cleanly
            /// and yields 1.
            /// </summary>
            public int CompareTo(object obj)
            {
                return CompareTo((SignedMessage<T>)obj);
            }

            /// <summary>
            /// Same ordering as above, except that the caller's comparer handles the message, so
            /// structural comparisons apply their own rules to it.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                SignedMessage<T> other = (SignedMessage<T>)obj;
                if (other == null)
                {
                    return 1;
                }
                int result = LanguagePrimitives.GenericComparisonWithComparer<T>(comp, messageValue, other.messageValue);
                if (result != 0)
                {
                    return result;
                }
                return string.CompareOrdinal(peerSignatureValue, other.peerSignatureValue);
            }

            public int GetHashCode(IEqualityComparer comp)
            {
                // Mixes the signature hash in first, then the message hash; each step adds the
                // constant to the new hash plus the running hash shifted left 6 and right 2.
                // Because hash starts at 0, the first step gives the constant plus the signature
                // hash. A null signature contributes 0.
                int hash = 0;
                int signatureHash = peerSignatureValue == null ? 0 : peerSignatureValue.GetHashCode();
                hash = -1640531527 + (signatureHash + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (LanguagePrimitives.GenericHashWithComparer<T>(comp, messageValue) + ((hash << 6) + (hash >> 2)));
                return hash;
            }

            public override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Uses the supplied comparer for the message and ordinal string equality for the
            /// signature; both must match, and null or another type gives false.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                SignedMessage<T> other = obj as SignedMessage<T>;
                if (other == null)
                {
                    return false;
                }
                if (LanguagePrimitives.GenericEqualityWithComparer<T>(comp, messageValue, other.messageValue))
                {
                    return string.Equals(peerSignatureValue, other.peerSignatureValue);
                }
                return false;
            }

            public bool Equals(SignedMessage<T> obj)
            {
                if (obj == null)
                {
                    return false;
                }
                // Compares messages with F# generic equality, then signatures ordinally; a null
                // argument is never equal.
                if (LanguagePrimitives.GenericEqualityER<T>(messageValue, obj.messageValue))
                {
                    return string.Equals(peerSignatureValue, obj.peerSignatureValue);
                }
                return false;
            }

            public override bool Equals(object obj)
            {
                // The as-cast turns null or any other type into false rather than throwing.
                SignedMessage<T> other = obj as SignedMessage<T>;
                if (other != null)
                {
                    return Equals(other);
                }
                return false;
            }
        }

        /// <summary>
        /// Single-bit flags combined with bitwise OR into a long mask: Admin is 1|2 = 3 and All is
        /// 1|2|4|8 = 15.
        /// </summary>
        public static class UserPermissionsModule
        {
            public const long None = 0L;
            public const long ManageUsers = 1L;
            public const long ManageBilling = 2L;
            public const long CanSearchExternal = 4L;
            public const long IsVisibleByExternalSearch = 8L;
            public const long Admin = ManageUsers |
                                      ManageBilling;
            public const long All = ManageUsers |
                                    ManageBilling |
                                    CanSearchExternal |
                                    IsVisibleByExternalSearch;
        }

        /// <summary>
        /// Read through Share occupy bits 0 to 4, so FullControl is 16|8|4|2|1 = 31, every flag
        /// defined here.
        /// </summary>
        public static class PermissionsModule
        {
            public const long None = 0L;
            public const long Read = 1L;
            public const long Write = 2L;
            public const long Create = 4L;
            public const long Delete = 8L;
            public const long Share = 16L;
            public const long FullControl = Share |
                                            Delete |
                                            Create |
                                            Write |
                                            Read;
        }
    }
}
