/*
 * Holds app-wide state and helpers: static service handles assigned at startup, text formatters
 * for dates, byte counts and durations, and the colour palettes used to build themed widgets. The
 * light and dark palettes are built lazily from the device type held by coreClient, so coreClient
 * must be assigned before the first read of lightTheme, darkTheme, currentTheme, getIcon, label or
 * centerLabel. currentTheme falls back to the dark palette until one is assigned. getIcon and
 * label read currentTheme when called, so widgets built before a theme switch keep the colours
 * they were built with.
 */
using Eto.Drawing;
using Eto.Forms;
using Fabulous;
using StackList = Fabulous.StackAllocatedCollections.StackList;
using Fabulous.Eto;
using Fabulous.StackAllocatedCollections;
using static WelsaRen.CoreTypes;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Runtime.InteropServices;
using static Services.DownloadManager.Types;
using Shared;
using DeviceType = Shared.DeviceType;


public static partial class Helper
{

    /// <summary>
    /// Read by both palette factories and by centerLabel through Model.Dependencies.DeviceType; it
    /// is null until assigned, and any of those reads before assignment throws a
    /// NullReferenceException.
    /// </summary>
    public static ICoreClient<CoreModel, CoreMsg> coreClient { get; set; }
    public static UIDependencies.Dependencies uiDependencies { get; set; }
    public static ICoreClient<Model, Msg> downloadManager { get; set; }
    /// <summary>
    /// Defaults to a callback that does nothing: F# represents unit as null, so returning null is
    /// the unit result.
    /// </summary>
    public static FSharpFunc<Unit, Unit> onThemechange { get; set; } = FSharpFunc<Unit, Unit>.FromConverter(_ => null);

    /// <summary>
    /// Has no initial value and stays null until something assigns it.
    /// </summary>
    public static Tuple<double, double> windowSize { get; set; }


