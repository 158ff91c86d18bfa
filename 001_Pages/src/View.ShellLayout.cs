/*
 * Builds the application shell as a Fabulous widget tree for Eto: a splitter whose first panel is
 * a vertical sidebar and whose second panel is the scrollable page content passed in. The sidebar
 * stacks a brand row (logo and two labels), account entries that appear only while the shared
 * client holds a login token, a Downloads entry, an expanding spacer and a Settings entry. Each
 * entry is flagged active when the model's fvl equals that entry's url. The private helpers do the
 * work of builder pipelines by hand: ApplyOption threads a scalar list through optional setters,
 * AddScalar appends one attribute, Single and Combine gather stack children, WithItems turns them
 * into a collection attribute, and StackItem wraps a child in a stack layout item.
 */
using System;
using System.Reflection;
using Fabulous;
using Fabulous.Eto;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Drawing = Eto.Drawing;
using Forms = Eto.Forms;
using Model = Types.Model;
using Msg = Types.Msg;
using Scalars = Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>;
using ScalarsUpdate = Microsoft.FSharp.Core.FSharpFunc<Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>, Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>>;
using Widgets = Fabulous.StackAllocatedCollections.MutStackArray1.T<Fabulous.Widget>;

public static partial class View
{
    /// <summary>
    /// The model feeds the active-entry checks and the two label load handlers, and content becomes
    /// the splitter's second child unchanged.
    /// </summary>
    internal static WidgetBuilder<Msg, IControl> shellLayout(Model model, WidgetBuilder<Msg, IScrollable> content, Unit unitVar)
    {
        // These None values stand for unset properties, so each ApplyOption call that receives one
        // applies its whenNone update instead of a setter.
        FSharpOption<Forms.HorizontalAlignment> noHorizontalAlignment = null;
        FSharpOption<Forms.VerticalAlignment> noVerticalAlignment = null;
        FSharpOption<bool> noFlag = null;
        FSharpOption<WidgetBuilder<Msg, ICursor>> noCursor = null;

        // Side panel column
        var sidebarScalars = ApplyOption(Scalars.empty(), pb.fhq, pc.fhr, FSharpOption<Forms.Orientation>.Some(Forms.Orientation.Vertical));
        // Each ApplyOption call takes the list returned by the previous one, so the order of these
        // calls fixes the order of attributes in the list.
        sidebarScalars = ApplyOption(sidebarScalars, pd.fhs, pe.fht, FSharpOption<int>.Some(10));
        sidebarScalars = ApplyOption(sidebarScalars, pf.fhu, pg.fhv, noHorizontalAlignment);
        sidebarScalars = ApplyOption(sidebarScalars, ph.fhw, pi.fhx, noVerticalAlignment);
        // The last option is applied inline, and the CollectionBuilder holds the scalars and the
        // Items key until WithItems supplies the children.
        var sidebar = new CollectionBuilder<Msg, IStackLayout, IControl>(Fabulous.Eto.StackLayout.WidgetKey, ApplyOption(sidebarScalars, pj.fhy, pk.fhz, noFlag), Fabulous.Eto.StackLayout.Items);

        // Brand row: logo and name
        var brandScalars = ApplyOption(Scalars.empty(), pl.fia, pm.fib, FSharpOption<Forms.Orientation>.Some(Forms.Orientation.Horizontal));
        brandScalars = ApplyOption(brandScalars, pn.fic, po.fid, FSharpOption<int>.Some(0));
        brandScalars = ApplyOption(brandScalars, pp.fie, pq.fif, noHorizontalAlignment);
        brandScalars = ApplyOption(brandScalars, pr.fig, ps.fih, FSharpOption<Forms.VerticalAlignment>.Some(Forms.VerticalAlignment.Top));
        var brandRow = new CollectionBuilder<Msg, IStackLayout, IControl>(Fabulous.Eto.StackLayout.WidgetKey, ApplyOption(brandScalars, pt.fii, pu.fij, noFlag), Fabulous.Eto.StackLayout.Items);

        // The bitmap is loaded from the embedded resource on every call, because nothing here
        // caches it.
        Drawing.Image logoImage = Drawing.Bitmap.FromResource("UILibrary.Eto.Resources.Images.AlbeVexLogo500.png", (Assembly)null);
        var logo = new WidgetBuilder<Msg, IImageView>(
            Fabulous.Eto.ImageView.WidgetKey,
            (ApplyOption(Scalars.empty(), pv.fik, pw.fil, FSharpOption<Drawing.Image>.Some(logoImage)),
             Children(px.fim, OptionModule.Map(py.fin, noCursor)),
             FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));
        // The size goes in the numeric third argument with a null value, while the Load and
        // TextColor attributes below pass their value and 0 there.
        logo = AddScalar(logo, new ScalarAttribute(Fabulous.Eto.Control.Width.Key, null, 50UL));
        logo = AddScalar(logo, new ScalarAttribute(Fabulous.Eto.Control.Height.Key, null, 50UL));
        // StackItem wraps the logo in a layout item, and Single makes that item a one-widget
        // Content so it can be combined with its siblings.
        var logoItem = Single(StackItem(pz.fio, qa.fip, qb.fiq, qc.fir, qd.fis, qe.fit, qf.fiu, qg.fiv, logo));

        FSharpOption<Forms.WrapMode> noWrap = null;
        FSharpOption<Forms.TextAlignment> noTextAlignment = null;
        FSharpOption<Forms.HorizontalAlign> noHorizontalAlign = null;
        FSharpOption<Forms.VerticalAlign> noVerticalAlign = null;
        FSharpOption<WidgetBuilder<Msg, IFont>> noFont = null;

        // The title label is built the same way as the layout scalars: its text is set, then every
        // remaining option is None.
        var techScalars = ApplyOption(Scalars.empty(), qh.fiw, qi.fix, FSharpOption<string>.Some("Tech"));
        techScalars = ApplyOption(techScalars, qj.fiy, qk.fiz, noWrap);
        techScalars = ApplyOption(techScalars, ql.fja, qm.fjb, noTextAlignment);
        techScalars = ApplyOption(techScalars, qn.fjc, qo.fjd, noHorizontalAlign);
        techScalars = ApplyOption(techScalars, qp.fje, qq.fjf, noVerticalAlignment);
        techScalars = ApplyOption(techScalars, TitleVerticalAlignIdentity.Instance, TitleVerticalAlign.Instance, noVerticalAlign);
        var techLabel = new WidgetBuilder<Msg, ILabel>(
            Fabulous.Eto.Label.WidgetKey,
            (techScalars,
             Children(TitleOptionIdentity.Instance, OptionModule.Map(TitleFont.Instance, noFont), OptionModule.Map(TitleCursor.Instance, noCursor)),
             FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));
        // The handler is constructed with the model, so it sees the model as it was when this view
        // was built.
        techLabel = AddScalar(techLabel, new ScalarAttribute(Fabulous.Eto.Control.Load.Key, new TitleLoadHandler(model), 0UL));
        var techItem = Single(StackItem(TitleItemHorizontalAlignmentIdentity.Instance, TitleItemHorizontalAlignment.Instance, TitleItemVerticalAlignmentIdentity.Instance, TitleItemVerticalAlignment.Instance, TitleItemExpandIdentity.Instance, TitleItemExpand.Instance, TitleItemControlIdentity.Instance, TitleItemControl.Instance, techLabel));

        var mineScalars = ApplyOption(Scalars.empty(), SubtitleTextIdentity.Instance, SubtitleText.Instance, FSharpOption<string>.Some("Mine"));
        mineScalars = ApplyOption(mineScalars, SubtitleWrapIdentity.Instance, SubtitleWrap.Instance, noWrap);
        mineScalars = ApplyOption(mineScalars, SubtitleTextAlignmentIdentity.Instance, SubtitleTextAlignment.Instance, noTextAlignment);
        mineScalars = ApplyOption(mineScalars, SubtitleHorizontalAlignIdentity.Instance, SubtitleHorizontalAlign.Instance, noHorizontalAlign);
        mineScalars = ApplyOption(mineScalars, SubtitleVerticalAlignmentIdentity.Instance, SubtitleVerticalAlignment.Instance, noVerticalAlignment);
        mineScalars = ApplyOption(mineScalars, SubtitleVerticalAlignIdentity.Instance, SubtitleVerticalAlign.Instance, noVerticalAlign);
        var mineLabel = new WidgetBuilder<Msg, ILabel>(
            Fabulous.Eto.Label.WidgetKey,
            (mineScalars,
             Children(SubtitleOptionIdentity.Instance, OptionModule.Map(SubtitleFont.Instance, noFont), OptionModule.Map(SubtitleCursor.Instance, noCursor)),
             FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));
        // The subtitle label gets its own Load handler, also built from the current model.
        mineLabel = AddScalar(mineLabel, new ScalarAttribute(Fabulous.Eto.Control.Load.Key, new SubtitleLoadHandler(model), 0UL));
        // The colour is parsed from the hex string on each call, then stored as the label's text
        // colour.
        mineLabel = AddScalar(mineLabel, new ScalarAttribute(Fabulous.Eto.TextControl.TextColor.Key, Drawing.Color.Parse("#2937f0"), 0UL));
        var mineItem = Single(StackItem(SubtitleItemHorizontalAlignmentIdentity.Instance, SubtitleItemHorizontalAlignment.Instance, rx.fkk, ry.fkl, rz.fkm, sa.fkn, sb.fko, sc.fkp, mineLabel));

        // Combine nests to the right, so the brand row's children appear in the order logo, title
        // label, subtitle label.
        var brand = WithItems(brandRow, Combine(logoItem, Combine(techItem, mineItem)));
        // Eto's Padding(horizontal, vertical) gives 20 on the left and right and 0 on the top and
        // bottom.
        brand = AddScalar(brand, new ScalarAttribute(Fabulous.Eto.Panel.Padding.Key, new Drawing.Padding(20, 0), 0UL));
        var brandItem = Single(StackItem(sd.fkq, se.fkr, sf.fks, sg.fkt, sh.fku, si.fkv, sj.fkw, sk.fkx, brand));

        // Account entries are only shown when logged in
        var accountItems = Helper.coreClient.Model.LoginToken != null
            ? deviceEntries(model, null)
            : new Content<Msg>(Widgets.Empty);

        // The active flag comes from F# generic equality between the model's fvl and the Downloads
        // url.
        var downloadsItem = Single(sidebarEntry(
            Shared.Icon.Download,
            "Downloads",
            Urls.Global.Url.Downloads,
            model.fvl.Equals(Urls.Global.Url.Downloads, LanguagePrimitives.GenericEqualityComparer)));

        // Spacer pushing the settings button to the bottom
        FSharpOption<int> noInt = null;
        var spacerScalars = ApplyOption(Scalars.empty(), sl.fky, sm.fkz, FSharpOption<Forms.Orientation>.Some(Forms.Orientation.Vertical));
        spacerScalars = ApplyOption(spacerScalars, sn.fla, so.flb, noInt);
        spacerScalars = ApplyOption(spacerScalars, sp.flc, sq.fld, noHorizontalAlignment);
        spacerScalars = ApplyOption(spacerScalars, sr.fle, ss.flf, noVerticalAlignment);
        var spacerLayout = new CollectionBuilder<Msg, IStackLayout, IControl>(Fabulous.Eto.StackLayout.WidgetKey, ApplyOption(spacerScalars, st.flg, su.flh, noFlag), Fabulous.Eto.StackLayout.Items);
        // With no children, ToItemArray maps the empty Content to a count of 0 and a null array.
        var spacer = WithItems(spacerLayout, new Content<Msg>(Widgets.Empty));
        var spacerItemBuilder = StackItem(sv.fli, sw.flj, sx.flk, sy.fll, sz.flm, ta.fln, tb.flo, tc.flp, spacer);
        // StackItem always applies the no-expand update, so Expand is appended afterwards. This
        // lets the spacer item take the leftover height.
        spacerItemBuilder = AddScalar(spacerItemBuilder, new ScalarAttribute(Fabulous.Eto.StackLayoutItem.Expand.Key, null, 1UL));
        var spacerItem = Single(spacerItemBuilder);

        // Settings uses the same equality test against its own url to decide whether it is shown
        // as active.
        var settingsItem = Single(sidebarEntry(
            Shared.Icon.Settings,
            "Settings",
            Urls.Global.Url.Settings,
            model.fvl.Equals(Urls.Global.Url.Settings, LanguagePrimitives.GenericEqualityComparer)));

        // The sidebar children come out in the order brand, account entries, Downloads, spacer,
        // Settings. When there is no login token, accountItems is empty and adds nothing.
        var sidebarItems = Combine(brandItem, Combine(accountItems, Combine(downloadsItem, Combine(spacerItem, settingsItem))));
        var sidebarLayout = WithItems(sidebar, sidebarItems);
        // Padding(0, 20) puts space above and below the sidebar column but none at its sides.
        sidebarLayout = AddScalar(sidebarLayout, new ScalarAttribute(Fabulous.Eto.Panel.Padding.Key, new Drawing.Padding(0, 20), 0UL));

        // Splitter holding the side panel and the page content
        FSharpOption<Forms.Orientation> noOrientation = null;
        FSharpOption<double> noDouble = null;
        FSharpOption<FSharpFunc<int, FSharpFunc<EventArgs, Msg>>> noPositionChanged = null;
        FSharpOption<FSharpFunc<Forms.Splitter, FSharpFunc<Forms.SplitterPositionChangingEventArgs, Msg>>> noPositionChanging = null;
        FSharpOption<FSharpFunc<Forms.Splitter, FSharpFunc<EventArgs, Msg>>> noSplitterEvent = null;

        var splitterScalars = ApplyOption(Scalars.empty(), td.flq, te.flr, noOrientation);
        // With Panel1 fixed, Eto keeps the sidebar's size when the window resizes and gives the
        // change to the content panel.
        splitterScalars = ApplyOption(splitterScalars, tf.fls, tg.flt, FSharpOption<Forms.SplitterFixedPanel>.Some(Forms.SplitterFixedPanel.Panel1));
        splitterScalars = ApplyOption(splitterScalars, th.flu, ti.flv, noDouble);
        splitterScalars = ApplyOption(splitterScalars, tj.flw, tk.flx, noInt);
        splitterScalars = ApplyOption(splitterScalars, tl.fly, tm.flz, FSharpOption<int>.Some(250));
        splitterScalars = ApplyOption(splitterScalars, tn.fma, to.fmb, noInt);
        splitterScalars = ApplyOption(splitterScalars, tp.fmc, tr.fmd, noPositionChanging);
        splitterScalars = ApplyOption(splitterScalars, ts.fme, tu.fmf, noSplitterEvent);
        splitterScalars = ApplyOption(splitterScalars, tv.fmg, tx.fmh, noSplitterEvent);
        // Position carries no value and no change handler, because both options passed in are
        // None.
        var position = new ValueEventData<int, EventArgs>(noInt, OptionModule.Map(ty.fmi, noPositionChanged));
        // Scalars.add takes the list by reference and returns the extended list, which is stored
        // back.
        splitterScalars = Scalars.add(ref splitterScalars, new ScalarAttribute(Fabulous.Eto.Splitter.PositionWithEvent.Key, position, 0UL));

        // The chooser is applied to the three optional children (sidebar, content and the None
        // cursor), and Children keeps only the Some results.
        var splitter = new WidgetBuilder<Msg, ISplitter>(
            Fabulous.Eto.Splitter.WidgetKey,
            (splitterScalars,
             Children(tz.fmj,
                 OptionModule.Map(ua.fmk, FSharpOption<WidgetBuilder<Msg, IStackLayout>>.Some(sidebarLayout)),
                 OptionModule.Map(ub.fml, FSharpOption<WidgetBuilder<Msg, IScrollable>>.Some(content)),
                 OptionModule.Map(ControlCursorAttribute.Instance, noCursor)),
             FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));
        // The builder is retyped to IControl with the same key and attributes, so callers can
        // place the splitter wherever a control is expected.
        return new WidgetBuilder<Msg, IControl>(splitter.Key, splitter.Attributes);
    }

