/*
 * Builds reusable F# function objects that the Login view's widget builders apply. Each optional
 * attribute gets a pair: a Default that leaves the stack-allocated scalar list as it is (the None
 * case) and a Setter that takes a value and returns a step adding one scalar attribute (the Some
 * case). Child builders are compiled into widget attributes. Typed event handlers are wrapped to
 * return object, which is the form the event data stores. Each holder class keeps one shared
 * instance in a static readonly field, so every render reuses the same closure. Generic holders
 * keep one instance per type argument. The text handlers and the radio-button closure turn control
 * state into Login messages, passing them through a supplied map function or changed function.
 */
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
        /// <summary>
        /// Scalar definition keyed "PasswordBox_MaxLength"; when the attribute is applied or
        /// updated, its lambda writes the value to MaxLength on the Eto PasswordBox. An int fits
        /// the Small form, while the char below uses the Simple form.
        /// </summary>
        private static readonly SmallScalarAttributeDefinition<int> PasswordBoxMaxLength = Define.Small<Forms.PasswordBox, int>("PasswordBox_MaxLength", (c, v) => c.MaxLength = v);
        /// <summary>
        /// Same pattern for PasswordChar: the key names the attribute, and the lambda copies the
        /// value onto the control.
        /// </summary>
        private static readonly SimpleScalarAttributeDefinition<char> PasswordBoxPasswordChar = Define.Simple<Forms.PasswordBox, char>("PasswordBox_PasswordChar", (c, v) => c.PasswordChar = v);

        /// <summary>An option left as None: the scalar list stays as it is.</summary>
        private sealed class KeepScalars : FSharpFunc<ScalarList, ScalarList>
        {
            /// <summary>
            /// Identity step, so an option left as None costs nothing beyond a call.
            /// </summary>
            public override ScalarList Invoke(ScalarList attributes) => attributes;
        }

        /// <summary>An option given as Some: one scalar built from the value is added.</summary>
        private sealed class AddScalar<TValue> : FSharpFunc<TValue, FSharpFunc<ScalarList, ScalarList>>
        {
            /// <summary>
            /// Factory that turns the option's value into a scalar, for example
            /// Label.Text.WithValue.
            /// </summary>
            private readonly Func<TValue, ScalarAttribute> attribute;
            internal AddScalar(Func<TValue, ScalarAttribute> attribute) { this.attribute = attribute; }
            /// <summary>
            /// Curried: calling Invoke(value) only captures the value. The scalar is built each
            /// time the returned step runs, and it is added to the list the step receives. For
            /// example, AddScalar&lt;string&gt;(Label.Text.WithValue).Invoke("Sign in") gives a
            /// step that adds Text = "Sign in" to whatever list is passed in.
            /// </summary>
            public override FSharpFunc<ScalarList, ScalarList> Invoke(TValue value) =>
                FuncConvert.FromFunc<ScalarList, ScalarList>(attributes => ScalarList.add(ref attributes, attribute(value)));
        }

        /// <summary>
        /// Identity for an optional widget attribute: whatever the caller already holds, Some or
        /// None, passes through unchanged.
        /// </summary>
        private sealed class KeepOption : FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>>
        {
            public override FSharpOption<WidgetAttribute> Invoke(FSharpOption<WidgetAttribute> attribute) => attribute;
        }

        /// <summary>A child builder compiled into the given widget attribute.</summary>
        private sealed class ChildAttribute<TMsg, TMarker> : FSharpFunc<WidgetBuilder<TMsg, TMarker>, WidgetAttribute>
        {
            /// <summary>
            /// Widget attribute definition the compiled child is stored under, such as
            /// CommonControl.Font or StackLayoutItem.Control.
            /// </summary>
            private readonly WidgetAttributeDefinition definition;
            internal ChildAttribute(WidgetAttributeDefinition definition) { this.definition = definition; }
            /// <summary>
            /// Compiles the child builder into a widget and wraps it as this definition's value.
            /// For example, a font builder becomes a CommonControl.Font attribute on the label or
            /// box.
            /// </summary>
            public override WidgetAttribute Invoke(WidgetBuilder<TMsg, TMarker> builder) => definition.WithValue(builder.Compile());
        }

        /// <summary>A typed value handler boxed to the object-returning form the event data keeps.</summary>
        private sealed class BoxHandler<TValue, TMsg> : FSharpFunc<FSharpFunc<TValue, FSharpFunc<EventArgs, TMsg>>, FSharpFunc<TValue, FSharpFunc<EventArgs, object>>>
        {
            /// <summary>
            /// Turns the curried handler value -&gt; args -&gt; TMsg into a two-argument function.
            /// Its TMsg result is returned as object, so the same event data type serves any
            /// message type.
            /// </summary>
            public override FSharpFunc<TValue, FSharpFunc<EventArgs, object>> Invoke(FSharpFunc<TValue, FSharpFunc<EventArgs, TMsg>> handler) =>
                FuncConvert.FromFunc<TValue, EventArgs, object>((value, args) => handler.Invoke(value).Invoke(args));
        }

        /// <summary>Enabled when value is true; inputs are off while a request runs.</summary>
        private static ScalarAttribute Enabled(bool value) => Control.EnabledWithEvent.WithValue(new ValueEventData<bool, EventArgs>(FSharpOption<bool>.Some(value), null));

        /// <summary>
        /// Default/Setter pairs: the view picks Default.Instance when an option is None, and
        /// Setter.Instance.Invoke(v) when it is Some v. The label pairs cover text, wrap and
        /// alignment.
        /// </summary>
        internal static class LabelTextDefault { internal static readonly FSharpFunc<ScalarList, ScalarList> Instance = new KeepScalars(); }
        internal static class LabelTextSetter { internal static readonly FSharpFunc<string, FSharpFunc<ScalarList, ScalarList>> Instance = new AddScalar<string>(Label.Text.WithValue); }
        internal static class LabelWrapDefault { internal static readonly FSharpFunc<ScalarList, ScalarList> Instance = new KeepScalars(); }
        internal static class LabelWrapSetter { internal static readonly FSharpFunc<Forms.WrapMode, FSharpFunc<ScalarList, ScalarList>> Instance = new AddScalar<Forms.WrapMode>(Label.Wrap.WithValue); }
        internal static class LabelTextAlignmentDefault { internal static readonly FSharpFunc<ScalarList, ScalarList> Instance = new KeepScalars(); }
        internal static class LabelTextAlignmentSetter { internal static readonly FSharpFunc<Forms.TextAlignment, FSharpFunc<ScalarList, ScalarList>> Instance = new AddScalar<Forms.TextAlignment>(Label.TextAlignment.WithValue); }
        internal static class LabelHorizontalAlignDefault { internal static readonly FSharpFunc<ScalarList, ScalarList> Instance = new KeepScalars(); }
        internal static class LabelHorizontalAlignSetter { internal static readonly FSharpFunc<Forms.HorizontalAlign, FSharpFunc<ScalarList, ScalarList>> Instance = new AddScalar<Forms.HorizontalAlign>(Label.HorizontalAlign.WithValue); }
        internal static class LabelVerticalAlignmentDefault { internal static readonly FSharpFunc<ScalarList, ScalarList> Instance = new KeepScalars(); }
        internal static class LabelVerticalAlignmentSetter { internal static readonly FSharpFunc<Forms.VerticalAlignment, FSharpFunc<ScalarList, ScalarList>> Instance = new AddScalar<Forms.VerticalAlignment>(Label.VerticalAlignment.WithValue); }
        internal static class LabelVerticalAlignDefault { internal static readonly FSharpFunc<ScalarList, ScalarList> Instance = new KeepScalars(); }
        internal static class LabelVerticalAlignSetter { internal static readonly FSharpFunc<Forms.VerticalAlign, FSharpFunc<ScalarList, ScalarList>> Instance = new AddScalar<Forms.VerticalAlign>(Label.VerticalAlign.WithValue); }
        /// <summary>
        /// WidgetsKept holders pass an optional widget attribute through unchanged, the widget
        /// counterpart of the scalar defaults.
        /// </summary>
        internal static class LabelWidgetsKept { internal static readonly FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>> Instance = new KeepOption(); }
        /// <summary>
        /// Generic holders create one instance per type argument T, so labels and boxes with
        /// different message types do not share closures.
        /// </summary>
        internal static class LabelFont<T> { internal static readonly FSharpFunc<WidgetBuilder<T, IFont>, WidgetAttribute> Instance = new ChildAttribute<T, IFont>(CommonControl.Font); }
        internal static class LabelCursor<T> { internal static readonly FSharpFunc<WidgetBuilder<T, ICursor>, WidgetAttribute> Instance = new ChildAttribute<T, ICursor>(Control.Cursor); }
        internal static class LabelItemHorizontalAlignmentDefault { internal static readonly FSharpFunc<ScalarList, ScalarList> Instance = new KeepScalars(); }
        /// <summary>
        /// The stack-layout item definitions are obtained with an object type argument and take
        /// nullable alignments; a null value is still added as a scalar.
        /// </summary>
        internal static class LabelItemHorizontalAlignmentSetter { internal static readonly FSharpFunc<Forms.HorizontalAlignment?, FSharpFunc<ScalarList, ScalarList>> Instance = new AddScalar<Forms.HorizontalAlignment?>(StackLayoutItem.HorizontalAlignment<object>().WithValue); }
        internal static class LabelItemVerticalAlignmentDefault { internal static readonly FSharpFunc<ScalarList, ScalarList> Instance = new KeepScalars(); }
        internal static class LabelItemVerticalAlignmentSetter { internal static readonly FSharpFunc<Forms.VerticalAlignment?, FSharpFunc<ScalarList, ScalarList>> Instance = new AddScalar<Forms.VerticalAlignment?>(StackLayoutItem.VerticalAlignment<object>().WithValue); }
        internal static class LabelItemExpandDefault { internal static readonly FSharpFunc<ScalarList, ScalarList> Instance = new KeepScalars(); }
        /// <summary>
        /// Expand goes on the stack-layout item that wraps the label, not on the label itself.
        /// </summary>
        internal static class LabelItemExpandSetter { internal static readonly FSharpFunc<bool, FSharpFunc<ScalarList, ScalarList>> Instance = new AddScalar<bool>(StackLayoutItem.Expand.WithValue); }
        internal static class LabelItemWidgetsKept { internal static readonly FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>> Instance = new KeepOption(); }
        /// <summary>
        /// Compiles the label builder into the item's Control attribute, which places the label
        /// inside its stack-layout item.
        /// </summary>
        internal static class LabelItemControl<T> { internal static readonly FSharpFunc<WidgetBuilder<T, ILabel>, WidgetAttribute> Instance = new ChildAttribute<T, ILabel>(StackLayoutItem.Control); }
        internal static class BoxTextDefault { internal static readonly FSharpFunc<ScalarList, ScalarList> Instance = new KeepScalars(); }
        internal static class BoxTextSetter { internal static readonly FSharpFunc<string, FSharpFunc<ScalarList, ScalarList>> Instance = new AddScalar<string>(TextControl.Text.WithValue); }
        internal static class BoxEnabledDefault { internal static readonly FSharpFunc<ScalarList, ScalarList> Instance = new KeepScalars(); }
        /// <summary>
        /// Uses Enabled, which sets EnabledWithEvent with the given value and a None handler. The
        /// box is switched on or off, but no message comes back from that attribute.
        /// </summary>
        internal static class BoxEnabledSetter { internal static readonly FSharpFunc<bool, FSharpFunc<ScalarList, ScalarList>> Instance = new AddScalar<bool>(Enabled); }
        internal static class BoxMaxLengthDefault { internal static readonly FSharpFunc<ScalarList, ScalarList> Instance = new KeepScalars(); }
        /// <summary>
        /// Both password-box setters rely on the private definitions at the top of the class.
        /// </summary>
        internal static class BoxMaxLengthSetter { internal static readonly FSharpFunc<int, FSharpFunc<ScalarList, ScalarList>> Instance = new AddScalar<int>(PasswordBoxMaxLength.WithValue); }
        internal static class BoxPasswordCharDefault { internal static readonly FSharpFunc<ScalarList, ScalarList> Instance = new KeepScalars(); }
        internal static class BoxPasswordCharSetter { internal static readonly FSharpFunc<char, FSharpFunc<ScalarList, ScalarList>> Instance = new AddScalar<char>(PasswordBoxPasswordChar.WithValue); }
        internal static class BoxWidgetsKept { internal static readonly FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>> Instance = new KeepOption(); }
        internal static class BoxFont<T> { internal static readonly FSharpFunc<WidgetBuilder<T, IFont>, WidgetAttribute> Instance = new ChildAttribute<T, IFont>(CommonControl.Font); }
        internal static class BoxCursor<T> { internal static readonly FSharpFunc<WidgetBuilder<T, ICursor>, WidgetAttribute> Instance = new ChildAttribute<T, ICursor>(Control.Cursor); }
        /// <summary>
        /// Boxing wrappers for the box's enabled and text handlers, needed before a typed handler
        /// can go into ValueEventData.
        /// </summary>
        internal static class BoxEnabledHandler<T> { internal static readonly FSharpFunc<FSharpFunc<bool, FSharpFunc<EventArgs, T>>, FSharpFunc<bool, FSharpFunc<EventArgs, object>>> Instance = new BoxHandler<bool, T>(); }
        internal static class BoxTextHandler<T> { internal static readonly FSharpFunc<FSharpFunc<string, FSharpFunc<EventArgs, T>>, FSharpFunc<string, FSharpFunc<EventArgs, object>>> Instance = new BoxHandler<string, T>(); }
        internal static class BoxItemHorizontalAlignmentDefault { internal static readonly FSharpFunc<ScalarList, ScalarList> Instance = new KeepScalars(); }
        /// <summary>
        /// Box item setters reuse the label item instances, so both kinds of item add the same
        /// StackLayoutItem scalars, and a change to one changes both.
        /// </summary>
        internal static class BoxItemHorizontalAlignmentSetter { internal static readonly FSharpFunc<Forms.HorizontalAlignment?, FSharpFunc<ScalarList, ScalarList>> Instance = LabelItemHorizontalAlignmentSetter.Instance; }
        internal static class BoxItemVerticalAlignmentDefault { internal static readonly FSharpFunc<ScalarList, ScalarList> Instance = new KeepScalars(); }
        internal static class BoxItemVerticalAlignmentSetter { internal static readonly FSharpFunc<Forms.VerticalAlignment?, FSharpFunc<ScalarList, ScalarList>> Instance = LabelItemVerticalAlignmentSetter.Instance; }
        internal static class BoxItemExpandDefault { internal static readonly FSharpFunc<ScalarList, ScalarList> Instance = new KeepScalars(); }
        internal static class BoxItemExpandSetter { internal static readonly FSharpFunc<bool, FSharpFunc<ScalarList, ScalarList>> Instance = LabelItemExpandSetter.Instance; }
        internal static class BoxItemWidgetsKept { internal static readonly FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>> Instance = new KeepOption(); }
        /// <summary>
        /// Compiles the password box builder into the item's Control attribute, as LabelItemControl
        /// does for labels.
        /// </summary>
        internal static class BoxItemControl<T> { internal static readonly FSharpFunc<WidgetBuilder<T, IPasswordBox>, WidgetAttribute> Instance = new ChildAttribute<T, IPasswordBox>(StackLayoutItem.Control); }

        /// <summary>Typed text handler of the "Password again" box: the text becomes Password2Update.</summary>
        internal sealed class Password2Changed<T> : OptimizedClosures.FSharpFunc<string, EventArgs, T>
        {
            /// <summary>
            /// Lifts a Login message into the caller's message type T.
            /// </summary>
            private readonly FSharpFunc<Types.Msg, T> msgMap;
            internal Password2Changed(FSharpFunc<Types.Msg, T> msgMap) { this.msgMap = msgMap; }
            /// <summary>
            /// The event args are ignored. Each text change sends the whole current text, so typing
            /// "abc" gives msgMap(Password2Update "abc").
            /// </summary>
            public override T Invoke(string text, EventArgs args) => msgMap.Invoke(Types.Msg.NewPassword2Update(text));
        }

        /// <summary>Typed text handler of the password box: the text becomes PasswordUpdate.</summary>
        internal sealed class PasswordChanged<a> : OptimizedClosures.FSharpFunc<string, EventArgs, a>
        {
            /// <summary>
            /// Lifts a Login message into the caller's message type a.
            /// </summary>
            private readonly FSharpFunc<Types.Msg, a> msgMap;
            internal PasswordChanged(FSharpFunc<Types.Msg, a> msgMap) { this.msgMap = msgMap; }
            /// <summary>
            /// Same as Password2Changed, but builds PasswordUpdate, so the first box's text goes
            /// into its own message.
            /// </summary>
            public override a Invoke(string text, EventArgs args) => msgMap.Invoke(Types.Msg.NewPasswordUpdate(text));
        }

        /// <summary>A radio button for one value: checked when it is the current value; checking it sends changed(value).</summary>
        internal sealed class AddRadioButtonClosure<TModelR, TMsg> : FSharpFunc<TModelR, WidgetBuilder<TMsg, IRadioButton>>
        {
            /// <summary>
            /// Maps a chosen value to the message sent when its button becomes checked.
            /// </summary>
            private readonly FSharpFunc<TModelR, TMsg> changed;
            /// <summary>
            /// The value currently selected; each button compares its own value against it.
            /// </summary>
            private readonly TModelR current;

            internal AddRadioButtonClosure(Types.Model model, FSharpFunc<TModelR, TMsg> changed, TModelR current)
            {
                this.changed = changed;
                this.current = current;
            }

            /// <summary>
            /// Each value becomes a button labelled with value.ToString() and is checked only when
            /// Equals(current, value). Its handler returns changed(value) when the button turns
            /// checked, and null when it turns unchecked. For example, with values A and B and
            /// current B, only B starts checked; checking A returns changed(A).
            /// </summary>
            public override WidgetBuilder<TMsg, IRadioButton> Invoke(TModelR value) =>
                new WidgetBuilder<TMsg, IRadioButton>(RadioButton.WidgetKey, TextControl.Text.WithValue(value.ToString()))
                    .AddScalar(RadioButton.CheckedWithEvent.WithValue(new ValueEventData<bool, EventArgs>(
                        FSharpOption<bool>.Some(Equals(current, value)),
                        FSharpOption<FSharpFunc<bool, FSharpFunc<EventArgs, object>>>.Some(FuncConvert.FromFunc<bool, EventArgs, object>((isChecked, args) => isChecked ? changed.Invoke(value) : null)))));
        }
    }
}
