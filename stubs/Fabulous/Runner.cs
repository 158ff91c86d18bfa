// Replaces the Fabulous MVU library (not served here); written from its callers in 001_Pages:
// the program and its runner, which reconciles each new widget tree onto the live view objects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Fabulous
{
    /// <summary>A live view object and the widget it was last reconciled with.</summary>
    public sealed class ViewNode
    {
        public object Target { get; private set; }
        public Widget Widget { get; private set; }
        /// <summary>True when this pass created the node or applied any of its own attributes.</summary>
        public bool Changed { get; private set; }
        /// <summary>True while attributes are applied, so events raised by setters dispatch nothing.</summary>
        public bool Updating { get; private set; }
        public readonly Action<object> Dispatch;
        /// <summary>The current handler of each event attribute, by attribute key.</summary>
        public readonly Dictionary<int, object> Handlers = new Dictionary<int, object>();
        private readonly Dictionary<int, ViewNode> widgetChildren = new Dictionary<int, ViewNode>();
        private readonly Dictionary<int, List<ViewNode>> collectionChildren = new Dictionary<int, List<ViewNode>>();

        private ViewNode(Widget widget, Action<object> dispatch)
        {
            Widget = widget;
            Dispatch = dispatch;
        }

        public static ViewNode Create(Widget widget, Action<object> dispatch)
        {
            var node = new ViewNode(widget, dispatch);
            node.Target = WidgetDefinition.Get(widget.Key).CreateView(node);
            node.Apply(null, widget);
            return node;
        }

        /// <summary>
        /// Raises an event: the curried handler stored for the key is called with the sender (or
        /// value) and the event args; it gives a boxed message, or null for none.
        /// </summary>
        public void Raise(int key, object sender, object args)
        {
            if (Updating || !Handlers.TryGetValue(key, out var handler) || handler == null) return;
            var msg = Invoke(handler, sender);
            if (msg != null && IsFunction(msg.GetType())) msg = Invoke(msg, args);
            if (msg != null) Dispatch(msg);
        }

        private static bool IsFunction(Type type)
        {
            for (; type != null; type = type.BaseType)
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(FSharpFunc<,>)) return true;
            return false;
        }

        private static object Invoke(object function, object argument) =>
            function.GetType().GetMethods().First(method => method.Name == "Invoke" && method.GetParameters().Length == 1)
                .Invoke(function, new[] { argument });

        /// <summary>The same node updated in place, or a new node when the widget key differs or an immutable object changed.</summary>
        public static ViewNode Reconcile(ViewNode old, Widget widget, Action<object> dispatch, out bool replaced)
        {
            var definition = WidgetDefinition.Get(widget.Key);
            replaced = old == null || old.Widget.Key != widget.Key
                || (definition.Recreate && !SameScalars(old.Widget.ScalarAttributes, widget.ScalarAttributes));
            if (replaced) return Create(widget, dispatch);
            old.Apply(old.Widget, widget);
            return old;
        }

        private static bool Same(ScalarAttribute a, ScalarAttribute b) =>
            a.Key == b.Key && a.NumericValue == b.NumericValue && Equals(a.Value, b.Value);

        private static bool SameScalars(ScalarAttribute[] a, ScalarAttribute[] b) =>
            a.Length == b.Length && a.Zip(b, Same).All(x => x);

        private void Apply(Widget previous, Widget next)
        {
            Widget = next;
            Changed = previous == null;
            Updating = true;
            // A shown stack layout rebuilds its table on every change; suspended, it rebuilds once
            // at the end of the pass (rebuilds per change left GTK widgets realized off the window).
            var layout = Target as global::Eto.Forms.StackLayout;
            layout?.SuspendLayout();
            // The rebuild moves the controls into a new table, which takes the keyboard focus away:
            // a text box that had it gets it back, its caret where it was.
            var focused = layout != null && layout.Loaded ? layout.Children.OfType<global::Eto.Forms.TextBox>().FirstOrDefault(box => box.HasFocus) : null;
            var caret = focused?.CaretIndex ?? 0;
            try
            {
                var before = previous?.ScalarAttributes ?? Array.Empty<ScalarAttribute>();
                foreach (var scalar in next.ScalarAttributes)
                {
                    if (before.Any(old => Same(old, scalar))) continue;
                    ((ScalarAttributeDefinition)AttributeDefinition.Get(scalar.Key)).Apply(this, scalar);
                    Changed = true;
                }
                foreach (var old in before)
                    if (next.ScalarAttributes.All(scalar => scalar.Key != old.Key))
                    {
                        ((ScalarAttributeDefinition)AttributeDefinition.Get(old.Key)).Apply(this, null);
                        Changed = true;
                    }

                foreach (var attribute in next.WidgetAttributes)
                {
                    widgetChildren.TryGetValue(attribute.Key, out var oldChild);
                    var child = Reconcile(oldChild, attribute.Value, Dispatch, out var replaced);
                    widgetChildren[attribute.Key] = child;
                    if (!replaced) continue;
                    ((WidgetAttributeDefinitions.WidgetAttributeDefinition)AttributeDefinition.Get(attribute.Key)).Update(this, child.Target);
                    Changed = true;
                }
                foreach (var key in widgetChildren.Keys.ToList())
                    if (next.WidgetAttributes.All(attribute => attribute.Key != key))
                    {
                        widgetChildren.Remove(key);
                        ((WidgetAttributeDefinitions.WidgetAttributeDefinition)AttributeDefinition.Get(key)).Update(this, null);
                        Changed = true;
                    }

                foreach (var attribute in next.WidgetCollectionAttributes)
                {
                    collectionChildren.TryGetValue(attribute.Key, out var oldChildren);
                    oldChildren = oldChildren ?? new List<ViewNode>();
                    var children = new List<ViewNode>();
                    var changed = previous == null || oldChildren.Count != attribute.Value.Item1;
                    for (var index = 0; index < attribute.Value.Item1; index++)
                    {
                        var child = Reconcile(index < oldChildren.Count ? oldChildren[index] : null, attribute.Value.Item2[index], Dispatch, out var replaced);
                        changed |= replaced || child.Changed;
                        children.Add(child);
                    }
                    collectionChildren[attribute.Key] = children;
                    if (changed) ((WidgetCollectionAttributeDefinition)AttributeDefinition.Get(attribute.Key)).Update(this, children);
                }
                foreach (var key in collectionChildren.Keys.ToList())
                    if (next.WidgetCollectionAttributes.All(attribute => attribute.Key != key))
                    {
                        collectionChildren.Remove(key);
                        ((WidgetCollectionAttributeDefinition)AttributeDefinition.Get(key)).Update(this, Array.Empty<ViewNode>());
                    }
            }
            finally
            {
                Updating = false;
                layout?.ResumeLayout();
                if (focused != null && focused.Loaded && !focused.HasFocus)
                {
                    focused.Focus();
                    focused.CaretIndex = caret;
                }
            }
        }
    }

    /// <summary>An MVU program: init from an argument, update per message, view of the model.</summary>
    public sealed class Program<TArg, TModel, TMsg, TMarker>
    {
        public readonly FSharpFunc<TArg, Tuple<TModel, FSharpList<FSharpFunc<FSharpFunc<TMsg, Unit>, Unit>>>> Init;
        public readonly FSharpFunc<TMsg, FSharpFunc<TModel, Tuple<TModel, FSharpList<FSharpFunc<FSharpFunc<TMsg, Unit>, Unit>>>>> Update;
        public readonly FSharpFunc<TModel, WidgetBuilder<TMsg, TMarker>> View;

        public Program(
            FSharpFunc<TArg, Tuple<TModel, FSharpList<FSharpFunc<FSharpFunc<TMsg, Unit>, Unit>>>> init,
            FSharpFunc<TMsg, FSharpFunc<TModel, Tuple<TModel, FSharpList<FSharpFunc<FSharpFunc<TMsg, Unit>, Unit>>>>> update,
            FSharpFunc<TModel, WidgetBuilder<TMsg, TMarker>> view)
        {
            Init = init;
            Update = update;
            View = view;
        }
    }

    /// <summary>
    /// Runs a program: messages are queued and handled one at a time on the thread that started it
    /// (other threads post through invokeOnUiThread); each update is followed by its commands and a
    /// new view reconciled onto the live objects.
    /// </summary>
    public sealed class Runner<TArg, TModel, TMsg, TMarker>
    {
        private readonly Program<TArg, TModel, TMsg, TMarker> program;
        private readonly Action<Action> invokeOnUiThread;
        private readonly Queue<TMsg> queue = new Queue<TMsg>();
        private readonly FSharpFunc<TMsg, Unit> dispatch;
        private int uiThread;
        private bool processing;
        public TModel Model { get; private set; }
        public ViewNode Root { get; private set; }

        public Runner(Program<TArg, TModel, TMsg, TMarker> program, Action<Action> invokeOnUiThread)
        {
            this.program = program;
            this.invokeOnUiThread = invokeOnUiThread;
            dispatch = FuncConvert.FromAction<TMsg>(Dispatch);
        }

        public object Start(TArg arg)
        {
            uiThread = Environment.CurrentManagedThreadId;
            processing = true;
            var (model, cmd) = program.Init.Invoke(arg);
            Model = model;
            Render();
            Execute(cmd);
            ProcessQueue();
            return Root.Target;
        }

        public void Dispatch(TMsg msg)
        {
            if (Environment.CurrentManagedThreadId != uiThread)
            {
                invokeOnUiThread(() => Dispatch(msg));
                return;
            }
            queue.Enqueue(msg);
            if (!processing)
            {
                processing = true;
                ProcessQueue();
            }
        }

        private void ProcessQueue()
        {
            try
            {
                while (queue.Count > 0)
                {
                    var (model, cmd) = program.Update.Invoke(queue.Dequeue()).Invoke(Model);
                    Model = model;
                    Render();
                    Execute(cmd);
                }
            }
            finally
            {
                processing = false;
            }
        }

        private void Render()
        {
            var widget = program.View.Invoke(Model).Compile();
            Root = Root == null
                ? ViewNode.Create(widget, msg => Dispatch((TMsg)msg))
                : ViewNode.Reconcile(Root, widget, msg => Dispatch((TMsg)msg), out _);
        }

        private void Execute(FSharpList<FSharpFunc<FSharpFunc<TMsg, Unit>, Unit>> cmd)
        {
            foreach (var sub in cmd)
            {
                try { sub.Invoke(dispatch); }
                catch (Exception error) { Console.Error.WriteLine(error); }
            }
        }
    }
}

namespace Fabulous
{
    public static class Program
    {
        public static Program<TArg, TModel, TMsg, TMarker> statefulWithCmd<TArg, TModel, TMsg, TMarker>(
            FSharpFunc<TArg, Tuple<TModel, FSharpList<FSharpFunc<FSharpFunc<TMsg, Unit>, Unit>>>> init,
            FSharpFunc<TMsg, FSharpFunc<TModel, Tuple<TModel, FSharpList<FSharpFunc<FSharpFunc<TMsg, Unit>, Unit>>>>> update,
            FSharpFunc<TModel, WidgetBuilder<TMsg, TMarker>> view) =>
            new Program<TArg, TModel, TMsg, TMarker>(init, update, view);
    }
}
