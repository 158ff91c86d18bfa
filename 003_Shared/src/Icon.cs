/*
 * Icon is a closed set of icon choices in the shape of an F# union with twenty-one cases, two of
 * which carry a value: a string for FileIcon and a DeviceType for Device. The other nineteen carry
 * no data. The two data cases are built by NewFileIcon and NewDevice as instances of the nested
 * FileIcon and Device subclasses. Each data-free case is a single shared static instance, returned
 * by its property. Every instance holds an integer tag that the Is* properties, ordering, hashing
 * and equality read first; only for tags 0 and 1 do they cast to the subclass and go on to its
 * value.
 */
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Shared {
    /// <summary>
    /// RequireQualifiedAccess makes F# callers write Icon.Refresh rather than a bare Refresh. The
    /// DebuggerDisplay string comes from __DebugDisplay, so debuggers show the F# structured text
    /// of the value.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [RequireQualifiedAccess]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public class Icon: IEquatable<Icon>, IStructuralEquatable, IComparable<Icon>, IComparable, IStructuralComparable {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Icon _unique_Refresh = new Icon(2);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Icon _unique_Check = new Icon(3);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Icon _unique_Delete = new Icon(4);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Icon _unique_Close = new Icon(5);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Icon _unique_Link = new Icon(6);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Icon _unique_Add = new Icon(7);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Icon _unique_Download = new Icon(8);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Icon _unique_Open = new Icon(9);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Icon _unique_Devices = new Icon(10);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Icon _unique_Group = new Icon(11);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Icon _unique_Settings = new Icon(12);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Icon _unique_Folder = new Icon(13);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Icon _unique_Share = new Icon(14);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Icon _unique_ThreeDotsMenu = new Icon(15);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Icon _unique_Search = new Icon(16);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Icon _unique_Play = new Icon(17);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Icon _unique_Pause = new Icon(18);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Icon _unique_Home = new Icon(19);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Icon _unique_User = new Icon(20);

        [DebuggerNonUserCode]
        internal Icon(int _tag) {
            this._tag = _tag;
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static Icon NewFileIcon(string item) {
            return new Icon.FileIcon(item);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsFileIcon => Tag == 0;

        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static Icon NewDevice(DeviceType item) {
            return new Icon.Device(item);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsDevice => Tag == 1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static Icon Refresh {
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            get => Icon._unique_Refresh;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsRefresh => this.Tag == 2;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static Icon Check {
            [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
            get => _unique_Check;
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsCheck => Tag == 3;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static Icon Delete {
            [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
            get => _unique_Delete;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsDelete => Tag == 4;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static Icon Close {
            [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
            get => _unique_Close;
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsClose => this.Tag == 5;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static Icon Link {
            [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
            get => _unique_Link;
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsLink => this.Tag == 6;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static Icon Add {
            [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
            get => _unique_Add;
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsAdd => this.Tag == 7;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static Icon Download {
            [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
            get => _unique_Download;
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsDownload => Tag == 8;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static Icon Open {
            [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
            get => _unique_Open;
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsOpen => Tag == 9;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static Icon Devices {
            [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
            get => Icon._unique_Devices;
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsDevices => this.Tag == 10;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static Icon Group {
            [CompilationMapping(SourceConstructFlags.UnionCase, 11)]
            get => _unique_Group;
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsGroup => Tag == 11;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static Icon Settings {
            [CompilationMapping(SourceConstructFlags.UnionCase, 12)]
            get => _unique_Settings;
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsSettings => Tag == 12;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static Icon Folder {
            [CompilationMapping(SourceConstructFlags.UnionCase, 13)]
            get => _unique_Folder;
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsFolder => Tag == 13;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static Icon Share {
            [CompilationMapping(SourceConstructFlags.UnionCase, 14)]
            get => _unique_Share;
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsShare => Tag == 14;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static Icon ThreeDotsMenu {
            [CompilationMapping(SourceConstructFlags.UnionCase, 15)]
            get => _unique_ThreeDotsMenu;
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsThreeDotsMenu => Tag == 15;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static Icon Search {
            [CompilationMapping(SourceConstructFlags.UnionCase, 16)]
            get => _unique_Search;
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsSearch => Tag == 16;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static Icon Play {
            [CompilationMapping(SourceConstructFlags.UnionCase, 17)]
            get => _unique_Play;
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsPlay => Tag == 17;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static Icon Pause {
            [CompilationMapping(SourceConstructFlags.UnionCase, 18)]
            get => _unique_Pause;
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsPause => Tag == 18;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static Icon Home {
            [CompilationMapping(SourceConstructFlags.UnionCase, 19)]
            get => _unique_Home;
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsHome => Tag == 19;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static Icon User {
            [CompilationMapping(SourceConstructFlags.UnionCase, 20)]
            get => _unique_User;
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsUser => Tag == 20;

        /// <summary>
        /// The case tags as constants, as the F# compiler emits them for a union.
        /// </summary>
        public static class Tags {
            /// <summary>
            /// These values must stay in step with the numbers passed to the static fields and the
            /// subclass constructors. The switch statements below test the literals 0 and 1, so
            /// editing a value here alone does not renumber the cases.
            /// </summary>
            public const int FileIcon = 0;
            public const int Device = 1;
            public const int Refresh = 2;
            public const int Check = 3;
            public const int Delete = 4;
            public const int Close = 5;
            public const int Link = 6;
            public const int Add = 7;
            public const int Download = 8;
            public const int Open = 9;
            public const int Devices = 10;
            public const int Group = 11;
            public const int Settings = 12;
            public const int Folder = 13;
            public const int Share = 14;
            public const int ThreeDotsMenu = 15;
            public const int Search = 16;
            public const int Play = 17;
            public const int Pause = 18;
            public const int Home = 19;
            public const int User = 20;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public int Tag => _tag;

        [SpecialName]
        [DebuggerNonUserCode]
        internal string __DebugDisplay() {
            return ((FSharpFunc<Icon, string>)
                (ExtraTopLevelOperators.PrintFormatToString(
                    new PrintfFormat<FSharpFunc<Icon, string>, Unit, string, string, string>("%+0.8A")))).Invoke(this);
        }

        public override string ToString() {
            // Uses F# structured "%+A" formatting, so data cases print with their value and
            // data-free cases print by case name.
            return ((FSharpFunc<Icon, string>)
                (ExtraTopLevelOperators.PrintFormatToString(
                    new PrintfFormat<FSharpFunc<Icon, string>, Unit, string, string, Icon>("%+A")))).Invoke(this);
        }

        /// <summary>
        /// Orders first by tag, then by value within the two data cases. All data-free cases with
        /// the same tag compare equal.
        /// </summary>
        public int CompareTo(Icon obj) {
            if (this == null) {
                if (((object)obj) == null) {
                    return 0;
                } else {
                    return -1;
                }
            } else {
                // A null argument sorts before any instance, so this returns 1.
                if (((object)obj) == null) {
                    return 1;
                } else {
                    // Tags range from 0 to 20, so the difference cannot overflow. For example,
                    // Refresh (2) against Add (7) gives -5, and Add against Refresh gives 5.
                    int num = _tag - obj._tag;
                    if (num == 0) {
                        // Only tags 0 and 1 have a value to compare. Any other equal-tag pair
                        // falls out of the switch and returns num, which is 0.
                        switch (this.Tag) {
                            case 0: {
                                Icon.FileIcon fileIcon = (Icon.FileIcon)(object)this;
                                Icon.FileIcon fileIcon2 = (Icon.FileIcon)(object)obj;
                                // Ordinal comparison goes by character codes and ignores culture.
                                // For example, "Zeta" sorts before "alpha" because 'Z' (90) is
                                // less than 'a' (97).
                                return string.CompareOrdinal(fileIcon.item, fileIcon2.item);
                            }
                            case 1: {
                                Icon.Device device = (Icon.Device)(object)this;
                                Icon.Device device2 = (Icon.Device)(object)obj;
                                DeviceType item = device.item;
                                DeviceType item2 = device2.item;
                                // This parses as a ? 1 : (0 - b). It gives 1 when item is greater;
                                // otherwise it gives 0 minus (1 if less, else 0). For example,
                                // values 3 and 5 give 0 - 1 = -1, values 5 and 3 give 1, and equal
                                // values give 0.
                                int result = ((int)item > (int)item2) ? 1 : 0 - ((int)item < (int)item2 ? 1 : 0);
                                return result;
                            }
                        }
                    }

                    return num;
                }
            }
        }

        public int CompareTo(object obj) {
            // A non-Icon argument makes the cast throw InvalidCastException. A null argument
            // passes the cast and gets 1 from the typed overload.
            return this.CompareTo((Icon)obj);
        }

        /// <summary>
        /// Serves IStructuralComparable. The comparer argument is never used, so the result matches
        /// CompareTo(Icon) case by case, and a non-Icon argument throws at the cast.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) {
            Icon other = (Icon)obj;
            if (this == null) {
                if (((object)other) == null) {
                    return 0;
                } else {
                    return -1;
                }
            } else {
                if (((object)other) == null) {
                    return 1;
                } else {
                    int num = _tag - other._tag;
                    if (num == 0) {
                        switch (this.Tag) {
                            case 0: {
                                Icon.FileIcon fileIcon = (Icon.FileIcon)(object)this;
                                Icon.FileIcon fileIcon2 = (Icon.FileIcon)(object)other;
                                return string.CompareOrdinal(fileIcon.item, fileIcon2.item);
                            }
                            case 1: {
                                Icon.Device device = (Icon.Device)(object)this;
                                Icon.Device device2 = (Icon.Device)(object)other;
                                DeviceType item = device.item;
                                DeviceType item2 = device2.item;
                                int result = ((int)item > (int)item2) ? 1 : 0 - ((int)item < (int)item2 ? 1 : 0);
                                return result;
                            }
                        }
                    }

                    return num;
                }
            }
        }

        /// <summary>
        /// Serves IStructuralEquatable. The comparer argument is not used: the string's own
        /// GetHashCode and the enum's integer value are read directly.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
            if (this == null) {
                return 0;
            } else {
                int num = 0;
                switch (this.Tag) {
                    case 0: {
                        Icon.FileIcon fileIcon = (Icon.FileIcon)(object)this;
                        num = 0;
                        // num is 0 here, so the mixing term (0 << 6) + (0 >> 2) is 0. The hash is
                        // -1640531527 plus the string's hash, or exactly -1640531527 for a null
                        // string.
                        num = -1640531527 + ((fileIcon.item == null) ? 0 : fileIcon.item.GetHashCode()) + ((num << 6) + (num >> 2));
                        return num;
                    }
                    case 1: {
                        Icon.Device device = (Icon.Device)(object)this;
                        num = 1;
                        // With num = 1 the mixing term is (1 << 6) + (1 >> 2) = 64 + 0 = 64. So a
                        // Device whose DeviceType value is 2 hashes to -1640531527 + 66 =
                        // -1640531461. The addition wraps in unchecked arithmetic.
                        num = -1640531527 + ((int)device.item + ((num << 6) + (num >> 2)));
                        return num;
                    }
                    default:
                        // Data-free cases hash to their tag, 2 to 20. Equal values then share a
                        // hash, because Equals treats same-tag data-free cases as equal.
                        return this._tag;
                }
            }
        }

        public sealed override int GetHashCode() {
            // Sealed so the subclasses cannot change hashing. It goes through the comparer
            // overload, so both entry points give the same number and stay consistent with Equals.
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Structural equality for IStructuralEquatable. The comparer argument is ignored, and the
        /// logic matches Equals(Icon).
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) {
            if (this == null) {
                return ((object)obj) == null;
            } else {
                // The as cast turns a null or non-Icon argument into null, which then returns
                // false instead of throwing.
                Icon icon = obj as Icon;
                if (icon != null) {
                    if (this._tag == icon._tag) {
                        switch (this.Tag) {
                            case 0: {
                                Icon.FileIcon fileIcon = (Icon.FileIcon)(object)this;
                                Icon.FileIcon fileIcon2 = (Icon.FileIcon)(object)icon;
                                // The static string.Equals compares ordinally. Two null items are
                                // equal; a null and a non-null item are not.
                                return string.Equals(fileIcon.item, fileIcon2.item);
                            }
                            case 1: {
                                Icon.Device device = (Icon.Device)(object)this;
                                Icon.Device device2 = (Icon.Device)(object)icon;
                                // Compares the two DeviceType values directly with ==.
                                return device.item == device2.item;
                            }
                            default:
                                // Same tag with no value to compare, so any two instances of one
                                // data-free case are equal, even distinct objects.
                                return true;
                        }
                    } else {
                        return false;
                    }
                } else {
                    return false;
                }
            }
        }

        /// <summary>
        /// Typed equality: a null argument gives false, a tag mismatch gives false, and a tag match
        /// compares values only for FileIcon and Device.
        /// </summary>
        public bool Equals(Icon obj) {
            if (this == null) {
                return ((object)obj) == null;
            } else {
                if (((object)obj) != null) {
                    if (this._tag == obj._tag) {
                        switch (this.Tag) {
                            case 0: {
                                Icon.FileIcon fileIcon = (Icon.FileIcon)(object)this;
                                Icon.FileIcon fileIcon2 = (Icon.FileIcon)(object)obj;
                                return string.Equals(fileIcon.item, fileIcon2.item);
                            }
                            case 1: {
                                Icon.Device device = (Icon.Device)(object)this;
                                Icon.Device device2 = (Icon.Device)(object)obj;
                                return device.item == device2.item;
                            }
                            default:
                                return true;
                        }
                    } else {
                        return false;
                    }
                } else {
                    return false;
                }
            }
        }

        /// <summary>
        /// Sealed so both subclasses share this logic. Null and non-Icon arguments return false;
        /// anything else goes to the typed Equals.
        /// </summary>
        public sealed override bool Equals(object obj) {
            Icon icon = obj as Icon;
            if (icon != null) {
                return this.Equals(icon);
            } else {
                return false;
            }
        }

        /// <summary>
        /// The tag-0 case. Its item is fixed at construction, and the Item property only reads it.
        /// DebuggerTypeProxy swaps in FileIconDebugView when the object is inspected.
        /// </summary>
        [Serializable]
        [DebuggerTypeProxy(typeof(Icon.FileIconDebugView))]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class FileIcon: Icon {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item;

            [DebuggerNonUserCode]
            internal FileIcon(string item) : base(0) {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public string Item {
                [DebuggerNonUserCode]
                get {
                    return item;
                }
            }
        }

        /// <summary>
        /// The tag-1 case, holding one DeviceType fixed at construction. Its debugger view is
        /// DeviceDebugView.
        /// </summary>
        [Serializable]
        [DebuggerTypeProxy(typeof(Icon.DeviceDebugView))]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Device : Icon {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly DeviceType item;

            [DebuggerNonUserCode]
            internal Device(DeviceType item) : base(1) {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public DeviceType Item {
                [DebuggerNonUserCode]
                get {
                    return this.item;
                }
            }
        }

        [SpecialName]
        internal class FileIconDebugView {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FileIcon _obj;

            [DebuggerNonUserCode]
            public FileIconDebugView(FileIcon obj) {
                this._obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public string Item {
                [DebuggerNonUserCode]
                get {
                    return this._obj.item;
                }
            }
        }

        [SpecialName]
        internal class DeviceDebugView {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Device _obj;

            [DebuggerNonUserCode]
            public DeviceDebugView(Device obj) {
                this._obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public DeviceType Item {
                [DebuggerNonUserCode]
                get {
                    // Reads the field directly, so the view shows exactly what ordering, hashing
                    // and equality compare.
                    return this._obj.item;
                }
            }
        }
    }
}
