/*
 * Maps the IES.MES_PRICE record, a price stored per year, month and day together with a Mes code
 * and a MoType reference, onto a persistent object. Every getter looks up its field by string name
 * on each call. Only MoType has a setter, and the scalar fields are exposed read-only. Fetch
 * creates a record and FetchByKey loads one by primary key, and each switches to a session-bound
 * loader when a Session is given.
 */
using System;
using System.Data.Common;
using System.Data.SqlTypes;

using CodeTypes;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Ies.MoTypes;
using MoneyTypes;
using Runtime2;
using TextTypes;
using Types;

namespace App.Mes.Pricing
{
	[System.Serializable]
	public partial class MesPrice : PersistentObjectBase
	{
		#region Constructors

		public MesPrice() : base("IES.MES_PRICE") { }
		protected MesPrice(String DataName) : base(DataName) {}
		protected MesPrice(ObjectDefinition od, Session apartment, Object pkValue) : 
				base(od, apartment, pkValue) {}
		protected MesPrice(
			System.Runtime.Serialization.SerializationInfo info, 
			System.Runtime.Serialization.StreamingContext context) :
			 base(info, context) {}
		
		/// <summary>
		/// Returns the concrete MesPrice type so that framework-rebuilt instances still pass the
		/// casts in Fetch and FetchByKey.
		/// </summary>
		protected override EntityInstance CreateEntityFromState(ObjectDefinition od, Session s, Object ap) 
		{ 
			return new MesPrice(od, s, ap);  
		}
		
		protected override EntityInstance CreateCopy()
		{ 
			return new MesPrice(EntityHelper.GetDataName(this));
		}
		#endregion
#region PropertyAccessor

		public IdValue MesPriceId { get { return (IdValue)FieldAccessor.GetField(EntityAccess.GetObject(this), "MesPriceID"); } } 

		public CodeValue PriceYear { get { return (CodeValue)FieldAccessor.GetField(EntityAccess.GetObject(this), "PriceYear"); } } 

		public CodeValue PriceMonth { get { return (CodeValue)FieldAccessor.GetField(EntityAccess.GetObject(this), "PriceMonth"); } } 

		/// <summary>
		/// Reads the field named "Mes" as plain text, unlike MesNomenclature, where that field name
		/// holds an entity reference.
		/// </summary>
		public TextValue MesCode { get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetObject(this), "Mes"); } } 

		public MoneyValue Price { get { return (MoneyValue)FieldAccessor.GetField(EntityAccess.GetObject(this), "Price"); } } 

		public CodeValue MesDay { get { return (CodeValue)FieldAccessor.GetField(EntityAccess.GetObject(this), "MesDay"); } } 

		/// <summary>
		/// Converted to an entity before the cast, so a stored reference of another type throws
		/// InvalidCastException.
		/// </summary>
		public MoType MoType { 
			get { return (MoType)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetObject(this), "MoType")); } 
			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetObject(this), "MoType"), value); } 
		}
		#endregion
#region Fetch and FetchByKey

		public static MesPrice Fetch(bool isCreateChildObject = true,
				Session Apartment = null)
		{
			if (Apartment == null)
				return (MesPrice)EntityFactory.CreateNew("IES.MES_PRICE", isCreateChildObject);
			else
				return (MesPrice)EntityLoader.CreateNew(Apartment, "IES.MES_PRICE", isCreateChildObject);
		}
		
		/// <summary>
		/// With no session the record is loaded through EntityCreator, and with one through
		/// EntityFinder in that session; pkValue is passed through untouched in both cases.
		/// </summary>
		public static MesPrice FetchByKey(object pkValue, Session Apartment = null)
		{
			if (Apartment == null)
				return (MesPrice)EntityCreator.Load("IES.MES_PRICE", pkValue);
			else
				return (MesPrice)EntityFinder.Load(Apartment, "IES.MES_PRICE", pkValue);
		}
#endregion

		/// <summary>
		/// Runs once before the type is first used and builds a field-name object for each of the
		/// seven fields, with names matching the getter strings.
		/// </summary>
		static MesPrice()
		{
			PropMesPriceID = new FieldName("MesPriceID");
			PropPriceYear = new FieldName("PriceYear");
			PropPriceMonth = new FieldName("PriceMonth");
			PropMes = new FieldName("Mes");
			PropPrice = new FieldName("Price");
			PropMesDay = new FieldName("MesDay");
			PropMoType = new FieldName("MoType");
		}
	}
}
