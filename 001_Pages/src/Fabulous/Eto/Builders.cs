// Fabulous.Eto, the Eto widget set for Fabulous (not served here), written from its callers in
// 001_Pages: the builder functions and helper modules, each option (None = null) adding one attribute.
using System;
using System.Linq;
using Fabulous.StackAllocatedCollections.StackList;
using Microsoft.FSharp.Core;
using static Fabulous.ScalarAttributeDefinitions;
using static Fabulous.WidgetAttributeDefinitions;
using Forms = Eto.Forms;
using Drawing = Eto.Drawing;

namespace Fabulous.Eto
{
    /// <summary>
    /// Shared plumbing for every public builder below: options become scalars, optional child
    /// builders become compiled widget attributes, and the pieces are assembled into WidgetBuilder
    /// or CollectionBuilder values. Nothing here holds state; each call returns a new value.
    /// </summary>
    internal static class Build
    {
        /// <summary>
        /// A None option is null at runtime, so the list comes back untouched and an omitted named
        /// argument adds no attribute at all. For Some, the factory (usually a definition's
        /// WithValue) makes the scalar, e.g. Some "OK" with Button.Text.WithValue gives the Text
        /// scalar. StackList.add works on this parameter's by-ref copy, so only the returned list
        /// carries the new entry; callers must chain on the result, as every builder here does.
        /// </summary>
        internal static StackList<ScalarAttribute> Add<T>(this StackList<ScalarAttribute> scalars, FSharpOption<T> option, Func<T, ScalarAttribute> attribute) =>
            option == null ? scalars : StackList<ScalarAttribute>.add(ref scalars, attribute(option.Value));

        /// <summary>
        /// Compiles an optional child builder under its attribute definition at the moment the
        /// parent is built. None returns null rather than an attribute, and Widget drops those
        /// nulls, so an omitted font or cursor leaves no widget attribute behind.
        /// </summary>
        internal static FSharpOption<WidgetAttribute> Child<TMsg, TMarker>(WidgetAttributeDefinition definition, FSharpOption<WidgetBuilder<TMsg, TMarker>> builder) =>
            builder == null ? null : FSharpOption<WidgetAttribute>.Some(definition.WithValue(builder.Value.Compile()));

        /// <summary>
        /// Collects the non-null children into the widget array in argument order and always leaves
        /// the collection slot None; widgets with item lists go through Layout and
        /// CollectionBuilder instead. Example: a Button with font None and cursor Some gets a
        /// widget array of one entry, the cursor; with both None the array is empty rather than
        /// absent.
        /// </summary>
        internal static WidgetBuilder<TMsg, TMarker> Widget<TMsg, TMarker>(int key, StackList<ScalarAttribute> scalars, params FSharpOption<WidgetAttribute>[] children) =>
            new WidgetBuilder<TMsg, TMarker>(key, (scalars,
                FSharpValueOption<WidgetAttribute[]>.Some(children.Where(child => child != null).Select(child => child.Value).ToArray()),
                FSharpValueOption<WidgetCollectionAttribute[]>.None));

        /// <summary>A typed handler boxed to the object-returning form the event attributes keep.</summary>
        internal static FSharpFunc<TSender, FSharpFunc<TEventArgs, object>> Box<TSender, TEventArgs, TMsg>(FSharpFunc<TSender, FSharpFunc<TEventArgs, TMsg>> handler) =>
            FuncConvert.FromFunc<TSender, TEventArgs, object>((sender, args) => handler.Invoke(sender).Invoke(args));

