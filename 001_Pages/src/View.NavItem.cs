using Urls.Global;
using Eto.Forms;
using Eto.Drawing;
using Fabulous.Eto;
using Shared;
using Fabulous;
using Microsoft.FSharp.Core;
using static Fabulous.Eto.Control;
using static Fabulous.Eto.StackLayout;
using static Fabulous.Eto.StackLayoutItem;
using static Fabulous.Eto.Panel;
using static Fabulous.Eto.Label;
using static Fabulous.Eto.ImageView;

/// <summary>
/// Helper functions for building widgets for the navbar
/// </summary>
public static partial class View {
    /// <summary>
    /// Makes a single item for the navigation bar
    /// </summary>
    /// <param name="icon">The icon to be used for the navigation item</param>
    /// <param name="text">The text to be used for the navigation item</param>
    /// <param name="url">The destination url for the navigation item</param>
    /// <param name="selected">True if the item should be styled as "selected"</param>
    /// <returns>A unbuilt Fabulous widget</returns>
    internal static WidgetBuilder<Types.Msg, IStackLayoutItem> NavItem( Shared.Icon icon, string text, Url url, bool selected ) => StackLayoutItem( StackLayout(20, VerticalAlignment.Center, null, Orientation.Horizontal, null, new [] { StackLayoutItem(ImageView(FSharpFunc<string, Shared.Icon>.InvokeFast(Helper.uiDependencies.GetIcon, Helper.currentTheme.Icon.ToHex(true), icon)).Height(35).Width(35)), StackLayoutItem(Label(text).Height(35).VerticalAlign(VerticalAlign.Middle)) })
        ).AlignLabels(true).Padding(new Padding(20, 0)).BackgroundColor(!selected ? Colors.Transparent : Helper.currentTheme.Selected ).OnMouseDown(_ => Router.Location.Visit(url) ).OnMouseEnter( _ => { } ).OnMouseLeave( _ => { } ).HorizontalAlignment(HorizontalAlignment.Stretch);
}
