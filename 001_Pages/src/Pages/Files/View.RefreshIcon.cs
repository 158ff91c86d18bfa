/*
 * Builds the Files page's refresh control as a Fabulous.Eto widget tree. The refresh icon is
 * loaded in the theme's foreground color and shown in an image view. Mouse enter, leave and down
 * handlers route through msgMap, and the view is sized 35 by 35. It is wrapped in a right-aligned
 * stack layout item and returned as a one-widget Content. Options left as None fall back to
 * default scalar functions, and AddScalarAttribute appends each extra scalar by rebuilding the
 * builder.
 */
using Eto.Drawing;
using Eto.Forms;
using Fabulous;
using Fabulous.Eto;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using EtoControl = Fabulous.Eto.Control;
using EtoImageView = Fabulous.Eto.ImageView;
using EtoStackLayoutItem = Fabulous.Eto.StackLayoutItem;
using Scalars = Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>;
using WidgetArray = Fabulous.StackAllocatedCollections.MutStackArray1.T<Fabulous.Widget>;

namespace Pages.Files
{
    public static partial class View
    {
        internal static Content<a> RefreshButton<a>(FSharpFunc<Types.Msg, a> msgMap, Unit unitVar)
        {
            var icon = Shared.Icon.Refresh;
            // The icon is requested with the current theme foreground as a hex string, so the
            // image follows the theme.
            Image imageUriImg = FSharpFunc<string, Shared.Icon>.InvokeFast<Image>(Helper.uiDependencies.loadIcon, Helper.currentTheme.foreground.ToHex(true), icon);
            FSharpOption<Image> image = FSharpOption<Image>.Some(imageUriImg);
            // The cursor stays None, so Choose drops it and the image view's widget attribute
            // array is empty.
            FSharpOption<WidgetBuilder<a, ICursor>> cursor = null;

            // A None option makes DefaultValue pick the default function, which is then applied to
            // an empty scalar list.
            var imageView = new WidgetBuilder<a, IImageView>(EtoImageView.WidgetKey, (
                OptionModule.DefaultValue(ImageScalarsDefault.Instance, OptionModule.Map(AddImageScalar.Instance, image)).Invoke(Scalars.empty()),
                FSharpValueOption<WidgetAttribute[]>.NewValueSome(ArrayModule.Choose(ChooseWidgetAttribute.Instance, new[] { OptionModule.Map(CursorAttribute<a>.Instance, cursor) })),
                FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));

            // Each handler holds msgMap, so page messages are mapped into the caller's message
            // type a.
            imageView = AddScalarAttribute(imageView, new ScalarAttribute(EtoControl.MouseEnter.Key, new RefreshMouseEnter<a>(msgMap), 0ul));
            imageView = AddScalarAttribute(imageView, new ScalarAttribute(EtoControl.MouseLeave.Key, new RefreshMouseLeave<a>(msgMap), 0ul));
            imageView = AddScalarAttribute(imageView, new ScalarAttribute(EtoControl.MouseDown.Key, new RefreshMouseDown<a>(msgMap), 0ul));
            // Size goes in the numeric slot with a null object value, giving 35 for both height
            // and width.
            imageView = AddScalarAttribute(imageView, new ScalarAttribute(EtoControl.Height.Key, null, 35ul));
            imageView = AddScalarAttribute(imageView, new ScalarAttribute(EtoControl.Width.Key, null, 35ul));

            FSharpOption<WidgetBuilder<a, IImageView>> content = FSharpOption<WidgetBuilder<a, IImageView>>.Some(imageView);
            FSharpOption<HorizontalAlignment?> horizontalAlignment = null;
            FSharpOption<VerticalAlignment?> verticalAlignment = null;
            FSharpOption<bool> expand = null;

            // Both alignment options are None, so only the default functions run here.
            Scalars itemScalars = OptionModule.DefaultValue(HorizontalAlignmentDefault.Instance, OptionModule.Map(AddHorizontalAlignment.Instance, horizontalAlignment)).Invoke(Scalars.empty());
            itemScalars = OptionModule.DefaultValue(VerticalAlignmentDefault.Instance, OptionModule.Map(AddVerticalAlignment.Instance, verticalAlignment)).Invoke(itemScalars);

            var item = new WidgetBuilder<a, IStackLayoutItem>(EtoStackLayoutItem.WidgetKey, (
                OptionModule.DefaultValue(ExpandDefault.Instance, OptionModule.Map(AddExpand.Instance, expand)).Invoke(itemScalars),
                FSharpValueOption<WidgetAttribute[]>.NewValueSome(ArrayModule.Choose(ChooseContentAttribute.Instance, new[] { OptionModule.Map(ContentAttribute<a>.Instance, content) })),
                FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));

            HorizontalAlignment? alignRight = HorizontalAlignment.Right;
            // Right alignment is appended after the defaults have been applied.
            item = AddScalarAttribute(item, new ScalarAttribute(EtoStackLayoutItem.HorizontalAlignment<object>().Key, alignRight, 0ul));

            // Compile turns the finished builder into a Widget, and NewOne wraps exactly that one
            // widget.
            return new Content<a>(WidgetArray.NewOne(item.Compile()));
        }

        private static WidgetBuilder<a, T> AddScalarAttribute<a, T>(WidgetBuilder<a, T> builder, ScalarAttribute attribute)
        {
            // Scalars.add takes its argument by ref, so the deconstructed local copy is extended
            // and a new builder with the same key is returned.
            var (scalars, widgets, collections) = builder.Attributes;
            return new WidgetBuilder<a, T>(builder.Key, (Scalars.add(ref scalars, attribute), widgets, collections));
        }
    }
}
