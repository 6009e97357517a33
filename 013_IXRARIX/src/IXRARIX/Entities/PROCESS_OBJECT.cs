/*
 * Wraps a process record whose values live in the shared Fields collection under the string
 * constants below. Typed accessors expose its GUID keys, a JSON parameters string and a company
 * settings pointer. Static GetInstance overloads create or fetch instances either through
 * BaseObject or inside a given Apartment, and the KernelGetObject overrides let the base class
 * build this concrete type. Initialize binds new objects to the current company settings, and Load
 * runs SetField over the loaded attributes after the base load. GetParameters and SetParameters
 * convert between ParametersData and typed objects through JSON.
 */
using System.Collections.Generic;
using GEst;
using GEst.Common.Fields;
using GEst.Common;
using Newtonsoft.Json;
using System;
using GEst.Description;

namespace IXRARIX.Entities
{

    [Serializable]
    public class PROCESS_OBJECT : IESDataObject
    {
        #region Constants

        /// <summary>
        /// Each string constant is the key for one entry in Fields, and its StepString twin wraps
        /// the same name for path collections such as the one GetRequiredAttributes builds, so the
        /// two must change together.
        /// </summary>
        public const string aProcessObjectID = "ProcessObjectID";
        public static readonly GEst.Expression.StepString siaProcessObjectID = new GEst.Expression.StepString(aProcessObjectID);
        public const string aRealProcessID = "RealProcessID";
        public static readonly GEst.Expression.StepString siaRealProcessID = new GEst.Expression.StepString(aRealProcessID);
        public const string aProcessItemID = "ProcessItemID";
        public static readonly GEst.Expression.StepString siaProcessItemID = new GEst.Expression.StepString(aProcessItemID);
        public const string aParametersData = "ParametersData";
        public static readonly GEst.Expression.StepString siaParametersData = new GEst.Expression.StepString(aParametersData);
        public const string pCompanySettings = "CompanySettings";
        public static readonly GEst.Expression.StepString sipCompanySettings = new GEst.Expression.StepString(pCompanySettings);

        public const string ObjectDescription = "Объект процесса";

        /// <summary>
        /// Entity name passed to the base constructor and to GetInstance; the casts there assume
        /// the object created under this name is a PROCESS_OBJECT.
        /// </summary>
        public const string _Entity = "IXRARIX.PROCESS_OBJECT";

        #endregion

        #region .ctor

        public PROCESS_OBJECT()
            : base(_Entity)
        {
        }

        protected PROCESS_OBJECT(string DataName)
            : base(DataName)
        {
        }

