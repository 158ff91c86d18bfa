/*
 * Holds static startup fields plus two F# function objects used by View. One turns a form widget
 * builder into the application's main-form attribute. The other records the Eto application when
 * it loads and yields the Loaded message.
 */
namespace ViewInternals
{
    internal static class ViewStartupState
    {
        #pragma warning disable CS0649
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static global::Eto.Forms.Form mainForm;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static global::Eto.Forms.Application application;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static int initialized;
        #pragma warning restore CS0649
    }
}

public static partial class View
{
    [global::System.Serializable]
    internal sealed class MainFormAttributeFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::Fabulous.WidgetBuilder<global::Types.Msg, global::Fabulous.Eto.IForm>, global::Fabulous.WidgetAttribute>
    {
        /// <summary>
        /// Compiles the given widget builder and wraps the result in a widget attribute.
        /// </summary>
        public override global::Fabulous.WidgetAttribute Invoke(global::Fabulous.WidgetBuilder<global::Types.Msg, global::Fabulous.Eto.IForm> param)
        {
            var a = global::Fabulous.Eto.Application.MainForm;
            // Pairs the MainForm attribute's key with the compiled builder as its value.
            return new global::Fabulous.WidgetAttribute(a.Key, param.Compile());
        }

        /// <summary>
        /// The class keeps no per-call state, so this one shared object can serve every call.
        /// </summary>
        internal static readonly global::View.MainFormAttributeFunc Instance = new global::View.MainFormAttributeFunc();

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal MainFormAttributeFunc() { }
    }

    [global::System.Serializable]
    internal sealed class LoadedHandler : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Eto.Forms.Application, global::System.EventArgs, object>
    {
        internal static readonly global::View.LoadedHandler Instance = new global::View.LoadedHandler();

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal LoadedHandler() { }

        /// <summary>
        /// Takes both arguments in one call; the event arguments are not used.
        /// </summary>
        public override object Invoke(global::Eto.Forms.Application a, global::System.EventArgs b)
        {
            // Stores the application in View.app before returning the message.
            global::View.app = a;
            return global::Types.Msg.Loaded;
        }
    }
}
