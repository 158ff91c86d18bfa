// Stands in for Eto's macOS platform (Eto.Mac, assembly Eto.macOS): the platform is Eto's GTK
// platform, and the Mac handlers the app casts to are the GTK handlers with the native members it reads.
using System.Runtime.InteropServices;
using AppKit;
using Eto.Drawing;

namespace Eto.Mac
{
    /// <summary>Eto.Platforms.macOS ("Eto.Mac.Platform, Eto.macOS") names this type.</summary>
    public class Platform : Eto.GtkSharp.Platform
    {
        public Platform()
        {
            Add<Eto.Forms.Application.IHandler>(() => new Forms.ApplicationHandler());
            Add<Eto.Forms.Drawable.IHandler>(() => new Forms.Controls.DrawableHandler());
        }
    }

    public static class MacConversions
    {
        /// <summary>A blank, transparent image in place of the symbol's art.</summary>
        public static Image ToEto(this NSImage image) => image == null ? null : new Bitmap(16, 16, PixelFormat.Format32bppRgba);
    }
}

namespace Eto.Mac.Forms
{
    public class ApplicationHandler : Eto.GtkSharp.Forms.ApplicationHandler, Eto.Forms.Application.IHandler
    {
        readonly NSApplication application = new NSApplication();

        readonly int mainThread = System.Environment.CurrentManagedThreadId;

        /// <summary>As on the Mac, an Invoke from the main thread runs at once, also before Run.</summary>
        void Eto.Forms.Application.IHandler.Invoke(System.Action action)
        {
            if (System.Environment.CurrentManagedThreadId == mainThread) action();
            else base.Invoke(action);
        }

        public new NSApplication Control => application;
    }
}

namespace Eto.Mac.Forms.Controls
{
    public class DrawableHandler : Eto.GtkSharp.Forms.Controls.DrawableHandler
    {
        public new NSView Control => new NSView(base.Control);
    }
}

namespace Eto.Mac.Drawing
{
    public class GraphicsHandler : Eto.GtkSharp.Drawing.GraphicsHandler
    {
        /// <summary>
        /// Draws on the view's GTK window. Height and flipped serve the Mac's bottom-left origin;
        /// GTK already draws from the top left, so they change nothing here.
        /// </summary>
        public GraphicsHandler(NSView view, NSGraphicsContext graphicsContext, NFloat height, bool flipped)
            : base(view.Widget, view.Widget.Window)
        {
        }
    }
}
