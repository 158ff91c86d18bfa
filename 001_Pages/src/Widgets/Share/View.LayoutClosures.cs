/*
 * Supplies singleton F# function objects that a view builder applies to fold label, stack-layout
 * and control properties into attribute collections. Two-argument closures take a property value
 * and a scalar StackList, and return the result of adding one ScalarAttribute keyed by the
 * matching Fabulous.Eto attribute definition. Single-argument closures over StackList or
 * FSharpOption return their input untouched, so a step with nothing to add can still be passed
 * where a function is expected. Generic closures compile a WidgetBuilder into a WidgetAttribute
 * for a child-widget property. None of them hold per-call state, and each is reached through its
 * static Instance field.
 */
using Fabulous;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using Fabulous.StackAllocatedCollections.StackList;

namespace Widgets.Share
{
    public static partial class View
    {
        /// <summary>
        /// Deriving from OptimizedClosures.FSharpFunc with three type arguments lets F# callers
        /// supply both arguments at once through the two-parameter Invoke instead of building an
        /// intermediate partially applied closure.
        /// </summary>
        [Serializable]
        internal sealed class AddText : OptimizedClosures.FSharpFunc<string, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
        {
            /// <summary>
            /// Kept internal and empty so callers use the shared Instance rather than allocating
            /// their own.
            /// </summary>
            internal AddText()
            {
            }

            /// <summary>
            /// Takes the Key of the Text definition and stores the string in the attribute's object
            /// slot, with the numeric slot left at zero; a null string is stored as given, since
            /// nothing here checks it.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(string param, StackList<ScalarAttribute> stackList)
            {
                var def = global::Fabulous.Eto.TextControl.Text;
                // stackList is handed to StackList.add by reference, and whatever add returns is
                // the closure's result; the closure does nothing else with the list.
                return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(def.Key, param, 0UL));
            }

            /// <summary>
            /// Built once when the type is initialized and reused for every call.
            /// </summary>
            internal static readonly AddText Instance = new AddText();
        }

        /// <summary>
        /// Identity step for the scalar list, so composing it before or after an Add closure leaves
        /// that closure's output as it was.
        /// </summary>
        [Serializable]
        internal sealed class WrapScalars : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
        {
            internal WrapScalars()
            {
            }

            public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
            {
                // Returns the very value it was given; an empty list comes back empty.
                return x;
            }

            internal static readonly WrapScalars Instance = new WrapScalars();
        }

        /// <summary>
        /// Same two-argument shape as AddText, but keyed by Label.Wrap and taking an Eto WrapMode.
        /// </summary>
        [Serializable]
        internal sealed class AddWrap : OptimizedClosures.FSharpFunc<global::Eto.Forms.WrapMode, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
        {
            internal AddWrap()
            {
            }

            public override StackList<ScalarAttribute> Invoke(global::Eto.Forms.WrapMode param, StackList<ScalarAttribute> stackList)
            {
                var def = global::Fabulous.Eto.Label.Wrap;
                // The WrapMode enum value is boxed into the object slot, with zero in the numeric
                // slot.
                return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(def.Key, param, 0UL));
            }

