// Fabulous.Eto, the Eto widget set for Fabulous (not served here), written from its callers:
// the application, form and window widgets and the start of a program on Eto.
using System;
using Microsoft.FSharp.Core;
using static Fabulous.WidgetAttributeDefinitions;
using static Fabulous.ScalarAttributeDefinitions;
using Forms = Eto.Forms;

namespace Fabulous.Eto
{
    public static class Program
    {
        /// <summary>
        /// Creates the Eto Application on the current platform, runs the program (init, first view)
        /// and shows the main form; the caller runs the application's loop.
        /// </summary>
        public static Forms.Application startApplicationWithArgs<TArg, TModel, TMsg, TMarker>(TArg arg, Program<TArg, TModel, TMsg, TMarker> program)
        {
            var application = Forms.Application.Instance ?? new Forms.Application();
            var runner = new Runner<TArg, TModel, TMsg, TMarker>(program, action => application.AsyncInvoke(action));
            var root = runner.Start(arg) as Forms.Application ?? application;
            root.MainForm?.Show();
            return root;
        }
    }

    public static partial class Application
    {
        public static readonly SimpleScalarAttributeDefinition<FSharpFunc<Forms.Application, FSharpFunc<EventArgs, object>>> Loaded =
            Define.Event<Forms.Application, EventArgs>("Application_Loaded", (c, h) => c.Initialized += h);
    }

    public static class Form
    {
        public static readonly int WidgetKey = Define.Widget<Forms.Form>("Form");
        public static readonly WidgetAttributeDefinition Content = Define.Child<Forms.Panel, Forms.Control>("Panel_Content", (c, v) => c.Content = v);
    }

    public static class Window
    {
        public static readonly SimpleScalarAttributeDefinition<string> Title = Define.Simple<Forms.Window, string>("Window_Title", (c, v) => c.Title = v);
    }

    public static partial class View
    {
        /// <summary>Load hook of a header label: it sends no message.</summary>
        internal static object eyc<TModel>(TModel model, Forms.Control sender, EventArgs args) => null;
    }
}
