// Fabulous.Eto, the Eto widget set for Fabulous (not served here), written from its callers in
// 001_Pages: the widget keys, markers and attribute definitions those files name.
using System;
using static Fabulous.ScalarAttributeDefinitions;
using Microsoft.FSharp.Core;
using static Fabulous.WidgetAttributeDefinitions;
using Forms = Eto.Forms;
using Drawing = Eto.Drawing;

namespace Fabulous.Eto
{
    /// <summary>
    /// Empty marker interfaces: they have no members and serve only as the TMarker type argument of
    /// builders, so overloads and typed collections can demand a kind of child at compile time. The
    /// inheritance between them records which markers count as kinds of others.
    /// </summary>
    public interface IControl { }
    public interface ICommonControl : IControl { }
    public interface ITextControl : ICommonControl { }
    public interface ILabel : ITextControl { }
    public interface IButton : ITextControl { }
    public interface ILinkButton : ITextControl { }
    public interface ITextBox : ITextControl { }
    public interface IPasswordBox : ITextBox { }
    public interface ISearchBox : ITextBox { }
    public interface IRadioButton : ITextControl { }
    public interface ICheckBox : ITextControl { }
    public interface IListControl : ICommonControl { }
    public interface IDropDown : IListControl { }
    public interface ISpinner : IControl { }
    public interface IProgressBar : IControl { }
    public interface IImageView : IControl { }
    public interface IDrawable : IControl { }
    public interface IWebView : IControl { }
    public interface IPanel : IControl { }
    public interface IScrollable : IPanel { }
    public interface IStackLayout : IControl { }
    /// <summary>
    /// IStackLayoutItem, like the cell, application, menu, tool, font and cursor markers, stands
    /// apart from IControl, as their Eto types are not controls.
    /// </summary>
    public interface IStackLayoutItem { }
    public interface ISplitter : IControl { }
    public interface IDynamicControl : IControl { }
    public interface IGridView : IControl { }
    public interface ICustomCell { }
    public interface IWindow : IPanel { }
    public interface IForm : IWindow { }
    public interface IApplication { }
    public interface IMenuItem { }
    public interface IButtonMenuItem : IMenuItem { }
    public interface IMenuBar { }
    public interface IToolItem { }
    public interface IButtonToolItem : IToolItem { }
    public interface IToolBar { }
    public interface IFont { }
    public interface ICursor { }

    /// <summary>
    /// Attribute definitions shared by every Eto control; other classes reuse several of them by
    /// alias, so one definition, with one key, can appear under more than one name.
    /// </summary>
    public static class Control
    {
        /// <summary>
        /// Small definition whose unset value is -1: removing Width writes -1 back to the control,
        /// not 0.
        /// </summary>
        public static readonly SmallScalarAttributeDefinition<int> Width = Define.Small<Forms.Control, int>("Control_Width", (c, v) => c.Width = v, -1);
        /// <summary>
        /// Height works the same way, also with -1.
        /// </summary>
        public static readonly SmallScalarAttributeDefinition<int> Height = Define.Small<Forms.Control, int>("Control_Height", (c, v) => c.Height = v, -1);
        /// <summary>
        /// No unset value is given, so removal writes default(Color).
        /// </summary>
        public static readonly SimpleScalarAttributeDefinition<Drawing.Color> BackgroundColor = Define.Simple<Forms.Control, Drawing.Color>("Control_BackgroundColor", (c, v) => c.BackgroundColor = v);
        /// <summary>
        /// The child's view object is cast to an Eto Cursor; a removed child arrives as null and
        /// clears the cursor.
        /// </summary>
        public static readonly WidgetAttributeDefinition Cursor = Define.Child<Forms.Control, Forms.Cursor>("Control_Cursor", (c, v) => c.Cursor = v);
        /// <summary>
        /// Event attribute: the first render that sets it subscribes to Load once per control, and
        /// later renders only replace the handler kept on the node, with null when the option is
        /// gone.
        /// </summary>
        public static readonly SimpleScalarAttributeDefinition<FSharpFunc<Forms.Control, FSharpFunc<EventArgs, object>>> Load = Define.Event<Forms.Control, EventArgs>("Control_Load", (c, h) => c.Load += h);
        public static readonly SimpleScalarAttributeDefinition<FSharpFunc<Forms.Control, FSharpFunc<Forms.MouseEventArgs, object>>> MouseDown = Define.Event<Forms.Control, Forms.MouseEventArgs>("Control_MouseDown", (c, h) => c.MouseDown += h);
        public static readonly SimpleScalarAttributeDefinition<FSharpFunc<Forms.Control, FSharpFunc<Forms.MouseEventArgs, object>>> MouseEnter = Define.Event<Forms.Control, Forms.MouseEventArgs>("Control_MouseEnter", (c, h) => c.MouseEnter += h);
        public static readonly SimpleScalarAttributeDefinition<FSharpFunc<Forms.Control, FSharpFunc<Forms.MouseEventArgs, object>>> MouseLeave = Define.Event<Forms.Control, Forms.MouseEventArgs>("Control_MouseLeave", (c, h) => c.MouseLeave += h);
        /// <summary>
        /// Value plus event: Enabled is written only when the requested value is Some and differs
        /// from the current one, and EnabledChanged raises the handler with the control's current
        /// Enabled value rather than the requested one.
        /// </summary>
        public static readonly SimpleScalarAttributeDefinition<ValueEventData<bool, EventArgs>> EnabledWithEvent =
            Define.ValueEvent<Forms.Control, bool, EventArgs>("Control_EnabledWithEvent", c => c.Enabled, (c, v) => c.Enabled = v, (c, h) => c.EnabledChanged += h);
        /// <summary>
        /// Same pattern for Size; the View.SizeWithEvent modifier always supplies a value.
        /// </summary>
        public static readonly SimpleScalarAttributeDefinition<ValueEventData<Drawing.Size, EventArgs>> SizeWithEvent =
            Define.ValueEvent<Forms.Control, Drawing.Size, EventArgs>("Control_SizeWithEvent", c => c.Size, (c, v) => c.Size = v, (c, h) => c.SizeChanged += h);
    }

