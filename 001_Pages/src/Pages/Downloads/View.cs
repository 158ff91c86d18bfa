/*
 * Builds the view fragment for one row action: a button labelled with the given text, placed in a
 * stack layout item aligned to the right, with a click handler built from the message mapping and
 * the row data. The button and the item are assembled the same way. A scalar attribute list is
 * passed through one update per optional property. A widget builder is then made from that list
 * plus any child widget attributes. Finally one extra scalar is appended by rebuilding the builder
 * under the same key. The finished item is compiled into a single widget and returned as content.
 */
using System;
using Fabulous;
using Fabulous.StackAllocatedCollections;
using Fabulous.Eto;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Pages.Downloads.Types;
using ScalarList = Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>;
using ScalarListUpdate = Microsoft.FSharp.Core.FSharpFunc<Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>, Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>>;
using WidgetAttributes = System.ValueTuple<Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>, Microsoft.FSharp.Core.FSharpValueOption<Fabulous.WidgetAttribute[]>, Microsoft.FSharp.Core.FSharpValueOption<Fabulous.WidgetCollectionAttribute[]>>;

namespace Pages.Downloads
{
    public static partial class View
    {
        /// <summary>
        /// Returns content holding exactly one compiled widget; msgMap and data are handed to the
        /// click handler built further down.
        /// </summary>
        internal static Content<TMsg> actionButton<TMsg>(FSharpFunc<Msg, TMsg> msgMap, RowData data, string text, Unit unitVar)
        {
            // Only the text is supplied; every other button property starts as None, which F#
            // represents as null, so each update below falls back to its default.
            FSharpOption<string> buttonText = FSharpOption<string>.Some(text);
            FSharpOption<Eto.Drawing.Image> image = null;
            FSharpOption<Eto.Forms.ButtonImagePosition> imagePosition = null;
            FSharpOption<Eto.Drawing.Size> size = null;
            FSharpOption<Eto.Drawing.Size> minimumSize = null;
            FSharpOption<int> width = null;
            FSharpOption<int> height = null;
            FSharpOption<FSharpFunc<Eto.Forms.Button, FSharpFunc<EventArgs, TMsg>>> onClick = null;
            FSharpOption<WidgetBuilder<TMsg, Fabulous.Eto.IFont>> font = null;
            FSharpOption<WidgetBuilder<TMsg, Fabulous.Eto.ICursor>> cursor = null;
            // The widget key picks the button widget kind and is carried over unchanged when the
            // click scalar is appended later.
            int buttonKey = Fabulous.Eto.Button.WidgetKey;

            // Each step maps the option to a setter update when Some, or takes the default update
            // when None, then applies it to the list so far; the list is reassigned because each
            // update returns the list it produces.
            ScalarList buttonScalars = ScalarList.empty();
            buttonScalars = OptionModule.DefaultValue<ScalarListUpdate>(View.ButtonTextDefault.Instance, OptionModule.Map<string, ScalarListUpdate>(View.ButtonTextSetter.Instance, buttonText)).Invoke(buttonScalars);
            buttonScalars = OptionModule.DefaultValue<ScalarListUpdate>(View.ButtonImageDefault.Instance, OptionModule.Map<Eto.Drawing.Image, ScalarListUpdate>(View.ButtonImageSetter.Instance, image)).Invoke(buttonScalars);
            buttonScalars = OptionModule.DefaultValue<ScalarListUpdate>(View.ButtonImagePositionDefault.Instance, OptionModule.Map<Eto.Forms.ButtonImagePosition, ScalarListUpdate>(View.ButtonImagePositionSetter.Instance, imagePosition)).Invoke(buttonScalars);
            buttonScalars = OptionModule.DefaultValue<ScalarListUpdate>(View.ButtonSizeDefault.Instance, OptionModule.Map<Eto.Drawing.Size, ScalarListUpdate>(View.ButtonSizeSetter.Instance, size)).Invoke(buttonScalars);
            buttonScalars = OptionModule.DefaultValue<ScalarListUpdate>(View.ButtonMinimumSizeDefault.Instance, OptionModule.Map<Eto.Drawing.Size, ScalarListUpdate>(View.ButtonMinimumSizeSetter.Instance, minimumSize)).Invoke(buttonScalars);
            buttonScalars = OptionModule.DefaultValue<ScalarListUpdate>(View.ButtonWidthDefault.Instance, OptionModule.Map<int, ScalarListUpdate>(View.ButtonWidthSetter.Instance, width)).Invoke(buttonScalars);
            buttonScalars = OptionModule.DefaultValue<ScalarListUpdate>(View.ButtonHeightDefault.Instance, OptionModule.Map<int, ScalarListUpdate>(View.ButtonHeightSetter.Instance, height)).Invoke(buttonScalars);

            // With onClick None, the click default update finishes the scalar list; font and
            // cursor are mapped to widget attributes only when Some and the array is filtered by
            // Choose; no collection attributes are given.
            WidgetBuilder<TMsg, Fabulous.Eto.IButton> button = new WidgetBuilder<TMsg, Fabulous.Eto.IButton>(
                buttonKey,
                new WidgetAttributes(
                    OptionModule.DefaultValue<ScalarListUpdate>(View.ButtonClickDefault.Instance, OptionModule.Map<FSharpFunc<Eto.Forms.Button, FSharpFunc<EventArgs, TMsg>>, ScalarListUpdate>(View.ButtonClickSetter<TMsg>.Instance, onClick)).Invoke(buttonScalars),
                    FSharpValueOption<WidgetAttribute[]>.NewValueSome(ArrayModule.Choose<FSharpOption<WidgetAttribute>, WidgetAttribute>(View.ButtonWidgetsKept.Instance, new FSharpOption<WidgetAttribute>[]
                    {
                        OptionModule.Map<WidgetBuilder<TMsg, Fabulous.Eto.IFont>, WidgetAttribute>(View.ButtonFont<TMsg>.Instance, font),
                        OptionModule.Map<WidgetBuilder<TMsg, Fabulous.Eto.ICursor>, WidgetAttribute>(View.ButtonCursor<TMsg>.Instance, cursor)
                    })),
                    FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));

            // The click handler is built here from msgMap and data rather than through the onClick
            // option; its type returns object rather than TMsg, and it is attached directly as a
            // scalar under the button's Click key.
            FSharpFunc<Eto.Forms.Button, FSharpFunc<EventArgs, object>> clickHandler = new View.RowActionClick<TMsg>(msgMap, data);
            ScalarAttribute clickAttribute = new ScalarAttribute(Fabulous.Eto.Button.Click.Key, clickHandler, 0ul);
            WidgetAttributes buttonAttributes = button.Attributes;
            ScalarList clickScalars = buttonAttributes.Item1;
            // Builders are rebuilt rather than altered: the scalars copied from the existing
            // attributes get the click attribute appended, while the key and the widget and
            // collection attribute items are carried over as they were.
            WidgetBuilder<TMsg, Fabulous.Eto.IButton> clickableButton = new WidgetBuilder<TMsg, Fabulous.Eto.IButton>(
                button.Key,
                new WidgetAttributes(ScalarList.add(ref clickScalars, clickAttribute), buttonAttributes.Item2, buttonAttributes.Item3));

            // The clickable button becomes the item's only child control; alignment and expand
            // start as None like the button options above.
            FSharpOption<WidgetBuilder<TMsg, Fabulous.Eto.IButton>> content = FSharpOption<WidgetBuilder<TMsg, Fabulous.Eto.IButton>>.Some(clickableButton);
            FSharpOption<Eto.Forms.HorizontalAlignment?> horizontalAlignment = null;
            FSharpOption<Eto.Forms.VerticalAlignment?> verticalAlignment = null;
            FSharpOption<bool> expand = null;
            int itemKey = Fabulous.Eto.StackLayoutItem.WidgetKey;

            // Same option-or-default threading as for the button, now over the stack layout item's
            // alignment properties.
            ScalarList itemScalars = ScalarList.empty();
            itemScalars = OptionModule.DefaultValue<ScalarListUpdate>(View.ItemHorizontalAlignmentDefault.Instance, OptionModule.Map<Eto.Forms.HorizontalAlignment?, ScalarListUpdate>(View.ItemHorizontalAlignmentSetter.Instance, horizontalAlignment)).Invoke(itemScalars);
            itemScalars = OptionModule.DefaultValue<ScalarListUpdate>(View.ItemVerticalAlignmentDefault.Instance, OptionModule.Map<Eto.Forms.VerticalAlignment?, ScalarListUpdate>(View.ItemVerticalAlignmentSetter.Instance, verticalAlignment)).Invoke(itemScalars);

            // As with the button, the expand update closes the scalar list, and the child control
            // goes through Choose into the widget attribute array.
            WidgetBuilder<TMsg, Fabulous.Eto.IStackLayoutItem> item = new WidgetBuilder<TMsg, Fabulous.Eto.IStackLayoutItem>(
                itemKey,
                new WidgetAttributes(
                    OptionModule.DefaultValue<ScalarListUpdate>(View.ItemExpandDefault.Instance, OptionModule.Map<bool, ScalarListUpdate>(View.ItemExpandSetter.Instance, expand)).Invoke(itemScalars),
                    FSharpValueOption<WidgetAttribute[]>.NewValueSome(ArrayModule.Choose<FSharpOption<WidgetAttribute>, WidgetAttribute>(View.ItemWidgetsKept.Instance, new FSharpOption<WidgetAttribute>[]
                    {
                        OptionModule.Map<WidgetBuilder<TMsg, Fabulous.Eto.IButton>, WidgetAttribute>(View.ItemControl<TMsg>.Instance, content)
                    })),
                    FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));

            // Right alignment is added after the item is built, so it comes after whatever the
            // horizontal alignment default placed in the list; its key is read from the attribute
            // definition instantiated with object.
            ScalarAttribute alignmentAttribute = new ScalarAttribute(
                Fabulous.Eto.StackLayoutItem.HorizontalAlignment<object>().Key,
                new Eto.Forms.HorizontalAlignment?(Eto.Forms.HorizontalAlignment.Right),
                0ul);
            WidgetAttributes itemAttributes = item.Attributes;
            ScalarList alignedScalars = itemAttributes.Item1;
            // The item is rebuilt the same way as the button: same key, appended scalar, other
            // attribute items unchanged.
            WidgetBuilder<TMsg, Fabulous.Eto.IStackLayoutItem> alignedItem = new WidgetBuilder<TMsg, Fabulous.Eto.IStackLayoutItem>(
                item.Key,
                new WidgetAttributes(ScalarList.add(ref alignedScalars, alignmentAttribute), itemAttributes.Item2, itemAttributes.Item3));

            // Compiling turns the builder into a Widget, which is wrapped as a one-element stack
            // array so the caller receives it as content.
            return new Content<TMsg>(MutStackArray1.T<Widget>.NewOne(alignedItem.Compile()));
        }
    }
}
