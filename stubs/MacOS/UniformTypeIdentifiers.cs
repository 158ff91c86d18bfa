// Stands in for the macOS UniformTypeIdentifiers framework binding: types compare by identifier.
using Foundation;

namespace UniformTypeIdentifiers
{
    public class UTType : NSObject
    {
        internal UTType(string identifier) { Identifier = identifier; }

        public string Identifier { get; }

        /// <summary>A dynamic type named by the extension (no type table here), or null for no extension.</summary>
        public static UTType CreateFromExtension(string filenameExtension) =>
            string.IsNullOrEmpty(filenameExtension) ? null : new UTType("dyn.extension." + filenameExtension.ToLowerInvariant());

        /// <summary>Every type conforms to public.item and to itself; a folder is a directory.</summary>
        public bool ConformsTo(UTType type) =>
            Equals(type) || type.Equals(UTTypes.Item) || (Identifier == "public.folder" && type.Equals(UTTypes.Directory));

        public override bool Equals(object obj) => obj is UTType other && other.Identifier == Identifier;

        public override int GetHashCode() => Identifier.GetHashCode();

        public override string ToString() => Identifier;
    }

    public static class UTTypes
    {
        public static UTType Directory { get; } = new UTType("public.directory");

        public static UTType Item { get; } = new UTType("public.item");
    }
}
