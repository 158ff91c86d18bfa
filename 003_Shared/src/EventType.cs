/*
 * Represents a telemetry event as a tagged union. The abstract base holds a tag, and the three
 * sealed nested classes Error (0), ListFiles (1) and PreviewFile (2) carry the data. Values are
 * made through the New factories, which return the base type. Callers branch on Tag or the Is
 * properties and cast to the nested class to read its fields. Each case lists its tag first in
 * Fields, followed by its values in field order.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Shared
{
    /// <summary>
    /// A telemetry event the client posts through IDefaultApi.Event: an error with its stack trace,
    /// a folder listing (paths listed, entries skipped, the ids in the listed path, time taken) or a
    /// file preview (MIME type, size, the ids in the file's path, time taken).
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class EventType : StructuralValue<EventType>
    {
        internal readonly int _tag;

        /// <summary>
        /// The internal constructor keeps derived classes inside this assembly, and each nested
        /// case passes its fixed tag.
        /// </summary>
        internal EventType(int tag)
        {
            _tag = tag;
        }

        public int Tag => _tag;

        /// <summary>
        /// Each factory's UnionCase index equals the tag its case passes to the base constructor,
        /// so Tag and the mapping agree.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static EventType NewError(string message, string stackTrace)
        {
            return new Error(message, stackTrace);
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static EventType NewListFiles(FSharpSet<string> paths, int skipped, FSharpList<Guid> ids, TimeSpan elapsed)
        {
            return new ListFiles(paths, skipped, ids, elapsed);
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        public static EventType NewPreviewFile(string mimeType, long size, FSharpList<Guid> ids, TimeSpan elapsed)
        {
            return new PreviewFile(mimeType, size, ids, elapsed);
        }

        /// <summary>
        /// For the three nested cases, exactly one of these is true.
        /// </summary>
        public bool IsError => _tag == 0;
        public bool IsListFiles => _tag == 1;
        public bool IsPreviewFile => _tag == 2;

        [Serializable]
        public sealed class Error : EventType
        {
            internal Error(string message, string stackTrace) : base(0)
            {
                this.message = message;
                this.stackTrace = stackTrace;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            public string message { get; }

            [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
            public string stackTrace { get; }

            /// <summary>
            /// Fields starts with the tag, then message and stack trace in field order.
            /// </summary>
            internal override object[] Fields => new object[] { _tag, message, stackTrace };
        }

        [Serializable]
        public sealed class ListFiles : EventType
        {
            /// <summary>
            /// Stores the path set, skipped count, id list and elapsed time as given. skipped is
            /// not range-checked, so a negative count is kept.
            /// </summary>
            internal ListFiles(FSharpSet<string> paths, int skipped, FSharpList<Guid> ids, TimeSpan elapsed) : base(1)
            {
                this.paths = paths;
                this.skipped = skipped;
                this.ids = ids;
                this.elapsed = elapsed;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public FSharpSet<string> paths { get; }

            [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
            public int skipped { get; }

            [CompilationMapping(SourceConstructFlags.Field, 1, 2)]
            public FSharpList<Guid> ids { get; }

            [CompilationMapping(SourceConstructFlags.Field, 1, 3)]
            public TimeSpan elapsed { get; }

            /// <summary>
            /// Tag 1 comes first, then paths, skipped, ids and elapsed in field order 0 to 3.
            /// </summary>
            internal override object[] Fields => new object[] { _tag, paths, skipped, ids, elapsed };
        }

        [Serializable]
        public sealed class PreviewFile : EventType
        {
            /// <summary>
            /// size is a long, so files past 2 GiB fit; it and elapsed are stored unchecked.
            /// </summary>
            internal PreviewFile(string mimeType, long size, FSharpList<Guid> ids, TimeSpan elapsed) : base(2)
            {
                this.mimeType = mimeType;
                this.size = size;
                this.ids = ids;
                this.elapsed = elapsed;
            }

            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            public string mimeType { get; }

            [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
            public long size { get; }

            [CompilationMapping(SourceConstructFlags.Field, 2, 2)]
            public FSharpList<Guid> ids { get; }

            [CompilationMapping(SourceConstructFlags.Field, 2, 3)]
            public TimeSpan elapsed { get; }

            internal override object[] Fields => new object[] { _tag, mimeType, size, ids, elapsed };
        }
    }
}