            internal static readonly AddWrap Instance = new AddWrap();
        }

        /// <summary>
        /// Another pass-through over the scalar list, identical in body to WrapScalars but kept as
        /// its own type with its own Instance.
        /// </summary>
        [Serializable]
        internal sealed class TextAlignmentScalars : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
        {
            internal TextAlignmentScalars()
            {
            }

            public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
            {
                return x;
            }

            internal static readonly TextAlignmentScalars Instance = new TextAlignmentScalars();
        }

        /// <summary>
        /// Two-argument closure that records a label's TextAlignment under the Label.TextAlignment
        /// key.
        /// </summary>
        [Serializable]
        internal sealed class AddTextAlignment : OptimizedClosures.FSharpFunc<global::Eto.Forms.TextAlignment, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
        {
            internal AddTextAlignment()
            {
            }

            public override StackList<ScalarAttribute> Invoke(global::Eto.Forms.TextAlignment param, StackList<ScalarAttribute> stackList)
            {
                var def = global::Fabulous.Eto.Label.TextAlignment;
                // The enum is boxed into the object slot, as with the other enum-valued Add
                // closures.
                return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(def.Key, param, 0UL));
            }

            internal static readonly AddTextAlignment Instance = new AddTextAlignment();
        }

        /// <summary>
        /// Pass-through over the scalar list; it contributes no attribute of its own.
        /// </summary>
        [Serializable]
        internal sealed class HorizontalAlignScalars : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
        {
            internal HorizontalAlignScalars()
            {
            }

            public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
            {
                return x;
            }

            internal static readonly HorizontalAlignScalars Instance = new HorizontalAlignScalars();
        }

        /// <summary>
        /// Records an Eto HorizontalAlign value under the Label.HorizontalAlign key.
        /// </summary>
        [Serializable]
        internal sealed class AddHorizontalAlign : OptimizedClosures.FSharpFunc<global::Eto.Forms.HorizontalAlign, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
        {
            internal AddHorizontalAlign()
            {
            }

            public override StackList<ScalarAttribute> Invoke(global::Eto.Forms.HorizontalAlign param, StackList<ScalarAttribute> stackList)
            {
                var def = global::Fabulous.Eto.Label.HorizontalAlign;
                // Boxes the enum into the object slot and leaves the numeric slot at zero.
                return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(def.Key, param, 0UL));
            }

            internal static readonly AddHorizontalAlign Instance = new AddHorizontalAlign();
        }

        /// <summary>
        /// Pass-through; its body matches VerticalAlignScalars below, and the two remain separate
        /// types.
        /// </summary>
        [Serializable]
        internal sealed class VerticalAlignmentScalars : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
        {
            internal VerticalAlignmentScalars()
            {
            }

            public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
            {
                return x;
            }

            internal static readonly VerticalAlignmentScalars Instance = new VerticalAlignmentScalars();
        }

        /// <summary>
        /// Pass-through; returns the scalar list unchanged.
        /// </summary>
        [Serializable]
        internal sealed class VerticalAlignScalars : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
        {
            internal VerticalAlignScalars()
            {
            }

            public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
            {
                return x;
            }

            internal static readonly VerticalAlignScalars Instance = new VerticalAlignScalars();
        }

        /// <summary>
        /// Records an Eto VerticalAlign value under the Label.VerticalAlign key.
        /// </summary>
        [Serializable]
        internal sealed class AddVerticalAlign : OptimizedClosures.FSharpFunc<global::Eto.Forms.VerticalAlign, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
        {
            internal AddVerticalAlign()
            {
            }

            public override StackList<ScalarAttribute> Invoke(global::Eto.Forms.VerticalAlign param, StackList<ScalarAttribute> stackList)
            {
                var def = global::Fabulous.Eto.Label.VerticalAlign;
                // Boxes the enum into the object slot and leaves the numeric slot at zero.
                return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(def.Key, param, 0UL));
            }

            internal static readonly AddVerticalAlign Instance = new AddVerticalAlign();
        }

        /// <summary>
        /// Pass-through for an optional widget attribute: Some keeps its attribute, and None, which
        /// F# represents as null, comes back as null.
        /// </summary>
        [Serializable]
        internal sealed class FontWidgetOption : FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>>
        {
            internal FontWidgetOption()
            {
            }

            public override FSharpOption<WidgetAttribute> Invoke(FSharpOption<WidgetAttribute> x)
            {
                return x;
            }

            internal static readonly FontWidgetOption Instance = new FontWidgetOption();
        }

        /// <summary>
        /// Generic over the message type, so the runtime keeps one static Instance per TMsg; for
        /// example AddFont&lt;int&gt;.Instance and AddFont&lt;string&gt;.Instance are distinct
        /// objects.
        /// </summary>
        [Serializable]
        internal sealed class AddFont<TMsg> : FSharpFunc<WidgetBuilder<TMsg, global::Fabulous.Eto.IFont>, WidgetAttribute>
        {
            internal AddFont()
            {
            }

            /// <summary>
            /// Works on a widget rather than a scalar, so no StackList is involved; the result is a
            /// single WidgetAttribute.
            /// </summary>
            public override WidgetAttribute Invoke(WidgetBuilder<TMsg, global::Fabulous.Eto.IFont> param)
            {
                var def = global::Fabulous.Eto.CommonControl.Font;
                // Compile runs on each invocation, so the builder is turned into a widget every
                // time the closure is applied, and that widget is paired with the Key of
                // CommonControl.Font.
                return new WidgetAttribute(def.Key, param.Compile());
            }

            internal static readonly AddFont<TMsg> Instance = new AddFont<TMsg>();
        }

        /// <summary>
        /// Same pattern as AddFont, for a cursor builder, with one Instance per message type.
        /// </summary>
        [Serializable]
        internal sealed class AddCursor<TMsg> : FSharpFunc<WidgetBuilder<TMsg, global::Fabulous.Eto.ICursor>, WidgetAttribute>
        {
            internal AddCursor()
            {
            }

            public override WidgetAttribute Invoke(WidgetBuilder<TMsg, global::Fabulous.Eto.ICursor> param)
            {
                var def = global::Fabulous.Eto.Control.Cursor;
                // Compiles the cursor builder on each call and stores the widget under the
                // Control.Cursor key.
                return new WidgetAttribute(def.Key, param.Compile());
            }

            internal static readonly AddCursor<TMsg> Instance = new AddCursor<TMsg>();
        }

        /// <summary>
        /// Pass-through over the scalar list; it adds nothing.
        /// </summary>
        [Serializable]
        internal sealed class ItemHorizontalAlignmentScalars : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
        {
            internal ItemHorizontalAlignmentScalars()
            {
            }

            public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
            {
                return x;
            }

            internal static readonly ItemHorizontalAlignmentScalars Instance = new ItemHorizontalAlignmentScalars();
        }

        /// <summary>
        /// Pass-through over the scalar list; it adds nothing.
        /// </summary>
        [Serializable]
        internal sealed class ItemVerticalAlignmentScalars : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
        {
            internal ItemVerticalAlignmentScalars()
            {
            }

            public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
            {
                return x;
            }

            internal static readonly ItemVerticalAlignmentScalars Instance = new ItemVerticalAlignmentScalars();
        }

        /// <summary>
        /// Pass-through over the scalar list; it adds nothing.
        /// </summary>
        [Serializable]
        internal sealed class ExpandScalars : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
        {
            internal ExpandScalars()
            {
            }

            public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
            {
                return x;
            }

            internal static readonly ExpandScalars Instance = new ExpandScalars();
        }

        /// <summary>
        /// Pass-through for an optional widget attribute; Some and None both come back as received.
        /// </summary>
        [Serializable]
        internal sealed class ControlWidgetOption : FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>>
        {
            internal ControlWidgetOption()
            {
            }

            public override FSharpOption<WidgetAttribute> Invoke(FSharpOption<WidgetAttribute> x)
            {
                return x;
            }

            internal static readonly ControlWidgetOption Instance = new ControlWidgetOption();
        }

        /// <summary>
        /// The type argument restricts the accepted builder to one whose widget type is ILabel, so
        /// only label builders can be passed to this closure.
        /// </summary>
        [Serializable]
        internal sealed class AddItemControl<TMsg> : FSharpFunc<WidgetBuilder<TMsg, global::Fabulous.Eto.ILabel>, WidgetAttribute>
        {
            internal AddItemControl()
            {
            }

            public override WidgetAttribute Invoke(WidgetBuilder<TMsg, global::Fabulous.Eto.ILabel> param)
            {
                // The compiled label becomes the item's child widget under the
                // StackLayoutItem.Control key.
                var def = global::Fabulous.Eto.StackLayoutItem.Control;
                return new WidgetAttribute(def.Key, param.Compile());
            }

            internal static readonly AddItemControl<TMsg> Instance = new AddItemControl<TMsg>();
        }

        /// <summary>
        /// Pass-through over the scalar list; it adds nothing.
        /// </summary>
        [Serializable]
        internal sealed class OrientationScalars : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
        {
            internal OrientationScalars()
            {
            }

            public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
            {
                return x;
            }

            internal static readonly OrientationScalars Instance = new OrientationScalars();
        }

        /// <summary>
        /// Records an Eto Orientation value under the StackLayout.Orientation key.
        /// </summary>
        [Serializable]
        internal sealed class AddOrientation : OptimizedClosures.FSharpFunc<global::Eto.Forms.Orientation, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
        {
            internal AddOrientation()
            {
            }

            public override StackList<ScalarAttribute> Invoke(global::Eto.Forms.Orientation param, StackList<ScalarAttribute> stackList)
            {
                var def = global::Fabulous.Eto.StackLayout.Orientation;
                // Boxes the orientation enum into the object slot and leaves the numeric slot at
                // zero.
                return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(def.Key, param, 0UL));
            }

            internal static readonly AddOrientation Instance = new AddOrientation();
        }

        /// <summary>
        /// Pass-through over the scalar list; it adds nothing.
        /// </summary>
        [Serializable]
        internal sealed class SpacingScalars : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
        {
            internal SpacingScalars()
            {
            }

            public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
            {
                return x;
            }

            internal static readonly SpacingScalars Instance = new SpacingScalars();
        }

        /// <summary>
        /// The only scalar closure here whose value is numeric rather than an object.
        /// </summary>
        [Serializable]
        internal sealed class AddSpacing : OptimizedClosures.FSharpFunc<int, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
        {
            internal AddSpacing()
            {
            }

            public override StackList<ScalarAttribute> Invoke(int param, StackList<ScalarAttribute> stackList)
            {
                var def = global::Fabulous.Eto.StackLayout.Spacing;
                // The int is stored in the numeric slot with a null object slot, so nothing is
                // boxed; a spacing of 5 becomes 5UL, while a negative value such as -1 becomes
                // 18446744073709551615 under an unchecked conversion, and any code reading the
                // slot has to cast it back to int to recover the sign.
                return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(def.Key, null, (ulong)param));
            }

            internal static readonly AddSpacing Instance = new AddSpacing();
        }

        /// <summary>
        /// Pass-through over the scalar list; it adds nothing.
        /// </summary>
        [Serializable]
        internal sealed class HorizontalContentAlignmentScalars : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
        {
            internal HorizontalContentAlignmentScalars()
            {
            }

            public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
            {
                return x;
            }

            internal static readonly HorizontalContentAlignmentScalars Instance = new HorizontalContentAlignmentScalars();
        }

        /// <summary>
        /// Records an Eto HorizontalAlignment value under the
        /// StackLayout.HorizontalContentAlignment key.
        /// </summary>
        [Serializable]
        internal sealed class AddHorizontalContentAlignment : OptimizedClosures.FSharpFunc<global::Eto.Forms.HorizontalAlignment, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
        {
            internal AddHorizontalContentAlignment()
            {
            }

            public override StackList<ScalarAttribute> Invoke(global::Eto.Forms.HorizontalAlignment param, StackList<ScalarAttribute> stackList)
            {
                var def = global::Fabulous.Eto.StackLayout.HorizontalContentAlignment;
                // Boxes the enum into the object slot and leaves the numeric slot at zero.
                return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(def.Key, param, 0UL));
            }

            internal static readonly AddHorizontalContentAlignment Instance = new AddHorizontalContentAlignment();
        }

        /// <summary>
        /// Pass-through over the scalar list; it adds nothing.
        /// </summary>
        [Serializable]
        internal sealed class VerticalContentAlignmentScalars : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
        {
            internal VerticalContentAlignmentScalars()
            {
            }

            public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
            {
                return x;
            }

            internal static readonly VerticalContentAlignmentScalars Instance = new VerticalContentAlignmentScalars();
        }

        /// <summary>
        /// Records an Eto VerticalAlignment value under the StackLayout.VerticalContentAlignment
        /// key.
        /// </summary>
        [Serializable]
        internal sealed class AddVerticalContentAlignment : OptimizedClosures.FSharpFunc<global::Eto.Forms.VerticalAlignment, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
        {
            internal AddVerticalContentAlignment()
            {
            }

            public override StackList<ScalarAttribute> Invoke(global::Eto.Forms.VerticalAlignment param, StackList<ScalarAttribute> stackList)
            {
                var def = global::Fabulous.Eto.StackLayout.VerticalContentAlignment;
                // Boxes the enum into the object slot and leaves the numeric slot at zero.
                return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(def.Key, param, 0UL));
            }

            internal static readonly AddVerticalContentAlignment Instance = new AddVerticalContentAlignment();
        }
    }
}
