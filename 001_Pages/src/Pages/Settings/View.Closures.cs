/*
 * Holds the F# function values that the Settings page's widget builders take as arguments for
 * optional attribute slots, child slots and event slots. Each one is a static readonly field,
 * built once when its class is first used. The core closures live in Closures: an identity over
 * the scalar list, an identity chooser, a curried adder that turns a value into a scalar attribute
 * and adds it, and a factory that compiles a child builder into a widget attribute. Most of the
 * small holder classes below only alias those instances per slot, so many slots share one object.
 * Generic holders are used wherever the function type names the message type, which gives one
 * instance per TMsg, and two closure classes turn a radio button's check and the Back button's
 * click into page messages.
 */
using System;
using Fabulous;
using Fabulous.Eto;
using Microsoft.FSharp.Core;
using static Fabulous.WidgetAttributeDefinitions;
using Forms = Eto.Forms;
using Drawing = Eto.Drawing;
using ScalarList = Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>;
using ScalarListFn = Microsoft.FSharp.Core.FSharpFunc<Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>, Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>>;
using Chooser = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<Fabulous.WidgetAttribute>, Microsoft.FSharp.Core.FSharpOption<Fabulous.WidgetAttribute>>;

namespace Pages.Settings
{
    /// <summary>
    /// The closures the builders of View.ThemeChoice.cs, View.DeviceName.cs, View.SharedFolders.cs
    /// and View.BackButton.cs name: an unset option leaves the scalar list as it is, a set one adds
    /// its attribute, Choose keeps the Some entries and a child builder becomes the widget attribute
    /// of its slot.
    /// </summary>
    public static partial class View
    {
        /// <summary>
        /// The Skip, Default, Keep and WidgetsKept fields below all read Unchanged or Kept, and the
        /// item alignment and expand slots all read the three Item fields. The builders are
        /// therefore handed the same function objects wherever the slot kind matches.
        /// </summary>
        internal static class Closures
        {
            /// <summary>
            /// Identity on the stack list: an unset optional attribute adds nothing by handing back
            /// the list it was given.
            /// </summary>
            internal static readonly ScalarListFn Unchanged = FSharpFunc<ScalarList, ScalarList>.FromConverter(list => list);

            /// <summary>
            /// Returns each option as it is, so when a builder maps its attribute options through
            /// it with Choose, None entries are dropped and Some entries pass through untouched.
            /// </summary>
            internal static readonly Chooser Kept = FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>>.FromConverter(attribute => attribute);

            /// <summary>
            /// Curried in two steps: the outer function takes the attribute value, and the inner
            /// one takes the scalar list and returns ScalarList.add of it with attribute(value).
            /// The attribute is built each time the inner function runs. Example:
            /// Adds&lt;string&gt;(TextControl.Text.WithValue) given "Name" and then a list holding
            /// two attributes yields a list holding three, one of them Text with "Name".
            /// </summary>
            internal static FSharpFunc<T, ScalarListFn> Adds<T>(Func<T, ScalarAttribute> attribute) =>
                FSharpFunc<T, ScalarListFn>.FromConverter(value => FSharpFunc<ScalarList, ScalarList>.FromConverter(list => ScalarList.add(ref list, attribute(value))));

            /// <summary>
            /// The builder is compiled into a widget only when the returned function is invoked,
            /// and that widget becomes the value of definition. The same factory therefore serves
            /// the font, cursor and stack-layout-item Control slots; TMarker only fixes which kind
            /// of builder the slot accepts.
            /// </summary>
            internal static FSharpFunc<WidgetBuilder<TMsg, TMarker>, WidgetAttribute> Child<TMsg, TMarker>(WidgetAttributeDefinition definition) =>
                FSharpFunc<WidgetBuilder<TMsg, TMarker>, WidgetAttribute>.FromConverter(builder => definition.WithValue(builder.Compile()));

