/*
 * Builds the Login / Sign-up page's widget tree with Fabulous for Eto: a painted header at the top
 * of a vertical stack, then either the spinner alone or the sign-in form followed by the spinner.
 * The custom widget keys and attribute definitions for the Drawable's Paint event and the
 * CheckBox's checked state are created once as static fields and reused on every render. Each view
 * function takes the model and msgMap, which lifts the page's Types.Msg into the caller's message
 * type, so every widget event becomes a page message through it. registerFields builds its text
 * boxes through textField, which shows the model's text and sends each edit back as a message.
 */
using System;
using Fabulous;
using Fabulous.Eto;
using Fabulous.StackAllocatedCollections;
using Microsoft.FSharp.Core;
using static Fabulous.ScalarAttributeDefinitions;
using Forms = Eto.Forms;

namespace Pages.Login
{
    public static partial class View
    {
        /// <summary>The painted header: a Drawable whose Paint event draws through paint.</summary>
        private static readonly int HeaderKey = Define.Widget<Forms.Drawable>("Drawable");
        /// <summary>
        /// Event attribute for the header: when applied, the F# handler is subscribed to the
        /// Drawable's Paint event with +=, and it receives the drawable and the paint arguments.
        /// </summary>
        private static readonly SimpleScalarAttributeDefinition<FSharpFunc<Forms.Drawable, FSharpFunc<Forms.PaintEventArgs, object>>> HeaderPaint =
            Define.Event<Forms.Drawable, Forms.PaintEventArgs>("Drawable_Paint", (c, h) => c.Paint += h);
        /// <summary>
        /// Widget key for a plain Eto CheckBox, used by the terms box in registerFields.
        /// </summary>
        private static readonly int CheckBoxKey = Define.Widget<Forms.CheckBox>("CheckBox");
        /// <summary>
        /// Binds the value and the event in one attribute: the value is read as Checked == true, so
        /// an unset (null) state counts as false; it is written back to Checked, and CheckedChanged
        /// is subscribed.
        /// </summary>
        private static readonly SimpleScalarAttributeDefinition<ValueEventData<bool, EventArgs>> CheckBoxCheckedWithEvent =
            Define.ValueEvent<Forms.CheckBox, bool, EventArgs>("CheckBox_CheckedWithEvent", c => c.Checked == true, (c, v) => c.Checked = v, (c, h) => c.CheckedChanged += h);

        /// <summary>
        /// The Login / Sign-up page: the painted header over the sign-in form, with the spinner
        /// under it while a request runs; while a stored sign-in runs (showSpinner) only the spinner.
        /// </summary>
        internal static WidgetBuilder<TMsg, IStackLayout> view<TMsg>(Types.Model model, FSharpFunc<Types.Msg, TMsg> msgMap)
        {
            // The closure captures this render's model, so each Paint event draws the state that
            // was current when the view was built, sized to the drawable at paint time.
            FSharpFunc<Forms.Drawable, FSharpFunc<Forms.PaintEventArgs, object>> onPaint = FuncConvert.FromFunc<Forms.Drawable, Forms.PaintEventArgs, object>((drawable, args) =>
            {
                // The left offset is half the current width minus 185; for example, a drawable 800
                // wide gives 400 − 185 = 215. The full drawable size is passed along with the
                // Graphics from the event.
                paint(model, 1f, drawable.Width / 2f - 185f, new Eto.Drawing.SizeF(drawable.Width, drawable.Height), 20f, args.Graphics);
                return null;
            });
            // The header has a fixed height of 140; its width comes from the stack item below.
            WidgetBuilder<TMsg, IDrawable> header = widgetOf<TMsg, IDrawable>(HeaderKey, HeaderPaint.WithValue(onPaint), Control.Height.WithValue(140));
            // Stretch on the item lets the header span the full width, even though the stack
            // centres its other items.
            WidgetBuilder<TMsg, IStackLayoutItem> headerItem = new WidgetBuilder<TMsg, IStackLayoutItem>(StackLayoutItem.WidgetKey,
                    StackLayoutItem.HorizontalAlignment<object>().WithValue(Forms.HorizontalAlignment.Stretch))
                .AddWidget(StackLayoutItem.Control.WithValue(header.Compile()));

            // When neither Loading nor ShowSpinner is set, the spinner is an empty Content, so it
            // adds no widget to the stack.
            Content<TMsg> spinner = model.Loading || model.ShowSpinner ? view<TMsg>(null) : new Content<TMsg>(MutStackArray1.T<Widget>.Empty);
            // Example: Loading true and ShowSpinner false gives the form followed by the spinner;
            // ShowSpinner true gives only the spinner, whatever Loading is.
            Content<TMsg> body = model.ShowSpinner ? spinner : combineContent(signInForm(model, msgMap, null), spinner);

            // The stack's scalars (vertical, spacing 8, centred content) are taken from a widgetOf
            // builder through Attributes.Item1. The header item is combined first, so it always
            // sits above the body.
            return new CollectionBuilder<TMsg, IStackLayout, IStackLayoutItem>(StackLayout.WidgetKey,
                    widgetOf<TMsg, IStackLayout>(StackLayout.WidgetKey,
                        StackLayout.Orientation.WithValue(Forms.Orientation.Vertical),
                        StackLayout.Spacing.WithValue(8),
                        StackLayout.HorizontalContentAlignment.WithValue(Forms.HorizontalAlignment.Center)).Attributes.Item1,
                    StackLayout.Items)
                .Run(combineContent(new Content<TMsg>(MutStackArray1.T<Widget>.NewOne(headerItem.Compile())), body));
        }

