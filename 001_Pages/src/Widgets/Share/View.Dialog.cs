using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;
using Fabulous;
using Fabulous.Eto;
using Fabulous.StackAllocatedCollections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Shared;
using Permissions = Shared.Security.PermissionsModule;
using Widget = Fabulous.Widget;

namespace Widgets.Share;

/// <summary>
/// The dialog itself: the permission choices, one member row (MemberRow) and its mouse handler
/// (onMemberMouseDown), the search bar and the form.
/// </summary>
public static partial class View
{
    /// <summary>The levels the drop-down offers; FullControl stays the owner's ("Owner" label).</summary>
    internal static readonly FSharpList<Tuple<string, long>> permissionItems = ListModule.OfArray(new[]
    {
        Tuple.Create("Can view", Permissions.Read),
        Tuple.Create("Can edit", Permissions.Read | Permissions.Write),
        Tuple.Create("Can add and delete", Permissions.Read | Permissions.Write | Permissions.Create | Permissions.Delete)
    });

    private static FSharpOption<T> some<T>(T value) => FSharpOption<T>.Some(value);

    private static Content<TMsg> join<TMsg>(IEnumerable<Content<TMsg>> parts)
    {
        var widgets = MutStackArray1.T<Widget>.Empty;
        foreach (var part in parts) widgets = MutStackArray1.combineMut(ref widgets, part.Widgets);
        return new Content<TMsg>(widgets);
    }

    private static Content<TMsg> one<TMsg, TMarker>(WidgetBuilder<TMsg, TMarker> control, bool expand) =>
        new Content<TMsg>(MutStackArray1.T<Widget>.NewOne(
            LayoutHelpers.stackLayoutItem(null, some<VerticalAlignment?>(VerticalAlignment.Center), some(expand), some(control)).Compile()));

    private static WidgetBuilder<TMsg, IStackLayout> row<TMsg>(params Content<TMsg>[] parts) =>
        Fabulous.Eto.View.StackLayout<TMsg>(some(Orientation.Horizontal), some(8), null, some(VerticalAlignment.Center), null).Run(join(parts));

    /// <summary>A text the user clicks (a member's add or remove), with the hand cursor over it.</summary>
    private static Content<TMsg> action<TMsg>(FSharpFunc<Types.Msg, TMsg> msgMap, string text, FSharpFunc<Eto.Forms.Control, FSharpFunc<MouseEventArgs, object>> mouseDown) =>
        one(Helper.label<TMsg>(text)
            .AddScalar(Fabulous.Eto.Control.MouseEnter.WithValue(new HandCursorOnEnter<TMsg>(msgMap)))
            .AddScalar(Fabulous.Eto.Control.MouseLeave.WithValue(new ArrowCursorOnLeave<TMsg>(msgMap)))
            .AddScalar(Fabulous.Eto.Control.MouseDown.WithValue(mouseDown)), false);

    /// <summary>A search result is added with the lowest level; a member's row removes the member.</summary>
    internal static TMsg onMemberMouseDown<TMsg>(FSharpFunc<Types.Msg, TMsg> msgMap, ShareMember sm, Eto.Forms.Control c, MouseEventArgs e) =>
        msgMap.Invoke(sm.Permissions == -1L
            ? Types.Msg.NewAddOrUpdateMember(new ShareMember(sm.Member, Permissions.Read))
            : Types.Msg.NewRemoveMember(sm.Member.Id));

    /// <summary>
    /// One row: the member's name, then "Add" for a search result (permissions -1), the level
    /// drop-down and "Remove" for a member at one of the offered levels, else the "Owner" label.
    /// </summary>
    internal static WidgetBuilder<TMsg, IStackLayoutItem> MemberRow<TMsg>(FSharpFunc<Types.Msg, TMsg> msgMap, ShareMember sm)
    {
        var name = one(Helper.label<TMsg>(sm.Member.DisplayName), true);
        var handler = new MouseHandler<TMsg>(msgMap, sm);
        var rest = sm.Permissions == -1L ? action(msgMap, "Add", handler)
            : ListModule.Exists(new MatchesMemberPermissions(sm), permissionItems)
                ? join(new[] { CategoryDropDown(msgMap, sm, permissionItems, null), action(msgMap, "Remove", handler) })
                : OwnerLabel<TMsg>(null);
        return LayoutHelpers.stackLayoutItem(null, null, null, some(row(name, rest)));
    }

