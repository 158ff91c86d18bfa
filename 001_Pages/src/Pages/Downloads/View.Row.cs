/*
 * Builds the widget tree for one download row: a header with the download name and a button that
 * depends on the state, a status line and a progress bar, stacked vertically in a padded,
 * fixed-width panel. The private helpers work on the builders' attribute tuples. withScalar
 * appends one scalar, expand marks a stack item as expanding, item compiles a builder into
 * single-widget content, combine joins two contents, and run turns a collection builder plus
 * content into a stack layout builder. The helpers return new builders or contents, so attributes
 * are chained by reassigning the result.
 */
using Eto.Drawing;
using Eto.Forms;
using Fabulous;
using StackList = Fabulous.StackAllocatedCollections.StackList;
using Helpers = Fabulous.Eto.LayoutHelpers;
using Fabulous.Eto;
using Fabulous.StackAllocatedCollections;
using Microsoft.FSharp.Core;
using DownloadState = Services.DownloadManager.Types.DownloadState;

namespace Pages.Downloads
{
    public static partial class View
    {
        internal static Content<a> downloadRow<a>(FSharpFunc<Types.Msg, a> msgMap, Types.RowData data)
        {
            var state = data.Download.State;

            var nameItem = item(expand(Helpers.stackLayoutItem(null, null, null,
                FSharpOption<WidgetBuilder<a, ILabel>>.Some(Helper.label<a>(data.Download.Name)))));

            // Picks the button label for the four states that have an action; any other state gets
            // an empty label and, in the next switch, no button.
            string actionText;
            switch (state.Tag)
            {
                case DownloadState.Tags.Downloading:
                    actionText = "Pause";
                    break;
                case DownloadState.Tags.Paused:
                    actionText = "Resume";
                    break;
                case DownloadState.Tags.Cancelled:
                    actionText = "Restart";
                    break;
                case DownloadState.Tags.Failed:
                    actionText = "Retry";
                    break;
                default:
                    actionText = "";
                    break;
            }

            Content<a> action;
            // These are the same four states as above. Any other state yields empty content, so
            // combining it after the name adds no widget.
            switch (state.Tag)
            {
                case DownloadState.Tags.Downloading:
                case DownloadState.Tags.Paused:
                case DownloadState.Tags.Cancelled:
                case DownloadState.Tags.Failed:
                    action = actionButton<a>(msgMap, data, actionText, null);
                    break;
                default:
                    action = new Content<a>(MutStackArray1.T<Fabulous.Widget>.Empty);
                    break;
            }

            var header = run(Helpers.stackLayout<a>(null, null, null, FSharpOption<Orientation>.Some(Orientation.Horizontal), null),
                combine(nameItem, action));
            var headerItem = item(expand(Helpers.stackLayoutItem(null, null, null,
                FSharpOption<WidgetBuilder<a, IStackLayout>>.Some(header))));

            string status;
            if (state.Tag == DownloadState.Tags.Downloading)
            {
                // The time left divides the remaining bytes by Speed / 8, which reads Speed as
                // bits per second. Example: 2,000,000 bytes left at a Speed of 8,000,000 gives
                // 2,000,000 / 1,000,000 = 2 seconds.
                status = string.Format("{0}B / {1}B · {2}bps · {3}",
                    Helper.bytesFormatter(data.Download.BytesCopied),
                    Helper.bytesFormatter(data.Download.TotalBytes),
                    Helper.bytesFormatter(data.Speed),
                    Helper.humanReadableTimeSpan((double)(data.Download.TotalBytes - data.Download.BytesCopied) / (double)(data.Speed / 8L)));
            }
            else
            {
                // Outside Downloading, the status line is just the state's ToString text.
                status = state.ToString();
            }

            var statusItem = item(Helpers.stackLayoutItem(null, null, null,
                FSharpOption<WidgetBuilder<a, ILabel>>.Some(Helper.label<a>(status))));

            // The fraction is scaled to 0..1000 to match the bar's maximum of 1000. Example: 250
            // of 1000 bytes gives 250, a quarter-filled bar. A TotalBytes of zero or less gives an
            // empty bar.
            int progress = data.Download.TotalBytes > 0 ? (int)((double)data.Download.BytesCopied / (double)data.Download.TotalBytes * 1000d) : 0;
            // Height is passed as the numeric value 10 with a null object value. Expand, Width and
            // the other numeric scalars below are passed the same way.
            var progressBar = withScalar(
                Helpers.progressBar<a>(FSharpOption<int>.Some(1000), FSharpOption<int>.Some(0), FSharpOption<int>.Some(progress), null, null),
                new ScalarAttribute(Fabulous.Eto.Control.Height.Key, null, 10UL));
            var progressItem = item(Helpers.stackLayoutItem(null, null, null,
                FSharpOption<WidgetBuilder<a, IProgressBar>>.Some(progressBar)));

            var body = run(
                Helpers.stackLayout<a>(null, FSharpOption<HorizontalAlignment>.Some(HorizontalAlignment.Stretch), null, FSharpOption<Orientation>.Some(Orientation.Vertical), null),
                combine(headerItem, combine(statusItem, progressItem)));
            // The handler carries msgMap and this row's data, so a mouse press anywhere on the row
            // body is tied to this download.
            body = withScalar(body, new ScalarAttribute(Fabulous.Eto.Control.MouseDown.Key, new RowMouseDown<a>(msgMap, data), 0UL));
            body = withScalar(body, new ScalarAttribute(Fabulous.Eto.Panel.Padding.Key, new Padding(20), 0UL));
            body = withScalar(body, new ScalarAttribute(Fabulous.Eto.Control.Width.Key, null, 400UL));

            return item(Helpers.stackLayoutItem(null, null, null,
                FSharpOption<WidgetBuilder<a, IStackLayout>>.Some(body)));
        }

