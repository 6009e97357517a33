/*
 * Carries the result of a queued load: a success flag, a map of named SingleResult entries, and
 * several descriptive values tied to a load history id. Serialize and the BinaryReader constructor
 * use the same field order, so the two must be changed together.
 */
using GEst.Common;
using System;
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace IXRARIX.Entities
{
    [Serializable]
    public partial class QueueResult : ServiceBase
    {
        public string ClassName { get { return "QueueResult"; } }

        public QueueResult(KernelId loadHistoryId)
        {
            Files = new Dictionary<string, SingleResult>();
            LoadHistoryID = loadHistoryId;
        }

        /// <summary>
        /// This constructor leaves LoadHistoryID at its default. The other constructor sets it.
        /// </summary>
        [Obsolete("Use QueueResult(KernelId loadHistoryId) instead")]
        public QueueResult()
        {
            Files = new Dictionary<string, SingleResult>();
        }

        public QueueResult(System.IO.BinaryReader reader)
        {
            // This empty dictionary is overwritten by the deserialized one two lines down.
            Files = new Dictionary<string, SingleResult>();

            Success = reader.ReadBoolean();
            Files = (Dictionary<string, SingleResult>)CommandSerializer.Deserialize(reader);
            obj = (STORE_ENGINE_BASE)StringSerializer.DecodeValue(reader);
            ZipName = (string)StringSerializer.DecodeValue(reader);
            PartOfPath = (string)StringSerializer.DecodeValue(reader);
            Tag = StringSerializer.DecodeValue(reader);
            LoadHistoryID = (KernelId)StringSerializer.DecodeValue(reader);
            ArchiveUploadType = reader.ReadInt32();
        }

        /// <summary>
        /// The order is Success, Files, obj, ZipName, PartOfPath, Tag, LoadHistoryID,
        /// ArchiveUploadType. It must match the reader constructor exactly.
        /// </summary>
        public void Serialize(System.IO.BinaryWriter writer)
        {
            writer.Write(Success);
            CommandSerializer.WriteCommandResult(writer, Files);
            StringSerializer.CodeValue(writer, obj);
            StringSerializer.CodeValue(writer, ZipName);
            StringSerializer.CodeValue(writer, PartOfPath);
            StringSerializer.CodeValue(writer, Tag);
            StringSerializer.CodeValue(writer, LoadHistoryID);
            writer.Write(ArchiveUploadType);
        }
    }
}
