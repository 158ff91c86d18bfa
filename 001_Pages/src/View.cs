/*
 * Builds one clickable navigation row for a stack layout: a theme-tinted icon beside a label, with
 * a highlighted background when selected. Hovering swaps the mouse cursor, and a press either
 * opens the connect web URL outside the app or hands the URL to App.callUrlChanged.
 */
using Eto.Drawing;
using Eto.Forms;
using Fabulous;
using Fabulous.Eto;
using Microsoft.FSharp.Core;
using static Fabulous.Eto.Widgets;
using Orientation = Eto.Forms.Orientation;

public static partial class View
{
    /// <summary>
    /// Each row keeps its url, so the press handler knows its own target.
    /// </summary>
    internal static WidgetBuilder<Types.Msg, IStackLayoutItem> createTextField(Shared.Icon icon, string text, Urls.Global.Url url,
        bool selected)
    {
        // HorizontalAlignment.Stretch makes the row fill the layout's width.
        var res = StackLayoutItem(
            StackLayout(
                orientation: Orientation.Horizontal,
                verticalAlignment: VerticalAlignment.Center,
                spacing: 20,
                children: new Content<Types.Msg>(
                    StackLayoutItem(
                        ImageView(
                            Helper.uiDependencies.convToImage(Helper.currentTheme.TopBarIcon.ToHex(), icon)
                        ).Height(35).Width(35)
                    ),
                    StackLayoutItem(
                        Label(
                                text: text,
                                verticalAlign: Label_.verticalAlign((VerticalAlign)VerticalAlignment.Center)
                            ).Height(35)
                    )
                )
            )
            .BackgroundColor(selected ? Helper.currentTheme.TopBarSelected : Colors.Transparent)
            .AlignLabels(true)
            .Padding(new Padding(20, 0))
            .MouseEnter((control, args) =>
            {
                control.Cursor = new Cursor(CursorType.Pointer);

                // The handler gives null, not a message, so the hover only changes the cursor.
                return null;
            })
            .MouseLeave((control, args) =>
            {
                control.Cursor = new Cursor(CursorType.Default);

                return null;
            })
            .MouseDown((control, args) =>
            {
                // Only the connect web URL goes to OpenURL; every other url stays inside the app.
                if (url == Helper.UIResources.Strings.CONNECT_WEB_URL)
                {
                    Helper.WebExtensions.OpenURL(url);
                }
                else
                {
                    // Other urls go to App.callUrlChanged.
                    App.callUrlChanged(url);
                }

                return null;
            }),
            HorizontalAlignment.Stretch
        );
        return res;
    }
}
