using System;
using System.Collections;
using Microsoft.FSharp.Core;

using static WelsaRen.CoreTypes;
using static WelsaRen.Dependencies;

namespace Pages.Settings;

public static class Types {
    public const string WELCOME_HEADER = @"Welcome to AlbeVex";
    public const string WELCOME_DESCRIPTION = "We connect your devices so that you can use them from anywhere without needing advanced technical knowledge.\nTo get started, we'll have you confirm some information";
    public const string NAME_DESCRIPTION = @"The name that this device will appear as from your other devices";
    public const string DOWNLOAD_DESCRIPTION = @"Items downloaded from other devices will be saved here";
    public const string MOUNTED_DESCRIPTION = @"These are the folders that your other devices will be able to access";

    public const int SETUP_START = 0;
    /// <summary>
    /// Pages run from SETUP_START to SETUP_END inclusive, four in all. The button helpers below
    /// refer to pages 1 and 2 by literal number, so changing this range means updating them too.
    /// </summary>
    public const int SETUP_END = 3;

    /// <summary>
    /// Mixes one field hash into a running hash: adds the golden-ratio constant (-1640531527 is
    /// 0x9E3779B9 as a signed int) to the value plus the shifted old hash. Arithmetic is unchecked,
    /// so overflow wraps instead of throwing. Example: hash 0, value 5 gives -1640531522.
    /// </summary>
    private static int CombineHash(int hash, int value) => -1640531527 + (value + ((hash << 6) + (hash >> 2)));

    /// <summary>
    /// A null string hashes to 0, so a null field and a field whose string hash happens to be 0
    /// collide. Equality stays exact because Equals compares the strings themselves.
    /// </summary>
    private static int StringHash(string? value) => value == null ? 0 : value.GetHashCode();

    [Serializable]
    public sealed class PathLocation : IEquatable<PathLocation>, IStructuralEquatable, IComparable<PathLocation>, IComparable, IStructuralComparable {
        internal readonly int _tag;

        public static PathLocation Download { get; } = new(0);

        public static PathLocation Drive { get; } = new(1);

        public static PathLocation IOSPhotos { get; } = new(2);

        internal PathLocation(int _tag) {
            this._tag = _tag;
        }

        public int Tag => _tag;

        public bool IsDownload => Tag == 0;

        public bool IsDrive => Tag == 1;

        public bool IsIOSPhotos => Tag == 2;

        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PathLocation, string>>(new PrintfFormat<FSharpFunc<PathLocation, string>, Unit, string, string, PathLocation>("%+A")).Invoke(this);

        public int CompareTo(PathLocation? obj) {
            if (obj == null)
                return 1;

            // Tags lie within 0..2, so the difference cannot overflow and its sign gives the order
            // Download < Drive < IOSPhotos.
            return _tag == obj._tag ? 0 : _tag - obj._tag;
        }

        public int CompareTo(object? obj) => CompareTo((PathLocation?)obj);

        /// <summary>
        /// The comparer is ignored because only the integer tag is compared.
        /// </summary>
        public int CompareTo(object? obj, IComparer comp) => CompareTo((PathLocation?)obj);

        public int GetHashCode(IEqualityComparer comp) => _tag;

        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        public bool Equals(object? obj, IEqualityComparer comp) => obj is PathLocation other && _tag == other._tag;

        public bool Equals(PathLocation? obj) => obj != null && _tag == obj._tag;

        public override bool Equals(object? obj) => obj is PathLocation other && Equals(other);
    }

    [Serializable]
    public class Msg : IEquatable<Msg>, IStructuralEquatable, IComparable<Msg>, IComparable, IStructuralComparable {
        [Serializable]
        public class ChoosePath : Msg {
            public PathLocation Item { get; } = null!;

            internal ChoosePath(PathLocation item) : base(0) {
                Item = item;
            }
        }

