/*
 * Represents one record stored under the data name "IES.T004_DOCTOR_POST" and exposes its stored
 * values as typed properties, each read from the instance's field set by a literal key. The code,
 * rate, date range, OMS flag and medical worker code are read-only. The links to a doctor, a
 * profile, two specialty types and a medical organization can be read and replaced, while the
 * MoStateDoctors collection can only be read. Static Load and LoadFromKey take a session-free
 * creation or lookup path when no session is given and a session-bound path otherwise. The
 * CreateInstance and CreateCopy overrides keep objects built through these base-class hooks typed
 * as DoctorPost.
 */
using System;
using System.Runtime.Serialization;
using App.Specialties;
using Collections;
using Common.Data;
using Data2;
using DateValues;
using Doctors2;
using Domain;
using EntityModels;
using FieldNames;
using FlagValues;
using Medical.OrgRegistry;
using MoneyValues;
using Profiles;
using Runtime2;
using Specialities;
using TextValues;
using Types;
namespace Registry.DoctorPosts
{
    /// <summary>
    /// Реализует класс для работы с сущностями ТАБЛИЦЫ:T004_DOCTOR_POST
    /// </summary>
    [Serializable]
    public class DoctorPost : PersistentObjectBase
    {
        /// <summary>
        /// These FieldName objects carry the same keys that the property getters pass as string
        /// literals, but the getters do not use them, so renaming a stored field means changing
        /// both the text here and the literal in the matching property.
        /// </summary>
        public static readonly FieldName T004DoctorPostIdField;
        public static readonly FieldName CodeField;
        public static readonly FieldName RateField;
        public static readonly FieldName DateBeginField;
        public static readonly FieldName DateEndField;
        public static readonly FieldName InOmsField;
        public static readonly FieldName MedicalWorkerCodeField;
        public static readonly FieldName DoctorField;
        public static readonly FieldName V002ProfileField;
        public static readonly FieldName V004SpecialityField;
        public static readonly FieldName V015SpecialityField;
        public static readonly FieldName MoField;
        public static readonly FieldName MoStateDoctorsField;

        /// <summary>
        /// Assigns all thirteen readonly FieldName fields once, before the type is first used; as
        /// static readonly fields they can be assigned nowhere else.
        /// </summary>
        static DoctorPost()
        {
            T004DoctorPostIdField = new FieldName("T004DoctorPostID");
            CodeField = new FieldName("Code");
            RateField = new FieldName("Rate");
            DateBeginField = new FieldName("DateBegin");
            DateEndField = new FieldName("DateEnd");
            InOmsField = new FieldName("InOms");
            MedicalWorkerCodeField = new FieldName("MedicalWorkerCode");
            DoctorField = new FieldName("Doctor");
            V002ProfileField = new FieldName("V002Profile");
            V004SpecialityField = new FieldName("V004Speciality");
            V015SpecialityField = new FieldName("V015Speciality");
            MoField = new FieldName("Mo");
            MoStateDoctorsField = new FieldName("MoStateDoctors");
        }

        /// <summary>
        /// Binds a new instance to the fixed data name, whereas the protected constructors take
        /// their data name, definition or serialized state from the caller.
        /// </summary>
        public DoctorPost() : base("IES.T004_DOCTOR_POST")
        {
        }

        protected DoctorPost(string DataName) : base(DataName)
        {
        }

