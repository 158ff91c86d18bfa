/*
 * Defines the state and message types for a page-based UI. The record Model holds the shared
 * flags, one current Page, the current URL and the window size. Page and Msg are tagged unions:
 * each case is a subclass, and a fixed integer Tag tells the cases apart. Page equality and
 * hashing switch on Tag and pass the work to the wrapped page model. The overloads that take a
 * comparer go through the static helpers PageHashCode and PageEquals. Msg cases that carry no data
 * are shared singleton instances, and Msg does not override equality.
 */
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using static Urls.Global;
using Microsoft.FSharp.Collections;

public static class Types
{
    /// <summary>
    /// An immutable record: every property is get-only and is set once in the constructor, so a
    /// change means building a new Model. The CompilationMapping attributes mark it as an F# record
    /// with fields numbered 0 to 8, which F# reflection and %A formatting read to list the fields
    /// in that order.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class Model
    {
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public UIDependencies.Dependencies UIDependencies { get; }
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public bool DrawerOpened { get; }
        /// <summary>
        /// Has three states: None, Some true and Some false. In C#, an F# option None is a null
        /// reference, so check for null before reading Value.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public FSharpOption<bool> Anonymous { get; }
        /// <summary>
        /// Holds a single Page, so the model keeps only one page's own model at a time: the one
        /// wrapped by the current case.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public Page CurrentPage { get; }
        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public Url CurrentUrl { get; }
        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public bool SetupRun { get; }
        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public bool BillingProfilePrompt { get; }
        [CompilationMapping(SourceConstructFlags.Field, 7)]
        public bool IsEnabledPrompt { get; }
        [CompilationMapping(SourceConstructFlags.Field, 8)]
        public Tuple<double, double> WindowSize { get; }
        /// <summary>
        /// Stores each argument as given, with no validation. Null is accepted for any
        /// reference-typed field, including Anonymous, where null is the None case.
        /// </summary>
        public Model(UIDependencies.Dependencies uIDependencies, bool drawerOpened, FSharpOption<bool> anonymous, Page currentPage, Url currentUrl, bool setupRun, bool billingProfilePrompt, bool isEnabledPrompt, Tuple<double, double> windowSize)
        {
            UIDependencies = uIDependencies;
            DrawerOpened = drawerOpened;
            Anonymous = anonymous;
            CurrentPage = currentPage;
            CurrentUrl = currentUrl;
            SetupRun = setupRun;
            BillingProfilePrompt = billingProfilePrompt;
            IsEnabledPrompt = isEnabledPrompt;
            WindowSize = windowSize;
        }

        /// <summary>
        /// Uses F# structured printing with the %A specifier, so the output shows the record's
        /// fields by name. A new format object is built on every call.
        /// </summary>
        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Model, string>, Unit, string, string, Model>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Process-wide static state that lives outside Model, so changes to it are not seen by Model's
    /// ToString and do not travel with any model value.
    /// </summary>
    public static bool loaded { get; set; }

    /// <summary>
    /// The Page union has six cases, each a nested subclass that passes a fixed tag from 0 to 5 to
    /// the internal constructor. To read a page, test Tag or an IsX property, then cast to the
    /// matching subclass and read Item.
    /// </summary>
    public abstract class Page : IEquatable<Page>, IStructuralEquatable
    {

        /// <summary>
        /// Set once and never changed. Equality and hashing cast this instance according to this
        /// value, so it must agree with the actual subclass.
        /// </summary>
        internal readonly int _tag;

        public static Page NewSettings(Pages.Settings.Types.Model item) => new Settings(item);

        public bool IsSettings => Tag == 0;

        public static Page NewDownloads(Pages.Downloads.Types.Model item) => new Downloads(item);

        public bool IsDownloads => Tag == 1;

        public static Page NewLogin(Pages.Login.Types.Model item) => new Login(item);

        public bool IsLogin => Tag == 2;

        public static Page NewFiles(Pages.Files.Types.Model item) => new Files(item);

        public bool IsFiles => Tag == 3;

        /// <summary>
        /// Editor carries only Unit. Each call creates a new object, but any two Editor pages
        /// compare equal and hash alike, because every Unit value is equal to every other.
        /// </summary>
        public static Page NewEditor(Unit item) => new Editor(item);

        public bool IsEditor => Tag == 4;

        public static Page NewPreview(Pages.Preview.Types.Model item) => new Preview(item);

        public bool IsPreview => Tag == 5;

        internal Page(int _tag)
        {
            this._tag = _tag;
        }
        public int Tag
        {
            get
            {
                return _tag;
            }
        }


        /// <summary>
        /// Each case subclass keeps its payload in an internal readonly field. Equality and hashing
        /// read that field directly; outside callers read it through Item.
        /// </summary>
        public class Settings : Page
        {
            internal readonly Pages.Settings.Types.Model item;

            internal Settings(Pages.Settings.Types.Model item) : base(0)
            {
                this.item = item;
            }

            public Pages.Settings.Types.Model Item => item;
        }


        public class Downloads : Page
        {
            internal readonly Pages.Downloads.Types.Model item;

            internal Downloads(Pages.Downloads.Types.Model item) : base(1)
            {
                this.item = item;
            }
            public Pages.Downloads.Types.Model Item => item;
        }


        public class Login : Page
        {
            internal readonly Pages.Login.Types.Model item;

            internal Login(Pages.Login.Types.Model item) : base(2)
            {
                this.item = item;
            }

            public Pages.Login.Types.Model Item => item;
        }


        public class Files : Page
        {
            internal readonly Pages.Files.Types.Model item;

            internal Files(Pages.Files.Types.Model item) : base(3)
            {
                this.item = item;
            }

            public Pages.Files.Types.Model Item => item;
        }


        public class Editor : Page
        {
            internal readonly Unit item;

            internal Editor(Unit item) : base(4)
            {
                this.item = item;
            }

            public Unit Item => item;
        }


        public class Preview : Page
        {
            internal readonly Pages.Preview.Types.Model item;

            internal Preview(Pages.Preview.Types.Model item) : base(5)
            {
                this.item = item;
            }

            public Pages.Preview.Types.Model Item => item;
        }


        /// <summary>
        /// Gives debugger display text using a different F# format string from the one in ToString.
        /// </summary>
        internal object __DebugDisplay()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Page, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Page, string>, Unit, string, string, Page>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Hands the work to PageHashCode with the caller's comparer, so the nested page model is
        /// hashed with that same comparer.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            return this == null ? 0 : PageHashCode(comp, this, null);
        }
        /// <summary>
        /// Uses F#'s generic equality comparer. The override is sealed, so all six cases share one
        /// hashing scheme that agrees with Equals.
        /// </summary>
        public override sealed int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// A non-Page object, or a Page with a different tag, returns false before any cast. That
        /// check is what lets PageEquals cast both sides to the same subclass. Example: Settings
        /// against Login compares tags 0 and 2 and returns false without touching either model.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (!(obj is Page that))
                {
                    return false;
                }
                else
                {
                    // Reads the raw field rather than Tag; both give the same value.
                    int num = _tag;

                    int num2 = that._tag;
                    if (num != num2)
                    {
                        return false;
                    }
                    else
                    {
                        return PageEquals(this, that, comp, null);
                    }
                }
            }
            return obj == null;
        }
        /// <summary>
        /// Pages are equal only when the tags match and the wrapped models are equal by their own
        /// Equals, which is called without a comparer. A null argument returns false.
        /// </summary>
        public bool Equals(Page obj)
        {
            if (this != null)
            {
                if (obj != null) 
                {
                    int num = _tag;

                    int num2 = obj._tag;
                    if (num != num2)
                    {
                        return false;
                    }
                    else
                    {
                        // Safe to cast both sides here because the tags were just shown to be
                        // equal.
                        switch (Tag)
                        {

                            case 0:
                                {
                                    var settings = (Settings)this;
                                    var settings2 = (Settings)obj;
                                    Pages.Settings.Types.Model model3 = settings.item;
                                    Pages.Settings.Types.Model model4 = settings2.item;
                                    return model3.Equals(model4);
                                }
                            case 1:
                                {
                                    var downloads = (Downloads)this;
                                    var downloads2 = (Downloads)obj;

                                    Pages.Downloads.Types.Model model3 = downloads.item;
                                    Pages.Downloads.Types.Model model4 = downloads2.item;
                                    return model3.Equals(model4);
                                }
                            case 2:
                                {
                                    var login = (Login)this;
                                    var login2 = (Login)obj;
                                    Pages.Login.Types.Model model3 = login.item;
                                    Pages.Login.Types.Model model4 = login2.item;
                                    return model3.Equals(model4);
                                }
                            case 3:
                                {
                                    var files = (Files)this;
                                    var files2 = (Files)obj;
                                    Pages.Files.Types.Model model3 = files.item;
                                    Pages.Files.Types.Model model4 = files2.item;
                                    return model3.Equals(model4);
                                }
                            case 4:
                                {
                                    var editor = (Editor)this;
                                    var editor2 = (Editor)obj;
                                    Unit item = editor.item;
                                    Unit item2 = editor2.item;
                                    // Unit payloads are compared with F# generic equality, so this
                                    // case always returns true once both tags are 4.
                                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(item, item2);
                                }
                            case 5:
                                {
                                   var preview = (Preview)this;
                                   var preview2 = (Preview)obj;
                                   Pages.Preview.Types.Model model3 = preview.item;
                                   Pages.Preview.Types.Model model4 = preview2.item;
                                   return model3.Equals(model4);
                                }
                            // Any tag outside 0 to 5 lands here and is handled as Settings. With
                            // the six subclasses shown, tags stay within 0 to 5.
                            default:
                                {
                                    var settings = (Settings)this;
                                    var settings2 = (Settings)obj;
                                    Pages.Settings.Types.Model model3 = settings.item;
                                    Pages.Settings.Types.Model model4 = settings2.item;
                                    return model3.Equals(model4);
                                }
                        }
                    }
                }
                return false;
            }
            return obj == null;

        }
        /// <summary>
        /// A null or non-Page argument returns false. Otherwise this uses Equals(Page), not the
        /// comparer overload, so results can differ from Equals(object, comp) only if a page
        /// model's two Equals overloads disagree.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            if (obj is Page x)
            {
                return Equals(x);
            }
            return false;
        }
    }

    /// <summary>
    /// The Msg union's tags run from 0 to 14 and do not follow the order of the factory members:
    /// UrlChanged is 0 and NavigateTo is 1. The data-free cases NavigateBack (2), ToggleDrawer (3),
    /// Loaded (10) and NoOp (14) are plain Msg objects held in static fields; every other case is a
    /// subclass. Msg does not override Equals, so two separately created messages with equal
    /// contents are not Equal.
    /// </summary>
    public class Msg
    {
        internal readonly int _tag;

        /// <summary>
        /// Built once when the type initializes, and the NavigateBack property returns this same
        /// object every time.
        /// </summary>
        internal static readonly Msg _unique_NavigateBack = new Msg(2);

        public static Msg NewNavigateTo(Url item) => new NavigateTo(item);

        public bool IsNavigateTo => Tag == 1;

        public static Msg NewUrlChanged(Url item) => new UrlChanged(item);

        public bool IsUrlChanged => Tag == 0;

        public static Msg NavigateBack => _unique_NavigateBack;

        public bool IsNavigateBack => Tag == 2;

        internal static readonly Msg _unique_ToggleDrawer = new Msg(3);

        public static Msg ToggleDrawer => _unique_ToggleDrawer;

        public bool IsToggleDrawer => Tag == 3;

        public static Msg NewSettingsMsg(Pages.Settings.Types.Msg item) => new SettingsMsg(item);

        public bool IsSettingsMsg => Tag == 4;

        public static Msg NewDownloadsMsg(Pages.Downloads.Types.Msg item) => new DownloadsMsg(item);

        public bool IsDownloadsMsg => Tag == 5;

        public static Msg NewLoginMsg(Pages.Login.Types.Msg item) => new LoginMsg(item);

        public bool IsLoginMsg => Tag == 6;

        public static Msg NewFilesMsg(Pages.Files.Types.Msg item) => new FilesMsg(item);

        public bool IsFilesMsg => Tag == 7;

        public static Msg NewEditorMsg(Unit item) => new EditorMsg(item);

        public bool IsEditorMsg => Tag == 8;

        public static Msg NewPreviewMsg(Pages.Preview.Types.Msg item) => new PreviewMsg(item);

        public bool IsPreviewMsg => Tag == 9;

        internal static readonly Msg _unique_Loaded = new Msg(10);

        public static Msg Loaded => _unique_Loaded;

        public bool IsLoaded => Tag == 10;

        /// <summary>
        /// Item1 is a flag. Item2 is an F# list of functions, each taking a function from Msg to
        /// Unit. The message only carries these values; nothing here calls them.
        /// </summary>
        public static Msg NewAnonymousLoaded(bool item1, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>> item2) => new AnonymousLoaded(item1, item2);

        public bool IsAnonymousLoaded => Tag == 11;

        public static Msg NewShowErrorMessage(string item) => new ShowErrorMessage(item);

        public bool IsShowErrorMessage => Tag == 12;

        /// <summary>
        /// Carries two doubles. Model keeps a window size as a Tuple of two doubles, so code that
        /// handles this message must build a new tuple to store them.
        /// </summary>
        public static Msg NewWindowResized(double item1, double item2) => new WindowResized(item1, item2);

        public bool IsWindowResized => Tag == 13;

        /// <summary>
        /// A shared singleton like the other data-free cases, so comparing it by reference works.
        /// </summary>
        internal static readonly Msg _unique_NoOp = new Msg(14);

        public static Msg NoOp => _unique_NoOp;

        public bool IsNoOp => Tag == 14;

        internal Msg(int _tag)
        {
            this._tag = _tag;
        }
        public int Tag
        {
            get
            {
                return _tag;
            }
        }

        public class UrlChanged : Msg
        {
            internal readonly Url item;

            internal UrlChanged(Url item) : base(0)
            {
                this.item = item;
            }

            public Url Item => item;
        }

        public class NavigateTo : Msg
        {
            internal readonly Url item;

            internal NavigateTo(Url item) : base(1)
            {
                this.item = item;
            }

            public Url Item => item;
        }

        public class SettingsMsg : Msg
        {
            internal readonly Pages.Settings.Types.Msg item;

            internal SettingsMsg(Pages.Settings.Types.Msg item) : base(4)
            {
                this.item = item;
            }

            public Pages.Settings.Types.Msg Item => item;
        }

        public class DownloadsMsg : Msg
        {
            internal readonly Pages.Downloads.Types.Msg item;

            internal DownloadsMsg(Pages.Downloads.Types.Msg item) : base(5)
            {
                this.item = item;
            }

            public Pages.Downloads.Types.Msg Item => item;
        }

        public class LoginMsg : Msg
        {
            internal readonly Pages.Login.Types.Msg item;

            internal LoginMsg(Pages.Login.Types.Msg item) : base(6)
            {
                this.item = item;
            }

            public Pages.Login.Types.Msg Item => item;
        }

        public class FilesMsg : Msg
        {
            internal readonly Pages.Files.Types.Msg item;

            internal FilesMsg(Pages.Files.Types.Msg item) : base(7)
            {
                this.item = item;
            }

            public Pages.Files.Types.Msg Item => item;
        }

        public class EditorMsg : Msg
        {
            internal readonly Unit item;

            internal EditorMsg(Unit item) : base(8)
            {
                this.item = item;
            }
            public Unit Item => item;
        }

        public class PreviewMsg : Msg
        {
            internal readonly Pages.Preview.Types.Msg item;

            internal PreviewMsg(Pages.Preview.Types.Msg item) : base(9)
            {
                this.item = item;
            }
            public Pages.Preview.Types.Msg Item => item;
        }

        /// <summary>
        /// One of two Msg cases with two payload fields, exposed as Item1 and Item2 in constructor
        /// order.
        /// </summary>
        public class AnonymousLoaded : Msg
        {
            internal readonly bool item1;

            internal readonly FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>> item2;

            internal AnonymousLoaded(bool item1, FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>> item2) : base(11)
            {
                this.item1 = item1;
                this.item2 = item2;
            }

            public bool Item1 => item1;

            public FSharpList<FSharpFunc<FSharpFunc<Msg, Unit>, Unit>> Item2 => item2;
        }

        public class ShowErrorMessage : Msg
        {

            internal readonly string item;

            internal ShowErrorMessage(string item) : base(12)
            {
                this.item = item;
            }

            public string Item => item;
        }

        /// <summary>
        /// Item1 and Item2 keep the order in which they were passed to NewWindowResized.
        /// </summary>
        public class WindowResized : Msg
        {
            internal readonly double item1;

            internal readonly double item2;

            internal WindowResized(double item1, double item2) : base(13)
            {
                this.item1 = item1;
                this.item2 = item2;
            }

            public double Item1 => item1;

            public double Item2 => item2;
        }

        internal object __DebugDisplay()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Msg, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Msg, string>, Unit, string, string, Msg>("%+A")).Invoke(this);
        }
    }

    /// <summary>
    /// Each case starts from its tag t and returns -1640531527 + payloadHash + (t &lt;&lt; 6) + (t
    /// &gt;&gt; 2). The sum is computed as a long and then cast to int, which keeps the low 32
    /// bits. Example: a Preview page (t = 5) with payload hash 10 gives -1640531527 + 10 + 320 + 1
    /// = -1640531196. Adding the tag separates cases whose payloads hash the same.
    /// </summary>
    internal static int PageHashCode(IEqualityComparer comp, Page @this, Unit unitVar)
    {
        int result = 0;
        switch (@this.Tag)
        {
            case 0:
                {
                    var settings = (Page.Settings)@this;
                    result = 0;
                    // For tag 0 both shift terms are 0, so the result is the constant plus the
                    // payload hash. With payload hash int.MinValue, the long sum is -3788015175,
                    // and the cast wraps it to 506952121.
                    result = (int)(-1640531527L + settings.item.GetHashCode(comp) + ((long)result << 6) + (result >> 2));
                    break;
                }
            case 1:
                {
                    var downloads = (Page.Downloads)@this;
                    result = 1;
                    result = (int)(-1640531527L + downloads.item.GetHashCode(comp) + ((long)result << 6) + (result >> 2));
                    break;
                }
            case 2:
                {
                    var login = (Page.Login)@this;
                    result = 2;
                    result = (int)(-1640531527L + login.item.GetHashCode(comp) + ((long)result << 6) + (result >> 2));
                    break;
                }
            case 3:
                {
                    var files = (Page.Files)@this;
                    result = 3;
                    result = (int)(-1640531527L + files.item.GetHashCode(comp) + ((long)result << 6) + (result >> 2));
                    break;
                }
            case 4:
                {
                    var editor = (Page.Editor)@this;
                    result = 4;
                    // Unit hashes with the F# generic hash, giving 0 for every Editor. So every
                    // Editor page hashes to -1640531527 + 0 + 256 + 1 = -1640531270.
                    result = (int)(-1640531527L + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, editor.item) + ((long)result << 6) + (result >> 2));
                    break;
                }
            case 5:
                {
                    var preview = (Page.Preview)@this;
                    result = 5;
                    result = (int)(-1640531527L + preview.item.GetHashCode(comp) + ((long)result << 6) + (result >> 2));
                    break;
                }
            // Like the default branch in Equals, any unknown tag is hashed as if it were Settings.
            default:
                {
                    var settings = (Page.Settings)@this;
                    result = 0;
                    result = (int)(-1640531527L + settings.item.GetHashCode(comp) + ((long)result << 6) + (result >> 2));
                    break;
                }
        }
        return result;
    }
    internal static bool PageEquals(Page @this, Page that, IEqualityComparer comp, Unit unitVar)
    {
        switch (@this.Tag)
        {
            case 0:
                {
                    var settings = (Page.Settings)@this;
                    var settings2 = (Page.Settings)that;
                    Pages.Settings.Types.Model model3 = settings.item;
                    Pages.Settings.Types.Model model4 = settings2.item;
                    return model3.Equals(model4, comp);
                }
            case 1:
                {
                    var downloads = (Page.Downloads)@this;
                    var downloads2 = (Page.Downloads)that;
                    Pages.Downloads.Types.Model model3 = downloads.item;
                    Pages.Downloads.Types.Model model4 = downloads2.item;
                    return model3.Equals(model4, comp);
                }
            case 2:
                {
                    var login = (Page.Login)@this;
                    var login2 = (Page.Login)that;
                    Pages.Login.Types.Model model3 = login.item;
                    Pages.Login.Types.Model model4 = login2.item;
                    return model3.Equals(model4, comp);
                }
            case 3:
                {
                    var files = (Page.Files)@this;
                    var files2 = (Page.Files)that;
                    Pages.Files.Types.Model model3 = files.item;
                    Pages.Files.Types.Model model4 = files2.item;
                    return model3.Equals(model4, comp);
                }
            case 4:
                {
                    var editor = (Page.Editor)@this;
                    var editor2 = (Page.Editor)that;
                    // Compares the Unit payloads through the supplied comparer, so any two Editor
                    // pages are equal here too.
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, editor.item, editor2.item);
                }
            case 5:
                {
                    var preview = (Page.Preview)@this;
                    var preview2 = (Page.Preview)that;
                    Pages.Preview.Types.Model model3 = preview.item;
                    Pages.Preview.Types.Model model4 = preview2.item;
                    return model3.Equals(model4, comp);
                }
            default:
                {
                    var settings = (Page.Settings)@this;
                    var settings2 = (Page.Settings)that;
                    Pages.Settings.Types.Model model3 = settings.item;
                    Pages.Settings.Types.Model model4 = settings2.item;
                    return model3.Equals(model4, comp);
                }
        }
    }
}
