/*
 * Supplies the closure objects that build the Share view's Eto dropdown and stack-layout widgets
 * in Fabulous. The Add* classes take a value or a message function plus the current ScalarList,
 * and append one ScalarAttribute under a Fabulous.Eto definition key. The Identity classes hand
 * their list or optional widget attribute back unchanged. The *Attribute classes compile a child
 * widget builder into a WidgetAttribute. The handler classes adapt typed message functions into
 * the object-returning two-argument callbacks that the Eto event attributes store, and a
 * selection-change handler turns a dropdown index into an AddOrUpdateMember or NoOp message.
 * Stateless classes expose a shared Instance, while capturing classes hold their values in public
 * fields set by the constructor.
 */
using System;
using Eto.Forms;
using Fabulous;
using Fabulous.Eto;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using ScalarList = Fabulous.StackAllocatedCollections.StackList.StackList<Fabulous.ScalarAttribute>;

namespace Widgets.Share;

public static partial class View
{
    internal sealed partial class DropDownEventHandler<TMsg> : OptimizedClosures.FSharpFunc<Eto.Forms.DropDown, EventArgs, object>
    {
        /// <summary>
        /// Passes control and args to the captured curried function in a single InvokeFast call, so
        /// Eto's two-argument event reaches a TMsg-returning function; the TMsg result is returned
        /// as object, the shape the DropDownOpening definition stores.
        /// </summary>
        public override object Invoke(Eto.Forms.DropDown control, EventArgs args)
        {
            return FSharpFunc<Eto.Forms.DropDown, EventArgs>.InvokeFast<TMsg>(param, control, args);
        }
    }

    /// <summary>
    /// Builder step for the dropdown's opening event: given the message function and the scalar
    /// list built so far, it wraps the function and appends it under the DropDownOpening key.
    /// </summary>
    [Serializable]
    internal sealed class AddDropDownOpening<TMsg> : OptimizedClosures.FSharpFunc<FSharpFunc<Eto.Forms.DropDown, FSharpFunc<EventArgs, TMsg>>, ScalarList, ScalarList>
    {
        internal AddDropDownOpening()
        {
        }

        public override ScalarList Invoke(FSharpFunc<Eto.Forms.DropDown, FSharpFunc<EventArgs, TMsg>> param, ScalarList stackList)
        {
            ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<FSharpFunc<Eto.Forms.DropDown, FSharpFunc<EventArgs, object>>> definition = Fabulous.Eto.DropDown.DropDownOpening;
            // The wrapper is needed because the definition's value type is a function returning
            // object, while param returns TMsg.
            FSharpFunc<Eto.Forms.DropDown, FSharpFunc<EventArgs, object>> handler = new DropDownEventHandler<TMsg>(param);
            // The handler goes in the object slot and the numeric slot is 0, as for any simple
            // boxed attribute; the list returned by add, not the argument, is the one that carries
            // the new attribute.
            return ScalarList.@add(ref stackList, new ScalarAttribute(definition.Key, handler, 0UL));
        }

        /// <summary>
        /// The class holds no state, so this one instance per TMsg serves every call.
        /// </summary>
        internal static readonly AddDropDownOpening<TMsg> Instance = new AddDropDownOpening<TMsg>();
    }

    /// <summary>
    /// Returns its scalar list as is; it fills a list-transform position where nothing is to be
    /// added.
    /// </summary>
    [Serializable]
    internal sealed class DropDownOpeningIdentity : FSharpFunc<ScalarList, ScalarList>
    {
        internal DropDownOpeningIdentity()
        {
        }

        public override ScalarList Invoke(ScalarList x)
        {
            return Operators.Identity(x);
        }

        internal static readonly DropDownOpeningIdentity Instance = new DropDownOpeningIdentity();
    }

    /// <summary>
    /// Same adaptation as DropDownEventHandler, used for the closed event.
    /// </summary>
    [Serializable]
    internal sealed class DropDownClosedHandler<TMsg> : OptimizedClosures.FSharpFunc<Eto.Forms.DropDown, EventArgs, object>
    {
        /// <summary>
        /// Message function captured at construction and invoked on every closed event.
        /// </summary>
        public FSharpFunc<Eto.Forms.DropDown, FSharpFunc<EventArgs, TMsg>> param;

