using System;
using Eto.Forms;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Shared;

namespace Pages.Files
{
    public static partial class View
    {
        /// <summary>
        /// Double-click handler: always yields exactly one message through msgMap, either Open for
        /// a row or NoOp, so the caller can dispatch the result unconditionally.
        /// </summary>
        internal static A onCellDoubleClick<A>(Types.Model model, FSharpFunc<Types.Msg, A> msgMap, Control c, MouseEventArgs args)
        {
            Console.WriteLine($"double clicked {model.selection.Count}");
            if (gridContext != null)
            {
                Console.WriteLine($"{gridContext.SelectedRow}");
            }

            if (model.selection.Count == 1)
            {
                // With exactly one entry in selection, the row is looked up in entries by the
                // RowIsSelected predicate; no match falls back to NoOp.
                FSharpOption<Types.RowData> row = ListModule.TryFind<Types.RowData>(new RowIsSelected(model), model.entries);
                if (row != null)
                {
                    return msgMap.Invoke(Types.Msg.NewOpen(row.Value));
                }
                return msgMap.Invoke(Types.Msg.NoOp);
            }

            if (Helper.coreClient.Model.Dependencies.DeviceType is DeviceType.Windows or DeviceType.Mac or DeviceType.Linux)
            {
                // SelectedRow is -1 when the grid has no selection, so that value must not be used
                // as an index into entries.
                if (gridContext != null && gridContext.SelectedRow != -1)
                {
                    Types.RowData selected = model.entries[gridContext.SelectedRow];
                    return msgMap.Invoke(Types.Msg.NewOpen(selected));
                }
            }

            return msgMap.Invoke(Types.Msg.NoOp);
        }
    }
}
