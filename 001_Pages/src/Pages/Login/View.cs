/*
 * Builds parts of a login screen with Fabulous and Eto: a paint routine that draws a vertical
 * gradient banner with curved lower corners and two lines of white text onto a Graphics surface, a
 * factory for a closure that yields radio button builders, and a view that puts a 50x50 spinner
 * inside a top-aligned stack layout item. paint gets all scaling and offsets from its caller,
 * while view ignores its argument and always builds the same single widget.
 */
using Fabulous;
using StackList = Fabulous.StackAllocatedCollections.StackList;
using Fabulous.Eto;
using Fabulous.StackAllocatedCollections;
using Microsoft.FSharp.Core;
using System;
using Eto.Drawing;

namespace Pages.Login
{
    public static partial class View
    {
        public static Bitmap loginImage { get; set; }

        internal static FSharpFunc<TModelR, WidgetBuilder<TMsg, IRadioButton>> addRadioButton<TModelR, TMsg>(Types.Model model, FSharpFunc<TModelR, TMsg> changed, TModelR modelR)
        {
            // The returned function object holds model, changed and modelR for when it is invoked.
            return new AddRadioButtonClosure<TModelR, TMsg>(model, changed, modelR);
        }

        internal static void paint(Types.Model model, float pixelAdjust, float textXOffset, SizeF size, float cRadius, Graphics g)
        {
            Console.Out.WriteLine("On Paint");

            // The gradient runs from y=0 to size.Height, so its colour changes top to bottom.
            var gradient = new LinearGradientBrush(Color.Parse("#2937f0"), Color.Parse("#9f1ae2"), new PointF(0, 0), new PointF(0, size.Height));
            var gradientPath = new GraphicsPath();
            // With size 400x200 and cRadius 20, the path curves from (0,200) up to (20,180), runs
            // along y=180 to (380,180), curves down to (400,200), then closes via the right edge
            // and the top.
            gradientPath.AddArc(0, size.Height - cRadius, cRadius * 2, cRadius * 2, 180, 90);
            gradientPath.AddLine(cRadius, size.Height - cRadius, size.Width - cRadius, size.Height - cRadius);
            gradientPath.AddArc(size.Width - cRadius * 2, size.Height - cRadius, cRadius * 2, cRadius * 2, 270, 90);
            gradientPath.AddLine(size.Width, size.Height, size.Width, 0);
            gradientPath.AddLine(size.Width, 0, 0, 0);

            g.FillPath(gradient, gradientPath);

            // The font comes from a resource embedded in the model type's assembly, at 36 units
            // scaled by pixelAdjust.
            var fontf = Font.FromStream(model.GetType().Assembly.GetManifestResourceStream("UILibrary.Eto.Resources.Fonts.Kanit-Regular.ttf"),
                                      36*pixelAdjust, FontDecoration.None);

            // With pixelAdjust 2 and textXOffset 10, the title is drawn at (210, 40).
            g.DrawText(fontf, Colors.White, 100 * pixelAdjust + textXOffset, 20 * pixelAdjust, "AlbeVex");
            g.DrawText(new Font(SystemFont.Default, 16 * pixelAdjust), Colors.White, 90 * pixelAdjust + textXOffset, 80 * pixelAdjust, "Access Your Files Now.");
        }

        internal static Content<TMsg> view<TMsg>(Unit unitVar)
        {
            var spinnerScalars = StackList.StackList<ScalarAttribute>.empty();
            // add takes the list by ref and returns the new list, so each result is stored back.
            spinnerScalars = StackList.StackList<ScalarAttribute>.add(ref spinnerScalars, Spinner.Enabled.WithValue(true));

            // Fixed size with no change handler attached.
            var sizeData = new ValueEventData<Size, EventArgs>(
                FSharpOption<Size>.Some(new Size(50, 50)),
                FSharpOption<FSharpFunc<Size, FSharpFunc<EventArgs, object>>>.None);
            spinnerScalars = StackList.StackList<ScalarAttribute>.add(ref spinnerScalars, new ScalarAttribute(Control.SizeWithEvent.Key, sizeData, 0ul));

            var spinner = new WidgetBuilder<TMsg, ISpinner>(
                Spinner.WidgetKey,
                (spinnerScalars,
                 FSharpValueOption<WidgetAttribute[]>.NewValueSome(new WidgetAttribute[0]),
                 FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));

            var itemScalars = StackList.StackList<ScalarAttribute>.empty();
            Eto.Forms.VerticalAlignment? verticalAlignment = Eto.Forms.VerticalAlignment.Top;
            itemScalars = StackList.StackList<ScalarAttribute>.add(ref itemScalars, new ScalarAttribute(StackLayoutItem.VerticalAlignment<object>().Key, verticalAlignment, 0ul));

            // The spinner is compiled first so it can be stored as the item's content attribute.
            var item = new WidgetBuilder<TMsg, IStackLayoutItem>(
                StackLayoutItem.WidgetKey,
                (itemScalars,
                 FSharpValueOption<WidgetAttribute[]>.NewValueSome(new[] { StackLayoutItem.Content.WithValue(spinner.Compile()) }),
                 FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));

            return new Content<TMsg>(MutStackArray1.T<Widget>.NewOne(item.Compile()));
        }
    }
}
