/*
 * Builds the password part of the login form as two stacked layout items, a "Password" label
 * followed by a password box, and returns them as one content value. Each item is compiled to a
 * widget on its own and then the two are joined, so the label comes first. The box's enabled state
 * comes from the model's loading flag, and its text changes are routed through the supplied
 * message mapper.
 */
using System;
using Eto.Forms;
using Eto.Drawing;
using Fabulous;
using Fabulous.Eto;
using Fabulous.StackAllocatedCollections;
using Microsoft.FSharp.Core;
using static Fabulous.Eto.LayoutHelpers;
using static Fabulous.Eto.EtoBuildHelpers;

using Widget = Fabulous.Widget;

namespace Pages.Login
{
    public static partial class View
    {
        internal static Fabulous.Content<a>

            PasswordFields<a>(Types.Model model, Microsoft.FSharp.Core.FSharpFunc<Types.Msg, a> msgMap, Microsoft.FSharp.Core.Unit unitVar)
            {

                WidgetBuilder<a, ILabel> passwordLabel =

                    label<a>(FSharpOption<string>.Some("Password"), null, null, null, null, null, null, null);

                // Wraps the label in a stack layout item and compiles it now, so it becomes a
                // single ready widget.
                Content<a> labelItem =

                    new Content<a>(

                        Fabulous.StackAllocatedCollections.MutStackArray1.T<Widget>.NewOne(

                            stackLayoutItem<a, ILabel>(

                                FSharpOption<WidgetBuilder<a, ILabel>>.Some(passwordLabel), null, null, null).Compile()));

                FSharpFunc<string, FSharpFunc<EventArgs, a>> onPasswordChanged = new PasswordChanged<a>(msgMap);

                // The text scalar expects a handler that returns object, so the typed handler is
                // wrapped to box its message.
                FSharpFunc<string, FSharpFunc<EventArgs, object>> boxedPasswordChanged =

                    FuncConvert.FromFunc<string, EventArgs, object>((text, args) => onPasswordChanged.Invoke(text).Invoke(args));

                // Enabled is false while the model is loading. The text scalar is given only a
                // change handler and no value, so the model never sets the box's text. The width
                // is fixed at 300.
                WidgetBuilder<a, IPasswordBox> passwordInput =

                    passwordBox<a>(null, null, null, null, null, null)

                        .AddScalar(

                            Fabulous.Eto.Control.EnabledWithEvent.WithValue(

                                new ValueEventData<bool, EventArgs>(

                                    FSharpOption<bool>.Some(!model.Loading),

                                    null)))

                        .AddScalar(

                            Fabulous.Eto.TextControl.TextWithEvent.WithValue(

                                new ValueEventData<string, EventArgs>(

                                    null,

                                    FSharpOption<FSharpFunc<string, FSharpFunc<EventArgs, object>>>.Some(boxedPasswordChanged))))

                        .AddScalar(

                            Fabulous.Eto.Control.Width.WithValue(300));

                Content<a> passwordItem =

                    new Content<a>(

                        Fabulous.StackAllocatedCollections.MutStackArray1.T<Widget>.NewOne(

                            stackLayoutItem<a, IPasswordBox>(

                                FSharpOption<WidgetBuilder<a, IPasswordBox>>.Some(passwordInput), null, null, null).Compile()));

                // Copied into a local because combineMut takes its first array by reference.
                MutStackArray1.T<Widget> widgets = labelItem.Widgets;

                // Appends the password item after the label, giving a two-widget content in that
                // order.
                return new Content<a>(MutStackArray1.combineMut<Widget>(ref widgets, passwordItem.Widgets));

        }
    }
}
