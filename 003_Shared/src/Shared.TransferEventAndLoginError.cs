/*
 * Defines two closed choice types used across the program: TransferFileEventType, whose four cases
 * Begin, Failed, Success and Paused each carry the data for one step of a file transfer, and
 * LoginError, whose single case is handed out as one shared instance. Each TransferFileEventType
 * case is a nested subclass created through a static New* factory, and that factory fixes an
 * integer tag. The Is* properties, Tag, equality and ordering all read that tag. When two values
 * have the same tag, ordering and hashing go to App.Comparison.SharedComparers, while
 * Equals(TransferFileEventType) compares the fields itself. ToString and the debugger display both
 * format through FSharp.Core's printf machinery.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;

namespace Shared {
  /// <summary>
  /// Abstract base of the union. Every field is readonly and every constructor is internal, so code
  /// outside the assembly can only get values from the New* factories.
  /// </summary>
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
  [Serializable]
  [global::Microsoft.FSharp.Core.RequireQualifiedAccess]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
  public abstract class TransferFileEventType : IEquatable<TransferFileEventType>, IStructuralEquatable, IComparable<TransferFileEventType>, IComparable, IStructuralComparable {
    
    /// <summary>
    /// Case discriminator: 0 is Begin, 1 is Failed, 2 is Success and 3 is Paused. Each nested
    /// subclass passes its own constant to the base constructor, so a tag always matches the
    /// runtime subclass, and the downcasts in Equals depend on that.
    /// </summary>
    [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    
    [DebuggerNonUserCode]
    [CompilerGenerated]
    internal TransferFileEventType(int _tag) {
      this._tag = _tag;
    }
    
    /// <summary>
    /// Builds a Begin case (tag 0) that stores the start time unchanged.
    /// </summary>
    [CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
    public static TransferFileEventType NewBegin(global::System.DateTime _startTime) {
      return new global::Shared.TransferFileEventType.Begin(_startTime);
    }
    
    /// <summary>
    /// Each case test compares Tag with the number its factory uses, so exactly one of the four
    /// tests is true for any instance.
    /// </summary>
    [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsBegin {
      [DebuggerNonUserCode]
      get {
        return this.Tag == 0;
      }
    }
    
    /// <summary>
    /// Builds a Failed case (tag 1). The message and stack trace are stored as given, null
    /// included, and Equals compares them by value.
    /// </summary>
    [CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
    public static TransferFileEventType NewFailed(string _message, string _stackTrace) {
      return new global::Shared.TransferFileEventType.Failed(_message, _stackTrace);
    }
    
    [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsFailed {
      [DebuggerNonUserCode]
      get {
        return this.Tag == 1;
      }
    }
    
    /// <summary>
    /// Builds a Success case (tag 2) from an end time and a 64-bit bps value. There is no range
    /// check, so zero or negative values are stored as passed.
    /// </summary>
    [CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
    public static TransferFileEventType NewSuccess(global::System.DateTime _endTime, long _bps) {
      return new global::Shared.TransferFileEventType.Success(_endTime, _bps);
    }
    
    [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsSuccess {
      [DebuggerNonUserCode]
      get {
        return this.Tag == 2;
      }
    }
    
    /// <summary>
    /// Builds a Paused case (tag 3) that records when the transfer paused.
    /// </summary>
    [CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 3)]
    public static TransferFileEventType NewPaused(global::System.DateTime _pausedTime) {
      return new global::Shared.TransferFileEventType.Paused(_pausedTime);
    }
    
    [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsPaused {
      [DebuggerNonUserCode]
      get {
        return this.Tag == 3;
      }
    }
    
    [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public int Tag {
      [DebuggerNonUserCode]
      get {
        return this._tag;
      }
    }
    
    /// <summary>
    /// Text the debugger shows for an instance. It comes from FSharp.Core structured formatting,
    /// using a format string separate from the one ToString uses.
    /// </summary>
    [SpecialName]
    [DebuggerNonUserCode]
    [CompilerGenerated]
    internal object __DebugDisplay() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TransferFileEventType, string>>(new PrintfFormat<FSharpFunc<TransferFileEventType, string>, Unit, string, string>("%+0.8A")).Invoke(this);
    }
    
    /// <summary>
    /// Prints the case name and its fields through the %+A structured formatter, so the output
    /// follows the shape of the union.
    /// </summary>
    public override string ToString() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TransferFileEventType, string>>(new PrintfFormat<FSharpFunc<TransferFileEventType, string>, Unit, string, string, TransferFileEventType>("%+A")).Invoke(this);
    }
    
    /// <summary>
    /// Compares the case first and hands same-case ordering to SharedComparers. A null argument
    /// returns 1, so this instance sorts after null.
    /// </summary>
    public int CompareTo(TransferFileEventType obj) {
      if (this == null) {
        return obj == null ? 0 : -1;
      } else if (obj == null) {
        return 1;
      } else {
        int tag = this._tag;
        int otherTag = obj._tag;
        // Different cases compare by the difference of their tags, which gives the order Begin <
        // Failed < Success < Paused. For example, Begin (0) against Success (2) gives 0 - 2 = -2,
        // so callers should test only the sign of the result.
        return tag == otherTag ? global::App.Comparison.SharedComparers.CompareTransferFileEvents(this, obj, null) : tag - otherTag;
      }
    }
    
    /// <summary>
    /// Casts before comparing, so an object of another type throws InvalidCastException. A null
    /// object casts without error.
    /// </summary>
    public int CompareTo(object obj) {
      return this.CompareTo((TransferFileEventType)obj);
    }
    
    /// <summary>
    /// Uses the same tag-first rule as the typed overload, but same-case ordering goes to
    /// CompareTransferFileEventsDirect. The comp argument is not passed on.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) {
      TransferFileEventType y = (TransferFileEventType)obj;
      if (this == null) {
        return y == null ? 0 : -1;
      } else if (y == null) {
        return 1;
      } else {
        int tag = this._tag;
        int otherTag = y._tag;
        return tag == otherTag ? global::App.Comparison.SharedComparers.CompareTransferFileEventsDirect(this, y, null) : tag - otherTag;
      }
    }
    
    /// <summary>
    /// Hashing is done entirely by SharedComparers.HashTransferFileEvent with the comparer it is
    /// given. It has to agree with Equals so that equal events hash alike.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) {
      return this == null ? 0 : global::App.Comparison.SharedComparers.HashTransferFileEvent(comp, this, null);
    }
    
    /// <summary>
    /// Uses FSharp.Core's generic equality comparer, so the plain hash matches the structural one.
    /// </summary>
    public sealed override int GetHashCode() {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    
    /// <summary>
    /// Structural equality is delegated to SharedComparers.EqualTransferFileEvents. Because comp is
    /// not passed on, a custom comparer changes nothing here.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) {
      return this == null ? obj == null : global::App.Comparison.SharedComparers.EqualTransferFileEvents(this, obj, null);
    }
    
    /// <summary>
    /// Compares fields inline instead of calling SharedComparers. Two events are equal only when
    /// their tags match and every field of that case matches.
    /// </summary>
    public bool Equals(TransferFileEventType obj) {
      if (this == null) {
        if (obj == null) {
          return true;
        } else {
          return false;
        }
      } else if (obj == null) {
        return false;
      } else {
        int tag = this._tag;
        int otherTag = obj._tag;
        // The tag check runs before any cast, so the downcasts below never get a mismatched
        // subclass.
        if (tag != otherTag) {
          return false;
        } else {
          switch (this.Tag) {
            case 1: {
              TransferFileEventType.Failed _obj = (TransferFileEventType.Failed)this;
              TransferFileEventType.Failed _obj0 = (TransferFileEventType.Failed)obj;
              // string.Equals is ordinal and accepts nulls, so two null messages are equal but a
              // null and an empty string are not. The stack trace is compared only when the
              // messages match.
              return string.Equals(_obj._message, _obj0._message) ? string.Equals(_obj._stackTrace, _obj0._stackTrace) : false;
            }
            case 2: {
              TransferFileEventType.Success _obj = (TransferFileEventType.Success)this;
              TransferFileEventType.Success _obj0 = (TransferFileEventType.Success)obj;
              // DateTime.Equals compares only ticks, so end times with equal ticks but different
              // Kind count as equal. The bps values must also match exactly.
              return global::System.DateTime.Equals(_obj._endTime, _obj0._endTime) ? _obj._bps == _obj0._bps : false;
            }
            case 3: {
              TransferFileEventType.Paused _obj = (TransferFileEventType.Paused)this;
              TransferFileEventType.Paused _obj0 = (TransferFileEventType.Paused)obj;
              return global::System.DateTime.Equals(_obj._pausedTime, _obj0._pausedTime);
            }
            // Tag 0 falls through to default, which handles Begin. A tag without its own branch
            // would reach this cast and throw InvalidCastException.
            default: {
              TransferFileEventType.Begin _obj = (TransferFileEventType.Begin)this;
              TransferFileEventType.Begin _obj0 = (TransferFileEventType.Begin)obj;
              return global::System.DateTime.Equals(_obj._startTime, _obj0._startTime);
            }
          }
        }
      }
    }
    
    /// <summary>
    /// Null or any object that is not a TransferFileEventType gives false instead of an exception.
    /// </summary>
    public sealed override bool Equals(object obj) {
      TransferFileEventType other = obj as TransferFileEventType;
      return other == null ? false : this.Equals(other);
    }

    /// <summary>
    /// Begin case: holds only the start time, read through startTime.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(global::Shared.TransferFileEventType.BeginDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Begin : TransferFileEventType {
      
      
      [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly global::System.DateTime _startTime;
      
      [DebuggerNonUserCode]
      [CompilerGenerated]
      internal Begin(global::System.DateTime _startTime) : 
          base(0) {
        this._startTime = _startTime;
      }
      
      [CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public global::System.DateTime startTime {
        [DebuggerNonUserCode]
        get {
          return this._startTime;
        }
      }
    }

    /// <summary>
    /// Failed case: keeps message and stackTrace as separate strings, and equality checks both.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(global::Shared.TransferFileEventType.FailedDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Failed : TransferFileEventType {
      
      
      [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly string _message;
      
      [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly string _stackTrace;
      
      [DebuggerNonUserCode]
      [CompilerGenerated]
      internal Failed(string _message, string _stackTrace) : 
          base(1) {
        this._message = _message;
        this._stackTrace = _stackTrace;
      }
      
      [CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public string message {
        [DebuggerNonUserCode]
        get {
          return this._message;
        }
      }
      
      [CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 1)]
      [DebuggerNonUserCode]
      public string stackTrace {
        [DebuggerNonUserCode]
        get {
          return this._stackTrace;
        }
      }
    }

    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(global::Shared.TransferFileEventType.SuccessDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Success : TransferFileEventType {
      
      
      [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly global::System.DateTime _endTime;
      
      /// <summary>
      /// Stored exactly as NewSuccess received it; ordering and hashing of it are left to
      /// SharedComparers.
      /// </summary>
      [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly long _bps;
      
      [DebuggerNonUserCode]
      [CompilerGenerated]
      internal Success(global::System.DateTime _endTime, long _bps) : 
          base(2) {
        this._endTime = _endTime;
        this._bps = _bps;
      }
      
      [CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
      [DebuggerNonUserCode]
      public global::System.DateTime endTime {
        [DebuggerNonUserCode]
        get {
          return this._endTime;
        }
      }
      
      [CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 1)]
      [DebuggerNonUserCode]
      public long bps {
        [DebuggerNonUserCode]
        get {
          return this._bps;
        }
      }
    }

    /// <summary>
    /// Paused case: holds only the moment the pause was recorded.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(global::Shared.TransferFileEventType.PausedDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Paused : TransferFileEventType {
      
      
      [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal readonly global::System.DateTime _pausedTime;
      
      [DebuggerNonUserCode]
      [CompilerGenerated]
      internal Paused(global::System.DateTime _pausedTime) : 
          base(3) {
        this._pausedTime = _pausedTime;
      }
      
      [CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 0)]
      [DebuggerNonUserCode]
      public global::System.DateTime pausedTime {
        [DebuggerNonUserCode]
        get {
          return this._pausedTime;
        }
      }
    }

    /// <summary>
    /// Debugger proxy for Begin, named by the DebuggerTypeProxy attribute on that case. It reads
    /// the wrapped instance's fields directly, and its property names are what the debugger lists.
    /// </summary>
    [SpecialName]
    [CompilerGenerated]
    internal class BeginDebugView {
      
      
      [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::Shared.TransferFileEventType.Begin _obj;
      
      [DebuggerNonUserCode]
      [CompilerGenerated]
      public BeginDebugView(global::Shared.TransferFileEventType.Begin obj) {
        this._obj = obj;
      }
      
      [CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public global::System.DateTime startTime {
        [DebuggerNonUserCode]
        get {
          return this._obj._startTime;
        }
      }
    }

    /// <summary>
    /// Debugger proxy for Failed that shows the message and stack trace of the wrapped instance.
    /// </summary>
    [SpecialName]
    [CompilerGenerated]
    internal class FailedDebugView {
      
      
      [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::Shared.TransferFileEventType.Failed _obj;
      
      [DebuggerNonUserCode]
      [CompilerGenerated]
      public FailedDebugView(global::Shared.TransferFileEventType.Failed obj) {
        this._obj = obj;
      }
      
      [CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public string message {
        [DebuggerNonUserCode]
        get {
          return this._obj._message;
        }
      }
      
      [CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 1)]
      [DebuggerNonUserCode]
      public string stackTrace {
        [DebuggerNonUserCode]
        get {
          return this._obj._stackTrace;
        }
      }
    }

    /// <summary>
    /// Debugger proxy for Success that shows the end time and bps of the wrapped instance.
    /// </summary>
    [SpecialName]
    [CompilerGenerated]
    internal class SuccessDebugView {
      
      
      [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::Shared.TransferFileEventType.Success _obj;
      
      [DebuggerNonUserCode]
      [CompilerGenerated]
      public SuccessDebugView(global::Shared.TransferFileEventType.Success obj) {
        this._obj = obj;
      }
      
      [CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
      [DebuggerNonUserCode]
      public global::System.DateTime endTime {
        [DebuggerNonUserCode]
        get {
          return this._obj._endTime;
        }
      }
      
      [CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 1)]
      [DebuggerNonUserCode]
      public long bps {
        [DebuggerNonUserCode]
        get {
          return this._obj._bps;
        }
      }
    }

    /// <summary>
    /// Debugger proxy for Paused that shows the pause time of the wrapped instance.
    /// </summary>
    [SpecialName]
    [CompilerGenerated]
    internal class PausedDebugView {
      
      
      [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::Shared.TransferFileEventType.Paused _obj;
      
      [DebuggerNonUserCode]
      [CompilerGenerated]
      public PausedDebugView(global::Shared.TransferFileEventType.Paused obj) {
        this._obj = obj;
      }
      
      [CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 0)]
      [DebuggerNonUserCode]
      public global::System.DateTime pausedTime {
        [DebuggerNonUserCode]
        get {
          return this._obj._pausedTime;
        }
      }
    }
  }

  /// <summary>
  /// Single-case union for a failed login. Because UsernameOrPasswordIncorrect is the only case,
  /// any two non-null LoginError values are equal and compare as 0.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [CompilationMapping(SourceConstructFlags.SumType)]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  public sealed class LoginError : IEquatable<LoginError>, IStructuralEquatable, IComparable<LoginError>, IComparable, IStructuralComparable {
    /// <summary>
    /// The internal constructor keeps outside code from creating instances; they use the shared one
    /// in _unique_UsernameOrPasswordIncorrect.
    /// </summary>
    [DebuggerNonUserCode]
    [CompilerGenerated]
    internal LoginError() {
    }
    
    /// <summary>
    /// Returns the one cached instance on every call instead of allocating a new one.
    /// </summary>
    [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public static LoginError UsernameOrPasswordIncorrect {
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      get {
        return LoginError._unique_UsernameOrPasswordIncorrect;
      }
    }
    
    /// <summary>
    /// Always 0 because the union has only one case.
    /// </summary>
    [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public int Tag {
      [DebuggerNonUserCode]
      get {
        return 0;
      }
    }
    
    [SpecialName]
    [DebuggerNonUserCode]
    [CompilerGenerated]
    internal object __DebugDisplay() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<LoginError, string>>(new PrintfFormat<FSharpFunc<LoginError, string>, Unit, string, string>("%+0.8A")).Invoke(this);
    }
    
    public override string ToString() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<LoginError, string>>(new PrintfFormat<FSharpFunc<LoginError, string>, Unit, string, string, LoginError>("%+A")).Invoke(this);
    }
    
    /// <summary>
    /// Created once when the type is initialized; the property above hands out this reference.
    /// </summary>
    [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly LoginError _unique_UsernameOrPasswordIncorrect = new global::Shared.LoginError();
    
    /// <summary>
    /// Null sorts before any instance, and two non-null values compare as 0 because they carry no
    /// data to compare.
    /// </summary>
    public int CompareTo(LoginError obj) {
      return this == null ? obj == null ? 0 : -1 : obj == null ? 1 : 0;
    }
    
    public int CompareTo(object obj) {
      return this.CompareTo((LoginError) obj);
    }
    
    /// <summary>
    /// Casts first, so an argument that is not a LoginError throws InvalidCastException. The comp
    /// argument is unused.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) {
      LoginError x = (LoginError) obj;
      return this == null ? x == null ? 0 : -1 : x == null ? 1 : 0;
    }
    
    /// <summary>
    /// Every instance hashes to 0, which agrees with every instance being equal.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) {
      return this == null ? 0 : 0;
    }
    
    public sealed override int GetHashCode() {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    
    /// <summary>
    /// Returns true for any LoginError argument and false for null or an object of another type.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) {
      return this == null ? obj == null : obj is LoginError;
    }
    
    /// <summary>
    /// Any non-null LoginError is equal to this one.
    /// </summary>
    public bool Equals(LoginError obj) {
      return this == null ? obj == null : obj != null;
    }
    
    /// <summary>
    /// Null and non-LoginError objects return false before the typed overload is called.
    /// </summary>
    public sealed override bool Equals(object obj) {
      LoginError other = obj as LoginError;
      return other == null ? false : this.Equals(other);
    }
  }
}
