/*
 * Builds the compiled Eto widgets for rows of the share list from Fabulous widget builders.
 * LinkItem makes a 35 by 35 transparent icon button with a click handler built from msgMap. It
 * puts that button in a stack layout item centered horizontally and returns it as a one-widget
 * Content. MemberItem and ShareMemberItem both hand their member to MemberRow and compile the
 * result the same way. ApplyOptional folds optional settings into a scalar list, and WithScalar
 * appends a fixed scalar to an existing builder.
 */
using System;
using Eto.Drawing;
using Eto.Forms;
using Fabulous;
using Fabulous.StackAllocatedCollections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

using Widget = Fabulous.Widget;
using ScalarList = Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>;
using FabButton = Fabulous.Eto.Button;
using FabControl = Fabulous.Eto.Control;
using FabStackLayoutItem = Fabulous.Eto.StackLayoutItem;
using IButton = Fabulous.Eto.IButton;
using IStackLayoutItem = Fabulous.Eto.IStackLayoutItem;
using IFont = Fabulous.Eto.IFont;
using ICursor = Fabulous.Eto.ICursor;

namespace Widgets.Share;

public static partial class View
{
    internal static Content<TMsg> LinkItem<TMsg>(FSharpFunc<Types.Msg, TMsg> msgMap, Unit unitVar)
    {
        // The link icon is requested in the current theme's icon color, passed as a hex string.
        Image linkIcon = FSharpFunc<string, Shared.Icon>.InvokeFast(
            Helper.uiDependencies.GetIcon, Helper.currentTheme.Icon.ToHex(true), Shared.Icon.Link);

        // A null FSharpOption is None, so each of these settings is skipped. Only image and
        // clicked carry values.
        FSharpOption<string> text = null;
        FSharpOption<Image> image = FSharpOption<Image>.Some(linkIcon);
        FSharpOption<ButtonImagePosition> imagePosition = null;
        FSharpOption<Size> size = null;
        FSharpOption<Size> minimumSize = null;
        FSharpOption<int> width = null;
        FSharpOption<int> height = null;
        // The click handler is built from msgMap and wrapped in Some, so ApplyOptional registers
        // it through ClickSetter.
        FSharpFunc<Button, FSharpFunc<EventArgs, TMsg>> onClick = new CopyLinkClick<TMsg>(msgMap);
        FSharpOption<FSharpFunc<Button, FSharpFunc<EventArgs, TMsg>>> clicked =
            FSharpOption<FSharpFunc<Button, FSharpFunc<EventArgs, TMsg>>>.Some(onClick);
        FSharpOption<WidgetBuilder<TMsg, IFont>> font = null;
        FSharpOption<WidgetBuilder<TMsg, ICursor>> cursor = null;

        ScalarList buttonScalars = ScalarList.empty();
        // Settings are applied in a fixed order, each step returning the list the next one
        // extends.
        buttonScalars = ApplyOptional(TextIdentity.Instance, TextSetter.Instance, text, buttonScalars);
        buttonScalars = ApplyOptional(ImageIdentity.Instance, ImageSetter.Instance, image, buttonScalars);
        buttonScalars = ApplyOptional(ImagePositionIdentity.Instance, ImagePositionSetter.Instance, imagePosition, buttonScalars);
        buttonScalars = ApplyOptional(SizeIdentity.Instance, SizeSetter.Instance, size, buttonScalars);
        buttonScalars = ApplyOptional(MinimumSizeIdentity.Instance, MinimumSizeSetter.Instance, minimumSize, buttonScalars);
        buttonScalars = ApplyOptional(WidthIdentity.Instance, WidthSetter.Instance, width, buttonScalars);
        buttonScalars = ApplyOptional(HeightIdentity.Instance, HeightSetter.Instance, height, buttonScalars);
        buttonScalars = ApplyOptional(ClickIdentity.Instance, ClickSetter<TMsg>.Instance, clicked, buttonScalars);

        // Choose keeps only the Some results. With font and cursor both None, buttonWidgets is an
        // empty array, which is still passed as ValueSome.
        WidgetAttribute[] buttonWidgets = ArrayModule.Choose<FSharpOption<WidgetAttribute>, WidgetAttribute>(
            FontOptionIdentity.Instance,
            new FSharpOption<WidgetAttribute>[]
            {
                OptionModule.Map<WidgetBuilder<TMsg, IFont>, WidgetAttribute>(FontAttribute<TMsg>.Instance, font),
                OptionModule.Map<WidgetBuilder<TMsg, ICursor>, WidgetAttribute>(CursorAttribute<TMsg>.Instance, cursor)
            });

        WidgetBuilder<TMsg, IButton> linkButton = new WidgetBuilder<TMsg, IButton>(
            FabButton.WidgetKey,
            (buttonScalars,
             FSharpValueOption<WidgetAttribute[]>.NewValueSome(buttonWidgets),
             FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));
        // Size and background are appended after construction with WithScalar. The 35 goes in the
        // numeric slot with a null object, while the transparent color goes in the object slot
        // with 0.
        linkButton = WithScalar(linkButton, new ScalarAttribute(FabButton.Height.Key, null, 35ul));
        linkButton = WithScalar(linkButton, new ScalarAttribute(FabButton.Width.Key, null, 35ul));
        linkButton = WithScalar(linkButton, new ScalarAttribute(FabControl.BackgroundColor.Key, Colors.Transparent, 0ul));

        FSharpOption<WidgetBuilder<TMsg, IButton>> content = FSharpOption<WidgetBuilder<TMsg, IButton>>.Some(linkButton);
        FSharpOption<HorizontalAlignment?> horizontalAlignment = null;
        FSharpOption<VerticalAlignment?> verticalAlignment = null;
        FSharpOption<bool> expand = null;

        ScalarList itemScalars = ScalarList.empty();
        itemScalars = ApplyOptional(HorizontalAlignmentIdentity.Instance, HorizontalAlignmentSetter.Instance, horizontalAlignment, itemScalars);
        itemScalars = ApplyOptional(VerticalAlignmentIdentity.Instance, VerticalAlignmentSetter.Instance, verticalAlignment, itemScalars);
        // Expand uses BoolIdentity as its fallback. Because expand is None, ButtonItemExpand is
        // not invoked.
        itemScalars = ApplyOptional(BoolIdentity.Instance, ButtonItemExpand.Instance, expand, itemScalars);

        // content is Some, so itemWidgets holds exactly one attribute: the button as the item's
        // control.
        WidgetAttribute[] itemWidgets = ArrayModule.Choose<FSharpOption<WidgetAttribute>, WidgetAttribute>(
            ButtonItemControlOption.Instance,
            new FSharpOption<WidgetAttribute>[]
            {
                OptionModule.Map<WidgetBuilder<TMsg, IButton>, WidgetAttribute>(ButtonItemControl<TMsg>.Instance, content)
            });

        WidgetBuilder<TMsg, IStackLayoutItem> link = new WidgetBuilder<TMsg, IStackLayoutItem>(
            FabStackLayoutItem.WidgetKey,
            (itemScalars,
             FSharpValueOption<WidgetAttribute[]>.NewValueSome(itemWidgets),
             FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));
        // The alignment is stored as a nullable value in the scalar's object slot under the item's
        // HorizontalAlignment key.
        HorizontalAlignment? centered = HorizontalAlignment.Center;
        link = WithScalar(link, new ScalarAttribute(FabStackLayoutItem.HorizontalAlignment<object>().Key, centered, 0ul));

        // Compile turns the builder tree into a Widget, which is wrapped in a single-element stack
        // array as the Content.
        return new Content<TMsg>(
            MutStackArray1.T<Widget>.NewOne(
                link.Compile()));
    }

