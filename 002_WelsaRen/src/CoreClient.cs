/*
 * Runs a model-update loop with no view. createCoreClient calls init with deps, wraps the first
 * model in CoreClientLoop, then runs init's commands. Dispatch queues each message under a lock on
 * the queue, and whichever caller finds the loop idle drains it: it applies update, stores the new
 * model, calls onModelChanged and runs the returned commands. Messages are handled one at a time
 * in arrival order, and failures are written to standard error without stopping the loop.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static WelsaRen.CoreTypes;

namespace WelsaRen
{
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class CoreClient
    {
        /// <summary>A two-way byte channel between processes (the app and its extension or service).</summary>
        public interface IPCHandler
        {
            FSharpAsync<ReadOnlyMemory<byte>> Receive(CancellationToken cancellationToken);

            FSharpAsync<bool> Send(ReadOnlySpan<byte> buffer);
        }

        /// <summary>
        /// Runs an MVU program with no view: the model from init, then one message at a time
        /// through update; after each update the model is published, onModelChanged is called and
        /// the update's commands run with Dispatch. A message dispatched while another is being
        /// handled waits its turn.
        /// </summary>
        public static ICoreClient<TModel, TMsg> createCoreClient<TDeps, TModel, TMsg>(TDeps deps, FSharpFunc<TDeps, Tuple<TModel, FSharpList<FSharpFunc<FSharpFunc<TMsg, Unit>, Unit>>>> init, FSharpFunc<TMsg, FSharpFunc<TModel, Tuple<TModel, FSharpList<FSharpFunc<FSharpFunc<TMsg, Unit>, Unit>>>>> update, FSharpFunc<TModel, Unit> onModelChanged)
        {
            var initial = init.Invoke(deps);
            var client = new CoreClientLoop<TModel, TMsg>(initial.Item1, update, onModelChanged);
            // Init's commands run only after the loop exists, because they are handed its dispatch
            // function and may send messages at once.
            client.runCommands(initial.Item2);
            return client;
        }

        internal sealed class CoreClientLoop<TModel, TMsg> : ICoreClient<TModel, TMsg>
        {
            internal readonly FSharpFunc<TMsg, FSharpFunc<TModel, Tuple<TModel, FSharpList<FSharpFunc<FSharpFunc<TMsg, Unit>, Unit>>>>> update;

            internal readonly FSharpFunc<TModel, Unit> onModelChanged;

            internal readonly Queue<TMsg> pending = new Queue<TMsg>();

            /// <summary>
            /// The one F# function given to every command; it forwards each message to Dispatch.
            /// </summary>
            internal readonly FSharpFunc<TMsg, Unit> dispatch;

            /// <summary>
            /// True while some caller is draining the queue; it is only read or written under the
            /// lock on pending.
            /// </summary>
            internal bool processing;

            internal TModel model;

            internal CoreClientLoop(TModel model, FSharpFunc<TMsg, FSharpFunc<TModel, Tuple<TModel, FSharpList<FSharpFunc<FSharpFunc<TMsg, Unit>, Unit>>>>> update, FSharpFunc<TModel, Unit> onModelChanged)
            {
                this.model = model;
                this.update = update;
                this.onModelChanged = onModelChanged;
                dispatch = FSharpFunc<TMsg, Unit>.FromConverter(msg =>
                {
                    Dispatch(msg);
                    return null;
                });
            }

            public TModel Model => model;

            internal void runCommands(FSharpList<FSharpFunc<FSharpFunc<TMsg, Unit>, Unit>> commands)
            {
                foreach (var command in commands)
                {
                    try
                    {
                        // A command that throws is logged and skipped, and the rest of the list
                        // still runs.
                        command.Invoke(dispatch);
                    }
                    catch (Exception e)
                    {
                        Console.Error.WriteLine("Core command failed: " + e);
                    }
                }
            }

            /// <summary>Queues the message; the first caller to find the loop idle handles the queue until it is empty.</summary>
            public void Dispatch(TMsg msg)
            {
                lock (pending)
                {
                    pending.Enqueue(msg);
                    // Another caller is already draining and will reach this message, so this call
                    // returns at once. For example, if handling A runs a command that dispatches
                    // B, B is queued and handled after A instead of recursing.
                    if (processing) return;
                    processing = true;
                }
                while (true)
                {
                    TMsg next;
                    lock (pending)
                    {
                        if (pending.Count == 0)
                        {
                            // The flag is cleared in the same lock as the empty check, so a
                            // message queued right after cannot be stranded.
                            processing = false;
                            return;
                        }
                        next = pending.Dequeue();
                    }
                    try
                    {
                        // Update runs outside the lock, so other threads can keep queueing
                        // messages meanwhile.
                        var result = update.Invoke(next).Invoke(model);
                        model = result.Item1;
                        onModelChanged.Invoke(result.Item1);
                        runCommands(result.Item2);
                    }
                    catch (Exception e)
                    {
                        // If update throws, the model is unchanged. If onModelChanged throws, the
                        // model is already replaced but that update's commands are not run.
                        Console.Error.WriteLine("Core update failed: " + e);
                    }
                }
            }
        }
    }
}
