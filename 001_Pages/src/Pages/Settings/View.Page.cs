/*
 * Builds the Settings page's widget tree from the model. When a Setup page number is present it
 * shows that wizard page with Back and Next; otherwise it shows the full list of settings
 * sections. Everything is assembled from Content values: item wraps any control in a stack layout
 * item, one makes a single-widget Content from it, and join concatenates Contents, so an optional
 * part can be an empty join. Text boxes and buttons build page messages and turn them into the
 * caller's message type through msgMap.
 */
using System;
using System.Linq;
using Fabulous;
using Fabulous.Eto;
using Fabulous.StackAllocatedCollections;
using Microsoft.FSharp.Core;
using Forms = Eto.Forms;

namespace Pages.Settings
{
    /// <summary>
    /// The page: the Setup wizard's current page with Back and Next while Setup is Some, else the
    /// settings sections (device name, theme, download folder, shared folders, password, log out,
    /// and server, chunk size and restart while the developer settings are on), built from the
    /// blocks of the other View files.
    /// </summary>
    public static partial class View
    {
        public static WidgetBuilder<TMsg, IStackLayout> view<TMsg>(Types.Model model, FSharpFunc<Types.Msg, TMsg> msgMap)
        {
            // model.Setup is an F# option, so null means None and shows the settings sections;
            // otherwise Value is the wizard page number.
            var content = model.Setup == null ? settingsSections(model, msgMap) : setupPage(model, msgMap, model.Setup.Value);
            // Vertical orientation, spacing 8 and stretched items, with the two trailing options
            // left unset. Run fills the stack with the content, and then the page gets padding 20
            // on every side.
            return Fabulous.Eto.View.StackLayout<TMsg>(FSharpOption<Forms.Orientation>.Some(Forms.Orientation.Vertical), FSharpOption<int>.Some(8),
                    FSharpOption<Forms.HorizontalAlignment>.Some(Forms.HorizontalAlignment.Stretch), null, null)
                .Run(content)
                .AddScalar(Panel.Padding.WithValue(new Eto.Drawing.Padding(20)));
        }

        private static Content<TMsg> setupPage<TMsg>(Types.Model model, FSharpFunc<Types.Msg, TMsg> msgMap, int page)
        {
            // SETUP_START shows the welcome text, 1 the device name and 2 the download folder; any
            // other number, such as 3 or 7, falls to the shared folders.
            var body = page switch
            {
                Types.SETUP_START => WelcomeContent<TMsg>(null),
                1 => join(heading<TMsg>("Device name"), DeviceNameContent(item(textBox<TMsg, ITextBox>(TextBox.WidgetKey, model.Name, msgMap, Types.Msg.NewNameChange)), null)),
                2 => join(heading<TMsg>("Download folder"), downloadFolder(model, msgMap)),
                _ => join(heading<TMsg>("Shared folders"), sharedFolders(model, msgMap)),
            };
            // Next's text, message and enabled state come from Types for the current model, and
            // its item is aligned right.
            var next = item(button(Types.nextButtonText(model), Types.nextButtonCommand(model), Types.nextButtonEnabled(model), msgMap))
                .AddScalar(StackLayoutItem.HorizontalAlignment<object>().WithValue(Forms.HorizontalAlignment.Right));
            // After the first page, the Back button fills the left slot. On the first page an
            // empty label set to expand takes that space instead, pushing Next to the right.
            var back = page > Types.SETUP_START ? BackButton(msgMap, null) : one(item(Helper.label<TMsg>("")).AddScalar(StackLayoutItem.Expand.WithValue(true)));
            // The body comes first, then one row holding Back (or the filler) followed by Next.
            return join(body, one(item(row(join(back, one(next))))));
        }

