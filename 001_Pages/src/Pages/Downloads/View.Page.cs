using System;
using Fabulous;
using Fabulous.Eto;
using Microsoft.FSharp.Core;
using static Pages.Downloads.Types;
using ScalarList = Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>;
using ScalarListUpdate = Microsoft.FSharp.Core.FSharpFunc<Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>, Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>>;
using Helpers = Fabulous.Eto.LayoutHelpers;
using Forms = Eto.Forms;
using Drawing = Eto.Drawing;

namespace Pages.Downloads
{
    public static partial class View
    {
        /// <summary>
        /// The page: one row per download, top to bottom, in the download manager's order.
        /// </summary>
        public static WidgetBuilder<TMsg, IStackLayout> view<TMsg>(Model model, FSharpFunc<Msg, TMsg> msgMap)
        {
            var rows = new Content<TMsg>(Fabulous.StackAllocatedCollections.MutStackArray1.T<Widget>.Empty);
            foreach (var row in model.Rows)
                rows = combine(rows, downloadRow(msgMap, row));
            return run(Helpers.stackLayout<TMsg>(null, FSharpOption<Forms.HorizontalAlignment>.Some(Forms.HorizontalAlignment.Stretch), null, FSharpOption<Forms.Orientation>.Some(Forms.Orientation.Vertical), null), rows);
        }

        /// <summary>A click on the row sends no message; the row's button carries its actions.</summary>
        internal sealed class RowMouseDown<a> : OptimizedClosures.FSharpFunc<Forms.Control, Forms.MouseEventArgs, object>
        {
            internal RowMouseDown(FSharpFunc<Msg, a> msgMap, RowData data) { }

            public override object Invoke(Forms.Control control, Forms.MouseEventArgs args) => null;
        }

        /// <summary>The row's button: the row's action message, mapped into the caller's message.</summary>
        internal sealed class RowActionClick<TMsg> : OptimizedClosures.FSharpFunc<Forms.Button, EventArgs, object>
        {
            internal readonly FSharpFunc<Msg, TMsg> msgMap;
            internal readonly RowData data;

            internal RowActionClick(FSharpFunc<Msg, TMsg> msgMap, RowData data)
            {
                this.msgMap = msgMap;
                this.data = data;
            }

            public override object Invoke(Forms.Button button, EventArgs args) => msgMap.Invoke(Msg.NewRowAction(data));
        }

        /// <summary>The default for an unset option: the scalar list as it is.</summary>
        internal abstract class KeepScalars : ScalarListUpdate
        {
            public override ScalarList Invoke(ScalarList scalars) => scalars;
        }

        /// <summary>A set option: its value as one more scalar.</summary>
        internal abstract class AddScalar<T> : FSharpFunc<T, ScalarListUpdate>
        {
            protected abstract ScalarAttribute attribute(T value);

            public override ScalarListUpdate Invoke(T value) =>
                FuncConvert.FromFunc<ScalarList, ScalarList>(scalars => ScalarList.add(ref scalars, attribute(value)));
        }

        /// <summary>Choose's selector for options that already hold a widget attribute.</summary>
        internal abstract class KeepWidgetAttribute : FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>>
        {
            public override FSharpOption<WidgetAttribute> Invoke(FSharpOption<WidgetAttribute> attribute) => attribute;
        }

        /// <summary>A child builder compiled under one widget attribute key.</summary>
        internal abstract class ChildAttribute<TMsg, TMarker> : FSharpFunc<WidgetBuilder<TMsg, TMarker>, WidgetAttribute>
        {
            protected abstract int key { get; }

            public override WidgetAttribute Invoke(WidgetBuilder<TMsg, TMarker> builder) => new WidgetAttribute(key, builder.Compile());
        }

        internal sealed class cne : KeepScalars { internal static readonly cne hru = new cne(); }
        internal sealed class cng : KeepScalars { internal static readonly cng hrw = new cng(); }
        internal sealed class cni : KeepScalars { internal static readonly cni hry = new cni(); }
        internal sealed class cnk : KeepScalars { internal static readonly cnk hsa = new cnk(); }
        internal sealed class cnm : KeepScalars { internal static readonly cnm hsc = new cnm(); }
        internal sealed class cno : KeepScalars { internal static readonly cno hse = new cno(); }
        internal sealed class cnq : KeepScalars { internal static readonly cnq hsg = new cnq(); }
        internal sealed class cns : KeepScalars { internal static readonly cns hsi = new cns(); }
        internal sealed class cnz : KeepScalars { internal static readonly cnz hsn = new cnz(); }
        internal sealed class cob : KeepScalars { internal static readonly cob hsp = new cob(); }
        internal sealed class cod : KeepScalars { internal static readonly cod hsr = new cod(); }

