using System;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using DownloadMsg = Services.DownloadManager.Types.Msg;
using DownloadState = Services.DownloadManager.Types.DownloadState;

namespace Pages.Downloads
{
    public static partial class State
    {
        /// <summary>
        /// One row per download of the download manager, each with the speed the manager last
        /// measured.
        /// </summary>
        internal static Types.Model readRows()
        {
            var rows = new List<Types.RowData>();
            foreach (KeyValuePair<Guid, Services.DownloadManager.Types.DownloadModel> download in Helper.downloadManager.Model.Downloads)
                rows.Add(new Types.RowData(download.Value, download.Value.Speed));
            return new Types.Model(ListModule.OfSeq(rows));
        }

        /// <summary>
        /// Opens the page with one row per download of the download manager.
        /// </summary>
        public static Tuple<Types.Model, FSharpList<FSharpFunc<FSharpFunc<TMsg, Unit>, Unit>>> init<TMsg>()
        {
            return Tuple.Create(readRows(), FSharpList<FSharpFunc<FSharpFunc<TMsg, Unit>, Unit>>.Empty);
        }

        /// <summary>
        /// A row's button sends the row's download the message its state calls for (Downloading:
        /// Pause, Paused: Resume, Cancelled: Restart, Failed: Retry); either message then reads the
        /// rows again from the download manager.
        /// </summary>
        public static Tuple<Types.Model, FSharpList<FSharpFunc<FSharpFunc<Types.Msg, Unit>, Unit>>> update(Types.Msg msg, Types.Model model)
        {
            if (msg is Types.Msg.RowAction rowAction)
            {
                var download = rowAction.Item.Download;
                switch (download.State.Tag)
                {
                    case DownloadState.Tags.Downloading:
                        Helper.downloadManager.Dispatch(DownloadMsg.NewPause(download.Id));
                        break;
                    case DownloadState.Tags.Paused:
                        Helper.downloadManager.Dispatch(DownloadMsg.NewResume(download.Id));
                        break;
                    case DownloadState.Tags.Cancelled:
                        Helper.downloadManager.Dispatch(DownloadMsg.NewRestart(download.Id));
                        break;
                    case DownloadState.Tags.Failed:
                        Helper.downloadManager.Dispatch(DownloadMsg.NewRetry(download.Id));
                        break;
                }
            }
            return Tuple.Create(readRows(), FSharpList<FSharpFunc<FSharpFunc<Types.Msg, Unit>, Unit>>.Empty);
        }
    }
}