        /// <summary>
        /// Wraps any control builder in a StackLayoutItem widget. The alignments are nullable enums
        /// inside options, so None adds nothing while Some(null) still adds an attribute whose
        /// value is null. The object type argument only selects the one shared definition, which
        /// the accessors return whatever T is. A None control gives an item with no Control child.
        /// </summary>
        internal static WidgetBuilder<TMsg, IStackLayoutItem> Item<TMsg, TMarker>(FSharpOption<WidgetBuilder<TMsg, TMarker>> control,
            FSharpOption<Forms.HorizontalAlignment?> horizontalAlignment, FSharpOption<Forms.VerticalAlignment?> verticalAlignment, FSharpOption<bool> expand) =>
            Widget<TMsg, IStackLayoutItem>(StackLayoutItem.WidgetKey, StackList<ScalarAttribute>.empty()
                    .Add(horizontalAlignment, StackLayoutItem.HorizontalAlignment<object>().WithValue)
                    .Add(verticalAlignment, StackLayoutItem.VerticalAlignment<object>().WithValue)
                    .Add(expand, StackLayoutItem.Expand.WithValue),
                Child(StackLayoutItem.Control, control));

        /// <summary>
        /// Builds the StackLayout collection builder from five optional scalars; its children are
        /// later applied through StackLayout.Items, whose sync wraps bare controls in new layout
        /// items. TItem only fixes which marker the children must carry: IStackLayoutItem for
        /// View.StackLayout, IControl for LayoutHelpers.stackLayout, which takes its parameters in
        /// another order and reorders them when calling here.
        /// </summary>
        internal static CollectionBuilder<TMsg, IStackLayout, TItem> Layout<TMsg, TItem>(FSharpOption<Forms.Orientation> orientation, FSharpOption<int> spacing,
            FSharpOption<Forms.HorizontalAlignment> horizontalContentAlignment, FSharpOption<Forms.VerticalAlignment> verticalContentAlignment, FSharpOption<bool> alignLabels) =>
            new CollectionBuilder<TMsg, IStackLayout, TItem>(StackLayout.WidgetKey, StackList<ScalarAttribute>.empty()
                    .Add(orientation, StackLayout.Orientation.WithValue)
                    .Add(spacing, StackLayout.Spacing.WithValue)
                    .Add(horizontalContentAlignment, StackLayout.HorizontalContentAlignment.WithValue)
                    .Add(verticalContentAlignment, StackLayout.VerticalContentAlignment.WithValue)
                    .Add(alignLabels, StackLayout.AlignLabels.WithValue),
                StackLayout.Items);
    }

    public static partial class StackLayoutItem
    {
        /// <summary>
        /// Overload that admits only a label as the item's control; the body is the generic
        /// Build.Item.
        /// </summary>
        public static WidgetBuilder<TMsg, IStackLayoutItem> Label<TMsg>(FSharpOption<WidgetBuilder<TMsg, ILabel>> control,
            FSharpOption<Forms.HorizontalAlignment?> horizontalAlignment, FSharpOption<Forms.VerticalAlignment?> verticalAlignment, FSharpOption<bool> expand) =>
            Build.Item(control, horizontalAlignment, verticalAlignment, expand);
    }

    public static partial class View
    {
        /// <summary>
        /// Each Some option becomes one scalar in argument order; Width and Height go through
        /// Button.Width and Button.Height, which are the same definitions as Control.Width and
        /// Control.Height. The click handler returns TMsg, so it is boxed to return object, the
        /// type Button.Click stores. Font and cursor become compiled child widgets, not scalars.
        /// Example: text Some "Go" with everything else None yields one scalar and an empty widget
        /// array.
        /// </summary>
        public static WidgetBuilder<TMsg, IButton> Button<TMsg>(FSharpOption<string> text, FSharpOption<Drawing.Image> image, FSharpOption<Forms.ButtonImagePosition> imagePosition,
            FSharpOption<Drawing.Size> size, FSharpOption<Drawing.Size> minimumSize, FSharpOption<int> width, FSharpOption<int> height,
            FSharpOption<FSharpFunc<Forms.Button, FSharpFunc<EventArgs, TMsg>>> click, FSharpOption<WidgetBuilder<TMsg, IFont>> font, FSharpOption<WidgetBuilder<TMsg, ICursor>> cursor) =>
            Build.Widget<TMsg, IButton>(Fabulous.Eto.Button.WidgetKey, StackList<ScalarAttribute>.empty()
                    .Add(text, Fabulous.Eto.Button.Text.WithValue)
                    .Add(image, Fabulous.Eto.Button.Image.WithValue)
                    .Add(imagePosition, Fabulous.Eto.Button.ImagePosition.WithValue)
                    .Add(size, Fabulous.Eto.Button.Size.WithValue)
                    .Add(minimumSize, Fabulous.Eto.Button.MinimumSize.WithValue)
                    .Add(width, Fabulous.Eto.Button.Width.WithValue)
                    .Add(height, Fabulous.Eto.Button.Height.WithValue)
                    .Add(click, handler => Fabulous.Eto.Button.Click.WithValue(Build.Box(handler))),
                Build.Child(CommonControl.Font, font), Build.Child(Fabulous.Eto.Control.Cursor, cursor));

