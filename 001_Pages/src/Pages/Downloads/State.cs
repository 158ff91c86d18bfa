using System;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Pages.Downloads
{
    public static partial class State
    {
        /// <summary>
        /// Opens the page with one row per download of the download manager; speeds start at 0.
        /// </summary>
        public static Tuple<Types.Model, FSharpList<FSharpFunc<FSharpFunc<TMsg, Unit>, Unit>>> init<TMsg>()
        {
            var rows = new List<Types.RowData>();
            foreach (KeyValuePair<Guid, Services.DownloadManager.Types.DownloadModel> download in Helper.downloadManager.Model.Downloads)
                rows.Add(new Types.RowData(download.Value, 0L));
            return Tuple.Create(new Types.Model(ListModule.OfSeq(rows)), FSharpList<FSharpFunc<FSharpFunc<TMsg, Unit>, Unit>>.Empty);
        }
    }
}
