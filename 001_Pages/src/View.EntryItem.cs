/*
 * Function objects that build Fabulous attribute values for Eto.Forms stack layouts, their items
 * and mouse events. Each setter takes a value and a StackList of ScalarAttribute and returns that
 * list with one more attribute, keyed by a StackLayoutItem or StackLayout definition; each
 * pass-through returns its input unchanged. Enum and nullable values go boxed into the object slot
 * with a zero numeric slot, while bools and ints are packed into the ulong numeric slot with a
 * null object. The Control classes compile a WidgetBuilder into a WidgetAttribute, and the three
 * mouse handlers change the cursor or yield a navigation message. Every class except
 * NavigateOnClick holds no fields and exposes one shared static Instance.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Fabulous;
using StackList = Fabulous.StackAllocatedCollections.StackList;
using Fabulous.StackAllocatedCollections;
using Eto.Forms;

public static partial class View {
    /// <summary>
    /// Identity function over the scalar attribute list: Operators.Identity hands back the same
    /// list value, so applying it adds no attribute and leaves the count as it was.
    /// </summary>
    [Serializable]
    internal sealed class HorizontalAlignmentPassThrough : FSharpFunc<StackList.StackList<ScalarAttribute>, StackList.StackList<ScalarAttribute>> {
        [DebuggerNonUserCode()]
        internal HorizontalAlignmentPassThrough() {
        }

        public override StackList.StackList<ScalarAttribute> Invoke(StackList.StackList<ScalarAttribute> x) {
            return Operators.Identity<StackList.StackList<ScalarAttribute>>(x);
        }

        /// <summary>
        /// The class has no fields, so this one instance can be handed to every caller instead of
        /// allocating a new function object per use.
        /// </summary>
        internal static readonly View.HorizontalAlignmentPassThrough Instance = new View.HorizontalAlignmentPassThrough();
    }

    /// <summary>
    /// Two-argument function built on OptimizedClosures.FSharpFunc, so the alignment and the list
    /// arrive together in one Invoke call rather than through a curried chain.
    /// </summary>
    [Serializable]
    internal sealed class SetItemHorizontalAlignment : OptimizedClosures.FSharpFunc<HorizontalAlignment?, StackList.StackList<ScalarAttribute>, StackList.StackList<ScalarAttribute>> {
        [DebuggerNonUserCode()]
        internal SetItemHorizontalAlignment() {
        }

        public override StackList.StackList<ScalarAttribute> Invoke(HorizontalAlignment? param, StackList.StackList<ScalarAttribute> stackList) {
            // The definition is fetched on every call through the generic
            // HorizontalAlignment<object>() accessor; only its Key is used below.
            ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<HorizontalAlignment?> definition = Fabulous.Eto.StackLayoutItem.HorizontalAlignment<object>();
            // The nullable alignment is boxed into the object slot: a value such as Center boxes
            // to that enum, while a null HorizontalAlignment? boxes to a null object, and the
            // numeric slot stays 0. The list is passed by ref to add, and the returned list is the
            // one carrying the new entry.
            return StackList.StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, (object)param, 0UL));
        }

        internal static readonly View.SetItemHorizontalAlignment Instance = new View.SetItemHorizontalAlignment();
    }

    /// <summary>
    /// Identity function for the vertical alignment path; the list it returns has the same entries
    /// it received.
    /// </summary>
    [Serializable]
    internal sealed class VerticalAlignmentPassThrough : FSharpFunc<StackList.StackList<ScalarAttribute>, StackList.StackList<ScalarAttribute>> {
        [DebuggerNonUserCode()]
        internal VerticalAlignmentPassThrough() {
        }

        public override StackList.StackList<ScalarAttribute> Invoke(StackList.StackList<ScalarAttribute> x) {
            return Operators.Identity<StackList.StackList<ScalarAttribute>>(x);
        }

        internal static readonly View.VerticalAlignmentPassThrough Instance = new View.VerticalAlignmentPassThrough();
    }

    /// <summary>
    /// Two-argument setter that appends a vertical alignment attribute for a stack layout item.
    /// </summary>
    [Serializable]
    internal sealed class SetItemVerticalAlignment : OptimizedClosures.FSharpFunc<VerticalAlignment?, StackList.StackList<ScalarAttribute>, StackList.StackList<ScalarAttribute>> {
        [DebuggerNonUserCode()]
        internal SetItemVerticalAlignment() {
        }

        public override StackList.StackList<ScalarAttribute> Invoke(VerticalAlignment? param, StackList.StackList<ScalarAttribute> stackList) {
            // Same lookup pattern as the horizontal setter, using the VerticalAlignment<object>()
            // accessor's Key.
            ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<VerticalAlignment?> definition = Fabulous.Eto.StackLayoutItem.VerticalAlignment<object>();
            // A null VerticalAlignment? becomes a null boxed object here; a set value is stored
            // boxed, with 0UL left in the numeric slot.
            return StackList.StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, (object)param, 0UL));
        }

        internal static readonly View.SetItemVerticalAlignment Instance = new View.SetItemVerticalAlignment();
    }

    /// <summary>
    /// Identity function for the expand path; returns the list unchanged.
    /// </summary>
    [Serializable]
    internal sealed class ExpandPassThrough : FSharpFunc<StackList.StackList<ScalarAttribute>, StackList.StackList<ScalarAttribute>> {
        [DebuggerNonUserCode()]
        internal ExpandPassThrough() {
        }

        public override StackList.StackList<ScalarAttribute> Invoke(StackList.StackList<ScalarAttribute> x) {
            return Operators.Identity<StackList.StackList<ScalarAttribute>>(x);
        }

        internal static readonly View.ExpandPassThrough Instance = new View.ExpandPassThrough();
    }

    /// <summary>
    /// Setter that records a stack layout item's Expand flag as a small scalar, which keeps the
    /// bool in the numeric slot instead of boxing it.
    /// </summary>
    [Serializable]
    internal sealed class SetItemExpand : OptimizedClosures.FSharpFunc<bool, StackList.StackList<ScalarAttribute>, StackList.StackList<ScalarAttribute>> {
        [DebuggerNonUserCode()]
        internal SetItemExpand() {
        }

        public override StackList.StackList<ScalarAttribute> Invoke(bool param, StackList.StackList<ScalarAttribute> stackList) {
            // Expand is a SmallScalarAttributeDefinition, so its value is carried by the ulong
            // slot and the object slot is left null.
            ScalarAttributeDefinitions.SmallScalarAttributeDefinition<bool> definition = Fabulous.Eto.StackLayoutItem.Expand;
            int key = definition.Key;
            long numericValue;
            // The bool is mapped to a number by hand: true gives 1, false gives 0.
            if (param) {
                numericValue = 1L;
            }
            else {
                numericValue = 0L;
            }

            // Worked case: param = true gives ScalarAttribute(key, null, 1UL); param = false gives
            // ScalarAttribute(key, null, 0UL).
            return StackList.StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(key, null, (ulong)numericValue));
        }

        internal static readonly View.SetItemExpand Instance = new View.SetItemExpand();
    }

    /// <summary>
    /// Returns the optional widget attribute as given; None, which F# represents as null, passes
    /// through as null.
    /// </summary>
    [Serializable]
    internal sealed class ControlOptionPassThrough : FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>> {
        [DebuggerNonUserCode()]
        internal ControlOptionPassThrough() {
        }

        public override FSharpOption<WidgetAttribute> Invoke(FSharpOption<WidgetAttribute> x) {
            return x;
        }

        internal static readonly View.ControlOptionPassThrough Instance = new View.ControlOptionPassThrough();
    }

    /// <summary>
    /// Turns a label WidgetBuilder into the Control attribute of a stack layout item.
    /// </summary>
    [Serializable]
    internal sealed class LabelItemControl : FSharpFunc<WidgetBuilder<Types.Msg, Fabulous.Eto.ILabel>, WidgetAttribute> {
        [DebuggerNonUserCode()]
        internal LabelItemControl() {
        }

        public override WidgetAttribute Invoke(WidgetBuilder<Types.Msg, Fabulous.Eto.ILabel> param) {
            // The key comes from StackLayoutItem.Control, so the compiled label fills the item's
            // control slot.
            WidgetAttributeDefinitions.WidgetAttributeDefinition definition = Fabulous.Eto.StackLayoutItem.Control;
            // Compile runs on every Invoke, so each call wraps a freshly compiled widget rather
            // than a cached one.
            return new WidgetAttribute(definition.Key, param.Compile());
        }

        internal static readonly View.LabelItemControl Instance = new View.LabelItemControl();
    }

    /// <summary>
    /// Mouse handler taking the control and event args; the result is typed object but is always a
    /// Msg value.
    /// </summary>
    [Serializable]
    internal sealed class PointerCursorOnEnter : OptimizedClosures.FSharpFunc<Control, MouseEventArgs, object> {
        [DebuggerNonUserCode()]
        internal PointerCursorOnEnter() {
        }

        public override object Invoke(Control control, MouseEventArgs args) {
            // Switches the control under the mouse to the pointer cursor.
            control.Cursor = Cursors.Pointer;
            // Returns NoOp because a message result is required even though this handler only
            // changes the cursor.
            return Types.Msg.NoOp;
        }

        internal static readonly View.PointerCursorOnEnter Instance = new View.PointerCursorOnEnter();
    }

    /// <summary>
    /// Counterpart of PointerCursorOnEnter that puts the cursor back to the arrow.
    /// </summary>
    [Serializable]
    internal sealed class ArrowCursorOnLeave : OptimizedClosures.FSharpFunc<Control, MouseEventArgs, object> {
        [DebuggerNonUserCode()]
        internal ArrowCursorOnLeave() {
        }

        public override object Invoke(Control control, MouseEventArgs args) {
            // Restores the arrow cursor on the control the mouse left.
            control.Cursor = Cursors.Arrow;
            // As with the enter handler, a NoOp message is returned because the cursor change is
            // done in place.
            return Types.Msg.NoOp;
        }

        internal static readonly View.ArrowCursorOnLeave Instance = new View.ArrowCursorOnLeave();
    }

    /// <summary>
    /// Click handler bound to one url; it has no shared Instance because each instance carries its
    /// own target.
    /// </summary>
    [Serializable]
    internal sealed class NavigateOnClick : OptimizedClosures.FSharpFunc<Control, MouseEventArgs, object> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Urls.Global.Url url;
        [DebuggerNonUserCode()]
        internal NavigateOnClick(Urls.Global.Url url) {
            this.url = url;
        }

        /// <summary>
        /// Ignores the control and the event args and yields a NavigateTo message built from the
        /// stored url, so repeated clicks produce repeated identical messages.
        /// </summary>
        public override object Invoke(Control control, MouseEventArgs args) {
            return Types.Msg.NewNavigateTo(url);
        }
    }

    /// <summary>
    /// Identity function on the attribute list, paired with the layout-item setters that follow.
    /// </summary>
    [Serializable]
    internal sealed class LayoutItemHorizontalPassThrough : FSharpFunc<StackList.StackList<ScalarAttribute>, StackList.StackList<ScalarAttribute>> {
        [DebuggerNonUserCode()]
        internal LayoutItemHorizontalPassThrough() {
        }

        public override StackList.StackList<ScalarAttribute> Invoke(StackList.StackList<ScalarAttribute> x) {
            return Operators.Identity<StackList.StackList<ScalarAttribute>>(x);
        }

        internal static readonly View.LayoutItemHorizontalPassThrough Instance = new View.LayoutItemHorizontalPassThrough();
    }

    /// <summary>
    /// Writes the same StackLayoutItem.HorizontalAlignment key as SetItemHorizontalAlignment, in
    /// this case for items whose control is a stack layout.
    /// </summary>
    [Serializable]
    internal sealed class SetLayoutItemHorizontalAlignment : OptimizedClosures.FSharpFunc<HorizontalAlignment?, StackList.StackList<ScalarAttribute>, StackList.StackList<ScalarAttribute>> {
        [DebuggerNonUserCode()]
        internal SetLayoutItemHorizontalAlignment() {
        }

        public override StackList.StackList<ScalarAttribute> Invoke(HorizontalAlignment? param, StackList.StackList<ScalarAttribute> stackList) {
            // Same generic accessor as the earlier item setter, so both classes produce attributes
            // with the same Key.
            ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<HorizontalAlignment?> definition = Fabulous.Eto.StackLayoutItem.HorizontalAlignment<object>();
            // Null and set alignments are stored as in SetItemHorizontalAlignment: boxed into the
            // object slot with a numeric slot of 0.
            return StackList.StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, (object)param, 0UL));
        }

        internal static readonly View.SetLayoutItemHorizontalAlignment Instance = new View.SetLayoutItemHorizontalAlignment();
    }

    /// <summary>
    /// Identity function for the layout item's vertical alignment path.
    /// </summary>
    [Serializable]
    internal sealed class LayoutItemVerticalPassThrough : FSharpFunc<StackList.StackList<ScalarAttribute>, StackList.StackList<ScalarAttribute>> {
        [DebuggerNonUserCode()]
        internal LayoutItemVerticalPassThrough() {
        }

        public override StackList.StackList<ScalarAttribute> Invoke(StackList.StackList<ScalarAttribute> x) {
            return Operators.Identity<StackList.StackList<ScalarAttribute>>(x);
        }

        internal static readonly View.LayoutItemVerticalPassThrough Instance = new View.LayoutItemVerticalPassThrough();
    }

    /// <summary>
    /// Appends a StackLayoutItem.VerticalAlignment attribute; its key matches the one
    /// SetItemVerticalAlignment writes.
    /// </summary>
    [Serializable]
    internal sealed class SetLayoutItemVerticalAlignment : OptimizedClosures.FSharpFunc<VerticalAlignment?, StackList.StackList<ScalarAttribute>, StackList.StackList<ScalarAttribute>> {
        [DebuggerNonUserCode()]
        internal SetLayoutItemVerticalAlignment() {
        }

        public override StackList.StackList<ScalarAttribute> Invoke(VerticalAlignment? param, StackList.StackList<ScalarAttribute> stackList) {
            ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<VerticalAlignment?> definition = Fabulous.Eto.StackLayoutItem.VerticalAlignment<object>();
            // A null VerticalAlignment? is stored as a null boxed object, and a set value is
            // stored boxed, with 0UL in the numeric slot.
            return StackList.StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, (object)param, 0UL));
        }

        internal static readonly View.SetLayoutItemVerticalAlignment Instance = new View.SetLayoutItemVerticalAlignment();
    }

    /// <summary>
    /// Identity function for the layout item's expand path.
    /// </summary>
    [Serializable]
    internal sealed class LayoutItemExpandPassThrough : FSharpFunc<StackList.StackList<ScalarAttribute>, StackList.StackList<ScalarAttribute>> {
        [DebuggerNonUserCode()]
        internal LayoutItemExpandPassThrough() {
        }

        public override StackList.StackList<ScalarAttribute> Invoke(StackList.StackList<ScalarAttribute> x) {
            return Operators.Identity<StackList.StackList<ScalarAttribute>>(x);
        }

        internal static readonly View.LayoutItemExpandPassThrough Instance = new View.LayoutItemExpandPassThrough();
    }

    /// <summary>
    /// Same encoding as SetItemExpand, applied to the Expand flag of an item whose control is a
    /// stack layout.
    /// </summary>
    [Serializable]
    internal sealed class SetLayoutItemExpand : OptimizedClosures.FSharpFunc<bool, StackList.StackList<ScalarAttribute>, StackList.StackList<ScalarAttribute>> {
        [DebuggerNonUserCode()]
        internal SetLayoutItemExpand() {
        }

        public override StackList.StackList<ScalarAttribute> Invoke(bool param, StackList.StackList<ScalarAttribute> stackList) {
            // The same StackLayoutItem.Expand small scalar definition used by SetItemExpand.
            ScalarAttributeDefinitions.SmallScalarAttributeDefinition<bool> definition = Fabulous.Eto.StackLayoutItem.Expand;
            int key = definition.Key;
            long numericValue;
            // true maps to 1 and false to 0, matching SetItemExpand so both produce identical
            // values for the same flag.
            if (param) {
                numericValue = 1L;
            }
            else {
                numericValue = 0L;
            }

            // The numeric value is cast to ulong; 1L becomes 1UL, and the object slot is null.
            return StackList.StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(key, null, (ulong)numericValue));
        }

        internal static readonly View.SetLayoutItemExpand Instance = new View.SetLayoutItemExpand();
    }

    /// <summary>
    /// Returns the optional widget attribute unchanged, None included.
    /// </summary>
    [Serializable]
    internal sealed class LayoutControlOptionPassThrough : FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>> {
        [DebuggerNonUserCode()]
        internal LayoutControlOptionPassThrough() {
        }

        public override FSharpOption<WidgetAttribute> Invoke(FSharpOption<WidgetAttribute> x) {
            return x;
        }

        internal static readonly View.LayoutControlOptionPassThrough Instance = new View.LayoutControlOptionPassThrough();
    }

    /// <summary>
    /// Compiles a nested stack layout builder and places it under the item's Control key, so a
    /// StackLayout can itself be an item of another layout.
    /// </summary>
    [Serializable]
    internal sealed class StackLayoutItemControl : FSharpFunc<WidgetBuilder<Types.Msg, Fabulous.Eto.IStackLayout>, WidgetAttribute> {
        [DebuggerNonUserCode()]
        internal StackLayoutItemControl() {
        }

        public override WidgetAttribute Invoke(WidgetBuilder<Types.Msg, Fabulous.Eto.IStackLayout> param) {
            WidgetAttributeDefinitions.WidgetAttributeDefinition definition = Fabulous.Eto.StackLayoutItem.Control;
            // The nested builder is compiled on each call, just as in LabelItemControl.
            return new WidgetAttribute(definition.Key, param.Compile());
        }

        internal static readonly View.StackLayoutItemControl Instance = new View.StackLayoutItemControl();
    }

    /// <summary>
    /// Identity function on the attribute list for the orientation path.
    /// </summary>
    [Serializable]
    internal sealed class OrientationPassThrough : FSharpFunc<StackList.StackList<ScalarAttribute>, StackList.StackList<ScalarAttribute>> {
        [DebuggerNonUserCode()]
        internal OrientationPassThrough() {
        }

        public override StackList.StackList<ScalarAttribute> Invoke(StackList.StackList<ScalarAttribute> x) {
            return Operators.Identity<StackList.StackList<ScalarAttribute>>(x);
        }

        internal static readonly View.OrientationPassThrough Instance = new View.OrientationPassThrough();
    }

    /// <summary>
    /// Appends the StackLayout.Orientation attribute to a layout's own scalar list, not to an
    /// item's.
    /// </summary>
    [Serializable]
    internal sealed class SetOrientation : OptimizedClosures.FSharpFunc<Orientation, StackList.StackList<ScalarAttribute>, StackList.StackList<ScalarAttribute>> {
        [DebuggerNonUserCode()]
        internal SetOrientation() {
        }

        public override StackList.StackList<ScalarAttribute> Invoke(Orientation param, StackList.StackList<ScalarAttribute> stackList) {
            ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<Orientation> definition = Fabulous.Eto.StackLayout.Orientation;
            // Orientation is a non-nullable enum, so the boxed object is never null here.
            return StackList.StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, (object)param, 0UL));
        }

        internal static readonly View.SetOrientation Instance = new View.SetOrientation();
    }

    /// <summary>
    /// Identity function on the attribute list for the spacing path.
    /// </summary>
    [Serializable]
    internal sealed class SpacingPassThrough : FSharpFunc<StackList.StackList<ScalarAttribute>, StackList.StackList<ScalarAttribute>> {
        [DebuggerNonUserCode()]
        internal SpacingPassThrough() {
        }

        public override StackList.StackList<ScalarAttribute> Invoke(StackList.StackList<ScalarAttribute> x) {
            return Operators.Identity<StackList.StackList<ScalarAttribute>>(x);
        }

        internal static readonly View.SpacingPassThrough Instance = new View.SpacingPassThrough();
    }

    /// <summary>
    /// Setter for the layout's Spacing; like the bool setters, it stores the value in the numeric
    /// slot rather than boxing it.
    /// </summary>
    [Serializable]
    internal sealed class SetSpacing : OptimizedClosures.FSharpFunc<int, StackList.StackList<ScalarAttribute>, StackList.StackList<ScalarAttribute>> {
        [DebuggerNonUserCode()]
        internal SetSpacing() {
        }

        public override StackList.StackList<ScalarAttribute> Invoke(int param, StackList.StackList<ScalarAttribute> stackList) {
            ScalarAttributeDefinitions.SmallScalarAttributeDefinition<int> definition = Fabulous.Eto.StackLayout.Spacing;
            // The int is cast to ulong without a range check: 8 becomes 8UL, and under C#'s
            // default unchecked conversion -1 keeps its bit pattern and becomes ulong.MaxValue.
            return StackList.StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, null, (ulong)param));
        }

        internal static readonly View.SetSpacing Instance = new View.SetSpacing();
    }

    /// <summary>
    /// Identity function for the horizontal content alignment path.
    /// </summary>
    [Serializable]
    internal sealed class HorizontalContentPassThrough : FSharpFunc<StackList.StackList<ScalarAttribute>, StackList.StackList<ScalarAttribute>> {
        [DebuggerNonUserCode()]
        internal HorizontalContentPassThrough() {
        }

        public override StackList.StackList<ScalarAttribute> Invoke(StackList.StackList<ScalarAttribute> x) {
            return Operators.Identity<StackList.StackList<ScalarAttribute>>(x);
        }

        internal static readonly View.HorizontalContentPassThrough Instance = new View.HorizontalContentPassThrough();
    }

    /// <summary>
    /// Unlike the item setters, this takes a non-nullable HorizontalAlignment and writes
    /// StackLayout.HorizontalContentAlignment.
    /// </summary>
    [Serializable]
    internal sealed class SetHorizontalContentAlignment : OptimizedClosures.FSharpFunc<HorizontalAlignment, StackList.StackList<ScalarAttribute>, StackList.StackList<ScalarAttribute>> {
        [DebuggerNonUserCode()]
        internal SetHorizontalContentAlignment() {
        }

        public override StackList.StackList<ScalarAttribute> Invoke(HorizontalAlignment param, StackList.StackList<ScalarAttribute> stackList) {
            ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<HorizontalAlignment> definition = Fabulous.Eto.StackLayout.HorizontalContentAlignment;
            // The enum is boxed into the object slot with 0UL in the numeric slot; because it is
            // non-nullable, the boxed value is never null.
            return StackList.StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, (object)param, 0UL));
        }

        internal static readonly View.SetHorizontalContentAlignment Instance = new View.SetHorizontalContentAlignment();
    }

    /// <summary>
    /// Identity function for the vertical content alignment path.
    /// </summary>
    [Serializable]
    internal sealed class VerticalContentPassThrough : FSharpFunc<StackList.StackList<ScalarAttribute>, StackList.StackList<ScalarAttribute>> {
        [DebuggerNonUserCode()]
        internal VerticalContentPassThrough() {
        }

        public override StackList.StackList<ScalarAttribute> Invoke(StackList.StackList<ScalarAttribute> x) {
            return Operators.Identity<StackList.StackList<ScalarAttribute>>(x);
        }

        internal static readonly View.VerticalContentPassThrough Instance = new View.VerticalContentPassThrough();
    }

    /// <summary>
    /// Appends StackLayout.VerticalContentAlignment from a non-nullable VerticalAlignment.
    /// </summary>
    [Serializable]
    internal sealed class SetVerticalContentAlignment : OptimizedClosures.FSharpFunc<VerticalAlignment, StackList.StackList<ScalarAttribute>, StackList.StackList<ScalarAttribute>> {
        [DebuggerNonUserCode()]
        internal SetVerticalContentAlignment() {
        }

        public override StackList.StackList<ScalarAttribute> Invoke(VerticalAlignment param, StackList.StackList<ScalarAttribute> stackList) {
            ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<VerticalAlignment> definition = Fabulous.Eto.StackLayout.VerticalContentAlignment;
            // The enum is boxed into the object slot and the numeric slot stays 0.
            return StackList.StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, (object)param, 0UL));
        }

        internal static readonly View.SetVerticalContentAlignment Instance = new View.SetVerticalContentAlignment();
    }

    /// <summary>
    /// Identity function for the align-labels path.
    /// </summary>
    [Serializable]
    internal sealed class AlignLabelsPassThrough : FSharpFunc<StackList.StackList<ScalarAttribute>, StackList.StackList<ScalarAttribute>> {
        [DebuggerNonUserCode()]
        internal AlignLabelsPassThrough() {
        }

        public override StackList.StackList<ScalarAttribute> Invoke(StackList.StackList<ScalarAttribute> x) {
            return Operators.Identity<StackList.StackList<ScalarAttribute>>(x);
        }

        internal static readonly View.AlignLabelsPassThrough Instance = new View.AlignLabelsPassThrough();
    }

    /// <summary>
    /// Records the layout's AlignLabels flag as a small scalar in the numeric slot.
    /// </summary>
    [Serializable]
    internal sealed class SetAlignLabels : OptimizedClosures.FSharpFunc<bool, StackList.StackList<ScalarAttribute>, StackList.StackList<ScalarAttribute>> {
        [DebuggerNonUserCode()]
        internal SetAlignLabels() {
        }

        public override StackList.StackList<ScalarAttribute> Invoke(bool param, StackList.StackList<ScalarAttribute> stackList) {
            ScalarAttributeDefinitions.SmallScalarAttributeDefinition<bool> definition = Fabulous.Eto.StackLayout.AlignLabels;
            int key = definition.Key;
            long numericValue;
            // The bool is turned into a number here: true gives 1, false gives 0.
            if (param) {
                numericValue = 1L;
            }
            else {
                numericValue = 0L;
            }

            // For example, param = false gives ScalarAttribute(key, null, 0UL).
            return StackList.StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(key, null, (ulong)numericValue));
        }

        internal static readonly View.SetAlignLabels Instance = new View.SetAlignLabels();
    }

    /// <summary>
    /// Identity function for the inner orientation path.
    /// </summary>
    [Serializable]
    internal sealed class InnerOrientationPassThrough : FSharpFunc<StackList.StackList<ScalarAttribute>, StackList.StackList<ScalarAttribute>> {
        [DebuggerNonUserCode()]
        internal InnerOrientationPassThrough() {
        }

        public override StackList.StackList<ScalarAttribute> Invoke(StackList.StackList<ScalarAttribute> x) {
            return Operators.Identity<StackList.StackList<ScalarAttribute>>(x);
        }

        internal static readonly View.InnerOrientationPassThrough Instance = new View.InnerOrientationPassThrough();
    }

    /// <summary>
    /// Writes the same StackLayout.Orientation key as SetOrientation, so applying both to one list
    /// adds two entries under that key.
    /// </summary>
    [Serializable]
    internal sealed class SetInnerOrientation : OptimizedClosures.FSharpFunc<Orientation, StackList.StackList<ScalarAttribute>, StackList.StackList<ScalarAttribute>> {
        [DebuggerNonUserCode()]
        internal SetInnerOrientation() {
        }

        public override StackList.StackList<ScalarAttribute> Invoke(Orientation param, StackList.StackList<ScalarAttribute> stackList) {
            // The definition is the same StackLayout.Orientation used by SetOrientation, so its
            // Key matches that setter's.
            ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<Orientation> definition = Fabulous.Eto.StackLayout.Orientation;
            // The orientation is boxed as in SetOrientation, with 0UL in the numeric slot.
            return StackList.StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, (object)param, 0UL));
        }

        internal static readonly View.SetInnerOrientation Instance = new View.SetInnerOrientation();
    }
}
