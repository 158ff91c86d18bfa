/*
 * Supplies ordering, hashing and equality routines for the shared record and union types, built on
 * the F# LanguagePrimitives.HashCompare intrinsics and on ordinal string comparison. Each comparer
 * walks a fixed list of fields and returns the first nonzero result. Some comparers hand off to
 * another comparer to finish the chain, and some take an int n that ends the comparison at once
 * when it is positive. Each hash folds its fields through Mix, starting from 0 for records or from
 * a per-case number for unions. The equality routines come in pairs: one takes an
 * IEqualityComparer and one uses F# equivalence-relation equality. No mutable state is shared; the
 * only static data is a constant and a read-only table.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;
using Shared;

namespace App.Comparison;

internal static class SharedComparers
{
    /// <summary>
    /// Added on every Mix step, so a hash is nonzero even when all inputs are zero: Mix(0, 0) =
    /// -1640531527.
    /// </summary>
    private const int HashSeed = -1640531527;

    /// <summary>
    /// Item1 holds '+', '/' and '=', the three characters that standard Base64 output can contain
    /// and that have meaning in URLs. Item2 holds the character paired with each. Nothing here
    /// reads the table, so which way it is applied is up to the caller.
    /// </summary>
    internal static readonly Tuple<char, char>[] UrlSafeCharMap = new[]
    {
        new Tuple<char, char>('+', '.'),
        new Tuple<char, char>('/', '_'),
        new Tuple<char, char>('=', '-'),
    };

    /// <summary>
    /// Delegates to F# structural comparison using the supplied comparer. It is used for fields
    /// that are not plain strings, enums, flags or dates, such as tokens, ids, limits and prices.
    /// </summary>
    private static int Compare<T>(IComparer comp, T left, T right)
    {
        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<T>(comp, left, right);
    }

    /// <summary>
    /// Returns -1, 0 or 1 without branching, so false sorts before true: (false, true) gives 0 - 1
    /// = -1.
    /// </summary>
    private static int CompareFlags(bool left, bool right)
    {
        return (left ? 1 : 0) - (right ? 1 : 0);
    }

    /// <summary>
    /// Ordinary values are settled by the three direct tests, for example 2.5 vs 3.0 gives -1. Only
    /// when at least one side is NaN do all three tests fail, and the generic comparer then
    /// decides.
    /// </summary>
    private static int CompareDoubles(IComparer comp, double left, double right)
    {
        if (left < right)
        {
            return -1;
        }
        if (left > right)
        {
            return 1;
        }
        if (left == right)
        {
            return 0;
        }
        // NaN values are ordered by the generic comparer
        return Compare(comp, left, right);
    }

    /// <summary>
    /// Equality under the given IEqualityComparer, so how NaN and nested values are treated depends
    /// on that comparer.
    /// </summary>
    private static bool AreEqual<T>(IEqualityComparer comp, T left, T right)
    {
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<T>(comp, left, right);
    }

    /// <summary>
    /// Uses F# equivalence-relation equality, which treats NaN as equal to NaN. This keeps the
    /// Default equality methods reflexive for floating-point fields.
    /// </summary>
    private static bool AreEquivalent<T>(T left, T right)
    {
        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<T>(left, right);
    }

    /// <summary>
    /// Structural hash through the supplied comparer; its result is fed into Mix like any other
    /// field value.
    /// </summary>
    private static int Hash<T>(IEqualityComparer comp, T value)
    {
        return LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<T>(comp, value);
    }

    /// <summary>
    /// Maps null to 0, so null and non-null strings can be mixed in without a check at each call
    /// site.
    /// </summary>
    private static int HashText(string value)
    {
        return value == null ? 0 : value.GetHashCode();
    }

    /// <summary>
    /// Folds a 64-bit value into 32 bits by XOR-ing its low and high halves. For example,
    /// 0x1_00000002 gives 2 ^ 1 = 3. The shift keeps the sign, so -1 gives -1 ^ -1 = 0.
    /// </summary>
    private static int HashLong(long value)
    {
        return (int)value ^ (int)(value >> 32);
    }

    /// <summary>
    /// Shifts the running hash left by 6 and right by 2 before adding the new value, so the order
    /// of calls matters. Mix(0, 5) = -1640531527 + 5 = -1640531522, and feeding that result back in
    /// spreads it across the bits before the next value is added.
    /// </summary>
    private static int Mix(int hash, int value)
    {
        return HashSeed + (value + ((hash << 6) + (hash >> 2)));
    }

    /// <summary>
    /// Fills in F#'s generic comparer for callers that have none. The Unit argument is only passed
    /// through.
    /// </summary>
    internal static int CompareDeviceRegistrations(DeviceRegistration @this, DeviceRegistration obj, Unit unitVar)
    {
        return CompareDeviceRegistrationsWithComparer(LanguagePrimitives.GenericComparer, @this, obj, unitVar);
    }

    /// <summary>
    /// Order of keys is FCMToken, DeviceType, DeviceInfo, DeviceName, ClientVersion. A later field
    /// is read only when every earlier one ties.
    /// </summary>
    internal static int CompareDeviceRegistrationsWithComparer(IComparer comp, DeviceRegistration @this, DeviceRegistration objTemp, Unit unitVar)
    {
        int result = Compare(comp, @this.FCMToken, objTemp.FCMToken);
        if (result != 0)
        {
            return result;
        }
        // Compares the enum by its underlying int, so the order follows the numeric values of
        // DeviceType, not the names.
        result = ((int)@this.DeviceType).CompareTo((int)objTemp.DeviceType);
        if (result != 0)
        {
            return result;
        }
        // CompareOrdinal compares by UTF-16 code unit, with no culture or case folding. A null
        // string sorts before any non-null string, and two nulls tie.
        result = string.CompareOrdinal(@this.DeviceInfo, objTemp.DeviceInfo);
        if (result != 0)
        {
            return result;
        }
        result = string.CompareOrdinal(@this.DeviceName, objTemp.DeviceName);
        if (result != 0)
        {
            return result;
        }
        return string.CompareOrdinal(@this.ClientVersion, objTemp.ClientVersion);
    }

    /// <summary>
    /// Mixes the PubKey even though the comparison ignores it, so two registrations that compare as 0
    /// but have different PubKeys will usually hash differently.
    /// </summary>
    internal static int HashDeviceRegistration(IEqualityComparer comp, DeviceRegistration @this, Unit unitVar)
    {
        // Fields go into the hash in the reverse of the comparison order. Because Mix depends on
        // order, keep this sequence stable if the stored hashes must keep matching.
        int hash = 0;
        hash = Mix(hash, HashText(@this.ClientVersion));
        hash = Mix(hash, HashText(@this.DeviceName));
        hash = Mix(hash, HashText(@this.DeviceInfo));
        hash = Mix(hash, (int)@this.DeviceType);
        hash = Mix(hash, Hash(comp, @this.FCMToken));
        hash = Mix(hash, HashText(@this.PubKey));
        return hash;
    }

    /// <summary>
    /// Same wrapper pattern as CompareDeviceRegistrations: it supplies the generic comparer and
    /// forwards.
    /// </summary>
    internal static int CompareRegisterModels(RegisterModel @this, RegisterModel obj, Unit unitVar)
    {
        return CompareRegisterModelsWithComparer(LanguagePrimitives.GenericComparer, @this, obj, unitVar);
    }

    /// <summary>
    /// Keys in order are Email, Company, Plan, Billing, Password. Every field except Plan is
    /// compared ordinally.
    /// </summary>
    internal static int CompareRegisterModelsWithComparer(IComparer comp, RegisterModel @this, RegisterModel objTemp, Unit unitVar)
    {
        int result = string.CompareOrdinal(@this.Email, objTemp.Email);
        if (result != 0)
        {
            return result;
        }
        result = string.CompareOrdinal(@this.Company, objTemp.Company);
        if (result != 0)
        {
            return result;
        }
        // Plan goes through the generic comparer rather than ordinal comparison, so its order
        // comes from the F# comparison of its own type.
        result = Compare(comp, @this.Plan, objTemp.Plan);
        if (result != 0)
        {
            return result;
        }
        result = string.CompareOrdinal(@this.Billing, objTemp.Billing);
        if (result != 0)
        {
            return result;
        }
        return string.CompareOrdinal(@this.Password, objTemp.Password);
    }

    /// <summary>
    /// Name goes into the hash although the comparison above never reads it.
    /// </summary>
    internal static int HashRegisterModel(IEqualityComparer comp, RegisterModel @this, Unit unitVar)
    {
        // Mixes the compared fields in reverse order and adds Name last.
        int hash = 0;
        hash = Mix(hash, HashText(@this.Password));
        hash = Mix(hash, HashText(@this.Billing));
        hash = Mix(hash, Hash(comp, @this.Plan));
        hash = Mix(hash, HashText(@this.Company));
        hash = Mix(hash, HashText(@this.Email));
        hash = Mix(hash, HashText(@this.Name));
        return hash;
    }

    /// <summary>
    /// Takes no comparer and passes n straight on; see CompareTokenResultsDirect for how n is used.
    /// </summary>
    internal static int CompareTokenResults(TokenResult @this, TokenResult obj, int n, Unit unitVar)
    {
        return CompareTokenResultsDirect(@this, obj, n, unitVar);
    }

    internal static int CompareTokenResultsDirect(TokenResult @this, TokenResult objTemp, int n, Unit unitVar)
    {
        // A positive n is returned as-is without reading either object, so a caller can pass an
        // earlier nonzero result forward. When n is 0 or negative it is ignored, and the fields
        // below decide.
        if (n > 0)
        {
            return n;
        }
        // Order of keys is IsEnabled, MyPermissions, BillingProfileAdded, TrialDaysLeft. A
        // disabled result sorts before an enabled one.
        int result = CompareFlags(@this.IsEnabled, objTemp.IsEnabled);
        if (result != 0)
        {
            return result;
        }
        // MyPermissions is the same value that is hashed through HashLong below, so it is a 64-bit
        // number and is compared as one.
        result = @this.MyPermissions.CompareTo(objTemp.MyPermissions);
        if (result != 0)
        {
            return result;
        }
        result = CompareFlags(@this.BillingProfileAdded, objTemp.BillingProfileAdded);
        if (result != 0)
        {
            return result;
        }
        return @this.TrialDaysLeft.CompareTo(objTemp.TrialDaysLeft);
    }

    /// <summary>
    /// DeviceId, SharingWith and Token go into the hash, but the comparison reads only the enabled flag,
    /// permissions, billing flag and trial days left.
    /// </summary>
    internal static int HashTokenResult(IEqualityComparer comp, TokenResult @this, Unit unitVar)
    {
        // Mixes the four compared fields first, in reverse order, then DeviceId, SharingWith and
        // Token.
        int hash = 0;
        hash = Mix(hash, @this.TrialDaysLeft);
        hash = Mix(hash, @this.BillingProfileAdded ? 1 : 0);
        hash = Mix(hash, HashLong(@this.MyPermissions));
        hash = Mix(hash, @this.IsEnabled ? 1 : 0);
        hash = Mix(hash, Hash(comp, @this.DeviceId));
        hash = Mix(hash, Hash(comp, @this.SharingWith));
        hash = Mix(hash, HashText(@this.Token));
        return hash;
    }

    /// <summary>
    /// Supplies the generic comparer and forwards to the comparer-taking form.
    /// </summary>
    internal static int CompareDevices(Device @this, Device obj, Unit unitVar)
    {
        return CompareDevicesWithComparer(LanguagePrimitives.GenericComparer, @this, obj, unitVar);
    }

    /// <summary>
    /// Order of keys is Name, DeviceId, PublicKey, DeviceType (by underlying int), IsOnline. An
    /// offline device sorts before an online one when everything else ties.
    /// </summary>
    internal static int CompareDevicesWithComparer(IComparer comp, Device @this, Device objTemp, Unit unitVar)
    {
        int result = string.CompareOrdinal(@this.Name, objTemp.Name);
        if (result != 0)
        {
            return result;
        }
        result = Compare(comp, @this.DeviceId, objTemp.DeviceId);
        if (result != 0)
        {
            return result;
        }
        result = string.CompareOrdinal(@this.PublicKey, objTemp.PublicKey);
        if (result != 0)
        {
            return result;
        }
        result = ((int)@this.DeviceType).CompareTo((int)objTemp.DeviceType);
        if (result != 0)
        {
            return result;
        }
        return CompareFlags(@this.IsOnline, objTemp.IsOnline);
    }

    /// <summary>
    /// Supplies the generic comparer and forwards to the comparer-taking form.
    /// </summary>
    internal static int CompareAdminUserDevices(AdminUserDevices @this, AdminUserDevices obj, Unit unitVar)
    {
        return CompareAdminUserDevicesWithComparer(LanguagePrimitives.GenericComparer, @this, obj, unitVar);
    }

    /// <summary>
    /// Order of keys is UserId, IsAdmin, IsActive, Created, SubscriptionId. For each flag, false
    /// comes before true.
    /// </summary>
    internal static int CompareAdminUserDevicesWithComparer(IComparer comp, AdminUserDevices @this, AdminUserDevices objTemp, Unit unitVar)
    {
        int result = Compare(comp, @this.UserId, objTemp.UserId);
        if (result != 0)
        {
            return result;
        }
        result = CompareFlags(@this.IsAdmin, objTemp.IsAdmin);
        if (result != 0)
        {
            return result;
        }
        result = CompareFlags(@this.IsActive, objTemp.IsActive);
        if (result != 0)
        {
            return result;
        }
        // DateTime.Compare looks only at ticks and ignores Kind. A UTC and a local time with the
        // same tick count therefore tie here.
        result = DateTime.Compare(@this.Created, objTemp.Created);
        if (result != 0)
        {
            return result;
        }
        return Compare(comp, @this.SubscriptionId, objTemp.SubscriptionId);
    }

    /// <summary>
    /// Forwards without a comparer; every field of AdminNewUser is compared directly.
    /// </summary>
    internal static int CompareAdminNewUsers(AdminNewUser @this, AdminNewUser obj, Unit unitVar)
    {
        return CompareAdminNewUsersDirect(@this, obj, unitVar);
    }

    /// <summary>
    /// Order of keys is Email, FirstName, LastName, Company, all ordinal, and then IsAdmin.
    /// </summary>
    internal static int CompareAdminNewUsersDirect(AdminNewUser @this, AdminNewUser objTemp, Unit unitVar)
    {
        int result = string.CompareOrdinal(@this.Email, objTemp.Email);
        if (result != 0)
        {
            return result;
        }
        result = string.CompareOrdinal(@this.FirstName, objTemp.FirstName);
        if (result != 0)
        {
            return result;
        }
        result = string.CompareOrdinal(@this.LastName, objTemp.LastName);
        if (result != 0)
        {
            return result;
        }
        result = string.CompareOrdinal(@this.Company, objTemp.Company);
        if (result != 0)
        {
            return result;
        }
        return CompareFlags(@this.IsAdmin, objTemp.IsAdmin);
    }

    /// <summary>
    /// Uses the short ordering below: YearlyPrice, DeviceLimit, StorageLimit, Currency, IsActive.
    /// </summary>
    internal static int CompareOffers(Offer @this, Offer obj, Unit unitVar)
    {
        return CompareOffersWithComparer(LanguagePrimitives.GenericComparer, @this, obj, unitVar);
    }

    /// <summary>
    /// Uses the longer ordering, which puts Name, Months, IsRecurring and MonthlyPrice in front of
    /// the short one.
    /// </summary>
    internal static int CompareOffersSecondary(Offer @this, Offer obj, Unit unitVar)
    {
        return CompareOffersWithComparerSecondary(LanguagePrimitives.GenericComparer, @this, obj, unitVar);
    }

    /// <summary>
    /// Neither Name nor Id is read here. Offers that differ only in those fields compare as 0 under
    /// this ordering.
    /// </summary>
    internal static int CompareOffersWithComparer(IComparer comp, Offer @this, Offer objTemp, Unit unitVar)
    {
        int result = Compare(comp, @this.YearlyPrice, objTemp.YearlyPrice);
        if (result != 0)
        {
            return result;
        }
        result = Compare(comp, @this.DeviceLimit, objTemp.DeviceLimit);
        if (result != 0)
        {
            return result;
        }
        result = Compare(comp, @this.StorageLimit, objTemp.StorageLimit);
        if (result != 0)
        {
            return result;
        }
        result = string.CompareOrdinal(@this.Currency, objTemp.Currency);
        if (result != 0)
        {
            return result;
        }
        return CompareFlags(@this.IsActive, objTemp.IsActive);
    }

    /// <summary>
    /// Settles Name, Months, IsRecurring and MonthlyPrice first. On a tie it falls through to
    /// CompareOffersWithComparer with the same comparer. Id is not read in either step.
    /// </summary>
    internal static int CompareOffersWithComparerSecondary(IComparer comp, Offer @this, Offer objTemp, Unit unitVar)
    {
        int result = string.CompareOrdinal(@this.Name, objTemp.Name);
        if (result != 0)
        {
            return result;
        }
        result = @this.Months.CompareTo(objTemp.Months);
        if (result != 0)
        {
            return result;
        }
        result = CompareFlags(@this.IsRecurring, objTemp.IsRecurring);
        if (result != 0)
        {
            return result;
        }
        result = Compare(comp, @this.MonthlyPrice, objTemp.MonthlyPrice);
        if (result != 0)
        {
            return result;
        }
        // null stands for the F# unit value, which the callee never reads.
        return CompareOffersWithComparer(comp, @this, objTemp, null);
    }

    /// <summary>
    /// Mixes every field, including Id, in the reverse of the declaration order used by
    /// EqualOffersDefault.
    /// </summary>
    internal static int HashOffer(IEqualityComparer comp, Offer @this, Unit unitVar)
    {
        int hash = 0;
        hash = Mix(hash, @this.IsActive ? 1 : 0);
        hash = Mix(hash, HashText(@this.Currency));
        hash = Mix(hash, Hash(comp, @this.StorageLimit));
        hash = Mix(hash, Hash(comp, @this.DeviceLimit));
        hash = Mix(hash, Hash(comp, @this.YearlyPrice));
        hash = Mix(hash, Hash(comp, @this.MonthlyPrice));
        hash = Mix(hash, @this.IsRecurring ? 1 : 0);
        hash = Mix(hash, @this.Months);
        hash = Mix(hash, HashText(@this.Name));
        hash = Mix(hash, Hash(comp, @this.Id));
        return hash;
    }

    /// <summary>
    /// The &amp;&amp; chain stops at the first mismatch. Id is not checked, so offers that differ
    /// only in Id are equal here but not under EqualOffersDefault.
    /// </summary>
    internal static bool EqualOffers(Offer @this, Offer that, IEqualityComparer comp, Unit unitVar)
    {
        return string.Equals(@this.Name, that.Name)
            && @this.Months == that.Months
            && @this.IsRecurring == that.IsRecurring
            && AreEqual(comp, @this.MonthlyPrice, that.MonthlyPrice)
            && AreEqual(comp, @this.YearlyPrice, that.YearlyPrice)
            && AreEqual(comp, @this.DeviceLimit, that.DeviceLimit)
            && AreEqual(comp, @this.StorageLimit, that.StorageLimit)
            && string.Equals(@this.Currency, that.Currency)
            && @this.IsActive == that.IsActive;
    }

    /// <summary>
    /// Checks Id first, then the same fields as EqualOffers. It uses equivalence-relation equality,
    /// so a NaN price equals a NaN price.
    /// </summary>
    internal static bool EqualOffersDefault(Offer @this, Offer obj, Unit unitVar)
    {
        return AreEquivalent(@this.Id, obj.Id)
            && string.Equals(@this.Name, obj.Name)
            && @this.Months == obj.Months
            && @this.IsRecurring == obj.IsRecurring
            && AreEquivalent(@this.MonthlyPrice, obj.MonthlyPrice)
            && AreEquivalent(@this.YearlyPrice, obj.YearlyPrice)
            && AreEquivalent(@this.DeviceLimit, obj.DeviceLimit)
            && AreEquivalent(@this.StorageLimit, obj.StorageLimit)
            && string.Equals(@this.Currency, obj.Currency)
            && @this.IsActive == obj.IsActive;
    }

    /// <summary>
    /// Runs only the short ordering: IsActive, DeviceLimit, StorageLimit, Status, Months.
    /// </summary>
    internal static int CompareSubscriptions(Subscription @this, Subscription obj, Unit unitVar)
    {
        return CompareSubscriptionsWithComparer(LanguagePrimitives.GenericComparer, @this, obj, unitVar);
    }

    /// <summary>
    /// Passes n on so that a positive n returns at once; otherwise it compares from StartDate
    /// onward.
    /// </summary>
    internal static int CompareSubscriptionsFrom(Subscription @this, Subscription obj, int n, Unit unitVar)
    {
        return CompareSubscriptionsWithComparerFrom(LanguagePrimitives.GenericComparer, @this, obj, n, unitVar);
    }

    /// <summary>
    /// Runs the full chain, starting from Id; see CompareSubscriptionsWithComparerPrimary.
    /// </summary>
    internal static int CompareSubscriptionsPrimary(Subscription @this, Subscription obj, Unit unitVar)
    {
        return CompareSubscriptionsWithComparerPrimary(LanguagePrimitives.GenericComparer, @this, obj, unitVar);
    }

    /// <summary>
    /// An inactive subscription sorts before an active one. Months is compared last, as an integer.
    /// </summary>
    internal static int CompareSubscriptionsWithComparer(IComparer comp, Subscription @this, Subscription objTemp, Unit unitVar)
    {
        int result = CompareFlags(@this.IsActive, objTemp.IsActive);
        if (result != 0)
        {
            return result;
        }
        result = Compare(comp, @this.DeviceLimit, objTemp.DeviceLimit);
        if (result != 0)
        {
            return result;
        }
        result = Compare(comp, @this.StorageLimit, objTemp.StorageLimit);
        if (result != 0)
        {
            return result;
        }
        result = string.CompareOrdinal(@this.Status, objTemp.Status);
        if (result != 0)
        {
            return result;
        }
        return @this.Months.CompareTo(objTemp.Months);
    }

    /// <summary>
    /// Middle stage of the subscription chain. It compares StartDate, UserId, ExternalId and
    /// EndDate, then hands a tie to the short ordering.
    /// </summary>
    internal static int CompareSubscriptionsWithComparerFrom(IComparer comp, Subscription @this, Subscription objTemp, int n, Unit unitVar)
    {
        // A positive n is an already-decided result from CompareSubscriptionsWithComparerPrimary
        // and is returned without reading either object.
        if (n > 0)
        {
            return n;
        }
        int result = Compare(comp, @this.StartDate, objTemp.StartDate);
        if (result != 0)
        {
            return result;
        }
        result = Compare(comp, @this.UserId, objTemp.UserId);
        if (result != 0)
        {
            return result;
        }
        result = Compare(comp, @this.ExternalId, objTemp.ExternalId);
        if (result != 0)
        {
            return result;
        }
        result = Compare(comp, @this.EndDate, objTemp.EndDate);
        if (result != 0)
        {
            return result;
        }
        return CompareSubscriptionsWithComparer(comp, @this, objTemp, null);
    }

    /// <summary>
    /// The full key order is Id, Price, Name, Currency, StartDate, UserId, ExternalId, EndDate,
    /// IsActive, DeviceLimit, StorageLimit, Status, Months.
    /// </summary>
    internal static int CompareSubscriptionsWithComparerPrimary(IComparer comp, Subscription @this, Subscription objTemp, Unit unitVar)
    {
        int result = Compare(comp, @this.Id, objTemp.Id);
        if (result != 0)
        {
            return result;
        }
        // Price uses CompareDoubles, so NaN prices are ordered by the generic comparer instead of
        // always comparing unequal.
        result = CompareDoubles(comp, @this.Price, objTemp.Price);
        if (result != 0)
        {
            return result;
        }
        result = string.CompareOrdinal(@this.Name, objTemp.Name);
        if (result != 0)
        {
            return result;
        }
        result = string.CompareOrdinal(@this.Currency, objTemp.Currency);
        // Only a negative Currency result returns here. A positive or zero result goes on as n.
        // For example, "USD" vs "EUR" is positive, and the next stage returns it as-is. "EUR" vs
        // "EUR" gives 0, so the comparison continues at StartDate.
        if (result < 0)
        {
            return result;
        }
        return CompareSubscriptionsWithComparerFrom(comp, @this, objTemp, result, null);
    }

    /// <summary>
    /// Mixes every field, including Id, Price, Name and Currency, starting from Months and working
    /// back to Id.
    /// </summary>
    internal static int HashSubscription(IEqualityComparer comp, Subscription @this, Unit unitVar)
    {
        int hash = 0;
        hash = Mix(hash, @this.Months);
        hash = Mix(hash, HashText(@this.Status));
        hash = Mix(hash, Hash(comp, @this.StorageLimit));
        hash = Mix(hash, Hash(comp, @this.DeviceLimit));
        hash = Mix(hash, @this.IsActive ? 1 : 0);
        hash = Mix(hash, Hash(comp, @this.EndDate));
        hash = Mix(hash, Hash(comp, @this.ExternalId));
        hash = Mix(hash, Hash(comp, @this.UserId));
        hash = Mix(hash, Hash(comp, @this.StartDate));
        hash = Mix(hash, HashText(@this.Currency));
        hash = Mix(hash, HashText(@this.Name));
        hash = Mix(hash, Hash(comp, @this.Price));
        hash = Mix(hash, Hash(comp, @this.Id));
        return hash;
    }

    /// <summary>
    /// Checks only the fields used by the middle and short orderings. Id, Price, Name and Currency
    /// are not compared.
    /// </summary>
    internal static bool EqualSubscriptions(Subscription @this, Subscription that, IEqualityComparer comp, Unit unitVar)
    {
        return AreEqual(comp, @this.StartDate, that.StartDate)
            && AreEqual(comp, @this.UserId, that.UserId)
            && AreEqual(comp, @this.ExternalId, that.ExternalId)
            && AreEqual(comp, @this.EndDate, that.EndDate)
            && @this.IsActive == that.IsActive
            && AreEqual(comp, @this.DeviceLimit, that.DeviceLimit)
            && AreEqual(comp, @this.StorageLimit, that.StorageLimit)
            && string.Equals(@this.Status, that.Status)
            && @this.Months == that.Months;
    }

    /// <summary>
    /// Adds Currency to the fields checked by EqualSubscriptions, but still skips Id, Price and
    /// Name, and uses equivalence-relation equality.
    /// </summary>
    internal static bool EqualSubscriptionsDefault(Subscription @this, Subscription obj, Unit unitVar)
    {
        return string.Equals(@this.Currency, obj.Currency)
            && AreEquivalent(@this.StartDate, obj.StartDate)
            && AreEquivalent(@this.UserId, obj.UserId)
            && AreEquivalent(@this.ExternalId, obj.ExternalId)
            && AreEquivalent(@this.EndDate, obj.EndDate)
            && @this.IsActive == obj.IsActive
            && AreEquivalent(@this.DeviceLimit, obj.DeviceLimit)
            && AreEquivalent(@this.StorageLimit, obj.StorageLimit)
            && string.Equals(@this.Status, obj.Status)
            && @this.Months == obj.Months;
    }

    /// <summary>
    /// Forwards without a comparer; every payload field is compared directly.
    /// </summary>
    internal static int CompareTransferFileEvents(TransferFileEventType @this, TransferFileEventType obj, Unit unitVar)
    {
        return CompareTransferFileEventsDirect(@this, obj, unitVar);
    }

    internal static int CompareTransferFileEventsDirect(TransferFileEventType @this, TransferFileEventType objTemp, Unit unitVar)
    {
        // Casts objTemp to the same case as @this. Callers must pass two values of the same case,
        // because a mismatch makes the cast throw InvalidCastException.
        switch (@this)
        {
            case TransferFileEventType.Failed failed:
            {
                var other = (TransferFileEventType.Failed)objTemp;
                int result = string.CompareOrdinal(failed._message, other._message);
                if (result != 0)
                {
                    return result;
                }
                return string.CompareOrdinal(failed._stackTrace, other._stackTrace);
            }
            case TransferFileEventType.Success success:
            {
                var other = (TransferFileEventType.Success)objTemp;
                int result = DateTime.Compare(success._endTime, other._endTime);
                if (result != 0)
                {
                    return result;
                }
                return success._bps.CompareTo(other._bps);
            }
            case TransferFileEventType.Paused paused:
            {
                var other = (TransferFileEventType.Paused)objTemp;
                return DateTime.Compare(paused._pausedTime, other._pausedTime);
            }
            // Any value that is not Failed, Success or Paused is cast to Begin, so a fifth case
            // would throw here.
            default:
            {
                var begin = (TransferFileEventType.Begin)@this;
                var other = (TransferFileEventType.Begin)objTemp;
                return DateTime.Compare(begin._startTime, other._startTime);
            }
        }
    }

    /// <summary>
    /// Each case starts from its own number (Begin 0, Failed 1, Success 2, Paused 3). The case
    /// therefore affects the hash as well as the payload. Begin then mixes only its start time.
    /// </summary>
    internal static int HashTransferFileEvent(IEqualityComparer comp, TransferFileEventType @this, Unit unitVar)
    {
        int hash;
        switch (@this)
        {
            case TransferFileEventType.Failed failed:
                hash = 1;
                hash = Mix(hash, HashText(failed._stackTrace));
                hash = Mix(hash, HashText(failed._message));
                return hash;
            case TransferFileEventType.Success success:
                hash = 2;
                hash = Mix(hash, HashLong(success._bps));
                hash = Mix(hash, Hash(comp, success._endTime));
                return hash;
            case TransferFileEventType.Paused paused:
                hash = 3;
                hash = Mix(hash, Hash(comp, paused._pausedTime));
                return hash;
            default:
                var begin = (TransferFileEventType.Begin)@this;
                hash = 0;
                hash = Mix(hash, Hash(comp, begin._startTime));
                return hash;
        }
    }

    /// <summary>
    /// Accepts any object. A non-TransferFileEventType or null gives false.
    /// </summary>
    internal static bool EqualTransferFileEvents(TransferFileEventType @this, object obj, Unit unitVar)
    {
        var that = obj as TransferFileEventType;
        // The tag test runs before the switch, so the casts below only see objects whose _tag
        // matches that of @this.
        if (that == null || @this._tag != that._tag)
        {
            return false;
        }
        switch (@this)
        {
            case TransferFileEventType.Failed failed:
            {
                var other = (TransferFileEventType.Failed)that;
                return string.Equals(failed._message, other._message)
                    && string.Equals(failed._stackTrace, other._stackTrace);
            }
            case TransferFileEventType.Success success:
            {
                var other = (TransferFileEventType.Success)that;
                return DateTime.Equals(success._endTime, other._endTime)
                    && success._bps == other._bps;
            }
            case TransferFileEventType.Paused paused:
            {
                var other = (TransferFileEventType.Paused)that;
                return DateTime.Equals(paused._pausedTime, other._pausedTime);
            }
            default:
            {
                var begin = (TransferFileEventType.Begin)@this;
                var other = (TransferFileEventType.Begin)that;
                return DateTime.Equals(begin._startTime, other._startTime);
            }
        }
    }

    /// <summary>
    /// Supplies the generic comparer and forwards to the comparer-taking form.
    /// </summary>
    internal static int CompareStreamRequests(StreamRequestType @this, StreamRequestType obj, Unit unitVar)
    {
        return CompareStreamRequestsWithComparer(LanguagePrimitives.GenericComparer, @this, obj, unitVar);
    }

    /// <summary>
    /// TotalTransfered orders by bytes written, bytes read, then duration. Any other value is
    /// treated as Failed and orders by message, stack trace, size, then the read flag. Both
    /// arguments must be the same case, or the casts throw.
    /// </summary>
    internal static int CompareStreamRequestsWithComparer(IComparer comp, StreamRequestType @this, StreamRequestType objTemp, Unit unitVar)
    {
        int result;
        if (@this is StreamRequestType.TotalTransfered total)
        {
            var other = (StreamRequestType.TotalTransfered)objTemp;
            result = total._bytesWritten.CompareTo(other._bytesWritten);
            if (result != 0)
            {
                return result;
            }
            result = total._bytesRead.CompareTo(other._bytesRead);
            if (result != 0)
            {
                return result;
            }
            return Compare(comp, total._duration, other._duration);
        }
        // Reached for every value that is not TotalTransfered, so it assumes exactly those two
        // cases.
        var failed = (StreamRequestType.Failed)@this;
        var otherFailed = (StreamRequestType.Failed)objTemp;
        result = string.CompareOrdinal(failed._message, otherFailed._message);
        if (result != 0)
        {
            return result;
        }
        result = string.CompareOrdinal(failed._stackTrace, otherFailed._stackTrace);
        if (result != 0)
        {
            return result;
        }
        result = failed._size.CompareTo(otherFailed._size);
        if (result != 0)
        {
            return result;
        }
        return CompareFlags(failed._isRead, otherFailed._isRead);
    }

    /// <summary>
    /// Starts from 0 for TotalTransfered and 1 for Failed, then mixes each payload in the reverse
    /// of its comparison order. _size is mixed as a plain int, without HashLong.
    /// </summary>
    internal static int HashStreamRequest(IEqualityComparer comp, StreamRequestType @this, Unit unitVar)
    {
        int hash;
        if (@this is StreamRequestType.TotalTransfered total)
        {
            hash = 0;
            hash = Mix(hash, Hash(comp, total._duration));
            hash = Mix(hash, HashLong(total._bytesRead));
            hash = Mix(hash, HashLong(total._bytesWritten));
            return hash;
        }
        var failed = (StreamRequestType.Failed)@this;
        hash = 1;
        hash = Mix(hash, failed._isRead ? 1 : 0);
        hash = Mix(hash, failed._size);
        hash = Mix(hash, HashText(failed._stackTrace));
        hash = Mix(hash, HashText(failed._message));
        return hash;
    }

    /// <summary>
    /// Compares the Failed-ness of both values before any cast, so mixed cases return false instead
    /// of throwing.
    /// </summary>
    internal static bool EqualStreamRequests(StreamRequestType @this, StreamRequestType that, IEqualityComparer comp, Unit unitVar)
    {
        bool thisFailed = @this is StreamRequestType.Failed;
        bool thatFailed = that is StreamRequestType.Failed;
        if (thisFailed != thatFailed)
        {
            return false;
        }
        if (@this is StreamRequestType.TotalTransfered total)
        {
            var other = (StreamRequestType.TotalTransfered)that;
            return total._bytesWritten == other._bytesWritten
                && total._bytesRead == other._bytesRead
                && AreEqual(comp, total._duration, other._duration);
        }
        var failed = (StreamRequestType.Failed)@this;
        var otherFailed = (StreamRequestType.Failed)that;
        return string.Equals(failed._message, otherFailed._message)
            && string.Equals(failed._stackTrace, otherFailed._stackTrace)
            && failed._size == otherFailed._size
            && failed._isRead == otherFailed._isRead;
    }

    /// <summary>
    /// Has the same structure as EqualStreamRequests, but returns false for a null obj and compares
    /// duration with equivalence-relation equality.
    /// </summary>
    internal static bool EqualStreamRequestsDefault(StreamRequestType @this, StreamRequestType obj, Unit unitVar)
    {
        if (obj == null)
        {
            return false;
        }
        bool thisFailed = @this is StreamRequestType.Failed;
        bool objFailed = obj is StreamRequestType.Failed;
        if (thisFailed != objFailed)
        {
            return false;
        }
        if (@this is StreamRequestType.TotalTransfered total)
        {
            var other = (StreamRequestType.TotalTransfered)obj;
            return total._bytesWritten == other._bytesWritten
                && total._bytesRead == other._bytesRead
                && AreEquivalent(total._duration, other._duration);
        }
        var failed = (StreamRequestType.Failed)@this;
        var otherFailed = (StreamRequestType.Failed)obj;
        return string.Equals(failed._message, otherFailed._message)
            && string.Equals(failed._stackTrace, otherFailed._stackTrace)
            && failed._size == otherFailed._size
            && failed._isRead == otherFailed._isRead;
    }

    /// <summary>
    /// Supplies the generic comparer and passes n on; a positive n is returned without reading the
    /// results.
    /// </summary>
    internal static int CompareTestResults(TestResult @this, TestResult obj, int n, Unit unitVar)
    {
        return CompareTestResultsWithComparer(LanguagePrimitives.GenericComparer, @this, obj, n, unitVar);
    }

    /// <summary>
    /// When n is not positive, the keys in order are Rows (through the comparer), then Passed,
    /// Failed and Skipped.
    /// </summary>
    internal static int CompareTestResultsWithComparer(IComparer comp, TestResult @this, TestResult objTemp, int n, Unit unitVar)
    {
        if (n > 0)
        {
            return n;
        }
        int result = Compare(comp, @this.Rows, objTemp.Rows);
        if (result != 0)
        {
            return result;
        }
        result = @this.Passed.CompareTo(objTemp.Passed);
        if (result != 0)
        {
            return result;
        }
        result = @this.Failed.CompareTo(objTemp.Failed);
        if (result != 0)
        {
            return result;
        }
        return @this.Skipped.CompareTo(objTemp.Skipped);
    }
}
