/*
 * Builds attribute data for Eto stack-layout items and labels through small function objects
 * nested in View. Each two-argument adder takes a value and a ScalarList and returns the list with
 * one ScalarAttribute added under a definition's key. Each one-argument function either returns a
 * ScalarList or an optional WidgetAttribute unchanged, or compiles a WidgetBuilder into a
 * WidgetAttribute. Each class without fields exposes one shared static Instance. ModelHandler is
 * the only class with state: it carries a Types.Model and forwards an Eto control event to
 * View.subtitleLoad.
 */
using System;
using Eto.Forms;
using Fabulous;
using static Fabulous.ScalarAttributeDefinitions;
using static Fabulous.WidgetAttributeDefinitions;
using Microsoft.FSharp.Core;
using ScalarList = Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>;

public static partial class View {

    [Serializable]
    internal sealed partial class AddItemVerticalAlignment : OptimizedClosures.FSharpFunc<VerticalAlignment?, ScalarList, ScalarList> {
        /// <summary>
        /// The nullable alignment goes in the attribute's object slot and the numeric slot is zero.
        /// Boxing a VerticalAlignment? that has no value gives a null reference, so an unset
        /// alignment is stored as null rather than as a boxed default.
        /// </summary>
        public override ScalarList Invoke(VerticalAlignment? param, ScalarList stackList) {
            SimpleScalarAttributeDefinition<VerticalAlignment?> definition = Fabulous.Eto.StackLayoutItem.VerticalAlignment<object>();
            // The caller gets the list that ScalarList.add returns. When adders are chained, that
            // return value is what must be passed to the next call.
            return ScalarList.@add(ref stackList, new ScalarAttribute(definition.Key, (object)param, 0ul));
        }
        /// <summary>
        /// The class has no fields, so one shared instance serves every caller.
        /// </summary>
        internal static readonly AddItemVerticalAlignment Instance = new AddItemVerticalAlignment();
    }

    /// <summary>
    /// The stackList argument is returned through Operators.Identity. A list holding two attributes
    /// comes back holding the same two.
    /// </summary>
    [Serializable]
    internal sealed class StackLayoutItemScalars : FSharpFunc<ScalarList, ScalarList> {
        internal StackLayoutItemScalars() {
        }
        public override ScalarList Invoke(ScalarList x) {
            return Microsoft.FSharp.Core.Operators.Identity<ScalarList>(x);
        }
        internal static readonly StackLayoutItemScalars Instance = new StackLayoutItemScalars();
    }

    /// <summary>
    /// Expand uses a small scalar definition. Its value is encoded in the numeric slot instead of
    /// being boxed into the object slot.
    /// </summary>
    [Serializable]
    internal sealed class AddItemExpand : OptimizedClosures.FSharpFunc<bool, ScalarList, ScalarList> {
        internal AddItemExpand() {
        }
        public override ScalarList Invoke(bool param, ScalarList stackList) {
            SmallScalarAttributeDefinition<bool> definition = Fabulous.Eto.StackLayoutItem.Expand;
            int key = definition.Key;
            // true becomes 1 and false becomes 0. With the object slot left null, this attribute
            // needs no boxing allocation.
            ulong value = param ? 1UL : 0UL;
            return ScalarList.@add(ref stackList, new ScalarAttribute(key, (object)null, value));
        }
        internal static readonly AddItemExpand Instance = new AddItemExpand();
    }

    /// <summary>
    /// The option comes back exactly as received. None stays None, and Some keeps the same
    /// WidgetAttribute instance.
    /// </summary>
    [Serializable]
    internal sealed class ItemControlOption : FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>> {
        internal ItemControlOption() {
        }
        public override FSharpOption<WidgetAttribute> Invoke(FSharpOption<WidgetAttribute> x) {
            return x;
        }
        internal static readonly ItemControlOption Instance = new ItemControlOption();
    }

    [Serializable]
    internal sealed class ItemControlAttribute : FSharpFunc<WidgetBuilder<Types.Msg, Fabulous.Eto.ILabel>, WidgetAttribute> {
        internal ItemControlAttribute() {
        }
        /// <summary>
        /// Each call compiles the label builder. The compiled result is paired with the key of
        /// StackLayoutItem.Control, so a builder invoked twice is compiled twice.
        /// </summary>
        public override WidgetAttribute Invoke(WidgetBuilder<Types.Msg, Fabulous.Eto.ILabel> param) {
            WidgetAttributeDefinition definition = Fabulous.Eto.StackLayoutItem.Control;
            return new WidgetAttribute(definition.Key, param.Compile());
        }
        internal static readonly ItemControlAttribute Instance = new ItemControlAttribute();
    }

