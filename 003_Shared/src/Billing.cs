/*
 * Defines the billing records: a saved card, a plan on offer and a user's subscription. Each is
 * immutable, keeps its constructor arguments in get-only properties and repeats them in Fields by
 * field index. Offer and Subscription override ordering, equality and hashing, checking a few
 * leading fields inline with && so the SharedComparers helpers run only when those already match.
 * BillingMethod declares no such overrides. The cast in each CompareTo throws for a value of
 * another type, and null sorts below any value.
 */
using System;
using System.Collections;
using App.Comparison;
using Microsoft.FSharp.Core;

namespace Shared
{
    /// <summary>
    /// The saved payment method of a user: the card's brand, last digits and expiry.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class BillingMethod : StructuralValue<BillingMethod>
    {
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string Brand { get; }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string Last4 { get; }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public int ExpiryMonth { get; }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public int ExpiryYear { get; }

        /// <summary>
        /// Expiry month and year are stored as given with no range check, so a month of 0 or 13 is
        /// accepted.
        /// </summary>
        public BillingMethod(string brand, string last4, int expiryMonth, int expiryYear)
        {
            Brand = brand;
            Last4 = last4;
            ExpiryMonth = expiryMonth;
            ExpiryYear = expiryYear;
        }

        /// <summary>
        /// Fields keeps the four values in field-index order 0 to 3.
        /// </summary>
        internal override object[] Fields => new object[] { Brand, Last4, ExpiryMonth, ExpiryYear };
    }

    /// <summary>
    /// A plan on offer. Ordering, equality and hashing go through SharedComparers, with Id compared
    /// first as the record's leading field.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class Offer : StructuralValue<Offer>
    {
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public Guid Id { get; }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string Name { get; }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public int Months { get; }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public bool IsRecurring { get; }

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public decimal MonthlyPrice { get; }

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public decimal YearlyPrice { get; }

        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public int DeviceLimit { get; }

        [CompilationMapping(SourceConstructFlags.Field, 7)]
        public long StorageLimit { get; }

        [CompilationMapping(SourceConstructFlags.Field, 8)]
        public string Currency { get; }

        [CompilationMapping(SourceConstructFlags.Field, 9)]
        public bool IsActive { get; }

        /// <summary>
        /// Prices are decimal, so a MonthlyPrice of 9.99 is held exactly. Nothing checks that
        /// YearlyPrice relates to MonthlyPrice or that the limits are positive.
        /// </summary>
        public Offer(Guid id, string name, int months, bool isRecurring, decimal monthlyPrice, decimal yearlyPrice, int deviceLimit, long storageLimit, string currency, bool isActive)
        {
            Id = id;
            Name = name;
            Months = months;
            IsRecurring = isRecurring;
            MonthlyPrice = monthlyPrice;
            YearlyPrice = yearlyPrice;
            DeviceLimit = deviceLimit;
            StorageLimit = storageLimit;
            Currency = currency;
            IsActive = isActive;
        }

        internal override object[] Fields => new object[] { Id, Name, Months, IsRecurring, MonthlyPrice, YearlyPrice, DeviceLimit, StorageLimit, Currency, IsActive };

        public override int CompareTo(object obj, IComparer comp)
        {
            if (obj == null)
                return 1;
            Offer other = (Offer)obj;
            // Id decides the order first. Only when two offers share an Id are the other fields
            // compared, through the secondary helper with the same comparer.
            int result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, Id, other.Id);
            return result != 0 ? result : SharedComparers.CompareOffersWithComparerSecondary(comp, this, other, null);
        }

