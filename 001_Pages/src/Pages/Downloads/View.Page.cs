/*
 * Builds the downloads page as a vertical stack layout whose children are one widget per row of
 * the model, combined in row order. The nested classes are F# function objects that the row
 * builder can pass around. Defaults leave a scalar list untouched, and setters append one scalar
 * attribute for a value. An identity selector passes widget attributes through, and child
 * attributes compile a builder under a fixed key. Each concrete helper exposes one shared
 * Instance, so rows reuse the same function objects instead of allocating closures per render, and
 * RowActionClick pairs a row with the caller's message map.
 */
using System;
using Fabulous;
using Fabulous.Eto;
using Microsoft.FSharp.Core;
using static Pages.Downloads.Types;
using ScalarList = Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>;
using ScalarListUpdate = Microsoft.FSharp.Core.FSharpFunc<Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>, Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>>;
using Helpers = Fabulous.Eto.LayoutHelpers;
using Forms = Eto.Forms;
using Drawing = Eto.Drawing;

namespace Pages.Downloads
{
    public static partial class View
    {
        /// <summary>
        /// The page: one row per download, top to bottom, in the download manager's order.
        /// </summary>
        public static WidgetBuilder<TMsg, IStackLayout> view<TMsg>(Model model, FSharpFunc<Msg, TMsg> msgMap)
        {
            // Starts from an empty content collection, so a model with no rows still yields a
            // valid layout with no children.
            var rows = new Content<TMsg>(Fabulous.StackAllocatedCollections.MutStackArray1.T<Widget>.Empty);
            // Each row's widget is appended after the earlier ones, so the stack follows
            // model.Rows order; three rows give combine(combine(combine(empty, r1), r2), r3).
            foreach (var row in model.Rows)
                rows = combine(rows, downloadRow(msgMap, row));
            // Only horizontal stretch and vertical orientation are set; the three null arguments
            // are unset F# options, since an F# None is null at run time, and the collected rows
            // are handed to run together with the layout builder.
            return run(Helpers.stackLayout<TMsg>(null, FSharpOption<Forms.HorizontalAlignment>.Some(Forms.HorizontalAlignment.Stretch), null, FSharpOption<Forms.Orientation>.Some(Forms.Orientation.Vertical), null), rows);
        }

        /// <summary>A click on the row sends no message; the row's button carries its actions.</summary>
        internal sealed class RowMouseDown<a> : OptimizedClosures.FSharpFunc<Forms.Control, Forms.MouseEventArgs, object>
        {
            /// <summary>
            /// Takes the same arguments as RowActionClick but keeps neither, so its result cannot
            /// depend on the row.
            /// </summary>
            internal RowMouseDown(FSharpFunc<Msg, a> msgMap, RowData data) { }

            /// <summary>
            /// Returns null for every mouse-down, whatever the control or event arguments.
            /// </summary>
            public override object Invoke(Forms.Control control, Forms.MouseEventArgs args) => null;
        }

        /// <summary>The row's button: the row's action message, mapped into the caller's message.</summary>
        internal sealed class RowActionClick<TMsg> : OptimizedClosures.FSharpFunc<Forms.Button, EventArgs, object>
        {
            /// <summary>
            /// Lifts the page's Msg into the caller's message type; the page itself only knows Msg.
            /// </summary>
            internal readonly FSharpFunc<Msg, TMsg> msgMap;
            /// <summary>
            /// Captured when the view is built, so a click sends the row as it was at that render,
            /// including the download state that update switches on.
            /// </summary>
            internal readonly RowData data;

            internal RowActionClick(FSharpFunc<Msg, TMsg> msgMap, RowData data)
            {
                this.msgMap = msgMap;
                this.data = data;
            }

            /// <summary>
            /// Wraps the captured row in RowAction and maps it; State.update then picks the
            /// download manager message from that row's state and reads all rows again.
            /// </summary>
            public override object Invoke(Forms.Button button, EventArgs args) => msgMap.Invoke(Msg.NewRowAction(data));
        }

        /// <summary>The default for an unset option: the scalar list as it is.</summary>
        internal abstract class KeepScalars : ScalarListUpdate
        {
            /// <summary>
            /// Identity, so an unset option leaves exactly the scalars gathered so far.
            /// </summary>
            public override ScalarList Invoke(ScalarList scalars) => scalars;
        }

        /// <summary>A set option: its value as one more scalar.</summary>
        internal abstract class AddScalar<T> : FSharpFunc<T, ScalarListUpdate>
        {
            /// <summary>
            /// Each concrete setter supplies only the Fabulous.Eto attribute holding the value.
            /// </summary>
            protected abstract ScalarAttribute attribute(T value);