    /// <summary>
    /// Definitions for Eto CommonControl, the base of the text controls.
    /// </summary>
    public static class CommonControl
    {
        /// <summary>
        /// Font child, cast to an Eto Font; null when the child is removed.
        /// </summary>
        public static readonly WidgetAttributeDefinition Font = Define.Child<Forms.CommonControl, Drawing.Font>("CommonControl_Font", (c, v) => c.Font = v);
    }

    /// <summary>
    /// Definitions for Eto TextControl, reused by labels, buttons and the text boxes.
    /// </summary>
    public static class TextControl
    {
        /// <summary>
        /// Null, including the default written back when the attribute is removed, becomes an empty
        /// string before reaching the control.
        /// </summary>
        public static readonly SimpleScalarAttributeDefinition<string> Text = Define.Simple<Forms.TextControl, string>("TextControl_Text", (c, v) => c.Text = v ?? "");
        /// <summary>
        /// Removal writes default(Color).
        /// </summary>
        public static readonly SimpleScalarAttributeDefinition<Drawing.Color> TextColor = Define.Simple<Forms.TextControl, Drawing.Color>("TextControl_TextColor", (c, v) => c.TextColor = v);
        /// <summary>
        /// Unlike Text there is no null mapping; the text is written only when it differs from the
        /// control's current text, so a render that repeats what was typed does not write it back,
        /// and TextChanged reports the control's current text.
        /// </summary>
        public static readonly SimpleScalarAttributeDefinition<ValueEventData<string, EventArgs>> TextWithEvent =
            Define.ValueEvent<Forms.TextControl, string, EventArgs>("TextControl_TextWithEvent", c => c.Text, (c, v) => c.Text = v, (c, h) => c.TextChanged += h);
    }

    /// <summary>
    /// Label definitions; several alias the text control ones.
    /// </summary>
    public static class Label
    {
        /// <summary>
        /// Each widget instance creates a new Eto Label through its parameterless constructor.
        /// </summary>
        public static readonly int WidgetKey = Define.Widget<Forms.Label>("Label");
        /// <summary>
        /// Alias of TextControl.Text: the same definition object and key, so a Label's Text and a
        /// text control's Text are one attribute.
        /// </summary>
        public static readonly SimpleScalarAttributeDefinition<string> Text = TextControl.Text;
        /// <summary>
        /// Removal puts back word wrapping.
        /// </summary>
        public static readonly SimpleScalarAttributeDefinition<Forms.WrapMode> Wrap = Define.Simple<Forms.Label, Forms.WrapMode>("Label_Wrap", (c, v) => c.Wrap = v, Forms.WrapMode.Word);
        public static readonly SimpleScalarAttributeDefinition<Forms.TextAlignment> TextAlignment = Define.Simple<Forms.Label, Forms.TextAlignment>("Label_TextAlignment", (c, v) => c.TextAlignment = v);
        /// <summary>
        /// Takes a HorizontalAlign but writes the same TextAlignment property as the TextAlignment
        /// attribute above.
        /// </summary>
        public static readonly SimpleScalarAttributeDefinition<Forms.HorizontalAlign> HorizontalAlign = Define.Simple<Forms.Label, Forms.HorizontalAlign>("Label_HorizontalAlign", (c, v) => c.TextAlignment = v);
        public static readonly SimpleScalarAttributeDefinition<Forms.VerticalAlignment> VerticalAlignment = Define.Simple<Forms.Label, Forms.VerticalAlignment>("Label_VerticalAlignment", (c, v) => c.VerticalAlignment = v);
        /// <summary>
        /// Likewise takes a VerticalAlign and writes the VerticalAlignment property.
        /// </summary>
        public static readonly SimpleScalarAttributeDefinition<Forms.VerticalAlign> VerticalAlign = Define.Simple<Forms.Label, Forms.VerticalAlign>("Label_VerticalAlign", (c, v) => c.VerticalAlignment = v);
    }

    /// <summary>
    /// Panel definitions, applied by the View.Padding modifier.
    /// </summary>
    public static class Panel
    {
        /// <summary>
        /// Removal writes default(Padding).
        /// </summary>
        public static readonly SimpleScalarAttributeDefinition<Drawing.Padding> Padding = Define.Simple<Forms.Panel, Drawing.Padding>("Panel_Padding", (c, v) => c.Padding = v);
    }

