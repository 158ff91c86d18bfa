using System;
using Eto.Drawing;
using Eto.Forms;
using Fabulous;
using Microsoft.FSharp.Core;
using static Fabulous.WidgetAttributeDefinitions;
using Attrs = Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>;

namespace Pages.Preview
{
    public static partial class View
    {
        /// <summary>The fallback of an unset option: the scalars pass through unchanged.</summary>
        internal abstract class AttrsIdentity : FSharpFunc<Attrs, Attrs>
        {
            public override Attrs Invoke(Attrs attrs) => attrs;
        }

        /// <summary>Choose's picker: the option is kept as it is.</summary>
        internal abstract class OptionIdentity : FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>>
        {
            public override FSharpOption<WidgetAttribute> Invoke(FSharpOption<WidgetAttribute> option) => option;
        }

        /// <summary>The setter of a set option: one scalar made from the value is added.</summary>
        internal abstract class AddScalar<T> : OptimizedClosures.FSharpFunc<T, Attrs, Attrs>
        {
            private readonly Func<T, ScalarAttribute> attribute;
            protected AddScalar(Func<T, ScalarAttribute> attribute) => this.attribute = attribute;
            public override Attrs Invoke(T value, Attrs attrs) => Attrs.add(ref attrs, attribute(value));
        }

        /// <summary>A child builder compiled into the widget attribute of the given definition.</summary>
        internal abstract class ChildAttribute<TMsg, TMarker> : FSharpFunc<WidgetBuilder<TMsg, TMarker>, WidgetAttribute>
        {
            private readonly WidgetAttributeDefinition definition;
            protected ChildAttribute(WidgetAttributeDefinition definition) => this.definition = definition;
            public override WidgetAttribute Invoke(WidgetBuilder<TMsg, TMarker> child) => definition.WithValue(child.Compile());
        }

        // imagePreview: the image view's image and cursor, the dynamic control's scales and child.
        internal sealed class cbp : AttrsIdentity { internal static readonly cbp hgk = new cbp(); }
        internal sealed class cbq : AddScalar<Image> { private cbq() : base(Fabulous.Eto.ImageView.Image.WithValue) { } internal static readonly cbq hgl = new cbq(); }
        internal sealed class cbr : OptionIdentity { internal static readonly cbr hgm = new cbr(); }
        internal sealed class cbs<TMsg> : ChildAttribute<TMsg, Fabulous.Eto.ICursor> { private cbs() : base(Fabulous.Eto.Control.Cursor) { } internal static readonly cbs<TMsg> hgn = new cbs<TMsg>(); }
        internal sealed class cbt : AttrsIdentity { internal static readonly cbt hgo = new cbt(); }
        internal sealed class cbu : AddScalar<bool?> { private cbu() : base(Fabulous.Eto.DynamicItem.XScale<object>().WithValue) { } internal static readonly cbu hgp = new cbu(); }
        internal sealed class cbv : AttrsIdentity { internal static readonly cbv hgq = new cbv(); }
        internal sealed class cbw : AddScalar<bool?> { private cbw() : base(Fabulous.Eto.DynamicItem.YScale<object>().WithValue) { } internal static readonly cbw hgr = new cbw(); }
        internal sealed class cbx : OptionIdentity { internal static readonly cbx hgs = new cbx(); }
        internal sealed class cby<TMsg> : ChildAttribute<TMsg, Fabulous.Eto.IImageView> { private cby() : base(Fabulous.Eto.DynamicControl.Control) { } internal static readonly cby<TMsg> hgt = new cby<TMsg>(); }

