/*
 * Defines a union for the result of one stream request and a record for a run of checks.
 * StreamRequestType keeps a tag in the abstract base: 0 for TotalTransfered and 1 for Failed. Each
 * nested case stores its values in readonly fields, exposes them through read-only properties and
 * lists them after the tag in Fields. Its ordering compares tags before anything else, while
 * equality and hashing go wholly to SharedComparers. TestResult is a plain record whose ordering
 * is also delegated.
 */
using System;
using System.Collections;
using App.Comparison;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Shared
{
    /// <summary>
    /// The outcome of a stream request between peers: bytes written and read with the time taken,
    /// or the failure with its size and direction. Ordering, equality and hashing go through
    /// SharedComparers.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class StreamRequestType : StructuralValue<StreamRequestType>
    {
        internal readonly int _tag;

        /// <summary>
        /// The internal constructor lets only this assembly derive, and the two nested cases pass
        /// their fixed tags.
        /// </summary>
        internal StreamRequestType(int tag)
        {
            _tag = tag;
        }

        public int Tag => _tag;

        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static StreamRequestType NewTotalTransfered(long _bytesWritten, long _bytesRead, TimeSpan _duration)
        {
            return new TotalTransfered(_bytesWritten, _bytesRead, _duration);
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static StreamRequestType NewFailed(string _message, string _stackTrace, int _size, bool _isRead)
        {
            return new Failed(_message, _stackTrace, _size, _isRead);
        }

        public override int CompareTo(object obj, IComparer comp)
        {
            if (obj == null)
                return 1;
            StreamRequestType other = (StreamRequestType)obj;
            // Different tags are ordered by subtraction: TotalTransfered (0) against Failed (1)
            // gives -1, so every success sorts before every failure. Values with the same tag go
            // to the helper, and the cast above throws for another type.
            return _tag != other._tag ? _tag - other._tag : SharedComparers.CompareStreamRequestsWithComparer(comp, this, other, null);
        }

        public override bool Equals(object obj, IEqualityComparer comp)
        {
            // The is-pattern returns false for null or another type before the helper is called.
            return obj is StreamRequestType other && SharedComparers.EqualStreamRequests(this, other, comp, null);
        }

        public override bool Equals(StreamRequestType obj)
        {
            // This overload passes obj straight to EqualStreamRequestsDefault with no checks of
            // its own.
            return SharedComparers.EqualStreamRequestsDefault(this, obj, null);
        }

        public override int GetHashCode(IEqualityComparer comp)
        {
            // Hashing is left to HashStreamRequest, which must give equal hashes to values the
            // Equals overloads call equal.
            return SharedComparers.HashStreamRequest(comp, this, null);
        }

        [Serializable]
        public sealed class TotalTransfered : StreamRequestType
        {
            internal readonly long _bytesWritten;
            internal readonly long _bytesRead;
            internal readonly TimeSpan _duration;

            /// <summary>
            /// Counts and duration are stored unchecked, so a negative byte count is kept as given.
            /// </summary>
            internal TotalTransfered(long bytesWritten, long bytesRead, TimeSpan duration) : base(0)
            {
                _bytesWritten = bytesWritten;
                _bytesRead = bytesRead;
                _duration = duration;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            public long bytesWritten => _bytesWritten;

            [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
            public long bytesRead => _bytesRead;

            [CompilationMapping(SourceConstructFlags.Field, 0, 2)]
            public TimeSpan duration => _duration;

            internal override object[] Fields => new object[] { _tag, _bytesWritten, _bytesRead, _duration };
        }

        [Serializable]
        public sealed class Failed : StreamRequestType
        {
            internal readonly string _message;
            internal readonly string _stackTrace;
            internal readonly int _size;
            internal readonly bool _isRead;

            /// <summary>
            /// Stores the failure's message, stack trace, size and read flag unchecked; size is an
            /// int, unlike the long byte counts of TotalTransfered.
            /// </summary>
            internal Failed(string message, string stackTrace, int size, bool isRead) : base(1)
            {
                _message = message;
                _stackTrace = stackTrace;
                _size = size;
                _isRead = isRead;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public string message => _message;

            [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
            public string stackTrace => _stackTrace;

            [CompilationMapping(SourceConstructFlags.Field, 1, 2)]
            public int size => _size;

            [CompilationMapping(SourceConstructFlags.Field, 1, 3)]
            public bool isRead => _isRead;

            /// <summary>
            /// Tag 1 comes first, then message, stackTrace, size and isRead in field order.
            /// </summary>
            internal override object[] Fields => new object[] { _tag, _message, _stackTrace, _size, _isRead };
        }
    }

    /// <summary>
    /// The result of a run of checks: its rows and the passed, failed and skipped counts. Ordering
    /// goes through SharedComparers.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class TestResult : StructuralValue<TestResult>
    {
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public FSharpList<string> Rows { get; }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int Passed { get; }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public int Failed { get; }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public int Skipped { get; }

        /// <summary>
        /// Counts are stored unchecked, and nothing ties Passed, Failed and Skipped to the number
        /// of Rows.
        /// </summary>
        public TestResult(FSharpList<string> rows, int passed, int failed, int skipped)
        {
            Rows = rows;
            Passed = passed;
            Failed = failed;
            Skipped = skipped;
        }

        internal override object[] Fields => new object[] { Rows, Passed, Failed, Skipped };

        public override int CompareTo(object obj, IComparer comp)
        {
            // Null sorts below any value. Otherwise the cast throws for another type, and the
            // ordering is left to CompareTestResultsWithComparer.
            return obj == null ? 1 : SharedComparers.CompareTestResultsWithComparer(comp, this, (TestResult)obj, 0, null);
        }
    }
}