        public override bool Equals(object obj, IEqualityComparer comp)
        {
            // The is-pattern turns null or a value of another type into false, and a differing Id
            // stops the check before EqualOffers runs.
            return obj is Offer other && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, Id, other.Id) && SharedComparers.EqualOffers(this, other, comp, null);
        }

        public override bool Equals(Offer obj)
        {
            // This typed overload checks only for null itself and leaves every field comparison to
            // EqualOffersDefault.
            return obj != null && SharedComparers.EqualOffersDefault(this, obj, null);
        }

        public override int GetHashCode(IEqualityComparer comp)
        {
            // Hashing is left to HashOffer. It has to give equal hashes to any two offers the
            // Equals overloads call equal, or lookups in hash sets and dictionaries miss.
            return SharedComparers.HashOffer(comp, this, null);
        }
    }

    /// <summary>
    /// A user's subscription to a plan. Ordering, equality and hashing go through SharedComparers;
    /// equality checks Id, Price, Name and Currency before the helpers, which leave them out.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class Subscription : StructuralValue<Subscription>
    {
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public Guid Id { get; }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public double Price { get; }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public string Name { get; }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public string Currency { get; }

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public DateTime StartDate { get; }

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public Guid UserId { get; }

        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public FSharpOption<string> ExternalId { get; }

        [CompilationMapping(SourceConstructFlags.Field, 7)]
        public FSharpOption<DateTime> EndDate { get; }

        [CompilationMapping(SourceConstructFlags.Field, 8)]
        public bool IsActive { get; }

        [CompilationMapping(SourceConstructFlags.Field, 9)]
        public int DeviceLimit { get; }

        [CompilationMapping(SourceConstructFlags.Field, 10)]
        public long StorageLimit { get; }

        [CompilationMapping(SourceConstructFlags.Field, 11)]
        public string Status { get; }

        [CompilationMapping(SourceConstructFlags.Field, 12)]
        public int Months { get; }

        /// <summary>
        /// Stores all thirteen arguments unchecked. ExternalId and EndDate are F# options, so an
        /// absent value is None rather than a sentinel.
        /// </summary>
        public Subscription(Guid id, double price, string name, string currency, DateTime startDate, Guid userId, FSharpOption<string> externalId, FSharpOption<DateTime> endDate, bool isActive, int deviceLimit, long storageLimit, string status, int months)
        {
            Id = id;
            Price = price;
            Name = name;
            Currency = currency;
            StartDate = startDate;
            UserId = userId;
            ExternalId = externalId;
            EndDate = endDate;
            IsActive = isActive;
            DeviceLimit = deviceLimit;
            StorageLimit = storageLimit;
            Status = status;
            Months = months;
        }

        internal override object[] Fields => new object[] { Id, Price, Name, Currency, StartDate, UserId, ExternalId, EndDate, IsActive, DeviceLimit, StorageLimit, Status, Months };

        public override int CompareTo(object obj, IComparer comp)
        {
            // Null sorts below any value; every field comparison, Id included, goes to
            // CompareSubscriptionsWithComparerPrimary.
            return obj == null ? 1 : SharedComparers.CompareSubscriptionsWithComparerPrimary(comp, this, (Subscription)obj, null);
        }

        public override bool Equals(object obj, IEqualityComparer comp)
        {
            // Conditions run left to right and stop at the first mismatch. string.Equals compares
            // Name and Currency ordinally and treats two nulls as equal.
            return obj is Subscription other
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, Id, other.Id)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, Price, other.Price)
                && string.Equals(Name, other.Name)
                && string.Equals(Currency, other.Currency)
                && SharedComparers.EqualSubscriptions(this, other, comp, null);
        }

        public override bool Equals(Subscription obj)
        {
            // Price uses == plus an explicit NaN test, since NaN == NaN is false. Prices 10.0 and
            // 10.0 match, NaN and NaN match, and NaN and 10.0 do not. Id, Price and Name are
            // tested inline, and the rest is left to EqualSubscriptionsDefault.
            return obj != null
                && Id == obj.Id
                && (Price == obj.Price || double.IsNaN(Price) && double.IsNaN(obj.Price))
                && string.Equals(Name, obj.Name)
                && SharedComparers.EqualSubscriptionsDefault(this, obj, null);
        }

        public override int GetHashCode(IEqualityComparer comp)
        {
            // Hashing is left to HashSubscription, which must agree with both Equals overloads for
            // a subscription to work as a dictionary key.
            return SharedComparers.HashSubscription(comp, this, null);
        }
    }
}