        /// <summary>
        /// The sections appear in this order. The developer settings and the Restart Core button
        /// add nothing while DevSettings is off, because join with no parts is empty, and Change
        /// Password and Log Out are disabled while Loading.
        /// </summary>
        private static Content<TMsg> settingsSections<TMsg>(Types.Model model, FSharpFunc<Types.Msg, TMsg> msgMap) =>
            join(
                heading<TMsg>("Device name"),
                DeviceNameContent(item(textBox<TMsg, ITextBox>(TextBox.WidgetKey, model.Name, msgMap, Types.Msg.NewNameChange)), null),
                heading<TMsg>("Theme"),
                one(item(row(join(ThemeRadioButton(model, msgMap, WelsaRen.CoreTypes.Theme.Light), ThemeRadioButton(model, msgMap, WelsaRen.CoreTypes.Theme.Dark))))),
                heading<TMsg>("Download folder"),
                downloadFolder(model, msgMap),
                heading<TMsg>("Shared folders"),
                sharedFolders(model, msgMap),
                heading<TMsg>("Change password"),
                text<TMsg>("Current password"),
                one(item(textBox<TMsg, IPasswordBox>(PasswordBox.WidgetKey, model.CurrentPassword, msgMap, Types.Msg.NewCurrentPasswordChange))),
                text<TMsg>("New password"),
                one(item(textBox<TMsg, IPasswordBox>(PasswordBox.WidgetKey, model.NewPassword1, msgMap, Types.Msg.NewNewPassword1Change))),
                text<TMsg>("Repeat the new password"),
                one(item(textBox<TMsg, IPasswordBox>(PasswordBox.WidgetKey, model.NewPassword2, msgMap, Types.Msg.NewNewPassword2Change))),
                one(item(button("Change Password", Types.Msg.ChangePassword, !model.Loading, msgMap))),
                model.DevSettings ? developerSettings(model, msgMap) : join<TMsg>(),
                one(item(row(join(model.DevSettings ? one(item(button("Restart Core", Types.Msg.RestartCore, true, msgMap))) : join<TMsg>(),
                    one(item(button("Log Out", Types.Msg.IntentLogOut, !model.Loading, msgMap))))))));

        /// <summary>The server address and the chunk size, shown while the developer settings are on.</summary>
        private static Content<TMsg> developerSettings<TMsg>(Types.Model model, FSharpFunc<Types.Msg, TMsg> msgMap) =>
            join(
                heading<TMsg>("Server"),
                text<TMsg>("Server address (empty for the default)"),
                one(item(textBox<TMsg, ITextBox>(TextBox.WidgetKey, model.Server, msgMap, Types.Msg.NewSetServer))),
                text<TMsg>("Chunk size in bytes"),
                one(item(textBox<TMsg, ITextBox>(TextBox.WidgetKey, model.ChunkSize.ToString(), msgMap,
                    size => long.TryParse(size, out long chunkSize) && chunkSize > 0 ? Types.Msg.NewSetChunkSize(chunkSize) : null))));

        /// <summary>
        /// The label shows DownloadName, or "No folder chosen" when it is null or empty.
        /// </summary>
        private static Content<TMsg> downloadFolder<TMsg>(Types.Model model, FSharpFunc<Types.Msg, TMsg> msgMap) =>
            DownloadFolderContent(item(button("Choose Folder…", Types.Msg.NewChoosePath(Types.PathLocation.Download), true, msgMap)),
                Helper.label<TMsg>(string.IsNullOrEmpty(model.DownloadName) ? "No folder chosen" : model.DownloadName), null);

        /// <summary>
        /// The folder list is its own vertical stack: with zero drives it holds the single "No
        /// shared folders" line, otherwise one MountedDriveItem per drive in model order.
        /// </summary>
        private static Content<TMsg> sharedFolders<TMsg>(Types.Model model, FSharpFunc<Types.Msg, TMsg> msgMap) =>
            SharedFoldersContent(item(button("Add Folder…", Types.Msg.NewChoosePath(Types.PathLocation.Drive), true, msgMap)),
                Fabulous.Eto.View.StackLayout<TMsg>(FSharpOption<Forms.Orientation>.Some(Forms.Orientation.Vertical), null, FSharpOption<Forms.HorizontalAlignment>.Some(Forms.HorizontalAlignment.Stretch), null, null)
                    .Run(model.Drives.Length == 0 ? text<TMsg>("No shared folders") : join(model.Drives.Select(drive => MountedDriveItem(model, msgMap, drive)).ToArray())), null);

