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
    /// Every singleton in this class is stateless and reused through its static field. Only the
    /// handler closures hold per-call state, namely the model.
    /// </summary>
    [Serializable]
    internal sealed class qr : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        [DebuggerNonUserCode]
        internal qr() { }

        /// <summary>
        /// This is an identity step used where a pipeline expects a scalar-list transform. It
        /// returns the list unchanged, so an empty list stays empty.
        /// </summary>
        override public StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x) => Operators.Identity(x);
        internal static readonly qr fjg = new qr();
    }

    [Serializable]
    internal sealed class qs : OptimizedClosures.FSharpFunc<VerticalAlign, StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        [DebuggerNonUserCode]
        internal qs() { }

        /// <summary>
        /// The enum is boxed into the value slot and the numeric field stays 0. Only the key and
        /// the boxed value identify the setting.
        /// </summary>
        override public StackList<ScalarAttribute> Invoke(VerticalAlign param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(Fabulous.Eto.Label.VerticalAlign.Key, param, 0UL));
        internal static readonly qs fjh = new qs();
    }

    [Serializable]
    internal sealed class qt : FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>> {
        [DebuggerNonUserCode]
        internal qt() { }

        /// <summary>
        /// This passes an optional widget attribute through unchanged; None stays None and Some is
        /// not copied.
        /// </summary>
        override public FSharpOption<WidgetAttribute> Invoke(FSharpOption<WidgetAttribute> x) => x;
        internal static readonly qt fji = new qt();
    }

    [Serializable]
    internal sealed class qu : FSharpFunc<WidgetBuilder<Msg, IFont>, WidgetAttribute> {
        [DebuggerNonUserCode]
        internal qu() { }

        /// <summary>
        /// The font builder is compiled right away into a widget. Each call compiles again, so the
        /// attribute holds the widget compiled at that moment.
        /// </summary>
        override public WidgetAttribute Invoke(WidgetBuilder<Msg, IFont> param) => new WidgetAttribute(Fabulous.Eto.CommonControl.Font.Key, param.Compile());
        internal static readonly qu fjj = new qu();
    }

    [Serializable]
    internal sealed class qv : FSharpFunc<WidgetBuilder<Msg, ICursor>, WidgetAttribute> {
        [DebuggerNonUserCode]
        internal qv() { }

        /// <summary>
        /// The cursor builder is compiled at each call, like the font. The attribute is keyed so a
        /// later cursor entry can be compared against it.
        /// </summary>
        override public WidgetAttribute Invoke(WidgetBuilder<Msg, ICursor> param) => new WidgetAttribute(Fabulous.Eto.Control.Cursor.Key, param.Compile());
        internal static readonly qv fjk = new qv();
    }

    [Serializable]
    internal sealed class qw : OptimizedClosures.FSharpFunc<Eto.Forms.Control, EventArgs, object> {
        public Model model;

        [DebuggerNonUserCode]
        internal qw(Model model) => this.model = model;

        /// <summary>
        /// Each click-style handler closes over the model captured when the view was built. The
        /// event therefore sees that snapshot, not a later state, until the view is rebuilt with a
        /// new model.
        /// </summary>
        public override object Invoke(Eto.Forms.Control a, EventArgs b) => View.titleLoad(model, a, b);
    }

    [Serializable]
    internal sealed class qx : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        [DebuggerNonUserCode]
        internal qx() { }

        override public StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x) => Operators.Identity(x);
        internal static readonly qx fjl = new qx();
    }

    [Serializable]
    internal sealed class qy : OptimizedClosures.FSharpFunc<HorizontalAlignment?, StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        [DebuggerNonUserCode]
        internal qy() { }

        /// <summary>
        /// The alignment is nullable, and null is stored as the boxed value as it stands. A null
        /// entry is still added to the list, so null marks an explicitly unset alignment, not a
        /// missing attribute.
        /// </summary>
        override public StackList<ScalarAttribute> Invoke(HorizontalAlignment? param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(Fabulous.Eto.StackLayoutItem.HorizontalAlignment<object>().Key, param, 0UL));
        internal static readonly qy fjm = new qy();
    }

    [Serializable]
    internal sealed class qz : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        [DebuggerNonUserCode]
        internal qz() { }

        override public StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x) => Operators.Identity(x);
        internal static readonly qz fjn = new qz();
    }

    [Serializable]
    internal sealed class ra : OptimizedClosures.FSharpFunc<VerticalAlignment?, StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        [DebuggerNonUserCode]
        internal ra() { }

        /// <summary>
        /// Like the horizontal case, a null vertical alignment is still added as an attribute with
        /// a null value. The list gains an entry whatever the input.
        /// </summary>
        override public StackList<ScalarAttribute> Invoke(VerticalAlignment? param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(Fabulous.Eto.StackLayoutItem.VerticalAlignment<object>().Key, param, 0UL));
        internal static readonly ra fjo = new ra();
    }

    [Serializable]
    internal sealed class rb : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        [DebuggerNonUserCode]
        internal rb() { }

        override public StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x) => Operators.Identity(x);
        internal static readonly rb fjp = new rb();
    }

    [Serializable]
    internal sealed class rc : OptimizedClosures.FSharpFunc<bool, StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        [DebuggerNonUserCode]
        internal rc() { }

        /// <summary>
        /// Expand is stored as a packed scalar: true becomes 1 and false 0 in the numeric field,
        /// with no boxed value. A reader of this attribute must decode that field, not the object
        /// slot.
        /// </summary>
        override public StackList<ScalarAttribute> Invoke(bool param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(Fabulous.Eto.StackLayoutItem.Expand.Key, null, param ? 1UL : 0UL));
        internal static readonly rc fjq = new rc();
    }

    [Serializable]
    internal sealed class rd : FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>> {
        [DebuggerNonUserCode]
        internal rd() { }

        override public FSharpOption<WidgetAttribute> Invoke(FSharpOption<WidgetAttribute> x) => x;
        internal static readonly rd fjr = new rd();
    }

    [Serializable]
    internal sealed class re : FSharpFunc<WidgetBuilder<Msg, ILabel>, WidgetAttribute> {
        [DebuggerNonUserCode]
        internal re() { }

        /// <summary>
        /// A label is compiled as the child control of a stack layout item. The item key is used
        /// here, not the label's own keys, so this attribute belongs to the item.
        /// </summary>
        override public WidgetAttribute Invoke(WidgetBuilder<Msg, ILabel> param) => new WidgetAttribute(Fabulous.Eto.StackLayoutItem.Control.Key, param.Compile());
        internal static readonly re fjs = new re();
    }

    [Serializable]
    internal sealed class rf : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        [DebuggerNonUserCode]
        internal rf() { }

        override public StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x) => Operators.Identity(x);
        internal static readonly rf fjt = new rf();
    }

    [Serializable]
    internal sealed class rg : OptimizedClosures.FSharpFunc<string, StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        [DebuggerNonUserCode]
        internal rg() { }

        /// <summary>
        /// The text is stored as given. A null or empty string still produces an attribute entry.
        /// </summary>
        override public StackList<ScalarAttribute> Invoke(string param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(Fabulous.Eto.TextControl.Text.Key, param, 0UL));
        internal static readonly rg fju = new rg();
    }

    [Serializable]
    internal sealed class rh : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        [DebuggerNonUserCode]
        internal rh() { }

        override public StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x) => Operators.Identity(x);
        internal static readonly rh fjv = new rh();
    }

    [Serializable]
    internal sealed class ri : OptimizedClosures.FSharpFunc<WrapMode, StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        [DebuggerNonUserCode]
        internal ri() { }

        /// <summary>
        /// The wrap mode is boxed into the value slot with a zero numeric field, the same layout as
        /// the other enum scalars.
        /// </summary>
        override public StackList<ScalarAttribute> Invoke(WrapMode param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(Fabulous.Eto.Label.Wrap.Key, param, 0UL));
        internal static readonly ri fjw = new ri();
    }

    [Serializable]
    internal sealed class rj : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        [DebuggerNonUserCode]
        internal rj() { }

        override public StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x) => Operators.Identity(x);
        internal static readonly rj fjx = new rj();
    }

    [Serializable]
    internal sealed class rk : OptimizedClosures.FSharpFunc<TextAlignment, StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        [DebuggerNonUserCode]
        internal rk() { }

        /// <summary>
        /// Text alignment and the horizontal align below use separate keys. Setting one does not
        /// replace the other.
        /// </summary>
        override public StackList<ScalarAttribute> Invoke(TextAlignment param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(Fabulous.Eto.Label.TextAlignment.Key, param, 0UL));
        internal static readonly rk fjy = new rk();
    }

    [Serializable]
    internal sealed class rl : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        [DebuggerNonUserCode]
        internal rl() { }

        override public StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x) => Operators.Identity(x);
        internal static readonly rl fjz = new rl();
    }

    [Serializable]
    internal sealed class rm : OptimizedClosures.FSharpFunc<HorizontalAlign, StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        [DebuggerNonUserCode]
        internal rm() { }

        override public StackList<ScalarAttribute> Invoke(HorizontalAlign param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(Fabulous.Eto.Label.HorizontalAlign.Key, param, 0UL));
        internal static readonly rm fka = new rm();
    }

    [Serializable]
    internal sealed class rn : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        [DebuggerNonUserCode]
        internal rn() { }

        override public StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x) => Operators.Identity(x);
        internal static readonly rn fkb = new rn();
    }

    [Serializable]
    internal sealed class ro : OptimizedClosures.FSharpFunc<VerticalAlignment, StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        [DebuggerNonUserCode]
        internal ro() { }

        /// <summary>
        /// Vertical alignment and vertical align use different keys and types. Both can appear on
        /// one label.
        /// </summary>
        override public StackList<ScalarAttribute> Invoke(VerticalAlignment param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(Fabulous.Eto.Label.VerticalAlignment.Key, param, 0UL));
        internal static readonly ro fkc = new ro();
    }

    [Serializable]
    internal sealed class rp : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        [DebuggerNonUserCode]
        internal rp() { }

        override public StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x) => Operators.Identity(x);
        internal static readonly rp fkd = new rp();
    }

    [Serializable]
    internal sealed class rq : OptimizedClosures.FSharpFunc<VerticalAlign, StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        [DebuggerNonUserCode]
        internal rq() { }

        override public StackList<ScalarAttribute> Invoke(VerticalAlign param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(Fabulous.Eto.Label.VerticalAlign.Key, param, 0UL));
        internal static readonly rq fke = new rq();
    }

    [Serializable]
    internal sealed class rr : FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>> {
        [DebuggerNonUserCode]
        internal rr() { }

        override public FSharpOption<WidgetAttribute> Invoke(FSharpOption<WidgetAttribute> x) => x;
        internal static readonly rr fkf = new rr();
    }

    [Serializable]
    internal sealed class rs : FSharpFunc<WidgetBuilder<Msg, IFont>, WidgetAttribute> {
        [DebuggerNonUserCode]
        internal rs() { }

        override public WidgetAttribute Invoke(WidgetBuilder<Msg, IFont> param) => new WidgetAttribute(Fabulous.Eto.CommonControl.Font.Key, param.Compile());
        internal static readonly rs fkg = new rs();
    }

    [Serializable]
    internal sealed class rt : FSharpFunc<WidgetBuilder<Msg, ICursor>, WidgetAttribute> {
        [DebuggerNonUserCode]
        internal rt() { }

        override public WidgetAttribute Invoke(WidgetBuilder<Msg, ICursor> param) => new WidgetAttribute(Fabulous.Eto.Control.Cursor.Key, param.Compile());
        internal static readonly rt fkh = new rt();
    }

    [Serializable]
    internal sealed class ru : OptimizedClosures.FSharpFunc<Eto.Forms.Control, EventArgs, object> {
        public Model model;

        [DebuggerNonUserCode]
        internal ru(Model model) => this.model = model;

        /// <summary>
        /// Same capture rule as the other handler, but it forwards to a different handler method.
        /// The two closures are not interchangeable.
        /// </summary>
        public override object Invoke(Eto.Forms.Control a, EventArgs b) => View.subtitleLoad(model, a, b);
    }

    [Serializable]
    internal sealed class rv : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        [DebuggerNonUserCode]
        internal rv() { }

        override public StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x) => Operators.Identity(x);
        internal static readonly rv fki = new rv();
    }

    [Serializable]
    internal sealed class rw : OptimizedClosures.FSharpFunc<HorizontalAlignment?, StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
        [DebuggerNonUserCode]
        internal rw() { }

        /// <summary>
        /// This duplicates the earlier horizontal-alignment adder, with the same key and the same
        /// null handling.
        /// </summary>
        override public StackList<ScalarAttribute> Invoke(HorizontalAlignment? param, StackList<ScalarAttribute> stackList) => StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(Fabulous.Eto.StackLayoutItem.HorizontalAlignment<object>().Key, param, 0UL));
        internal static readonly rw fkj = new rw();
    }
}