        /// <summary>
        /// The three StackLayoutItem overloads here differ only in the marker their control must
        /// carry (button, stack layout, spinner); all share the Build.Item body, so the marker
        /// limits what compiles and changes nothing at runtime.
        /// </summary>
        public static WidgetBuilder<TMsg, IStackLayoutItem> StackLayoutItem<TMsg>(FSharpOption<WidgetBuilder<TMsg, IButton>> control,
            FSharpOption<Forms.HorizontalAlignment?> horizontalAlignment, FSharpOption<Forms.VerticalAlignment?> verticalAlignment, FSharpOption<bool> expand) =>
            Build.Item(control, horizontalAlignment, verticalAlignment, expand);

        /// <summary>
        /// A stack layout as the item's control, which lets layouts nest inside layouts.
        /// </summary>
        public static WidgetBuilder<TMsg, IStackLayoutItem> StackLayoutItem<TMsg>(FSharpOption<WidgetBuilder<TMsg, IStackLayout>> control,
            FSharpOption<Forms.HorizontalAlignment?> horizontalAlignment, FSharpOption<Forms.VerticalAlignment?> verticalAlignment, FSharpOption<bool> expand) =>
            Build.Item(control, horizontalAlignment, verticalAlignment, expand);

        /// <summary>
        /// A spinner as the item's control; same body as the two overloads above.
        /// </summary>
        public static WidgetBuilder<TMsg, IStackLayoutItem> StackLayoutItem<TMsg>(FSharpOption<WidgetBuilder<TMsg, ISpinner>> control,
            FSharpOption<Forms.HorizontalAlignment?> horizontalAlignment, FSharpOption<Forms.VerticalAlignment?> verticalAlignment, FSharpOption<bool> expand) =>
            Build.Item(control, horizontalAlignment, verticalAlignment, expand);

        /// <summary>
        /// Option form returning a CollectionBuilder whose children must be IStackLayoutItem
        /// builders, so a bare control has to be wrapped with one of the StackLayoutItem overloads
        /// first.
        /// </summary>
        public static CollectionBuilder<TMsg, IStackLayout, IStackLayoutItem> StackLayout<TMsg>(FSharpOption<Forms.Orientation> orientation, FSharpOption<int> spacing,
            FSharpOption<Forms.HorizontalAlignment> horizontalContentAlignment, FSharpOption<Forms.VerticalAlignment> verticalContentAlignment, FSharpOption<bool> alignLabels) =>
            Build.Layout<TMsg, IStackLayoutItem>(orientation, spacing, horizontalContentAlignment, verticalContentAlignment, alignLabels);

        /// <summary>
        /// Only Enabled and the cursor child; Spinner.Enabled puts back true when its attribute is
        /// removed, so dropping the option leaves the spinner enabled rather than disabled.
        /// </summary>
        public static WidgetBuilder<TMsg, ISpinner> Spinner<TMsg>(FSharpOption<bool> enabled, FSharpOption<WidgetBuilder<TMsg, ICursor>> cursor) =>
            Build.Widget<TMsg, ISpinner>(Fabulous.Eto.Spinner.WidgetKey, StackList<ScalarAttribute>.empty().Add(enabled, Fabulous.Eto.Spinner.Enabled.WithValue),
                Build.Child(Fabulous.Eto.Control.Cursor, cursor));

