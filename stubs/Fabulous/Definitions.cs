// Replaces the Fabulous MVU library (not served here); written from its callers in 001_Pages:
// the widget and attribute definitions, each keyed by a number and applied to a live view node.
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;

namespace Fabulous
{
    /// <summary>How a widget key makes its view object; Recreate makes it anew when a scalar changes (immutable objects).</summary>
    public sealed class WidgetDefinition
    {
        private static readonly List<WidgetDefinition> all = new List<WidgetDefinition>();
        public readonly int Key;
        public readonly string Name;
        public readonly Func<ViewNode, object> CreateView;
        public readonly bool Recreate;

        public WidgetDefinition(string name, Func<ViewNode, object> createView, bool recreate = false)
        {
            Name = name;
            CreateView = createView;
            Recreate = recreate;
            lock (all) { Key = all.Count; all.Add(this); }
        }

        public static WidgetDefinition Get(int key) { lock (all) return all[key]; }
    }

    /// <summary>Shared key store for every attribute definition.</summary>
    public abstract class AttributeDefinition
    {
        private static readonly List<AttributeDefinition> all = new List<AttributeDefinition>();
        public readonly int Key;
        public readonly string Name;

        protected AttributeDefinition(string name)
        {
            Name = name;
            lock (all) { Key = all.Count; all.Add(this); }
        }

        public static AttributeDefinition Get(int key) { lock (all) return all[key]; }
    }

    /// <summary>A scalar attribute; Update gets the decoded value, or None when the attribute was removed.</summary>
    public abstract class ScalarAttributeDefinition : AttributeDefinition
    {
        protected ScalarAttributeDefinition(string name) : base(name) { }
        public abstract void Apply(ViewNode node, ScalarAttribute? attribute);

        /// <summary>Reads a value from the boxed slot, or else from the number slot as the callers pack it.</summary>
        public static T Decode<T>(ScalarAttribute attribute)
        {
            if (attribute.Value is T value) return value;
            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            var bits = attribute.NumericValue;
            object result;
            if (type == typeof(bool)) result = bits != 0UL;
            else if (type == typeof(double)) result = BitConverter.Int64BitsToDouble(unchecked((long)bits));
            else if (type == typeof(float)) result = BitConverter.Int32BitsToSingle(unchecked((int)bits));
            else if (type.IsEnum) result = Enum.ToObject(type, unchecked((long)bits));
            else if (type == typeof(int)) result = unchecked((int)bits);
            else if (type == typeof(long)) result = unchecked((long)bits);
            else if (type == typeof(ulong)) result = bits;
            else return default;
            return (T)result;
        }

        public static ulong Encode<T>(T value)
        {
            switch (value)
            {
                case bool flag: return flag ? 1UL : 0UL;
                case double number: return unchecked((ulong)BitConverter.DoubleToInt64Bits(number));
                case float number: return unchecked((ulong)BitConverter.SingleToInt32Bits(number));
                case Enum item: return unchecked((ulong)Convert.ToInt64(item));
                case int number: return unchecked((ulong)number);
                case long number: return unchecked((ulong)number);
                default: return Convert.ToUInt64(value);
            }
        }
    }

    public static class ScalarAttributeDefinitions
    {
        public sealed class SimpleScalarAttributeDefinition<T> : ScalarAttributeDefinition
        {
            private readonly Action<ViewNode, FSharpValueOption<T>> update;

            public SimpleScalarAttributeDefinition(string name, Action<ViewNode, FSharpValueOption<T>> update) : base(name) { this.update = update; }

            public ScalarAttribute WithValue(T value) => new ScalarAttribute(Key, value, 0UL);

            public override void Apply(ViewNode node, ScalarAttribute? attribute) =>
                update(node, attribute.HasValue ? FSharpValueOption<T>.Some(Decode<T>(attribute.Value)) : FSharpValueOption<T>.None);
        }

        /// <summary>A value small enough to be packed into the number slot.</summary>
        public sealed class SmallScalarAttributeDefinition<T> : ScalarAttributeDefinition
        {
            private readonly Action<ViewNode, FSharpValueOption<T>> update;

            public SmallScalarAttributeDefinition(string name, Action<ViewNode, FSharpValueOption<T>> update) : base(name) { this.update = update; }

            public ScalarAttribute WithValue(T value) => new ScalarAttribute(Key, null, Encode(value));

            public override void Apply(ViewNode node, ScalarAttribute? attribute) =>
                update(node, attribute.HasValue ? FSharpValueOption<T>.Some(Decode<T>(attribute.Value)) : FSharpValueOption<T>.None);
        }
    }

    public static class WidgetAttributeDefinitions
    {
        /// <summary>A single child widget; Update gets the child's view object, or null when it was removed.</summary>
        public sealed class WidgetAttributeDefinition : AttributeDefinition
        {
            internal readonly Action<ViewNode, object> Update;

            public WidgetAttributeDefinition(string name, Action<ViewNode, object> update) : base(name) { Update = update; }

            public WidgetAttribute WithValue(Widget value) => new WidgetAttribute(Key, value);
        }
    }

    /// <summary>A list of child widgets; Update gets the child nodes (their view objects and whether they changed).</summary>
    public sealed class WidgetCollectionAttributeDefinition : AttributeDefinition
    {
        internal readonly Action<ViewNode, IReadOnlyList<ViewNode>> Update;

        public WidgetCollectionAttributeDefinition(string name, Action<ViewNode, IReadOnlyList<ViewNode>> update) : base(name) { Update = update; }

        public WidgetCollectionAttribute WithValue(ValueTuple<ushort, Widget[]> value) => new WidgetCollectionAttribute(Key, value);
    }
}
