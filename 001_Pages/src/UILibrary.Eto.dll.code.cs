/*
 * Holds small function objects that turn typed property values into Fabulous attributes for Eto
 * widgets. Most come in pairs: an identity function over a StackList of scalar attributes, then a
 * two-argument function that appends one ScalarAttribute keyed by a Label, TextControl or
 * StackLayoutItem definition. Other classes compile a WidgetBuilder into a WidgetAttribute under a
 * Font, Cursor or StackLayoutItem.Control key, or pass an optional WidgetAttribute through
 * untouched. Every class except ye is reached through one static readonly instance and keeps no
 * fields, so that instance can be shared across calls. ye alone captures state, a model, which it
 * hands to eyb with each event's sender and arguments.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Quotations;
using Microsoft.FSharp.Reflection;
using Fabulous;
using Fabulous.Eto;
using Eto;
using Eto.Forms;
using System.Runtime;
using System.Runtime.CompilerServices;
using Fabulous.StackAllocatedCollections.StackList;
using static Fabulous.ScalarAttributeDefinitions;
using static Fabulous.WidgetAttributeDefinitions;

public static partial class View
{
    /// <summary>
    /// Identity step over a scalar list: it adds no attribute, so it returns exactly the list it
    /// was given and leaves any key unset.
    /// </summary>
    [Serializable]
    internal sealed class xr : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        internal static readonly xr fqa = new xr();

        [DebuggerNonUserCode]
        internal xr()
        {
        }

        /// <summary>
        /// Calling it any number of times has no effect on the list, so it can run before or after
        /// the appending functions without changing their results.
        /// </summary>
        public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
        {
            return Operators.Identity(x);
        }
    }

    /// <summary>
    /// Appends a wrap setting to a label's scalar attributes, using the key of the Label.Wrap
    /// definition.
    /// </summary>
    [Serializable]
    internal sealed class xs : OptimizedClosures.FSharpFunc<Eto.Forms.WrapMode, StackList<ScalarAttribute>,
        StackList<ScalarAttribute>>
    {
        internal static readonly xs fqb = new xs();

        [DebuggerNonUserCode]
        internal xs()
        {
        }

        /// <summary>
        /// The value is stored boxed in the object slot and the numeric slot is 0, which is the
        /// shape every simple (non-small) scalar attribute in this class takes here.
        /// </summary>
        public override StackList<ScalarAttribute> Invoke(Eto.Forms.WrapMode param, StackList<ScalarAttribute> stackList)
        {
            // The key is read from the definition on each call rather than cached in a field, so
            // the key always matches whatever Label.Wrap currently holds.
            SimpleScalarAttributeDefinition<Eto.Forms.WrapMode> simpleScalarAttributeDefinition = Fabulous.Eto.Label.Wrap;
            int key = simpleScalarAttributeDefinition.Key;
            // add takes the list by reference and returns the extended list, so callers must
            // continue with the returned value rather than the list they passed in.
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(key, param, 0UL));
        }
    }

    /// <summary>
    /// Same identity step as xr; it belongs to the text-alignment pair that follows.
    /// </summary>
    [Serializable]
    internal sealed class xt : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        internal static readonly xt fqc = new xt();

        [DebuggerNonUserCode]
        internal xt()
        {
        }

        public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
        {
            return Operators.Identity(x);
        }
    }

    /// <summary>
    /// Appends a TextAlignment under the Label.TextAlignment key, built the same way as the wrap
    /// attribute in xs.
    /// </summary>
    [Serializable]
    internal sealed class xu
        : OptimizedClosures.FSharpFunc<TextAlignment, StackList<ScalarAttribute>,
            StackList<ScalarAttribute>>
    {
        internal static readonly xu fqd = new xu();

        [DebuggerNonUserCode]
        internal xu()
        {
        }

        /// <summary>
        /// For example, a TextAlignment value goes into the object slot as a boxed enum, with 0UL
        /// in the numeric slot; the key alone tells later code which property it sets.
        /// </summary>
        public override StackList<ScalarAttribute> Invoke(TextAlignment param, StackList<ScalarAttribute> stackList)
        {
            SimpleScalarAttributeDefinition<TextAlignment> simpleScalarAttributeDefinition = Fabulous.Eto.Label.TextAlignment;
            int key = simpleScalarAttributeDefinition.Key;
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(key, param, 0UL));
        }
    }

    /// <summary>
    /// Identity step paired with the horizontal-align appender xw.
    /// </summary>
    [Serializable]
    internal sealed class xv : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        internal static readonly xv fqe = new xv();

        [DebuggerNonUserCode]
        internal xv()
        {
        }

        public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
        {
            return Operators.Identity(x);
        }
    }

    /// <summary>
    /// Appends a HorizontalAlign value under the Label.HorizontalAlign key.
    /// </summary>
    [Serializable]
    internal sealed class xw : OptimizedClosures.FSharpFunc<HorizontalAlign, StackList<ScalarAttribute>,
        StackList<ScalarAttribute>>
    {
        internal static readonly xw fqf = new xw();

        [DebuggerNonUserCode]
        internal xw()
        {
        }

        public override StackList<ScalarAttribute> Invoke(HorizontalAlign param, StackList<ScalarAttribute> stackList)
        {
            SimpleScalarAttributeDefinition<HorizontalAlign> simpleScalarAttributeDefinition = Fabulous.Eto.Label.HorizontalAlign;
            int key = simpleScalarAttributeDefinition.Key;
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(key, param, 0UL));
        }
    }

    /// <summary>
    /// Identity step paired with the vertical-alignment appender xy.
    /// </summary>
    [Serializable]
    internal sealed class xx : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        internal static readonly xx fqg = new xx();

        [DebuggerNonUserCode]
        internal xx()
        {
        }

        public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
        {
            return Operators.Identity(x);
        }
    }

    /// <summary>
    /// Appends a VerticalAlignment value under the Label.VerticalAlignment key; xy and ya read two
    /// different Label definitions, so the two enum types land under separate keys.
    /// </summary>
    [Serializable]
    internal sealed class xy : OptimizedClosures.FSharpFunc<VerticalAlignment, StackList<ScalarAttribute>,
        StackList<ScalarAttribute>>
    {
        internal static readonly xy fqh = new xy();

        [DebuggerNonUserCode]
        internal xy()
        {
        }

        public override StackList<ScalarAttribute> Invoke(VerticalAlignment param, StackList<ScalarAttribute> stackList)
        {
            SimpleScalarAttributeDefinition<VerticalAlignment> simpleScalarAttributeDefinition = Fabulous.Eto.Label.VerticalAlignment;
            int key = simpleScalarAttributeDefinition.Key;
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(key, param, 0UL));
        }
    }

    /// <summary>
    /// Identity step paired with the vertical-align appender ya.
    /// </summary>
    [Serializable]
    internal sealed class xz : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        internal static readonly xz fqi = new xz();

        [DebuggerNonUserCode]
        internal xz()
        {
        }

        public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
        {
            return Operators.Identity(x);
        }
    }

    /// <summary>
    /// Appends a VerticalAlign value under the Label.VerticalAlign key.
    /// </summary>
    [Serializable]
    internal sealed class ya : OptimizedClosures.FSharpFunc<VerticalAlign, StackList<ScalarAttribute>,
        StackList<ScalarAttribute>>
    {
        internal static readonly ya fqj = new ya();

        [DebuggerNonUserCode]
        internal ya()
        {
        }

        public override StackList<ScalarAttribute> Invoke(VerticalAlign param, StackList<ScalarAttribute> stackList)
        {
            SimpleScalarAttributeDefinition<VerticalAlign> simpleScalarAttributeDefinition = Fabulous.Eto.Label.VerticalAlign;
            int key = simpleScalarAttributeDefinition.Key;
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(key, param, 0UL));
        }
    }

    /// <summary>
    /// Passes an optional widget attribute through as is: None stays None and Some keeps the same
    /// attribute instance.
    /// </summary>
    [Serializable]
    internal sealed class yb : FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>>
    {
        internal static readonly yb fqk = new yb();

        [DebuggerNonUserCode]
        internal yb()
        {
        }

        public override FSharpOption<WidgetAttribute> Invoke(FSharpOption<WidgetAttribute> x)
        {
            return x;
        }
    }

    /// <summary>
    /// Compiles a font builder into a widget and stores it under the CommonControl.Font key.
    /// </summary>
    [Serializable]
    internal sealed class yc : FSharpFunc<WidgetBuilder<Types.Msg, IFont>, WidgetAttribute>
    {
        internal static readonly yc fql = new yc();

        [DebuggerNonUserCode]
        internal yc()
        {
        }

        /// <summary>
        /// Compile runs as soon as this function is invoked, so the font widget is built eagerly
        /// and the attribute holds the compiled result, not the builder.
        /// </summary>
        public override WidgetAttribute Invoke(WidgetBuilder<Types.Msg, IFont> param)
        {
            WidgetAttributeDefinition widgetAttributeDefinition = Fabulous.Eto.CommonControl.Font;
            int key = widgetAttributeDefinition.Key;
            return new WidgetAttribute(key, param.Compile());
        }
    }

    /// <summary>
    /// Compiles a cursor builder and stores it under the Control.Cursor key, in the same way yc
    /// does for fonts.
    /// </summary>
    [Serializable]
    internal sealed class yd : FSharpFunc<WidgetBuilder<Types.Msg, ICursor>, WidgetAttribute>
    {
        internal static readonly yd fqm = new yd();

        [DebuggerNonUserCode]
        internal yd()
        {
        }

        public override WidgetAttribute Invoke(WidgetBuilder<Types.Msg, ICursor> param)
        {
            WidgetAttributeDefinition widgetAttributeDefinition = Fabulous.Eto.Control.Cursor;
            int key = widgetAttributeDefinition.Key;
            return new WidgetAttribute(key, param.Compile());
        }
    }

    /// <summary>
    /// Event handler closure: unlike the other classes it has no shared instance, because each one
    /// captures the model it was created with.
    /// </summary>
    [Serializable]
    internal sealed class ye : OptimizedClosures.FSharpFunc<Eto.Forms.Control, EventArgs,
        object>
    {
        /// <summary>
        /// Set once in the constructor; every event handled by this instance sees this model, not
        /// any model that replaced it later.
        /// </summary>
        public Types.Model model;

        [DebuggerNonUserCode]
        internal ye(Types.Model model)
        {
            this.model = model;
        }

        /// <summary>
        /// Forwards the captured model with the sender control and event arguments to eyb and
        /// returns eyb's result unchanged as an object.
        /// </summary>
        public override object Invoke(Eto.Forms.Control sender, EventArgs args)
        {
            return eyb(model, sender, args);
        }
    }

    /// <summary>
    /// Identity step paired with the nullable horizontal-alignment appender yg.
    /// </summary>
    [Serializable]
    internal sealed class yf : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        internal static readonly yf fqn = new yf();

        [DebuggerNonUserCode]
        internal yf()
        {
        }

        public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
        {
            return Operators.Identity(x);
        }
    }

    /// <summary>
    /// Appends a nullable HorizontalAlignment for a stack layout item.
    /// </summary>
    [Serializable]
    internal sealed class yg : OptimizedClosures.FSharpFunc<HorizontalAlignment?,
        StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        internal static readonly yg fqo = new yg();

        [DebuggerNonUserCode]
        internal yg()
        {
        }

        /// <summary>
        /// When param is null, boxing a nullable yields a null reference, so the attribute is added
        /// with a null object slot rather than skipped.
        /// </summary>
        public override StackList<ScalarAttribute> Invoke(HorizontalAlignment? param, StackList<ScalarAttribute> stackList)
        {
            // The definition comes from a generic method call made with object as its type
            // argument, and it is fetched again on every invocation.
            SimpleScalarAttributeDefinition<HorizontalAlignment?> simpleScalarAttributeDefinition =
                Fabulous.Eto.StackLayoutItem.HorizontalAlignment<object>();
            int key = simpleScalarAttributeDefinition.Key;
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(key, param, 0UL));
        }
    }

    /// <summary>
    /// Identity step paired with the nullable vertical-alignment appender yi.
    /// </summary>
    [Serializable]
    internal sealed class yh : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        internal static readonly yh fqp = new yh();

        [DebuggerNonUserCode]
        internal yh()
        {
        }

        public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
        {
            return Operators.Identity(x);
        }
    }

    /// <summary>
    /// Appends a nullable VerticalAlignment for a stack layout item; a null value is stored as a
    /// null object, as in yg.
    /// </summary>
    [Serializable]
    internal sealed class yi : OptimizedClosures.FSharpFunc<VerticalAlignment?,
        StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        internal static readonly yi fqq = new yi();

        [DebuggerNonUserCode]
        internal yi()
        {
        }

        public override StackList<ScalarAttribute> Invoke(VerticalAlignment? param, StackList<ScalarAttribute> stackList)
        {
            SimpleScalarAttributeDefinition<VerticalAlignment?> simpleScalarAttributeDefinition =
                Fabulous.Eto.StackLayoutItem.VerticalAlignment<object>();
            int key = simpleScalarAttributeDefinition.Key;
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(key, param, 0UL));
        }
    }

    /// <summary>
    /// Identity step paired with the Expand appender yk.
    /// </summary>
    [Serializable]
    internal sealed class yj : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        internal static readonly yj fqr = new yj();

        [DebuggerNonUserCode]
        internal yj()
        {
        }

        public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
        {
            return Operators.Identity(x);
        }
    }

    /// <summary>
    /// Appends the StackLayoutItem.Expand flag, which uses a small scalar definition and so is
    /// stored in the numeric slot instead of as a boxed object.
    /// </summary>
    [Serializable]
    internal sealed class yk : OptimizedClosures.FSharpFunc<bool, StackList<ScalarAttribute>,
        StackList<ScalarAttribute>>
    {
        internal static readonly yk fqs = new yk();

        [DebuggerNonUserCode]
        internal yk()
        {
        }

        /// <summary>
        /// Worked example: true is stored as 1UL and false as 0UL, with null in the object slot
        /// either way.
        /// </summary>
        public override StackList<ScalarAttribute> Invoke(bool param, StackList<ScalarAttribute> stackList)
        {
            SmallScalarAttributeDefinition<bool> smallScalarAttributeDefinition = Fabulous.Eto.StackLayoutItem.Expand;
            int key = smallScalarAttributeDefinition.Key;
            ulong value;
            // The flag is turned into a number here so that no bool gets boxed; any non-true input
            // takes the 0UL branch.
            if (!param)
            {
                value = 0UL;
            }
            else
            {
                value = 1UL;
            }

            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(key, null, value));
        }
    }

    /// <summary>
    /// Second pass-through for an optional widget attribute, behaving the same as yb.
    /// </summary>
    [Serializable]
    internal sealed class yl
        : FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>>
    {
        internal static readonly yl fqt = new yl();

        [DebuggerNonUserCode]
        internal yl()
        {
        }

        public override FSharpOption<WidgetAttribute> Invoke(FSharpOption<WidgetAttribute> x)
        {
            return x;
        }
    }

    /// <summary>
    /// Compiles a label builder and stores it as the child control of a stack layout item, under
    /// the StackLayoutItem.Control key.
    /// </summary>
    [Serializable]
    internal sealed class ym : FSharpFunc<WidgetBuilder<Types.Msg, ILabel>, WidgetAttribute>
    {
        internal static readonly ym fqu = new ym();

        [DebuggerNonUserCode]
        internal ym()
        {
        }

        /// <summary>
        /// The label is compiled at invocation time, like the font and cursor builders above.
        /// </summary>
        public override WidgetAttribute Invoke(WidgetBuilder<Types.Msg, ILabel> param)
        {
            WidgetAttributeDefinition widgetAttributeDefinition = Fabulous.Eto.StackLayoutItem.Control;
            int key = widgetAttributeDefinition.Key;
            return new WidgetAttribute(key, param.Compile());
        }
    }

    /// <summary>
    /// Identity step paired with the text appender yo.
    /// </summary>
    [Serializable]
    internal sealed class yn : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        internal static readonly yn fqv = new yn();

        [DebuggerNonUserCode]
        internal yn()
        {
        }

        public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
        {
            return Operators.Identity(x);
        }
    }

    /// <summary>
    /// Appends a string under the TextControl.Text key; this is the only appender here keyed by
    /// TextControl.
    /// </summary>
    [Serializable]
    internal sealed class yo : OptimizedClosures.FSharpFunc<string, StackList<ScalarAttribute>,
        StackList<ScalarAttribute>>
    {
        internal static readonly yo fqw = new yo();

        [DebuggerNonUserCode]
        internal yo()
        {
        }

        /// <summary>
        /// A null string is stored as a null object slot with 0UL, and no check rejects it, just as
        /// with the nullable enums.
        /// </summary>
        public override StackList<ScalarAttribute> Invoke(string param, StackList<ScalarAttribute> stackList)
        {
            SimpleScalarAttributeDefinition<string> simpleScalarAttributeDefinition = Fabulous.Eto.TextControl.Text;
            int key = simpleScalarAttributeDefinition.Key;
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(key, param, 0UL));
        }
    }

    /// <summary>
    /// Identity step paired with the wrap appender yq.
    /// </summary>
    [Serializable]
    internal sealed class yp : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        internal static readonly yp fqx = new yp();

        [DebuggerNonUserCode]
        internal yp()
        {
        }

        public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
        {
            return Operators.Identity(x);
        }
    }

    /// <summary>
    /// Appends a wrap setting under Label.Wrap, built exactly the same way as xs.
    /// </summary>
    [Serializable]
    internal sealed class yq : OptimizedClosures.FSharpFunc<WrapMode, StackList<ScalarAttribute>,
        StackList<ScalarAttribute>>
    {
        internal static readonly yq fqy = new yq();

        [DebuggerNonUserCode]
        internal yq()
        {
        }

        public override StackList<ScalarAttribute> Invoke(WrapMode param, StackList<ScalarAttribute> stackList)
        {
            // Same key as xs, so if both xs and yq add to one list, that list holds two entries
            // with the Label.Wrap key.
            SimpleScalarAttributeDefinition<WrapMode> simpleScalarAttributeDefinition = Fabulous.Eto.Label.Wrap;
            int key = simpleScalarAttributeDefinition.Key;
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(key, param, 0UL));
        }
    }

    /// <summary>
    /// Identity step paired with the text-alignment appender ys.
    /// </summary>
    [Serializable]
    internal sealed class yr : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        internal static readonly yr fqz = new yr();

        [DebuggerNonUserCode]
        internal yr()
        {
        }

        public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
        {
            return Operators.Identity(x);
        }
    }

    /// <summary>
    /// Appends a TextAlignment under Label.TextAlignment, built the same way as xu.
    /// </summary>
    [Serializable]
    internal sealed class ys : OptimizedClosures.FSharpFunc<TextAlignment, StackList<ScalarAttribute>,
        StackList<ScalarAttribute>>
    {
        internal static readonly ys fra = new ys();

        [DebuggerNonUserCode]
        internal ys()
        {
        }

        public override StackList<ScalarAttribute> Invoke(TextAlignment param, StackList<ScalarAttribute> stackList)
        {
            SimpleScalarAttributeDefinition<TextAlignment> simpleScalarAttributeDefinition = Fabulous.Eto.Label.TextAlignment;
            int key = simpleScalarAttributeDefinition.Key;
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(key, param, 0UL));
        }
    }

    /// <summary>
    /// Identity step paired with the horizontal-align appender yu.
    /// </summary>
    [Serializable]
    internal sealed class yt : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        internal static readonly yt frb = new yt();

        [DebuggerNonUserCode]
        internal yt()
        {
        }

        public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
        {
            return Operators.Identity(x);
        }
    }

    /// <summary>
    /// Appends a HorizontalAlign under Label.HorizontalAlign, built the same way as xw.
    /// </summary>
    [Serializable]
    internal sealed class yu
        : OptimizedClosures.FSharpFunc<HorizontalAlign, StackList<ScalarAttribute>,
            StackList<ScalarAttribute>>
    {
        internal static readonly yu frc = new yu();

        [DebuggerNonUserCode]
        internal yu()
        {
        }

        public override StackList<ScalarAttribute> Invoke(HorizontalAlign param, StackList<ScalarAttribute> stackList)
        {
            SimpleScalarAttributeDefinition<HorizontalAlign> simpleScalarAttributeDefinition = Fabulous.Eto.Label.HorizontalAlign;
            int key = simpleScalarAttributeDefinition.Key;
            return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(key, param, 0UL));
        }
    }

    /// <summary>
    /// Closing identity step: like the other identity classes it returns the scalar list it
    /// receives without adding to it.
    /// </summary>
    [Serializable]
    internal sealed class yv : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
    {
        internal static readonly yv frd = new yv();

        [DebuggerNonUserCode]
        internal yv()
        {
        }

        public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
        {
            // Operators.Identity returns its argument, so the list handed to the next builder step
            // is the one passed in here.
            return Operators.Identity(x);
        }
    }
}