        /// <summary>
        /// The stack layout becomes the single cell of a one-by-one table (see DynamicControl), and
        /// xScale and yScale set that column's and row's scaling; Some(null) reaches the definition
        /// as null, which it turns into false.
        /// </summary>
        public static WidgetBuilder<TMsg, IDynamicControl> DynamicControl<TMsg>(FSharpOption<WidgetBuilder<TMsg, IStackLayout>> control, FSharpOption<bool?> xScale, FSharpOption<bool?> yScale) =>
            Build.Widget<TMsg, IDynamicControl>(Fabulous.Eto.DynamicControl.WidgetKey, StackList<ScalarAttribute>.empty()
                    .Add(xScale, DynamicItem.XScale<object>().WithValue)
                    .Add(yScale, DynamicItem.YScale<object>().WithValue),
                Build.Child(Fabulous.Eto.DynamicControl.Control, control));

        /// <summary>
        /// Unlike the option builders, the size is always set: width and height make a Some Size,
        /// while sizeChanged None stores no handler. The ValueEvent definition writes the size only
        /// when it differs from the control's current Size and raises the handler with the
        /// control's current Size on SizeChanged. Example: width 200, height 100 and None set the
        /// control to 200 by 100 and report nothing.
        /// </summary>
        public static WidgetBuilder<TMsg, TMarker> SizeWithEvent<TMsg, TMarker>(this WidgetBuilder<TMsg, TMarker> builder, int width, int height, FSharpOption<FSharpFunc<Drawing.Size, FSharpFunc<EventArgs, TMsg>>> sizeChanged) =>
            builder.AddScalar(Fabulous.Eto.Control.SizeWithEvent.WithValue(new ValueEventData<Drawing.Size, EventArgs>(
                FSharpOption<Drawing.Size>.Some(new Drawing.Size(width, height)), sizeChanged == null ? null : FSharpOption<FSharpFunc<Drawing.Size, FSharpFunc<EventArgs, object>>>.Some(Build.Box(sizeChanged.Value)))));

        /// <summary>
        /// Modifier form: always adds the Expand scalar, where the option form adds it only for
        /// Some.
        /// </summary>
        public static WidgetBuilder<TMsg, IStackLayoutItem> Expand<TMsg>(this WidgetBuilder<TMsg, IStackLayoutItem> builder, bool value) =>
            builder.AddScalar(Fabulous.Eto.StackLayoutItem.Expand.WithValue(value));

        /// <summary>
        /// true makes the table's single column scale; false turns that scaling off.
        /// </summary>
        public static WidgetBuilder<TMsg, IDynamicControl> XScale<TMsg>(this WidgetBuilder<TMsg, IDynamicControl> builder, bool value) =>
            builder.AddScalar(DynamicItem.XScale<object>().WithValue(value));

        /// <summary>
        /// The same for the table's single row.
        /// </summary>
        public static WidgetBuilder<TMsg, IDynamicControl> YScale<TMsg>(this WidgetBuilder<TMsg, IDynamicControl> builder, bool value) =>
            builder.AddScalar(DynamicItem.YScale<object>().WithValue(value));

        // The named-argument builders and modifiers of the sidebar entry (Content.Eto.cs).
        public static WidgetBuilder<TMsg, IStackLayoutItem> StackLayoutItem<TMsg, TMarker>(WidgetBuilder<TMsg, TMarker> Content) =>
            Build.Item(FSharpOption<WidgetBuilder<TMsg, TMarker>>.Some(Content), null, null, null);

