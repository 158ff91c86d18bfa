/*
 * Builds Fabulous attributes for Eto widgets from typed values. Scalar helpers look up an
 * attribute definition, pair its key with the value in a ScalarAttribute, append it to the
 * stack-allocated list passed in, and return the list that add gives back. Enum values are boxed
 * into the object slot and the numeric slot is left at zero. Expand and Spacing work the other
 * way: the object slot is null and the value is packed into the ulong slot. Widget helpers compile
 * a child builder and pair it with a definition key as a WidgetAttribute.
 */
namespace Fabulous.Eto;

using System;
using System.Runtime.CompilerServices;
using Fabulous;
using global::Eto.Forms;
using Microsoft.FSharp.Core;

public static partial class View 
{
    /// <summary>
    /// Takes a non-nullable enum and keys it from Label. A plain VerticalAlignment argument picks
    /// this overload over the nullable one below, because this match is exact.
    /// </summary>
    internal static StackAllocatedCollections.StackList.StackList<ScalarAttribute> VerticalAlignment(global::Eto.Forms.VerticalAlignment value, StackAllocatedCollections.StackList.StackList<ScalarAttribute> stackList)
    {
        var attributeDefinition = Label.VerticalAlignment;
        return StackAllocatedCollections.StackList.StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(attributeDefinition.Key, value, 0UL));
    }

    internal static StackAllocatedCollections.StackList.StackList<ScalarAttribute> VerticalAlign(global::Eto.Forms.VerticalAlign value, StackAllocatedCollections.StackList.StackList<ScalarAttribute> stackList)
    {
        var attributeDefinition = Label.VerticalAlign;
        return StackAllocatedCollections.StackList.StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(attributeDefinition.Key, value, 0UL));
    }

    internal static WidgetAttribute Font<TMsg>(WidgetBuilder<TMsg, IFont> ui)
    {
        var attribute = CommonControl.Font;
        // Compile turns the builder into the widget value stored on the attribute, so TMsg does
        // not appear in the result type.
        return new WidgetAttribute(attribute.Key, ui.Compile());
    }

    internal static WidgetAttribute Cursor<TMsg>(WidgetBuilder<TMsg, ICursor> ui)
    {
        // This name is fully qualified because, inside View, the simple name Control resolves to
        // the Control methods declared below.
        var attribute = Fabulous.Eto.Control.Cursor;
        return new WidgetAttribute(attribute.Key, ui.Compile());
    }

    /// <summary>
    /// Forwards model, sender and args unchanged to eyc and returns its result as an object.
    /// </summary>
    internal static object OnDestroy<TModel>(TModel model, global::Eto.Forms.Control sender, EventArgs args)
    {
        return eyc(model, sender, args);
    }

    internal static StackAllocatedCollections.StackList.StackList<ScalarAttribute> HorizontalAlignment(Nullable<global::Eto.Forms.HorizontalAlignment> value, StackAllocatedCollections.StackList.StackList<ScalarAttribute> stackList)
    {
        // The definition comes from a generic call instantiated with object, not from a field like
        // the others.
        var attributeDefinition = Fabulous.Eto.StackLayoutItem.HorizontalAlignment<object>();
        // Boxing a Nullable with no value yields null, so an unset alignment is stored as a null
        // object with 0UL.
        return StackAllocatedCollections.StackList.StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(attributeDefinition.Key, value, 0UL));
    }

    internal static StackAllocatedCollections.StackList.StackList<ScalarAttribute> VerticalAlignment(Nullable<global::Eto.Forms.VerticalAlignment> value, StackAllocatedCollections.StackList.StackList<ScalarAttribute> stackList)
    {
        var attributeDefinition = Fabulous.Eto.StackLayoutItem.VerticalAlignment<object>();
        return StackAllocatedCollections.StackList.StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(attributeDefinition.Key, value, 0UL));
    }

    internal static StackAllocatedCollections.StackList.StackList<ScalarAttribute> Expand(bool value, StackAllocatedCollections.StackList.StackList<ScalarAttribute> stackList)
    {
        var attributeDefinition = Fabulous.Eto.StackLayoutItem.Expand;
        // The bool is encoded only in the numeric slot: true gives 1UL and false gives 0UL, and no
        // object is boxed.
        return StackAllocatedCollections.StackList.StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(attributeDefinition.Key, null, value ? 1UL : 0UL));
    }

    /// <summary>
    /// Both Control overloads write under the same StackLayoutItem.Control key. Only the builder's
    /// widget type differs: a label here, a stack layout below.
    /// </summary>
    internal static WidgetAttribute Control<TMsg>(WidgetBuilder<TMsg, ILabel> create)
    {
        var attributeDefinition = Fabulous.Eto.StackLayoutItem.Control;
        return new WidgetAttribute(attributeDefinition.Key, create.Compile());
    }

    internal static StackAllocatedCollections.StackList.StackList<ScalarAttribute> Orientation(global::Eto.Forms.Orientation value, StackAllocatedCollections.StackList.StackList<ScalarAttribute> stackList)
    {
        var attributeDefinition = Fabulous.Eto.StackLayout.Orientation;
        return StackAllocatedCollections.StackList.StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(attributeDefinition.Key, value, 0UL));
    }

    internal static StackAllocatedCollections.StackList.StackList<ScalarAttribute> Spacing(int value, StackAllocatedCollections.StackList.StackList<ScalarAttribute> stackList)
    {
        var attributeDefinition = Fabulous.Eto.StackLayout.Spacing;
        // The int is converted to ulong for the numeric slot, so a spacing of 8 is stored as 8UL
        // with a null object.
        return StackAllocatedCollections.StackList.StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(attributeDefinition.Key, null, (ulong)value));
    }

    internal static StackAllocatedCollections.StackList.StackList<ScalarAttribute> HorizontalContentAlignment(global::Eto.Forms.HorizontalAlignment value, StackAllocatedCollections.StackList.StackList<ScalarAttribute> stackList)
    {
        var attributeDefinition = Fabulous.Eto.StackLayout.HorizontalContentAlignment;
        return StackAllocatedCollections.StackList.StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(attributeDefinition.Key, value, 0UL));
    }

    internal static StackAllocatedCollections.StackList.StackList<ScalarAttribute> VerticalContentAlignment(global::Eto.Forms.VerticalAlignment value, StackAllocatedCollections.StackList.StackList<ScalarAttribute> stackList)
    {
        var attributeDefinition = Fabulous.Eto.StackLayout.VerticalContentAlignment;
        return StackAllocatedCollections.StackList.StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(attributeDefinition.Key, value, 0UL));
    }

    /// <summary>
    /// Differs from the label overload only in the builder type, so either kind of child lands
    /// under the same key.
    /// </summary>
    internal static WidgetAttribute Control<TMsg>(WidgetBuilder<TMsg, IStackLayout> create)
    {
        var attributeDefinition = Fabulous.Eto.StackLayoutItem.Control;
        return new WidgetAttribute(attributeDefinition.Key, create.Compile());
    }
}
