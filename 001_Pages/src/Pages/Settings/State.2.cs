using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Pages.Settings
{
    public static partial class State
    {
        /// <summary>
        /// Opens the settings page, or the setup wizard at page setup when it is Some: the name, the
        /// download folder, the theme and the server come from storage (the name falls back to
        /// the core's display name); the password fields start empty.
        /// </summary>
        public static Tuple<Types.Model, FSharpList<FSharpFunc<FSharpFunc<Types.Msg, Unit>, Unit>>> init(FSharpOption<int> setup)
        {
            var storage = Helper.coreClient.Model.Dependencies.Storage;
            string name = storage.Get.Invoke("Name");
            var model = new Types.Model(
                string.IsNullOrEmpty(name) ? Helper.coreClient.Model.DisplayName : name,
                storage.Get.Invoke("DownloadPath"),
                Array.Empty<WelsaRen.Dependencies.MountedFileSystemInfo>(),
                storage.GetTheme(),
                "", "", "",
                false, false, setup, false,
                storage.Get.Invoke("Server"),
                0L);
            return Tuple.Create(model, FSharpList<FSharpFunc<FSharpFunc<Types.Msg, Unit>, Unit>>.Empty);
        }
    }
}
