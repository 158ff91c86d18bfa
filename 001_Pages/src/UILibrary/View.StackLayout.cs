/*
 * Adds optional stack layout settings to a Fabulous attribute list. None returns the list
 * unchanged, and Some appends one scalar attribute keyed by the StackLayout definition.
 */
using Eto.Forms;
using Fabulous;
using Microsoft.FSharp.Core;

using ScalarAttributes = Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>;

namespace UILibrary
{
    public static partial class View
    {
        internal static ScalarAttributes AddOrientation(FSharpOption<Orientation> orientation, ScalarAttributes stackList)
        {
            if (orientation == null)
                return stackList;

            var definition = Fabulous.Eto.StackLayout.Orientation;
            // Enum values like orientation and alignment are kept in the object slot with 0 as the
            // number. Spacing instead uses the numeric slot.
            return ScalarAttributes.add(ref stackList, new ScalarAttribute(definition.Key, orientation.Value, 0UL));
        }

        internal static ScalarAttributes AddSpacing(FSharpOption<int> spacing, ScalarAttributes stackList)
        {
            if (spacing == null)
                return stackList;

            var definition = Fabulous.Eto.StackLayout.Spacing;
            // A negative spacing such as -4 wraps to a very large ulong under the default
            // unchecked cast.
            return ScalarAttributes.add(ref stackList, new ScalarAttribute(definition.Key, null, (ulong)spacing.Value));
        }

        internal static ScalarAttributes AddHorizontalContentAlignment(FSharpOption<HorizontalAlignment> horizontalContentAlignment, ScalarAttributes stackList)
        {
            if (horizontalContentAlignment == null)
                return stackList;

            var definition = Fabulous.Eto.StackLayout.HorizontalContentAlignment;
            return ScalarAttributes.add(ref stackList, new ScalarAttribute(definition.Key, horizontalContentAlignment.Value, 0UL));
        }
    }
}
