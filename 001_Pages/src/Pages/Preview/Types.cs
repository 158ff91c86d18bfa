/*
 * Rewrites the MIME type "video/mp4" to "video/mpeg" and returns any other value, null included,
 * unchanged.
 */
using Fabulous;
using Microsoft.FSharp.Core;

namespace Pages.Preview {
  [CompilationMapping(SourceConstructFlags.Module)]
  public static partial class Types {
    public static string videMimeMapper(string mimeType) {
      return mimeType == "video/mp4" ? "video/mpeg" : mimeType;
    }
  }
}
