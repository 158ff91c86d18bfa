/*
 * Builds the function objects used to describe the Share view in Fabulous for Eto, as small
 * FSharpFunc subclasses grouped in four kinds. Some take a StackList of ScalarAttribute and return
 * a new list with one attribute added, or return it unchanged. Others compile a WidgetBuilder into
 * a WidgetAttribute under a fixed definition key, or pass an optional WidgetAttribute through
 * untouched. Event handlers turn Eto events into Types.Msg values and send them through a captured
 * msgMap. Classes that hold no state expose one shared static instance, while the event handlers
 * each carry only the msgMap they were built with.
 */
namespace Widgets.Share
{
  public static partial class View
  {
    internal sealed partial class enj : global::Microsoft.FSharp.Core.FSharpFunc<global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>, global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>>
    {
      /// <summary>
      /// Operators.Identity hands back the list it was given, so every attribute already in it
      /// stays and none is added; this lets the object sit wherever a list-to-list step is
      /// expected.
      /// </summary>
      public override global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute> Invoke(global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute> x) => global::Microsoft.FSharp.Core.Operators.Identity<global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>>(x);

      /// <summary>
      /// One shared instance is enough because the class has no fields and Invoke depends only on
      /// its argument.
      /// </summary>
      internal static readonly View.enj jiy = new View.enj();
    }

    /// <summary>
    /// Takes an optional vertical alignment and a list, and returns that list with one
    /// StackLayoutItem vertical-alignment attribute added.
    /// </summary>
    [System.Serializable]
    internal sealed class enk : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::System.Nullable<global::Eto.Forms.VerticalAlignment>, global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>, global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>>
    {
      /// <summary>
      /// The constructor sets nothing, so any instance behaves like the shared jiz.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal enk()
      {
      }

      /// <summary>
      /// The attribute is keyed by the definition's Key, with the alignment as its boxed value and
      /// 0 in the numeric slot; a Nullable with no value boxes to null, so an unset alignment is
      /// stored as null. The result of add is what gets returned, so callers must use the return
      /// value rather than the list they passed in.
      /// </summary>
      public override global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute> Invoke(
        global::System.Nullable<global::Eto.Forms.VerticalAlignment> param,
        global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute> stackList) => global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>.@add(ref stackList, new global::Fabulous.ScalarAttribute(global::Fabulous.Eto.StackLayoutItem.VerticalAlignment<object>().Key, param, 0UL));

      /// <summary>
      /// Shared stateless instance of enk.
      /// </summary>
      internal static readonly View.enk jiz = new View.enk();
    }

    /// <summary>
    /// Another identity step over the attribute list, with the same behaviour as enj.
    /// </summary>
    [System.Serializable]
    internal sealed class enl : global::Microsoft.FSharp.Core.FSharpFunc<global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>, global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal enl()
      {
      }

      /// <summary>
      /// Returns x itself, so the list passes through with no attribute added or removed.
      /// </summary>
      public override global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute> Invoke(global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute> x) => global::Microsoft.FSharp.Core.Operators.Identity<global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>>(x);

      internal static readonly View.enl jja = new View.enl();
    }

    /// <summary>
    /// Adds the StackLayoutItem Expand flag to an attribute list, storing the bool in the numeric
    /// slot instead of boxing it.
    /// </summary>
    [System.Serializable]
    internal sealed class enm : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<bool, global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>, global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal enm()
      {
      }

      /// <summary>
      /// The boxed value is null and the flag goes in as a number: true gives (Expand.Key, null, 1)
      /// and false gives (Expand.Key, null, 0). Any code that reads this attribute back has to look
      /// at the numeric slot, not the object slot.
      /// </summary>
      public override global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute> Invoke(
        bool param,
        global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute> stackList) => global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>.@add(ref stackList, new global::Fabulous.ScalarAttribute(global::Fabulous.Eto.StackLayoutItem.Expand.Key, (object) null, param ? 1UL : 0UL));

