using System;
using Fabulous;
using Fabulous.StackAllocatedCollections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using ScalarList = Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>;

namespace Pages.Login
{
    public static partial class View
    {
        private static ScalarList ApplyOptional<TValue>(
            FSharpFunc<ScalarList, ScalarList> whenNone,
            FSharpFunc<TValue, FSharpFunc<ScalarList, ScalarList>> whenSome,
            FSharpOption<TValue> value,
            ScalarList attributes)
        {
            // If value is Some, whenSome builds the step from the payload; if None, whenNone is
            // applied instead. Either way the result is invoked on the attributes passed in, so
            // the list threads through each call in order.
            return OptionModule.DefaultValue(whenNone, OptionModule.Map(whenSome, value)).Invoke(attributes);
        }

        /// <summary>
        /// Adds one scalar attribute to a builder and keeps its widget and collection attributes as
        /// they are. A new builder is returned, so callers must take the result.
        /// </summary>
        private static WidgetBuilder<TMsg, TMarker> WithScalar<TMsg, TMarker>(WidgetBuilder<TMsg, TMarker> widget, ScalarAttribute attribute)
        {
            var attributes = widget.Attributes;
            var scalars = attributes.Item1;
            // ScalarList.add takes the list by ref, so the local copy is passed rather than the
            // tuple field.
            return new WidgetBuilder<TMsg, TMarker>(widget.Key,
                (ScalarList.add(ref scalars, attribute), attributes.Item2, attributes.Item3));
        }