        internal DropDownClosedHandler(FSharpFunc<Eto.Forms.DropDown, FSharpFunc<EventArgs, TMsg>> param)
        {
            this.param = param;
        }

        public override object Invoke(Eto.Forms.DropDown control, EventArgs args)
        {
            return FSharpFunc<Eto.Forms.DropDown, EventArgs>.InvokeFast<TMsg>(param, control, args);
        }
    }

    /// <summary>
    /// Works like AddDropDownOpening but stores the wrapped handler under the DropDownClosed key.
    /// </summary>
    [Serializable]
    internal sealed class AddDropDownClosed<TMsg> : OptimizedClosures.FSharpFunc<FSharpFunc<Eto.Forms.DropDown, FSharpFunc<EventArgs, TMsg>>, ScalarList, ScalarList>
    {
        internal AddDropDownClosed()
        {
        }

        public override ScalarList Invoke(FSharpFunc<Eto.Forms.DropDown, FSharpFunc<EventArgs, TMsg>> param, ScalarList stackList)
        {
            ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<FSharpFunc<Eto.Forms.DropDown, FSharpFunc<EventArgs, object>>> definition = Fabulous.Eto.DropDown.DropDownClosed;
            FSharpFunc<Eto.Forms.DropDown, FSharpFunc<EventArgs, object>> handler = new DropDownClosedHandler<TMsg>(param);
            return ScalarList.@add(ref stackList, new ScalarAttribute(definition.Key, handler, 0UL));
        }

        internal static readonly AddDropDownClosed<TMsg> Instance = new AddDropDownClosed<TMsg>();
    }

    /// <summary>
    /// Pass-through list transform paired with the closed-event attribute.
    /// </summary>
    [Serializable]
    internal sealed class DropDownClosedIdentity : FSharpFunc<ScalarList, ScalarList>
    {
        internal DropDownClosedIdentity()
        {
        }

        public override ScalarList Invoke(ScalarList x)
        {
            return Operators.Identity(x);
        }

        internal static readonly DropDownClosedIdentity Instance = new DropDownClosedIdentity();
    }

    /// <summary>
    /// Adapter for the FormatItem event, whose arguments are DropDownFormatEventArgs rather than
    /// plain EventArgs; the message function's TMsg is returned as object.
    /// </summary>
    [Serializable]
    internal sealed class FormatItemHandler<TMsg> : OptimizedClosures.FSharpFunc<Eto.Forms.DropDown, Eto.Forms.DropDownFormatEventArgs, object>
    {
        /// <summary>
        /// Formatting message function captured at construction.
        /// </summary>
        public FSharpFunc<Eto.Forms.DropDown, FSharpFunc<Eto.Forms.DropDownFormatEventArgs, TMsg>> param;

        internal FormatItemHandler(FSharpFunc<Eto.Forms.DropDown, FSharpFunc<Eto.Forms.DropDownFormatEventArgs, TMsg>> param)
        {
            this.param = param;
        }

        public override object Invoke(Eto.Forms.DropDown control, Eto.Forms.DropDownFormatEventArgs args)
        {
            return FSharpFunc<Eto.Forms.DropDown, Eto.Forms.DropDownFormatEventArgs>.InvokeFast<TMsg>(param, control, args);
        }
    }

    /// <summary>
    /// Wraps the formatting function in FormatItemHandler and appends it under the FormatItem key
    /// with a zero numeric slot.
    /// </summary>
    [Serializable]
    internal sealed class AddFormatItem<TMsg> : OptimizedClosures.FSharpFunc<FSharpFunc<Eto.Forms.DropDown, FSharpFunc<Eto.Forms.DropDownFormatEventArgs, TMsg>>, ScalarList, ScalarList>
    {
        internal AddFormatItem()
        {
        }

        public override ScalarList Invoke(FSharpFunc<Eto.Forms.DropDown, FSharpFunc<Eto.Forms.DropDownFormatEventArgs, TMsg>> param, ScalarList stackList)
        {
            ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<FSharpFunc<Eto.Forms.DropDown, FSharpFunc<Eto.Forms.DropDownFormatEventArgs, object>>> definition = Fabulous.Eto.DropDown.FormatItem;
            FSharpFunc<Eto.Forms.DropDown, FSharpFunc<Eto.Forms.DropDownFormatEventArgs, object>> handler = new FormatItemHandler<TMsg>(param);
            return ScalarList.@add(ref stackList, new ScalarAttribute(definition.Key, handler, 0UL));
        }

