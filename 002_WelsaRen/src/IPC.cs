/*
 * Lets a core live in one process and be driven from others. Every message is a JSON array of
 * Thoth-encoded parts, and the model and core messages are written as positional arrays that the
 * decode functions read back by the same indexes. IPCServer runs one receive loop per client
 * handler. The loop sends the initial model, then handles each message: a VFS call is answered on
 * its own task by reflection on the model's VFS, while a core message is dispatched and the
 * resulting model is broadcast to every registered client. A stream result gets a fresh handler
 * from the factory and its own loop. The client list is guarded by a lock, and sends are
 * serialised by a lock on each handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Shared;
using Shared.Client;
using static WelsaRen.CoreTypes;
using static WelsaRen.CoreTypes.IPCTypes;

namespace WelsaRen
{
    /// <summary>
    /// The core served to another process over IPCHandlers. Each message is one UTF-8 JSON array
    /// whose first item is its case: from the server the IPCServerMessage cases (0 InitialModel, 1
    /// Events, 2 FuncSuccess, 3 FuncSuccessStream, 4 FuncError), from a client 0 a VFS call
    /// [0, callback id, member, [arguments]] and 1 a core message [1, message]. Values are
    /// Thoth-encoded with ApiClient's coders. A stream result goes through its own handler: each
    /// request is an operation byte (streamRead, streamWrite, streamLength, streamClose,
    /// streamDone) with its arguments, each reply a status byte (0 done, 1 failed with the error
    /// text) and the result.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class IPC
    {
        /// <summary>
        /// Read request: the byte 0, the position as an Int64 at offset 1, then the count as an
        /// Int32 at offset 9, 13 bytes in all.
        /// </summary>
        internal const byte streamRead = 0;

        /// <summary>
        /// Write request: the byte 1, the position as an Int64 at offset 1, then the data from
        /// offset 9 to the end.
        /// </summary>
        internal const byte streamWrite = 1;

        /// <summary>
        /// No arguments; the reply is the length as 8 bytes from BitConverter, in this machine's
        /// byte order.
        /// </summary>
        internal const byte streamLength = 2;

        /// <summary>
        /// serveStream's default branch handles this byte, so any other unknown byte besides the
        /// listed ones also closes the stream.
        /// </summary>
        internal const byte streamClose = 3;

        /// <summary>The client has read the reply to its close; the server lets the stream's files go.</summary>
        internal const byte streamDone = 4;

        /// <summary>
        /// Encodes to JSON text and parses it back, so the value can sit as a token inside a
        /// message array.
        /// </summary>
        internal static JToken token(Type type, object value) => JToken.Parse(ApiClient.encode(type, value));

        internal static T value<T>(JToken json) => (T)ApiClient.decode(typeof(T), json.ToString(Formatting.None));

        internal static byte[] frame(JArray message) => Encoding.UTF8.GetBytes(message.ToString(Formatting.None));

        /// <summary>
        /// A frame has no length prefix; each Send and Receive of a handler carries exactly one
        /// message.
        /// </summary>
        internal static JArray unframe(ReadOnlyMemory<byte> data) => JArray.Parse(Encoding.UTF8.GetString(data.Span));

        /// <summary>One message at a time on a handler, so frames never interleave in its file.</summary>
        internal static void send(CoreClient.IPCHandler handler, byte[] data)
        {
            // The lock is the handler object itself, and the send is awaited blocking inside it,
            // so a slow send holds up other senders on the same handler. A failed send rethrows
            // here.
            lock (handler)
            {
                Streams.run(handler.Send(data)).GetAwaiter().GetResult();
            }
        }

        /// <summary>The part of the model that crosses the process boundary.</summary>
        public static CoreModelIPCData modelToIPC(CoreModel model) =>
            new CoreModelIPCData(model.Id, MapModule.Map(PeerMapToIpc.Instance, model.Peers), model.PendingConnections, model.LoginToken, model.DisplayName,
                model.ApiVersionCompatible, model.Devices, model.MappedPaths, model.MappedShares, model.IdReceived);

        /// <summary>
        /// Ten items, in this fixed order. Peers become an object keyed by peer key, each value
        /// being [id, config, permissions, status as int], and decodeModel reads exactly these
        /// indexes, so both must change together.
        /// </summary>
        internal static JArray encodeModel(CoreModelIPCData model) => new JArray(
            token(typeof(KeyPair), model.Id),
            new JObject(model.Peers.Select(peer => new JProperty(peer.Key, new JArray(token(typeof(PeerId), peer.Value.Id),
                token(typeof(FSharpOption<WebRTC.PeerConfig>), peer.Value.Config), token(typeof(FSharpSet<Guid>), peer.Value.Permissions), (int)peer.Value.ConnectionStatus)))),
            token(typeof(FSharpMap<Guid, DateTime>), model.PendingConnections),
            token(typeof(FSharpOption<TokenResult>), model.LoginToken),
            model.DisplayName,
            token(typeof(FSharpOption<bool>), model.ApiVersionCompatible),
            token(typeof(FSharpMap<Guid, Device>), model.Devices),
            token(typeof(FSharpMap<Guid, string>), model.MappedPaths),
            token(typeof(FSharpMap<string, Guid>), model.MappedShares),
            model.IdReceived);

        /// <summary>
        /// Reads the items back by position: 0 is the key pair, 1 the peer object, 4 the display
        /// name, and 9 IdReceived.
        /// </summary>
        internal static CoreModelIPCData decodeModel(JArray model) => new CoreModelIPCData(
            value<KeyPair>(model[0]),
            MapModule.OfSeq(((JObject)model[1]).Properties().Select(peer => Tuple.Create(peer.Name, new PeerIPC(value<PeerId>(peer.Value[0]),
                value<FSharpOption<WebRTC.PeerConfig>>(peer.Value[1]), value<FSharpSet<Guid>>(peer.Value[2]), (ConnectionStatus)(int)peer.Value[3])))),
            value<FSharpMap<Guid, DateTime>>(model[2]),
            value<FSharpOption<TokenResult>>(model[3]),
            (string)model[4],
            value<FSharpOption<bool>>(model[5]),
            value<FSharpMap<Guid, Device>>(model[6]),
            value<FSharpMap<Guid, string>>(model[7]),
            value<FSharpMap<string, Guid>>(model[8]),
            (bool)model[9]);

        /// <summary>A core message by its case and data; the functions of a sign-in stay behind and arrive as no-ops.</summary>
        internal static JArray encodeMsg(CoreMsg msg) => msg switch
        {
            CoreMsg.LoginAttempt attempt => new JArray(msg.Tag, token(typeof(LoginModel), attempt.Item1)),
            CoreMsg.LoginResult result => new JArray(msg.Tag, token(typeof(FSharpOption<TokenResult>), result.Item1)),
            CoreMsg.Name name => new JArray(msg.Tag, name.Item),
            _ => new JArray(msg.Tag),
        };

        /// <summary>
        /// Tags other than LoginAttempt, LoginResult and Name decode to Restart.
        /// </summary>
        internal static CoreMsg decodeMsg(JArray msg)
        {
            var onFailure = FuncConvert.FromAction<Unit>(unitVar => { });
            var onSuccess = FuncConvert.FromAction<string>(token => { });
            return (int)msg[0] switch
            {
                CoreMsg.Tags.LoginAttempt => CoreMsg.NewLoginAttempt(value<LoginModel>(msg[1]), onFailure, onSuccess),
                CoreMsg.Tags.LoginResult => CoreMsg.NewLoginResult(value<FSharpOption<TokenResult>>(msg[1]), onFailure, onSuccess),
                CoreMsg.Tags.Name => CoreMsg.NewName((string)msg[1]),
                _ => CoreMsg.Restart,
            };
        }

        /// <summary>
        /// FuncSuccess's result is already Thoth-encoded text, so it travels as a JSON string and
        /// the receiver decodes it again with the type it expects.
        /// </summary>
        internal static byte[] encodeServerMessage(IPCServerMessage message) => frame(message switch
        {
            IPCServerMessage.InitialModel initial => new JArray(message.Tag, encodeModel(initial.Item)),
            IPCServerMessage.Events events => new JArray(message.Tag, encodeModel(events.Item1), encodeMsg(events.Item2)),
            IPCServerMessage.FuncSuccess success => new JArray(message.Tag, success._callBackId, success._res),
            IPCServerMessage.FuncSuccessStream stream => new JArray(message.Tag, stream._callBackId, stream._streamId),
            IPCServerMessage.FuncError error => new JArray(message.Tag, error._callBackId, error._err),
            _ => throw new ArgumentException("Unknown IPC message " + message.Tag),
        });

        /// <summary>
        /// Tags 0 to 3 map to their cases, and tag 4 or any other value is read as a FuncError.
        /// </summary>
        internal static IPCServerMessage decodeServerMessage(ReadOnlyMemory<byte> data)
        {
            var message = unframe(data);
            return (int)message[0] switch
            {
                0 => IPCServerMessage.NewInitialModel(decodeModel((JArray)message[1])),
                1 => IPCServerMessage.NewEvents(decodeModel((JArray)message[1]), decodeMsg((JArray)message[2])),
                2 => IPCServerMessage.NewFuncSuccess((Guid)message[1], (string)message[2]),
                3 => IPCServerMessage.NewFuncSuccessStream((Guid)message[1], (Guid)message[2]),
                _ => IPCServerMessage.NewFuncError((Guid)message[1], (string)message[2]),
            };
        }

        /// <summary>
        /// The factory gives each new stream id its own handler, which serveStream then owns.
        /// </summary>
        public static IPCServer createIPCServer(ICoreClient<CoreModel, CoreMsg> core, FSharpFunc<Guid, CoreClient.IPCHandler> streamHandlerFactory) =>
            new IPCServer(core, streamHandlerFactory);

        /// <summary>
        /// Serves one core to any number of clients: each gets the initial model, then the model
        /// with the message after each update it asks for (told to every client), and answers to
        /// its VFS calls by callback id; a call that opens a file answers with a stream.
        /// </summary>
        public sealed class IPCServer
        {
            internal readonly ICoreClient<CoreModel, CoreMsg> core;

            internal readonly FSharpFunc<Guid, CoreClient.IPCHandler> streamHandlerFactory;

            /// <summary>
            /// Guarded by a lock on the list itself, in Serve and in clientsNow.
            /// </summary>
            internal readonly List<CoreClient.IPCHandler> clients = new List<CoreClient.IPCHandler>();

            internal IPCServer(ICoreClient<CoreModel, CoreMsg> core, FSharpFunc<Guid, CoreClient.IPCHandler> streamHandlerFactory)
            {
                this.core = core;
                this.streamHandlerFactory = streamHandlerFactory;
            }

            /// <summary>Serves the client on this handler until the token is cancelled.</summary>
            public async Task Serve(CoreClient.IPCHandler client, CancellationToken cancellationToken)
            {
                // The client is registered before anything is sent. The finally removes it whether
                // the loop ends by cancellation, which ends quietly, or by any other exception,
                // which propagates out of Serve.
                lock (clients) clients.Add(client);
                try
                {
                    send(client, encodeServerMessage(IPCServerMessage.NewInitialModel(modelToIPC(core.Model))));
                    while (true)
                    {
                        var message = unframe(await Streams.run(client.Receive(cancellationToken)));
                        if ((int)message[0] == 0)
                        {
                            // Not awaited, so a slow call never blocks this loop; replies may come
                            // out of order, and the callback id pairs each reply with its call.
                            _ = answer(client, (Guid)message[1], (string)message[2], (JArray)message[3]);
                            continue;
                        }
                        // Any first item other than 0 is taken as a core message.
                        var msg = decodeMsg((JArray)message[1]);
                        core.Dispatch(msg);
                        // Every registered client, the sender included, gets the model as read
                        // just after Dispatch together with the message itself.
                        var events = encodeServerMessage(IPCServerMessage.NewEvents(modelToIPC(core.Model), msg));
                        foreach (var each in clientsNow()) send(each, events);
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    lock (clients) clients.Remove(client);
                }
            }

            internal CoreClient.IPCHandler[] clientsNow()
            {
                // The copy is taken under the lock, so the sends happen outside it.
                lock (clients) return clients.ToArray();
            }

            internal async Task answer(CoreClient.IPCHandler client, Guid callBackId, string member, JArray arguments)
            {
                IPCServerMessage reply;
                try
                {
                    var method = vfsMember(member);
                    // Arguments are decoded by position, one per parameter type. Too few arguments
                    // throw, and the catch below turns that into a FuncError.
                    var values = method.GetParameters().Select((parameter, i) => ApiClient.decode(parameter.ParameterType, arguments[i].ToString(Formatting.None))).ToArray();
                    var result = method.Invoke(core.Model.VFS, values);
                    var resultType = method.ReturnType;
                    // An async sequence is collected into an array and retyped as FSharpAsync of
                    // that array, so the branches below treat it like any other async call.
                    if (resultType.IsGenericType && resultType.GetGenericTypeDefinition() == typeof(FSharp.Control.IAsyncEnumerable<>))
                    {
                        result = typeof(FSharp.Control.AsyncSeq).GetMethod("toArrayAsync").MakeGenericMethod(resultType.GetGenericArguments()).Invoke(null, new[] { result });
                        resultType = typeof(FSharpAsync<>).MakeGenericType(resultType.GetGenericArguments()[0].MakeArrayType());
                    }
                    if (resultType == typeof(FSharpAsync<Streams.IStream>))
                    {
                        // A fresh id names the stream; the stream's loop starts without being
                        // awaited, and the reply carries only the id.
                        var streamId = Guid.NewGuid();
                        _ = serveStream(streamHandlerFactory.Invoke(streamId), await Streams.run((FSharpAsync<Streams.IStream>)result));
                        reply = IPCServerMessage.NewFuncSuccessStream(callBackId, streamId);
                    }
                    else
                    {
                        if (resultType.IsGenericType && resultType.GetGenericTypeDefinition() == typeof(FSharpAsync<>))
                        {
                            resultType = resultType.GetGenericArguments()[0];
                            // T is known only at run time, so awaitResult is built generically by
                            // reflection, and it returns the result boxed as an object.
                            result = await (Task<object>)typeof(IPCServer).GetMethod(nameof(awaitResult), BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(resultType).Invoke(null, new[] { result });
                        }
                        reply = IPCServerMessage.NewFuncSuccess(callBackId, ApiClient.encode(resultType, result));
                    }
                }
                catch (Exception e)
                {
                    // Reflection and tasks wrap the real exception, so the base exception is
                    // taken, and the client sees the VFS's own message.
                    var cause = e is TargetInvocationException || e is AggregateException ? e.GetBaseException() : e;
                    reply = IPCServerMessage.NewFuncError(callBackId, cause.Message);
                }
                // Each call gets one reply, a result or a FuncError, sent on the handler the call
                // came in on.
                send(client, encodeServerMessage(reply));
            }

            internal static async Task<object> awaitResult<T>(FSharpAsync<T> computation) => await Streams.run(computation);

            /// <summary>Answers the stream's requests in order until the client is done with it, then lets its handler go.</summary>
            internal static async Task serveStream(CoreClient.IPCHandler handler, Streams.IStream stream)
            {
                while (true)
                {
                    // This wait cannot be cancelled, so the loop ends on streamDone or when
                    // Receive throws.
                    byte[] request = (await Streams.run(handler.Receive(CancellationToken.None))).ToArray();
                    // streamDone gets no reply; the handler is disposed if it is disposable.
                    if (request[0] == streamDone)
                    {
                        (handler as IDisposable)?.Dispose();
                        return;
                    }
                    byte[] result;
                    try
                    {
                        switch (request[0])
                        {
                            case streamRead:
                                // Each read or write first moves to the position it asks for. For
                                // example, a read of 13 bytes asking for 4096 at 0 from a 100-byte
                                // stream answers 101 bytes: the status 0, then the 100 bytes read.
                                stream.Position = BitConverter.ToInt64(request, 1);
                                var buffer = new byte[BitConverter.ToInt32(request, 9)];
                                var read = await Streams.run(stream.ReadAsync(buffer));
                                result = buffer.Take(read).ToArray();
                                break;
                            case streamWrite:
                                stream.Position = BitConverter.ToInt64(request, 1);
                                await Streams.run(stream.WriteAsync(new ReadOnlyMemory<byte>(request, 9, request.Length - 9)));
                                // A write answers with the status byte alone.
                                result = new byte[0];
                                break;
                            case streamLength:
                                result = BitConverter.GetBytes(stream.Length);
                                break;
                            default:
                                stream.Close();
                                result = new byte[0];
                                break;
                        }
                        // The status byte 0 goes in front of every successful result.
                        result = new byte[] { 0 }.Concat(result).ToArray();
                    }
                    catch (Exception e)
                    {
                        // The status byte 1, then the error text in UTF-8. The loop keeps going,
                        // so the client can still close the stream and send streamDone.
                        result = new byte[] { 1 }.Concat(Encoding.UTF8.GetBytes(e.Message)).ToArray();
                    }
                    send(handler, result);
                }
            }
        }
    }
}
