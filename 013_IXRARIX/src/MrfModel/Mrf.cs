/*
 * Follows the same pattern as Metastasis for the data name "IXRARIX.N007_MRF", with five columns:
 * an id, a code, a name and the DATEBEG/DATEEND pair. Accessors cast the result of
 * Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 for a fixed column, Create and Wrap
 * choose their Runtime2 call by whether a session is given, and the static constructor mirrors the
 * column strings in FieldName fields.
 */
namespace MrfModel {
	
	
	/// <summary>
	/// 製造實體
	/// </summary>
	[global::System.Serializable()]
	public class Mrf : Common.Data.PersistentObjectBase {

		/// <summary>
		/// The data name here also appears in Create and Wrap; MrfRt reaches this type through its
		/// "N007Mrf" column.
		/// </summary>
		public Mrf() : 
				base("IXRARIX.N007_MRF") {
		}

		protected Mrf(string DataName) : 
				base(DataName) {

		}

		protected Mrf(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue):
				base(od, apartment, pkValue) {

		}

		/// <summary>
		/// Has the (SerializationInfo, StreamingContext) signature of the ISerializable pattern and
		/// only forwards both arguments to the base.
		/// </summary>
		protected Mrf(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
				base(info, context) {
		}

		protected override EntityModels.EntityInstance CreateEntity(Data2.ObjectDefinition f, Domain.Session s, object ap) {
			return new Mrf(f, s, ap);
		}

		protected override EntityModels.EntityInstance CloneEntity() {
			return new Mrf(Runtime2.EntityHelper.osj(this));
		}
		
		/// <summary>
		/// Mrf序號
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialNameAttribute()]
		public Types.IdValue MrfId() {
			return ((Types.IdValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "N007MrfID")));
		}
		
		/// <summary>
		/// Mrff_ICD
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialNameAttribute()]
		public b1c603af8c644ee58514013cfeecb0ef.CodeValue PrimaryId() {
			// The column is "ID_Mrf", not the "ID_M" of Metastasis, though both accessors are
			// named PrimaryId and return CodeValue.
			return ((b1c603af8c644ee58514013cfeecb0ef.CodeValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ID_Mrf")));
		}
		
		/// <summary>
		/// ICD名稱
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialNameAttribute()]
		public __ne48c0643124cfecc19c98cff.TextValue Name() {
			return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Mrf_NAME")));
		}
		
		/// <summary>
		/// 狀態日期
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialNameAttribute()]
		public b48ed280d5714673a5a2285833469aac.DateValue DateBegin() {
			return ((b48ed280d5714673a5a2285833469aac.DateValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEBEG")));
		}
		
		/// <summary>
		/// 狀態結束日期
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialNameAttribute()]
		public b48ed280d5714673a5a2285833469aac.DateValue DateEnd() {
			return ((b48ed280d5714673a5a2285833469aac.DateValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEEND")));
		}

		/// <summary>
		/// A null s takes the Runtime2.EntityFactory path and a non-null s the
		/// Runtime2.EntityLoader path; either result is cast to Mrf, so an object of another type
		/// throws.
		/// </summary>
		public static Mrf Create(bool f = true, Domain.Session s = null) {
			if ((s == null)) {
				return ((Mrf)(Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.N007_MRF", f)));
			}
			else {
				return ((Mrf)(Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IXRARIX.N007_MRF", f)));
			}
		}

		/// <summary>
		/// Follows the same split via Runtime2.EntityCreator or Runtime2.EntityFinder, passing f
		/// through untyped.
		/// </summary>
		public static Mrf Wrap(object  f, Domain.Session s = null) {
			if ((s == null)) {
				return ((Mrf)(Runtime2.EntityCreator.osz("IXRARIX.N007_MRF", f)));
			}
			else {
				return ((Mrf)(Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IXRARIX.N007_MRF", f)));
			}
		}

		internal static FieldNames.FieldName MrfIdColumn;

		internal static FieldNames.FieldName PrimaryIdColumn;

		internal static FieldNames.FieldName NameColumn;

		internal static FieldNames.FieldName DateBeginColumn;

		internal static FieldNames.FieldName DateEndColumn;

		/// <summary>
		/// Five FieldName fields, one per accessor; unlike Metastasis there is no data source or
		/// code column.
		/// </summary>
		static Mrf() {
			MrfIdColumn = new FieldNames.FieldName("N007MrfID");
			PrimaryIdColumn = new FieldNames.FieldName("ID_Mrf");
			NameColumn = new FieldNames.FieldName("Mrf_NAME");
			DateBeginColumn = new FieldNames.FieldName("DATEBEG");
			DateEndColumn = new FieldNames.FieldName("DATEEND");
		}
	}
}