        /// <summary>
        /// Named-argument form: sets orientation, spacing and vertical content alignment, leaves
        /// horizontal content alignment and AlignLabels unset, then runs the collection builder on
        /// the compiled items. Items are compiled eagerly here in array order, and that order
        /// becomes the layout's item order once StackLayout.Items syncs; an empty array gives a
        /// layout with no items.
        /// </summary>
        public static WidgetBuilder<TMsg, IStackLayout> StackLayout<TMsg>(Forms.Orientation Orientation, int Spacing, Forms.VerticalAlignment VerticalContentAlignment, WidgetBuilder<TMsg, IStackLayoutItem>[] Items) =>
            Build.Layout<TMsg, IStackLayoutItem>(FSharpOption<Forms.Orientation>.Some(Orientation), FSharpOption<int>.Some(Spacing), null, FSharpOption<Forms.VerticalAlignment>.Some(VerticalContentAlignment), null)
                .Run(new Content<TMsg>(StackAllocatedCollections.MutStackArray1.T<Widget>.NewMany(((ushort)Items.Length, Items.Select(item => item.Compile()).ToArray()))));

        /// <summary>
        /// Built directly around the one Image scalar rather than through Build.Widget.
        /// </summary>
        public static WidgetBuilder<TMsg, IImageView> ImageView<TMsg>(Drawing.Image Image) =>
            new WidgetBuilder<TMsg, IImageView>(Fabulous.Eto.ImageView.WidgetKey, Fabulous.Eto.ImageView.Image.WithValue(Image));

        /// <summary>
        /// Starts from the Text scalar and adds VerticalAlign, which writes the label's
        /// VerticalAlignment property; both values are required here.
        /// </summary>
        public static WidgetBuilder<TMsg, ILabel> Label<TMsg>(string Text, Forms.VerticalAlign VerticalAlignment) =>
            new WidgetBuilder<TMsg, ILabel>(Fabulous.Eto.Label.WidgetKey, Fabulous.Eto.Label.Text.WithValue(Text)).AddScalar(Fabulous.Eto.Label.VerticalAlign.WithValue(VerticalAlignment));

        /// <summary>
        /// Width and Height modifiers accept any marker and go through the Control definitions,
        /// which write -1 back when the attribute is later removed.
        /// </summary>
        public static WidgetBuilder<TMsg, TMarker> Height<TMsg, TMarker>(this WidgetBuilder<TMsg, TMarker> builder, int value) => builder.AddScalar(Fabulous.Eto.Control.Height.WithValue(value));

        /// <summary>
        /// Same pattern as Height, with the same -1 unset value.
        /// </summary>
        public static WidgetBuilder<TMsg, TMarker> Width<TMsg, TMarker>(this WidgetBuilder<TMsg, TMarker> builder, int value) => builder.AddScalar(Fabulous.Eto.Control.Width.WithValue(value));

        /// <summary>
        /// The mouse modifiers take handlers that already return object, so, unlike Button's click,
        /// nothing is boxed here. Each uses an Event definition: the control is subscribed once, on
        /// the first render that sets it, and later renders only swap the stored handler.
        /// </summary>
        public static WidgetBuilder<TMsg, TMarker> MouseEnter<TMsg, TMarker>(this WidgetBuilder<TMsg, TMarker> builder, FSharpFunc<Forms.Control, FSharpFunc<Forms.MouseEventArgs, object>> handler) =>
            builder.AddScalar(Fabulous.Eto.Control.MouseEnter.WithValue(handler));

        /// <summary>
        /// Same as MouseEnter, for the MouseLeave event.
        /// </summary>
        public static WidgetBuilder<TMsg, TMarker> MouseLeave<TMsg, TMarker>(this WidgetBuilder<TMsg, TMarker> builder, FSharpFunc<Forms.Control, FSharpFunc<Forms.MouseEventArgs, object>> handler) =>
            builder.AddScalar(Fabulous.Eto.Control.MouseLeave.WithValue(handler));

        public static WidgetBuilder<TMsg, TMarker> MouseDown<TMsg, TMarker>(this WidgetBuilder<TMsg, TMarker> builder, FSharpFunc<Forms.Control, FSharpFunc<Forms.MouseEventArgs, object>> handler) =>
            builder.AddScalar(Fabulous.Eto.Control.MouseDown.WithValue(handler));

