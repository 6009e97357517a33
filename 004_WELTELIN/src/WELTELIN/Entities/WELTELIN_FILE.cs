/*
 * Typed wrapper for a loaded-file record of the GEst object layer, with an identifier, a file name
 * and a load time. Properties cast the Fields entry under each constant name. GetInstance creates
 * or loads records through BaseObject or a passed Apartment, and the KernelGetObject overrides
 * keep created objects of this class.
 */
using System;

using System.Runtime.Serialization;
using GEst.Description;
using GEst.Common.Fields;
using GEst.Expression;
using GEst.Common;


namespace WELTELIN.Entities {
	[System.SerializableAttribute]
	public class WELTELIN_FILE : WELTELINDataObject {
		/// <summary>
		/// The StepString instances at the end reuse these column-name constants.
		/// </summary>
		public const string aWeltelinFileID         	= "WeltelinFileID"           	;
		public const string aFileName           	= "FileName"             	;
		public const string aDateLoad           	= "DateLoad"             	;
		public const string ObjectDescription			= "Файл справочника ФИАС";
		/// <summary>
		/// Must equal the base constructor name so factory casts to WELTELIN_FILE succeed.
		/// </summary>
		public const string _Entity = "WELTELIN.WELTELIN_FILE";
		
		public WELTELIN_FILE() : base("WELTELIN.WELTELIN_FILE") { }

		/// <summary>
		/// KernelGetObject() uses this so a blank instance carries this object's DataName.
		/// </summary>
		protected WELTELIN_FILE(string DataName) : base (DataName) { }

		protected WELTELIN_FILE(IObjectDescription od, Apartment apartment, object pkValue) : base (od, apartment, pkValue) { }

		/// <summary>
		/// Deserialization constructor that forwards to the base without restoring anything itself.
		/// </summary>
		protected WELTELIN_FILE(SerializationInfo info, StreamingContext context) : base (info, context) { }

		/// <summary>
		/// Factory hook the base class calls to create a WELTELIN_FILE for an existing record.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) {
			return new WELTELIN_FILE (od, apartment, pkValue);
		}

		/// <summary>
		/// Returns an empty WELTELIN_FILE under the current DataName.
		/// </summary>
		protected override BaseObject KernelGetObject() {
			return new WELTELIN_FILE(DataName);
		}

		#region Fields

		/// <summary>
		/// A fresh lookup and cast on every read. A field of another type under this name throws
		/// InvalidCastException.
		/// </summary>
		public GuidField WeltelinFileID {
			get { return (GuidField)Fields[aWeltelinFileID]; }
		}

		public StringField FileName {
			get { return (StringField)Fields[aFileName]; }
		}

		public DateTimeField DateLoad {
			get { return (DateTimeField)Fields[aDateLoad]; }
		}


		#endregion Fields

		#region GetInstance Methods

		/// <summary>
		/// With no arguments this overload is chosen and a new record is requested. A null
		/// Apartment selects the static BaseObject factory.
		/// </summary>
		public static new WELTELIN_FILE GetInstance(bool isNew = true, Apartment apartment = null) {
			if (apartment == null)
				return (WELTELIN_FILE)BaseObject.GetInstance(_Entity, isNew);
			return (WELTELIN_FILE)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Loads an existing record by primary key through the same factory choice as above.
		/// </summary>
		public static new WELTELIN_FILE GetInstance(object primaryKey, Apartment apartment = null) {
			if (apartment == null)
				return (WELTELIN_FILE)BaseObject.GetInstance(_Entity, primaryKey);
			return (WELTELIN_FILE)apartment.GetInstance(_Entity, primaryKey);
		}

		#endregion GetInstance Methods

		#region Step Instances

		/// <summary>
		/// Created once at type initialization from the matching constants.
		/// </summary>
		public static readonly StepString siaWeltelinFileID         	= new StepString(aWeltelinFileID         	);
		public static readonly StepString siaFileName           	= new StepString(aFileName           	);
		public static readonly StepString siaDateLoad           	= new StepString(aDateLoad           	);

		#endregion Step Instances
	}
}
