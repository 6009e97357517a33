/*
 * Wraps one persistent record stored under the definition name "IES.SCHET_USL" as a typed entity.
 * Each field is read by passing its name string to the shared field accessor and casting the
 * result. Scalar values such as dates, money amounts, text and flags have getters only. References
 * to other entities such as AccountCase, Profile, Speciality and Mkb have getter and setter pairs
 * that go through ValueConverter and ValueWriter. Instances come from the static Create and
 * CreateByKey methods, or from the base class through the CreateWithContext hook.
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
using __nc5b769568b2452f55dc268ed;
using Insurance.Claims;
using Profiles;
using Specialities;
using b48ed280d5714673a5a2285833469aac;
using __ne48c0643124cfecc19c98cff;
using MedicalCodes2;
using Ies.MedSpecs;
using d750f4b30bed4173934c2a4d543d0eb1;
using App.Specialties;
using __nef40760483bc017dbaefce9e;
using __n3bc8671d28339bdca1440b46;

namespace Billing3
{
	/// <summary>
	/// The definition name "IES.SCHET_USL" is written out separately in the parameterless
	/// constructor, Create and CreateByKey, so a change must be made in all three.
	/// </summary>
	[Serializable]
	public class AccountServiceItem: PersistentObjectBase
	{
		public AccountServiceItem() : base("IES.SCHET_USL") {}
		protected AccountServiceItem( string DataName ) : base( DataName ) {  }
		protected AccountServiceItem( ObjectDefinition od, Session apartment, object pkValue ) : base( od, apartment, pkValue ) { }
		protected AccountServiceItem( SerializationInfo info, StreamingContext context ) : base(info, context) { }
		/// <summary>
		/// Lets the base class build this subtype rather than a plain base instance for a given
		/// definition, session and key; it only forwards the three arguments.
		/// </summary>
		protected override EntityInstance CreateWithContext(ObjectDefinition definition, Session session, object primaryKey)		{
			return new AccountServiceItem(definition, session, primaryKey );
		}
		
		/// <summary>
		/// The copy is built through the protected one-argument data-name constructor with whatever
		/// EntityHelper.osj returns for this instance, not through the session-and-key constructor.
		/// </summary>
		protected override EntityInstance CreateCopy()		{
			return new AccountServiceItem(EntityHelper.osj(this) );
		}
		
		/// <summary>
		/// The cast through object rules out any user-defined conversion, so if the accessor
		/// returns another type for this name, the cast throws InvalidCastException at run time;
		/// the same holds for every getter below that casts through object.
		/// </summary>
		public IdValue GetSchetUslId() { return (IdValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "SchetUslID"); }
		public TextValue GetIdServ() { return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "IDSERV"); }
		public TextValue GetLpu() { return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "LPU"); }
		public DateValue GetDateIn() { return (DateValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DATE_IN"); }
		public DateValue GetDateOut() { return (DateValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DATE_OUT"); }
		public TextValue GetDs() { return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DS"); }
		public MoneyValue GetKolUsl() { return (MoneyValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "KOL_USL"); }
		public MoneyValue GetTarif() { return (MoneyValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "TARIF"); }
		public MoneyValue GetSumvUsl() { return (MoneyValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "SUMV_USL"); }
		public TextValue GetComment() { return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "COMENTU"); }
		public TextValue GetUsl() { return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "USL"); }
		public TextValue GetVidVme() { return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "VID_VME"); }
		public FlagValue GetIsDelete() { return (FlagValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "IsDelete"); }
		public TextValue GetCodeUsl() { return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "CODE_USL"); }
		public CodeValue GetDet() { return (CodeValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DET"); }
		/// <summary>
		/// Reference fields take another route: the raw field object goes through
		/// ValueConverter.ovy and is then cast straight to the entity type.
		/// </summary>
		public Profile GetProfil() {
			return (Profile)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "PROFIL"));
		}
		/// <summary>
		/// The setter hands the same field object and the new value to ValueWriter, so get and set
		/// for PROFIL address one field name.
		/// </summary>
		public void SetProfil(Profile value) {
			ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "PROFIL"), value);
		}
		
		public Speciality GetPrvs() {
			return (Speciality)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "PRVS"));
		}
		public void SetPrvs(Speciality value) {
			ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "PRVS"), value);
		}
		
		public AccountCase GetSchetSluch() {
			return (AccountCase)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "SchetSluch"));
		}
		public void SetSchetSluch(AccountCase value) {
			ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "SchetSluch"), value);
		}
		
		/// <summary>
		/// PRVS, PRVS2 and PRVS3 are three separate fields of three different entity types, and
		/// setting one does not touch the others here.
		/// </summary>
		public MedicalSpecialty GetPrvs2() {
			return (MedicalSpecialty)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "PRVS2"));
		}
		public void SetPrvs2(MedicalSpecialty value) {
			ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "PRVS2"), value);
		}
		
		public MedSpec GetPrvs3() {
			return (MedSpec)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "PRVS3"));
		}
		public void SetPrvs3(MedSpec value) {
			ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "PRVS3"), value);
		}
		
		/// <summary>
		/// Collection fields have no setter; each returns the EntityCollection found under its
		/// name.
		/// </summary>
		public EntityCollection GetSchetSluchSumvparts() { return (EntityCollection)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "SchetSluchSumvparts"); }
		public EntityCollection GetMrUslNs() { return (EntityCollection)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "MrUslNs"); }
		public EntityCollection GetSchetUslMedDevs() { return (EntityCollection)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "SchetUslMedDevs"); }
		/// <summary>
		/// Without a session the entity comes from EntityFactory given only the definition name;
		/// with one, EntityLoader also receives the session. The initialize flag passes through
		/// unchanged in both branches.
		/// </summary>
		public static AccountServiceItem Create(bool initialize = true, Session session = null)		{
			if (session == null)		{
				return (AccountServiceItem)(object)EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.SCHET_USL", initialize);
			}
			return (AccountServiceItem)(object)EntityLoader.a3d150697eda48e7a22563eaa05ab009(session, "IES.SCHET_USL", initialize);
		}
		
		/// <summary>
		/// Same branching as Create but for an existing key: EntityCreator.osz without a session,
		/// EntityFinder with one. The key is passed on with no check here.
		/// </summary>
		public static AccountServiceItem CreateByKey(object primaryKey, Session session = null)		{
			if (session == null)		{
				return (AccountServiceItem)(object)EntityCreator.osz("IES.SCHET_USL", primaryKey);
			}
			return (AccountServiceItem)(object)EntityFinder.ffbfc478bcc8460195cfd426f769bd60(session, "IES.SCHET_USL", primaryKey);
		}
		
		public Mkb GetMkb() {
			return (Mkb)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Mkb"));
		}
		public void SetMkb(Mkb value) {
			ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Mkb"), value);
		}
		
		/// <summary>
		/// Each key repeats the literal of its accessor; for example, SchetUslIdKey and
		/// GetSchetUslId both use "SchetUslID", so renaming a field means changing both strings.
		/// </summary>
		internal static FieldName SchetUslIdKey = new FieldName("SchetUslID");
		internal static FieldName IdServKey = new FieldName("IDSERV");
		internal static FieldName LpuKey = new FieldName("LPU");
		internal static FieldName DateInKey = new FieldName("DATE_IN");
		internal static FieldName DateOutKey = new FieldName("DATE_OUT");
		internal static FieldName DsKey = new FieldName("DS");
		internal static FieldName KolUslKey = new FieldName("KOL_USL");
		internal static FieldName TarifKey = new FieldName("TARIF");
		internal static FieldName SumvUslKey = new FieldName("SUMV_USL");
		/// <summary>
		/// CommentKey and GetComment map to "COMENTU", a name not derived from the member name.
		/// </summary>
		internal static FieldName CommentKey = new FieldName("COMENTU");
		internal static FieldName UslKey = new FieldName("USL");
		internal static FieldName VidVmeKey = new FieldName("VID_VME");
		internal static FieldName IsDeleteKey = new FieldName("IsDelete");
		internal static FieldName CodeUslKey = new FieldName("CODE_USL");
		internal static FieldName DetKey = new FieldName("DET");
		internal static FieldName ProfilKey = new FieldName("PROFIL");
		internal static FieldName PrvsKey = new FieldName("PRVS");
		internal static FieldName SchetSluchKey = new FieldName("SchetSluch");
		internal static FieldName Prvs2Key = new FieldName("PRVS2");
		internal static FieldName MkbKey = new FieldName("Mkb");
		internal static FieldName Prvs3Key = new FieldName("PRVS3");
		internal static FieldName SchetSluchSumvpartsKey = new FieldName("SchetSluchSumvparts");
		internal static FieldName MrUslNsKey = new FieldName("MrUslNs");
		internal static FieldName SchetUslMedDevsKey = new FieldName("SchetUslMedDevs");
	}
}
