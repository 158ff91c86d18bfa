/*
 * Builds the "Password again" row of the login page as Fabulous widgets for Eto.Forms: a label and
 * a password box, each wrapped in a stack-layout item and returned together as one Content. The
 * scalar attributes of the label, the box and both items are built by threading a ScalarList
 * through ApplyOptional, one optional setting at a time. The password box then gets further
 * attributes appended through WithScalar. The box reads its text from model.Password2 and its
 * enabled state from model.Loading, and passes edits out through msgMap, so the caller's message
 * type T stays generic.
 */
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
        /// <summary>
        /// Applies one optional setting to a scalar list and returns the new list, so calls can be
        /// chained.
        /// </summary>
        private static ScalarList ApplyOptional<TValue>(
            FSharpFunc<ScalarList, ScalarList> whenNone,
            FSharpFunc<TValue, FSharpFunc<ScalarList, ScalarList>> whenSome,
            FSharpOption<TValue> value,
            ScalarList attributes)
        {
            // Map turns Some v into Some (whenSome v), and DefaultValue falls back to whenNone
            // when it gets None; the chosen function is then run on attributes. For example,
            // labelText = Some "Password again" runs the text setter, while wrap = null, which F#
            // treats as None, runs the wrap default.
            return OptionModule.DefaultValue(whenNone, OptionModule.Map(whenSome, value)).Invoke(attributes);
        }

        /// <summary>
        /// Returns a new builder with the same key and one extra scalar attribute; the widget and
        /// collection attributes are passed along as they are.
        /// </summary>
        private static WidgetBuilder<TMsg, TMarker> WithScalar<TMsg, TMarker>(WidgetBuilder<TMsg, TMarker> widget, ScalarAttribute attribute)
        {
            // Attributes is a triple of scalars, widget attributes and collection attributes, and
            // only the first part is changed here.
            var attributes = widget.Attributes;
            // The scalars are held in a local because ScalarList.add takes its list by ref.
            var scalars = attributes.Item1;
            return new WidgetBuilder<TMsg, TMarker>(widget.Key,
                (ScalarList.add(ref scalars, attribute), attributes.Item2, attributes.Item3));
        }

        /// <summary>
        /// Produces two widgets, the label item followed by the password-box item. model supplies
        /// the bound values, and unitVar is not read.
        /// </summary>
        internal static Content<T> passwordAgainFields<T>(Types.Model model, FSharpFunc<Types.Msg, T> msgMap, Unit unitVar)
        {
            // Only the label text has a value. Every other label option below is None, so
            // ApplyOptional takes the default branch for each of them.
            FSharpOption<string> labelText = FSharpOption<string>.Some("Password again");
            FSharpOption<Eto.Forms.WrapMode> wrap = null;
            FSharpOption<Eto.Forms.TextAlignment> textAlignment = null;
            FSharpOption<Eto.Forms.HorizontalAlign> horizontalAlign = null;
            FSharpOption<Eto.Forms.VerticalAlignment> verticalAlignment = null;
            FSharpOption<Eto.Forms.VerticalAlign> verticalAlign = null;
            // font and cursor are used by both the label and the password box, so setting one of
            // them here changes both widgets.
            FSharpOption<WidgetBuilder<T, Fabulous.Eto.IFont>> font = null;
            FSharpOption<WidgetBuilder<T, Fabulous.Eto.ICursor>> cursor = null;

            var labelAttributes = ScalarList.empty();
            labelAttributes = ApplyOptional(View.LabelTextDefault.Instance, View.LabelTextSetter.Instance, labelText, labelAttributes);
            labelAttributes = ApplyOptional(View.LabelWrapDefault.Instance, View.LabelWrapSetter.Instance, wrap, labelAttributes);
            labelAttributes = ApplyOptional(View.LabelTextAlignmentDefault.Instance, View.LabelTextAlignmentSetter.Instance, textAlignment, labelAttributes);
            labelAttributes = ApplyOptional(View.LabelHorizontalAlignDefault.Instance, View.LabelHorizontalAlignSetter.Instance, horizontalAlign, labelAttributes);
            labelAttributes = ApplyOptional(View.LabelVerticalAlignmentDefault.Instance, View.LabelVerticalAlignmentSetter.Instance, verticalAlignment, labelAttributes);
            labelAttributes = ApplyOptional(View.LabelVerticalAlignDefault.Instance, View.LabelVerticalAlignSetter.Instance, verticalAlign, labelAttributes);
            // The label's widget attributes come from running Choose over the mapped font and
            // cursor options; it has no collection attributes.
            var label = new WidgetBuilder<T, Fabulous.Eto.ILabel>(Fabulous.Eto.Label.WidgetKey,
                (labelAttributes,
                 FSharpValueOption<WidgetAttribute[]>.NewValueSome(ArrayModule.Choose(View.LabelWidgetsKept.Instance,
                     new FSharpOption<WidgetAttribute>[]
                     {
                         OptionModule.Map(View.LabelFont<T>.Instance, font),
                         OptionModule.Map(View.LabelCursor<T>.Instance, cursor)
                     })),
                 FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));

            // These three item options are None and are passed to both stack-layout items, the
            // label's here and the box's further down.
            FSharpOption<Eto.Forms.HorizontalAlignment?> itemHorizontalAlignment = null;
            FSharpOption<Eto.Forms.VerticalAlignment?> itemVerticalAlignment = null;
            FSharpOption<bool> itemExpand = null;

            var labelItemAttributes = ScalarList.empty();
            labelItemAttributes = ApplyOptional(View.LabelItemHorizontalAlignmentDefault.Instance, View.LabelItemHorizontalAlignmentSetter.Instance, itemHorizontalAlignment, labelItemAttributes);
            labelItemAttributes = ApplyOptional(View.LabelItemVerticalAlignmentDefault.Instance, View.LabelItemVerticalAlignmentSetter.Instance, itemVerticalAlignment, labelItemAttributes);
            labelItemAttributes = ApplyOptional(View.LabelItemExpandDefault.Instance, View.LabelItemExpandSetter.Instance, itemExpand, labelItemAttributes);
            var labelItem = new WidgetBuilder<T, Fabulous.Eto.IStackLayoutItem>(Fabulous.Eto.StackLayoutItem.WidgetKey,
                (labelItemAttributes,
                 FSharpValueOption<WidgetAttribute[]>.NewValueSome(ArrayModule.Choose(View.LabelItemWidgetsKept.Instance,
                     new FSharpOption<WidgetAttribute>[]
                     {
                         OptionModule.Map(View.LabelItemControl<T>.Instance, FSharpOption<WidgetBuilder<T, Fabulous.Eto.ILabel>>.Some(label))
                     })),
                 FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));
            // Compile turns the builder into a Widget, and the Content holds just that one widget.
            var labelContent = new Content<T>(MutStackArray1.T<Fabulous.Widget>.NewOne(labelItem.Compile()));

            // The box's own initial options are all None, so each takes its default path; the text
            // and the enabled state are set afterwards from the model.
            FSharpOption<string> initialText = null;
            FSharpOption<bool> initialEnabled = null;
            FSharpOption<int> maxLength = null;
            FSharpOption<char> passwordChar = null;

            var boxAttributes = ScalarList.empty();
            boxAttributes = ApplyOptional(View.BoxTextDefault.Instance, View.BoxTextSetter.Instance, initialText, boxAttributes);
            boxAttributes = ApplyOptional(View.BoxEnabledDefault.Instance, View.BoxEnabledSetter.Instance, initialEnabled, boxAttributes);
            boxAttributes = ApplyOptional(View.BoxMaxLengthDefault.Instance, View.BoxMaxLengthSetter.Instance, maxLength, boxAttributes);
            boxAttributes = ApplyOptional(View.BoxPasswordCharDefault.Instance, View.BoxPasswordCharSetter.Instance, passwordChar, boxAttributes);
            // Built the same way as the label. It takes the shared font and cursor options, mapped
            // through the box's own functions.
            var passwordBox = new WidgetBuilder<T, Fabulous.Eto.IPasswordBox>(Fabulous.Eto.PasswordBox.WidgetKey,
                (boxAttributes,
                 FSharpValueOption<WidgetAttribute[]>.NewValueSome(ArrayModule.Choose(View.BoxWidgetsKept.Instance,
                     new FSharpOption<WidgetAttribute>[]
                     {
                         OptionModule.Map(View.BoxFont<T>.Instance, font),
                         OptionModule.Map(View.BoxCursor<T>.Instance, cursor)
                     })),
                 FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));

            FSharpOption<FSharpFunc<bool, FSharpFunc<EventArgs, T>>> onEnabledChanged = null;
            // Enabled is the inverse of the busy flag model.Loading, so the field is disabled exactly
            // while the page is busy; no handler is attached because onEnabledChanged is None.
            var enabled = new Fabulous.Eto.ValueEventData<bool, EventArgs>(FSharpOption<bool>.Some(!model.Loading),
                OptionModule.Map(View.BoxEnabledHandler<T>.Instance, onEnabledChanged));
            // WithScalar returns a new builder, so the result has to be stored back into
            // passwordBox, or the attribute is lost.
            passwordBox = WithScalar(passwordBox, new ScalarAttribute(Fabulous.Eto.Control.EnabledWithEvent.Key, enabled, 0UL));

            // Password2Changed wraps msgMap, so the message for an edit is mapped into the
            // caller's T before it leaves this view.
            FSharpFunc<string, FSharpFunc<EventArgs, T>> onTextChanged = new View.Password2Changed<T>(msgMap);
            // The field always shows model.Password2, so the model, not the control, holds the text;
            // each edit goes through onTextChanged and msgMap and comes back on the next render.
            var text = new Fabulous.Eto.ValueEventData<string, EventArgs>(FSharpOption<string>.Some(model.Password2),
                OptionModule.Map(View.BoxTextHandler<T>.Instance, FSharpOption<FSharpFunc<string, FSharpFunc<EventArgs, T>>>.Some(onTextChanged)));
            passwordBox = WithScalar(passwordBox, new ScalarAttribute(Fabulous.Eto.TextControl.TextWithEvent.Key, text, 0UL));

            // The width of 300 goes in the numeric slot of the attribute, and the boxed value slot
            // is null.
            passwordBox = WithScalar(passwordBox, new ScalarAttribute(Fabulous.Eto.Control.Width.Key, null, 300UL));

            // Uses the same None item options as the label item, so both items are set up in the
            // same way.
            var boxItemAttributes = ScalarList.empty();
            boxItemAttributes = ApplyOptional(View.BoxItemHorizontalAlignmentDefault.Instance, View.BoxItemHorizontalAlignmentSetter.Instance, itemHorizontalAlignment, boxItemAttributes);
            boxItemAttributes = ApplyOptional(View.BoxItemVerticalAlignmentDefault.Instance, View.BoxItemVerticalAlignmentSetter.Instance, itemVerticalAlignment, boxItemAttributes);
            boxItemAttributes = ApplyOptional(View.BoxItemExpandDefault.Instance, View.BoxItemExpandSetter.Instance, itemExpand, boxItemAttributes);
            // The compiled password box goes into this item as its control, the same way the label
            // goes into labelItem.
            var boxItem = new WidgetBuilder<T, Fabulous.Eto.IStackLayoutItem>(Fabulous.Eto.StackLayoutItem.WidgetKey,
                (boxItemAttributes,
                 FSharpValueOption<WidgetAttribute[]>.NewValueSome(ArrayModule.Choose(View.BoxItemWidgetsKept.Instance,
                     new FSharpOption<WidgetAttribute>[]
                     {
                         OptionModule.Map(View.BoxItemControl<T>.Instance, FSharpOption<WidgetBuilder<T, Fabulous.Eto.IPasswordBox>>.Some(passwordBox))
                     })),
                 FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));
            var boxContent = new Content<T>(MutStackArray1.T<Fabulous.Widget>.NewOne(boxItem.Compile()));

            // The label widgets are copied into a local because combineMut takes them by ref.
            var widgets = labelContent.Widgets;
            // The label widget comes first and the box widget second, which sets the order in
            // which the two items are laid out.
            return new Content<T>(MutStackArray1.combineMut(ref widgets, boxContent.Widgets));
        }
    }
}
