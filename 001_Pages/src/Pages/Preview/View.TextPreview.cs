/*
 * Turns raw bytes into a text preview: the bytes are decoded to a string, shown in a label, placed
 * in a borderless scrollable, and wrapped in a dynamic control that stretches horizontally.
 * Widgets are built innermost first, because each outer builder takes the compiled inner widget as
 * an attribute value.
 */
using System.Text;
using Eto.Forms;
using Fabulous;
using Fabulous.Eto;
using Fabulous.StackAllocatedCollections;
using Microsoft.FSharp.Core;
using Label = Fabulous.Eto.Label;
using Scrollable = Fabulous.Eto.Scrollable;
using DynamicItem = Fabulous.Eto.DynamicItem;
using DynamicControl = Fabulous.Eto.DynamicControl;
using ScalarList = Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>;

namespace Pages.Preview;

public static partial class View
{
    internal static Content<TMsg> TextPreview<TMsg>(byte[] bytes, Unit unitVar)
    {
        // Encoding.Default is used, so the decoded text depends on the runtime's default encoding.
        var bytesToStr = Encoding.Default.GetString(bytes);

        var labelScalars = ScalarList.empty();
        // ScalarList.add takes the list by ref and returns the updated list, so the result is
        // assigned back.
        labelScalars = ScalarList.add(ref labelScalars, new ScalarAttribute(Label.Text.Key, bytesToStr, 0ul));
        var label = new WidgetBuilder<TMsg, ILabel>(
            Label.WidgetKey,
            (labelScalars,
             FSharpValueOption<WidgetAttribute[]>.NewValueSome(new WidgetAttribute[0]),
             FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));

        var scrollableScalars = ScalarList.empty();
        scrollableScalars = ScalarList.add(ref scrollableScalars, new ScalarAttribute(Scrollable.Border.Key, BorderType.None, 0ul));
        var scrollable = new WidgetBuilder<TMsg, IScrollable>(
            Scrollable.WidgetKey,
            (scrollableScalars,
             FSharpValueOption<WidgetAttribute[]>.NewValueSome(new[] { Scrollable.Content.WithValue(label.Compile()) }),
             FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));

        var containerScalars = ScalarList.empty();
        // XScale true lets the preview take the available width in its dynamic layout.
        containerScalars = ScalarList.add(ref containerScalars, new ScalarAttribute(DynamicItem.XScale<object>().Key, (bool?)true, 0ul));
        var contentContainer = new WidgetBuilder<TMsg, IDynamicControl>(
            DynamicControl.WidgetKey,
            (containerScalars,
             FSharpValueOption<WidgetAttribute[]>.NewValueSome(new[] { DynamicControl.Control.WithValue(scrollable.Compile()) }),
             FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));

        // Only the outermost widget is returned, as single-element content.
        return new Content<TMsg>(MutStackArray1.T<Widget>.NewOne(contentContainer.Compile()));
    }
}
