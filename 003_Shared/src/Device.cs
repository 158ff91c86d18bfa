/*
 * Holds an immutable description of a device (name, identifier, public key, type and online flag),
 * set once by the constructor and read through the properties. Equality and hashing are worked out
 * here field by field, while ordering is handed to SharedComparers, either with no comparer or
 * with the caller's IComparer. Two devices are equal only when all five fields match, and the hash
 * folds the same five fields, so Equals and GetHashCode must change together when a field is
 * added.
 */
namespace Shared
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Microsoft.FSharp.Core;
    using Microsoft;
    using App.Comparison;

    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class Device : IEquatable<Device>, IStructuralEquatable, IComparable<Device>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// The fields are internal and hidden from the debugger, and the public properties only
        /// read them, so this type's own members never change them after the constructor.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string name;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal Guid deviceId;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string publicKey;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal DeviceType deviceType;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal bool isOnline;
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string Name => this.name;
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public Guid DeviceId => this.deviceId;
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public string PublicKey => this.publicKey;
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public DeviceType DeviceType => this.deviceType;
        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public bool IsOnline => this.isOnline;

        /// <summary>
        /// Stores the arguments as given, with no validation; null strings are accepted and are
        /// handled later by the null checks in hashing and by string.Equals.
        /// </summary>
        public Device(string name, Guid deviceId, string publicKey, DeviceType deviceType, bool isOnline)
        {
            this.name = name;
            this.deviceId = deviceId;
            this.publicKey = publicKey;
            this.deviceType = deviceType;
            this.isOnline = isOnline;
        }

        public override string ToString() => 
            ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Device, string>>(new PrintfFormat<FSharpFunc<Device, string>, Unit, string, string, Device>("%+A")).Invoke(this);

        /// <summary>
        /// Orders two non-null devices through SharedComparers.CompareDevices. A null argument
        /// sorts before this instance (1), and two nulls compare equal (0).
        /// </summary>
        public int CompareTo(Device obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    return SharedComparers.CompareDevices(this, obj, null);
                }
                return 1;
            }
            if (obj != null)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// The cast throws InvalidCastException for a non-Device object, while a null obj becomes a
        /// null Device and yields 1 through the typed overload.
        /// </summary>
        public int CompareTo(object obj) => 
            this.CompareTo((Device) obj);

        /// <summary>
        /// Keeps the same null ordering as the typed overload, but forwards the caller's comparer
        /// to SharedComparers.CompareDevicesWithComparer.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            Device device = (Device) obj;
            if (this != null)
            {
                if (((Device) obj) != null)
                {
                    return SharedComparers.CompareDevicesWithComparer(comp, this, device, null);
                }
                return 1;
            }
            if (((Device) obj) != null)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Starts from 0 and folds isOnline, deviceType, publicKey, deviceId and name, in that
        /// order, as constant + (fieldHash + (num &lt;&lt; 6) + (num &gt;&gt; 2)). For example, the
        /// first step with isOnline true gives the constant plus 1. A null string contributes 0,
        /// and only deviceId is hashed through comp.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int num = 0;
                num = -1640531527 + ((this.isOnline ? 1 : 0) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (((int) this.deviceType) + ((num << 6) + (num >> 2)));
                string text = this.publicKey;
                int num2 = (text == null) ? 0 : ((object)text).GetHashCode();
                num = -1640531527 + (num2 + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Guid>(comp, this.deviceId) + ((num << 6) + (num >> 2)));
                text = this.name;
                num2 = (text == null) ? 0 : ((object)text).GetHashCode();
                return (-1640531527 + (num2 + ((num << 6) + (num >> 2))));
            }
            return 0;
        }

        /// <summary>
        /// Uses the generic equality comparer so this hash agrees with the structural Equals
        /// overloads.
        /// </summary>
        public sealed override int GetHashCode() => 
            this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// True only for another Device whose name, deviceId (tested through comp), publicKey,
        /// deviceType and isOnline all match, stopping at the first mismatch. string.Equals is
        /// ordinal and treats two nulls as equal.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            Device device;
            if (this == null)
            {
                return (obj == null);
            }
            if ((((device = obj as Device) != null) && string.Equals(this.name, device.name)) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Guid>(comp, this.deviceId, device.deviceId))
            {
                if (!string.Equals(this.publicKey, device.publicKey))
                {
                    return false;
                }
                if (this.deviceType != device.deviceType)
                {
                    return false;
                }
                return (this.isOnline == device.isOnline);
            }
            return false;
        }

        /// <summary>
        /// Runs the same five-field test with default Guid equality; a null argument gives false.
        /// </summary>
        public bool Equals(Device obj)
        {
            if (this != null)
            {
                if (obj == null)
                {
                    return false;
                }
                if (!string.Equals(this.name, obj.name))
                {
                    return false;
                }
                if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Guid>(this.deviceId, obj.deviceId))
                {
                    return false;
                }
                if (!string.Equals(this.publicKey, obj.publicKey))
                {
                    return false;
                }
                if (this.deviceType != obj.deviceType)
                {
                    return false;
                }
                return (this.isOnline == obj.isOnline);
            }
            return (obj == null);
        }

        /// <summary>
        /// Null and any non-Device object are unequal; otherwise the typed overload decides.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            Device device = obj as Device;
            if (device != null)
            {
                return this.Equals(device);
            }
            return false;
        }
    }
}
