using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace IXRARIX.Entities.ViewModels
{
    /// <summary>
    /// A rate a fine is counted from (per-capita tariff, SMO financing, minimum wage) from its date on;
    /// StrafeType is the kind of fine it is for (1 to 3).
    /// </summary>
    [Serializable]
    public struct StrafeInfo
    {
        public StrafeInfo(DateTime dateBegin, decimal fine, int strafeType)
        {
            DateBegin = dateBegin;
            Fine = fine;
            StrafeType = strafeType;
        }

        public DateTime DateBegin { get; }
        public decimal Fine { get; }
        public int StrafeType { get; }
    }

    /// <summary>The rates of one kind of fine, latest first, as sent with SetSmoErrorProcess.</summary>
    [Serializable]
    public struct StrafeInfoList : IEnumerable<StrafeInfo>
    {
        private readonly List<StrafeInfo> items;

        public StrafeInfoList(List<StrafeInfo> items)
        {
            this.items = items;
        }

        public StrafeInfoList(BinaryReader reader)
        {
            items = new List<StrafeInfo>();
            for (int count = reader.ReadInt32(); count > 0; count--)
                items.Add(new StrafeInfo(DateTime.FromBinary(reader.ReadInt64()), reader.ReadDecimal(), reader.ReadInt32()));
        }

        public void Serialize(BinaryWriter writer)
        {
            writer.Write(items?.Count ?? 0);
            foreach (StrafeInfo info in this)
            {
                writer.Write(info.DateBegin.ToBinary());
                writer.Write(info.Fine);
                writer.Write(info.StrafeType);
            }
        }

        public IEnumerator<StrafeInfo> GetEnumerator()
        {
            return (items ?? new List<StrafeInfo>()).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
