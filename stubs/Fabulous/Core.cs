// Replaces the Fabulous MVU library (not served here); written from its callers in 001_Pages:
// widgets, builders, attributes and their definitions, the stack-allocated collections and Cmd.
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Fabulous.StackAllocatedCollections;
using Fabulous.StackAllocatedCollections.StackList;

namespace Fabulous
{
    /// <summary>A scalar attribute: a boxed value, or a value packed into the number slot.</summary>
    public readonly struct ScalarAttribute
    {
        public readonly int Key;
        public readonly object Value;
        public readonly ulong NumericValue;

        public ScalarAttribute(int key, object value, ulong numericValue)
        {
            Key = key;
            Value = value;
            NumericValue = numericValue;
        }
    }

    public readonly struct WidgetAttribute
    {
        public readonly int Key;
        public readonly Widget Value;

        public WidgetAttribute(int key, Widget value)
        {
            Key = key;
            Value = value;
        }
    }

    public readonly struct WidgetCollectionAttribute
    {
        public readonly int Key;
        public readonly ValueTuple<ushort, Widget[]> Value;

        public WidgetCollectionAttribute(int key, ValueTuple<ushort, Widget[]> value)
        {
            Key = key;
            Value = value;
        }
    }

    /// <summary>A compiled widget: its widget key and its three attribute lists.</summary>
    public sealed class Widget
    {
        public readonly int Key;
        public readonly ScalarAttribute[] ScalarAttributes;
        public readonly WidgetAttribute[] WidgetAttributes;
        public readonly WidgetCollectionAttribute[] WidgetCollectionAttributes;

        public Widget(int key, ScalarAttribute[] scalarAttributes, WidgetAttribute[] widgetAttributes, WidgetCollectionAttribute[] widgetCollectionAttributes)
        {
            Key = key;
            ScalarAttributes = scalarAttributes;
            WidgetAttributes = widgetAttributes;
            WidgetCollectionAttributes = widgetCollectionAttributes;
        }
    }

    /// <summary>Items for a collection attribute, gathered by a CollectionBuilder.</summary>
    public readonly struct Content<TMsg>
    {
        public readonly MutStackArray1.T<Widget> Widgets;

        public Content(MutStackArray1.T<Widget> widgets) { Widgets = widgets; }
    }

    public readonly struct WidgetBuilder<TMsg, TMarker>
    {
        public readonly int Key;
        public readonly ValueTuple<StackList<ScalarAttribute>, FSharpValueOption<WidgetAttribute[]>, FSharpValueOption<WidgetCollectionAttribute[]>> Attributes;

        public WidgetBuilder(int key, ValueTuple<StackList<ScalarAttribute>, FSharpValueOption<WidgetAttribute[]>, FSharpValueOption<WidgetCollectionAttribute[]>> attributes)
        {
            Key = key;
            Attributes = attributes;
        }

        public WidgetBuilder(int key, ScalarAttribute scalar)
        {
            var scalars = StackList<ScalarAttribute>.empty();
            Key = key;
            Attributes = (StackList<ScalarAttribute>.add(ref scalars, scalar), FSharpValueOption<WidgetAttribute[]>.None, FSharpValueOption<WidgetCollectionAttribute[]>.None);
        }

        public WidgetBuilder<TMsg, TMarker> AddScalar(ScalarAttribute attribute)
        {
            var scalars = Attributes.Item1;
            return new WidgetBuilder<TMsg, TMarker>(Key, (StackList<ScalarAttribute>.add(ref scalars, attribute), Attributes.Item2, Attributes.Item3));
        }

        public WidgetBuilder<TMsg, TMarker> AddWidget(WidgetAttribute attribute) =>
            new WidgetBuilder<TMsg, TMarker>(Key, (Attributes.Item1, FSharpValueOption<WidgetAttribute[]>.Some(Append(Attributes.Item2, attribute)), Attributes.Item3));

        public WidgetBuilder<TMsg, TMarker> AddWidgetCollection(WidgetCollectionAttribute attribute) =>
            new WidgetBuilder<TMsg, TMarker>(Key, (Attributes.Item1, Attributes.Item2, FSharpValueOption<WidgetCollectionAttribute[]>.Some(Append(Attributes.Item3, attribute))));

        private static T[] Append<T>(FSharpValueOption<T[]> items, T item)
        {
            var old = items.IsSome ? items.Value : Array.Empty<T>();
            var result = new T[old.Length + 1];
            old.CopyTo(result, 0);
            result[old.Length] = item;
            return result;
        }

        /// <summary>
        /// An attribute kind that was never set compiles to an empty array in this stub, where
        /// Fabulous keeps ValueNone for it.
        /// </summary>
        public Widget Compile() =>
            new Widget(Key, Attributes.Item1.ToArray(),
                Attributes.Item2.IsSome ? Attributes.Item2.Value : Array.Empty<WidgetAttribute>(),
                Attributes.Item3.IsSome ? Attributes.Item3.Value : Array.Empty<WidgetCollectionAttribute>());
    }