        /// <summary>
        /// Builds two stack layout items, the "Password again" label and then the password box,
        /// combined into one content value in that order.
        /// </summary>
        internal static Content<T> passwordAgainFields<T>(Types.Model model, FSharpFunc<Types.Msg, T> msgMap, Unit unitVar)
        {
            FSharpOption<string> labelText = FSharpOption<string>.Some("Password again");
            FSharpOption<Eto.Forms.WrapMode> wrap = null;
            FSharpOption<Eto.Forms.TextAlignment> textAlignment = null;
            FSharpOption<Eto.Forms.HorizontalAlign> horizontalAlign = null;
            FSharpOption<Eto.Forms.VerticalAlignment> verticalAlignment = null;
            FSharpOption<Eto.Forms.VerticalAlign> verticalAlign = null;
            FSharpOption<WidgetBuilder<T, Fabulous.Eto.IFont>> font = null;
            FSharpOption<WidgetBuilder<T, Fabulous.Eto.ICursor>> cursor = null;

            // Every optional label attribute except the text is None here, so only the whenNone
            // branch runs for it; the order of calls sets the order of the scalars.
            var labelAttributes = ScalarList.empty();
            labelAttributes = ApplyOptional(View.aoz.gem, View.apa.gen, labelText, labelAttributes);
            labelAttributes = ApplyOptional(View.apb.geo, View.apc.gep, wrap, labelAttributes);
            labelAttributes = ApplyOptional(View.apd.geq, View.ape.ger, textAlignment, labelAttributes);
            labelAttributes = ApplyOptional(View.apf.ges, View.apg.geu, horizontalAlign, labelAttributes);
            labelAttributes = ApplyOptional(View.aph.gev, View.api.gew, verticalAlignment, labelAttributes);
            labelAttributes = ApplyOptional(View.apj.gex, View.apk.gey, verticalAlign, labelAttributes);
            var label = new WidgetBuilder<T, Fabulous.Eto.ILabel>(Fabulous.Eto.Label.WidgetKey,
                (labelAttributes,
                 FSharpValueOption<WidgetAttribute[]>.NewValueSome(ArrayModule.Choose(View.apl.gez,
                     new FSharpOption<WidgetAttribute>[]
                     {
                         OptionModule.Map(View.apm<T>.gfa, font),
                         OptionModule.Map(View.apn<T>.gfb, cursor)
                     })),
                 FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));

            FSharpOption<Eto.Forms.HorizontalAlignment?> itemHorizontalAlignment = null;
            FSharpOption<Eto.Forms.VerticalAlignment?> itemVerticalAlignment = null;
            FSharpOption<bool> itemExpand = null;

            var labelItemAttributes = ScalarList.empty();
            labelItemAttributes = ApplyOptional(View.apo.gfc, View.apq.gfd, itemHorizontalAlignment, labelItemAttributes);
            labelItemAttributes = ApplyOptional(View.apr.gfe, View.aps.gff, itemVerticalAlignment, labelItemAttributes);
            labelItemAttributes = ApplyOptional(View.apt.gfg, View.apu.gfh, itemExpand, labelItemAttributes);
            var labelItem = new WidgetBuilder<T, Fabulous.Eto.IStackLayoutItem>(Fabulous.Eto.StackLayoutItem.WidgetKey,
                (labelItemAttributes,
                 FSharpValueOption<WidgetAttribute[]>.NewValueSome(ArrayModule.Choose(View.apv.gfi,
                     new FSharpOption<WidgetAttribute>[]
                     {
                         OptionModule.Map(View.apw<T>.gfj, FSharpOption<WidgetBuilder<T, Fabulous.Eto.ILabel>>.Some(label))
                     })),
                 FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));
            // Each item is compiled now so its widget can sit in a one-element content array ready
            // to be joined.
            var labelContent = new Content<T>(MutStackArray1.T<Fabulous.Widget>.NewOne(labelItem.Compile()));

            FSharpOption<string> initialText = null;
            FSharpOption<bool> initialEnabled = null;
            FSharpOption<int> maxLength = null;
            FSharpOption<char> passwordChar = null;

            // maxLength and passwordChar stay None, so the box uses the control's defaults for
            // both.
            var boxAttributes = ScalarList.empty();
            boxAttributes = ApplyOptional(View.apx.gfk, View.apy.gfl, initialText, boxAttributes);
            boxAttributes = ApplyOptional(View.apz.gfm, View.aqa.gfn, initialEnabled, boxAttributes);
            boxAttributes = ApplyOptional(View.aqb.gfo, View.aqc.gfp, maxLength, boxAttributes);
            boxAttributes = ApplyOptional(View.aqd.gfq, View.aqe.gfr, passwordChar, boxAttributes);
            var passwordBox = new WidgetBuilder<T, Fabulous.Eto.IPasswordBox>(Fabulous.Eto.PasswordBox.WidgetKey,
                (boxAttributes,
                 FSharpValueOption<WidgetAttribute[]>.NewValueSome(ArrayModule.Choose(View.aqf.gfs,
                     new FSharpOption<WidgetAttribute>[]
                     {
                         OptionModule.Map(View.aqg<T>.gft, font),
                         OptionModule.Map(View.aqh<T>.gfu, cursor)
                     })),
                 FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));

            FSharpOption<FSharpFunc<bool, FSharpFunc<EventArgs, T>>> onEnabledChanged = null;
            // Enabled is the inverse of the busy flag model.Loading, so the field is disabled exactly
            // while the page is busy; no handler is attached because onEnabledChanged is None.
            var enabled = new Fabulous.Eto.ValueEventData<bool, EventArgs>(FSharpOption<bool>.Some(!model.Loading),
                OptionModule.Map(View.aqi<T>.gfv, onEnabledChanged));
            // Enabled, text and width are added after the optional scalars, so they follow them in
            // the list.
            passwordBox = WithScalar(passwordBox, new ScalarAttribute(Fabulous.Eto.Control.EnabledWithEvent.Key, enabled, 0UL));

            FSharpFunc<string, FSharpFunc<EventArgs, T>> onTextChanged = new View.Password2Changed<T>(msgMap);
            // The field always shows model.Password2, so the model, not the control, holds the text;
            // each edit goes through onTextChanged and msgMap and comes back on the next render.
            var text = new Fabulous.Eto.ValueEventData<string, EventArgs>(FSharpOption<string>.Some(model.Password2),
                OptionModule.Map(View.aqk<T>.gfw, FSharpOption<FSharpFunc<string, FSharpFunc<EventArgs, T>>>.Some(onTextChanged)));
            passwordBox = WithScalar(passwordBox, new ScalarAttribute(Fabulous.Eto.TextControl.TextWithEvent.Key, text, 0UL));

            // The width is stored in the numeric slot of the attribute (300 pixels) with no boxed
            // value.
            passwordBox = WithScalar(passwordBox, new ScalarAttribute(Fabulous.Eto.Control.Width.Key, null, 300UL));

            var boxItemAttributes = ScalarList.empty();
            // The box item reuses the same three None layout options as the label item, so both
            // items lay out alike.
            boxItemAttributes = ApplyOptional(View.aql.gfx, View.aqm.gfy, itemHorizontalAlignment, boxItemAttributes);
            boxItemAttributes = ApplyOptional(View.aqn.gfz, View.aqo.gga, itemVerticalAlignment, boxItemAttributes);
            boxItemAttributes = ApplyOptional(View.aqp.ggb, View.aqq.ggc, itemExpand, boxItemAttributes);
            var boxItem = new WidgetBuilder<T, Fabulous.Eto.IStackLayoutItem>(Fabulous.Eto.StackLayoutItem.WidgetKey,
                (boxItemAttributes,
                 FSharpValueOption<WidgetAttribute[]>.NewValueSome(ArrayModule.Choose(View.aqr.ggd,
                     new FSharpOption<WidgetAttribute>[]
                     {
                         OptionModule.Map(View.aqs<T>.gge, FSharpOption<WidgetBuilder<T, Fabulous.Eto.IPasswordBox>>.Some(passwordBox))
                     })),
                 FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));
            var boxContent = new Content<T>(MutStackArray1.T<Fabulous.Widget>.NewOne(boxItem.Compile()));

            var widgets = labelContent.Widgets;
            // The label's widgets come first, so the label is shown before the box; the combine
            // takes the first array by ref.
            return new Content<T>(MutStackArray1.combineMut(ref widgets, boxContent.Widgets));
        }
    }
}
