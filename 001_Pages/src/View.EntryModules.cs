using System;
using Eto.Forms;
using Fabulous;
using Fabulous.StackAllocatedCollections.StackList;
using static Fabulous.ScalarAttributeDefinitions;
using static Fabulous.WidgetAttributeDefinitions;

public static partial class View {
  internal static class Control {
    /// <summary>Mouse handler that restores the arrow cursor on the control and produces no message</summary>
    internal static object resetCursor(Eto.Forms.Control a, MouseEventArgs b) {
      // The cursor is set directly on the control, outside the message loop.
      a.Cursor = Cursors.Arrow;
      // NoOp keeps the handler from triggering any page change.
      return Types.Msg.NoOp;
    }
    /// <summary>Create a mouse handler that navigates to the given url</summary>
    internal static Func<Eto.Forms.Control, MouseEventArgs, object> navigateTo(Urls.Global.Url url) {
      // The url is captured once; the control and mouse arguments are ignored.
      return (a, b) => Types.Msg.NewNavigateTo(url);
    }
  }
  internal static class StackLayoutItem {
    /// <summary>Alignment of the item within the shared dimension of the stack panel. This has no effect if Expand is true.</summary>
    internal static StackList<ScalarAttribute> horizontalAlignment(HorizontalAlignment? param, StackList<ScalarAttribute> stackList) {
      // The definition comes from a generic factory on each call; only its key is used here.
      SimpleScalarAttributeDefinition<HorizontalAlignment?> definition = Fabulous.Eto.StackLayoutItem.HorizontalAlignment<object>();
      // Simple scalar attributes box the value into the object slot and leave the numeric field at
      // 0; a null alignment is passed through as given.
      return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, param, 0ul));
    }
    /// <summary>Alignment of the item within the shared dimension of the stack panel. This has no effect if Expand is true.</summary>
    internal static StackList<ScalarAttribute> verticalAlignment(VerticalAlignment? param, StackList<ScalarAttribute> stackList) {
      SimpleScalarAttributeDefinition<VerticalAlignment?> definition = Fabulous.Eto.StackLayoutItem.VerticalAlignment<object>();
      return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, param, 0ul));
    }
    /// <summary>True to expand the control to take the remaining space</summary>
    internal static StackList<ScalarAttribute> expand(bool param, StackList<ScalarAttribute> stackList) {
      SmallScalarAttributeDefinition<bool> definition = Fabulous.Eto.StackLayoutItem.Expand;
      // The bool travels in the numeric field as 1 for true and 0 for false, with no boxed value.
      return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, null, param ? 1ul : 0ul));
    }
    /// <summary>The control held by the stack layout item</summary>
    internal static WidgetAttribute control(WidgetBuilder<Types.Msg, Fabulous.Eto.IStackLayout> param) {
      WidgetAttributeDefinition definition = Fabulous.Eto.StackLayoutItem.Control;
      // The builder is compiled here, so the held control's widget is fixed when this attribute is
      // created.
      return new WidgetAttribute(definition.Key, param.Compile());
    }
  }
  internal static class StackLayout {
    /// <summary>Get or set the direction that the stack layout will be layed out</summary>
    internal static StackList<ScalarAttribute> orientation(Orientation param, StackList<ScalarAttribute> stackList) {
      SimpleScalarAttributeDefinition<Orientation> definition = Fabulous.Eto.StackLayout.Orientation;
      // The list is taken by value, added to through the local copy and returned, so callers must
      // use the result.
      return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, param, 0ul));
    }
    /// <summary>Gets or sets the spacing between items</summary>
    internal static StackList<ScalarAttribute> spacing(int param, StackList<ScalarAttribute> stackList) {
      SmallScalarAttributeDefinition<int> definition = Fabulous.Eto.StackLayout.Spacing;
      // Small scalar attributes carry their value in the numeric field and leave the object slot
      // null; the unchecked cast keeps the int's bit pattern, so a spacing of -1 is stored as
      // 0xFFFFFFFFFFFFFFFF rather than throwing.
      return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, null, unchecked((ulong)param)));
    }
    /// <summary>Gets or sets the alignment of items horizontally within its allocated space</summary>
    internal static StackList<ScalarAttribute> horizontalContentAlignment(HorizontalAlignment param, StackList<ScalarAttribute> stackList) {
      SimpleScalarAttributeDefinition<HorizontalAlignment> definition = Fabulous.Eto.StackLayout.HorizontalContentAlignment;
      return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, param, 0ul));
    }
    /// <summary>Gets or sets the alignment of items vertically within its allocated space</summary>
    internal static StackList<ScalarAttribute> verticalContentAlignment(VerticalAlignment param, StackList<ScalarAttribute> stackList) {
      SimpleScalarAttributeDefinition<VerticalAlignment> definition = Fabulous.Eto.StackLayout.VerticalContentAlignment;
      return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, param, 0ul));
    }
    /// <summary>Gets or sets a value indicating that all labels should be aligned when there are controls with labels</summary>
    internal static StackList<ScalarAttribute> alignLabels(bool param, StackList<ScalarAttribute> stackList) {
      SmallScalarAttributeDefinition<bool> definition = Fabulous.Eto.StackLayout.AlignLabels;
      // Same encoding as expand: 1 for true, 0 for false, object slot null.
      return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, null, param ? 1ul : 0ul));
    }
  }
}
