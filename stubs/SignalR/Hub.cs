// Stand-in for the Fable.SignalR Elmish library (not served here): only the type of the hub
// connection that WelsaRen.CoreTypes.CoreModel.Hub holds. Nothing in the program opens a hub.
namespace Fable.SignalR.Elmish
{
    public static class Elmish
    {
        public sealed class Hub<TServerMsg, TClientMsg>
        {
        }
    }
}