    /// <summary>
    /// A scrollable widget with one content child and a border style.
    /// </summary>
    public static class Scrollable
    {
        public static readonly int WidgetKey = Define.Widget<Forms.Scrollable>("Scrollable");
        /// <summary>
        /// Content child, cast to an Eto Control; a removed child clears the content.
        /// </summary>
        public static readonly WidgetAttributeDefinition Content = Define.Child<Forms.Scrollable, Forms.Control>("Scrollable_Content", (c, v) => c.Content = v);
        /// <summary>
        /// Removal puts back the Bezel border.
        /// </summary>
        public static readonly SimpleScalarAttributeDefinition<Forms.BorderType> Border = Define.Simple<Forms.Scrollable, Forms.BorderType>("Scrollable_Border", (c, v) => c.Border = v, Forms.BorderType.Bezel);
    }

    /// <summary>
    /// Stack layout definitions; the layout's own alignment attributes alias its content alignment
    /// ones.
    /// </summary>
    public static class StackLayout
    {
        public static readonly int WidgetKey = Define.Widget<Forms.StackLayout>("StackLayout");
        /// <summary>
        /// Syncs the layout's Items with the child nodes. A child whose view object is already an
        /// Eto StackLayoutItem is used as is; a bare control reuses the old item at that index when
        /// it already holds that control, and is otherwise wrapped in a new item. Example: children
        /// [A, B] over items [item(A), item(C)] keep item(A), put a new item(B) in place of
        /// item(C), and drop any items past the second.
        /// </summary>
        public static readonly WidgetCollectionAttributeDefinition Items = Define.Children<Forms.StackLayout>("StackLayout_Items", (layout, children) =>
            Define.Sync(layout.Items, children, (child, old) =>
                child.Target is Forms.StackLayoutItem item ? item
                : old != null && ReferenceEquals(old.Control, child.Target) ? old
                : new Forms.StackLayoutItem((Forms.Control)child.Target)));
        /// <summary>
        /// Removal writes the enum's default value.
        /// </summary>
        public static readonly SimpleScalarAttributeDefinition<Forms.Orientation> Orientation = Define.Simple<Forms.StackLayout, Forms.Orientation>("StackLayout_Orientation", (c, v) => c.Orientation = v);
        /// <summary>
        /// Removal writes 0.
        /// </summary>
        public static readonly SmallScalarAttributeDefinition<int> Spacing = Define.Small<Forms.StackLayout, int>("StackLayout_Spacing", (c, v) => c.Spacing = v);
        public static readonly SimpleScalarAttributeDefinition<Forms.HorizontalAlignment> HorizontalContentAlignment = Define.Simple<Forms.StackLayout, Forms.HorizontalAlignment>("StackLayout_HorizontalContentAlignment", (c, v) => c.HorizontalContentAlignment = v);
        public static readonly SimpleScalarAttributeDefinition<Forms.VerticalAlignment> VerticalContentAlignment = Define.Simple<Forms.StackLayout, Forms.VerticalAlignment>("StackLayout_VerticalContentAlignment", (c, v) => c.VerticalContentAlignment = v);
        /// <summary>The layout's own alignment is the alignment of its content.</summary>
        public static readonly SimpleScalarAttributeDefinition<Forms.HorizontalAlignment> HorizontalAlignment = HorizontalContentAlignment;
        /// <summary>
        /// Same definition object as VerticalContentAlignment, as HorizontalAlignment is for
        /// HorizontalContentAlignment.
        /// </summary>
        public static readonly SimpleScalarAttributeDefinition<Forms.VerticalAlignment> VerticalAlignment = VerticalContentAlignment;
        /// <summary>
        /// Removal puts back true.
        /// </summary>
        public static readonly SmallScalarAttributeDefinition<bool> AlignLabels = Define.Small<Forms.StackLayout, bool>("StackLayout_AlignLabels", (c, v) => c.AlignLabels = v, true);
    }

