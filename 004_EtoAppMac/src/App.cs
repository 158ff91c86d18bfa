/*
 * Starts either the service or the Eto UI from the command line, and gives the UI its platform
 * services and its MVU program. Each service in uiDependencies wraps Eto dialog, clipboard or
 * message-box code in onUiThread, so F# async callers run it on the UI thread and get its result
 * back as an async value. Both program and uiDependencies are built on first read, so the host
 * must initialise Eto before touching them. The init of program stores the running dispatch in the
 * static dispatch field.
 */
using System;
using System.IO;
using System.Linq;
using Eto.Drawing;
using Eto.Forms;
using Fabulous;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using WelsaRen;
using static WelsaRen.CoreTypes;
using DownloadModel = Services.DownloadManager.Types.Model;
using DownloadMsg = Services.DownloadManager.Types.Msg;

namespace EtoApp
{
    /// <summary>
    /// The app's start shared by the hosts: the choice between service and UI, the UI services done
    /// with Eto, and the MVU program.
    /// </summary>
    public static class App
    {
        /// <summary>With "-d" among the arguments the service runs; otherwise the UI.</summary>
        public static int runApp(string[] args, FSharpFunc<string[], int> serviceMain, FSharpFunc<Unit, int> runUi)
        {
            // Only an exact "-d" counts, at any position: {"x", "-d"} starts the service with the
            // whole array, while {"-dx"} starts the UI. The UI function takes F# unit, passed as
            // null.
            return Array.Exists(args, arg => arg == "-d") ? serviceMain.Invoke(args) : runUi.Invoke(null);
        }

        /// <summary>
        /// Cache behind uiDependencies; ??= fills it on the first read, and every later read
        /// returns the same object.
        /// </summary>
        private static global::UIDependencies.Dependencies dependencies;

        /// <summary>Made on first use, after the host has initialised the Eto platform.</summary>
        public static global::UIDependencies.Dependencies uiDependencies => dependencies ??= new global::UIDependencies.Dependencies(
            FuncConvert.FromFunc<Unit, FSharpAsync<FSharpOption<string>>>(_ => onUiThread(() =>
            {
                using var dialog = new SelectFolderDialog();
                // A cancelled dialog gives null, which is F# None, so callers can tell "no folder"
                // from a chosen one.
                return dialog.ShowDialog(Application.Instance.MainForm) == DialogResult.Ok ? FSharpOption<string>.Some(dialog.Directory) : null;
            })),
            FuncConvert.FromFunc<Unit, FSharpAsync<FSharpList<Tuple<string, Streams.IStream>>>>(_ => onUiThread(() =>
            {
                using var dialog = new OpenFileDialog { MultiSelect = true };
                // Cancel yields an empty list rather than None. On OK each file is opened for
                // reading at once and paired with its bare file name, so a file that can't be
                // opened throws here and fails the async through onUiThread.
                return dialog.ShowDialog(Application.Instance.MainForm) != DialogResult.Ok
                    ? FSharpList<Tuple<string, Streams.IStream>>.Empty
                    : ListModule.OfSeq(dialog.Filenames.Select(file => Tuple.Create<string, Streams.IStream>(Path.GetFileName(file), new StreamExtensions.SystemStreamStream(File.OpenRead(file), FSharpOption<bool>.Some(true)))));
            })),
            // No share sheet here.
            null,
            FuncConvert.FromFunc<string, FSharpAsync<Unit>>(text => onUiThread<Unit>(() =>
            {
                new Clipboard().Text = text;
                // null is F# unit, the result this async needs.
                return null;
            })),
            FuncConvert.FromAction<string>(text => Application.Instance.AsyncInvoke(() => showToast(text))),
            FuncConvert.FromFunc<string, string, FSharpAsync<bool>>((title, text) => onUiThread(() =>
                MessageBox.Show(Application.Instance.MainForm, text, title, MessageBoxButtons.YesNo, MessageBoxType.Question) == DialogResult.Yes)),
            FuncConvert.FromFunc<string, string, FSharpAsync<Unit>>((title, text) => onUiThread<Unit>(() =>
            {
                MessageBox.Show(Application.Instance.MainForm, text, title);
                return null;
            })),
            FuncConvert.FromFunc<string, string, FSharpAsync<string>>((title, label) => onUiThread(() =>
            {
                var input = new TextBox { PlaceholderText = label };
                // The closure reads the box's text only when OK is pressed.
                return ask(title, label, input, () => input.Text);
            })),
            FuncConvert.FromFunc<string, string[], FSharpAsync<string>>((title, options) => onUiThread(() =>
            {
                // Selecting the first option means OK returns a choice without the user picking
                // one; an empty array leaves nothing selected (-1), and then read gives "".
                var input = new DropDown { DataStore = options, SelectedIndex = options.Length > 0 ? 0 : -1 };
                return ask(title, "", input, () => input.SelectedValue as string ?? "");
            })),
            // There is no update channel to download from.
            FuncConvert.FromAction<Unit>(_ => Console.WriteLine("No newer version to download")),
            FSharpList<string>.Empty,
            FuncConvert.FromFunc<string, FSharpFunc<Shared.Icon, Image>>(color => FuncConvert.FromFunc<Shared.Icon, Image>(icon => new Bitmap(16, 16, PixelFormat.Format32bppRgba))),
            FuncConvert.FromAction<string>(url => Application.Instance.AsyncInvoke(() => Application.Instance.Open(url))),
            Helper.defaultSize);

