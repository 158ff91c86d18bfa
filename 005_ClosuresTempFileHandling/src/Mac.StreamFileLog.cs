using System;
using Microsoft.FSharp.Core;

namespace Closures.TempFileHandling;

static partial class Mac
{
  /// <summary>Prints each stream file the service creates for a client to read and write.</summary>
  internal static void printStreamFile(string path) =>
    PrintfModule.PrintFormatLineToTextWriter(Console.Out,
      new PrintfFormat<FSharpFunc<string, Unit>, System.IO.TextWriter, Unit, Unit, string>("Stream file %s")).Invoke(path);
}