      /// <summary>
      /// Shared stateless instance of enm.
      /// </summary>
      internal static readonly View.enm jjb = new View.enm();
    }

    /// <summary>
    /// Identity over an optional WidgetAttribute: it returns the same option it receives.
    /// </summary>
    [System.Serializable]
    internal sealed class enn : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<global::Fabulous.WidgetAttribute>, global::Microsoft.FSharp.Core.FSharpOption<global::Fabulous.WidgetAttribute>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal enn()
      {
      }

      /// <summary>
      /// None comes back as None and Some stays the same Some, so nothing is built or dropped here.
      /// </summary>
      public override global::Microsoft.FSharp.Core.FSharpOption<global::Fabulous.WidgetAttribute> Invoke(global::Microsoft.FSharp.Core.FSharpOption<global::Fabulous.WidgetAttribute> x) => x;

      internal static readonly View.enn jjc = new View.enn();
    }

    /// <summary>
    /// Turns an image-view builder into the child widget attribute of a stack layout item.
    /// </summary>
    [System.Serializable]
    internal sealed class eno<a> : global::Microsoft.FSharp.Core.FSharpFunc<global::Fabulous.WidgetBuilder<a, global::Fabulous.Eto.IImageView>, global::Fabulous.WidgetAttribute>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal eno()
      {
      }

      /// <summary>
      /// a is the message type of the builder, and the result no longer depends on it once
      /// compiled.
      /// </summary>
      public override global::Fabulous.WidgetAttribute Invoke(global::Fabulous.WidgetBuilder<a, global::Fabulous.Eto.IImageView> param)
      {
        // The key comes from StackLayoutItem.Control, so the compiled image view is attached as
        // the item's control, not as a scalar.
        global::Fabulous.WidgetAttributeDefinitions.WidgetAttributeDefinition widgetAttributeDefinition = global::Fabulous.Eto.StackLayoutItem.Control;
        // param.Compile() is called on every Invoke, so each call produces a freshly compiled
        // widget value paired with that key.
        return new global::Fabulous.WidgetAttribute(widgetAttributeDefinition.Key, param.Compile());
      }

      /// <summary>
      /// Because the class is generic, each closed type eno&lt;T&gt; gets its own static jjd,
      /// created once for that T.
      /// </summary>
      internal static readonly View.eno<a> jjd = new View.eno<a>();
    }

    /// <summary>
    /// A pass-through list step with the same identity behaviour as enj and enl.
    /// </summary>
    [System.Serializable]
    internal sealed class enp : global::Microsoft.FSharp.Core.FSharpFunc<global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>, global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal enp()
      {
      }

      /// <summary>
      /// Returns x as given.
      /// </summary>
      public override global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute> Invoke(global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute> x) => global::Microsoft.FSharp.Core.Operators.Identity<global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>>(x);

      internal static readonly View.enp jje = new View.enp();
    }

    /// <summary>
    /// Adds the TextControl text attribute to an attribute list.
    /// </summary>
    [System.Serializable]
    internal sealed class enq : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<string, global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>, global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal enq()
      {
      }

      /// <summary>
      /// The string is boxed into the value slot with 0 as the numeric value; a null string is
      /// stored as null because no check is made.
      /// </summary>
      public override global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute> Invoke(
        string param,
        global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute> stackList) => global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>.@add(ref stackList, new global::Fabulous.ScalarAttribute(global::Fabulous.Eto.TextControl.Text.Key, (object) param, 0UL));

      /// <summary>
      /// Shared stateless instance of enq.
      /// </summary>
      internal static readonly View.enq jjf = new View.enq();
    }

    /// <summary>
    /// Optional WidgetAttribute pass-through, the same as enn.
    /// </summary>
    [System.Serializable]
    internal sealed class enr : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<global::Fabulous.WidgetAttribute>, global::Microsoft.FSharp.Core.FSharpOption<global::Fabulous.WidgetAttribute>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal enr()
      {
      }

      /// <summary>
      /// Returns x unchanged, including None.
      /// </summary>
      public override global::Microsoft.FSharp.Core.FSharpOption<global::Fabulous.WidgetAttribute> Invoke(global::Microsoft.FSharp.Core.FSharpOption<global::Fabulous.WidgetAttribute> x) => x;

      internal static readonly View.enr jjg = new View.enr();
    }

    /// <summary>
    /// Compiles a font builder into the CommonControl.Font widget attribute.
    /// </summary>
    [System.Serializable]
    internal sealed class ens<a> : global::Microsoft.FSharp.Core.FSharpFunc<global::Fabulous.WidgetBuilder<a, global::Fabulous.Eto.IFont>, global::Fabulous.WidgetAttribute>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ens()
      {
      }

      public override global::Fabulous.WidgetAttribute Invoke(global::Fabulous.WidgetBuilder<a, global::Fabulous.Eto.IFont> param)
      {
        // The font is stored as a widget attribute because it is itself a compiled builder, not a
        // plain value.
        global::Fabulous.WidgetAttributeDefinitions.WidgetAttributeDefinition widgetAttributeDefinition = global::Fabulous.Eto.CommonControl.Font;
        return new global::Fabulous.WidgetAttribute(widgetAttributeDefinition.Key, param.Compile());
      }

      /// <summary>
      /// One instance per closed type ens&lt;T&gt;, as with jjd.
      /// </summary>
      internal static readonly View.ens<a> jjh = new View.ens<a>();
    }

    /// <summary>
    /// Compiles a cursor builder into the Control.Cursor widget attribute.
    /// </summary>
    [System.Serializable]
    internal sealed class ent<a> : global::Microsoft.FSharp.Core.FSharpFunc<global::Fabulous.WidgetBuilder<a, global::Fabulous.Eto.ICursor>, global::Fabulous.WidgetAttribute>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ent()
      {
      }

      public override global::Fabulous.WidgetAttribute Invoke(global::Fabulous.WidgetBuilder<a, global::Fabulous.Eto.ICursor> param)
      {
        // The Control.Cursor definition supplies the key; param.Compile() supplies the widget
        // value.
        global::Fabulous.WidgetAttributeDefinitions.WidgetAttributeDefinition widgetAttributeDefinition = global::Fabulous.Eto.Control.Cursor;
        return new global::Fabulous.WidgetAttribute(widgetAttributeDefinition.Key, param.Compile());
      }

      /// <summary>
      /// Shared per closed type ent&lt;T&gt;.
      /// </summary>
      internal static readonly View.ent<a> jji = new View.ent<a>();
    }

    /// <summary>
    /// Handles a text change on the search box by turning the new text into a Search message.
    /// </summary>
    [System.Serializable]
    internal sealed class SearchChanged<a> : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<string, global::System.EventArgs, a>
    {
      /// <summary>
      /// Lifts a Types.Msg into the message type a that the caller chose; it is set once by the
      /// constructor and read on every Invoke.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpFunc<Types.Msg, a> msgMap;

      /// <summary>
      /// The only state is the captured mapping, so two instances built with different mappings
      /// send to different message types.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal SearchChanged(global::Microsoft.FSharp.Core.FSharpFunc<Types.Msg, a> msgMap) => this.msgMap = msgMap;

      /// <summary>
      /// args is ignored; only the text matters. For example, typing "abc" yields
      /// msgMap.Invoke(Msg.Search "abc"). An empty string is forwarded as an empty search, not
      /// skipped.
      /// </summary>
      public override a Invoke(string filter, global::System.EventArgs args) => this.msgMap.Invoke(Types.Msg.NewSearch(filter));
    }

    /// <summary>
    /// Adapts a curried text-event function to one that returns object, so a handler whose result
    /// type is a can be stored where an untyped result is expected.
    /// </summary>
    [System.Serializable]
    internal sealed class BoxTextHandler<a> : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<global::System.EventArgs, a>>, string, global::System.EventArgs, object>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal BoxTextHandler()
      {
      }

      /// <summary>
      /// f takes the text and then the event args and returns an a; the two arguments are applied
      /// to it in that order.
      /// </summary>
      public override object Invoke(
        global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<global::System.EventArgs, a>> f,
        string text,
        global::System.EventArgs args)
      {
        // InvokeFast applies both arguments in one call where f supports it, and the a it returns
        // is boxed as object when a is a value type.
        return global::Microsoft.FSharp.Core.FSharpFunc<string, global::System.EventArgs>.InvokeFast<a>(f, text, args);
      }

      /// <summary>
      /// A single instance per closed type a, since the class has no fields.
      /// </summary>
      internal static readonly View.BoxTextHandler<a> Instance = new View.BoxTextHandler<a>();
    }

    /// <summary>
    /// Identity list step, the same as enj.
    /// </summary>
    [System.Serializable]
    internal sealed class enw : global::Microsoft.FSharp.Core.FSharpFunc<global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>, global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal enw()
      {
      }

      /// <summary>
      /// Returns x unchanged.
      /// </summary>
      public override global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute> Invoke(global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute> x) => global::Microsoft.FSharp.Core.Operators.Identity<global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>>(x);

      internal static readonly View.enw jjk = new View.enw();
    }

    /// <summary>
    /// Adds the StackLayoutItem horizontal-alignment attribute to an attribute list.
    /// </summary>
    [System.Serializable]
    internal sealed class enx : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::System.Nullable<global::Eto.Forms.HorizontalAlignment>, global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>, global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal enx()
      {
      }

      /// <summary>
      /// Same layout as enk's attribute: the alignment is boxed into the value slot, an unset
      /// Nullable becomes null, the numeric slot is 0, and the returned list is the one to keep.
      /// </summary>
      public override global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute> Invoke(
        global::System.Nullable<global::Eto.Forms.HorizontalAlignment> param,
        global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute> stackList) => global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>.@add(ref stackList, new global::Fabulous.ScalarAttribute(global::Fabulous.Eto.StackLayoutItem.HorizontalAlignment<object>().Key, param, 0UL));

      /// <summary>
      /// Shared stateless instance of enx.
      /// </summary>
      internal static readonly View.enx jjl = new View.enx();
    }

    /// <summary>
    /// Identity list step, the same as enj.
    /// </summary>
    [System.Serializable]
    internal sealed class eny : global::Microsoft.FSharp.Core.FSharpFunc<global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>, global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal eny()
      {
      }

      public override global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute> Invoke(global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute> x) => global::Microsoft.FSharp.Core.Operators.Identity<global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>>(x);

      internal static readonly View.eny jjm = new View.eny();
    }

    /// <summary>
    /// Vertical-alignment adder with the same behaviour as enk.
    /// </summary>
    [System.Serializable]
    internal sealed class enz : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::System.Nullable<global::Eto.Forms.VerticalAlignment>, global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>, global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal enz()
      {
      }

      /// <summary>
      /// The key is StackLayoutItem.VerticalAlignment, the value is the boxed alignment (null when
      /// unset), and the numeric slot is 0.
      /// </summary>
      public override global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute> Invoke(
        global::System.Nullable<global::Eto.Forms.VerticalAlignment> param,
        global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute> stackList) => global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>.@add(ref stackList, new global::Fabulous.ScalarAttribute(global::Fabulous.Eto.StackLayoutItem.VerticalAlignment<object>().Key, param, 0UL));

      internal static readonly View.enz jjn = new View.enz();
    }

    /// <summary>
    /// Identity list step, the same as enj.
    /// </summary>
    [System.Serializable]
    internal sealed class eoa : global::Microsoft.FSharp.Core.FSharpFunc<global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>, global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal eoa()
      {
      }

      public override global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute> Invoke(global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute> x) => global::Microsoft.FSharp.Core.Operators.Identity<global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>>(x);

      internal static readonly View.eoa jjo = new View.eoa();
    }

    /// <summary>
    /// Expand adder with the same encoding as enm: true maps to 1, false to 0, and the boxed value
    /// is null.
    /// </summary>
    [System.Serializable]
    internal sealed class eob : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<bool, global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>, global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal eob()
      {
      }

      /// <summary>
      /// The ternary is the only place the bool becomes a number, so reading the flag back means
      /// comparing the numeric slot with 1.
      /// </summary>
      public override global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute> Invoke(
        bool param,
        global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute> stackList) => global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>.@add(ref stackList, new global::Fabulous.ScalarAttribute(global::Fabulous.Eto.StackLayoutItem.Expand.Key, (object) null, param ? 1UL : 0UL));

      internal static readonly View.eob jjp = new View.eob();
    }

    /// <summary>
    /// Optional WidgetAttribute pass-through, the same as enn.
    /// </summary>
    [System.Serializable]
    internal sealed class eoc : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<global::Fabulous.WidgetAttribute>, global::Microsoft.FSharp.Core.FSharpOption<global::Fabulous.WidgetAttribute>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal eoc()
      {
      }

      public override global::Microsoft.FSharp.Core.FSharpOption<global::Fabulous.WidgetAttribute> Invoke(global::Microsoft.FSharp.Core.FSharpOption<global::Fabulous.WidgetAttribute> x) => x;

      internal static readonly View.eoc jjq = new View.eoc();
    }

    /// <summary>
    /// Compiles a search-box builder into the child control of a stack layout item, in the same way
    /// eno does for an image view.
    /// </summary>
    [System.Serializable]
    internal sealed class eod<a> : global::Microsoft.FSharp.Core.FSharpFunc<global::Fabulous.WidgetBuilder<a, global::Fabulous.Eto.ISearchBox>, global::Fabulous.WidgetAttribute>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal eod()
      {
      }

      public override global::Fabulous.WidgetAttribute Invoke(global::Fabulous.WidgetBuilder<a, global::Fabulous.Eto.ISearchBox> param)
      {
        // Uses the same StackLayoutItem.Control key as eno, so whichever of the two a layout item
        // receives becomes its single control.
        global::Fabulous.WidgetAttributeDefinitions.WidgetAttributeDefinition widgetAttributeDefinition = global::Fabulous.Eto.StackLayoutItem.Control;
        return new global::Fabulous.WidgetAttribute(widgetAttributeDefinition.Key, param.Compile());
      }

      internal static readonly View.eod<a> jjr = new View.eod<a>();
    }

    /// <summary>
    /// Identity list step, the same as enj.
    /// </summary>
    [System.Serializable]
    internal sealed class eoe : global::Microsoft.FSharp.Core.FSharpFunc<global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>, global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal eoe()
      {
      }

      public override global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute> Invoke(global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute> x) => global::Microsoft.FSharp.Core.Operators.Identity<global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>>(x);

      internal static readonly View.eoe jjs = new View.eoe();
    }

    /// <summary>
    /// Adds the ImageView image attribute to an attribute list.
    /// </summary>
    [System.Serializable]
    internal sealed class eof : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Eto.Drawing.Image, global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>, global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal eof()
      {
      }

      /// <summary>
      /// The Eto image object is boxed into the value slot with 0 as the numeric value; the same
      /// object reference is stored, and a null image is stored as null.
      /// </summary>
      public override global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute> Invoke(
        global::Eto.Drawing.Image param,
        global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute> stackList) => global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>.@add(ref stackList, new global::Fabulous.ScalarAttribute(global::Fabulous.Eto.ImageView.Image.Key, (object) param, 0UL));

      internal static readonly View.eof jjt = new View.eof();
    }

    /// <summary>
    /// Optional WidgetAttribute pass-through, the same as enn.
    /// </summary>
    [System.Serializable]
    internal sealed class eog : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<global::Fabulous.WidgetAttribute>, global::Microsoft.FSharp.Core.FSharpOption<global::Fabulous.WidgetAttribute>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal eog()
      {
      }

      public override global::Microsoft.FSharp.Core.FSharpOption<global::Fabulous.WidgetAttribute> Invoke(global::Microsoft.FSharp.Core.FSharpOption<global::Fabulous.WidgetAttribute> x) => x;

      internal static readonly View.eog jju = new View.eog();
    }

    /// <summary>
    /// Cursor builder compiler, the same as ent.
    /// </summary>
    [System.Serializable]
    internal sealed class eoh<a> : global::Microsoft.FSharp.Core.FSharpFunc<global::Fabulous.WidgetBuilder<a, global::Fabulous.Eto.ICursor>, global::Fabulous.WidgetAttribute>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal eoh()
      {
      }

      public override global::Fabulous.WidgetAttribute Invoke(global::Fabulous.WidgetBuilder<a, global::Fabulous.Eto.ICursor> param)
      {
        // The key is Control.Cursor and the value is param.Compile(), rebuilt on each call.
        global::Fabulous.WidgetAttributeDefinitions.WidgetAttributeDefinition widgetAttributeDefinition = global::Fabulous.Eto.Control.Cursor;
        return new global::Fabulous.WidgetAttribute(widgetAttributeDefinition.Key, param.Compile());
      }

      internal static readonly View.eoh<a> jjv = new View.eoh<a>();
    }

    /// <summary>
    /// On mouse enter, switches the control under the pointer to the pointer cursor and still
    /// yields a message.
    /// </summary>
    [System.Serializable]
    internal sealed class HandCursorOnEnter<a> : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Eto.Forms.Control, global::Eto.Forms.MouseEventArgs, object>
    {
      /// <summary>
      /// Maps the NoOp message into the caller's message type a.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpFunc<Types.Msg, a> msgMap;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal HandCursorOnEnter(global::Microsoft.FSharp.Core.FSharpFunc<Types.Msg, a> msgMap) => this.msgMap = msgMap;

      /// <summary>
      /// control is the Eto control that raised the event; args is not read.
      /// </summary>
      public override object Invoke(global::Eto.Forms.Control control, global::Eto.Forms.MouseEventArgs args)
      {
        // The cursor is set directly on the Eto control before any message is produced, so it
        // changes even if the NoOp that follows leads to no update.
        control.Cursor = global::Eto.Forms.Cursors.Pointer;
        // The returned value is msgMap applied to NoOp, typed as object.
        return this.msgMap.Invoke(Types.Msg.NoOp);
      }
    }

    /// <summary>
    /// On mouse leave, restores the arrow cursor, undoing HandCursorOnEnter.
    /// </summary>
    [System.Serializable]
    internal sealed class ArrowCursorOnLeave<a> : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Eto.Forms.Control, global::Eto.Forms.MouseEventArgs, object>
    {
      /// <summary>
      /// Maps NoOp into the caller's message type a, as in HandCursorOnEnter.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpFunc<Types.Msg, a> msgMap;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ArrowCursorOnLeave(global::Microsoft.FSharp.Core.FSharpFunc<Types.Msg, a> msgMap) => this.msgMap = msgMap;

      public override object Invoke(global::Eto.Forms.Control control, global::Eto.Forms.MouseEventArgs args)
      {
        // Resets the cursor to Arrow on the same control that raised the event; if only the enter
        // handler were attached, the pointer cursor would stay after the mouse leaves.
        control.Cursor = global::Eto.Forms.Cursors.Arrow;
        // Only the cursor change has an effect; the message is NoOp.
        return this.msgMap.Invoke(Types.Msg.NoOp);
      }
    }

    /// <summary>
    /// On a mouse press, sends the CopyLink message.
    /// </summary>
    [System.Serializable]
    internal sealed class CopyLinkMouseDown<a> : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Eto.Forms.Control, global::Eto.Forms.MouseEventArgs, object>
    {
      /// <summary>
      /// Maps CopyLink into the caller's message type a.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpFunc<Types.Msg, a> msgMap;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal CopyLinkMouseDown(global::Microsoft.FSharp.Core.FSharpFunc<Types.Msg, a> msgMap) => this.msgMap = msgMap;

      /// <summary>
      /// Neither the control nor the mouse arguments are inspected, so a press with any button
      /// yields the same CopyLink message.
      /// </summary>
      public override object Invoke(global::Eto.Forms.Control control, global::Eto.Forms.MouseEventArgs args) => this.msgMap.Invoke(Types.Msg.CopyLink);
    }

    /// <summary>
    /// Identity list step, the same as enj.
    /// </summary>
    [System.Serializable]
    internal sealed class eol : global::Microsoft.FSharp.Core.FSharpFunc<global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>, global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal eol()
      {
      }

      public override global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute> Invoke(global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute> x) => global::Microsoft.FSharp.Core.Operators.Identity<global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>>(x);

      internal static readonly View.eol jjw = new View.eol();
    }

    /// <summary>
    /// Horizontal-alignment adder with the same behaviour as enx.
    /// </summary>
    [System.Serializable]
    internal sealed class eom : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::System.Nullable<global::Eto.Forms.HorizontalAlignment>, global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>, global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal eom()
      {
      }

      /// <summary>
      /// The key is StackLayoutItem.HorizontalAlignment, the value is the boxed alignment (null
      /// when unset), and the numeric slot is 0.
      /// </summary>
      public override global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute> Invoke(
        global::System.Nullable<global::Eto.Forms.HorizontalAlignment> param,
        global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute> stackList) => global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>.@add(ref stackList, new global::Fabulous.ScalarAttribute(global::Fabulous.Eto.StackLayoutItem.HorizontalAlignment<object>().Key, param, 0UL));

      internal static readonly View.eom jjx = new View.eom();
    }

    /// <summary>
    /// Identity list step, the same as enj.
    /// </summary>
    [System.Serializable]
    internal sealed class eon : global::Microsoft.FSharp.Core.FSharpFunc<global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>, global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal eon()
      {
      }

      public override global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute> Invoke(global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute> x) => global::Microsoft.FSharp.Core.Operators.Identity<global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>>(x);

      internal static readonly View.eon jjy = new View.eon();
    }

    /// <summary>
    /// Vertical-alignment adder with the same behaviour as enk and enz.
    /// </summary>
    [System.Serializable]
    internal sealed class eoo : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::System.Nullable<global::Eto.Forms.VerticalAlignment>, global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>, global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal eoo()
      {
      }

      public override global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute> Invoke(
        global::System.Nullable<global::Eto.Forms.VerticalAlignment> param,
        global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute> stackList) => global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>.@add(ref stackList, new global::Fabulous.ScalarAttribute(global::Fabulous.Eto.StackLayoutItem.VerticalAlignment<object>().Key, param, 0UL));

      internal static readonly View.eoo jjz = new View.eoo();
    }

    [System.Serializable]
    internal sealed partial class ExpandIdentity : global::Microsoft.FSharp.Core.FSharpFunc<global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>, global::Fabulous.StackAllocatedCollections.StackList.StackList<global::Fabulous.ScalarAttribute>>
    {
      /// <summary>
      /// The constructor takes no arguments and sets no state, so an instance carries nothing
      /// beyond its type.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ExpandIdentity()
      {
      }
    }
  }
}
