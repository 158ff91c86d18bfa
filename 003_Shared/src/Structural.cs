using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Shared
{
    /// <summary>
    /// F# structural equality, ordering, hashing and "%+A" printing for the small records and
    /// unions whose comparisons have no helper of their own: the fields are compared in declaration
    /// order (a union puts its tag first), as the F# compiler generates them. Types with helpers in
    /// SharedComparers override the members that the helpers cover.
    /// </summary>
    [Serializable]
    public abstract class StructuralValue<T> : IEquatable<T>, IStructuralEquatable, IComparable<T>, IComparable, IStructuralComparable where T : StructuralValue<T>
    {
        internal abstract object[] Fields { get; }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<T, string>, Unit, string, string, T>("%+A")).Invoke((T)this);
        }

        public virtual int CompareTo(object obj, IComparer comp)
        {
            return obj == null ? 1 : LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<object[]>(comp, Fields, ((T)obj).Fields);
        }

        public int CompareTo(T obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public virtual bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is T other && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<object[]>(comp, Fields, other.Fields);
        }

        public virtual bool Equals(T obj)
        {
            return Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as T);
        }

        public virtual int GetHashCode(IEqualityComparer comp)
        {
            return LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<object[]>(comp, Fields);
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
    }
}
