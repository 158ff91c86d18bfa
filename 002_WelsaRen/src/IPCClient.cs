/*
 * Mirrors a core that runs in another process. createIPCClient builds an IPCClient, starts its
 * receive loop and blocks until the server's initial model arrives or the timeout passes. The
 * receive loop replaces the mirrored model on each model message and settles pending calls, found
 * by callback id in the callbacks dictionary. RemoteFileSystem turns each VFS member into such a
 * call. A call whose answer is a stream completes with a RemoteStream over the handler that
 * streamHandlerFactory returns for the stream id, and that stream then exchanges one request and
 * one reply at a time on its own handler.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Newtonsoft.Json.Linq;
using Shared;
using Shared.Client;
using static WelsaRen.CoreTypes;
using static WelsaRen.CoreTypes.IPCTypes;

namespace WelsaRen
{
    public static partial class IPC
    {
        /// <summary>How long a new client waits for the server's initial model.</summary>
        internal const int connectTimeout = 10000;

        /// <summary>
        /// Looks for the named member on the mountable VFS interface first and then on the base
        /// file system interface, so a member declared on either is found; First throws when
        /// neither declares it. call uses the found method's parameter types to encode arguments.
        /// </summary>
        internal static MethodInfo vfsMember(string member) =>
            new[] { typeof(Dependencies.IMountableFileSystem), typeof(Dependencies.IFileSystem) }.Select(type => type.GetMethod(member)).First(found => found != null);

        /// <summary>
        /// A core mirrored from a server on the handler: it waits for the initial model, then keeps
        /// the model of each Events message. Its VFS is the server's, called through the handler;
        /// streams come through the handlers streamHandlerFactory makes for their ids. deps are this
        /// side's dependencies, which the mirrored model carries.
        /// </summary>
        public static ICoreClient<CoreModel, CoreMsg> createIPCClient(CoreTypes.Dependencies deps, CoreClient.IPCHandler handler, FSharpFunc<Guid, CoreClient.IPCHandler> streamHandlerFactory)
        {
            var client = new IPCClient(deps, handler, streamHandlerFactory);
            // The loop is started without awaiting it, and it must be running before the wait
            // below, since only the loop completes connected.
            _ = client.receive();
            // Blocks the caller for at most connectTimeout ms, which is 10 seconds; on timeout the
            // client is not returned, though its receive loop keeps running.
            if (!client.connected.Task.Wait(connectTimeout)) throw new TimeoutException("No IPC server answered within " + connectTimeout + " ms");
            return client;
        }

        /// <summary>
        /// One instance per connection: core messages and VFS calls go out on handler, and
        /// everything the server sends comes back on it.
        /// </summary>
        public sealed class IPCClient : ICoreClient<CoreModel, CoreMsg>
        {
            internal readonly CoreTypes.Dependencies deps;

            /// <summary>
            /// Shared by Dispatch, every VFS call and the receive loop, which is the only reader.
            /// </summary>
            internal readonly CoreClient.IPCHandler handler;

            internal readonly FSharpFunc<Guid, CoreClient.IPCHandler> streamHandlerFactory;

            /// <summary>
            /// Created once in the constructor with this client, so every mirrored model carries
            /// the same RemoteFileSystem.
            /// </summary>
            internal readonly RemoteFileSystem vfs;

            /// <summary>Calls waiting for their answer: the result type, then what runs on success and on failure.</summary>
            internal readonly ConcurrentDictionary<Guid, Tuple<Type, FSharpFunc<object, Unit>, FSharpFunc<Exception, Unit>>> callbacks = new ConcurrentDictionary<Guid, Tuple<Type, FSharpFunc<object, Unit>, FSharpFunc<Exception, Unit>>>();

            /// <summary>
            /// Completed by the receive loop on the first InitialModel; TrySetResult lets later
            /// initial models pass without throwing.
            /// </summary>
            internal readonly TaskCompletionSource<bool> connected = new TaskCompletionSource<bool>();

            /// <summary>
            /// Replaced whole by the receive loop rather than changed in place, so readers see
            /// whichever model was set last.
            /// </summary>
            internal CoreModel model;

            internal IPCClient(CoreTypes.Dependencies deps, CoreClient.IPCHandler handler, FSharpFunc<Guid, CoreClient.IPCHandler> streamHandlerFactory)
            {
                this.deps = deps;
                this.handler = handler;
                this.streamHandlerFactory = streamHandlerFactory;
                // Built after handler is set, since its calls go through this client.
                vfs = new RemoteFileSystem(this);
            }

            public CoreModel Model => model;

            /// <summary>The server updates its core with the message and sends the new model back.</summary>
            public void Dispatch(CoreMsg msg) => send(handler, frame(new JArray(1, encodeMsg(msg))));

            /// <summary>Peers come without a way to call them: their connections stay in the server.</summary>
            internal CoreModel mirror(CoreModelIPCData data) =>
                new CoreModel(data.Id, MapModule.Map(new IpcMapToPeer(FSharpFunc<PeerId, IPeerAPI>.FromConverter(id => null)), data.Peers), data.PendingConnections,
                    MapModule.Empty<Guid, Tuple<Type, FSharpFunc<object, Unit>, FSharpFunc<Exception, Unit>>>(), BridgeConnectionState.Disconnected, null, deps,
                    data.DisplayName, SetModule.Empty<string>(), data.LoginToken, data.MappedPaths, data.MappedShares, data.Devices, vfs, false,
                    data.ApiVersionCompatible, MapModule.Empty<string, FSharpList<BridgeMessages.ClientBridgeMsg>>(), data.IdReceived);

            /// <summary>
            /// Reads messages until Receive or decoding throws; the loop has no other exit.
            /// Messages matching no case, including answers whose id is no longer in callbacks,
            /// fall through the switch and are ignored.
            /// </summary>
            internal async Task receive()
            {
                try
                {
                    while (true)
                    {
                        // Each frame is handled before the next one is read, so model updates and
                        // answers are taken in the order the server sent them.
                        switch (decodeServerMessage(await Streams.run(handler.Receive(CancellationToken.None))))
                        {
                            case IPCServerMessage.InitialModel initial:
                                // The model is rebuilt from the server's data with this side's
                                // deps and the shared remote VFS, and each peer is mapped with a
                                // function that returns null for its API.
                                model = mirror(initial.Item);
                                connected.TrySetResult(true);
                                break;
                            case IPCServerMessage.Events events:
                                model = mirror(events.Item1);
                                break;
                            // TryRemove both finds and claims the callback, so each call id is
                            // answered at most once even if the failure path in call or the catch
                            // below also tries it. The answer is decoded into the result type
                            // stored when the call was made.
                            case IPCServerMessage.FuncSuccess success when callbacks.TryRemove(success._callBackId, out var callback):
                                callback.Item2.Invoke(ApiClient.decode(callback.Item1, success._res));
                                break;
                            case IPCServerMessage.FuncSuccessStream stream when callbacks.TryRemove(stream._callBackId, out var callback):
                                // A stream answer carries no data of its own: the result is a
                                // RemoteStream talking over the handler made for the server's
                                // stream id.
                                callback.Item2.Invoke(new RemoteStream(streamHandlerFactory.Invoke(stream._streamId)));
                                break;
                            case IPCServerMessage.FuncError error when callbacks.TryRemove(error._callBackId, out var callback):
                                // The server's error text comes back as an IOException, which the
                                // caller's async raises.
                                callback.Item3.Invoke(new IOException(error._err));
                                break;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Once the loop stops nothing can answer the pending calls, so each is failed
                    // with the exception that stopped the loop. Keys are snapshotted first, and
                    // TryRemove skips any call that a racing answer has already claimed.
                    Console.Error.WriteLine("IPC client stopped: " + e.Message);
                    foreach (var id in callbacks.Keys.ToArray())
                    {
                        if (callbacks.TryRemove(id, out var callback)) callback.Item3.Invoke(e);
                    }
                }
            }

            /// <summary>Each start of the async makes one call of the server VFS's member.</summary>
            internal FSharpAsync<T> call<T>(string member, params object[] arguments) =>
                FSharpAsync.FromContinuations(FSharpFunc<Tuple<FSharpFunc<T, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit>.FromConverter(continuations =>
                {
                    // A fresh id on each start, so two runs of the same async each get their own
                    // callback.
                    var id = Guid.NewGuid();
                    // The parameter types of the VFS member, found by its name, decide how each
                    // argument is turned into JSON.
                    var parameters = vfsMember(member).GetParameters();
                    // Registered before sending so that an answer arriving at once finds it; the
                    // success side casts the decoded object to T.
                    callbacks[id] = Tuple.Create(typeof(T), FSharpFunc<object, Unit>.FromConverter(result => continuations.Item1.Invoke((T)result)), continuations.Item2);
                    try
                    {
                        // The frame is a JSON array of 0, marking a call, then the id, the member
                        // name and the encoded arguments; Dispatch sends 1 followed by the encoded
                        // core message instead.
                        send(handler, frame(new JArray(0, id, member, new JArray(arguments.Select((argument, i) => token(parameters[i].ParameterType, argument))))));
                    }
                    catch (Exception e)
                    {
                        // If sending fails the call is removed and failed here; if the receive
                        // loop has already taken it, nothing more happens.
                        if (callbacks.TryRemove(id, out _)) continuations.Item2.Invoke(e);
                    }
                    // FromContinuations needs a Unit result, which is null in C#.
                    return null;
                }));

            /// <summary>
            /// Blocks the calling thread until the server answers; a server error surfaces as the
            /// exception of this call.
            /// </summary>
            internal T callNow<T>(string member, params object[] arguments) => Streams.run(call<T>(member, arguments)).GetAwaiter().GetResult();
        }

        /// <summary>The server's VFS; a file system cannot be mounted into it from here.</summary>
        internal sealed class RemoteFileSystem : Dependencies.IMountableFileSystem
        {
            internal readonly IPCClient client;

            internal RemoteFileSystem(IPCClient client) => this.client = client;

            /// <summary>
            /// The synchronous members block on callNow, while the file operations return asyncs
            /// that make their call only when started.
            /// </summary>
            public string Name() => client.callNow<string>("Name");

            public string NativePath() => client.callNow<string>("NativePath");

            public FSharpAsync<bool> FileExists(string path) => client.call<bool>("FileExists", path);

            public FSharpAsync<bool> DirectoryExists(string path) => client.call<bool>("DirectoryExists", path);

            public FSharpAsync<FileMetaData> GetFileMetadata(string path) => client.call<FileMetaData>("GetFileMetadata", path);

            public FSharpAsync<Streams.IStream> OpenFile(string path) => client.call<Streams.IStream>("OpenFile", path);

            public FSharpAsync<Unit> CreateFile(string path) => client.call<Unit>("CreateFile", path);

            public FSharpAsync<Unit> CreateDirectory(string path) => client.call<Unit>("CreateDirectory", path);

            public FSharpAsync<Unit> DeleteFile(string path) => client.call<Unit>("DeleteFile", path);

            public FSharpAsync<Unit> DeleteDirectory(string path) => client.call<Unit>("DeleteDirectory", path);

            /// <summary>
            /// The options are sent as they are, and the whole answer arrives as one array from
            /// which the sequence is built.
            /// </summary>
            public FSharp.Control.IAsyncEnumerable<Tuple<string, EntryMetadata>> EnumerateEntries(string path, FSharpOption<string> sortBy, FSharpOption<bool> isAscending, FSharpOption<string> filter, FSharpOption<int> skip, FSharpOption<int> take) =>
                Dependencies.asyncSeqOf<Tuple<string, EntryMetadata>>(async () =>
                    await Streams.run(client.call<Tuple<string, EntryMetadata>[]>("EnumerateEntries", path, sortBy, isAscending, filter, skip, take)));

            /// <summary>
            /// Always throws; unmounting and listing mounts are still forwarded to the server.
            /// </summary>
            public bool Mount(string mountTo, Dependencies.IFileSystem fs, bool hidden, int orderPriority, EntryMetadata metadata) =>
                throw new NotSupportedException("A file system cannot be mounted into the VFS of another process");

            public bool Unmount(string mount) => client.callNow<bool>("Unmount", mount);

            public FSharpMap<string, Dependencies.MountedFileSystemInfo> GetMounts() => client.callNow<FSharpMap<string, Dependencies.MountedFileSystemInfo>>("GetMounts");

            public string GetMountNormalizedPath(string path) => client.callNow<string>("GetMountNormalizedPath", path);
        }

        /// <summary>A file the server opened, read and written at this stream's position through its handler, one request at a time.</summary>
        internal sealed class RemoteStream : Streams.IStream
        {
            /// <summary>
            /// Owned by this stream: Close sends the final message on it and disposes it if it is
            /// disposable.
            /// </summary>
            internal readonly CoreClient.IPCHandler handler;

            /// <summary>
            /// Lets one request and its reply through at a time, so each reply on the shared
            /// handler pairs with the request that asked for it.
            /// </summary>
            internal readonly SemaphoreSlim turn = new SemaphoreSlim(1, 1);

            /// <summary>
            /// Set once under a lock, so Close runs its exchange at most once.
            /// </summary>
            internal bool closed;

            internal RemoteStream(CoreClient.IPCHandler handler) => this.handler = handler;

            /// <summary>
            /// Kept only on this side; each read and write sends it to the server as an absolute
            /// offset.
            /// </summary>
            public long Position { get; set; }

            /// <summary>
            /// Blocks for one request; the reply bytes are read as an Int64 in this machine's byte
            /// order.
            /// </summary>
            public long Length => BitConverter.ToInt64(request(streamLength).GetAwaiter().GetResult(), 0);

            /// <summary>
            /// A request is the operation byte followed by each argument's bytes in order. A reply
            /// starts with a status byte, 0 for success, followed by the result or a UTF-8 error
            /// message. For example, a read at position 10 for 4096 bytes sends 1 + 8 + 4 = 13
            /// bytes.
            /// </summary>
            internal async Task<byte[]> request(byte operation, params byte[][] arguments)
            {
                await turn.WaitAsync();
                try
                {
                    // Aggregate concatenates each argument onto the bytes so far, building a new
                    // array per argument.
                    send(handler, arguments.Aggregate(new[] { operation }, (data, argument) => data.Concat(argument).ToArray()));
                    var reply = (await Streams.run(handler.Receive(CancellationToken.None))).ToArray();
                    // A nonzero status becomes an IOException carrying the server's message.
                    if (reply[0] != 0) throw new IOException(Encoding.UTF8.GetString(reply, 1, reply.Length - 1));
                    return reply.Skip(1).ToArray();
                }
                finally
                {
                    // Released in finally so that a failed exchange does not block later requests.
                    turn.Release();
                }
            }

            public FSharpAsync<int> ReadAsync(Memory<byte> buffer) => Streams.ofTask(async () =>
            {
                // Asks for at most buffer.Length bytes at Position; fewer come back near the end
                // and none at it, and a 0 count ends the copy loops.
                var data = await request(streamRead, BitConverter.GetBytes(Position), BitConverter.GetBytes(buffer.Length));
                data.CopyTo(buffer);
                // Position moves by the bytes actually received, not by the size asked for.
                Position += data.Length;
                return data.Length;
            });

            public FSharpAsync<Unit> WriteAsync(ReadOnlyMemory<byte> buffer) => Streams.ofTask(async () =>
            {
                // A write sends its whole buffer in one request, after the 8-byte position.
                await request(streamWrite, BitConverter.GetBytes(Position), buffer.ToArray());
                Position += buffer.Length;
            });

            public FSharpAsync<Unit> CopyToAsync(Streams.IStream destination, FSharpOption<int> bufferSize, FSharpOption<FSharpFunc<long, Unit>> onProgress, FSharpOption<long> count, FSharpOption<CancellationToken> cancellationToken, FSharpOption<bool> closeDestination) =>
                Streams.copyStream(this, destination, bufferSize, onProgress, count, cancellationToken, closeDestination);

            /// <summary>Closes the server's file, then tells the server it may let the stream's files go.</summary>
            public void Close()
            {
                // Only the flag is set under the lock; the exchanges below run outside it, so a
                // second Close returns at once.
                lock (turn)
                {
                    if (closed) return;
                    closed = true;
                }
                try
                {
                    // Waits for the server's answer to the close request, which throws an
                    // IOException if the server reports an error.
                    request(streamClose).GetAwaiter().GetResult();
                }
                finally
                {
                    // Sent even when the close request failed, with no reply awaited, and then the
                    // handler is disposed.
                    send(handler, new[] { streamDone });
                    (handler as IDisposable)?.Dispose();
                }
            }

            public void Dispose() => Close();
        }
    }
}
