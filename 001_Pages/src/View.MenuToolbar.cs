/*
 * Builds Eto menu and toolbar widgets through Fabulous builders, and pushes model changes onto the
 * UI thread of a stored form. Each builder carries a tuple of scalar attributes, widget attributes
 * and widget collections, and addScalar grows the scalar part one attribute at a time before
 * Compile turns the builder into a widget. fileMenu and toolbarItems each return Content holding
 * exactly one compiled widget. The nested singleton function classes come in pairs: the Default
 * ones hand their input back unchanged, while the Set ones append one layout, image or cursor
 * attribute, so a caller can either set a property or leave it out.
 */
using Eto.Forms;
using Fabulous;
using Shared;
using System;
using Pages;
using Microsoft.FSharp.Core;
using Scalars = Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>;
using WidgetArray = Fabulous.StackAllocatedCollections.MutStackArray1.T<Fabulous.Widget>;

public static partial class View
{
    /// <summary>
    /// Stays null until assigned elsewhere; updateForm does nothing while it is null.
    /// </summary>
    public static Form form { get; set; }

    /// <summary>
    /// Returns a new builder with the same key; only the scalar list changes, because Scalars.add
    /// works on the deconstructed local copy and the widget and collection parts pass through as
    /// they are.
    /// </summary>
    private static WidgetBuilder<Types.Msg, TMarker> addScalar<TMarker>(WidgetBuilder<Types.Msg, TMarker> builder, ScalarAttribute attribute)
    {
        var (scalars, widgets, collections) = builder.Attributes;
        return new WidgetBuilder<Types.Msg, TMarker>(builder.Key, (Scalars.add(ref scalars, attribute), widgets, collections));
    }

    internal static Content<Types.Msg> fileMenu(Unit unitVar)
    {
        // The menu's children go under the ButtonMenuItem Items collection key, and the menu
        // starts with no scalars.
        var menu = new CollectionBuilder<Types.Msg, Fabulous.Eto.IButtonMenuItem, Fabulous.Eto.IControl>(
            Fabulous.Eto.ButtonMenuItem.WidgetKey, Scalars.empty(), Fabulous.Eto.ButtonMenuItem.Items);

        WidgetArray children = new Content<Types.Msg>(WidgetArray.Empty).Widgets;
        ValueTuple<ushort, Fabulous.Widget[]> items;
        // Turns the stack array into the (count, array) pair that a collection attribute takes:
        // tag 1 wraps the single widget in a one-element array, tag 2 already holds the pair, and
        // any other tag gives count 0 with a null array.
        switch (children.Tag)
        {
            case 1:
                items = new ValueTuple<ushort, Fabulous.Widget[]>(1, new Fabulous.Widget[] { children.one });
                break;
            case 2:
                items = children.Item;
                break;
            default:
                items = new ValueTuple<ushort, Fabulous.Widget[]>(0, null);
                break;
        }

        // One collection attribute holds every child; it is keyed by the menu's Items key, so the
        // children end up as the menu's items.
        var collections = new WidgetCollectionAttribute[] { new WidgetCollectionAttribute(menu.Attr.Key, items) };
        // No widget attributes are set, so that slot is ValueNone while the collection slot is
        // filled.
        var builder = new WidgetBuilder<Types.Msg, Fabulous.Eto.IButtonMenuItem>(menu.WidgetKey,
            (menu.Scalars, FSharpValueOption<WidgetAttribute[]>.ValueNone, FSharpValueOption<WidgetCollectionAttribute[]>.NewValueSome(collections)));
        // In Eto menu text the ampersand marks the next letter as the access key.
        builder = addScalar(builder, new ScalarAttribute(Fabulous.Eto.MenuItem.Text.Key, "&File", 0ul));
        // Compile fixes the builder into a widget, which is then wrapped as single-item content.
        return new Content<Types.Msg>(WidgetArray.NewOne(builder.Compile()));
    }

