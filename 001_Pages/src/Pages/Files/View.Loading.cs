/*
 * Builds the loading screen as a widget tree. An enabled 50×50 spinner is wrapped in a stack
 * layout item and placed in a vertical, horizontally centred stack layout, which is then wrapped
 * in an outer stack layout item. Builders are compiled from the inside out, so each inner widget
 * becomes a child attribute of the next. The outer item expands only when the model holds no
 * entries.
 */
using System;
using Eto.Drawing;
using Fabulous;
using Fabulous.Eto;
using Microsoft.FSharp.Core;
using Orientation = Eto.Forms.Orientation;
using HorizontalAlignment = Eto.Forms.HorizontalAlignment;
using ScalarList = Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>;
using WidgetArray = Fabulous.StackAllocatedCollections.MutStackArray1.T<Fabulous.Widget>;

namespace Pages.Files
{
    public static partial class View
    {
        /// <summary>
        /// Returns a Content holding a single widget, the outer layout item. The model is read only
        /// for the length of its entries.
        /// </summary>
        internal static Content<TMsg> LoadingView<TMsg>(Types.Model model, Unit unitVar)
        {
            var layoutScalars = ScalarList.empty();
            layoutScalars = ScalarList.add(ref layoutScalars, StackLayout.Orientation.WithValue(Orientation.Vertical));
            layoutScalars = ScalarList.add(ref layoutScalars, StackLayout.HorizontalContentAlignment.WithValue(HorizontalAlignment.Center));
            var layout = new CollectionBuilder<TMsg, IStackLayout, IControl>(
                StackLayout.WidgetKey,
                layoutScalars,
                StackLayout.Items);

            var spinnerScalars = ScalarList.empty();
            spinnerScalars = ScalarList.add(ref spinnerScalars, Spinner.Enabled.WithValue(true));
            // The fixed 50×50 size is passed as a value-with-event pair, and its event handler is
            // null, so no handler is attached.
            var sizeData = new ValueEventData<Size, EventArgs>(
                FSharpOption<Size>.Some(new Size(50, 50)),
                null);
            // The size travels in the boxed data field, so the numeric field is left at zero.
            var sizeAttribute = new ScalarAttribute(Control.SizeWithEvent.Key, sizeData, 0UL);
            spinnerScalars = ScalarList.add(ref spinnerScalars, sizeAttribute);
            var spinner = new WidgetBuilder<TMsg, ISpinner>(
                Spinner.WidgetKey,
                (spinnerScalars,
                 FSharpValueOption<WidgetAttribute[]>.NewValueSome(new WidgetAttribute[0]),
                 FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));

            var spinnerItem = new WidgetBuilder<TMsg, IStackLayoutItem>(
                StackLayoutItem.WidgetKey,
                (ScalarList.empty(),
                 FSharpValueOption<WidgetAttribute[]>.NewValueSome(new[] { StackLayoutItem.Control.WithValue(spinner.Compile()) }),
                 FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));

            // Content wraps the compiled item in a one-element stack array. The branches below
            // turn it into the (count, array) pair a collection attribute takes, which for the One
            // case built here is (1, [item]).
            var itemContent = new Content<TMsg>(WidgetArray.NewOne(spinnerItem.Compile()));
            var widgets = itemContent.Widgets;
            ValueTuple<ushort, Widget[]> items;
            if (widgets.IsOne)
            {
                items = ((ushort)1, new[] { widgets.one });
            }
            else if (widgets.IsMany)
            {
                items = widgets.Item;
            }
            else
            {
                items = ((ushort)0, null);
            }

            var layoutBuilder = new WidgetBuilder<TMsg, IStackLayout>(
                layout.WidgetKey,
                (layout.Scalars,
                 FSharpValueOption<WidgetAttribute[]>.ValueNone,
                 FSharpValueOption<WidgetCollectionAttribute[]>.NewValueSome(new[] { new WidgetCollectionAttribute(layout.Attr.Key, items) })));

            var itemScalars = ScalarList.empty();
            // Expand is a boolean packed into the numeric slot with no boxed data. It is 1 when
            // model.entries has length 0 and 0 otherwise.
            var expandAttribute = new ScalarAttribute(
                StackLayoutItem.Expand.Key,
                null,
                (ulong)((model.entries.Length == 0) ? 1 : 0));
            itemScalars = ScalarList.add(ref itemScalars, expandAttribute);
            // The compiled stack layout becomes this item's Control attribute.
            var layoutItem = new WidgetBuilder<TMsg, IStackLayoutItem>(
                StackLayoutItem.WidgetKey,
                (itemScalars,
                 FSharpValueOption<WidgetAttribute[]>.NewValueSome(new[] { StackLayoutItem.Control.WithValue(layoutBuilder.Compile()) }),
                 FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));

            return new Content<TMsg>(WidgetArray.NewOne(layoutItem.Compile()));
        }
    }
}
