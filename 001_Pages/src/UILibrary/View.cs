/*
 * Holds shared view helpers. They invoke curried message handlers, pass attributes through, build
 * a cursor attribute, choose how page content is placed, and lift page messages into the top-level
 * message type.
 */
using System;

using Fabulous;
using Fabulous.Eto;
using Microsoft.FSharp.Core;

namespace UILibrary
{
    public static partial class View
    {
        internal static object InvokeIntEventHandler(FSharpFunc<int, FSharpFunc<EventArgs, Types.Msg>> handler, int value, EventArgs e)
        {
            // Applies both arguments to the curried handler in one call and returns its Msg typed
            // as object.
            return FSharpFunc<int, EventArgs>.InvokeFast(handler, value, e);
        }

        internal static FSharpOption<WidgetAttribute> KeepWidgetAttribute(FSharpOption<WidgetAttribute> attribute)
        {
            return attribute;
        }

        internal static WidgetAttribute CursorAttribute(WidgetBuilder<Types.Msg, ICursor> cursor)
        {
            var definition = Fabulous.Eto.Control.Cursor;
            return new WidgetAttribute(definition.Key, cursor.Compile());
        }

        internal static WidgetBuilder<Types.Msg, IControl> PageContent(Types.Model model, WidgetBuilder<Types.Msg, IScrollable> content)
        {
            // Login, logout and downloads pages reuse the content's key and attributes under the
            // IControl type with no wrapping. Every other page goes through WrapPageContent with
            // null as its last argument.
            switch (model.currentPage.Tag)
            {
                case Types.LoadingPageType.Tags.LoginPage:
                case Types.LoadingPageType.Tags.LogoutPage:
                case Types.LoadingPageType.Tags.DownloadsPage:
                    return new WidgetBuilder<Types.Msg, IControl>(content.Key, content.Attributes);
                default:
                    return WrapPageContent(model, content, null);
            }
        }

        internal static Types.Msg ToLoginMsg(Pages.Login.Types.Msg msg)
        {
            return Types.Msg.NewLoginMsg(msg);
        }

        internal static Types.Msg ToDownloadsMsg(Pages.Downloads.Types.Msg msg)
        {
            return Types.Msg.NewDownloadsMsg(msg);
        }
    }
}
