/*
 * Holds one administered-drug record stored under IES.SCHET_SLUCH_LEK_PR, with a GUID, injection
 * date, package code, single dose and an integer COL_INJ as value fields. Five reference fields
 * tie it to a parent SCHET_SLUCH and to four lookup entities: therapy scheme, drug registration
 * number, route and dose unit. Value properties hand back typed field objects from base.Fields.
 * Reference properties read and write the field's Value with a cast. Creation and loading go
 * through GetInstance, and the StepString statics expose every key for expressions.
 */
using System;
using System.Data.Common;

using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using RaldaVia.Entities;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Сведения о введенном лекарственном препарате.
	/// </summary>
	[Serializable]
	public class SCHET_SLUCH_LEK_PR : IESDataObject
	{
		/// <summary>
		/// Keys for value fields; the properties find their fields only by these strings.
		/// </summary>
		public const string aSchetSluchLekPrID = "SchetSluchLekPrID";
		public const string aDATA_INJ = "DATA_INJ";
		public const string aCOD_MARK = "COD_MARK";
		public const string aDOSE_INJ = "DOSE_INJ";
		public const string aCOL_INJ = "COL_INJ";
		/// <summary>
		/// Reference keys. SchetSluch is the owning case and the other four point to lookup
		/// entities; each getter casts Value to the matching type.
		/// </summary>
		public const string pSchetSluch = "SchetSluch";
		public const string pCODE_SH = "CODE_SH";
		public const string pREGNUM = "REGNUM";
		public const string pMETHOD_INJ = "METHOD_INJ";
		public const string pED_IZM = "ED_IZM";
		public const string ObjectDescription = "Сведения о введенном лекарственном препарате";
		/// <summary>
		/// Entity name used by both GetInstance overloads.
		/// </summary>
		public const string _Entity = "IES.SCHET_SLUCH_LEK_PR";

		/// <summary>
		/// Binds to the fixed entity name, which must stay equal to _Entity for both creation paths
		/// to agree.
		/// </summary>
		public SCHET_SLUCH_LEK_PR() 
            : base(@"IES.SCHET_SLUCH_LEK_PR") 
        {
		}
		protected SCHET_SLUCH_LEK_PR(string DataName) 
            : base(DataName) 
        {
		}
		protected SCHET_SLUCH_LEK_PR(IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
		}
		protected SCHET_SLUCH_LEK_PR(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }

		/// <summary>
		/// Factory override that makes objects produced through it SCHET_SLUCH_LEK_PR instances.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new SCHET_SLUCH_LEK_PR(od, apartment, pkValue);
		}

		/// <summary>
		/// Creates an empty instance that keeps this object's DataName.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new SCHET_SLUCH_LEK_PR(this.DataName);
		}

		#region Поля-идентификаторы

        #region .Поле SchetSluchLekPrID
        /// <summary>
        /// SchetSluchLekPrID (guid)
        /// </summary>
        public GuidField SchetSluchLekPrID
        {
            get
            {
                return (GuidField)base.Fields[aSchetSluchLekPrID];
            }
        }
        #endregion

        #region .Поле DATA_INJ
        /// <summary>
        /// Дата введения ЛП
        /// </summary>
        public DateTimeField DATA_INJ
        {
            get
            {
                // Returns the DateTimeField itself; no check here ties it to the parent case's
                // dates.
                return (DateTimeField)base.Fields[aDATA_INJ];
            }
        }
        #endregion

        #region .Поле COD_MARK
        /// <summary>
        /// Код маркетинговой упаковки (нанометрология)
        /// </summary>
        public StringField COD_MARK
        {
            get
            {
                return (StringField)base.Fields[aCOD_MARK];
            }
        }
        #endregion

        #region .Поле DOSE_INJ
        /// <summary>
        /// Разовая доза введенного ЛП
        /// </summary>
        public DecimalField DOSE_INJ
        {
            get
            {
                // The dose is a DecimalField holding only the number. Its unit is the separate
                // ED_IZM reference, so a dose read without ED_IZM has no scale.
                return (DecimalField)base.Fields[aDOSE_INJ];
            }
        }
        #endregion

        #region .Поле COL_INJ
        /// <summary>
        /// Поле COL_INJ (number)
        /// </summary>
        public IntField COL_INJ
        {
            get
            {
                // Integer field. This class computes nothing from it together with DOSE_INJ, so
                // any derived total is left to the caller.
                return (IntField)base.Fields[aCOL_INJ];
            }
        }
        #endregion

        #endregion

        #region Поля-объекты
        #region .Поле SchetSluch
        /// <summary>
        /// Reference to the owning case, read from the field's Value; a null Value comes back as
        /// null.
        /// </summary>
        public SCHET_SLUCH SchetSluch
        {
            get
            {
                return (SCHET_SLUCH)base.Fields[pSchetSluch].Value;
            }
            set
            {
                // Assigning this changes which case the record belongs to. No collection on the
                // SCHET_SLUCH side is updated by this class.
                base.Fields[pSchetSluch].Value = value;
            }
        }
        #endregion

        #region .Поле CODE_SH
        /// <summary>
        /// Код схемы лекарственной терапии
        /// </summary>
        public V032_DRUG_GR_REG CODE_SH
        {
            get
            {
                // The cast throws InvalidCastException if the stored Value is not a
                // V032_DRUG_GR_REG.
                return (V032_DRUG_GR_REG)base.Fields[pCODE_SH].Value;
            }
            set
            {
                base.Fields[pCODE_SH].Value = value;
            }
        }
        #endregion

        #region .Поле REGNUM
        /// <summary>
        /// Регистровый номер назначения ЛП
        /// </summary>
        public N020_ONK_LEKP REGNUM
        {
            get
            {
                // Same pattern, typed as N020_ONK_LEKP.
                return (N020_ONK_LEKP)base.Fields[pREGNUM].Value;
            }
            set
            {
                base.Fields[pREGNUM].Value = value;
            }
        }
        #endregion

        #region .Поле METHOD_INJ
        /// <summary>
        /// Метод введения
        /// </summary>
        public EHR_MET_INTRO METHOD_INJ
        {
            get
            {
                return (EHR_MET_INTRO)base.Fields[pMETHOD_INJ].Value;
            }
            set
            {
                base.Fields[pMETHOD_INJ].Value = value;
            }
        }
        #endregion

        #region .Поле ED_IZM
        /// <summary>
        /// Единицы измерения дозировки введённого лекарственного препарата
        /// </summary>
        public EHR_UNIT_TYPE ED_IZM
        {
            get
            {
                // Unit reference that gives DOSE_INJ its meaning; setting it does not rescale the
                // stored dose.
                return (EHR_UNIT_TYPE)base.Fields[pED_IZM].Value;
            }
            set
            {
                base.Fields[pED_IZM].Value = value;
            }
        }
        #endregion

        #endregion

        #region Поля-ссылки
        /// <summary>
        /// Routes through the apartment when one is given, otherwise through the inherited static
        /// GetInstance. A bool argument binds here rather than to the key overload.
        /// </summary>
        public static SCHET_SLUCH_LEK_PR GetInstance(bool isNew = true, Apartment apartment = null)
        {
            return apartment is null ? (SCHET_SLUCH_LEK_PR)GetInstance(_Entity, isNew) : (SCHET_SLUCH_LEK_PR)apartment.GetInstance(_Entity, isNew);
        }
        public static SCHET_SLUCH_LEK_PR GetInstance(object primaryKey, Apartment apartment = null)
        {
            return apartment is null ? (SCHET_SLUCH_LEK_PR)GetInstance(_Entity, primaryKey) : (SCHET_SLUCH_LEK_PR)apartment.GetInstance(_Entity, primaryKey);
        }
        #endregion

        #region Ссылки для Expression

        /// <summary>
        /// Expression handles for the value fields, built once during type initialisation.
        /// </summary>
        public static readonly StepString siaSchetSluchLekPrID = new StepString(aSchetSluchLekPrID);
        public static readonly StepString siaDATA_INJ = new StepString(aDATA_INJ);
        public static readonly StepString siaCOD_MARK = new StepString(aCOD_MARK);
        public static readonly StepString siaDOSE_INJ = new StepString(aDOSE_INJ);
        public static readonly StepString siaCOL_INJ = new StepString(aCOL_INJ);

        /// <summary>
        /// Expression handles for the five reference fields.
        /// </summary>
        public static readonly StepString sipSchetSluch = new StepString(pSchetSluch);
        public static readonly StepString sipCODE_SH = new StepString(pCODE_SH);
        public static readonly StepString sipREGNUM = new StepString(pREGNUM);
        public static readonly StepString sipMETHOD_INJ = new StepString(pMETHOD_INJ);
        public static readonly StepString sipED_IZM = new StepString(pED_IZM);
        #endregion

	}
}
