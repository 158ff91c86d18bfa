/*
 * Builds the settings content for the device name. The result holds the caller's name control,
 * then a stack layout item that wraps a label showing Types.NAME_DESCRIPTION. DeviceNameContent
 * builds the label's and the item's scalar lists by passing each optional property through
 * ApplyOptional. It collects their widget attributes through ChooseAttributes, compiles both
 * builders and joins the two widgets into one Content.
 */
using System;
using Fabulous;
using Fabulous.Eto;
using Fabulous.StackAllocatedCollections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using ScalarList = Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>;
using ScalarListUpdate = Microsoft.FSharp.Core.FSharpFunc<Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>, Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>>;

namespace Pages.Settings {
    public static partial class View {
        internal static Content<a> DeviceNameContent<a>(WidgetBuilder<a, IStackLayoutItem> nameControl, Unit unitVar) {
            // The name control is compiled first so that its widget leads the combined result.
            Content<a> nameContent = new Content<a>(MutStackArray1.T<Widget>.NewOne(nameControl.Compile()));

            FSharpOption<string> text = FSharpOption<string>.Some(Types.NAME_DESCRIPTION);
            // A null FSharpOption is F#'s None, so each label property below, except the text, is
            // left unset and its setter is skipped.
            FSharpOption<Eto.Forms.WrapMode> wrap = null;
            FSharpOption<Eto.Forms.TextAlignment> textAlignment = null;
            FSharpOption<Eto.Forms.HorizontalAlign> horizontalAlign = null;
            FSharpOption<Eto.Forms.VerticalAlignment> verticalAlignment = null;
            FSharpOption<Eto.Forms.VerticalAlign> verticalAlign = null;
            FSharpOption<WidgetBuilder<a, IFont>> font = null;
            FSharpOption<WidgetBuilder<a, ICursor>> cursor = null;

            ScalarList labelScalars = ScalarList.empty();
            // Each call passes the list through. With Some, the setter's update is applied; with
            // None, the list comes back unchanged. Here only the text entry adds anything.
            labelScalars = ApplyOptional(text, LabelTextSetter, labelScalars);
            labelScalars = ApplyOptional(wrap, LabelWrapSetter, labelScalars);
            labelScalars = ApplyOptional(textAlignment, LabelTextAlignmentSetter, labelScalars);
            labelScalars = ApplyOptional(horizontalAlign, LabelHorizontalAlignSetter, labelScalars);
            labelScalars = ApplyOptional(verticalAlignment, LabelVerticalAlignmentSetter, labelScalars);
            labelScalars = ApplyOptional(verticalAlign, LabelVerticalAlignSetter, labelScalars);

            WidgetBuilder<a, ILabel> label = new WidgetBuilder<a, ILabel>(
                Fabulous.Eto.Label.WidgetKey,
                new ValueTuple<ScalarList, FSharpValueOption<WidgetAttribute[]>, FSharpValueOption<WidgetCollectionAttribute[]>>(
                    labelScalars,
                    FSharpValueOption<WidgetAttribute[]>.NewValueSome(ChooseAttributes(new FSharpOption<WidgetAttribute>[] {
                        OptionModule.Map(LabelFontAttribute<a>(), font),
                        OptionModule.Map(LabelCursorAttribute<a>(), cursor)
                    })),
                    FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));

            // The label is wrapped in Some so that OptionModule.Map below turns it into the item's
            // single widget attribute through ItemLabelAttribute.
            FSharpOption<WidgetBuilder<a, ILabel>> itemControl = FSharpOption<WidgetBuilder<a, ILabel>>.Some(label);
            FSharpOption<Nullable<Eto.Forms.HorizontalAlignment>> itemHorizontalAlignment = null;
            FSharpOption<Nullable<Eto.Forms.VerticalAlignment>> itemVerticalAlignment = null;
            FSharpOption<bool> expand = null;

            ScalarList itemScalars = ScalarList.empty();
            // All three item options are None, so itemScalars stays the empty list.
            itemScalars = ApplyOptional(itemHorizontalAlignment, ItemHorizontalAlignmentSetter, itemScalars);
            itemScalars = ApplyOptional(itemVerticalAlignment, ItemVerticalAlignmentSetter, itemScalars);
            itemScalars = ApplyOptional(expand, ItemExpandSetter, itemScalars);

            WidgetBuilder<a, IStackLayoutItem> item = new WidgetBuilder<a, IStackLayoutItem>(
                Fabulous.Eto.StackLayoutItem.WidgetKey,
                new ValueTuple<ScalarList, FSharpValueOption<WidgetAttribute[]>, FSharpValueOption<WidgetCollectionAttribute[]>>(
                    itemScalars,
                    FSharpValueOption<WidgetAttribute[]>.NewValueSome(ChooseAttributes(new FSharpOption<WidgetAttribute>[] {
                        OptionModule.Map(ItemLabelAttribute<a>(), itemControl)
                    })),
                    FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));

            Content<a> itemContent = new Content<a>(MutStackArray1.T<Widget>.NewOne(item.Compile()));
            MutStackArray1.T<Widget> widgets = nameContent.Widgets;
            // combineMut joins the two one-element arrays into two widgets, with the name control
            // first and the description item second. widgets is held in a local because combineMut
            // takes its first argument by ref.
            return new Content<a>(MutStackArray1.combineMut(ref widgets, itemContent.Widgets));
        }

        /// <summary>
        /// Maps setter over value to get an optional list update, falls back to the identity update
        /// on None, then invokes it on scalars. For example, Some text yields setter(text) applied
        /// to scalars, while None returns scalars as given.
        /// </summary>
        private static ScalarList ApplyOptional<T>(FSharpOption<T> value, FSharpFunc<T, ScalarListUpdate> setter, ScalarList scalars) {
            ScalarListUpdate unchanged = FSharpFunc<ScalarList, ScalarList>.FromConverter(list => list);
            return OptionModule.DefaultValue(unchanged, OptionModule.Map(setter, value)).Invoke(scalars);
        }

        private static WidgetAttribute[] ChooseAttributes(FSharpOption<WidgetAttribute>[] attributes) {
            // Choose with the identity function keeps the Some payloads in their original order
            // and drops each None. For example, [Some a, None, Some b] gives [a, b], and an array
            // of all None gives an empty array.
            return ArrayModule.Choose(FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>>.FromConverter(attribute => attribute), attributes);
        }
    }
}