        [Serializable]
        public class RemoveDrive : Msg {
            public string Item { get; } = null!;

            internal RemoveDrive(string item) : base(1) {
                Item = item;
            }
        }

        /// <summary>
        /// Payload-free cases are singletons; compare them with Equals or the Is properties, since
        /// equality is decided by tag.
        /// </summary>
        public static Msg LogOut { get; } = new(2);

        public static Msg IntentLogOut { get; } = new(3);

        [Serializable]
        public class NameChange : Msg {
            public string Item { get; } = null!;

            internal NameChange(string item) : base(4) {
                Item = item;
            }
        }

        [Serializable]
        public class ThemeChange : Msg {
            public Theme Item { get; }

            internal ThemeChange(Theme item) : base(5) {
                Item = item;
            }
        }

        [Serializable]
        public class CurrentPasswordChange : Msg {
            public string Item { get; } = null!;

            internal CurrentPasswordChange(string item) : base(6) {
                Item = item;
            }
        }

        [Serializable]
        public class NewPassword1Change : Msg {
            public string Item { get; } = null!;

            internal NewPassword1Change(string item) : base(7) {
                Item = item;
            }
        }

        [Serializable]
        public class NewPassword2Change : Msg {
            public string Item { get; } = null!;

            internal NewPassword2Change(string item) : base(8) {
                Item = item;
            }
        }

        public static Msg ChangePassword { get; } = new(9);

        [Serializable]
        public class ChangePasswordResult : Msg {
            public bool Item { get; } = false;

            internal ChangePasswordResult(bool item) : base(10) {
                Item = item;
            }
        }

        public static Msg ToggleNative { get; } = new(11);

        public static Msg UpdatePaths { get; } = new(12);

        [Serializable]
        public class FailedToChoose : Msg {
            public PathLocation Item { get; } = null!;

            internal FailedToChoose(PathLocation item) : base(13) {
                Item = item;
            }
        }

        public static Msg SetupNext { get; } = new(14);

        public static Msg SetupBack { get; } = new(15);

        [Serializable]
        public class SetupFinish : Msg {
            public bool Item { get; } = false;

            internal SetupFinish(bool item) : base(16) {
                Item = item;
            }
        }

        public static Msg NoOp { get; } = new(17);

        [Serializable]
        public class SetServer : Msg {
            public string Item { get; } = null!;

            internal SetServer(string item) : base(18) {
                Item = item;
            }
        }

        [Serializable]
        public class SetChunkSize : Msg {
            public long Item { get; } = 0;

            internal SetChunkSize(long item) : base(19) {
                Item = item;
            }
        }

        public static Msg RestartCore { get; } = new(20);

        [Serializable]
        public class ShowErrorMessage : Msg {
            public string Item { get; } = null!;

            internal ShowErrorMessage(string item) : base(21) {
                Item = item;
            }
        }

        internal readonly int _tag;

        internal Msg(int _tag) {
            this._tag = _tag;
        }

        public static Msg NewChoosePath(PathLocation item) => new ChoosePath(item);

        public static Msg NewRemoveDrive(string item) => new RemoveDrive(item);

        public static Msg NewNameChange(string item) => new NameChange(item);

        public static Msg NewThemeChange(Theme item) => new ThemeChange(item);

        public static Msg NewCurrentPasswordChange(string item) => new CurrentPasswordChange(item);

        public static Msg NewNewPassword1Change(string item) => new NewPassword1Change(item);

        public static Msg NewNewPassword2Change(string item) => new NewPassword2Change(item);

        public static Msg NewChangePasswordResult(bool item) => new ChangePasswordResult(item);

        public static Msg NewFailedToChoose(PathLocation item) => new FailedToChoose(item);

        public static Msg NewSetupFinish(bool item) => new SetupFinish(item);

        public static Msg NewSetServer(string item) => new SetServer(item);

        public static Msg NewSetChunkSize(long item) => new SetChunkSize(item);

