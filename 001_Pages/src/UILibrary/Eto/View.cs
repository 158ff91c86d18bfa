/*
 * Builds the application's outer layout as a Fabulous widget tree: a splitter whose fixed left
 * panel is a vertical sidebar and whose right panel is the page content passed in. Local helpers
 * assemble raw WidgetBuilder values from scalar attributes, single widget attributes and one item
 * collection. The sidebar holds a logo header, user navigation entries only when the core client
 * has a login token, a Downloads entry, an expanding spacer and a Settings entry at the bottom.
 * The finished splitter is rewrapped so callers receive an IControl.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Fabulous;
using Fabulous.Eto;
using Microsoft.FSharp.Core;
using Urls;
using Fabulous.StackAllocatedCollections.StackList;
using static UILibrary.Types;
using Bitmap = Eto.Drawing.Bitmap;
using Color = Eto.Drawing.Color;
using Padding = Eto.Drawing.Padding;
using Orientation = Eto.Forms.Orientation;
using VerticalAlignment = Eto.Forms.VerticalAlignment;
using SplitterFixedPanel = Eto.Forms.SplitterFixedPanel;

namespace UILibrary.Eto
{
    public static partial class View
    {
        /// <summary>
        /// The model supplies the current URL that decides which navigation entry is highlighted,
        /// and it is handed to the load handlers of both header labels.
        /// </summary>
        internal static WidgetBuilder<Msg, IControl> Shell(Model model, WidgetBuilder<Msg, IStackLayout> content, Unit unitVar)
        {
            static StackList<ScalarAttribute> Scalars(params ScalarAttribute[] attributes)
            {
                var scalars = StackList<ScalarAttribute>.empty();
                foreach (var attribute in attributes)
                {
                    // StackList.add returns the updated list, so the result is reassigned on each
                    // pass to keep every attribute appended so far.
                    scalars = StackList<ScalarAttribute>.add(ref scalars, attribute);
                }
                return scalars;
            }

            static WidgetBuilder<Msg, TMarker> Build<TMarker>(int widgetKey, StackList<ScalarAttribute> scalars, params WidgetAttribute[] widgets)
            {
                // Builders made here carry widget attributes but no collection attributes, so they
                // cannot hold child lists; Stack covers that case.
                return new WidgetBuilder<Msg, TMarker>(
                    widgetKey,
                    (scalars,
                     FSharpValueOption<WidgetAttribute[]>.NewValueSome(widgets),
                     FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));
            }

            static WidgetBuilder<Msg, IStackLayout> Stack(StackList<ScalarAttribute> scalars, List<Widget> items)
            {
                // The slice pairs the item count with the items array, and an empty list gives (0,
                // null) rather than an empty array. For example, the three header items give (3,
                // array of three).
                var slice = ((ushort)items.Count, items.Count == 0 ? null : items.ToArray());
                var itemsAttribute = new WidgetCollectionAttribute(StackLayout.Items.Key, slice);
                return new WidgetBuilder<Msg, IStackLayout>(
                    StackLayout.WidgetKey,
                    (scalars,
                     FSharpValueOption<WidgetAttribute[]>.ValueNone,
                     FSharpValueOption<WidgetCollectionAttribute[]>.NewValueSome(new[] { itemsAttribute })));
            }

            static WidgetBuilder<Msg, IStackLayoutItem> Item(Widget control, params ScalarAttribute[] scalars)
            {
                return Build<IStackLayoutItem>(StackLayoutItem.WidgetKey, Scalars(scalars), StackLayoutItem.Control.WithValue(control));
            }

            static IEnumerable<Widget> ContentWidgets(Content<Msg> items)
            {
                var widgets = items.Widgets;
                // Content may hold one widget or a counted array, and both shapes are flattened
                // into a plain sequence so they can be appended to the sidebar list.
                if (widgets.IsOne)
                {
                    return new[] { widgets.one };
                }
                if (widgets.IsMany)
                {
                    var (count, array) = widgets.Item;
                    // Only the first count entries of the array are used.
                    return array.Take(count);
                }
                // Any other shape contributes no widgets.
                return Enumerable.Empty<Widget>();
            }

            var logo = Build<IImageView>(
                ImageView.WidgetKey,
                Scalars(
                    ImageView.Image.WithValue(Bitmap.FromResource("UILibrary.Eto.Resources.Images.AlbeVexLogo500.png", (Assembly)null)),
                    Control.Width.WithValue(50),
                    Control.Height.WithValue(50)));

            var techLabel = Build<ILabel>(
                Label.WidgetKey,
                Scalars(
                    Label.Text.WithValue("Tech"),
                    Control.Load.WithValue(new TechLabelLoad(model))));

            var mineLabel = Build<ILabel>(
                Label.WidgetKey,
                Scalars(
                    Label.Text.WithValue("Mine"),
                    Control.Load.WithValue(new MineLabelLoad(model)),
                    TextControl.TextColor.WithValue(Color.Parse("#2937f0"))));

            var header = Stack(
                Scalars(
                    StackLayout.Orientation.WithValue(Orientation.Horizontal),
                    StackLayout.Spacing.WithValue(0),
                    StackLayout.VerticalContentAlignment.WithValue(VerticalAlignment.Top),
                    Panel.Padding.WithValue(new Padding(20, 0))),
                new List<Widget>
                {
                    Item(logo.Compile()).Compile(),
                    Item(techLabel.Compile()).Compile(),
                    Item(mineLabel.Compile()).Compile()
                });

            var menuItems = new List<Widget> { Item(header.Compile()).Compile() };
            // User navigation entries are added only when the core client holds a login token.
            // Downloads and Settings are added in every case.
            if (Helper.coreClient.Model.LoginToken != null)
            {
                menuItems.AddRange(ContentWidgets(UserNavigationItems(model, null)));
            }
            // The entry is highlighted only when the model's current URL equals the Downloads URL.
            // Settings below uses the same test against its own URL.
            menuItems.Add(NavigationItem(Shared.Icon.Download, "Downloads", Global.Url.Downloads, model.CurrentUrl.Equals(Global.Url.Downloads)).Compile());

            var spacer = Stack(
                Scalars(StackLayout.Orientation.WithValue(Orientation.Vertical)),
                new List<Widget>());
            // An empty vertical stack with Expand set takes up the free height, which pushes the
            // Settings entry to the bottom of the sidebar.
            menuItems.Add(Item(spacer.Compile(), StackLayoutItem.Expand.WithValue(true)).Compile());

            menuItems.Add(NavigationItem(Shared.Icon.Settings, "Settings", Global.Url.Settings, model.CurrentUrl.Equals(Global.Url.Settings)).Compile());

            var sidebar = Stack(
                Scalars(
                    StackLayout.Orientation.WithValue(Orientation.Vertical),
                    StackLayout.Spacing.WithValue(10),
                    Panel.Padding.WithValue(new Padding(0, 20))),
                menuItems);

            var splitter = Build<ISplitter>(
                Splitter.WidgetKey,
                Scalars(
                    Splitter.FixedPanel.WithValue(SplitterFixedPanel.Panel1),
                    Splitter.SplitterWidth.WithValue(250),
                    Splitter.PositionWithEvent.WithValue(new ValueEventData<int, EventArgs>(null, null))),
                Splitter.Panel1.WithValue(sidebar.Compile()),
                Splitter.Panel2.WithValue(content.Compile()));

            // The splitter's key and attributes are reused unchanged, and only the marker type
            // changes, so the result fits wherever an IControl is expected.
            return new WidgetBuilder<Msg, IControl>(splitter.Key, splitter.Attributes);
        }
    }
}
