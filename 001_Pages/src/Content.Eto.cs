/*
 * Builds one Fabulous.Eto sidebar row: a theme-coloured icon beside a text label, which shows a
 * pointer cursor on hover, navigates to its url on mouse down, and takes the theme's selection
 * colour when selected.
 */
using Eto.Drawing;
using Eto.Forms;
using Fabulous;
using Fabulous.Eto;
using Microsoft.FSharp.Core;
using static Fabulous.Eto.View;

public static partial class View
{
    /// <summary>
    /// The selected flag affects only the background, which is the theme's Selected colour when
    /// true and transparent otherwise.
    /// </summary>
    internal static WidgetBuilder<Types.Msg, Fabulous.Eto.IStackLayoutItem> sidebarEntry(
        Shared.Icon icon,
        string text,
        Urls.Global.Url url,
        bool selected
    )
    {
        // Calls the curried F# icon lookup with both arguments at once, passing the current
        // theme's icon colour as a hex string along with the icon.
        var image = FSharpFunc<string, Shared.Icon>.InvokeFast(
            Helper.uiDependencies.GetIcon,
            Helper.currentTheme.Icon.ToHex(true),
            icon
        );

        // Both children are fixed at 35 pixels high so the icon and label line up. Handlers sit on
        // the inner stack, whose background spans the row's horizontal stretch.
        return StackLayoutItem(
                Content: StackLayout(
                        Orientation: Orientation.Horizontal,
                        Spacing: 20,
                        VerticalContentAlignment: VerticalAlignment.Center,
                        Items: new[]
                        {
                            StackLayoutItem(
                                Content: ImageView<Types.Msg>(Image: image)
                                    .Height(35)
                                    .Width(35)
                            ),
                            StackLayoutItem(
                                Content: Label<Types.Msg>(
                                        Text: text,
                                        VerticalAlignment: VerticalAlign.Middle
                                    )
                                    .Height(35)
                            )
                        }
                    )
                    .MouseEnter(PointerCursorOnMouseEnter.Instance)
                    .MouseLeave(ArrowCursorOnMouseLeave.Instance)
                    .MouseDown(new NavigateOnClick(url))
                    .BackgroundColor(selected ? Helper.currentTheme.Selected : Colors.Transparent)
                    .AlignLabels(true)
                    .Padding(new Padding(20, 0))
            )
            .HorizontalAlignment(HorizontalAlignment.Stretch);
    }
}
