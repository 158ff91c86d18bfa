/*
 * Builds a Fabulous Content holding three compiled Eto widgets: the caller's sharedFolderControl,
 * a stack layout item that wraps sharedFoldersList, and a stack layout item that wraps a label
 * whose text is Types.MOUNTED_DESCRIPTION. Each wrapped widget is described by a widget key and a
 * tuple of three parts: scalar attributes, an optional array of widget attributes, and an absent
 * slot for collection attributes. That description is then compiled into a Widget. Scalar
 * attributes are gathered by passing a StackList through a chain of functions, one per optional
 * property. Each link uses a View setter when its option holds a value and a View default
 * otherwise. The three one-widget contents are then joined into the returned value.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Fabulous;
using StackAllocatedCollections = Fabulous.StackAllocatedCollections;
using Fabulous.Eto;

namespace Pages.Settings
{
  public static partial class View
  {
    /// <summary>
    /// Takes two widget builders the caller has already made and returns them, plus a label, as one
    /// Content. The body never reads unitVar. Nothing here branches on the inputs, so the result
    /// always has exactly three widgets and no entry can be left out by the caller.
    /// </summary>
    internal static global::Fabulous.Content<TMsg> SharedFoldersContent<TMsg>(global::Fabulous.WidgetBuilder<TMsg, global::Fabulous.Eto.IStackLayoutItem> sharedFolderControl, global::Fabulous.WidgetBuilder<TMsg, global::Fabulous.Eto.IStackLayout> sharedFoldersList, Unit unitVar)
    {
      // sharedFolderControl is already typed as a stack layout item, so it is compiled as it is,
      // with no wrapper. Any alignment or expand settings it needs must already be on the builder
      // passed in.
      Content<TMsg> content1 = new Content<TMsg>(StackAllocatedCollections.MutStackArray1.T<Widget>.NewOne(sharedFolderControl.Compile()));
      // Because the list is wrapped in Some, the later Map with SharedFoldersListItemControl
      // always produces a value, and the list item always gets an attribute made from the list.
      FSharpOption<global::Fabulous.WidgetBuilder<TMsg, global::Fabulous.Eto.IStackLayout>> some1 = FSharpOption<global::Fabulous.WidgetBuilder<TMsg, global::Fabulous.Eto.IStackLayout>>.Some(sharedFoldersList);
      // Every attribute step uses one pattern. Map turns an option of a value into an option of a
      // StackList transformer. DefaultValue picks the matching Default function when that option
      // is None. Invoke applies the chosen function to the running list. Here the option is a
      // typed null, which F# treats as None, so SharedFoldersListItemHorizontalAlignmentDefault is
      // applied to an empty list and the Setter is not used.
      StackAllocatedCollections.StackList.StackList<ScalarAttribute> pWidgets1 = OptionModule.DefaultValue<global::Microsoft.FSharp.Core.FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>>((FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>) View.SharedFoldersListItemHorizontalAlignmentDefault.Instance, OptionModule.Map<global::Eto.Forms.HorizontalAlignment?, FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>>((FSharpFunc<global::Eto.Forms.HorizontalAlignment?, FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>>) View.SharedFoldersListItemHorizontalAlignmentSetter.Instance, (FSharpOption<global::Eto.Forms.HorizontalAlignment?>) null)).Invoke(StackAllocatedCollections.StackList.StackList<ScalarAttribute>.empty());
      // Same pattern for vertical alignment. It is fed pWidgets1 so the result of the horizontal
      // step carries forward; starting again from an empty list would lose it. The option is None
      // again, so the Default function runs.
      StackAllocatedCollections.StackList.StackList<ScalarAttribute> attribs1 = OptionModule.DefaultValue<global::Microsoft.FSharp.Core.FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>>((FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>) View.SharedFoldersListItemVerticalAlignmentDefault.Instance, OptionModule.Map<global::Eto.Forms.VerticalAlignment?, FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>>((FSharpFunc<global::Eto.Forms.VerticalAlignment?, FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>>) View.SharedFoldersListItemVerticalAlignmentSetter.Instance, (FSharpOption<global::Eto.Forms.VerticalAlignment?>) null)).Invoke(pWidgets1);
      // Stack layout item key. It is used here and again for the label's item, while the label
      // itself uses the Label key.
      int widgetKey1 = global::Fabulous.Eto.StackLayoutItem.WidgetKey;
      // None, so the expand step for the list item will use SharedFoldersListItemExpandDefault. A
      // Some value would send it through SharedFoldersListItemExpandSetter instead.
      FSharpOption<bool> expand1 = null;
      // some1 is Some, so this is always Some of the attribute that SharedFoldersListItemControl
      // makes from the list builder.
      FSharpOption<global::Fabulous.WidgetAttribute> attribData1 = OptionModule.Map<global::Fabulous.WidgetBuilder<TMsg, global::Fabulous.Eto.IStackLayout>, global::Fabulous.WidgetAttribute>((FSharpFunc<global::Fabulous.WidgetBuilder<TMsg, global::Fabulous.Eto.IStackLayout>, global::Fabulous.WidgetAttribute>) View.SharedFoldersListItemControl<TMsg>.Instance, some1);
      // Builds the item's description tuple: the scalar list after the expand step, a ValueSome
      // array of widget attributes, and ValueNone for collection attributes. Choose keeps only the
      // entries for which SharedFoldersListItemWidgetsKept returns Some. The array therefore has
      // length 0 or 1, depending on that function.
      ValueTuple<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, FSharpValueOption<global::Fabulous.WidgetAttribute[]>, FSharpValueOption<global::Fabulous.WidgetCollectionAttribute[]>> tuple1 = new ValueTuple<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, FSharpValueOption<global::Fabulous.WidgetAttribute[]>, FSharpValueOption<global::Fabulous.WidgetCollectionAttribute[]>>(OptionModule.DefaultValue<global::Microsoft.FSharp.Core.FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>>((FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>) View.SharedFoldersListItemExpandDefault.Instance, OptionModule.Map<bool, FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>>((FSharpFunc<bool, FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>>) View.SharedFoldersListItemExpandSetter.Instance, expand1)).Invoke(attribs1), FSharpValueOption<global::Fabulous.WidgetAttribute[]>.NewValueSome(global::Microsoft.FSharp.Collections.ArrayModule.Choose<FSharpOption<global::Fabulous.WidgetAttribute>, global::Fabulous.WidgetAttribute>((FSharpFunc<FSharpOption<global::Fabulous.WidgetAttribute>, FSharpOption<global::Fabulous.WidgetAttribute>>) View.SharedFoldersListItemWidgetsKept.Instance, new FSharpOption<global::Fabulous.WidgetAttribute>[1]
      {
        attribData1
      })), FSharpValueOption<global::Fabulous.WidgetCollectionAttribute[]>.ValueNone);
      // Pairs the stack layout item key with its description so it can be compiled below.
      WidgetBuilder<TMsg, global::Fabulous.Eto.IStackLayoutItem> widget1 = new WidgetBuilder<TMsg, global::Fabulous.Eto.IStackLayoutItem>(widgetKey1, tuple1);
      // Compiled into a one-widget content, so it can be joined later with the label's item.
      Content<TMsg> content2 = new Content<TMsg>(StackAllocatedCollections.MutStackArray1.T<Widget>.NewOne(widget1.Compile()));
      // The label text is the only label property given a value. It is wrapped in Some in the text
      // step, so SharedFoldersLabelTextSetter is used rather than the text Default.
      string str = Types.MOUNTED_DESCRIPTION;
      // These label options (wrap, text alignment, horizontal align, both vertical settings) are
      // all typed nulls, meaning None. Each matching step below therefore uses its Default
      // function; giving one a Some value would switch that step to its Setter.
      FSharpOption<global::Eto.Forms.WrapMode> labelWrap = null;
      FSharpOption<global::Eto.Forms.TextAlignment> labelTextAlignment = null;
      FSharpOption<global::Eto.Forms.HorizontalAlign> labelHorizontalAlign = null;
      FSharpOption<global::Eto.Forms.VerticalAlignment> labelVerticalAlignment = null;
      FSharpOption<global::Eto.Forms.VerticalAlign> labelVerticalAlign = null;
      // Fonts and cursors are child widget builders, not scalars. They go through Map into the
      // widget-attribute array instead of the StackList, and both are None here.
      FSharpOption<global::Fabulous.WidgetBuilder<TMsg, global::Fabulous.Eto.IFont>> fonts = null;
      FSharpOption<global::Fabulous.WidgetBuilder<TMsg, global::Fabulous.Eto.ICursor>> cursors = null;
      // Key for the Label widget itself. It differs from the stack layout item key used later to
      // wrap the label.
      int widgetKey2 = global::Fabulous.Eto.Label.WidgetKey;
      // Starts a new empty StackList for the label, separate from the list item's list. Only this
      // step gets a Some, so the label's first scalar comes from SharedFoldersLabelTextSetter.
      StackAllocatedCollections.StackList.StackList<ScalarAttribute> pWidgets2 = OptionModule.DefaultValue<global::Microsoft.FSharp.Core.FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>>((FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>) View.SharedFoldersLabelTextDefault.Instance, OptionModule.Map<string, FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>>((FSharpFunc<string, FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>>) View.SharedFoldersLabelTextSetter.Instance, FSharpOption<string>.Some(str))).Invoke(StackAllocatedCollections.StackList.StackList<ScalarAttribute>.empty());
      // The wrap, text alignment, horizontal align and vertical alignment steps follow in that
      // order, each fed the result of the one before. Breaking the chain at any link would drop
      // the attributes gathered before it.
      StackAllocatedCollections.StackList.StackList<ScalarAttribute> attribs2 = OptionModule.DefaultValue<global::Microsoft.FSharp.Core.FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>>((FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>) View.SharedFoldersLabelWrapDefault.Instance, OptionModule.Map<global::Eto.Forms.WrapMode, FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>>((FSharpFunc<global::Eto.Forms.WrapMode, FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>>) View.SharedFoldersLabelWrapSetter.Instance, labelWrap)).Invoke(pWidgets2);
      StackAllocatedCollections.StackList.StackList<ScalarAttribute> pWidgets3 = OptionModule.DefaultValue<global::Microsoft.FSharp.Core.FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>>((FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>) View.SharedFoldersLabelTextAlignmentDefault.Instance, OptionModule.Map<global::Eto.Forms.TextAlignment, FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>>((FSharpFunc<global::Eto.Forms.TextAlignment, FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>>) View.SharedFoldersLabelTextAlignmentSetter.Instance, labelTextAlignment)).Invoke(attribs2);
      StackAllocatedCollections.StackList.StackList<ScalarAttribute> attribs3 = OptionModule.DefaultValue<global::Microsoft.FSharp.Core.FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>>((FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>) View.SharedFoldersLabelHorizontalAlignDefault.Instance, OptionModule.Map<global::Eto.Forms.HorizontalAlign, FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>>((FSharpFunc<global::Eto.Forms.HorizontalAlign, FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>>) View.SharedFoldersLabelHorizontalAlignSetter.Instance, labelHorizontalAlign)).Invoke(pWidgets3);
      StackAllocatedCollections.StackList.StackList<ScalarAttribute> skippedAttribs1 = OptionModule.DefaultValue<global::Microsoft.FSharp.Core.FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>>((FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>) View.SharedFoldersLabelVerticalAlignmentDefault.Instance, OptionModule.Map<global::Eto.Forms.VerticalAlignment, FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>>((FSharpFunc<global::Eto.Forms.VerticalAlignment, FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>>) View.SharedFoldersLabelVerticalAlignmentSetter.Instance, labelVerticalAlignment)).Invoke(attribs3);
      // Builds the label. The last scalar step, vertical align, runs inline inside the tuple. The
      // widget-attribute array has two slots, font then cursor. Both options are None, so Map
      // leaves both slots None, and Choose with SharedFoldersLabelWidgetsKept keeps only the slots
      // for which that function returns Some.
      WidgetBuilder<TMsg, global::Fabulous.Eto.ILabel> widget2 = new WidgetBuilder<TMsg, global::Fabulous.Eto.ILabel>(widgetKey2, new ValueTuple<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, FSharpValueOption<global::Fabulous.WidgetAttribute[]>, FSharpValueOption<global::Fabulous.WidgetCollectionAttribute[]>>(OptionModule.DefaultValue<global::Microsoft.FSharp.Core.FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>>((FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>) View.SharedFoldersLabelVerticalAlignDefault.Instance, OptionModule.Map<global::Eto.Forms.VerticalAlign, FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>>((FSharpFunc<global::Eto.Forms.VerticalAlign, FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>>) View.SharedFoldersLabelVerticalAlignSetter.Instance, labelVerticalAlign)).Invoke(skippedAttribs1), FSharpValueOption<global::Fabulous.WidgetAttribute[]>.NewValueSome(global::Microsoft.FSharp.Collections.ArrayModule.Choose<FSharpOption<global::Fabulous.WidgetAttribute>, global::Fabulous.WidgetAttribute>((FSharpFunc<FSharpOption<global::Fabulous.WidgetAttribute>, FSharpOption<global::Fabulous.WidgetAttribute>>) View.SharedFoldersLabelWidgetsKept.Instance, new FSharpOption<global::Fabulous.WidgetAttribute>[2]
      {
        OptionModule.Map<global::Fabulous.WidgetBuilder<TMsg, global::Fabulous.Eto.IFont>, global::Fabulous.WidgetAttribute>((FSharpFunc<global::Fabulous.WidgetBuilder<TMsg, global::Fabulous.Eto.IFont>, global::Fabulous.WidgetAttribute>) View.SharedFoldersLabelFont<TMsg>.Instance, fonts),
        OptionModule.Map<global::Fabulous.WidgetBuilder<TMsg, global::Fabulous.Eto.ICursor>, global::Fabulous.WidgetAttribute>((FSharpFunc<global::Fabulous.WidgetBuilder<TMsg, global::Fabulous.Eto.ICursor>, global::Fabulous.WidgetAttribute>) View.SharedFoldersLabelCursor<TMsg>.Instance, cursors)
      })), FSharpValueOption<global::Fabulous.WidgetCollectionAttribute[]>.ValueNone));
      // Wrapped in Some for the same reason as the list: the label item's control attribute below
      // is then always present.
      FSharpOption<global::Fabulous.WidgetBuilder<TMsg, global::Fabulous.Eto.ILabel>> some8 = FSharpOption<global::Fabulous.WidgetBuilder<TMsg, global::Fabulous.Eto.ILabel>>.Some(widget2);
      // Options for the label's stack layout item: horizontal alignment, vertical alignment and
      // expand. All are None, so each step falls back to its SharedFoldersLabelItem Default.
      FSharpOption<global::Eto.Forms.HorizontalAlignment?> hAlign = null;
      FSharpOption<global::Eto.Forms.VerticalAlignment?> vAlign = null;
      FSharpOption<bool> expandContentWidth = null;
      int widgetKey3 = global::Fabulous.Eto.StackLayoutItem.WidgetKey;
      // The label item's scalar chain starts from another empty list. Its attributes belong to the
      // wrapping item, not to the label, so they must not be mixed into the label's list.
      StackAllocatedCollections.StackList.StackList<ScalarAttribute> pWidgets4 = OptionModule.DefaultValue<global::Microsoft.FSharp.Core.FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>>((FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>) View.SharedFoldersLabelItemHorizontalAlignmentDefault.Instance, OptionModule.Map<global::Eto.Forms.HorizontalAlignment?, FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>>((FSharpFunc<global::Eto.Forms.HorizontalAlignment?, FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>>) View.SharedFoldersLabelItemHorizontalAlignmentSetter.Instance, hAlign)).Invoke(StackAllocatedCollections.StackList.StackList<ScalarAttribute>.empty());
      // Vertical alignment for the label item, fed the horizontal result. vAlign is None, so
      // SharedFoldersLabelItemVerticalAlignmentDefault is chosen.
      StackAllocatedCollections.StackList.StackList<ScalarAttribute> skippedAttribs3 = OptionModule.DefaultValue<global::Microsoft.FSharp.Core.FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>>((FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>) View.SharedFoldersLabelItemVerticalAlignmentDefault.Instance, OptionModule.Map<global::Eto.Forms.VerticalAlignment?, FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>>((FSharpFunc<global::Eto.Forms.VerticalAlignment?, FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>>) View.SharedFoldersLabelItemVerticalAlignmentSetter.Instance, vAlign)).Invoke(pWidgets4);
      // some8 is Some, so this is Some of the attribute that SharedFoldersLabelItemControl builds
      // from the label builder.
      FSharpOption<global::Fabulous.WidgetAttribute> attribData2 = OptionModule.Map<global::Fabulous.WidgetBuilder<TMsg, global::Fabulous.Eto.ILabel>, global::Fabulous.WidgetAttribute>((FSharpFunc<global::Fabulous.WidgetBuilder<TMsg, global::Fabulous.Eto.ILabel>, global::Fabulous.WidgetAttribute>) View.SharedFoldersLabelItemControl<TMsg>.Instance, some8);
      // Same tuple layout as the list item. The expand step is applied last to the scalar chain,
      // the one widget-attribute slot is filtered by SharedFoldersLabelItemWidgetsKept, and
      // collection attributes are ValueNone.
      ValueTuple<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, FSharpValueOption<global::Fabulous.WidgetAttribute[]>, FSharpValueOption<global::Fabulous.WidgetCollectionAttribute[]>> tuple2 = new ValueTuple<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, FSharpValueOption<global::Fabulous.WidgetAttribute[]>, FSharpValueOption<global::Fabulous.WidgetCollectionAttribute[]>>(OptionModule.DefaultValue<global::Microsoft.FSharp.Core.FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>>((FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>) View.SharedFoldersLabelItemExpandDefault.Instance, OptionModule.Map<bool, FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>>((FSharpFunc<bool, FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>, StackAllocatedCollections.StackList.StackList<ScalarAttribute>>>) View.SharedFoldersLabelItemExpandSetter.Instance, expandContentWidth)).Invoke(skippedAttribs3), FSharpValueOption<global::Fabulous.WidgetAttribute[]>.NewValueSome(global::Microsoft.FSharp.Collections.ArrayModule.Choose<FSharpOption<global::Fabulous.WidgetAttribute>, global::Fabulous.WidgetAttribute>((FSharpFunc<FSharpOption<global::Fabulous.WidgetAttribute>, FSharpOption<global::Fabulous.WidgetAttribute>>) View.SharedFoldersLabelItemWidgetsKept.Instance, new FSharpOption<global::Fabulous.WidgetAttribute>[1]
      {
        attribData2
      })), FSharpValueOption<global::Fabulous.WidgetCollectionAttribute[]>.ValueNone);
      // Pairs the stack layout item key with the label item's description.
      WidgetBuilder<TMsg, global::Fabulous.Eto.IStackLayoutItem> widget3 = new WidgetBuilder<TMsg, global::Fabulous.Eto.IStackLayoutItem>(widgetKey3, tuple2);
      // Third one-widget content, compiled the same way as the list item.
      Content<TMsg> content3 = new Content<TMsg>(StackAllocatedCollections.MutStackArray1.T<Widget>.NewOne(widget3.Compile()));
      // combineMut takes its first array by ref, so the array is first copied into a local that
      // can be passed that way. This step joins the list item's array with the label item's array.
      StackAllocatedCollections.MutStackArray1.T<Widget> widgets1 = content2.Widgets;
      Content<TMsg> content4 = new Content<TMsg>(StackAllocatedCollections.MutStackArray1.combineMut<Widget>(ref widgets1, content3.Widgets));
      // The same ref-local step, with the control's content first and the joined list-and-label
      // content second. The returned Content therefore holds all three compiled widgets.
      StackAllocatedCollections.MutStackArray1.T<Widget> widgets2 = content1.Widgets;
      return new Content<TMsg>(StackAllocatedCollections.MutStackArray1.combineMut<Widget>(ref widgets2, content4.Widgets));
    }
  }
}
