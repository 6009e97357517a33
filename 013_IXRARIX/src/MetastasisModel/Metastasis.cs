/*
 * Gives typed access to one kind of record, named by the literal "IXRARIX.N005_METASTASIS" that
 * the public constructor, Create and Wrap all pass on. Each accessor hands a fixed column name and
 * Runtime2.EntityAccess.phc(this) to Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752 and
 * casts the result. The static constructor builds one FieldName per column from the same strings.
 */
namespace MetastasisModel {
	
	
	/// <summary>
	/// 製造實體
	/// </summary>
	[global::System.Serializable()]
	public class Metastasis : Common.Data.PersistentObjectBase {

		public Metastasis() : 
				base("IXRARIX.N005_METASTASIS") {
		}

		protected Metastasis(string DataName) : 
				base(DataName) {

		}

		protected Metastasis(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue):
				base(od, apartment, pkValue) {

		}

		protected Metastasis(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
				base(info, context) {
		}

		/// <summary>
		/// Lets base code get a new instance of this subclass; the three arguments go unchanged to
		/// the protected three-argument constructor.
		/// </summary>
		protected override EntityModels.EntityInstance CreateEntity(Data2.ObjectDefinition f, Domain.Session s, object ap) {
			return new Metastasis(f, s, ap);
		}

		protected override EntityModels.EntityInstance CloneEntity() {
			// The only one-argument constructor takes a string DataName, so the clone is built
			// through it from whatever Runtime2.EntityHelper.osj(this) returns.
			return new Metastasis(Runtime2.EntityHelper.osj(this));
		}
		/// <summary>
		/// 轉移序號
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialNameAttribute()]
		public Types.IdValue MetastasisId() {
			// If the returned object is not a Types.IdValue the cast throws; the column string
			// matches MetastasisIdColumn.
			return ((Types.IdValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "N005MetastasisID")));
		}
		
		/// <summary>
		/// ICD
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialNameAttribute()]
		public b1c603af8c644ee58514013cfeecb0ef.CodeValue PrimaryId() {
			return ((b1c603af8c644ee58514013cfeecb0ef.CodeValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ID_M")));
		}
		
		[global::System.Runtime.CompilerServices.SpecialNameAttribute()]
		public __ne48c0643124cfecc19c98cff.TextValue DataSource() {
			return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DS_M")));
		}
		
		[global::System.Runtime.CompilerServices.SpecialNameAttribute()]
		public __ne48c0643124cfecc19c98cff.TextValue Code() {
			return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "KOD_M")));
		}
		
		/// <summary>
		/// 轉移名稱
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialNameAttribute()]
		public __ne48c0643124cfecc19c98cff.TextValue Name() {
			return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "M_NAME")));
		}
		
		/// <summary>
		/// 轉移診斷日期
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialNameAttribute()]
		public b48ed280d5714673a5a2285833469aac.DateValue DateBegin() {
			// DATEBEG and DATEEND also appear in Mrf, MrfRt and TnmGroup; each class pairs them
			// with its own data name.
			return ((b48ed280d5714673a5a2285833469aac.DateValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEBEG")));
		}
		
		/// <summary>
		/// 轉移結束日期
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialNameAttribute()]
		public b48ed280d5714673a5a2285833469aac.DateValue DateEnd() {
			return ((b48ed280d5714673a5a2285833469aac.DateValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEEND")));
		}

		/// <summary>
		/// Without a session the instance comes from Runtime2.EntityFactory, with one from
		/// Runtime2.EntityLoader; f defaults to true and goes unchanged to either call. Metastasis
		/// is a class, so a null result stays null and an object of another type throws
		/// InvalidCastException.
		/// </summary>
		public static Metastasis Create(bool f = true, Domain.Session s = null) {
			if ((s == null)) {
				return ((Metastasis)(Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.N005_METASTASIS", f)));
			}
			else {
				return ((Metastasis)(Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IXRARIX.N005_METASTASIS", f)));
			}
		}

		/// <summary>
		/// Same session split as Create, through Runtime2.EntityCreator or Runtime2.EntityFinder;
		/// the untyped f is passed through as is.
		/// </summary>
		public static Metastasis Wrap(object  f, Domain.Session s = null) {
			if ((s == null)) {
				return ((Metastasis)(Runtime2.EntityCreator.osz("IXRARIX.N005_METASTASIS", f)));
			}
			else {
				return ((Metastasis)(Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IXRARIX.N005_METASTASIS", f)));
			}
		}

		internal static FieldNames.FieldName MetastasisIdColumn;

		internal static FieldNames.FieldName PrimaryIdColumn;

		internal static FieldNames.FieldName DataSourceColumn;

		internal static FieldNames.FieldName CodeColumn;

		internal static FieldNames.FieldName NameColumn;

		internal static FieldNames.FieldName DateBeginColumn;

		internal static FieldNames.FieldName DateEndColumn;

		/// <summary>
		/// Runs before the first instance is made or a static member is used, so these fields are
		/// set before any caller reads them; each string is kept identical to the matching
		/// accessor's literal.
		/// </summary>
		static Metastasis() {
			MetastasisIdColumn = new FieldNames.FieldName("N005MetastasisID");
			PrimaryIdColumn = new FieldNames.FieldName("ID_M");
			DataSourceColumn = new FieldNames.FieldName("DS_M");
			CodeColumn = new FieldNames.FieldName("KOD_M");
			NameColumn = new FieldNames.FieldName("M_NAME");
			DateBeginColumn = new FieldNames.FieldName("DATEBEG");
			DateEndColumn = new FieldNames.FieldName("DATEEND");
		}
	}
}
