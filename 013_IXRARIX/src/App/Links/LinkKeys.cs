/*
 * Defines LinkKey, a serializable pair of an int odIndex and a string linkName that can be rebuilt
 * from a BinaryReader and written to a BinaryWriter.
 */
namespace App.Links
{
    using System;
    using System.IO;

    public static partial class LinkKeys
    {
        [Serializable]
        public partial struct LinkKey : __n0c1113a6d768f494010eb48f.FactsBase
        {
            public LinkKey(BinaryReader reader)
            {
                this.odIndex = Runtime2.avb.f69ae8b938ca40ed94ca38bb7d6bc294(reader);
                this.linkName = Runtime2.avc.ffaa60a82cee4de890514db7fedf1f70(reader);
            }

            public LinkKey(int odIndex, string linkName)
            {
                this.odIndex = odIndex;
                this.linkName = linkName;
            }

            [System.Runtime.CompilerServices.SpecialName]
            public string GetAttributeKey()
            {
                return "LinkAttributeKey";
            }

            public void Serialize(BinaryWriter writer)
            {
                // Fields are written odIndex first, then linkName, the same order the BinaryReader
                // constructor reads them; changing either side breaks round-tripping.
                Runtime2.avd.otf(writer, this.odIndex);
                Runtime2.d3ec105662a14b8ea540ac6e9b3ca936.oth(writer, this.linkName);
            }
        }
    }
}
