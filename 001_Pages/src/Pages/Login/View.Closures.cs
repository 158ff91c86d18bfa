using System;
using Fabulous;
using Fabulous.Eto;
using Microsoft.FSharp.Core;
using ScalarList = Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>;
using static Fabulous.ScalarAttributeDefinitions;
using static Fabulous.WidgetAttributeDefinitions;
using Forms = Eto.Forms;

namespace Pages.Login
{
    /// <summary>The closures the Login view pieces name: option steps, child attributes, boxed and typed handlers.</summary>
    public static partial class View
    {
        private static readonly SmallScalarAttributeDefinition<int> PasswordBoxMaxLength = Define.Small<Forms.PasswordBox, int>("PasswordBox_MaxLength", (c, v) => c.MaxLength = v);
        private static readonly SimpleScalarAttributeDefinition<char> PasswordBoxPasswordChar = Define.Simple<Forms.PasswordBox, char>("PasswordBox_PasswordChar", (c, v) => c.PasswordChar = v);

        /// <summary>An option left as None: the scalar list stays as it is.</summary>
        private sealed class KeepScalars : FSharpFunc<ScalarList, ScalarList>
        {
            public override ScalarList Invoke(ScalarList attributes) => attributes;
        }

        /// <summary>An option given as Some: one scalar built from the value is added.</summary>
        private sealed class AddScalar<TValue> : FSharpFunc<TValue, FSharpFunc<ScalarList, ScalarList>>
        {
            private readonly Func<TValue, ScalarAttribute> attribute;
            internal AddScalar(Func<TValue, ScalarAttribute> attribute) { this.attribute = attribute; }
            public override FSharpFunc<ScalarList, ScalarList> Invoke(TValue value) =>
                FuncConvert.FromFunc<ScalarList, ScalarList>(attributes => ScalarList.add(ref attributes, attribute(value)));
        }

        private sealed class KeepOption : FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>>
        {
            public override FSharpOption<WidgetAttribute> Invoke(FSharpOption<WidgetAttribute> attribute) => attribute;
        }

        /// <summary>A child builder compiled into the given widget attribute.</summary>
        private sealed class ChildAttribute<TMsg, TMarker> : FSharpFunc<WidgetBuilder<TMsg, TMarker>, WidgetAttribute>
        {
            private readonly WidgetAttributeDefinition definition;
            internal ChildAttribute(WidgetAttributeDefinition definition) { this.definition = definition; }
            public override WidgetAttribute Invoke(WidgetBuilder<TMsg, TMarker> builder) => definition.WithValue(builder.Compile());
        }

        /// <summary>A typed value handler boxed to the object-returning form the event data keeps.</summary>
        private sealed class BoxHandler<TValue, TMsg> : FSharpFunc<FSharpFunc<TValue, FSharpFunc<EventArgs, TMsg>>, FSharpFunc<TValue, FSharpFunc<EventArgs, object>>>
        {
            public override FSharpFunc<TValue, FSharpFunc<EventArgs, object>> Invoke(FSharpFunc<TValue, FSharpFunc<EventArgs, TMsg>> handler) =>
                FuncConvert.FromFunc<TValue, EventArgs, object>((value, args) => handler.Invoke(value).Invoke(args));
        }

        /// <summary>Enabled when value is true; inputs are off while a request runs.</summary>
        private static ScalarAttribute Enabled(bool value) => Control.EnabledWithEvent.WithValue(new ValueEventData<bool, EventArgs>(FSharpOption<bool>.Some(value), null));

