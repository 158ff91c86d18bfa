/*
 * Builds the Fabulous.Eto widget tree for one mounted drive row: the drive's native path in a
 * label and a red "X" link button, placed side by side in a horizontal stack layout. Clicking the
 * link opens a message box asking to delete the mount point, with an extra line when
 * MountPointManager reports the drive as a mount point. Its confirm option calls DeleteMounted and
 * then shows a box reporting success or failure. The click handler returns UpdatePaths through
 * msgMap. The tree is built from the leaves up, and each builder is compiled before it becomes a
 * child attribute.
 */
using System;
using Eto.Forms;
using Fabulous;
using StackList = Fabulous.StackAllocatedCollections.StackList;
using Fabulous.StackAllocatedCollections;
using static WelsaRen.Dependencies;
using Pages.Settings.Helpers;
using Pages.Settings.Helpers.Localization;
using Microsoft.FSharp.Core;
using Fe = Fabulous.Eto;
using MessageBox = UILibrary.Eto.MessageBox;

namespace Pages.Settings {
    public static partial class View {
        /// <summary>
        /// Starts a builder for the given widget key with an empty scalar list and no widget or
        /// collection attributes; callers chain AddScalar and AddWidget onto the result.
        /// </summary>
        private static WidgetBuilder<TMsg, TMarker> NewWidget<TMsg, TMarker>(int key) =>
            new WidgetBuilder<TMsg, TMarker>(key, (StackList.StackList<ScalarAttribute>.empty(),
                FSharpValueOption<WidgetAttribute[]>.ValueNone,
                FSharpValueOption<WidgetCollectionAttribute[]>.ValueNone));

        /// <summary>
        /// msgMap turns the page's own Msg into the caller's TMsg, so the row can be placed in a
        /// view with a different message type.
        /// </summary>
        internal static Content<TMsg> MountedDriveItem<TMsg>(Types.Model model,
            FSharpFunc<Types.Msg, TMsg> msgMap, MountedFileSystemInfo drive) {

            // Curried handler of type LinkButton → EventArgs → object; sender and args are
            // ignored, and the returned object is the message produced by the click.
            var onClick = FSharpFunc<LinkButton, FSharpFunc<EventArgs, object>>.FromConverter(
                sender => FSharpFunc<EventArgs, object>.FromConverter(args => {
                    // The task from ShowAsync is assigned to a discard rather than awaited.
                    _ = new MessageBox {
                        Title = "删除挂载点".Localize(),
                        Message =
                            $"{string.Format("是否删除挂载点 {0}".Localize(), drive.NativePath + "    ")}{(MountPointManager.IsMountPoint(drive) ? Environment.NewLine + "挂载点框架文件夹将自动删除".Localize() : string.Empty)}",
                        Options = {
                            new MessageBoxOption {
                                // Only this option carries a command; the second option is created
                                // with no text or command.
                                Text = "确定删除".Localize(),
                                NaviCommand = () => {
                                    // failUnmount is true when DeleteMounted returns false, and it
                                    // selects both the title and the message of the result box.
                                    var failUnmount =
                                        !MountPointManager.DeleteMounted(drive as MountedFileSystemInfo);

                                    // This box is shown without awaiting inside the confirm
                                    // command, so the command returns at once.
                                    new MessageBox {
                                        Title = failUnmount ? "取消挂载失败".Localize() : "删除成功".Localize(),
                                        Message = failUnmount
                                            ? $"{"在尝试删除 {0} 的超级块时出现问题".Localize()}{Environment.NewLine}{drive.NativePath}"
                                            : $"{string.Format("已将 {0} 移出挂载点列表".Localize(), drive.NativePath + "    ")}{Environment.NewLine}{"文件并未删除，请自己检查它们的安全性".Localize()}",
                                    }.ShowAsync(Program.THIS);
                                }
                            },
                            new MessageBoxOption()
                        },
                    }.ShowAsync(Program.THIS);
                    // The boxes are modal, so the answer is in by now; the page re-reads its
                    // folders.
                    return msgMap.Invoke(Types.Msg.UpdatePaths);
                }));

            // The path is padded with four spaces, the same padded text used in the message boxes.
            var label = NewWidget<TMsg, Fe.ILabel>(Fe.Label.WidgetKey)
                .AddScalar(Fe.TextControl.Text.WithValue(drive.NativePath + "    "));
            // Expand lets the label take the spare width, which keeps the button at the far edge.
            var i2 = NewWidget<TMsg, Fe.IStackLayoutItem>(Fe.StackLayoutItem.WidgetKey)
                .AddWidget(Fe.StackLayoutItem.Control.WithValue(label.Compile()))
                .AddScalar(Fe.StackLayoutItem.Expand.WithValue(true));

            // The link is enabled while the page allows managing, with no event message
            // attached to its changes.
            var button = NewWidget<TMsg, Fe.ILinkButton>(Fe.LinkButton.WidgetKey)
                .AddScalar(Fe.TextControl.Text.WithValue("X"))
                .AddScalar(Fe.LinkButton.Click.WithValue(onClick))
                .AddScalar(Fe.Control.EnabledWithEvent.WithValue(
                    new Fe.ValueEventData<bool, EventArgs>(FSharpOption<bool>.Some(model.allowManaging), null)))
                .AddScalar(Fe.TextControl.TextColor.WithValue(Eto.Drawing.Colors.Red));
            var i1 = NewWidget<TMsg, Fe.IStackLayoutItem>(Fe.StackLayoutItem.WidgetKey)
                .AddWidget(Fe.StackLayoutItem.Control.WithValue(button.Compile()))
                .AddScalar(Fe.StackLayoutItem.HorizontalAlignment<object>().WithValue(HorizontalAlignment.Right));

            var layout = NewWidget<TMsg, Fe.IStackLayout>(Fe.StackLayout.WidgetKey)
                .AddScalar(Fe.StackLayout.Orientation.WithValue(Orientation.Horizontal))
                .AddScalar(Fe.StackLayout.VerticalContentAlignment.WithValue(VerticalAlignment.Center));
            // Order matters: the label comes first, then the button.
            var items = new[] {i2.Compile(), i1.Compile()};
            // Rebuilds the layout with the same key, scalars and widget attributes, and adds the
            // Items collection; the count is passed as a ushort, so two items give (2, items).
            var content = new WidgetBuilder<TMsg, Fe.IStackLayout>(layout.Key,
                (layout.Attributes.Item1, layout.Attributes.Item2,
                    FSharpValueOption<WidgetCollectionAttribute[]>.NewValueSome(new[] {
                        Fe.StackLayout.Items.WithValue(((ushort) items.Length, items))
                    })));

            // The outer item expands so the whole row fills the width of its parent stack.
            var item = NewWidget<TMsg, Fe.IStackLayoutItem>(Fe.StackLayoutItem.WidgetKey)
                .AddWidget(Fe.StackLayoutItem.Control.WithValue(content.Compile()))
                .AddScalar(Fe.StackLayoutItem.Expand.WithValue(true));

            // The row is returned as Content holding exactly one widget.
            return new Content<TMsg>(MutStackArray1.T<Widget>.NewOne(item.Compile()));
        }
    }
}
