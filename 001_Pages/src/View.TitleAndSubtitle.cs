/*
 * Supplies the function objects a Fabulous view over Eto.Forms uses to build the title and
 * subtitle labels and the stack layout items that hold them. Each modifier comes as a pair of
 * classes. One is an identity function that hands back a StackList of scalar attributes, or an
 * optional widget attribute, untouched. The other appends one ScalarAttribute under a fixed
 * Fabulous.Eto key, or compiles a child widget builder into a WidgetAttribute. The stateless
 * classes share a static Instance, while the two load handlers capture a Model per object and
 * forward Eto load events to View.titleLoad and View.subtitleLoad.
 */
using System;
using System.Diagnostics;
using Eto.Forms;
using Fabulous;
using Fabulous.Eto;
using Fabulous.StackAllocatedCollections.StackList;
using Microsoft.FSharp.Core;
using static Types;

public static partial class View {
    /// <summary>
    /// Pass-through for the title's VerticalAlign attribute list. Operators.Identity returns its
    /// argument, so the list comes back exactly as it was passed in.
    /// </summary>
    [Serializable]
    internal sealed class TitleVerticalAlignIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        /// <summary>
        /// DebuggerNonUserCode makes the debugger step over this constructor, which has no state to
        /// set up.
        /// </summary>
        [DebuggerNonUserCode]
        internal TitleVerticalAlignIdentity() { }

