using System;
using Fabulous;
using Eto.Forms;
using System.IO;

using static Fabulous.ScalarAttributeDefinitions;
using Fabulous.StackAllocatedCollections.StackList;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Urls;

  public static partial class View
    {

      public static StackList<ScalarAttribute> splitterOnPositionChangeCompleted(FSharpFunc<global::Eto.Forms.Splitter, FSharpFunc<global::System.EventArgs, Types.Msg>> param, StackList<ScalarAttribute> stackList)
      {
        // The attribute is tied to PositionChangeCompleted, so this handler responds to that event
        // rather than to every position update.
        var struct0 = Fabulous.Eto.Splitter.PositionChangeCompleted;
        // This adapts the curried F# handler into a two-argument function that returns object, so
        // it can be stored as the attribute value. The splitter and event arguments are passed
        // through unchanged.
        var protoValue = FuncConvert.FromFunc<global::Eto.Forms.Splitter, global::System.EventArgs, object>((a, b) => FSharpFunc<global::Eto.Forms.Splitter, global::System.EventArgs>.InvokeFast<Types.Msg>(param, a, b));
        return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(struct0.Key, protoValue, 0UL));
      }
      public static object invokeIntEventHandler(FSharpFunc<int, FSharpFunc<global::System.EventArgs, Types.Msg>> f, int a, global::System.EventArgs b)
      {
        return FSharpFunc<int, global::System.EventArgs>.InvokeFast<Types.Msg>(f, a, b);
      }

      public static WidgetAttribute splitterPanel1(WidgetBuilder<Types.Msg, Fabulous.Eto.IStackLayout> param)
      {
        // Compile turns the builder into a widget at this point, so later changes to the builder
        // do not reach this attribute.
        return new WidgetAttribute(Fabulous.Eto.Splitter.Panel1.Key, param.Compile());
      }
       public static WidgetAttribute splitterPanel2(WidgetBuilder<Types.Msg, Fabulous.Eto.IStackLayout> param)
      {
        return new WidgetAttribute(Fabulous.Eto.Splitter.Panel2.Key, param.Compile());
      }
    
      public static WidgetAttribute controlCursor(WidgetBuilder<Types.Msg, Fabulous.Eto.ICursor> param)
      {
        return new WidgetAttribute(Fabulous.Eto.Control.Cursor.Key, param.Compile());
      }

      public static FSharpOption<WidgetAttribute> keepWidgetAttribute(FSharpOption<WidgetAttribute> x)
      {
        // This returns the option as given, including None.
        return x;
      }

#if TOP_LAYOUT // on_item_changed wraps pages in topLayout, which is not in the tree
      public static WidgetBuilder<Types.Msg, Fabulous.Eto.IControl> on_item_changed(Types.Model model, WidgetBuilder<Types.Msg, Fabulous.Eto.IStackLayout> content)
      {

      // Header tags 0, 1 and 4 show the page content bare, without the shared top layout. Every
      // other tag wraps it through topLayout with a null third argument.
      switch (model.CurrentUrl.Tag)
      {
        case Global.Url.Tags.Login:
        case Global.Url.Tags.SignUp:
        case Global.Url.Tags.Setup:

                 // This rebuilds the builder from the same key and attributes, only retyping it
                 // from a stack layout to a plain control.
                 return new WidgetBuilder<Types.Msg, Fabulous.Eto.IControl>(content.Key, content.Attributes);  

        default:   return View.topLayout(model, content, null);

      }


      }
