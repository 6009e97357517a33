/*
 * Wraps one persistent record stored under "IES.SCHET_USL_NAPR" using the same pattern as
 * AccountServiceItem. Scalar fields have typed getters, while the AccountCase and MedicalOrgForm
 * references have getter and setter pairs. Instances come from Create, CreateByKey or the base
 * class through CreateWithContext.
 */
using System;
using System.Runtime.Serialization;
using System.Data.SqlTypes;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using Types;
using b48ed280d5714673a5a2285833469aac;
using __ne48c0643124cfecc19c98cff;
using Medical.OrgRegistry;
using d750f4b30bed4173934c2a4d543d0eb1;
using Insurance.Claims;

namespace Directions
{
	/// <summary>
	/// The definition name appears separately in the parameterless constructor, Create and
	/// CreateByKey, and all three must match.
	/// </summary>
	[Serializable]
	public class AccountServiceDirection: PersistentObjectBase
	{
		public AccountServiceDirection() : base("IES.SCHET_USL_NAPR") {}
		protected AccountServiceDirection( string DataName ) : base( DataName ) {  }
		protected AccountServiceDirection( ObjectDefinition od, Session apartment, object pkValue ) : base( od, apartment, pkValue ) { }
		protected AccountServiceDirection( SerializationInfo info, StreamingContext context ) : base(info, context) { }
		protected override EntityInstance CreateWithContext(ObjectDefinition definition, Session session, object primaryKey)		{
			return new AccountServiceDirection(definition, session, primaryKey );
		}
		
		/// <summary>
		/// As in AccountServiceItem, the copy goes through the one-argument data-name constructor
		/// with what EntityHelper.osj returns.
		/// </summary>
		protected override EntityInstance CreateCopy()		{
			return new AccountServiceDirection(EntityHelper.osj(this) );
		}
		
		public IdValue GetSchetUslNaprId() { return (IdValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "SchetUslNaprID"); }
		public DateValue GetNaprDate() { return (DateValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "NAPR_DATE"); }
		public TextValue GetNaprUsl() { return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "NAPR_USL"); }
		/// <summary>
		/// NAPR_V and MET_ISSL are read as CodeValue; the cast through object throws
		/// InvalidCastException if the value is of another type.
		/// </summary>
		public CodeValue GetNaprV() { return (CodeValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "NAPR_V"); }
		public CodeValue GetMetIssl() { return (CodeValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "MET_ISSL"); }
		/// <summary>
		/// Uses the same field name "SchetSluch" and the same AccountCase type as
		/// AccountServiceItem.
		/// </summary>
		public AccountCase GetSchetSluch() {
			return (AccountCase)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "SchetSluch"));
		}
		public void SetSchetSluch(AccountCase value) {
			ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "SchetSluch"), value);
		}
		
		public MedicalOrgForm GetNaprMo() {
			return (MedicalOrgForm)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "NAPR_MO"));
		}
		public void SetNaprMo(MedicalOrgForm value) {
			ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "NAPR_MO"), value);
		}
		
		/// <summary>
		/// Without a session, EntityFactory builds the entity; with one, EntityLoader also gets the
		/// session, and initialize passes through unchanged.
		/// </summary>
		public static AccountServiceDirection Create(bool initialize = true, Session session = null)		{
			if (session == null)		{
				return (AccountServiceDirection)(object)EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.SCHET_USL_NAPR", initialize);
			}
			return (AccountServiceDirection)(object)EntityLoader.a3d150697eda48e7a22563eaa05ab009(session, "IES.SCHET_USL_NAPR", initialize);
		}
		
		/// <summary>
		/// Without a session this goes through EntityCreator.osz, and with one through
		/// EntityFinder; the key is not checked here.
		/// </summary>
		public static AccountServiceDirection CreateByKey(object primaryKey, Session session = null)		{
			if (session == null)		{
				return (AccountServiceDirection)(object)EntityCreator.osz("IES.SCHET_USL_NAPR", primaryKey);
			}
			return (AccountServiceDirection)(object)EntityFinder.ffbfc478bcc8460195cfd426f769bd60(session, "IES.SCHET_USL_NAPR", primaryKey);
		}
		
		/// <summary>
		/// Each key repeats its accessor's literal, so a renamed field must change in both places.
		/// </summary>
		internal static FieldName SchetUslNaprIdKey = new FieldName("SchetUslNaprID");
		internal static FieldName NaprDateKey = new FieldName("NAPR_DATE");
		internal static FieldName NaprUslKey = new FieldName("NAPR_USL");
		internal static FieldName NaprVKey = new FieldName("NAPR_V");
		internal static FieldName MetIsslKey = new FieldName("MET_ISSL");
		internal static FieldName SchetSluchKey = new FieldName("SchetSluch");
		internal static FieldName NaprMoKey = new FieldName("NAPR_MO");
	}
}