        /// <summary>
        /// Copies the scalar list out of Item1, adds the attribute through ref on that local copy,
        /// and rebuilds the builder with the same key and unchanged Item2 and Item3.
        /// </summary>
        private static WidgetBuilder<a, T> withScalar<a, T>(WidgetBuilder<a, T> builder, ScalarAttribute attribute)
        {
            var attributes = builder.Attributes;
            var scalars = attributes.Item1;
            return new WidgetBuilder<a, T>(builder.Key,
                (StackList.StackList<ScalarAttribute>.add(ref scalars, attribute), attributes.Item2, attributes.Item3));
        }

        private static WidgetBuilder<a, IStackLayoutItem> expand<a>(WidgetBuilder<a, IStackLayoutItem> builder)
        {
            return withScalar(builder, new ScalarAttribute(Fabulous.Eto.StackLayoutItem.Expand.Key, null, 1UL));
        }

        private static Content<a> item<a>(WidgetBuilder<a, IStackLayoutItem> builder)
        {
            // The builder is compiled here, so the returned content holds exactly one finished
            // widget.
            return new Content<a>(MutStackArray1.T<Fabulous.Widget>.NewOne(builder.Compile()));
        }

        private static Content<a> combine<a>(Content<a> first, Content<a> second)
        {
            var widgets = first.Widgets;
            // combineMut works through ref on a local copy of the first content's widgets. The
            // result keeps the order: first's widgets, then second's.
            return new Content<a>(MutStackArray1.combineMut<Fabulous.Widget>(ref widgets, second.Widgets));
        }

        private static WidgetBuilder<a, IStackLayout> run<a>(CollectionBuilder<a, IStackLayout, Fabulous.Eto.IControl> builder, Content<a> content)
        {
            var widgets = content.Widgets;
            System.ValueTuple<ushort, Fabulous.Widget[]> items;
            // Content can hold one widget, many widgets or none. It is normalised to a count and
            // an array: one becomes (1, [widget]), many is used as it is, and none becomes (0,
            // null).
            if (widgets.IsOne)
                items = ((ushort)1, new Fabulous.Widget[] { widgets.one });
            else if (widgets.IsMany)
                items = widgets.Item;
            else
                items = ((ushort)0, null);

            var definition = builder.Attr;
            // The children become the builder's only collection attribute. The builder's scalars
            // are kept, and no widget attributes are set.
            var collections = new WidgetCollectionAttribute[] { new WidgetCollectionAttribute(definition.Key, items) };
            return new WidgetBuilder<a, IStackLayout>(builder.WidgetKey,
                (builder.Scalars, FSharpValueOption<WidgetAttribute[]>.ValueNone, FSharpValueOption<WidgetCollectionAttribute[]>.NewValueSome(collections)));
        }
    }
}