    /// <summary>
    /// The chosen update is applied to scalars. For example, a None value runs whenNone, and
    /// Some(10) runs whenSome applied to 10.
    /// </summary>
    private static Scalars ApplyOption<T>(Scalars scalars, ScalarsUpdate whenNone, FSharpFunc<T, ScalarsUpdate> whenSome, FSharpOption<T> value) =>
        OptionModule.DefaultValue(whenNone, OptionModule.Map(whenSome, value)).Invoke(scalars);

    /// <summary>
    /// ArrayModule.Choose keeps only the Some results of the chooser. The result is always
    /// ValueSome, even when every input is None and the array is empty.
    /// </summary>
    private static FSharpValueOption<WidgetAttribute[]> Children(FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>> chooser, params FSharpOption<WidgetAttribute>[] attributes) =>
        FSharpValueOption<WidgetAttribute[]>.NewValueSome(ArrayModule.Choose(chooser, attributes));

    /// <summary>
    /// The builder's attribute triple is taken apart, the scalar is added, and a builder with the
    /// same key is built from the new triple. Widgets and collections pass through unchanged.
    /// </summary>
    private static WidgetBuilder<Msg, TMarker> AddScalar<TMarker>(WidgetBuilder<Msg, TMarker> builder, ScalarAttribute attribute)
    {
        var (scalars, widgets, collections) = builder.Attributes;
        return new WidgetBuilder<Msg, TMarker>(builder.Key, (Scalars.add(ref scalars, attribute), widgets, collections));
    }

