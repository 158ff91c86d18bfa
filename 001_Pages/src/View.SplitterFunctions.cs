/*
 * Provides curried F# function values that build the attribute set of a splitter view and of its
 * stack-layout items. Almost every property comes as a pair: an "Unchanged" identity function that
 * passes the attribute list through as it is, and an "Add" function that takes a value and then a
 * list and appends one ScalarAttribute to it. Each attribute is keyed by the Key of a definition
 * under Fabulous.Eto. The value is stored either as a boxed object or packed into the ulong slot.
 * The control pair works on an optional WidgetAttribute instead, and the event pairs store a
 * wrapped message-producing handler.
 */
using System;
using Eto.Forms;
using Fabulous;
using Microsoft.FSharp.Core;
using AttributeList = Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>;

public static partial class View
{
    /// <summary>
    /// Identity over the list, so a caller that has no AlignLabels value can still apply a function
    /// of the same shape as AddAlignLabels.
    /// </summary>
    internal static readonly FSharpFunc<AttributeList, AttributeList> AlignLabelsUnchanged =
        FuncConvert.FromFunc<AttributeList, AttributeList>(x => Operators.Identity(x));

    /// <summary>
    /// The bool goes into the ulong slot with a null object, so no boxing is needed for this flag.
    /// </summary>
    internal static readonly FSharpFunc<bool, FSharpFunc<AttributeList, AttributeList>> AddAlignLabels =
        FuncConvert.FromFunc<bool, AttributeList, AttributeList>((value, stackList) =>
        {
            var keyValue = Fabulous.Eto.StackLayout.AlignLabels;
            int key = keyValue.Key;
            // Maps true to 1 and false to 0; for example, true gives ScalarAttribute(key, null,
            // 1UL).
            long flag = value ? 1L : 0L;
            // AttributeList.add takes the list by ref and returns a list, and the lambda returns
            // that result to the caller.
            return AttributeList.add(ref stackList, new ScalarAttribute(key, null, (ulong)flag));
        });

    internal static readonly FSharpFunc<AttributeList, AttributeList> HorizontalAlignmentUnchanged =
        FuncConvert.FromFunc<AttributeList, AttributeList>(x => Operators.Identity(x));

    /// <summary>
    /// Nullable enum values are boxed into the object slot and the numeric slot is set to 0; a null
    /// value is stored as a null object.
    /// </summary>
    internal static readonly FSharpFunc<HorizontalAlignment?, FSharpFunc<AttributeList, AttributeList>> AddHorizontalAlignment =
        FuncConvert.FromFunc<HorizontalAlignment?, AttributeList, AttributeList>((value, stackList) =>
        {
            var keyValue = Fabulous.Eto.StackLayoutItem.HorizontalAlignment<object>();
            // HorizontalAlignment<object>() is a generic call, so the key is read from the
            // definition it returns.
            return AttributeList.add(ref stackList, new ScalarAttribute(keyValue.Key, value, 0UL));
        });

    internal static readonly FSharpFunc<AttributeList, AttributeList> VerticalAlignmentUnchanged =
        FuncConvert.FromFunc<AttributeList, AttributeList>(x => Operators.Identity(x));

    internal static readonly FSharpFunc<VerticalAlignment?, FSharpFunc<AttributeList, AttributeList>> AddVerticalAlignment =
        FuncConvert.FromFunc<VerticalAlignment?, AttributeList, AttributeList>((value, stackList) =>
        {
            var keyValue = Fabulous.Eto.StackLayoutItem.VerticalAlignment<object>();
            return AttributeList.add(ref stackList, new ScalarAttribute(keyValue.Key, value, 0UL));
        });

    internal static readonly FSharpFunc<AttributeList, AttributeList> ExpandUnchanged =
        FuncConvert.FromFunc<AttributeList, AttributeList>(x => Operators.Identity(x));

    /// <summary>
    /// Same encoding as AddAlignLabels, but under the StackLayoutItem.Expand key: true gives 1UL
    /// and false gives 0UL.
    /// </summary>
    internal static readonly FSharpFunc<bool, FSharpFunc<AttributeList, AttributeList>> AddExpand =
        FuncConvert.FromFunc<bool, AttributeList, AttributeList>((value, stackList) =>
        {
            var keyValue = Fabulous.Eto.StackLayoutItem.Expand;
            int key = keyValue.Key;
            long flag = value ? 1L : 0L;
            return AttributeList.add(ref stackList, new ScalarAttribute(key, null, (ulong)flag));
        });