    /// <summary>
    /// This is an identity on the scalar list, like StackLayoutItemScalars. The list passes through
    /// with no attribute added or removed.
    /// </summary>
    [Serializable]
    internal sealed class LabelScalars : FSharpFunc<ScalarList, ScalarList> {
        internal LabelScalars() {
        }
        public override ScalarList Invoke(ScalarList x) {
            return Microsoft.FSharp.Core.Operators.Identity<ScalarList>(x);
        }
        internal static readonly LabelScalars Instance = new LabelScalars();
    }

    [Serializable]
    internal sealed class AddText : OptimizedClosures.FSharpFunc<string, ScalarList, ScalarList> {
        internal AddText() {
        }
        /// <summary>
        /// Text comes from the TextControl definitions, not the Label ones. Casting a null string
        /// to object keeps it null, so the attribute then holds a null value.
        /// </summary>
        public override ScalarList Invoke(string param, ScalarList stackList) {
            SimpleScalarAttributeDefinition<string> definition = Fabulous.Eto.TextControl.Text;
            return ScalarList.@add(ref stackList, new ScalarAttribute(definition.Key, (object)param, 0ul));
        }
        internal static readonly AddText Instance = new AddText();
    }

    /// <summary>
    /// Returns its ScalarList argument unchanged through Operators.Identity.
    /// </summary>
    [Serializable]
    internal sealed class WrapScalars : FSharpFunc<ScalarList, ScalarList> {
        internal WrapScalars() {
        }
        public override ScalarList Invoke(ScalarList x) {
            return Microsoft.FSharp.Core.Operators.Identity<ScalarList>(x);
        }
        internal static readonly WrapScalars Instance = new WrapScalars();
    }

    [Serializable]
    internal sealed class AddWrap : OptimizedClosures.FSharpFunc<WrapMode, ScalarList, ScalarList> {
        internal AddWrap() {
        }
        /// <summary>
        /// The WrapMode enum is boxed into the object slot, which allocates one object per
        /// attribute created here.
        /// </summary>
        public override ScalarList Invoke(WrapMode param, ScalarList stackList) {
            SimpleScalarAttributeDefinition<WrapMode> definition = Fabulous.Eto.Label.Wrap;
            return ScalarList.@add(ref stackList, new ScalarAttribute(definition.Key, (object)param, 0ul));
        }
        internal static readonly AddWrap Instance = new AddWrap();
    }

    /// <summary>
    /// This identity leaves the scalar list as given; TextAlignmentScalars adds nothing.
    /// </summary>
    [Serializable]
    internal sealed class TextAlignmentScalars : FSharpFunc<ScalarList, ScalarList> {
        internal TextAlignmentScalars() {
        }
        public override ScalarList Invoke(ScalarList x) {
            return Microsoft.FSharp.Core.Operators.Identity<ScalarList>(x);
        }
        internal static readonly TextAlignmentScalars Instance = new TextAlignmentScalars();
    }

    [Serializable]
    internal sealed class AddTextAlignment : OptimizedClosures.FSharpFunc<TextAlignment, ScalarList, ScalarList> {
        internal AddTextAlignment() {
        }
        /// <summary>
        /// The value is stored boxed under Label.TextAlignment with the numeric slot left at zero.
        /// </summary>
        public override ScalarList Invoke(TextAlignment param, ScalarList stackList) {
            SimpleScalarAttributeDefinition<TextAlignment> definition = Fabulous.Eto.Label.TextAlignment;
            return ScalarList.@add(ref stackList, new ScalarAttribute(definition.Key, (object)param, 0ul));
        }
        internal static readonly AddTextAlignment Instance = new AddTextAlignment();
    }

    /// <summary>
    /// Passes the scalar list through unchanged.
    /// </summary>
    [Serializable]
    internal sealed class HorizontalAlignScalars : FSharpFunc<ScalarList, ScalarList> {
        internal HorizontalAlignScalars() {
        }
        public override ScalarList Invoke(ScalarList x) {
            return Microsoft.FSharp.Core.Operators.Identity<ScalarList>(x);
        }
        internal static readonly HorizontalAlignScalars Instance = new HorizontalAlignScalars();
    }

