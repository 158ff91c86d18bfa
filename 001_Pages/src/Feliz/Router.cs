/*
 * Keeps an in-memory navigation history and turns navigation requests into commands that update it
 * and report the resulting URL. Each history entry pairs a list of path segments with a list of
 * query key/value pairs, newest first. The list lives in StartupCode.Routing.Router and is reached
 * through the urlHistory property. Cmd.navigate pushes an entry and Cmd.navigateBack pops one, but
 * only when the returned command is run; both then pass Url.currentUrl() to the urlChanged
 * callback. currentUrl renders the head entry as its segments plus, when there are query pairs,
 * one trailing "?k=v&..." segment built by FormatQueryParam.
 */
namespace Feliz
{
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
  public static class Router
  {
    /// <summary>
    /// The newest entry is at the head and the list starts empty. Reads and writes go straight to
    /// StartupCode.Routing.Router, so every user of this property shares one process-wide history.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    internal static global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<string>, global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<string, string>>>> urlHistory
    {
      get
      {
        return global::StartupCode.Routing.Router.urlHistory;
      }

      set
      {
        global::StartupCode.Routing.Router.urlHistory = value;
      }
    }

    /// <summary>
    /// Both navigation commands call this with the rendered current URL. It starts as
    /// NoOpUrlChanged, so until some code assigns another handler, navigation changes only the
    /// history.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    internal static global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<string>, global::Microsoft.FSharp.Core.Unit> urlChanged
    {
      get
      {
        return global::StartupCode.Routing.Router.urlChanged;
      }

      set
      {
        global::StartupCode.Routing.Router.urlChanged = value;
      }
    }

    /// <summary>
    /// Default urlChanged handler: it takes a URL and returns F# unit (null) without any other
    /// effect. Instance is one shared copy, so no new function object is allocated per use.
    /// </summary>
    [global::System.Serializable]
    internal sealed class NoOpUrlChanged : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<string>, global::Microsoft.FSharp.Core.Unit>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal NoOpUrlChanged()
      {
      }

      public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Collections.FSharpList<string> url)
      {
        return null;
      }