        /// <summary>
        /// Removing the attribute writes back default(Color).
        /// </summary>
        public static WidgetBuilder<TMsg, TMarker> BackgroundColor<TMsg, TMarker>(this WidgetBuilder<TMsg, TMarker> builder, Drawing.Color value) => builder.AddScalar(Fabulous.Eto.Control.BackgroundColor.WithValue(value));

        /// <summary>
        /// Removing the attribute writes back true, the definition's unset value.
        /// </summary>
        public static WidgetBuilder<TMsg, IStackLayout> AlignLabels<TMsg>(this WidgetBuilder<TMsg, IStackLayout> builder, bool value) => builder.AddScalar(Fabulous.Eto.StackLayout.AlignLabels.WithValue(value));

        /// <summary>
        /// Goes through Panel.Padding, which casts the target to an Eto Panel, so the builder's
        /// control must be a Panel or a subclass of it.
        /// </summary>
        public static WidgetBuilder<TMsg, TMarker> Padding<TMsg, TMarker>(this WidgetBuilder<TMsg, TMarker> builder, Drawing.Padding value) => builder.AddScalar(Panel.Padding.WithValue(value));

        /// <summary>
        /// The non-null value is stored through the nullable definition that Build.Item also uses,
        /// so both forms set the same attribute.
        /// </summary>
        public static WidgetBuilder<TMsg, IStackLayoutItem> HorizontalAlignment<TMsg>(this WidgetBuilder<TMsg, IStackLayoutItem> builder, Forms.HorizontalAlignment value) =>
            builder.AddScalar(Fabulous.Eto.StackLayoutItem.HorizontalAlignment<object>().WithValue(value));
    }

    /// <summary>
    /// Builders with the same results as View's, with their own parameter orders; EtoBuildHelpers
    /// forwards to them.
    /// </summary>
    public static class EtoViewElements
    {
        /// <summary>
        /// HorizontalAlign and TextAlignment both write the label's TextAlignment property, and
        /// VerticalAlignment and VerticalAlign both write its VerticalAlignment property, so two
        /// Some options in a pair target one property through two different attributes. Font and
        /// cursor become child widgets.
        /// </summary>
        public static WidgetBuilder<TMsg, ILabel> Label<TMsg>(FSharpOption<string> text, FSharpOption<Forms.WrapMode> wrap, FSharpOption<Forms.TextAlignment> textAlignment,
            FSharpOption<Forms.HorizontalAlign> horizontalAlign, FSharpOption<Forms.VerticalAlignment> verticalAlignment, FSharpOption<Forms.VerticalAlign> verticalAlign,
            FSharpOption<WidgetBuilder<TMsg, IFont>> font, FSharpOption<WidgetBuilder<TMsg, ICursor>> cursor) =>
            Build.Widget<TMsg, ILabel>(Fabulous.Eto.Label.WidgetKey, StackList<ScalarAttribute>.empty()
                    .Add(text, Fabulous.Eto.Label.Text.WithValue)
                    .Add(wrap, Fabulous.Eto.Label.Wrap.WithValue)
                    .Add(textAlignment, Fabulous.Eto.Label.TextAlignment.WithValue)
                    .Add(horizontalAlign, Fabulous.Eto.Label.HorizontalAlign.WithValue)
                    .Add(verticalAlignment, Fabulous.Eto.Label.VerticalAlignment.WithValue)
                    .Add(verticalAlign, Fabulous.Eto.Label.VerticalAlign.WithValue),
                Build.Child(CommonControl.Font, font), Build.Child(Control.Cursor, cursor));