        public static Msg NewShowErrorMessage(string item) => new ShowErrorMessage(item);

        public int Tag => _tag;

        public bool IsChoosePath => Tag == 0;
        public bool IsRemoveDrive => Tag == 1;
        public bool IsLogOut => Tag == 2;
        public bool IsIntentLogOut => Tag == 3;
        public bool IsNameChange => Tag == 4;
        public bool IsThemeChange => Tag == 5;
        public bool IsCurrentPasswordChange => Tag == 6;
        public bool IsNewPassword1Change => Tag == 7;
        public bool IsNewPassword2Change => Tag == 8;
        public bool IsChangePassword => Tag == 9;
        public bool IsChangePasswordResult => Tag == 10;
        public bool IsToggleNative => Tag == 11;
        public bool IsUpdatePaths => Tag == 12;
        public bool IsFailedToChoose => Tag == 13;
        public bool IsSetupNext => Tag == 14;
        public bool IsSetupBack => Tag == 15;
        public bool IsSetupFinish => Tag == 16;
        public bool IsNoOp => Tag == 17;
        public bool IsSetServer => Tag == 18;
        public bool IsSetChunkSize => Tag == 19;
        public bool IsRestartCore => Tag == 20;
        public bool IsShowErrorMessage => Tag == 21;

        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Msg, string>>(new PrintfFormat<FSharpFunc<Msg, string>, Unit, string, string, Msg>("%+A")).Invoke(this);