        /// <summary>
        /// The sign-up fields under the password: "Password again", full name, the invite e-mail and
        /// the terms box, which are what validateRegistration checks.
        /// </summary>
        internal static Content<TMsg> registerFields<TMsg>(Types.Model model, FSharpFunc<Types.Msg, TMsg> msgMap, Unit unitVar)
        {
            // Disabled while a request runs. The change handler ignores the new checked value and
            // sends ToggleTermsAggreement, so the message carries no value.
            WidgetBuilder<TMsg, ICheckBox> terms = widgetOf<TMsg, ICheckBox>(CheckBoxKey,
                TextControl.Text.WithValue("I accept the terms of service"),
                Enabled(!model.Loading),
                CheckBoxCheckedWithEvent.WithValue(new ValueEventData<bool, EventArgs>(FSharpOption<bool>.Some(model.AcceptedTerms),
                    FSharpOption<FSharpFunc<bool, FSharpFunc<EventArgs, object>>>.Some(FuncConvert.FromFunc<bool, EventArgs, object>((isChecked, args) => msgMap.Invoke(Types.Msg.ToggleTermsAggreement))))));

            // The right-nested combineContent keeps the order password again, full name, invite
            // e-mail, then terms.
            return combineContent(passwordAgainFields(model, msgMap, null),
                combineContent(textField(model, "Full name", model.FullName, text => msgMap.Invoke(Types.Msg.NewFullNameUpdate(text))),
                    combineContent(textField(model, "Invite email", model.Email, text => msgMap.Invoke(Types.Msg.NewEmailUpdate(text))),
                        stackItemOf(terms))));
        }

        /// <summary>A caption and a text box showing text; each edit is sent through changed.</summary>
        private static Content<TMsg> textField<TMsg>(Types.Model model, string caption, string text, Func<string, TMsg> changed) =>
            combineContent(stackItemOf(labelOf<TMsg>(caption)),
                stackItemOf(widgetOf<TMsg, ITextBox>(TextBox.WidgetKey,
                    Enabled(!model.Loading),
                    TextControl.TextWithEvent.WithValue(new ValueEventData<string, EventArgs>(FSharpOption<string>.Some(text),
                        FSharpOption<FSharpFunc<string, FSharpFunc<EventArgs, object>>>.Some(FuncConvert.FromFunc<string, EventArgs, object>((value, args) => changed(value))))),
                    Control.Width.WithValue(300))));
    }
}