            /// <summary>
            /// Specialises Adds for event slots: the typed handler, which returns TMsg, goes
            /// through Build.Box to fit the definition's object-returning handler type, and the
            /// result is set as the click attribute's value.
            /// </summary>
            internal static FSharpFunc<FSharpFunc<TSender, FSharpFunc<EventArgs, TMsg>>, ScalarListFn> AddsClick<TSender, TMsg>(ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<FSharpFunc<TSender, FSharpFunc<EventArgs, object>>> click) =>
                Adds<FSharpFunc<TSender, FSharpFunc<EventArgs, TMsg>>>(handler => click.WithValue(Build.Box(handler)));

            /// <summary>
            /// One instance each for a stack layout item's horizontal alignment, vertical alignment
            /// and expand flag. The Item, SharedFolders and BackButton item slots of those kinds
            /// all alias these three.
            /// </summary>
            internal static readonly FSharpFunc<Forms.HorizontalAlignment?, ScalarListFn> ItemHorizontalAlignment = Adds<Forms.HorizontalAlignment?>(StackLayoutItem.HorizontalAlignment<object>().WithValue);
            internal static readonly FSharpFunc<Forms.VerticalAlignment?, ScalarListFn> ItemVerticalAlignment = Adds<Forms.VerticalAlignment?>(StackLayoutItem.VerticalAlignment<object>().WithValue);
            internal static readonly FSharpFunc<bool, ScalarListFn> ItemExpand = Adds<bool>(StackLayoutItem.Expand.WithValue);

            /// <summary>
            /// Event attribute registered under the name "RadioButton_Click"; its subscription adds
            /// the handler to the control's Click event. ClickAttribute&lt;TMsg&gt;.Add attaches
            /// handlers through it.
            /// </summary>
            internal static readonly ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<FSharpFunc<Forms.RadioButton, FSharpFunc<EventArgs, object>>> RadioButtonClick =
                Define.Event<Forms.RadioButton, EventArgs>("RadioButton_Click", (control, handler) => control.Click += handler);
        }

        // View.ThemeChoice.cs: the theme radio button.
        internal sealed class CheckedChanged<TMsg> : OptimizedClosures.FSharpFunc<bool, EventArgs, TMsg>
        {
            /// <summary>
            /// Turns the ThemeChange page message into the caller's message type. When the button
            /// is unchecked, Invoke returns default(TMsg), which is null for a reference message
            /// type.
            /// </summary>
            internal readonly FSharpFunc<Types.Msg, TMsg> msgMap;
            /// <summary>
            /// The theme sent when this closure's button becomes checked.
            /// </summary>
            internal readonly WelsaRen.CoreTypes.Theme theme;

            internal CheckedChanged(FSharpFunc<Types.Msg, TMsg> msgMap, WelsaRen.CoreTypes.Theme theme)
            {
                this.msgMap = msgMap;
                this.theme = theme;
            }

            /// <summary>Checking the button chooses its theme; the button that loses the check sends nothing.</summary>
            public override TMsg Invoke(bool isChecked, EventArgs args) => isChecked ? msgMap.Invoke(Types.Msg.NewThemeChange(theme)) : default;
        }

        /// <summary>
        /// Text slot pair for the theme radio button block: Skip when the builder's text option is
        /// None, Add when it is Some.
        /// </summary>
        internal static class TextAttribute
        {
            internal static readonly ScalarListFn Skip = Closures.Unchanged;
            internal static readonly FSharpFunc<string, ScalarListFn> Add = Closures.Adds<string>(TextControl.Text.WithValue);
        }

        /// <summary>
        /// Non-generic, because skipping needs no message type. The Add half is in
        /// ClickAttribute&lt;TMsg&gt;, because its function type names TMsg.
        /// </summary>
        internal static class ClickAttribute
        {
            internal static readonly ScalarListFn Skip = Closures.Unchanged;
        }

