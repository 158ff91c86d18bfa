using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Pages.Settings
{
    public static partial class State
    {
        /// <summary>
        /// Opens the settings page, or the setup wizard at page setup when it is Some: the name, the
        /// download folder, the theme, the developer settings switch ("DevSettings"), the server and
        /// the chunk size come from storage (the name falls back to the core's display name), the
        /// shared folders from the VFS; the password fields start empty.
        /// </summary>
        public static Tuple<Types.Model, FSharpList<FSharpFunc<FSharpFunc<Types.Msg, Unit>, Unit>>> init(FSharpOption<int> setup)
        {
            var storage = Helper.coreClient.Model.Dependencies.Storage;
            string name = storage.Get.Invoke("Name");
            var model = new Types.Model(
                string.IsNullOrEmpty(name) ? Helper.coreClient.Model.DisplayName : name,
                storage.Get.Invoke("DownloadPath"),
                drives(),
                storage.GetTheme(),
                "", "", "",
                false, false, setup, string.Equals(storage.Get.Invoke("DevSettings"), true.ToString()),
                storage.Get.Invoke("Server"),
                WelsaRen.Config.chunkSize);
            return Tuple.Create(model, FSharpList<FSharpFunc<FSharpFunc<Types.Msg, Unit>, Unit>>.Empty);
        }

        /// <summary>
        /// A Settings command that threw gives its default message.
        /// </summary>
        internal static FSharpAsync<Types.Msg> commandError(Types.Msg defaultCmd, Exception exn) => AsyncPrimitives.MakeAsync<Types.Msg>(new ReturnDefaultCmd(defaultCmd));

        internal sealed partial class ReturnDefaultCmd
        {
            public override AsyncReturn Invoke(AsyncActivation<Types.Msg> ctxt) => ctxt.OnSuccess(defaultCmd);
        }

        /// <summary>
        /// The end of the log-out chain: the page gets LogOut.
        /// </summary>
        internal sealed class ReturnLogOut : FSharpFunc<Unit, FSharpAsync<Types.Msg>>
        {
            public override FSharpAsync<Types.Msg> Invoke(Unit unitVar) => ExtraTopLevelOperators.DefaultAsyncBuilder.Return(Types.Msg.LogOut);

            internal static readonly ReturnLogOut Instance = new ReturnLogOut();
        }

        /// <summary>
        /// Runs computation, then binder: the pause before LogOut.
        /// </summary>
        internal sealed class PauseThenLogOut : FSharpFunc<AsyncActivation<Types.Msg>, AsyncReturn>
        {
            public FSharpAsync<Unit> computation;
            public FSharpFunc<Unit, FSharpAsync<Types.Msg>> binder;

            internal PauseThenLogOut(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Types.Msg>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }

            public override AsyncReturn Invoke(AsyncActivation<Types.Msg> ctxt) => AsyncPrimitives.Bind<Types.Msg, Unit>(ctxt, computation, binder);
        }
    }
}