        internal static readonly AddFormatItem<TMsg> Instance = new AddFormatItem<TMsg>();
    }

    /// <summary>
    /// Identity on an optional widget attribute: None stays None and Some is returned with the same
    /// attribute.
    /// </summary>
    [Serializable]
    internal sealed class FormatItemWidgetIdentity : FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>>
    {
        internal FormatItemWidgetIdentity()
        {
        }

        public override FSharpOption<WidgetAttribute> Invoke(FSharpOption<WidgetAttribute> x)
        {
            return x;
        }

        internal static readonly FormatItemWidgetIdentity Instance = new FormatItemWidgetIdentity();
    }

    /// <summary>
    /// Turns a font widget builder into a WidgetAttribute under CommonControl.Font; Compile
    /// produces the widget value that the attribute carries.
    /// </summary>
    [Serializable]
    internal sealed class FontAttribute<TMsg> : FSharpFunc<WidgetBuilder<TMsg, Fabulous.Eto.IFont>, WidgetAttribute>
    {
        internal FontAttribute()
        {
        }

        public override WidgetAttribute Invoke(WidgetBuilder<TMsg, Fabulous.Eto.IFont> param)
        {
            WidgetAttributeDefinitions.WidgetAttributeDefinition definition = Fabulous.Eto.CommonControl.Font;
            return new WidgetAttribute(definition.Key, param.Compile());
        }

        internal static readonly FontAttribute<TMsg> Instance = new FontAttribute<TMsg>();
    }

    /// <summary>
    /// Same pattern for a cursor builder, stored under the Control.Cursor key.
    /// </summary>
    [Serializable]
    internal sealed class CursorAttribute<TMsg> : FSharpFunc<WidgetBuilder<TMsg, Fabulous.Eto.ICursor>, WidgetAttribute>
    {
        internal CursorAttribute()
        {
        }

        public override WidgetAttribute Invoke(WidgetBuilder<TMsg, Fabulous.Eto.ICursor> param)
        {
            WidgetAttributeDefinitions.WidgetAttributeDefinition definition = Fabulous.Eto.Control.Cursor;
            return new WidgetAttribute(definition.Key, param.Compile());
        }

        internal static readonly CursorAttribute<TMsg> Instance = new CursorAttribute<TMsg>();
    }

    /// <summary>
    /// Maps a (text, id) pair to an Eto ListItem that shows the text; Item2 is not put on the item,
    /// so code that needs the id, such as SelectedIndexChangedHandler, finds it by position in the
    /// same list.
    /// </summary>
    [Serializable]
    internal sealed class ToListItem : FSharpFunc<Tuple<string, long>, object>
    {
        internal ToListItem()
        {
        }

        public override object Invoke(Tuple<string, long> tupledArg)
        {
            string text = tupledArg.Item1;
            Eto.Forms.ListItem item = new Eto.Forms.ListItem();
            item.Text = text;
            return item;
        }

        internal static readonly ToListItem Instance = new ToListItem();
    }

    /// <summary>
    /// Load handler that captures the message map and item list, so onDropDownLoad receives them
    /// along with the control and event args; its result is returned as the event's object.
    /// </summary>
    [Serializable]
    internal sealed class ControlEventHandler<TMsg> : OptimizedClosures.FSharpFunc<Eto.Forms.Control, EventArgs, object>
    {
        /// <summary>
        /// Converts the Share widget's own Msg into the host's TMsg.
        /// </summary>
        public FSharpFunc<Types.Msg, TMsg> msgMap;
        /// <summary>
        /// The same (text, id) pairs that feed the dropdown.
        /// </summary>
        public FSharpList<Tuple<string, long>> items;

        internal ControlEventHandler(FSharpFunc<Types.Msg, TMsg> msgMap, FSharpList<Tuple<string, long>> items)
        {
            this.msgMap = msgMap;
            this.items = items;
        }

        public override object Invoke(Eto.Forms.Control control, EventArgs args)
        {
            return onDropDownLoad<TMsg>(msgMap, items, control, args);
        }
    }

