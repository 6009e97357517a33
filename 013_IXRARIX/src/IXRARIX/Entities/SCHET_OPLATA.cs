/*
 * Maps the IES.SCHET_OPLATA entity onto IESDataObject with three keyed fields: an integer ID, a
 * Name string and the choice field SchetOplata, whose codes 0 to 3 are listed in _SchetOplata.
 * Properties return the field objects found in base.Fields under the string constants. The
 * StepString statics carry the same keys for expressions. GetInstance creates or loads an object
 * through an Apartment when one is supplied.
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
	/// Cущность Оплаты
	/// </summary>
	[Serializable]
	public class SCHET_OPLATA : IESDataObject
	{
        /// <summary>
        /// Field keys; each property finds its field only by these strings.
        /// </summary>
        public const string aID = "ID";
		public const string aName = "Name";
		public const string chSchetOplata = "SchetOplata";

		public const string ObjectDescription = "Cущность Оплаты";
		/// <summary>
		/// Used by both GetInstance overloads; the public constructor repeats the same name as a
		/// literal.
		/// </summary>
		public const string _Entity = "IES.SCHET_OPLATA";

		public SCHET_OPLATA() 
            : base(@"IES.SCHET_OPLATA") 
        {
		}
		protected SCHET_OPLATA(string DataName) 
            : base(DataName) 
        {
		}
		protected SCHET_OPLATA(IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
		}
		protected SCHET_OPLATA(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }

		/// <summary>
		/// Factory override that makes objects produced through it SCHET_OPLATA instances.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new SCHET_OPLATA(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new SCHET_OPLATA(this.DataName);
		}

		#region Поля-идентификаторы
        #region .Поле ID
        /// <summary>
        /// ID (number)
        /// </summary>
        public IntField ID
        {
            get
            {
                // ID is an IntField here, unlike the GUID identifiers of the other entities in
                // this group.
                return (IntField)base.Fields[aID];
            }
        }
        #endregion

        #region .Поле Name
        /// <summary>
        /// Наименование
        /// </summary>
        public StringField Name
        {
            get
            {
                return (StringField)base.Fields[aName];
            }
        }
        #endregion

        #region .Поле SchetOplata
        /// <summary>
        /// Поле SchetOplata
        /// </summary>
        public ChoiceField SchetOplata
        {
            get
            {
                // Returns the choice field itself; its codes are the constants in _SchetOplata.
                return (ChoiceField)base.Fields[chSchetOplata];
            }
        }
        #endregion

        #endregion

        #region Поля-ссылки
        /// <summary>
        /// With no apartment this uses the inherited static GetInstance, otherwise the apartment's.
        /// Calling it with no arguments creates a new object (isNew true).
        /// </summary>
        public static SCHET_OPLATA GetInstance(bool isNew = true, Apartment apartment = null)
        {
            return apartment is null ? (SCHET_OPLATA)GetInstance(_Entity, isNew) : (SCHET_OPLATA)apartment.GetInstance(_Entity, isNew);
        }
        public static SCHET_OPLATA GetInstance(object primaryKey, Apartment apartment = null)
        {
            return apartment is null ? (SCHET_OPLATA)GetInstance(_Entity, primaryKey) : (SCHET_OPLATA)apartment.GetInstance(_Entity, primaryKey);
        }
        #endregion

        #region Ссылки для Expression

        public static readonly StepString siaID = new StepString(aID);
        public static readonly StepString siaName = new StepString(aName);
        public static readonly StepString sichSchetOplata = new StepString(chSchetOplata);

        #region Ссылки для перечислимых полей

        #region _SchetOplata
        public static class _SchetOplata
        {
            /// <summary>
            /// Consecutive codes from 0 to 3 with no documented meaning in this class.
            /// </summary>
            public const int _0 = 0;
            public const int _1 = 1;
            public const int _2 = 2;
            public const int _3 = 3;
        }
        #endregion

        #endregion

		#endregion
	}
}