        /// <summary>
        /// The item is compiled here, so a Content holds finished widgets rather than builders.
        /// </summary>
        private static Content<TMsg> one<TMsg>(WidgetBuilder<TMsg, IStackLayoutItem> item) => new Content<TMsg>(MutStackArray1.T<Widget>.NewOne(item.Compile()));

        /// <summary>
        /// Folds the parts starting from an empty array. The widgets are read into a local because
        /// combineMut takes them by ref and a property cannot be passed by ref. join() with no
        /// arguments returns empty Content.
        /// </summary>
        private static Content<TMsg> join<TMsg>(params Content<TMsg>[] parts) =>
            parts.Aggregate(new Content<TMsg>(MutStackArray1.T<Widget>.Empty), (all, part) =>
            {
                var widgets = all.Widgets;
                return new Content<TMsg>(MutStackArray1.combineMut(ref widgets, part.Widgets));
            });

        /// <summary>
        /// Compiles the control and sets it as the item's Control widget attribute; TMarker can be
        /// any control kind.
        /// </summary>
        private static WidgetBuilder<TMsg, IStackLayoutItem> item<TMsg, TMarker>(WidgetBuilder<TMsg, TMarker> control) =>
            NewWidget<TMsg, IStackLayoutItem>(StackLayoutItem.WidgetKey).AddWidget(StackLayoutItem.Control.WithValue(control.Compile()));

        /// <summary>
        /// Horizontal stack with spacing 12 and its children centred vertically.
        /// </summary>
        private static WidgetBuilder<TMsg, IStackLayout> row<TMsg>(Content<TMsg> items) =>
            Fabulous.Eto.View.StackLayout<TMsg>(FSharpOption<Forms.Orientation>.Some(Forms.Orientation.Horizontal), FSharpOption<int>.Some(12), null,
                FSharpOption<Forms.VerticalAlignment>.Some(Forms.VerticalAlignment.Center), null).Run(items);

        private static Content<TMsg> text<TMsg>(string text) => one(item(Helper.label<TMsg>(text)));

        /// <summary>A section title, set apart from the section before it.</summary>
        private static Content<TMsg> heading<TMsg>(string text) =>
            one(item(Helper.label<TMsg>(text.ToUpperInvariant())).AddScalar(StackLayoutItem.VerticalAlignment<object>().WithValue(Forms.VerticalAlignment.Bottom)));

        /// <summary>
        /// A text box (or password box) showing value; each edit sends the message toMsg makes of the
        /// text, or nothing while the text makes none (so the box keeps what is being typed).
        /// </summary>
        private static WidgetBuilder<TMsg, TMarker> textBox<TMsg, TMarker>(int key, string value, FSharpFunc<Types.Msg, TMsg> msgMap, Func<string, Types.Msg> toMsg) =>
            NewWidget<TMsg, TMarker>(key).AddScalar(TextControl.TextWithEvent.WithValue(new ValueEventData<string, EventArgs>(FSharpOption<string>.Some(value ?? ""),
                FSharpOption<FSharpFunc<string, FSharpFunc<EventArgs, object>>>.Some(FuncConvert.FromFunc<string, EventArgs, object>((text, args) => toMsg(text) is Types.Msg msg ? msgMap.Invoke(msg) : null)))));

        /// <summary>
        /// A click always sends msg through msgMap. The enabled flag goes through EnabledWithEvent
        /// with no change handler, so the button only reflects enabled, and the null arguments
        /// leave the button's other options unset.
        /// </summary>
        private static WidgetBuilder<TMsg, IButton> button<TMsg>(string text, Types.Msg msg, bool enabled, FSharpFunc<Types.Msg, TMsg> msgMap) =>
            Fabulous.Eto.View.Button<TMsg>(FSharpOption<string>.Some(text), null, null, null, null, null, null,
                    FSharpOption<FSharpFunc<Forms.Button, FSharpFunc<EventArgs, TMsg>>>.Some(FuncConvert.FromFunc<Forms.Button, EventArgs, TMsg>((sender, args) => msgMap.Invoke(msg))), null, null)
                .AddScalar(Control.EnabledWithEvent.WithValue(new ValueEventData<bool, EventArgs>(FSharpOption<bool>.Some(enabled), null)));
    }
}
