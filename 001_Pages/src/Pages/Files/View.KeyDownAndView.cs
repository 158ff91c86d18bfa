/*
 * Handles key presses in the files grid and builds the page's view. gridKeyDown acts directly on
 * the shared gridContext grid to select all, start a rename edit or clear the selection, and turns
 * Delete into a message that opens a dialog. Every branch returns a message through msgMap, and
 * NoOp where the grid itself was changed. view shows the share widget when model.dialog holds a
 * ShareDialog and otherwise delegates to pageView.
 */
using System;
using System.Linq;
using Eto.Forms;
using Fabulous;
using Fabulous.Eto;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Pages.Files
{
    public static partial class View
    {
        internal static TMsg gridKeyDown<TMsg>(Types.Model model, FSharpFunc<Types.Msg, TMsg> msgMap, Eto.Forms.Control c, KeyEventArgs k)
        {
            var gridView = gridContext;
            // The count comes from the model's selection rather than the grid's selected rows, so
            // F2 and Delete decide by model state.
            var itemCount = model.selection.Count;

            switch (k.Key)
            {
                case Keys.A:
                    if (k.Control)
                    {
                        gridView.SelectAll();
                        return msgMap.Invoke(Types.Msg.NoOp);
                    }
                    else
                    {
                        return msgMap.Invoke(Types.Msg.NoOp);
                    }

                case Keys.F2:
                    // Rename starts only when model.selection holds exactly one entry; with zero or
                    // several it does nothing.
                    if (itemCount == 1)
                    {
                        // The name is editable only for this edit, so a click does not start one.
                        gridView.Columns[0].Editable = true;
                        // Editing begins on the selected row at column 0, the column just made
                        // editable.
                        gridView.BeginEdit(gridView.SelectedRow, 0);
                        return msgMap.Invoke(Types.Msg.NoOp);
                    }
                    return msgMap.Invoke(Types.Msg.NoOp);

                case Keys.Delete:
                    // Delete never removes items directly: it opens DeleteDialog so the user
                    // confirms first, and only when model.selection is non-empty.
                    if (itemCount > 0)
                    {
                        return msgMap.Invoke(Types.Msg.NewDialog(FSharpOption<Types.DialogType>.Some(Types.DialogType.DeleteDialog)));
                    }
                    return msgMap.Invoke(Types.Msg.NoOp);

                case Keys.Escape:
                    // Escape clears the grid's selection by assigning an empty row set.
                    gridView.SelectedRows = Enumerable.Empty<int>();
                    return msgMap.Invoke(Types.Msg.NoOp);

                default:
                    return msgMap.Invoke(Types.Msg.NoOp);
            }
        }

        public static Tuple<string, FSharpList<WidgetBuilder<TMsg, IButtonMenuItem>>, FSharpList<WidgetBuilder<TMsg, IButtonToolItem>>, WidgetBuilder<TMsg, IForm>> view<TMsg, TMarker>(
            Types.Model model,
            FSharpFunc<Types.Msg, TMsg> msgMap,
            FSharpFunc<WidgetBuilder<TMsg, IStackLayout>, WidgetBuilder<TMsg, TMarker>> splitterBuilder)
            where TMarker : IControl
        {
            var dialog = model.dialog;
            // An F# None option is null, so the null check must come before reading Value.
            if (dialog != null && dialog.Value is Types.DialogType.ShareDialog shareDialog)
            {
                return Widgets.Share.View.view<TMsg, WidgetBuilder<TMsg, IButtonMenuItem>>(shareDialog.item, new ShareMsgMap<TMsg>(msgMap));
            }

            // Any other dialog, or no dialog, falls through to the normal page view.
            return pageView<TMarker, TMsg>(model, msgMap, splitterBuilder, null);
        }
    }
}