        protected PROCESS_OBJECT(
            GEst.Description.IObjectDescription od, 
            GEst.Common.Apartment apartment, 
            object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        protected PROCESS_OBJECT(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			:base(info, context)
		{
		}

        /// <summary>
        /// Factory hooks called by the base class; returning this type is what makes base-created
        /// objects PROCESS_OBJECT, so a subclass needs its own overrides to get its own type.
        /// </summary>
        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            return new PROCESS_OBJECT(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            return new PROCESS_OBJECT(DataName);
        }
        #endregion

        #region Attributes

        public GuidField ProcessObjectID
        {
            get
            {
                return (GuidField)Fields[PROCESS_OBJECT.aProcessObjectID];
            }
        }

        public GuidField RealProcessID
        {
            get
            {
                return (GuidField)Fields[PROCESS_OBJECT.aRealProcessID];
            }
        }

        public GuidField ProcessItemID
        {
            get
            {
                return (GuidField)Fields[PROCESS_OBJECT.aProcessItemID];
            }
        }

        public StringField ParametersData
        {
            get
            {
                return (StringField)Fields[PROCESS_OBJECT.aParametersData];
            }
        }

        #endregion

        #region Pointers

        public COMPANY_SETTINGS CompanySettings
        {
            get
            {
                // Reads the pointer's current Value and casts it, and the setter stores straight
                // into the same field, unlike _CompanySettings below, which never touches Fields.
                return (COMPANY_SETTINGS)Fields[PROCESS_OBJECT.pCompanySettings].Value;
            }
            set
            {
                Fields[PROCESS_OBJECT.pCompanySettings].Value = value;
            }
        }
        
        #endregion

        #region Complex Getter
        /// <summary>
        /// Built lazily on first read from a Clone of the first value in the current holder, then
        /// cached for this object's lifetime; later holder changes and assignments to
        /// CompanySettings do not reach it.
        /// </summary>
        private COMPANY_SETTINGS _companySettings = null;
        public COMPANY_SETTINGS _CompanySettings
        {
            get
            {
                if (_companySettings == null)
                {
                    _companySettings = (COMPANY_SETTINGS)CompanySettingsHolder.CurrentHolder.GetValues()[0].Clone();
                }
                return _companySettings;
            }
        }

        #endregion

        /// <summary>
        /// With no apartment the static BaseObject factory is used, otherwise the apartment creates
        /// the object; isNew is forwarded unchanged.
        /// </summary>
        public static PROCESS_OBJECT GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
                return (PROCESS_OBJECT)BaseObject.GetInstance(_Entity, isNew);
            return (PROCESS_OBJECT)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Fetches by primary key by the same two routes; a bool argument binds to the overload
        /// above instead.
        /// </summary>
        public static PROCESS_OBJECT GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
                return (PROCESS_OBJECT)BaseObject.GetInstance(_Entity, primaryKey);
            return (PROCESS_OBJECT)apartment.GetInstance(_Entity, primaryKey);
        }

        public T GetParameters<T>()
            where T : new()
        {
            // A null field or an empty string yields a default-constructed T, for example an
            // UnloadParameters whose lists are all null, rather than going to the deserializer.
            if (ParametersData.IsNull || ParametersData.Value == string.Empty)
                return new T();
            var s = ParametersData.Value;
            // Reading passes JsonInt32Converter.Instance to the deserializer, while the
            // SetParameters overloads serialize without it.
            return JsonConvert.DeserializeObject<T>(s,
                IXRARIX.Entities.Common_Classes.JsonInt32Converter.Instance
            );
        }
        public void SetParameters(PROCESS_OBJECT_SCHET.UnloadParameters dict)
        {
            // A null argument leaves any stored parameters untouched rather than clearing them.
            if (dict == null)
                return;
            ParametersData.Value = JsonConvert.SerializeObject(dict);
        }
        public void SetParameters(Dictionary<string, object> dict)
        {
            // Null or empty dictionaries are ignored, so an empty dictionary cannot reset
            // ParametersData.
            if (dict == null || dict.Count == 0)
                return;
            ParametersData.Value = JsonConvert.SerializeObject(dict);
        }
        protected override void Load()
        {
            base.Load();
            // After the base load, every attribute that is neither a primary key nor calculated is
            // passed to SetField with the value 16400, looked up again by name in
            // Description.Attributes.
            foreach (IAttributeDescription ad in Description.Attributes)
            {
                if ((!ad.IsPrimaryKey) && (!ad.IsCalculating))
                    SetField(Description.Attributes[ad.Name], 16400);
            }
        }

        protected override void Initialize()
        {
            base.Initialize();

            // Runs after base initialization, so this assignment comes after anything the base
            // sets; new objects point at the first value of the current company settings holder
            // through GetTheSame, not through a clone as in _CompanySettings.
            CompanySettings = CompanySettingsHolder.CurrentHolder.GetValues()[0].GetTheSame();
        }

        public override GEst.Expression.PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
        {
            GEst.Expression.PathsCollection result = base.GetRequiredAttributes(context);

            // Extra paths are added only for DiagramRequiredContext; any other context gets the
            // base collection unchanged.
            if (context is DiagramRequiredContext)
            {
                result.Add(siaRealProcessID);
                result.Add(siaProcessItemID);
                result.Add(siaParametersData);
                result.Add(sipCompanySettings);
            }

            return result;
        }

    }
}
