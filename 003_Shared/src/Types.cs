/*
 * Defines four immutable data classes: a device registration, a registration form, a login pair
 * and a contact message. Each one takes its values once through its constructor and exposes them
 * through read-only properties. Each class also implements structural equality, ordering and
 * hashing. Equals checks every field in declaration order and stops at the first mismatch.
 * DeviceRegistration and RegisterModel order by their first string field and pass ties and all
 * hashing to App.Comparison.SharedComparers. LoginModel and ContactUsModel do all comparing and
 * hashing inline. The CompilationMapping attributes mark each class as an F# record and number its
 * fields.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Shared
{
    /// <summary>
    /// Immutable record for one device: a public key, an optional token, a device type and three
    /// descriptive strings. Two instances are equal only when all six fields match, but ordering
    /// puts PubKey first and hands any tie to SharedComparers.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class DeviceRegistration : IEquatable<DeviceRegistration>, IStructuralEquatable, IComparable<DeviceRegistration>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Primary key for ordering. Both CompareTo overloads test it ordinally before anything
        /// else, and both Equals overloads check it first.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string pubKey;
        /// <summary>
        /// F# option, so absence is None rather than null. It is the one field that Equals compares
        /// through F# generic equality instead of String.Equals.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal FSharpOption<string> fcmToken;
        /// <summary>
        /// Compared with the == operator in both Equals overloads, between the token check and the
        /// string checks.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal DeviceType deviceType;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string deviceInfo;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string deviceName;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string clientVersion;

        /// <summary>
        /// The number in each CompilationMapping attribute gives the field's position. The
        /// positions follow the constructor's parameter order, 0 to 5.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string PubKey
        {
            get
            {
                return this.pubKey;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpOption<string> FCMToken
        {
            get
            {
                return this.fcmToken;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public DeviceType DeviceType
        {
            get
            {
                return this.deviceType;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public string DeviceInfo
        {
            get
            {
                return this.deviceInfo;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public string DeviceName
        {
            get
            {
                return this.deviceName;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public string ClientVersion
        {
            get
            {
                return this.clientVersion;
            }
        }
        /// <summary>
        /// Stores each argument reference as given, with no validation. Null strings are accepted,
        /// because every later comparison of these fields handles null.
        /// </summary>
        public DeviceRegistration(string pubKey, FSharpOption<string> fCMToken, DeviceType deviceType, string deviceInfo, string deviceName, string clientVersion)
        {
            this.pubKey = pubKey;
            this.fcmToken = fCMToken;
            this.deviceType = deviceType;
            this.deviceInfo = deviceInfo;
            this.deviceName = deviceName;
            this.clientVersion = clientVersion;
        }
        /// <summary>
        /// Renders the record with F#'s "%+A" structured format, which lists the field names and
        /// values.
        /// </summary>
        public override string ToString()
        {
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<Shared.DeviceRegistration, string>, Microsoft.FSharp.Core.Unit, string, string, Shared.DeviceRegistration>("%+A")).Invoke(this);
        }
        /// <summary>
        /// Orders first by PubKey, compared ordinally. Only when the keys are equal does the result
        /// come from SharedComparers.CompareDeviceRegistrations. A null argument sorts before this
        /// instance.
        /// </summary>
        public int CompareTo(DeviceRegistration obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int i0;
                    // CompareOrdinal compares UTF-16 code units and can return any negative or
                    // positive value, not only -1 or 1. That is why the two checks below test the
                    // sign. A null string sorts before any non-null string.
                    i0 = System.String.CompareOrdinal(this.pubKey, obj.pubKey);
                    if (i0 < 0)
                    {
                        return i0;
                    }
                    if (i0 > 0)
                    {
                        return i0;
                    }
                    // Reached only when both PubKeys are ordinally equal. The trailing null is
                    // passed through unchanged.
                    return App.Comparison.SharedComparers.CompareDeviceRegistrations(this, obj, null);
                }
                // A non-null instance compared with a null argument sorts after it.
                return 1;
            }
            else
            {
                // Keeps the null cases consistent with the branch above: null against a value
                // gives -1, and null against null gives 0.
                if (obj != null)
                {
                    return -1;
                }
                return 0;
            }
        }
        /// <summary>
        /// The cast throws InvalidCastException when obj is some other type. A null obj passes the
        /// cast and ends up returning 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.CompareTo((DeviceRegistration)obj);
        }
        /// <summary>
        /// Follows the same PubKey-first order as the typed overload. The PubKey step ignores comp
        /// and stays ordinal; comp reaches only the tie-breaking WithComparer call.
        /// </summary>
        public int CompareTo(object obj, System.Collections.IComparer comp)
        {
            // The cast comes before any null check, so an argument of the wrong type throws here
            // rather than returning a result.
            var tupledArg = (DeviceRegistration)obj;
            if (this != null)
            {
                if ((DeviceRegistration)obj != null)
                {
                    int i0;
                    i0 = System.String.CompareOrdinal(this.pubKey, tupledArg.pubKey);
                    if (i0 < 0)
                    {
                        return i0;
                    }
                    if (i0 > 0)
                    {
                        return i0;
                    }
                    return App.Comparison.SharedComparers.CompareDeviceRegistrationsWithComparer(comp, this, tupledArg, null);
                }
                return 1;
            }
            else
            {
                if ((DeviceRegistration)obj != null)
                {
                    return -1;
                }
                return 0;
            }
        }
        /// <summary>
        /// Hashing is done entirely by SharedComparers.HashDeviceRegistration with the given
        /// comparer. For hash-based collections to work, equal instances under Equals must produce
        /// equal hashes.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                return App.Comparison.SharedComparers.HashDeviceRegistration(comp, this, null);
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Passes F#'s generic equality comparer, so this hash matches the one F# structural
        /// hashing produces for the same record.
        /// </summary>
        public override int GetHashCode()
        {
            return this.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// Returns false for null or any object that is not a DeviceRegistration. Otherwise it
        /// checks the fields in declaration order and returns false at the first mismatch.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                DeviceRegistration v1;
                v1 = obj as DeviceRegistration;
                if (v1 != null)
                {
                    // The static String.Equals is ordinal and case-sensitive, and it treats two
                    // nulls as equal. A null field therefore matches only another null.
                    if ((System.String.Equals(this.pubKey, v1.pubKey)))
                    {
                        // comp is used only here, for the option field. The string fields and
                        // deviceType ignore it.
                        if ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this.fcmToken, v1.fcmToken)))
                        {
                            if ((this.deviceType == v1.deviceType))
                            {
                                if ((System.String.Equals(this.deviceInfo, v1.deviceInfo)))
                                {
                                    if ((System.String.Equals(this.deviceName, v1.deviceName)))
                                    {
                                        return System.String.Equals(this.clientVersion, v1.clientVersion);
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // For a null receiver, equality holds only when obj is null too.
                return obj == null;
            }
        }
        /// <summary>
        /// Same field sequence as the comparer overload. The option field goes through F#'s
        /// equivalence-relation equality (the ER intrinsic) instead of a supplied comparer.
        /// </summary>
        public bool Equals(DeviceRegistration obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if ((System.String.Equals(this.pubKey, obj.pubKey)))
                    {
                        // Two None values are equal, and two Some values are equal when their
                        // strings are equal.
                        if ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(this.fcmToken, obj.fcmToken)))
                        {
                            if ((this.deviceType == obj.deviceType))
                            {
                                if ((System.String.Equals(this.deviceInfo, obj.deviceInfo)))
                                {
                                    if ((System.String.Equals(this.deviceName, obj.deviceName)))
                                    {
                                        return System.String.Equals(this.clientVersion, obj.clientVersion);
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return obj == null;
            }
        }
        /// <summary>
        /// Filters by type with as, then defers to the typed Equals. A null or foreign object gives
        /// false.
        /// </summary>
        public override bool Equals(object obj)
        {
            DeviceRegistration v1;
            v1 = obj as DeviceRegistration;
            if (v1 != null)
            {
                return this.Equals(v1);
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Immutable record of six registration values, with a Guid for Plan and the rest strings.
    /// Ordering is keyed on Name first. Equality requires all six fields to match.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class RegisterModel : IEquatable<RegisterModel>, IStructuralEquatable, IComparable<RegisterModel>, IComparable, IStructuralComparable
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string name;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string email;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string company;
        /// <summary>
        /// The one non-string field. Both Equals overloads compare it through F# generic equality.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal Guid plan;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string billing;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string password;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string Name
        {
            get
            {
                return this.name;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string Email
        {
            get
            {
                return this.email;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public string Company
        {
            get
            {
                return this.company;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public Guid Plan
        {
            get
            {
                return this.plan;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public string Billing
        {
            get
            {
                return this.billing;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public string Password
        {
            get
            {
                return this.password;
            }
        }
        /// <summary>
        /// Assigns all six values as given, with no checks; null strings are allowed.
        /// </summary>
        public RegisterModel(string name, string email, string company, Guid plan, string billing, string password)
        {
            this.name = name;
            this.email = email;
            this.company = company;
            this.plan = plan;
            this.billing = billing;
            this.password = password;
        }
        /// <summary>
        /// Formats with "%+A", the same as the other records, so the output includes every field
        /// value.
        /// </summary>
        public override string ToString()
        {
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<Shared.RegisterModel, string>, Microsoft.FSharp.Core.Unit, string, string, Shared.RegisterModel>("%+A")).Invoke(this);
        }
        /// <summary>
        /// Orders by Name, compared ordinally. Equal names fall through to
        /// SharedComparers.CompareRegisterModels. A null argument sorts before this instance.
        /// </summary>
        public int CompareTo(RegisterModel obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int i0;
                    // A negative or positive result decides the order immediately, whatever its
                    // size; only exactly 0 continues to the tie-breaker.
                    i0 = System.String.CompareOrdinal(this.name, obj.name);
                    if (i0 < 0)
                    {
                        return i0;
                    }
                    if (i0 > 0)
                    {
                        return i0;
                    }
                    return App.Comparison.SharedComparers.CompareRegisterModels(this, obj, null);
                }
                return 1;
            }
            else
            {
                if (obj != null)
                {
                    return -1;
                }
                return 0;
            }
        }
        /// <summary>
        /// Casts without a type test, so a non-RegisterModel argument throws InvalidCastException.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.CompareTo((RegisterModel)obj);
        }
        /// <summary>
        /// Name stays ordinal whatever comp is; the comparer reaches only the tie-breaking
        /// WithComparer call.
        /// </summary>
        public int CompareTo(object obj, System.Collections.IComparer comp)
        {
            var tupledArg = (RegisterModel)obj;
            if (this != null)
            {
                if ((RegisterModel)obj != null)
                {
                    int i0;
                    i0 = System.String.CompareOrdinal(this.name, tupledArg.name);
                    if (i0 < 0)
                    {
                        return i0;
                    }
                    if (i0 > 0)
                    {
                        return i0;
                    }
                    return App.Comparison.SharedComparers.CompareRegisterModelsWithComparer(comp, this, tupledArg, null);
                }
                return 1;
            }
            else
            {
                if ((RegisterModel)obj != null)
                {
                    return -1;
                }
                return 0;
            }
        }
        /// <summary>
        /// Hashing is delegated to SharedComparers.HashRegisterModel with the given comparer.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                return App.Comparison.SharedComparers.HashRegisterModel(comp, this, null);
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Uses F#'s generic equality comparer, matching F# structural hashing.
        /// </summary>
        public override int GetHashCode()
        {
            return this.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// Checks name, email and company, then plan, billing and password, returning false at the
        /// first difference. A wrong type or null obj gives false.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                RegisterModel v1;
                v1 = obj as RegisterModel;
                if (v1 != null)
                {
                    if ((System.String.Equals(this.name, v1.name)))
                    {
                        if ((System.String.Equals(this.email, v1.email)))
                        {
                            if ((System.String.Equals(this.company, v1.company)))
                            {
                                // Only the Guid comparison uses comp. The string fields always use
                                // ordinal String.Equals.
                                if ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Guid>(comp, this.plan, v1.plan)))
                                {
                                    if ((System.String.Equals(this.billing, v1.billing)))
                                    {
                                        return System.String.Equals(this.password, v1.password);
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return obj == null;
            }
        }
        /// <summary>
        /// Same field order as the comparer overload. Plan is compared with F#'s
        /// equivalence-relation equality.
        /// </summary>
        public bool Equals(RegisterModel obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if ((System.String.Equals(this.name, obj.name)))
                    {
                        if ((System.String.Equals(this.email, obj.email)))
                        {
                            if ((System.String.Equals(this.company, obj.company)))
                            {
                                if ((Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Guid>(this.plan, obj.plan)))
                                {
                                    if ((System.String.Equals(this.billing, obj.billing)))
                                    {
                                        return System.String.Equals(this.password, obj.password);
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return obj == null;
            }
        }
        /// <summary>
        /// Type test, then delegation to the typed Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            RegisterModel v1;
            v1 = obj as RegisterModel;
            if (v1 != null)
            {
                return this.Equals(v1);
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Immutable pair of two strings. Ordering, equality and hashing are all computed inline from
    /// Username and Password, with no outside helpers.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class LoginModel : IEquatable<LoginModel>, IStructuralEquatable, IComparable<LoginModel>, IComparable, IStructuralComparable
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string username;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string password;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string Username
        {
            get
            {
                return this.username;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string Password
        {
            get
            {
                return this.password;
            }
        }
        /// <summary>
        /// Stores both strings directly; nulls are accepted and handled by every comparison below.
        /// </summary>
        public LoginModel(string username, string password)
        {
            this.username = username;
            this.password = password;
        }
        public override string ToString()
        {
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<Shared.LoginModel, string>, Microsoft.FSharp.Core.Unit, string, string, Shared.LoginModel>("%+A")).Invoke(this);
        }
        /// <summary>
        /// Orders by Username, then by Password, both ordinally. For example, ("a","z") sorts
        /// before ("b","a"), because the usernames already differ. A null argument sorts before
        /// this instance.
        /// </summary>
        public int CompareTo(LoginModel obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int i0;
                    i0 = System.String.CompareOrdinal(this.username, obj.username);
                    if (i0 < 0)
                    {
                        return i0;
                    }
                    if (i0 > 0)
                    {
                        return i0;
                    }
                    // Reached only on equal usernames, so Password breaks the tie and its result
                    // is returned directly.
                    return System.String.CompareOrdinal(this.password, obj.password);
                }
                return 1;
            }
            else
            {
                if (obj != null)
                {
                    return -1;
                }
                return 0;
            }
        }
        /// <summary>
        /// An argument of another type throws InvalidCastException at the cast.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.CompareTo((LoginModel)obj);
        }
        /// <summary>
        /// comp is not used at all. The result is the same as the typed CompareTo.
        /// </summary>
        public int CompareTo(object obj, System.Collections.IComparer comp)
        {
            var tupledArg = (LoginModel)obj;
            if (this != null)
            {
                if ((LoginModel)obj != null)
                {
                    int i0;
                    i0 = System.String.CompareOrdinal(this.username, tupledArg.username);
                    if (i0 < 0)
                    {
                        return i0;
                    }
                    if (i0 > 0)
                    {
                        return i0;
                    }
                    return System.String.CompareOrdinal(this.password, tupledArg.password);
                }
                return 1;
            }
            else
            {
                if ((LoginModel)obj != null)
                {
                    return -1;
                }
                return 0;
            }
        }
        /// <summary>
        /// Ignores comp and gives the same value as GetHashCode(). Fields are folded in reverse
        /// order: Password first, then Username.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                var num = 0;
                // Each step adds the constant, the field's hash, and the running value shifted
                // left 6 and right 2, wrapping on overflow under C#'s default unchecked context. A
                // null field adds 0. With num still 0 here, a null password leaves num at exactly
                // -1640531527.
                num = (int)((uint)(-1640531527 + ((this.password == null ? 0 : this.password.GetHashCode()) + (num << 6) + (num >> 2))));
                // Mixes the shifted result of the password step into Username's hash. Swapping the
                // two values therefore generally changes the hash.
                num = (int)((uint)(-1640531527 + ((this.username == null ? 0 : this.username.GetHashCode()) + (num << 6) + (num >> 2))));
                return num;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Same two-step fold as the comparer overload. Both must stay identical so that either
        /// hashing route gives equal hashes for equal objects.
        /// </summary>
        public override int GetHashCode()
        {
            var num = 0;
            num = (int)((uint)(-1640531527 + ((this.password == null ? 0 : this.password.GetHashCode()) + (num << 6) + (num >> 2))));
            num = (int)((uint)(-1640531527 + ((this.username == null ? 0 : this.username.GetHashCode()) + (num << 6) + (num >> 2))));
            return num;
        }
        /// <summary>
        /// Compares Username, then Password, ordinally and null-safely. comp is not used, and a
        /// non-LoginModel obj gives false.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                LoginModel v1;
                v1 = obj as LoginModel;
                if (v1 != null)
                {
                    if ((System.String.Equals(this.username, v1.username)))
                    {
                        return System.String.Equals(this.password, v1.password);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return obj == null;
            }
        }
        /// <summary>
        /// A null argument gives false. Otherwise both strings must match exactly, including case.
        /// </summary>
        public bool Equals(LoginModel obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if ((System.String.Equals(this.username, obj.username)))
                    {
                        return System.String.Equals(this.password, obj.password);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return obj == null;
            }
        }
        /// <summary>
        /// Type test, then delegation to the typed Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            LoginModel v1;
            v1 = obj as LoginModel;
            if (v1 != null)
            {
                return this.Equals(v1);
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Immutable record of four strings. Ordering compares them in declaration order: Name, Email,
    /// Message, Subject. Hashing folds them in the reverse order.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ContactUsModel : IEquatable<ContactUsModel>, IStructuralEquatable, IComparable<ContactUsModel>, IComparable, IStructuralComparable
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string name;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string email;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string message;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string subject;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string Name
        {
            get
            {
                return this.name;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string Email
        {
            get
            {
                return this.email;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public string Message
        {
            get
            {
                return this.message;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public string Subject
        {
            get
            {
                return this.subject;
            }
        }
        /// <summary>
        /// Stores all four strings directly, with no validation.
        /// </summary>
        public ContactUsModel(string name, string email, string message, string subject)
        {
            this.name = name;
            this.email = email;
            this.message = message;
            this.subject = subject;
        }
        public override string ToString()
        {
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<Shared.ContactUsModel, string>, Microsoft.FSharp.Core.Unit, string, string, Shared.ContactUsModel>("%+A")).Invoke(this);
        }
        /// <summary>
        /// Lexicographic ordering over the four fields. Each later field is consulted only when all
        /// earlier ones are ordinally equal. For example, two messages with the same name but
        /// emails "a@x" and "b@x" are ordered by email alone. A null argument sorts before this
        /// instance.
        /// </summary>
        public int CompareTo(ContactUsModel obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int i0;
                    i0 = System.String.CompareOrdinal(this.name, obj.name);
                    if (i0 < 0)
                    {
                        return i0;
                    }
                    if (i0 > 0)
                    {
                        return i0;
                    }
                    int i01;
                    i01 = System.String.CompareOrdinal(this.email, obj.email);
                    if (i01 < 0)
                    {
                        return i01;
                    }
                    if (i01 > 0)
                    {
                        return i01;
                    }
                    int i02;
                    i02 = System.String.CompareOrdinal(this.message, obj.message);
                    if (i02 < 0)
                    {
                        return i02;
                    }
                    if (i02 > 0)
                    {
                        return i02;
                    }
                    // The last key, Subject, is returned directly, so exactly 0 means all four
                    // fields match.
                    return System.String.CompareOrdinal(this.subject, obj.subject);
                }
                return 1;
            }
            else
            {
                if (obj != null)
                {
                    return -1;
                }
                return 0;
            }
        }
        /// <summary>
        /// Throws InvalidCastException for an argument of another type.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.CompareTo((ContactUsModel)obj);
        }
        /// <summary>
        /// Ignores comp. The four-field ordinal order is the same as in the typed CompareTo.
        /// </summary>
        public int CompareTo(object obj, System.Collections.IComparer comp)
        {
            var tupledArg = (ContactUsModel)obj;
            if (this != null)
            {
                if ((ContactUsModel)obj != null)
                {
                    int i0;
                    i0 = System.String.CompareOrdinal(this.name, tupledArg.name);
                    if (i0 < 0)
                    {
                        return i0;
                    }
                    if (i0 > 0)
                    {
                        return i0;
                    }
                    int i01;
                    i01 = System.String.CompareOrdinal(this.email, tupledArg.email);
                    if (i01 < 0)
                    {
                        return i01;
                    }
                    if (i01 > 0)
                    {
                        return i01;
                    }
                    int i02;
                    i02 = System.String.CompareOrdinal(this.message, tupledArg.message);
                    if (i02 < 0)
                    {
                        return i02;
                    }
                    if (i02 > 0)
                    {
                        return i02;
                    }
                    return System.String.CompareOrdinal(this.subject, tupledArg.subject);
                }
                return 1;
            }
            else
            {
                if ((ContactUsModel)obj != null)
                {
                    return -1;
                }
                return 0;
            }
        }
        /// <summary>
        /// Ignores comp. Folds Subject, Message, Email and Name in that order, each step combining
        /// with the shifted running value; null fields contribute 0. With all four fields null, the
        /// first step already gives -1640531527.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                var num = 0;
                num = (int)((uint)(-1640531527 + ((this.subject == null ? 0 : this.subject.GetHashCode()) + (num << 6) + (num >> 2))));
                num = (int)((uint)(-1640531527 + ((this.message == null ? 0 : this.message.GetHashCode()) + (num << 6) + (num >> 2))));
                num = (int)((uint)(-1640531527 + ((this.email == null ? 0 : this.email.GetHashCode()) + (num << 6) + (num >> 2))));
                num = (int)((uint)(-1640531527 + ((this.name == null ? 0 : this.name.GetHashCode()) + (num << 6) + (num >> 2))));
                return num;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Must stay in step with GetHashCode(comp), since both hash the same record. It uses the
        /// same field order and arithmetic.
        /// </summary>
        public override int GetHashCode()
        {
            var num = 0;
            num = (int)((uint)(-1640531527 + ((this.subject == null ? 0 : this.subject.GetHashCode()) + (num << 6) + (num >> 2))));
            num = (int)((uint)(-1640531527 + ((this.message == null ? 0 : this.message.GetHashCode()) + (num << 6) + (num >> 2))));
            num = (int)((uint)(-1640531527 + ((this.email == null ? 0 : this.email.GetHashCode()) + (num << 6) + (num >> 2))));
            num = (int)((uint)(-1640531527 + ((this.name == null ? 0 : this.name.GetHashCode()) + (num << 6) + (num >> 2))));
            return num;
        }
        /// <summary>
        /// Checks name, email, message and subject in order. Any mismatch, a null obj or a foreign
        /// type gives false.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                ContactUsModel v1;
                v1 = obj as ContactUsModel;
                if (v1 != null)
                {
                    if ((System.String.Equals(this.name, v1.name)))
                    {
                        if ((System.String.Equals(this.email, v1.email)))
                        {
                            if ((System.String.Equals(this.message, v1.message)))
                            {
                                return System.String.Equals(this.subject, v1.subject);
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return obj == null;
            }
        }
        /// <summary>
        /// Same ordinal, null-safe field checks as the comparer overload. A null argument gives
        /// false.
        /// </summary>
        public bool Equals(ContactUsModel obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if ((System.String.Equals(this.name, obj.name)))
                    {
                        if ((System.String.Equals(this.email, obj.email)))
                        {
                            if ((System.String.Equals(this.message, obj.message)))
                            {
                                return System.String.Equals(this.subject, obj.subject);
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return obj == null;
            }
        }
        /// <summary>
        /// Type test with as, then delegation to the typed Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            ContactUsModel v1;
            v1 = obj as ContactUsModel;
            if (v1 != null)
            {
                return this.Equals(v1);
            }
            else
            {
                return false;
            }
        }
    }
}
