/*
 * Static helpers on the partial View class that turn values, handlers and child builders into
 * Fabulous attributes for an Eto Splitter, its panels and stack-layout items. Each scalar helper
 * appends one ScalarAttribute to the StackList it receives and returns the list produced by add,
 * so callers must keep using the returned list. Plain values go into the numeric slot, while enums
 * and handlers go into the object slot with 0 in the numeric slot. Widget helpers compile a child
 * builder and key it with the matching definition.
 */
using System;
using Microsoft.FSharp.Core;
using Fabulous;
using Fabulous.StackAllocatedCollections.StackList;
using Eto.Forms;

public static partial class View {
  /// <summary>
  /// The bool is stored as 1 for true and 0 for false in the numeric slot, and the object slot is
  /// left null.
  /// </summary>
  public static StackList<ScalarAttribute> Expand(bool param, StackList<ScalarAttribute> stackList) =>
    StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(Fabulous.Eto.StackLayoutItem.Expand.Key, null, (ulong) (param ? 1L : 0L)));

  /// <summary>
  /// This uses the StackLayoutItem definition rather than a Splitter one, so the compiled child is
  /// keyed as a stack-layout item's control.
  /// </summary>
  public static WidgetAttribute Control(WidgetBuilder<Types.Msg, Fabulous.Eto.IStackLayout> param) {
    var widgetDefinition = Fabulous.Eto.StackLayoutItem.Control;
    return new WidgetAttribute(widgetDefinition.Key, param.Compile());
  }

  /// <summary>
  /// The enum value is boxed into the object slot because it is not packed into the number; the 0
  /// in the numeric slot carries no meaning.
  /// </summary>
  public static StackList<ScalarAttribute> Orientation(Orientation param, StackList<ScalarAttribute> stackList) {
    var simpleScalarDefinition = Fabulous.Eto.Splitter.Orientation;
    return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(simpleScalarDefinition.Key, param, 0ul));
  }

  public static StackList<ScalarAttribute> FixedPanel(SplitterFixedPanel param, StackList<ScalarAttribute> stackList) {
    var simpleScalarDefinition = Fabulous.Eto.Splitter.FixedPanel;
    return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(simpleScalarDefinition.Key, param, 0ul));
  }

  /// <summary>
  /// The double's raw IEEE bits are stored rather than a rounded number, so the value is kept
  /// exactly; 0.5, for example, is stored as 0x3FE0000000000000.
  /// </summary>
  public static StackList<ScalarAttribute> RelativePosition(double param, StackList<ScalarAttribute> stackList) {
    var scalarDefinition = Fabulous.Eto.Splitter.RelativePosition;
    return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(scalarDefinition.Key, null, (ulong) BitConverter.DoubleToInt64Bits(param)));
  }

  /// <summary>
  /// The int is cast straight to ulong, so a negative width sign-extends: -1 is stored as
  /// 0xFFFFFFFFFFFFFFFF.
  /// </summary>
  public static StackList<ScalarAttribute> SplitterWidth(int param, StackList<ScalarAttribute> stackList) {
    var scalarDefinition = Fabulous.Eto.Splitter.SplitterWidth;
    return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(scalarDefinition.Key, null, (ulong) param));
  }

  public static StackList<ScalarAttribute> Panel1MinimumSize(int param, StackList<ScalarAttribute> stackList) {
    var scalarDefinition = Fabulous.Eto.Splitter.Panel1MinimumSize;
    return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(scalarDefinition.Key, null, (ulong) param));
  }

  public static StackList<ScalarAttribute> Panel2MinimumSize(int param, StackList<ScalarAttribute> stackList) {
    var scalarDefinition = Fabulous.Eto.Splitter.Panel2MinimumSize;
    return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(scalarDefinition.Key, null, (ulong) param));
  }

  /// <summary>
  /// The curried F# message function is wrapped into one whose result is typed as object, which the
  /// handler slot expects; InvokeFast applies both arguments in one call.
  /// </summary>
  public static StackList<ScalarAttribute> PositionChanging(FSharpFunc<Splitter, FSharpFunc<SplitterPositionChangingEventArgs, Types.Msg>> param, StackList<ScalarAttribute> stackList) {
    var widgetDefinition = Fabulous.Eto.Splitter.PositionChanging;
    FSharpFunc<Splitter, FSharpFunc<SplitterPositionChangingEventArgs, object>> handler = FuncConvert.FromFunc(new Func<Splitter, SplitterPositionChangingEventArgs, object>((splitter, args) => (object) FSharpFunc<Splitter, SplitterPositionChangingEventArgs>.InvokeFast(param, splitter, args)));
    return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(widgetDefinition.Key, handler, 0ul));
  }

  /// <summary>
  /// The same wrapping as PositionChanging is used, with plain EventArgs in place of the
  /// position-changing arguments.
  /// </summary>
  public static StackList<ScalarAttribute> PositionChangeStarted(FSharpFunc<Splitter, FSharpFunc<System.EventArgs, Types.Msg>> param, StackList<ScalarAttribute> stackList) {
    var widgetDefinition = Fabulous.Eto.Splitter.PositionChangeStarted;
    FSharpFunc<Splitter, FSharpFunc<System.EventArgs, object>> handler = FuncConvert.FromFunc(new Func<Splitter, System.EventArgs, object>((splitter, args) => (object) FSharpFunc<Splitter, System.EventArgs>.InvokeFast(param, splitter, args)));
    return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(widgetDefinition.Key, handler, 0ul));
  }

  public static StackList<ScalarAttribute> PositionChangeCompleted(FSharpFunc<Splitter, FSharpFunc<System.EventArgs, Types.Msg>> param, StackList<ScalarAttribute> stackList) {
    var widgetDefinition = Fabulous.Eto.Splitter.PositionChangeCompleted;
    FSharpFunc<Splitter, FSharpFunc<System.EventArgs, object>> handler = FuncConvert.FromFunc(new Func<Splitter, System.EventArgs, object>((splitter, args) => (object) FSharpFunc<Splitter, System.EventArgs>.InvokeFast(param, splitter, args)));
    return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(widgetDefinition.Key, handler, 0ul));
  }

  /// <summary>
  /// Unlike its neighbours, this builds no attribute; it applies the handler to the position and
  /// event args and returns the message as object.
  /// </summary>
  public static object PositionChanged(FSharpFunc<int, FSharpFunc<System.EventArgs, Types.Msg>> handler, int position, System.EventArgs args) =>
    (object) FSharpFunc<int, System.EventArgs>.InvokeFast(handler, position, args);

  /// <summary>
  /// Panel1 accepts a stack-layout builder while Panel2 accepts a scrollable one; each is compiled
  /// into a widget stored under that panel's key.
  /// </summary>
  public static WidgetAttribute Panel1(WidgetBuilder<Types.Msg, Fabulous.Eto.IStackLayout> param) {
    var widgetDefinition = Fabulous.Eto.Splitter.Panel1;
    return new WidgetAttribute(widgetDefinition.Key, param.Compile());
  }

  public static WidgetAttribute Panel2(WidgetBuilder<Types.Msg, Fabulous.Eto.IScrollable> param) {
    var widgetDefinition = Fabulous.Eto.Splitter.Panel2;
    return new WidgetAttribute(widgetDefinition.Key, param.Compile());
  }

  /// <summary>
  /// The key comes from the general Control definition rather than from Splitter, so the cursor
  /// attribute is shared with other controls.
  /// </summary>
  public static WidgetAttribute Cursor(WidgetBuilder<Types.Msg, Fabulous.Eto.ICursor> param) {
    var widgetDefinition = Fabulous.Eto.Control.Cursor;
    return new WidgetAttribute(widgetDefinition.Key, param.Compile());
  }
}