        override public StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x) => Operators.Identity(x);
        /// <summary>
        /// One shared object serves every call, because the class has no fields that could differ
        /// between uses.
        /// </summary>
        internal static readonly TitleVerticalAlignIdentity Instance = new TitleVerticalAlignIdentity();
    }

    /// <summary>
    /// Appends the title's VerticalAlign under the Label.VerticalAlign key. The value is boxed into
    /// the object slot and the numeric slot is left at 0.
    /// </summary>
    [Serializable]
    internal sealed class TitleVerticalAlign : OptimizedClosures.FSharpFunc<VerticalAlign, StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        [DebuggerNonUserCode]
        internal TitleVerticalAlign() { }

        /// <summary>
        /// Invoke passes add a reference to its own parameter, and only the returned list is handed
        /// back, so callers must use the result. For example, an empty list given value v comes
        /// back holding one attribute: Label.VerticalAlign key, v, 0.
        /// </summary>
        override public StackList<ScalarAttribute> Invoke(VerticalAlign param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(Fabulous.Eto.Label.VerticalAlign.Key, param, 0UL));
        internal static readonly TitleVerticalAlign Instance = new TitleVerticalAlign();
    }

    /// <summary>
    /// Returns the optional widget attribute unchanged, None included, so an absent child widget
    /// stays absent.
    /// </summary>
    [Serializable]
    internal sealed class TitleOptionIdentity : FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>> {
        [DebuggerNonUserCode]
        internal TitleOptionIdentity() { }

        override public FSharpOption<WidgetAttribute> Invoke(FSharpOption<WidgetAttribute> x) => x;
        internal static readonly TitleOptionIdentity Instance = new TitleOptionIdentity();
    }

    /// <summary>
    /// Turns a font widget builder into a WidgetAttribute under the CommonControl.Font key. Compile
    /// runs on every Invoke, and nothing is cached here.
    /// </summary>
    [Serializable]
    internal sealed class TitleFont : FSharpFunc<WidgetBuilder<Msg, IFont>, WidgetAttribute> {
        [DebuggerNonUserCode]
        internal TitleFont() { }

        override public WidgetAttribute Invoke(WidgetBuilder<Msg, IFont> param) => new WidgetAttribute(Fabulous.Eto.CommonControl.Font.Key, param.Compile());
        internal static readonly TitleFont Instance = new TitleFont();
    }

    /// <summary>
    /// Same shape as TitleFont, but keyed by Control.Cursor rather than by the CommonControl key
    /// group that Font uses.
    /// </summary>
    [Serializable]
    internal sealed class TitleCursor : FSharpFunc<WidgetBuilder<Msg, ICursor>, WidgetAttribute> {
        [DebuggerNonUserCode]
        internal TitleCursor() { }

        override public WidgetAttribute Invoke(WidgetBuilder<Msg, ICursor> param) => new WidgetAttribute(Fabulous.Eto.Control.Cursor.Key, param.Compile());
        internal static readonly TitleCursor Instance = new TitleCursor();
    }

    /// <summary>
    /// Handler for the title label's load event. Unlike the stateless workers it has no shared
    /// Instance: each one is built around a Model. The two-argument closure base lets the control
    /// and the event arguments arrive in a single call.
    /// </summary>
    [Serializable]
    internal sealed class TitleLoadHandler : OptimizedClosures.FSharpFunc<Eto.Forms.Control, EventArgs, object> {
        /// <summary>
        /// Model captured when the handler is built. The field is public and writable, so replacing
        /// it changes the model that later load events pass on.
        /// </summary>
        public Model model;

        [DebuggerNonUserCode]
        internal TitleLoadHandler(Model model) => this.model = model;

        /// <summary>
        /// Hands the captured model, the loaded control and the event arguments to View.titleLoad,
        /// and returns whatever that call returns, unchanged.
        /// </summary>
        public override object Invoke(Eto.Forms.Control a, EventArgs b) => View.titleLoad(model, a, b);
    }

    /// <summary>
    /// Pass-through for the title stack layout item's horizontal alignment list, returned exactly
    /// as given.
    /// </summary>
    [Serializable]
    internal sealed class TitleItemHorizontalAlignmentIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        [DebuggerNonUserCode]
        internal TitleItemHorizontalAlignmentIdentity() { }

        override public StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x) => Operators.Identity(x);
        internal static readonly TitleItemHorizontalAlignmentIdentity Instance = new TitleItemHorizontalAlignmentIdentity();
    }

    /// <summary>
    /// Sets the horizontal alignment of the stack layout item holding the title. The parameter is
    /// nullable.
    /// </summary>
    [Serializable]
    internal sealed class TitleItemHorizontalAlignment : OptimizedClosures.FSharpFunc<HorizontalAlignment?, StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        [DebuggerNonUserCode]
        internal TitleItemHorizontalAlignment() { }

        /// <summary>
        /// A null HorizontalAlignment? boxes to a null reference, so the attribute is still
        /// appended, with no object value. The key is fetched through a generic call on every
        /// Invoke rather than kept in a field.
        /// </summary>
        override public StackList<ScalarAttribute> Invoke(HorizontalAlignment? param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(Fabulous.Eto.StackLayoutItem.HorizontalAlignment<object>().Key, param, 0UL));
        internal static readonly TitleItemHorizontalAlignment Instance = new TitleItemHorizontalAlignment();
    }

    /// <summary>
    /// Pass-through for the title item's vertical alignment list.
    /// </summary>
    [Serializable]
    internal sealed class TitleItemVerticalAlignmentIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        [DebuggerNonUserCode]
        internal TitleItemVerticalAlignmentIdentity() { }

        override public StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x) => Operators.Identity(x);
        internal static readonly TitleItemVerticalAlignmentIdentity Instance = new TitleItemVerticalAlignmentIdentity();
    }

    /// <summary>
    /// Vertical counterpart of TitleItemHorizontalAlignment. It also takes a nullable value, so
    /// null is appended as a null object value rather than skipped.
    /// </summary>
    [Serializable]
    internal sealed class TitleItemVerticalAlignment : OptimizedClosures.FSharpFunc<VerticalAlignment?, StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        [DebuggerNonUserCode]
        internal TitleItemVerticalAlignment() { }

        override public StackList<ScalarAttribute> Invoke(VerticalAlignment? param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(Fabulous.Eto.StackLayoutItem.VerticalAlignment<object>().Key, param, 0UL));
        internal static readonly TitleItemVerticalAlignment Instance = new TitleItemVerticalAlignment();
    }

    /// <summary>
    /// Pass-through for the title item's Expand list.
    /// </summary>
    [Serializable]
    internal sealed class TitleItemExpandIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        [DebuggerNonUserCode]
        internal TitleItemExpandIdentity() { }

        override public StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x) => Operators.Identity(x);
        internal static readonly TitleItemExpandIdentity Instance = new TitleItemExpandIdentity();
    }

    /// <summary>
    /// Unlike the other scalar workers, this one stores its bool in the numeric slot and leaves the
    /// object slot null. True becomes 1 and false becomes 0, so Expand(true) appends the Expand
    /// key, null, 1, and no boxing takes place.
    /// </summary>
    [Serializable]
    internal sealed class TitleItemExpand : OptimizedClosures.FSharpFunc<bool, StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        [DebuggerNonUserCode]
        internal TitleItemExpand() { }

        override public StackList<ScalarAttribute> Invoke(bool param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(Fabulous.Eto.StackLayoutItem.Expand.Key, null, param ? 1UL : 0UL));
        internal static readonly TitleItemExpand Instance = new TitleItemExpand();
    }

    /// <summary>
    /// Returns the optional item-control attribute as passed, so a missing control stays None.
    /// </summary>
    [Serializable]
    internal sealed class TitleItemControlIdentity : FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>> {
        [DebuggerNonUserCode]
        internal TitleItemControlIdentity() { }

        override public FSharpOption<WidgetAttribute> Invoke(FSharpOption<WidgetAttribute> x) => x;
        internal static readonly TitleItemControlIdentity Instance = new TitleItemControlIdentity();
    }

    /// <summary>
    /// Compiles the title label builder into the attribute that fills the stack layout item's
    /// Control slot, which is how the label is placed inside the item.
    /// </summary>
    [Serializable]
    internal sealed class TitleItemControl : FSharpFunc<WidgetBuilder<Msg, ILabel>, WidgetAttribute> {
        [DebuggerNonUserCode]
        internal TitleItemControl() { }

        override public WidgetAttribute Invoke(WidgetBuilder<Msg, ILabel> param) => new WidgetAttribute(Fabulous.Eto.StackLayoutItem.Control.Key, param.Compile());
        internal static readonly TitleItemControl Instance = new TitleItemControl();
    }

    /// <summary>
    /// Subtitle counterparts start here. They write to the same keys as the title classes, but they
    /// are separate classes with their own shared instances.
    /// </summary>
    [Serializable]
    internal sealed class SubtitleTextIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        [DebuggerNonUserCode]
        internal SubtitleTextIdentity() { }

        override public StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x) => Operators.Identity(x);
        internal static readonly SubtitleTextIdentity Instance = new SubtitleTextIdentity();
    }

    /// <summary>
    /// Stores the subtitle's text under the TextControl.Text key. The string goes into the object
    /// slot exactly as given, null or empty alike.
    /// </summary>
    [Serializable]
    internal sealed class SubtitleText : OptimizedClosures.FSharpFunc<string, StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        [DebuggerNonUserCode]
        internal SubtitleText() { }

        override public StackList<ScalarAttribute> Invoke(string param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(Fabulous.Eto.TextControl.Text.Key, param, 0UL));
        internal static readonly SubtitleText Instance = new SubtitleText();
    }

    /// <summary>
    /// Pass-through for the subtitle's Wrap attribute list.
    /// </summary>
    [Serializable]
    internal sealed class SubtitleWrapIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        [DebuggerNonUserCode]
        internal SubtitleWrapIdentity() { }

        override public StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x) => Operators.Identity(x);
        internal static readonly SubtitleWrapIdentity Instance = new SubtitleWrapIdentity();
    }

    /// <summary>
    /// Appends the subtitle's WrapMode under the Label.Wrap key, boxed into the object slot, with
    /// the numeric slot at 0.
    /// </summary>
    [Serializable]
    internal sealed class SubtitleWrap : OptimizedClosures.FSharpFunc<WrapMode, StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        [DebuggerNonUserCode]
        internal SubtitleWrap() { }

        override public StackList<ScalarAttribute> Invoke(WrapMode param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(Fabulous.Eto.Label.Wrap.Key, param, 0UL));
        internal static readonly SubtitleWrap Instance = new SubtitleWrap();
    }

    /// <summary>
    /// Pass-through for the subtitle's text alignment list.
    /// </summary>
    [Serializable]
    internal sealed class SubtitleTextAlignmentIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        [DebuggerNonUserCode]
        internal SubtitleTextAlignmentIdentity() { }

        override public StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x) => Operators.Identity(x);
        internal static readonly SubtitleTextAlignmentIdentity Instance = new SubtitleTextAlignmentIdentity();
    }

    /// <summary>
    /// Appends a TextAlignment under the Label.TextAlignment key. This key is separate from the
    /// HorizontalAlign key that SubtitleHorizontalAlign writes below.
    /// </summary>
    [Serializable]
    internal sealed class SubtitleTextAlignment : OptimizedClosures.FSharpFunc<TextAlignment, StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        [DebuggerNonUserCode]
        internal SubtitleTextAlignment() { }

        override public StackList<ScalarAttribute> Invoke(TextAlignment param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(Fabulous.Eto.Label.TextAlignment.Key, param, 0UL));
        internal static readonly SubtitleTextAlignment Instance = new SubtitleTextAlignment();
    }

    /// <summary>
    /// Pass-through for the subtitle's HorizontalAlign list.
    /// </summary>
    [Serializable]
    internal sealed class SubtitleHorizontalAlignIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        [DebuggerNonUserCode]
        internal SubtitleHorizontalAlignIdentity() { }

        override public StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x) => Operators.Identity(x);
        internal static readonly SubtitleHorizontalAlignIdentity Instance = new SubtitleHorizontalAlignIdentity();
    }

    /// <summary>
    /// Appends a HorizontalAlign under the Label.HorizontalAlign key, boxed, with the numeric slot
    /// at 0.
    /// </summary>
    [Serializable]
    internal sealed class SubtitleHorizontalAlign : OptimizedClosures.FSharpFunc<HorizontalAlign, StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        [DebuggerNonUserCode]
        internal SubtitleHorizontalAlign() { }

        override public StackList<ScalarAttribute> Invoke(HorizontalAlign param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(Fabulous.Eto.Label.HorizontalAlign.Key, param, 0UL));
        internal static readonly SubtitleHorizontalAlign Instance = new SubtitleHorizontalAlign();
    }

    /// <summary>
    /// Pass-through for the subtitle's VerticalAlignment list.
    /// </summary>
    [Serializable]
    internal sealed class SubtitleVerticalAlignmentIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        [DebuggerNonUserCode]
        internal SubtitleVerticalAlignmentIdentity() { }

        override public StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x) => Operators.Identity(x);
        internal static readonly SubtitleVerticalAlignmentIdentity Instance = new SubtitleVerticalAlignmentIdentity();
    }

    /// <summary>
    /// Writes a VerticalAlignment under Label.VerticalAlignment. That key differs from the
    /// Label.VerticalAlign key used by SubtitleVerticalAlign and TitleVerticalAlign, so each value
    /// lands in its own attribute.
    /// </summary>
    [Serializable]
    internal sealed class SubtitleVerticalAlignment : OptimizedClosures.FSharpFunc<VerticalAlignment, StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        [DebuggerNonUserCode]
        internal SubtitleVerticalAlignment() { }

        override public StackList<ScalarAttribute> Invoke(VerticalAlignment param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(Fabulous.Eto.Label.VerticalAlignment.Key, param, 0UL));
        internal static readonly SubtitleVerticalAlignment Instance = new SubtitleVerticalAlignment();
    }

    /// <summary>
    /// Pass-through for the subtitle's VerticalAlign list.
    /// </summary>
    [Serializable]
    internal sealed class SubtitleVerticalAlignIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        [DebuggerNonUserCode]
        internal SubtitleVerticalAlignIdentity() { }

        override public StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x) => Operators.Identity(x);
        internal static readonly SubtitleVerticalAlignIdentity Instance = new SubtitleVerticalAlignIdentity();
    }

    /// <summary>
    /// Same behaviour as TitleVerticalAlign, applied to the subtitle label: the value is boxed
    /// under Label.VerticalAlign with the numeric slot at 0.
    /// </summary>
    [Serializable]
    internal sealed class SubtitleVerticalAlign : OptimizedClosures.FSharpFunc<VerticalAlign, StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        [DebuggerNonUserCode]
        internal SubtitleVerticalAlign() { }

        override public StackList<ScalarAttribute> Invoke(VerticalAlign param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(Fabulous.Eto.Label.VerticalAlign.Key, param, 0UL));
        internal static readonly SubtitleVerticalAlign Instance = new SubtitleVerticalAlign();
    }

    /// <summary>
    /// Returns the subtitle's optional widget attribute unchanged, None included.
    /// </summary>
    [Serializable]
    internal sealed class SubtitleOptionIdentity : FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>> {
        [DebuggerNonUserCode]
        internal SubtitleOptionIdentity() { }

        override public FSharpOption<WidgetAttribute> Invoke(FSharpOption<WidgetAttribute> x) => x;
        internal static readonly SubtitleOptionIdentity Instance = new SubtitleOptionIdentity();
    }

    /// <summary>
    /// Compiles a font builder under the CommonControl.Font key, exactly as TitleFont does, with no
    /// result kept between calls.
    /// </summary>
    [Serializable]
    internal sealed class SubtitleFont : FSharpFunc<WidgetBuilder<Msg, IFont>, WidgetAttribute> {
        [DebuggerNonUserCode]
        internal SubtitleFont() { }

        override public WidgetAttribute Invoke(WidgetBuilder<Msg, IFont> param) => new WidgetAttribute(Fabulous.Eto.CommonControl.Font.Key, param.Compile());
        internal static readonly SubtitleFont Instance = new SubtitleFont();
    }

    /// <summary>
    /// Compiles a cursor builder under the Control.Cursor key, matching TitleCursor.
    /// </summary>
    [Serializable]
    internal sealed class SubtitleCursor : FSharpFunc<WidgetBuilder<Msg, ICursor>, WidgetAttribute> {
        [DebuggerNonUserCode]
        internal SubtitleCursor() { }

        override public WidgetAttribute Invoke(WidgetBuilder<Msg, ICursor> param) => new WidgetAttribute(Fabulous.Eto.Control.Cursor.Key, param.Compile());
        internal static readonly SubtitleCursor Instance = new SubtitleCursor();
    }

    /// <summary>
    /// Load-event handler for the subtitle. Like TitleLoadHandler, it is created per Model instead
    /// of being shared.
    /// </summary>
    [Serializable]
    internal sealed class SubtitleLoadHandler : OptimizedClosures.FSharpFunc<Eto.Forms.Control, EventArgs, object> {
        /// <summary>
        /// Captured model passed to every subtitle load event this handler receives. It can be
        /// reassigned, because the field is public.
        /// </summary>
        public Model model;

        [DebuggerNonUserCode]
        internal SubtitleLoadHandler(Model model) => this.model = model;

        /// <summary>
        /// Forwards the model, control and event arguments to View.subtitleLoad, and returns its
        /// result as is.
        /// </summary>
        public override object Invoke(Eto.Forms.Control a, EventArgs b) => View.subtitleLoad(model, a, b);
    }

    /// <summary>
    /// Pass-through for the subtitle item's horizontal alignment list.
    /// </summary>
    [Serializable]
    internal sealed class SubtitleItemHorizontalAlignmentIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        [DebuggerNonUserCode]
        internal SubtitleItemHorizontalAlignmentIdentity() { }

        override public StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x) => Operators.Identity(x);
        internal static readonly SubtitleItemHorizontalAlignmentIdentity Instance = new SubtitleItemHorizontalAlignmentIdentity();
    }

    /// <summary>
    /// Sets the horizontal alignment of the stack layout item holding the subtitle. As with the
    /// title version, a null value is appended as a null object value rather than dropped.
    /// </summary>
    [Serializable]
    internal sealed class SubtitleItemHorizontalAlignment : OptimizedClosures.FSharpFunc<HorizontalAlignment?, StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        [DebuggerNonUserCode]
        internal SubtitleItemHorizontalAlignment() { }

        override public StackList<ScalarAttribute> Invoke(HorizontalAlignment? param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(Fabulous.Eto.StackLayoutItem.HorizontalAlignment<object>().Key, param, 0UL));
        /// <summary>
        /// Shared instance for the subtitle item alignment, safe to reuse because the class holds
        /// no state.
        /// </summary>
        internal static readonly SubtitleItemHorizontalAlignment Instance = new SubtitleItemHorizontalAlignment();
    }
}
