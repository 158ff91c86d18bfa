/*
 * Holds the F# function values used to build image, label and stack-layout-item attributes for
 * Fabulous.Eto widgets. Each nested class but one is a stateless closure reached through a single
 * static Instance. The Add…Attribute closures take a value and a StackList of scalar attributes,
 * and return the list with one more attribute keyed by a Fabulous.Eto definition; each is paired
 * with an Identity class that hands the list back untouched. The widget-attribute closures compile
 * a child WidgetBuilder into a WidgetAttribute under a definition key, and the option identities
 * pass an optional widget attribute through as is. ControlEventHandler carries a model and
 * forwards Eto control events to View.titleLoad.
 */
#pragma warning disable 1057
using System;
using Fabulous;
using static Fabulous.ScalarAttributeDefinitions;
using static Fabulous.WidgetAttributeDefinitions;
using Fabulous.StackAllocatedCollections.StackList;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

#pragma warning disable 618


public static partial class View
{
    /// <summary>
    /// One-argument function over scalar attribute lists that returns its input through
    /// Operators.Identity, so applying it adds, removes and reorders nothing.
    /// </summary>
    [Serializable]
    internal sealed class ImageAttributesIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        internal ImageAttributesIdentity()
        {
        }

        public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
        {
            return Operators.Identity(x);
        }

