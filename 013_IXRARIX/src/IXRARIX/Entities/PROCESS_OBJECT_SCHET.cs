/*
 * Extends PROCESS_IMPORT_OBJECT with invoice header fields, a GoTo choice and pointers to a SCHET
 * and two message packs, all stored in Fields under the string constants below. GetInstance
 * follows the same entity pattern as the parent types, globally or per Apartment.
 * GetRequiredAttributes always requires Filename and adds the invoice paths only for diagram
 * contexts, while GetKey uses the filename as the object's key. Copy builds a separate new
 * instance from this one's import, invoice and pointer values. UnloadParameters defines the JSON
 * shape stored through PROCESS_OBJECT.SetParameters.
 */
using System;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;
using RaldaVia.Entities;

namespace IXRARIX.Entities
{
    using System.Collections.Generic;

    [Serializable]
    public class PROCESS_OBJECT_SCHET : PROCESS_IMPORT_OBJECT
    {
        #region Constants

        /// <summary>
        /// Each string constant keys one entry in Fields, and its StepString twin carries the same
        /// name into path collections; Copy and GetRequiredAttributes use the twins, so both must
        /// stay in step with the attribute names.
        /// </summary>
        public const string aNSCHET = "NSCHET";
        public static readonly StepString siaNSCHET = new StepString(aNSCHET);
        public const string aCODE = "CODE";
        public static readonly StepString siaCODE = new StepString(aCODE);
        public const string aYEAR = "YEAR";
        public static readonly StepString siaYEAR = new StepString(aYEAR);
        public const string aCODE_MO = "CODE_MO";
        public static readonly StepString siaCODE_MO = new StepString(aCODE_MO);
        public const string aPLAT = "PLAT";
        public static readonly StepString siaPLAT = new StepString(aPLAT);
        public const string aMONTH = "MONTH";
        public static readonly StepString siaMONTH = new StepString(aMONTH);
        public const string aDSCHET = "DSCHET";
        public static readonly StepString siaDSCHET = new StepString(aDSCHET);
        public const string chGoTo = "GoTo";
        public static readonly StepString sichGoTo = new StepString(chGoTo);

        public const string pSchet = "Schet";
        public static readonly StepString sipSchet = new StepString(pSchet);
        public const string pFomsMessagePack = "FomsMessagePack";
        public static readonly StepString sipFomsMessagePack = new StepString(pFomsMessagePack);
        public const string pFrzlMessagePack = "FrzlMessagePack";
        public static readonly StepString sipFrzlMessagePack = new StepString(pFrzlMessagePack);

        public const string ObjectDescription = "Объект процесса - счет";

        /// <summary>
        /// Entity name shared by the parameterless constructor, Copy and both GetInstance
        /// overloads.
        /// </summary>
        public const string _Entity = "IXRARIX.PROCESS_OBJECT_SCHET";
        #endregion

        #region Invoice data keys
        /// <summary>
        /// Names of the values the invoice load returns in its data (schet data): an additional invoice, and the invoice
        /// (key and entity) that the load updates.
        /// </summary>
        public bool IsAdditional { get; set; }
        /// <summary>
        /// These three values are plain properties outside Fields, so Copy does not carry them to
        /// the new instance and GetRequiredAttributes does not list them.
        /// </summary>
        public Guid? SchetUpdateId { get; set; }
        public string SchetUpdateEntity { get; set; }
        #endregion

        #region .ctor

        public PROCESS_OBJECT_SCHET()
            : base(_Entity)
        {
        }
        protected PROCESS_OBJECT_SCHET(string DataName)
            : base(DataName)
        {
        }

