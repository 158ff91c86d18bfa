/*
 * Builds the attribute entries for stack layouts, their items, images and labels in a Fabulous
 * view over Eto.Forms. Each setter takes a value and a StackList of ScalarAttribute, adds one
 * ScalarAttribute pairing a Fabulous.Eto key with that value, and returns the list that add
 * yields. Each matching Identity method returns its input unchanged and adds nothing. A scalar
 * value travels in one of two ways: boxed in the second argument with 0 as the number, or as null
 * plus a number packed into the ulong. Cursor and Control instead compile a widget builder into a
 * WidgetAttribute.
 */
using Microsoft.FSharp.Core;
using Fabulous;
using Fabulous.StackAllocatedCollections.StackList;
using Eto.Drawing;
public static partial class View{
  public static class StackLayout {
    public static StackList<ScalarAttribute> SpacingIdentity(StackList<ScalarAttribute> stackList) => stackList;
    
    /// <summary>
    /// The int goes in the numeric slot rather than being boxed, so 8 becomes 8UL; a negative value
    /// such as -1 wraps to 18446744073709551615 under unchecked arithmetic.
    /// </summary>
    public static StackList<ScalarAttribute> Spacing(int param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.@add(ref stackList, new ScalarAttribute(Fabulous.Eto.StackLayout.Spacing.Key, null, (ulong)param));
    
    public static StackList<ScalarAttribute> HorizontalContentAlignmentIdentity(StackList<ScalarAttribute> stackList) => stackList;
    
    /// <summary>
    /// The enum is boxed into the value slot and the number stays 0; the enum, string and Image
    /// setters below use the same layout.
    /// </summary>
    public static StackList<ScalarAttribute> HorizontalContentAlignment(Eto.Forms.HorizontalAlignment param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.@add(ref stackList, new ScalarAttribute(Fabulous.Eto.StackLayout.HorizontalContentAlignment.Key, param, 0UL));
    
    public static StackList<ScalarAttribute> VerticalContentAlignmentIdentity(StackList<ScalarAttribute> stackList) => stackList;
    
    public static StackList<ScalarAttribute> VerticalContentAlignment(Eto.Forms.VerticalAlignment param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.@add(ref stackList, new ScalarAttribute(Fabulous.Eto.StackLayout.VerticalContentAlignment.Key, param, 0UL));
    
    public static StackList<ScalarAttribute> AlignLabelsIdentity(StackList<ScalarAttribute> stackList) => stackList;
    
    /// <summary>
    /// A bool is encoded as 1UL for true and 0UL for false, with no boxed value; Expand uses the
    /// same encoding.
    /// </summary>
    public static StackList<ScalarAttribute> AlignLabels(bool param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.@add(ref stackList, new ScalarAttribute(Fabulous.Eto.StackLayout.AlignLabels.Key, null, param? 1UL : 0UL));
    public static StackList<ScalarAttribute> ImageIdentity(StackList<ScalarAttribute> stackList) => stackList;
    
    /// <summary>
    /// The key comes from Fabulous.Eto.ImageView.Image, not from a StackLayout key.
    /// </summary>
    public static StackList<ScalarAttribute> Image(Image param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.@add(ref stackList, new ScalarAttribute(Fabulous.Eto.ImageView.Image.Key, param, 0UL));
    
    public static FSharpOption<WidgetAttribute> CursorIdentity(FSharpOption<WidgetAttribute> x) => x;
    
    /// <summary>
    /// The builder is compiled immediately and wrapped under the Control cursor key. This returns
    /// one WidgetAttribute rather than a StackList, and CursorIdentity passes an optional attribute
    /// through unchanged.
    /// </summary>
    public static WidgetAttribute Cursor(WidgetBuilder<Types.Msg, Fabulous.Eto.ICursor> param) => new Fabulous.WidgetAttribute(Fabulous.Eto.Control.Cursor.Key, param.Compile());
    
    public static StackList<ScalarAttribute> HorizontalAlignmentIdentity(StackList<ScalarAttribute> stackList) => stackList;
    
    /// <summary>
    /// A null alignment boxes to null, so the attribute carries no value; a set value is boxed as
    /// the enum. The key is read by calling the generic StackLayoutItem.HorizontalAlignment with
    /// object as its type argument.
    /// </summary>
    public static StackList<ScalarAttribute> HorizontalAlignment(Eto.Forms.HorizontalAlignment? param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.@add(ref stackList, new ScalarAttribute(Fabulous.Eto.StackLayoutItem.HorizontalAlignment<object>().Key, param, 0UL));
    
    public static StackList<ScalarAttribute> VerticalAlignmentIdentity(StackList<ScalarAttribute> stackList) => stackList;
    
    public static StackList<ScalarAttribute> VerticalAlignment(Eto.Forms.VerticalAlignment? param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.@add(ref stackList, new ScalarAttribute(Fabulous.Eto.StackLayoutItem.VerticalAlignment<object>().Key, param, 0UL));
    
    public static StackList<ScalarAttribute> ExpandIdentity(StackList<ScalarAttribute> stackList) => stackList;
    
    public static StackList<ScalarAttribute> Expand(bool param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.@add(ref stackList, new ScalarAttribute(Fabulous.Eto.StackLayoutItem.Expand.Key, null, param? 1UL : 0UL));
  /// <summary>
  /// This class is nested inside StackLayout, so its members are reached through
  /// View.StackLayout.StackLayouts.
  /// </summary>
  public static class StackLayouts {
    public static FSharpOption<WidgetAttribute> ControlIdentity(FSharpOption<WidgetAttribute> x) => x;
    
    /// <summary>
    /// Compiles an image-view builder into the child attribute under the StackLayoutItem.Control
    /// key.
    /// </summary>
    public static WidgetAttribute Control(WidgetBuilder<Types.Msg, Fabulous.Eto.IImageView> param) => new Fabulous.WidgetAttribute(Fabulous.Eto.StackLayoutItem.Control.Key, param.Compile());
  }
    
    public static StackList<ScalarAttribute> TextIdentity(StackList<ScalarAttribute> stackList) => stackList;
    
    /// <summary>
    /// The string is boxed as the value under the TextControl key; a null string gives a null
    /// value.
    /// </summary>
    public static StackList<ScalarAttribute> Text(string param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.@add(ref stackList, new ScalarAttribute(Fabulous.Eto.TextControl.Text.Key, param, 0UL));
  /// <summary>
  /// Each of these label setters writes a Fabulous.Eto.Label key.
  /// </summary>
  public static class Labels {
    public static StackList<ScalarAttribute> WrapIdentity(StackList<ScalarAttribute> stackList) => stackList;
    
    public static StackList<ScalarAttribute> Wrap(Eto.Forms.WrapMode param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.@add(ref stackList, new ScalarAttribute(Fabulous.Eto.Label.Wrap.Key, param, 0UL));
    
    public static StackList<ScalarAttribute> TextAlignmentIdentity(StackList<ScalarAttribute> stackList) => stackList;
    
    public static StackList<ScalarAttribute> TextAlignment(Eto.Forms.TextAlignment param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.@add(ref stackList, new ScalarAttribute(Fabulous.Eto.Label.TextAlignment.Key, param, 0UL));
    
    public static StackList<ScalarAttribute> HorizontalAlignmentIdentity(StackList<ScalarAttribute> stackList) => stackList;
    
    /// <summary>
    /// Takes Eto.Forms.HorizontalAlign and writes Label.HorizontalAlign, unlike
    /// StackLayout.HorizontalAlignment, which takes a nullable HorizontalAlignment.
    /// </summary>
    public static StackList<ScalarAttribute> HorizontalAlignment(Eto.Forms.HorizontalAlign param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.@add(ref stackList, new ScalarAttribute(Fabulous.Eto.Label.HorizontalAlign.Key, param, 0UL));
    
    public static StackList<ScalarAttribute> VerticalAlignmentIdentity(StackList<ScalarAttribute> stackList) => stackList;
    
    public static StackList<ScalarAttribute> VerticalAlignment(Eto.Forms.VerticalAlignment param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.@add(ref stackList, new ScalarAttribute(Fabulous.Eto.Label.VerticalAlignment.Key, param, 0UL));
  }
  }
}