        /// <summary>
        /// The control comes last here, after the three item options, unlike View's overloads.
        /// </summary>
        public static WidgetBuilder<TMsg, IStackLayoutItem> StackLayoutItem<TMsg>(FSharpOption<Forms.HorizontalAlignment?> horizontalAlignment,
            FSharpOption<Forms.VerticalAlignment?> verticalAlignment, FSharpOption<bool> expand, FSharpOption<WidgetBuilder<TMsg, ILabel>> control) =>
            Build.Item(control, horizontalAlignment, verticalAlignment, expand);
    }

    /// <summary>Named by its callers' using lines; they take nothing from it.</summary>
    public static class EtoCommonAttributes { }

    /// <summary>
    /// Lower-case entry points that forward to the builders above.
    /// </summary>
    public static class EtoBuildHelpers
    {
        /// <summary>
        /// Passes every argument through unchanged.
        /// </summary>
        public static WidgetBuilder<TMsg, ILabel> label<TMsg>(FSharpOption<string> text, FSharpOption<Forms.WrapMode> wrap, FSharpOption<Forms.TextAlignment> textAlignment,
            FSharpOption<Forms.HorizontalAlign> horizontalAlign, FSharpOption<Forms.VerticalAlignment> verticalAlignment, FSharpOption<Forms.VerticalAlign> verticalAlign,
            FSharpOption<WidgetBuilder<TMsg, IFont>> font, FSharpOption<WidgetBuilder<TMsg, ICursor>> cursor) =>
            EtoViewElements.Label(text, wrap, textAlignment, horizontalAlign, verticalAlignment, verticalAlign, font, cursor);

        /// <summary>
        /// Uses the shared TextControl and Control definitions, as PasswordBox defines only its
        /// widget key. TextControl.Text turns null into an empty string, so removing the text
        /// clears the box instead of leaving the old value.
        /// </summary>
        public static WidgetBuilder<TMsg, IPasswordBox> passwordBox<TMsg>(FSharpOption<string> text, FSharpOption<Drawing.Color> textColor, FSharpOption<int> width, FSharpOption<int> height,
            FSharpOption<WidgetBuilder<TMsg, IFont>> font, FSharpOption<WidgetBuilder<TMsg, ICursor>> cursor) =>
            Build.Widget<TMsg, IPasswordBox>(PasswordBox.WidgetKey, StackList<ScalarAttribute>.empty()
                    .Add(text, TextControl.Text.WithValue)
                    .Add(textColor, TextControl.TextColor.WithValue)
                    .Add(width, Control.Width.WithValue)
                    .Add(height, Control.Height.WithValue),
                Build.Child(CommonControl.Font, font), Build.Child(Control.Cursor, cursor));

        /// <summary>
        /// Control first, like View's overloads; the LayoutHelpers version takes it last.
        /// </summary>
        public static WidgetBuilder<TMsg, IStackLayoutItem> stackLayoutItem<TMsg, TMarker>(FSharpOption<WidgetBuilder<TMsg, TMarker>> control,
            FSharpOption<Forms.HorizontalAlignment?> horizontalAlignment, FSharpOption<Forms.VerticalAlignment?> verticalAlignment, FSharpOption<bool> expand) =>
            Build.Item(control, horizontalAlignment, verticalAlignment, expand);
    }

    /// <summary>Layout helpers; the Downloads page names this module Helpers.</summary>
    public static class LayoutHelpers
    {
        /// <summary>
        /// Control last; the body is Build.Item as in every other item builder.
        /// </summary>
        public static WidgetBuilder<TMsg, IStackLayoutItem> stackLayoutItem<TMsg, TMarker>(FSharpOption<Forms.HorizontalAlignment?> horizontalAlignment,
            FSharpOption<Forms.VerticalAlignment?> verticalAlignment, FSharpOption<bool> expand, FSharpOption<WidgetBuilder<TMsg, TMarker>> control) =>
            Build.Item(control, horizontalAlignment, verticalAlignment, expand);

