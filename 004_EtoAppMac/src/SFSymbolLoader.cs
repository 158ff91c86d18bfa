/*
 * Turns an Icon value into the name of an SF Symbol, the system image set on macOS. Plain icon
 * cases map straight to fixed names. Device icons are split again by their DeviceType. File icons
 * go through CoreTypes.mimeTypeToFileType, so the symbol depends on the broad file category of the
 * MIME type. Nothing is cached or shared, so calls can come in any order.
 */
using Shared;
using System;
using System.IO;
using WelsaRen;
using Microsoft.FSharp.Core;

namespace EtoApp.Mac
{
    [Serializable]
    public class SFSymbolLoader
    {
        /// <summary>
        /// Returns only the symbol name string, and the caller turns it into an image. Open and
        /// Share both yield "square.and.arrow.up", so those two icons look the same.
        /// </summary>
        public static string LoadSymbol(Icon icon)
        {
            // Tag holds the F# union case of the icon, so each label matches one Icon case, and
            // the value is then cast to that case type to reach its payload.
            switch (icon.Tag)
            {
                // arrow.clockwise
                case Icon.Tags.Refresh: return "arrow.clockwise";

                // checkmark
                case Icon.Tags.Check: return "checkmark";

                // trash.fill
                case Icon.Tags.Delete: return "trash.fill";

                // xmark
                case Icon.Tags.Close: return "xmark";

                // link
                case Icon.Tags.Link: return "link";

                // plus
                case Icon.Tags.Add: return "plus";

                // arrow.down.to.line
                case Icon.Tags.Download: return "arrow.down.to.line";

                // square.and.arrow.up
                case Icon.Tags.Open: return "square.and.arrow.up";

                // display.2
                case Icon.Tags.Devices: return "display.2";

                // person.3.fill
                case Icon.Tags.Group: return "person.3.fill";

                // gearshape.fill
                case Icon.Tags.Settings: return "gearshape.fill";

                // folder.fill
                case Icon.Tags.Folder: return "folder.fill";

                // square.and.arrow.up
                case Icon.Tags.Share: return "square.and.arrow.up";

                // ellipsis.circle
                case Icon.Tags.ThreeDotsMenu: return "ellipsis.circle";

                // magnifyingglass
                case Icon.Tags.Search: return "magnifyingglass";

                // play.fill
                case Icon.Tags.Play: return "play.fill";

                // pause.fill
                case Icon.Tags.Pause: return "pause.fill";

                // house.fill
                case Icon.Tags.Home: return "house.fill";

                // person.fill
                case Icon.Tags.User: return "person.fill";

                // device types

                case Icon.Tags.Device:
                    // The cast holds because the Device tag was just matched, and Item is the
                    // DeviceType payload.
                    var device = (Icon.Device)icon;
                    switch (device.Item)
                    {
                        case DeviceType.Browser:
                        case DeviceType.Chrome:
                        case DeviceType.Firefox:
                        case DeviceType.Safari:
                        case DeviceType.Edge:
                            // Every browser kind listed here shares the one globe symbol.
                            return "globe";

                        case DeviceType.AndroidPhone:
                            return "candybarphone";

                        case DeviceType.IPhone:
                            return "iphone";

                        case DeviceType.Windows:
                        case DeviceType.Mac:
                        case DeviceType.Linux:
                        // Unknown devices are drawn as desktop computers instead of getting a
                        // symbol of their own.
                        case DeviceType.Unknown:
                            return "desktopcomputer";

                        default:
                            // A DeviceType value not listed above raises F#'s
                            // MatchFailureException, as an incomplete F# match would.
                            throw new MatchFailureException("Program.fs", 44, 18);
                    }

                // file types

                case Icon.Tags.FileIcon:
                // Any tag not listed earlier also lands here and is handled as a file icon, so the
                // cast expects an Icon.FileIcon.
                default:
                    var fileIcon = (Icon.FileIcon)icon;
                    var mimeType = fileIcon.Item;
                    // The MIME type is first reduced to a FileType category, so an Image category
                    // gives "photo.fill". Categories without their own case share "doc.fill" with
                    // Text.
                    switch (CoreTypes.mimeTypeToFileType(mimeType).Tag)
                    {
                        // audio
                        case Streams.FileType.Tags.Audio: return "music.note";

                        // text
                        case Streams.FileType.Tags.Text: return "doc.fill";

                        // image
                        case Streams.FileType.Tags.Image: return "photo.fill";

                        // video
                        case Streams.FileType.Tags.Video: return "film.fill";

                        // document
                        case Streams.FileType.Tags.Document: return "doc.text.fill";

                        // anything else - use unknown doc
                        default: return "doc.fill";
                    }
            }
        }
    }
}
