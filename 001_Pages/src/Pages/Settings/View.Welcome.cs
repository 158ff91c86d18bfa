/*
 * Builds the welcome section of the settings page as Fabulous.Eto content: a header label above a
 * description label. TextLabel makes a label builder carrying its text, LabelItem wraps that label
 * in a stack layout item, and WelcomeContent compiles both items and merges them into one Content.
 */
using System;
using Fabulous;
using Fabulous.Eto;
using Fabulous.StackAllocatedCollections;
using Fabulous.StackAllocatedCollections.StackList;
using Microsoft.FSharp.Core;

namespace Pages.Settings;

#nullable disable annotations
public static partial class View
{
    internal static Content<TMsg> WelcomeContent<TMsg>(Unit unitVar)
    {
        Content<TMsg> welcome = new Content<TMsg>(MutStackArray1.T<Widget>.NewOne(LabelItem(TextLabel<TMsg>(Types.WELCOME_HEADER)).Compile()));
        Content<TMsg> intro = new Content<TMsg>(MutStackArray1.T<Widget>.NewOne(LabelItem(TextLabel<TMsg>(Types.WELCOME_DESCRIPTION)).Compile()));
        // combineMut takes its first array by ref, so the header's widgets go into a local first;
        // passing the header first keeps it above the description.
        MutStackArray1.T<Widget> widgets = welcome.Widgets;
        return new Content<TMsg>(MutStackArray1.combineMut<Widget>(ref widgets, intro.Widgets));
    }

    private static WidgetBuilder<TMsg, ILabel> TextLabel<TMsg>(string text)
    {
        // The builder starts with no scalars, an empty widget-attribute array and no collection
        // attributes, so the text scalar added below is its only attribute.
        WidgetBuilder<TMsg, ILabel> label = new WidgetBuilder<TMsg, ILabel>(
            Label.WidgetKey,
            new ValueTuple<StackList<ScalarAttribute>, FSharpValueOption<WidgetAttribute[]>, FSharpValueOption<WidgetCollectionAttribute[]>>(
                StackList<ScalarAttribute>.empty(),
                FSharpValueOption<WidgetAttribute[]>.NewValueSome(new WidgetAttribute[0]),
                FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));
        return label.AddScalar(Label.Text.WithValue(text));
    }

    private static WidgetBuilder<TMsg, IStackLayoutItem> LabelItem<TMsg>(WidgetBuilder<TMsg, ILabel> label)
    {
        // The label is compiled here and stored as the item's Control widget attribute.
        return new WidgetBuilder<TMsg, IStackLayoutItem>(
            StackLayoutItem.WidgetKey,
            new ValueTuple<StackList<ScalarAttribute>, FSharpValueOption<WidgetAttribute[]>, FSharpValueOption<WidgetCollectionAttribute[]>>(
                StackList<ScalarAttribute>.empty(),
                FSharpValueOption<WidgetAttribute[]>.NewValueSome(new WidgetAttribute[] { StackLayoutItem.Control.WithValue(label.Compile()) }),
                FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));
    }
}
