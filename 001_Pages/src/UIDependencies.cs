/// <summary>
/// Defines Dependencies, an immutable F# record bundling fourteen values that the UI receives from
/// its host. Most values are functions, many of them returning F# Async computations that do
/// nothing until run. One function is wrapped in an option, and the record also holds a segment
/// list and a pair of doubles. The constructor fills every field once, and afterwards each value is
/// only read through its property.
/// </summary>
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
public static class UIDependencies
{
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
  [global::System.Serializable]
  public sealed class Dependencies
  {
    /// <summary>
    /// Backing field for PickFolderAsync. Like every backing field here it is set only by the
    /// constructor.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpOption<string>>> pickFolderAsync;

    /// <summary>
    /// The number after Field gives this value's position in the constructor and the record field
    /// order seen by F# reflection. Given unit, it returns an Async yielding an optional string, so
    /// callers must handle None, which F# represents as null.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpOption<string>>> PickFolderAsync
    {
      get
      {
        return this.pickFolderAsync;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<string, global::WelsaRen.Streams.IStream>>>> pickFilesAsync;

    /// <summary>
    /// Given unit, it returns an Async yielding a list of (string, IStream) pairs; an empty F# list
    /// is a valid result.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<string, global::WelsaRen.Streams.IStream>>>> PickFilesAsync
    {
      get
      {
        return this.pickFilesAsync;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>> shareAsync;

    /// <summary>
    /// The function itself is optional, so callers must check for Some before calling; None is
    /// stored as null. When present it takes two strings, curried, and returns Async&lt;unit&gt;.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
    public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>> ShareAsync
    {
      get
      {
        return this.shareAsync;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> copyAsync;

    /// <summary>
    /// Takes one string and returns Async&lt;unit&gt;; its effect happens only when that Async is
    /// run.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
    public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> CopyAsync
    {
      get
      {
        return this.copyAsync;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> toast;

    /// <summary>
    /// Synchronous: it takes a string and returns unit at once, unlike the Async-returning members.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
    public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> Toast
    {
      get
      {
        return this.toast;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<bool>>> confirmAsync;

    /// <summary>
    /// Curried over two strings; the Async yields a bool.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
    public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<bool>>> ConfirmAsync
    {
      get
      {
        return this.confirmAsync;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>> message;

    /// <summary>
    /// Curried over two strings and returns Async&lt;unit&gt;, so unlike ConfirmAsync it yields no
    /// answer.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 6)]
    public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>> Message
    {
      get
      {
        return this.message;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<string>>> promptAsync;

    /// <summary>
    /// Curried over two strings; the Async yields a string.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 7)]
    public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<string>>> PromptAsync
    {
      get
      {
        return this.promptAsync;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string[], global::Microsoft.FSharp.Control.FSharpAsync<string>>> selectionAsync;

    /// <summary>
    /// Curried: a string, then an array of strings, and the Async yields a string.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 8)]
    public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string[], global::Microsoft.FSharp.Control.FSharpAsync<string>>> SelectionAsync
    {
      get
      {
        return this.selectionAsync;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> downloadLatestVersion;

    /// <summary>
    /// Synchronous unit-to-unit function; the caller learns nothing of its outcome except through
    /// an exception.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 9)]
    public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> DownloadLatestVersion
    {
      get
      {
        return this.downloadLatestVersion;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::Microsoft.FSharp.Collections.FSharpList<string> url;

    /// <summary>
    /// Same list-of-strings type as the result of Feliz.Router.Url.currentUrl; it is fixed once the
    /// record is built.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 10)]
    public global::Microsoft.FSharp.Collections.FSharpList<string> Url
    {
      get
      {
        return this.url;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<global::Shared.Icon, global::Eto.Drawing.Image>> getIcon;

    /// <summary>
    /// Curried: a string, then a Shared.Icon, returning an Eto Image.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 11)]
    public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<global::Shared.Icon, global::Eto.Drawing.Image>> GetIcon
    {
      get
      {
        return this.getIcon;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> openUrlInBrowser;

    /// <summary>
    /// Synchronous, from string to unit.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 12)]
    public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> OpenUrlInBrowser
    {
      get
      {
        return this.openUrlInBrowser;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::System.Tuple<double, double> initialWindowSize;

    /// <summary>
    /// Pair of doubles, the same type as AppState.windowSize.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 13)]
    public global::System.Tuple<double, double> InitialWindowSize
    {
      get
      {
        return this.initialWindowSize;
      }
    }

    /// <summary>
    /// Stores each argument as given, in field-index order, with no null checks. A null function is
    /// kept and only throws when the code invokes it.
    /// </summary>
    public Dependencies(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpOption<string>>> pickFolderAsync, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<string, global::WelsaRen.Streams.IStream>>>> pickFilesAsync, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>> shareAsync, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> copyAsync, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> toast, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<bool>>> confirmAsync, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>> message, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Control.FSharpAsync<string>>> promptAsync, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string[], global::Microsoft.FSharp.Control.FSharpAsync<string>>> selectionAsync, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> downloadLatestVersion, global::Microsoft.FSharp.Collections.FSharpList<string> url, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<global::Shared.Icon, global::Eto.Drawing.Image>> getIcon, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> openUrlInBrowser, global::System.Tuple<double, double> initialWindowSize)
    {
      this.pickFolderAsync = pickFolderAsync;
      this.pickFilesAsync = pickFilesAsync;
      this.shareAsync = shareAsync;
      this.copyAsync = copyAsync;
      this.toast = toast;
      this.confirmAsync = confirmAsync;
      this.message = message;
      this.promptAsync = promptAsync;
      this.selectionAsync = selectionAsync;
      this.downloadLatestVersion = downloadLatestVersion;
      this.url = url;
      this.getIcon = getIcon;
      this.openUrlInBrowser = openUrlInBrowser;
      this.initialWindowSize = initialWindowSize;
    }

    public override string ToString()
    {
      // Uses F# %+A structured formatting on the whole record, so the text names each field.
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::UIDependencies.Dependencies, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::UIDependencies.Dependencies, string>, global::Microsoft.FSharp.Core.Unit, string, string>("%+A")).Invoke(this);
    }
  }
}