        internal static class aoz { internal static readonly FSharpFunc<ScalarList, ScalarList> gem = new KeepScalars(); }
        internal static class apa { internal static readonly FSharpFunc<string, FSharpFunc<ScalarList, ScalarList>> gen = new AddScalar<string>(Label.Text.WithValue); }
        internal static class apb { internal static readonly FSharpFunc<ScalarList, ScalarList> geo = new KeepScalars(); }
        internal static class apc { internal static readonly FSharpFunc<Forms.WrapMode, FSharpFunc<ScalarList, ScalarList>> gep = new AddScalar<Forms.WrapMode>(Label.Wrap.WithValue); }
        internal static class apd { internal static readonly FSharpFunc<ScalarList, ScalarList> geq = new KeepScalars(); }
        internal static class ape { internal static readonly FSharpFunc<Forms.TextAlignment, FSharpFunc<ScalarList, ScalarList>> ger = new AddScalar<Forms.TextAlignment>(Label.TextAlignment.WithValue); }
        internal static class apf { internal static readonly FSharpFunc<ScalarList, ScalarList> ges = new KeepScalars(); }
        internal static class apg { internal static readonly FSharpFunc<Forms.HorizontalAlign, FSharpFunc<ScalarList, ScalarList>> geu = new AddScalar<Forms.HorizontalAlign>(Label.HorizontalAlign.WithValue); }
        internal static class aph { internal static readonly FSharpFunc<ScalarList, ScalarList> gev = new KeepScalars(); }
        internal static class api { internal static readonly FSharpFunc<Forms.VerticalAlignment, FSharpFunc<ScalarList, ScalarList>> gew = new AddScalar<Forms.VerticalAlignment>(Label.VerticalAlignment.WithValue); }
        internal static class apj { internal static readonly FSharpFunc<ScalarList, ScalarList> gex = new KeepScalars(); }
        internal static class apk { internal static readonly FSharpFunc<Forms.VerticalAlign, FSharpFunc<ScalarList, ScalarList>> gey = new AddScalar<Forms.VerticalAlign>(Label.VerticalAlign.WithValue); }
        internal static class apl { internal static readonly FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>> gez = new KeepOption(); }
        internal static class apm<T> { internal static readonly FSharpFunc<WidgetBuilder<T, IFont>, WidgetAttribute> gfa = new ChildAttribute<T, IFont>(CommonControl.Font); }
        internal static class apn<T> { internal static readonly FSharpFunc<WidgetBuilder<T, ICursor>, WidgetAttribute> gfb = new ChildAttribute<T, ICursor>(Control.Cursor); }
        internal static class apo { internal static readonly FSharpFunc<ScalarList, ScalarList> gfc = new KeepScalars(); }
        internal static class apq { internal static readonly FSharpFunc<Forms.HorizontalAlignment?, FSharpFunc<ScalarList, ScalarList>> gfd = new AddScalar<Forms.HorizontalAlignment?>(StackLayoutItem.HorizontalAlignment<object>().WithValue); }
        internal static class apr { internal static readonly FSharpFunc<ScalarList, ScalarList> gfe = new KeepScalars(); }
        internal static class aps { internal static readonly FSharpFunc<Forms.VerticalAlignment?, FSharpFunc<ScalarList, ScalarList>> gff = new AddScalar<Forms.VerticalAlignment?>(StackLayoutItem.VerticalAlignment<object>().WithValue); }
        internal static class apt { internal static readonly FSharpFunc<ScalarList, ScalarList> gfg = new KeepScalars(); }
        internal static class apu { internal static readonly FSharpFunc<bool, FSharpFunc<ScalarList, ScalarList>> gfh = new AddScalar<bool>(StackLayoutItem.Expand.WithValue); }
        internal static class apv { internal static readonly FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>> gfi = new KeepOption(); }
        internal static class apw<T> { internal static readonly FSharpFunc<WidgetBuilder<T, ILabel>, WidgetAttribute> gfj = new ChildAttribute<T, ILabel>(StackLayoutItem.Control); }
        internal static class apx { internal static readonly FSharpFunc<ScalarList, ScalarList> gfk = new KeepScalars(); }
        internal static class apy { internal static readonly FSharpFunc<string, FSharpFunc<ScalarList, ScalarList>> gfl = new AddScalar<string>(TextControl.Text.WithValue); }
        internal static class apz { internal static readonly FSharpFunc<ScalarList, ScalarList> gfm = new KeepScalars(); }
        internal static class aqa { internal static readonly FSharpFunc<bool, FSharpFunc<ScalarList, ScalarList>> gfn = new AddScalar<bool>(Enabled); }
        internal static class aqb { internal static readonly FSharpFunc<ScalarList, ScalarList> gfo = new KeepScalars(); }
        internal static class aqc { internal static readonly FSharpFunc<int, FSharpFunc<ScalarList, ScalarList>> gfp = new AddScalar<int>(PasswordBoxMaxLength.WithValue); }
        internal static class aqd { internal static readonly FSharpFunc<ScalarList, ScalarList> gfq = new KeepScalars(); }
        internal static class aqe { internal static readonly FSharpFunc<char, FSharpFunc<ScalarList, ScalarList>> gfr = new AddScalar<char>(PasswordBoxPasswordChar.WithValue); }
        internal static class aqf { internal static readonly FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>> gfs = new KeepOption(); }
        internal static class aqg<T> { internal static readonly FSharpFunc<WidgetBuilder<T, IFont>, WidgetAttribute> gft = new ChildAttribute<T, IFont>(CommonControl.Font); }
        internal static class aqh<T> { internal static readonly FSharpFunc<WidgetBuilder<T, ICursor>, WidgetAttribute> gfu = new ChildAttribute<T, ICursor>(Control.Cursor); }
        internal static class aqi<T> { internal static readonly FSharpFunc<FSharpFunc<bool, FSharpFunc<EventArgs, T>>, FSharpFunc<bool, FSharpFunc<EventArgs, object>>> gfv = new BoxHandler<bool, T>(); }
        internal static class aqk<T> { internal static readonly FSharpFunc<FSharpFunc<string, FSharpFunc<EventArgs, T>>, FSharpFunc<string, FSharpFunc<EventArgs, object>>> gfw = new BoxHandler<string, T>(); }
        internal static class aql { internal static readonly FSharpFunc<ScalarList, ScalarList> gfx = new KeepScalars(); }
        internal static class aqm { internal static readonly FSharpFunc<Forms.HorizontalAlignment?, FSharpFunc<ScalarList, ScalarList>> gfy = apq.gfd; }
        internal static class aqn { internal static readonly FSharpFunc<ScalarList, ScalarList> gfz = new KeepScalars(); }
        internal static class aqo { internal static readonly FSharpFunc<Forms.VerticalAlignment?, FSharpFunc<ScalarList, ScalarList>> gga = aps.gff; }
        internal static class aqp { internal static readonly FSharpFunc<ScalarList, ScalarList> ggb = new KeepScalars(); }
        internal static class aqq { internal static readonly FSharpFunc<bool, FSharpFunc<ScalarList, ScalarList>> ggc = apu.gfh; }
        internal static class aqr { internal static readonly FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>> ggd = new KeepOption(); }
        internal static class aqs<T> { internal static readonly FSharpFunc<WidgetBuilder<T, IPasswordBox>, WidgetAttribute> gge = new ChildAttribute<T, IPasswordBox>(StackLayoutItem.Control); }

