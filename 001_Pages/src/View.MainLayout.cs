/*
 * Builds the app's main window layout from Fabulous builders. A left sidebar holds a header (logo
 * and two labels), device entries when a login token exists, a Downloads entry, an expanding
 * spacer and a Settings entry. The caller's scrollable content sits in the right pane of a
 * splitter. Child builders are compiled to widgets and gathered, in order, into Content before
 * being attached to their parent stack layout or splitter.
 */
using System;
using Fabulous;
using Fabulous.Eto;
using Fabulous.StackAllocatedCollections;
using Microsoft.FSharp.Core;
using Urls;
using static Urls.Global;
using ScalarList = Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>;
using Orientation = Eto.Forms.Orientation;
using VerticalAlignment = Eto.Forms.VerticalAlignment;
using SplitterFixedPanel = Eto.Forms.SplitterFixedPanel;
using Bitmap = Eto.Drawing.Bitmap;
using Color = Eto.Drawing.Color;
using Padding = Eto.Drawing.Padding;

public static partial class View
{
    /// <summary>
    /// Starts a builder with only the widget key and no scalar, widget or collection attributes.
    /// Callers chain AddScalar and AddWidget calls onto it to fill in properties.
    /// </summary>
    static WidgetBuilder<Types.Msg, T> emptyWidget<T>(int widgetKey) =>
        new WidgetBuilder<Types.Msg, T>(
            widgetKey,
            new ValueTuple<ScalarList, FSharpValueOption<WidgetAttribute[]>, FSharpValueOption<WidgetCollectionAttribute[]>>(
                ScalarList.empty(),
                FSharpValueOption<WidgetAttribute[]>.ValueNone,
                FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));

    static ScalarList scalars(params ScalarAttribute[] attributes)
    {
        var list = ScalarList.empty();
        // Attributes are appended in argument order. With no arguments, the empty list is
        // returned.
        foreach (var attribute in attributes)
            list = ScalarList.add(ref list, attribute);
        return list;
    }

    /// <summary>
    /// Pairs the scalars with StackLayout.Items, so a later Run call places its Content into that
    /// collection as the layout's children.
    /// </summary>
    static CollectionBuilder<Types.Msg, IStackLayout, IControl> stackLayout(params ScalarAttribute[] attributes) =>
        new CollectionBuilder<Types.Msg, IStackLayout, IControl>(StackLayout.WidgetKey, scalars(attributes), StackLayout.Items);

    /// <summary>
    /// Compiles the given control and sets it as the item's Control. Item-level scalars such as
    /// Expand can then be chained onto the result.
    /// </summary>
    static WidgetBuilder<Types.Msg, IStackLayoutItem> stackLayoutItem<T>(WidgetBuilder<Types.Msg, T> control) =>
        emptyWidget<IStackLayoutItem>(StackLayoutItem.WidgetKey)
            .AddWidget(StackLayoutItem.Control.WithValue(control.Compile()));

    /// <summary>
    /// onLoad is stored as the label's Load attribute, so each label can carry its own load handler
    /// built from the model.
    /// </summary>
    static WidgetBuilder<Types.Msg, ILabel> label(
        string text,
        FSharpFunc<Eto.Forms.Control, FSharpFunc<EventArgs, object>> onLoad) =>
        emptyWidget<ILabel>(Label.WidgetKey)
            .AddScalar(TextControl.Text.WithValue(text))
            .AddScalar(Fabulous.Eto.Control.Load.WithValue(onLoad));

    /// <summary>
    /// Wraps one compiled widget as one-element Content so it can be passed to concat.
    /// </summary>
    static Content<Types.Msg> single<T>(WidgetBuilder<Types.Msg, T> widget) =>
        new Content<Types.Msg>(MutStackArray1.T<Widget>.NewOne(widget.Compile()));

    static Content<Types.Msg> concat(params Content<Types.Msg>[] parts)
    {
        var widgets = MutStackArray1.T<Widget>.Empty;
        // Parts are combined left to right, so children keep their argument order. concat() with
        // no parts yields empty Content.
        foreach (var part in parts)
            widgets = MutStackArray1.combineMut(ref widgets, part.Widgets);
        return new Content<Types.Msg>(widgets);
    }

