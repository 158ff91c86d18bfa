#pragma warning disable 1182

namespace Pages.Files;

using static Helper;
using Eto.Forms;
using Fabulous;
using Fabulous.StackAllocatedCollections;
using Microsoft.FSharp.Core;
using Eto.Drawing;
using System;
using static Pages.Files.Types;
using System.Linq;
using Microsoft.FSharp.Collections;
using Shared;

public static partial class View
{
    internal static Fabulous.Content<TMsg> refreshButton<TMsg>(FSharpFunc<Msg, TMsg> msgMap, Unit unitVar)
    {
        Image image = getIcon(Shared.Icon.Refresh);
        FSharpFunc<Eto.Forms.Button, FSharpFunc<EventArgs, TMsg>> onClick = FuncConvert.FromFunc<Eto.Forms.Button, EventArgs, TMsg>((button, args) => msgMap.Invoke(Msg.NewRefreshData(true)));

        WidgetBuilder<TMsg, Fabulous.Eto.IButton> refresh = Fabulous.Eto.View.Button<TMsg>(null, FSharpOption<Image>.Some(image), null, null, null, null, null, FSharpOption<FSharpFunc<Eto.Forms.Button, FSharpFunc<EventArgs, TMsg>>>.Some(onClick), null, null)
            .AddScalar(Fabulous.Eto.Button.Height.WithValue(35))
            .AddScalar(Fabulous.Eto.Button.Width.WithValue(35))
            .AddScalar(Fabulous.Eto.Control.BackgroundColor.WithValue(Colors.Transparent));

        WidgetBuilder<TMsg, Fabulous.Eto.IStackLayoutItem> item = Fabulous.Eto.View.StackLayoutItem<TMsg>(FSharpOption<WidgetBuilder<TMsg, Fabulous.Eto.IButton>>.Some(refresh), null, null, null)
            .AddScalar(Fabulous.Eto.StackLayoutItem.HorizontalAlignment<object>().WithValue(HorizontalAlignment.Right));

        return new Fabulous.Content<TMsg>(MutStackArray1.T<Widget>.NewOne(item.Compile()));
    }

    internal static RowData findRow(Model model, string selection)
    {
        // ListModule.Find throws when no row has the given id, so the caller must pass an id
        // present in model.rows.
        return ListModule.Find(FuncConvert.FromFunc<RowData, bool>(row => string.Equals(row.path, selection)), model.entries);
    }

    internal static string columnHeader(Model model, string text)
    {
        // Spaces are removed before matching, so "File Name" matches a sortBy of "FileName". The
        // header keeps its text as given.
        string value_ = text.Replace(" ", "");
        if (model.sortBy != null && string.Equals(model.sortBy.Value, value_))
        {
            FSharpOption<bool> flag = model.isAsc;
            // An unset sort direction is shown as ascending (▲).
            string str = flag == null ? " ▲" : flag.Value ? " ▲" : " ▼";
            return text + str;
        }
        else
        {
            return text;
        }
    }

    internal static TMsg onSelectionChanged<TMsg>(Model model, FSharpFunc<Msg, TMsg> msgMap, Grid g, EventArgs args)
    {
        Console.WriteLine("Selection changed");
        // Every change is passed on: a throttled change left the selection stale, and Delete acts
        // on the selection.
        selectionChangedOn = DateTime.Now;
        // The selected row indexes are mapped to row ids through model.entries, so they must
        // index the same list the grid shows. A set drops duplicate ids, and an empty
        // selection gives an empty set.
        return msgMap.Invoke(Msg.NewSelectionChanged(new FSharpSet<string>(from row in g.SelectedRows select model.entries[row].path)));
    }

}