        /// <summary>
        /// A static generic class keeps separate statics per TMsg, so there is one Add per message
        /// type; it attaches the handler through Closures.RadioButtonClick.
        /// </summary>
        internal static class ClickAttribute<TMsg>
        {
            internal static readonly FSharpFunc<FSharpFunc<Forms.RadioButton, FSharpFunc<EventArgs, TMsg>>, ScalarListFn> Add = Closures.AddsClick<Forms.RadioButton, TMsg>(Closures.RadioButtonClick);
        }

        internal static class CheckedHandler<TMsg>
        {
            /// <summary>
            /// Wraps Build.Box itself as an F# function value so a builder can take it as an
            /// argument. By its type, it turns a bool-and-EventArgs handler returning TMsg into one
            /// returning object; BackButtonEnabledHandler reuses this instance.
            /// </summary>
            internal static readonly FSharpFunc<FSharpFunc<bool, FSharpFunc<EventArgs, TMsg>>, FSharpFunc<bool, FSharpFunc<EventArgs, object>>> Box =
                FSharpFunc<FSharpFunc<bool, FSharpFunc<EventArgs, TMsg>>, FSharpFunc<bool, FSharpFunc<EventArgs, object>>>.FromConverter(Build.Box);
        }

        /// <summary>
        /// Chooser over the radio button's widget attribute options, aliasing Kept.
        /// </summary>
        internal static class RadioButtonAttributes
        {
            internal static readonly Chooser Keep = Closures.Kept;
        }

        internal static class FontAttribute<TMsg>
        {
            /// <summary>
            /// Compiles a font builder into the CommonControl.Font widget attribute; the label and
            /// Back button font slots alias this instance for the same TMsg.
            /// </summary>
            internal static readonly FSharpFunc<WidgetBuilder<TMsg, IFont>, WidgetAttribute> Map = Closures.Child<TMsg, IFont>(CommonControl.Font);
        }

        internal static class CursorAttribute<TMsg>
        {
            /// <summary>
            /// Same for a cursor builder and the Control.Cursor attribute.
            /// </summary>
            internal static readonly FSharpFunc<WidgetBuilder<TMsg, ICursor>, WidgetAttribute> Map = Closures.Child<TMsg, ICursor>(Control.Cursor);
        }

        /// <summary>
        /// Pairs for the radio button's stack layout item: Skip for an unset alignment or expand
        /// option, Add for a set one, each reusing the Closures instance.
        /// </summary>
        internal static class HorizontalAlignmentAttribute
        {
            internal static readonly ScalarListFn Skip = Closures.Unchanged;
            internal static readonly FSharpFunc<Forms.HorizontalAlignment?, ScalarListFn> Add = Closures.ItemHorizontalAlignment;
        }

        internal static class VerticalAlignmentAttribute
        {
            internal static readonly ScalarListFn Skip = Closures.Unchanged;
            internal static readonly FSharpFunc<Forms.VerticalAlignment?, ScalarListFn> Add = Closures.ItemVerticalAlignment;
        }

        internal static class ExpandAttribute
        {
            internal static readonly ScalarListFn Skip = Closures.Unchanged;
            internal static readonly FSharpFunc<bool, ScalarListFn> Add = Closures.ItemExpand;
        }

        internal static class ItemAttributes
        {
            internal static readonly Chooser Keep = Closures.Kept;
        }

        internal static class ItemControlAttribute<TMsg>
        {
            /// <summary>
            /// Places the compiled radio button as the Control of its stack layout item.
            /// </summary>
            internal static readonly FSharpFunc<WidgetBuilder<TMsg, IRadioButton>, WidgetAttribute> Map = Closures.Child<TMsg, IRadioButton>(StackLayoutItem.Control);
        }

        /// <summary>
        /// The theme radio buttons share one group, so checking one unchecks the other (a radio
        /// button alone in its group cannot be unchecked on GTK).
        /// </summary>
        internal static readonly int ThemeRadioButtonKey = new WidgetDefinition("ThemeRadioButton", _ =>
            themeGroup = themeGroup == null ? new Forms.RadioButton() : new Forms.RadioButton(themeGroup)).Key;

