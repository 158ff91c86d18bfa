/*
 * These are the F# closure objects used by the Preview view's widget builders. For each optional
 * attribute there is a "Default", which leaves the scalar list unchanged when the option is unset,
 * and a "Setter", which appends one scalar built from the value. The "WidgetsKept" pickers return
 * an optional widget attribute unchanged, and the ChildAttribute subclasses compile a child
 * builder into a widget attribute of a fixed definition. Apart from the captured definition or
 * converter they hold no state, so each concrete class exposes one shared static Instance (one per
 * type argument for the generic ones). The exceptions are OpenClick and OpenClicked, which are
 * constructed with the msgMap they capture.
 */
using System;
using Eto.Drawing;
using Eto.Forms;
using Fabulous;
using Microsoft.FSharp.Core;
using static Fabulous.WidgetAttributeDefinitions;
using Attrs = Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>;

namespace Pages.Preview
{
    public static partial class View
    {
        /// <summary>The fallback of an unset option: the scalars pass through unchanged.</summary>
        internal abstract class AttrsIdentity : FSharpFunc<Attrs, Attrs>
        {
            /// <summary>
            /// Hands back the same scalar list it was given, so an unset option adds nothing.
            /// </summary>
            public override Attrs Invoke(Attrs attrs) => attrs;
        }

        /// <summary>Choose's picker: the option is kept as it is.</summary>
        internal abstract class OptionIdentity : FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>>
        {
            /// <summary>
            /// No filtering: a present attribute stays present and an absent one stays absent.
            /// </summary>
            public override FSharpOption<WidgetAttribute> Invoke(FSharpOption<WidgetAttribute> option) => option;
        }

        /// <summary>The setter of a set option: one scalar made from the value is added.</summary>
        internal abstract class AddScalar<T> : OptimizedClosures.FSharpFunc<T, Attrs, Attrs>
        {
            /// <summary>
            /// Converter from the option's value to one scalar, usually an attribute definition's
            /// WithValue supplied by a subclass.
            /// </summary>
            private readonly Func<T, ScalarAttribute> attribute;
            protected AddScalar(Func<T, ScalarAttribute> attribute) => this.attribute = attribute;
            /// <summary>
            /// Attrs.add works on the parameter's own copy through ref and returns the grown list,
            /// so callers must use the returned value.
            /// </summary>
            public override Attrs Invoke(T value, Attrs attrs) => Attrs.add(ref attrs, attribute(value));
        }

        /// <summary>A child builder compiled into the widget attribute of the given definition.</summary>
        internal abstract class ChildAttribute<TMsg, TMarker> : FSharpFunc<WidgetBuilder<TMsg, TMarker>, WidgetAttribute>
        {
            /// <summary>
            /// The widget attribute definition that each compiled child is wrapped in.
            /// </summary>
            private readonly WidgetAttributeDefinition definition;
            protected ChildAttribute(WidgetAttributeDefinition definition) => this.definition = definition;
            /// <summary>
            /// Compiles the child on every call, so each render produces a fresh widget for the
            /// child.
            /// </summary>
            public override WidgetAttribute Invoke(WidgetBuilder<TMsg, TMarker> child) => definition.WithValue(child.Compile());
        }

        // imagePreview: the image view's image and cursor, the dynamic control's scales and child.
        internal sealed class ImageDefault : AttrsIdentity { internal static readonly ImageDefault Instance = new ImageDefault(); }
        /// <summary>
        /// The method group ImageView.Image.WithValue is converted to the Func that AddScalar
        /// stores.
        /// </summary>
        internal sealed class ImageSetter : AddScalar<Image> { private ImageSetter() : base(Fabulous.Eto.ImageView.Image.WithValue) { } internal static readonly ImageSetter Instance = new ImageSetter(); }
        internal sealed class ImageWidgetsKept : OptionIdentity { internal static readonly ImageWidgetsKept Instance = new ImageWidgetsKept(); }
        /// <summary>
        /// Cursor child of the image view, wrapped as Control.Cursor.
        /// </summary>
        internal sealed class ImageCursor<TMsg> : ChildAttribute<TMsg, Fabulous.Eto.ICursor> { private ImageCursor() : base(Fabulous.Eto.Control.Cursor) { } internal static readonly ImageCursor<TMsg> Instance = new ImageCursor<TMsg>(); }
        internal sealed class XScaleDefault : AttrsIdentity { internal static readonly XScaleDefault Instance = new XScaleDefault(); }
        /// <summary>
        /// The definition is obtained by instantiating XScale with object; the value is bool?, so
        /// null can also be passed.
        /// </summary>
        internal sealed class XScaleSetter : AddScalar<bool?> { private XScaleSetter() : base(Fabulous.Eto.DynamicItem.XScale<object>().WithValue) { } internal static readonly XScaleSetter Instance = new XScaleSetter(); }
        internal sealed class YScaleDefault : AttrsIdentity { internal static readonly YScaleDefault Instance = new YScaleDefault(); }
        internal sealed class YScaleSetter : AddScalar<bool?> { private YScaleSetter() : base(Fabulous.Eto.DynamicItem.YScale<object>().WithValue) { } internal static readonly YScaleSetter Instance = new YScaleSetter(); }
        internal sealed class DynamicControlWidgetsKept : OptionIdentity { internal static readonly DynamicControlWidgetsKept Instance = new DynamicControlWidgetsKept(); }
        /// <summary>
        /// The marker type IImageView restricts this child to an image view builder placed in the
        /// dynamic control.
        /// </summary>
        internal sealed class DynamicControlChild<TMsg> : ChildAttribute<TMsg, Fabulous.Eto.IImageView> { private DynamicControlChild() : base(Fabulous.Eto.DynamicControl.Control) { } internal static readonly DynamicControlChild<TMsg> Instance = new DynamicControlChild<TMsg>(); }

