/*
 * Builds the widget tree shown when a file has no preview. It is a left-aligned vertical column
 * holding a "Preview unavailable" label, an open-file button when the file can be opened, and a
 * Download button. The column sits in a top-aligned horizontal row, inside a dynamic control that
 * scales on both axes. Each widget collects scalar attributes into a stack list, then its builder
 * is compiled and wrapped in a stack-layout item. Messages are converted to the caller's message
 * type through msgMap.
 */
using System;
using Eto.Forms;
using Fabulous;
using Microsoft.FSharp.Core;
using static Pages.Preview.Types;
using Scalars = Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>;
using WidgetItems = Fabulous.StackAllocatedCollections.MutStackArray1.T<Fabulous.Widget>;

namespace Pages.Preview
{
  public static partial class View
  {
    internal static Content<TMsg> unavailableView<TMsg>(Model model, FSharpFunc<Msg, TMsg> msgMap, Unit unitVar)
    {
      // Leaf widgets have no child widgets or collections, so these two empty values are shared by
      // the label and the button builders.
      var noWidgets = FSharpValueOption<WidgetAttribute[]>.NewValueSome(Array.Empty<WidgetAttribute>());
      var noCollections = FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone;

      // A control goes into a stack layout's Items only when wrapped in a StackLayoutItem, which
      // holds it as its Control widget attribute.
      WidgetBuilder<TMsg, Fabulous.Eto.IStackLayoutItem> StackItem(Widget control) =>
        new WidgetBuilder<TMsg, Fabulous.Eto.IStackLayoutItem>(Fabulous.Eto.StackLayoutItem.WidgetKey,
          (Scalars.empty(),
           FSharpValueOption<WidgetAttribute[]>.NewValueSome(new[] { Fabulous.Eto.StackLayoutItem.Control.WithValue(control) }),
           noCollections));

      //Label
      var labelScalars = Scalars.empty();
      // Scalars.add returns the updated list, so the result is assigned back each time; dropping
      // the assignment would lose the attribute.
      labelScalars = Scalars.add(ref labelScalars, Fabulous.Eto.Label.Text.WithValue("Preview unavailable"));
      var label = new WidgetBuilder<TMsg, Fabulous.Eto.ILabel>(Fabulous.Eto.Label.WidgetKey, (labelScalars, noWidgets, noCollections));
      // The label is compiled, wrapped as a stack item, and turned into single-widget content so
      // it can be combined with the other column entries.
      var labelContent = new Content<TMsg>(WidgetItems.NewOne(StackItem(label.Compile()).Compile()));

      //Open file
      var openContent = Helper.coreClient.Model.Dependencies.CanOpenFile.Invoke(model.FilePath)
        ? openButton<TMsg>(msgMap, null)
        : new Content<TMsg>(WidgetItems.Empty);

      //Download button
      var buttonScalars = Scalars.empty();
      buttonScalars = Scalars.add(ref buttonScalars, Fabulous.Eto.Button.Text.WithValue("Download"));
      // The handler ignores sender and args and always yields msgMap applied to Msg.Download.
      buttonScalars = Scalars.add(ref buttonScalars, Fabulous.Eto.Button.Click.WithValue(
        FuncConvert.FromFunc<Eto.Forms.Button, EventArgs, object>((sender, args) => msgMap.Invoke(Msg.Download))));
      // The button is enabled only while no download is running, so it can't be clicked again
      // mid-download; no change handler is attached.
      var enabled = new Fabulous.Eto.ValueEventData<bool, EventArgs>(FSharpOption<bool>.Some(!model.Downloading), null);
      var button = new WidgetBuilder<TMsg, Fabulous.Eto.IButton>(Fabulous.Eto.Button.WidgetKey, (buttonScalars, noWidgets, noCollections))
        .AddScalar(new ScalarAttribute(Fabulous.Eto.Control.EnabledWithEvent.Key, enabled, 0ul));
      var buttonContent = new Content<TMsg>(WidgetItems.NewOne(StackItem(button.Compile()).Compile()));

      //Vertical column
      var columnScalars = Scalars.empty();
      columnScalars = Scalars.add(ref columnScalars, Fabulous.Eto.StackLayout.Orientation.WithValue(Orientation.Vertical));
      columnScalars = Scalars.add(ref columnScalars, Fabulous.Eto.StackLayout.Spacing.WithValue(20));
      columnScalars = Scalars.add(ref columnScalars, Fabulous.Eto.StackLayout.HorizontalAlignment.WithValue(HorizontalAlignment.Left));
      var column = new CollectionBuilder<TMsg, Fabulous.Eto.IStackLayout, Fabulous.Eto.IControl>(
        Fabulous.Eto.StackLayout.WidgetKey, columnScalars, Fabulous.Eto.StackLayout.Items);
      // The right-nested Combine keeps the order label, open button, Download; when the file can't
      // be opened, the empty openContent adds nothing.
      var columnStack = column.Run(column.Combine(labelContent, column.Combine(openContent, buttonContent)));

      //Horizontal row
      var rowScalars = Scalars.empty();
      rowScalars = Scalars.add(ref rowScalars, Fabulous.Eto.StackLayout.Orientation.WithValue(Orientation.Horizontal));
      rowScalars = Scalars.add(ref rowScalars, Fabulous.Eto.StackLayout.VerticalAlignment.WithValue(VerticalAlignment.Top));
      var row = new CollectionBuilder<TMsg, Fabulous.Eto.IStackLayout, Fabulous.Eto.IControl>(
        Fabulous.Eto.StackLayout.WidgetKey, rowScalars, Fabulous.Eto.StackLayout.Items);
      // The column's item in the row carries the Expand attribute, so the column fills the row's
      // width.
      var expandedColumn = StackItem(columnStack.Compile())
        .AddScalar(new ScalarAttribute(Fabulous.Eto.StackLayoutItem.Expand.Key, null, 1ul));
      var rowStack = row.Run(new Content<TMsg>(WidgetItems.NewOne(expandedColumn.Compile())));

      // The row is the single control of the dynamic control, and XScale and YScale set to true
      // let it grow on both axes.
      var dynamicControl = new WidgetBuilder<TMsg, Fabulous.Eto.IDynamicControl>(Fabulous.Eto.DynamicControl.WidgetKey,
          (Scalars.empty(),
           FSharpValueOption<WidgetAttribute[]>.NewValueSome(new[] { Fabulous.Eto.DynamicControl.Control.WithValue(rowStack.Compile()) }),
           noCollections))
        .AddScalar(new ScalarAttribute(Fabulous.Eto.DynamicItem.XScale<object>().Key, true, 0ul))
        .AddScalar(new ScalarAttribute(Fabulous.Eto.DynamicItem.YScale<object>().Key, true, 0ul));

      // The caller receives content holding just this one compiled widget.
      return new Content<TMsg>(WidgetItems.NewOne(dynamicControl.Compile()));
    }
  }
}
