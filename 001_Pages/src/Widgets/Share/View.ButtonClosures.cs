/*
 * Defines the small function objects that the Share view hands to Fabulous for Eto while it builds
 * its widgets. Each setter takes one value and a StackList of scalar attributes, then returns what
 * StackList.add gives back after one attribute is added under a fixed key. Booleans and integers
 * travel in the numeric slot with a null object, while strings, images, sizes, positions and
 * alignments travel as the object with the number left at 0. The identity classes pass a list or
 * an option through unchanged, and the stateless classes expose a shared Instance. The click
 * classes carry state: CopyLinkClick holds a message mapper, and ClickSetter wraps each supplied
 * handler in a new ClickHandler before storing it.
 */
using System;
using System.Diagnostics;
using Eto.Drawing;
using Eto.Forms;
using Fabulous;
using Microsoft.FSharp.Core;
using Fabulous.StackAllocatedCollections.StackList;

namespace Widgets.Share
{
    public static partial class View
    {
        internal sealed partial class ExpandIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
        {
            /// <summary>
            /// Returns the list as given through F# Operators.Identity, so applying it adds no
            /// attributes.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x) => Operators.Identity(x);

            /// <summary>
            /// The class declares no fields here, so one shared object can serve every caller
            /// without allocating per use.
            /// </summary>
            internal static readonly ExpandIdentity Instance = new ExpandIdentity();
        }

        /// <summary>
        /// Two-argument function that records the expand flag of a stack layout item.
        /// </summary>
        [Serializable]
        internal sealed class ExpandSetter : OptimizedClosures.FSharpFunc<bool, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
        {
            [DebuggerNonUserCode]
            internal ExpandSetter()
            {
            }

            /// <summary>
            /// true is stored as 1 and false as 0 in the numeric slot, with a null object; for
            /// example, Invoke(true, list) adds Expand.Key with 1UL. The list parameter is a local
            /// passed by ref to add, so callers must use the returned list.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(bool param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(Fabulous.Eto.StackLayoutItem.Expand.Key, null, param ? 1UL : 0UL));

            internal static readonly ExpandSetter Instance = new ExpandSetter();
        }

        /// <summary>
        /// Option pass-through for the child control slot: None stays None and Some keeps the same
        /// attribute.
        /// </summary>
        [Serializable]
        internal sealed class ControlOptionIdentity : FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>>
        {
            [DebuggerNonUserCode]
            internal ControlOptionIdentity()
            {
            }

            public override FSharpOption<WidgetAttribute> Invoke(FSharpOption<WidgetAttribute> x) => x;

            internal static readonly ControlOptionIdentity Instance = new ControlOptionIdentity();
        }

        /// <summary>
        /// Turns an image-view widget builder into the Control attribute of a stack layout item.
        /// </summary>
        [Serializable]
        internal sealed class ImageViewControl<TMsg> : FSharpFunc<WidgetBuilder<TMsg, Fabulous.Eto.IImageView>, WidgetAttribute>
        {
            [DebuggerNonUserCode]
            internal ImageViewControl()
            {
            }

            /// <summary>
            /// Compile runs on every call, so each invocation wraps a freshly compiled widget under
            /// StackLayoutItem.Control.Key.
            /// </summary>
            public override WidgetAttribute Invoke(WidgetBuilder<TMsg, Fabulous.Eto.IImageView> param) => new WidgetAttribute(Fabulous.Eto.StackLayoutItem.Control.Key, param.Compile());

            /// <summary>
            /// Static fields of a generic class exist once per closed type, so each TMsg gets its
            /// own Instance.
            /// </summary>
            internal static readonly ImageViewControl<TMsg> Instance = new ImageViewControl<TMsg>();
        }

        /// <summary>
        /// Click callback that turns any click into the page's CopyLink message, expressed in the
        /// caller's message type.
        /// </summary>
        [Serializable]
        internal sealed class CopyLinkClick<TMsg> : OptimizedClosures.FSharpFunc<Button, EventArgs, TMsg>
        {
            /// <summary>
            /// Converts the page's Msg into TMsg; the constructor sets it and every click reads it.
            /// </summary>
            public FSharpFunc<Types.Msg, TMsg> msgMap;

            [DebuggerNonUserCode]
            internal CopyLinkClick(FSharpFunc<Types.Msg, TMsg> msgMap)
            {
                this.msgMap = msgMap;
            }

            /// <summary>
            /// Sender and event args are ignored, and each click returns msgMap applied to
            /// Types.Msg.CopyLink. A null msgMap therefore throws here on the first click, not at
            /// construction.
            /// </summary>
            public override TMsg Invoke(Button sender, EventArgs args) => msgMap.Invoke(Types.Msg.CopyLink);
        }

        [Serializable]
        internal sealed class TextIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
        {
            [DebuggerNonUserCode]
            internal TextIdentity()
            {
            }

            /// <summary>
            /// Identity for the text attribute list; it adds nothing.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x) => Operators.Identity(x);

            internal static readonly TextIdentity Instance = new TextIdentity();
        }