    /// <summary>
    /// The model supplies CurrentUrl for highlighting the active sidebar entry and is passed to the
    /// label load handlers. The content builder becomes the splitter's right pane.
    /// </summary>
    internal static WidgetBuilder<Types.Msg, IControl> mainLayout(
        Types.Model model,
        WidgetBuilder<Types.Msg, IScrollable> content,
        Unit unitVar)
    {
        // Logo
        var logo = emptyWidget<IImageView>(ImageView.WidgetKey)
            .AddScalar(ImageView.Image.WithValue(
                Bitmap.FromResource("UILibrary.Eto.Resources.Images.AlbeVexLogo500.png", (System.Reflection.Assembly)null)))
            .AddScalar(Fabulous.Eto.Control.Width.WithValue(50))
            .AddScalar(Fabulous.Eto.Control.Height.WithValue(50));

        // Eto's Padding(20, 0) sets 20 on the left and right and nothing on the top and bottom.
        var header = stackLayout(
                StackLayout.Orientation.WithValue(Orientation.Horizontal),
                StackLayout.Spacing.WithValue(0),
                StackLayout.VerticalContentAlignment.WithValue(VerticalAlignment.Top))
            .Run(concat(
                single(stackLayoutItem(logo)),
                single(stackLayoutItem(label("Nova", new TitleLoadHandler(model)))),
                single(stackLayoutItem(
                    label("Forge", new SubtitleLoadHandler(model))
                        .AddScalar(TextControl.TextColor.WithValue(Color.Parse("#2937f0")))))))
            .AddScalar(Fabulous.Eto.Panel.Padding.WithValue(new Padding(20, 0)));

        // When there is no login token, empty Content keeps this slot in the sidebar sequence
        // without adding any children.
        var signedInItems = Helper.coreClient.Model.LoginToken != null
            ? deviceEntries(model, null)
            : new Content<Types.Msg>(MutStackArray1.T<Widget>.Empty);

        // The last argument is true only when CurrentUrl equals Url.Downloads under F# generic
        // equality.
        var downloadsButton = sidebarEntry(Shared.Icon.Download, "Downloads",
            Url.Downloads, model.CurrentUrl.Equals(Url.Downloads, LanguagePrimitives.GenericEqualityComparer));

        // Expand lets this empty item take the leftover height, which pushes the Settings entry to
        // the bottom of the sidebar.
        var spacer = stackLayoutItem(
                stackLayout(StackLayout.Orientation.WithValue(Orientation.Vertical))
                    .Run(concat()))
            .AddScalar(StackLayoutItem.Expand.WithValue(true));

        var settingsButton = sidebarEntry(Shared.Icon.Settings, "Settings",
            Url.Settings, model.CurrentUrl.Equals(Url.Settings, LanguagePrimitives.GenericEqualityComparer));

        var sidebar = stackLayout(
                StackLayout.Orientation.WithValue(Orientation.Vertical),
                StackLayout.Spacing.WithValue(10))
            .Run(concat(
                single(stackLayoutItem(header)),
                signedInItems,
                single(downloadsButton),
                single(spacer),
                single(settingsButton)))
            .AddScalar(Fabulous.Eto.Panel.Padding.WithValue(new Padding(0, 20)));

        // Fixing Panel1 keeps the sidebar's width when the window resizes, so Panel2 absorbs the
        // change. The sidebar never goes below 250.
        var splitter = emptyWidget<ISplitter>(Splitter.WidgetKey)
            .AddScalar(Splitter.FixedPanel.WithValue(SplitterFixedPanel.Panel1))
            .AddScalar(Splitter.Panel1MinimumSize.WithValue(250))
            .AddScalar(Splitter.PositionWithEvent.WithValue(new ValueEventData<int, EventArgs>(null, null)))
            .AddWidget(Splitter.Panel1.WithValue(sidebar.Compile()))
            .AddWidget(Splitter.Panel2.WithValue(content.Compile()));

        // Rewraps the splitter's key and attributes under the IControl type that callers expect.
        return new WidgetBuilder<Types.Msg, IControl>(splitter.Key, splitter.Attributes);
    }
}
