/*
 * Turns an Icon value into the name of an SF Symbols image. File icons get a symbol from the file
 * type that mimeTypeToFileType derives from the icon's string, and device icons from their
 * DeviceType. The remaining cases are matched by testing each Is flag in turn.
 */
namespace AlnoMex.Shared {
  using System;
  using Microsoft.FSharp.Core;
  
  [global::System.Serializable]
  [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
  public class SFSymbolLoader {
    
    public static string LoadSymbol(global::Shared.Icon icon) {
      if ((icon is global::Shared.Icon.FileIcon)) {
        string file = ((global::Shared.Icon.FileIcon)icon).Item;
        // The type checks run in the order image, video, music, text. A string classed as video
        // returns film.fill, and one that is none of the four returns doc.fill.
        var fileType = global::WelsaRen.CoreTypes.mimeTypeToFileType(file);
        if (fileType.IsImage) {
          return "photo.fill";
        }
        else if (fileType.IsVideo) {
          return "film.fill";
        }
        else if (fileType.IsMusic) {
          return "music.note";
        }
        else if (fileType.IsText) {
          return "doc.text.fill";
        }
        else {
          return "doc.fill";
        }
      }
      else if ((icon is global::Shared.Icon.Device)) {
        switch (((global::Shared.Icon.Device)icon).Item) {
          case global::Shared.DeviceType.IPhone: {
            return "iphone";
          }
          case global::Shared.DeviceType.AndroidPhone: {
            return "candybarphone";
          }
          // The tablet and all four desktop systems share one symbol, and any other DeviceType
          // falls through to globe.
          case global::Shared.DeviceType.IPad:
          case global::Shared.DeviceType.Windows:
          case global::Shared.DeviceType.Mac:
          case global::Shared.DeviceType.Linux: {
            return "desktopcomputer";
          }
          default: {
            return "globe";
          }
        }
      }
      else if (icon.IsRefresh) {
        return "arrow.clockwise";
      }
      else if (icon.IsCheck) {
        return "checkmark";
      }
      else if (icon.IsDelete) {
        return "trash.fill";
      }
      else if (icon.IsClose) {
        return "xmark";
      }
      else if (icon.IsLink) {
        return "link";
      }
      else if (icon.IsAdd) {
        return "plus";
      }
      else if (icon.IsDownload) {
        return "arrow.down.to.line";
      }
      else if (icon.IsUpload) {
        // Upload and SendTo return the same symbol.
        return "square.and.arrow.up";
      }
      else if (icon.IsDisplay) {
        return "display.2";
      }
      else if (icon.IsShare) {
        return "person.3.fill";
      }
      else if (icon.IsGear) {
        return "gearshape.fill";
      }
      else if (icon.IsFolder) {
        return "folder.fill";
      }
      else if (icon.IsSendTo) {
        return "square.and.arrow.up";
      }
      else if (icon.IsMore) {
        return "ellipsis.circle";
      }
      else if (icon.IsMagnify) {
        return "magnifyingglass";
      }
      else if (icon.IsPlay) {
        return "play.fill";
      }
      else if (icon.IsPause) {
        return "pause.fill";
      }
      else if (icon.IsHome) {
        return "house.fill";
      }
      else {
        return "person.fill";
      }
    }
  }
}
