/*
 * Holds the function objects, nested in View, that turn typed settings into Fabulous attributes
 * for Eto labels, stack layouts and stack layout items. It also holds the mouse handlers that
 * change the cursor or request navigation. Most classes come in pairs over a StackList of scalar
 * attributes: a pass-through returns the list unchanged, and an Add appends one ScalarAttribute
 * keyed by a Fabulous.Eto definition. Widget-valued settings instead compile a WidgetBuilder into
 * a WidgetAttribute, and the option pass-throughs hand back an optional WidgetAttribute as given.
 * Each stateless class exposes one shared Instance; NavigateOnClick alone carries state, a
 * captured url, so it is built per use.
 */
using System;
using Microsoft.FSharp.Core;

using Fabulous;
using Fabulous.StackAllocatedCollections.StackList;

public static partial class View
{
    /// <summary>
    /// Identity over the scalar list for the label's horizontal alignment: nothing is appended and
    /// the same list comes back, so the list keeps whatever attributes it already had.
    /// </summary>
    [Serializable]
    internal sealed class LabelHorizontalAlignPassThrough : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
        {
            return Operators.Identity<StackList<ScalarAttribute>>(x);
        }

        /// <summary>
        /// The class holds no state, so one shared instance serves every caller; each Instance
        /// field below follows the same pattern.
        /// </summary>
        internal static readonly LabelHorizontalAlignPassThrough Instance = new LabelHorizontalAlignPassThrough();
    }

    /// <summary>
    /// Appends the label's horizontal alignment as a simple scalar. The enum value is boxed into
    /// the object slot of the attribute, and the numeric slot is left at 0.
    /// </summary>
    [Serializable]
    internal sealed class LabelHorizontalAlignAdd : OptimizedClosures.FSharpFunc<Eto.Forms.HorizontalAlign, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        public override StackList<ScalarAttribute> Invoke(Eto.Forms.HorizontalAlign value, StackList<ScalarAttribute> stackList)
        {
            ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<Eto.Forms.HorizontalAlign> attribDef = Fabulous.Eto.Label.HorizontalAlign;
            // add takes the list by ref and returns the extended list. The returned value is the
            // one that carries the new attribute, so callers must keep it rather than their old
            // list.
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(attribDef.Key, value, 0UL));
        }

        internal static readonly LabelHorizontalAlignAdd Instance = new LabelHorizontalAlignAdd();
    }

    [Serializable]
    internal sealed class LabelVerticalAlignmentPassThrough : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
        {
            return Operators.Identity<StackList<ScalarAttribute>>(x);
        }

        internal static readonly LabelVerticalAlignmentPassThrough Instance = new LabelVerticalAlignmentPassThrough();
    }

    /// <summary>
    /// Writes to Label.VerticalAlignment, which is a different definition from the
    /// Label.VerticalAlign used by LabelVerticalAlignAdd below, and it takes a different enum type.
    /// </summary>
    [Serializable]
    internal sealed class LabelVerticalAlignmentAdd : OptimizedClosures.FSharpFunc<Eto.Forms.VerticalAlignment, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        public override StackList<ScalarAttribute> Invoke(Eto.Forms.VerticalAlignment value, StackList<ScalarAttribute> stackList)
        {
            ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<Eto.Forms.VerticalAlignment> attribDef = Fabulous.Eto.Label.VerticalAlignment;
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(attribDef.Key, value, 0UL));
        }

        internal static readonly LabelVerticalAlignmentAdd Instance = new LabelVerticalAlignmentAdd();
    }

    [Serializable]
    internal sealed class LabelVerticalAlignPassThrough : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
        {
            return Operators.Identity<StackList<ScalarAttribute>>(x);
        }

        internal static readonly LabelVerticalAlignPassThrough Instance = new LabelVerticalAlignPassThrough();
    }

    [Serializable]
    internal sealed class LabelVerticalAlignAdd : OptimizedClosures.FSharpFunc<Eto.Forms.VerticalAlign, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        public override StackList<ScalarAttribute> Invoke(Eto.Forms.VerticalAlign value, StackList<ScalarAttribute> stackList)
        {
            // Same encoding as the other simple scalars: the boxed VerticalAlign value goes in the
            // object slot, with 0 in the numeric slot.
            ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<Eto.Forms.VerticalAlign> attribDef = Fabulous.Eto.Label.VerticalAlign;
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(attribDef.Key, value, 0UL));
        }

        internal static readonly LabelVerticalAlignAdd Instance = new LabelVerticalAlignAdd();
    }

    /// <summary>
    /// Returns the optional font attribute exactly as received, so an absent value stays absent and
    /// a present one is passed on unchanged.
    /// </summary>
    [Serializable]
    internal sealed class FontOptionPassThrough : FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>>
    {
        public override FSharpOption<WidgetAttribute> Invoke(FSharpOption<WidgetAttribute> x)
        {
            return x;
        }

        internal static readonly FontOptionPassThrough Instance = new FontOptionPassThrough();
    }

    [Serializable]
    internal sealed class FontAttribute : FSharpFunc<WidgetBuilder<Types.Msg, Fabulous.Eto.IFont>, WidgetAttribute>
    {
        public override WidgetAttribute Invoke(WidgetBuilder<Types.Msg, Fabulous.Eto.IFont> value)
        {
            WidgetAttributeDefinitions.WidgetAttributeDefinition attribDef = Fabulous.Eto.CommonControl.Font;
            // Compile turns the font builder into a widget value. That value is stored under the
            // key of CommonControl.Font, so the font becomes a child widget attribute rather than
            // a scalar.
            return new WidgetAttribute(attribDef.Key, value.Compile());
        }

        internal static readonly FontAttribute Instance = new FontAttribute();
    }

    /// <summary>
    /// Builds a widget attribute like FontAttribute, but the key comes from Control.Cursor rather
    /// than from CommonControl.
    /// </summary>
    [Serializable]
    internal sealed class CursorAttribute : FSharpFunc<WidgetBuilder<Types.Msg, Fabulous.Eto.ICursor>, WidgetAttribute>
    {
        public override WidgetAttribute Invoke(WidgetBuilder<Types.Msg, Fabulous.Eto.ICursor> value)
        {
            WidgetAttributeDefinitions.WidgetAttributeDefinition attribDef = Fabulous.Eto.Control.Cursor;
            return new WidgetAttribute(attribDef.Key, value.Compile());
        }

        internal static readonly CursorAttribute Instance = new CursorAttribute();
    }

    /// <summary>
    /// Pass-through for a label placed as a stack layout item; the list is returned unchanged.
    /// </summary>
    [Serializable]
    internal sealed class LabelItemHorizontalAlignmentPassThrough : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
        {
            return Operators.Identity<StackList<ScalarAttribute>>(x);
        }

        internal static readonly LabelItemHorizontalAlignmentPassThrough Instance = new LabelItemHorizontalAlignmentPassThrough();
    }

    /// <summary>
    /// The alignment is nullable and is boxed as is. A null HorizontalAlignment therefore becomes a
    /// null object inside the attribute, and the attribute is still appended.
    /// </summary>
    [Serializable]
    internal sealed class LabelItemHorizontalAlignmentAdd : OptimizedClosures.FSharpFunc<Eto.Forms.HorizontalAlignment?, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        public override StackList<ScalarAttribute> Invoke(Eto.Forms.HorizontalAlignment? value, StackList<ScalarAttribute> stackList)
        {
            // The definition is fetched through a generic method instantiated at object each time
            // Invoke runs, whereas the label definitions above are read from members.
            ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<Eto.Forms.HorizontalAlignment?> attribDef = Fabulous.Eto.StackLayoutItem.HorizontalAlignment<object>();
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(attribDef.Key, value, 0UL));
        }

        internal static readonly LabelItemHorizontalAlignmentAdd Instance = new LabelItemHorizontalAlignmentAdd();
    }

    [Serializable]
    internal sealed class LabelItemVerticalAlignmentPassThrough : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
        {
            return Operators.Identity<StackList<ScalarAttribute>>(x);
        }

        internal static readonly LabelItemVerticalAlignmentPassThrough Instance = new LabelItemVerticalAlignmentPassThrough();
    }

    /// <summary>
    /// Vertical counterpart of LabelItemHorizontalAlignmentAdd; a null VerticalAlignment is
    /// likewise stored as a null object and still appended.
    /// </summary>
    [Serializable]
    internal sealed class LabelItemVerticalAlignmentAdd : OptimizedClosures.FSharpFunc<Eto.Forms.VerticalAlignment?, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        public override StackList<ScalarAttribute> Invoke(Eto.Forms.VerticalAlignment? value, StackList<ScalarAttribute> stackList)
        {
            ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<Eto.Forms.VerticalAlignment?> attribDef = Fabulous.Eto.StackLayoutItem.VerticalAlignment<object>();
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(attribDef.Key, value, 0UL));
        }

        internal static readonly LabelItemVerticalAlignmentAdd Instance = new LabelItemVerticalAlignmentAdd();
    }

    [Serializable]
    internal sealed class LabelItemExpandPassThrough : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
        {
            return Operators.Identity<StackList<ScalarAttribute>>(x);
        }

        internal static readonly LabelItemExpandPassThrough Instance = new LabelItemExpandPassThrough();
    }

    /// <summary>
    /// Expand is a small scalar, so it travels in the numeric slot and the object slot stays null.
    /// </summary>
    [Serializable]
    internal sealed class LabelItemExpandAdd : OptimizedClosures.FSharpFunc<bool, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        public override StackList<ScalarAttribute> Invoke(bool value, StackList<ScalarAttribute> stackList)
        {
            ScalarAttributeDefinitions.SmallScalarAttributeDefinition<bool> attribDef = Fabulous.Eto.StackLayoutItem.Expand;
            // Worked case: true encodes as 1 and false as 0, so the flag needs no boxing.
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(attribDef.Key, null, value ? 1UL : 0UL));
        }

        internal static readonly LabelItemExpandAdd Instance = new LabelItemExpandAdd();
    }

    /// <summary>
    /// Returns the optional control attribute unchanged, so a missing control stays missing.
    /// </summary>
    [Serializable]
    internal sealed class LabelItemControlOptionPassThrough : FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>>
    {
        public override FSharpOption<WidgetAttribute> Invoke(FSharpOption<WidgetAttribute> x)
        {
            return x;
        }

        internal static readonly LabelItemControlOptionPassThrough Instance = new LabelItemControlOptionPassThrough();
    }

    /// <summary>
    /// Wraps a label builder as the Control of a stack layout item. The builder is compiled when
    /// the attribute is made, and the result is stored under StackLayoutItem.Control.
    /// </summary>
    [Serializable]
    internal sealed class LabelItemControlAttribute : FSharpFunc<WidgetBuilder<Types.Msg, Fabulous.Eto.ILabel>, WidgetAttribute>
    {
        public override WidgetAttribute Invoke(WidgetBuilder<Types.Msg, Fabulous.Eto.ILabel> value)
        {
            WidgetAttributeDefinitions.WidgetAttributeDefinition attribDef = Fabulous.Eto.StackLayoutItem.Control;
            return new WidgetAttribute(attribDef.Key, value.Compile());
        }

        internal static readonly LabelItemControlAttribute Instance = new LabelItemControlAttribute();
    }

    /// <summary>
    /// Mouse-enter handler. It changes the Eto control's cursor directly, as a side effect, instead
    /// of through an attribute.
    /// </summary>
    [Serializable]
    internal sealed class PointerCursorOnMouseEnter : OptimizedClosures.FSharpFunc<Eto.Forms.Control, Eto.Forms.MouseEventArgs, object>
    {
        public override object Invoke(Eto.Forms.Control control, Eto.Forms.MouseEventArgs args)
        {
            control.Cursor = Eto.Forms.Cursors.Pointer;
            // The handler's signature requires a message, so it returns NoOp, boxed as object, and
            // no navigation or other request.
            return Types.Msg.NoOp;
        }

        internal static readonly PointerCursorOnMouseEnter Instance = new PointerCursorOnMouseEnter();
    }

    /// <summary>
    /// Mouse-leave counterpart: it sets the arrow cursor back on the control, which undoes the
    /// pointer set by PointerCursorOnMouseEnter.
    /// </summary>
    [Serializable]
    internal sealed class ArrowCursorOnMouseLeave : OptimizedClosures.FSharpFunc<Eto.Forms.Control, Eto.Forms.MouseEventArgs, object>
    {
        public override object Invoke(Eto.Forms.Control control, Eto.Forms.MouseEventArgs args)
        {
            control.Cursor = Eto.Forms.Cursors.Arrow;
            return Types.Msg.NoOp;
        }

        internal static readonly ArrowCursorOnMouseLeave Instance = new ArrowCursorOnMouseLeave();
    }

    /// <summary>
    /// Click handler that ignores both the control and the event arguments and turns the click into
    /// a NavigateTo message for its url. It has no shared Instance because each url needs its own
    /// object.
    /// </summary>
    [Serializable]
    internal sealed class NavigateOnClick : OptimizedClosures.FSharpFunc<Eto.Forms.Control, Eto.Forms.MouseEventArgs, object>
    {
        /// <summary>
        /// Set by the constructor. Invoke reads it on every click, so assigning it later changes
        /// where subsequent clicks navigate.
        /// </summary>
        public Urls.Global.Url url;

        internal NavigateOnClick(Urls.Global.Url url)
        {
            this.url = url;
        }

        public override object Invoke(Eto.Forms.Control control, Eto.Forms.MouseEventArgs args)
        {
            return Types.Msg.NewNavigateTo(url);
        }
    }

    /// <summary>
    /// Pass-through for a stack layout placed as an item. The Layout* classes match the Label* item
    /// classes except for the child type passed to Control.
    /// </summary>
    [Serializable]
    internal sealed class LayoutItemHorizontalAlignmentPassThrough : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
        {
            return Operators.Identity<StackList<ScalarAttribute>>(x);
        }

        internal static readonly LayoutItemHorizontalAlignmentPassThrough Instance = new LayoutItemHorizontalAlignmentPassThrough();
    }

    /// <summary>
    /// Same body as LabelItemHorizontalAlignmentAdd: both append under
    /// StackLayoutItem.HorizontalAlignment, and both store a null alignment as a null object.
    /// </summary>
    [Serializable]
    internal sealed class LayoutItemHorizontalAlignmentAdd : OptimizedClosures.FSharpFunc<Eto.Forms.HorizontalAlignment?, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        public override StackList<ScalarAttribute> Invoke(Eto.Forms.HorizontalAlignment? value, StackList<ScalarAttribute> stackList)
        {
            ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<Eto.Forms.HorizontalAlignment?> attribDef = Fabulous.Eto.StackLayoutItem.HorizontalAlignment<object>();
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(attribDef.Key, value, 0UL));
        }

        internal static readonly LayoutItemHorizontalAlignmentAdd Instance = new LayoutItemHorizontalAlignmentAdd();
    }

    [Serializable]
    internal sealed class LayoutItemVerticalAlignmentPassThrough : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
        {
            return Operators.Identity<StackList<ScalarAttribute>>(x);
        }

        internal static readonly LayoutItemVerticalAlignmentPassThrough Instance = new LayoutItemVerticalAlignmentPassThrough();
    }

    /// <summary>
    /// Same body as LabelItemVerticalAlignmentAdd, writing StackLayoutItem.VerticalAlignment.
    /// </summary>
    [Serializable]
    internal sealed class LayoutItemVerticalAlignmentAdd : OptimizedClosures.FSharpFunc<Eto.Forms.VerticalAlignment?, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        public override StackList<ScalarAttribute> Invoke(Eto.Forms.VerticalAlignment? value, StackList<ScalarAttribute> stackList)
        {
            ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<Eto.Forms.VerticalAlignment?> attribDef = Fabulous.Eto.StackLayoutItem.VerticalAlignment<object>();
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(attribDef.Key, value, 0UL));
        }

        internal static readonly LayoutItemVerticalAlignmentAdd Instance = new LayoutItemVerticalAlignmentAdd();
    }

    [Serializable]
    internal sealed class LayoutItemExpandPassThrough : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
        {
            return Operators.Identity<StackList<ScalarAttribute>>(x);
        }

        internal static readonly LayoutItemExpandPassThrough Instance = new LayoutItemExpandPassThrough();
    }

    /// <summary>
    /// Same encoding as LabelItemExpandAdd: true is 1 and false is 0 in the numeric slot, with a
    /// null object slot.
    /// </summary>
    [Serializable]
    internal sealed class LayoutItemExpandAdd : OptimizedClosures.FSharpFunc<bool, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        public override StackList<ScalarAttribute> Invoke(bool value, StackList<ScalarAttribute> stackList)
        {
            ScalarAttributeDefinitions.SmallScalarAttributeDefinition<bool> attribDef = Fabulous.Eto.StackLayoutItem.Expand;
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(attribDef.Key, null, value ? 1UL : 0UL));
        }

        internal static readonly LayoutItemExpandAdd Instance = new LayoutItemExpandAdd();
    }

    /// <summary>
    /// Returns the optional layout control attribute exactly as received.
    /// </summary>
    [Serializable]
    internal sealed class LayoutItemControlOptionPassThrough : FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>>
    {
        public override FSharpOption<WidgetAttribute> Invoke(FSharpOption<WidgetAttribute> x)
        {
            return x;
        }

        internal static readonly LayoutItemControlOptionPassThrough Instance = new LayoutItemControlOptionPassThrough();
    }

    /// <summary>
    /// Lets a stack layout builder be the child of a stack layout item. The builder is compiled
    /// into a widget value and stored under the same StackLayoutItem.Control key that the label
    /// version uses.
    /// </summary>
    [Serializable]
    internal sealed class LayoutItemControlAttribute : FSharpFunc<WidgetBuilder<Types.Msg, Fabulous.Eto.IStackLayout>, WidgetAttribute>
    {
        public override WidgetAttribute Invoke(WidgetBuilder<Types.Msg, Fabulous.Eto.IStackLayout> value)
        {
            WidgetAttributeDefinitions.WidgetAttributeDefinition attribDef = Fabulous.Eto.StackLayoutItem.Control;
            return new WidgetAttribute(attribDef.Key, value.Compile());
        }

        internal static readonly LayoutItemControlAttribute Instance = new LayoutItemControlAttribute();
    }

    /// <summary>
    /// Pass-through for the stack layout's orientation; the list comes back with nothing added.
    /// </summary>
    [Serializable]
    internal sealed class StackOrientationPassThrough : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
        {
            return Operators.Identity<StackList<ScalarAttribute>>(x);
        }

        internal static readonly StackOrientationPassThrough Instance = new StackOrientationPassThrough();
    }

    /// <summary>
    /// Orientation is a simple scalar: the enum is boxed into the object slot, with 0 in the
    /// numeric one.
    /// </summary>
    [Serializable]
    internal sealed class StackOrientationAdd : OptimizedClosures.FSharpFunc<Eto.Forms.Orientation, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        public override StackList<ScalarAttribute> Invoke(Eto.Forms.Orientation value, StackList<ScalarAttribute> stackList)
        {
            ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<Eto.Forms.Orientation> attribDef = Fabulous.Eto.StackLayout.Orientation;
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(attribDef.Key, value, 0UL));
        }

        internal static readonly StackOrientationAdd Instance = new StackOrientationAdd();
    }

    /// <summary>
    /// Pass-through for the stack layout's spacing; the list comes back with nothing added.
    /// </summary>
    [Serializable]
    internal sealed class StackSpacingPassThrough : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
        {
            return Operators.Identity<StackList<ScalarAttribute>>(x);
        }

        internal static readonly StackSpacingPassThrough Instance = new StackSpacingPassThrough();
    }

    /// <summary>
    /// Spacing is a small scalar, packed entirely into the numeric slot with a null object slot.
    /// </summary>
    [Serializable]
    internal sealed class StackSpacingAdd : OptimizedClosures.FSharpFunc<int, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        public override StackList<ScalarAttribute> Invoke(int value, StackList<ScalarAttribute> stackList)
        {
            ScalarAttributeDefinitions.SmallScalarAttributeDefinition<int> attribDef = Fabulous.Eto.StackLayout.Spacing;
            // The unchecked cast sign-extends the int. A spacing of 5 becomes 5, while -1 would
            // become 18446744073709551615 rather than throwing.
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(attribDef.Key, null, unchecked((ulong)value)));
        }

        internal static readonly StackSpacingAdd Instance = new StackSpacingAdd();
    }
}