    /// <summary>The search box (each change searches) and the link icon that copies the share's link.</summary>
    internal static WidgetBuilder<TMsg, IStackLayoutItem> SearchBar<TMsg>(Types.Model model, FSharpFunc<Types.Msg, TMsg> msgMap)
    {
        var icon = new WidgetBuilder<TMsg, IImageView>(Fabulous.Eto.ImageView.WidgetKey, Fabulous.Eto.ImageView.Image.WithValue(Helper.getIcon(Icon.Search)));
        var search = new WidgetBuilder<TMsg, ISearchBox>(Fabulous.Eto.SearchBox.WidgetKey, Fabulous.Eto.TextControl.TextWithEvent.WithValue(
            new ValueEventData<string, EventArgs>(some(model.Search), some(BoxTextHandler<TMsg>.Instance.Invoke(new SearchChanged<TMsg>(msgMap))))));
        var copy = new WidgetBuilder<TMsg, IImageView>(Fabulous.Eto.ImageView.WidgetKey, Fabulous.Eto.ImageView.Image.WithValue(Helper.getIcon(Icon.Link)))
            .AddScalar(Fabulous.Eto.Control.MouseEnter.WithValue(new HandCursorOnEnter<TMsg>(msgMap)))
            .AddScalar(Fabulous.Eto.Control.MouseLeave.WithValue(new ArrowCursorOnLeave<TMsg>(msgMap)))
            .AddScalar(Fabulous.Eto.Control.MouseDown.WithValue(new CopyLinkMouseDown<TMsg>(msgMap)));
        return LayoutHelpers.stackLayoutItem(null, null, null, some(row(one(icon, false), one(search, true), one(copy, false))));
    }

    private static Content<TMsg> button<TMsg>(FSharpFunc<Types.Msg, TMsg> msgMap, string text, Types.Msg msg) =>
        one(Fabulous.Eto.View.Button<TMsg>(some(text), null, null, null, null, null, null,
            some(FuncConvert.FromFunc<Eto.Forms.Button, EventArgs, TMsg>((sender, args) => msgMap.Invoke(msg))), null, null), false);

    /// <summary>
    /// The dialog: title, no menu or tool items, and a form with the search bar, the search
    /// results not yet on the share, the people the item is shared with (the owner's own entry
    /// left out), the link and Close. Share link shows only where the platform has a share service.
    /// </summary>
    public static Tuple<string, FSharpList<WidgetBuilder<TMsg, IButtonMenuItem>>, FSharpList<WidgetBuilder<TMsg, IButtonToolItem>>, WidgetBuilder<TMsg, IForm>> view<TMsg, TMarker>(
        Types.Model model, FSharpFunc<Types.Msg, TMsg> msgMap)
    {
        var title = "Share " + model.Name;
        var people = ListModule.Filter(new NotCurrentMemberFilter(model), model.Sharing);
        var parts = new List<Content<TMsg>>
        {
            one(Helper.label<TMsg>(title), false),
            new Content<TMsg>(MutStackArray1.T<Widget>.NewOne(SearchBar(model, msgMap).Compile()))
        };
        parts.AddRange(model.SearchResults.Where(member => !model.Sharing.Any(shared => shared.Member.Id == member.Id)).Select(member => MemberItem(msgMap, member)));
        parts.Add(one(Helper.label<TMsg>(model.Loading ? "Loading…" : people.IsEmpty ? "Not shared with anyone yet" : "People with access"), false));
        parts.AddRange(people.Select(member => ShareMemberItem(msgMap, member)));
        var buttons = new List<Content<TMsg>> { LinkItem(msgMap, null), button(msgMap, "Copy link", Types.Msg.CopyLink) };
        if (Helper.uiDependencies.ShareAsync != null) buttons.Add(button(msgMap, "Share link", Types.Msg.ShareLink));
        buttons.Add(button(msgMap, "Close", Types.Msg.Close));
        parts.Add(one(row(buttons.ToArray()), false));
        var layout = Fabulous.Eto.View.StackLayout<TMsg>(some(Orientation.Vertical), some(10), some(HorizontalAlignment.Stretch), null, null).Run(join(parts));
        var form = new WidgetBuilder<TMsg, IForm>(Fabulous.Eto.Form.WidgetKey, Fabulous.Eto.Window.Title.WithValue(title))
            .AddScalar(Fabulous.Eto.Panel.Padding.WithValue(new Eto.Drawing.Padding(16)))
            .AddScalar(Fabulous.Eto.Control.BackgroundColor.WithValue(Helper.currentTheme.Background))
            .AddWidget(Fabulous.Eto.Form.Content.WithValue(layout.Compile()));
        return Tuple.Create(title, FSharpList<WidgetBuilder<TMsg, IButtonMenuItem>>.Empty, FSharpList<WidgetBuilder<TMsg, IButtonToolItem>>.Empty, form);
    }
}
