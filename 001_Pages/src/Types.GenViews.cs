/*
 * Builds the attribute values for image-view stack items, labels and label stack items, plus one
 * mouse handler, as static delegates. Each scalar builder looks up an attribute definition, takes
 * its Key and appends a ScalarAttribute to the StackList it was given, returning the resulting
 * list so calls can be chained. Widget builders compile a WidgetBuilder and pair the result with a
 * definition Key instead. The Keep delegates return their input unchanged, passing scalar or
 * widget collections through where no attribute is added.
 */
using System;
using Eto.Forms;
using Fabulous;
using Fabulous.StackAllocatedCollections.StackList;
using Microsoft.FSharp.Core;

public static partial class View
{
    /// <summary>
    /// The nullable alignment goes into the object slot of the attribute. Boxing a Nullable with no
    /// value gives a null reference, so an unset alignment is stored as null.
    /// </summary>
    internal static readonly Func<Nullable<HorizontalAlignment>, StackList<ScalarAttribute>, StackList<ScalarAttribute>> ImageItemHorizontalAlignment =
        (horizontalAlignment, stackList) =>
        {
            // The definition comes from a generic method call on each invocation, and only its Key
            // is used.
            var definition = Fabulous.Eto.StackLayoutItem.HorizontalAlignment<object>();
            // The numeric slot is 0 because the value travels in the object slot; the list
            // returned by add is what callers must keep.
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, horizontalAlignment, 0uL));
        };

    /// <summary>
    /// Identity step that leaves the scalar list untouched between the alignment builders.
    /// </summary>
    internal static readonly Func<StackList<ScalarAttribute>, StackList<ScalarAttribute>> ImageItemKeepScalars1 = (x) => x;

    internal static readonly Func<Nullable<VerticalAlignment>, StackList<ScalarAttribute>, StackList<ScalarAttribute>> ImageItemVerticalAlignment =
        (verticalAlignment, stackList) =>
        {
            var definition = Fabulous.Eto.StackLayoutItem.VerticalAlignment<object>();
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, verticalAlignment, 0uL));
        };

    internal static readonly Func<StackList<ScalarAttribute>, StackList<ScalarAttribute>> ImageItemKeepScalars2 = (x) => x;

    /// <summary>
    /// Expand is stored numerically rather than as a boxed bool.
    /// </summary>
    internal static readonly Func<bool, StackList<ScalarAttribute>, StackList<ScalarAttribute>> ImageItemExpand =
        (expand, stackList) =>
        {
            var definition = Fabulous.Eto.StackLayoutItem.Expand;
            int key = definition.Key;
            long value;
            // The flag maps to 1 or 0; for example true gives value 1, which becomes 1uL in the
            // attribute.
            if (expand)
            {
                value = 1L;
            }
            else
            {
                value = 0L;
            }
            // The object slot is null because the whole value sits in the numeric slot.
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(key, null, (ulong)value));
        };

    /// <summary>
    /// Identity step for the optional widget attribute, so an absent option stays absent.
    /// </summary>
    internal static readonly Func<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>> ImageItemKeepWidgets = (x) => x;

    /// <summary>
    /// Compiles the image view builder and attaches the result under the stack item's Control key,
    /// making the image the item's content.
    /// </summary>
    internal static readonly Func<WidgetBuilder<Types.Msg, Fabulous.Eto.IImageView>, WidgetAttribute> ImageItemControl =
        (control) =>
        {
            var definition = Fabulous.Eto.StackLayoutItem.Control;
            return new WidgetAttribute(definition.Key, control.Compile());
        };

    internal static readonly Func<StackList<ScalarAttribute>, StackList<ScalarAttribute>> LabelKeepScalars1 = (x) => x;

    /// <summary>
    /// The string is placed in the object slot under the text control's Text key, with 0 in the
    /// numeric slot.
    /// </summary>
    internal static readonly Func<string, StackList<ScalarAttribute>, StackList<ScalarAttribute>> LabelText =
        (text, stackList) =>
        {
            var definition = Fabulous.Eto.TextControl.Text;
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, text, 0uL));
        };

    internal static readonly Func<StackList<ScalarAttribute>, StackList<ScalarAttribute>> LabelKeepScalars2 = (x) => x;

    /// <summary>
    /// The wrap mode is boxed into the object slot; the same key-plus-boxed-value pattern repeats
    /// for the other label scalars below.
    /// </summary>
    internal static readonly Func<WrapMode, StackList<ScalarAttribute>, StackList<ScalarAttribute>> LabelWrap =
        (wrap, stackList) =>
        {
            var definition = Fabulous.Eto.Label.Wrap;
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, wrap, 0uL));
        };

    internal static readonly Func<StackList<ScalarAttribute>, StackList<ScalarAttribute>> LabelKeepScalars3 = (x) => x;

    /// <summary>
    /// Text alignment is stored under the label's own TextAlignment key.
    /// </summary>
    internal static readonly Func<TextAlignment, StackList<ScalarAttribute>, StackList<ScalarAttribute>> LabelTextAlignment =
        (textAlignment, stackList) =>
        {
            var definition = Fabulous.Eto.Label.TextAlignment;
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, textAlignment, 0uL));
        };

    internal static readonly Func<StackList<ScalarAttribute>, StackList<ScalarAttribute>> LabelKeepScalars4 = (x) => x;

    /// <summary>
    /// HorizontalAlign uses a separate key from the stack item HorizontalAlignment above, so the
    /// two are distinct attributes.
    /// </summary>
    internal static readonly Func<HorizontalAlign, StackList<ScalarAttribute>, StackList<ScalarAttribute>> LabelHorizontalAlign =
        (horizontalAlign, stackList) =>
        {
            var definition = Fabulous.Eto.Label.HorizontalAlign;
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, horizontalAlign, 0uL));
        };

    internal static readonly Func<StackList<ScalarAttribute>, StackList<ScalarAttribute>> LabelKeepScalars5 = (x) => x;

    /// <summary>
    /// This VerticalAlignment is a plain enum here, unlike the Nullable version used for stack
    /// items.
    /// </summary>
    internal static readonly Func<VerticalAlignment, StackList<ScalarAttribute>, StackList<ScalarAttribute>> LabelVerticalAlignment =
        (verticalAlignment, stackList) =>
        {
            var definition = Fabulous.Eto.Label.VerticalAlignment;
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, verticalAlignment, 0uL));
        };

    internal static readonly Func<StackList<ScalarAttribute>, StackList<ScalarAttribute>> LabelKeepScalars6 = (x) => x;

    /// <summary>
    /// VerticalAlign has its own key, distinct from VerticalAlignment.
    /// </summary>
    internal static readonly Func<VerticalAlign, StackList<ScalarAttribute>, StackList<ScalarAttribute>> LabelVerticalAlign =
        (verticalAlign, stackList) =>
        {
            var definition = Fabulous.Eto.Label.VerticalAlign;
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, verticalAlign, 0uL));
        };

    internal static readonly Func<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>> LabelKeepWidgets = (x) => x;

    /// <summary>
    /// The font builder is compiled and stored under the common control Font key, so the font is a
    /// child widget, not a scalar.
    /// </summary>
    internal static readonly Func<WidgetBuilder<Types.Msg, Fabulous.Eto.IFont>, WidgetAttribute> LabelFont =
        (font) =>
        {
            var definition = Fabulous.Eto.CommonControl.Font;
            return new WidgetAttribute(definition.Key, font.Compile());
        };

    /// <summary>
    /// The cursor is also a compiled child widget, stored under the Control Cursor key.
    /// </summary>
    internal static readonly Func<WidgetBuilder<Types.Msg, Fabulous.Eto.ICursor>, WidgetAttribute> LabelCursor =
        (cursor) =>
        {
            var definition = Fabulous.Eto.Control.Cursor;
            return new WidgetAttribute(definition.Key, cursor.Compile());
        };

    internal static readonly Func<StackList<ScalarAttribute>, StackList<ScalarAttribute>> LabelItemKeepScalars1 = (x) => x;

    /// <summary>
    /// Same encoding as the image item alignment, keyed for label stack items.
    /// </summary>
    internal static readonly Func<Nullable<HorizontalAlignment>, StackList<ScalarAttribute>, StackList<ScalarAttribute>> LabelItemHorizontalAlignment =
        (horizontalAlignment, stackList) =>
        {
            var definition = Fabulous.Eto.StackLayoutItem.HorizontalAlignment<object>();
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, horizontalAlignment, 0uL));
        };

    internal static readonly Func<StackList<ScalarAttribute>, StackList<ScalarAttribute>> LabelItemKeepScalars2 = (x) => x;

    internal static readonly Func<Nullable<VerticalAlignment>, StackList<ScalarAttribute>, StackList<ScalarAttribute>> LabelItemVerticalAlignment =
        (verticalAlignment, stackList) =>
        {
            var definition = Fabulous.Eto.StackLayoutItem.VerticalAlignment<object>();
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, verticalAlignment, 0uL));
        };

    internal static readonly Func<StackList<ScalarAttribute>, StackList<ScalarAttribute>> LabelItemKeepScalars3 = (x) => x;

    /// <summary>
    /// Same 0 or 1 encoding as ImageItemExpand, written as a conditional expression.
    /// </summary>
    internal static readonly Func<bool, StackList<ScalarAttribute>, StackList<ScalarAttribute>> LabelItemExpand =
        (expand, stackList) =>
        {
            var definition = Fabulous.Eto.StackLayoutItem.Expand;
            int key = definition.Key;
            var value = expand ? 1L : 0L;
            // The null object slot and numeric value match the image item's Expand attribute.
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(key, null, (ulong)value));
        };

    internal static readonly Func<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>> LabelItemKeepWidgets = (x) => x;

    /// <summary>
    /// Wraps a compiled label as the stack item's Control, as ImageItemControl does for images.
    /// </summary>
    internal static readonly Func<WidgetBuilder<Types.Msg, Fabulous.Eto.ILabel>, WidgetAttribute> LabelItemControl =
        (control) =>
        {
            var definition = Fabulous.Eto.StackLayoutItem.Control;
            return new WidgetAttribute(definition.Key, control.Compile());
        };

    /// <summary>
    /// Sets the control's cursor directly on each mouse event instead of going through an
    /// attribute.
    /// </summary>
    internal static readonly Func<Control, MouseEventArgs, object> ShowPointerOnMouse =
        (control, args) =>
        {
            control.Cursor = Cursors.Pointer;
            // The change is already applied to the control, so the handler returns NoOp as its
            // message.
            return Types.Msg.NoOp;
        };
}
