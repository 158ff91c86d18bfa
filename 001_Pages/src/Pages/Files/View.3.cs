#pragma warning disable 1182

namespace Pages.Files;

using Helper;
using Eto.Forms;
using Fabulous;
using Fabulous.StackAllocatedCollections;
using Microsoft.FSharp.Core;
using Eto.Drawing;
using System;
using Types;
using System.Linq;
using Microsoft.FSharp.Collections;
using Shared;

public static partial class View
{
    internal static Fabulous.Content<TMsg> refreshButton<TMsg>(FSharpFunc<Msg, TMsg> msgMap, Unit unitVar)
    {
        Image image = FSharpFunc<string, Icon>.InvokeFast(uiDependencies.icon, currentTheme.iconColor.ToHex(true), Icon.Refresh);
        FSharpFunc<Eto.Forms.Button, FSharpFunc<EventArgs, TMsg>> onClick = FuncConvert.FromFunc<Eto.Forms.Button, EventArgs, TMsg>((button, args) => msgMap.Invoke(Msg.Refresh));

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
        return ListModule.Find(FuncConvert.FromFunc<RowData, bool>(row => string.Equals(row.id, selection)), model.rows);
    }

    internal static string columnHeader(Model model, string text)
    {
        // Spaces are removed before matching, so "File Name" matches a sortColumn of "FileName".
        // The returned header text has no spaces either.
        string value_ = text.Replace(" ", "");
        if (model.sortColumn != null && string.Equals(model.sortColumn.Value, value_))
        {
            FSharpOption<bool> flag = model.isSortDesc;
            // An unset sort direction is shown as ascending (▲).
            string str = flag == null ? " ▲" : flag.Value ? " ▲" : " ▼";
            return value_ + str;
        }
        else
        {
            return value_;
        }
    }

    internal static TMsg onSelectionChanged<TMsg>(Model model, FSharpFunc<Msg, TMsg> msgMap, Grid g, EventArgs _arg16)
    {
        Console.WriteLine("Selection changed");
        // Throttle: a change is passed on only when the last forwarded one was more than 400 ms
        // ago; otherwise NoOp is returned. The timestamp is only updated on a forwarded change, so
        // a steady stream of changes still gets one through every 400 ms.
        if (DateTime.Compare(selectionChangedOn.AddMilliseconds(400), DateTime.Now) < 0)
        {
            selectionChangedOn = DateTime.Now;
            // The selected row indexes are mapped to row ids through model.rows, so they must
            // index the same list the grid shows. A set drops duplicate ids, and an empty
            // selection gives an empty set.
            return msgMap.Invoke(Msg.NewSelectionChanged(new FSharpSet<string>(from row in g.SelectedRows select model.rows[row].id)));
        }
        else
        {
            return msgMap.Invoke(Msg.NoOp);
        }
    }

}
