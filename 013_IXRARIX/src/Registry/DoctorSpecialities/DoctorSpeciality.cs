/*
 * Represents one record under the data name "IES.T003_DOCTOR_SPECIALITY" that links a doctor to a
 * specialty. The specialty name and date are read-only values, and the Doctor and Speciality links
 * are read-write properties. Each property resolves its field from the instance's field set by a
 * literal key, and static Load and LoadFromKey pick session-free or session-bound paths depending
 * on whether a session is passed.
 */
using System;
using System.Runtime.Serialization;
using Common.Data;
using Data2;
using DateValues;
using Doctors2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using Specialities;
using TextValues;
using Types;
namespace Registry.DoctorSpecialities
{
    /// <summary>
    /// Реализует класс для работы с сущностями ТАБЛИЦЫ:T003_DOCTOR_SPECIALITY
    /// </summary>
    [Serializable]
    public class DoctorSpeciality : PersistentObjectBase
    {
        /// <summary>
        /// The five FieldName objects repeat the keys that the getters use as literals, so keep
        /// each pair in step when a field key changes.
        /// </summary>
        public static readonly FieldName DoctorSpecialityIdField;
        public static readonly FieldName SpecialityNameField;
        public static readonly FieldName SpecialityDateField;
        public static readonly FieldName DoctorField;
        public static readonly FieldName SpecialityField;

        static DoctorSpeciality()
        {
            DoctorSpecialityIdField = new FieldName("DoctorSpecialityID");
            SpecialityNameField = new FieldName("SpecialityName");
            SpecialityDateField = new FieldName("SpecialityDate");
            DoctorField = new FieldName("Doctor");
            SpecialityField = new FieldName("Speciality");
        }

        public DoctorSpeciality() : base("IES.T003_DOCTOR_SPECIALITY")
        {
        }

        /// <summary>
        /// Used by CreateCopy, which passes the current data name so the copy stays bound to that
        /// name rather than to the default.
        /// </summary>
        protected DoctorSpeciality(string DataName) : base(DataName)
        {
        }

        /// <summary>
        /// Used by CreateInstance to bind the new instance to the given definition, session and
        /// primary key.
        /// </summary>
        protected DoctorSpeciality(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        protected DoctorSpeciality(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        protected override EntityInstance CreateInstance(ObjectDefinition definition, Session session, object primaryKey)
        {
            return new DoctorSpeciality(definition, session, primaryKey);
        }

        protected override EntityInstance CreateCopy()
        {
            return new DoctorSpeciality(EntityHelper.GetDataName(this));
        }

        /// <summary>Свойство:Ид врачебной специальности
        /// </summary>
        public IdValue DoctorSpecialityId
        {
            get
            {
                // The cast through object throws InvalidCastException if the stored field is not
                // an IdValue, and returns null for a null field.
                return (IdValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "DoctorSpecialityID");
            }
        }

        /// <summary>Свойство:Наименование специальности 
        /// </summary>
        public TextValue SpecialityName
        {
            get
            {
                return (TextValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "SpecialityName");
            }
        }

        /// <summary>Свойство:Дата специальности
        /// </summary>
        public DateValue SpecialityDate
        {
            get
            {
                return (DateValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "SpecialityDate");
            }
        }

        /// <summary>Связь:Врач
        /// </summary>
        /// <value>Возвращает объект класса Врач (Doctor).</value>
        public Doctor Doctor
        {
            get
            {
                // The stored field is converted to an entity before the cast to Doctor; assigning
                // through the setter writes to the same key via ValueWriter.SetEntity.
                return (Doctor)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "Doctor"));
            }
            set
            {
                ValueWriter.SetEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "Doctor"), value);
            }
        }

        /// <summary>Связь:Врачебная специальность
        /// </summary>
        /// <value>Возвращает объект класса Врачебная специальность (Speciality).</value>
        public Speciality Speciality
        {
            get
            {
                return (Speciality)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "Speciality"));
            }
            set
            {
                ValueWriter.SetEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "Speciality"), value);
            }
        }

        public static DoctorSpeciality Load(bool initialize = true, Session session = null)
        {
            if (ReferenceEquals(session, null))
            {
                // A null session, tested by reference, selects EntityFactory.Create; otherwise
                // EntityLoader.Create runs in that session, and initialize is passed through
                // either way.
                return (DoctorSpeciality)(object)EntityFactory.Create("IES.T003_DOCTOR_SPECIALITY", initialize);
            }
            return (DoctorSpeciality)(object)EntityLoader.Create(session, "IES.T003_DOCTOR_SPECIALITY", initialize);
        }

        public static DoctorSpeciality LoadFromKey(object key, Session session = null)
        {
            if (ReferenceEquals(session, null))
            {
                // LoadFromKey(key) with no session goes through EntityCreator.Load, while
                // LoadFromKey(key, s) searches session s with EntityFinder.Find; a null result
                // stays null after the casts.
                return (DoctorSpeciality)(object)EntityCreator.Load("IES.T003_DOCTOR_SPECIALITY", key);
            }
            return (DoctorSpeciality)(object)EntityFinder.Find(session, "IES.T003_DOCTOR_SPECIALITY", key);
        }
    }
}