    [Serializable]
    internal sealed class AddHorizontalAlign : OptimizedClosures.FSharpFunc<HorizontalAlign, ScalarList, ScalarList> {
        internal AddHorizontalAlign() {
        }
        /// <summary>
        /// A HorizontalAlign value is boxed under the key of Label.HorizontalAlign.
        /// </summary>
        public override ScalarList Invoke(HorizontalAlign param, ScalarList stackList) {
            SimpleScalarAttributeDefinition<HorizontalAlign> definition = Fabulous.Eto.Label.HorizontalAlign;
            return ScalarList.@add(ref stackList, new ScalarAttribute(definition.Key, (object)param, 0ul));
        }
        internal static readonly AddHorizontalAlign Instance = new AddHorizontalAlign();
    }

    /// <summary>
    /// Passes the scalar list through unchanged.
    /// </summary>
    [Serializable]
    internal sealed class VerticalAlignmentScalars : FSharpFunc<ScalarList, ScalarList> {
        internal VerticalAlignmentScalars() {
        }
        public override ScalarList Invoke(ScalarList x) {
            return Microsoft.FSharp.Core.Operators.Identity<ScalarList>(x);
        }
        internal static readonly VerticalAlignmentScalars Instance = new VerticalAlignmentScalars();
    }

    [Serializable]
    internal sealed class AddVerticalAlignment : OptimizedClosures.FSharpFunc<VerticalAlignment, ScalarList, ScalarList> {
        internal AddVerticalAlignment() {
        }
        /// <summary>
        /// This adder takes a non-nullable VerticalAlignment and uses Label.VerticalAlignment. That
        /// key is separate from both Label.VerticalAlign and the nullable StackLayoutItem one.
        /// </summary>
        public override ScalarList Invoke(VerticalAlignment param, ScalarList stackList) {
            SimpleScalarAttributeDefinition<VerticalAlignment> definition = Fabulous.Eto.Label.VerticalAlignment;
            return ScalarList.@add(ref stackList, new ScalarAttribute(definition.Key, (object)param, 0ul));
        }
        internal static readonly AddVerticalAlignment Instance = new AddVerticalAlignment();
    }

    /// <summary>
    /// Passes the scalar list through unchanged.
    /// </summary>
    [Serializable]
    internal sealed class VerticalAlignScalars : FSharpFunc<ScalarList, ScalarList> {
        internal VerticalAlignScalars() {
        }
        public override ScalarList Invoke(ScalarList x) {
            return Microsoft.FSharp.Core.Operators.Identity<ScalarList>(x);
        }
        internal static readonly VerticalAlignScalars Instance = new VerticalAlignScalars();
    }

    [Serializable]
    internal sealed class AddVerticalAlign : OptimizedClosures.FSharpFunc<VerticalAlign, ScalarList, ScalarList> {
        internal AddVerticalAlign() {
        }
        /// <summary>
        /// A VerticalAlign value is boxed under Label.VerticalAlign. That key is separate from the
        /// one AddVerticalAlignment uses, so a list can carry both.
        /// </summary>
        public override ScalarList Invoke(VerticalAlign param, ScalarList stackList) {
            SimpleScalarAttributeDefinition<VerticalAlign> definition = Fabulous.Eto.Label.VerticalAlign;
            return ScalarList.@add(ref stackList, new ScalarAttribute(definition.Key, (object)param, 0ul));
        }
        internal static readonly AddVerticalAlign Instance = new AddVerticalAlign();
    }

    /// <summary>
    /// The optional widget attribute passes through untouched, so None stays None.
    /// </summary>
    [Serializable]
    internal sealed class LabelWidgetOption : FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>> {
        internal LabelWidgetOption() {
        }
        public override FSharpOption<WidgetAttribute> Invoke(FSharpOption<WidgetAttribute> x) {
            return x;
        }
        internal static readonly LabelWidgetOption Instance = new LabelWidgetOption();
    }

    [Serializable]
    internal sealed class FontAttribute : FSharpFunc<WidgetBuilder<Types.Msg, Fabulous.Eto.IFont>, WidgetAttribute> {
        internal FontAttribute() {
        }
        /// <summary>
        /// Compiles the font builder on every call. The compiled result is attached under the key
        /// of CommonControl.Font.
        /// </summary>
        public override WidgetAttribute Invoke(WidgetBuilder<Types.Msg, Fabulous.Eto.IFont> param) {
            WidgetAttributeDefinition definition = Fabulous.Eto.CommonControl.Font;
            return new WidgetAttribute(definition.Key, param.Compile());
        }
        internal static readonly FontAttribute Instance = new FontAttribute();
    }