    /// <summary>
    /// The builder is compiled to a Widget here, so later changes to that builder do not reach this
    /// Content.
    /// </summary>
    private static Content<Msg> Single<TMarker>(WidgetBuilder<Msg, TMarker> builder) =>
        new Content<Msg>(Widgets.NewOne(builder.Compile()));

    /// <summary>
    /// combineMut works on a local variable holding the first Content's widgets, and the result is
    /// wrapped in a new Content.
    /// </summary>
    private static Content<Msg> Combine(Content<Msg> first, Content<Msg> second)
    {
        var widgets = first.Widgets;
        return new Content<Msg>(Fabulous.StackAllocatedCollections.MutStackArray1.combineMut(ref widgets, second.Widgets));
    }

    /// <summary>
    /// This maps the stack array to the count and array pair that WidgetCollectionAttribute takes.
    /// Tag 1 holds a single widget, which becomes (1, one-element array). Tag 2 already stores the
    /// pair. Any other tag gives (0, null).
    /// </summary>
    private static ValueTuple<ushort, Widget[]> ToItemArray(Widgets widgets)
    {
        switch (widgets.Tag)
        {
            case 1:
                return (1, new[] { widgets.one });
            case 2:
                return widgets.Item;
            default:
                return (0, null);
        }
    }