        [Serializable]
        internal sealed class TextSetter : OptimizedClosures.FSharpFunc<string, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
        {
            [DebuggerNonUserCode]
            internal TextSetter()
            {
            }

            /// <summary>
            /// Stores the string as the object value under TextControl.Text.Key, with the number at
            /// 0. A null string is stored as a null object.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(string param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(Fabulous.Eto.TextControl.Text.Key, param, 0UL));

            internal static readonly TextSetter Instance = new TextSetter();
        }

        [Serializable]
        internal sealed class ImageIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
        {
            [DebuggerNonUserCode]
            internal ImageIdentity()
            {
            }

            /// <summary>
            /// Identity for the image attribute list.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x) => Operators.Identity(x);

            internal static readonly ImageIdentity Instance = new ImageIdentity();
        }

        [Serializable]
        internal sealed class ImageSetter : OptimizedClosures.FSharpFunc<Eto.Drawing.Image, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
        {
            [DebuggerNonUserCode]
            internal ImageSetter()
            {
            }

            /// <summary>
            /// The image reference goes into the object slot under Button.Image.Key.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(Eto.Drawing.Image param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(Fabulous.Eto.Button.Image.Key, param, 0UL));

            internal static readonly ImageSetter Instance = new ImageSetter();
        }

        [Serializable]
        internal sealed class ImagePositionIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
        {
            [DebuggerNonUserCode]
            internal ImagePositionIdentity()
            {
            }

            /// <summary>
            /// Identity for the image-position attribute list.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x) => Operators.Identity(x);

            internal static readonly ImagePositionIdentity Instance = new ImagePositionIdentity();
        }

        [Serializable]
        internal sealed class ImagePositionSetter : OptimizedClosures.FSharpFunc<ButtonImagePosition, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
        {
            [DebuggerNonUserCode]
            internal ImagePositionSetter()
            {
            }

            /// <summary>
            /// The enum value is boxed into the object slot under Button.ImagePosition.Key.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(ButtonImagePosition param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(Fabulous.Eto.Button.ImagePosition.Key, param, 0UL));

            internal static readonly ImagePositionSetter Instance = new ImagePositionSetter();
        }

        [Serializable]
        internal sealed class MinimumSizeIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
        {
            [DebuggerNonUserCode]
            internal MinimumSizeIdentity()
            {
            }

            /// <summary>
            /// Identity for the minimum-size attribute list.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x) => Operators.Identity(x);

            internal static readonly MinimumSizeIdentity Instance = new MinimumSizeIdentity();
        }

        [Serializable]
        internal sealed class MinimumSizeSetter : OptimizedClosures.FSharpFunc<Size, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
        {
            [DebuggerNonUserCode]
            internal MinimumSizeSetter()
            {
            }

            /// <summary>
            /// The Size struct is boxed into the object slot under Button.MinimumSize.Key.
            /// SizeSetter takes the same type but writes Button.Size.Key, so the two keys are not
            /// interchangeable.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(Size param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(Fabulous.Eto.Button.MinimumSize.Key, param, 0UL));

            internal static readonly MinimumSizeSetter Instance = new MinimumSizeSetter();
        }

        [Serializable]
        internal sealed class SizeIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
        {
            [DebuggerNonUserCode]
            internal SizeIdentity()
            {
            }

            /// <summary>
            /// Identity for the size attribute list.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x) => Operators.Identity(x);

            internal static readonly SizeIdentity Instance = new SizeIdentity();
        }

        [Serializable]
        internal sealed class SizeSetter : OptimizedClosures.FSharpFunc<Size, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
        {
            [DebuggerNonUserCode]
            internal SizeSetter()
            {
            }

            /// <summary>
            /// Same boxing as MinimumSizeSetter, but under Button.Size.Key.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(Size param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(Fabulous.Eto.Button.Size.Key, param, 0UL));

            internal static readonly SizeSetter Instance = new SizeSetter();
        }

        [Serializable]
        internal sealed class WidthIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
        {
            [DebuggerNonUserCode]
            internal WidthIdentity()
            {
            }

            /// <summary>
            /// Identity for the width attribute list.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x) => Operators.Identity(x);

            internal static readonly WidthIdentity Instance = new WidthIdentity();
        }

        [Serializable]
        internal sealed class WidthSetter : OptimizedClosures.FSharpFunc<int, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
        {
            [DebuggerNonUserCode]
            internal WidthSetter()
            {
            }

            /// <summary>
            /// The int travels in the numeric slot with a null object; for example, 120 becomes
            /// 120UL. In an unchecked context a negative value such as -1 sign-extends to
            /// 18446744073709551615.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(int param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(Fabulous.Eto.Button.Width.Key, null, (ulong)param));

            internal static readonly WidthSetter Instance = new WidthSetter();
        }

        [Serializable]
        internal sealed class HeightIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
        {
            [DebuggerNonUserCode]
            internal HeightIdentity()
            {
            }

            /// <summary>
            /// Identity for the height attribute list.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x) => Operators.Identity(x);

            internal static readonly HeightIdentity Instance = new HeightIdentity();
        }

