/*
 * Builds the view content for an "Open" button: an Eto button with its text and click handler set,
 * placed inside a stack layout item and compiled into a single-widget content value. Scalar
 * attributes are gathered by threading one stack-allocated list through a chain of Set calls.
 * Widget-valued attributes go into an array that is filtered with Choose. The button builder is
 * made first because the item takes it as its control.
 */
namespace Pages.Preview
{
    using System;
    using Eto.Drawing;
    using Eto.Forms;
    using Fabulous;
    using Fabulous.StackAllocatedCollections;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;
    using Attrs = Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>;

    public static partial class View
    {
        internal static Content<msg> openButton<msg>(FSharpFunc<Types.Msg, msg> msgMap, Unit unitVar)
        {
            // Maps setter over the option and falls back to fallback when it is None, then invokes
            // the chosen function on attrs. A null option counts as None, so image below takes the
            // fallback path while text takes the setter path with "Open".
            Attrs Set<T>(FSharpFunc<Attrs, Attrs> fallback, FSharpFunc<T, FSharpFunc<Attrs, Attrs>> setter, FSharpOption<T> value, Attrs attrs) =>
                OptionModule.DefaultValue(fallback, OptionModule.Map(setter, value)).Invoke(attrs);

            FSharpOption<string> text = FSharpOption<string>.Some("Open");
            // Options left null here are treated as None: in Set they take the fallback, and in
            // the widget array they map to None.
            FSharpOption<Image> image = null;
            FSharpOption<ButtonImagePosition> imagePosition = null;
            FSharpOption<Size> minimumSize = null;
            FSharpOption<Size> size = null;
            FSharpOption<int> width = null;
            FSharpOption<int> height = null;
            // msgMap converts a Types.Msg into the caller's msg type and is passed to the click
            // handler; the handler is then wrapped in Some so Set takes the setter path for it.
            FSharpFunc<Button, FSharpFunc<EventArgs, msg>> onClick = new View.OpenClick<msg>(msgMap);
            FSharpOption<FSharpFunc<Button, FSharpFunc<EventArgs, msg>>> click = FSharpOption<FSharpFunc<Button, FSharpFunc<EventArgs, msg>>>.Some(onClick);
            FSharpOption<WidgetBuilder<msg, Fabulous.Eto.IFont>> font = null;
            FSharpOption<WidgetBuilder<msg, Fabulous.Eto.ICursor>> cursor = null;

            // Set returns the updated list, so each call's result must be reassigned before the
            // next call or that attribute is lost.
            Attrs buttonAttrs = Attrs.empty();
            buttonAttrs = Set(View.ButtonTextDefault.Instance, View.ButtonTextSetter.Instance, text, buttonAttrs);
            buttonAttrs = Set(View.ButtonImageDefault.Instance, View.ButtonImageSetter.Instance, image, buttonAttrs);
            buttonAttrs = Set(View.ButtonImagePositionDefault.Instance, View.ButtonImagePositionSetter.Instance, imagePosition, buttonAttrs);
            buttonAttrs = Set(View.ButtonMinimumSizeDefault.Instance, View.ButtonMinimumSizeSetter.Instance, minimumSize, buttonAttrs);
            buttonAttrs = Set(View.ButtonSizeDefault.Instance, View.ButtonSizeSetter.Instance, size, buttonAttrs);
            buttonAttrs = Set(View.ButtonWidthDefault.Instance, View.ButtonWidthSetter.Instance, width, buttonAttrs);
            buttonAttrs = Set(View.ButtonHeightDefault.Instance, View.ButtonHeightSetter.Instance, height, buttonAttrs);
            buttonAttrs = Set(View.ButtonClickDefault.Instance, View.ButtonClickSetter<msg>.Instance, click, buttonAttrs);

            // Map yields None for the null font and cursor options; Choose below runs each entry
            // through its chooser and keeps only the values for which the chooser returns Some.
            FSharpOption<WidgetAttribute>[] buttonWidgets =
            {
                OptionModule.Map(View.ButtonFont<msg>.Instance, font),
                OptionModule.Map(View.ButtonCursor<msg>.Instance, cursor)
            };

            // The builder pairs the button's widget key with its scalar attributes and the chosen
            // widget attributes, and sets no widget-collection attributes.
            var button = new WidgetBuilder<msg, Fabulous.Eto.IButton>(
                Fabulous.Eto.Button.WidgetKey,
                new ValueTuple<Attrs, FSharpValueOption<WidgetAttribute[]>, FSharpValueOption<WidgetCollectionAttribute[]>>(
                    buttonAttrs,
                    FSharpValueOption<WidgetAttribute[]>.NewValueSome(ArrayModule.Choose(View.ButtonWidgetsKept.Instance, buttonWidgets)),
                    FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));

            // Wrapping the finished button in Some lets ItemControl map it into the item's widget
            // attributes below.
            FSharpOption<WidgetBuilder<msg, Fabulous.Eto.IButton>> control = FSharpOption<WidgetBuilder<msg, Fabulous.Eto.IButton>>.Some(button);
            FSharpOption<HorizontalAlignment?> horizontalAlignment = null;
            FSharpOption<VerticalAlignment?> verticalAlignment = null;
            FSharpOption<bool> expand = null;

            // Horizontal alignment, vertical alignment and expand are all null, so each of these
            // three Set calls takes its fallback.
            Attrs itemAttrs = Attrs.empty();
            itemAttrs = Set(View.ItemHorizontalAlignmentDefault.Instance, View.ItemHorizontalAlignmentSetter.Instance, horizontalAlignment, itemAttrs);
            itemAttrs = Set(View.ItemVerticalAlignmentDefault.Instance, View.ItemVerticalAlignmentSetter.Instance, verticalAlignment, itemAttrs);
            itemAttrs = Set(View.ItemExpandDefault.Instance, View.ItemExpandSetter.Instance, expand, itemAttrs);

            FSharpOption<WidgetAttribute>[] itemWidgets =
            {
                OptionModule.Map(View.ItemControl<msg>.Instance, control)
            };

            var item = new WidgetBuilder<msg, Fabulous.Eto.IStackLayoutItem>(
                Fabulous.Eto.StackLayoutItem.WidgetKey,
                new ValueTuple<Attrs, FSharpValueOption<WidgetAttribute[]>, FSharpValueOption<WidgetCollectionAttribute[]>>(
                    itemAttrs,
                    FSharpValueOption<WidgetAttribute[]>.NewValueSome(ArrayModule.Choose(View.ItemWidgetsKept.Instance, itemWidgets)),
                    FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));

            // Compile turns the item builder into a Widget, and NewOne stores it as the only
            // element of the returned content.
            return new Content<msg>(MutStackArray1.T<Widget>.NewOne(item.Compile()));
        }
    }
}
