/*
 * Builds Fabulous attribute values for Eto stack layouts, stack layout items and splitters, with
 * each step held as a stateless F# function object and reached through its static Instance. Most
 * classes take a value and a StackList of ScalarAttribute and return the list with one more
 * attribute, keyed by a definition from Fabulous.Eto.StackLayoutItem, StackLayout or Splitter.
 * Definitions of the Simple kind carry the value boxed with a zero numeric slot, while Small ones
 * carry null and pack the value into the ulong slot: a bool as 0 or 1, an int by cast, a double by
 * its bit pattern. Every setter sits next to a function of the same list type that returns its
 * input untouched. The two Control classes instead compile a widget builder into a
 * WidgetAttribute, each beside a function that passes an optional WidgetAttribute through as is.
 */
using Fabulous;
using Fabulous.Eto;
using System;
using Eto.Forms;
using Microsoft.FSharp.Core;

using Msg = Types.Msg;

public static partial class View {
    /// <summary>
    /// Unary F# function from a StackList of ScalarAttribute to the same type that hands back its
    /// argument, the no-op partner of BrandItemVerticalAlignment.
    /// </summary>
    [Serializable]
    internal sealed class BrandItemVerticalAlignmentIdentity: Microsoft.FSharp.Core.FSharpFunc<
        Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>,
            Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>> {

        /// <summary>
        /// Debuggers step over this empty constructor; the type holds no fields, so the static
        /// Instance is the only instance needed.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        internal BrandItemVerticalAlignmentIdentity() { }
        /// <summary>
        /// Operators.Identity returns x itself, so the list leaves with exactly the attributes it
        /// came in with.
        /// </summary>
        public override Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>
            Invoke(Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute> x) {
            return Operators.Identity<
               Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>>(x);
        }
        /// <summary>
        /// Created once when View's nested type is first used; callers share this object because
        /// Invoke keeps no state between calls.
        /// </summary>
        internal static readonly BrandItemVerticalAlignmentIdentity Instance = new BrandItemVerticalAlignmentIdentity();
    }

    /// <summary>
    /// Deriving from OptimizedClosures.FSharpFunc with two inputs lets F# code call Invoke(value,
    /// list) in one step instead of building a partial closure for the first argument.
    /// </summary>
    [Serializable]
    internal sealed class BrandItemVerticalAlignment : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<System.Nullable<Eto.Forms.VerticalAlignment>, Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>, Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>> {

        [System.Diagnostics.DebuggerNonUserCode()]
        internal BrandItemVerticalAlignment() { }
        /// <summary>
        /// Appends the item's vertical alignment, taking a nullable enum so that "no alignment" can
        /// be stored as well as a real value.
        /// </summary>
        public override
            Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>
            Invoke(System.Nullable<Eto.Forms.VerticalAlignment> param, Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute> stackList) {

            // The definition comes from a generic method called on every Invoke; only its Key is
            // used below.
            Fabulous.ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<System.Nullable<Eto.Forms.VerticalAlignment>>
             attribDef = Fabulous.Eto.StackLayoutItem.VerticalAlignment<object>();

            // A Nullable that has a value boxes to the bare VerticalAlignment enum, not to a
            // Nullable, so the stored object is the enum itself; the numeric slot is unused and
            // set to 0.
            return Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>
             .add(ref stackList, new Fabulous.ScalarAttribute(attribDef.Key, param, 0ul));
        }
        /// <summary>
        /// Shared instance; the setter is stateless, so reuse across views and threads carries no
        /// per-call data.
        /// </summary>
        internal static readonly BrandItemVerticalAlignment Instance = new BrandItemVerticalAlignment();
    }

    /// <summary>
    /// No-op partner of BrandItemExpand, returning the list unchanged.
    /// </summary>
    [Serializable]
    internal sealed class BrandItemExpandIdentity : Microsoft.FSharp.Core.FSharpFunc<
        Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>,
            Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>> {

        [System.Diagnostics.DebuggerNonUserCode()]
        internal BrandItemExpandIdentity() { }
        public override Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>
            Invoke(Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute> x) {
            return Operators.Identity<
               Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>>(x);
        }
        internal static readonly BrandItemExpandIdentity Instance = new BrandItemExpandIdentity();
    }

