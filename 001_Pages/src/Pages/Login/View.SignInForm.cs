/*
 * Builds the login page's sign-in form as a flat sequence of stack-layout items: a title, a logo,
 * an email label and box, optional password and registration fields, a sign-in button and optional
 * login links. Which optional sections appear depends on model.Login, and model.Loading disables
 * both the text box and the button. Each control is assembled by widgetOf and withScalar, which
 * gather scalar attributes into a WidgetBuilder. stackItemOf then wraps each control in a
 * one-widget Content, and combineContent joins the pieces in order. Edits and clicks become
 * Types.Msg values and are passed through msgMap to the caller's message type.
 */
using System;
using System.Reflection;
using Fabulous;
using Fabulous.Eto;
using Fabulous.StackAllocatedCollections;
using Fabulous.StackAllocatedCollections.StackList;
using Microsoft.FSharp.Core;
using Shared;

namespace Pages.Login
{
    public static partial class View
    {
        /// <summary>
        /// Returns a Content whose widgets follow the order of the final combineContent chain; the
        /// unit argument is not read.
        /// </summary>
        internal static Content<TMsg> signInForm<TMsg>(Types.Model model, FSharpFunc<Types.Msg, TMsg> msgMap, Unit unitVar)
        {
            Content<TMsg> title = stackItemOf(labelOf<TMsg>("Sign In"));

            Eto.Drawing.Image logoImage =
                Eto.Drawing.Bitmap.FromResource("UILibrary.Eto.Resources.Images.AlbeVexLogo500.png", (Assembly)null);
            // The image is given when the builder is created and the size is added afterwards.
            // Width and Height carry their size in the numeric slot of ScalarAttribute with a null
            // object value, here 80 by 80.
            WidgetBuilder<TMsg, IImageView> logo = widgetOf<TMsg, IImageView>(ImageView.WidgetKey,
                new ScalarAttribute(ImageView.Image.Key, logoImage, 0ul));
            logo = withScalar(logo, new ScalarAttribute(Control.Width.Key, null, 80ul));
            logo = withScalar(logo, new ScalarAttribute(Control.Height.Key, null, 80ul));
            Content<TMsg> logoItem = stackItemOf(logo);

            Content<TMsg> emailLabel = stackItemOf(labelOf<TMsg>("Email"));

            // The event args are ignored. The new text is wrapped as NameUpdate and mapped through
            // msgMap, so the handler yields the caller's message type.
            FSharpFunc<string, FSharpFunc<EventArgs, object>> onEmailChanged =
                FuncConvert.FromFunc<string, EventArgs, object>((text, args) => msgMap.Invoke(Types.Msg.NewNameUpdate(text)));
            WidgetBuilder<TMsg, ITextBox> emailBox = widgetOf<TMsg, ITextBox>(TextBox.WidgetKey);
            // Inputs are disabled while model.Loading is true, so a second request cannot start
            // before the first one finishes.
            emailBox = withScalar(emailBox, new ScalarAttribute(Control.EnabledWithEvent.Key,
                new ValueEventData<bool, EventArgs>(FSharpOption<bool>.Some(!model.Loading), null), 0ul));
            // The box shows the login name (a stored one too); each edit comes back through NameUpdate.
            emailBox = withScalar(emailBox, new ScalarAttribute(TextControl.TextWithEvent.Key,
                new ValueEventData<string, EventArgs>(FSharpOption<string>.Some(model.Name),
                    FSharpOption<FSharpFunc<string, FSharpFunc<EventArgs, object>>>.Some(onEmailChanged)), 0ul));
            emailBox = withScalar(emailBox, new ScalarAttribute(Control.Width.Key, null, 300ul));
            Content<TMsg> emailItem = stackItemOf(emailBox);

            // Login and Register both show password fields. Any other login type contributes an
            // empty Content, which adds no widgets when combined.
            Content<TMsg> passwordContent =
                model.Login.Equals(Types.LoginType.Register) || model.Login.Equals(Types.LoginType.Login)
                    ? PasswordFields(model, msgMap, null)
                    : new Content<TMsg>(MutStackArray1.T<Widget>.Empty);

            // Only Register adds the extra registration fields, and they sit after the password
            // fields.
            Content<TMsg> registerContent = model.Login.Equals(Types.LoginType.Register)
                ? registerFields(model, msgMap, null)
                : new Content<TMsg>(MutStackArray1.T<Widget>.Empty);

            // Every click sends OK, whichever button or args raised it.
            FSharpFunc<Eto.Forms.Button, FSharpFunc<EventArgs, object>> onSignIn =
                FuncConvert.FromFunc<Eto.Forms.Button, EventArgs, object>((button, args) => msgMap.Invoke(Types.Msg.OK));
            WidgetBuilder<TMsg, IButton> signInButton = widgetOf<TMsg, IButton>(Button.WidgetKey,
                new ScalarAttribute(Button.Text.Key, "Sign In", 0ul),
                new ScalarAttribute(Button.Click.Key, onSignIn, 0ul));
            signInButton = withScalar(signInButton,
                new ScalarAttribute(Control.BackgroundColor.Key, Helper.currentTheme.ButtonPrimary, 0ul));
            signInButton = withScalar(signInButton, new ScalarAttribute(Control.EnabledWithEvent.Key,
                new ValueEventData<bool, EventArgs>(FSharpOption<bool>.Some(!model.Loading), null), 0ul));
            signInButton = withScalar(signInButton, new ScalarAttribute(Button.Width.Key, null, 300ul));
            signInButton = withScalar(signInButton, new ScalarAttribute(Button.Height.Key, null, 40ul));
            DeviceType deviceType = Helper.coreClient.Model.Dependencies.DeviceType;
            // White text is set only when the device is none of iPhone, iPad or Android phone. On
            // those three, no text color attribute is added.
            if (deviceType != DeviceType.IPhone && deviceType != DeviceType.IPad && deviceType != DeviceType.AndroidPhone)
            {
                signInButton = withScalar(signInButton,
                    new ScalarAttribute(TextControl.TextColor.Key, Eto.Drawing.Colors.White, 0ul));
            }

            Content<TMsg> buttonItem = stackItemOf(signInButton);

            // Login links appear only for the Login type, as the last section.
            Content<TMsg> loginContent = model.Login.Equals(Types.LoginType.Login)
                ? loginLinks(msgMap, null)
                : new Content<TMsg>(MutStackArray1.T<Widget>.Empty);

            // The right-nested calls keep the visual order, with the title first and loginContent
            // last. For Register, the result is title, logo, label, email box, password fields,
            // register fields and button, with loginContent empty.
            return combineContent(title, combineContent(logoItem, combineContent(emailLabel, combineContent(emailItem,
                combineContent(passwordContent, combineContent(registerContent,
                    combineContent(buttonItem, loginContent)))))));
        }

