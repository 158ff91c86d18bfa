/*
 * Small reusable function objects for building the member-list view with Fabulous.Eto. Seven of
 * them pass a StackList of scalar attributes through unchanged, two append one scalar attribute
 * (the align-labels flag and the label vertical alignment), three compile a widget builder into a
 * WidgetAttribute under a fixed key, and one filters share members against the model's current
 * member. Each stateless object exposes a static Instance that callers reuse instead of
 * allocating; only the filter holds state, the model it was built with. StackList is passed by
 * value, so callers must keep the returned list to see any added attribute.
 */
using System;
using System.Diagnostics;
using Eto.Forms;
using Fabulous;
using Fabulous.Eto;
using Fabulous.StackAllocatedCollections.StackList;
using Microsoft.FSharp.Core;
using Shared;
using StackLayout = Fabulous.Eto.StackLayout;
using StackLayoutItem = Fabulous.Eto.StackLayoutItem;
using TextControl = Fabulous.Eto.TextControl;
using CommonControl = Fabulous.Eto.CommonControl;
using Control = Fabulous.Eto.Control;

namespace Widgets.Share {
    public static partial class View {
        /// <summary>
        /// Pass-through step for the align-labels slot: the incoming attribute list is returned
        /// with nothing added.
        /// </summary>
        [Serializable]
        internal sealed class AlignLabelsIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
            [DebuggerNonUserCode]
            internal AlignLabelsIdentity()
            {
            }
            public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
            {
                return Operators.Identity(x);
            }
            /// <summary>
            /// Shared single instance; the object has no fields, so one copy serves every caller.
            /// </summary>
            internal static readonly AlignLabelsIdentity Instance = new AlignLabelsIdentity();
        }

