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
            // For each optional setting, applies setter to the value when it is Some, or the
            // fallback to the attributes when it is None, so every slot passes through in a fixed
            // order.
            Attrs Set<T>(FSharpFunc<Attrs, Attrs> fallback, FSharpFunc<T, FSharpFunc<Attrs, Attrs>> setter, FSharpOption<T> value, Attrs attrs) =>
                OptionModule.DefaultValue(fallback, OptionModule.Map(setter, value)).Invoke(attrs);

            FSharpOption<string> text = FSharpOption<string>.Some("Open");
            // In F#, null is how None is represented, so each null option here leaves that setting
            // to its fallback.
            FSharpOption<Image> image = null;
            FSharpOption<ButtonImagePosition> imagePosition = null;
            FSharpOption<Size> minimumSize = null;
            FSharpOption<Size> size = null;
            FSharpOption<int> width = null;
            FSharpOption<int> height = null;
            // Click handler built from msgMap, so a button click yields the parent screen's
            // message rather than the preview's own.
            FSharpFunc<Button, FSharpFunc<EventArgs, msg>> onClick = new View.OpenClick<msg>(msgMap);
            FSharpOption<FSharpFunc<Button, FSharpFunc<EventArgs, msg>>> click = FSharpOption<FSharpFunc<Button, FSharpFunc<EventArgs, msg>>>.Some(onClick);
            FSharpOption<WidgetBuilder<msg, Fabulous.Eto.IFont>> font = null;
            FSharpOption<WidgetBuilder<msg, Fabulous.Eto.ICursor>> cursor = null;

            Attrs buttonAttrs = Attrs.empty();
            buttonAttrs = Set(View.cgp.hlc, View.cgq.hld, text, buttonAttrs);
            buttonAttrs = Set(View.cgr.hle, View.cgs.hlf, image, buttonAttrs);
            buttonAttrs = Set(View.cgt.hlg, View.cgu.hlh, imagePosition, buttonAttrs);
            buttonAttrs = Set(View.cgv.hli, View.cgw.hlj, minimumSize, buttonAttrs);
            buttonAttrs = Set(View.cgx.hlk, View.cgy.hll, size, buttonAttrs);
            buttonAttrs = Set(View.cgz.hlm, View.cha.hln, width, buttonAttrs);
            buttonAttrs = Set(View.chb.hlo, View.chc.hlp, height, buttonAttrs);
            buttonAttrs = Set(View.chd.hlq, View.chf<msg>.hlr, click, buttonAttrs);

            // Font and cursor are child widgets, not scalar attributes; Choose drops the None
            // entries, so with both unset the array is empty but is still passed as ValueSome.
            FSharpOption<WidgetAttribute>[] buttonWidgets =
            {
                OptionModule.Map(View.chh<msg>.hlt, font),
                OptionModule.Map(View.chi<msg>.hlu, cursor)
            };

            var button = new WidgetBuilder<msg, Fabulous.Eto.IButton>(
                Fabulous.Eto.Button.WidgetKey,
                new ValueTuple<Attrs, FSharpValueOption<WidgetAttribute[]>, FSharpValueOption<WidgetCollectionAttribute[]>>(
                    buttonAttrs,
                    FSharpValueOption<WidgetAttribute[]>.NewValueSome(ArrayModule.Choose(View.chg.hls, buttonWidgets)),
                    FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));

            // The button is wrapped in Some so that the slot's control widget attribute is always
            // present.
            FSharpOption<WidgetBuilder<msg, Fabulous.Eto.IButton>> control = FSharpOption<WidgetBuilder<msg, Fabulous.Eto.IButton>>.Some(button);
            FSharpOption<HorizontalAlignment?> horizontalAlignment = null;
            FSharpOption<VerticalAlignment?> verticalAlignment = null;
            FSharpOption<bool> expand = null;

            Attrs itemAttrs = Attrs.empty();
            itemAttrs = Set(View.chj.hlv, View.chk.hlw, horizontalAlignment, itemAttrs);
            itemAttrs = Set(View.chl.hlx, View.chm.hly, verticalAlignment, itemAttrs);
            itemAttrs = Set(View.chn.hlz, View.cho.hma, expand, itemAttrs);

            FSharpOption<WidgetAttribute>[] itemWidgets =
            {
                OptionModule.Map(View.chq<msg>.hmc, control)
            };

            var item = new WidgetBuilder<msg, Fabulous.Eto.IStackLayoutItem>(
                Fabulous.Eto.StackLayoutItem.WidgetKey,
                new ValueTuple<Attrs, FSharpValueOption<WidgetAttribute[]>, FSharpValueOption<WidgetCollectionAttribute[]>>(
                    itemAttrs,
                    FSharpValueOption<WidgetAttribute[]>.NewValueSome(ArrayModule.Choose(View.chp.hmb, itemWidgets)),
                    FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));

            // The content holds exactly one widget, the compiled layout slot, and the button is
            // nested inside it.
            return new Content<msg>(MutStackArray1.T<Widget>.NewOne(item.Compile()));
        }
    }
}