    /// <summary>Builds a widget whose items go into one collection attribute.</summary>
    public readonly struct CollectionBuilder<TMsg, TMarker, TItem>
    {
        public readonly int WidgetKey;
        public readonly StackList<ScalarAttribute> Scalars;
        public readonly WidgetCollectionAttributeDefinition Attr;

        public CollectionBuilder(int widgetKey, StackList<ScalarAttribute> scalars, WidgetCollectionAttributeDefinition attr)
        {
            WidgetKey = widgetKey;
            Scalars = scalars;
            Attr = attr;
        }

        public WidgetBuilder<TMsg, TMarker> Run(Content<TMsg> content)
        {
            var items = content.Widgets.ToArray();
            var collection = new[] { Attr.WithValue(((ushort)items.Length, items)) };
            return new WidgetBuilder<TMsg, TMarker>(WidgetKey, (Scalars, FSharpValueOption<WidgetAttribute[]>.None, FSharpValueOption<WidgetCollectionAttribute[]>.Some(collection)));
        }

        public Content<TMsg> Combine(Content<TMsg> first, Content<TMsg> second)
        {
            var widgets = first.Widgets;
            return new Content<TMsg>(MutStackArray1.combineMut(ref widgets, second.Widgets));
        }
    }

    /// <summary>Elmish commands: a list of subscriptions, each called with the dispatch function.</summary>
    public static class Cmd
    {
        public static FSharpList<FSharpFunc<FSharpFunc<TMsg, Unit>, Unit>> ofMsg<TMsg>(TMsg msg) =>
            FSharpList<FSharpFunc<FSharpFunc<TMsg, Unit>, Unit>>.Cons(
                FuncConvert.FromAction<FSharpFunc<TMsg, Unit>>(dispatch => dispatch.Invoke(msg)),
                FSharpList<FSharpFunc<FSharpFunc<TMsg, Unit>, Unit>>.Empty);

        public static FSharpList<FSharpFunc<FSharpFunc<TMsg, Unit>, Unit>> batch<TCmds, TMsg>(TCmds cmds)
            where TCmds : IEnumerable<FSharpList<FSharpFunc<FSharpFunc<TMsg, Unit>, Unit>>>
        {
            var all = new List<FSharpFunc<FSharpFunc<TMsg, Unit>, Unit>>();
            foreach (var cmd in cmds) all.AddRange(cmd);
            return ListModule.OfSeq(all);
        }

        public static FSharpList<FSharpFunc<FSharpFunc<TResult, Unit>, Unit>> map<TMsg, TResult>(FSharpFunc<TMsg, TResult> mapping, FSharpList<FSharpFunc<FSharpFunc<TMsg, Unit>, Unit>> cmd) =>
            ListModule.Map(FuncConvert.FromFunc<FSharpFunc<FSharpFunc<TMsg, Unit>, Unit>, FSharpFunc<FSharpFunc<TResult, Unit>, Unit>>(sub =>
                FuncConvert.FromAction<FSharpFunc<TResult, Unit>>(dispatch =>
                    sub.Invoke(FuncConvert.FromAction<TMsg>(msg => dispatch.Invoke(mapping.Invoke(msg)))))), cmd);

