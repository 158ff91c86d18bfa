using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Urls
{
    public static partial class Global
    {
        public static class Cmds
        {
            /// <summary>
            /// Posts a search of the folder at path for query to the search agent; the first 100
            /// matches, in the listing's sort, come back as the listing, the rest as its next pages.
            /// </summary>
            public static FSharpFunc<FSharpFunc<Pages.Files.Types.Msg, Unit>, Unit> doSearchPrincipal(FSharpMailboxProcessor<Tuple<string, FSharpFunc<Unit, Unit>>> searchProcessor, string query, string path, FSharpOption<string> sortBy, FSharpOption<bool> isAsc, FSharpFunc<Shared.EventType, Unit> logEvent, FSharpFunc<Exception, Unit> logException) =>
                FSharpFunc<FSharpFunc<Pages.Files.Types.Msg, Unit>, Unit>.FromConverter(dispatch =>
                {
                    searchProcessor.Post(Tuple.Create(query, FSharpFunc<Unit, Unit>.FromConverter(_ =>
                    {
                        var matches = Helper.coreClient.Model.VFS.EnumerateEntries(path, sortBy, isAsc, FSharpOption<string>.Some(query), null, null);
                        var rows = FSharpAsync.RunSynchronously(FSharp.Control.AsyncSeq.toListAsync(FSharp.Control.AsyncSeq.take(100, matches)), null, null);
                        return dispatch.Invoke(Pages.Files.Types.Msg.NewInitialQuery(FSharp.Control.AsyncSeq.skip(100, matches), ListModule.Map(
                            FSharpFunc<Tuple<string, Shared.EntryMetadata>, Pages.Files.Types.RowData>.FromConverter(entry => Pages.Files.State.toRowData(path, entry.Item1, entry.Item2)), rows)));
                    })));
                    return null;
                });
        }
    }
}