        /// <summary>
        /// Holds the most recently created theme radio button. The first button is created with no
        /// controller, and each later one is created with the previous one as its controller, which
        /// with Eto chains them into one group, and then replaces it here. Because the field is
        /// static, the chain carries on across renders for the life of the process.
        /// </summary>
        private static Forms.RadioButton themeGroup;

        // View.DeviceName.cs: the device-name block.
        internal static readonly FSharpFunc<string, ScalarListFn> LabelTextSetter = Closures.Adds<string>(Label.Text.WithValue);
        /// <summary>
        /// Label setters, each turning a value into its Label attribute and adding it. The
        /// shared-folders label slots alias these same instances, so the device-name and
        /// shared-folders labels receive the same function objects.
        /// </summary>
        internal static readonly FSharpFunc<Forms.WrapMode, ScalarListFn> LabelWrapSetter = Closures.Adds<Forms.WrapMode>(Label.Wrap.WithValue);
        internal static readonly FSharpFunc<Forms.TextAlignment, ScalarListFn> LabelTextAlignmentSetter = Closures.Adds<Forms.TextAlignment>(Label.TextAlignment.WithValue);
        internal static readonly FSharpFunc<Forms.HorizontalAlign, ScalarListFn> LabelHorizontalAlignSetter = Closures.Adds<Forms.HorizontalAlign>(Label.HorizontalAlign.WithValue);
        internal static readonly FSharpFunc<Forms.VerticalAlignment, ScalarListFn> LabelVerticalAlignmentSetter = Closures.Adds<Forms.VerticalAlignment>(Label.VerticalAlignment.WithValue);
        internal static readonly FSharpFunc<Forms.VerticalAlign, ScalarListFn> LabelVerticalAlignSetter = Closures.Adds<Forms.VerticalAlign>(Label.VerticalAlign.WithValue);
        /// <summary>
        /// The device-name block's item slots reuse the three Closures item instances.
        /// </summary>
        internal static readonly FSharpFunc<Forms.HorizontalAlignment?, ScalarListFn> ItemHorizontalAlignmentSetter = Closures.ItemHorizontalAlignment;
        internal static readonly FSharpFunc<Forms.VerticalAlignment?, ScalarListFn> ItemVerticalAlignmentSetter = Closures.ItemVerticalAlignment;
        internal static readonly FSharpFunc<bool, ScalarListFn> ItemExpandSetter = Closures.ItemExpand;

        /// <summary>
        /// Written as generic methods rather than fields because the type parameter a comes from
        /// the caller; each returns the cached instance for a, not a new closure.
        /// </summary>
        internal static FSharpFunc<WidgetBuilder<a, IFont>, WidgetAttribute> LabelFontAttribute<a>() => FontAttribute<a>.Map;

        internal static FSharpFunc<WidgetBuilder<a, ICursor>, WidgetAttribute> LabelCursorAttribute<a>() => CursorAttribute<a>.Map;

        /// <summary>
        /// Reuses the shared-folders label item control, since both wrap a label builder as a stack
        /// layout item's Control.
        /// </summary>
        internal static FSharpFunc<WidgetBuilder<a, ILabel>, WidgetAttribute> ItemLabelAttribute<a>() => SharedFoldersLabelItemControl<a>.Instance;

