/*
 * Holds static view state for a file grid, plus helpers that build its cells and messages.
 * textCell renders each row as a left-aligned label whose text comes from the given function.
 * addNextRow copies the model's last entry into the grid's bound list on the UI thread. openPath
 * turns a path into an Open message. addNextRow does nothing unless gridContext has been set
 * first.
 */
using System;
using Eto.Forms;
using Fabulous;
using Microsoft.FSharp.Core;
using static Fabulous.Eto.ViewBuilders;

namespace Pages.Files {
    public static partial class View {
        public static bool loadedNextRow { get; set; }
        public static int currentLength { get; set; }
        public static string editName { get; set; }
        public static bool firstLoad { get; set; }
        public static Types.RowData emptyRowData { get; }
        public static GridView gridContext { get; set; }
        public static DateTime selectionChangedOn { get; set; }
        
        public static WidgetBuilder<msg, Fabulous.Eto.ICustomCell> textCell<msg, TItem>(
            FSharpFunc<TItem, string> f,
            FSharpFunc<TItem, Microsoft.FSharp.Core.Unit> load) {
          Func<CellEventArgs, Control> content = (CellEventArgs _args) => {
              var layout = new StackLayout { HorizontalContentAlignment = HorizontalAlignment.Left };
              layout.Items.Add(new StackLayoutItem(new Label { Text = f.Invoke((TItem)_args.Item) }, true));
              return layout;
          };
          return CustomCell<msg>(FSharpOption<Func<CellEventArgs, Control>>.Some(content), null, null, null, null, null, null, null);
         }
        
        /// <summary>
        /// The edit runs through Application.Invoke, so it happens on the UI thread. DataStore must
        /// already be a List of RowData, or the cast throws. With no entries, LastOrDefault gives
        /// null and no row is added.
        /// </summary>
        internal static void addNextRow(Types.Model model, Microsoft.FSharp.Core.Unit unit) {
            var context = gridContext;
            if (context != null) {
                Eto.Forms.Application.Instance.Invoke(() => {
                      var dataStore = model.entries;
                      var maybeData = System.Linq.Enumerable.LastOrDefault(dataStore);
                      if (maybeData != null) {
                        var data = (System.Collections.Generic.List<Pages.Files.Types.RowData>)context.DataStore;
                        data.Add(maybeData);
                        context.DataStore = data;
                      }
                      });
            }
        }
        
        internal static TResult openPath<TResult>(
            FSharpFunc<Types.Msg, TResult> msgMap,
            string p,
            Eto.Forms.ToolItem _item,
            EventArgs _args) {
                // Only the path comes from the arguments; the toolbar item and event args are
                // ignored. The other fields get a file icon, empty strings and default values.
                return msgMap.Invoke(Types.Msg.NewOpen(new Types.RowData(Shared.Icon.NewFileIcon(""), "", p, "", true, 0L, default(System.DateTime), 1.0, WelsaRen.Streams.FileType.Unknown, "")));
        }
    }
}