    public static partial class StackLayoutItem
    {
        /// <summary>
        /// Layout item widget; when StackLayout.Items meets one as a child's view object it places
        /// it directly instead of wrapping it.
        /// </summary>
        public static readonly int WidgetKey = Define.Widget<Forms.StackLayoutItem>("StackLayoutItem");
        /// <summary>
        /// An item already in a layout is taken out while its control changes, so the layout lets
        /// go of the old control and takes the new one as its child.
        /// </summary>
        public static readonly WidgetAttributeDefinition Control = Define.Child<Forms.StackLayoutItem, Forms.Control>("StackLayoutItem_Control", (c, v) =>
        {
            // The layout is reached through the current control's logical parent; with no control,
            // or a parent that is not a StackLayout, layout is null.
            var layout = c.Control?.LogicalParent as Forms.StackLayout;
            // -1 when there is no layout or the item is not in its Items list; then the control is
            // just swapped in place.
            var index = layout?.Items.IndexOf(c) ?? -1;
            if (index >= 0) layout.Items.RemoveAt(index);
            c.Control = v;
            // Removal and re-insertion use the same index. Example: an item at index 2 moving from
            // control A to B is removed, given B, and inserted back at 2, so the order of the
            // other items is unchanged.
            if (index >= 0) layout.Items.Insert(index, c);
        });
        /// <summary>
        /// Alias of Control, so Content and Control name one attribute.
        /// </summary>
        public static readonly WidgetAttributeDefinition Content = Control;
        /// <summary>
        /// Removal writes false.
        /// </summary>
        public static readonly SmallScalarAttributeDefinition<bool> Expand = Define.Small<Forms.StackLayoutItem, bool>("StackLayoutItem_Expand", (c, v) => c.Expand = v);
        /// <summary>
        /// Nullable alignments: removal writes null to the item.
        /// </summary>
        private static readonly SimpleScalarAttributeDefinition<Forms.HorizontalAlignment?> horizontalAlignment = Define.Simple<Forms.StackLayoutItem, Forms.HorizontalAlignment?>("StackLayoutItem_HorizontalAlignment", (c, v) => c.HorizontalAlignment = v);
        private static readonly SimpleScalarAttributeDefinition<Forms.VerticalAlignment?> verticalAlignment = Define.Simple<Forms.StackLayoutItem, Forms.VerticalAlignment?>("StackLayoutItem_VerticalAlignment", (c, v) => c.VerticalAlignment = v);
        /// <summary>
        /// The type argument is ignored; every call returns the one private definition, so all
        /// callers share its key.
        /// </summary>
        public static SimpleScalarAttributeDefinition<Forms.HorizontalAlignment?> HorizontalAlignment<T>() => horizontalAlignment;
        public static SimpleScalarAttributeDefinition<Forms.VerticalAlignment?> VerticalAlignment<T>() => verticalAlignment;
    }

    public static class Splitter
    {
        public static readonly int WidgetKey = Define.Widget<Forms.Splitter>("Splitter");
        public static readonly SimpleScalarAttributeDefinition<Forms.Orientation> Orientation = Define.Simple<Forms.Splitter, Forms.Orientation>("Splitter_Orientation", (c, v) => c.Orientation = v);
        public static readonly SimpleScalarAttributeDefinition<Forms.SplitterFixedPanel> FixedPanel = Define.Simple<Forms.Splitter, Forms.SplitterFixedPanel>("Splitter_FixedPanel", (c, v) => c.FixedPanel = v);
        /// <summary>
        /// Small double definition; removal writes 0.
        /// </summary>
        public static readonly SmallScalarAttributeDefinition<double> RelativePosition = Define.Small<Forms.Splitter, double>("Splitter_RelativePosition", (c, v) => c.RelativePosition = v);
        /// <summary>
        /// Removal writes -1.
        /// </summary>
        public static readonly SmallScalarAttributeDefinition<int> SplitterWidth = Define.Small<Forms.Splitter, int>("Splitter_SplitterWidth", (c, v) => c.SplitterWidth = v, -1);
        public static readonly SmallScalarAttributeDefinition<int> Panel1MinimumSize = Define.Small<Forms.Splitter, int>("Splitter_Panel1MinimumSize", (c, v) => c.Panel1MinimumSize = v);
        public static readonly SmallScalarAttributeDefinition<int> Panel2MinimumSize = Define.Small<Forms.Splitter, int>("Splitter_Panel2MinimumSize", (c, v) => c.Panel2MinimumSize = v);
        /// <summary>
        /// Event attributes, subscribed once per splitter like the other events.
        /// </summary>
        public static readonly SimpleScalarAttributeDefinition<FSharpFunc<Forms.Splitter, FSharpFunc<Forms.SplitterPositionChangingEventArgs, object>>> PositionChanging =
            Define.Event<Forms.Splitter, Forms.SplitterPositionChangingEventArgs>("Splitter_PositionChanging", (c, h) => c.PositionChanging += h);
        public static readonly SimpleScalarAttributeDefinition<FSharpFunc<Forms.Splitter, FSharpFunc<EventArgs, object>>> PositionChangeStarted = Define.Event<Forms.Splitter, EventArgs>("Splitter_PositionChangeStarted", (c, h) => c.PositionChangeStarted += h);
        public static readonly SimpleScalarAttributeDefinition<FSharpFunc<Forms.Splitter, FSharpFunc<EventArgs, object>>> PositionChangeCompleted = Define.Event<Forms.Splitter, EventArgs>("Splitter_PositionChangeCompleted", (c, h) => c.PositionChangeCompleted += h);
        /// <summary>
        /// Position is written only when it differs from the current one; PositionChanged raises
        /// the handler with the current Position.
        /// </summary>
        public static readonly SimpleScalarAttributeDefinition<ValueEventData<int, EventArgs>> PositionWithEvent =
            Define.ValueEvent<Forms.Splitter, int, EventArgs>("Splitter_PositionWithEvent", c => c.Position, (c, v) => c.Position = v, (c, h) => c.PositionChanged += h);
        /// <summary>
        /// Panel1 and Panel2 children are cast to Eto Controls; a removed child sets that panel to
        /// null.
        /// </summary>
        public static readonly WidgetAttributeDefinition Panel1 = Define.Child<Forms.Splitter, Forms.Control>("Splitter_Panel1", (c, v) => c.Panel1 = v);
        public static readonly WidgetAttributeDefinition Panel2 = Define.Child<Forms.Splitter, Forms.Control>("Splitter_Panel2", (c, v) => c.Panel2 = v);
    }