        protected PROCESS_OBJECT_SCHET(
            GEst.Description.IObjectDescription od,
            GEst.Common.Apartment apartment,
            object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        protected PROCESS_OBJECT_SCHET(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Factory hooks called by the base class so that objects it creates for this entity are
        /// PROCESS_OBJECT_SCHET rather than a parent type.
        /// </summary>
        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            return new PROCESS_OBJECT_SCHET(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            return new PROCESS_OBJECT_SCHET(DataName);
        }
        #endregion

        #region Attributes

        public StringField NSCHET
        {
            get
            {
                return (StringField)Fields[PROCESS_OBJECT_SCHET.aNSCHET];
            }
        }

        public StringField CODE
        {
            get
            {
                return (StringField)Fields[PROCESS_OBJECT_SCHET.aCODE];
            }
        }
        public IntField YEAR
        {
            get
            {
                return (IntField)Fields[PROCESS_OBJECT_SCHET.aYEAR];
            }
        }
        public StringField CODE_MO
        {
            get
            {
                return (StringField)Fields[PROCESS_OBJECT_SCHET.aCODE_MO];
            }
        }
        public StringField PLAT
        {
            get
            {
                return (StringField)Fields[PROCESS_OBJECT_SCHET.aPLAT];
            }
        }
        public IntField MONTH
        {
            get
            {
                return (IntField)Fields[PROCESS_OBJECT_SCHET.aMONTH];
            }
        }
        public DateTimeField DSCHET
        {
            get
            {
                return (DateTimeField)Fields[PROCESS_OBJECT_SCHET.aDSCHET];
            }
        }
        /// <summary>
        /// Copy does not transfer this choice, so a copy keeps whatever value a new instance starts
        /// with.
        /// </summary>
        public ChoiceField GoTo
        {
            get
            {
                return (ChoiceField)Fields[PROCESS_OBJECT_SCHET.chGoTo];
            }
        }
        #endregion

        #region Pointers

        public SCHET Schet
        {
            get
            {
                return (SCHET)Fields[PROCESS_OBJECT_SCHET.pSchet].Value;
            }

            set
            {
                Fields[PROCESS_OBJECT_SCHET.pSchet].Value = value;
            }
        }

        public FOMS_MESSAGE_PACK FomsMessagePack
        {
            get
            {
                return (FOMS_MESSAGE_PACK)Fields[PROCESS_OBJECT_SCHET.pFomsMessagePack].Value;
            }

            set
            {
                Fields[PROCESS_OBJECT_SCHET.pFomsMessagePack].Value = value;
            }
        }

        public FRZL_MESSAGE_PACK FrzlMessagePack
        {
            get
            {
                return (FRZL_MESSAGE_PACK)Fields[PROCESS_OBJECT_SCHET.pFrzlMessagePack].Value;
            }

            set
            {
                Fields[PROCESS_OBJECT_SCHET.pFrzlMessagePack].Value = value;
            }
        }
        #endregion

        /// <summary>
        /// Named integer constants 0 to 7; the code gives them no meaning beyond their numbers.
        /// </summary>
        public static class _GoTo
        {
            public const int _0 = 0;
            public const int _1 = 1;
            public const int _2 = 2;
            public const int _3 = 3;
            public const int _4 = 4;
            public const int _5 = 5;
            public const int _6 = 6;
            public const int _7 = 7;
        }

        /// <summary>
        /// Creates or fetches an instance with the given isNew flag, through the static BaseObject
        /// factory when no apartment is given and otherwise through the apartment.
        /// </summary>
        public static PROCESS_OBJECT_SCHET GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
                return (PROCESS_OBJECT_SCHET)BaseObject.GetInstance(_Entity, isNew);
            return (PROCESS_OBJECT_SCHET)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Looks up by primary key by the same two routes.
        /// </summary>
        public static PROCESS_OBJECT_SCHET GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
                return (PROCESS_OBJECT_SCHET)BaseObject.GetInstance(_Entity, primaryKey);
            return (PROCESS_OBJECT_SCHET)apartment.GetInstance(_Entity, primaryKey);
        }

        public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
        {
            PathsCollection result = base.GetRequiredAttributes(context);

            // Filename is required in every context, and GetKey reads it; the invoice fields,
            // Schet, GoTo and FrzlMessagePack are added only for DiagramRequiredContext.
            result.Add(PROCESS_IMPORT_OBJECT.siaFilename);

            if (context is DiagramRequiredContext)
            {
                result.Add(siaNSCHET);
                result.Add(siaCODE);
                result.Add(siaYEAR);
                result.Add(siaCODE_MO);
                result.Add(siaPLAT);
                result.Add(sipSchet);
                result.Add(sichGoTo);
                result.Add(siaMONTH);
                result.Add(siaDSCHET);
                result.Add(sipFrzlMessagePack);
            }

            return result;
        }

        public override string GetKey()
        {
            // The filename itself is the key: a Filename of "a.xml" gives the key "a.xml", so two
            // objects with the same filename share a key, and null or empty falls back to the base
            // key.
            string filename = Filename.Value;
            if (String.IsNullOrEmpty(filename))
                return base.GetKey();

            return filename;
        }

        /// <summary>
        /// cs must not be null, and neither may Schet, FrzlMessagePack, LoadHistory or
        /// SourceLoadHistory on this object, since GetTheSame is called on each.
        /// </summary>
        public PROCESS_OBJECT_SCHET Copy(COMPANY_SETTINGS cs)
        {
            // The copy is requested as a new instance and flagged as new, so
            // saving it inserts a record rather than updating this one.
            PROCESS_OBJECT_SCHET o = (PROCESS_OBJECT_SCHET)BaseObject.GetInstance(_Entity, true);
            o.SetIsNewFlag();
            // Import-level values come first: the routing and queue keys, file path and name,
            // outer ID and both load choices, copied as raw attribute values.
            o.SetAttribute(siaRoutingKey, GetAttribute(siaRoutingKey));
            o.SetAttribute(siaIntegrationQueueKey, GetAttribute(siaIntegrationQueueKey));
            o.SetAttribute(siaFilePath, GetAttribute(siaFilePath));
            o.SetAttribute(siaFilename, GetAttribute(siaFilename));
            o.SetAttribute(siaOuterID, GetAttribute(siaOuterID));
            o.SetAttribute(sichLoadType, GetAttribute(sichLoadType));
            o.SetAttribute(sichLoadFrom, GetAttribute(sichLoadFrom));

            // Invoice header values follow; together with Filename above they give the copy the
            // same GetKey result as this object whenever Filename is set.
            o.SetAttribute(siaNSCHET, GetAttribute(siaNSCHET));
            o.SetAttribute(siaCODE, GetAttribute(siaCODE));
            o.SetAttribute(siaYEAR, GetAttribute(siaYEAR));
            o.SetAttribute(siaCODE_MO, GetAttribute(siaCODE_MO));
            o.SetAttribute(siaDSCHET, GetAttribute(siaDSCHET));
            o.SetAttribute(siaPLAT, GetAttribute(siaPLAT));
            o.SetAttribute(siaMONTH, GetAttribute(siaMONTH));
            
            // The import record pointer is transferred through its attribute value like the plain
            // fields, not through GetTheSame.
            o.SetAttribute(sipImportRecord, GetAttribute(sipImportRecord));

            // Company settings come from the caller rather than from this object, so a copy can be
            // bound to different settings.
            o.CompanySettings = cs.GetTheSame();

            o.IsSignedContent.Value = IsSignedContent.Value;

            // Each remaining pointer is reassigned from GetTheSame on this object's reference.
            o.Schet = Schet.GetTheSame();
            o.FrzlMessagePack = FrzlMessagePack.GetTheSame();
            o.LoadHistory = LoadHistory.GetTheSame();
            o.SourceLoadHistory = SourceLoadHistory.GetTheSame();
      
            return o;
        }


        /// <summary>
        /// Shape stored by PROCESS_OBJECT.SetParameters and read back by
        /// GetParameters&lt;UnloadParameters&gt;; the property names are the JSON keys, so renaming
        /// one stops previously saved values from being read into it.
        /// </summary>
        [System.Reflection.Obfuscation(Exclude = true)]
        public class UnloadParameters
        {
            public List<Guid> old_schets { get; set; }
            public Dictionary<string, string> schet_data { get; set; }
            public List<LoadFileData> load_files { get; set; }
            public string fileName { get; set; }
        }
    }
}