        // openButton: the Open button's scalars, font and cursor, then its stack layout item.
        internal sealed class ButtonTextDefault : AttrsIdentity { internal static readonly ButtonTextDefault Instance = new ButtonTextDefault(); }
        internal sealed class ButtonTextSetter : AddScalar<string> { private ButtonTextSetter() : base(Fabulous.Eto.Button.Text.WithValue) { } internal static readonly ButtonTextSetter Instance = new ButtonTextSetter(); }
        internal sealed class ButtonImageDefault : AttrsIdentity { internal static readonly ButtonImageDefault Instance = new ButtonImageDefault(); }
        internal sealed class ButtonImageSetter : AddScalar<Image> { private ButtonImageSetter() : base(Fabulous.Eto.Button.Image.WithValue) { } internal static readonly ButtonImageSetter Instance = new ButtonImageSetter(); }
        internal sealed class ButtonImagePositionDefault : AttrsIdentity { internal static readonly ButtonImagePositionDefault Instance = new ButtonImagePositionDefault(); }
        internal sealed class ButtonImagePositionSetter : AddScalar<ButtonImagePosition> { private ButtonImagePositionSetter() : base(Fabulous.Eto.Button.ImagePosition.WithValue) { } internal static readonly ButtonImagePositionSetter Instance = new ButtonImagePositionSetter(); }
        internal sealed class ButtonMinimumSizeDefault : AttrsIdentity { internal static readonly ButtonMinimumSizeDefault Instance = new ButtonMinimumSizeDefault(); }
        internal sealed class ButtonMinimumSizeSetter : AddScalar<Size> { private ButtonMinimumSizeSetter() : base(Fabulous.Eto.Button.MinimumSize.WithValue) { } internal static readonly ButtonMinimumSizeSetter Instance = new ButtonMinimumSizeSetter(); }
        internal sealed class ButtonSizeDefault : AttrsIdentity { internal static readonly ButtonSizeDefault Instance = new ButtonSizeDefault(); }
        internal sealed class ButtonSizeSetter : AddScalar<Size> { private ButtonSizeSetter() : base(Fabulous.Eto.Button.Size.WithValue) { } internal static readonly ButtonSizeSetter Instance = new ButtonSizeSetter(); }
        internal sealed class ButtonWidthDefault : AttrsIdentity { internal static readonly ButtonWidthDefault Instance = new ButtonWidthDefault(); }
        internal sealed class ButtonWidthSetter : AddScalar<int> { private ButtonWidthSetter() : base(Fabulous.Eto.Button.Width.WithValue) { } internal static readonly ButtonWidthSetter Instance = new ButtonWidthSetter(); }
        internal sealed class ButtonHeightDefault : AttrsIdentity { internal static readonly ButtonHeightDefault Instance = new ButtonHeightDefault(); }
        internal sealed class ButtonHeightSetter : AddScalar<int> { private ButtonHeightSetter() : base(Fabulous.Eto.Button.Height.WithValue) { } internal static readonly ButtonHeightSetter Instance = new ButtonHeightSetter(); }
        internal sealed class ButtonClickDefault : AttrsIdentity { internal static readonly ButtonClickDefault Instance = new ButtonClickDefault(); }

        /// <summary>
        /// Its value is a curried F# handler returning msg, but Button.Click takes a handler
        /// returning object, so the constructor adapts one to the other.
        /// </summary>
        internal sealed class ButtonClickSetter<msg> : AddScalar<FSharpFunc<Button, FSharpFunc<EventArgs, msg>>>
        {
            /// <summary>
            /// On each click the handler is applied to the sender and then to the args, and the
            /// message it returns is passed on as the event's object result.
            /// </summary>
            private ButtonClickSetter() : base(handler => Fabulous.Eto.Button.Click.WithValue(
                FuncConvert.FromFunc<Button, EventArgs, object>((sender, args) => handler.Invoke(sender).Invoke(args)))) { }
            /// <summary>
            /// There is one shared instance per msg type.
            /// </summary>
            internal static readonly ButtonClickSetter<msg> Instance = new ButtonClickSetter<msg>();
        }

