/*
 * Builds the Preview page as two stack layouts: a horizontal bar of buttons and, under it, one
 * expanding item that holds the screen chosen for the model. view chooses the screen first, and
 * that choice also sets previewShown, which decides whether the bar gets Open and the download
 * button. ScalarsOf, Single and PageButton are small helpers that assemble scalar lists,
 * one-widget contents and bar buttons with a fixed message.
 */
using System;
using Eto.Forms;
using Fabulous;
using Microsoft.FSharp.Core;
using Attrs = Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>;
using WidgetItems = Fabulous.StackAllocatedCollections.MutStackArray1.T<Fabulous.Widget>;

namespace Pages.Preview
{
    public static partial class View
    {
        /// <summary>
        /// The preview page: a bar with Back (and, once a preview shows, Open and Add to downloads)
        /// over the screen for the model: the spinner while loading, the text, the image, the web
        /// view for audio and video, or the "unavailable" screen with its own Open and Download.
        /// </summary>
        public static WidgetBuilder<TMsg, Fabulous.Eto.IStackLayout> view<TMsg>(Types.Model model, FSharpFunc<Types.Msg, TMsg> msgMap)
        {
            // Each branch of the chain below assigns exactly one screen.
            Content<TMsg> screen;
            // The bar's extra buttons depend on this flag: it starts as "not loading" and is
            // cleared again when the unavailable screen is chosen.
            var previewShown = !model.Loading;
            // The order of checks matters: a text type needs a Raw preview and an image type needs
            // a Streamable one. A mismatched pair, such as a Raw preview of an image, falls
            // through to the unavailable screen.
            if (model.Loading)
                screen = loadingView<TMsg>(null);
            else if (model.Preview is Types.Preview.Raw raw && model.FileType.IsText)
                screen = TextPreview<TMsg>(raw.Item, null);
            else if (model.Preview is Types.Preview.Streamable streamable && model.FileType.IsImage)
            {
                // Each render decodes the picture again, from the start of the stream.
                streamable.Item.Position = 0;
                screen = imagePreview<TMsg>(streamable.Item, null);
            }
            else if (model.Preview.IsStreamable && (model.FileType.IsAudio || model.FileType.IsVideo))
                screen = Render<TMsg>(model, null);
            else
            {
                // The unavailable screen is also the fallback for any file type not matched above.
                screen = unavailableView(model, msgMap, null);
                // That screen brings its own Open and Download buttons, so the bar leaves them
                // out.
                previewShown = false;
            }

            // The bar is horizontal, with 10 between buttons.
            var bar = new CollectionBuilder<TMsg, Fabulous.Eto.IStackLayout, Fabulous.Eto.IControl>(Fabulous.Eto.StackLayout.WidgetKey,
                ScalarsOf(Fabulous.Eto.StackLayout.Orientation.WithValue(Orientation.Horizontal), Fabulous.Eto.StackLayout.Spacing.WithValue(10)),
                Fabulous.Eto.StackLayout.Items);
            // Back is always present and enabled, on every screen including the spinner.
            var barItems = Single(PageButton("Back", true, msgMap.Invoke(Types.Msg.Back)));
            if (previewShown)
            {
                // Open appears only when the platform says it can open this file path.
                if (Helper.coreClient.Model.Dependencies.CanOpenFile.Invoke(model.FilePath))
                    barItems = bar.Combine(barItems, openButton(msgMap, null));
                // Disabled while the file downloads and once it is in the downloads.
                barItems = bar.Combine(barItems, Single(PageButton(model.Downloading ? "In downloads" : "Add to downloads", !model.Downloading, msgMap.Invoke(Types.Msg.Download))));
            }

            // The page stacks vertically and stretches its items horizontally, so the bar and the
            // screen take the full width.
            var page = new CollectionBuilder<TMsg, Fabulous.Eto.IStackLayout, Fabulous.Eto.IControl>(Fabulous.Eto.StackLayout.WidgetKey,
                ScalarsOf(Fabulous.Eto.StackLayout.Orientation.WithValue(Orientation.Vertical), Fabulous.Eto.StackLayout.Spacing.WithValue(10),
                    Fabulous.Eto.StackLayout.HorizontalContentAlignment.WithValue(HorizontalAlignment.Stretch)),
                Fabulous.Eto.StackLayout.Items);
            // Only the content's single widget slot (one) is placed in the item. Expand true gives
            // the screen the height left below the bar.
            var screenItem = new WidgetBuilder<TMsg, Fabulous.Eto.IStackLayoutItem>(Fabulous.Eto.StackLayoutItem.WidgetKey,
                (ScalarsOf(Fabulous.Eto.StackLayoutItem.Expand.WithValue(true)),
                 FSharpValueOption<WidgetAttribute[]>.NewValueSome(new[] { Fabulous.Eto.StackLayoutItem.Control.WithValue(screen.Widgets.one) }),
                 FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));
            // The bar is combined first, so it always sits above the screen.
            return page.Run(page.Combine(Single(bar.Run(barItems)), Single(screenItem)));
        }

        /// <summary>
        /// Folds the attributes into a scalar list in the order given; with no arguments it returns
        /// the empty list.
        /// </summary>
        private static Attrs ScalarsOf(params ScalarAttribute[] attributes)
        {
            var scalars = Attrs.empty();
            // Each add returns the grown list, so the result is stored back into scalars.
            foreach (var attribute in attributes)
                scalars = Attrs.add(ref scalars, attribute);
            return scalars;
        }

        /// <summary>
        /// Compiles the builder into a Content holding exactly one widget.
        /// </summary>
        private static Content<TMsg> Single<TMsg, TMarker>(WidgetBuilder<TMsg, TMarker> builder) =>
            new Content<TMsg>(WidgetItems.NewOne(builder.Compile()));

        /// <summary>
        /// The message is fixed when the view is built, and every click returns it whatever the
        /// sender. EnabledWithEvent is given a value and a null handler, so it only sets the
        /// enabled state.
        /// </summary>
        private static WidgetBuilder<TMsg, Fabulous.Eto.IButton> PageButton<TMsg>(string text, bool enabled, TMsg msg) =>
            new WidgetBuilder<TMsg, Fabulous.Eto.IButton>(Fabulous.Eto.Button.WidgetKey,
                (ScalarsOf(Fabulous.Eto.Button.Text.WithValue(text),
                    Fabulous.Eto.Button.Click.WithValue(FuncConvert.FromFunc<Button, EventArgs, object>((sender, args) => msg)),
                    Fabulous.Eto.Control.EnabledWithEvent.WithValue(new Fabulous.Eto.ValueEventData<bool, EventArgs>(FSharpOption<bool>.Some(enabled), null))),
                 FSharpValueOption<WidgetAttribute[]>.ValueNone,
                 FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));
    }
}