        // View.SharedFolders.cs: the shared-folders block.
        internal static class SharedFoldersListItemHorizontalAlignmentDefault { internal static readonly ScalarListFn Instance = Closures.Unchanged; }
        /// <summary>
        /// Default/Setter pairs for the shared-folders list's stack layout item: Default is used
        /// for an unset option and Setter for a set one.
        /// </summary>
        internal static class SharedFoldersListItemHorizontalAlignmentSetter { internal static readonly FSharpFunc<Forms.HorizontalAlignment?, ScalarListFn> Instance = Closures.ItemHorizontalAlignment; }
        internal static class SharedFoldersListItemVerticalAlignmentDefault { internal static readonly ScalarListFn Instance = Closures.Unchanged; }
        internal static class SharedFoldersListItemVerticalAlignmentSetter { internal static readonly FSharpFunc<Forms.VerticalAlignment?, ScalarListFn> Instance = Closures.ItemVerticalAlignment; }
        internal static class SharedFoldersListItemExpandDefault { internal static readonly ScalarListFn Instance = Closures.Unchanged; }
        internal static class SharedFoldersListItemExpandSetter { internal static readonly FSharpFunc<bool, ScalarListFn> Instance = Closures.ItemExpand; }
        internal static class SharedFoldersListItemWidgetsKept { internal static readonly Chooser Instance = Closures.Kept; }
        /// <summary>
        /// Wraps the compiled list stack layout as its item's Control.
        /// </summary>
        internal static class SharedFoldersListItemControl<TMsg> { internal static readonly FSharpFunc<WidgetBuilder<TMsg, IStackLayout>, WidgetAttribute> Instance = Closures.Child<TMsg, IStackLayout>(StackLayoutItem.Control); }
        internal static class SharedFoldersLabelTextDefault { internal static readonly ScalarListFn Instance = Closures.Unchanged; }
        /// <summary>
        /// The shared-folders label setters alias the View-level Label*Setter fields instead of
        /// building new closures.
        /// </summary>
        internal static class SharedFoldersLabelTextSetter { internal static readonly FSharpFunc<string, ScalarListFn> Instance = LabelTextSetter; }
        internal static class SharedFoldersLabelWrapDefault { internal static readonly ScalarListFn Instance = Closures.Unchanged; }
        internal static class SharedFoldersLabelWrapSetter { internal static readonly FSharpFunc<Forms.WrapMode, ScalarListFn> Instance = LabelWrapSetter; }
        internal static class SharedFoldersLabelTextAlignmentDefault { internal static readonly ScalarListFn Instance = Closures.Unchanged; }
        internal static class SharedFoldersLabelTextAlignmentSetter { internal static readonly FSharpFunc<Forms.TextAlignment, ScalarListFn> Instance = LabelTextAlignmentSetter; }
        internal static class SharedFoldersLabelHorizontalAlignDefault { internal static readonly ScalarListFn Instance = Closures.Unchanged; }
        internal static class SharedFoldersLabelHorizontalAlignSetter { internal static readonly FSharpFunc<Forms.HorizontalAlign, ScalarListFn> Instance = LabelHorizontalAlignSetter; }
        internal static class SharedFoldersLabelVerticalAlignmentDefault { internal static readonly ScalarListFn Instance = Closures.Unchanged; }
        internal static class SharedFoldersLabelVerticalAlignmentSetter { internal static readonly FSharpFunc<Forms.VerticalAlignment, ScalarListFn> Instance = LabelVerticalAlignmentSetter; }
        internal static class SharedFoldersLabelVerticalAlignDefault { internal static readonly ScalarListFn Instance = Closures.Unchanged; }
        internal static class SharedFoldersLabelVerticalAlignSetter { internal static readonly FSharpFunc<Forms.VerticalAlign, ScalarListFn> Instance = LabelVerticalAlignSetter; }
        internal static class SharedFoldersLabelWidgetsKept { internal static readonly Chooser Instance = Closures.Kept; }
        /// <summary>
        /// Font and cursor slots alias FontAttribute and CursorAttribute for the same TMsg.
        /// </summary>
        internal static class SharedFoldersLabelFont<TMsg> { internal static readonly FSharpFunc<WidgetBuilder<TMsg, IFont>, WidgetAttribute> Instance = FontAttribute<TMsg>.Map; }
        internal static class SharedFoldersLabelCursor<TMsg> { internal static readonly FSharpFunc<WidgetBuilder<TMsg, ICursor>, WidgetAttribute> Instance = CursorAttribute<TMsg>.Map; }
        /// <summary>
        /// Item slot pairs for the label inside the shared-folders block.
        /// </summary>
        internal static class SharedFoldersLabelItemHorizontalAlignmentDefault { internal static readonly ScalarListFn Instance = Closures.Unchanged; }
        internal static class SharedFoldersLabelItemHorizontalAlignmentSetter { internal static readonly FSharpFunc<Forms.HorizontalAlignment?, ScalarListFn> Instance = Closures.ItemHorizontalAlignment; }
        internal static class SharedFoldersLabelItemVerticalAlignmentDefault { internal static readonly ScalarListFn Instance = Closures.Unchanged; }
        internal static class SharedFoldersLabelItemVerticalAlignmentSetter { internal static readonly FSharpFunc<Forms.VerticalAlignment?, ScalarListFn> Instance = Closures.ItemVerticalAlignment; }
        internal static class SharedFoldersLabelItemExpandDefault { internal static readonly ScalarListFn Instance = Closures.Unchanged; }
        internal static class SharedFoldersLabelItemExpandSetter { internal static readonly FSharpFunc<bool, ScalarListFn> Instance = Closures.ItemExpand; }
        internal static class SharedFoldersLabelItemWidgetsKept { internal static readonly Chooser Instance = Closures.Kept; }
        /// <summary>
        /// Wraps the label as its item's Control; ItemLabelAttribute returns this same instance.
        /// </summary>
        internal static class SharedFoldersLabelItemControl<TMsg> { internal static readonly FSharpFunc<WidgetBuilder<TMsg, ILabel>, WidgetAttribute> Instance = Closures.Child<TMsg, ILabel>(StackLayoutItem.Control); }