        [Serializable]
        internal sealed class HeightSetter : OptimizedClosures.FSharpFunc<int, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
        {
            [DebuggerNonUserCode]
            internal HeightSetter()
            {
            }

            /// <summary>
            /// Uses the same numeric encoding as WidthSetter, but under Button.Height.Key.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(int param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(Fabulous.Eto.Button.Height.Key, null, (ulong)param));

            internal static readonly HeightSetter Instance = new HeightSetter();
        }

        [Serializable]
        internal sealed class ClickIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
        {
            [DebuggerNonUserCode]
            internal ClickIdentity()
            {
            }

            /// <summary>
            /// Identity for the click attribute list.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x) => Operators.Identity(x);

            internal static readonly ClickIdentity Instance = new ClickIdentity();
        }

        /// <summary>
        /// Adapts a curried F# click function, button then event args, into a two-argument closure
        /// whose result is typed as object.
        /// </summary>
        [Serializable]
        internal sealed class ClickHandler<TMsg> : OptimizedClosures.FSharpFunc<Button, EventArgs, object>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Button, FSharpFunc<EventArgs, TMsg>> param;

            [DebuggerNonUserCode]
            internal ClickHandler(FSharpFunc<Button, FSharpFunc<EventArgs, TMsg>> param)
            {
                this.param = param;
            }

            /// <summary>
            /// InvokeFast applies both arguments in one step when param is an optimized
            /// two-argument closure, and otherwise one at a time. The TMsg result comes back as
            /// object, boxed when TMsg is a value type.
            /// </summary>
            public override object Invoke(Button button, EventArgs eventArgs) => FSharpFunc<Button, EventArgs>.InvokeFast<TMsg>(param, button, eventArgs);
        }

        [Serializable]
        internal sealed class ClickSetter<TMsg> : OptimizedClosures.FSharpFunc<FSharpFunc<Button, FSharpFunc<EventArgs, TMsg>>, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
        {
            [DebuggerNonUserCode]
            internal ClickSetter()
            {
            }

            /// <summary>
            /// Creates a new ClickHandler around param on each call and stores it under
            /// Button.Click.Key with the number at 0, so repeated calls never share a wrapper.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(FSharpFunc<Button, FSharpFunc<EventArgs, TMsg>> param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(Fabulous.Eto.Button.Click.Key, new ClickHandler<TMsg>(param), 0UL));

            internal static readonly ClickSetter<TMsg> Instance = new ClickSetter<TMsg>();
        }

        [Serializable]
        internal sealed class FontOptionIdentity : FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>>
        {
            [DebuggerNonUserCode]
            internal FontOptionIdentity()
            {
            }

            /// <summary>
            /// The same pass-through as ControlOptionIdentity, used for the font option.
            /// </summary>
            public override FSharpOption<WidgetAttribute> Invoke(FSharpOption<WidgetAttribute> x) => x;

            internal static readonly FontOptionIdentity Instance = new FontOptionIdentity();
        }

        [Serializable]
        internal sealed class HorizontalAlignmentSetter : OptimizedClosures.FSharpFunc<HorizontalAlignment?, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
        {
            [DebuggerNonUserCode]
            internal HorizontalAlignmentSetter()
            {
            }

            /// <summary>
            /// A nullable with no value boxes to null, so an unset alignment is stored as a null
            /// object. The key comes from HorizontalAlignment&lt;object&gt;() on every call.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(HorizontalAlignment? param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(Fabulous.Eto.StackLayoutItem.HorizontalAlignment<object>().Key, param, 0UL));

            internal static readonly HorizontalAlignmentSetter Instance = new HorizontalAlignmentSetter();
        }

        [Serializable]
        internal sealed class VerticalAlignmentSetter : OptimizedClosures.FSharpFunc<VerticalAlignment?, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
        {
            [DebuggerNonUserCode]
            internal VerticalAlignmentSetter()
            {
            }

            /// <summary>
            /// Mirrors HorizontalAlignmentSetter: an empty nullable becomes a null object under the
            /// key from VerticalAlignment&lt;object&gt;().
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(VerticalAlignment? param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(Fabulous.Eto.StackLayoutItem.VerticalAlignment<object>().Key, param, 0UL));

            internal static readonly VerticalAlignmentSetter Instance = new VerticalAlignmentSetter();
        }

        [Serializable]
        internal sealed class BoolIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
        {
            [DebuggerNonUserCode]
            internal BoolIdentity()
            {
            }

            /// <summary>
            /// Identity for a boolean attribute list.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x) => Operators.Identity(x);

            internal static readonly BoolIdentity Instance = new BoolIdentity();
        }

        [Serializable]
        internal sealed partial class ButtonItemExpand : OptimizedClosures.FSharpFunc<bool, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
        {
            /// <summary>
            /// Parameterless and empty. Its base type has the same shape as ExpandSetter's: a bool
            /// and a list in, a list out.
            /// </summary>
            [DebuggerNonUserCode]
            internal ButtonItemExpand()
            {
            }
        }
    }
}