        /// <summary>
        /// Called by CreateInstance to produce an instance tied to a given definition, session and
        /// primary key value.
        /// </summary>
        protected DoctorPost(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Deserialization constructor for the [Serializable] type; it hands the stored state to
        /// the base so the object comes back as a DoctorPost.
        /// </summary>
        protected DoctorPost(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        protected override EntityInstance CreateInstance(ObjectDefinition definition, Session session, object primaryKey)
        {
            return new DoctorPost(definition, session, primaryKey);
        }

        protected override EntityInstance CreateCopy()
        {
            // The copy receives only this instance's data name, so an object made with a
            // non-default name through the protected string constructor keeps that name in its
            // copy.
            return new DoctorPost(EntityHelper.GetDataName(this));
        }

        /// <summary>Свойство:Ид должности врача
        /// </summary>
        public IdValue T004DoctorPostID
        {
            get
            {
                // Every scalar getter fetches the field set, picks the field by its literal key
                // and casts through object to the property type; a null field yields null, and a
                // field of another type throws InvalidCastException.
                return (IdValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "T004DoctorPostID");
            }
        }

        /// <summary>Свойство:Код
        /// </summary>
        public TextValue Code
        {
            get
            {
                return (TextValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "Code");
            }
        }

        /// <summary>Свойство:Ставка
        /// </summary>
        public MoneyValue Rate
        {
            get
            {
                return (MoneyValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "Rate");
            }
        }

        /// <summary>Свойство:Дата начала
        /// </summary>
        public DateValue DateBegin
        {
            get
            {
                return (DateValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "DateBegin");
            }
        }

        /// <summary>Свойство:Дата окончания
        /// </summary>
        public DateValue DateEnd
        {
            get
            {
                return (DateValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "DateEnd");
            }
        }

        /// <summary>Свойство:Участвует в ОМС
        /// </summary>
        public FlagValue InOms
        {
            get
            {
                return (FlagValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "InOms");
            }
        }

        /// <summary>Свойство:Код медицинского работника
        /// </summary>
        public TextValue MedicalWorkerCode
        {
            get
            {
                return (TextValue)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalWorkerCode");
            }
        }

        /// <summary>Связь:Врач
        /// </summary>
        /// <value>Возвращает объект класса Врач (Doctor).</value>
        public Doctor Doctor
        {
            get
            {
                // ValueConverter.ToEntity turns the stored field into an entity before the cast;
                // the setter hands the value to ValueWriter.SetEntity on the same key, so both
                // accessors work on one field.
                return (Doctor)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "Doctor"));
            }
            set
            {
                ValueWriter.SetEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "Doctor"), value);
            }
        }

        /// <summary>Связь:Профиль (V002)
        /// </summary>
        public Profile V002Profile
        {
            get
            {
                return (Profile)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "V002Profile"));
            }
            set
            {
                ValueWriter.SetEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "V002Profile"), value);
            }
        }

        /// <summary>Связь:Специальность (V004)
        /// </summary>
        public Speciality V004Speciality
        {
            get
            {
                return (Speciality)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "V004Speciality"));
            }
            set
            {
                ValueWriter.SetEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "V004Speciality"), value);
            }
        }

        /// <summary>Связь:Специальность (V015)
        /// </summary>
        public MedicalSpecialty V015Speciality
        {
            get
            {
                return (MedicalSpecialty)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "V015Speciality"));
            }
            set
            {
                ValueWriter.SetEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "V015Speciality"), value);
            }
        }

        /// <summary>Связь:Медицинская организация
        /// </summary>
        public MedicalOrgForm Mo
        {
            get
            {
                return (MedicalOrgForm)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "Mo"));
            }
            set
            {
                ValueWriter.SetEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "Mo"), value);
            }
        }

        /// <summary>Связь:Штатные врачи медицинской организации
        /// </summary>
        public EntityCollection MoStateDoctors
        {
            get
            {
                // Only the collection object is returned; with no setter, the reference itself
                // cannot be replaced through this property.
                return (EntityCollection)(object)FieldAccessor.GetField(EntityAccess.GetFields(this), "MoStateDoctors");
            }
        }

        public static DoctorPost Load(bool initialize = true, Session session = null)
        {
            // ReferenceEquals tests for null without going through any == overload on Session; for
            // example Load() takes the EntityFactory branch with initialize true, while
            // Load(false, s) goes to EntityLoader with s and false.
            if (ReferenceEquals(session, null))
            {
                return (DoctorPost)(object)EntityFactory.Create("IES.T004_DOCTOR_POST", initialize);
            }
            return (DoctorPost)(object)EntityLoader.Create(session, "IES.T004_DOCTOR_POST", initialize);
        }

        public static DoctorPost LoadFromKey(object key, Session session = null)
        {
            // Key lookup follows the same split: with no session, EntityCreator.Load receives the
            // data name and key, and with a session, EntityFinder.Find searches within it.
            if (ReferenceEquals(session, null))
            {
                return (DoctorPost)(object)EntityCreator.Load("IES.T004_DOCTOR_POST", key);
            }
            // A null lookup result passes through both casts as null; a non-null result of another
            // type throws InvalidCastException.
            return (DoctorPost)(object)EntityFinder.Find(session, "IES.T004_DOCTOR_POST", key);
        }
    }
}
