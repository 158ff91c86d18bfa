// Stands in for the macOS AppKit, CoreGraphics and ObjCRuntime bindings: the application's
// appearance (applied as GTK's dark-theme preference), views over the GTK widgets of Eto controls,
// and blank images for system symbols.
using System.Runtime.InteropServices;
using Foundation;

namespace AppKit
{
    public class NSAppearance : NSObject
    {
        NSAppearance(string name) { Name = name; }

        public string Name { get; }

        public static NSAppearance GetAppearance(NSString name) => new NSAppearance(name);
    }

    public class NSApplication : NSObject
    {
        NSAppearance appearance;

        public NSAppearance Appearance
        {
            get => appearance;
            set
            {
                appearance = value;
                var settings = Gtk.Settings.Default;
                if (settings != null) settings.ApplicationPreferDarkTheme = value?.Name == "NSAppearanceNameDarkAqua";
            }
        }
    }

    public class NSWindow : NSObject
    {
        internal NSWindow(Gtk.Window window) { Window = window; }

        internal Gtk.Window Window { get; }

        public override string ToString() => $"NSWindow \"{Window.Title}\"";
    }

    public class NSView : NSObject
    {
        internal NSView(Gtk.Widget widget) { Widget = widget; }

        internal Gtk.Widget Widget { get; }

        public NSWindow Window => Widget.Toplevel is Gtk.Window window ? new NSWindow(window) : null;

        public CoreGraphics.CGRect Frame
        {
            get
            {
                var allocation = Widget.Allocation;
                return new CoreGraphics.CGRect(allocation.X, allocation.Y, allocation.Width, allocation.Height);
            }
        }

        /// <summary>GTK draws from the top left, as a flipped view does.</summary>
        public bool IsFlipped => true;
    }

    public class NSGraphicsContext : NSObject
    {
        NSGraphicsContext(NSWindow window) { Window = window; }

        internal NSWindow Window { get; }

        public static NSGraphicsContext FromWindow(NSWindow window) => window == null ? null : new NSGraphicsContext(window);

        public override string ToString() => $"NSGraphicsContext of {Window}";
    }

    /// <summary>There is no symbol art here: a system symbol is a blank image.</summary>
    public class NSImage : NSObject
    {
        NSImage(string name) { Name = name; }

        public string Name { get; }

        public static NSImage GetSystemSymbol(string symbolName, string accessibilityDescription) => new NSImage(symbolName);
    }
}

namespace CoreGraphics
{
    public struct CGRect
    {
        public CGRect(NFloat x, NFloat y, NFloat width, NFloat height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public NFloat X { get; }

        public NFloat Y { get; }

        public NFloat Width { get; }

        public NFloat Height { get; }
    }
}

namespace ObjCRuntime
{
    /// <summary>There is no Objective-C runtime here; the type keeps `using ObjCRuntime;` valid.</summary>
    public static class Runtime
    {
    }
}
