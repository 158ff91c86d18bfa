/*
 * Builds a one-widget layout content holding a drop-down for choosing a share member's category
 * from a list of name/number pairs. The starting selection is the first pair that matches the
 * member's permissions. That index, the member and the list go to the selection-change handler,
 * and the list also goes to the load handler. The drop-down is wrapped in a stack layout item and
 * compiled.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Linq;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Quotations;
using Microsoft.FSharp.Reflection;
using Fabulous;
using Fabulous.StackAllocatedCollections;
using Fabulous.StackAllocatedCollections.StackList;
using Fabulous.Eto;
using Eto.Drawing;
using Eto.Forms;
using static Widgets.Share.Types;
using Shared;

namespace Widgets.Share
{
    public static partial class View
    {
        internal static Content<TMsg> CategoryDropDown<TMsg>(FSharpFunc<Msg, TMsg> msgMap, Shared.ShareMember shareMember, FSharpList<Tuple<string, long>> items, Unit unitVar)
        {
            // List.findIndex returns the zero-based position of the first match and raises
            // KeyNotFoundException when nothing matches, so the list must hold a pair matching the
            // member's permissions.
            var selectedIndex = ListModule.FindIndex<Tuple<string, long>>(new View.MatchesMemberPermissions(shareMember), items);

            var dropDownScalars = StackList<ScalarAttribute>.empty();
            var loadAttribute = new ScalarAttribute(Fabulous.Eto.Control.Load.Key, new View.ControlEventHandler<TMsg>(msgMap, items), 0ul);
            // StackList.add takes the list by reference and returns the extended list, so the
            // result is reassigned.
            dropDownScalars = StackList<ScalarAttribute>.add(ref dropDownScalars, loadAttribute);

            FSharpFunc<int, FSharpFunc<EventArgs, TMsg>> selectionChanged = new View.SelectedIndexChangedHandler<TMsg>(msgMap, shareMember, items, selectedIndex);
            // The initial value is the matched index; ApplyIndexChanged turns the
            // message-returning handler into the object-returning form ValueEventData expects.
            var selectedIndexData = new ValueEventData<int, EventArgs>(
                FSharpOption<int>.Some(selectedIndex),
                FSharpOption<FSharpFunc<int, FSharpFunc<EventArgs, object>>>.Some(View.ApplyIndexChanged<TMsg>.Instance.Invoke(selectionChanged)));
            var selectedIndexAttribute = new ScalarAttribute(Fabulous.Eto.ListControl.SelectedIndexWithEvent.Key, selectedIndexData, 0ul);
            dropDownScalars = StackList<ScalarAttribute>.add(ref dropDownScalars, selectedIndexAttribute);

            // The drop-down has an empty widget-attribute array and no collection attributes, so
            // only the two scalars configure it.
            var dropDown = new WidgetBuilder<TMsg, IDropDown>(
                Fabulous.Eto.DropDown.WidgetKey,
                new ValueTuple<StackList<ScalarAttribute>, FSharpValueOption<WidgetAttribute[]>, FSharpValueOption<WidgetCollectionAttribute[]>>(
                    dropDownScalars,
                    FSharpValueOption<WidgetAttribute[]>.NewValueSome(new WidgetAttribute[0]),
                    FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));

            var stackLayoutItem = new WidgetBuilder<TMsg, IStackLayoutItem>(
                Fabulous.Eto.StackLayoutItem.WidgetKey,
                new ValueTuple<StackList<ScalarAttribute>, FSharpValueOption<WidgetAttribute[]>, FSharpValueOption<WidgetCollectionAttribute[]>>(
                    StackList<ScalarAttribute>.empty(),
                    FSharpValueOption<WidgetAttribute[]>.NewValueSome(new WidgetAttribute[] { View.ControlAttribute<TMsg>.Instance.Invoke(dropDown) }),
                    FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));

            // The compiled layout item is the sole element of the returned content.
            return new Content<TMsg>(MutStackArray1.T<Fabulous.Widget>.NewOne(stackLayoutItem.Compile()));
        }
    }
}