    /// <summary>
    /// Two-argument setter that records whether the item expands, using a Small definition so no
    /// object is boxed.
    /// </summary>
    [Serializable]
    internal sealed class BrandItemExpand : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<bool, Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>, Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>> {

        [System.Diagnostics.DebuggerNonUserCode()]
        internal BrandItemExpand() { }
        public override Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>
            Invoke(bool param, Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute> stackList) {

            // Because Expand is a Small definition, the flag must go into the numeric slot rather
            // than the object slot.
            Fabulous.ScalarAttributeDefinitions.SmallScalarAttributeDefinition<bool>
             attribDef = Fabulous.Eto.StackLayoutItem.Expand;

            int value = attribDef.Key;

            long value1;

            // Maps the flag to a number: false gives 0, true gives 1, and no other value can
            // occur.
            if (!param) {
                value1 = 0L;
            }
            else {
                value1 = 1L;
            }

            // The object slot stays null because the value lives in the ulong, which for this key
            // is only ever 0 or 1.
            return Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>
              .add(ref stackList, new Fabulous.ScalarAttribute(value, null, (ulong)value1));
        }
        internal static readonly BrandItemExpand Instance = new BrandItemExpand();
    }

    /// <summary>
    /// Passes an optional WidgetAttribute through untouched, the no-op partner of BrandItemControl.
    /// </summary>
    [Serializable]
    internal sealed class BrandItemOptionIdentity : Microsoft.FSharp.Core.FSharpFunc<
        Microsoft.FSharp.Core.FSharpOption<Fabulous.WidgetAttribute>,
            Microsoft.FSharp.Core.FSharpOption<Fabulous.WidgetAttribute>> {

        [System.Diagnostics.DebuggerNonUserCode()]
        internal BrandItemOptionIdentity() { }
        public override Microsoft.FSharp.Core.FSharpOption<Fabulous.WidgetAttribute>
            Invoke(Microsoft.FSharp.Core.FSharpOption<Fabulous.WidgetAttribute> x) {
            // F# None is null at runtime, so a missing attribute is returned as null just as it
            // arrived.
            return x;
        }
        internal static readonly View.BrandItemOptionIdentity Instance = new View.BrandItemOptionIdentity();
    }

    /// <summary>
    /// Turns a stack layout widget builder into the WidgetAttribute that places it as a stack
    /// item's control.
    /// </summary>
    [Serializable]
    internal sealed class BrandItemControl : Microsoft.FSharp.Core.FSharpFunc<
        Fabulous.WidgetBuilder<Msg,IStackLayout>,
            Fabulous.WidgetAttribute> {

        [System.Diagnostics.DebuggerNonUserCode()]
        internal BrandItemControl() { }
        public override Fabulous.WidgetAttribute
            Invoke(Fabulous.WidgetBuilder<Msg, IStackLayout> param) {
            // The attribute uses the StackLayoutItem.Control key, so the result belongs on an
            // item, not on the layout itself.
            Fabulous.WidgetAttributeDefinitions.WidgetAttributeDefinition attribDef
             = Fabulous.Eto.StackLayoutItem.Control;

            // Compile is called on every Invoke, so each call builds a fresh widget value from the
            // builder.
            return new Fabulous.WidgetAttribute(attribDef.Key, param.Compile());
        }
        internal static readonly BrandItemControl Instance = new BrandItemControl();
    }

    /// <summary>
    /// No-op partner of StackOrientation; returns the list it is given.
    /// </summary>
    [Serializable]
    internal sealed class StackOrientationIdentity : Microsoft.FSharp.Core.FSharpFunc<
        Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>,
            Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>> {

        [System.Diagnostics.DebuggerNonUserCode()]
        internal StackOrientationIdentity() { }
        public override Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>
            Invoke(Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute> x) {
            return Operators.Identity<
               Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>>(x);
        }
        internal static readonly StackOrientationIdentity Instance = new StackOrientationIdentity();
    }

