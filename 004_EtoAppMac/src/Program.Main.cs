/*
 * Starts the macOS app and ties it to a file provider domain. Main may take a "-d" user option,
 * then passes the arguments, the service entry point and RunApplication to App.runApp.
 * RunApplication builds the core client, a download manager client and the UI dependencies, starts
 * the Eto application and applies the stored theme. Six seconds after start it registers the
 * domain on the main queue. Once the domain exists, the manager goes into a shared FSharpRef and
 * both timers are enabled. GetRootPath, OpenFile and FileExists read that ref, so before
 * registration they resolve paths against an empty root.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AppKit;
using Eto.Drawing;
using Eto.Forms;
using Eto.Mac.Drawing;
using Eto.Mac.Forms;
using Eto.Mac.Forms.Controls;
using FileProvider;
using static WelsaRen.CoreTypes;
using Theme = WelsaRen.CoreTypes.Theme;
using Foundation;
using Microsoft.FSharp.Core;
using SoldeVia;
using DownloadDependencies = Services.DownloadManager.Types.DownloadDependencies;
using DownloadModel = Services.DownloadManager.Types.Model;
using DownloadMsg = Services.DownloadManager.Types.Msg;
using DownloadState = System.Tuple<Services.DownloadManager.Types.Model, Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Services.DownloadManager.Types.Msg, Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Core.Unit>>>;

namespace EtoApp.Mac;

public static partial class Program
{
    /// <summary>
    /// Gives the user-visible path of the domain's root container, or "" when no manager has been
    /// stored yet or the lookup throws, so callers never get null.
    /// </summary>
    internal static string GetRootPath(FSharpRef<NSFileProviderManager> fileProviderManager)
    {
        if (fileProviderManager.Value == null)
        {
            return "";
        }

        try
        {
            // Blocks the calling thread until the async URL lookup finishes.
            return fileProviderManager.Value.GetUserVisibleUrlAsync(NSFileProviderItemIdentifier.RootContainer).GetAwaiter().GetResult().Path;
        }
        catch (Exception ex)
        {
            Console.WriteLine($"Error: {ex}");
            return "";
        }
    }

    // Entry point of the macOs application
    public static int Main(string[] args)
    {
        // Starts as null; OnDomainAdded fills it later, and every closure built in RunApplication
        // reads this same ref.
        var fileProviderManager = new FSharpRef<NSFileProviderManager>(null);
        var domain = new NSFileProviderDomain("io.albevex.albevexMacOSService", "AlbeVex");

        string[] appArgs;
        // With args {"-d", "user1", "x"}, the service user becomes "user1" and appArgs is just
        // {"-d"}, because Take(1) keeps only the first element.
        if (args.Length > 1 && string.Equals(args[0], "-d"))
        {
            Service.FQFS.User = args[1];
            Console.WriteLine($"User: {Service.FQFS.User}");
            appArgs = args.Take(1).ToArray();
        }
        else
        {
            appArgs = args;
        }

        // The service main and the UI start-up are both wrapped as F# functions; the int returned
        // is the process exit code.
        return App.runApp(
            appArgs,
            FuncConvert.FromFunc<string[], int>(Service.Program.main),
            FuncConvert.FromFunc(() => RunApplication(fileProviderManager, domain)));
    }

    internal static string EmptyPath()
    {
        return "";
    }

    /// <summary>
    /// Always returns Some, with a file system rooted at the path and a no-op callback.
    /// </summary>
    internal static FSharpOption<WelsaRen.Dependencies.IFileSystem> CreateFileSystem(string path)
    {
        return FSharpOption<WelsaRen.Dependencies.IFileSystem>.Some(WelsaRen.FileSystem.FS(path, FuncConvert.FromAction(() => { })));
    }

    internal static void OpenFile(FSharpRef<NSFileProviderManager> fileProviderManager, FSharpRef<ICoreClient<CoreModel, CoreMsg>> client, string path)
    {
        var rootPath = GetRootPath(fileProviderManager);
        var mountPath = client.Value.Model.VFS.GetMountNormalizedPath(path);
        // Example: root "/Users/u/Cloud" plus mount path "/docs/a.txt" gives
        // "/Users/u/Cloud/docs/a.txt"; the slash replacement runs only on platforms whose
        // separator is not '/'.
        var fsPath = rootPath + (Path.DirectorySeparatorChar == '/' ? mountPath : mountPath.Replace('/', Path.DirectorySeparatorChar));
        Console.WriteLine($"Opening: {fsPath}");
        // The dialog is queued on the UI thread, so this method returns before it is shown.
        Application.Instance.InvokeAsync(() =>
        {
            var dialog = new OpenWithDialog(fsPath);
            dialog.ShowDialog(null);
        });
    }

    internal static bool FileExists(FSharpRef<NSFileProviderManager> fileProviderManager, FSharpRef<ICoreClient<CoreModel, CoreMsg>> client, string path)
    {
        var rootPath = GetRootPath(fileProviderManager);
        var mountPath = client.Value.Model.VFS.GetMountNormalizedPath(path);
        var fsPath = rootPath + (Path.DirectorySeparatorChar == '/' ? mountPath : mountPath.Replace('/', Path.DirectorySeparatorChar));
        // Uses the same path mapping as OpenFile; with an empty root the bare mount path is
        // checked.
        return File.Exists(fsPath);
    }

    private static Graphics CreateGraphicsFromDrawable(Drawable c)
    {
        // The cast works only when the drawable uses the macOS handler.
        var nativeDrawable = (DrawableHandler)c.Handler;
        Console.WriteLine($"Window: {nativeDrawable.Control.Window}");
        var graphicsContext = NSGraphicsContext.FromWindow(nativeDrawable.Control.Window);
        Console.WriteLine($"Graphics Context: {graphicsContext}");
        // The view height and IsFlipped are passed so the handler can place the drawing origin
        // correctly.
        return new Graphics(new GraphicsHandler(nativeDrawable.Control, graphicsContext, (float)nativeDrawable.Control.Frame.Height, nativeDrawable.Control.IsFlipped));
    }

    /// <summary>
    /// On an error or a null manager it only logs, so the timers stay disabled and the shared ref
    /// keeps its old value.
    /// </summary>
    private static void OnDomainAdded(FSharpRef<NSFileProviderManager> fileProviderManager, NSFileProviderDomain domain, System.Timers.Timer timer, System.Timers.Timer resetTimer, NSError error)
    {
        if (error != null)
        {
            Console.WriteLine($"Error adding: {error}");
            return;
        }

        fileProviderManager.Value = NSFileProviderManager.FromDomain(domain);
        if (fileProviderManager.Value == null)
        {
            Console.WriteLine("Error creating file manager");
            return;
        }

        Console.WriteLine("Successfully created file provider");
        timer.Enabled = true;
        resetTimer.Enabled = true;
    }

    private static void OnDomainsReceived(FSharpRef<NSFileProviderManager> fileProviderManager, NSFileProviderDomain domain, System.Timers.Timer timer, System.Timers.Timer resetTimer, NSFileProviderDomain[] domains, NSError error)
    {
        if (error != null)
        {
            Console.WriteLine($"Error getting domains: {error}");
            return;
        }

        // A null array counts as no registered domains.
        var knownDomains = domains ?? Array.Empty<NSFileProviderDomain>();
        // If the domain is already registered, the manager is made and the timers started as after
        // a fresh AddDomain.
        if (Array.Exists(knownDomains, d => d.IsEqual(domain)))
        {
            Console.WriteLine("Domain already exists");
            OnDomainAdded(fileProviderManager, domain, timer, resetTimer, null);
            return;
        }

        // The manager and timers are set up only in this callback, after the system confirms the
        // new domain.
        NSFileProviderManager.AddDomain(domain, addError => OnDomainAdded(fileProviderManager, domain, timer, resetTimer, addError));
    }

    /// <summary>
    /// The catch covers only exceptions thrown when the request starts; errors reported later reach
    /// OnDomainsReceived as an NSError.
    /// </summary>
    private static void RegisterDomain(FSharpRef<NSFileProviderManager> fileProviderManager, NSFileProviderDomain domain, System.Timers.Timer timer, System.Timers.Timer resetTimer)
    {
        try
        {
            NSFileProviderManager.GetDomains((domains, error) => OnDomainsReceived(fileProviderManager, domain, timer, resetTimer, domains, error));
        }
        catch (Exception e)
        {
            Console.WriteLine($"Error: {e}");
        }
    }

    internal static void CreateManagerForDefaultDomain()
    {
        var domain = new NSFileProviderDomain("io.albevex.albevexMacOSService", "AlbeVex");
        // The returned manager is discarded.
        NSFileProviderManager.FromDomain(domain);
    }

    internal static void LogDomainAdded(NSError e)
    {
        Console.WriteLine($"Added domain: {e}");
    }

    internal static void RemoveDefaultDomain()
    {
        var domain = new NSFileProviderDomain("io.albevex.albevexMacOSService", "AlbeVex");
        // Removes the same identifier and display name that Main registers.
        NSFileProviderManager.RemoveDomain(domain, error => OnDomainRemoved(domain, error));
    }

    private static int RunApplication(FSharpRef<NSFileProviderManager> fileProviderManager, NSFileProviderDomain domain)
    {
        // Reads the ref each time it is called, so it gets the root path once the manager exists.
        FSharpFunc<Unit, string> getRootPath = FuncConvert.FromFunc(() => GetRootPath(fileProviderManager));
        // The dependencies need the client, but the client is built from the dependencies, so the
        // ref starts null and is filled on the next lines.
        var client = new FSharpRef<ICoreClient<CoreModel, CoreMsg>>(null);
        FSharpFunc<StringStorage, Dependencies> dependencies = CreateDependencies(fileProviderManager, getRootPath, client);
        client.Value = FileProviderClass.BuildCoreClient(dependencies);

        // The download manager runs as its own core client, backed by the file provider client.
        var downloadDependencies = new DownloadDependencies(client.Value);
        var downloadClient = WelsaRen.CoreClient.createCoreClient(
            downloadDependencies,
            FuncConvert.FromFunc<DownloadDependencies, DownloadState>(Services.DownloadManager.State.init),
            FuncConvert.FromFunc<DownloadMsg, DownloadModel, DownloadState>((msg, model) => Services.DownloadManager.State.update(downloadDependencies, msg, model)),
            // Each change of the downloads reaches the app, which hands it to the Downloads page.
            FuncConvert.FromAction<DownloadModel>(_ => App.dispatch?.Invoke(global::Types.Msg.NewDownloadsMsg(Pages.Downloads.Types.Msg.DownloadManagerChanged))));

        // Must run before startApplicationWithArgs and before the graphics hook below is used.
        Eto.Platform.Initialize(Eto.Platforms.macOS);
        Helper.macCreateGraphicsFromDrawable = FuncConvert.FromFunc<Drawable, Graphics>(CreateGraphicsFromDrawable);

        var iconDict = new Dictionary<string, Bitmap>();
        // Copies App.uiDependencies field by field, apart from the icon loader, which caches
        // bitmaps in iconDict.
        var uiDependencies = new global::UIDependencies.Dependencies(
            App.uiDependencies.PickFolderAsync,
            App.uiDependencies.PickFilesAsync,
            App.uiDependencies.ShareAsync,
            App.uiDependencies.CopyAsync,
            App.uiDependencies.Toast,
            App.uiDependencies.ConfirmAsync,
            App.uiDependencies.Message,
            App.uiDependencies.PromptAsync,
            App.uiDependencies.SelectionAsync,
            App.uiDependencies.DownloadLatestVersion,
            App.uiDependencies.Url,
            CreateIconLoader(iconDict),
            App.uiDependencies.OpenUrlInBrowser,
            App.uiDependencies.InitialWindowSize);

        var app = Fabulous.Eto.Program.startApplicationWithArgs(Tuple.Create(client.Value, downloadClient, uiDependencies), App.program);
        var nativeApp = (ApplicationHandler)app.Handler;
        // Both appearances are fetched once and reused on every theme change.
        var darkTheme = NSAppearance.GetAppearance(new NSString("NSAppearanceNameDarkAqua"));
        var lightTheme = NSAppearance.GetAppearance(new NSString("NSAppearanceNameAqua"));
        // Marshalled onto the UI thread; any stored theme other than Light selects the dark
        // appearance.
        Helper.onThemechange = FuncConvert.FromAction(() =>
            Application.Instance.Invoke(() =>
            {
                if (client.Value.Model.Dependencies.Storage.GetTheme() == Theme.Light)
                {
                    nativeApp.Control.Appearance = lightTheme;
                }
                else
                {
                    nativeApp.Control.Appearance = darkTheme;
                }
            }));
        // Called once now so the stored theme applies at start-up.
        Helper.onThemechange.Invoke(null);

        var timer = new System.Timers.Timer();
        // Fires every 10 seconds once OnDomainAdded enables it.
        timer.Interval = 10000;
        timer.AutoReset = true;

        var resetTimer = new System.Timers.Timer();
        // 3,000,000 ms is 50 minutes between resets.
        resetTimer.Interval = 3000000;
        resetTimer.AutoReset = true;

        // Waits 6 seconds off the UI thread, then runs domain registration on the main queue.
        Task.Run(async () =>
        {
            await Task.Delay(6000);
            NSOperationQueue.MainQueue.InvokeOnMainThread(() => RegisterDomain(fileProviderManager, domain, timer, resetTimer));
        });

        timer.Elapsed += (sender, e) => OnTimerElapsed(fileProviderManager, e);
        resetTimer.Elapsed += (sender, e) => OnResetTimerElapsed(fileProviderManager, e);

        // Blocks until the application exits; the method then always returns 0.
        app.Run(app.MainForm);
        return 0;
    }
}