    public static class ImageView
    {
        public static readonly int WidgetKey = Define.Widget<Forms.ImageView>("ImageView");
        /// <summary>
        /// Removal writes null, clearing the image.
        /// </summary>
        public static readonly SimpleScalarAttributeDefinition<Drawing.Image> Image = Define.Simple<Forms.ImageView, Drawing.Image>("ImageView_Image", (c, v) => c.Image = v);
    }

    /// <summary>
    /// Button definitions; Text, Width and Height alias the shared ones.
    /// </summary>
    public static class Button
    {
        public static readonly int WidgetKey = Define.Widget<Forms.Button>("Button");
        public static readonly SimpleScalarAttributeDefinition<string> Text = TextControl.Text;
        public static readonly SmallScalarAttributeDefinition<int> Width = Control.Width;
        public static readonly SmallScalarAttributeDefinition<int> Height = Control.Height;
        public static readonly SimpleScalarAttributeDefinition<Drawing.Image> Image = Define.Simple<Forms.Button, Drawing.Image>("Button_Image", (c, v) => c.Image = v);
        public static readonly SimpleScalarAttributeDefinition<Forms.ButtonImagePosition> ImagePosition = Define.Simple<Forms.Button, Forms.ButtonImagePosition>("Button_ImagePosition", (c, v) => c.ImagePosition = v);
        /// <summary>
        /// Removal puts back a Size of -1 by -1, not 0 by 0.
        /// </summary>
        public static readonly SimpleScalarAttributeDefinition<Drawing.Size> Size = Define.Simple<Forms.Button, Drawing.Size>("Button_Size", (c, v) => c.Size = v, new Drawing.Size(-1, -1));
        /// <summary>
        /// Removal writes default(Size), which is 0 by 0.
        /// </summary>
        public static readonly SimpleScalarAttributeDefinition<Drawing.Size> MinimumSize = Define.Simple<Forms.Button, Drawing.Size>("Button_MinimumSize", (c, v) => c.MinimumSize = v);
        /// <summary>
        /// Subscribed to Click once per button; the handler stored on the node may change on each
        /// render.
        /// </summary>
        public static readonly SimpleScalarAttributeDefinition<FSharpFunc<Forms.Button, FSharpFunc<EventArgs, object>>> Click = Define.Event<Forms.Button, EventArgs>("Button_Click", (c, h) => c.Click += h);
    }

    public static class LinkButton
    {
        public static readonly int WidgetKey = Define.Widget<Forms.LinkButton>("LinkButton");
        public static readonly SimpleScalarAttributeDefinition<string> Text = TextControl.Text;
        public static readonly SimpleScalarAttributeDefinition<FSharpFunc<Forms.LinkButton, FSharpFunc<EventArgs, object>>> Click = Define.Event<Forms.LinkButton, EventArgs>("LinkButton_Click", (c, h) => c.Click += h);
    }

    public static class TextBox
    {
        /// <summary>
        /// TextBox, PasswordBox and SearchBox define only their keys; their text goes through
        /// TextControl.
        /// </summary>
        public static readonly int WidgetKey = Define.Widget<Forms.TextBox>("TextBox");
    }

    public static class PasswordBox
    {
        public static readonly int WidgetKey = Define.Widget<Forms.PasswordBox>("PasswordBox");
    }

    public static class SearchBox
    {
        public static readonly int WidgetKey = Define.Widget<Forms.SearchBox>("SearchBox");
    }

    public static class RadioButton
    {
        public static readonly int WidgetKey = Define.Widget<Forms.RadioButton>("RadioButton");
        /// <summary>
        /// Checked is written only when it differs; CheckedChanged raises with the button's current
        /// Checked value.
        /// </summary>
        public static readonly SimpleScalarAttributeDefinition<ValueEventData<bool, EventArgs>> CheckedWithEvent =
            Define.ValueEvent<Forms.RadioButton, bool, EventArgs>("RadioButton_CheckedWithEvent", c => c.Checked, (c, v) => c.Checked = v, (c, h) => c.CheckedChanged += h);
    }

    public static class ListControl
    {
        /// <summary>
        /// Defined on Eto ListControl, so it applies to DropDown and any other list control;
        /// SelectedIndexChanged raises with the current index.
        /// </summary>
        public static readonly SimpleScalarAttributeDefinition<ValueEventData<int, EventArgs>> SelectedIndexWithEvent =
            Define.ValueEvent<Forms.ListControl, int, EventArgs>("ListControl_SelectedIndexWithEvent", c => c.SelectedIndex, (c, v) => c.SelectedIndex = v, (c, h) => c.SelectedIndexChanged += h);
    }