        /// <summary>
        /// Reorders its arguments into Build.Layout's order and types the children as IControl, so
        /// plain controls go into the collection directly; StackLayout.Items then wraps each one in
        /// a Forms.StackLayoutItem.
        /// </summary>
        public static CollectionBuilder<TMsg, IStackLayout, IControl> stackLayout<TMsg>(FSharpOption<int> spacing, FSharpOption<Forms.HorizontalAlignment> horizontalContentAlignment,
            FSharpOption<Forms.VerticalAlignment> verticalContentAlignment, FSharpOption<Forms.Orientation> orientation, FSharpOption<bool> alignLabels) =>
            Build.Layout<TMsg, IControl>(orientation, spacing, horizontalContentAlignment, verticalContentAlignment, alignLabels);

        /// <summary>
        /// Removed attributes write back 100 for MaxValue and 0 for MinValue and Value, per the
        /// ProgressBar definitions.
        /// </summary>
        public static WidgetBuilder<TMsg, IProgressBar> progressBar<TMsg>(FSharpOption<int> maxValue, FSharpOption<int> minValue, FSharpOption<int> value,
            FSharpOption<bool> indeterminate, FSharpOption<WidgetBuilder<TMsg, ICursor>> cursor) =>
            Build.Widget<TMsg, IProgressBar>(ProgressBar.WidgetKey, StackList<ScalarAttribute>.empty()
                    .Add(maxValue, ProgressBar.MaxValue.WithValue)
                    .Add(minValue, ProgressBar.MinValue.WithValue)
                    .Add(value, ProgressBar.Value.WithValue)
                    .Add(indeterminate, ProgressBar.Indeterminate.WithValue),
                Build.Child(Control.Cursor, cursor));
    }

    /// <summary>
    /// The four delegate options are stored as plain properties on the Eto cell, while the four
    /// event options return TMsg and are boxed first, as Button's click is. No children are passed,
    /// so the widget array is empty.
    /// </summary>
    public static class ViewBuilders
    {
        /// <summary>A grid cell whose controls the given functions create and fill.</summary>
        public static WidgetBuilder<TMsg, ICustomCell> CustomCell<TMsg>(FSharpOption<Func<Forms.CellEventArgs, Forms.Control>> createCell,
            FSharpOption<Action<Forms.CellEventArgs, Forms.Control>> configureCell, FSharpOption<Func<Forms.CellEventArgs, string>> getIdentifier,
            FSharpOption<Func<Forms.CellEventArgs, float>> getPreferredWidth, FSharpOption<FSharpFunc<Forms.CustomCell, FSharpFunc<Forms.CellPaintEventArgs, TMsg>>> paint,
            FSharpOption<FSharpFunc<Forms.CustomCell, FSharpFunc<Forms.CellEventArgs, TMsg>>> beginEdit, FSharpOption<FSharpFunc<Forms.CustomCell, FSharpFunc<Forms.CellEventArgs, TMsg>>> commitEdit,
            FSharpOption<FSharpFunc<Forms.CustomCell, FSharpFunc<Forms.CellEventArgs, TMsg>>> cancelEdit) =>
            Build.Widget<TMsg, ICustomCell>(Fabulous.Eto.CustomCell.WidgetKey, StackList<ScalarAttribute>.empty()
                .Add(createCell, Fabulous.Eto.CustomCell.CreateCell.WithValue)
                .Add(configureCell, Fabulous.Eto.CustomCell.ConfigureCell.WithValue)
                .Add(getIdentifier, Fabulous.Eto.CustomCell.GetIdentifier.WithValue)
                .Add(getPreferredWidth, Fabulous.Eto.CustomCell.GetPreferredWidth.WithValue)
                .Add(paint, handler => Fabulous.Eto.CustomCell.Paint.WithValue(Build.Box(handler)))
                .Add(beginEdit, handler => Fabulous.Eto.CustomCell.BeginEdit.WithValue(Build.Box(handler)))
                .Add(commitEdit, handler => Fabulous.Eto.CustomCell.CommitEdit.WithValue(Build.Box(handler)))
                .Add(cancelEdit, handler => Fabulous.Eto.CustomCell.CancelEdit.WithValue(Build.Box(handler))));
    }
}