    internal static Content<TMsg> MemberItem<TMsg>(FSharpFunc<Types.Msg, TMsg> msgMap, Shared.Member m)
    {
        // A plain Member is wrapped as a ShareMember with -1 as its second field, so members and
        // share members go through the same MemberRow builder.
        WidgetBuilder<TMsg, IStackLayoutItem> widgetBuilder = MemberRow<TMsg>(msgMap, new Shared.ShareMember(m, -1L));
        return new Content<TMsg>(
            MutStackArray1.T<Widget>.NewOne(
                widgetBuilder.Compile()));
    }

    internal static Content<TMsg> ShareMemberItem<TMsg>(FSharpFunc<Types.Msg, TMsg> msgMap, Shared.ShareMember m)
    {
        // A ShareMember needs no wrapping and goes straight to MemberRow.
        WidgetBuilder<TMsg, IStackLayoutItem> widgetBuilder = MemberRow<TMsg>(msgMap, m);
        return new Content<TMsg>(
            MutStackArray1.T<Widget>.NewOne(
                widgetBuilder.Compile()));
    }

    /// <summary>
    /// If value is Some v, toModifier(v) is applied to attributes. If it is None, fallback is
    /// applied instead. For example, image Some(icon) runs ImageSetter with the icon, while text
    /// None runs TextIdentity.
    /// </summary>
    private static ScalarList ApplyOptional<T>(
        FSharpFunc<ScalarList, ScalarList> fallback,
        FSharpFunc<T, FSharpFunc<ScalarList, ScalarList>> toModifier,
        FSharpOption<T> value,
        ScalarList attributes) =>
        OptionModule.DefaultValue(fallback, OptionModule.Map(toModifier, value)).Invoke(attributes);

    /// <summary>
    /// Returns a new builder with the same key whose scalar list has the attribute added. The
    /// widget and collection attributes are carried over unchanged.
    /// </summary>
    private static WidgetBuilder<TMsg, TMarker> WithScalar<TMsg, TMarker>(
        WidgetBuilder<TMsg, TMarker> builder, ScalarAttribute attribute)
    {
        // The scalar list is deconstructed into a local so it can be passed by ref to
        // ScalarList.add. Callers must use the returned builder.
        var (scalars, widgets, collections) = builder.Attributes;
        return new WidgetBuilder<TMsg, TMarker>(
            builder.Key,
            (ScalarList.add(ref scalars, attribute), widgets, collections));
    }
}
