/*
 * Builds the settings section for the download folder as one flat list of three compiled widgets:
 * the caller's download control, the caller's folder-name label and a fixed description label.
 * Each label is wrapped in a stack layout item with default alignment and expansion, then
 * compiled. Pairs of single-widget contents are joined, so the final order is control, name,
 * description.
 */
using Eto.Forms;
using Fabulous;
using Fabulous.Eto;
using Fabulous.StackAllocatedCollections;
using Microsoft.FSharp.Core;
using static Fabulous.Eto.EtoCommonAttributes;
using static Fabulous.Eto.EtoViewElements;

namespace Pages.Settings {
    public static partial class View {
        /// <summary>
        /// Returns content rather than one widget, so the caller can place these rows inside its
        /// own stack layout.
        /// </summary>
        internal static Content<TMsg> DownloadFolderContent<TMsg>(WidgetBuilder<TMsg, IStackLayoutItem> downloadControl, WidgetBuilder<TMsg, ILabel> downloadName, Unit unitVar) {
            var content1 = new Content<TMsg>(MutStackArray1.T<Widget>.NewOne(downloadControl.Compile()));

            FSharpOption<WidgetBuilder<TMsg, ILabel>> item = FSharpOption<WidgetBuilder<TMsg, ILabel>>.Some(downloadName);
            FSharpOption<HorizontalAlignment?> horizontal1 = null;
            FSharpOption<VerticalAlignment?> vert1 = null;
            FSharpOption<bool> expand1 = null;
            // In F# code a null option is None, so alignment and expand fall back to the stack
            // layout item's defaults.
            WidgetBuilder<TMsg, IStackLayoutItem> widgetBuilder1 = StackLayoutItem<TMsg>(horizontal1, vert1, expand1, item);
            var content2 = new Content<TMsg>(MutStackArray1.T<Widget>.NewOne(widgetBuilder1.Compile()));

            FSharpOption<WrapMode> wrap = null;
            FSharpOption<TextAlignment> textAlignment = null;
            FSharpOption<HorizontalAlign> horizontalAlign = null;
            FSharpOption<VerticalAlignment> vert = null;
            FSharpOption<VerticalAlign> verticalAlign = null;
            FSharpOption<WidgetBuilder<TMsg, IFont>> font = null;
            FSharpOption<WidgetBuilder<TMsg, ICursor>> cursor = null;
            // The text is the constant description from Types, and every other label setting stays
            // at its default.
            WidgetBuilder<TMsg, ILabel> widgetBuilder2 = Label<TMsg>(FSharpOption<string>.Some(Types.DOWNLOAD_DESCRIPTION), wrap, textAlignment, horizontalAlign, vert, verticalAlign, font, cursor);

            FSharpOption<WidgetBuilder<TMsg, ILabel>> widget = FSharpOption<WidgetBuilder<TMsg, ILabel>>.Some(widgetBuilder2);
            FSharpOption<HorizontalAlignment?> horizontal2 = null;
            FSharpOption<VerticalAlignment?> vert2 = null;
            FSharpOption<bool> expand2 = null;
            WidgetBuilder<TMsg, IStackLayoutItem> widgetBuilder3 = StackLayoutItem<TMsg>(horizontal2, vert2, expand2, widget);
            var content3 = new Content<TMsg>(MutStackArray1.T<Widget>.NewOne(widgetBuilder3.Compile()));

            var widgets1 = content2.Widgets;
            // The name and description are joined first, keeping the name ahead of the
            // description.
            var content4 = new Content<TMsg>(MutStackArray1.combineMut<Widget>(ref widgets1, content3.Widgets));
            var widgets2 = content1.Widgets;
            // The download control goes in front, giving the three widgets in order: control,
            // name, description.
            return new Content<TMsg>(MutStackArray1.combineMut<Widget>(ref widgets2, content4.Widgets));
        }
    }
}
