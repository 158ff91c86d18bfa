using System;
using System.Diagnostics;
using System.IO;
using Eto.Forms;

namespace EtoApp.Mac
{
    /// <summary>
    /// Offers to open a file with the handler the system has for it (open on macOS, xdg-open on
    /// Linux); Cancel closes the dialog.
    /// </summary>
    public sealed class OpenWithDialog : Dialog
    {
        public OpenWithDialog(string path)
        {
            Title = "Open With";
            Padding = 10;
            var open = new Button { Text = "Open" };
            var cancel = new Button { Text = "Cancel" };
            open.Click += (sender, e) =>
            {
                try
                {
                    Process.Start(new ProcessStartInfo(path) { UseShellExecute = true })?.Dispose();
                    Close();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, $"Could not open {path}: {ex.Message}", "Open With", MessageBoxType.Error);
                }
            };
            cancel.Click += (sender, e) => Close();
            DefaultButton = open;
            AbortButton = cancel;
            PositiveButtons.Add(open);
            NegativeButtons.Add(cancel);
            Content = new Label { Text = $"Open \"{Path.GetFileName(path)}\" with the system's application for it?\n{path}" };
        }

        /// <summary>Shows the dialog modally over owner, or over the main form when owner is null.</summary>
        public void ShowDialog(Control owner) => ShowModal(owner ?? Application.Instance.MainForm);
    }
}