#endif
           public static Types.Msg MapMessage_Preview_Msg(Pages.Preview.Types.Msg arg0)
        {
            return Types.Msg.NewPreviewMsg(arg0);
        }
        public static Types.Msg MapMessage_Editor_Msg(Unit arg0)
        {
            return Types.Msg.NewEditorMsg(arg0);
        }

      public static StackList<ScalarAttribute> menuOnbutton_logic_0(StackList<ScalarAttribute> stackList)
      {
        // This returns the list unchanged and adds no attribute.
        return Microsoft.FSharp.Core.Operators.Identity(stackList);
      }
      public static StackList<ScalarAttribute> menuBarOntrim(bool param, StackList<ScalarAttribute> stackList)
      {
        // Booleans travel in the numeric slot as 1 or 0 with a null boxed value. Code reading the
        // attribute must look at the number, not the object.
        return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(Fabulous.Eto.MenuBar.Trim.Key, null, param ? 1UL : 0UL));
      }
      public static StackList<ScalarAttribute> menuBarOninclude_system_items(MenuBarSystemItems param, StackList<ScalarAttribute> stackList)
      {
        // Non-boolean values are boxed into the object slot, and the numeric slot stays 0.
        return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(Fabulous.Eto.MenuBar.IncludeSystemItems.Key, param, 0UL));
      }

      public static StackList<ScalarAttribute> buttonMenuItemOntrim(bool param, StackList<ScalarAttribute> stackList)
      {
        return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(Fabulous.Eto.ButtonMenuItem.Trim.Key, null, param ? 1UL : 0UL));
      }
      public static StackList<ScalarAttribute> buttonMenuItemOnimage(global::Eto.Drawing.Image param, StackList<ScalarAttribute> stackList)
      {
        return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(Fabulous.Eto.ButtonMenuItem.Image.Key, param, 0UL));
      }

      public static StackList<ScalarAttribute> toolBarOndock(global::Eto.Forms.ToolBarDock param, StackList<ScalarAttribute> stackList)
      {
        return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(Fabulous.Eto.ToolBar.Dock.Key, param, 0UL));
      }
      public static StackList<ScalarAttribute> toolBarOntext_align(ToolBarTextAlign param, StackList<ScalarAttribute> stackList)
      {
        return StackList<ScalarAttribute>.add(ref stackList, new ScalarAttribute(Fabulous.Eto.ToolBar.TextAlign.Key, param, 0UL));
      }
      public static object toolItemOnclick(Eto.Forms.ToolItem a, EventArgs b)
      {
        // Every click navigates to the files page with an empty path list, whatever tool item or
        // event arguments arrive.
        return Types.Msg.NewNavigateTo(Global.Url.NewFiles(FSharpList<string>.Empty));
      }

      public static void applyViewSize(Types.Model model)
      {
        // The resize only runs when both values are zero or below. If either is positive, the
        // window keeps its size and nothing is printed.
        if (model.WindowSize.Item1 <= 0 && model.WindowSize.Item2 <= 0)
        {
          FSharpFunc<Tuple<double, double>, Unit> fSharpFunc = PrintfModule.PrintFormatLineToTextWriter<FSharpFunc<Tuple<double, double>, Unit>>(Console.Out, new PrintfFormat<FSharpFunc<Tuple<double, double>, Unit>, TextWriter, Unit, Unit, Tuple<double, double>>("Setting Size: %A"));
          Tuple<double, double> viewWidthHeight = model.WindowSize;
          double item = viewWidthHeight.Item1;
          double item2 = viewWidthHeight.Item2;
          fSharpFunc.Invoke(new Tuple<double, double>(item, item2));

    
          // The old and new sizes are printed around the assignment, so the order of these three
          // lines matters for reading the log.
          PrintfModule.PrintFormatLineToTextWriter<FSharpFunc<Eto.Drawing.Size, Unit>>(Console.Out, new PrintfFormat<FSharpFunc<Eto.Drawing.Size, Unit>, TextWriter, Unit, Unit, Eto.Drawing.Size>("Old Size: %A")).Invoke(form.Size);
          // The model stores the size as non-positive numbers, so each is negated before use:
          // (-800, -600) becomes a client size of 800 by 600. The cast to int drops any fraction.
          form.ClientSize = new Eto.Drawing.Size(-1*(int)model.WindowSize.Item1, -1*(int)model.WindowSize.Item2);
          PrintfModule.PrintFormatLineToTextWriter<FSharpFunc<Eto.Drawing.Size, Unit>>(Console.Out, new PrintfFormat<FSharpFunc<Eto.Drawing.Size, Unit>, TextWriter, Unit, Unit, Eto.Drawing.Size>("New Size: %A")).Invoke(form.Size);
      
        }
      }

      public static object windowOnShown(Types.Model model, Eto.Forms.Control a, EventArgs b)
      {
        return View.onWindowShown(model, a, b);
      }

      public static void quitApplication()
      {
          // This asks the running Eto application to quit, so an application instance must already
          // exist.
          Eto.Forms.Application.Instance.Quit();
      }

      public static object windowOnClosed(Window a, EventArgs b)
      {
          return View.onWindowClosed(a, b);
      }
      public static Types.Msg view_onresize(global::Eto.Drawing.Size s, global::System.EventArgs e)
      {
        // Only the width and height are kept; the event arguments are ignored.
        return Types.Msg.NewWindowResized(s.Width, s.Height);
      }
      public static object view_onresize_fun(FSharpFunc<global::Eto.Drawing.Size, FSharpFunc<global::System.EventArgs, Types.Msg>> f, global::Eto.Drawing.Size a, global::System.EventArgs b) 
      {
        return FSharpFunc<global::Eto.Drawing.Size, global::System.EventArgs>.InvokeFast<Types.Msg>(f, a, b);
      }

  
      /// <summary>
      /// This returns the list unchanged and adds no attribute.
      /// </summary>
      public static StackList<ScalarAttribute> menuBarOncontrols(StackList<ScalarAttribute> stackList)
      {
        return Microsoft.FSharp.Core.Operators.Identity(stackList);
      }

    }