        /// <summary>
        /// A single shared instance is enough because the class has no fields; every use can point
        /// at this object instead of allocating a new one.
        /// </summary>
        internal static readonly ImageAttributesIdentity Instance = new ImageAttributesIdentity();
    }

    /// <summary>
    /// Two-argument closure in the OptimizedClosures form, which lets F# pass the image and the
    /// list in one Invoke call instead of going through an intermediate partially applied function.
    /// </summary>
    [Serializable]
    internal sealed class AddImageAttribute : OptimizedClosures.FSharpFunc<Eto.Drawing.Image, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        internal AddImageAttribute()
        {
        }

        public override StackList<ScalarAttribute> Invoke(Eto.Drawing.Image param, StackList<ScalarAttribute> stackList)
        {
            // Only the definition's Key is used: the image goes into the boxed-value slot and the
            // numeric slot is 0. Every SimpleScalarAttributeDefinition in this file stores its
            // value this way.
            SimpleScalarAttributeDefinition<Eto.Drawing.Image> definition = Fabulous.Eto.ImageView.Image;
            // add receives the list by reference and its result is what Invoke returns. No check
            // is made on the image, so a null image is appended like any other value.
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, param, 0UL));
        }

        internal static readonly AddImageAttribute Instance = new AddImageAttribute();
    }

    /// <summary>
    /// Returns the optional widget attribute it receives. Some stays the same Some and None stays
    /// None, so nothing is added to or dropped from the option.
    /// </summary>
    [Serializable]
    internal sealed class CursorOptionIdentity : FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>>
    {
        internal CursorOptionIdentity()
        {
        }

        public override FSharpOption<WidgetAttribute> Invoke(FSharpOption<WidgetAttribute> x)
        {
            return x;
        }

        internal static readonly CursorOptionIdentity Instance = new CursorOptionIdentity();
    }

    /// <summary>
    /// Turns a cursor widget builder into a WidgetAttribute stored under the Control.Cursor
    /// definition key.
    /// </summary>
    [Serializable]
    internal sealed class ImageCursorWidgetAttribute : FSharpFunc<WidgetBuilder<Types.Msg, Fabulous.Eto.ICursor>, WidgetAttribute>
    {
        internal ImageCursorWidgetAttribute()
        {
        }

        public override WidgetAttribute Invoke(WidgetBuilder<Types.Msg, Fabulous.Eto.ICursor> param)
        {
            WidgetAttributeDefinition definition = Fabulous.Eto.Control.Cursor;
            // Compile runs on every Invoke, so the builder becomes a widget value at the moment
            // the attribute is created and not at some later point.
            return new WidgetAttribute(definition.Key, param.Compile());
        }

        internal static readonly ImageCursorWidgetAttribute Instance = new ImageCursorWidgetAttribute();
    }

    /// <summary>
    /// Same pass-through as ImageAttributesIdentity, kept as its own class and instance.
    /// </summary>
    [Serializable]
    internal sealed class HorizontalAlignmentIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        internal HorizontalAlignmentIdentity()
        {
        }

        public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
        {
            return Operators.Identity(x);
        }

        internal static readonly HorizontalAlignmentIdentity Instance = new HorizontalAlignmentIdentity();
    }

    /// <summary>
    /// Takes a nullable HorizontalAlignment. A null value is boxed as null and still appended as an
    /// attribute rather than skipped.
    /// </summary>
    [Serializable]
    internal sealed class AddHorizontalAlignmentAttribute : OptimizedClosures.FSharpFunc<Nullable<Eto.Forms.HorizontalAlignment>, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        internal AddHorizontalAlignmentAttribute()
        {
        }

        public override StackList<ScalarAttribute> Invoke(Nullable<Eto.Forms.HorizontalAlignment> param, StackList<ScalarAttribute> stackList)
        {
            // HorizontalAlignment<object>() is a generic method call, so the definition is fetched
            // again on each Invoke instead of being read from a field; only its Key is used.
            SimpleScalarAttributeDefinition<Nullable<Eto.Forms.HorizontalAlignment>> definition = Fabulous.Eto.StackLayoutItem.HorizontalAlignment<object>();
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, param, 0UL));
        }

        internal static readonly AddHorizontalAlignmentAttribute Instance = new AddHorizontalAlignmentAttribute();
    }

    [Serializable]
    internal sealed class VerticalAlignmentIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        internal VerticalAlignmentIdentity()
        {
        }

        public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
        {
            return Operators.Identity(x);
        }

        internal static readonly VerticalAlignmentIdentity Instance = new VerticalAlignmentIdentity();
    }

    /// <summary>
    /// Same shape as AddHorizontalAlignmentAttribute but for a nullable VerticalAlignment keyed by
    /// StackLayoutItem.VerticalAlignment&lt;object&gt;().
    /// </summary>
    [Serializable]
    internal sealed class AddVerticalAlignmentAttribute : OptimizedClosures.FSharpFunc<Nullable<Eto.Forms.VerticalAlignment>, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        internal AddVerticalAlignmentAttribute()
        {
        }

        public override StackList<ScalarAttribute> Invoke(Nullable<Eto.Forms.VerticalAlignment> param, StackList<ScalarAttribute> stackList)
        {
            // As with the horizontal case, a null alignment is stored as a null boxed value and is
            // not left out.
            SimpleScalarAttributeDefinition<Nullable<Eto.Forms.VerticalAlignment>> definition = Fabulous.Eto.StackLayoutItem.VerticalAlignment<object>();
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, param, 0UL));
        }

        internal static readonly AddVerticalAlignmentAttribute Instance = new AddVerticalAlignmentAttribute();
    }

    /// <summary>
    /// Pass-through partner for the expand flag; the list is returned as received.
    /// </summary>
    [Serializable]
    internal sealed class ExpandIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        internal ExpandIdentity()
        {
        }

        public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
        {
            return Operators.Identity(x);
        }

        internal static readonly ExpandIdentity Instance = new ExpandIdentity();
    }

    /// <summary>
    /// Appends the stack layout item's expand flag. Unlike the other Add closures, its definition
    /// is a SmallScalarAttributeDefinition.
    /// </summary>
    [Serializable]
    internal sealed class AddExpandAttribute : OptimizedClosures.FSharpFunc<bool, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        internal AddExpandAttribute()
        {
        }

        public override StackList<ScalarAttribute> Invoke(bool param, StackList<ScalarAttribute> stackList)
        {
            SmallScalarAttributeDefinition<bool> definition = Fabulous.Eto.StackLayoutItem.Expand;
            // Small definitions pack the value into the ulong slot instead of boxing it: true
            // becomes 1UL and false 0UL. For example, Invoke(true, list) appends an attribute
            // whose encoded value is 1.
            ulong encoded = param ? 1UL : 0UL;
            // The object slot is null here because the whole value already sits in the encoded
            // number.
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, null, encoded));
        }

        internal static readonly AddExpandAttribute Instance = new AddExpandAttribute();
    }

    /// <summary>
    /// Returns the optional widget attribute as received, the same as CursorOptionIdentity.
    /// </summary>
    [Serializable]
    internal sealed class ControlOptionIdentity : FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>>
    {
        internal ControlOptionIdentity()
        {
        }

        public override FSharpOption<WidgetAttribute> Invoke(FSharpOption<WidgetAttribute> x)
        {
            return x;
        }

        internal static readonly ControlOptionIdentity Instance = new ControlOptionIdentity();
    }

    /// <summary>
    /// Compiles an image-view builder and stores it as the Control attribute of a stack layout
    /// item, so the image widget becomes that item's child.
    /// </summary>
    [Serializable]
    internal sealed class ImageViewControlAttribute : FSharpFunc<WidgetBuilder<Types.Msg, Fabulous.Eto.IImageView>, WidgetAttribute>
    {
        internal ImageViewControlAttribute()
        {
        }

        public override WidgetAttribute Invoke(WidgetBuilder<Types.Msg, Fabulous.Eto.IImageView> param)
        {
            WidgetAttributeDefinition definition = Fabulous.Eto.StackLayoutItem.Control;
            // The key comes from StackLayoutItem.Control, not from an image definition, because
            // the attribute belongs to the layout item that holds the image.
            return new WidgetAttribute(definition.Key, param.Compile());
        }

        internal static readonly ImageViewControlAttribute Instance = new ImageViewControlAttribute();
    }

    /// <summary>
    /// Pass-through partner for the text attribute; the list is returned as received.
    /// </summary>
    [Serializable]
    internal sealed class TextIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        internal TextIdentity()
        {
        }

        public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
        {
            return Operators.Identity(x);
        }

        internal static readonly TextIdentity Instance = new TextIdentity();
    }

    /// <summary>
    /// Appends the text of a text control under the TextControl.Text key.
    /// </summary>
    [Serializable]
    internal sealed class AddTextAttribute : OptimizedClosures.FSharpFunc<string, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        internal AddTextAttribute()
        {
        }

        public override StackList<ScalarAttribute> Invoke(string param, StackList<ScalarAttribute> stackList)
        {
            SimpleScalarAttributeDefinition<string> definition = Fabulous.Eto.TextControl.Text;
            // The string is stored as the boxed value. Null or empty strings are appended like any
            // other string, since nothing here tests them.
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, param, 0UL));
        }

        internal static readonly AddTextAttribute Instance = new AddTextAttribute();
    }

    /// <summary>
    /// Pass-through partner for the label wrap mode.
    /// </summary>
    [Serializable]
    internal sealed class WrapIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        internal WrapIdentity()
        {
        }

        public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
        {
            return Operators.Identity(x);
        }

        internal static readonly WrapIdentity Instance = new WrapIdentity();
    }

    /// <summary>
    /// Appends a label's WrapMode under Label.Wrap; the enum value is boxed into the value slot
    /// with 0 in the numeric slot.
    /// </summary>
    [Serializable]
    internal sealed class AddWrapAttribute : OptimizedClosures.FSharpFunc<Eto.Forms.WrapMode, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        internal AddWrapAttribute()
        {
        }

        public override StackList<ScalarAttribute> Invoke(Eto.Forms.WrapMode param, StackList<ScalarAttribute> stackList)
        {
            SimpleScalarAttributeDefinition<Eto.Forms.WrapMode> definition = Fabulous.Eto.Label.Wrap;
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, param, 0UL));
        }

        internal static readonly AddWrapAttribute Instance = new AddWrapAttribute();
    }

    /// <summary>
    /// Pass-through partner for the label text alignment.
    /// </summary>
    [Serializable]
    internal sealed class TextAlignmentIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        internal TextAlignmentIdentity()
        {
        }

        public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
        {
            return Operators.Identity(x);
        }

        internal static readonly TextAlignmentIdentity Instance = new TextAlignmentIdentity();
    }

    /// <summary>
    /// Appends a label's TextAlignment under Label.TextAlignment, using the same boxed-value layout
    /// as the other simple definitions.
    /// </summary>
    [Serializable]
    internal sealed class AddTextAlignmentAttribute : OptimizedClosures.FSharpFunc<Eto.Forms.TextAlignment, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        internal AddTextAlignmentAttribute()
        {
        }

        public override StackList<ScalarAttribute> Invoke(Eto.Forms.TextAlignment param, StackList<ScalarAttribute> stackList)
        {
            SimpleScalarAttributeDefinition<Eto.Forms.TextAlignment> definition = Fabulous.Eto.Label.TextAlignment;
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, param, 0UL));
        }

        internal static readonly AddTextAlignmentAttribute Instance = new AddTextAlignmentAttribute();
    }

    /// <summary>
    /// Pass-through partner for the label's HorizontalAlign value.
    /// </summary>
    [Serializable]
    internal sealed class HorizontalAlignIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        internal HorizontalAlignIdentity()
        {
        }

        public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
        {
            return Operators.Identity(x);
        }

        internal static readonly HorizontalAlignIdentity Instance = new HorizontalAlignIdentity();
    }

    /// <summary>
    /// Appends an Eto.Forms.HorizontalAlign, a type separate from the nullable HorizontalAlignment
    /// used for stack layout items, keyed by Label.HorizontalAlign.
    /// </summary>
    [Serializable]
    internal sealed class AddHorizontalAlignAttribute : OptimizedClosures.FSharpFunc<Eto.Forms.HorizontalAlign, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        internal AddHorizontalAlignAttribute()
        {
        }

        public override StackList<ScalarAttribute> Invoke(Eto.Forms.HorizontalAlign param, StackList<ScalarAttribute> stackList)
        {
            SimpleScalarAttributeDefinition<Eto.Forms.HorizontalAlign> definition = Fabulous.Eto.Label.HorizontalAlign;
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, param, 0UL));
        }

        internal static readonly AddHorizontalAlignAttribute Instance = new AddHorizontalAlignAttribute();
    }

    /// <summary>
    /// Pass-through partner for the label's vertical alignment.
    /// </summary>
    [Serializable]
    internal sealed class LabelVerticalAlignmentIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        internal LabelVerticalAlignmentIdentity()
        {
        }

        public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
        {
            return Operators.Identity(x);
        }

        internal static readonly LabelVerticalAlignmentIdentity Instance = new LabelVerticalAlignmentIdentity();
    }

    /// <summary>
    /// Takes a non-nullable VerticalAlignment, unlike AddVerticalAlignmentAttribute. It also keys
    /// the value with Label.VerticalAlignment rather than the stack layout item definition, so the
    /// two never share a key.
    /// </summary>
    [Serializable]
    internal sealed class AddLabelVerticalAlignmentAttribute : OptimizedClosures.FSharpFunc<Eto.Forms.VerticalAlignment, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        internal AddLabelVerticalAlignmentAttribute()
        {
        }

        public override StackList<ScalarAttribute> Invoke(Eto.Forms.VerticalAlignment param, StackList<ScalarAttribute> stackList)
        {
            SimpleScalarAttributeDefinition<Eto.Forms.VerticalAlignment> definition = Fabulous.Eto.Label.VerticalAlignment;
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, param, 0UL));
        }

        internal static readonly AddLabelVerticalAlignmentAttribute Instance = new AddLabelVerticalAlignmentAttribute();
    }

    /// <summary>
    /// Pass-through partner for the label's VerticalAlign value.
    /// </summary>
    [Serializable]
    internal sealed class VerticalAlignIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        internal VerticalAlignIdentity()
        {
        }

        public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
        {
            return Operators.Identity(x);
        }

        internal static readonly VerticalAlignIdentity Instance = new VerticalAlignIdentity();
    }

    /// <summary>
    /// Appends an Eto.Forms.VerticalAlign under Label.VerticalAlign, in the same layout as the
    /// other simple label attributes.
    /// </summary>
    [Serializable]
    internal sealed class AddVerticalAlignAttribute : OptimizedClosures.FSharpFunc<Eto.Forms.VerticalAlign, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        internal AddVerticalAlignAttribute()
        {
        }

        public override StackList<ScalarAttribute> Invoke(Eto.Forms.VerticalAlign param, StackList<ScalarAttribute> stackList)
        {
            SimpleScalarAttributeDefinition<Eto.Forms.VerticalAlign> definition = Fabulous.Eto.Label.VerticalAlign;
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, param, 0UL));
        }

        internal static readonly AddVerticalAlignAttribute Instance = new AddVerticalAlignAttribute();
    }

    /// <summary>
    /// Returns the optional font attribute unchanged; Some and None both pass straight through.
    /// </summary>
    [Serializable]
    internal sealed class FontOptionIdentity : FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>>
    {
        internal FontOptionIdentity()
        {
        }

        public override FSharpOption<WidgetAttribute> Invoke(FSharpOption<WidgetAttribute> x)
        {
            return x;
        }

        internal static readonly FontOptionIdentity Instance = new FontOptionIdentity();
    }

    /// <summary>
    /// Compiles a font builder into a WidgetAttribute under CommonControl.Font. The font is stored
    /// as a compiled child widget, not as a scalar value.
    /// </summary>
    [Serializable]
    internal sealed class FontWidgetAttribute : FSharpFunc<WidgetBuilder<Types.Msg, Fabulous.Eto.IFont>, WidgetAttribute>
    {
        internal FontWidgetAttribute()
        {
        }

        public override WidgetAttribute Invoke(WidgetBuilder<Types.Msg, Fabulous.Eto.IFont> param)
        {
            WidgetAttributeDefinition definition = Fabulous.Eto.CommonControl.Font;
            return new WidgetAttribute(definition.Key, param.Compile());
        }

        internal static readonly FontWidgetAttribute Instance = new FontWidgetAttribute();
    }

    /// <summary>
    /// Does the same work as ImageCursorWidgetAttribute and uses the same Control.Cursor key, but
    /// is a separate class with its own instance.
    /// </summary>
    [Serializable]
    internal sealed class LabelCursorWidgetAttribute : FSharpFunc<WidgetBuilder<Types.Msg, Fabulous.Eto.ICursor>, WidgetAttribute>
    {
        internal LabelCursorWidgetAttribute()
        {
        }

        public override WidgetAttribute Invoke(WidgetBuilder<Types.Msg, Fabulous.Eto.ICursor> param)
        {
            WidgetAttributeDefinition definition = Fabulous.Eto.Control.Cursor;
            return new WidgetAttribute(definition.Key, param.Compile());
        }

        internal static readonly LabelCursorWidgetAttribute Instance = new LabelCursorWidgetAttribute();
    }

    /// <summary>
    /// Turns an Eto control event and its arguments into an app message through View.titleLoad, using the
    /// captured model.
    /// </summary>
    [Serializable]
    internal sealed class ControlEventHandler : OptimizedClosures.FSharpFunc<Eto.Forms.Control, EventArgs, object>
    {
        /// <summary>
        /// Set by the constructor and read on every event. Each handler therefore passes titleLoad
        /// the model it was built with, unless this public field is reassigned later.
        /// </summary>
        public Types.Model model;

        internal ControlEventHandler(Types.Model model)
        {
            this.model = model;
        }

        /// <summary>
        /// The OptimizedClosures base lets the control and its event arguments arrive in one call,
        /// matching how the two-argument handler is invoked.
        /// </summary>
        public override object Invoke(Eto.Forms.Control control, EventArgs args)
        {
            // Whatever titleLoad returns is handed back as object, which is the result type this
            // closure declares. The control and args are forwarded unchanged.
            return View.titleLoad(model, control, args);
        }
    }

    /// <summary>
    /// Pass-through partner for the item horizontal alignment.
    /// </summary>
    [Serializable]
    internal sealed class ItemHorizontalAlignmentIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        internal ItemHorizontalAlignmentIdentity()
        {
        }

        public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
        {
            return Operators.Identity(x);
        }

        internal static readonly ItemHorizontalAlignmentIdentity Instance = new ItemHorizontalAlignmentIdentity();
    }

    /// <summary>
    /// Has the same code as AddHorizontalAlignmentAttribute: the same definition, the same nullable
    /// handling, and the same boxed storage of null.
    /// </summary>
    [Serializable]
    internal sealed class AddItemHorizontalAlignmentAttribute : OptimizedClosures.FSharpFunc<Nullable<Eto.Forms.HorizontalAlignment>, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        internal AddItemHorizontalAlignmentAttribute()
        {
        }

        public override StackList<ScalarAttribute> Invoke(Nullable<Eto.Forms.HorizontalAlignment> param, StackList<ScalarAttribute> stackList)
        {
            SimpleScalarAttributeDefinition<Nullable<Eto.Forms.HorizontalAlignment>> definition = Fabulous.Eto.StackLayoutItem.HorizontalAlignment<object>();
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, param, 0UL));
        }

        internal static readonly AddItemHorizontalAlignmentAttribute Instance = new AddItemHorizontalAlignmentAttribute();
    }

    /// <summary>
    /// Pass-through partner for the item vertical alignment.
    /// </summary>
    [Serializable]
    internal sealed class ItemVerticalAlignmentIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        internal ItemVerticalAlignmentIdentity()
        {
        }

        public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
        {
            return Operators.Identity(x);
        }

        internal static readonly ItemVerticalAlignmentIdentity Instance = new ItemVerticalAlignmentIdentity();
    }

    [Serializable]
    internal sealed partial class AddItemVerticalAlignmentAttribute : OptimizedClosures.FSharpFunc<Nullable<Eto.Forms.VerticalAlignment>, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        /// <summary>
        /// Stateless like the other closures. Its base type takes a nullable VerticalAlignment and
        /// a scalar attribute list and returns a list, the same signature as
        /// AddVerticalAlignmentAttribute.
        /// </summary>
        internal AddItemVerticalAlignmentAttribute()
        {
        }
    }
}