            /// <summary>
            /// The value is bound first and a list-updating function is returned; the attribute is
            /// built only when that function runs, and StackList.add receives the lambda's own
            /// parameter by ref and returns the extended list.
            /// </summary>
            public override ScalarListUpdate Invoke(T value) =>
                FuncConvert.FromFunc<ScalarList, ScalarList>(scalars => ScalarList.add(ref scalars, attribute(value)));
        }

        /// <summary>Choose's selector for options that already hold a widget attribute.</summary>
        internal abstract class KeepWidgetAttribute : FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>>
        {
            /// <summary>
            /// Returns its argument unchanged, so a set attribute stays Some and an unset one stays
            /// None.
            /// </summary>
            public override FSharpOption<WidgetAttribute> Invoke(FSharpOption<WidgetAttribute> attribute) => attribute;
        }

        /// <summary>A child builder compiled under one widget attribute key.</summary>
        internal abstract class ChildAttribute<TMsg, TMarker> : FSharpFunc<WidgetBuilder<TMsg, TMarker>, WidgetAttribute>
        {
            /// <summary>
            /// Identifies which widget attribute definition the compiled child is stored under.
            /// </summary>
            protected abstract int key { get; }

            /// <summary>
            /// Compiles the builder immediately, so the child widget is fixed when the attribute is
            /// created rather than when the parent is built.
            /// </summary>
            public override WidgetAttribute Invoke(WidgetBuilder<TMsg, TMarker> builder) => new WidgetAttribute(key, builder.Compile());
        }

        /// <summary>
        /// One default per button or stack-item option; all behave identically and differ only in
        /// type, each with a single shared instance.
        /// </summary>
        internal sealed class ButtonTextDefault : KeepScalars { internal static readonly ButtonTextDefault Instance = new ButtonTextDefault(); }
        internal sealed class ButtonImageDefault : KeepScalars { internal static readonly ButtonImageDefault Instance = new ButtonImageDefault(); }
        internal sealed class ButtonImagePositionDefault : KeepScalars { internal static readonly ButtonImagePositionDefault Instance = new ButtonImagePositionDefault(); }
        internal sealed class ButtonSizeDefault : KeepScalars { internal static readonly ButtonSizeDefault Instance = new ButtonSizeDefault(); }
        internal sealed class ButtonMinimumSizeDefault : KeepScalars { internal static readonly ButtonMinimumSizeDefault Instance = new ButtonMinimumSizeDefault(); }
        internal sealed class ButtonWidthDefault : KeepScalars { internal static readonly ButtonWidthDefault Instance = new ButtonWidthDefault(); }
        internal sealed class ButtonHeightDefault : KeepScalars { internal static readonly ButtonHeightDefault Instance = new ButtonHeightDefault(); }
        internal sealed class ButtonClickDefault : KeepScalars { internal static readonly ButtonClickDefault Instance = new ButtonClickDefault(); }
        internal sealed class ItemHorizontalAlignmentDefault : KeepScalars { internal static readonly ItemHorizontalAlignmentDefault Instance = new ItemHorizontalAlignmentDefault(); }
        internal sealed class ItemVerticalAlignmentDefault : KeepScalars { internal static readonly ItemVerticalAlignmentDefault Instance = new ItemVerticalAlignmentDefault(); }
        internal sealed class ItemExpandDefault : KeepScalars { internal static readonly ItemExpandDefault Instance = new ItemExpandDefault(); }

        /// <summary>
        /// Setters share AddScalar's deferred logic; each class names only the attribute it writes.
        /// </summary>
        internal sealed class ButtonTextSetter : AddScalar<string>
        {
            internal static readonly ButtonTextSetter Instance = new ButtonTextSetter();
            protected override ScalarAttribute attribute(string value) => Fabulous.Eto.Button.Text.WithValue(value);
        }

        internal sealed class ButtonImageSetter : AddScalar<Drawing.Image>
        {
            internal static readonly ButtonImageSetter Instance = new ButtonImageSetter();
            protected override ScalarAttribute attribute(Drawing.Image value) => Fabulous.Eto.Button.Image.WithValue(value);
        }

        internal sealed class ButtonImagePositionSetter : AddScalar<Forms.ButtonImagePosition>
        {
            internal static readonly ButtonImagePositionSetter Instance = new ButtonImagePositionSetter();
            protected override ScalarAttribute attribute(Forms.ButtonImagePosition value) => Fabulous.Eto.Button.ImagePosition.WithValue(value);
        }

        internal sealed class ButtonSizeSetter : AddScalar<Drawing.Size>
        {
            internal static readonly ButtonSizeSetter Instance = new ButtonSizeSetter();
            protected override ScalarAttribute attribute(Drawing.Size value) => Fabulous.Eto.Button.Size.WithValue(value);
        }