    public static class DropDown
    {
        public static readonly int WidgetKey = Define.Widget<Forms.DropDown>("DropDown");
        /// <summary>
        /// Removal puts back true.
        /// </summary>
        public static readonly SmallScalarAttributeDefinition<bool> ShowBorder = Define.Small<Forms.DropDown, bool>("DropDown_ShowBorder", (c, v) => c.ShowBorder = v, true);
        private static readonly SimpleScalarAttributeDefinition<Forms.IIndirectBinding<Drawing.Image>> itemImageBinding =
            Define.Simple<Forms.DropDown, Forms.IIndirectBinding<Drawing.Image>>("DropDown_ItemImageBinding", (c, v) => c.ItemImageBinding = v);
        /// <summary>
        /// Ignores its type argument and returns the single private definition.
        /// </summary>
        public static SimpleScalarAttributeDefinition<Forms.IIndirectBinding<Drawing.Image>> ItemImageBinding<T>() => itemImageBinding;
        /// <summary>
        /// FormatItem is subscribed once per drop-down, like the other events.
        /// </summary>
        public static readonly SimpleScalarAttributeDefinition<FSharpFunc<Forms.DropDown, FSharpFunc<Forms.DropDownFormatEventArgs, object>>> FormatItem =
            Define.Event<Forms.DropDown, Forms.DropDownFormatEventArgs>("DropDown_FormatItem", (c, h) => c.FormatItem += h);
        public static readonly SimpleScalarAttributeDefinition<FSharpFunc<Forms.DropDown, FSharpFunc<EventArgs, object>>> DropDownOpening = Define.Event<Forms.DropDown, EventArgs>("DropDown_DropDownOpening", (c, h) => c.DropDownOpening += h);
        public static readonly SimpleScalarAttributeDefinition<FSharpFunc<Forms.DropDown, FSharpFunc<EventArgs, object>>> DropDownClosed = Define.Event<Forms.DropDown, EventArgs>("DropDown_DropDownClosed", (c, h) => c.DropDownClosed += h);
    }

    public static class Spinner
    {
        public static readonly int WidgetKey = Define.Widget<Forms.Spinner>("Spinner");
        /// <summary>
        /// Removal puts back true, so a spinner with no Enabled attribute is enabled.
        /// </summary>
        public static readonly SmallScalarAttributeDefinition<bool> Enabled = Define.Small<Forms.Spinner, bool>("Spinner_Enabled", (c, v) => c.Enabled = v, true);
    }

    public static class WebView
    {
        public static readonly int WidgetKey = Define.Widget<Forms.WebView>("WebView");
        /// <summary>
        /// Removal writes a null Url.
        /// </summary>
        public static readonly SimpleScalarAttributeDefinition<Uri> Url = Define.Simple<Forms.WebView, Uri>("WebView_Url", (c, v) => c.Url = v);
        /// <summary>
        /// Alias of Control.Cursor.
        /// </summary>
        public static readonly WidgetAttributeDefinition Cursor = Control.Cursor;
        public static readonly SimpleScalarAttributeDefinition<FSharpFunc<Forms.WebView, FSharpFunc<Forms.WebViewNewWindowEventArgs, object>>> OpenNewWindow = Define.Event<Forms.WebView, Forms.WebViewNewWindowEventArgs>("WebView_OpenNewWindow", (c, h) => c.OpenNewWindow += h);
        public static readonly SimpleScalarAttributeDefinition<FSharpFunc<Forms.WebView, FSharpFunc<Forms.WebViewLoadedEventArgs, object>>> Navigated = Define.Event<Forms.WebView, Forms.WebViewLoadedEventArgs>("WebView_Navigated", (c, h) => c.Navigated += h);
        public static readonly SimpleScalarAttributeDefinition<FSharpFunc<Forms.WebView, FSharpFunc<Forms.WebViewLoadedEventArgs, object>>> DocumentLoaded = Define.Event<Forms.WebView, Forms.WebViewLoadedEventArgs>("WebView_DocumentLoaded", (c, h) => c.DocumentLoaded += h);
        public static readonly SimpleScalarAttributeDefinition<FSharpFunc<Forms.WebView, FSharpFunc<Forms.WebViewLoadingEventArgs, object>>> DocumentLoading = Define.Event<Forms.WebView, Forms.WebViewLoadingEventArgs>("WebView_DocumentLoading", (c, h) => c.DocumentLoading += h);
        public static readonly SimpleScalarAttributeDefinition<FSharpFunc<Forms.WebView, FSharpFunc<Forms.WebViewTitleEventArgs, object>>> DocumentTitleChanged = Define.Event<Forms.WebView, Forms.WebViewTitleEventArgs>("WebView_DocumentTitleChanged", (c, h) => c.DocumentTitleChanged += h);
        /// <summary>
        /// Raised from the control's GotFocus event.
        /// </summary>
        public static readonly SimpleScalarAttributeDefinition<FSharpFunc<Forms.WebView, FSharpFunc<EventArgs, object>>> Focused = Define.Event<Forms.WebView, EventArgs>("WebView_Focused", (c, h) => c.GotFocus += h);
    }

    /// <summary>One control in a one-cell table whose column and row scale as XScale and YScale say.</summary>
    public static class DynamicControl
    {
        /// <summary>
        /// Each widget creates a one-column, one-row Eto TableLayout; the child and the DynamicItem
        /// scales all act on its cell at column 0, row 0.
        /// </summary>
        public static readonly int WidgetKey = new WidgetDefinition("DynamicControl", _ => new Forms.TableLayout(1, 1)).Key;
        /// <summary>
        /// Adds the child's control at column 0, row 0 of the table.
        /// </summary>
        public static readonly WidgetAttributeDefinition Control = Define.Child<Forms.TableLayout, Forms.Control>("DynamicControl_Control", (c, v) => c.Add(v, 0, 0));
        /// <summary>
        /// Alias of Control.
        /// </summary>
        public static readonly WidgetAttributeDefinition Content = Control;
    }