    /// <summary>
    /// Indexed with date.Month - 1 because DateTime.Month runs from 1 to 12 while the array starts
    /// at 0.
    /// </summary>
    public static string[] months { get; } = new[] { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec" };
    /// <summary>
    /// Picks the shortest label for a date. Any moment later than today's midnight, including dates
    /// days in the future, shows only the time. Earlier dates in the current year show month and
    /// day, and older ones also add the year.
    /// </summary>
    public static string dateFormatter(DateTime date)
    {
        // Compare is greater than zero only when date is strictly later than DateTime.Today, which
        // is midnight. A value of exactly midnight today therefore falls through to the
        // month-and-day branch.
        if (DateTime.Compare(date, DateTime.Today) > 0)
        {
            return date.ToShortTimeString();
        }
        else if (date.Year == DateTime.Today.Year)
        {
            // The leading space keeps the format string longer than one character, so "d" is read
            // as the custom day-of-month specifier (no leading zero) rather than the standard
            // short-date pattern.
            return months[date.Month - 1] + date.ToString(" d");
        }
        else
        {
            return months[date.Month - 1] + date.ToString(" d, yyyy");
        }
    }

    /// <summary>
    /// Scales a count by steps of 1000, not 1024, and picks the matching unit letter.
    /// </summary>
    public static string bytesFormatter(long bps)
    {
        double num = (double)bps;
        var values = new[] { "K", "M", "G", "T" };

        // Fold over the four symbols with state (symbol, value). Each step divides by 1000 and
        // takes the next symbol while the value is at least 1000, and keeps the state unchanged
        // once it drops below. Example: 1,500,000 becomes ("K", 1500), then ("M", 1.5), and the G
        // and T steps leave it alone. Values that are still 1000 or more after T stay with T, and
        // negative inputs are never scaled because they are already below 1000.
        Tuple<string, double> result = ArrayModule.Fold<string, Tuple<string, double>>(
            FuncConvert.FromFunc<Tuple<string, double>, string, Tuple<string, double>>((state, currentSymbol) =>
            {
                if (state.Item2 < 1000)
                    return new Tuple<string, double>(state.Item1, state.Item2);

                return new Tuple<string, double>(
                    currentSymbol,
                    state.Item2 / 1000
                );
            }),
            new Tuple<string, double>("", num),
            values
        );

        // Stays the empty string when the input was under 1000, so the result then ends with the
        // space from the format, e.g. "999 ".
        var symbol = result.Item1;

        // "%.3G" keeps three significant digits: 1.5 prints as 1.5 and 123.456 as 123. The printer
        // is curried over the double and the string, and InvokeFast applies both at once.
        var formatted = PrintfModule.PrintFormatToStringThen<FSharpFunc<double, FSharpFunc<string, string>>>(
                new PrintfFormat<FSharpFunc<double, FSharpFunc<string, string>>, Unit, string, string, Tuple<double, string>>("%.3G %s")
            );
        return FSharpFunc<double, string>.InvokeFast(formatted, result.Item2, symbol);
    }

    /// <summary>
    /// Takes a duration in seconds and renders it in the largest unit below which it fits, rounding
    /// to a whole number. Unit words are always plural, so 5000 seconds (about 83 minutes,
    /// TotalHours about 1.39) gives "1 hours".
    /// </summary>
    public static string humanReadableTimeSpan(double timeSpanF)
    {
        // TimeSpan.FromSeconds throws on NaN and on infinity, so these are answered with a fixed
        // text before the conversion. Finite values beyond TimeSpan's range still throw from
        // FromSeconds.
        if (double.IsInfinity(timeSpanF) || double.IsNaN(timeSpanF))
        {
            return PrintfModule.PrintFormatToStringThen(new PrintfFormat<string, Unit, string, string, Unit>("Unkown"));
        }
        var timeSpan = TimeSpan.FromSeconds(timeSpanF);
        // Thresholds are checked from smallest to largest: under a minute, then under an hour,
        // then under a day, otherwise days.
        if (timeSpan.TotalMinutes < 1)
        {
            // Rounding happens after the unit is chosen, so 59.6 seconds prints as "60 seconds"
            // rather than moving up to minutes.
            return PrintfModule.PrintFormatToStringThen<FSharpFunc<double, string>>(
                new PrintfFormat<FSharpFunc<double, string>, Unit, string, string, double>("%.0f seconds")
            ).Invoke(timeSpan.TotalSeconds);
        }
        else if (timeSpan.TotalHours < 1)
        {
            return PrintfModule.PrintFormatToStringThen<FSharpFunc<double, string>>(
                new PrintfFormat<FSharpFunc<double, string>, Unit, string, string, double>("%.0f minutes")
            ).Invoke(timeSpan.TotalMinutes);
        }
        else if (timeSpan.TotalDays < 1)
        {
            return PrintfModule.PrintFormatToStringThen<FSharpFunc<double, string>>(
                new PrintfFormat<FSharpFunc<double, string>, Unit, string, string, double>("%.0f hours")
            ).Invoke(timeSpan.TotalHours);
        }
        else
        {
            return PrintfModule.PrintFormatToStringThen<FSharpFunc<double, string>>(
                new PrintfFormat<FSharpFunc<double, string>, Unit, string, string, double>("%.0f days")
            ).Invoke(timeSpan.TotalDays);
        }
    }


    /// <summary>
    /// Returns null until a platform-specific converter is assigned.
    /// </summary>
    public static FSharpFunc<Drawable, Graphics> macCreateGraphicsFromDrawable { get; set; } = FSharpFunc<Drawable, Graphics>.FromConverter(c => null);


    public static Tuple<double, double> defaultSize { get; } = new(-1024, -700);
    public static Tuple<double, double> loginSize { get; } = new(-400, -700);

    public static Tuple<double, double> minimumSize { get; } = new(-400, -400);




    /// <summary>
    /// Immutable record of eleven theme colours. Its equality and hashing cover every colour field,
    /// so two palettes built from the same colours compare equal and hash alike.
    /// </summary>
    [Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class ThemePallete : IEquatable<ThemePallete>, global::System.Collections.IStructuralEquatable
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal Color _AppBar;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal Color _AppBarText;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal Color _Text;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal Color _Background;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal Color _Accent;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal Color _Selected;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal Color _Icon;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal Color _Popup;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal Color _Button;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal Color _ButtonText;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal Color _ButtonPrimary;

        /// <summary>
        /// The Field index 0 to 10 records the field order, which matches the constructor's
        /// parameter order.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
        public Color AppBar
        {
            get
            {
                return _AppBar;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
        public Color AppBarText
        {
            get
            {
                return _AppBarText;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
        public Color Text
        {
            get
            {
                return _Text;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
        public Color Background
        {
            get
            {
                return _Background;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
        public Color Accent
        {
            get
            {
                return _Accent;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
        public Color Selected
        {
            get
            {
                return _Selected;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 6)]
        public Color Icon
        {
            get
            {
                return _Icon;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 7)]
        public Color Popup
        {
            get
            {
                return _Popup;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 8)]
        public Color Button
        {
            get
            {
                return _Button;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 9)]
        public Color ButtonText
        {
            get
            {
                return _ButtonText;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 10)]
        public Color ButtonPrimary
        {
            get
            {
                return _ButtonPrimary;
            }
        }

        /// <summary>
        /// Arguments are positional, and the palette factories below rely on this order, so
        /// reordering parameters silently swaps colours in both themes.
        /// </summary>
        public ThemePallete(Color appBar, Color appBarText, Color text, Color background, Color accent, Color selected, Color icon, Color popup, Color button, Color buttonText, Color buttonPrimary)
        {
            this._AppBar = appBar;
            this._AppBarText = appBarText;
            this._Text = text;
            this._Background = background;
            this._Accent = accent;
            this._Selected = selected;
            this._Icon = icon;
            this._Popup = popup;
            this._Button = button;
            this._ButtonText = buttonText;
            this._ButtonPrimary = buttonPrimary;
        }

        /// <summary>
        /// "%+A" prints the record structurally, listing each field with its value.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(
                new PrintfFormat<FSharpFunc<ThemePallete, string>, Unit, string, string, ThemePallete>("%+A")
            ).Invoke(this);
        }

        /// <summary>
        /// Mixes the field hashes from ButtonPrimary back to AppBar. Each step adds the field hash
        /// to the running value shifted left 6 and right 2, plus a constant, and int overflow wraps
        /// since the arithmetic is unchecked. Changing the field order changes hash values but not
        /// their agreement with Equals, as long as both cover the same fields.
        /// </summary>
        public int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            if (this == null)
            {
                return 0;
            }

            ThemePallete pallete = this;
            int num = 0;
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, pallete._ButtonPrimary) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, pallete._ButtonText) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, pallete._Button) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, pallete._Popup) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, pallete._Icon) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, pallete._Selected) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, pallete._Accent) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, pallete._Background) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, pallete._Text) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, pallete._AppBarText) + ((num << 6) + (num >> 2)));
            return -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, pallete._AppBar) + ((num << 6) + (num >> 2)));
        }

        /// <summary>
        /// Uses F#'s generic equality comparer, so the hash agrees with the equality used by F#
        /// collections and structural comparison.
        /// </summary>
        public override sealed int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Objects that are not a ThemePallete compare unequal. Otherwise fields are compared in
        /// declaration order and the &amp;&amp; chain stops at the first mismatch.
        /// </summary>
        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
        {
            if (this == null)
            {
                return obj == null;
            }

            if (obj is ThemePallete other)
            {
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this._AppBar, other._AppBar) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this._AppBarText, other._AppBarText) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this._Text, other._Text) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this._Background, other._Background) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this._Accent, other._Accent) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this._Selected, other._Selected) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this._Icon, other._Icon) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this._Popup, other._Popup) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this._Button, other._Button) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this._ButtonText, other._ButtonText) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this._ButtonPrimary, other._ButtonPrimary);
            }

            return false;
        }

        /// <summary>
        /// Uses the ER form of F# generic equality, which treats a value as equal to itself even
        /// where IEEE rules would not, matching what hashed collections need. A null argument gives
        /// false.
        /// </summary>
        public bool Equals(ThemePallete obj)
        {
            if (this == null)
            {
                return obj == null;
            }

            return obj != null && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._AppBar, obj._AppBar) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._AppBarText, obj._AppBarText) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._Text, obj._Text) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._Background, obj._Background) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._Accent, obj._Accent) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._Selected, obj._Selected) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._Icon, obj._Icon) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._Popup, obj._Popup) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._Button, obj._Button) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._ButtonText, obj._ButtonText) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._ButtonPrimary, obj._ButtonPrimary);
        }

        /// <summary>
        /// Delegates to the typed Equals, so null and other types give false.
        /// </summary>
        public override sealed bool Equals(object obj)
        {
            if (obj is ThemePallete other)
            {
                return Equals(other);
            }

            return false;
        }
    }


    /// <summary>
    /// The background, popup and button colours depend on the device type and are read once, when
    /// the palette is first used. A later change to the device type does not update these
    /// palettes.
    /// </summary>
    public static ThemePallete lightTheme => lightThemeValue.Value;
    /// <summary>
    /// Arguments follow the constructor order. Lazy&lt;T&gt; with its default thread-safety mode
    /// runs the factory once, and if it throws, for example because coreClient is still null, it
    /// caches that exception and every later read of lightTheme rethrows it.
    /// </summary>
    private static readonly Lazy<ThemePallete> lightThemeValue = new(() => new(
        Color.FromArgb(0, 0, 0, 0), //appBar
        Color.FromArgb(0, 0, 0), //appBarText
        Color.FromArgb(0, 0, 0), //text
        lightBase(coreClient.Model.Dependencies.DeviceType), //background
        Color.FromArgb(46, 91, 255), //accent
        Color.FromArgb(226, 236, 255), //selected
        Color.FromArgb(0, 0, 0), //icon
        lightBase(coreClient.Model.Dependencies.DeviceType), //popup
        lightBase(coreClient.Model.Dependencies.DeviceType), //button
        Color.FromRgb(0), //buttonText
        Color.FromArgb(52, 144, 252) //buttonPrimary -> primary
    ));

    /// <summary>
    /// Window and control background for the light theme: the Mac window shows the system
    /// material through a clear background; elsewhere a plain light grey.
    /// </summary>
    public static Color lightBase(DeviceType deviceType) => deviceType == DeviceType.Mac ? Colors.Transparent : Color.FromRgb(0xf5f5f5);

    /// <summary>
    /// Window and control background for the dark theme, as lightBase.
    /// </summary>
    public static Color darkBase(DeviceType deviceType) => deviceType == DeviceType.Mac ? Colors.Transparent : Color.FromRgb(0x1e1e1e);

    /// <summary>
    /// Built lazily like lightTheme and with the same dependence on coreClient. currentTheme reads
    /// it whenever no theme has been assigned, so the first read of currentTheme usually triggers
    /// this factory.
    /// </summary>
    public static ThemePallete darkTheme => darkThemeValue.Value;
    private static readonly Lazy<ThemePallete> darkThemeValue = new(() => new(
        Color.FromArgb(0, 0, 0, 0), //appBar
        Color.FromRgb(0xffffff), //appBarText
        Color.FromRgb(0xffffff), //text
        darkBase(coreClient.Model.Dependencies.DeviceType), //background
        Color.FromArgb(45, 90, 255), //accent
        Color.FromArgb(226, 236, 255), //selected
        Color.FromRgb(0xffffff),
        darkBase(coreClient.Model.Dependencies.DeviceType), //popup
        darkBase(coreClient.Model.Dependencies.DeviceType), //button
        Color.FromRgb(0xffffff), //buttonText
        Color.FromArgb(167, 199, 231) //buttonPrimary -> secondary
    ));

    /// <summary>
    /// Assigning null returns the getter to the dark palette. Assigning does not invoke
    /// onThemechange here.
    /// </summary>
    public static ThemePallete currentTheme { get => currentThemeValue ?? darkTheme; set => currentThemeValue = value; }
    private static ThemePallete currentThemeValue;

    /// <summary>
    /// Passes the current palette's icon colour as a hex string together with the requested icon to
    /// the curried GetIcon function. The image therefore matches the theme active at the call, not
    /// later switches.
    /// </summary>
    public static Image getIcon(Shared.Icon icon)
    {
        return FSharpFunc<string, Shared.Icon>.InvokeFast(uiDependencies.GetIcon, currentTheme.Icon.ToHex(), icon);
    }

    /// <summary>
    /// A label in the current theme's text colour.
    /// </summary>
    public static WidgetBuilder<TMsg, Fabulous.Eto.ILabel> label<TMsg>(string text) =>
        new WidgetBuilder<TMsg, Fabulous.Eto.ILabel>(
            Fabulous.Eto.Label.WidgetKey,
            (StackList.StackList<ScalarAttribute>.empty(), FSharpValueOption<WidgetAttribute[]>.ValueNone, FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone))
            .AddScalar(Fabulous.Eto.TextControl.Text.WithValue(text))
            .AddScalar(Fabulous.Eto.TextControl.TextColor.WithValue(currentTheme.Text));

    /// <summary>
    /// Wraps a label as a stack layout item. Only when the device type is Mac and the process runs
    /// on Arm64 does it also add horizontal centre alignment; every other case leaves alignment,
    /// vertical alignment and expand unset.
    /// </summary>
    public static WidgetBuilder<M, IStackLayoutItem> centerLabel<M>(WidgetBuilder<M, Fabulous.Eto.ILabel> label)
    {
        if (coreClient.Model.Dependencies.DeviceType == DeviceType.Mac && RuntimeInformation.ProcessArchitecture == Architecture.Arm64)
        {
            var item = Fabulous.Eto.StackLayoutItem.Label(
                control: FSharpOption<WidgetBuilder<M, Fabulous.Eto.ILabel>>.Some(label),
                horizontalAlignment: default(FSharpOption<Nullable<global::Eto.Forms.HorizontalAlignment>>),
                verticalAlignment: default(FSharpOption<Nullable<global::Eto.Forms.VerticalAlignment>>),
                expand: default(FSharpOption<bool>));
            // Attributes is a tuple of scalar attributes, widget attributes and collection
            // attributes. Only the scalar part is extended below, and the other two are passed
            // through unchanged.
            var attributes = item.Attributes;
            var scalars = attributes.Item1;
            // The key comes from the StackLayoutItem HorizontalAlignment attribute definition.
            // Boxing a Nullable that holds a value stores the plain enum value, so the attribute
            // carries HorizontalAlignment.Center.
            var alignment = new ScalarAttribute(
                Fabulous.Eto.StackLayoutItem.HorizontalAlignment<object>().Key,
                (object)new Nullable<global::Eto.Forms.HorizontalAlignment>(global::Eto.Forms.HorizontalAlignment.Center),
                0ul);
            // Reuses the item's widget key so the same kind of widget is created. StackList is
            // added to through a ref on the local copy, and the returned list becomes the new
            // scalar set.
            return new WidgetBuilder<M, IStackLayoutItem>(
                item.Key,
                (StackList.StackList<ScalarAttribute>.add(ref scalars, alignment), attributes.Item2, attributes.Item3));
        }
        else
            return Fabulous.Eto.StackLayoutItem.Label(
                control: FSharpOption<WidgetBuilder<M, Fabulous.Eto.ILabel>>.Some(label),
                horizontalAlignment: default(FSharpOption<Nullable<global::Eto.Forms.HorizontalAlignment>>),
                verticalAlignment: default(FSharpOption<Nullable<global::Eto.Forms.VerticalAlignment>>),
                expand: default(FSharpOption<bool>));
    }
}
