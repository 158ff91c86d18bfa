// Fabulous.Eto, the Eto widget set for Fabulous (not served here), written from its callers in
// 001_Pages: one small helper that defines widgets and attributes on the live Eto objects.
using System;
using System.Collections.Generic;
using Fabulous;
using static Fabulous.ScalarAttributeDefinitions;
using Microsoft.FSharp.Core;
using static Fabulous.WidgetAttributeDefinitions;

namespace Fabulous.Eto
{
    /// <summary>A value set on the control (when Some) and a handler raised with the control's value (when Some).</summary>
    public readonly struct ValueEventData<TValue, TEventArgs>
    {
        public readonly FSharpOption<TValue> Value;
        public readonly FSharpOption<FSharpFunc<TValue, FSharpFunc<TEventArgs, object>>> Event;

        public ValueEventData(FSharpOption<TValue> value, FSharpOption<FSharpFunc<TValue, FSharpFunc<TEventArgs, object>>> @event)
        {
            Value = value;
            Event = @event;
        }
    }

    internal static class Define
    {
        internal static int Widget<TTarget>(string name) where TTarget : new() =>
            new WidgetDefinition(name, _ => new TTarget()).Key;

        private static T ValueOr<T>(FSharpValueOption<T> value, T unset) => value.IsSome ? value.Value : unset;

        /// <summary>A property set on the target; a removed attribute puts back the unset value.</summary>
        internal static SimpleScalarAttributeDefinition<T> Simple<TTarget, T>(string name, Action<TTarget, T> set, T unset = default) =>
            new SimpleScalarAttributeDefinition<T>(name, (node, value) => set((TTarget)node.Target, ValueOr(value, unset)));

        internal static SmallScalarAttributeDefinition<T> Small<TTarget, T>(string name, Action<TTarget, T> set, T unset = default) =>
            new SmallScalarAttributeDefinition<T>(name, (node, value) => set((TTarget)node.Target, ValueOr(value, unset)));

        /// <summary>Subscribes once per control; later renders only swap the stored handler.</summary>
        internal static SimpleScalarAttributeDefinition<FSharpFunc<TTarget, FSharpFunc<TEventArgs, object>>> Event<TTarget, TEventArgs>(string name, Action<TTarget, EventHandler<TEventArgs>> subscribe)
        {
            SimpleScalarAttributeDefinition<FSharpFunc<TTarget, FSharpFunc<TEventArgs, object>>> definition = null;
            definition = new SimpleScalarAttributeDefinition<FSharpFunc<TTarget, FSharpFunc<TEventArgs, object>>>(name, (node, handler) =>
            {
                if (!node.Handlers.ContainsKey(definition.Key))
                    subscribe((TTarget)node.Target, (sender, args) => node.Raise(definition.Key, sender, args));
                node.Handlers[definition.Key] = handler.IsSome ? handler.Value : null;
            });
            return definition;
        }

        /// <summary>A value kept on the control plus a change event raised with the control's current value.</summary>
        internal static SimpleScalarAttributeDefinition<ValueEventData<T, TEventArgs>> ValueEvent<TTarget, T, TEventArgs>(
            string name, Func<TTarget, T> get, Action<TTarget, T> set, Action<TTarget, EventHandler<TEventArgs>> subscribe)
        {
            SimpleScalarAttributeDefinition<ValueEventData<T, TEventArgs>> definition = null;
            definition = new SimpleScalarAttributeDefinition<ValueEventData<T, TEventArgs>>(name, (node, data) =>
            {
                var target = (TTarget)node.Target;
                if (!node.Handlers.ContainsKey(definition.Key))
                    subscribe(target, (sender, args) => node.Raise(definition.Key, get(target), args));
                var value = data.IsSome ? data.Value : default;
                if (value.Value != null && !Equals(get(target), value.Value.Value)) set(target, value.Value.Value);
                node.Handlers[definition.Key] = value.Event?.Value;
            });
            return definition;
        }

        /// <summary>A child widget's view object set on the target (null when removed).</summary>
        internal static WidgetAttributeDefinition Child<TTarget, TChild>(string name, Action<TTarget, TChild> set) where TChild : class =>
            new WidgetAttributeDefinition(name, (node, child) => set((TTarget)node.Target, child as TChild));

        internal static WidgetCollectionAttributeDefinition Children<TTarget>(string name, Action<TTarget, IReadOnlyList<ViewNode>> update) =>
            new WidgetCollectionAttributeDefinition(name, (node, children) => update((TTarget)node.Target, children));

        /// <summary>Keeps a collection in line with the child nodes, replacing only the entries that differ.</summary>
        internal static void Sync<TItem>(IList<TItem> items, IReadOnlyList<ViewNode> children, Func<ViewNode, TItem, TItem> item)
        {
            for (var index = 0; index < children.Count; index++)
            {
                var old = index < items.Count ? items[index] : default;
                var next = item(children[index], old);
                if (index >= items.Count) items.Add(next);
                else if (!ReferenceEquals(old, next) || (children[index].Changed && children[index].Target is TItem)) items[index] = next;
            }
            while (items.Count > children.Count) items.RemoveAt(items.Count - 1);
        }
    }
}
