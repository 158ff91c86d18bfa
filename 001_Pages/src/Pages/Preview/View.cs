/*
 * Builds one Eto menu item widget labelled "Open" whose click handler is made from msgMap, so
 * clicks are tied to the caller's message type a. It starts a collection builder for the menu item
 * with no required scalars and attaches an empty child collection. It then adds the text and click
 * scalars one at a time, rebuilding the widget builder for each. Finally it compiles the result
 * into a Content holding one widget.
 */
using System;
using Fabulous;
using Fabulous.Eto;
using Fabulous.StackAllocatedCollections;
using Microsoft.FSharp.Core;
using ScalarList = Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>;
using WidgetItems = System.ValueTuple<ushort, Fabulous.Widget[]>;

namespace Pages.Preview
{
    public static partial class View
    {
        internal static Content<a> OpenMenuItem<a>(FSharpFunc<Types.Msg, a> msgMap, Unit unitVar0)
        {
            ScalarList requiredScalars = ScalarList.empty();
            CollectionBuilder<a, IButtonMenuItem, IControl> collection =
                new CollectionBuilder<a, IButtonMenuItem, IControl>(ButtonMenuItem.WidgetKey, requiredScalars, ButtonMenuItem.Items);

            Content<a> content = new Content<a>(MutStackArray1.T<Widget>.Empty);
            MutStackArray1.T<Widget> mutStackArray1 = content.Widgets;
            FSharpValueOption<WidgetItems> children;
            // The switch turns the content's widgets into a (count, array) pair. Tag 1 wraps the
            // single widget in a one-element array, tag 2 passes its stored pair through, and any
            // other tag gives ValueNone.
            switch (mutStackArray1.Tag)
            {
                case 1:
                    children = FSharpValueOption<WidgetItems>.NewValueSome(new WidgetItems(1, new Widget[] { mutStackArray1.one }));
                    break;
                case 2:
                    children = FSharpValueOption<WidgetItems>.NewValueSome(mutStackArray1.Item);
                    break;
                default:
                    children = FSharpValueOption<WidgetItems>.ValueNone;
                    break;
            }
            // With ValueNone the pair is a count of 0 with a null array, which leaves the menu
            // item's Items collection empty.
            WidgetItems tuple = children.IsSome ? children.Item : new WidgetItems(0, null);

            WidgetCollectionAttribute[] widgetCollectionAttributeArray = new WidgetCollectionAttribute[1]
            {
                new WidgetCollectionAttribute(collection.Attr.Key, tuple)
            };
            WidgetBuilder<a, IButtonMenuItem> widget = new WidgetBuilder<a, IButtonMenuItem>(collection.WidgetKey,
                new ValueTuple<ScalarList, FSharpValueOption<WidgetAttribute[]>, FSharpValueOption<WidgetCollectionAttribute[]>>(
                    collection.Scalars,
                    FSharpValueOption<WidgetAttribute[]>.ValueNone,
                    FSharpValueOption<WidgetCollectionAttribute[]>.NewValueSome(widgetCollectionAttributeArray)));

            ScalarAttribute scalarAttribute1 = new ScalarAttribute(MenuItem.Text.Key, (object)"Open", 0UL);
            ValueTuple<ScalarList, FSharpValueOption<WidgetAttribute[]>, FSharpValueOption<WidgetCollectionAttribute[]>> attributes = widget.Attributes;
            // ScalarList.add takes the list by ref, so it is applied to a local copy. The builder
            // is then rebuilt with the grown list, while the widget and collection attributes
            // carry over unchanged.
            ScalarList Item1_3 = attributes.Item1;
            WidgetBuilder<a, IButtonMenuItem> widget1 = new WidgetBuilder<a, IButtonMenuItem>(widget.Key,
                new ValueTuple<ScalarList, FSharpValueOption<WidgetAttribute[]>, FSharpValueOption<WidgetCollectionAttribute[]>>(
                    ScalarList.add(ref Item1_3, scalarAttribute1), attributes.Item2, attributes.Item3));

            // The handler is an F# function taking the Eto menu item and the event args, and
            // msgMap is handed to it.
            FSharpFunc<global::Eto.Forms.MenuItem, FSharpFunc<EventArgs, object>> onClick = new OpenClicked<a>(msgMap);
            ScalarAttribute scalarAttribute2 = new ScalarAttribute(MenuItem.Click.Key, (object)onClick, 0UL);
            attributes = widget1.Attributes;
            ScalarList Item1_4 = attributes.Item1;
            WidgetBuilder<a, IButtonMenuItem> widget2 = new WidgetBuilder<a, IButtonMenuItem>(widget1.Key,
                new ValueTuple<ScalarList, FSharpValueOption<WidgetAttribute[]>, FSharpValueOption<WidgetCollectionAttribute[]>>(
                    ScalarList.add(ref Item1_4, scalarAttribute2), attributes.Item2, attributes.Item3));

            // The compiled menu item becomes the single entry of the returned Content.
            return new Content<a>(MutStackArray1.T<Widget>.NewOne(widget2.Compile()));
        }
    }
}
