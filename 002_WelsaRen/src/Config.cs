using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using NSec.Cryptography;
using Thoth.Json.Net;

namespace WelsaRen
{
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class Config
    {
        /// <summary>The extra coders that StringStorage's typed settings use (none beyond Thoth's own).</summary>
        [CompilationMapping(SourceConstructFlags.Value)]
        public static ExtraCoders extra => Extra.empty;

        /// <summary>Bytes moved in one step when streams and downloads copy: the running core's stored "ChunkSize", else 65536.</summary>
        [CompilationMapping(SourceConstructFlags.Value)]
        public static long chunkSize => long.TryParse(CoreTypes.currentStorage?.Get.Invoke("ChunkSize"), out long stored) ? stored : 65536L;

        internal static readonly IReadOnlyDictionary<string, string> mimeTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            [".txt"] = "text/plain", [".md"] = "text/markdown", [".csv"] = "text/csv", [".html"] = "text/html",
            [".htm"] = "text/html", [".css"] = "text/css", [".js"] = "text/javascript", [".json"] = "application/json",
            [".xml"] = "application/xml", [".pdf"] = "application/pdf", [".zip"] = "application/zip",
            [".png"] = "image/png", [".jpg"] = "image/jpeg", [".jpeg"] = "image/jpeg", [".gif"] = "image/gif",
            [".bmp"] = "image/bmp", [".webp"] = "image/webp", [".svg"] = "image/svg+xml", [".heic"] = "image/heic",
            [".mp3"] = "audio/mpeg", [".wav"] = "audio/wav", [".ogg"] = "audio/ogg", [".flac"] = "audio/flac",
            [".m4a"] = "audio/mp4", [".mp4"] = "video/mp4", [".mov"] = "video/quicktime", [".mkv"] = "video/x-matroska",
            [".webm"] = "video/webm", [".avi"] = "video/x-msvideo",
            [".doc"] = "application/msword", [".docx"] = "application/vnd.openxmlformats-officedocument.wordprocessingml.document",
            [".xls"] = "application/vnd.ms-excel", [".xlsx"] = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
            [".ppt"] = "application/vnd.ms-powerpoint", [".pptx"] = "application/vnd.openxmlformats-officedocument.presentationml.presentation",
        };

        /// <summary>The MIME type of a file name by its extension, or None for an unknown one.</summary>
        public static FSharpOption<string> tryFileMimeType(string fileName)
        {
            return mimeTypes.TryGetValue(Path.GetExtension(fileName), out var mimeType) ? FSharpOption<string>.Some(mimeType) : null;
        }

        /// <summary>The last segment of a '/' path: "/a/b.txt" gives "b.txt".</summary>
        public static string nameFromPath(string path)
        {
            var parts = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
            return parts.Length == 0 ? "" : parts[parts.Length - 1];
        }

        /// <summary>The parent of a '/' path: "/a/b" gives "/a", and a top-level path gives "/".</summary>
        public static string getParent(string path)
        {
            var parts = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
            return "/" + string.Join('/', parts, 0, Math.Max(parts.Length - 1, 0));
        }

        /// <summary>The ids (device, share) that a VFS path names, in path order.</summary>
        public static FSharpList<Guid> getIdsFromPath(string path)
        {
            var ids = new List<Guid>();
            foreach (var part in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
            {
                if (Guid.TryParse(part, out var id)) ids.Add(id);
            }
            return ListModule.OfSeq(ids);
        }
    }

    public static class DependenciesImplementation
    {
        public static class ed25519
        {
            /// <summary>A fresh 32-byte Ed25519 private key (the seed).</summary>
            public static byte[] CreateRandomPrivateKey()
            {
                using var key = Key.Create(SignatureAlgorithm.Ed25519, new KeyCreationParameters { ExportPolicy = KeyExportPolicies.AllowPlaintextExport });
                return key.Export(KeyBlobFormat.RawPrivateKey);
            }

            /// <summary>The key pair of a 32-byte private key, its public key derived from it.</summary>
            public static Shared.Client.KeyPair KeyPairFromPrivateKey(byte[] privateKey)
            {
                using var key = Key.Import(SignatureAlgorithm.Ed25519, privateKey, KeyBlobFormat.RawPrivateKey);
                return new Shared.Client.KeyPair(privateKey, key.PublicKey.Export(KeyBlobFormat.RawPublicKey));
            }
        }
    }
}

// Namespaces and a class that 005 and 006 name only in using lines.
namespace WelsaRen.Core { }
namespace WelsaRen.DownloadTypes { }
namespace WelsaRen
{
    public static class CoreData { }
}
