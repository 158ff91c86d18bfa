/*
 * Builds the context-menu items and grid event handlers for a file listing, turning user actions
 * into Msg values through the caller's msgMap. Each menu item is built the same way: optional
 * checked and image settings become scalar attributes, a ButtonMenuItem collection builder is run
 * with no children, then Text and Click attributes are added and the item is compiled into a
 * one-widget Content. The header-click handler turns a column's header text and the current sort
 * state into a sort request. The cell-edit handler turns a changed name into an Update message for
 * that row.
 */
using Eto.Drawing;
using Fabulous;
using Fabulous.StackAllocatedCollections;
using Microsoft.FSharp.Core;
using static Pages.Files.Types;
using Scalars = Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>;
using ScalarsUpdate = Microsoft.FSharp.Core.FSharpFunc<Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>, Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>>;

namespace Pages.Files
{
    static public partial class View
    {
        internal static Content<a> deleteMenu<a>(
            FSharpFunc<Msg, a> msgMap,
            Unit unitVar)
        {
            // Both options are None, so each Map below yields None and DefaultValue falls back to
            // the default scalar update.
            FSharpOption<bool> isChecked = null;
            FSharpOption<Image> image = null;

            var scalars = OptionModule.DefaultValue<ScalarsUpdate>(
                DeleteItemCheckedDefault.Instance,
                OptionModule.Map<bool, ScalarsUpdate>(DeleteItemChecked.Instance, isChecked)).Invoke(Scalars.empty());
            // This update extends the list produced by the checked step instead of starting from
            // empty, so both settings end up on the item.
            scalars = OptionModule.DefaultValue<ScalarsUpdate>(
                DeleteItemImageDefault.Instance,
                OptionModule.Map<Image, ScalarsUpdate>(DeleteItemImage.Instance, image)).Invoke(scalars);

            var deleteItem = new CollectionBuilder<a, Fabulous.Eto.IButtonMenuItem, Fabulous.Eto.IControl>(
                    Fabulous.Eto.ButtonMenuItem.WidgetKey,
                    scalars,
                    Fabulous.Eto.ButtonMenuItem.Items)
                .Run(new Content<a>(MutStackArray1.T<Fabulous.Widget>.Empty))
                .AddScalar(new ScalarAttribute(Fabulous.Eto.MenuItem.Text.Key, "Delete", 0UL))
                .AddScalar(new ScalarAttribute(Fabulous.Eto.MenuItem.Click.Key, new DeleteItemClick<a>(msgMap), 0UL));

            return new Content<a>(MutStackArray1.T<Fabulous.Widget>.NewOne(deleteItem.Compile()));
        }