    /// <summary>
    /// Scale definitions that cast the target to TableLayout, so they apply only to DynamicControl
    /// widgets.
    /// </summary>
    public static class DynamicItem
    {
        /// <summary>
        /// Null, including the value written back on removal, becomes false, turning scaling off
        /// for column 0.
        /// </summary>
        private static readonly SimpleScalarAttributeDefinition<bool?> xScale = Define.Simple<Forms.TableLayout, bool?>("DynamicItem_XScale", (c, v) => c.SetColumnScale(0, v ?? false));
        /// <summary>
        /// The same for row 0.
        /// </summary>
        private static readonly SimpleScalarAttributeDefinition<bool?> yScale = Define.Simple<Forms.TableLayout, bool?>("DynamicItem_YScale", (c, v) => c.SetRowScale(0, v ?? false));
        /// <summary>
        /// Ignores its type argument; returns the one shared definition.
        /// </summary>
        public static SimpleScalarAttributeDefinition<bool?> XScale<T>() => xScale;
        public static SimpleScalarAttributeDefinition<bool?> YScale<T>() => yScale;
    }

    public static class ProgressBar
    {
        public static readonly int WidgetKey = Define.Widget<Forms.ProgressBar>("ProgressBar");
        /// <summary>
        /// Removal puts back 100; MinValue and Value fall back to 0.
        /// </summary>
        public static readonly SmallScalarAttributeDefinition<int> MaxValue = Define.Small<Forms.ProgressBar, int>("ProgressBar_MaxValue", (c, v) => c.MaxValue = v, 100);
        public static readonly SmallScalarAttributeDefinition<int> MinValue = Define.Small<Forms.ProgressBar, int>("ProgressBar_MinValue", (c, v) => c.MinValue = v);
        public static readonly SmallScalarAttributeDefinition<int> Value = Define.Small<Forms.ProgressBar, int>("ProgressBar_Value", (c, v) => c.Value = v);
        /// <summary>
        /// Removal writes false.
        /// </summary>
        public static readonly SmallScalarAttributeDefinition<bool> Indeterminate = Define.Small<Forms.ProgressBar, bool>("ProgressBar_Indeterminate", (c, v) => c.Indeterminate = v);
    }

    public static class CustomCell
    {
        public static readonly int WidgetKey = Define.Widget<Forms.CustomCell>("CustomCell");
        /// <summary>
        /// The delegates are stored as plain properties that the Eto cell calls itself; they are
        /// not routed through node handlers.
        /// </summary>
        public static readonly SimpleScalarAttributeDefinition<Func<Forms.CellEventArgs, Forms.Control>> CreateCell = Define.Simple<Forms.CustomCell, Func<Forms.CellEventArgs, Forms.Control>>("CustomCell_CreateCell", (c, v) => c.CreateCell = v);
        public static readonly SimpleScalarAttributeDefinition<Action<Forms.CellEventArgs, Forms.Control>> ConfigureCell = Define.Simple<Forms.CustomCell, Action<Forms.CellEventArgs, Forms.Control>>("CustomCell_ConfigureCell", (c, v) => c.ConfigureCell = v);
        public static readonly SimpleScalarAttributeDefinition<Func<Forms.CellEventArgs, string>> GetIdentifier = Define.Simple<Forms.CustomCell, Func<Forms.CellEventArgs, string>>("CustomCell_GetIdentifier", (c, v) => c.GetIdentifier = v);
        public static readonly SimpleScalarAttributeDefinition<Func<Forms.CellEventArgs, float>> GetPreferredWidth = Define.Simple<Forms.CustomCell, Func<Forms.CellEventArgs, float>>("CustomCell_GetPreferredWidth", (c, v) => c.GetPreferredWidth = v);
        /// <summary>
        /// The cell's events use Event definitions and so raise messages through the node.
        /// </summary>
        public static readonly SimpleScalarAttributeDefinition<FSharpFunc<Forms.CustomCell, FSharpFunc<Forms.CellPaintEventArgs, object>>> Paint = Define.Event<Forms.CustomCell, Forms.CellPaintEventArgs>("CustomCell_Paint", (c, h) => c.Paint += h);
        public static readonly SimpleScalarAttributeDefinition<FSharpFunc<Forms.CustomCell, FSharpFunc<Forms.CellEventArgs, object>>> BeginEdit = Define.Event<Forms.CustomCell, Forms.CellEventArgs>("CustomCell_BeginEdit", (c, h) => c.BeginEdit += h);
        public static readonly SimpleScalarAttributeDefinition<FSharpFunc<Forms.CustomCell, FSharpFunc<Forms.CellEventArgs, object>>> CommitEdit = Define.Event<Forms.CustomCell, Forms.CellEventArgs>("CustomCell_CommitEdit", (c, h) => c.CommitEdit += h);
        public static readonly SimpleScalarAttributeDefinition<FSharpFunc<Forms.CustomCell, FSharpFunc<Forms.CellEventArgs, object>>> CancelEdit = Define.Event<Forms.CustomCell, Forms.CellEventArgs>("CustomCell_CancelEdit", (c, h) => c.CancelEdit += h);
    }