      internal static readonly global::Feliz.Router.NoOpUrlChanged Instance = new global::Feliz.Router.NoOpUrlChanged();
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static class router
    {
      /// <summary>
      /// True only when the history holds at least two entries, meaning there is an older entry to
      /// go back to. An F# list's TailOrNull is null only for the empty list, so the first check
      /// means one or more entries and the second means two or more.
      /// </summary>
      public static bool hasHistory()
      {
        global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<string>, global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<string, string>>>> forms = global::Feliz.Router.urlHistory;
        if ((object) forms.TailOrNull != null)
        {
          global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<string>, global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<string, string>>>> tuples = forms;
          // Trace: for [a] the tail is [], whose TailOrNull is null, so the result is false; for
          // [b; a] the tail is [a], whose TailOrNull is [], so the result is true.
          if ((object) tuples.TailOrNull.TailOrNull != null)
            return true;
        }
        return false;
      }

      /// <summary>
      /// Function object that accepts any value, discards it and returns unit; Instance is its
      /// single shared copy.
      /// </summary>
      [global::System.Serializable]
      internal sealed class Ignore : global::Microsoft.FSharp.Core.FSharpFunc<object, global::Microsoft.FSharp.Core.Unit>
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal Ignore()
        {
        }

        public override global::Microsoft.FSharp.Core.Unit Invoke(object value)
        {
          return null;
        }

        internal static readonly global::Feliz.Router.router.Ignore Instance = new global::Feliz.Router.router.Ignore();
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static class Cmd
    {
      /// <summary>
      /// When run, pushes the segments and query pairs as the newest history entry, then reports
      /// the new current URL.
      /// </summary>
      public static global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpFunc<TMsg, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.Unit>> navigate<TMsg>(global::Microsoft.FSharp.Collections.FSharpList<string> segments, global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<string, string>> queryParams)
      {
        // Calling navigate changes nothing by itself; it only builds a one-command list. The
        // history is touched when that command is run with a dispatch function. A repeated
        // navigate to the same URL adds another entry, because nothing compares against the head.
        // dispatch is handed to the notifier but never called, so no message reaches the update
        // loop from here.
        return global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpFunc<TMsg, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.Unit>>.Cons(global::Microsoft.FSharp.Core.FuncConvert.FromFunc<global::Microsoft.FSharp.Core.FSharpFunc<TMsg, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.Unit>(dispatch =>
        {
          // The history must change before the notifier runs, because the notifier reads the head
          // through Url.currentUrl(). Swapping these two lines would report the previous URL.
          global::Feliz.Router.urlHistory = global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<string>, global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<string, string>>>>.Cons(global::System.Tuple.Create(segments, queryParams), global::Feliz.Router.urlHistory);
          return global::Feliz.Router.Cmd.NotifyUrlChanged<TMsg>.Instance.Invoke(dispatch);
        }), global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpFunc<TMsg, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.Unit>>.Empty);
      }

      /// <summary>
      /// When run, drops the newest history entry if there is an older one, then reports the
      /// current URL again.
      /// </summary>
      public static global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpFunc<TMsg, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.Unit>> navigateBack<TMsg>()
      {
        // As with navigate, the work happens only when the returned command runs, and dispatch is
        // never called. Example: [c; b; a] becomes [b; a] and b's URL is reported. [a] stays [a]
        // and a's URL is reported again. With an empty history the callback receives the empty
        // list.
        return global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpFunc<TMsg, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.Unit>>.Cons(global::Microsoft.FSharp.Core.FuncConvert.FromFunc<global::Microsoft.FSharp.Core.FSharpFunc<TMsg, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.Unit>(dispatch =>
        {
          // The hasHistory guard stops Tail being taken on an empty list, which throws, and keeps
          // the oldest entry in place.
          if (global::Feliz.Router.router.hasHistory())
            global::Feliz.Router.urlHistory = global::Feliz.Router.urlHistory.Tail;
          return global::Feliz.Router.Cmd.RenotifyUrlChanged<TMsg>.Instance.Invoke(dispatch);
        }), global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpFunc<TMsg, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.Unit>>.Empty);
      }

      /// <summary>
      /// Command body for every navigate command of a given TMsg. It ignores dispatch and reads
      /// urlChanged at the moment it runs, so a handler assigned after the command was built is
      /// still used. Instance is one cached object per TMsg type.
      /// </summary>
      [global::System.Serializable]
      internal sealed class NotifyUrlChanged<TMsg> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpFunc<TMsg, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.Unit>
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal NotifyUrlChanged()
        {
        }

        public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.FSharpFunc<TMsg, global::Microsoft.FSharp.Core.Unit> dispatch)
        {
          return global::Feliz.Router.urlChanged.Invoke(global::Feliz.Router.Url.currentUrl());
        }

        internal static readonly global::Feliz.Router.Cmd.NotifyUrlChanged<TMsg> Instance = new global::Feliz.Router.Cmd.NotifyUrlChanged<TMsg>();
      }

      /// <summary>
      /// Used by navigateBack and has the same body as NotifyUrlChanged. The two are separate
      /// classes, so a change to one is not picked up by the other.
      /// </summary>
      [global::System.Serializable]
      internal sealed class RenotifyUrlChanged<TMsg> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpFunc<TMsg, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.Unit>
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal RenotifyUrlChanged()
        {
        }

