/*
 * Builds the loading placeholder view for the preview pages as Fabulous.Eto content holding a
 * single widget. The widget nests a horizontal stack layout, one expanded item with a vertical
 * stack layout, and a 50 by 50 spinner. This places the spinner in the middle of whatever area the
 * placeholder receives. Unset layout options are passed as None, so they stay at their library
 * defaults rather than being set here.
 */
using System;
using Eto.Drawing;
using Eto.Forms;

namespace Pages.Preview;

using Fabulous;
using Fabulous.StackAllocatedCollections;
using Fabulous.Eto;
using Microsoft.FSharp.Core;
using EtoView = Fabulous.Eto.View;

public static partial class View
{
    /// <summary>
    /// The unit argument is ignored, so each call builds the same tree. The widget is compiled from
    /// the inside out. The spinner is sized with no size-changed callback, so no message is ever
    /// dispatched from it. It is wrapped in a vertical layout with horizontal alignment Center,
    /// which centres it across. That layout goes into a horizontal layout item with Expand(true),
    /// so the item takes the row's spare width. The horizontal layout uses vertical alignment
    /// Center, which centres the content top to bottom. The outer DynamicControl has XScale and
    /// YScale set, so it grows to fill both dimensions. Without that scaling, the centring would
    /// only apply within the layout's own minimal size.
    /// </summary>
    internal static Content<msg> loadingView<msg>(Unit unitVar) => new Content<msg>(
        MutStackArray1.T<Widget>.NewOne(
            EtoView.DynamicControl(
                    FSharpOption<WidgetBuilder<msg, IStackLayout>>.Some(
                        EtoView.StackLayout<msg>(
                                FSharpOption<Orientation>.Some(Orientation.Horizontal),
                                FSharpOption<int>.None,
                                FSharpOption<HorizontalAlignment>.None,
                                FSharpOption<VerticalAlignment>.Some(VerticalAlignment.Center),
                                FSharpOption<bool>.None)
                            .Run(new Content<msg>(
                                MutStackArray1.T<Widget>.NewOne(
                                    EtoView.StackLayoutItem(
                                            FSharpOption<WidgetBuilder<msg, IStackLayout>>.Some(
                                                EtoView.StackLayout<msg>(
                                                        FSharpOption<Orientation>.Some(Orientation.Vertical),
                                                        FSharpOption<int>.None,
                                                        FSharpOption<HorizontalAlignment>.Some(HorizontalAlignment.Center),
                                                        FSharpOption<VerticalAlignment>.None,
                                                        FSharpOption<bool>.None)
                                                    .Run(new Content<msg>(
                                                        MutStackArray1.T<Widget>.NewOne(
                                                            EtoView.StackLayoutItem(
                                                                    FSharpOption<WidgetBuilder<msg, ISpinner>>.Some(
                                                                        EtoView.Spinner<msg>(
                                                                                FSharpOption<bool>.Some(true),
                                                                                FSharpOption<WidgetBuilder<msg, ICursor>>.None)
                                                                            .SizeWithEvent(
                                                                                50,
                                                                                50,
                                                                                FSharpOption<FSharpFunc<Size, FSharpFunc<EventArgs, msg>>>.None) /*It is must for sizing*/),
                                                                    FSharpOption<HorizontalAlignment?>.None,
                                                                    FSharpOption<VerticalAlignment?>.None,
                                                                    FSharpOption<bool>.None)
                                                                .Compile())))),
                                            FSharpOption<HorizontalAlignment?>.None,
                                            FSharpOption<VerticalAlignment?>.None,
                                            FSharpOption<bool>.None)
                                        .Expand(true)
                                        .Compile())))),
                    FSharpOption<bool?>.None,
                    FSharpOption<bool?>.None)
                .XScale(true)
                .YScale(true)
                .Compile()));
}