    [Serializable]
    internal sealed class CursorAttribute : FSharpFunc<WidgetBuilder<Types.Msg, Fabulous.Eto.ICursor>, WidgetAttribute> {
        internal CursorAttribute() {
        }
        /// <summary>
        /// The cursor builder is compiled under Control.Cursor, not under a Label or CommonControl
        /// definition.
        /// </summary>
        public override WidgetAttribute Invoke(WidgetBuilder<Types.Msg, Fabulous.Eto.ICursor> param) {
            WidgetAttributeDefinition definition = Fabulous.Eto.Control.Cursor;
            return new WidgetAttribute(definition.Key, param.Compile());
        }
        internal static readonly CursorAttribute Instance = new CursorAttribute();
    }

    /// <summary>
    /// There is no shared Instance here because each handler holds its own model. Every event
    /// raised on a given handler sees the model that was stored at construction.
    /// </summary>
    [Serializable]
    internal sealed class ModelHandler : OptimizedClosures.FSharpFunc<Eto.Forms.Control, EventArgs, object> {
        /// <summary>
        /// subtitleLoad receives this model on each invocation. Since the field is public and
        /// writable, assigning it changes what later events receive.
        /// </summary>
        public Types.Model model;
        internal ModelHandler(Types.Model model) {
            this.model = model;
        }
        /// <summary>
        /// The sender and event arguments are passed on to View.subtitleLoad, and its result is boxed to
        /// object as the handler's return value.
        /// </summary>
        public override object Invoke(Eto.Forms.Control sender, EventArgs e) {
            // Casting to object boxes the result if subtitleLoad returns a value type; a
            // reference-type result passes through as is.
            return (object)View.subtitleLoad(model, sender, e);
        }
    }

    /// <summary>
    /// Passes the scalar list through unchanged.
    /// </summary>
    [Serializable]
    internal sealed class ItemHorizontalAlignmentScalars : FSharpFunc<ScalarList, ScalarList> {
        internal ItemHorizontalAlignmentScalars() {
        }
        public override ScalarList Invoke(ScalarList x) {
            return Microsoft.FSharp.Core.Operators.Identity<ScalarList>(x);
        }
        internal static readonly ItemHorizontalAlignmentScalars Instance = new ItemHorizontalAlignmentScalars();
    }

    [Serializable]
    internal sealed class AddItemHorizontalAlignment : OptimizedClosures.FSharpFunc<HorizontalAlignment?, ScalarList, ScalarList> {
        internal AddItemHorizontalAlignment() {
        }
        /// <summary>
        /// As with the vertical case, a HorizontalAlignment? with no value boxes to null. The
        /// attribute then holds null under the StackLayoutItem key.
        /// </summary>
        public override ScalarList Invoke(HorizontalAlignment? param, ScalarList stackList) {
            SimpleScalarAttributeDefinition<HorizontalAlignment?> definition = Fabulous.Eto.StackLayoutItem.HorizontalAlignment<object>();
            return ScalarList.@add(ref stackList, new ScalarAttribute(definition.Key, (object)param, 0ul));
        }
        internal static readonly AddItemHorizontalAlignment Instance = new AddItemHorizontalAlignment();
    }

    /// <summary>
    /// Passes the scalar list through unchanged.
    /// </summary>
    [Serializable]
    internal sealed class ItemVerticalAlignmentScalars : FSharpFunc<ScalarList, ScalarList> {
        internal ItemVerticalAlignmentScalars() {
        }
        public override ScalarList Invoke(ScalarList x) {
            return Microsoft.FSharp.Core.Operators.Identity<ScalarList>(x);
        }
        internal static readonly ItemVerticalAlignmentScalars Instance = new ItemVerticalAlignmentScalars();
    }