        internal static Content<a> shareRenameMenu<a>(
            Types.Model model,
            FSharpFunc<Msg, a> msgMap,
            Unit unitVar)
        {
            FSharpOption<bool> isChecked = null;
            FSharpOption<Image> image = null;

            var scalars = OptionModule.DefaultValue<ScalarsUpdate>(
                ShareItemCheckedDefault.Instance,
                OptionModule.Map<bool, ScalarsUpdate>(ShareItemChecked.Instance, isChecked)).Invoke(Scalars.empty());
            scalars = OptionModule.DefaultValue<ScalarsUpdate>(
                ShareItemImageDefault.Instance,
                OptionModule.Map<Image, ScalarsUpdate>(ShareItemImage.Instance, image)).Invoke(scalars);

            var shareItem = new CollectionBuilder<a, Fabulous.Eto.IButtonMenuItem, Fabulous.Eto.IControl>(
                    Fabulous.Eto.ButtonMenuItem.WidgetKey,
                    scalars,
                    Fabulous.Eto.ButtonMenuItem.Items)
                .Run(new Content<a>(MutStackArray1.T<Fabulous.Widget>.Empty))
                .AddScalar(new ScalarAttribute(Fabulous.Eto.MenuItem.Text.Key, "Share", 0UL))
                .AddScalar(new ScalarAttribute(Fabulous.Eto.MenuItem.Click.Key, new ShareItemClick<a>(model, msgMap), 0UL));
            var share = new Content<a>(MutStackArray1.T<Fabulous.Widget>.NewOne(shareItem.Compile()));

            // Rename starts again from an empty scalar list, so the Share item's attributes are
            // not carried over.
            scalars = OptionModule.DefaultValue<ScalarsUpdate>(
                RenameItemCheckedDefault.Instance,
                OptionModule.Map<bool, ScalarsUpdate>(RenameItemChecked.Instance, isChecked)).Invoke(Scalars.empty());
            scalars = OptionModule.DefaultValue<ScalarsUpdate>(
                RenameItemImageDefault.Instance,
                OptionModule.Map<Image, ScalarsUpdate>(RenameItemImage.Instance, image)).Invoke(scalars);

            var renameItem = new CollectionBuilder<a, Fabulous.Eto.IButtonMenuItem, Fabulous.Eto.IControl>(
                    Fabulous.Eto.ButtonMenuItem.WidgetKey,
                    scalars,
                    Fabulous.Eto.ButtonMenuItem.Items)
                .Run(new Content<a>(MutStackArray1.T<Fabulous.Widget>.Empty))
                .AddScalar(new ScalarAttribute(Fabulous.Eto.MenuItem.Text.Key, "Rename", 0UL))
                .AddScalar(new ScalarAttribute(Fabulous.Eto.MenuItem.Click.Key, new RenameItemClick<a>(msgMap), 0UL));
            var rename = new Content<a>(MutStackArray1.T<Fabulous.Widget>.NewOne(renameItem.Compile()));

            var widgets = share.Widgets;
            // The two single-widget contents are joined into one two-widget Content in Share,
            // Rename order; the widgets are copied into a local first because combineMut takes its
            // first argument by ref.
            return new Content<a>(MutStackArray1.combineMut<Fabulous.Widget>(ref widgets, rename.Widgets));
        }

        internal static a onColumnHeaderClick<a>(
            Types.Model model,
            FSharpFunc<Msg, a> msgMap,
            Eto.Forms.Grid g, Eto.Forms.GridColumnEventArgs e)
        {
            // Removes spaces and the ▲/▼ sort markers so the header text can be compared with
            // model.sortBy, e.g. "Date Modified ▲" becomes "DateModified".
            var columnName = e.Column.HeaderText.Replace(" ", "").Replace("▲", "").Replace("▼", "");

            // Clicking the Type column never sorts and produces NoOp.
            if (columnName != "Type")
            {
                // The ascending flag is false only when the clicked column is already the sort
                // column and isAsc is Some true; a missing isAsc counts as false. Example: sortBy
                // = "Name", isAsc = Some true, clicking Name gives SortBy("Name", false), and
                // clicking it again gives SortBy("Name", true).
                return msgMap.Invoke(Types.Msg.NewSortBy(
                    columnName,
                    !(model.sortBy != null && model.sortBy.Value == columnName && OptionModule.DefaultValue(false, model.isAsc))));
            }
            else
            {
                return msgMap.Invoke(Types.Msg.NoOp);
            }
        }

        internal static a onCellEdited<a>(
            Types.Model model,
            FSharpFunc<Msg, a> msgMap,
            Eto.Forms.Grid g, Eto.Forms.GridViewCellEventArgs c)
        {
            // c.Row indexes model.entries directly, so the grid rows must be in the same order as
            // entries.
            var rowData = model.entries[c.Row];
            // An empty edited name, or one equal to the current name, sends NoOp instead of an
            // update.
            if (rowData.name == editName || editName == "")
            {
                return msgMap.Invoke(Types.Msg.NoOp);
            }

            // Update carries the original row and a copy that differs only in its name, which is
            // set to editName.
            return msgMap.Invoke(Types.Msg.NewUpdate(
                rowData,
                new RowData(
                    rowData.icon,
                    rowData.color,
                    rowData.path,
                    editName,
                    rowData.isFolder,
                    rowData.size,
                    rowData.dateModified,
                    rowData.availability,
                    rowData.type,
                    rowData.mimeType)
            ));
        }
    }
}