    /// <summary>
    /// The children become the only collection attribute, under the Items key kept by the
    /// CollectionBuilder. No widget attributes are set, and the scalars carry over as they are.
    /// </summary>
    private static WidgetBuilder<Msg, IStackLayout> WithItems(CollectionBuilder<Msg, IStackLayout, IControl> builder, Content<Msg> items)
    {
        var collection = new WidgetCollectionAttribute(builder.Attr.Key, ToItemArray(items.Widgets));
        return new WidgetBuilder<Msg, IStackLayout>(
            builder.WidgetKey,
            (builder.Scalars,
             FSharpValueOption<WidgetAttribute[]>.ValueNone,
             FSharpValueOption<WidgetCollectionAttribute[]>.NewValueSome(new[] { collection })));
    }

    /// <summary>
    /// The alignment and expand options are None locals, so this always applies the three "no"
    /// updates. Callers that need Expand append it with AddScalar afterwards.
    /// </summary>
    private static WidgetBuilder<Msg, IStackLayoutItem> StackItem<TChild>(
        ScalarsUpdate noHorizontalAlignment, FSharpFunc<Forms.HorizontalAlignment?, ScalarsUpdate> setHorizontalAlignment,
        ScalarsUpdate noVerticalAlignment, FSharpFunc<Forms.VerticalAlignment?, ScalarsUpdate> setVerticalAlignment,
        ScalarsUpdate noExpand, FSharpFunc<bool, ScalarsUpdate> setExpand,
        FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>> chooser,
        FSharpFunc<WidgetBuilder<Msg, TChild>, WidgetAttribute> toAttribute,
        WidgetBuilder<Msg, TChild> child)
    {
        FSharpOption<Forms.HorizontalAlignment?> horizontalAlignment = null;
        FSharpOption<Forms.VerticalAlignment?> verticalAlignment = null;
        FSharpOption<bool> expand = null;
        var scalars = ApplyOption(Scalars.empty(), noHorizontalAlignment, setHorizontalAlignment, horizontalAlignment);
        scalars = ApplyOption(scalars, noVerticalAlignment, setVerticalAlignment, verticalAlignment);
        scalars = ApplyOption(scalars, noExpand, setExpand, expand);
        // The child goes through toAttribute and then the chooser, so a chooser that returns None
        // leaves the item without a child.
        return new WidgetBuilder<Msg, IStackLayoutItem>(
            Fabulous.Eto.StackLayoutItem.WidgetKey,
            (scalars,
             Children(chooser, OptionModule.Map(toAttribute, FSharpOption<WidgetBuilder<Msg, TChild>>.Some(child))),
             FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));
    }
}