    /// <summary>
    /// Setter for the stack layout's own orientation, as opposed to the item-level settings above.
    /// </summary>
    [Serializable]
    internal sealed class StackOrientation : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<
        Eto.Forms.Orientation, Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>,
             Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>> {

        [System.Diagnostics.DebuggerNonUserCode()]
        internal StackOrientation() { }
        public override Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>
            Invoke(Eto.Forms.Orientation param,
                Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute> stackList) {

            // Orientation is a Simple definition, so its value goes in boxed form.
            Fabulous.ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<Eto.Forms.Orientation>
              attribDef = Fabulous.Eto.StackLayout.Orientation;

            // The Orientation enum is boxed into the object slot with a zero numeric slot, the
            // same layout used for every Simple definition in this type.
            return Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>
              .add(ref stackList, new Fabulous.ScalarAttribute(attribDef.Key, param, 0ul));
        }
        internal static readonly StackOrientation Instance = new StackOrientation();
    }

    /// <summary>
    /// No-op partner of StackSpacing, leaving the list untouched.
    /// </summary>
    [Serializable]
    internal sealed class StackSpacingIdentity : Microsoft.FSharp.Core.FSharpFunc<
        Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>,
            Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>> {

        [System.Diagnostics.DebuggerNonUserCode()]
        internal StackSpacingIdentity() {
        }

        public override Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>
            Invoke(Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute> x) {

            return Operators.Identity<
                 Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>>(x);
        }

        internal static readonly StackSpacingIdentity Instance = new StackSpacingIdentity();
    }

    /// <summary>
    /// Setter for the gap between items of a stack layout, stored without boxing.
    /// </summary>
    [Serializable]
    internal sealed class StackSpacing : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int,
            Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>,
            Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>> {

        [System.Diagnostics.DebuggerNonUserCode()]
        internal StackSpacing() { }

        public override Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>
            Invoke(int param, Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute> stackList) {

            // Spacing is a Small int definition, so the number travels in the ulong slot and the
            // object slot is null.
            Fabulous.ScalarAttributeDefinitions.SmallScalarAttributeDefinition<int>
              attribDef = Fabulous.Eto.StackLayout.Spacing;

            // The int is cast straight to ulong in an unchecked context: 8 becomes 8, while -5 is
            // sign-extended to 18446744073709551611, so reading the value back means casting to
            // int again.
            return Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>
              .add(ref stackList, new Fabulous.ScalarAttribute(attribDef.Key, null, (ulong)param));
        }
        internal static readonly StackSpacing Instance = new StackSpacing();
    }

    /// <summary>
    /// No-op partner of StackHorizontalContentAlignment.
    /// </summary>
    [Serializable]
    internal sealed class StackHorizontalContentAlignmentIdentity : Microsoft.FSharp.Core.FSharpFunc<
        Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>,
            Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>> {

        [System.Diagnostics.DebuggerNonUserCode()]
        internal StackHorizontalContentAlignmentIdentity() {
        }

        public override Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>
            Invoke(Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute> x) {
            return Operators.Identity<
                 Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>>(x);
        }

        internal static readonly StackHorizontalContentAlignmentIdentity Instance = new StackHorizontalContentAlignmentIdentity();
    }

    /// <summary>
    /// Setter for how a stack layout aligns its content horizontally, taking a plain enum rather
    /// than a nullable.
    /// </summary>
    [Serializable()]
    internal sealed class StackHorizontalContentAlignment : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<
        Eto.Forms.HorizontalAlignment,
            Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>,
                Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>> {

        [System.Diagnostics.DebuggerNonUserCode()]
        internal StackHorizontalContentAlignment() { }

        public override Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>
            Invoke(Eto.Forms.HorizontalAlignment param, Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute> stackList) {

            // Simple definition again, so the HorizontalAlignment value is boxed below.
            Fabulous.ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<Eto.Forms.HorizontalAlignment>
              atrribDef = Fabulous.Eto.StackLayout.HorizontalContentAlignment;

            // Boxes the enum into the object slot and leaves the numeric slot at 0.
            return Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>
              .add(ref stackList, new Fabulous.ScalarAttribute(atrribDef.Key, param, 0ul));
        }
        internal static readonly StackHorizontalContentAlignment Instance = new StackHorizontalContentAlignment();
    }