    /// <summary>
    /// Identity over an optional WidgetAttribute, used where no child control is given; an empty
    /// option passes through unchanged.
    /// </summary>
    internal static readonly FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>> ControlUnchanged =
        FuncConvert.FromFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>>(x => x);

    /// <summary>
    /// Turns a stack-layout widget builder into a WidgetAttribute under the StackLayoutItem.Control
    /// key.
    /// </summary>
    internal static readonly FSharpFunc<WidgetBuilder<Types.Msg, Fabulous.Eto.IStackLayout>, WidgetAttribute> ControlToAttribute =
        FuncConvert.FromFunc<WidgetBuilder<Types.Msg, Fabulous.Eto.IStackLayout>, WidgetAttribute>(value =>
        {
            var keyValue = Fabulous.Eto.StackLayoutItem.Control;
            // Compile() is called on the builder when this function is invoked, not when the field
            // is initialised.
            return new WidgetAttribute(keyValue.Key, value.Compile());
        });

    internal static readonly FSharpFunc<AttributeList, AttributeList> OrientationUnchanged =
        FuncConvert.FromFunc<AttributeList, AttributeList>(x => Operators.Identity(x));

    /// <summary>
    /// The Orientation enum is boxed into the object slot, while the numeric slot stays 0.
    /// </summary>
    internal static readonly FSharpFunc<Orientation, FSharpFunc<AttributeList, AttributeList>> AddOrientation =
        FuncConvert.FromFunc<Orientation, AttributeList, AttributeList>((value, stackList) =>
        {
            var keyValue = Fabulous.Eto.Splitter.Orientation;
            return AttributeList.add(ref stackList, new ScalarAttribute(keyValue.Key, value, 0UL));
        });

    internal static readonly FSharpFunc<AttributeList, AttributeList> FixedPanelUnchanged =
        FuncConvert.FromFunc<AttributeList, AttributeList>(x => Operators.Identity(x));

    /// <summary>
    /// The SplitterFixedPanelAdd value is boxed into the object slot in the same way as the
    /// orientation.
    /// </summary>
    internal static readonly FSharpFunc<SplitterFixedPanelAdd, FSharpFunc<AttributeList, AttributeList>> AddFixedPanel =
        FuncConvert.FromFunc<SplitterFixedPanelAdd, AttributeList, AttributeList>((value, stackList) =>
        {
            var keyValue = Fabulous.Eto.Splitter.FixedPanel;
            return AttributeList.add(ref stackList, new ScalarAttribute(keyValue.Key, value, 0UL));
        });

    internal static readonly FSharpFunc<AttributeList, AttributeList> RelativePositionUnchanged =
        FuncConvert.FromFunc<AttributeList, AttributeList>(x => Operators.Identity(x));

    /// <summary>
    /// The double is stored losslessly in the ulong slot as its IEEE 754 bit pattern; 0.5, for
    /// example, becomes 0x3FE0000000000000.
    /// </summary>
    internal static readonly FSharpFunc<double, FSharpFunc<AttributeList, AttributeList>> AddRelativePosition =
        FuncConvert.FromFunc<double, AttributeList, AttributeList>((value, stackList) =>
        {
            var keyValue = Fabulous.Eto.Splitter.RelativePosition;
            // The object slot is null here, so anything reading this attribute back must turn the
            // bits into a double again rather than read a boxed value.
            return AttributeList.add(ref stackList, new ScalarAttribute(keyValue.Key, null,
                (ulong)BitConverter.DoubleToInt64Bits(value)));
        });

    internal static readonly FSharpFunc<AttributeList, AttributeList> SplitterWidthUnchanged =
        FuncConvert.FromFunc<AttributeList, AttributeList>(x => Operators.Identity(x));

    /// <summary>
    /// The int is cast to ulong and stored in the numeric slot with a null object. The same
    /// encoding is used for both panel minimum sizes below.
    /// </summary>
    internal static readonly FSharpFunc<int, FSharpFunc<AttributeList, AttributeList>> AddSplitterWidth =
        FuncConvert.FromFunc<int, AttributeList, AttributeList>((value, stackList) =>
        {
            var keyValue = Fabulous.Eto.Splitter.SplitterWidth;
            // The cast is a plain conversion, so any later reader must cast back to int to recover
            // the width.
            return AttributeList.add(ref stackList, new ScalarAttribute(keyValue.Key, null, (ulong)value));
        });

