/*
 * Builds the Mac app's Dependencies record as F# function objects, so F# code can call them like
 * ordinary functions. DependenciesFactory is a curried function from StringStorage to
 * Dependencies: it captures a file provider manager cell, a mount-point getter and a core client
 * cell at construction, then on Invoke pairs them with shared stateless helpers, per-call file
 * closures and a five-part platform description string. NotificationSink is the notification
 * handler it supplies, and it drops every notification.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using System.Runtime.InteropServices;
using Fabulous;
using EtoApp;
using FileProvider;
using static WelsaRen.CoreTypes;
using Shared;

namespace EtoApp.Mac
{
    public static partial class Program
    {
        
        /// <summary>
        /// F# function from Notification to unit that ignores its argument; returning null is how
        /// F# represents the unit value, so callers see a normal completion.
        /// </summary>
        [Serializable]
        internal sealed class NotificationSink : FSharpFunc<Notification, Microsoft.FSharp.Core.Unit>
        {
            /// <summary>
            /// The sink keeps no state, so this one instance is reused by every Dependencies the
            /// factory builds.
            /// </summary>
            internal static readonly NotificationSink Instance = new NotificationSink();

            [DebuggerNonUserCode]
            internal NotificationSink()
            {
            }

            public override Microsoft.FSharp.Core.Unit Invoke(Notification notification)
            {
                return null;
            }
        }
        
        [Serializable]
        internal sealed class DependenciesFactory : FSharpFunc<StringStorage, Dependencies>
        {
            /// <summary>
            /// These are the cells themselves, not their contents, and they are handed on to the
            /// file closures, so those closures share one mutable slot with whoever created the
            /// cell.
            /// </summary>
            internal FSharpRef<NSFileProviderManager> fileProviderManager;
            internal FSharpFunc<Microsoft.FSharp.Core.Unit, string> getMountPoint;
            internal FSharpRef<ICoreClient<CoreModel, CoreMsg>> client;

            [DebuggerNonUserCode]
            internal DependenciesFactory(FSharpRef<NSFileProviderManager> fileProviderManager, FSharpFunc<Microsoft.FSharp.Core.Unit, string> getMountPoint, FSharpRef<ICoreClient<CoreModel, CoreMsg>> client)
            {
                this.fileProviderManager = fileProviderManager;
                this.getMountPoint = getMountPoint;
                this.client = client;
            }

            public override Dependencies Invoke(StringStorage storage)
            {
                GetMachineName getName = GetMachineName.Instance;
                NotificationSink notify = NotificationSink.Instance;
                CreateFileSystemClosure createFileSystem = CreateFileSystemClosure.Instance;
	            // Unlike the singletons above, these two closures carry the manager and client
	            // cells, so a new instance is made on each call.
	            OpenFileClosure openFile = new OpenFileClosure(fileProviderManager, client);
	            FileExistsClosure canOpenFile = new FileExistsClosure(fileProviderManager, client);
                DeviceType deviceType = DeviceType.Mac;
                // The format compiles to a curried function of five strings; applying it to a, b,
                // c, d, e yields "a, b, c, d, e".
                FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>>> formatPlatform = global::Microsoft.FSharp.Core.PrintfModule.PrintFormatToStringThen<FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>>>>(new global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>>>, Microsoft.FSharp.Core.Unit, string, string, global::System.Tuple<string, string, string, string, string>>("%s, %s, %s, %s, %s"));
                PlatformFormatter platformFormatter = new PlatformFormatter(formatPlatform);
                String framework = global::System.Runtime.InteropServices.RuntimeInformation.FrameworkDescription;
                global::System.Runtime.InteropServices.Architecture architecture = global::System.Runtime.InteropServices.RuntimeInformation.OSArchitecture;
                String osArchitecture = architecture.ToString();
                // The variable is reused, so the OS architecture must be turned into text before
                // this line overwrites it; moving the osArchitecture line below it would report the process
                // architecture twice.
                architecture = global::System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture;
                // InvokeFast passes all five strings in one call rather than five partial
                // applications; the order is framework, OS architecture, process architecture,
                // runtime identifier, OS description.
                return new Dependencies(storage, getName, notify, createFileSystem, getMountPoint, openFile, canOpenFile, deviceType, FSharpFunc<string, string>.InvokeFast<string, string, string, string>(platformFormatter, framework, osArchitecture, architecture.ToString(), RuntimeInformation.RuntimeIdentifier, RuntimeInformation.OSDescription));
            }
        }
    }
}