    public static class MenuItem
    {
        /// <summary>
        /// Removal writes a null Text.
        /// </summary>
        public static readonly SimpleScalarAttributeDefinition<string> Text = Define.Simple<Forms.MenuItem, string>("MenuItem_Text", (c, v) => c.Text = v);
        /// <summary>
        /// Click is defined on Eto MenuItem, so it serves every menu item kind.
        /// </summary>
        public static readonly SimpleScalarAttributeDefinition<FSharpFunc<Forms.MenuItem, FSharpFunc<EventArgs, object>>> Click = Define.Event<Forms.MenuItem, EventArgs>("MenuItem_Click", (c, h) => c.Click += h);
    }

    public static class ButtonMenuItem
    {
        public static readonly int WidgetKey = Define.Widget<Forms.ButtonMenuItem>("ButtonMenuItem");
        /// <summary>
        /// Each child's view object is cast to an Eto MenuItem and the old entry is ignored; the
        /// sync still replaces an entry when the reference differs or the child changed, and trims
        /// extra entries.
        /// </summary>
        public static readonly WidgetCollectionAttributeDefinition Items = Define.Children<Forms.ButtonMenuItem>("ButtonMenuItem_Items", (item, children) => Define.Sync(item.Items, children, (child, _) => (Forms.MenuItem)child.Target));
        /// <summary>
        /// Removal puts back true.
        /// </summary>
        public static readonly SmallScalarAttributeDefinition<bool> Trim = Define.Small<Forms.ButtonMenuItem, bool>("ButtonMenuItem_Trim", (c, v) => c.Trim = v, true);
        public static readonly SimpleScalarAttributeDefinition<Drawing.Image> Image = Define.Simple<Forms.ButtonMenuItem, Drawing.Image>("ButtonMenuItem_Image", (c, v) => c.Image = v);
    }

    public static class MenuBar
    {
        public static readonly SmallScalarAttributeDefinition<bool> Trim = Define.Small<Forms.MenuBar, bool>("MenuBar_Trim", (c, v) => c.Trim = v, true);
        /// <summary>
        /// Removal puts back the Common system items.
        /// </summary>
        public static readonly SimpleScalarAttributeDefinition<Forms.MenuBarSystemItems> IncludeSystemItems = Define.Simple<Forms.MenuBar, Forms.MenuBarSystemItems>("MenuBar_IncludeSystemItems", (c, v) => c.IncludeSystemItems = v, Forms.MenuBarSystemItems.Common);
    }

    public static class ToolItem
    {
        /// <summary>
        /// Defined on the Eto ToolItem base, so they serve ButtonToolItem too.
        /// </summary>
        public static readonly SimpleScalarAttributeDefinition<string> Text = Define.Simple<Forms.ToolItem, string>("ToolItem_Text", (c, v) => c.Text = v);
        public static readonly SimpleScalarAttributeDefinition<Drawing.Image> Image = Define.Simple<Forms.ToolItem, Drawing.Image>("ToolItem_Image", (c, v) => c.Image = v);
        /// <summary>
        /// Removal puts back true.
        /// </summary>
        public static readonly SmallScalarAttributeDefinition<bool> Enabled = Define.Small<Forms.ToolItem, bool>("ToolItem_Enabled", (c, v) => c.Enabled = v, true);
        public static readonly SimpleScalarAttributeDefinition<FSharpFunc<Forms.ToolItem, FSharpFunc<EventArgs, object>>> Click = Define.Event<Forms.ToolItem, EventArgs>("ToolItem_Click", (c, h) => c.Click += h);
    }

    public static class ButtonToolItem
    {
        public static readonly int WidgetKey = Define.Widget<Forms.ButtonToolItem>("ButtonToolItem");
    }

    public static class ToolBar
    {
        /// <summary>
        /// Removal writes the enum's default value.
        /// </summary>
        public static readonly SimpleScalarAttributeDefinition<Forms.ToolBarDock> Dock = Define.Simple<Forms.ToolBar, Forms.ToolBarDock>("ToolBar_Dock", (c, v) => c.Dock = v);
        public static readonly SimpleScalarAttributeDefinition<Forms.ToolBarTextAlign> TextAlign = Define.Simple<Forms.ToolBar, Forms.ToolBarTextAlign>("ToolBar_TextAlign", (c, v) => c.TextAlign = v);
    }

    public static partial class Application
    {
        /// <summary>
        /// Reuses Forms.Application.Instance when one exists, as Program.startApplicationWithArgs
        /// does, so the widget and the start-up code work on the same application object.
        /// </summary>
        public static readonly int WidgetKey = new WidgetDefinition("Application", _ => Forms.Application.Instance ?? new Forms.Application()).Key;
        /// <summary>
        /// MainForm child, cast to an Eto Form; the start-up code shows MainForm once the program
        /// has started.
        /// </summary>
        public static readonly WidgetAttributeDefinition MainForm = Define.Child<Forms.Application, Forms.Form>("Application_MainForm", (c, v) => c.MainForm = v);
    }
}
