/*
 * Builds Fabulous content made of one stack layout item that holds a label reading "Owner", and
 * supplies a drop-down load handler. The handler fills the control's items and returns a mapped
 * message. Each builder folds its optional scalar settings over an empty StackList in a fixed
 * order, then pairs that list with its widget attributes. The label builder is nested as the
 * item's control before the item is compiled.
 */
using Eto.Drawing;
using Eto.Forms;
using Fabulous;
using Fabulous.Eto;
using Fabulous.StackAllocatedCollections;
using Fabulous.StackAllocatedCollections.StackList;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using static Widgets.Share.Types;

namespace Widgets.Share
{
    public static partial class View
    {
        internal static Content<TMsg> OwnerLabel<TMsg>(Unit unitVar)
        {
            WidgetBuilder<TMsg, ILabel> builder;
            FSharpOption<string> text = FSharpOption<string>.Some("Owner");
            // A null FSharpOption is F#'s None, so wrap and each later option here leave that
            // label setting unset.
            FSharpOption<WrapMode> wrap = null;
            FSharpOption<TextAlignment> textAlignment = null;
            FSharpOption<HorizontalAlign> horizontalAlign = null;
            FSharpOption<VerticalAlignment> verticalAlignment = null;
            FSharpOption<VerticalAlign> verticalAlign = null;
            FSharpOption<WidgetBuilder<TMsg, IFont>> font = null;
            FSharpOption<WidgetBuilder<TMsg, ICursor>> cursor = null;
            int key = Fabulous.Eto.Label.WidgetKey;
            StackList<ScalarAttribute> value, value_, value_0, value_1, value_2;
            value_2 = StackList<ScalarAttribute>.empty();
            // When an option is Some, it is mapped to its setter, which adds a scalar to the list;
            // when it is None, an identity passes the list through. Only text is Some, so it is
            // the one scalar this chain appends.
            value_0 = OptionModule.DefaultValue(View.TextScalarsIdentity.Instance, OptionModule.Map(View.TextSetter.Instance, text)).Invoke(value_2);
            value_1 = OptionModule.DefaultValue(View.WrapScalarsIdentity.Instance, OptionModule.Map(View.WrapSetter.Instance, wrap)).Invoke(value_0);
            value_ = OptionModule.DefaultValue(View.TextAlignmentScalarsIdentity.Instance, OptionModule.Map(View.TextAlignmentSetter.Instance, textAlignment)).Invoke(value_1);
            value = OptionModule.DefaultValue(View.HorizontalAlignScalarsIdentity.Instance, OptionModule.Map(View.HorizontalAlignSetter.Instance, horizontalAlign)).Invoke(value_);
            StackList<ScalarAttribute> entries = OptionModule.DefaultValue(View.VerticalAlignmentScalarsIdentity.Instance, OptionModule.Map(View.LabelVerticalAlignmentSetter.Instance, verticalAlignment)).Invoke(value);
            // Font and cursor are both None, so Choose drops them and the widget attribute array
            // comes out empty; no collection attributes are given.
            builder = new WidgetBuilder<TMsg, ILabel>(key, ValueTuple.Create<StackList<ScalarAttribute>, FSharpValueOption<WidgetAttribute[]>, FSharpValueOption<WidgetCollectionAttribute[]>>(OptionModule.DefaultValue(View.VerticalAlignScalarsIdentity.Instance, OptionModule.Map(View.VerticalAlignSetter.Instance, verticalAlign)).Invoke(entries), FSharpValueOption<WidgetAttribute[]>.NewValueSome(ArrayModule.Choose(View.LabelWidgetIdentity.Instance, new FSharpOption<WidgetAttribute>[] { OptionModule.Map(View.FontAttribute<TMsg>.Instance, font), OptionModule.Map(View.CursorAttribute<TMsg>.Instance, cursor)})), FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));
            WidgetBuilder<TMsg, IStackLayoutItem> item;
            FSharpOption<WidgetBuilder<TMsg, ILabel>> label = FSharpOption<WidgetBuilder<TMsg, ILabel>>.Some(builder);
            FSharpOption<HorizontalAlignment?> itemHorizontalAlignment = null;
            FSharpOption<VerticalAlignment?> itemVerticalAlignment = null;
            FSharpOption<bool> expand = null;
            int itemKey = Fabulous.Eto.StackLayoutItem.WidgetKey;
            // The scalar locals are reused for the item's own chain, which starts again from an
            // empty list.
            value_1 = StackList<ScalarAttribute>.empty();
            value_0 = OptionModule.DefaultValue(View.ItemHorizontalAlignmentScalarsIdentity.Instance, OptionModule.Map(View.ItemHorizontalAlignmentSetter.Instance, itemHorizontalAlignment)).Invoke(value_1);
            value_ = OptionModule.DefaultValue(View.ItemVerticalAlignmentScalarsIdentity.Instance, OptionModule.Map(View.ItemVerticalAlignmentSetter.Instance, itemVerticalAlignment)).Invoke(value_0);
            // The label builder becomes the item's only widget attribute, while alignment and
            // expand stay unset, so the item carries no scalars.
            item = new WidgetBuilder<TMsg, IStackLayoutItem>(itemKey, ValueTuple.Create<StackList<ScalarAttribute>, FSharpValueOption<WidgetAttribute[]>, FSharpValueOption<WidgetCollectionAttribute[]>>(OptionModule.DefaultValue(View.ItemExpandScalarsIdentity.Instance, OptionModule.Map(View.ItemExpandSetter.Instance, expand)).Invoke(value_), FSharpValueOption<WidgetAttribute[]>.NewValueSome(ArrayModule.Choose(View.ItemWidgetIdentity.Instance, new FSharpOption<WidgetAttribute>[] { OptionModule.Map(View.ItemLabelControl<TMsg>.Instance, label) })), FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));
            // Compile turns the item builder into a Widget, which is wrapped as one-element
            // content.
            return new Content<TMsg>(MutStackArray1.T<Fabulous.Widget>.NewOne(item.Compile()));
        }

        /// <summary>
        /// The cast requires c to be a DropDown, or it throws InvalidCastException. Each (string,
        /// long) tuple is turned into a list item by ToListItem, in list order.
        /// </summary>
        internal static TMsg onDropDownLoad<TMsg>(FSharpFunc<Msg, TMsg> msgMap, FSharpList<Tuple<string, long>> items, Eto.Forms.Control c, EventArgs args)
        {
            ((Eto.Forms.ListControl) ((Eto.Forms.DropDown) c)).DataStore = ((IEnumerable<object>) ListModule.Map<Tuple<string, long>, object>(View.ToListItem.Instance, items));
            // The handler's effect is on the control's DataStore; the value returned is always
            // NoOp passed through msgMap.
            return msgMap.Invoke(Msg.NoOp);
        }
    }
}