    /// <summary>
    /// Builds the message for a dropdown selection change from the captured member, item list and
    /// index.
    /// </summary>
    [Serializable]
    internal sealed class SelectedIndexChangedHandler<TMsg> : OptimizedClosures.FSharpFunc<int, EventArgs, TMsg>
    {
        public FSharpFunc<Types.Msg, TMsg> msgMap;
        public Shared.ShareMember shareMember;
        public FSharpList<Tuple<string, long>> items;
        /// <summary>
        /// Selected index at the time the handler was built, compared against each new index.
        /// </summary>
        public int index;

        internal SelectedIndexChangedHandler(FSharpFunc<Types.Msg, TMsg> msgMap, Shared.ShareMember shareMember, FSharpList<Tuple<string, long>> items, int index)
        {
            this.msgMap = msgMap;
            this.shareMember = shareMember;
            this.items = items;
            this.index = index;
        }

        public override TMsg Invoke(int newIndex, EventArgs args)
        {
            // All three checks must pass: the index must differ from the captured one, so
            // re-selecting the current item gives NoOp; it must not be negative, such as -1; and
            // it must be inside the list. Example: items [("A",5),("B",9)] with index 0 and
            // newIndex 1 sends AddOrUpdateMember with value 9, while newIndex 0, -1 or 2 sends
            // NoOp.
            if (newIndex != index && newIndex >= 0 && newIndex < items.Length)
            {
                // Both Length and this indexer walk the F# list from its head, so each costs time
                // in proportion to the position.
                Tuple<string, long> selected = items[newIndex];
                // Keeps the member's Member and replaces the second field with the chosen pair's
                // id, then maps the Msg to TMsg.
                return msgMap.Invoke(Types.Msg.NewAddOrUpdateMember(new Shared.ShareMember(shareMember.Member, selected.Item2)));
            }
            // Every rejected index still yields a message, NoOp mapped through msgMap, because the
            // function must return a TMsg.
            return msgMap.Invoke(Types.Msg.NoOp);
        }
    }

    /// <summary>
    /// Applies a curried index-changed function to the new index and args, and returns its TMsg as
    /// object so it fits an object-valued event slot.
    /// </summary>
    [Serializable]
    internal sealed class ApplyIndexChanged<TMsg> : OptimizedClosures.FSharpFunc<FSharpFunc<int, FSharpFunc<EventArgs, TMsg>>, int, EventArgs, object>
    {
        internal ApplyIndexChanged()
        {
        }

        public override object Invoke(FSharpFunc<int, FSharpFunc<EventArgs, TMsg>> f, int newIndex, EventArgs args)
        {
            return FSharpFunc<int, EventArgs>.InvokeFast<TMsg>(f, newIndex, args);
        }

        internal static readonly ApplyIndexChanged<TMsg> Instance = new ApplyIndexChanged<TMsg>();
    }

    /// <summary>
    /// Pass-through list transform used with the selected-index attribute.
    /// </summary>
    [Serializable]
    internal sealed class SelectedIndexIdentity : FSharpFunc<ScalarList, ScalarList>
    {
        internal SelectedIndexIdentity()
        {
        }

        public override ScalarList Invoke(ScalarList x)
        {
            return Operators.Identity(x);
        }

        internal static readonly SelectedIndexIdentity Instance = new SelectedIndexIdentity();
    }

    /// <summary>
    /// Appends a nullable horizontal alignment under the stack layout item's HorizontalAlignment
    /// key; a null nullable boxes to a null reference in the object slot.
    /// </summary>
    [Serializable]
    internal sealed class AddHorizontalAlignment : OptimizedClosures.FSharpFunc<Eto.Forms.HorizontalAlignment?, ScalarList, ScalarList>
    {
        internal AddHorizontalAlignment()
        {
        }

        public override ScalarList Invoke(Eto.Forms.HorizontalAlignment? param, ScalarList stackList)
        {
            // The definition comes from a generic method, here closed over object.
            ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<Eto.Forms.HorizontalAlignment?> definition = Fabulous.Eto.StackLayoutItem.HorizontalAlignment<object>();
            return ScalarList.@add(ref stackList, new ScalarAttribute(definition.Key, param, 0UL));
        }

        internal static readonly AddHorizontalAlignment Instance = new AddHorizontalAlignment();
    }

    /// <summary>
    /// Pass-through list transform for the horizontal alignment attribute.
    /// </summary>
    [Serializable]
    internal sealed class HorizontalAlignmentIdentity : FSharpFunc<ScalarList, ScalarList>
    {
        internal HorizontalAlignmentIdentity()
        {
        }

