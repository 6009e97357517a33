/*
 * Links an expert to a sanction. Each record, stored under IES.SCHET_SLUCH_SANK_EXP, holds a GUID,
 * the expert as the plain string F004Expert, and a reference to the parent SCHET_SLUCH_SANK.
 * Properties read fields from base.Fields by key, GetInstance creates or loads through an optional
 * Apartment, and StepString statics expose the keys for expressions.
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
	/// Санкции экспертов по случаю.
	/// </summary>
	[Serializable]
	public class SCHET_SLUCH_SANK_EXP : IESDataObject
	{
		public const string aSchetSluchSankExpID = "SchetSluchSankExpID";
		public const string aF004Expert = "F004Expert";
		public const string pSchetSluchSank = "SchetSluchSank";
		public const string ObjectDescription = "Санкции экспертов по случаю";
		/// <summary>
		/// Entity name shared by both GetInstance overloads; the public constructor repeats it as a
		/// literal.
		/// </summary>
		public const string _Entity = "IES.SCHET_SLUCH_SANK_EXP";

		public SCHET_SLUCH_SANK_EXP() 
            : base(@"IES.SCHET_SLUCH_SANK_EXP") 
        {
		}
		protected SCHET_SLUCH_SANK_EXP(string DataName) 
            : base(DataName) 
        {
		}
		protected SCHET_SLUCH_SANK_EXP(IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
		}
		protected SCHET_SLUCH_SANK_EXP(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }

		/// <summary>
		/// Factory override that makes objects produced through it SCHET_SLUCH_SANK_EXP instances.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new SCHET_SLUCH_SANK_EXP(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new SCHET_SLUCH_SANK_EXP(this.DataName);
		}

		#region Поля-идентификаторы

        #region .Поле SchetSluchSankExpID
        /// <summary>
        /// SchetSluchSankExpID (guid)
        /// </summary>
        public GuidField SchetSluchSankExpID
        {
            get
            {
                return (GuidField)base.Fields[aSchetSluchSankExpID];
            }
        }
        #endregion

        #region .Поле F004Expert
        /// <summary>
        /// Поле F004Expert (string)
        /// </summary>
        public StringField F004Expert
        {
            get
            {
                // The expert is kept as text rather than a reference entity, so setting it loads
                // or checks no lookup object.
                return (StringField)base.Fields[aF004Expert];
            }
        }
        #endregion

        #endregion

        #region Поля-объекты
        #region .Поле SchetSluchSank
        public SCHET_SLUCH_SANK SchetSluchSank
        {
            get
            {
                // Reads the parent sanction from the field's Value; a null Value is returned as
                // null and any other type throws InvalidCastException.
                return (SCHET_SLUCH_SANK)base.Fields[pSchetSluchSank].Value;
            }
            set
            {
                // Reassigns the parent sanction; nothing on the SCHET_SLUCH_SANK side is updated
                // by this class.
                base.Fields[pSchetSluchSank].Value = value;
            }
        }
        #endregion

        #endregion

        #region Поля-ссылки
        /// <summary>
        /// Uses the apartment's GetInstance when one is given, otherwise the inherited static one;
        /// with no arguments it creates a new object.
        /// </summary>
        public static SCHET_SLUCH_SANK_EXP GetInstance(bool isNew = true, Apartment apartment = null)
        {
            return apartment is null ? (SCHET_SLUCH_SANK_EXP)GetInstance(_Entity, isNew) : (SCHET_SLUCH_SANK_EXP)apartment.GetInstance(_Entity, isNew);
        }
        public static SCHET_SLUCH_SANK_EXP GetInstance(object primaryKey, Apartment apartment = null)
        {
            return apartment is null ? (SCHET_SLUCH_SANK_EXP)GetInstance(_Entity, primaryKey) : (SCHET_SLUCH_SANK_EXP)apartment.GetInstance(_Entity, primaryKey);
        }
        #endregion

        #region Ссылки для Expression

        public static readonly StepString siaSchetSluchSankExpID = new StepString(aSchetSluchSankExpID);
        public static readonly StepString siaF004Expert = new StepString(aF004Expert);

        public static readonly StepString sipSchetSluchSank = new StepString(pSchetSluchSank);
        #endregion
	}
}