        internal sealed class ButtonMinimumSizeSetter : AddScalar<Drawing.Size>
        {
            internal static readonly ButtonMinimumSizeSetter Instance = new ButtonMinimumSizeSetter();
            protected override ScalarAttribute attribute(Drawing.Size value) => Fabulous.Eto.Button.MinimumSize.WithValue(value);
        }

        internal sealed class ButtonWidthSetter : AddScalar<int>
        {
            internal static readonly ButtonWidthSetter Instance = new ButtonWidthSetter();
            protected override ScalarAttribute attribute(int value) => Fabulous.Eto.Button.Width.WithValue(value);
        }

        internal sealed class ButtonHeightSetter : AddScalar<int>
        {
            internal static readonly ButtonHeightSetter Instance = new ButtonHeightSetter();
            protected override ScalarAttribute attribute(int value) => Fabulous.Eto.Button.Height.WithValue(value);
        }

        internal sealed class ButtonClickSetter<TMsg> : AddScalar<FSharpFunc<Forms.Button, FSharpFunc<EventArgs, TMsg>>>
        {
            internal static readonly ButtonClickSetter<TMsg> Instance = new ButtonClickSetter<TMsg>();
            /// <summary>
            /// The handler arrives curried, button then event args; it is wrapped into the
            /// two-argument, object-returning form the Click attribute stores, applying the button
            /// first and then the args to get the message.
            /// </summary>
            protected override ScalarAttribute attribute(FSharpFunc<Forms.Button, FSharpFunc<EventArgs, TMsg>> value) =>
                Fabulous.Eto.Button.Click.WithValue(FuncConvert.FromFunc<Forms.Button, EventArgs, object>((button, args) => value.Invoke(button).Invoke(args)));
        }

        internal sealed class ItemHorizontalAlignmentSetter : AddScalar<Forms.HorizontalAlignment?>
        {
            internal static readonly ItemHorizontalAlignmentSetter Instance = new ItemHorizontalAlignmentSetter();
            /// <summary>
            /// The nullable alignment goes to WithValue as is, null included, under the stack item
            /// attribute instantiated for object.
            /// </summary>
            protected override ScalarAttribute attribute(Forms.HorizontalAlignment? value) => Fabulous.Eto.StackLayoutItem.HorizontalAlignment<object>().WithValue(value);
        }

        internal sealed class ItemVerticalAlignmentSetter : AddScalar<Forms.VerticalAlignment?>
        {
            internal static readonly ItemVerticalAlignmentSetter Instance = new ItemVerticalAlignmentSetter();
            /// <summary>
            /// Same as the horizontal case: a null alignment is stored as the value instead of
            /// being skipped.
            /// </summary>
            protected override ScalarAttribute attribute(Forms.VerticalAlignment? value) => Fabulous.Eto.StackLayoutItem.VerticalAlignment<object>().WithValue(value);
        }

        internal sealed class ItemExpandSetter : AddScalar<bool>
        {
            internal static readonly ItemExpandSetter Instance = new ItemExpandSetter();
            /// <summary>
            /// Stored as a plain bool, so an item that uses this setter always carries an explicit
            /// expand flag.
            /// </summary>
            protected override ScalarAttribute attribute(bool value) => Fabulous.Eto.StackLayoutItem.Expand.WithValue(value);
        }

        /// <summary>
        /// Two selectors with identical behavior, one for the button's options and one for the
        /// stack item's.
        /// </summary>
        internal sealed class ButtonWidgetsKept : KeepWidgetAttribute { internal static readonly ButtonWidgetsKept Instance = new ButtonWidgetsKept(); }
        internal sealed class ItemWidgetsKept : KeepWidgetAttribute { internal static readonly ItemWidgetsKept Instance = new ItemWidgetsKept(); }

        internal sealed class ButtonFont<TMsg> : ChildAttribute<TMsg, IFont>
        {
            internal static readonly ButtonFont<TMsg> Instance = new ButtonFont<TMsg>();
            /// <summary>
            /// The font builder is compiled under the common control Font key, so it applies to the
            /// button like any control's font.
            /// </summary>
            protected override int key => CommonControl.Font.Key;
        }

        internal sealed class ButtonCursor<TMsg> : ChildAttribute<TMsg, ICursor>
        {
            internal static readonly ButtonCursor<TMsg> Instance = new ButtonCursor<TMsg>();
            /// <summary>
            /// The cursor is compiled under the base control's Cursor key.
            /// </summary>
            protected override int key => Fabulous.Eto.Control.Cursor.Key;
        }

        internal sealed class ItemControl<TMsg> : ChildAttribute<TMsg, IButton>
        {
            internal static readonly ItemControl<TMsg> Instance = new ItemControl<TMsg>();
            /// <summary>
            /// Stores the compiled button under the stack item's Control key, which places the
            /// button inside that layout item.
            /// </summary>
            protected override int key => Fabulous.Eto.StackLayoutItem.Control.Key;
        }
    }
}