        internal sealed class cnf : AddScalar<string>
        {
            internal static readonly cnf hrv = new cnf();
            protected override ScalarAttribute attribute(string value) => Fabulous.Eto.Button.Text.WithValue(value);
        }

        internal sealed class cnh : AddScalar<Drawing.Image>
        {
            internal static readonly cnh hrx = new cnh();
            protected override ScalarAttribute attribute(Drawing.Image value) => Fabulous.Eto.Button.Image.WithValue(value);
        }

        internal sealed class cnj : AddScalar<Forms.ButtonImagePosition>
        {
            internal static readonly cnj hrz = new cnj();
            protected override ScalarAttribute attribute(Forms.ButtonImagePosition value) => Fabulous.Eto.Button.ImagePosition.WithValue(value);
        }

        internal sealed class cnl : AddScalar<Drawing.Size>
        {
            internal static readonly cnl hsb = new cnl();
            protected override ScalarAttribute attribute(Drawing.Size value) => Fabulous.Eto.Button.Size.WithValue(value);
        }

        internal sealed class cnn : AddScalar<Drawing.Size>
        {
            internal static readonly cnn hsd = new cnn();
            protected override ScalarAttribute attribute(Drawing.Size value) => Fabulous.Eto.Button.MinimumSize.WithValue(value);
        }

        internal sealed class cnp : AddScalar<int>
        {
            internal static readonly cnp hsf = new cnp();
            protected override ScalarAttribute attribute(int value) => Fabulous.Eto.Button.Width.WithValue(value);
        }

        internal sealed class cnr : AddScalar<int>
        {
            internal static readonly cnr hsh = new cnr();
            protected override ScalarAttribute attribute(int value) => Fabulous.Eto.Button.Height.WithValue(value);
        }

        internal sealed class cnu<TMsg> : AddScalar<FSharpFunc<Forms.Button, FSharpFunc<EventArgs, TMsg>>>
        {
            internal static readonly cnu<TMsg> hsj = new cnu<TMsg>();
            protected override ScalarAttribute attribute(FSharpFunc<Forms.Button, FSharpFunc<EventArgs, TMsg>> value) =>
                Fabulous.Eto.Button.Click.WithValue(FuncConvert.FromFunc<Forms.Button, EventArgs, object>((button, args) => value.Invoke(button).Invoke(args)));
        }

        internal sealed class coa : AddScalar<Forms.HorizontalAlignment?>
        {
            internal static readonly coa hso = new coa();
            protected override ScalarAttribute attribute(Forms.HorizontalAlignment? value) => Fabulous.Eto.StackLayoutItem.HorizontalAlignment<object>().WithValue(value);
        }

        internal sealed class coc : AddScalar<Forms.VerticalAlignment?>
        {
            internal static readonly coc hsq = new coc();
            protected override ScalarAttribute attribute(Forms.VerticalAlignment? value) => Fabulous.Eto.StackLayoutItem.VerticalAlignment<object>().WithValue(value);
        }

        internal sealed class coe : AddScalar<bool>
        {
            internal static readonly coe hss = new coe();
            protected override ScalarAttribute attribute(bool value) => Fabulous.Eto.StackLayoutItem.Expand.WithValue(value);
        }

        internal sealed class cnv : KeepWidgetAttribute { internal static readonly cnv hsk = new cnv(); }
        internal sealed class cof : KeepWidgetAttribute { internal static readonly cof hst = new cof(); }

        internal sealed class cnw<TMsg> : ChildAttribute<TMsg, IFont>
        {
            internal static readonly cnw<TMsg> hsl = new cnw<TMsg>();
            protected override int key => CommonControl.Font.Key;
        }

        internal sealed class cnx<TMsg> : ChildAttribute<TMsg, ICursor>
        {
            internal static readonly cnx<TMsg> hsm = new cnx<TMsg>();
            protected override int key => Fabulous.Eto.Control.Cursor.Key;
        }

        internal sealed class cog<TMsg> : ChildAttribute<TMsg, IButton>
        {
            internal static readonly cog<TMsg> hsu = new cog<TMsg>();
            protected override int key => Fabulous.Eto.StackLayoutItem.Control.Key;
        }
    }
}