        private static WidgetBuilder<TMsg, ILabel> labelOf<TMsg>(string text)
        {
            return widgetOf<TMsg, ILabel>(Label.WidgetKey, new ScalarAttribute(Label.Text.Key, text, 0ul));
        }

        /// <summary>
        /// Starts from an empty StackList and appends each scalar in argument order, so a call with
        /// no scalars gives a builder with none. The widget attribute slot gets an empty array and
        /// the collection slot none.
        /// </summary>
        private static WidgetBuilder<TMsg, TMarker> widgetOf<TMsg, TMarker>(int key, params ScalarAttribute[] scalars)
        {
            StackList<ScalarAttribute> list = StackList<ScalarAttribute>.empty();
            foreach (ScalarAttribute scalar in scalars)
            {
                list = StackList<ScalarAttribute>.add(ref list, scalar);
            }

            return new WidgetBuilder<TMsg, TMarker>(key,
                (list,
                    FSharpValueOption<WidgetAttribute[]>.NewValueSome(new WidgetAttribute[0]),
                    FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));
        }

        /// <summary>
        /// Splits the builder's attribute tuple, appends one scalar and rebuilds with the same key,
        /// leaving widget and collection attributes as they were. Callers reassign the result, so
        /// chained calls accumulate attributes.
        /// </summary>
        private static WidgetBuilder<TMsg, TMarker> withScalar<TMsg, TMarker>(WidgetBuilder<TMsg, TMarker> builder, ScalarAttribute attribute)
        {
            (StackList<ScalarAttribute> scalars, FSharpValueOption<WidgetAttribute[]> widgets,
                FSharpValueOption<WidgetCollectionAttribute[]> collections) = builder.Attributes;
            return new WidgetBuilder<TMsg, TMarker>(builder.Key,
                (StackList<ScalarAttribute>.add(ref scalars, attribute), widgets, collections));
        }

        /// <summary>
        /// Compiles the control and sets it as the Control attribute of a StackLayoutItem, which is
        /// compiled as well, so the returned Content holds exactly one widget.
        /// </summary>
        private static Content<TMsg> stackItemOf<TMsg, TMarker>(WidgetBuilder<TMsg, TMarker> control)
        {
            WidgetAttribute[] attributes = { StackLayoutItem.Control.WithValue(control.Compile()) };
            WidgetBuilder<TMsg, IStackLayoutItem> item = new WidgetBuilder<TMsg, IStackLayoutItem>(StackLayoutItem.WidgetKey,
                (StackList<ScalarAttribute>.empty(),
                    FSharpValueOption<WidgetAttribute[]>.NewValueSome(attributes),
                    FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));
            return new Content<TMsg>(MutStackArray1.T<Widget>.NewOne(item.Compile()));
        }

        private static Content<TMsg> combineContent<TMsg>(Content<TMsg> first, Content<TMsg> rest)
        {
            // Widgets goes into a local first because combineMut takes its first argument by ref.
            // The result joins first's widgets with those of rest.
            MutStackArray1.T<Widget> widgets = first.Widgets;
            return new Content<TMsg>(MutStackArray1.combineMut<Widget>(ref widgets, rest.Widgets));
        }
    }
}