        /// <summary>Typed text handler of the "Password again" box: the text becomes Password2Update.</summary>
        internal sealed class Password2Changed<T> : OptimizedClosures.FSharpFunc<string, EventArgs, T>
        {
            private readonly FSharpFunc<Types.Msg, T> msgMap;
            internal Password2Changed(FSharpFunc<Types.Msg, T> msgMap) { this.msgMap = msgMap; }
            public override T Invoke(string text, EventArgs args) => msgMap.Invoke(Types.Msg.NewPassword2Update(text));
        }

        /// <summary>Typed text handler of the password box: the text becomes PasswordUpdate.</summary>
        internal sealed class PasswordChanged<a> : OptimizedClosures.FSharpFunc<string, EventArgs, a>
        {
            private readonly FSharpFunc<Types.Msg, a> msgMap;
            internal PasswordChanged(FSharpFunc<Types.Msg, a> msgMap) { this.msgMap = msgMap; }
            public override a Invoke(string text, EventArgs args) => msgMap.Invoke(Types.Msg.NewPasswordUpdate(text));
        }

        /// <summary>A radio button for one value: checked when it is the current value; checking it sends changed(value).</summary>
        internal sealed class AddRadioButtonClosure<TModelR, TMsg> : FSharpFunc<TModelR, WidgetBuilder<TMsg, IRadioButton>>
        {
            private readonly FSharpFunc<TModelR, TMsg> changed;
            private readonly TModelR current;

            internal AddRadioButtonClosure(Types.Model model, FSharpFunc<TModelR, TMsg> changed, TModelR current)
            {
                this.changed = changed;
                this.current = current;
            }

            public override WidgetBuilder<TMsg, IRadioButton> Invoke(TModelR value) =>
                new WidgetBuilder<TMsg, IRadioButton>(RadioButton.WidgetKey, TextControl.Text.WithValue(value.ToString()))
                    .AddScalar(RadioButton.CheckedWithEvent.WithValue(new ValueEventData<bool, EventArgs>(
                        FSharpOption<bool>.Some(Equals(current, value)),
                        FSharpOption<FSharpFunc<bool, FSharpFunc<EventArgs, object>>>.Some(FuncConvert.FromFunc<bool, EventArgs, object>((isChecked, args) => isChecked ? changed.Invoke(value) : null)))));
        }
    }
}