        /// <summary>
        /// Called only after CompareTo has checked that both tags match, so each cast of other to
        /// this case's type cannot fail. Cases with no payload fall to default and compare equal.
        /// </summary>
        private int CompareItems(Msg other, IComparer comp) {
            switch (this) {
                case ChoosePath x:
                    return x.Item.CompareTo(((ChoosePath)other).Item, comp);
                case RemoveDrive x:
                    return string.CompareOrdinal(x.Item, ((RemoveDrive)other).Item);
                case NameChange x:
                    return string.CompareOrdinal(x.Item, ((NameChange)other).Item);
                case ThemeChange x:
                    return ((int)x.Item).CompareTo((int)((ThemeChange)other).Item);
                case CurrentPasswordChange x:
                    return string.CompareOrdinal(x.Item, ((CurrentPasswordChange)other).Item);
                case NewPassword1Change x:
                    return string.CompareOrdinal(x.Item, ((NewPassword1Change)other).Item);
                case NewPassword2Change x:
                    return string.CompareOrdinal(x.Item, ((NewPassword2Change)other).Item);
                case ChangePasswordResult x:
                    return x.Item.CompareTo(((ChangePasswordResult)other).Item);
                case FailedToChoose x:
                    return x.Item.CompareTo(((FailedToChoose)other).Item, comp);
                case SetupFinish x:
                    return x.Item.CompareTo(((SetupFinish)other).Item);
                case SetServer x:
                    return string.CompareOrdinal(x.Item, ((SetServer)other).Item);
                case SetChunkSize x:
                    return x.Item.CompareTo(((SetChunkSize)other).Item);
                case ShowErrorMessage x:
                    return string.CompareOrdinal(x.Item, ((ShowErrorMessage)other).Item);
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Same precondition as CompareItems: tags are already equal. Payload-free cases are equal
        /// by tag alone, which is why default returns true.
        /// </summary>
        private bool ItemsEqual(Msg other) {
            switch (this) {
                case ChoosePath x:
                    return x.Item.Equals(((ChoosePath)other).Item);
                case RemoveDrive x:
                    return string.Equals(x.Item, ((RemoveDrive)other).Item);
                case NameChange x:
                    return string.Equals(x.Item, ((NameChange)other).Item);
                case ThemeChange x:
                    return x.Item == ((ThemeChange)other).Item;
                case CurrentPasswordChange x:
                    return string.Equals(x.Item, ((CurrentPasswordChange)other).Item);
                case NewPassword1Change x:
                    return string.Equals(x.Item, ((NewPassword1Change)other).Item);
                case NewPassword2Change x:
                    return string.Equals(x.Item, ((NewPassword2Change)other).Item);
                case ChangePasswordResult x:
                    return x.Item == ((ChangePasswordResult)other).Item;
                case FailedToChoose x:
                    return x.Item.Equals(((FailedToChoose)other).Item);
                case SetupFinish x:
                    return x.Item == ((SetupFinish)other).Item;
                case SetServer x:
                    return string.Equals(x.Item, ((SetServer)other).Item);
                case SetChunkSize x:
                    return x.Item == ((SetChunkSize)other).Item;
                case ShowErrorMessage x:
                    return string.Equals(x.Item, ((ShowErrorMessage)other).Item);
                default:
                    return true;
            }
        }

        public int CompareTo(Msg? obj) {
            if (obj == null)
                return 1;

            if (_tag != obj._tag)
                return _tag - obj._tag;

            return CompareItems(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object? obj) => CompareTo((Msg?)obj);

        public int CompareTo(object? obj, IComparer comp) {
            // The cast throws InvalidCastException when obj is not a Msg; only null maps to 1.
            Msg? other = (Msg?)obj;
            if (other == null)
                return 1;

            if (_tag != other._tag)
                return _tag - other._tag;

            return CompareItems(other, comp);
        }

        public int GetHashCode(IEqualityComparer comp) {
            switch (this) {
                case ChoosePath x:
                    // The PathLocation hash is just its tag (0, 1 or 2), so ChoosePath values
                    // differ in hash only through that small number.
                    return CombineHash(_tag, x.Item.GetHashCode(comp));
                case RemoveDrive x:
                    return CombineHash(_tag, StringHash(x.Item));
                case NameChange x:
                    return CombineHash(_tag, StringHash(x.Item));
                case ThemeChange x:
                    return CombineHash(_tag, (int)x.Item);
                case CurrentPasswordChange x:
                    return CombineHash(_tag, StringHash(x.Item));
                case NewPassword1Change x:
                    return CombineHash(_tag, StringHash(x.Item));
                case NewPassword2Change x:
                    return CombineHash(_tag, StringHash(x.Item));
                case ChangePasswordResult x:
                    return CombineHash(_tag, x.Item ? 1 : 0);
                case FailedToChoose x:
                    return CombineHash(_tag, x.Item.GetHashCode(comp));
                case SetupFinish x:
                    return CombineHash(_tag, x.Item ? 1 : 0);
                case SetServer x:
                    return CombineHash(_tag, StringHash(x.Item));
                case SetChunkSize x:
                    // Same 64-to-32-bit fold as the Model chunk size, so equal sizes always give
                    // equal hashes.
                    return CombineHash(_tag, (int)x.Item ^ (int)(x.Item >> 32));
                case ShowErrorMessage x:
                    return CombineHash(_tag, StringHash(x.Item));
                default:
                    // Cases with no payload hash to their tag alone, so LogOut always hashes to 2.
                    return _tag;
            }
        }

        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        public bool Equals(object? obj, IEqualityComparer comp) => obj is Msg other && _tag == other._tag && ItemsEqual(other);

        public bool Equals(Msg? obj) => obj != null && _tag == obj._tag && ItemsEqual(obj);

        public override bool Equals(object? obj) => obj is Msg other && Equals(other);
    }

    [Serializable]
    public sealed class Model : IEquatable<Model>, IStructuralEquatable, IComparable<Model>, IComparable, IStructuralComparable {
        public string? Name { get; }

        public string? DownloadName { get; }

        public MountedFileSystemInfo[] Drives { get; }

        public Theme Theme { get; }

        public string? CurrentPassword { get; }

        public string? NewPassword1 { get; }

        public string? NewPassword2 { get; }

        public bool Loading { get; }

        public bool UseNative { get; }

        /// <summary>
        /// None means the setup wizard is not active. Some n is the current wizard page, from
        /// SETUP_START (0) to SETUP_END (3).
        /// </summary>
        public FSharpOption<int> Setup { get; }

        public bool DevSettings { get; }
        public string? Server { get; }

        public long ChunkSize { get; }

        /// <summary>
        /// Drives is stored as given, not copied, and is compared element by element, so mutating
        /// that array after construction changes this Model's equality and hash.
        /// </summary>
        public Model(string? name, string? downloadName, MountedFileSystemInfo[] drives, Theme theme, string? currentPassword, string? newPassword1, string? newPassword2, bool loading, bool useNative, FSharpOption<int> setup, bool devSettings, string? server, long chunkSize) {
            Name = name;
            DownloadName = downloadName;
            Drives = drives;
            Theme = theme;
            CurrentPassword = currentPassword;
            NewPassword1 = newPassword1;
            NewPassword2 = newPassword2;
            Loading = loading;
            UseNative = useNative;
            Setup = setup;
            DevSettings = devSettings;
            Server = server;
            ChunkSize = chunkSize;
        }

        public override string ToString() => Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Model, string>>(new Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<Model, string>, Microsoft.FSharp.Core.Unit, string, string, Model>("%+A")).Invoke(this);

        /// <summary>
        /// Compares field by field in declaration order; the first difference decides.
        /// CompareOrdinal sorts a null string before any non-null string.
        /// </summary>
        private int CompareFields(Model? obj, IComparer comp) {
            if (obj == null)
                return 1;

            int result = string.CompareOrdinal(Name, obj.Name);
            if (result != 0)
                return result;

            result = string.CompareOrdinal(DownloadName, obj.DownloadName);
            if (result != 0)
                return result;

            // Arrays are compared structurally through the F# generic comparer, not by reference.
            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, Drives, obj.Drives);
            if (result != 0)
                return result;

            result = ((int)Theme).CompareTo((int)obj.Theme);
            if (result != 0)
                return result;

            result = string.CompareOrdinal(CurrentPassword, obj.CurrentPassword);
            if (result != 0)
                return result;

            result = string.CompareOrdinal(NewPassword1, obj.NewPassword1);
            if (result != 0)
                return result;

            result = string.CompareOrdinal(NewPassword2, obj.NewPassword2);
            if (result != 0)
                return result;

            result = Loading.CompareTo(obj.Loading);
            if (result != 0)
                return result;

            result = UseNative.CompareTo(obj.UseNative);
            if (result != 0)
                return result;

            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, Setup, obj.Setup);
            if (result != 0)
                return result;

            result = DevSettings.CompareTo(obj.DevSettings);
            if (result != 0)
                return result;

            result = string.CompareOrdinal(Server, obj.Server);
            if (result != 0)
                return result;

            return ChunkSize.CompareTo(obj.ChunkSize);
        }

        public int CompareTo(Model? obj) => CompareFields(obj, LanguagePrimitives.GenericComparer);

        public int CompareTo(object? obj) => CompareTo((Model?)obj);

        public int CompareTo(object? obj, IComparer comp) => CompareFields((Model?)obj, comp);

        public int GetHashCode(IEqualityComparer comp) {
            int hash = 0;
            // Fields are folded in reverse declaration order, last field first, and Name goes in
            // last. Reordering these lines changes every Model hash, so no hash should be stored
            // or compared across builds. The long is folded to 32 bits by XOR of its halves, e.g.
            // 0x1_00000002 folds to 3.
            hash = CombineHash(hash, (int)ChunkSize ^ (int)(ChunkSize >> 32));
            hash = CombineHash(hash, StringHash(Server));
            hash = CombineHash(hash, DevSettings ? 1 : 0);
            hash = CombineHash(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, Setup));
            hash = CombineHash(hash, UseNative ? 1 : 0);
            hash = CombineHash(hash, Loading ? 1 : 0);
            hash = CombineHash(hash, StringHash(NewPassword2));
            hash = CombineHash(hash, StringHash(NewPassword1));
            hash = CombineHash(hash, StringHash(CurrentPassword));
            hash = CombineHash(hash, (int)Theme);
            hash = CombineHash(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, Drives));
            hash = CombineHash(hash, StringHash(DownloadName));
            hash = CombineHash(hash, StringHash(Name));
            return hash;
        }

        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        public bool Equals(object? obj, IEqualityComparer comp) {
            if (obj is not Model other)
                return false;

            return string.Equals(Name, other.Name)
                && string.Equals(DownloadName, other.DownloadName)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, Drives, other.Drives)
                && Theme == other.Theme
                && string.Equals(CurrentPassword, other.CurrentPassword)
                && string.Equals(NewPassword1, other.NewPassword1)
                && string.Equals(NewPassword2, other.NewPassword2)
                && Loading == other.Loading
                && UseNative == other.UseNative
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, Setup, other.Setup)
                && DevSettings == other.DevSettings
                && string.Equals(Server, other.Server)
                && ChunkSize == other.ChunkSize;
        }

        /// <summary>
        /// Drives and Setup use ER equality here, while the comparer overload uses the given
        /// comparer; for these field types both compare structurally.
        /// </summary>
        public bool Equals(Model? obj) {
            if (obj == null)
                return false;

            return string.Equals(Name, obj.Name)
                && string.Equals(DownloadName, obj.DownloadName)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(Drives, obj.Drives)
                && Theme == obj.Theme
                && string.Equals(CurrentPassword, obj.CurrentPassword)
                && string.Equals(NewPassword1, obj.NewPassword1)
                && string.Equals(NewPassword2, obj.NewPassword2)
                && Loading == obj.Loading
                && UseNative == obj.UseNative
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(Setup, obj.Setup)
                && DevSettings == obj.DevSettings
                && string.Equals(Server, obj.Server)
                && ChunkSize == obj.ChunkSize;
        }

        public override bool Equals(object? obj) => obj is Model other && Equals(other);
    }

    /// <summary>
    /// Outside the wizard (Setup is None) the label is the empty string. Page 0 shows "Let's Get
    /// Started", page 3 shows "Finish", and every other page, including values outside 0..3, shows
    /// "Next".
    /// </summary>
    public static string nextButtonText(Model model) {
        {
            if (model.Setup != null) {
                switch (model.Setup.Value) {
                    case SETUP_START: {
                            return "Let's Get Started";
                        }
                    case SETUP_END: {
                            return "Finish";
                        }
                    default: {
                            return "Next";
                        }
                }
            }
        }

        return "";
    }

    /// <summary>
    /// Pages 1 and 2 require a non-empty device name and download folder respectively. Every other
    /// case enables the button, including no wizard at all and page numbers outside 0..3.
    /// </summary>
    public static bool nextButtonEnabled(Model model) {
        if (model.Setup != null)
            switch (model.Setup.Value) {
                case SETUP_START: {
                        return true;
                    }
                case 1:
                    return !string.IsNullOrEmpty(model.Name);

                case 2:
                    return !string.IsNullOrEmpty(model.DownloadName);

                case SETUP_END:
                    return true;
            }

        return true;
    }

    /// <summary>
    /// On the last page the button finishes setup with false. On every other page, and outside the
    /// wizard, it sends SetupNext, so anything handling SetupNext must cope with Setup being None.
    /// </summary>
    public static Msg nextButtonCommand(Model model) {
        {
            if (model.Setup != null) {
                switch (model.Setup.Value) {
                    case SETUP_END: {
                            return Msg.NewSetupFinish(false);
                        }
                }
            }
        }

        return Msg.SetupNext;
    }
}
