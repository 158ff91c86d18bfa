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
        [Serializable]
        internal sealed class AlignLabelsIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
            [DebuggerNonUserCode]
            internal AlignLabelsIdentity()
            {
            }
            /// <summary>
            /// Leaves the attribute list as it is, used where the label alignment flag is not
            /// given.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
            {
                return Operators.Identity(x);
            }
            /// <summary>
            /// One shared instance is enough because the function holds no state.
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
            /// Packs the flag into the attribute's numeric slot instead of boxing it: true becomes
            /// 1 and false becomes 0, with no object value attached.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(bool param, StackList<ScalarAttribute> stackList)
            {
                var smallScalarAttributeDefinition = StackLayout.AlignLabels;
                int item = smallScalarAttributeDefinition.Key;
                long num;
                if (param)
                    {
                    num = 1L;
                }
                else
                {
                    num = 0L;
                }
                // Adding returns a new list; the caller must use the returned value, because the
                // list passed in is a copy of the caller's list.
                return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(item, (object)null, (ulong)num));
            }
            internal static readonly AddAlignLabels Instance = new AddAlignLabels();
        }

        /// <summary>
        /// Captures the model so the check compares each member with the member signed in at the
        /// time the filter was made.
        /// </summary>
        [Serializable]
        internal sealed class NotCurrentMemberFilter : FSharpFunc<ShareMember, bool> {
            /// <summary>
            /// Holds the model captured when the filter was built; a later change to
            /// CurrentMemberId is seen only if this field is replaced or the filter is rebuilt.
            /// </summary>
            public Types.Model model;
            [DebuggerNonUserCode]
            internal NotCurrentMemberFilter(Types.Model model)
            {
                this.model = model;
            }
            /// <summary>
            /// Returns true for every member except the signed-in one, so a list filtered with it
            /// shows only the other members being shared with.
            /// </summary>
            public override bool Invoke(ShareMember s)
            {
                var guid = s.Member.Id;
                var guid2 = this.model.CurrentMemberId;
                // Compares with F# generic equality rather than reference equality, so two
                // separately created ids with the same value count as the same member and the
                // signed-in member is dropped.
                return !LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(guid, guid2);
            }
        }

        [Serializable]
        internal sealed class HorizontalAlignmentIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
            [DebuggerNonUserCode]
            internal HorizontalAlignmentIdentity()
            {
            }
            /// <summary>
            /// Leaves the attribute list unchanged when no horizontal alignment is given.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
            {
                return Operators.Identity(x);
            }
            internal static readonly HorizontalAlignmentIdentity Instance = new HorizontalAlignmentIdentity();
        }

        [Serializable]
        internal sealed class AddHorizontalAlignment : OptimizedClosures.FSharpFunc<HorizontalAlignment?, StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
            [DebuggerNonUserCode]
            internal AddHorizontalAlignment()
            {
            }
            /// <summary>
            /// A null alignment is still added as an attribute with a null value rather than
            /// skipped, so passing null sets the item's alignment to nothing instead of leaving an
            /// earlier value in place.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(HorizontalAlignment? param, StackList<ScalarAttribute> stackList)
            {
                var simpleScalarAttributeDefinition = StackLayoutItem.HorizontalAlignment<object>();
                // The numeric slot is always 0 here because the value travels as the boxed object.
                return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(simpleScalarAttributeDefinition.Key, (object)param, 0UL));
            }
            internal static readonly AddHorizontalAlignment Instance = new AddHorizontalAlignment();
        }

        [Serializable]
        internal sealed class VerticalAlignmentIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
            [DebuggerNonUserCode]
            internal VerticalAlignmentIdentity()
            {
            }
            /// <summary>
            /// Leaves the attribute list unchanged when no vertical alignment is given.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
            {
                return Operators.Identity(x);
            }
            internal static readonly VerticalAlignmentIdentity Instance = new VerticalAlignmentIdentity();
        }

        [Serializable]
        internal sealed class AddVerticalAlignment : OptimizedClosures.FSharpFunc<VerticalAlignment?, StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
            [DebuggerNonUserCode]
            internal AddVerticalAlignment()
            {
            }
            /// <summary>
            /// As with the horizontal case, a null alignment is added with a null value, not left
            /// out.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(VerticalAlignment? param, StackList<ScalarAttribute> stackList)
            {
                var simpleScalarAttributeDefinition = StackLayoutItem.VerticalAlignment<object>();
                return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(simpleScalarAttributeDefinition.Key, (object)param, 0UL));
            }
            internal static readonly AddVerticalAlignment Instance = new AddVerticalAlignment();
        }

        [Serializable]
        internal sealed class ExpandIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
            [DebuggerNonUserCode]
            internal ExpandIdentity()
            {
            }
            /// <summary>
            /// Leaves the attribute list unchanged when Expand is not given.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
            {
                return Operators.Identity(x);
            }
            internal static readonly ExpandIdentity Instance = new ExpandIdentity();
        }

        [Serializable]
        internal sealed class AddExpand : OptimizedClosures.FSharpFunc<bool, StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
            [DebuggerNonUserCode]
            internal AddExpand()
            {
            }
            /// <summary>
            /// Same packing as the label alignment flag: Expand = true is stored as 1, false as 0,
            /// with a null object value.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(bool param, StackList<ScalarAttribute> stackList)
            {
                var smallScalarAttributeDefinition = StackLayoutItem.Expand;
                int item = smallScalarAttributeDefinition.Key;
                long num;
                if (param)
                {
                    num = 1L;
                }
                else
                {
                    num = 0L;
                }
                return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(item, (object)null, (ulong)num));
            }
            internal static readonly AddExpand Instance = new AddExpand();
        }

        [Serializable]
        internal sealed class ControlOptionIdentity : FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>> {
            [DebuggerNonUserCode]
            internal ControlOptionIdentity()
            {
            }
            /// <summary>
            /// Passes the optional child attribute through unchanged, so None stays None and no
            /// control is added.
            /// </summary>
            public override FSharpOption<WidgetAttribute> Invoke(FSharpOption<WidgetAttribute> x)
            {
                return x;
            }
            internal static readonly ControlOptionIdentity Instance = new ControlOptionIdentity();
        }

        [Serializable]
        internal sealed class CompileStackLayoutControl<TMarker> : FSharpFunc<WidgetBuilder<TMarker, IStackLayout>, WidgetAttribute> {
            [DebuggerNonUserCode]
            internal CompileStackLayoutControl()
            {
            }
            /// <summary>
            /// Compiles the child layout builder at once, so the resulting attribute holds a
            /// finished widget rather than the builder.
            /// </summary>
            public override WidgetAttribute Invoke(WidgetBuilder<TMarker, IStackLayout> param)
            {
                var widgetAttributeDefinition = StackLayoutItem.Control;
                return new WidgetAttribute(widgetAttributeDefinition.Key, param.Compile());
            }
            internal static readonly CompileStackLayoutControl<TMarker> Instance = new CompileStackLayoutControl<TMarker>();
        }

        [Serializable]
        internal sealed class TextIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
            [DebuggerNonUserCode]
            internal TextIdentity()
            {
            }
            /// <summary>
            /// Leaves the attribute list unchanged when no text is given.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
            {
                return Operators.Identity(x);
            }
            internal static readonly TextIdentity Instance = new TextIdentity();
        }

        [Serializable]
        internal sealed class AddText : OptimizedClosures.FSharpFunc<string, StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
            [DebuggerNonUserCode]
            internal AddText()
            {
            }
            /// <summary>
            /// A null string is boxed as a null value and added like any other text; nothing here
            /// rejects or trims it.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(string param, StackList<ScalarAttribute> stackList)
            {
                var simpleScalarAttributeDefinition = TextControl.Text;
                return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(simpleScalarAttributeDefinition.Key, (object)param, 0UL));
            }
            internal static readonly AddText Instance = new AddText();
        }

        [Serializable]
        internal sealed class WrapIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
            [DebuggerNonUserCode]
            internal WrapIdentity()
            {
            }
            /// <summary>
            /// Leaves the attribute list unchanged when no wrap mode is given.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
            {
                return Operators.Identity(x);
            }
            internal static readonly WrapIdentity Instance = new WrapIdentity();
        }

        [Serializable]
        internal sealed class AddWrap : OptimizedClosures.FSharpFunc<WrapMode, StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
            [DebuggerNonUserCode]
            internal AddWrap()
            {
            }
            /// <summary>
            /// The wrap mode is boxed into the object slot; the numeric slot stays 0.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(WrapMode param, StackList<ScalarAttribute> stackList)
            {
                var simpleScalarAttributeDefinition = Fabulous.Eto.Label.Wrap;
                return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(simpleScalarAttributeDefinition.Key, (object)param, 0UL));
            }
            internal static readonly AddWrap Instance = new AddWrap();
        }

        [Serializable]
        internal sealed class TextAlignmentIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
            [DebuggerNonUserCode]
            internal TextAlignmentIdentity()
            {
            }
            /// <summary>
            /// Leaves the attribute list unchanged when no text alignment is given.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
            {
                return Operators.Identity(x);
            }
            internal static readonly TextAlignmentIdentity Instance = new TextAlignmentIdentity();
        }

        [Serializable]
        internal sealed class AddTextAlignment : OptimizedClosures.FSharpFunc<TextAlignment, StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
            [DebuggerNonUserCode]
            internal AddTextAlignment()
            {
            }
            /// <summary>
            /// The text alignment is boxed into the object slot under the label text alignment key.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(TextAlignment param, StackList<ScalarAttribute> stackList)
            {
                var simpleScalarAttributeDefinition = Fabulous.Eto.Label.TextAlignment;
                return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(simpleScalarAttributeDefinition.Key, (object)param, 0UL));
            }
            internal static readonly AddTextAlignment Instance = new AddTextAlignment();
        }

        [Serializable]
        internal sealed class HorizontalAlignIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
            [DebuggerNonUserCode]
            internal HorizontalAlignIdentity()
            {
            }
            /// <summary>
            /// Leaves the attribute list unchanged when no label horizontal alignment is given.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
            {
                return Operators.Identity(x);
            }
            internal static readonly HorizontalAlignIdentity Instance = new HorizontalAlignIdentity();
        }

        [Serializable]
        internal sealed class AddHorizontalAlign : OptimizedClosures.FSharpFunc<HorizontalAlign, StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
            [DebuggerNonUserCode]
            internal AddHorizontalAlign()
            {
            }
            public override StackList<ScalarAttribute> Invoke(HorizontalAlign param, StackList<ScalarAttribute> stackList)
            {
                var simpleScalarAttributeDefinition = Fabulous.Eto.Label.HorizontalAlign;
                return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(simpleScalarAttributeDefinition.Key, (object)param, 0UL));
            }
            internal static readonly AddHorizontalAlign Instance = new AddHorizontalAlign();
        }

        [Serializable]
        internal sealed class LabelVerticalAlignmentIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
            [DebuggerNonUserCode]
            internal LabelVerticalAlignmentIdentity()
            {
            }
            /// <summary>
            /// Leaves the attribute list unchanged when no label vertical alignment is given.
            /// </summary>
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
            /// Takes a non-nullable alignment, unlike the stack item version, so a label always
            /// gets a concrete value here.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(VerticalAlignment param, StackList<ScalarAttribute> stackList)
            {
                var simpleScalarAttributeDefinition = Fabulous.Eto.Label.VerticalAlignment;
                return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(simpleScalarAttributeDefinition.Key, (object)param, 0UL));
            }
            internal static readonly AddLabelVerticalAlignment Instance = new AddLabelVerticalAlignment();
        }

        [Serializable]
        internal sealed class VerticalAlignIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
            [DebuggerNonUserCode]
            internal VerticalAlignIdentity()
            {
            }
            /// <summary>
            /// Leaves the attribute list unchanged when no vertical align is given.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
            {
                return Operators.Identity(x);
            }
            internal static readonly VerticalAlignIdentity Instance = new VerticalAlignIdentity();
        }

        [Serializable]
        internal sealed class AddVerticalAlign : OptimizedClosures.FSharpFunc<VerticalAlign, StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
            [DebuggerNonUserCode]
            internal AddVerticalAlign()
            {
            }
            public override StackList<ScalarAttribute> Invoke(VerticalAlign param, StackList<ScalarAttribute> stackList)
            {
                var simpleScalarAttributeDefinition = Fabulous.Eto.Label.VerticalAlign;
                return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(simpleScalarAttributeDefinition.Key, (object)param, 0UL));
            }
            internal static readonly AddVerticalAlign Instance = new AddVerticalAlign();
        }

        [Serializable]
        internal sealed class FontOptionIdentity : FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>> {
            [DebuggerNonUserCode]
            internal FontOptionIdentity()
            {
            }
            /// <summary>
            /// Passes the optional font attribute through unchanged; None means no font is set.
            /// </summary>
            public override FSharpOption<WidgetAttribute> Invoke(FSharpOption<WidgetAttribute> x)
            {
                return x;
            }
            internal static readonly FontOptionIdentity Instance = new FontOptionIdentity();
        }

        [Serializable]
        internal sealed class CompileFont<TMarker> : FSharpFunc<WidgetBuilder<TMarker, IFont>, WidgetAttribute> {
            [DebuggerNonUserCode]
            internal CompileFont()
            {
            }
            /// <summary>
            /// The font builder is compiled now and attached under the common control font key.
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
            /// <summary>
            /// The cursor builder is compiled now and attached under the control cursor key.
            /// </summary>
            public override WidgetAttribute Invoke(WidgetBuilder<TMarker, ICursor> param)
            {
                var widgetAttributeDefinition = Control.Cursor;
                return new WidgetAttribute(widgetAttributeDefinition.Key, param.Compile());
            }
            internal static readonly CompileCursor<TMarker> Instance = new CompileCursor<TMarker>();
        }

        [Serializable]
        internal sealed class ItemHorizontalAlignmentIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
            [DebuggerNonUserCode]
            internal ItemHorizontalAlignmentIdentity()
            {
            }
            /// <summary>
            /// Leaves the attribute list unchanged when no item horizontal alignment is given.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
            {
                return Operators.Identity(x);
            }
            internal static readonly ItemHorizontalAlignmentIdentity Instance = new ItemHorizontalAlignmentIdentity();
        }

        [Serializable]
        internal sealed class AddItemHorizontalAlignment : OptimizedClosures.FSharpFunc<HorizontalAlignment?, StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
            [DebuggerNonUserCode]
            internal AddItemHorizontalAlignment()
            {
            }
            /// <summary>
            /// Writes to the same attribute key as AddHorizontalAlignment, so only one of the two
            /// should be used for a given item, or the later one must be the one meant to win.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(HorizontalAlignment? param, StackList<ScalarAttribute> stackList)
            {
                var simpleScalarAttributeDefinition = StackLayoutItem.HorizontalAlignment<object>();
                return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(simpleScalarAttributeDefinition.Key, (object)param, 0UL));
            }
            internal static readonly AddItemHorizontalAlignment Instance = new AddItemHorizontalAlignment();
        }

        [Serializable]
        internal sealed class ItemVerticalAlignmentIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
            [DebuggerNonUserCode]
            internal ItemVerticalAlignmentIdentity()
            {
            }
            /// <summary>
            /// Leaves the attribute list unchanged when no item vertical alignment is given.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> x)
            {
                return Operators.Identity(x);
            }
            internal static readonly ItemVerticalAlignmentIdentity Instance = new ItemVerticalAlignmentIdentity();
        }

        [Serializable]
        internal sealed class AddItemVerticalAlignment : OptimizedClosures.FSharpFunc<VerticalAlignment?, StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
            [DebuggerNonUserCode]
            internal AddItemVerticalAlignment()
            {
            }
            /// <summary>
            /// Writes to the same attribute key as AddVerticalAlignment; using both on one item
            /// adds the key twice.
            /// </summary>
            public override StackList<ScalarAttribute> Invoke(VerticalAlignment? param, StackList<ScalarAttribute> stackList)
            {
                var simpleScalarAttributeDefinition = StackLayoutItem.VerticalAlignment<object>();
                return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(simpleScalarAttributeDefinition.Key, (object)param, 0UL));
            }
            internal static readonly AddItemVerticalAlignment Instance = new AddItemVerticalAlignment();
        }

        [Serializable]
        internal sealed partial class TrailingAttributesIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>> {
            [DebuggerNonUserCode]
            internal TrailingAttributesIdentity()
            {
            }
        }
    }
}