        [Serializable]
        internal sealed class AddAlignLabels : OptimizedClosures.FSharpFunc<bool, StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
            [DebuggerNonUserCode]
            internal AddAlignLabels()
            {
            }
            /// <summary>
            /// Appends the align-labels flag as a scalar attribute and returns the extended list.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(bool param, StackList<ScalarAttribute> stackList)
            {
                var smallScalarAttributeDefinition = StackLayout.AlignLabels;
                // The key tells the framework which StackLayout property this scalar attribute
                // sets.
                int item = smallScalarAttributeDefinition.Key;
                long num;
                // The flag goes into the numeric slot rather than being boxed: true becomes 1UL
                // and false becomes 0UL, and the object slot stays null.
                if (param)
                    {
                    num = 1L;
                }
                else
                {
                    num = 0L;
                }
                // StackList.add takes the list by ref, and the list it returns is the one with the
                // new entry, so that result must be passed on.
                return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(item, null, (ulong)num));
            }
            internal static readonly AddAlignLabels Instance = new AddAlignLabels();
        }

        [Serializable]
        internal sealed class NotCurrentMemberFilter : FSharpFunc<ShareMember, bool> {
            /// <summary>
            /// The model captured at construction; the filter compares against this instance's
            /// CurrentMemberId each time it is invoked.
            /// </summary>
            public Types.Model model;
            [DebuggerNonUserCode]
            internal NotCurrentMemberFilter(Types.Model model)
            {
                this.model = model;
            }
            public override bool Invoke(ShareMember s)
            {
                // Keeps a member only when its Member.Id is not equal to the current member id,
                // using F# generic equality rather than reference equality. Example: with current
                // id 7 and members with ids 3 and 7, only the member with id 3 passes.
                return !LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(s.Member.Id, this.model.CurrentMemberId);
            }
        }

        /// <summary>
        /// Turns a stack layout builder into a widget attribute that can sit as the control of a
        /// stack layout item.
        /// </summary>
        [Serializable]
        internal sealed class CompileStackLayoutControl<TMarker> : FSharpFunc<WidgetBuilder<TMarker, IStackLayout>, WidgetAttribute> {
            [DebuggerNonUserCode]
            internal CompileStackLayoutControl()
            {
            }
            public override WidgetAttribute Invoke(WidgetBuilder<TMarker, IStackLayout> param)
            {
                // Compile runs at this point, so the builder's state is fixed into the resulting
                // widget when the closure is invoked.
                return new WidgetAttribute(StackLayoutItem.Control.Key, param.Compile());
            }
            /// <summary>
            /// As a static field of a generic class, there is one instance per TMarker type, not
            /// one overall.
            /// </summary>
            internal static readonly CompileStackLayoutControl<TMarker> Instance = new CompileStackLayoutControl<TMarker>();
        }

        /// <summary>
        /// Pass-through step for the wrap slot; the list is returned unchanged.
        /// </summary>
        [Serializable]
        internal sealed class WrapIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
            [DebuggerNonUserCode]
            internal WrapIdentity()
            {
            }
            public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
            {
                return Operators.Identity(x);
            }
            internal static readonly WrapIdentity Instance = new WrapIdentity();
        }

        /// <summary>
        /// Pass-through step for the text-alignment slot; nothing is added.
        /// </summary>
        [Serializable]
        internal sealed class TextAlignmentIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
            [DebuggerNonUserCode]
            internal TextAlignmentIdentity()
            {
            }
            public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
            {
                return Operators.Identity(x);
            }
            internal static readonly TextAlignmentIdentity Instance = new TextAlignmentIdentity();
        }

        /// <summary>
        /// Pass-through step for the horizontal-align slot; the list comes back as given.
        /// </summary>
        [Serializable]
        internal sealed class HorizontalAlignIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
            [DebuggerNonUserCode]
            internal HorizontalAlignIdentity()
            {
            }
            public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
            {
                return Operators.Identity(x);
            }
            internal static readonly HorizontalAlignIdentity Instance = new HorizontalAlignIdentity();
        }

        /// <summary>
        /// Pass-through step for the label vertical-alignment slot, the counterpart of
        /// AddLabelVerticalAlignment below.
        /// </summary>
        [Serializable]
        internal sealed class LabelVerticalAlignmentIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
            [DebuggerNonUserCode]
            internal LabelVerticalAlignmentIdentity()
            {
            }
            public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
            {
                return Operators.Identity(x);
            }
            internal static readonly LabelVerticalAlignmentIdentity Instance = new LabelVerticalAlignmentIdentity();
        }

        [Serializable]
        internal sealed class AddLabelVerticalAlignment : OptimizedClosures.FSharpFunc<VerticalAlignment, StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
            [DebuggerNonUserCode]
            internal AddLabelVerticalAlignment()
            {
            }
            /// <summary>
            /// Appends the label vertical alignment as one scalar attribute and returns the
            /// extended list.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(VerticalAlignment param, StackList<ScalarAttribute> stackList)
            {
                // Unlike the align-labels flag, the enum value goes into the object slot and the
                // numeric slot is left at 0UL.
                return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(Fabulous.Eto.Label.VerticalAlignment.Key, param, 0UL));
            }
            internal static readonly AddLabelVerticalAlignment Instance = new AddLabelVerticalAlignment();
        }

        /// <summary>
        /// Pass-through step for the vertical-align slot; nothing is added.
        /// </summary>
        [Serializable]
        internal sealed class VerticalAlignIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
            [DebuggerNonUserCode]
            internal VerticalAlignIdentity()
            {
            }
            public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
            {
                return Operators.Identity(x);
            }
            internal static readonly VerticalAlignIdentity Instance = new VerticalAlignIdentity();
        }

        [Serializable]
        internal sealed class CompileFont<TMarker> : FSharpFunc<WidgetBuilder<TMarker, IFont>, WidgetAttribute> {
            [DebuggerNonUserCode]
            internal CompileFont()
            {
            }
            /// <summary>
            /// Compiles a font builder and attaches it under the common control font key.
            /// </summary>
            public override WidgetAttribute Invoke(WidgetBuilder<TMarker, IFont> param)
            {
                var widgetAttributeDefinition = CommonControl.Font;
                return new WidgetAttribute(widgetAttributeDefinition.Key, param.Compile());
            }
            internal static readonly CompileFont<TMarker> Instance = new CompileFont<TMarker>();
        }

        [Serializable]
        internal sealed class CompileCursor<TMarker> : FSharpFunc<WidgetBuilder<TMarker, ICursor>, WidgetAttribute> {
            [DebuggerNonUserCode]
            internal CompileCursor()
            {
            }
            public override WidgetAttribute Invoke(WidgetBuilder<TMarker, ICursor> param)
            {
                // Compiles a cursor builder and attaches it under the control cursor key; one
                // shared instance exists per TMarker type.
                return new WidgetAttribute(Control.Cursor.Key, param.Compile());
            }
            internal static readonly CompileCursor<TMarker> Instance = new CompileCursor<TMarker>();
        }

        [Serializable]
        internal sealed partial class TrailingAttributesIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
            [DebuggerNonUserCode]
            internal TrailingAttributesIdentity()
            {
            }
            /// <summary>
            /// Pass-through for any trailing attributes; the list is returned exactly as received.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
            {
                return Operators.Identity(x);
            }
            internal static readonly TrailingAttributesIdentity Instance = new TrailingAttributesIdentity();
        }
    }
}