        /// <summary>Starts the computation at once; its message is dispatched when it finishes.</summary>
        public static FSharpList<FSharpFunc<FSharpFunc<TMsg, Unit>, Unit>> ofAsyncMsg<TMsg>(FSharpAsync<TMsg> computation) =>
            FSharpList<FSharpFunc<FSharpFunc<TMsg, Unit>, Unit>>.Cons(
                FuncConvert.FromAction<FSharpFunc<TMsg, Unit>>(dispatch =>
                    FSharpAsync.StartWithContinuations(computation,
                        FuncConvert.FromAction<TMsg>(msg => dispatch.Invoke(msg)),
                        FuncConvert.FromAction<Exception>(error => Console.Error.WriteLine(error)),
                        FuncConvert.FromAction<OperationCanceledException>(_ => { }),
                        FSharpOption<System.Threading.CancellationToken>.None)),
                FSharpList<FSharpFunc<FSharpFunc<TMsg, Unit>, Unit>>.Empty);
    }
}

namespace Fabulous.StackAllocatedCollections
{
    namespace StackList
    {
        /// <summary>An immutable list: add returns a new list and leaves the argument as it was.</summary>
        public readonly struct StackList<T>
        {
            internal readonly T[] Items;

            private StackList(T[] items) { Items = items; }

            public static StackList<T> empty() => new StackList<T>(Array.Empty<T>());

            public static StackList<T> add(ref StackList<T> list, T value)
            {
                var old = list.Items ?? Array.Empty<T>();
                var items = new T[old.Length + 1];
                Array.Copy(old, items, old.Length);
                items[old.Length] = value;
                return new StackList<T>(items);
            }

            public T[] ToArray() => Items ?? Array.Empty<T>();
        }
    }

    public static class MutStackArray1
    {
        /// <summary>Empty, one item, or many items as (count, array).</summary>
        public readonly struct T<TItem>
        {
            public static class Tags
            {
                public const int Empty = 0;
                public const int One = 1;
                public const int Many = 2;
            }

            public readonly int Tag;
            public readonly TItem one;
            public readonly ValueTuple<ushort, TItem[]> Item;

            private T(int tag, TItem one, ValueTuple<ushort, TItem[]> item)
            {
                Tag = tag;
                this.one = one;
                Item = item;
            }

            public static T<TItem> Empty => default;
            public static T<TItem> NewOne(TItem one) => new T<TItem>(Tags.One, one, default);
            public static T<TItem> NewMany(ValueTuple<ushort, TItem[]> item) => new T<TItem>(Tags.Many, default, item);
            public bool IsEmpty => Tag == Tags.Empty;
            public bool IsOne => Tag == Tags.One;
            public bool IsMany => Tag == Tags.Many;

            internal TItem[] ToArray()
            {
                if (IsOne) return new[] { one };
                if (!IsMany) return Array.Empty<TItem>();
                var items = new TItem[Item.Item1];
                Array.Copy(Item.Item2, items, items.Length);
                return items;
            }
        }

        /// <summary>The items of the first array followed by those of the second.</summary>
        public static T<TItem> combineMut<TItem>(ref T<TItem> first, T<TItem> second)
        {
            if (second.IsEmpty) return first;
            if (first.IsEmpty) return second;
            var a = first.ToArray();
            var b = second.ToArray();
            var items = new TItem[a.Length + b.Length];
            a.CopyTo(items, 0);
            b.CopyTo(items, a.Length);
            first = T<TItem>.NewMany(((ushort)items.Length, items));
            return first;
        }
    }
}
