/*
 * Wraps the Program's static callbacks as F# function objects for the core's dependencies, builds
 * the tinted icon loader, and handles the two provider timers. The file-provider manager and the
 * core client travel as shared FSharpRef cells rather than values, so when OnResetTimerElapsed
 * stores a new manager, the closures and OnTimerElapsed read it on their next call. Icon images
 * are cached in a dictionary the caller supplies.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Timers;
using AppKit;
using Eto.Drawing;
using Eto.Mac;
using FileProvider;
using Foundation;
using Microsoft.FSharp.Core;
using static WelsaRen.CoreTypes;

namespace EtoApp.Mac
{
    public static partial class Program
    {
        /// <summary>The device name the core reports: this machine's name.</summary>
        [Serializable]
        internal sealed class GetMachineName : FSharpFunc<Unit, string>
        {
            /// <summary>
            /// The closure holds no state, so one shared instance serves every call.
            /// </summary>
            internal static readonly GetMachineName Instance = new GetMachineName();

            public override string Invoke(Unit unitVar) => Environment.MachineName;
        }

        [Serializable]
        internal sealed class CreateFileSystemClosure : FSharpFunc<string, FSharpOption<WelsaRen.Dependencies.IFileSystem>>
        {
            internal static readonly CreateFileSystemClosure Instance = new CreateFileSystemClosure();

            public override FSharpOption<WelsaRen.Dependencies.IFileSystem> Invoke(string path) => CreateFileSystem(path);
        }

        [Serializable]
        internal sealed class OpenFileClosure : FSharpFunc<string, Unit>
        {
            /// <summary>
            /// Cells rather than values: Invoke sees the manager and client current at call time,
            /// not at construction.
            /// </summary>
            internal FSharpRef<NSFileProviderManager> fileProviderManager;
            internal FSharpRef<ICoreClient<CoreModel, CoreMsg>> client;

            [DebuggerNonUserCode]
            internal OpenFileClosure(FSharpRef<NSFileProviderManager> fileProviderManager, FSharpRef<ICoreClient<CoreModel, CoreMsg>> client)
            {
                this.fileProviderManager = fileProviderManager;
                this.client = client;
            }

            public override Unit Invoke(string path)
            {
                OpenFile(fileProviderManager, client, path);
                return null;
            }
        }

        [Serializable]
        internal sealed class FileExistsClosure : FSharpFunc<string, bool>
        {
            internal FSharpRef<NSFileProviderManager> fileProviderManager;
            internal FSharpRef<ICoreClient<CoreModel, CoreMsg>> client;

            [DebuggerNonUserCode]
            internal FileExistsClosure(FSharpRef<NSFileProviderManager> fileProviderManager, FSharpRef<ICoreClient<CoreModel, CoreMsg>> client)
            {
                this.fileProviderManager = fileProviderManager;
                this.client = client;
            }

            public override bool Invoke(string path) => FileExists(fileProviderManager, client, path);
        }

        /// <summary>The five-argument printf function, taking its arguments in one call.</summary>
        [Serializable]
        internal sealed class PlatformFormatter : OptimizedClosures.FSharpFunc<string, string, string, string, string, string>
        {
            internal FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>>> f;

            [DebuggerNonUserCode]
            internal PlatformFormatter(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>>> f)
            {
                this.f = f;
            }

            /// <summary>
            /// Applies the five arguments to the curried function one at a time, so f "a" "b" "c"
            /// "d" "e" and this single call give the same string.
            /// </summary>
            public override string Invoke(string a, string b, string c, string d, string e) => f.Invoke(a).Invoke(b).Invoke(c).Invoke(d).Invoke(e);
        }

        internal static FSharpFunc<StringStorage, Dependencies> CreateDependencies(FSharpRef<NSFileProviderManager> fileProviderManager, FSharpFunc<Unit, string> getMountPoint, FSharpRef<ICoreClient<CoreModel, CoreMsg>> client)
        {
            return new DependenciesFactory(fileProviderManager, getMountPoint, client);
        }

        /// <summary>
        /// Gives the image of an icon in a colour ("#rrggbb" or "#aarrggbb"): the icon's system
        /// symbol with each pixel painted in the colour at the symbol's own alpha. Each symbol and
        /// colour is made once and kept in iconDict.
        /// </summary>
        internal static FSharpFunc<string, FSharpFunc<Shared.Icon, Image>> CreateIconLoader(Dictionary<string, Bitmap> iconDict)
        {
            return FuncConvert.FromFunc<string, Shared.Icon, Image>((color, icon) =>
            {
                var symbol = SFSymbolLoader.LoadSymbol(icon);
                // Colour and symbol name together form the key, so one symbol in two colours is
                // cached twice, and a pair already in the dictionary is not rebuilt.
                var key = color + " " + symbol;
                if (!iconDict.TryGetValue(key, out var bitmap))
                {
                    // The Color(tint, alpha) constructor below keeps the tint's red, green and
                    // blue but replaces its alpha with the pixel's, so the alpha digits of an
                    // "#aarrggbb" colour have no effect.
                    var tint = Color.Parse(color);
                    bitmap = new Bitmap(NSImage.GetSystemSymbol(symbol, null).ToEto());
                    // The lock is disposed before the bitmap is cached, so the pixel writes are
                    // committed first.
                    using (var data = bitmap.Lock())
                    {
                        for (var y = 0; y < bitmap.Height; y++)
                        {
                            for (var x = 0; x < bitmap.Width; x++)
                            {
                                // A half-transparent edge pixel becomes the tint at half opacity;
                                // a fully transparent one stays invisible.
                                data.SetPixel(x, y, new Color(tint, data.GetPixel(x, y).A));
                            }
                        }
                    }
                    iconDict[key] = bitmap;
                }
                // Every caller gets the same cached Bitmap object.
                return bitmap;
            });
        }

        /// <summary>Asks the system to enumerate the provider's root and working set again.</summary>
        private static void OnTimerElapsed(FSharpRef<NSFileProviderManager> fileProviderManager, ElapsedEventArgs e)
        {
            var manager = fileProviderManager.Value;
            // Until a manager is stored the cell holds null and the tick does nothing.
            if (manager == null)
            {
                return;
            }

            foreach (string container in new[] { NSFileProviderItemIdentifier.RootContainer, NSFileProviderItemIdentifier.WorkingSetContainer })
            {
                // The completion only logs an error; the tick neither waits for it nor retries.
                manager.SignalEnumerator(container, error =>
                {
                    if (error != null)
                    {
                        Console.WriteLine($"Error signalling {container}: {error}");
                    }
                });
            }
        }

        /// <summary>Registers the domain afresh: removes it, adds it again and takes a new manager.</summary>
        private static void OnResetTimerElapsed(FSharpRef<NSFileProviderManager> fileProviderManager, ElapsedEventArgs e)
        {
            var domain = new NSFileProviderDomain("io.albevex.albevexMacOSService", "AlbeVex");
            // Adding runs inside the removal's completion, so it starts only after removal has
            // finished, and it runs even when removal failed, since OnDomainRemoved only logs.
            NSFileProviderManager.RemoveDomain(domain, removeError =>
            {
                OnDomainRemoved(domain, removeError);
                NSFileProviderManager.AddDomain(domain, addError =>
                {
                    LogDomainAdded(addError);
                    // The cell changes only on a successful add; on failure the previous manager
                    // stays.
                    if (addError == null)
                    {
                        fileProviderManager.Value = NSFileProviderManager.FromDomain(domain);
                    }
                });
            });
        }

        private static void OnDomainRemoved(NSFileProviderDomain domain, NSError error)
        {
            if (error != null)
            {
                Console.WriteLine($"Error removing {domain}: {error}");
                return;
            }

            Console.WriteLine($"Removed domain: {domain}");
        }
    }
}