    internal static Content<Types.Msg> toolbarItems(Unit unitVar)
    {
        var builder = new WidgetBuilder<Types.Msg, Fabulous.Eto.IButtonToolItem>(Fabulous.Eto.ButtonToolItem.WidgetKey,
            (Scalars.empty(), FSharpValueOption<WidgetAttribute[]>.ValueNone, FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));
        // The icon comes from the shared UI dependencies, called with an empty string and the Home
        // icon value.
        Eto.Drawing.Image homeIcon = FSharpFunc<string, Shared.Icon>.InvokeFast(Helper.uiDependencies.GetIcon, "", Shared.Icon.Home);
        builder = addScalar(builder, new ScalarAttribute(Fabulous.Eto.ToolItem.Image.Key, homeIcon, 0ul));
        builder = addScalar(builder, new ScalarAttribute(Fabulous.Eto.ToolItem.Text.Key, "Home", 0ul));
        // The click handler is the shared HomeClick instance, so every build passes the same
        // function object.
        builder = addScalar(builder, new ScalarAttribute(Fabulous.Eto.ToolItem.Click.Key, View.HomeClick.Instance, 0ul));
        // A boolean is stored in the numeric slot with no object value, 1 meaning true, the same
        // encoding SetAlignLabels uses.
        builder = addScalar(builder, new ScalarAttribute(Fabulous.Eto.ToolItem.Enabled.Key, null, 1ul));
        return new Content<Types.Msg>(WidgetArray.NewOne(builder.Compile()));
    }

    internal static void updateForm(Types.Model model, Unit unitVar0)
    {
        if (!(form is null))
        {
            // Application.Instance.Invoke runs the FormUpdate delegate on the UI thread, so the
            // form is changed there and not on the calling thread.
            Application.Instance.Invoke(new Action(new View.FormUpdate(model).Invoke));
            return;
        }
    }

    /// <summary>
    /// Lifts a settings page message into the app-level Msg, for example so settings views can
    /// dispatch into the main update loop.
    /// </summary>
    internal sealed class SettingsMsgWrap : FSharpFunc<Pages.Settings.Types.Msg, Types.Msg>
    {
        internal static readonly SettingsMsgWrap Instance = new SettingsMsgWrap();

        public override Types.Msg Invoke(Pages.Settings.Types.Msg msg)
        {
            return Types.Msg.NewSettingsMsg(msg);
        }
    }

    /// <summary>
    /// Each Default class has one shared instance and returns its input, so choosing it leaves that
    /// property unset on the widget.
    /// </summary>
    internal sealed class DefaultOrientation : FSharpFunc<Scalars, Scalars>
    {
        internal static readonly DefaultOrientation Instance = new DefaultOrientation();

        public override Scalars Invoke(Scalars x)
        {
            return Operators.Identity(x);
        }
    }

    /// <summary>
    /// Each Set class appends one attribute to the given list and returns the grown list; reference
    /// values such as an orientation go in the object slot with a numeric value of 0.
    /// </summary>
    internal sealed class SetOrientation : OptimizedClosures.FSharpFunc<Orientation, Scalars, Scalars>
    {
        internal static readonly SetOrientation Instance = new SetOrientation();

        public override Scalars Invoke(Orientation param, Scalars stackList)
        {
            return Scalars.add(ref stackList, new ScalarAttribute(Fabulous.Eto.StackLayout.Orientation.Key, param, 0ul));
        }
    }

    internal sealed class DefaultSpacing : FSharpFunc<Scalars, Scalars>
    {
        internal static readonly DefaultSpacing Instance = new DefaultSpacing();

        public override Scalars Invoke(Scalars x)
        {
            return Operators.Identity(x);
        }
    }

    internal sealed class SetSpacing : OptimizedClosures.FSharpFunc<int, Scalars, Scalars>
    {
        internal static readonly SetSpacing Instance = new SetSpacing();

        public override Scalars Invoke(int param, Scalars stackList)
        {
            // Spacing is kept as a number and not as an object, so a spacing of 5 is stored as 5ul
            // with a null object value.
            return Scalars.add(ref stackList, new ScalarAttribute(Fabulous.Eto.StackLayout.Spacing.Key, null, (ulong)param));
        }
    }

    internal sealed class DefaultHorizontalAlignment : FSharpFunc<Scalars, Scalars>
    {
        internal static readonly DefaultHorizontalAlignment Instance = new DefaultHorizontalAlignment();

        public override Scalars Invoke(Scalars x)
        {
            return Operators.Identity(x);
        }
    }

