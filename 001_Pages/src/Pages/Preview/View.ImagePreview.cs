/*
 * Builds the preview content for an image by decoding a stream into an Eto bitmap, putting it in
 * an image view and nesting that view as the child of a dynamic control whose X and Y scale flags
 * are then set to true. Data flows one way: stream, then bitmap, then image view builder, then
 * dynamic control builder, then one compiled widget. Builders are never changed in place. Each
 * step makes a new WidgetBuilder with the same key and an attribute tuple whose scalar list has
 * one more entry. The cursor and the two scale options are fixed as absent, so the scale defaults
 * are the ones that apply first.
 */
using System.IO;
using Eto.Drawing;
using Fabulous;
using Fabulous.Eto;
using static WelsaRen.StreamExtensions;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
namespace Pages.Preview;
[Microsoft.FSharp.Core.CompilationMappingAttribute((Microsoft.FSharp.Core.SourceConstructFlags)7)]
public static partial class View {
  /// <summary>
  /// Takes the stream to show and returns content holding exactly one widget. The stream is read at
  /// once while the bitmap is built, so it must already be positioned at the image data.
  /// </summary>
  internal static Fabulous.Content<TMsg> imagePreview<TMsg>(WelsaRen.Streams.IStream stream, Microsoft.FSharp.Core.Unit unitVar) {
    Fabulous.WidgetBuilder<TMsg, Fabulous.Eto.IDynamicControl> scaledControl, xScaledControl, dynamicControl;
    Fabulous.WidgetBuilder<TMsg, Fabulous.Eto.IImageView> imageView;
    // The stream is wrapped so Eto's Bitmap can read it as a System.IO.Stream. If the data is not
    // a decodable image, the exception comes from this constructor and no content is built.
    Eto.Drawing.Image image = new Eto.Drawing.Bitmap((System.IO.Stream)new WelsaRen.StreamExtensions.IStreamWrapper(stream, Microsoft.FSharp.Core.FSharpOption<bool>.Some(false)));
    // The image is always present here, so the option-based attribute helpers below take their
    // setter branch for it.
    Microsoft.FSharp.Core.FSharpOption<Eto.Drawing.Image> imageOption = Microsoft.FSharp.Core.FSharpOption<Eto.Drawing.Image>.Some(image);
    // A null F# option is None, so the cursor stays absent.
    Microsoft.FSharp.Core.FSharpOption<Fabulous.WidgetBuilder<TMsg, Fabulous.Eto.ICursor>> cursor = null;
    int imageViewKey = Fabulous.Eto.ImageView.WidgetKey;
    Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute> scalars = Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>.empty();
    // Scalars come from OptionModule.DefaultValue(default, Map(setter, option)).Invoke(list). With
    // imageOption being Some, Map yields the image setter function and DefaultValue returns it, so
    // it runs on the empty list. The widget array is built by ArrayModule.Choose over the one
    // cursor entry, which is None here, and the image view has no collection attributes.
    imageView = new Fabulous.WidgetBuilder<TMsg, Fabulous.Eto.IImageView>(imageViewKey, new System.ValueTuple<Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>, Microsoft.FSharp.Core.FSharpValueOption<Fabulous.WidgetAttribute[]>, Microsoft.FSharp.Core.FSharpValueOption<Fabulous.WidgetCollectionAttribute[]>>(Microsoft.FSharp.Core.OptionModule.DefaultValue<Microsoft.FSharp.Core.FSharpFunc<Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>, Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>>>((Microsoft.FSharp.Core.FSharpFunc<Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>, Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>>)View.ImageDefault.Instance, Microsoft.FSharp.Core.OptionModule.Map<Eto.Drawing.Image, Microsoft.FSharp.Core.FSharpFunc<Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>, Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>>>((Microsoft.FSharp.Core.FSharpFunc<Eto.Drawing.Image, Microsoft.FSharp.Core.FSharpFunc<Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>, Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>>>)View.ImageSetter.Instance, imageOption)).Invoke(scalars), Microsoft.FSharp.Core.FSharpValueOption<Fabulous.WidgetAttribute[]>.NewValueSome(Microsoft.FSharp.Collections.ArrayModule.Choose<Microsoft.FSharp.Core.FSharpOption<Fabulous.WidgetAttribute>, Fabulous.WidgetAttribute>((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<Fabulous.WidgetAttribute>, Microsoft.FSharp.Core.FSharpOption<Fabulous.WidgetAttribute>>)View.ImageWidgetsKept.Instance, new Microsoft.FSharp.Core.FSharpOption<Fabulous.WidgetAttribute>[]{Microsoft.FSharp.Core.OptionModule.Map<Fabulous.WidgetBuilder<TMsg, Fabulous.Eto.ICursor>, Fabulous.WidgetAttribute>((Microsoft.FSharp.Core.FSharpFunc<Fabulous.WidgetBuilder<TMsg, Fabulous.Eto.ICursor>, Fabulous.WidgetAttribute>)View.ImageCursor<TMsg>.Instance, cursor)})), Microsoft.FSharp.Core.FSharpValueOption<Fabulous.WidgetCollectionAttribute[]>.ValueNone));
    Microsoft.FSharp.Core.FSharpOption<Fabulous.WidgetBuilder<TMsg, Fabulous.Eto.IImageView>> imageViewOption = Microsoft.FSharp.Core.FSharpOption<Fabulous.WidgetBuilder<TMsg, Fabulous.Eto.IImageView>>.Some(imageView);
    // Both flags are None. For each one, the default function in the DefaultValue pattern is used
    // instead of the setter.
    Microsoft.FSharp.Core.FSharpOption<System.Nullable<bool>> firstFlag = null;
    Microsoft.FSharp.Core.FSharpOption<System.Nullable<bool>> secondFlag = null;
    int dynamicControlKey = Fabulous.Eto.DynamicControl.WidgetKey;
    Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute> emptyScalars = Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>.empty();
    // firstFlag is None, so Map gives None and the X scale default function runs on the empty
    // scalar list. Its result then seeds the dynamic control's scalars.
    scalars = Microsoft.FSharp.Core.OptionModule.DefaultValue<Microsoft.FSharp.Core.FSharpFunc<Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>, Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>>>((Microsoft.FSharp.Core.FSharpFunc<Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>, Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>>)View.XScaleDefault.Instance, Microsoft.FSharp.Core.OptionModule.Map<System.Nullable<bool>, Microsoft.FSharp.Core.FSharpFunc<Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>, Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>>>((Microsoft.FSharp.Core.FSharpFunc<System.Nullable<bool>, Microsoft.FSharp.Core.FSharpFunc<Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>, Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>>>)View.XScaleSetter.Instance, firstFlag)).Invoke(emptyScalars);
    // The same pattern runs with secondFlag, so the Y scale default is applied on top of the X
    // scale scalars. The image view becomes the single entry in the widget array offered to
    // Choose, which makes it the child of this control.
    dynamicControl = new Fabulous.WidgetBuilder<TMsg, Fabulous.Eto.IDynamicControl>(dynamicControlKey, new System.ValueTuple<Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>, Microsoft.FSharp.Core.FSharpValueOption<Fabulous.WidgetAttribute[]>, Microsoft.FSharp.Core.FSharpValueOption<Fabulous.WidgetCollectionAttribute[]>>(Microsoft.FSharp.Core.OptionModule.DefaultValue<Microsoft.FSharp.Core.FSharpFunc<Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>, Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>>>((Microsoft.FSharp.Core.FSharpFunc<Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>, Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>>)View.YScaleDefault.Instance, Microsoft.FSharp.Core.OptionModule.Map<System.Nullable<bool>, Microsoft.FSharp.Core.FSharpFunc<Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>, Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>>>((Microsoft.FSharp.Core.FSharpFunc<System.Nullable<bool>, Microsoft.FSharp.Core.FSharpFunc<Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>, Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>>>)View.YScaleSetter.Instance, secondFlag)).Invoke(scalars), Microsoft.FSharp.Core.FSharpValueOption<Fabulous.WidgetAttribute[]>.NewValueSome(Microsoft.FSharp.Collections.ArrayModule.Choose<Microsoft.FSharp.Core.FSharpOption<Fabulous.WidgetAttribute>, Fabulous.WidgetAttribute>((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<Fabulous.WidgetAttribute>, Microsoft.FSharp.Core.FSharpOption<Fabulous.WidgetAttribute>>)View.DynamicControlWidgetsKept.Instance, new Microsoft.FSharp.Core.FSharpOption<Fabulous.WidgetAttribute>[]{Microsoft.FSharp.Core.OptionModule.Map<Fabulous.WidgetBuilder<TMsg, Fabulous.Eto.IImageView>, Fabulous.WidgetAttribute>((Microsoft.FSharp.Core.FSharpFunc<Fabulous.WidgetBuilder<TMsg, Fabulous.Eto.IImageView>, Fabulous.WidgetAttribute>)View.DynamicControlChild<TMsg>.Instance, imageViewOption)})), Microsoft.FSharp.Core.FSharpValueOption<Fabulous.WidgetCollectionAttribute[]>.ValueNone));
    Fabulous.ScalarAttribute scalar;
    // Explicit values are added after the defaults, so the control carries both the default
    // entries and these true entries.
    Fabulous.ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<System.Nullable<bool>> definition = Fabulous.Eto.DynamicItem.XScale<object>();
    System.Nullable<bool> value = new System.Nullable<bool>(true);
    // The scalar is keyed by the definition's key and holds a nullable true.
    scalar = new Fabulous.ScalarAttribute(definition.Key, value, 0ul);
    // The tuple is taken apart so that only the scalar list changes. The widgets and collections
    // are passed on as they are, which keeps the image view child.
    System.ValueTuple<Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>, Microsoft.FSharp.Core.FSharpValueOption<Fabulous.WidgetAttribute[]>, Microsoft.FSharp.Core.FSharpValueOption<Fabulous.WidgetCollectionAttribute[]>> attributes = dynamicControl.Attributes;
    Microsoft.FSharp.Core.FSharpValueOption<Fabulous.WidgetCollectionAttribute[]> collections = attributes.Item3;
    Microsoft.FSharp.Core.FSharpValueOption<Fabulous.WidgetAttribute[]> widgets = attributes.Item2;
    scalars = attributes.Item1;
    // The new builder keeps dynamicControl's key and adds the X scale scalar to its list through
    // the by-ref add.
    xScaledControl = new Fabulous.WidgetBuilder<TMsg, Fabulous.Eto.IDynamicControl>(dynamicControl.Key, new System.ValueTuple<Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>, Microsoft.FSharp.Core.FSharpValueOption<Fabulous.WidgetAttribute[]>, Microsoft.FSharp.Core.FSharpValueOption<Fabulous.WidgetCollectionAttribute[]>>(Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>.@add(ref scalars, scalar), widgets, collections));
    // The definition and value variables are reused for the Y scale. The steps are the same as for
    // X, but they start from xScaledControl so the X scalar carries over.
    definition = Fabulous.Eto.DynamicItem.YScale<object>();
    value = new System.Nullable<bool>(true);
    scalar = new Fabulous.ScalarAttribute(definition.Key, value, 0ul);
    // Reading from xScaledControl instead of dynamicControl is what keeps the X scale entry.
    // Starting from dynamicControl would drop it.
    attributes = xScaledControl.Attributes;
    collections = attributes.Item3;
    widgets = attributes.Item2;
    scalars = attributes.Item1;
    // After this step the control holds the two default scale scalars and then the true X and Y
    // scalars, in that order, along with its one child.
    scaledControl = new Fabulous.WidgetBuilder<TMsg, Fabulous.Eto.IDynamicControl>(xScaledControl.Key, new System.ValueTuple<Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>, Microsoft.FSharp.Core.FSharpValueOption<Fabulous.WidgetAttribute[]>, Microsoft.FSharp.Core.FSharpValueOption<Fabulous.WidgetCollectionAttribute[]>>(Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>.@add(ref scalars, scalar), widgets, collections));
    // Compile turns the builder tree into a Widget, and MutStackArray1.NewOne wraps it as a
    // one-element collection. The content therefore always holds exactly one root widget.
    return new Fabulous.Content<TMsg>(Fabulous.StackAllocatedCollections.MutStackArray1.T<Fabulous.Widget>.NewOne(scaledControl.Compile()));
  }
}
