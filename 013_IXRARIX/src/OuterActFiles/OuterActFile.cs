/*
 * Maps a row of IXRARIX.OUTER_ACT_FILE to an object whose one property links it to its OuterAct.
 * That act in turn points to a file through its own OuterActFile property. Create and FindByKey
 * take a session-bound path when a Session is passed and a session-less path otherwise.
 */
using System;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using OmsModels;
using OuterActs;
using Runtime2;

namespace OuterActFiles
{
    /// <summary>Файлы приложения акта</summary>
    [Serializable]
    public class OuterActFile : EntityOMS
    {
        public static readonly FieldName OuterActField;

        public OuterActFile() : base("IXRARIX.OUTER_ACT_FILE") { }
        protected OuterActFile(string DataName) : base(DataName) { }
        protected OuterActFile(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) { }
        protected OuterActFile(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        protected override EntityInstance CreateFromRecord(ObjectDefinition od, Session apartment, object pkValue)
        {
            return new OuterActFile(od, apartment, pkValue);
        }
        protected override EntityInstance CreateClone()
        {
            return new OuterActFile(EntityHelper.GetDataName(this));
        }
        /// <summary>Акт</summary>
        public OuterAct OuterAct
        {
            // The getter casts the converted key target to OuterAct, so a referenced object of any
            // other type throws InvalidCastException. The setter writes through the same
            // "OuterAct" field.
            get => (OuterAct)ValueConverter.ToForeignKey(FieldAccessor.GetField(EntityAccess.GetFields(this), "OuterAct"));
            set => ValueWriter.SetForeignKey(FieldAccessor.GetField(EntityAccess.GetFields(this), "OuterAct"), value);
        }
        public static OuterActFile Create(bool ToCache = true, Session s = null)
        {
            if (s == null) return (OuterActFile)EntityFactory.ScanFirst("IXRARIX.OUTER_ACT_FILE", ToCache);
            return (OuterActFile)EntityLoader.GetRow(s, "IXRARIX.OUTER_ACT_FILE", ToCache);
        }
        public static OuterActFile FindByKey(object pkValue, Session s = null)
        {
            if (s == null)
                return (OuterActFile)EntityCreator.FoundRow("IXRARIX.OUTER_ACT_FILE", pkValue);
            return (OuterActFile)EntityFinder.FindRow(s, "IXRARIX.OUTER_ACT_FILE", pkValue);
        }
        static OuterActFile()
        {
            // The string must stay identical to the one the OuterAct property uses, because the
            // two are written separately and nothing ties them together.
            OuterActField = new FieldName("OuterAct");
        }
    }
}
