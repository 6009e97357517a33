/*
 * Gives typed access to records of "IXRARIX.N008_MRF_RT", built like Mrf with id, code, name and
 * date columns, plus one column, "N007Mrf", exposed as a MrfModel.Mrf. That reference has a getter
 * and a setter overload under the same method name. The getter runs the raw value through
 * Runtime2.ValueConverter.ovy before the cast, and the setter hands the value to
 * Runtime2.ValueWriter. Create, Wrap and the static constructor repeat the same data name and
 * column strings.
 */
namespace MrfRtModel {
	
	
	/// <summary>
	/// 製造實體
	/// </summary>
	[global::System.Serializable()]
	public class MrfRt : Common.Data.PersistentObjectBase {

		public MrfRt() : 
				base("IXRARIX.N008_MRF_RT") {
		}

		protected MrfRt(string DataName) : 
				base(DataName) {

		}

		protected MrfRt(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue):
				base(od, apartment, pkValue) {

		}

		protected MrfRt(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
				base(info, context) {
		}

		protected override EntityModels.EntityInstance CreateEntity(Data2.ObjectDefinition f, Domain.Session s, object ap) {
			return new MrfRt(f, s, ap);
		}

		/// <summary>
		/// The clone goes through the string constructor with the result of
		/// Runtime2.EntityHelper.osj(this), as in the other entity classes.
		/// </summary>
		protected override EntityModels.EntityInstance CloneEntity() {
			return new MrfRt(Runtime2.EntityHelper.osj(this));
		}
		
		/// <summary>
		/// MrfRt序號
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialNameAttribute()]
		public Types.IdValue MrfRtId() {
			return ((Types.IdValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "N008MrfRtID")));
		}
		
		/// <summary>
		/// Mrff_ICD
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialNameAttribute()]
		public b1c603af8c644ee58514013cfeecb0ef.CodeValue PrimaryId() {
			// Reads column "ID_R_M"; the summary text repeats Mrf's PrimaryId summary, but this
			// accessor reads its own column.
			return ((b1c603af8c644ee58514013cfeecb0ef.CodeValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ID_R_M")));
		}
		
		/// <summary>
		/// 狀態類型名稱
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialNameAttribute()]
		public __ne48c0643124cfecc19c98cff.TextValue Name() {
			return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "R_M_NAME")));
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
		/// The return type is written as MrfModel.Mrf because no using directive brings that
		/// namespace in and, inside this class, the simple name Mrf already denotes these methods.
		/// A non-null result of another type makes the cast throw InvalidCastException.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialNameAttribute()]
		public MrfModel.Mrf Mrf() {
			return ((MrfModel.Mrf)(Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "N007Mrf"))));
		}
		
		/// <summary>
		/// The setter overload for the same column: the field object from Runtime2.FieldAccessor
		/// and the new value both go to Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c, and
		/// value is passed on with no null check here.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialNameAttribute()]
		public void Mrf(MrfModel.Mrf value) {
			Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "N007Mrf"), value);
		}

		/// <summary>
		/// The session decides between Runtime2.EntityFactory and Runtime2.EntityLoader, as in
		/// Mrf.Create.
		/// </summary>
		public static MrfRt Create(bool f = true, Domain.Session s = null) {
			if ((s == null)) {
				return ((MrfRt)(Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.N008_MRF_RT", f)));
			}
			else {
				return ((MrfRt)(Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IXRARIX.N008_MRF_RT", f)));
			}
		}

		public static MrfRt Wrap(object  f, Domain.Session s = null) {
			if ((s == null)) {
				return ((MrfRt)(Runtime2.EntityCreator.osz("IXRARIX.N008_MRF_RT", f)));
			}
			else {
				return ((MrfRt)(Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IXRARIX.N008_MRF_RT", f)));
			}
		}

		internal static FieldNames.FieldName MrfRtIdColumn;

		internal static FieldNames.FieldName PrimaryIdColumn;

		internal static FieldNames.FieldName NameColumn;

		internal static FieldNames.FieldName DateBeginColumn;

		internal static FieldNames.FieldName DateEndColumn;

		/// <summary>
		/// Holds the reference column name "N007Mrf", distinct from Mrf's own id column
		/// "N007MrfID".
		/// </summary>
		internal static FieldNames.FieldName MrfColumn;

		static MrfRt() {
			MrfRtIdColumn = new FieldNames.FieldName("N008MrfRtID");
			PrimaryIdColumn = new FieldNames.FieldName("ID_R_M");
			NameColumn = new FieldNames.FieldName("R_M_NAME");
			DateBeginColumn = new FieldNames.FieldName("DATEBEG");
			DateEndColumn = new FieldNames.FieldName("DATEEND");
			MrfColumn = new FieldNames.FieldName("N007Mrf");
		}
	}
}
