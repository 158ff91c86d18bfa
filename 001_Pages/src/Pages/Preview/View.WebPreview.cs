/*
 * Turns the model's file path into a file URL and returns page content showing that URL in a web
 * view. The path is resolved against the mount point and converted to the platform's separator.
 * The URL is logged to standard output. The web view is built as Fabulous Eto scalar and widget
 * attributes, then compiled as the content of a dynamic control. Both scale flags are then set to
 * true on a copy of that control, which is compiled into the single widget of the result.
 */
using System;
using System.IO;
using Fabulous;
using Fabulous.StackAllocatedCollections;
using static Fabulous.Eto.DynamicItem;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Console = System.Console;
using Path = System.IO.Path;
using ScalarList = Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>;

namespace Pages.Preview
{
    public static partial class View
    {
        internal static Content<TMsg> Render<TMsg>(
          Types.Model model,
          Unit unitVar)
        {
            PrintfFormat<Unit, TextWriter, Unit, Unit>
                mountPointFormat = new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("Getting mount point");
            PrintfModule.PrintFormatLineToTextWriter<Unit>(Console.Out, mountPointFormat);
            // Passing null here is how the F# unit argument is supplied from C#.
            string mountPoint = Helper.coreClient.Model.Dependencies.GetMountPoint.Invoke(null);
            string normalizedPath = Helper.coreClient.Model.VFS.GetMountNormalizedPath(model.FilePath);
            // On Windows the separator is a backslash, so "docs/a.txt" becomes "docs\a.txt". Where
            // the separator is already '/', the path is kept as it is.
            string filePath = Path.DirectorySeparatorChar != '/'
                ? normalizedPath.Replace('/', Path.DirectorySeparatorChar)
                : normalizedPath;
            string scheme = "file://";
            string rootPrefix = Helper.coreClient.Model.Dependencies.DeviceType != Shared.DeviceType.Linux
                ? ""
                : "/";
            PrintfFormat<FSharpFunc<string, FSharpFunc<string, string>>, Unit, string, string>
                pathFormat =
                new PrintfFormat<FSharpFunc<string, FSharpFunc<string, string>>, Unit, string, string,
                    Tuple<string, string>>("%s%s");
            // "%s%s" joins the two strings with no separator between them. A separator is only
            // present if the mount point ends with one or the file path starts with one.
            FSharpFunc<string, FSharpFunc<string, string>> formatPath = PrintfModule.PrintFormatToStringThen(pathFormat);
            string fullPath = formatPath.Invoke(mountPoint).Invoke(filePath);
            string fileUrl = scheme + rootPrefix + fullPath;
            PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit>
                fileFormat = new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>("File: %s");
            PrintfModule.PrintFormatLineToTextWriter<FSharpFunc<string, Unit>>(Console.Out, fileFormat)
                .Invoke(fileUrl);

            // Identity function, used as the fallback when an optional attribute is None, so the
            // list passes through unchanged.
            FSharpFunc<ScalarList, ScalarList> unchanged = FSharpFunc<ScalarList, ScalarList>.FromConverter(scalars => scalars);

            // Returns a function that appends one attribute. ScalarList.add takes its list by ref,
            // so the closure works on its own parameter copy and returns the grown list.
            FSharpFunc<ScalarList, ScalarList> AddScalar(ScalarAttribute attribute) =>
                FSharpFunc<ScalarList, ScalarList>.FromConverter(scalars => ScalarList.add(ref scalars, attribute));

            // Maps Some to AddScalar for the wrapped value and maps None to unchanged, then
            // applies the chosen function. For a None option the scalars come back as they went
            // in.
            ScalarList ApplyOption<T>(ScalarList scalars, FSharpOption<T> option, Converter<T, FSharpFunc<ScalarList, ScalarList>> mapping) =>
                OptionModule.DefaultValue(unchanged,
                    OptionModule.Map(FSharpFunc<T, FSharpFunc<ScalarList, ScalarList>>.FromConverter(mapping), option))
                    .Invoke(scalars);

            WidgetBuilder<TMsg, Fabulous.Eto.IWebView> webView;
            {
                // The Uri constructor throws if fileUrl is not a well-formed absolute URI, so a
                // bad mount point or path fails here.
                var url = FSharpOption<Uri>.Some(new Uri(fileUrl));
                // A null FSharpOption is F# None, so this and every option below add nothing to
                // the web view.
                FSharpOption<bool> focused = null;
                FSharpOption<FSharpFunc<Eto.Forms.WebView, FSharpFunc<Eto.Forms.WebViewLoadedEventArgs, TMsg>>>
                    loaded = null;
                FSharpOption<FSharpFunc<Eto.Forms.WebView, FSharpFunc<Eto.Forms.WebViewLoadedEventArgs, TMsg>>>
                    navigated = null;
                FSharpOption<FSharpFunc<Eto.Forms.WebView, FSharpFunc<Eto.Forms.WebViewLoadingEventArgs, TMsg>>>
                    navigating = null;
                FSharpOption<FSharpFunc<Eto.Forms.WebView, FSharpFunc<Eto.Forms.WebViewNewWindowEventArgs, TMsg>>>
                    newWindow = null;
                FSharpOption<FSharpFunc<Eto.Forms.WebView, FSharpFunc<Eto.Forms.WebViewTitleEventArgs, TMsg>>> title =
                    null;
                FSharpOption<WidgetBuilder<TMsg, Fabulous.Eto.ICursor>> cursor = null;
                int widgetKey = Fabulous.Eto.WebView.WidgetKey;
                ScalarList scalars = ScalarList.empty();
                // Only url is Some, so after these seven calls the list holds just the Url scalar.
                // Each call's result is assigned back because the list is a value type.
                scalars = ApplyOption(scalars, url,
                    value => AddScalar(new ScalarAttribute(Fabulous.Eto.WebView.Url.Key, value, 0UL)));
                scalars = ApplyOption(scalars, focused,
                    value => AddScalar(new ScalarAttribute(Fabulous.Eto.WebView.Focused.Key, value, 0UL)));
                scalars = ApplyOption(scalars, loaded,
                    handler => AddScalar(new ScalarAttribute(Fabulous.Eto.WebView.DocumentLoaded.Key, handler, 0UL)));
                scalars = ApplyOption(scalars, navigated,
                    handler => AddScalar(new ScalarAttribute(Fabulous.Eto.WebView.Navigated.Key, handler, 0UL)));
                scalars = ApplyOption(scalars, navigating,
                    handler => AddScalar(new ScalarAttribute(Fabulous.Eto.WebView.DocumentLoading.Key, handler, 0UL)));
                scalars = ApplyOption(scalars, newWindow,
                    handler => AddScalar(new ScalarAttribute(Fabulous.Eto.WebView.OpenNewWindow.Key, handler, 0UL)));
                scalars = ApplyOption(scalars, title,
                    handler => AddScalar(new ScalarAttribute(Fabulous.Eto.WebView.DocumentTitleChanged.Key, handler, 0UL)));
                // Choose with the identity function keeps only Some entries. Since cursor is None,
                // widgets is an empty array.
                WidgetAttribute[] widgets = ArrayModule.Choose(
                    FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>>.FromConverter(x => x),
                    new FSharpOption<WidgetAttribute>[] {
                        OptionModule.Map(
                            FSharpFunc<WidgetBuilder<TMsg, Fabulous.Eto.ICursor>, WidgetAttribute>.FromConverter(
                                w => new WidgetAttribute(Fabulous.Eto.WebView.Cursor.Key, w.Compile())),
                            cursor) });
                // The attribute triple holds the scalars, then the widget attributes as ValueSome
                // even when empty, then ValueNone for widget collections.
                var attributes = new ValueTuple<ScalarList, FSharpValueOption<WidgetAttribute[]>, FSharpValueOption<WidgetCollectionAttribute[]>>(
                    scalars,
                    FSharpValueOption<WidgetAttribute[]>.NewValueSome(widgets),
                    FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone);
                webView = new WidgetBuilder<TMsg, Fabulous.Eto.IWebView>(widgetKey, attributes);
            }
            FSharpOption<WidgetBuilder<TMsg, Fabulous.Eto.IWebView>> content = FSharpOption<WidgetBuilder<TMsg, Fabulous.Eto.IWebView>>.Some(webView);
            // Both scale options are None, so controlScalars stays empty here. The scale flags are
            // added afterwards on copies of the control.
            FSharpOption<bool?> xScale = null;
            FSharpOption<bool?> yScale = null;
            int controlWidgetKey = Fabulous.Eto.DynamicControl.WidgetKey;
            ScalarList controlScalars = ScalarList.empty();
            controlScalars = ApplyOption(controlScalars, xScale,
                value => AddScalar(new ScalarAttribute(XScale<object>().Key, value, 0UL)));
            controlScalars = ApplyOption(controlScalars, yScale,
                value => AddScalar(new ScalarAttribute(YScale<object>().Key, value, 0UL)));
            // content is Some, so this array holds exactly one attribute: the web view compiled
            // under the control's Content key.
            WidgetAttribute[] controlWidgets = ArrayModule.Choose(
                FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>>.FromConverter(x => x),
                new FSharpOption<WidgetAttribute>[] {
                    OptionModule.Map(
                        FSharpFunc<WidgetBuilder<TMsg, Fabulous.Eto.IWebView>, WidgetAttribute>.FromConverter(
                            w => new WidgetAttribute(Fabulous.Eto.DynamicControl.Content.Key, w.Compile())),
                        content) });
            WidgetBuilder<TMsg, Fabulous.Eto.IDynamicControl> dynamicControl = new WidgetBuilder<TMsg, Fabulous.Eto.IDynamicControl>(
                controlWidgetKey,
                new ValueTuple<ScalarList, FSharpValueOption<WidgetAttribute[]>, FSharpValueOption<WidgetCollectionAttribute[]>>(
                    controlScalars,
                    FSharpValueOption<WidgetAttribute[]>.NewValueSome(controlWidgets),
                    FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));
            // Rebuilds the control with the same key and widget attributes, adding XScale = true.
            // The scalars are copied into a local first because ScalarList.add needs a ref.
            WidgetBuilder<TMsg, Fabulous.Eto.IDynamicControl> xScaled;
            {
                Nullable<bool> value = new Nullable<bool>(true);
                ScalarAttribute xScaleAttribute = new ScalarAttribute(XScale<object>().Key, value, 0UL);
                var attributes = dynamicControl.Attributes;
                ScalarList scalars = attributes.Item1;
                xScaled = new WidgetBuilder<TMsg, Fabulous.Eto.IDynamicControl>(dynamicControl.Key,
                    new ValueTuple<ScalarList, FSharpValueOption<WidgetAttribute[]>, FSharpValueOption<WidgetCollectionAttribute[]>>(
                        ScalarList.add(ref scalars, xScaleAttribute), attributes.Item2, attributes.Item3));
            }
            // Same rebuild as above, applied to xScaled, so the result carries both XScale and
            // YScale set to true.
            WidgetBuilder<TMsg, Fabulous.Eto.IDynamicControl> scaled;
            {
                Nullable<bool> value = new Nullable<bool>(true);
                ScalarAttribute yScaleAttribute = new ScalarAttribute(YScale<object>().Key, value, 0UL);
                var attributes = xScaled.Attributes;
                ScalarList scalars = attributes.Item1;
                scaled = new WidgetBuilder<TMsg, Fabulous.Eto.IDynamicControl>(xScaled.Key,
                    new ValueTuple<ScalarList, FSharpValueOption<WidgetAttribute[]>, FSharpValueOption<WidgetCollectionAttribute[]>>(
                        ScalarList.add(ref scalars, yScaleAttribute), attributes.Item2, attributes.Item3));
            }
            // Only the fully scaled control is compiled, and it becomes the one-element widget
            // array of the returned content.
            return new Content<TMsg>(MutStackArray1.T<Widget>.NewOne(scaled.Compile()));
        }
    }
}