        private static Fabulous.Program<Tuple<ICoreClient<CoreModel, CoreMsg>, ICoreClient<DownloadModel, DownloadMsg>, global::UIDependencies.Dependencies>, global::Types.Model, global::Types.Msg, Fabulous.Eto.IApplication> mvuProgram;

        /// <summary>The running program's dispatch, taken by a command of init; null before the program starts.</summary>
        public static FSharpFunc<global::Types.Msg, Unit> dispatch;

        /// <summary>init takes the (core, downloads, UI services) tuple; update and view are the app's.</summary>
        public static Fabulous.Program<Tuple<ICoreClient<CoreModel, CoreMsg>, ICoreClient<DownloadModel, DownloadMsg>, global::UIDependencies.Dependencies>, global::Types.Model, global::Types.Msg, Fabulous.Eto.IApplication> program => mvuProgram ??= Fabulous.Program.statefulWithCmd(
            FuncConvert.FromFunc<Tuple<ICoreClient<CoreModel, CoreMsg>, ICoreClient<DownloadModel, DownloadMsg>, global::UIDependencies.Dependencies>, Tuple<global::Types.Model, FSharpList<FSharpFunc<FSharpFunc<global::Types.Msg, Unit>, Unit>>>>(arg =>
            {
                var (model, cmds) = UILibrary.Eto.State.init(arg.Item1, arg.Item2, arg.Item3);
                // Puts a command ahead of init's own commands that keeps the dispatch function
                // Fabulous passes to commands; until it runs, dispatch stays null.
                return Tuple.Create(model, FSharpList<FSharpFunc<FSharpFunc<global::Types.Msg, Unit>, Unit>>.Cons(FuncConvert.FromAction<FSharpFunc<global::Types.Msg, Unit>>(appDispatch => dispatch = appDispatch), cmds));
            }),
            FuncConvert.FromFunc<global::Types.Msg, global::Types.Model, Tuple<global::Types.Model, FSharpList<FSharpFunc<FSharpFunc<global::Types.Msg, Unit>, Unit>>>>(UILibrary.Eto.State.update),
            FuncConvert.FromFunc<global::Types.Model, WidgetBuilder<global::Types.Msg, Fabulous.Eto.IApplication>>(global::View.view));

        /// <summary>Runs show on the UI thread when the async runs and returns its result (or its exception).</summary>
        private static FSharpAsync<T> onUiThread<T>(Func<T> show)
        {
            // AsyncInvoke queues the work on the UI thread without waiting, so the async stays
            // pending until show has run there. The cancel continuation is never called.
            return FSharpAsync.FromContinuations(FuncConvert.FromAction<Tuple<FSharpFunc<T, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>>(continuations =>
                Application.Instance.AsyncInvoke(() =>
                {
                    T result;
                    try
                    {
                        result = show();
                    }
                    catch (Exception error)
                    {
                        // A throwing show is reported through the error continuation and returns,
                        // so only one continuation is called per run.
                        continuations.Item2.Invoke(error);
                        return;
                    }
                    // Called outside the try, so an exception from the success continuation is not
                    // also sent to the error continuation, which would resume the async twice.
                    continuations.Item1.Invoke(result);
                })));
        }

        /// <summary>A modal dialog with a label, one input and OK / Cancel; Cancel gives "".</summary>
        private static string ask(string title, string label, Eto.Forms.Control input, Func<string> read)
        {
            // Result starts as "", so closing the window without a button also returns an empty
            // string.
            using var dialog = new Dialog<string> { Title = title, Padding = 10, Result = "" };
            var ok = new Button { Text = "OK" };
            var cancel = new Button { Text = "Cancel" };
            ok.Click += (sender, e) => dialog.Close(read());
            cancel.Click += (sender, e) => dialog.Close("");
            // Ties Enter to OK and Escape to Cancel.
            dialog.DefaultButton = ok;
            dialog.AbortButton = cancel;
            dialog.PositiveButtons.Add(ok);
            dialog.NegativeButtons.Add(cancel);
            dialog.Content = new StackLayout { Spacing = 6, HorizontalContentAlignment = HorizontalAlignment.Stretch, Items = { new Label { Text = label }, input } };
            // Blocks until Close sets the result, then returns it; both callers run ask inside
            // onUiThread, so this is on the UI thread.
            return dialog.ShowModal(Application.Instance.MainForm);
        }

        /// <summary>A small window near the bottom of the main form that closes itself after three seconds.</summary>
        private static void showToast(string text)
        {
            var owner = Application.Instance.MainForm;
            var toast = new Form { WindowStyle = WindowStyle.None, Topmost = true, ShowInTaskbar = false, Resizable = false, Padding = 12, BackgroundColor = Colors.DimGray, Content = new Label { Text = text, TextColor = Colors.White } };
            // Without a main form the toast is unowned and keeps its default position.
            if (owner != null)
            {
                toast.Owner = owner;
                // 20 px in from the owner's left, 80 px above its bottom: an owner at (100, 200)
                // with height 600 puts the toast at (120, 720); an owner shorter than 80 px puts
                // it at the owner's top.
                toast.Location = new Point(owner.Location.X + 20, owner.Location.Y + Math.Max(0, owner.Height - 80));
            }
            toast.Show();
            // UITimer's interval is in seconds.
            var timer = new UITimer { Interval = 3 };
            timer.Elapsed += (sender, e) =>
            {
                // Stopping first makes the handler run once rather than every three seconds.
                timer.Stop();
                toast.Close();
            };
            timer.Start();
        }
    }
}