    /// <summary>
    /// Attribute brackets with empty parentheses mean the same as the bare [Serializable] used
    /// elsewhere.
    /// </summary>
    [Serializable()]
    internal sealed class StackVerticalContentAlignmentIdentity : Microsoft.FSharp.Core.FSharpFunc<
        Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>,
            Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>> {

        /// <summary>
        /// No-op partner of StackVerticalContentAlignment.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        internal StackVerticalContentAlignmentIdentity() { }

        public override Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>
            Invoke(Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute> x) {
            return Operators.Identity<
                Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>>(x);
        }
        internal static readonly StackVerticalContentAlignmentIdentity Instance = new StackVerticalContentAlignmentIdentity();
    }

    /// <summary>
    /// Setter for how a stack layout aligns its content vertically, the counterpart of the
    /// horizontal setter above.
    /// </summary>
    [Serializable()]
    internal sealed class StackVerticalContentAlignment : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<
        Eto.Forms.VerticalAlignment,
            Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>,
                Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>> {

        [System.Diagnostics.DebuggerNonUserCode()]
        internal StackVerticalContentAlignment() { }

        public override Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>
            Invoke(Eto.Forms.VerticalAlignment param, Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute> stackList) {

            Fabulous.ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<Eto.Forms.VerticalAlignment>
              atrribDef = Fabulous.Eto.StackLayout.VerticalContentAlignment;

            // Stores the VerticalAlignment boxed under the layout-level key, not under the
            // item-level VerticalAlignment key used by the item setters.
            return Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>
              .add(ref stackList, new Fabulous.ScalarAttribute(atrribDef.Key, param, 0ul));
        }
        internal static readonly StackVerticalContentAlignment Instance = new StackVerticalContentAlignment();
    }

    /// <summary>
    /// No-op partner of StackAlignLabels.
    /// </summary>
    [Serializable]
    internal sealed class StackAlignLabelsIdentity : Microsoft.FSharp.Core.FSharpFunc<
        Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>,
            Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>> {

        [System.Diagnostics.DebuggerNonUserCode()]
        internal StackAlignLabelsIdentity() { }
        public override Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>
            Invoke(Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute> x) {
            return Operators.Identity<
                 Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>>(x);
        }
        internal static readonly StackAlignLabelsIdentity Instance = new StackAlignLabelsIdentity();
    }

    /// <summary>
    /// Layout-level bool setter that follows the same Small-definition pattern as the Expand
    /// setters, but under the StackLayout.AlignLabels key.
    /// </summary>
    [Serializable]
    internal sealed class StackAlignLabels : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<bool,
            Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>,
                Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>> {

        [System.Diagnostics.DebuggerNonUserCode()]
        internal StackAlignLabels() {
        }

        public override Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>
            Invoke(bool param, Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute> stackList) {

            // AlignLabels is a Small bool definition, so the flag is packed into the number and
            // nothing is boxed.
            Fabulous.ScalarAttributeDefinitions.SmallScalarAttributeDefinition<bool>
             attribDef = Fabulous.Eto.StackLayout.AlignLabels;

            int value = attribDef.Key;

            long value1;

            // false gives 0 and true gives 1; these are the only two values this key can carry.
            if (!param) {
                value1 = 0L;
            }
            else {
                value1 = 1L;
            }

            // Key from the definition, null object and the 0/1 number together make the attribute
            // appended to the list.
            return Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>
              .add(ref stackList, new Fabulous.ScalarAttribute(value, null, (ulong)value1));
        }
        internal static readonly StackAlignLabels Instance = new StackAlignLabels();
    }

    /// <summary>
    /// No-op partner of SpacerItemHorizontalAlignment.
    /// </summary>
    [Serializable]
    internal sealed class SpacerItemHorizontalAlignmentIdentity : Microsoft.FSharp.Core.FSharpFunc<
        Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>,
            Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>> {

        [System.Diagnostics.DebuggerNonUserCode()]
        internal SpacerItemHorizontalAlignmentIdentity() { }
        public override Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>
            Invoke(Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute> x) {
            return Operators.Identity<
               Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>>(x);
        }
        internal static readonly SpacerItemHorizontalAlignmentIdentity Instance = new SpacerItemHorizontalAlignmentIdentity();
    }

