/*
 * Typed wrapper for the IXRARIX.RF_SLUCH entity, an IESDataObject whose Guid key RfSluchID and two
 * reference fields are reached through the base Fields collection by the string constants. The
 * RfSchetFile property ties an instance to an RF_SCHET_FILE, and SchetSluch ties it to a
 * SCHET_SLUCH. GetInstance creates or loads instances through the base class or through a given
 * Apartment, and KernelGetObject lets the base produce this subclass.
 */
using System;
using System.Runtime.Serialization;
using GEst;
using GEst.Common.Fields;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Description;

namespace IXRARIX.Entities
{
    [Serializable]
    public class RF_SLUCH : IESDataObject
    {
        public const String aRfSluchID = "RfSluchID";
		public const String pRfSchetFile = "RfSchetFile";
		public const String pSchetSluch = "SchetSluch";
		#region Описания сущностей
        public const String ObjectDescription = "Cлучаи оказания медицинской помощи";
		public const String _Entity = "IXRARIX.RF_SLUCH";
		#endregion

		public RF_SLUCH() : base(_Entity) {}
		protected RF_SLUCH(String DataName) : base(DataName) {}
		protected RF_SLUCH(IObjectDescription od, Apartment apartment, Object pkValue) : base(od, apartment, pkValue) { }
		/// <summary>
		/// Required for deserializing this [Serializable] type. It only forwards to the base,
		/// because the class keeps no instance state of its own.
		/// </summary>
		protected RF_SLUCH(SerializationInfo info, StreamingContext context) : base(info, context) {}

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
		{
			return new RF_SLUCH(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new RF_SLUCH(DataName);
		}

		
		#region Поля класса RF_SLUCH
		/// <summary>
		/// ID
		/// </summary>
		public GuidField RfSluchID
		{
			get { return (GuidField) Fields[aRfSluchID]; }
		}
				
		public RF_SCHET_FILE RfSchetFile
		{
			// Unlike the field properties, these unwrap Value. A null Value comes back as null, a
			// stored object of another type throws InvalidCastException, and the setter writes
			// straight into the field.
			get { return (RF_SCHET_FILE) Fields[pRfSchetFile].Value; }
			set { Fields[pRfSchetFile].Value = value; }
		}
		
		public SCHET_SLUCH SchetSluch
		{
			get { return (SCHET_SLUCH) Fields[pSchetSluch].Value; }
			set { Fields[pSchetSluch].Value = value; }
		}
		#endregion

		#region Создание и поиск экземпляров класса RF_SLUCH
		public static RF_SLUCH GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (RF_SLUCH) GetInstance(RF_SLUCH._Entity, isNew);
			else
				return (RF_SLUCH)apartment.GetInstance(RF_SLUCH._Entity, isNew);
		}

		public static RF_SLUCH GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (RF_SLUCH) GetInstance(RF_SLUCH._Entity, primaryKey);
			else
				return (RF_SLUCH) apartment.GetInstance(RF_SLUCH._Entity, primaryKey);
		}
		#endregion


		#region Выражения для работы с объектом и связанными по составу объектами
		public static readonly GEst.Expression.StepString siaRfSluchID = new GEst.Expression.StepString(RF_SLUCH.aRfSluchID);
		public static readonly GEst.Expression.StepString sipRfSchetFile = new GEst.Expression.StepString(RF_SLUCH.pRfSchetFile);
		public static readonly GEst.Expression.StepString sipSchetSluch = new GEst.Expression.StepString(RF_SLUCH.pSchetSluch);
		#endregion
	}
}
