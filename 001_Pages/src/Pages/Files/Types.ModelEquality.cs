using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Pages.Files
{
    public static partial class Types
    {
        /// <summary>
        /// Compares the fields after the dialog, which the caller has already tested, under the
        /// given comparer.
        /// </summary>
        internal static bool EqualsModelWith(Model @this, Model that, IEqualityComparer comp, Unit unitVar) =>
            LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.selection, that.selection)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.sortBy, that.sortBy)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.isAsc, that.isAsc)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.filter, that.filter)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.showMore, that.showMore)
            && @this.hasAnotherPage == that.hasAnotherPage
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.query, that.query)
            && @this.searchBarOpen == that.searchBarOpen
            && DateTime.Equals(@this.initialLoadOn, that.initialLoadOn);

        /// <summary>
        /// Compares the fields after loading, which the caller has already tested, with ER
        /// equality.
        /// </summary>
        internal static bool EqualsModel(Model @this, Model obj, Unit unitVar) =>
            LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.dialog, obj.dialog)
            && EqualsModelWith(@this, obj, LanguagePrimitives.GenericEqualityERComparer, null);
    }
}