        public override ScalarList Invoke(ScalarList x)
        {
            return Operators.Identity(x);
        }

        internal static readonly HorizontalAlignmentIdentity Instance = new HorizontalAlignmentIdentity();
    }

    /// <summary>
    /// Vertical counterpart of AddHorizontalAlignment, with the same boxing of a null nullable.
    /// </summary>
    [Serializable]
    internal sealed class AddVerticalAlignment : OptimizedClosures.FSharpFunc<Eto.Forms.VerticalAlignment?, ScalarList, ScalarList>
    {
        internal AddVerticalAlignment()
        {
        }

        public override ScalarList Invoke(Eto.Forms.VerticalAlignment? param, ScalarList stackList)
        {
            ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<Eto.Forms.VerticalAlignment?> definition = Fabulous.Eto.StackLayoutItem.VerticalAlignment<object>();
            return ScalarList.@add(ref stackList, new ScalarAttribute(definition.Key, param, 0UL));
        }

        internal static readonly AddVerticalAlignment Instance = new AddVerticalAlignment();
    }

    /// <summary>
    /// Pass-through list transform for the vertical alignment attribute.
    /// </summary>
    [Serializable]
    internal sealed class VerticalAlignmentIdentity : FSharpFunc<ScalarList, ScalarList>
    {
        internal VerticalAlignmentIdentity()
        {
        }

        public override ScalarList Invoke(ScalarList x)
        {
            return Operators.Identity(x);
        }

        internal static readonly VerticalAlignmentIdentity Instance = new VerticalAlignmentIdentity();
    }

    /// <summary>
    /// Expand is a small scalar: the bool is encoded in the numeric slot and the object slot stays
    /// null.
    /// </summary>
    [Serializable]
    internal sealed class AddExpand : OptimizedClosures.FSharpFunc<bool, ScalarList, ScalarList>
    {
        internal AddExpand()
        {
        }

        public override ScalarList Invoke(bool param, ScalarList stackList)
        {
            ScalarAttributeDefinitions.SmallScalarAttributeDefinition<bool> definition = Fabulous.Eto.StackLayoutItem.Expand;
            int key = definition.Key;
            // true encodes as 1 and false as 0.
            ulong encoded = param ? 1UL : 0UL;
            return ScalarList.@add(ref stackList, new ScalarAttribute(key, null, encoded));
        }

        internal static readonly AddExpand Instance = new AddExpand();
    }

    /// <summary>
    /// Identity on an optional widget attribute, returning None or Some unchanged.
    /// </summary>
    [Serializable]
    internal sealed class ControlWidgetIdentity : FSharpFunc<FSharpOption<WidgetAttribute>, FSharpOption<WidgetAttribute>>
    {
        internal ControlWidgetIdentity()
        {
        }

        public override FSharpOption<WidgetAttribute> Invoke(FSharpOption<WidgetAttribute> x)
        {
            return x;
        }

        internal static readonly ControlWidgetIdentity Instance = new ControlWidgetIdentity();
    }

    /// <summary>
    /// Compiles a dropdown builder and attaches it as the stack layout item's Control child.
    /// </summary>
    [Serializable]
    internal sealed class ControlAttribute<TMsg> : FSharpFunc<WidgetBuilder<TMsg, Fabulous.Eto.IDropDown>, WidgetAttribute>
    {
        internal ControlAttribute()
        {
        }

        public override WidgetAttribute Invoke(WidgetBuilder<TMsg, Fabulous.Eto.IDropDown> param)
        {
            WidgetAttributeDefinitions.WidgetAttributeDefinition definition = Fabulous.Eto.StackLayoutItem.Control;
            return new WidgetAttribute(definition.Key, param.Compile());
        }

        internal static readonly ControlAttribute<TMsg> Instance = new ControlAttribute<TMsg>();
    }

    /// <summary>
    /// Mouse-down handler that captures the message map and the member, and passes both with the
    /// control and args to onMemberMouseDown.
    /// </summary>
    [Serializable]
    internal sealed class MouseHandler<TMsg> : OptimizedClosures.FSharpFunc<Eto.Forms.Control, Eto.Forms.MouseEventArgs, object>
    {
        public FSharpFunc<Types.Msg, TMsg> msgMap;
        public Shared.ShareMember shareMember;

        internal MouseHandler(FSharpFunc<Types.Msg, TMsg> msgMap, Shared.ShareMember shareMember)
        {
            this.msgMap = msgMap;
            this.shareMember = shareMember;
        }

