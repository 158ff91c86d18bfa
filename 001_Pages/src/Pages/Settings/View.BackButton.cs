/*
 * Builds one Eto button labelled "Back" inside a stack layout item that is aligned left and has
 * Expand set, and returns it as one-child Content. Each attribute list is built by passing it
 * through a chain of option-driven functions. A Some value selects a setter that appends an
 * attribute, and None selects a default function. Once a builder exists, more attributes are added
 * by copying its scalar list, appending one, and building a new builder with the same key and the
 * same widget and collection slots. The nested classes are those function objects, held in static
 * Instance fields.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Eto.Drawing;
using Fabulous;
using Fabulous.StackAllocatedCollections;
using ScalarList = Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>;
using ScalarListFn = Microsoft.FSharp.Core.FSharpFunc<Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>, Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>>;

namespace Pages.Settings
{
    public static partial class View
    {
        /// <summary>
        /// Returns the back button as Content with one compiled stack layout item. msgMap is passed
        /// to BackClick&lt;a&gt;, the click handler, which ties a click to the caller's message
        /// type a.
        /// </summary>
        internal static Content<a> BackButton<a>(FSharpFunc<Types.Msg, a> msgMap, Unit unitVar)
        {
            WidgetBuilder<a, Fabulous.Eto.IStackLayoutItem> expandedItem, alignedItem, item;
            WidgetBuilder<a, Fabulous.Eto.IButton> clickableButton, enabledButton, button;
            // Only the text option is Some. The other options are null, which is None in F#, so
            // their default functions are chosen in the chain below.
            var text = FSharpOption<string>.Some("Back");
            FSharpOption<Image> image = null;
            FSharpOption<Eto.Forms.ButtonImagePosition> imagePosition = null;
            FSharpOption<Size> firstSize = null;
            FSharpOption<Size> secondSize = null;
            FSharpOption<int> firstNumber = null;
            FSharpOption<int> secondNumber = null;
            FSharpOption<FSharpFunc<Eto.Forms.Button, FSharpFunc<EventArgs, a>>> onClick = null;
            FSharpOption<WidgetBuilder<a, Fabulous.Eto.IFont>> font = null;
            FSharpOption<WidgetBuilder<a, Fabulous.Eto.ICursor>> cursor = null;
            var buttonKey = Fabulous.Eto.Button.WidgetKey;
            ScalarList attrs, midAttrs, baseAttrs, sizeAttrs, positionAttrs, imageAttrs, textAttrs;
            ScalarList emptyAttrs = ScalarList.empty();
            // For example, text is Some("Back"), so Option.map yields the text setter applied to
            // "Back" and DefaultValue returns it. image is null, so on the next line map gives
            // None and BackButtonImageDefault is used instead. Each step feeds the next, so the
            // chain order fixes the order of the scalar attributes.
            textAttrs = OptionModule.DefaultValue<ScalarListFn>(BackButtonTextDefault.Instance, OptionModule.Map<string, ScalarListFn>(BackButtonTextSetter.Instance, text)).Invoke(emptyAttrs);
            imageAttrs = OptionModule.DefaultValue<ScalarListFn>(BackButtonImageDefault.Instance, OptionModule.Map<Image, ScalarListFn>(BackButtonImageSetter.Instance, image)).Invoke(textAttrs);
            positionAttrs = OptionModule.DefaultValue<ScalarListFn>(BackButtonImagePositionDefault.Instance, OptionModule.Map<Eto.Forms.ButtonImagePosition, ScalarListFn>(BackButtonImagePositionSetter.Instance, imagePosition)).Invoke(imageAttrs);
            sizeAttrs = OptionModule.DefaultValue<ScalarListFn>(BackButtonSizeDefault.Instance, OptionModule.Map<Size, ScalarListFn>(BackButtonSizeSetter.Instance, firstSize)).Invoke(positionAttrs);
            baseAttrs = OptionModule.DefaultValue<ScalarListFn>(BackButtonMinimumSizeDefault.Instance, OptionModule.Map<Size, ScalarListFn>(BackButtonMinimumSizeSetter.Instance, secondSize)).Invoke(sizeAttrs);
            midAttrs = OptionModule.DefaultValue<ScalarListFn>(BackButtonWidthDefault.Instance, OptionModule.Map<int, ScalarListFn>(BackButtonWidthSetter.Instance, firstNumber)).Invoke(baseAttrs);
            attrs = OptionModule.DefaultValue<ScalarListFn>(BackButtonHeightDefault.Instance, OptionModule.Map<int, ScalarListFn>(BackButtonHeightSetter.Instance, secondNumber)).Invoke(midAttrs);
            // The final scalar step uses the click option, which is None here, so the click
            // default applies. Font and cursor go through Array.choose, which keeps only the
            // entries for which BackButtonWidgetsKept returns Some. No collection attributes are
            // set.
            button = new WidgetBuilder<a, Fabulous.Eto.IButton>(buttonKey, new ValueTuple<ScalarList, FSharpValueOption<WidgetAttribute[]>, FSharpValueOption<WidgetCollectionAttribute[]>>(
                OptionModule.DefaultValue<ScalarListFn>(BackButtonClickDefault.Instance, OptionModule.Map<FSharpFunc<Eto.Forms.Button, FSharpFunc<EventArgs, a>>, ScalarListFn>(BackButtonClickSetter<a>.Instance, onClick)).Invoke(attrs),
                FSharpValueOption<WidgetAttribute[]>.NewValueSome(ArrayModule.Choose<FSharpOption<WidgetAttribute>, WidgetAttribute>(BackButtonWidgetsKept.Instance, new FSharpOption<WidgetAttribute>[]
                {
                    OptionModule.Map<WidgetBuilder<a, Fabulous.Eto.IFont>, WidgetAttribute>(BackButtonFont<a>.Instance, font),
                    OptionModule.Map<WidgetBuilder<a, Fabulous.Eto.ICursor>, WidgetAttribute>(BackButtonCursor<a>.Instance, cursor)
                })),
                FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));
            // Enabled is given the value Some(true). The null change handler maps to None, so no
            // enabled-changed message is attached.
            var flag = FSharpOption<bool>.Some(true);
            FSharpOption<FSharpFunc<bool, FSharpFunc<EventArgs, a>>> onEnabledChanged = null;
            ScalarAttribute attribute;
            var enabledDefinition = Fabulous.Eto.Control.EnabledWithEvent;
            var enabledData = new Fabulous.Eto.ValueEventData<bool, EventArgs>(flag, OptionModule.Map<FSharpFunc<bool, FSharpFunc<EventArgs, a>>, FSharpFunc<bool, FSharpFunc<EventArgs, object>>>(BackButtonEnabledHandler<a>.Instance, onEnabledChanged));
            attribute = new ScalarAttribute(enabledDefinition.Key, enabledData, 0UL);
            // The builder's attribute triple is split apart so that only the scalar list grows.
            // The widget and collection slots carry over unchanged.
            var builderAttrs = button.Attributes;
            var collectionAttrs = builderAttrs.Item3;
            var widgetAttrs = builderAttrs.Item2;
            // ScalarList.add takes the list by ref, so Item1 is first copied into a local and the
            // result goes into a new builder.
            attrs = builderAttrs.Item1;
            enabledButton = new WidgetBuilder<a, Fabulous.Eto.IButton>(button.Key, new ValueTuple<ScalarList, FSharpValueOption<WidgetAttribute[]>, FSharpValueOption<WidgetCollectionAttribute[]>>(ScalarList.add(ref attrs, attribute), widgetAttrs, collectionAttrs));
            var clickDefinition = Fabulous.Eto.Button.Click;
            // The click handler object is stored as the attribute value, with 0UL in the numeric
            // slot. This is the step that makes the button send a message through msgMap.
            FSharpFunc<Eto.Forms.Button, FSharpFunc<EventArgs, object>> clickHandler = new BackClick<a>(msgMap);
            attribute = new ScalarAttribute(clickDefinition.Key, clickHandler, 0UL);
            builderAttrs = enabledButton.Attributes;
            collectionAttrs = builderAttrs.Item3;
            widgetAttrs = builderAttrs.Item2;
            attrs = builderAttrs.Item1;
            clickableButton = new WidgetBuilder<a, Fabulous.Eto.IButton>(enabledButton.Key, new ValueTuple<ScalarList, FSharpValueOption<WidgetAttribute[]>, FSharpValueOption<WidgetCollectionAttribute[]>>(ScalarList.add(ref attrs, attribute), widgetAttrs, collectionAttrs));
            var buttonOption = FSharpOption<WidgetBuilder<a, Fabulous.Eto.IButton>>.Some(clickableButton);
            FSharpOption<Eto.Forms.HorizontalAlignment?> horizontalAlignment = null;
            FSharpOption<Eto.Forms.VerticalAlignment?> verticalAlignment = null;
            // flag still holds Some(true) from the enabled attribute. It is reset here so that the
            // item's Expand option on the next builder is None. Without this reset, that
            // Some(true) would be passed to the expand setter.
            flag = null;
            var itemKey = Fabulous.Eto.StackLayoutItem.WidgetKey;
            baseAttrs = ScalarList.empty();
            midAttrs = OptionModule.DefaultValue<ScalarListFn>(BackButtonItemHorizontalAlignmentDefault.Instance, OptionModule.Map<Eto.Forms.HorizontalAlignment?, ScalarListFn>(BackButtonItemHorizontalAlignmentSetter.Instance, horizontalAlignment)).Invoke(baseAttrs);
            attrs = OptionModule.DefaultValue<ScalarListFn>(BackButtonItemVerticalAlignmentDefault.Instance, OptionModule.Map<Eto.Forms.VerticalAlignment?, ScalarListFn>(BackButtonItemVerticalAlignmentSetter.Instance, verticalAlignment)).Invoke(midAttrs);
            // The clickable button becomes the item's child through a widget attribute made by
            // BackButtonItemControl. Choose keeps it because buttonOption is Some.
            item = new WidgetBuilder<a, Fabulous.Eto.IStackLayoutItem>(itemKey, new ValueTuple<ScalarList, FSharpValueOption<WidgetAttribute[]>, FSharpValueOption<WidgetCollectionAttribute[]>>(
                OptionModule.DefaultValue<ScalarListFn>(BackButtonItemExpandDefault.Instance, OptionModule.Map<bool, ScalarListFn>(BackButtonItemExpandSetter.Instance, flag)).Invoke(attrs),
                FSharpValueOption<WidgetAttribute[]>.NewValueSome(ArrayModule.Choose<FSharpOption<WidgetAttribute>, WidgetAttribute>(BackButtonItemWidgetsKept.Instance, new FSharpOption<WidgetAttribute>[]
                {
                    OptionModule.Map<WidgetBuilder<a, Fabulous.Eto.IButton>, WidgetAttribute>(BackButtonItemControl<a>.Instance, buttonOption)
                })),
                FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));
            // The definition is taken with type argument object only to read its Key. The
            // attribute itself carries the nullable alignment as a boxed value.
            var alignmentDefinition = Fabulous.Eto.StackLayoutItem.HorizontalAlignment<object>();
            // Left alignment is appended after the default-driven attributes. The alignment
            // options above were None, so this is the item's only alignment.
            var alignment = new Eto.Forms.HorizontalAlignment?(Eto.Forms.HorizontalAlignment.Left);
            attribute = new ScalarAttribute(alignmentDefinition.Key, alignment, 0UL);
            builderAttrs = item.Attributes;
            collectionAttrs = builderAttrs.Item3;
            widgetAttrs = builderAttrs.Item2;
            attrs = builderAttrs.Item1;
            alignedItem = new WidgetBuilder<a, Fabulous.Eto.IStackLayoutItem>(item.Key, new ValueTuple<ScalarList, FSharpValueOption<WidgetAttribute[]>, FSharpValueOption<WidgetCollectionAttribute[]>>(ScalarList.add(ref attrs, attribute), widgetAttrs, collectionAttrs));
            var expandDefinition = Fabulous.Eto.StackLayoutItem.Expand;
            // Expand is stored in the numeric slot, with a null object and 1UL, instead of as a
            // boxed value.
            attribute = new ScalarAttribute(expandDefinition.Key, null, 1UL);
            builderAttrs = alignedItem.Attributes;
            collectionAttrs = builderAttrs.Item3;
            widgetAttrs = builderAttrs.Item2;
            attrs = builderAttrs.Item1;
            expandedItem = new WidgetBuilder<a, Fabulous.Eto.IStackLayoutItem>(alignedItem.Key, new ValueTuple<ScalarList, FSharpValueOption<WidgetAttribute[]>, FSharpValueOption<WidgetCollectionAttribute[]>>(ScalarList.add(ref attrs, attribute), widgetAttrs, collectionAttrs));
            // Only the outermost builder, expandedItem, holds every appended attribute, so it is
            // the one compiled. The single Widget is wrapped in a one-element stack array.
            return new Content<a>(MutStackArray1.T<Widget>.NewOne(expandedItem.Compile()));
        }

        /// <summary>
        /// Used when an orientation option is None. It applies Identity and returns the scalar list
        /// unchanged, so no orientation attribute is added.
        /// </summary>
        internal sealed class OrientationDefault : ScalarListFn
        {
            internal OrientationDefault()
            {
            }

            public override ScalarList Invoke(ScalarList x)
            {
                return Operators.Identity(x);
            }

            internal static readonly OrientationDefault Instance = new OrientationDefault();
        }

        internal sealed class OrientationSetter : OptimizedClosures.FSharpFunc<Eto.Forms.Orientation, ScalarList, ScalarList>
        {
            internal OrientationSetter()
            {
            }

            /// <summary>
            /// Appends the orientation as a boxed value with 0UL in the numeric slot, and returns
            /// the list that add produced.
            /// </summary>
            public override ScalarList Invoke(Eto.Forms.Orientation param, ScalarList stackList)
            {
                var definition = Fabulous.Eto.StackLayout.Orientation;
                return ScalarList.add(ref stackList, new ScalarAttribute(definition.Key, param, 0UL));
            }

            internal static readonly OrientationSetter Instance = new OrientationSetter();
        }

        /// <summary>
        /// This is the None fallback for spacing and, like OrientationDefault, returns the list
        /// unchanged.
        /// </summary>
        internal sealed class SpacingDefault : ScalarListFn
        {
            internal SpacingDefault()
            {
            }

            public override ScalarList Invoke(ScalarList x)
            {
                return Operators.Identity(x);
            }

            internal static readonly SpacingDefault Instance = new SpacingDefault();
        }

        internal sealed class SpacingSetter : OptimizedClosures.FSharpFunc<int, ScalarList, ScalarList>
        {
            internal SpacingSetter()
            {
            }

            public override ScalarList Invoke(int param, ScalarList stackList)
            {
                var definition = Fabulous.Eto.StackLayout.Spacing;
                // Spacing is held in the numeric slot with a null object. For example, 8 becomes
                // 8UL. In an unchecked context a negative int is reinterpreted, so -1 becomes
                // ulong.MaxValue.
                return ScalarList.add(ref stackList, new ScalarAttribute(definition.Key, null, (ulong)param));
            }

            internal static readonly SpacingSetter Instance = new SpacingSetter();
        }

        internal sealed partial class UnchangedScalars : ScalarListFn
        {
            internal UnchangedScalars()
            {
            }
        }
    }
}
