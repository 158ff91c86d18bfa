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
        internal static class Closures
        {
            internal static readonly ScalarListFn Unchanged = FSharpFunc<ScalarList, ScalarList>.FromConverter(list => list);

            internal static readonly Chooser Kept = FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>>.FromConverter(attribute => attribute);

            internal static FSharpFunc<T, ScalarListFn> Adds<T>(Func<T, ScalarAttribute> attribute) =>
                FSharpFunc<T, ScalarListFn>.FromConverter(value => FSharpFunc<ScalarList, ScalarList>.FromConverter(list => ScalarList.add(ref list, attribute(value))));

            internal static FSharpFunc<WidgetBuilder<TMsg, TMarker>, WidgetAttribute> Child<TMsg, TMarker>(WidgetAttributeDefinition definition) =>
                FSharpFunc<WidgetBuilder<TMsg, TMarker>, WidgetAttribute>.FromConverter(builder => definition.WithValue(builder.Compile()));

            internal static FSharpFunc<FSharpFunc<TSender, FSharpFunc<EventArgs, TMsg>>, ScalarListFn> AddsClick<TSender, TMsg>(ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<FSharpFunc<TSender, FSharpFunc<EventArgs, object>>> click) =>
                Adds<FSharpFunc<TSender, FSharpFunc<EventArgs, TMsg>>>(handler => click.WithValue(Build.Box(handler)));

            internal static readonly FSharpFunc<Forms.HorizontalAlignment?, ScalarListFn> ItemHorizontalAlignment = Adds<Forms.HorizontalAlignment?>(StackLayoutItem.HorizontalAlignment<object>().WithValue);
            internal static readonly FSharpFunc<Forms.VerticalAlignment?, ScalarListFn> ItemVerticalAlignment = Adds<Forms.VerticalAlignment?>(StackLayoutItem.VerticalAlignment<object>().WithValue);
            internal static readonly FSharpFunc<bool, ScalarListFn> ItemExpand = Adds<bool>(StackLayoutItem.Expand.WithValue);

            internal static readonly ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<FSharpFunc<Forms.RadioButton, FSharpFunc<EventArgs, object>>> RadioButtonClick =
                Define.Event<Forms.RadioButton, EventArgs>("RadioButton_Click", (control, handler) => control.Click += handler);
        }

        // View.ThemeChoice.cs: the theme radio button.
        internal sealed class CheckedChanged<TMsg> : OptimizedClosures.FSharpFunc<bool, EventArgs, TMsg>
        {
            internal readonly FSharpFunc<Types.Msg, TMsg> msgMap;
            internal readonly WelsaRen.CoreTypes.Theme theme;

            internal CheckedChanged(FSharpFunc<Types.Msg, TMsg> msgMap, WelsaRen.CoreTypes.Theme theme)
            {
                this.msgMap = msgMap;
                this.theme = theme;
            }

            /// <summary>Checking the button chooses its theme; the button that loses the check sends nothing.</summary>
            public override TMsg Invoke(bool isChecked, EventArgs args) => isChecked ? msgMap.Invoke(Types.Msg.NewThemeChange(theme)) : default;
        }

        internal static class TextAttribute
        {
            internal static readonly ScalarListFn Skip = Closures.Unchanged;
            internal static readonly FSharpFunc<string, ScalarListFn> Add = Closures.Adds<string>(TextControl.Text.WithValue);
        }

        internal static class ClickAttribute
        {
            internal static readonly ScalarListFn Skip = Closures.Unchanged;
        }

        internal static class ClickAttribute<TMsg>
        {
            internal static readonly FSharpFunc<FSharpFunc<Forms.RadioButton, FSharpFunc<EventArgs, TMsg>>, ScalarListFn> Add = Closures.AddsClick<Forms.RadioButton, TMsg>(Closures.RadioButtonClick);
        }

        internal static class CheckedHandler<TMsg>
        {
            internal static readonly FSharpFunc<FSharpFunc<bool, FSharpFunc<EventArgs, TMsg>>, FSharpFunc<bool, FSharpFunc<EventArgs, object>>> Box =
                FSharpFunc<FSharpFunc<bool, FSharpFunc<EventArgs, TMsg>>, FSharpFunc<bool, FSharpFunc<EventArgs, object>>>.FromConverter(Build.Box);
        }

        internal static class RadioButtonAttributes
        {
            internal static readonly Chooser Keep = Closures.Kept;
        }

        internal static class FontAttribute<TMsg>
        {
            internal static readonly FSharpFunc<WidgetBuilder<TMsg, IFont>, WidgetAttribute> Map = Closures.Child<TMsg, IFont>(CommonControl.Font);
        }

        internal static class CursorAttribute<TMsg>
        {
            internal static readonly FSharpFunc<WidgetBuilder<TMsg, ICursor>, WidgetAttribute> Map = Closures.Child<TMsg, ICursor>(Control.Cursor);
        }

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
            internal static readonly FSharpFunc<WidgetBuilder<TMsg, IRadioButton>, WidgetAttribute> Map = Closures.Child<TMsg, IRadioButton>(StackLayoutItem.Control);
        }

        /// <summary>
        /// The theme radio buttons share one group, so checking one unchecks the other (a radio
        /// button alone in its group cannot be unchecked on GTK).
        /// </summary>
        internal static readonly int ThemeRadioButtonKey = new WidgetDefinition("ThemeRadioButton", _ =>
            themeGroup = themeGroup == null ? new Forms.RadioButton() : new Forms.RadioButton(themeGroup)).Key;

        private static Forms.RadioButton themeGroup;

        // View.DeviceName.cs: the device-name block.
        internal static readonly FSharpFunc<string, ScalarListFn> LabelTextSetter = Closures.Adds<string>(Label.Text.WithValue);
        internal static readonly FSharpFunc<Forms.WrapMode, ScalarListFn> LabelWrapSetter = Closures.Adds<Forms.WrapMode>(Label.Wrap.WithValue);
        internal static readonly FSharpFunc<Forms.TextAlignment, ScalarListFn> LabelTextAlignmentSetter = Closures.Adds<Forms.TextAlignment>(Label.TextAlignment.WithValue);
        internal static readonly FSharpFunc<Forms.HorizontalAlign, ScalarListFn> LabelHorizontalAlignSetter = Closures.Adds<Forms.HorizontalAlign>(Label.HorizontalAlign.WithValue);
        internal static readonly FSharpFunc<Forms.VerticalAlignment, ScalarListFn> LabelVerticalAlignmentSetter = Closures.Adds<Forms.VerticalAlignment>(Label.VerticalAlignment.WithValue);
        internal static readonly FSharpFunc<Forms.VerticalAlign, ScalarListFn> LabelVerticalAlignSetter = Closures.Adds<Forms.VerticalAlign>(Label.VerticalAlign.WithValue);
        internal static readonly FSharpFunc<Forms.HorizontalAlignment?, ScalarListFn> ItemHorizontalAlignmentSetter = Closures.ItemHorizontalAlignment;
        internal static readonly FSharpFunc<Forms.VerticalAlignment?, ScalarListFn> ItemVerticalAlignmentSetter = Closures.ItemVerticalAlignment;
        internal static readonly FSharpFunc<bool, ScalarListFn> ItemExpandSetter = Closures.ItemExpand;

        internal static FSharpFunc<WidgetBuilder<a, IFont>, WidgetAttribute> LabelFontAttribute<a>() => FontAttribute<a>.Map;

        internal static FSharpFunc<WidgetBuilder<a, ICursor>, WidgetAttribute> LabelCursorAttribute<a>() => CursorAttribute<a>.Map;

        internal static FSharpFunc<WidgetBuilder<a, ILabel>, WidgetAttribute> ItemLabelAttribute<a>() => dyx<a>.iyc;

        // View.SharedFolders.cs: the shared-folders block.
        internal static class dxt { internal static readonly ScalarListFn iwy = Closures.Unchanged; }
        internal static class dxu { internal static readonly FSharpFunc<Forms.HorizontalAlignment?, ScalarListFn> iwz = Closures.ItemHorizontalAlignment; }
        internal static class dxv { internal static readonly ScalarListFn ixa = Closures.Unchanged; }
        internal static class dxw { internal static readonly FSharpFunc<Forms.VerticalAlignment?, ScalarListFn> ixb = Closures.ItemVerticalAlignment; }
        internal static class dxx { internal static readonly ScalarListFn ixc = Closures.Unchanged; }
        internal static class dxy { internal static readonly FSharpFunc<bool, ScalarListFn> ixd = Closures.ItemExpand; }
        internal static class dxz { internal static readonly Chooser ixe = Closures.Kept; }
        internal static class dya<TMsg> { internal static readonly FSharpFunc<WidgetBuilder<TMsg, IStackLayout>, WidgetAttribute> ixf = Closures.Child<TMsg, IStackLayout>(StackLayoutItem.Control); }
        internal static class dyb { internal static readonly ScalarListFn ixg = Closures.Unchanged; }
        internal static class dyc { internal static readonly FSharpFunc<string, ScalarListFn> ixh = LabelTextSetter; }
        internal static class dyd { internal static readonly ScalarListFn ixi = Closures.Unchanged; }
        internal static class dye { internal static readonly FSharpFunc<Forms.WrapMode, ScalarListFn> ixj = LabelWrapSetter; }
        internal static class dyf { internal static readonly ScalarListFn ixk = Closures.Unchanged; }
        internal static class dyg { internal static readonly FSharpFunc<Forms.TextAlignment, ScalarListFn> ixl = LabelTextAlignmentSetter; }
        internal static class dyh { internal static readonly ScalarListFn ixm = Closures.Unchanged; }
        internal static class dyi { internal static readonly FSharpFunc<Forms.HorizontalAlign, ScalarListFn> ixn = LabelHorizontalAlignSetter; }
        internal static class dyj { internal static readonly ScalarListFn ixo = Closures.Unchanged; }
        internal static class dyk { internal static readonly FSharpFunc<Forms.VerticalAlignment, ScalarListFn> ixp = LabelVerticalAlignmentSetter; }
        internal static class dyl { internal static readonly ScalarListFn ixq = Closures.Unchanged; }
        internal static class dym { internal static readonly FSharpFunc<Forms.VerticalAlign, ScalarListFn> ixr = LabelVerticalAlignSetter; }
        internal static class dyn { internal static readonly Chooser ixs = Closures.Kept; }
        internal static class dyo<TMsg> { internal static readonly FSharpFunc<WidgetBuilder<TMsg, IFont>, WidgetAttribute> ixt = FontAttribute<TMsg>.Map; }
        internal static class dyp<TMsg> { internal static readonly FSharpFunc<WidgetBuilder<TMsg, ICursor>, WidgetAttribute> ixu = CursorAttribute<TMsg>.Map; }
        internal static class dyq { internal static readonly ScalarListFn ixv = Closures.Unchanged; }
        internal static class dyr { internal static readonly FSharpFunc<Forms.HorizontalAlignment?, ScalarListFn> ixw = Closures.ItemHorizontalAlignment; }
        internal static class dys { internal static readonly ScalarListFn ixx = Closures.Unchanged; }
        internal static class dyt { internal static readonly FSharpFunc<Forms.VerticalAlignment?, ScalarListFn> ixy = Closures.ItemVerticalAlignment; }
        internal static class dyu { internal static readonly ScalarListFn ixz = Closures.Unchanged; }
        internal static class dyv { internal static readonly FSharpFunc<bool, ScalarListFn> iya = Closures.ItemExpand; }
        internal static class dyw { internal static readonly Chooser iyb = Closures.Kept; }
        internal static class dyx<TMsg> { internal static readonly FSharpFunc<WidgetBuilder<TMsg, ILabel>, WidgetAttribute> iyc = Closures.Child<TMsg, ILabel>(StackLayoutItem.Control); }

        // View.BackButton.cs: the wizard's Back button.
        internal static class dzi { internal static readonly ScalarListFn iyn = Closures.Unchanged; }
        internal static class dzj { internal static readonly FSharpFunc<string, ScalarListFn> iyo = Closures.Adds<string>(Button.Text.WithValue); }
        internal static class dzk { internal static readonly ScalarListFn iyp = Closures.Unchanged; }
        internal static class dzl { internal static readonly FSharpFunc<Drawing.Image, ScalarListFn> iyq = Closures.Adds<Drawing.Image>(Button.Image.WithValue); }
        internal static class dzm { internal static readonly ScalarListFn iyr = Closures.Unchanged; }
        internal static class dzn { internal static readonly FSharpFunc<Forms.ButtonImagePosition, ScalarListFn> iys = Closures.Adds<Forms.ButtonImagePosition>(Button.ImagePosition.WithValue); }
        internal static class dzo { internal static readonly ScalarListFn iyt = Closures.Unchanged; }
        internal static class dzp { internal static readonly FSharpFunc<Drawing.Size, ScalarListFn> iyu = Closures.Adds<Drawing.Size>(Button.Size.WithValue); }
        internal static class dzq { internal static readonly ScalarListFn iyv = Closures.Unchanged; }
        internal static class dzr { internal static readonly FSharpFunc<Drawing.Size, ScalarListFn> iyw = Closures.Adds<Drawing.Size>(Button.MinimumSize.WithValue); }
        internal static class dzs { internal static readonly ScalarListFn iyx = Closures.Unchanged; }
        internal static class dzt { internal static readonly FSharpFunc<int, ScalarListFn> iyy = Closures.Adds<int>(Button.Width.WithValue); }
        internal static class dzu { internal static readonly ScalarListFn iyz = Closures.Unchanged; }
        internal static class dzv { internal static readonly FSharpFunc<int, ScalarListFn> iza = Closures.Adds<int>(Button.Height.WithValue); }
        internal static class dzw { internal static readonly ScalarListFn izb = Closures.Unchanged; }
        internal static class dzy<a> { internal static readonly FSharpFunc<FSharpFunc<Forms.Button, FSharpFunc<EventArgs, a>>, ScalarListFn> izc = Closures.AddsClick<Forms.Button, a>(Button.Click); }
        internal static class dzz { internal static readonly Chooser izd = Closures.Kept; }
        internal static class eaa<a> { internal static readonly FSharpFunc<WidgetBuilder<a, IFont>, WidgetAttribute> ize = FontAttribute<a>.Map; }
        internal static class eab<a> { internal static readonly FSharpFunc<WidgetBuilder<a, ICursor>, WidgetAttribute> izf = CursorAttribute<a>.Map; }
        internal static class eac<a> { internal static readonly FSharpFunc<FSharpFunc<bool, FSharpFunc<EventArgs, a>>, FSharpFunc<bool, FSharpFunc<EventArgs, object>>> izg = CheckedHandler<a>.Box; }
        internal static class eae { internal static readonly ScalarListFn izh = Closures.Unchanged; }
        internal static class eaf { internal static readonly FSharpFunc<Forms.HorizontalAlignment?, ScalarListFn> izi = Closures.ItemHorizontalAlignment; }
        internal static class eag { internal static readonly ScalarListFn izj = Closures.Unchanged; }
        internal static class eah { internal static readonly FSharpFunc<Forms.VerticalAlignment?, ScalarListFn> izk = Closures.ItemVerticalAlignment; }
        internal static class eai { internal static readonly ScalarListFn izl = Closures.Unchanged; }
        internal static class eaj { internal static readonly FSharpFunc<bool, ScalarListFn> izm = Closures.ItemExpand; }
        internal static class eak { internal static readonly Chooser izn = Closures.Kept; }
        internal static class eal<a> { internal static readonly FSharpFunc<WidgetBuilder<a, IButton>, WidgetAttribute> izo = Closures.Child<a, IButton>(StackLayoutItem.Control); }

        /// <summary>The Back button's click: the wizard goes one page back.</summary>
        internal sealed class BackClick<a> : OptimizedClosures.FSharpFunc<Forms.Button, EventArgs, object>
        {
            internal readonly FSharpFunc<Types.Msg, a> msgMap;

            internal BackClick(FSharpFunc<Types.Msg, a> msgMap)
            {
                this.msgMap = msgMap;
            }

            public override object Invoke(Forms.Button sender, EventArgs args) => msgMap.Invoke(Types.Msg.SetupBack);
        }

        internal sealed partial class cye
        {
            public override ScalarList Invoke(ScalarList x) => Operators.Identity(x);
        }
    }
}
