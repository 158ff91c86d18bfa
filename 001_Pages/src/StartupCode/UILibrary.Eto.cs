/*
 * Holds process-wide application state in static members: two client objects, the host
 * dependencies, an update callback, the window size and the active theme. It also holds fixed
 * lookup values: month abbreviations, three size pairs and two colour palettes. Any code in the
 * assembly can replace a property with a setter at any time. The readonly fields are built once,
 * when the class is first used.
 */
namespace StartupCode
{
  internal static class AppState
  {
    /// <summary>
    /// No initializer, so this is null until some code assigns it, and reading it earlier yields
    /// null.
    /// </summary>
    [field: global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static global::WelsaRen.CoreTypes.ICoreClient<global::WelsaRen.CoreTypes.CoreModel, global::WelsaRen.CoreTypes.CoreMsg> coreClient
    {
      [global::System.Runtime.CompilerServices.CompilerGenerated] get;
      [global::System.Runtime.CompilerServices.CompilerGenerated] set;
    }

    /// <summary>
    /// Null until assigned, like coreClient. The record it holds is built once and its fields
    /// cannot change afterwards.
    /// </summary>
    [field: global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static global::UIDependencies.Dependencies dependencies
    {
      [global::System.Runtime.CompilerServices.CompilerGenerated] get;
      [global::System.Runtime.CompilerServices.CompilerGenerated] set;
    }

    /// <summary>
    /// Null until assigned, like coreClient; its model and message types differ from those of
    /// coreClient.
    /// </summary>
    [field: global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static global::WelsaRen.CoreTypes.ICoreClient<global::Services.DownloadManager.Types.Model, global::Services.DownloadManager.Types.Msg> downloadManagerClient
    {
      [global::System.Runtime.CompilerServices.CompilerGenerated] get;
      [global::System.Runtime.CompilerServices.CompilerGenerated] set;
    }

    /// <summary>
    /// Unit-to-unit callback that starts as Helper.eug.jpu. Readers get whatever was assigned last.
    /// </summary>
    [field: global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onUpdate { [global::System.Runtime.CompilerServices.CompilerGenerated] get; [global::System.Runtime.CompilerServices.CompilerGenerated] set; } = global::Helper.eug.jpu;

    /// <summary>
    /// Starts at (0.0, 0.0). The tuple is immutable, so a new size means assigning a whole new
    /// pair.
    /// </summary>
    [field: global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static global::System.Tuple<double, double> windowSize { [global::System.Runtime.CompilerServices.CompilerGenerated] get; [global::System.Runtime.CompilerServices.CompilerGenerated] set; } = new global::System.Tuple<double, double>(0.0, 0.0);

    /// <summary>
    /// Index 0 is Jan and index 11 is Dec, so a 1-based month m is read at index m - 1. readonly
    /// fixes only the array reference; the elements can still be overwritten.
    /// </summary>
    [field: global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly string[] monthNames = new string[12]
    {
      "Jan",
      "Feb",
      "Mar",
      "Apr",
      "May",
      "Jun",
      "Jul",
      "Aug",
      "Sep",
      "Oct",
      "Nov",
      "Dec"
    };

    /// <summary>
    /// Maps an Eto Drawable to a Graphics object; it starts as Helper.eul.jpw and can be replaced.
    /// </summary>
    [field: global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static global::Microsoft.FSharp.Core.FSharpFunc<global::Eto.Forms.Drawable, global::Eto.Drawing.Graphics> createGraphics { [global::System.Runtime.CompilerServices.CompilerGenerated] get; [global::System.Runtime.CompilerServices.CompilerGenerated] set; } = global::Helper.eul.jpw;

    /// <summary>
    /// This and the next two fields are fixed size pairs shared as readonly instances; every
    /// component is negative as written.
    /// </summary>
    [field: global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly global::System.Tuple<double, double> layoutSizeLarge = new global::System.Tuple<double, double>(-1024.0, -700.0);

    [field: global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly global::System.Tuple<double, double> layoutSizeMedium = new global::System.Tuple<double, double>(-400.0, -700.0);

    [field: global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly global::System.Tuple<double, double> layoutSizeSmall = new global::System.Tuple<double, double>(-400.0, -400.0);

    /// <summary>
    /// Eleven colours are passed by position to ThemePallete, so their order must follow that
    /// constructor's parameters. Some come from hex or named strings and others from
    /// Color.FromArgb.
    /// </summary>
    [field: global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly global::Helper.ThemePallete lightPalette = new global::Helper.ThemePallete(global::Eto.Drawing.Color.Parse("#3f51b5"), global::Eto.Drawing.Color.FromArgb(0, 0, 0, 222), global::Eto.Drawing.Color.FromArgb(0, 0, 0, 222), global::Eto.Drawing.Color.Parse("#fafafa"), global::Eto.Drawing.Color.Parse("#f50057"), global::Eto.Drawing.Color.Parse("#ebebeb"), global::Eto.Drawing.Color.FromArgb(0, 0, 0, 138), global::Eto.Drawing.Color.Parse("White"), global::Eto.Drawing.Color.Parse("#e0e0e0"), global::Eto.Drawing.Color.FromArgb(0, 0, 0, 222), global::Eto.Drawing.Color.Parse("#3f51b5"));

    /// <summary>
    /// Uses the same eleven-slot order as lightPalette; the tenth slot uses Colors.White directly
    /// instead of parsing a string.
    /// </summary>
    [field: global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly global::Helper.ThemePallete darkPalette = new global::Helper.ThemePallete(global::Eto.Drawing.Color.Parse("#3f51b5"), global::Eto.Drawing.Color.Parse("White"), global::Eto.Drawing.Color.Parse("White"), global::Eto.Drawing.Color.Parse("#303030"), global::Eto.Drawing.Color.Parse("#f50057"), global::Eto.Drawing.Color.Parse("#606060"), global::Eto.Drawing.Color.Parse("White"), global::Eto.Drawing.Color.Parse("#424242"), global::Eto.Drawing.Color.Parse("#424242"), global::Eto.Drawing.Colors.White, global::Eto.Drawing.Color.Parse("#3f51b5"));

    /// <summary>
    /// Starts as Helper.lightTheme; assigning a palette here changes the theme value for every
    /// reader of this property.
    /// </summary>
    [field: global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static global::Helper.ThemePallete currentTheme { [global::System.Runtime.CompilerServices.CompilerGenerated] get; [global::System.Runtime.CompilerServices.CompilerGenerated] set; } = global::Helper.lightTheme;
  }
}
