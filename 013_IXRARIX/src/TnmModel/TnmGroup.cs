/*
 * Gives typed access to records of "IXRARIX.N006_TNM": an id, a group code and source, the
 * DATEBEG/DATEEND pair, and four references stored in columns "N002Stadium", "N003Tumor",
 * "N004Nodus" and "N005Metastasis". Each reference has a getter that passes the raw value through
 * Runtime2.ValueConverter.ovy and casts it, and a same-named setter that hands the value to
 * Runtime2.ValueWriter. The Metastasis reference points at MetastasisModel.Metastasis. Create,
 * Wrap and the static constructor repeat the data name and every column string, and the strings
 * are kept identical to the accessors'.
 */
namespace TnmModel {
	
	
	/// <summary>
	/// 製造實體
	/// </summary>
	[global::System.Serializable()]
	public class TnmGroup : Common.Data.PersistentObjectBase {

		/// <summary>
		/// The class is TnmGroup but the data name is "IXRARIX.N006_TNM"; Create and Wrap use the
		/// same literal.
		/// </summary>
		public TnmGroup() : 
				base("IXRARIX.N006_TNM") {
		}

		protected TnmGroup(string DataName) : 
				base(DataName) {

		}

		protected TnmGroup(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue):
				base(od, apartment, pkValue) {

		}

		protected TnmGroup(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
				base(info, context) {
		}

		protected override EntityModels.EntityInstance CreateEntity(Data2.ObjectDefinition f, Domain.Session s, object ap) {
			return new TnmGroup(f, s, ap);
		}

		protected override EntityModels.EntityInstance CloneEntity() {
			return new TnmGroup(Runtime2.EntityHelper.osj(this));
		}
		
		[global::System.Runtime.CompilerServices.SpecialNameAttribute()]
		public Types.IdValue TnmId() {
			return ((Types.IdValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "N006TnmID")));
		}
		
		[global::System.Runtime.CompilerServices.SpecialNameAttribute()]
		public b1c603af8c644ee58514013cfeecb0ef.CodeValue GroupId() {
			// GroupId reads "ID_gr" and GroupDataSource reads "DS_gr"; unlike the other entity
			// classes here, there is no name column.
			return ((b1c603af8c644ee58514013cfeecb0ef.CodeValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ID_gr")));
		}
		
		[global::System.Runtime.CompilerServices.SpecialNameAttribute()]
		public __ne48c0643124cfecc19c98cff.TextValue GroupDataSource() {
			return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DS_gr")));
		}
		
		[global::System.Runtime.CompilerServices.SpecialNameAttribute()]
		public b48ed280d5714673a5a2285833469aac.DateValue DateBegin() {
			return ((b48ed280d5714673a5a2285833469aac.DateValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEBEG")));
		}
		
		[global::System.Runtime.CompilerServices.SpecialNameAttribute()]
		public b48ed280d5714673a5a2285833469aac.DateValue DateEnd() {
			return ((b48ed280d5714673a5a2285833469aac.DateValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEEND")));
		}
		
		[global::System.Runtime.CompilerServices.SpecialNameAttribute()]
		public Stadiums.StadiumRecord Stadium() {
			// Converts the "N002Stadium" value with Runtime2.ValueConverter.ovy and casts it to
			// Stadiums.StadiumRecord; an object of another type makes the cast throw.
			return ((Stadiums.StadiumRecord)(Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "N002Stadium"))));
		}
		
		[global::System.Runtime.CompilerServices.SpecialNameAttribute()]
		public void Stadium(Stadiums.StadiumRecord value) {
			// Writes through Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c with the field
			// object for the same column string as the getter, so both overloads name one column.
			Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "N002Stadium"), value);
		}
		
		[global::System.Runtime.CompilerServices.SpecialNameAttribute()]
		public Tumors.TumorRecord Tumor() {
			// Tumor and Nodus repeat the Stadium getter and setter pattern for columns "N003Tumor"
			// and "N004Nodus".
			return ((Tumors.TumorRecord)(Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "N003Tumor"))));
		}
		
