/*
 * Singleton F# function objects that build Fabulous attributes for label, stack layout item and
 * dropdown widgets. Each "ScalarsIdentity" closure returns its scalar StackList unchanged. Each
 * setter takes one value plus the current StackList, appends one ScalarAttribute keyed by the
 * matching Fabulous.Eto definition, and returns the grown list. The Control closures compile a
 * label builder into a WidgetAttribute under the stack layout item's Control key.
 * MatchesMemberPermissions captures a share member to test permission tuples, and
 * DropDownEventHandler stores a curried function from a dropdown and its event args to a message.
 */
using System;
using Eto.Drawing;
using Eto.Forms;
using Fabulous;
using Fabulous.StackAllocatedCollections.StackList;
using Microsoft.FSharp.Core;

namespace Widgets.Share
{
	public static partial class View
	{
		/// <summary>
		/// Turns a label builder into the child widget of a stack layout item, so the label becomes
		/// that item's Control.
		/// </summary>
		internal sealed class LabelStackItemControl<TMarker> : FSharpFunc<WidgetBuilder<TMarker, Fabulous.Eto.ILabel>, WidgetAttribute>
		{
			/// <summary>
			/// The closure holds no state, so one shared instance is enough; because the class is
			/// generic, each closed TMarker type gets its own static instance.
			/// </summary>
			internal static readonly LabelStackItemControl<TMarker> Instance = new LabelStackItemControl<TMarker>();

			public override WidgetAttribute Invoke(WidgetBuilder<TMarker, Fabulous.Eto.ILabel> label)
			{
				var definition = Fabulous.Eto.StackLayoutItem.Control;
				// Compile produces the finished widget from the builder; the attribute pairs it
				// with the Control key so the item knows which slot it fills.
				return new WidgetAttribute(definition.Key, label.Compile());
			}
		}

		internal sealed class TextScalarsIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
		{
			internal static readonly TextScalarsIdentity Instance = new TextScalarsIdentity();

			/// <summary>
			/// Identity step for the text scalars: nothing is added or removed.
			/// </summary>
			public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> scalars)
			{
				return Operators.Identity(scalars);
			}
		}

		internal sealed class WrapScalarsIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
		{
			internal static readonly WrapScalarsIdentity Instance = new WrapScalarsIdentity();