    /// <summary>
    /// Item-level horizontal alignment setter with a nullable enum, the horizontal twin of the
    /// vertical item setters.
    /// </summary>
    [Serializable()]
    internal sealed class SpacerItemHorizontalAlignment : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<
        System.Nullable<Eto.Forms.HorizontalAlignment>,
            Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>,
                Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>> {

        [System.Diagnostics.DebuggerNonUserCode()]
        internal SpacerItemHorizontalAlignment() { }

        public override Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>
            Invoke(System.Nullable<Eto.Forms.HorizontalAlignment> param,
                Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute> stackList) {

            // Generic definition fetched on each call through HorizontalAlignment<object>(); only
            // its Key is read.
            Fabulous.ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<System.Nullable<Eto.Forms.HorizontalAlignment>>
              attribDef = Fabulous.Eto.StackLayoutItem.HorizontalAlignment<object>();

            // A null Nullable boxes to null and a set one boxes to the bare HorizontalAlignment
            // enum; either way the numeric slot is 0.
            return Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>
              .add(ref stackList, new Fabulous.ScalarAttribute(attribDef.Key, param, 0ul));
        }
        internal static readonly SpacerItemHorizontalAlignment Instance = new SpacerItemHorizontalAlignment();
    }

    /// <summary>
    /// No-op partner of SpacerItemVerticalAlignment.
    /// </summary>
    [Serializable]
    internal sealed class SpacerItemVerticalAlignmentIdentity : Microsoft.FSharp.Core.FSharpFunc<
        Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>,
            Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>> {

        [System.Diagnostics.DebuggerNonUserCode()]
        internal SpacerItemVerticalAlignmentIdentity() { }

        public override Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>
            Invoke(Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute> x) {
            return Operators.Identity<
               Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>>(x);
        }
        internal static readonly SpacerItemVerticalAlignmentIdentity Instance = new SpacerItemVerticalAlignmentIdentity();
    }

    /// <summary>
    /// Second item vertical-alignment setter. Its body matches BrandItemVerticalAlignment.
    /// </summary>
    [Serializable()]
    internal sealed class SpacerItemVerticalAlignment : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<
        System.Nullable<Eto.Forms.VerticalAlignment>,
            Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>,
                Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>> {

        /// <summary>
        /// Empty constructor hidden from debugger stepping; the class keeps no fields.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        internal SpacerItemVerticalAlignment() {
        }

