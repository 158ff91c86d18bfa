using System;
using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Pages.Downloads
{
    public static partial class Types
    {
        /// <summary>
        /// One row of the page: a download of the download manager and its current speed in bytes
        /// per second.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class RowData : IEquatable<RowData>, IStructuralEquatable
        {
            public Services.DownloadManager.Types.DownloadModel Download { get; }
            public long Speed { get; }

            public RowData(Services.DownloadManager.Types.DownloadModel download, long speed)
            {
                Download = download;
                Speed = speed;
            }

            public bool Equals(RowData obj) =>
                obj != null && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(Download, obj.Download) && Speed == obj.Speed;

            public bool Equals(object obj, IEqualityComparer comp) =>
                obj is RowData other && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, Download, other.Download) && Speed == other.Speed;

            public int GetHashCode(IEqualityComparer comp) =>
                -1640531527 + (Speed.GetHashCode() + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, Download) << 6) + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, Download) >> 2)));

            public override bool Equals(object obj) => obj is RowData other && Equals(other);

            public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// The page model: the rows in the download manager's order.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class Model : IEquatable<Model>, IStructuralEquatable
        {
            public FSharpList<RowData> Rows { get; }

            public Model(FSharpList<RowData> rows)
            {
                Rows = rows;
            }

            public bool Equals(Model obj) => obj != null && Rows.Equals(obj.Rows);

            public bool Equals(object obj, IEqualityComparer comp) => obj is Model other && ((IStructuralEquatable)Rows).Equals(other.Rows, comp);

            public int GetHashCode(IEqualityComparer comp) => ((IStructuralEquatable)Rows).GetHashCode(comp);

            public override bool Equals(object obj) => obj is Model other && Equals(other);

            public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// The page's messages: the download manager's model changed, so the rows are read again;
        /// the row's button was clicked, so the row's download is paused, resumed, restarted or
        /// retried as its state says.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.SumType)]
        public class Msg
        {
            public int Tag { get; }

            internal Msg(int tag)
            {
                Tag = tag;
            }

            public static Msg DownloadManagerChanged { get; } = new Msg(0);

            public static Msg NewRowAction(RowData item) => new RowAction(item);

            public bool IsDownloadManagerChanged => Tag == 0;

            public bool IsRowAction => Tag == 1;

            public sealed class RowAction : Msg
            {
                public RowData Item { get; }

                internal RowAction(RowData item) : base(1)
                {
                    Item = item;
                }
            }
        }
    }
}