    internal sealed class SetHorizontalAlignment : OptimizedClosures.FSharpFunc<HorizontalAlignment, Scalars, Scalars>
    {
        internal static readonly SetHorizontalAlignment Instance = new SetHorizontalAlignment();

        public override Scalars Invoke(HorizontalAlignment param, Scalars stackList)
        {
            return Scalars.add(ref stackList, new ScalarAttribute(Fabulous.Eto.StackLayout.HorizontalContentAlignment.Key, param, 0ul));
        }
    }

    internal sealed class DefaultVerticalAlignment : FSharpFunc<Scalars, Scalars>
    {
        internal static readonly DefaultVerticalAlignment Instance = new DefaultVerticalAlignment();

        public override Scalars Invoke(Scalars x)
        {
            return Operators.Identity(x);
        }
    }

    internal sealed class SetVerticalAlignment : OptimizedClosures.FSharpFunc<VerticalAlignment, Scalars, Scalars>
    {
        internal static readonly SetVerticalAlignment Instance = new SetVerticalAlignment();

        public override Scalars Invoke(VerticalAlignment param, Scalars stackList)
        {
            return Scalars.add(ref stackList, new ScalarAttribute(Fabulous.Eto.StackLayout.VerticalContentAlignment.Key, param, 0ul));
        }
    }

    internal sealed class DefaultAlignLabels : FSharpFunc<Scalars, Scalars>
    {
        internal static readonly DefaultAlignLabels Instance = new DefaultAlignLabels();

        public override Scalars Invoke(Scalars x)
        {
            return Operators.Identity(x);
        }
    }

    internal sealed class SetAlignLabels : OptimizedClosures.FSharpFunc<bool, Scalars, Scalars>
    {
        internal static readonly SetAlignLabels Instance = new SetAlignLabels();

        public override Scalars Invoke(bool param, Scalars stackList)
        {
            // Maps true to 1 and false to 0 so the flag fits the numeric slot of the scalar.
            ulong value = param ? 1UL : 0UL;
            return Scalars.add(ref stackList, new ScalarAttribute(Fabulous.Eto.StackLayout.AlignLabels.Key, null, value));
        }
    }

    internal sealed class DefaultImage : FSharpFunc<Scalars, Scalars>
    {
        internal static readonly DefaultImage Instance = new DefaultImage();

        public override Scalars Invoke(Scalars x)
        {
            return Operators.Identity(x);
        }
    }

    internal sealed class SetImage : OptimizedClosures.FSharpFunc<Eto.Drawing.Image, Scalars, Scalars>
    {
        internal static readonly SetImage Instance = new SetImage();

        public override Scalars Invoke(Eto.Drawing.Image param, Scalars stackList)
        {
            return Scalars.add(ref stackList, new ScalarAttribute(Fabulous.Eto.ImageView.Image.Key, param, 0ul));
        }
    }

    /// <summary>
    /// Returns the optional cursor attribute unchanged, whether it holds a value or is None.
    /// </summary>
    internal sealed class DefaultCursor : FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>>
    {
        internal static readonly DefaultCursor Instance = new DefaultCursor();

        public override FSharpOption<WidgetAttribute> Invoke(FSharpOption<WidgetAttribute> x)
        {
            return x;
        }
    }

    internal sealed class SetCursor : FSharpFunc<WidgetBuilder<Types.Msg, Fabulous.Eto.ICursor>, WidgetAttribute>
    {
        internal static readonly SetCursor Instance = new SetCursor();

        public override WidgetAttribute Invoke(WidgetBuilder<Types.Msg, Fabulous.Eto.ICursor> param)
        {
            // The cursor builder is compiled into its own widget and attached under the Control
            // Cursor key as a widget attribute, not a scalar.
            return new WidgetAttribute(Fabulous.Eto.Control.Cursor.Key, param.Compile());
        }
    }

    /// <summary>
    /// Passes a scalar list through untouched, as the default when no extra scalars are given.
    /// </summary>
    internal sealed class DefaultScalars : FSharpFunc<Scalars, Scalars>
    {
        internal static readonly DefaultScalars Instance = new DefaultScalars();

        public override Scalars Invoke(Scalars x)
        {
            return Operators.Identity(x);
        }
    }
}
