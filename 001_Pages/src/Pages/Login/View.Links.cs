/*
 * Builds the login page's two link rows, a sign-up link and a forgot-password link. Each link is
 * wrapped in a stack layout item, and the two are joined into one content value. Clicking a link
 * sends its fixed login message through msgMap, so the caller receives its own message type.
 */
using System;
using Fabulous;
using StackList = Fabulous.StackAllocatedCollections.StackList;
using Fabulous.Eto;
using Fabulous.StackAllocatedCollections;
using Microsoft.FSharp.Core;
using EtoLinkButton = Eto.Forms.LinkButton;

namespace Pages.Login {
  public static partial class View {
    internal static Content<TMsg> loginLinks<TMsg>(
      FSharpFunc<Types.Msg, TMsg> msgMap,
      Unit unitVar
    ) {
      // Builds a link button that carries two scalar attributes, its text and its click handler,
      // and no child widgets.
      WidgetBuilder<TMsg, ILinkButton> Link(string text, Types.Msg msg) {
        // The handler ignores sender and event args and returns the mapped message, boxed as
        // object.
        FSharpFunc<EtoLinkButton, FSharpFunc<EventArgs, object>> click =
          FuncConvert.FromFunc<EtoLinkButton, EventArgs, object>(
            (sender, args) => msgMap.Invoke(msg));

        StackList.StackList<ScalarAttribute> attrs =
          StackList.StackList<ScalarAttribute>.empty();
        // Each add takes the list by ref, and the result is assigned back so both attributes are
        // kept.
        attrs = StackList.StackList<ScalarAttribute>.add(ref attrs, LinkButton.Text.WithValue(text));
        attrs = StackList.StackList<ScalarAttribute>.add(ref attrs, LinkButton.Click.WithValue(click));

        return new WidgetBuilder<TMsg, ILinkButton>(
          LinkButton.WidgetKey,
          (attrs,
           FSharpValueOption<WidgetAttribute[]>.NewValueSome(new WidgetAttribute[0]),
           FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));
      }

      // Compiles the link and sets it as the item's Control, giving content with exactly one
      // widget.
      Content<TMsg> Item(WidgetBuilder<TMsg, ILinkButton> link) {
        WidgetBuilder<TMsg, IStackLayoutItem> item =
          new WidgetBuilder<TMsg, IStackLayoutItem>(
            StackLayoutItem.WidgetKey,
            (StackList.StackList<ScalarAttribute>.empty(),
             FSharpValueOption<WidgetAttribute[]>.NewValueSome(
               new WidgetAttribute[] {
                 StackLayoutItem.Control.WithValue(link.Compile())
               }),
             FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));

        return new Content<TMsg>(MutStackArray1.T<Widget>.NewOne(item.Compile()));
      }

      Content<TMsg> content =
        Item(
          Link(
            "Don't have an account? Sign up here.",
            Types.Msg.NewLoginUpdate(Types.LoginType.Register)));

      Content<TMsg> forgotPassword =
        Item(
          Link(
            "Forgot Password?",
            Types.Msg.ForgotPassword));

      // combineMut needs a ref, so the widgets are copied to a local first; the sign-up row comes
      // before forgot-password.
      MutStackArray1.T<Widget> widgets = content.Widgets;
      return new Content<TMsg>(
        MutStackArray1.combineMut<Widget>(
          ref widgets,
          forgotPassword.Widgets));
    }
  }
}