        internal sealed class ButtonWidgetsKept : OptionIdentity { internal static readonly ButtonWidgetsKept Instance = new ButtonWidgetsKept(); }
        internal sealed class ButtonFont<msg> : ChildAttribute<msg, Fabulous.Eto.IFont> { private ButtonFont() : base(Fabulous.Eto.CommonControl.Font) { } internal static readonly ButtonFont<msg> Instance = new ButtonFont<msg>(); }
        /// <summary>
        /// Cursor child of the Open button, wrapped with the same Control.Cursor definition as the
        /// image's cursor.
        /// </summary>
        internal sealed class ButtonCursor<msg> : ChildAttribute<msg, Fabulous.Eto.ICursor> { private ButtonCursor() : base(Fabulous.Eto.Control.Cursor) { } internal static readonly ButtonCursor<msg> Instance = new ButtonCursor<msg>(); }
        internal sealed class ItemHorizontalAlignmentDefault : AttrsIdentity { internal static readonly ItemHorizontalAlignmentDefault Instance = new ItemHorizontalAlignmentDefault(); }
        /// <summary>
        /// Alignment values are nullable, so an item can be given no alignment at all.
        /// </summary>
        internal sealed class ItemHorizontalAlignmentSetter : AddScalar<HorizontalAlignment?> { private ItemHorizontalAlignmentSetter() : base(Fabulous.Eto.StackLayoutItem.HorizontalAlignment<object>().WithValue) { } internal static readonly ItemHorizontalAlignmentSetter Instance = new ItemHorizontalAlignmentSetter(); }
        internal sealed class ItemVerticalAlignmentDefault : AttrsIdentity { internal static readonly ItemVerticalAlignmentDefault Instance = new ItemVerticalAlignmentDefault(); }
        internal sealed class ItemVerticalAlignmentSetter : AddScalar<VerticalAlignment?> { private ItemVerticalAlignmentSetter() : base(Fabulous.Eto.StackLayoutItem.VerticalAlignment<object>().WithValue) { } internal static readonly ItemVerticalAlignmentSetter Instance = new ItemVerticalAlignmentSetter(); }
        internal sealed class ItemExpandDefault : AttrsIdentity { internal static readonly ItemExpandDefault Instance = new ItemExpandDefault(); }
        /// <summary>
        /// Expand lets the stack item take the remaining space along the stack.
        /// </summary>
        internal sealed class ItemExpandSetter : AddScalar<bool> { private ItemExpandSetter() : base(Fabulous.Eto.StackLayoutItem.Expand.WithValue) { } internal static readonly ItemExpandSetter Instance = new ItemExpandSetter(); }
        internal sealed class ItemWidgetsKept : OptionIdentity { internal static readonly ItemWidgetsKept Instance = new ItemWidgetsKept(); }
        /// <summary>
        /// The stack item's control child has the IButton marker, which fits the Open button.
        /// </summary>
        internal sealed class ItemControl<msg> : ChildAttribute<msg, Fabulous.Eto.IButton> { private ItemControl() : base(Fabulous.Eto.StackLayoutItem.Control) { } internal static readonly ItemControl<msg> Instance = new ItemControl<msg>(); }

        /// <summary>The Open button's click: the page's Open message, lifted by msgMap.</summary>
        internal sealed class OpenClick<msg> : OptimizedClosures.FSharpFunc<Button, EventArgs, msg>
        {
            /// <summary>
            /// Lifts the page's Open message into the caller's message type.
            /// </summary>
            private readonly FSharpFunc<Types.Msg, msg> msgMap;
            internal OpenClick(FSharpFunc<Types.Msg, msg> msgMap) => this.msgMap = msgMap;
            /// <summary>
            /// The sender and args are ignored, so every click yields the same Open message.
            /// </summary>
            public override msg Invoke(Button sender, EventArgs args) => msgMap.Invoke(Types.Msg.Open);
        }

        /// <summary>The Open menu item's click: the page's Open message, lifted by msgMap.</summary>
        internal sealed class OpenClicked<a> : OptimizedClosures.FSharpFunc<global::Eto.Forms.MenuItem, EventArgs, object>
        {
            private readonly FSharpFunc<Types.Msg, a> msgMap;
            internal OpenClicked(FSharpFunc<Types.Msg, a> msgMap) => this.msgMap = msgMap;
            /// <summary>
            /// Same message as OpenClick, but for a MenuItem and returned as object, as a menu
            /// click handler expects.
            /// </summary>
            public override object Invoke(global::Eto.Forms.MenuItem sender, EventArgs args) => msgMap.Invoke(Types.Msg.Open);
        }
    }
}
