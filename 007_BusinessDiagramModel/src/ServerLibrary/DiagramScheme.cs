/*
 * Bundles a diagram as a list of elements and a list of paths. Pack writes the base header, then
 * each list as an Int32 count followed by its items, each item prefixed with its alias through
 * MessageTools.Pack. Unpack reads both lists in the same order and recreates each item through the
 * alias registry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace BusinessDiagramModel.ServerLibrary
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class DiagramScheme : BaseMessage
    {
        public override string MessageAlias => "DiagramScheme";
        public List<BaseProcessItem> BaseProcessItems { get; set; }
        public List<BaseProcessItemPath> BaseProcessItemPaths { get; set; }

        public DiagramScheme() :
          base(MessageType.DiagramScheme)
        {
            BaseProcessItems = new List<BaseProcessItem>();
            BaseProcessItemPaths = new List<BaseProcessItemPath>();
        }

        public override void Pack(BinaryWriter writer)
        {
            base.Pack(writer);

            writer.Write(BaseProcessItems.Count);
            foreach (var pi in BaseProcessItems)
                MessageTools.Pack(writer, pi);

            writer.Write(BaseProcessItemPaths.Count);
            foreach (var pip in BaseProcessItemPaths)
                MessageTools.Pack(writer, pip);
        }

        public override void Unpack(BinaryReader reader)
        {
            base.Unpack(reader);

            // Items are appended to the lists the constructor created. For example, a count of 2
            // reads exactly two aliased elements before the path count. A cast throws if an alias
            // names a different type.
            var processItemsCount = reader.ReadInt32();
            for (int i = 0; i < processItemsCount; i++)
                BaseProcessItems.Add((BaseProcessItem)MessageTools.Unpack(reader));

            var processItemPathsCount = reader.ReadInt32();
            for (int i = 0; i < processItemPathsCount; i++)
                BaseProcessItemPaths.Add((BaseProcessItemPath)MessageTools.Unpack(reader));
        }
    }
}