        public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.FSharpFunc<TMsg, global::Microsoft.FSharp.Core.Unit> dispatch)
        {
          return global::Feliz.Router.urlChanged.Invoke(global::Feliz.Router.Url.currentUrl());
        }

        internal static readonly global::Feliz.Router.Cmd.RenotifyUrlChanged<TMsg> Instance = new global::Feliz.Router.Cmd.RenotifyUrlChanged<TMsg>();
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static class Url
    {
      /// <summary>
      /// Renders only the newest entry. With an empty history it returns the empty list, and with
      /// no query pairs it returns the stored segment list itself. Otherwise it returns a new list
      /// with one extra segment holding the whole query string.
      /// </summary>
      public static global::Microsoft.FSharp.Collections.FSharpList<string> currentUrl()
      {
        global::Microsoft.FSharp.Core.FSharpOption<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<string>, global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<string, string>>>> head = global::Microsoft.FSharp.Collections.ListModule.TryHead<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<string>, global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<string, string>>>>(global::Feliz.Router.urlHistory);
        if ((object) head == null)
          return global::Microsoft.FSharp.Collections.FSharpList<string>.Empty;
        global::Microsoft.FSharp.Core.FSharpOption<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<string>, global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<string, string>>>> forms = head;
        global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<string>, global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<string, string>>> tuples1 = forms.Value;
        global::Microsoft.FSharp.Collections.FSharpList<string> urlParts = tuples1.Item1;
        global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<string, string>> queryParams = tuples1.Item2;
        global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<string, string>> x = global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<string, string>>.Empty;
        // Example: segments [users; 42] with pairs [(tab, a b); (x, 1)] give [users; 42;
        // ?tab=a%20b&x=1]. Pairs keep their stored order and are joined with & after a single
        // leading ?. The empty test uses F# structural equality against the empty list.
        return !queryParams.Equals((object) x, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer) ? global::Microsoft.FSharp.Core.Operators.op_Append<string>(urlParts, global::Microsoft.FSharp.Collections.FSharpList<string>.Cons(string.Concat("?", global::Microsoft.FSharp.Core.StringModule.Concat("&", global::Microsoft.FSharp.Collections.ListModule.Map<global::System.Tuple<string, string>, string>(global::Feliz.Router.Url.FormatQueryParam.Instance, tuples1.Item2))), global::Microsoft.FSharp.Collections.FSharpList<string>.Empty)) : urlParts;
      }

      [global::System.Serializable]
      internal sealed class FormatSecondArg : global::Microsoft.FSharp.Core.FSharpFunc<string, string>
      {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpFunc<string, string> format;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal FormatSecondArg(global::Microsoft.FSharp.Core.FSharpFunc<string, string> format)
        {
          this.format = format;
        }

        public override string Invoke(string value)
        {
          return this.format.Invoke(value);
        }
      }

      [global::System.Serializable]
      internal sealed class FormatFirstArg : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, string>>
      {
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, string>> format;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal FormatFirstArg(global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, string>> format)
        {
          this.format = format;
        }

        public override global::Microsoft.FSharp.Core.FSharpFunc<string, string> Invoke(string key)
        {
          global::Microsoft.FSharp.Core.FSharpFunc<string, string> format = this.format.Invoke(key);
          return new global::Feliz.Router.Url.FormatSecondArg(format);
        }
      }

      /// <summary>
      /// Turns one (key, value) pair into key=value text for the query segment built in currentUrl.
      /// </summary>
      [global::System.Serializable]
      internal sealed class FormatQueryParam : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<string, string>, string>
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal FormatQueryParam()
        {
        }

        public override string Invoke(global::System.Tuple<string, string> tupledArg)
        {
          string key = tupledArg.Item1;
          string value = tupledArg.Item2;
          // Builds the "%s=%s" printf function, a curried function of two strings that returns the
          // formatted text.
          global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, string>> format = global::Microsoft.FSharp.Core.PrintfModule.PrintFormatToStringThen<global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, string>>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, string>>, global::Microsoft.FSharp.Core.Unit, string, string>("%s=%s"));
          // Only the value goes through Uri.EscapeDataString, which percent-encodes reserved
          // characters such as space, & and =; the key is inserted exactly as given. Example: (q,
          // a&b) gives q=a%26b. A null value makes EscapeDataString throw ArgumentNullException.
          string result = global::Microsoft.FSharp.Core.FSharpFunc<string, string>.InvokeFast<string>(new global::Feliz.Router.Url.FormatFirstArg(format), key, global::System.Uri.EscapeDataString(value));
          return result;
        }

        internal static readonly global::Feliz.Router.Url.FormatQueryParam Instance = new global::Feliz.Router.Url.FormatQueryParam();
      }
    }
  }
}
