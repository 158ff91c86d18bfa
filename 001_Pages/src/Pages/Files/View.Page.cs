/*
 * Builds the Files page as Fabulous.Eto widgets. The page is a vertical stack of a breadcrumb, a
 * toolbar, an optional dialog bar, a spinner, the file grid and a paging button, placed in a Form
 * through the caller's splitter builder. The grid is a custom widget over one Eto GridView kept in
 * the static gridContext. Rows, headers, event handlers and the context menu reach that grid
 * through attribute definitions, and the menu click classes act on it directly. Renaming works in
 * steps: the Rename click makes the name column editable and begins an edit, typed text collects
 * in editName, and the CellEdited or SelectionChanged wrappers switch editing off before passing
 * the event on. shellContent reuses the same form and takes its content into a scrollable area.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Eto.Drawing;
using Fabulous;
using Fabulous.Eto;
using Fabulous.StackAllocatedCollections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Fabulous.ScalarAttributeDefinitions;
using static Pages.Files.Types;
using Forms = Eto.Forms;
using Scalars = Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>;
using ScalarsUpdate = Microsoft.FSharp.Core.FSharpFunc<Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>, Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>>;

namespace Pages.Files
{
    public static partial class View
    {
        /// <summary>
        /// The file grid: one Eto GridView (kept in gridContext) with the Name, Size, Type and Date
        /// columns; the name cell is edited in place (F2, Rename) and its text kept in editName.
        /// </summary>
        internal static class FilesGrid
        {
            /// <summary>
            /// Creating the widget stores the new grid in gridContext, so the menu clicks and
            /// rename always act on the grid created most recently.
            /// </summary>
            internal static readonly int WidgetKey = new WidgetDefinition("FilesGrid", _ => gridContext = create()).Key;

            /// <summary>
            /// Every column uses a TextBoxCell whose setter only records the typed text in
            /// editName. The RowData itself is never written.
            /// </summary>
            private static Forms.GridColumn column(string header, Func<RowData, string> text, bool editable, bool sortable) =>
                new Forms.GridColumn
                {
                    HeaderText = header,
                    Editable = editable,
                    Sortable = sortable,
                    DataCell = new Forms.TextBoxCell { Binding = Forms.Binding.Delegate<RowData, string>(text, (row, value) => editName = value) },
                };

            private static Forms.GridView create()
            {
                // A small asked-for height: the page's item stretches it to the space left, and the
                // grid scrolls its own rows.
                var grid = new Forms.GridView { AllowMultipleSelection = true, Height = 200 };
                // The name column starts read-only and becomes editable only while a rename runs.
                grid.Columns.Add(column("File Name", row => row.name, false, true));
                // Folders show no size. Files show bytesFormatter output followed by "B".
                grid.Columns.Add(column("Size", row => row.isFolder ? "" : Helper.bytesFormatter(row.size) + "B", false, true));
                // A file with an empty mime type shows "File". This column is the only one created
                // as not sortable.
                grid.Columns.Add(column("Type", row => row.isFolder ? "Folder" : row.mimeType == "" ? "File" : row.mimeType, false, false));
                // Modified dates are converted to local time before they are formatted.
                grid.Columns.Add(column("Date", row => row.isFolder ? "" : Helper.dateFormatter(row.dateModified.ToLocalTime()), false, true));
                // The name column takes the width the other columns leave.
                grid.Columns[0].Expand = true;
                return grid;
            }

            /// <summary>
            /// Rows that only add to the ones shown are appended, so the grid keeps its scroll
            /// position when the next page comes; any other list replaces the rows.
            /// </summary>
            private static void setRows(Forms.GridView grid, FSharpList<RowData> rows)
            {
                // A null list counts as empty, so it clears the grid.
                rows = rows ?? FSharpList<RowData>.Empty;
                // The append path needs the grid's current store to be an ObservableCollection and
                // the new list to start with exactly the rows shown, compared by SequenceEqual.
                // For example, 100 shown rows and a new list of 200 with the same first 100 adds
                // 100 rows. A new sort, a new filter, fewer rows or any changed row goes to the
                // replace path.
                if (grid.DataStore is ObservableCollection<RowData> shown && rows.Length >= shown.Count && shown.SequenceEqual(rows.Take(shown.Count)))
                {
                    foreach (var row in rows.Skip(shown.Count))
                        shown.Add(row);
                    return;
                }
                // The new collection becomes the store, so the next append goes into it.
                grid.DataStore = new ObservableCollection<RowData>(rows);
            }

            /// <summary>
            /// Each new Rows value runs setRows on the grid.
            /// </summary>
            internal static readonly SimpleScalarAttributeDefinition<FSharpList<RowData>> Rows = Define.Simple<Forms.GridView, FSharpList<RowData>>("FilesGrid_Rows", setRows);

            internal static readonly SimpleScalarAttributeDefinition<FSharpList<string>> Headers = Define.Simple<Forms.GridView, FSharpList<string>>("FilesGrid_Headers", (grid, headers) =>
            {
                // Zip stops at the shorter sequence. Extra headers are ignored, and columns
                // without a header keep their text. The headers follow the column order in create.
                foreach (var (column, header) in grid.Columns.Zip(headers ?? FSharpList<string>.Empty))
                    column.HeaderText = header;
            });

            /// <summary>
            /// Each event attribute subscribes the handler passed in the attribute value to the
            /// grid's Eto event.
            /// </summary>
            internal static readonly SimpleScalarAttributeDefinition<FSharpFunc<Forms.Grid, FSharpFunc<Forms.GridCellMouseEventArgs, object>>> CellDoubleClick =
                Define.Event<Forms.Grid, Forms.GridCellMouseEventArgs>("FilesGrid_CellDoubleClick", (grid, handler) => grid.CellDoubleClick += handler);

            internal static readonly SimpleScalarAttributeDefinition<FSharpFunc<Forms.Control, FSharpFunc<Forms.KeyEventArgs, object>>> KeyDown =
                Define.Event<Forms.Control, Forms.KeyEventArgs>("FilesGrid_KeyDown", (grid, handler) => grid.KeyDown += handler);

            /// <summary>
            /// endRename runs before the page handler, so the name column is read-only again before
            /// the selection message goes out.
            /// </summary>
            internal static readonly SimpleScalarAttributeDefinition<FSharpFunc<Forms.Grid, FSharpFunc<EventArgs, object>>> SelectionChanged =
                Define.Event<Forms.Grid, EventArgs>("FilesGrid_SelectionChanged", (grid, handler) => grid.SelectionChanged += (sender, args) => { endRename(grid); handler(sender, args); });

            internal static readonly SimpleScalarAttributeDefinition<FSharpFunc<Forms.Grid, FSharpFunc<Forms.GridColumnEventArgs, object>>> ColumnHeaderClick =
                Define.Event<Forms.Grid, Forms.GridColumnEventArgs>("FilesGrid_ColumnHeaderClick", (grid, handler) => grid.ColumnHeaderClick += handler);

            /// <summary>
            /// The same order applies after an edit: the column is locked first, then onCellEdited
            /// runs.
            /// </summary>
            internal static readonly SimpleScalarAttributeDefinition<FSharpFunc<Forms.Grid, FSharpFunc<Forms.GridViewCellEventArgs, object>>> CellEdited =
                Define.Event<Forms.Grid, Forms.GridViewCellEventArgs>("FilesGrid_CellEdited", (grid, handler) => grid.CellEdited += (sender, args) => { endRename(grid); handler(sender, args); });

            /// <summary>An edit ends (or was left) when it is committed or the selection moves.</summary>
            private static void endRename(Forms.Grid grid) => grid.Columns[0].Editable = false;

            /// <summary>
            /// The context menu is created once and reused. Sync then matches its items to the
            /// compiled menu widgets.
            /// </summary>
            internal static readonly WidgetCollectionAttributeDefinition ContextMenu = Define.Children<Forms.GridView>("FilesGrid_ContextMenu", (grid, items) =>
            {
                grid.ContextMenu = grid.ContextMenu ?? new Forms.ContextMenu();
                Define.Sync(grid.ContextMenu.Items, items, (item, _) => (Forms.MenuItem)item.Target);
            });
        }

        private static FSharpOption<T> some<T>(T value) => FSharpOption<T>.Some(value);

        /// <summary>
        /// Turns a two-argument delegate into the curried FSharpFunc that the event attributes
        /// take.
        /// </summary>
        private static FSharpFunc<TSender, FSharpFunc<TArgs, object>> handler<TSender, TArgs>(Func<TSender, TArgs, object> handle) =>
            FuncConvert.FromFunc<TSender, TArgs, object>(handle);

        /// <summary>
        /// An item with expand set to true takes the spare space of its stack.
        /// </summary>
        private static WidgetBuilder<TMsg, IStackLayoutItem> item<TMsg, TMarker>(WidgetBuilder<TMsg, TMarker> control, bool expand) =>
            EtoBuildHelpers.stackLayoutItem(some(control), null, null, some(expand));

        /// <summary>
        /// Turns a widget content into a (count, array) pair: one widget gives 1 and a one-element
        /// array, many keep their pair, and none gives 0 and an empty array.
        /// </summary>
        private static (ushort, Widget[]) widgetsOf<TMsg>(Content<TMsg> content) =>
            content.Widgets.IsOne ? ((ushort)1, new[] { content.Widgets.one }) : content.Widgets.IsMany ? content.Widgets.Item : ((ushort)0, Array.Empty<Widget>());

        /// <summary>
        /// Every stack here uses spacing 6, stretches horizontally and centers vertically.
        /// </summary>
        private static WidgetBuilder<TMsg, IStackLayout> layout<TMsg>(Forms.Orientation orientation, IEnumerable<Widget> items)
        {
            var widgets = items.ToArray();
            return Fabulous.Eto.View.StackLayout<TMsg>(some(orientation), some(6), some(Forms.HorizontalAlignment.Stretch), some(Forms.VerticalAlignment.Center), null)
                .Run(new Content<TMsg>(MutStackArray1.T<Widget>.NewMany(((ushort)widgets.Length, widgets))));
        }

        /// <summary>
        /// The click ignores its arguments and always sends the fixed msg.
        /// </summary>
        private static WidgetBuilder<TMsg, IButton> button<TMsg>(string text, TMsg msg) =>
            Fabulous.Eto.View.Button<TMsg>(some(text), null, null, null, null, null, null,
                some(FuncConvert.FromFunc<Forms.Button, EventArgs, TMsg>((_, _) => msg)), null, null);

        private static WidgetBuilder<TMsg, ILabel> text<TMsg>(string value) => Helper.label<TMsg>(value);

        /// <summary>The folder's place as buttons, one per folder from the top, named as the VFS shows them.</summary>
        private static IEnumerable<Widget> breadcrumb<TMsg>(Model model, FSharpFunc<Msg, TMsg> msgMap)
        {
            // The mount-normalized names are used only when they split into as many parts as the
            // raw path. Otherwise the raw segments label the buttons.
            var segments = model.currentPath.Split('/', StringSplitOptions.RemoveEmptyEntries);
            var names = (Helper.coreClient.Model.VFS as WelsaRen.Dependencies.IMountableFileSystem)?.GetMountNormalizedPath(model.currentPath).Split('/', StringSplitOptions.RemoveEmptyEntries);
            names = names != null && names.Length == segments.Length ? names : segments;
            for (var index = 0; index < segments.Length; index++)
            {
                // Each button opens the path up to its own segment. For "/x/y" the buttons open
                // "/x" and "/x/y".
                var path = "/" + string.Join('/', segments.Take(index + 1));
                var onClick = FuncConvert.FromFunc<Forms.Button, EventArgs, TMsg>((_, args) => openPath(msgMap, path, null, args));
                yield return item(Fabulous.Eto.View.Button<TMsg>(some(names[index] + " ›"), null, null, null, null, null, null, some(onClick), null, null), false).Compile();
            }
        }

        private static IEnumerable<Widget> toolbar<TMsg>(Model model, FSharpFunc<Msg, TMsg> msgMap)
        {
            // Each add button opens an AddDialog whose action is the button text; update compares
            // that text against the same constants.
            foreach (var action in new[] { NEW_FOLDER_ACTION, NEW_FILE_ACTION, UPLOAD_FILES_ACTION })
                yield return item(button(action, msgMap.Invoke(Msg.NewDialog(some(DialogType.NewAddDialog(some(action)))))), false).Compile();
            yield return item(button(SORT_BY, msgMap.Invoke(Msg.NewDialog(some(DialogType.SortDialog)))), false).Compile();
            // The box shows the filter, or "" when there is none. Each change sends Filter with
            // the new text.
            var search = new WidgetBuilder<TMsg, ISearchBox>(SearchBox.WidgetKey, TextControl.TextWithEvent.WithValue(new ValueEventData<string, EventArgs>(
                some(OptionModule.DefaultValue("", model.filter)), some(handler<string, EventArgs>((value, _) => msgMap.Invoke(Msg.NewFilter(value)))))))
                .AddScalar(Fabulous.Eto.Control.Width.WithValue(150));
            yield return item(search, false).Compile();
            // The refresh button's content is taken as a single widget.
            var refresh = refreshButton(msgMap, null).Widgets;
            yield return refresh.one;
        }

        /// <summary>The open dialog as a bar above the grid (the share dialog replaces the page instead).</summary>
        private static IEnumerable<Widget> dialogBar<TMsg>(Model model, FSharpFunc<Msg, TMsg> msgMap)
        {
            // Cancel sends Dialog None, which closes whichever bar is open.
            var close = button("Cancel", msgMap.Invoke(Msg.NewDialog(null)));
            var dialog = model.dialog?.Value;
            if (dialog is DialogType.NewFolderDialog || dialog is DialogType.NewFileDialog)
            {
                var isFolder = dialog is DialogType.NewFolderDialog;
                // The typed name lives in the dialog value itself. Each keystroke sends a Dialog
                // message carrying the new text, and update stores it as the open dialog.
                var name = isFolder ? ((DialogType.NewFolderDialog)dialog).Item : ((DialogType.NewFileDialog)dialog).Item;
                var input = new WidgetBuilder<TMsg, ITextBox>(Fabulous.Eto.TextBox.WidgetKey, TextControl.TextWithEvent.WithValue(new ValueEventData<string, EventArgs>(some(name),
                    some(handler<string, EventArgs>((value, _) => msgMap.Invoke(Msg.NewDialog(some(isFolder ? DialogType.NewNewFolderDialog(value) : DialogType.NewNewFileDialog(value)))))))));
                yield return item(text<TMsg>(isFolder ? "New folder name:" : "New file name:"), false).Compile();
                yield return item(input, true).Compile();
                // Create sends SubmitDialog, which update hands to submitDialog.
                yield return item(button("Create", msgMap.Invoke(Msg.SubmitDialog)), false).Compile();
                yield return item(close, false).Compile();
            }
            else if (dialog != null && dialog.IsDeleteDialog)
            {
                // The count is the size of the selection set, which can include paths that are not
                // among the loaded rows.
                yield return item(text<TMsg>($"Delete {model.selection.Count} selected item(s)?"), true).Compile();
                yield return item(button("Delete", msgMap.Invoke(Msg.DeleteSelection)), false).Compile();
                yield return item(close, false).Compile();
            }
            else if (dialog != null && dialog.IsSortDialog)
            {
                yield return item(text<TMsg>("Sort by:"), false).Compile();
                // Each choice holds the button label, the column name sent in SortBy, and the
                // ascending flag.
                var choices = new[] { (NAME_ASC, "FileName", true), (NAME_DESC, "FileName", false), (MODIFIED_DESC, "Date", false), (MODIFIED_ASC, "Date", true), (SIZE_DESC, "Size", false), (SIZE_ASC, "Size", true) };
                foreach (var (label, column, isAsc) in choices)
                    yield return item(button(label, msgMap.Invoke(Msg.NewSortBy(column, isAsc))), false).Compile();
                yield return item(close, false).Compile();
            }
        }

        private static WidgetBuilder<TMsg, IGridView> grid<TMsg>(Model model, FSharpFunc<Msg, TMsg> msgMap)
        {
            var menu = deleteMenu(msgMap, null).Widgets;
            // combineMut adds the share and rename items after the delete item, changing menu in
            // place.
            var menuItems = widgetsOf(new Content<TMsg>(MutStackArray1.combineMut(ref menu, shareRenameMenu(model, msgMap, null).Widgets)));
            // The grid shows model.entries, and each fixed header text passes through columnHeader
            // with the current model.
            return new WidgetBuilder<TMsg, IGridView>(FilesGrid.WidgetKey, FilesGrid.Rows.WithValue(model.entries))
                .AddScalar(FilesGrid.Headers.WithValue(ListModule.OfSeq(new[] { "File Name", "Size", "Type", "Date" }.Select(header => columnHeader(model, header)))))
                .AddScalar(FilesGrid.CellDoubleClick.WithValue(handler<Forms.Grid, Forms.GridCellMouseEventArgs>((sender, args) => onCellDoubleClick(model, msgMap, sender, args))))
                .AddScalar(FilesGrid.KeyDown.WithValue(handler<Forms.Control, Forms.KeyEventArgs>((sender, args) => gridKeyDown(model, msgMap, sender, args))))
                .AddScalar(FilesGrid.SelectionChanged.WithValue(handler<Forms.Grid, EventArgs>((sender, args) => onSelectionChanged(model, msgMap, sender, args))))
                .AddScalar(FilesGrid.ColumnHeaderClick.WithValue(handler<Forms.Grid, Forms.GridColumnEventArgs>((sender, args) => onColumnHeaderClick(model, msgMap, sender, args))))
                .AddScalar(FilesGrid.CellEdited.WithValue(handler<Forms.Grid, Forms.GridViewCellEventArgs>((sender, args) => onCellEdited(model, msgMap, sender, args))))
                .AddWidgetCollection(FilesGrid.ContextMenu.WithValue(menuItems));
        }

        /// <summary>
        /// The page: the path, then the actions, the open dialog, the spinner while loading, and the
        /// grid; the form holds it as the splitter builder places it.
        /// </summary>
        internal static Tuple<string, FSharpList<WidgetBuilder<TMsg, IButtonMenuItem>>, FSharpList<WidgetBuilder<TMsg, IButtonToolItem>>, WidgetBuilder<TMsg, IForm>> pageView<TMarker, TMsg>(
            Model model,
            FSharpFunc<Msg, TMsg> msgMap,
            FSharpFunc<WidgetBuilder<TMsg, IStackLayout>, WidgetBuilder<TMsg, TMarker>> splitterBuilder,
            Unit unitVar)
        {
            // The breadcrumb and the toolbar always come first, in that order.
            var items = new List<Widget>
            {
                item(layout<TMsg>(Forms.Orientation.Horizontal, breadcrumb(model, msgMap)), false).Compile(),
                item(layout<TMsg>(Forms.Orientation.Horizontal, toolbar(model, msgMap)), false).Compile(),
            };
            // dialogBar yields nothing when no dialog is open and for dialogs it doesn't draw, so
            // no bar is added in those cases.
            var dialog = dialogBar(model, msgMap).ToArray();
            if (dialog.Length > 0)
                items.Add(item(layout<TMsg>(model.dialog.Value.IsSortDialog ? Forms.Orientation.Vertical : Forms.Orientation.Horizontal, dialog), false).Compile());
            // The spinner sits above the grid while loading is true.
            if (model.loading)
                items.Add(LoadingView<TMsg>(model, null).Widgets.one);
            items.Add(item(grid(model, msgMap), true).Compile());
            // The listing comes 100 rows at a time; the next page on demand. The button stays (a
            // clicked button may not leave its layout in its own click).
            items.Add(item(button(model.hasAnotherPage ? "Show more" : $"{model.entries.Length} items", msgMap.Invoke(Msg.LoadNextPage))
                .AddScalar(Fabulous.Eto.Control.EnabledWithEvent.WithValue(new ValueEventData<bool, EventArgs>(some(model.hasAnotherPage), null))), false).Compile());
            var page = layout<TMsg>(Forms.Orientation.Vertical, items);
            // The page goes through splitterBuilder and becomes the form's Content attribute. The
            // form has no scalars and no widget collections.
            var form = new WidgetBuilder<TMsg, IForm>(Form.WidgetKey, (Scalars.empty(),
                FSharpValueOption<WidgetAttribute[]>.Some(new[] { Form.Content.WithValue(splitterBuilder.Invoke(page).Compile()) }), FSharpValueOption<WidgetCollectionAttribute[]>.None));
            // The title is the mount-normalized path when the VFS provides one; otherwise it is
            // the raw current path.
            var title = (Helper.coreClient.Model.VFS as WelsaRen.Dependencies.IMountableFileSystem)?.GetMountNormalizedPath(model.currentPath) ?? model.currentPath;
            // The page adds no menu entries and no toolbar items.
            return Tuple.Create(title, FSharpList<WidgetBuilder<TMsg, IButtonMenuItem>>.Empty, FSharpList<WidgetBuilder<TMsg, IButtonToolItem>>.Empty, form);
        }

        /// <summary>
        /// The page inside the app's own window: the content of the page's form (the Files view or
        /// the share dialog over it) in a scrollable area.
        /// </summary>
        public static WidgetBuilder<TMsg, IScrollable> shellContent<TMsg>(Model model, FSharpFunc<Msg, TMsg> msgMap)
        {
            // view gets a splitter that only rewraps the page as an IControl with the same key and
            // attributes. Item4 is the form.
            var form = view<TMsg, IControl>(model, msgMap, FSharpFunc<WidgetBuilder<TMsg, IStackLayout>, WidgetBuilder<TMsg, IControl>>.FromConverter(page => new WidgetBuilder<TMsg, IControl>(page.Key, page.Attributes))).Item4;
            // First throws if the form has no Content attribute.
            var content = form.Attributes.Item2.Value.First(attribute => attribute.Key == Form.Content.Key);
            // The form's content is placed, without a border, in the scrollable area.
            return new WidgetBuilder<TMsg, IScrollable>(Scrollable.WidgetKey, Scrollable.Border.WithValue(Forms.BorderType.None))
                .AddWidget(Scrollable.Content.WithValue(content.Value));
        }

        /// <summary>Share dialog messages as page messages.</summary>
        internal sealed class ShareMsgMap<TMsg> : FSharpFunc<Widgets.Share.Types.Msg, TMsg>
        {
            private readonly FSharpFunc<Msg, TMsg> msgMap;

            internal ShareMsgMap(FSharpFunc<Msg, TMsg> msgMap) => this.msgMap = msgMap;

            /// <summary>
            /// Each share widget message is wrapped in ShareMsg before it goes through the page's
            /// msgMap.
            /// </summary>
            public override TMsg Invoke(Widgets.Share.Types.Msg msg) => msgMap.Invoke(Msg.NewShareMsg(msg));
        }

        /// <summary>Whether a row is selected.</summary>
        internal sealed class RowIsSelected : FSharpFunc<RowData, bool>
        {
            private readonly Model model;

            internal RowIsSelected(Model model) => this.model = model;

            /// <summary>
            /// Rows are matched to the selection by path.
            /// </summary>
            public override bool Invoke(RowData row) => model.selection.Contains(row.path);
        }

        /// <summary>Menu item options left as None keep the scalars as they are.</summary>
        internal class KeepScalars : ScalarsUpdate
        {
            /// <summary>
            /// Returns the scalars unchanged.
            /// </summary>
            public override Scalars Invoke(Scalars scalars) => scalars;
        }

        /// <summary>A ButtonMenuItem has no check mark (Eto keeps one on CheckMenuItem), so Checked adds nothing.</summary>
        internal class KeepScalarsChecked : FSharpFunc<bool, ScalarsUpdate>
        {
            /// <summary>
            /// Returns a fresh no-op update whatever the flag is.
            /// </summary>
            public override ScalarsUpdate Invoke(bool isChecked) => new KeepScalars();
        }

        internal class AddMenuItemImage : FSharpFunc<Image, ScalarsUpdate>
        {
            /// <summary>
            /// Adds the image as a ButtonMenuItem.Image scalar to the item's scalars.
            /// </summary>
            public override ScalarsUpdate Invoke(Image image) =>
                FSharpFunc<Scalars, Scalars>.FromConverter(scalars => Scalars.add(ref scalars, ButtonMenuItem.Image.WithValue(image)));
        }

        /// <summary>A menu item click: the message for it, through msgMap.</summary>
        internal abstract class MenuItemClick : FSharpFunc<Forms.MenuItem, FSharpFunc<EventArgs, object>>
        {
            /// <summary>
            /// The menu item and the event arguments are ignored. The object that Click returns, a
            /// mapped message, is the handler's result.
            /// </summary>
            public override FSharpFunc<EventArgs, object> Invoke(Forms.MenuItem item) => FSharpFunc<EventArgs, object>.FromConverter(_ => Click());

            protected abstract object Click();
        }

        /// <summary>
        /// Each menu item has its own singleton per option slot. The Default and Checked classes
        /// leave scalars as they are, and the Image classes add the image.
        /// </summary>
        internal sealed class DeleteItemCheckedDefault : KeepScalars { internal static readonly DeleteItemCheckedDefault Instance = new DeleteItemCheckedDefault(); }
        internal sealed class DeleteItemChecked : KeepScalarsChecked { internal static readonly DeleteItemChecked Instance = new DeleteItemChecked(); }
        internal sealed class DeleteItemImageDefault : KeepScalars { internal static readonly DeleteItemImageDefault Instance = new DeleteItemImageDefault(); }
        internal sealed class DeleteItemImage : AddMenuItemImage { internal static readonly DeleteItemImage Instance = new DeleteItemImage(); }
        internal sealed class ShareItemCheckedDefault : KeepScalars { internal static readonly ShareItemCheckedDefault Instance = new ShareItemCheckedDefault(); }
        internal sealed class ShareItemChecked : KeepScalarsChecked { internal static readonly ShareItemChecked Instance = new ShareItemChecked(); }
        internal sealed class ShareItemImageDefault : KeepScalars { internal static readonly ShareItemImageDefault Instance = new ShareItemImageDefault(); }
        internal sealed class ShareItemImage : AddMenuItemImage { internal static readonly ShareItemImage Instance = new ShareItemImage(); }
        internal sealed class RenameItemCheckedDefault : KeepScalars { internal static readonly RenameItemCheckedDefault Instance = new RenameItemCheckedDefault(); }
        internal sealed class RenameItemChecked : KeepScalarsChecked { internal static readonly RenameItemChecked Instance = new RenameItemChecked(); }
        internal sealed class RenameItemImageDefault : KeepScalars { internal static readonly RenameItemImageDefault Instance = new RenameItemImageDefault(); }
        internal sealed class RenameItemImage : AddMenuItemImage { internal static readonly RenameItemImage Instance = new RenameItemImage(); }

        /// <summary>Delete asks first: it opens the delete dialog.</summary>
        internal sealed class DeleteItemClick<a> : MenuItemClick
        {
            private readonly FSharpFunc<Msg, a> msgMap;

            internal DeleteItemClick(FSharpFunc<Msg, a> msgMap) => this.msgMap = msgMap;

            /// <summary>
            /// This only opens the confirmation bar. Files are deleted later, when the bar's Delete
            /// button sends DeleteSelection.
            /// </summary>
            protected override object Click() => msgMap.Invoke(Msg.NewDialog(FSharpOption<DialogType>.Some(DialogType.DeleteDialog)));
        }

        /// <summary>Share opens the share dialog for the row under the grid's cursor (else the first selected).</summary>
        internal sealed class ShareItemClick<a> : MenuItemClick
        {
            private readonly Model model;
            private readonly FSharpFunc<Msg, a> msgMap;

            internal ShareItemClick(Model model, FSharpFunc<Msg, a> msgMap)
            {
                this.model = model;
                this.msgMap = msgMap;
            }

            protected override object Click()
            {
                // The grid's selected item comes first. Otherwise the selection set's first path
                // is used, which for an F# set is the smallest in sort order. With neither, the
                // click sends NoOp.
                var selected = (gridContext?.SelectedItem as RowData)?.path ?? model.selection.FirstOrDefault();
                return selected == null ? msgMap.Invoke(Msg.NoOp) : msgMap.Invoke(Msg.NewShare(findRow(model, selected)));
            }
        }

        /// <summary>Rename starts editing the selected row's name in place.</summary>
        internal sealed class RenameItemClick<a> : MenuItemClick
        {
            private readonly FSharpFunc<Msg, a> msgMap;

            internal RenameItemClick(FSharpFunc<Msg, a> msgMap) => this.msgMap = msgMap;

            protected override object Click()
            {
                // SelectedRow is -1 when no row is selected, and then the click only returns NoOp.
                if (gridContext != null && gridContext.SelectedRow != -1)
                {
                    // The column must be editable before BeginEdit. endRename locks it again when
                    // the edit is committed or the selection moves.
                    gridContext.Columns[0].Editable = true;
                    gridContext.BeginEdit(gridContext.SelectedRow, 0);
                }
                // The click itself sends NoOp; the rename result comes back through CellEdited.
                return msgMap.Invoke(Msg.NoOp);
            }
        }
    }
}
