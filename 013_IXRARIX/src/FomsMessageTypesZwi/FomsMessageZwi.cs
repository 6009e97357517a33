/*
 * Defines the entity class for a third stored message type. It uses the same accessor pattern as
 * the other message classes. MessageReason, Year and Period are cast directly from FieldAccessor
 * results and have no setters. PfrPack goes through ValueConverter.ovy and has a setter, and
 * PfrSnilss is a collection returned as an EntityCollection. Create20 and CreateFromObject choose
 * between two runtime paths by whether a session is supplied.
 */
using System;
using System.Runtime.Serialization;
namespace FomsMessageTypesZwi {
	/// <summary>
	/// Stored message type "IXRARIX.FOMS_MESSAGE_TYPE_ZWI": returns information on persons not
	/// loaded, linked to a pack and a collection of PfrSnilss records.
	/// </summary>
	[Serializable]
	public class FomsMessageZwi : FomsMessaging.FomsMessage {
		/// <summary>
		/// The type-name string matches the one in Create20 and CreateFromObject, which cast their
		/// results to this class.
		/// </summary>
		public FomsMessageZwi() : base("IXRARIX.FOMS_MESSAGE_TYPE_ZWI") { }
		protected FomsMessageZwi(string DataName) : base(DataName) { }
		protected FomsMessageZwi(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected FomsMessageZwi(SerializationInfo info, StreamingContext context) : base(info, context) { }
	
		protected override EntityModels.EntityInstance
			CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap) {
			return new FomsMessageZwi(f, s, ap);
		}
	
		protected override EntityModels.EntityInstance CreateCopy() {
			// The copy comes from the data-name constructor fed with the EntityHelper.osj result
			// for this instance.
			return new FomsMessageZwi(Runtime2.EntityHelper.osj(this));
		}
		public __ne48c0643124cfecc19c98cff.TextValue
				GetMessageReason() {
			// Read-only text field, cast directly with no ValueConverter step; null comes back as
			// null.
			return (__ne48c0643124cfecc19c98cff.TextValue)
					Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752
					(Runtime2.EntityAccess.phc(this), "MessageReason");
		}
		public b1c603af8c644ee58514013cfeecb0ef.CodeValue
				GetYear() {
			return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)
					Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752
					(Runtime2.EntityAccess.phc(this), "Year");
		}
		public d750f4b30bed4173934c2a4d543d0eb1.CodeValue
				GetPeriod() {
			return (d750f4b30bed4173934c2a4d543d0eb1.CodeValue)
					Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752
					(Runtime2.EntityAccess.phc(this), "Period");
		}
		public App.Packs.PfrPack
				GetPfrPack() {
			return (App.Packs.PfrPack)
					Runtime2.ValueConverter.ovy
					(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "PfrPack"));
		}
		/// <summary>
		/// The pack reference is passed to ValueWriter unchanged, with no null or type check here.
		/// </summary>
		public void SetPfrPack(App.Packs.PfrPack value) {
			Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c
					(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "PfrPack"), value);
		}
		public __nef40760483bc017dbaefce9e.EntityCollection
				GetPfrSnilss() {
			// The collection object is returned itself; there is no setter, so its contents change
			// only through that object.
			return (__nef40760483bc017dbaefce9e.EntityCollection)
					Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752
					(Runtime2.EntityAccess.phc(this), "PfrSnilss");
		}
		/// <summary>
		/// No session: EntityFactory with the type name and flag. Session: EntityLoader. The flag
		/// defaults to true.
		/// </summary>
		static public FomsMessageZwi Create20(bool f = true, Domain.Session s = null) {
			if (s == null) {
				return (FomsMessageZwi)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1
						("IXRARIX.FOMS_MESSAGE_TYPE_ZWI", f);
			}
			return (FomsMessageZwi)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IXRARIX.FOMS_MESSAGE_TYPE_ZWI", f);
		}

		/// <summary>
		/// EntityCreator.osz handles the sessionless case and EntityFinder the session case; both
		/// results are cast to this class.
		/// </summary>
		static public FomsMessageZwi CreateFromObject(object f, Domain.Session s = null) {
			if (s == null) {
				return (FomsMessageZwi)Runtime2.EntityCreator.osz
						("IXRARIX.FOMS_MESSAGE_TYPE_ZWI", f);
			}
			return (FomsMessageZwi)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IXRARIX.FOMS_MESSAGE_TYPE_ZWI", f);
		}

		/// <summary>
		/// Each key repeats the literal name its accessor uses, so renaming a field means changing
		/// both.
		/// </summary>
		static private readonly FieldNames.FieldName MessageReasonKey =
				new FieldNames.FieldName("MessageReason");

		static private readonly FieldNames.FieldName YearKey =
				new FieldNames.FieldName("Year");

		static private readonly FieldNames.FieldName PeriodKey =
				new FieldNames.FieldName("Period");

		static private readonly FieldNames.FieldName PfrPackKey =
				new FieldNames.FieldName("PfrPack");

		static private readonly FieldNames.FieldName PfrSnilssKey =
				new FieldNames.FieldName("PfrSnilss");
	}
}
