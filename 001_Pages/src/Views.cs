/*
 * Supplies small function objects that a Fabulous view for Eto.Forms uses while building widgets,
 * each a subclass of FSharpFunc, and most reached through a static readonly Instance. Most come in
 * pairs: a two-argument Invoke adds one ScalarAttribute, keyed by a Fabulous.Eto attribute
 * definition, to a StackList of scalars and returns the list, while its Identity partner returns
 * the list untouched so it can stand wherever that attribute is not added. Reference and enum
 * values go into the attribute's object slot with 0UL as the number, while ints and bools are
 * packed into the ulong slot with a null object. The cursor and item-control classes compile a
 * child WidgetBuilder into a WidgetAttribute, FilesMsgWrap lifts Files page messages into the
 * application's Msg, and ShellWrap uses the model's current URL to decide whether page content is
 * passed through or wrapped by mainLayout.
 */
using System;
using Microsoft.FSharp.Core;
using Fabulous;
using StackAllocatedCollections = Fabulous.StackAllocatedCollections;
using Fabulous.Eto;
using Eto.Forms;
using Eto.Drawing;
using FSharp.Control;
public 
static 
partial class View
{
internal sealed partial class ControlCursorAttribute : FSharpFunc<WidgetBuilder<Types.Msg,ICursor>,WidgetAttribute>
{
	/// <summary>
	/// One shared object serves every use of this function value, so callers never allocate a fresh
	/// one.
	/// </summary>
	internal static readonly ControlCursorAttribute Instance=new ControlCursorAttribute();
}
[System.Serializable]
internal sealed partial class ShellWrap : FSharpFunc<WidgetBuilder<Types.Msg,IScrollable>,WidgetBuilder<Types.Msg,IControl>>
{
	/// <summary>
	/// Captured at construction and read on every Invoke: only CurrentUrl.Tag picks the branch, but
	/// mainLayout gets the whole model. The field is public and writable, so assigning it later
	/// changes what later calls return.
	/// </summary>
	public Types.Model model;
	/// <summary>
	/// DebuggerNonUserCode makes a debugger with Just My Code step over this constructor.
	/// </summary>
	[System.Diagnostics.DebuggerNonUserCode]
	internal ShellWrap(Types.Model _model)
	{
		this.model=_model;
	}
	/// <summary>
	/// Retypes a scrollable page builder as a general control builder. For example, with the model
	/// on Login the content comes back under the same key and attributes, while on Files, or on any
	/// tag not matched by the first group, it comes back as mainLayout's result.
	/// </summary>
	public override WidgetBuilder<Types.Msg,IControl> Invoke(WidgetBuilder<Types.Msg,IScrollable> content)
	{
		// Tags 0, 1 and 4 get the content back unchanged. Every other tag, including any tag not
		// listed here, goes through mainLayout. A new tag added to the model's union therefore falls to
		// the default branch unless it is listed above.
		switch(this.model.CurrentUrl.Tag)
		{
			case Urls.Global.Url.Tags.Login:
			case Urls.Global.Url.Tags.SignUp:
			case Urls.Global.Url.Tags.Setup:
		// Only Key and Attributes are carried into the new builder, so the widget and its
		// attributes are the same as the input's and only the static widget type changes. No shell
		// layout surrounds the content in these cases.
		return new WidgetBuilder<Types.Msg,IControl>(content.Key,content.Attributes);
			case Urls.Global.Url.Tags.Downloads:
			case Urls.Global.Url.Tags.Settings:
			case Urls.Global.Url.Tags.Files:
			case Urls.Global.Url.Tags.Preview:
			case Urls.Global.Url.Tags.Editor:
			default:
		// The named cases above share this branch with default, so removing them does not change
		// behaviour. A tag moved into the first group would instead skip mainLayout.
		return mainLayout(this.model,content,null);
		}
	}
}
[System.Serializable]
internal sealed partial class FilesMsgWrap : FSharpFunc<Pages.Files.Types.Msg,Types.Msg>
{
	[System.Diagnostics.DebuggerNonUserCode]
	internal FilesMsgWrap()
	{
	}
	/// <summary>
	/// Maps each Files page message one-to-one into the FilesMsg case, with no filtering, so the
	/// application's update receives every child message wrapped.
	/// </summary>
	public override Types.Msg Invoke(Pages.Files.Types.Msg arg0)
	{
		return Types.Msg.NewFilesMsg(arg0);
	}
	/// <summary>
	/// Shared instance; the mapping needs no per-call state.
	/// </summary>
	internal static readonly FilesMsgWrap Instance=new FilesMsgWrap();
}
[System.Serializable]
internal sealed partial class EntryOrientationIdentity : FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>,StackAllocatedCollections.StackList.StackList<ScalarAttribute>>
{
	[System.Diagnostics.DebuggerNonUserCode]
	internal EntryOrientationIdentity()
	{
	}
	/// <summary>
	/// Gives back the list exactly as received. Where this is passed in place of EntryOrientation,
	/// no Orientation attribute is added.
	/// </summary>
	public override StackAllocatedCollections.StackList.StackList<ScalarAttribute> Invoke(StackAllocatedCollections.StackList.StackList<ScalarAttribute> x)
	{
		return x;
	}
	internal static readonly EntryOrientationIdentity Instance=new EntryOrientationIdentity();
}
[System.Serializable]
internal sealed partial class EntryOrientation : OptimizedClosures.FSharpFunc<Orientation,StackAllocatedCollections.StackList.StackList<ScalarAttribute>,StackAllocatedCollections.StackList.StackList<ScalarAttribute>>
{
	[System.Diagnostics.DebuggerNonUserCode]
	internal EntryOrientation()
	{
	}
	/// <summary>
	/// Adds the orientation under StackLayout.Orientation. The enum is boxed into the object slot
	/// and the numeric slot is left at 0UL.
	/// </summary>
	public override StackAllocatedCollections.StackList.StackList<ScalarAttribute> Invoke(Orientation param,StackAllocatedCollections.StackList.StackList<ScalarAttribute> stackList)
	{
		ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<Orientation> scalarAttributeDefinition=Fabulous.Eto.StackLayout.Orientation;
		// add takes the list by reference, so it changes this method's own parameter. The caller
		// sees the added attribute only through the returned list.
		return StackAllocatedCollections.StackList.StackList<ScalarAttribute>.add(ref stackList,new ScalarAttribute(scalarAttributeDefinition.Key,param,0UL));
	}
	internal static readonly EntryOrientation Instance=new EntryOrientation();
}
[System.Serializable]
internal sealed partial class EntrySpacingIdentity : FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>,StackAllocatedCollections.StackList.StackList<ScalarAttribute>>
{
	[System.Diagnostics.DebuggerNonUserCode]
	internal EntrySpacingIdentity()
	{
	}
	/// <summary>
	/// Leaves the list unchanged, so no spacing attribute is added when this is used.
	/// </summary>
	public override StackAllocatedCollections.StackList.StackList<ScalarAttribute> Invoke(StackAllocatedCollections.StackList.StackList<ScalarAttribute> x)
	{
		return x;
	}
	internal static readonly EntrySpacingIdentity Instance=new EntrySpacingIdentity();
}
[System.Serializable]
internal sealed partial class EntrySpacing : OptimizedClosures.FSharpFunc<int,StackAllocatedCollections.StackList.StackList<ScalarAttribute>,StackAllocatedCollections.StackList.StackList<ScalarAttribute>>
{
	[System.Diagnostics.DebuggerNonUserCode]
	internal EntrySpacing()
	{
	}
	/// <summary>
	/// Spacing uses a small scalar definition, so the value lives in the ulong slot and the object
	/// slot stays null. For example, 8 is stored as 8UL.
	/// </summary>
	public override StackAllocatedCollections.StackList.StackList<ScalarAttribute> Invoke(int param,StackAllocatedCollections.StackList.StackList<ScalarAttribute> stackList)
	{
		ScalarAttributeDefinitions.SmallScalarAttributeDefinition<int> scalarAttributeDefinition=Fabulous.Eto.StackLayout.Spacing;
		// The int-to-ulong cast sign-extends in the default unchecked context, so a spacing of -1
		// is stored as 18446744073709551615 and never raises an overflow.
		return StackAllocatedCollections.StackList.StackList<ScalarAttribute>.add(ref stackList,new ScalarAttribute(scalarAttributeDefinition.Key,null,(ulong)param));
	}
	internal static readonly EntrySpacing Instance=new EntrySpacing();
}
[System.Serializable]
internal sealed partial class EntryHorizontalContentAlignmentIdentity : FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>,StackAllocatedCollections.StackList.StackList<ScalarAttribute>>
{
	[System.Diagnostics.DebuggerNonUserCode]
	internal EntryHorizontalContentAlignmentIdentity()
	{
	}
	/// <summary>
	/// Identity partner for the horizontal content alignment, returning the list unchanged.
	/// </summary>
	public override StackAllocatedCollections.StackList.StackList<ScalarAttribute> Invoke(StackAllocatedCollections.StackList.StackList<ScalarAttribute> x)
	{
		return x;
	}
	internal static readonly EntryHorizontalContentAlignmentIdentity Instance=new EntryHorizontalContentAlignmentIdentity();
}
[System.Serializable]
internal sealed partial class EntryHorizontalContentAlignment : OptimizedClosures.FSharpFunc<HorizontalAlignment,StackAllocatedCollections.StackList.StackList<ScalarAttribute>,StackAllocatedCollections.StackList.StackList<ScalarAttribute>>
{
	[System.Diagnostics.DebuggerNonUserCode]
	internal EntryHorizontalContentAlignment()
	{
	}
	/// <summary>
	/// Stores the HorizontalAlignment enum boxed in the object slot, keyed by
	/// StackLayout.HorizontalContentAlignment, with 0UL as the number.
	/// </summary>
	public override StackAllocatedCollections.StackList.StackList<ScalarAttribute> Invoke(HorizontalAlignment param,StackAllocatedCollections.StackList.StackList<ScalarAttribute> stackList)
	{
		ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<HorizontalAlignment> scalarAttributeDefinition=Fabulous.Eto.StackLayout.HorizontalContentAlignment;
		return StackAllocatedCollections.StackList.StackList<ScalarAttribute>.add(ref stackList,new ScalarAttribute(scalarAttributeDefinition.Key,param,0UL));
	}
	internal static readonly EntryHorizontalContentAlignment Instance=new EntryHorizontalContentAlignment();
}
[System.Serializable]
internal sealed partial class EntryVerticalContentAlignmentIdentity : FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>,StackAllocatedCollections.StackList.StackList<ScalarAttribute>>
{
	[System.Diagnostics.DebuggerNonUserCode]
	internal EntryVerticalContentAlignmentIdentity()
	{
	}
	/// <summary>
	/// Identity partner for the vertical content alignment, returning the list unchanged.
	/// </summary>
	public override StackAllocatedCollections.StackList.StackList<ScalarAttribute> Invoke(StackAllocatedCollections.StackList.StackList<ScalarAttribute> x)
	{
		return x;
	}
	internal static readonly EntryVerticalContentAlignmentIdentity Instance=new EntryVerticalContentAlignmentIdentity();
}
[System.Serializable]
internal sealed partial class EntryVerticalContentAlignment : OptimizedClosures.FSharpFunc<VerticalAlignment,StackAllocatedCollections.StackList.StackList<ScalarAttribute>,StackAllocatedCollections.StackList.StackList<ScalarAttribute>>
{
	[System.Diagnostics.DebuggerNonUserCode]
	internal EntryVerticalContentAlignment()
	{
	}
	/// <summary>
	/// Same encoding as the horizontal case, with the key from StackLayout.VerticalContentAlignment
	/// and the VerticalAlignment value boxed.
	/// </summary>
	public override StackAllocatedCollections.StackList.StackList<ScalarAttribute> Invoke(VerticalAlignment param,StackAllocatedCollections.StackList.StackList<ScalarAttribute> stackList)
	{
		ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<VerticalAlignment> scalarAttributeDefinition=Fabulous.Eto.StackLayout.VerticalContentAlignment;
		return StackAllocatedCollections.StackList.StackList<ScalarAttribute>.add(ref stackList,new ScalarAttribute(scalarAttributeDefinition.Key,param,0UL));
	}
	internal static readonly EntryVerticalContentAlignment Instance=new EntryVerticalContentAlignment();
}
[System.Serializable]
internal sealed partial class EntryAlignLabelsIdentity : FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>,StackAllocatedCollections.StackList.StackList<ScalarAttribute>>
{
	[System.Diagnostics.DebuggerNonUserCode]
	internal EntryAlignLabelsIdentity()
	{
	}
	/// <summary>
	/// Identity partner for AlignLabels, returning the list unchanged.
	/// </summary>
	public override StackAllocatedCollections.StackList.StackList<ScalarAttribute> Invoke(StackAllocatedCollections.StackList.StackList<ScalarAttribute> x)
	{
		return x;
	}
	internal static readonly EntryAlignLabelsIdentity Instance=new EntryAlignLabelsIdentity();
}
[System.Serializable]
internal sealed partial class EntryAlignLabels : OptimizedClosures.FSharpFunc<bool,StackAllocatedCollections.StackList.StackList<ScalarAttribute>,StackAllocatedCollections.StackList.StackList<ScalarAttribute>>
{
	[System.Diagnostics.DebuggerNonUserCode]
	internal EntryAlignLabels()
	{
	}
	/// <summary>
	/// Packs the bool into the number slot instead of boxing it: true becomes 1UL and false becomes
	/// 0UL, with a null object. The two values are the only numbers this method can produce.
	/// </summary>
	public override StackAllocatedCollections.StackList.StackList<ScalarAttribute> Invoke(bool param,StackAllocatedCollections.StackList.StackList<ScalarAttribute> stackList)
	{
		ScalarAttributeDefinitions.SmallScalarAttributeDefinition<bool> scalarAttributeDefinition=Fabulous.Eto.StackLayout.AlignLabels;
		// The key is read once into a local before the branch, so both paths build the attribute
		// with the same key.
		int key=scalarAttributeDefinition.Key;
		long value;
		if(param)
		{
			value=1L;
		}
		else
		{
			value=0L;
		}
		return StackAllocatedCollections.StackList.StackList<ScalarAttribute>.add(ref stackList,new ScalarAttribute(key,null,(ulong)value));
	}
	internal static readonly EntryAlignLabels Instance=new EntryAlignLabels();
}
[System.Serializable]
internal sealed partial class EntryIconImageIdentity : FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>,StackAllocatedCollections.StackList.StackList<ScalarAttribute>>
{
	[System.Diagnostics.DebuggerNonUserCode]
	internal EntryIconImageIdentity()
	{
	}
	/// <summary>
	/// Identity partner for the icon image, returning the list unchanged.
	/// </summary>
	public override StackAllocatedCollections.StackList.StackList<ScalarAttribute> Invoke(StackAllocatedCollections.StackList.StackList<ScalarAttribute> x)
	{
		return x;
	}
	internal static readonly EntryIconImageIdentity Instance=new EntryIconImageIdentity();
}
[System.Serializable]
internal sealed partial class EntryIconImage : OptimizedClosures.FSharpFunc<Image,StackAllocatedCollections.StackList.StackList<ScalarAttribute>,StackAllocatedCollections.StackList.StackList<ScalarAttribute>>
{
	[System.Diagnostics.DebuggerNonUserCode]
	internal EntryIconImage()
	{
	}
	/// <summary>
	/// Stores the Image reference itself in the object slot under ImageView.Image. A null image is
	/// stored as null with no check.
	/// </summary>
	public override StackAllocatedCollections.StackList.StackList<ScalarAttribute> Invoke(Image param,StackAllocatedCollections.StackList.StackList<ScalarAttribute> stackList)
	{
		ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<Image> scalarAttributeDefinition=Fabulous.Eto.ImageView.Image;
		return StackAllocatedCollections.StackList.StackList<ScalarAttribute>.add(ref stackList,new ScalarAttribute(scalarAttributeDefinition.Key,param,0UL));
	}
	internal static readonly EntryIconImage Instance=new EntryIconImage();
}
[System.Serializable]
internal sealed partial class EntryIconOptionIdentity : FSharpFunc<FSharpOption<WidgetAttribute>,FSharpOption<WidgetAttribute>>
{
	[System.Diagnostics.DebuggerNonUserCode]
	internal EntryIconOptionIdentity()
	{
	}
	/// <summary>
	/// Works on an optional widget attribute rather than on a scalar list and returns it unchanged.
	/// A None option, which F# represents as null, comes back as null.
	/// </summary>
	public override FSharpOption<WidgetAttribute> Invoke(FSharpOption<WidgetAttribute> x)
	{
		return x;
	}
	internal static readonly EntryIconOptionIdentity Instance=new EntryIconOptionIdentity();
}
[System.Serializable]
internal sealed partial class EntryIconCursor : FSharpFunc<WidgetBuilder<Types.Msg,ICursor>,WidgetAttribute>
{
	[System.Diagnostics.DebuggerNonUserCode]
	internal EntryIconCursor()
	{
	}
	/// <summary>
	/// Compiles the cursor builder into a widget and pairs it with the Control.Cursor key. Compile
	/// runs on every call, so each Invoke produces a fresh compiled widget.
	/// </summary>
	public override WidgetAttribute Invoke(WidgetBuilder<Types.Msg,ICursor> param)
	{
		WidgetAttributeDefinitions.WidgetAttributeDefinition widgetAttributeDefinition=Fabulous.Eto.Control.Cursor;
		return new WidgetAttribute(widgetAttributeDefinition.Key,param.Compile());
	}
	internal static readonly EntryIconCursor Instance=new EntryIconCursor();
}
[System.Serializable]
internal sealed partial class EntryIconItemHorizontalAlignmentIdentity : FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>,StackAllocatedCollections.StackList.StackList<ScalarAttribute>>
{
	[System.Diagnostics.DebuggerNonUserCode]
	internal EntryIconItemHorizontalAlignmentIdentity()
	{
	}
	/// <summary>
	/// Identity partner for the item horizontal alignment, returning the list unchanged.
	/// </summary>
	public override StackAllocatedCollections.StackList.StackList<ScalarAttribute> Invoke(StackAllocatedCollections.StackList.StackList<ScalarAttribute> x)
	{
		return x;
	}
	internal static readonly EntryIconItemHorizontalAlignmentIdentity Instance=new EntryIconItemHorizontalAlignmentIdentity();
}
[System.Serializable]
internal sealed partial class EntryIconItemHorizontalAlignment : OptimizedClosures.FSharpFunc<Nullable<HorizontalAlignment>,StackAllocatedCollections.StackList.StackList<ScalarAttribute>,StackAllocatedCollections.StackList.StackList<ScalarAttribute>>
{
	[System.Diagnostics.DebuggerNonUserCode]
	internal EntryIconItemHorizontalAlignment()
	{
	}
	/// <summary>
	/// The value is a nullable alignment. Boxing a Nullable with no value gives null, so an unset
	/// alignment is stored as a null object, and a set one is stored as the boxed enum.
	/// </summary>
	public override StackAllocatedCollections.StackList.StackList<ScalarAttribute> Invoke(Nullable<HorizontalAlignment> param,StackAllocatedCollections.StackList.StackList<ScalarAttribute> stackList)
	{
		// The definition comes from a generic method called with object as its type argument. It
		// is fetched on each Invoke rather than read from a field like the other definitions.
		ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<Nullable<HorizontalAlignment>> scalarAttributeDefinition=Fabulous.Eto.StackLayoutItem.HorizontalAlignment<object>();
		return StackAllocatedCollections.StackList.StackList<ScalarAttribute>.add(ref stackList,new ScalarAttribute(scalarAttributeDefinition.Key,param,0UL));
	}
	internal static readonly EntryIconItemHorizontalAlignment Instance=new EntryIconItemHorizontalAlignment();
}
[System.Serializable]
internal sealed partial class EntryIconItemVerticalAlignmentIdentity : FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>,StackAllocatedCollections.StackList.StackList<ScalarAttribute>>
{
	[System.Diagnostics.DebuggerNonUserCode]
	internal EntryIconItemVerticalAlignmentIdentity()
	{
	}
	/// <summary>
	/// Identity partner for the item vertical alignment, returning the list unchanged.
	/// </summary>
	public override StackAllocatedCollections.StackList.StackList<ScalarAttribute> Invoke(StackAllocatedCollections.StackList.StackList<ScalarAttribute> x)
	{
		return x;
	}
	internal static readonly EntryIconItemVerticalAlignmentIdentity Instance=new EntryIconItemVerticalAlignmentIdentity();
}
[System.Serializable]
internal sealed partial class EntryIconItemVerticalAlignment : OptimizedClosures.FSharpFunc<Nullable<VerticalAlignment>,StackAllocatedCollections.StackList.StackList<ScalarAttribute>,StackAllocatedCollections.StackList.StackList<ScalarAttribute>>
{
	[System.Diagnostics.DebuggerNonUserCode]
	internal EntryIconItemVerticalAlignment()
	{
	}
	/// <summary>
	/// Mirrors the horizontal item case. A Nullable VerticalAlignment without a value is boxed to
	/// null, and one with a value is boxed to its enum.
	/// </summary>
	public override StackAllocatedCollections.StackList.StackList<ScalarAttribute> Invoke(Nullable<VerticalAlignment> param,StackAllocatedCollections.StackList.StackList<ScalarAttribute> stackList)
	{
		ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<Nullable<VerticalAlignment>> scalarAttributeDefinition=Fabulous.Eto.StackLayoutItem.VerticalAlignment<object>();
		return StackAllocatedCollections.StackList.StackList<ScalarAttribute>.add(ref stackList,new ScalarAttribute(scalarAttributeDefinition.Key,param,0UL));
	}
	internal static readonly EntryIconItemVerticalAlignment Instance=new EntryIconItemVerticalAlignment();
}
[System.Serializable]
internal sealed partial class EntryIconItemExpandIdentity : FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>,StackAllocatedCollections.StackList.StackList<ScalarAttribute>>
{
	[System.Diagnostics.DebuggerNonUserCode]
	internal EntryIconItemExpandIdentity()
	{
	}
	/// <summary>
	/// Identity partner for the item Expand flag, returning the list unchanged.
	/// </summary>
	public override StackAllocatedCollections.StackList.StackList<ScalarAttribute> Invoke(StackAllocatedCollections.StackList.StackList<ScalarAttribute> x)
	{
		return x;
	}
	internal static readonly EntryIconItemExpandIdentity Instance=new EntryIconItemExpandIdentity();
}
[System.Serializable]
internal sealed partial class EntryIconItemExpand : OptimizedClosures.FSharpFunc<bool,StackAllocatedCollections.StackList.StackList<ScalarAttribute>,StackAllocatedCollections.StackList.StackList<ScalarAttribute>>
{
	[System.Diagnostics.DebuggerNonUserCode]
	internal EntryIconItemExpand()
	{
	}
	/// <summary>
	/// Encodes Expand the same way as AlignLabels: true becomes 1UL, false becomes 0UL, and the
	/// object slot stays null.
	/// </summary>
	public override StackAllocatedCollections.StackList.StackList<ScalarAttribute> Invoke(bool param,StackAllocatedCollections.StackList.StackList<ScalarAttribute> stackList)
	{
		ScalarAttributeDefinitions.SmallScalarAttributeDefinition<bool> scalarAttributeDefinition=Fabulous.Eto.StackLayoutItem.Expand;
		int key=scalarAttributeDefinition.Key;
		long value;
		if(param)
		{
			value=1L;
		}
		else
		{
			value=0L;
		}
		return StackAllocatedCollections.StackList.StackList<ScalarAttribute>.add(ref stackList,new ScalarAttribute(key,null,(ulong)value));
	}
	internal static readonly EntryIconItemExpand Instance=new EntryIconItemExpand();
}
[System.Serializable]
internal sealed partial class EntryIconItemControlIdentity : FSharpFunc<FSharpOption<WidgetAttribute>,FSharpOption<WidgetAttribute>>
{
	[System.Diagnostics.DebuggerNonUserCode]
	internal EntryIconItemControlIdentity()
	{
	}
	/// <summary>
	/// Returns the optional item-control attribute as given, so None stays None and Some keeps its
	/// attribute.
	/// </summary>
	public override FSharpOption<WidgetAttribute> Invoke(FSharpOption<WidgetAttribute> x)
	{
		return x;
	}
	internal static readonly EntryIconItemControlIdentity Instance=new EntryIconItemControlIdentity();
}
[System.Serializable]
internal sealed partial class EntryIconItemControl : FSharpFunc<WidgetBuilder<Types.Msg,IImageView>,WidgetAttribute>
{
	[System.Diagnostics.DebuggerNonUserCode]
	internal EntryIconItemControl()
	{
	}
	/// <summary>
	/// Compiles the image view builder and stores the result under StackLayoutItem.Control. This
	/// makes the image the item's content, in the same way EntryIconCursor sets a cursor.
	/// </summary>
	public override WidgetAttribute Invoke(WidgetBuilder<Types.Msg,IImageView> param)
	{
		WidgetAttributeDefinitions.WidgetAttributeDefinition widgetAttributeDefinition=Fabulous.Eto.StackLayoutItem.Control;
		return new WidgetAttribute(widgetAttributeDefinition.Key,param.Compile());
	}
	internal static readonly EntryIconItemControl Instance=new EntryIconItemControl();
}
[System.Serializable]
internal sealed partial class EntryLabelTextIdentity : FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>,StackAllocatedCollections.StackList.StackList<ScalarAttribute>>
{
	[System.Diagnostics.DebuggerNonUserCode]
	internal EntryLabelTextIdentity()
	{
	}
	/// <summary>
	/// Identity partner for the label text, returning the list unchanged.
	/// </summary>
	public override StackAllocatedCollections.StackList.StackList<ScalarAttribute> Invoke(StackAllocatedCollections.StackList.StackList<ScalarAttribute> x)
	{
		return x;
	}
	internal static readonly EntryLabelTextIdentity Instance=new EntryLabelTextIdentity();
}
[System.Serializable]
internal sealed partial class EntryLabelText : OptimizedClosures.FSharpFunc<string,StackAllocatedCollections.StackList.StackList<ScalarAttribute>,StackAllocatedCollections.StackList.StackList<ScalarAttribute>>
{
	[System.Diagnostics.DebuggerNonUserCode]
	internal EntryLabelText()
	{
	}
	/// <summary>
	/// Puts the string in the object slot under TextControl.Text. An empty string or null is stored
	/// exactly as given, with no defaulting.
	/// </summary>
	public override StackAllocatedCollections.StackList.StackList<ScalarAttribute> Invoke(string param,StackAllocatedCollections.StackList.StackList<ScalarAttribute> stackList)
	{
		ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<string> scalarAttributeDefinition=Fabulous.Eto.TextControl.Text;
		return StackAllocatedCollections.StackList.StackList<ScalarAttribute>.add(ref stackList,new ScalarAttribute(scalarAttributeDefinition.Key,param,0UL));
	}
	internal static readonly EntryLabelText Instance=new EntryLabelText();
}
[System.Serializable]
internal sealed partial class EntryLabelWrapIdentity : FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>,StackAllocatedCollections.StackList.StackList<ScalarAttribute>>
{
	[System.Diagnostics.DebuggerNonUserCode]
	internal EntryLabelWrapIdentity()
	{
	}
	/// <summary>
	/// Identity partner for the label wrap mode, returning the list unchanged.
	/// </summary>
	public override StackAllocatedCollections.StackList.StackList<ScalarAttribute> Invoke(StackAllocatedCollections.StackList.StackList<ScalarAttribute> x)
	{
		return x;
	}
	internal static readonly EntryLabelWrapIdentity Instance=new EntryLabelWrapIdentity();
}
[System.Serializable]
internal sealed partial class EntryLabelWrap : OptimizedClosures.FSharpFunc<WrapMode,StackAllocatedCollections.StackList.StackList<ScalarAttribute>,StackAllocatedCollections.StackList.StackList<ScalarAttribute>>
{
	[System.Diagnostics.DebuggerNonUserCode]
	internal EntryLabelWrap()
	{
	}
	/// <summary>
	/// Boxes the WrapMode enum under Label.Wrap, with 0UL as the number, following the same
	/// simple-scalar pattern as the other enum attributes.
	/// </summary>
	public override StackAllocatedCollections.StackList.StackList<ScalarAttribute> Invoke(WrapMode param,StackAllocatedCollections.StackList.StackList<ScalarAttribute> stackList)
	{
		ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<WrapMode> scalarAttributeDefinition=Fabulous.Eto.Label.Wrap;
		return StackAllocatedCollections.StackList.StackList<ScalarAttribute>.add(ref stackList,new ScalarAttribute(scalarAttributeDefinition.Key,param,0UL));
	}
	internal static readonly EntryLabelWrap Instance=new EntryLabelWrap();
}
[System.Serializable]
internal sealed partial class EntryLabelTextAlignmentIdentity : FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>,StackAllocatedCollections.StackList.StackList<ScalarAttribute>>
{
	[System.Diagnostics.DebuggerNonUserCode]
	internal EntryLabelTextAlignmentIdentity()
	{
	}
	/// <summary>
	/// Identity partner for the label text alignment, returning the list unchanged.
	/// </summary>
	public override StackAllocatedCollections.StackList.StackList<ScalarAttribute> Invoke(StackAllocatedCollections.StackList.StackList<ScalarAttribute> x)
	{
		return x;
	}
	internal static readonly EntryLabelTextAlignmentIdentity Instance=new EntryLabelTextAlignmentIdentity();
}
[System.Serializable]
internal sealed partial class EntryLabelTextAlignment : OptimizedClosures.FSharpFunc<TextAlignment,StackAllocatedCollections.StackList.StackList<ScalarAttribute>,StackAllocatedCollections.StackList.StackList<ScalarAttribute>>
{
	[System.Diagnostics.DebuggerNonUserCode]
	internal EntryLabelTextAlignment()
	{
	}
	/// <summary>
	/// Boxes the TextAlignment enum under Label.TextAlignment. Setting the same attribute twice
	/// adds a second entry rather than replacing the first.
	/// </summary>
	public override StackAllocatedCollections.StackList.StackList<ScalarAttribute> Invoke(TextAlignment param,StackAllocatedCollections.StackList.StackList<ScalarAttribute> stackList)
	{
		ScalarAttributeDefinitions.SimpleScalarAttributeDefinition<TextAlignment> scalarAttributeDefinition=Fabulous.Eto.Label.TextAlignment;
		return StackAllocatedCollections.StackList.StackList<ScalarAttribute>.add(ref stackList,new ScalarAttribute(scalarAttributeDefinition.Key,param,0UL));
	}
	internal static readonly EntryLabelTextAlignment Instance=new EntryLabelTextAlignment();
}
[System.Serializable]
internal sealed partial class EntryLabelHorizontalAlignIdentity : FSharpFunc<StackAllocatedCollections.StackList.StackList<ScalarAttribute>,StackAllocatedCollections.StackList.StackList<ScalarAttribute>>
{
	/// <summary>
	/// Parameterless constructor with an empty body, like those of the other identity classes.
	/// </summary>
	[System.Diagnostics.DebuggerNonUserCode]
	internal EntryLabelHorizontalAlignIdentity()
	{
	}
}
}
