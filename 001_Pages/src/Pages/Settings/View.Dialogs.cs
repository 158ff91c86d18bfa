using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Eto.Forms;
using static WelsaRen.Dependencies;

namespace UILibrary.Eto
{
    /// <summary>
    /// A modal box with a title, a message and one button per option (none gives a single OK).
    /// A button closes the box and then runs its option's NaviCommand; the task is complete once
    /// the box has closed.
    /// </summary>
    public sealed class MessageBox
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public List<Pages.Settings.Helpers.MessageBoxOption> Options { get; } = new List<Pages.Settings.Helpers.MessageBoxOption>();

        public Task ShowAsync(Window owner)
        {
            Pages.Settings.Helpers.MessageBoxOption chosen = null;
            var dialog = new Dialog { Title = Title, Padding = 12, Resizable = false };
            var options = Options.Count == 0 ? new List<Pages.Settings.Helpers.MessageBoxOption> { new Pages.Settings.Helpers.MessageBoxOption { Text = "OK" } } : Options;
            var buttons = new StackLayout { Orientation = Orientation.Horizontal, Spacing = 6 };
            foreach (var option in options)
            {
                var button = new Button { Text = string.IsNullOrEmpty(option.Text) ? "Cancel" : option.Text };
                button.Click += (sender, e) =>
                {
                    chosen = option;
                    dialog.Close();
                };
                buttons.Items.Add(button);
            }
            dialog.Content = new StackLayout { Spacing = 12, Items = { new Label { Text = Message }, new StackLayoutItem(buttons, HorizontalAlignment.Right) } };
            dialog.ShowModal(owner);
            chosen?.NaviCommand?.Invoke();
            return Task.CompletedTask;
        }
    }
}

namespace Pages.Settings.Helpers
{
    public sealed class MessageBoxOption
    {
        public string Text { get; set; }
        public Action NaviCommand { get; set; }
    }

    /// <summary>The shared folders mounted in the VFS under This Device.</summary>
    public static class MountPointManager
    {
        /// <summary>True while the folder is mounted in the core's VFS.</summary>
        public static bool IsMountPoint(MountedFileSystemInfo drive) =>
            Helper.coreClient.Model.VFS.GetMounts().ContainsKey(drive.MountedAt);

        /// <summary>Unmounts the folder and takes it out of "DrivePaths"; false when it was neither.</summary>
        public static bool DeleteMounted(MountedFileSystemInfo drive) => Pages.Settings.State.removeDrive(drive.NativePath);
    }
}

namespace Pages.Settings.Helpers.Localization
{
    public static class LocalizationExtensions
    {
        /// <summary>Texts of the shared-folder dialogs in the user interface's language (English).</summary>
        private static readonly Dictionary<string, string> english = new Dictionary<string, string>
        {
            ["删除挂载点"] = "Remove shared folder",
            ["是否删除挂载点 {0}"] = "Remove the shared folder {0}?",
            ["挂载点框架文件夹将自动删除"] = "It will be taken out of This Device.",
            ["确定删除"] = "Remove",
            ["取消挂载失败"] = "Removing failed",
            ["删除成功"] = "Removed",
            ["在尝试删除 {0} 的超级块时出现问题"] = "Something went wrong while removing this shared folder:",
            ["已将 {0} 移出挂载点列表"] = "{0} is no longer shared",
            ["文件并未删除，请自己检查它们的安全性"] = "The files themselves were not deleted.",
        };

        /// <summary>The text in the user interface's language, or the text itself when there is none.</summary>
        public static string Localize(this string text) => english.TryGetValue(text, out var translated) ? translated : text;
    }
}

namespace Pages.Settings
{
    /// <summary>The window that the page's dialogs open over.</summary>
    internal static class Program
    {
        internal static Window THIS => Application.Instance?.MainForm;
    }
}
