using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Data2;
using Domain;
using EntityModels;
using MtrAccounts;
using Runtime2;

namespace MtrCorrections
{
    /// <summary>
    /// Corrected accounts share every field of MtrAccountRecord but are stored under their own data
    /// name.
    /// </summary>
    [Serializable]
    public class CorrectedMtrAccountRecord : MtrAccountRecord
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the CorrectedMtrAccountRecord class.
        /// </summary>
        public CorrectedMtrAccountRecord() : base("IES.MTR_SCHET_CORRECT") {}

        /// <summary>
        /// Initializes a new instance of the CorrectedMtrAccountRecord class.
        /// </summary>
        protected CorrectedMtrAccountRecord(string DataName) : base (DataName)
        {}

        /// <summary>
        /// Initializes a new instance of the CorrectedMtrAccountRecord class.
        /// </summary>
        protected CorrectedMtrAccountRecord(ObjectDefinition od, Session apartment, object pkValue) : base (od, apartment, pkValue)
        {}

        /// <summary>
        /// Initializes a new instance of the CorrectedMtrAccountRecord class.
        /// </summary>
        protected CorrectedMtrAccountRecord(SerializationInfo info, StreamingContext context) : base (info, context)
        {}

        /// <summary>
        /// Overrides both factory hooks again, so that loads and copies stay corrected records
        /// rather than falling back to the parent type.
        /// </summary>
        protected override EntityInstance CreateRecord(ObjectDefinition od, Session f, object ap) 
        {
            return new CorrectedMtrAccountRecord(od, f, ap); 
        }

        protected override EntityInstance CreateCopy()
        {
            return new CorrectedMtrAccountRecord(EntityHelper.GetDataName(this));
        }
        #endregion Constructors

        /// <summary>
        /// Opens the default instance of the entity.
        /// </summary>
        public static CorrectedMtrAccountRecord Open3(bool f = true, Session s = null) 
        {
            // Open3 and OpenByKey3 carry suffixed names so they do not hide the Open2 and
            // OpenByKey2 methods of the parent class.
            if(s == null)
            {
                return (CorrectedMtrAccountRecord)EntityFactory.Open("IES.MTR_SCHET_CORRECT", f); 
            }
            
            return (CorrectedMtrAccountRecord)EntityLoader.Open(s, "IES.MTR_SCHET_CORRECT", f); 
        }

        /// <summary>
        /// Opens a persistent instance of the entity by its key.
        /// </summary>
        public static CorrectedMtrAccountRecord OpenByKey3(object f, Session s = null) 
        {
            // Without a session, the key lookup goes through the shared creator; with one, it is
            // resolved inside that session.
            if(s == null)
            {
                return (CorrectedMtrAccountRecord)EntityCreator.OpenByKey("IES.MTR_SCHET_CORRECT", f); 
            }

            return (CorrectedMtrAccountRecord)EntityFinder.OpenByKey(s, "IES.MTR_SCHET_CORRECT", f); 
        }

        /// <summary>
        /// Only the COLOR_TYPE field gets a special style; every other field falls back to the
        /// shared resolver.
        /// </summary>
        public override string GetFieldStyle(string f, string s)
        {
            if (StringHelper.AreEqual(f, "COLOR_TYPE"))
            {
                // A status of 1 picks the grey-purple style, and every other status picks purple
                // text.
                if (NumberConverter.ToInt32(StatusAccessor.GetStatus(this)) == 1)
                {
                    return "PURPLEGREY";
                }
                return "PURPLETEXT";
            }
            return StyleResolver.GetFieldStyle(this, f, s);
        }
    }
}