        /// <summary>
        /// Takes the nullable alignment first and the list second, so partial application in F#
        /// fixes the alignment before a list is supplied.
        /// </summary>
        public override Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>
            Invoke(System.Nullable<Eto.Forms.VerticalAlignment> param,
                Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute> stackList) {

            Fabulous.ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<
                System.Nullable<Eto.Forms.VerticalAlignment>>
              attribDef = Fabulous.Eto.StackLayoutItem.VerticalAlignment<object>();

            // Same as BrandItemVerticalAlignment: null is kept as a null boxed value and the numeric
            // slot is 0.
            return Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>
               .add(ref stackList, new Fabulous.ScalarAttribute(attribDef.Key, param, 0ul));
        }
        /// <summary>
        /// Single shared instance of this setter.
        /// </summary>
        internal static readonly SpacerItemVerticalAlignment Instance = new SpacerItemVerticalAlignment();
    }

    /// <summary>
    /// No-op partner of SpacerItemExpand.
    /// </summary>
    [Serializable]
    internal sealed class SpacerItemExpandIdentity : Microsoft.FSharp.Core.FSharpFunc<
        Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>,
            Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>> {

        /// <summary>
        /// Empty constructor hidden from debugger stepping; the type carries no state.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        internal SpacerItemExpandIdentity() { }

        public override Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>
            Invoke(Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute> x) {
            return Operators.Identity<
               Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>>(x);
        }
        internal static readonly SpacerItemExpandIdentity Instance = new SpacerItemExpandIdentity();
    }

    /// <summary>
    /// Second item expand setter. It uses the same 0/1 encoding as BrandItemExpand.
    /// </summary>
    [Serializable]
    internal sealed class SpacerItemExpand : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<bool,
            Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>,
                Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>> {

        [System.Diagnostics.DebuggerNonUserCode()]
        internal SpacerItemExpand() { }

        public override Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>
            Invoke(bool param, Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute> stackList) {

            // Uses the same StackLayoutItem.Expand key, so on one item this setter and
            // BrandItemExpand write the same attribute.
            Fabulous.ScalarAttributeDefinitions.SmallScalarAttributeDefinition<bool>
             attribDef = Fabulous.Eto.StackLayoutItem.Expand;

            int value = attribDef.Key;

            long value1;

            // false gives 0 and true gives 1.
            if (!param) {
                value1 = 0L;
            }
            else {
                value1 = 1L;
            }

            // Same encoding as BrandItemExpand: the flag goes into the numeric slot as 0 or 1 and the
            // boxed value is null.
            return Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>
             .add(ref stackList, new Fabulous.ScalarAttribute(value, null, (ulong)value1));
        }
        internal static readonly SpacerItemExpand Instance = new SpacerItemExpand();
    }

    /// <summary>
    /// Passes an optional WidgetAttribute through as is, the no-op partner of SpacerItemControl.
    /// </summary>
    [Serializable]
    internal sealed class SpacerItemOptionIdentity : Microsoft.FSharp.Core.FSharpFunc<
        Microsoft.FSharp.Core.FSharpOption<Fabulous.WidgetAttribute>,
            Microsoft.FSharp.Core.FSharpOption<Fabulous.WidgetAttribute>> {

        [System.Diagnostics.DebuggerNonUserCode()]
        internal SpacerItemOptionIdentity() { }

        public override Microsoft.FSharp.Core.FSharpOption<Fabulous.WidgetAttribute>
            Invoke(Microsoft.FSharp.Core.FSharpOption<Fabulous.WidgetAttribute> x) {
            // Returns the same reference, so None stays null and Some keeps its wrapped attribute.
            return x;
        }
        internal static readonly SpacerItemOptionIdentity Instance = new SpacerItemOptionIdentity();
    }

    /// <summary>
    /// Second item control builder. Its behaviour is identical to BrandItemControl.
    /// </summary>
    [Serializable]
    internal sealed class SpacerItemControl : Microsoft.FSharp.Core.FSharpFunc<
        Fabulous.WidgetBuilder<Msg, IStackLayout>, Fabulous.WidgetAttribute> {

        /// <summary>
        /// Empty constructor hidden from debugger stepping.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        internal SpacerItemControl() { }

        /// <summary>
        /// Takes a builder typed for the IStackLayout widget, so only that kind of builder fits
        /// here.
        /// </summary>
        public override Fabulous.WidgetAttribute
          Invoke(Fabulous.WidgetBuilder<Msg, IStackLayout> param) {

            Fabulous.WidgetAttributeDefinitions.WidgetAttributeDefinition
                attribDef = Fabulous.Eto.StackLayoutItem.Control;

            // Same as BrandItemControl: the builder is compiled into a widget before it is attached
            // under the Control key.
            return new Fabulous.WidgetAttribute(attribDef.Key, param.Compile());
        }
        /// <summary>
        /// Shared instance of the control builder.
        /// </summary>
        internal static readonly SpacerItemControl Instance = new SpacerItemControl();
    }

    /// <summary>
    /// No-op partner of SplitterOrientation.
    /// </summary>
    [Serializable]
    internal sealed class SplitterOrientationIdentity: Microsoft.FSharp.Core.FSharpFunc<
        Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>,
            Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>> {

        [System.Diagnostics.DebuggerNonUserCode()]
        internal SplitterOrientationIdentity() { }

        public override Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>
            Invoke(Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute> x) {
            return Operators
              .Identity<Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>>(x);
        }
        internal static readonly SplitterOrientationIdentity Instance = new SplitterOrientationIdentity();
    }

    /// <summary>
    /// Splitter-level setter for orientation; the value type matches StackOrientation, but the key
    /// comes from Splitter, not StackLayout.
    /// </summary>
    [Serializable]
    internal sealed class SplitterOrientation : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<
        Eto.Forms.Orientation, Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>,
            Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>> {

        [System.Diagnostics.DebuggerNonUserCode()]
        internal SplitterOrientation() { }

        public override Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>
            Invoke(Eto.Forms.Orientation param,
                Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute> stackList) {

            // Splitter.Orientation is a Simple definition, so the enum is boxed below.
            Fabulous.ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<Eto.Forms.Orientation>
              attribDef = Fabulous.Eto.Splitter.Orientation;

            // Boxed Orientation plus a zero numeric slot, appended under the splitter key.
            return Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>
              .add(ref stackList, new Fabulous.ScalarAttribute(attribDef.Key, param, 0ul));
        }
        internal static readonly SplitterOrientation Instance = new SplitterOrientation();
    }

    /// <summary>
    /// No-op partner of SplitterFixedPanelAdd.
    /// </summary>
    [Serializable]
    internal sealed class SplitterFixedPanelIdentity : Microsoft.FSharp.Core.FSharpFunc<
        Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>,
            Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>> {

        [System.Diagnostics.DebuggerNonUserCode()]
        internal SplitterFixedPanelIdentity() {
        }

        public override Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>
            Invoke(Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute> x) {
            return Operators
              .Identity<Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>>(x);
        }
        internal static readonly SplitterFixedPanelIdentity Instance = new SplitterFixedPanelIdentity();
    }

    /// <summary>
    /// Setter that records which splitter panel keeps its size, with a SplitterFixedPanel enum
    /// value.
    /// </summary>
    [Serializable]
    internal sealed class SplitterFixedPanelAdd : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<
        Eto.Forms.SplitterFixedPanel, Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>,
            Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>> {

        [System.Diagnostics.DebuggerNonUserCode()]
        internal SplitterFixedPanelAdd() { }

        public override Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>
            Invoke(Eto.Forms.SplitterFixedPanel param,
                Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute> stackList) {

            // Simple definition, so the SplitterFixedPanel value is boxed and the numeric slot is
            // unused.
            Fabulous.ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<Eto.Forms.SplitterFixedPanel>
              attribDef = Fabulous.Eto.Splitter.FixedPanel;

            // Appends the boxed enum with a zero number, in the same pattern as the other Simple
            // setters in this type.
            return Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>
              .add(ref stackList, new Fabulous.ScalarAttribute(attribDef.Key, param, 0ul));
        }
        internal static readonly SplitterFixedPanelAdd Instance = new SplitterFixedPanelAdd();
    }

    /// <summary>
    /// No-op partner of SplitterRelativePosition.
    /// </summary>
    [Serializable]
    internal sealed class SplitterRelativePositionIdentity : Microsoft.FSharp.Core.FSharpFunc<
        Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>,
            Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>> {

        [System.Diagnostics.DebuggerNonUserCode()]
        internal SplitterRelativePositionIdentity() { }

        public override Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>
            Invoke(Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute> x) {
            return Operators
              .Identity<Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>>(x);
        }
        internal static readonly SplitterRelativePositionIdentity Instance = new SplitterRelativePositionIdentity();
    }
    /// <summary>
    /// Setter for the splitter's relative position, a double stored without boxing.
    /// </summary>
    [Serializable]
    internal sealed class SplitterRelativePosition : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<
        double, Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>,
            Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>> {

        [System.Diagnostics.DebuggerNonUserCode()]
        internal SplitterRelativePosition() { }

        public override Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>
            Invoke(double param,
                Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute> stackList) {

            // RelativePosition is a Small double definition, so the number must fit the ulong slot
            // bit for bit.
            Fabulous.ScalarAttributeDefinitions.SmallScalarAttributeDefinition<double>
              attribDef = Fabulous.Eto.Splitter.RelativePosition;

            // DoubleToInt64Bits keeps every bit of the double, so 0.5 is stored as
            // 0x3FE0000000000000 and BitConverter.Int64BitsToDouble gives back exactly 0.5; a
            // numeric cast would instead truncate it to 0.
            return Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>
              .add(ref stackList, new Fabulous.ScalarAttribute(attribDef.Key, null,
               (ulong)System.BitConverter.DoubleToInt64Bits(param)));
        }
        /// <summary>
        /// Shared instance; like every setter here it holds no data, so one object serves all
        /// calls.
        /// </summary>
        internal static readonly SplitterRelativePosition Instance = new SplitterRelativePosition();
    }
}
