/*
 * Builds one theme-choice radio button, wraps it in a stack layout item and returns it as content
 * holding that single widget. The button's label, checked state and checked-changed handler come
 * from the model, the theme and msgMap. Each attribute list is built step by step: every optional
 * value is either added or skipped. Only text, the checked value and its handler are filled in
 * here, so the other options add nothing.
 */
using System;
using Fabulous;
using Fabulous.Eto;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Attributes = Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>;

namespace Pages.Settings
{
    public static partial class View
    {
        internal static Content<TMsg> ThemeRadioButton<TMsg>(Types.Model model, FSharpFunc<Types.Msg, TMsg> msgMap, WelsaRen.CoreTypes.Theme theme)
        {
            // The label is the theme's name in upper case; a theme whose ToString gives "Dark"
            // shows "DARK".
            string text = theme.ToString().ToUpper();
            FSharpOption<string> textOption = FSharpOption<string>.Some(text);
            // The button is checked only when the model's current theme equals the theme this
            // button stands for.
            bool isChecked = model.Theme == theme;
            FSharpOption<bool> checkedOption = FSharpOption<bool>.Some(isChecked);
            // The handler is given msgMap and the theme, so its messages are built for this
            // button's theme.
            FSharpFunc<bool, FSharpFunc<EventArgs, TMsg>> onCheckedChanged = new CheckedChanged<TMsg>(msgMap, theme);
            FSharpOption<FSharpFunc<bool, FSharpFunc<EventArgs, TMsg>>> checkedChangedOption = FSharpOption<FSharpFunc<bool, FSharpFunc<EventArgs, TMsg>>>.Some(onCheckedChanged);
            // A null F# option is None; click, font and cursor stay empty, so their attributes are
            // skipped below.
            FSharpOption<FSharpFunc<Eto.Forms.RadioButton, FSharpFunc<EventArgs, TMsg>>> clickOption = null;
            FSharpOption<WidgetBuilder<TMsg, IFont>> font = null;
            FSharpOption<WidgetBuilder<TMsg, ICursor>> cursor = null;
            int radioButtonKey = ThemeRadioButtonKey;

            Attributes radioEmpty = Attributes.empty();
            // DefaultValue(Skip, Map(Add, option)) yields a function applied to the running list:
            // Some adds the attribute, None returns the list unchanged.
            Attributes withText = OptionModule.DefaultValue(TextAttribute.Skip, OptionModule.Map(TextAttribute.Add, textOption)).Invoke(radioEmpty);
            Attributes radioAttributes = OptionModule.DefaultValue(ClickAttribute.Skip, OptionModule.Map(ClickAttribute<TMsg>.Add, clickOption)).Invoke(withText);

            var checkedWithEvent = RadioButton.CheckedWithEvent;
            // The checked value and its change handler are stored together, so both are set under
            // the one CheckedWithEvent key.
            var checkedData = new ValueEventData<bool, EventArgs>(checkedOption, OptionModule.Map(CheckedHandler<TMsg>.Box, checkedChangedOption));

            var radioButton = new WidgetBuilder<TMsg, IRadioButton>(
                radioButtonKey,
                new ValueTuple<Attributes, FSharpValueOption<WidgetAttribute[]>, FSharpValueOption<WidgetCollectionAttribute[]>>(
                    Attributes.add(ref radioAttributes, new ScalarAttribute(checkedWithEvent.Key, checkedData, 0ul)),
                    FSharpValueOption<WidgetAttribute[]>.NewValueSome(ArrayModule.Choose(RadioButtonAttributes.Keep, new FSharpOption<WidgetAttribute>[]
                    {
                        OptionModule.Map(FontAttribute<TMsg>.Map, font),
                        OptionModule.Map(CursorAttribute<TMsg>.Map, cursor)
                    })),
                    FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));

            FSharpOption<WidgetBuilder<TMsg, IRadioButton>> itemContent = FSharpOption<WidgetBuilder<TMsg, IRadioButton>>.Some(radioButton);
            // Alignment and expand are left as None, so the item's attribute list gets none of
            // them.
            FSharpOption<Eto.Forms.HorizontalAlignment?> horizontalAlignment = null;
            FSharpOption<Eto.Forms.VerticalAlignment?> verticalAlignment = null;
            FSharpOption<bool> expand = null;
            int itemKey = StackLayoutItem.WidgetKey;

            Attributes itemEmpty = Attributes.empty();
            Attributes withHorizontal = OptionModule.DefaultValue(HorizontalAlignmentAttribute.Skip, OptionModule.Map(HorizontalAlignmentAttribute.Add, horizontalAlignment)).Invoke(itemEmpty);
            Attributes withVertical = OptionModule.DefaultValue(VerticalAlignmentAttribute.Skip, OptionModule.Map(VerticalAlignmentAttribute.Add, verticalAlignment)).Invoke(withHorizontal);

            var item = new WidgetBuilder<TMsg, IStackLayoutItem>(
                itemKey,
                new ValueTuple<Attributes, FSharpValueOption<WidgetAttribute[]>, FSharpValueOption<WidgetCollectionAttribute[]>>(
                    OptionModule.DefaultValue(ExpandAttribute.Skip, OptionModule.Map(ExpandAttribute.Add, expand)).Invoke(withVertical),
                    FSharpValueOption<WidgetAttribute[]>.NewValueSome(ArrayModule.Choose(ItemAttributes.Keep, new FSharpOption<WidgetAttribute>[]
                    {
                        OptionModule.Map(ItemControlAttribute<TMsg>.Map, itemContent)
                    })),
                    FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));

            // The item is compiled into a Widget and becomes the sole element of the returned
            // content.
            return new Content<TMsg>(Fabulous.StackAllocatedCollections.MutStackArray1.T<Widget>.NewOne(item.Compile()));
        }
    }
}
