using System;
using Fabulous;
using Fabulous.Eto;
using Microsoft.FSharp.Core;
using Size = Eto.Drawing.Size;

public static partial class View
{
    /// <summary>
    /// The running application, stored by LoadedHandler.
    /// </summary>
    public static Eto.Forms.Application app { get; set; }

    internal sealed partial class ControlCursorAttribute
    {
        public override WidgetAttribute Invoke(WidgetBuilder<Types.Msg, ICursor> param) => new WidgetAttribute(Fabulous.Eto.Control.Cursor.Key, param.Compile());
    }

    internal sealed partial class EntryLabelHorizontalAlignIdentity
    {
        public override Fabulous.StackAllocatedCollections.StackList.StackList<ScalarAttribute> Invoke(Fabulous.StackAllocatedCollections.StackList.StackList<ScalarAttribute> x) => x;
    }

    /// <summary>
    /// Load hook of the first header label; it sends no message.
    /// </summary>
    internal static object titleLoad(Types.Model model, Eto.Forms.Control control, EventArgs args) => null;

    /// <summary>
    /// Load hook of the second header label; it sends no message.
    /// </summary>
    internal static object subtitleLoad(Types.Model model, Eto.Forms.Control control, EventArgs args) => null;

    /// <summary>
    /// Shown hook of the main window: keeps the window for updateForm and applies a size to apply.
    /// </summary>
    internal static object onWindowShown(Types.Model model, Eto.Forms.Control control, EventArgs args)
    {
        form = (Eto.Forms.Form)control;
        applyViewSize(model);
        return null;
    }

    /// <summary>
    /// Closed hook of the main window: closing it quits the application.
    /// </summary>
    internal static object onWindowClosed(Eto.Forms.Window window, EventArgs args)
    {
        quitApplication();
        return null;
    }

    /// <summary>
    /// updateForm's UI-thread step: applies the model's size to the form.
    /// </summary>
    internal sealed class FormUpdate
    {
        readonly Types.Model model;

        internal FormUpdate(Types.Model model) { this.model = model; }

        internal void Invoke() => applyViewSize(model);
    }

    /// <summary>
    /// Click of the toolbar's Home item.
    /// </summary>
    internal sealed class HomeClick : OptimizedClosures.FSharpFunc<Eto.Forms.ToolItem, EventArgs, object>
    {
        internal static readonly HomeClick Instance = new HomeClick();

        public override object Invoke(Eto.Forms.ToolItem item, EventArgs args) => toolItemOnclick(item, args);
    }

    /// <summary>
    /// The page area: the current page's view (Files brings its own scrollable); a page with no
    /// view of its own shows its name.
    /// </summary>
    internal static WidgetBuilder<Types.Msg, IScrollable> pageContent(Types.Model model) =>
        model.CurrentPage is Types.Page.Files files ? Pages.Files.View.shellContent(files.Item, FilesMsgWrap.Instance) :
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
            .AddWidget(Form.Content.WithValue(new ShellWrap(model).Invoke(pageContent(model)).Compile()));
        return emptyWidget<IApplication>(Fabulous.Eto.Application.WidgetKey)
            .AddScalar(Fabulous.Eto.Application.Loaded.WithValue(LoadedHandler.Instance))
            .AddWidget(MainFormAttributeFunc.Instance.Invoke(form));
    }
}