        // View.BackButton.cs: the wizard's Back button.
        internal static class BackButtonTextDefault { internal static readonly ScalarListFn Instance = Closures.Unchanged; }
        /// <summary>
        /// Back button setters, each built by Closures.Adds from the Button attribute of the same
        /// name.
        /// </summary>
        internal static class BackButtonTextSetter { internal static readonly FSharpFunc<string, ScalarListFn> Instance = Closures.Adds<string>(Button.Text.WithValue); }
        internal static class BackButtonImageDefault { internal static readonly ScalarListFn Instance = Closures.Unchanged; }
        internal static class BackButtonImageSetter { internal static readonly FSharpFunc<Drawing.Image, ScalarListFn> Instance = Closures.Adds<Drawing.Image>(Button.Image.WithValue); }
        internal static class BackButtonImagePositionDefault { internal static readonly ScalarListFn Instance = Closures.Unchanged; }
        internal static class BackButtonImagePositionSetter { internal static readonly FSharpFunc<Forms.ButtonImagePosition, ScalarListFn> Instance = Closures.Adds<Forms.ButtonImagePosition>(Button.ImagePosition.WithValue); }
        internal static class BackButtonSizeDefault { internal static readonly ScalarListFn Instance = Closures.Unchanged; }
        internal static class BackButtonSizeSetter { internal static readonly FSharpFunc<Drawing.Size, ScalarListFn> Instance = Closures.Adds<Drawing.Size>(Button.Size.WithValue); }
        internal static class BackButtonMinimumSizeDefault { internal static readonly ScalarListFn Instance = Closures.Unchanged; }
        internal static class BackButtonMinimumSizeSetter { internal static readonly FSharpFunc<Drawing.Size, ScalarListFn> Instance = Closures.Adds<Drawing.Size>(Button.MinimumSize.WithValue); }
        internal static class BackButtonWidthDefault { internal static readonly ScalarListFn Instance = Closures.Unchanged; }
        internal static class BackButtonWidthSetter { internal static readonly FSharpFunc<int, ScalarListFn> Instance = Closures.Adds<int>(Button.Width.WithValue); }
        internal static class BackButtonHeightDefault { internal static readonly ScalarListFn Instance = Closures.Unchanged; }
        internal static class BackButtonHeightSetter { internal static readonly FSharpFunc<int, ScalarListFn> Instance = Closures.Adds<int>(Button.Height.WithValue); }
        internal static class BackButtonClickDefault { internal static readonly ScalarListFn Instance = Closures.Unchanged; }
        /// <summary>
        /// The click slot goes through AddsClick with the library's Button.Click definition rather
        /// than a locally defined event.
        /// </summary>
        internal static class BackButtonClickSetter<a> { internal static readonly FSharpFunc<FSharpFunc<Forms.Button, FSharpFunc<EventArgs, a>>, ScalarListFn> Instance = Closures.AddsClick<Forms.Button, a>(Button.Click); }
        internal static class BackButtonWidgetsKept { internal static readonly Chooser Instance = Closures.Kept; }
        internal static class BackButtonFont<a> { internal static readonly FSharpFunc<WidgetBuilder<a, IFont>, WidgetAttribute> Instance = FontAttribute<a>.Map; }
        internal static class BackButtonCursor<a> { internal static readonly FSharpFunc<WidgetBuilder<a, ICursor>, WidgetAttribute> Instance = CursorAttribute<a>.Map; }
        /// <summary>
        /// Reuses CheckedHandler's boxing function for the Enabled handler slot, since both take a
        /// bool-and-EventArgs handler.
        /// </summary>
        internal static class BackButtonEnabledHandler<a> { internal static readonly FSharpFunc<FSharpFunc<bool, FSharpFunc<EventArgs, a>>, FSharpFunc<bool, FSharpFunc<EventArgs, object>>> Instance = CheckedHandler<a>.Box; }
        internal static class BackButtonItemHorizontalAlignmentDefault { internal static readonly ScalarListFn Instance = Closures.Unchanged; }
        internal static class BackButtonItemHorizontalAlignmentSetter { internal static readonly FSharpFunc<Forms.HorizontalAlignment?, ScalarListFn> Instance = Closures.ItemHorizontalAlignment; }
        internal static class BackButtonItemVerticalAlignmentDefault { internal static readonly ScalarListFn Instance = Closures.Unchanged; }
        internal static class BackButtonItemVerticalAlignmentSetter { internal static readonly FSharpFunc<Forms.VerticalAlignment?, ScalarListFn> Instance = Closures.ItemVerticalAlignment; }
        internal static class BackButtonItemExpandDefault { internal static readonly ScalarListFn Instance = Closures.Unchanged; }
        internal static class BackButtonItemExpandSetter { internal static readonly FSharpFunc<bool, ScalarListFn> Instance = Closures.ItemExpand; }
        internal static class BackButtonItemWidgetsKept { internal static readonly Chooser Instance = Closures.Kept; }
        /// <summary>
        /// Places the compiled Back button as its stack layout item's Control.
        /// </summary>
        internal static class BackButtonItemControl<a> { internal static readonly FSharpFunc<WidgetBuilder<a, IButton>, WidgetAttribute> Instance = Closures.Child<a, IButton>(StackLayoutItem.Control); }

        /// <summary>The Back button's click: the wizard goes one page back.</summary>
        internal sealed class BackClick<a> : OptimizedClosures.FSharpFunc<Forms.Button, EventArgs, object>
        {
            /// <summary>
            /// Turns SetupBack into the caller's message type.
            /// </summary>
            internal readonly FSharpFunc<Types.Msg, a> msgMap;

            internal BackClick(FSharpFunc<Types.Msg, a> msgMap)
            {
                this.msgMap = msgMap;
            }

            /// <summary>
            /// The mapped message is returned as object to match the two-argument closure type this
            /// class derives from; sender and args are not read.
            /// </summary>
            public override object Invoke(Forms.Button sender, EventArgs args) => msgMap.Invoke(Types.Msg.SetupBack);
        }

        internal sealed partial class UnchangedScalars
        {
            /// <summary>
            /// Hands back the list it is given through F#'s Operators.Identity, which is the same
            /// behaviour as Closures.Unchanged.
            /// </summary>
            public override ScalarList Invoke(ScalarList x) => Operators.Identity(x);
        }
    }
}