        // openButton: the Open button's scalars, font and cursor, then its stack layout item.
        internal sealed class cgp : AttrsIdentity { internal static readonly cgp hlc = new cgp(); }
        internal sealed class cgq : AddScalar<string> { private cgq() : base(Fabulous.Eto.Button.Text.WithValue) { } internal static readonly cgq hld = new cgq(); }
        internal sealed class cgr : AttrsIdentity { internal static readonly cgr hle = new cgr(); }
        internal sealed class cgs : AddScalar<Image> { private cgs() : base(Fabulous.Eto.Button.Image.WithValue) { } internal static readonly cgs hlf = new cgs(); }
        internal sealed class cgt : AttrsIdentity { internal static readonly cgt hlg = new cgt(); }
        internal sealed class cgu : AddScalar<ButtonImagePosition> { private cgu() : base(Fabulous.Eto.Button.ImagePosition.WithValue) { } internal static readonly cgu hlh = new cgu(); }
        internal sealed class cgv : AttrsIdentity { internal static readonly cgv hli = new cgv(); }
        internal sealed class cgw : AddScalar<Size> { private cgw() : base(Fabulous.Eto.Button.MinimumSize.WithValue) { } internal static readonly cgw hlj = new cgw(); }
        internal sealed class cgx : AttrsIdentity { internal static readonly cgx hlk = new cgx(); }
        internal sealed class cgy : AddScalar<Size> { private cgy() : base(Fabulous.Eto.Button.Size.WithValue) { } internal static readonly cgy hll = new cgy(); }
        internal sealed class cgz : AttrsIdentity { internal static readonly cgz hlm = new cgz(); }
        internal sealed class cha : AddScalar<int> { private cha() : base(Fabulous.Eto.Button.Width.WithValue) { } internal static readonly cha hln = new cha(); }
        internal sealed class chb : AttrsIdentity { internal static readonly chb hlo = new chb(); }
        internal sealed class chc : AddScalar<int> { private chc() : base(Fabulous.Eto.Button.Height.WithValue) { } internal static readonly chc hlp = new chc(); }
        internal sealed class chd : AttrsIdentity { internal static readonly chd hlq = new chd(); }

        internal sealed class chf<msg> : AddScalar<FSharpFunc<Button, FSharpFunc<EventArgs, msg>>>
        {
            private chf() : base(handler => Fabulous.Eto.Button.Click.WithValue(
                FuncConvert.FromFunc<Button, EventArgs, object>((sender, args) => handler.Invoke(sender).Invoke(args)))) { }
            internal static readonly chf<msg> hlr = new chf<msg>();
        }

        internal sealed class chg : OptionIdentity { internal static readonly chg hls = new chg(); }
        internal sealed class chh<msg> : ChildAttribute<msg, Fabulous.Eto.IFont> { private chh() : base(Fabulous.Eto.CommonControl.Font) { } internal static readonly chh<msg> hlt = new chh<msg>(); }
        internal sealed class chi<msg> : ChildAttribute<msg, Fabulous.Eto.ICursor> { private chi() : base(Fabulous.Eto.Control.Cursor) { } internal static readonly chi<msg> hlu = new chi<msg>(); }
        internal sealed class chj : AttrsIdentity { internal static readonly chj hlv = new chj(); }
        internal sealed class chk : AddScalar<HorizontalAlignment?> { private chk() : base(Fabulous.Eto.StackLayoutItem.HorizontalAlignment<object>().WithValue) { } internal static readonly chk hlw = new chk(); }
        internal sealed class chl : AttrsIdentity { internal static readonly chl hlx = new chl(); }
        internal sealed class chm : AddScalar<VerticalAlignment?> { private chm() : base(Fabulous.Eto.StackLayoutItem.VerticalAlignment<object>().WithValue) { } internal static readonly chm hly = new chm(); }
        internal sealed class chn : AttrsIdentity { internal static readonly chn hlz = new chn(); }
        internal sealed class cho : AddScalar<bool> { private cho() : base(Fabulous.Eto.StackLayoutItem.Expand.WithValue) { } internal static readonly cho hma = new cho(); }
        internal sealed class chp : OptionIdentity { internal static readonly chp hmb = new chp(); }
        internal sealed class chq<msg> : ChildAttribute<msg, Fabulous.Eto.IButton> { private chq() : base(Fabulous.Eto.StackLayoutItem.Control) { } internal static readonly chq<msg> hmc = new chq<msg>(); }

        /// <summary>The Open button's click: the page's Open message, lifted by msgMap.</summary>
        internal sealed class OpenClick<msg> : OptimizedClosures.FSharpFunc<Button, EventArgs, msg>
        {
            private readonly FSharpFunc<Types.Msg, msg> msgMap;
            internal OpenClick(FSharpFunc<Types.Msg, msg> msgMap) => this.msgMap = msgMap;
            public override msg Invoke(Button sender, EventArgs args) => msgMap.Invoke(Types.Msg.Open);
        }

        /// <summary>The Open menu item's click: the page's Open message, lifted by msgMap.</summary>
        internal sealed class OpenClicked<a> : OptimizedClosures.FSharpFunc<global::Eto.Forms.MenuItem, EventArgs, object>
        {
            private readonly FSharpFunc<Types.Msg, a> msgMap;
            internal OpenClicked(FSharpFunc<Types.Msg, a> msgMap) => this.msgMap = msgMap;
            public override object Invoke(global::Eto.Forms.MenuItem sender, EventArgs args) => msgMap.Invoke(Types.Msg.Open);
        }
    }
}
