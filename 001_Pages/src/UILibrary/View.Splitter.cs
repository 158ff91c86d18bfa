/*
 * Builds Fabulous attributes for an Eto splitter from optional settings and handlers. Each Add
 * method takes an F# option and the current stack-allocated attribute list, and returns the list
 * to pass to the next call. An empty option leaves the list as it was, while a filled one appends
 * one attribute under the splitter definition's key. Sizes go in the attribute's numeric slot,
 * handlers go in its object slot, and panels are compiled into widget attributes.
 */
using System;

using Eto.Forms;
using Fabulous;
using Fabulous.Eto;
using Microsoft.FSharp.Core;

using EtoSplitter = Eto.Forms.Splitter;
using ScalarAttributes = Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>;

namespace UILibrary
{
    public static partial class View
    {
        internal static ScalarAttributes AddSplitterWidth(FSharpOption<int> splitterWidth, ScalarAttributes stackList)
        {
            // F# represents None as null, so a missing option adds nothing and the incoming list
            // comes back as is.
            if (splitterWidth == null)
                return stackList;

            var definition = Fabulous.Eto.Splitter.SplitterWidth;
            // The int goes in the ulong slot and the object slot is null. Under C#'s default
            // unchecked cast, a negative width such as -1 becomes 18446744073709551615 rather than
            // failing.
            return ScalarAttributes.add(ref stackList, new ScalarAttribute(definition.Key, null, (ulong)splitterWidth.Value));
        }

        internal static ScalarAttributes AddPanel1MinimumSize(FSharpOption<int> panel1MinimumSize, ScalarAttributes stackList)
        {
            if (panel1MinimumSize == null)
                return stackList;

            var definition = Fabulous.Eto.Splitter.Panel1MinimumSize;
            return ScalarAttributes.add(ref stackList, new ScalarAttribute(definition.Key, null, (ulong)panel1MinimumSize.Value));
        }

        internal static ScalarAttributes AddPanel2MinimumSize(FSharpOption<int> panel2MinimumSize, ScalarAttributes stackList)
        {
            if (panel2MinimumSize == null)
                return stackList;

            var definition = Fabulous.Eto.Splitter.Panel2MinimumSize;
            return ScalarAttributes.add(ref stackList, new ScalarAttribute(definition.Key, null, (ulong)panel2MinimumSize.Value));
        }

        /// <summary>
        /// Wraps a curried handler that takes the splitter and the changing args, so the stored
        /// function returns object instead of Msg.
        /// </summary>
        internal static ScalarAttributes AddPositionChanging(
            FSharpOption<FSharpFunc<EtoSplitter, FSharpFunc<SplitterPositionChangingEventArgs, Types.Msg>>> positionChanging,
            ScalarAttributes stackList)
        {
            if (positionChanging == null)
                return stackList;

            var definition = Fabulous.Eto.Splitter.PositionChanging;
            var handler = positionChanging.Value;
            // InvokeFast applies both arguments to the curried F# function at once, so each event
            // yields the Msg that handler produces.
            FSharpFunc<EtoSplitter, FSharpFunc<SplitterPositionChangingEventArgs, object>> boxedHandler =
                FuncConvert.FromFunc<EtoSplitter, SplitterPositionChangingEventArgs, object>(
                    (sender, e) => FSharpFunc<EtoSplitter, SplitterPositionChangingEventArgs>.InvokeFast(handler, sender, e));
            // Handler attributes carry their data in the object slot, so the numeric slot is 0.
            return ScalarAttributes.add(ref stackList, new ScalarAttribute(definition.Key, boxedHandler, 0UL));
        }

        /// <summary>
        /// Uses the same wrapping as AddPositionChanging, for events whose args are plain
        /// EventArgs.
        /// </summary>
        internal static ScalarAttributes AddPositionChangeStarted(
            FSharpOption<FSharpFunc<EtoSplitter, FSharpFunc<EventArgs, Types.Msg>>> positionChangeStarted,
            ScalarAttributes stackList)
        {
            if (positionChangeStarted == null)
                return stackList;

            var definition = Fabulous.Eto.Splitter.PositionChangeStarted;
            var handler = positionChangeStarted.Value;
            FSharpFunc<EtoSplitter, FSharpFunc<EventArgs, object>> boxedHandler =
                FuncConvert.FromFunc<EtoSplitter, EventArgs, object>(
                    (sender, e) => FSharpFunc<EtoSplitter, EventArgs>.InvokeFast(handler, sender, e));
            return ScalarAttributes.add(ref stackList, new ScalarAttribute(definition.Key, boxedHandler, 0UL));
        }

        internal static ScalarAttributes AddPositionChangeCompleted(
            FSharpOption<FSharpFunc<EtoSplitter, FSharpFunc<EventArgs, Types.Msg>>> positionChangeCompleted,
            ScalarAttributes stackList)
        {
            if (positionChangeCompleted == null)
                return stackList;

            var definition = Fabulous.Eto.Splitter.PositionChangeCompleted;
            var handler = positionChangeCompleted.Value;
            FSharpFunc<EtoSplitter, FSharpFunc<EventArgs, object>> boxedHandler =
                FuncConvert.FromFunc<EtoSplitter, EventArgs, object>(
                    (sender, e) => FSharpFunc<EtoSplitter, EventArgs>.InvokeFast(handler, sender, e));
            return ScalarAttributes.add(ref stackList, new ScalarAttribute(definition.Key, boxedHandler, 0UL));
        }

        /// <summary>
        /// Compiles the first panel's builder into a widget keyed by Panel1. This method takes no
        /// option, so it always yields an attribute.
        /// </summary>
        internal static WidgetAttribute Panel1Attribute(WidgetBuilder<Types.Msg, IStackLayout> panel1)
        {
            var definition = Fabulous.Eto.Splitter.Panel1;
            return new WidgetAttribute(definition.Key, panel1.Compile());
        }

        internal static WidgetAttribute Panel2Attribute(WidgetBuilder<Types.Msg, IScrollable> panel2)
        {
            var definition = Fabulous.Eto.Splitter.Panel2;
            return new WidgetAttribute(definition.Key, panel2.Compile());
        }
    }
}
