/*
 * Builds Fabulous widget attributes for Eto stack layouts and their items, with each nested class
 * being one F# function object. Two-argument classes take a value and an attribute list. They add
 * one ScalarAttribute under a key from the StackLayout or StackLayoutItem definitions and return
 * the list. The Control classes compile a widget builder into the attribute that fills an item's
 * control slot. The identity classes hand a list or option back unchanged. No class has any state
 * besides its static Instance, so callers share that single object across calls in any order.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using Eto.Forms;
using Fabulous;
using FSharp.Control;
using static Fabulous.Eto.StackLayout;
using static Fabulous.Eto.StackLayoutItem;
using Eto.Drawing;
using StackList = Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>;
using Widget = Fabulous.WidgetAttribute;

namespace Widgets.Share
{
  public static partial class View
  {
        internal sealed partial class ButtonItemExpand : OptimizedClosures.FSharpFunc<bool, StackList, StackList>
        {
          /// <summary>
          /// Deriving from the OptimizedClosures two-argument base lets F# callers pass the flag
          /// and the list in one Invoke call rather than through a curried chain.
          /// </summary>
          public override StackList Invoke(bool param, StackList stackList)
          {
            // The key comes from the shared StackLayoutItem.Expand definition. Flags from this
            // class, LayoutItemExpand and OuterItemExpand therefore all land under one key.
            var expand = Fabulous.Eto.StackLayoutItem.Expand;
            var key = expand.Key;
            long num;
            // The flag is stored in the numeric slot, with true as 1 and false as 0. For example,
            // Invoke(true, list) adds a scalar with the Expand key, boxed value null and number 1.
            if (param)
              num = 1L;
            else
              num = 0L;
            var value = (ulong) num;
            // stackList is this method's own parameter, so add's ref access reaches only that
            // variable. The caller gets the result solely through the list returned here.
            return StackList.@add(ref stackList, new ScalarAttribute(key, null, value));
          }

          /// <summary>
          /// The instance is built once, when the class is first used, and every call shares it
          /// because the class keeps no per-call state.
          /// </summary>
          internal static readonly View.ButtonItemExpand Instance = new View.ButtonItemExpand();
        }

        /// <summary>
        /// Returns the option it receives, so Some widget stays Some and None stays None. The
        /// button item's control slot passes through unchanged.
        /// </summary>
        [Serializable]
        internal sealed class ButtonItemControlOption : FSharpFunc<FSharpOption<Widget>, FSharpOption<Widget>>
        {
          [DebuggerNonUserCode]
          internal ButtonItemControlOption()
          {
          }

          public override FSharpOption<Widget> Invoke(FSharpOption<Widget> x)
          {
            // The same object is returned; nothing is copied or unwrapped.
            return x;
          }

          internal static readonly View.ButtonItemControlOption Instance = new View.ButtonItemControlOption();
        }

        /// <summary>
        /// Turns a button builder into the widget attribute stored as a stack item's control.
        /// </summary>
        [Serializable]
        internal sealed class ButtonItemControl<TMsg> : FSharpFunc<WidgetBuilder<TMsg, Fabulous.Eto.IButton>, Widget>
        {
          [DebuggerNonUserCode]
          internal ButtonItemControl()
          {
          }

          public override Widget Invoke(WidgetBuilder<TMsg, Fabulous.Eto.IButton> param)
          {
            var control = Fabulous.Eto.StackLayoutItem.Control;
            // Compile runs on every Invoke, building the widget from whatever the builder holds at
            // that moment. The widget is then paired with the StackLayoutItem.Control key.
            return new Widget(control.Key, param.Compile());
          }

          /// <summary>
          /// Static fields of a generic class exist per closed type, so each TMsg type argument
          /// gets its own Instance.
          /// </summary>
          internal static readonly View.ButtonItemControl<TMsg> Instance = new View.ButtonItemControl<TMsg>();
        }

        /// <summary>
        /// Returns the attribute list unchanged through Operators.Identity, adding nothing.
        /// </summary>
        [Serializable]
        internal sealed class ButtonItemIdentity1 : FSharpFunc<StackList, StackList>
        {
          [DebuggerNonUserCode]
          internal ButtonItemIdentity1()
          {
          }

          public override StackList Invoke(StackList x)
          {
            return Operators.Identity<StackList>(x);
          }

          internal static readonly View.ButtonItemIdentity1 Instance = new View.ButtonItemIdentity1();
        }

        /// <summary>
        /// Records a button item's horizontal alignment, which may be absent.
        /// </summary>
        [Serializable]
        internal sealed class ButtonItemHorizontalAlignment : OptimizedClosures.FSharpFunc<System.Nullable<HorizontalAlignment>, StackList, StackList>
        {
          [DebuggerNonUserCode]
          internal ButtonItemHorizontalAlignment()
          {
          }

          /// <summary>
          /// The alignment goes in the boxed slot and the numeric slot is fixed at 0. A nullable
          /// with no value boxes to null, so an absent alignment is still added as an entry with a
          /// null boxed value rather than skipped.
          /// </summary>
          public override StackList Invoke(System.Nullable<HorizontalAlignment> param, StackList stackList)
          {
            // The attribute definition is fetched with object as its type argument on each call,
            // and only its Key is used.
            var alignment = Fabulous.Eto.StackLayoutItem.HorizontalAlignment<object>();
            return StackList.@add(ref stackList, new ScalarAttribute(alignment.Key, param, 0UL));
          }

          internal static readonly View.ButtonItemHorizontalAlignment Instance = new View.ButtonItemHorizontalAlignment();
        }

        /// <summary>
        /// A second pass-through of the attribute list with the same behaviour as
        /// ButtonItemIdentity1.
        /// </summary>
        [Serializable]
        internal sealed class ButtonItemIdentity2 : FSharpFunc<StackList, StackList>
        {
          [DebuggerNonUserCode]
          internal ButtonItemIdentity2()
          {
          }

          public override StackList Invoke(StackList x)
          {
            return Operators.Identity<StackList>(x);
          }

          internal static readonly View.ButtonItemIdentity2 Instance = new View.ButtonItemIdentity2();
        }

        /// <summary>
        /// Vertical counterpart of ButtonItemHorizontalAlignment, with the same handling of an
        /// absent value.
        /// </summary>
        [Serializable]
        internal sealed class ButtonItemVerticalAlignment : OptimizedClosures.FSharpFunc<System.Nullable<VerticalAlignment>, StackList, StackList>
        {
          [DebuggerNonUserCode]
          internal ButtonItemVerticalAlignment()
          {
          }

          public override StackList Invoke(System.Nullable<VerticalAlignment> param, StackList stackList)
          {
            var alignment = Fabulous.Eto.StackLayoutItem.VerticalAlignment<object>();
            // A VerticalAlignment value is boxed, or null when absent, and the number is 0.
            return StackList.@add(ref stackList, new ScalarAttribute(alignment.Key, param, 0UL));
          }

          internal static readonly View.ButtonItemVerticalAlignment Instance = new View.ButtonItemVerticalAlignment();
        }

        /// <summary>
        /// A third list pass-through; Invoke returns its argument as given.
        /// </summary>
        [Serializable]
        internal sealed class ButtonItemIdentity3 : FSharpFunc<StackList, StackList>
        {
          [DebuggerNonUserCode]
          internal ButtonItemIdentity3()
          {
          }

          public override StackList Invoke(StackList x)
          {
            return Operators.Identity<StackList>(x);
          }

          internal static readonly View.ButtonItemIdentity3 Instance = new View.ButtonItemIdentity3();
        }

        /// <summary>
        /// Writes the expand flag for an item that holds a nested stack layout, using the same 1/0
        /// encoding as ButtonItemExpand.
        /// </summary>
        [Serializable]
        internal sealed class LayoutItemExpand : OptimizedClosures.FSharpFunc<bool, StackList, StackList>
        {
          [DebuggerNonUserCode]
          internal LayoutItemExpand()
          {
          }

          public override StackList Invoke(bool param, StackList stackList)
          {
            var expand = Fabulous.Eto.StackLayoutItem.Expand;
            var key = expand.Key;
            long num;
            if (param)
              num = 1L;
            else
              num = 0L;
            // The two-step conversion yields exactly 1UL or 0UL; no other number is written for
            // this key.
            var value = (ulong) num;
            return StackList.@add(ref stackList, new ScalarAttribute(key, null, value));
          }

          internal static readonly View.LayoutItemExpand Instance = new View.LayoutItemExpand();
        }

        /// <summary>
        /// Pass-through for a layout item's optional control; None comes back as None.
        /// </summary>
        [Serializable]
        internal sealed class LayoutItemControlOption : FSharpFunc<FSharpOption<Widget>, FSharpOption<Widget>>
        {
          [DebuggerNonUserCode]
          internal LayoutItemControlOption()
          {
          }

          public override FSharpOption<Widget> Invoke(FSharpOption<Widget> x)
          {
            return x;
          }

          internal static readonly View.LayoutItemControlOption Instance = new View.LayoutItemControlOption();
        }

        /// <summary>
        /// Same as ButtonItemControl except that it takes a stack layout builder, letting a whole
        /// layout serve as one item's control.
        /// </summary>
        [Serializable]
        internal sealed class LayoutItemControl<TMsg> : FSharpFunc<WidgetBuilder<TMsg, Fabulous.Eto.IStackLayout>, Widget>
        {
          [DebuggerNonUserCode]
          internal LayoutItemControl()
          {
          }

          public override Widget Invoke(WidgetBuilder<TMsg, Fabulous.Eto.IStackLayout> param)
          {
            var control = Fabulous.Eto.StackLayoutItem.Control;
            // The nested layout is compiled here on each call, so its attributes are read at the
            // moment this function runs.
            return new Widget(control.Key, param.Compile());
          }

          internal static readonly View.LayoutItemControl<TMsg> Instance = new View.LayoutItemControl<TMsg>();
        }

        /// <summary>
        /// Returns the list unchanged for a layout item.
        /// </summary>
        [Serializable]
        internal sealed class LayoutItemIdentity : FSharpFunc<StackList, StackList>
        {
          [DebuggerNonUserCode]
          internal LayoutItemIdentity()
          {
          }

          public override StackList Invoke(StackList x)
          {
            return Operators.Identity<StackList>(x);
          }

          internal static readonly View.LayoutItemIdentity Instance = new View.LayoutItemIdentity();
        }

        /// <summary>
        /// Stores the layout's Orientation enum in the boxed slot with number 0. The parameter is
        /// not nullable, so a value is always boxed.
        /// </summary>
        [Serializable]
        internal sealed class LayoutOrientation : OptimizedClosures.FSharpFunc<Orientation, StackList, StackList>
        {
          [DebuggerNonUserCode]
          internal LayoutOrientation()
          {
          }

          public override StackList Invoke(Orientation param, StackList stackList)
          {
            var orientation = Fabulous.Eto.StackLayout.Orientation;
            // Each call adds another entry, and nothing here removes an earlier Orientation entry
            // from the list.
            return StackList.@add(ref stackList, new ScalarAttribute(orientation.Key, param, 0UL));
          }

          internal static readonly View.LayoutOrientation Instance = new View.LayoutOrientation();
        }

        /// <summary>
        /// List pass-through with no attribute added.
        /// </summary>
        [Serializable]
        internal sealed class LayoutIdentity1 : FSharpFunc<StackList, StackList>
        {
          [DebuggerNonUserCode]
          internal LayoutIdentity1()
          {
          }

          public override StackList Invoke(StackList x)
          {
            return Operators.Identity<StackList>(x);
          }

          internal static readonly View.LayoutIdentity1 Instance = new View.LayoutIdentity1();
        }

        /// <summary>
        /// Stores the layout spacing in the numeric slot with a null boxed value.
        /// </summary>
        [Serializable]
        internal sealed class LayoutSpacing : OptimizedClosures.FSharpFunc<int, StackList, StackList>
        {
          [DebuggerNonUserCode]
          internal LayoutSpacing()
          {
          }

          public override StackList Invoke(int param, StackList stackList)
          {
            var spacing = Fabulous.Eto.StackLayout.Spacing;
            // The int is widened to ulong. 8 becomes 8, while in the default unchecked context -1
            // sign-extends to 18446744073709551615.
            return StackList.@add(ref stackList, new ScalarAttribute(spacing.Key, null, (ulong) param));
          }

          internal static readonly View.LayoutSpacing Instance = new View.LayoutSpacing();
        }

        /// <summary>
        /// List pass-through; Invoke returns its input.
        /// </summary>
        [Serializable]
        internal sealed class LayoutIdentity2 : FSharpFunc<StackList, StackList>
        {
          [DebuggerNonUserCode]
          internal LayoutIdentity2()
          {
          }

          public override StackList Invoke(StackList x)
          {
            return Operators.Identity<StackList>(x);
          }

          internal static readonly View.LayoutIdentity2 Instance = new View.LayoutIdentity2();
        }

        /// <summary>
        /// Adds the layout's horizontal content alignment. Unlike the item alignments this value is
        /// a plain enum, so the boxed slot is never null.
        /// </summary>
        [Serializable]
        internal sealed class LayoutHorizontalContentAlignment : OptimizedClosures.FSharpFunc<HorizontalAlignment, StackList, StackList>
        {
          [DebuggerNonUserCode]
          internal LayoutHorizontalContentAlignment()
          {
          }

          public override StackList Invoke(HorizontalAlignment param, StackList stackList)
          {
            var contentAlignment = Fabulous.Eto.StackLayout.HorizontalContentAlignment;
            // The HorizontalContentAlignment definition is read as a property, not a generic
            // method, and its Key is paired with the boxed enum.
            return StackList.@add(ref stackList, new ScalarAttribute(contentAlignment.Key, param, 0UL));
          }

          internal static readonly View.LayoutHorizontalContentAlignment Instance = new View.LayoutHorizontalContentAlignment();
        }

        /// <summary>
        /// List pass-through; no attribute is added.
        /// </summary>
        [Serializable]
        internal sealed class LayoutIdentity3 : FSharpFunc<StackList, StackList>
        {
          [DebuggerNonUserCode]
          internal LayoutIdentity3()
          {
          }

          public override StackList Invoke(StackList x)
          {
            return Operators.Identity<StackList>(x);
          }

          internal static readonly View.LayoutIdentity3 Instance = new View.LayoutIdentity3();
        }

        /// <summary>
        /// Vertical counterpart of LayoutHorizontalContentAlignment, likewise always boxing a
        /// value.
        /// </summary>
        [Serializable]
        internal sealed class LayoutVerticalContentAlignment : OptimizedClosures.FSharpFunc<VerticalAlignment, StackList, StackList>
        {
          [DebuggerNonUserCode]
          internal LayoutVerticalContentAlignment()
          {
          }

          public override StackList Invoke(VerticalAlignment param, StackList stackList)
          {
            var contentAlignment = Fabulous.Eto.StackLayout.VerticalContentAlignment;
            return StackList.@add(ref stackList, new ScalarAttribute(contentAlignment.Key, param, 0UL));
          }

          internal static readonly View.LayoutVerticalContentAlignment Instance = new View.LayoutVerticalContentAlignment();
        }

        /// <summary>
        /// List pass-through that returns its argument.
        /// </summary>
        [Serializable]
        internal sealed class LayoutIdentity4 : FSharpFunc<StackList, StackList>
        {
          [DebuggerNonUserCode]
          internal LayoutIdentity4()
          {
          }

          public override StackList Invoke(StackList x)
          {
            return Operators.Identity<StackList>(x);
          }

          internal static readonly View.LayoutIdentity4 Instance = new View.LayoutIdentity4();
        }

        /// <summary>
        /// Adds the layout's AlignLabels flag using the numeric 1/0 encoding.
        /// </summary>
        [Serializable]
        internal sealed class LayoutAlignLabels : OptimizedClosures.FSharpFunc<bool, StackList, StackList>
        {
          [DebuggerNonUserCode]
          internal LayoutAlignLabels()
          {
          }

          public override StackList Invoke(bool param, StackList stackList)
          {
            var alignLabels = Fabulous.Eto.StackLayout.AlignLabels;
            var key = alignLabels.Key;
            long num;
            // true gives 1 and false gives 0. Invoke(false, list), for example, adds AlignLabels
            // with number 0 and boxed value null.
            if (param)
              num = 1L;
            else
              num = 0L;
            var value = (ulong) num;
            return StackList.@add(ref stackList, new ScalarAttribute(key, null, value));
          }

          internal static readonly View.LayoutAlignLabels Instance = new View.LayoutAlignLabels();
        }

        /// <summary>
        /// List pass-through that returns its argument.
        /// </summary>
        [Serializable]
        internal sealed class LayoutIdentity5 : FSharpFunc<StackList, StackList>
        {
          [DebuggerNonUserCode]
          internal LayoutIdentity5()
          {
          }

          public override StackList Invoke(StackList x)
          {
            return Operators.Identity<StackList>(x);
          }

          internal static readonly View.LayoutIdentity5 Instance = new View.LayoutIdentity5();
        }

        /// <summary>
        /// Horizontal alignment for a layout item, behaving like ButtonItemHorizontalAlignment,
        /// including a null boxed value when the nullable has none.
        /// </summary>
        [Serializable]
        internal sealed class LayoutItemHorizontalAlignment : OptimizedClosures.FSharpFunc<System.Nullable<HorizontalAlignment>, StackList, StackList>
        {
          [DebuggerNonUserCode]
          internal LayoutItemHorizontalAlignment()
          {
          }

          public override StackList Invoke(System.Nullable<HorizontalAlignment> param, StackList stackList)
          {
            var alignment = Fabulous.Eto.StackLayoutItem.HorizontalAlignment<object>();
            // Uses the same StackLayoutItem key as the button item version, so both item kinds
            // share one alignment attribute.
            return StackList.@add(ref stackList, new ScalarAttribute(alignment.Key, param, 0UL));
          }

          internal static readonly View.LayoutItemHorizontalAlignment Instance = new View.LayoutItemHorizontalAlignment();
        }

        /// <summary>
        /// List pass-through that returns its argument.
        /// </summary>
        [Serializable]
        internal sealed class LayoutIdentity6 : FSharpFunc<StackList, StackList>
        {
          [DebuggerNonUserCode]
          internal LayoutIdentity6()
          {
          }

          public override StackList Invoke(StackList x)
          {
            return Operators.Identity<StackList>(x);
          }

          internal static readonly View.LayoutIdentity6 Instance = new View.LayoutIdentity6();
        }

        /// <summary>
        /// Vertical alignment for a layout item, with number 0 and the nullable boxed or null.
        /// </summary>
        [Serializable]
        internal sealed class LayoutItemVerticalAlignment : OptimizedClosures.FSharpFunc<System.Nullable<VerticalAlignment>, StackList, StackList>
        {
          [DebuggerNonUserCode]
          internal LayoutItemVerticalAlignment()
          {
          }

          public override StackList Invoke(System.Nullable<VerticalAlignment> param, StackList stackList)
          {
            var alignment = Fabulous.Eto.StackLayoutItem.VerticalAlignment<object>();
            // Shares the VerticalAlignment key with ButtonItemVerticalAlignment.
            return StackList.@add(ref stackList, new ScalarAttribute(alignment.Key, param, 0UL));
          }

          internal static readonly View.LayoutItemVerticalAlignment Instance = new View.LayoutItemVerticalAlignment();
        }

        /// <summary>
        /// List pass-through that returns its argument.
        /// </summary>
        [Serializable]
        internal sealed class LayoutIdentity7 : FSharpFunc<StackList, StackList>
        {
          [DebuggerNonUserCode]
          internal LayoutIdentity7()
          {
          }

          public override StackList Invoke(StackList x)
          {
            return Operators.Identity<StackList>(x);
          }

          internal static readonly View.LayoutIdentity7 Instance = new View.LayoutIdentity7();
        }

        /// <summary>
        /// Expand flag for an outer item, stored as 1 or 0 under the shared Expand key like the
        /// other item variants.
        /// </summary>
        [Serializable]
        internal sealed class OuterItemExpand : OptimizedClosures.FSharpFunc<bool, StackList, StackList>
        {
          [DebuggerNonUserCode]
          internal OuterItemExpand()
          {
          }

          public override StackList Invoke(bool param, StackList stackList)
          {
            var expand = Fabulous.Eto.StackLayoutItem.Expand;
            var key = expand.Key;
            long num;
            if (param)
              num = 1L;
            else
              num = 0L;
            var value = (ulong) num;
            // The returned list carries the new entry, and the caller continues from it.
            return StackList.@add(ref stackList, new ScalarAttribute(key, null, value));
          }

          internal static readonly View.OuterItemExpand Instance = new View.OuterItemExpand();
        }

        /// <summary>
        /// Pass-through for the outer item's optional control, returning the same option object.
        /// </summary>
        [Serializable]
        internal sealed class OuterItemControlOption : FSharpFunc<FSharpOption<Widget>, FSharpOption<Widget>>
        {
          [DebuggerNonUserCode]
          internal OuterItemControlOption()
          {
          }

          public override FSharpOption<Widget> Invoke(FSharpOption<Widget> x)
          {
            return x;
          }

          internal static readonly View.OuterItemControlOption Instance = new View.OuterItemControlOption();
        }

        /// <summary>
        /// Compiles a stack layout builder into the Control attribute of an outer item, in the same
        /// way as LayoutItemControl.
        /// </summary>
        [Serializable]
        internal sealed class OuterItemControl<TMsg> : FSharpFunc<WidgetBuilder<TMsg, Fabulous.Eto.IStackLayout>, Widget>
        {
          [DebuggerNonUserCode]
          internal OuterItemControl()
          {
          }

          public override Widget Invoke(WidgetBuilder<TMsg, Fabulous.Eto.IStackLayout> param)
          {
            var control = Fabulous.Eto.StackLayoutItem.Control;
            // Every Invoke compiles again; the result is not cached between calls.
            return new Widget(control.Key, param.Compile());
          }

          /// <summary>
          /// As with the other generic control classes, one Instance exists per TMsg.
          /// </summary>
          internal static readonly View.OuterItemControl<TMsg> Instance = new View.OuterItemControl<TMsg>();
        }

        /// <summary>
        /// Final list pass-through for the outer item; Invoke returns its input unchanged.
        /// </summary>
        [Serializable]
        internal sealed class OuterItemIdentity : FSharpFunc<StackList, StackList>
        {
          [DebuggerNonUserCode]
          internal OuterItemIdentity()
          {
          }

          public override StackList Invoke(StackList x)
          {
            return Operators.Identity<StackList>(x);
          }

          internal static readonly View.OuterItemIdentity Instance = new View.OuterItemIdentity();
        }
    }
}
