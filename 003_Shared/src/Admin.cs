/*
 * Holds two immutable admin records: one lists users with their devices, and one describes a user
 * to create. Each keeps its constructor arguments in get-only properties and lists them in Fields
 * in field-index order. Ordering overrides CompareTo(object, IComparer). Null sorts below any
 * value, and a value of another type fails the cast. Comparison of the remaining fields is left to
 * SharedComparers.
 */
using System;
using System.Collections;
using App.Comparison;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Shared
{
    /// <summary>
    /// A user as the admin list shows it: e-mail, devices, id, flags, creation date and
    /// subscription. Ordering compares Email and Devices, then hands on to SharedComparers.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class AdminUserDevices : StructuralValue<AdminUserDevices>
    {
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string Email { get; }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpList<Device> Devices { get; }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public Guid UserId { get; }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public bool IsAdmin { get; }

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public bool IsActive { get; }

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public DateTime Created { get; }

        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public FSharpOption<Guid> SubscriptionId { get; }

        /// <summary>
        /// Stores each argument unchecked, so a null Email or Devices list is kept as given.
        /// </summary>
        public AdminUserDevices(string email, FSharpList<Device> devices, Guid userId, bool isAdmin, bool isActive, DateTime created, FSharpOption<Guid> subscriptionId)
        {
            Email = email;
            Devices = devices;
            UserId = userId;
            IsAdmin = isAdmin;
            IsActive = isActive;
            Created = created;
            SubscriptionId = subscriptionId;
        }

        /// <summary>
        /// Fields keeps the seven values in the order of their field indexes 0 to 6.
        /// </summary>
        internal override object[] Fields => new object[] { Email, Devices, UserId, IsAdmin, IsActive, Created, SubscriptionId };

        public override int CompareTo(object obj, IComparer comp)
        {
            if (obj == null)
                return 1;
            AdminUserDevices other = (AdminUserDevices)obj;
            // Ordinal comparison goes by UTF-16 code unit and is case-sensitive: "Z@x" sorts
            // before "a@x" because 'Z' (0x5A) is below 'a' (0x61). A null Email sorts before any
            // other string.
            int result = string.CompareOrdinal(Email, other.Email);
            if (result != 0)
                return result;
            // Devices is compared only on an Email tie, passing the caller's comparer on; a
            // Devices tie hands the rest to the SharedComparers helper.
            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, Devices, other.Devices);
            return result != 0 ? result : SharedComparers.CompareAdminUserDevicesWithComparer(comp, this, other, null);
        }
    }

    /// <summary>
    /// A user an admin creates or invites. Ordering goes through SharedComparers.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class AdminNewUser : StructuralValue<AdminNewUser>
    {
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string Email { get; }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string FirstName { get; }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public string LastName { get; }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public string Company { get; }

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public bool IsAdmin { get; }

        public AdminNewUser(string email, string firstName, string lastName, string company, bool isAdmin)
        {
            Email = email;
            FirstName = firstName;
            LastName = lastName;
            Company = company;
            IsAdmin = isAdmin;
        }

        internal override object[] Fields => new object[] { Email, FirstName, LastName, Company, IsAdmin };

        public override int CompareTo(object obj, IComparer comp)
        {
            // Null sorts below any value. Otherwise the cast throws for a value of another type,
            // and the ordering is left entirely to SharedComparers.CompareAdminNewUsers.
            return obj == null ? 1 : SharedComparers.CompareAdminNewUsers(this, (AdminNewUser)obj, null);
        }
    }
}
