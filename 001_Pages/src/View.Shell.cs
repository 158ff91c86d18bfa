using System;
using Fabulous;
using Fabulous.Eto;
using Microsoft.FSharp.Core;
using Orientation = Eto.Forms.Orientation;
using VerticalAlignment = Eto.Forms.VerticalAlignment;
using HorizontalAlignment = Eto.Forms.HorizontalAlignment;
using Colors = Eto.Drawing.Colors;
using Padding = Eto.Drawing.Padding;
using Size = Eto.Drawing.Size;

public static partial class View
{
    /// <summary>
    /// The running application, stored by LoadedHandler.
    /// </summary>
    public static Eto.Forms.Application app { get; set; }

    /// <summary>
    /// Sidebar entry: the icon in the theme's icon colour and the caption side by side; the
    /// selected entry gets the theme's selection background. Hover changes the cursor, a click
    /// navigates to url.
    /// </summary>
    internal static WidgetBuilder<Types.Msg, IStackLayoutItem> exv(Shared.Icon icon, string text, Urls.Global.Url url, bool selected)
    {
        var image = emptyWidget<IImageView>(ImageView.WidgetKey)
            .AddScalar(ImageView.Image.WithValue(Helper.getIcon(icon)))
            .AddScalar(Fabulous.Eto.Control.Width.WithValue(35))
            .AddScalar(Fabulous.Eto.Control.Height.WithValue(35));
        var caption = emptyWidget<ILabel>(Label.WidgetKey)
            .AddScalar(TextControl.Text.WithValue(text))
            .AddScalar(TextControl.TextColor.WithValue(Helper.currentTheme.Text))
            .AddScalar(Label.VerticalAlignment.WithValue(VerticalAlignment.Center))
            .AddScalar(Fabulous.Eto.Control.Height.WithValue(35));
        var row = stackLayout(
                StackLayout.Orientation.WithValue(Orientation.Horizontal),
                StackLayout.Spacing.WithValue(20),
                StackLayout.VerticalContentAlignment.WithValue(VerticalAlignment.Center),
                StackLayout.AlignLabels.WithValue(true))
            .Run(concat(single(stackLayoutItem(image)), single(stackLayoutItem(caption))))
            .AddScalar(Fabulous.Eto.Control.MouseEnter.WithValue(PointerCursorOnMouseEnter.Instance))
            .AddScalar(Fabulous.Eto.Control.MouseLeave.WithValue(ArrowCursorOnMouseLeave.Instance))
            .AddScalar(Fabulous.Eto.Control.MouseDown.WithValue(new NavigateOnClick(url)))
            .AddScalar(Fabulous.Eto.Control.BackgroundColor.WithValue(selected ? Helper.currentTheme.Selected : Colors.Transparent))
            .AddScalar(Panel.Padding.WithValue(new Padding(20, 0)));
        return stackLayoutItem(row)
            .AddScalar(StackLayoutItem.HorizontalAlignment<object>().WithValue(HorizontalAlignment.Stretch));
    }

    internal sealed partial class uc
    {
        public override WidgetAttribute Invoke(WidgetBuilder<Types.Msg, ICursor> param) => new WidgetAttribute(Fabulous.Eto.Control.Cursor.Key, param.Compile());
    }

    internal sealed partial class vh
    {
        public override Fabulous.StackAllocatedCollections.StackList.StackList<ScalarAttribute> Invoke(Fabulous.StackAllocatedCollections.StackList.StackList<ScalarAttribute> x) => x;
    }

    /// <summary>
    /// Load hook of the first header label; it sends no message.
    /// </summary>
    internal static object exw(Types.Model model, Eto.Forms.Control control, EventArgs args) => null;

    /// <summary>
    /// Load hook of the second header label; it sends no message.
    /// </summary>
    internal static object exx(Types.Model model, Eto.Forms.Control control, EventArgs args) => null;

    /// <summary>
    /// The page area: the current page's view (Files brings its own scrollable); a page with no
    /// view of its own shows its name.
    /// </summary>
    internal static WidgetBuilder<Types.Msg, IScrollable> pageContent(Types.Model model) =>
        model.CurrentPage is Types.Page.Files files ? Pages.Files.View.shellContent(files.Item, ue.fmn) :
        emptyWidget<IScrollable>(Scrollable.WidgetKey)
            .AddWidget(Scrollable.Content.WithValue(
                model.CurrentPage is Types.Page.Login login ? Pages.Login.View.view(login.Item, FuncConvert.FromFunc<Pages.Login.Types.Msg, Types.Msg>(Types.Msg.NewLoginMsg)).Compile() :
                model.CurrentPage is Types.Page.Downloads downloads ? Pages.Downloads.View.view(downloads.Item, FuncConvert.FromFunc<Pages.Downloads.Types.Msg, Types.Msg>(Types.Msg.NewDownloadsMsg)).Compile() :
                model.CurrentPage is Types.Page.Preview preview ? Pages.Preview.View.view(preview.Item, FuncConvert.FromFunc<Pages.Preview.Types.Msg, Types.Msg>(Types.Msg.NewPreviewMsg)).Compile() :
                model.CurrentPage is Types.Page.Settings settings ? Pages.Settings.View.view(settings.Item, FuncConvert.FromFunc<Pages.Settings.Types.Msg, Types.Msg>(Types.Msg.NewSettingsMsg)).Compile() :
                Helper.label<Types.Msg>(model.CurrentUrl.ToString()).Compile()));

    /// <summary>
    /// The app view: the Application whose main form shows the current page, inside the sidebar
    /// shell except on Login, SignUp and Setup. A size in the model at or below zero is a size to
    /// apply (negated); the form reports its own size back as WindowResized.
    /// </summary>
    public static WidgetBuilder<Types.Msg, IApplication> view(Types.Model model)
    {
        var size = model.WindowSize.Item1 <= 0 && model.WindowSize.Item2 <= 0
            ? FSharpOption<Size>.Some(new Size(-(int)model.WindowSize.Item1, -(int)model.WindowSize.Item2))
            : null;
        var form = emptyWidget<IForm>(Form.WidgetKey)
            .AddScalar(Fabulous.Eto.Control.SizeWithEvent.WithValue(new ValueEventData<Size, EventArgs>(size,
                FSharpOption<FSharpFunc<Size, FSharpFunc<EventArgs, object>>>.Some(FuncConvert.FromFunc<Size, EventArgs, object>((value, args) => Types.Msg.NewWindowResized(value.Width, value.Height))))))
            .AddWidget(Form.Content.WithValue(new ud(model).Invoke(pageContent(model)).Compile()));
        return emptyWidget<IApplication>(Fabulous.Eto.Application.WidgetKey)
            .AddScalar(Fabulous.Eto.Application.Loaded.WithValue(LoadedHandler.Instance))
            .AddWidget(MainFormAttributeFunc.Instance.Invoke(form));
    }
}