    internal static readonly FSharpFunc<AttributeList, AttributeList> Panel1MinimumSizeUnchanged =
        FuncConvert.FromFunc<AttributeList, AttributeList>(x => Operators.Identity(x));

    internal static readonly FSharpFunc<int, FSharpFunc<AttributeList, AttributeList>> AddPanel1MinimumSize =
        FuncConvert.FromFunc<int, AttributeList, AttributeList>((value, stackList) =>
        {
            var keyValue = Fabulous.Eto.Splitter.Panel1MinimumSize;
            return AttributeList.add(ref stackList, new ScalarAttribute(keyValue.Key, null, (ulong)value));
        });

    internal static readonly FSharpFunc<AttributeList, AttributeList> Panel2MinimumSizeUnchanged =
        FuncConvert.FromFunc<AttributeList, AttributeList>(x => Operators.Identity(x));

    internal static readonly FSharpFunc<int, FSharpFunc<AttributeList, AttributeList>> AddPanel2MinimumSize =
        FuncConvert.FromFunc<int, AttributeList, AttributeList>((value, stackList) =>
        {
            var keyValue = Fabulous.Eto.Splitter.Panel2MinimumSize;
            return AttributeList.add(ref stackList, new ScalarAttribute(keyValue.Key, null, (ulong)value));
        });

    internal static readonly FSharpFunc<AttributeList, AttributeList> PositionChangingUnchanged =
        FuncConvert.FromFunc<AttributeList, AttributeList>(x => Operators.Identity(x));

    /// <summary>
    /// Takes a curried function (splitter, event args) -&gt; Msg and stores a handler that returns
    /// object, so the attribute slot holds one uniform function type.
    /// </summary>
    internal static readonly FSharpFunc<FSharpFunc<Eto.Forms.Splitter, FSharpFunc<SplitterPositionChangingEventArgs, Types.Msg>>, FSharpFunc<AttributeList, AttributeList>> AddPositionChanging =
        FuncConvert.FromFunc<FSharpFunc<Eto.Forms.Splitter, FSharpFunc<SplitterPositionChangingEventArgs, Types.Msg>>, AttributeList, AttributeList>((dispatch, stackList) =>
        {
            var keyValue = Fabulous.Eto.Splitter.PositionChanging;
            // The wrapper calls dispatch with both arguments at once through InvokeFast and boxes
            // the resulting message; dispatch is captured in the closure, so each call to
            // AddPositionChanging stores its own handler.
            FSharpFunc<Eto.Forms.Splitter, FSharpFunc<SplitterPositionChangingEventArgs, object>> handler =
                FuncConvert.FromFunc<Eto.Forms.Splitter, SplitterPositionChangingEventArgs, object>((sender, args) =>
                    (object)FSharpFunc<Eto.Forms.Splitter, SplitterPositionChangingEventArgs>.InvokeFast<Types.Msg>(dispatch, sender, args));
            return AttributeList.add(ref stackList, new ScalarAttribute(keyValue.Key, handler, 0UL));
        });

    internal static readonly FSharpFunc<AttributeList, AttributeList> PositionChangeStartedUnchanged =
        FuncConvert.FromFunc<AttributeList, AttributeList>(x => Operators.Identity(x));

    /// <summary>
    /// Same wrapping as AddPositionChanging, but the handler receives plain EventArgs, for the
    /// event raised when a position change starts.
    /// </summary>
    internal static readonly FSharpFunc<FSharpFunc<Eto.Forms.Splitter, FSharpFunc<EventArgs, Types.Msg>>, FSharpFunc<AttributeList, AttributeList>> AddPositionChangeStarted =
        FuncConvert.FromFunc<FSharpFunc<Eto.Forms.Splitter, FSharpFunc<EventArgs, Types.Msg>>, AttributeList, AttributeList>((dispatch, stackList) =>
        {
            var keyValue = Fabulous.Eto.Splitter.PositionChangeStarted;
            FSharpFunc<Eto.Forms.Splitter, FSharpFunc<EventArgs, object>> handler =
                FuncConvert.FromFunc<Eto.Forms.Splitter, EventArgs, object>((sender, args) =>
                    (object)FSharpFunc<Eto.Forms.Splitter, EventArgs>.InvokeFast<Types.Msg>(dispatch, sender, args));
            // The handler goes into the object slot with 0 in the numeric slot, matching the other
            // object-valued attributes in this class.
            return AttributeList.add(ref stackList, new ScalarAttribute(keyValue.Key, handler, 0UL));
        });
}
