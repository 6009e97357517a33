/*
 * Maps a persisted entity registered under the name IXRARIX.RF_SCHET_FILE onto a typed class built
 * on RaldaVia.Entities.FILE. Its properties look up the base Fields collection by the string
 * constants and cast the result. The static GetInstance overloads create or load an instance,
 * either through the base class or through a given Apartment. The KernelGetObject overrides let
 * the base type produce RF_SCHET_FILE objects instead of its own. The StepString fields wrap the
 * same constants for building expressions.
 */
using System;
using System.Runtime.Serialization;
using GEst;
using GEst.Common.Fields;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Description;
using ZENDATRA.Entities;

namespace IXRARIX.Entities
{
    [Serializable]
    public class RF_SCHET_FILE : RaldaVia.Entities.FILE
    {
        /// <summary>
        /// Each key must match a field name in the entity description. The properties below cast
        /// whatever Fields returns, so a renamed or retyped field fails only at run time, not at
        /// compile time.
        /// </summary>
        public const String aDate = "Date";
		public const String aFileName = "FileName";
		public const String cRfSluchs = "RfSluchs";
		#region Описания сущностей
        public const String ObjectDescription = "RF файл";
		public const String _Entity = "IXRARIX.RF_SCHET_FILE";
		#endregion

		public RF_SCHET_FILE() : base(_Entity) {}
		protected RF_SCHET_FILE(String DataName) : base(DataName) {}
		protected RF_SCHET_FILE(IObjectDescription od, Apartment apartment, Object pkValue) : base(od, apartment, pkValue) { }
		protected RF_SCHET_FILE(SerializationInfo info, StreamingContext context) : base(info, context) {}

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
		{
			return new RF_SCHET_FILE(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new RF_SCHET_FILE(DataName);
		}

		
		#region Поля класса RF_SCHET_FILE
		public DateTimeField Date
		{
			get { return (DateTimeField) Fields[aDate]; }
		}
				
		public StringField FileName
		{
			get { return (StringField) Fields[aFileName]; }
		}
		
		public ChildList RfSluchs
		{
			get { return (ChildList) Fields[cRfSluchs]; }
		}
		#endregion

		#region Создание и поиск экземпляров класса RF_SCHET_FILE
		/// <summary>
		/// A call with no arguments resolves to this overload, because the primaryKey overload has
		/// no default value. Such a call therefore requests an instance with isNew set to true.
		/// </summary>
		public static RF_SCHET_FILE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (RF_SCHET_FILE) GetInstance(RF_SCHET_FILE._Entity, isNew);
			else
				return (RF_SCHET_FILE)apartment.GetInstance(RF_SCHET_FILE._Entity, isNew);
		}

		public static RF_SCHET_FILE GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (RF_SCHET_FILE) GetInstance(RF_SCHET_FILE._Entity, primaryKey);
			else
				return (RF_SCHET_FILE) apartment.GetInstance(RF_SCHET_FILE._Entity, primaryKey);
		}
		#endregion


		#region Выражения для работы с объектом и связанными по составу объектами
		public static readonly GEst.Expression.StepString siaDate = new GEst.Expression.StepString(RF_SCHET_FILE.aDate);
		public static readonly GEst.Expression.StepString siaFileName = new GEst.Expression.StepString(RF_SCHET_FILE.aFileName);
		public static readonly GEst.Expression.StepString sicRfSluchs = new GEst.Expression.StepString(RF_SCHET_FILE.cRfSluchs);
		#endregion
	}
}