			public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> scalars)
			{
				return Operators.Identity(scalars);
			}
		}

		/// <summary>
		/// Two-argument OptimizedClosures base, so callers can pass the wrap mode and the list in
		/// one call instead of building a partial application first.
		/// </summary>
		internal sealed class WrapSetter : OptimizedClosures.FSharpFunc<WrapMode, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
		{
			internal static readonly WrapSetter Instance = new WrapSetter();

			public override StackList<ScalarAttribute> Invoke(WrapMode wrap, StackList<ScalarAttribute> stackList)
			{
				var definition = Fabulous.Eto.Label.Wrap;
				// The enum value is boxed into the attribute's object slot and the numeric slot is
				// left at 0; the list that add returns is the one callers must keep.
				return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, wrap, 0UL));
			}
		}

		internal sealed class TextAlignmentScalarsIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
		{
			internal static readonly TextAlignmentScalarsIdentity Instance = new TextAlignmentScalarsIdentity();

			public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> scalars)
			{
				return Operators.Identity(scalars);
			}
		}

		internal sealed class TextAlignmentSetter : OptimizedClosures.FSharpFunc<TextAlignment, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
		{
			internal static readonly TextAlignmentSetter Instance = new TextAlignmentSetter();

			public override StackList<ScalarAttribute> Invoke(TextAlignment alignment, StackList<ScalarAttribute> stackList)
			{
				var definition = Fabulous.Eto.Label.TextAlignment;
				// Same shape as the wrap setter: one attribute keyed by the label's TextAlignment
				// definition, with the value boxed and the number 0.
				return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, alignment, 0UL));
			}
		}

		internal sealed class HorizontalAlignScalarsIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
		{
			internal static readonly HorizontalAlignScalarsIdentity Instance = new HorizontalAlignScalarsIdentity();

			public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> scalars)
			{
				return Operators.Identity(scalars);
			}
		}

		internal sealed class HorizontalAlignSetter : OptimizedClosures.FSharpFunc<HorizontalAlign, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
		{
			internal static readonly HorizontalAlignSetter Instance = new HorizontalAlignSetter();

			public override StackList<ScalarAttribute> Invoke(HorizontalAlign align, StackList<ScalarAttribute> stackList)
			{
				var definition = Fabulous.Eto.Label.HorizontalAlign;
				// Adds the horizontal align value under the label's HorizontalAlign key; the list
				// grows by exactly one entry per call.
				return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, align, 0UL));
			}
		}

		internal sealed class VerticalAlignmentScalarsIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
		{
			internal static readonly VerticalAlignmentScalarsIdentity Instance = new VerticalAlignmentScalarsIdentity();

			public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> scalars)
			{
				return Operators.Identity(scalars);
			}
		}

		/// <summary>
		/// Sets the label's own VerticalAlignment, unlike ItemVerticalAlignmentSetter, which
		/// targets the stack layout item.
		/// </summary>
		internal sealed class LabelVerticalAlignmentSetter : OptimizedClosures.FSharpFunc<VerticalAlignment, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
		{
			internal static readonly LabelVerticalAlignmentSetter Instance = new LabelVerticalAlignmentSetter();

			public override StackList<ScalarAttribute> Invoke(VerticalAlignment alignment, StackList<ScalarAttribute> stackList)
			{
				var definition = Fabulous.Eto.Label.VerticalAlignment;
				return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, alignment, 0UL));
			}
		}

		internal sealed class VerticalAlignScalarsIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
		{
			internal static readonly VerticalAlignScalarsIdentity Instance = new VerticalAlignScalarsIdentity();

			public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> scalars)
			{
				return Operators.Identity(scalars);
			}
		}

		internal sealed class VerticalAlignSetter : OptimizedClosures.FSharpFunc<VerticalAlign, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
		{
			internal static readonly VerticalAlignSetter Instance = new VerticalAlignSetter();

			public override StackList<ScalarAttribute> Invoke(VerticalAlign align, StackList<ScalarAttribute> stackList)
			{
				var definition = Fabulous.Eto.Label.VerticalAlign;
				// Stores the VerticalAlign value, boxed, under the label's VerticalAlign key.
				return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, align, 0UL));
			}
		}

		internal sealed class LabelWidgetIdentity : FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>>
		{
			internal static readonly LabelWidgetIdentity Instance = new LabelWidgetIdentity();

			public override FSharpOption<WidgetAttribute> Invoke(FSharpOption<WidgetAttribute> widget)
			{
				// Passes the optional widget attribute straight through, so None stays None and
				// Some keeps its value.
				return widget;
			}
		}

		internal sealed class ItemHorizontalAlignmentScalarsIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
		{
			internal static readonly ItemHorizontalAlignmentScalarsIdentity Instance = new ItemHorizontalAlignmentScalarsIdentity();

			public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> scalars)
			{
				return Operators.Identity(scalars);
			}
		}

		/// <summary>
		/// Takes a nullable alignment, so the item can be left without an explicit horizontal
		/// alignment.
		/// </summary>
		internal sealed class ItemHorizontalAlignmentSetter : OptimizedClosures.FSharpFunc<HorizontalAlignment?, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
		{
			internal static readonly ItemHorizontalAlignmentSetter Instance = new ItemHorizontalAlignmentSetter();

			public override StackList<ScalarAttribute> Invoke(HorizontalAlignment? alignment, StackList<ScalarAttribute> stackList)
			{
				var definition = Fabulous.Eto.StackLayoutItem.HorizontalAlignment<object>();
				// The definition is fetched through the generic accessor with object as its type
				// argument. A null alignment boxes to null, so the attribute then carries null;
				// HorizontalAlignment.Center boxes to that enum value.
				return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, alignment, 0UL));
			}
		}

		internal sealed class ItemVerticalAlignmentScalarsIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
		{
			internal static readonly ItemVerticalAlignmentScalarsIdentity Instance = new ItemVerticalAlignmentScalarsIdentity();

			public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> scalars)
			{
				return Operators.Identity(scalars);
			}
		}

		/// <summary>
		/// Mirror of the horizontal item setter, for the item's nullable vertical alignment.
		/// </summary>
		internal sealed class ItemVerticalAlignmentSetter : OptimizedClosures.FSharpFunc<VerticalAlignment?, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
		{
			internal static readonly ItemVerticalAlignmentSetter Instance = new ItemVerticalAlignmentSetter();

			public override StackList<ScalarAttribute> Invoke(VerticalAlignment? alignment, StackList<ScalarAttribute> stackList)
			{
				var definition = Fabulous.Eto.StackLayoutItem.VerticalAlignment<object>();
				// As with the horizontal case, a null alignment is stored as a null object value.
				return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, alignment, 0UL));
			}
		}

		internal sealed class ItemExpandScalarsIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
		{
			internal static readonly ItemExpandScalarsIdentity Instance = new ItemExpandScalarsIdentity();

			public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> scalars)
			{
				return Operators.Identity(scalars);
			}
		}

		/// <summary>
		/// Sets whether the stack layout item expands.
		/// </summary>
		internal sealed class ItemExpandSetter : OptimizedClosures.FSharpFunc<bool, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
		{
			internal static readonly ItemExpandSetter Instance = new ItemExpandSetter();

			public override StackList<ScalarAttribute> Invoke(bool expand, StackList<ScalarAttribute> stackList)
			{
				var definition = Fabulous.Eto.StackLayoutItem.Expand;
				// Booleans are kept in the numeric slot rather than boxed: true becomes 1 and
				// false becomes 0.
				ulong encoded = expand ? 1UL : 0UL;
				// The object slot is null because the value travels only in the encoded number.
				return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, null, encoded));
			}
		}

		internal sealed class ItemWidgetIdentity : FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>>
		{
			internal static readonly ItemWidgetIdentity Instance = new ItemWidgetIdentity();

			public override FSharpOption<WidgetAttribute> Invoke(FSharpOption<WidgetAttribute> widget)
			{
				// Leaves the optional item widget attribute unchanged.
				return widget;
			}
		}

		/// <summary>
		/// Same work as LabelStackItemControl: compiles the label builder and keys it as the stack
		/// layout item's Control.
		/// </summary>
		internal sealed class ItemLabelControl<TMarker> : FSharpFunc<WidgetBuilder<TMarker, Fabulous.Eto.ILabel>, WidgetAttribute>
		{
			internal static readonly ItemLabelControl<TMarker> Instance = new ItemLabelControl<TMarker>();

			public override WidgetAttribute Invoke(WidgetBuilder<TMarker, Fabulous.Eto.ILabel> label)
			{
				var definition = Fabulous.Eto.StackLayoutItem.Control;
				return new WidgetAttribute(definition.Key, label.Compile());
			}
		}

		/// <summary>
		/// Predicate over tuples of a string and a long: it is true when the tuple's number equals
		/// the captured member's permissions.
		/// </summary>
		internal sealed class MatchesMemberPermissions : FSharpFunc<Tuple<string, long>, bool>
		{
			/// <summary>
			/// Captured member whose Permissions every call compares against; set once by the
			/// constructor.
			/// </summary>
			public Shared.ShareMember shareMember;

			internal MatchesMemberPermissions(Shared.ShareMember shareMember)
			{
				this.shareMember = shareMember;
			}

			public override bool Invoke(Tuple<string, long> item)
			{
				// Only Item2 is checked and the string is ignored. For example, with Permissions
				// equal to 2, the tuple ("a", 2) gives true and ("b", 4) gives false.
				return item.Item2 == shareMember.Permissions;
			}
		}

		internal sealed class ItemImageBindingScalarsIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
		{
			internal static readonly ItemImageBindingScalarsIdentity Instance = new ItemImageBindingScalarsIdentity();

			public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> scalars)
			{
				return Operators.Identity(scalars);
			}
		}

		/// <summary>
		/// Adds the dropdown's item image binding, which takes an IIndirectBinding of Image.
		/// </summary>
		internal sealed class ItemImageBindingSetter : OptimizedClosures.FSharpFunc<IIndirectBinding<Image>, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
		{
			internal static readonly ItemImageBindingSetter Instance = new ItemImageBindingSetter();

			public override StackList<ScalarAttribute> Invoke(IIndirectBinding<Image> binding, StackList<ScalarAttribute> stackList)
			{
				var definition = Fabulous.Eto.DropDown.ItemImageBinding<object>();
				// The binding object itself is stored in the object slot with the number 0, and
				// the definition is fetched with object as its type argument.
				return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, binding, 0UL));
			}
		}

		internal sealed class ShowBorderScalarsIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
		{
			internal static readonly ShowBorderScalarsIdentity Instance = new ShowBorderScalarsIdentity();

			public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> scalars)
			{
				return Operators.Identity(scalars);
			}
		}

		internal sealed class ShowBorderSetter : OptimizedClosures.FSharpFunc<bool, StackList<ScalarAttribute>, StackList<ScalarAttribute>>
		{
			internal static readonly ShowBorderSetter Instance = new ShowBorderSetter();

			/// <summary>
			/// Sets the dropdown's ShowBorder flag.
			/// </summary>
			public override StackList<ScalarAttribute> Invoke(bool showBorder, StackList<ScalarAttribute> stackList)
			{
				var definition = Fabulous.Eto.DropDown.ShowBorder;
				// Same encoding as the expand setter: true is 1, false is 0, and the object slot
				// stays null.
				ulong encoded = showBorder ? 1UL : 0UL;
				return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(definition.Key, null, encoded));
			}
		}

		internal sealed class DropDownScalarsIdentity : FSharpFunc<StackList<ScalarAttribute>, StackList<ScalarAttribute>>
		{
			internal static readonly DropDownScalarsIdentity Instance = new DropDownScalarsIdentity();

			public override StackList<ScalarAttribute> Invoke(StackList<ScalarAttribute> scalars)
			{
				return Operators.Identity(scalars);
			}
		}

		internal sealed partial class DropDownEventHandler<TMsg> : OptimizedClosures.FSharpFunc<DropDown, EventArgs, object>
		{
			/// <summary>
			/// Curried message factory: given the dropdown and then the event args, it yields the
			/// TMsg to dispatch.
			/// </summary>
			public FSharpFunc<DropDown, FSharpFunc<EventArgs, TMsg>> param;

			internal DropDownEventHandler(FSharpFunc<DropDown, FSharpFunc<EventArgs, TMsg>> param)
			{
				// Keeps the supplied function unchanged for the handler to use when invoked.
				this.param = param;
			}
		}
	}
}