        public override object Invoke(Eto.Forms.Control control, Eto.Forms.MouseEventArgs args)
        {
            return onMemberMouseDown<TMsg>(msgMap, shareMember, control, args);
        }
    }

    /// <summary>
    /// Pass-through list transform paired with the mouse handler.
    /// </summary>
    [Serializable]
    internal sealed class MouseIdentity : FSharpFunc<ScalarList, ScalarList>
    {
        internal MouseIdentity()
        {
        }

        public override ScalarList Invoke(ScalarList x)
        {
            return Operators.Identity(x);
        }

        internal static readonly MouseIdentity Instance = new MouseIdentity();
    }

    /// <summary>
    /// Uses the same definition key as AddHorizontalAlignment, so for the same value both produce
    /// identical attributes.
    /// </summary>
    [Serializable]
    internal sealed class AddItemHorizontalAlignment : OptimizedClosures.FSharpFunc<Eto.Forms.HorizontalAlignment?, ScalarList, ScalarList>
    {
        internal AddItemHorizontalAlignment()
        {
        }

        public override ScalarList Invoke(Eto.Forms.HorizontalAlignment? param, ScalarList stackList)
        {
            ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<Eto.Forms.HorizontalAlignment?> definition = Fabulous.Eto.StackLayoutItem.HorizontalAlignment<object>();
            return ScalarList.@add(ref stackList, new ScalarAttribute(definition.Key, param, 0UL));
        }

        internal static readonly AddItemHorizontalAlignment Instance = new AddItemHorizontalAlignment();
    }

    /// <summary>
    /// Pass-through list transform for the item's horizontal alignment.
    /// </summary>
    [Serializable]
    internal sealed class ItemHorizontalAlignmentIdentity : FSharpFunc<ScalarList, ScalarList>
    {
        internal ItemHorizontalAlignmentIdentity()
        {
        }

        public override ScalarList Invoke(ScalarList x)
        {
            return Operators.Identity(x);
        }

        internal static readonly ItemHorizontalAlignmentIdentity Instance = new ItemHorizontalAlignmentIdentity();
    }

    /// <summary>
    /// Uses the same vertical alignment key as AddVerticalAlignment and stores the boxed nullable
    /// in the same way.
    /// </summary>
    [Serializable]
    internal sealed class AddItemVerticalAlignment : OptimizedClosures.FSharpFunc<Eto.Forms.VerticalAlignment?, ScalarList, ScalarList>
    {
        internal AddItemVerticalAlignment()
        {
        }

        public override ScalarList Invoke(Eto.Forms.VerticalAlignment? param, ScalarList stackList)
        {
            ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<Eto.Forms.VerticalAlignment?> definition = Fabulous.Eto.StackLayoutItem.VerticalAlignment<object>();
            return ScalarList.@add(ref stackList, new ScalarAttribute(definition.Key, param, 0UL));
        }

        internal static readonly AddItemVerticalAlignment Instance = new AddItemVerticalAlignment();
    }

    /// <summary>
    /// Pass-through list transform for the item's vertical alignment.
    /// </summary>
    [Serializable]
    internal sealed class ItemVerticalAlignmentIdentity : FSharpFunc<ScalarList, ScalarList>
    {
        internal ItemVerticalAlignmentIdentity()
        {
        }

        public override ScalarList Invoke(ScalarList x)
        {
            return Operators.Identity(x);
        }

        internal static readonly ItemVerticalAlignmentIdentity Instance = new ItemVerticalAlignmentIdentity();
    }

    [Serializable]
    internal sealed partial class StackItemExpandSetter : OptimizedClosures.FSharpFunc<bool, ScalarList, ScalarList>
    {
        internal StackItemExpandSetter()
        {
        }

        /// <summary>
        /// Same encoding as AddExpand, written inline: the key is read from StackLayoutItem.Expand,
        /// the object slot is null, and the bool becomes 1 or 0.
        /// </summary>
        public override ScalarList Invoke(bool param, ScalarList stackList)
        {
            return ScalarList.@add(ref stackList, new ScalarAttribute(Fabulous.Eto.StackLayoutItem.Expand.Key, null, param ? 1UL : 0UL));
        }

        internal static readonly StackItemExpandSetter Instance = new StackItemExpandSetter();
    }
}