		[global::System.Runtime.CompilerServices.SpecialNameAttribute()]
		public void Tumor(Tumors.TumorRecord value) {
			Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "N003Tumor"), value);
		}
		
		[global::System.Runtime.CompilerServices.SpecialNameAttribute()]
		public Nodes.NodusRecord Nodus() {
			return ((Nodes.NodusRecord)(Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "N004Nodus"))));
		}
		
		[global::System.Runtime.CompilerServices.SpecialNameAttribute()]
		public void Nodus(Nodes.NodusRecord value) {
			Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "N004Nodus"), value);
		}
		
		[global::System.Runtime.CompilerServices.SpecialNameAttribute()]
		public MetastasisModel.Metastasis Metastasis() {
			// Returns a MetastasisModel.Metastasis, whose own data name is
			// "IXRARIX.N005_METASTASIS" and whose id column is "N005MetastasisID"; here the column
			// "N005Metastasis" holds the reference. The namespace qualification is required
			// because no using directive imports MetastasisModel and the simple name Metastasis
			// already denotes this method within TnmGroup.
			return ((MetastasisModel.Metastasis)(Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "N005Metastasis"))));
		}
		
		[global::System.Runtime.CompilerServices.SpecialNameAttribute()]
		public void Metastasis(MetastasisModel.Metastasis value) {
			Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "N005Metastasis"), value);
		}

		/// <summary>
		/// Without a session this uses Runtime2.EntityFactory, and with a session it uses
		/// Runtime2.EntityLoader; f defaults to true and is passed through in both cases.
		/// </summary>
		public static TnmGroup Create(bool f = true, Domain.Session s = null) {
			if ((s == null)) {
				return ((TnmGroup)(Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.N006_TNM", f)));
			}
			else {
				return ((TnmGroup)(Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IXRARIX.N006_TNM", f)));
			}
		}

		/// <summary>
		/// Follows the same split via Runtime2.EntityCreator and Runtime2.EntityFinder; the result
		/// is cast to TnmGroup.
		/// </summary>
		public static TnmGroup Wrap(object  f, Domain.Session s = null) {
			if ((s == null)) {
				return ((TnmGroup)(Runtime2.EntityCreator.osz("IXRARIX.N006_TNM", f)));
			}
			else {
				return ((TnmGroup)(Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IXRARIX.N006_TNM", f)));
			}
		}

		internal static FieldNames.FieldName TnmIdColumn;

		internal static FieldNames.FieldName GroupIdColumn;

		internal static FieldNames.FieldName GroupDataSourceColumn;

		internal static FieldNames.FieldName DateBeginColumn;

		internal static FieldNames.FieldName DateEndColumn;

		internal static FieldNames.FieldName StadiumColumn;

		internal static FieldNames.FieldName TumorColumn;

		internal static FieldNames.FieldName NodusColumn;

		internal static FieldNames.FieldName MetastasisColumn;

		/// <summary>
		/// Nine FieldName fields, one per column string used by the accessors; the four reference
		/// columns share their strings with the getter and setter pairs.
		/// </summary>
		static TnmGroup() {
			TnmIdColumn = new FieldNames.FieldName("N006TnmID");
			GroupIdColumn = new FieldNames.FieldName("ID_gr");
			GroupDataSourceColumn = new FieldNames.FieldName("DS_gr");
			DateBeginColumn = new FieldNames.FieldName("DATEBEG");
			DateEndColumn = new FieldNames.FieldName("DATEEND");
			StadiumColumn = new FieldNames.FieldName("N002Stadium");
			TumorColumn = new FieldNames.FieldName("N003Tumor");
			NodusColumn = new FieldNames.FieldName("N004Nodus");
			MetastasisColumn = new FieldNames.FieldName("N005Metastasis");
		}
	}
}