    [Serializable]
    internal sealed class AddNestedItemVerticalAlignment : OptimizedClosures.FSharpFunc<VerticalAlignment?, ScalarList, ScalarList> {
        internal AddNestedItemVerticalAlignment() {
        }
        /// <summary>
        /// This adder uses the same definition as AddItemVerticalAlignment. Attributes from either
        /// class carry the same key and encode their values the same way.
        /// </summary>
        public override ScalarList Invoke(VerticalAlignment? param, ScalarList stackList) {
            SimpleScalarAttributeDefinition<VerticalAlignment?> definition = Fabulous.Eto.StackLayoutItem.VerticalAlignment<object>();
            return ScalarList.@add(ref stackList, new ScalarAttribute(definition.Key, (object)param, 0ul));
        }
        internal static readonly AddNestedItemVerticalAlignment Instance = new AddNestedItemVerticalAlignment();
    }

    /// <summary>
    /// Passes the scalar list through unchanged.
    /// </summary>
    [Serializable]
    internal sealed class ItemExpandScalars : FSharpFunc<ScalarList, ScalarList> {
        internal ItemExpandScalars() {
        }
        public override ScalarList Invoke(ScalarList x) {
            return Microsoft.FSharp.Core.Operators.Identity<ScalarList>(x);
        }
        internal static readonly ItemExpandScalars Instance = new ItemExpandScalars();
    }

    [Serializable]
    internal sealed class AddNestedItemExpand : OptimizedClosures.FSharpFunc<bool, ScalarList, ScalarList> {
        internal AddNestedItemExpand() {
        }
        /// <summary>
        /// The bool is encoded the same way as in AddItemExpand, 1 for true and 0 for false, with a
        /// null object slot under the same Expand key.
        /// </summary>
        public override ScalarList Invoke(bool param, ScalarList stackList) {
            SmallScalarAttributeDefinition<bool> definition = Fabulous.Eto.StackLayoutItem.Expand;
            int key = definition.Key;
            ulong value = param ? 1UL : 0UL;
            return ScalarList.@add(ref stackList, new ScalarAttribute(key, (object)null, value));
        }
        internal static readonly AddNestedItemExpand Instance = new AddNestedItemExpand();
    }

    /// <summary>
    /// Returns the option as received.
    /// </summary>
    [Serializable]
    internal sealed class NestedControlOption : FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>> {
        internal NestedControlOption() {
        }
        public override FSharpOption<WidgetAttribute> Invoke(FSharpOption<WidgetAttribute> x) {
            return x;
        }
        internal static readonly NestedControlOption Instance = new NestedControlOption();
    }

    [Serializable]
    internal sealed class NestedItemControlAttribute : FSharpFunc<WidgetBuilder<Types.Msg, Fabulous.Eto.ILabel>, WidgetAttribute> {
        internal NestedItemControlAttribute() {
        }
        /// <summary>
        /// The label builder is compiled under StackLayoutItem.Control, the same key as in
        /// ItemControlAttribute.
        /// </summary>
        public override WidgetAttribute Invoke(WidgetBuilder<Types.Msg, Fabulous.Eto.ILabel> param) {
            WidgetAttributeDefinition definition = Fabulous.Eto.StackLayoutItem.Control;
            return new WidgetAttribute(definition.Key, param.Compile());
        }
        internal static readonly NestedItemControlAttribute Instance = new NestedItemControlAttribute();
    }

    /// <summary>
    /// Passes the scalar list through unchanged.
    /// </summary>
    [Serializable]
    internal sealed class ItemAlignmentScalars : FSharpFunc<ScalarList, ScalarList> {
        internal ItemAlignmentScalars() {
        }
        public override ScalarList Invoke(ScalarList x) {
            return Microsoft.FSharp.Core.Operators.Identity<ScalarList>(x);
        }
        internal static readonly ItemAlignmentScalars Instance = new ItemAlignmentScalars();
    }

    [Serializable]
    internal sealed class AddNestedItemHorizontalAlignment : OptimizedClosures.FSharpFunc<HorizontalAlignment?, ScalarList, ScalarList> {
        internal AddNestedItemHorizontalAlignment() {
        }
        /// <summary>
        /// Same key and encoding as AddItemHorizontalAlignment: the nullable alignment is boxed,
        /// with null when it has no value.
        /// </summary>
        public override ScalarList Invoke(HorizontalAlignment? param, ScalarList stackList) {
            SimpleScalarAttributeDefinition<HorizontalAlignment?> definition = Fabulous.Eto.StackLayoutItem.HorizontalAlignment<object>();
            return ScalarList.@add(ref stackList, new ScalarAttribute(definition.Key, (object)param, 0ul));
        }
        internal static readonly AddNestedItemHorizontalAlignment Instance = new AddNestedItemHorizontalAlignment();
    }
}
