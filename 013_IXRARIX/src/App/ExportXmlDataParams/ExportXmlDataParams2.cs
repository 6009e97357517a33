/*
 * Maps rows of the IXRARIX.EXPORT_XML_DATA_PARAMS table to a persistent entity whose typed
 * properties read and write columns by name through the base class's _GetProperty and
 * _SetProperty. A static constructor fills the FieldName statics that BuildRelations later uses to
 * describe related columns to an export validation context. Find and FindBy load instances through
 * the given Session or, when none is given, through ObjectStore. The base calls CreateWithContext
 * and CreateCopy whenever it must make instances of this subclass.
 */
using System;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Types;
using TextTypes;
using Columns;
using Parameters;
using ValidationResults;

namespace App.ExportXmlDataParams
{
	///<summary>
	///Persistent class documentation.
	///</summary>
	[Serializable()]
	public partial class ExportXmlDataParams2 : PersistentObjectBase
	{
		#region Constructors/Destructors
		
		/// <summary>
		/// The data name given here must stay identical to the string used in Find and FindBy.
		/// </summary>
		public ExportXmlDataParams2() : base("IXRARIX.EXPORT_XML_DATA_PARAMS") {}
		
		// no direct creation
		protected ExportXmlDataParams2(string DataName) : base(DataName) {}
		
		// no direct creation
		protected ExportXmlDataParams2(ObjectDefinition od, Session apartment, Object pkValue)
			: base(od, apartment, pkValue) {}
		
		// no direct creation
		protected ExportXmlDataParams2(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}
		
		/// <summary>
		/// Lets the base build a loaded instance of this subclass instead of the base type, keeping
		/// the definition, session and key it received.
		/// </summary>
		protected override EntityInstance CreateWithContext(ObjectDefinition od, Session apartment, Object pkValue)
		{
			return new ExportXmlDataParams2(od, apartment, pkValue);
		}
		
		/// <summary>
		/// Only DataName is passed to the new instance; no property values are handed over here.
		/// </summary>
		protected override EntityInstance CreateCopy()
		{
			return new ExportXmlDataParams2(DataName);
		}
		
		/// <summary>
		/// Each column name here must equal the string its property passes to _GetProperty, since
		/// both name the same column.
		/// </summary>
		static ExportXmlDataParams2()
		{
			ExportXmlDataParamsIdField = new FieldName("ExportXmlDataParamsID");
			NameField = new FieldName("Name");
			ParamDescriptionField = new FieldName("ParamDescription");
			ParamValueField = new FieldName("ParamValue");
			ExportXmlDataField = new FieldName("ExportXmlData");
		}
		
		#endregion
		
		#region Properties
		
		//-------------------------------------------------------------
		[System.Diagnostics.DebuggerNonUserCode]
		public IdValue ExportXmlDataParamsId
		{
			get { return (IdValue)_GetProperty("ExportXmlDataParamsID"); }
		}
		//-------------------------------------------------------------
		[System.Diagnostics.DebuggerNonUserCode]
		public TextValue Name
		{
			get { return (TextValue)_GetProperty("Name"); }
		}
		//-------------------------------------------------------------
		[System.Diagnostics.DebuggerNonUserCode]
		public TextValue ParamDescription
		{
			get { return (TextValue)_GetProperty("ParamDescription"); }
		}
		//-------------------------------------------------------------
		[System.Diagnostics.DebuggerNonUserCode]
		public TextValue ParamValue
		{
			get { return (TextValue)_GetProperty("ParamValue"); }
		}
		//-------------------------------------------------------------
		[System.Diagnostics.DebuggerNonUserCode]
		public XmlExport.ExportXmlData ExportXmlData
		{
			// The getter's cast fails if the stored value is not an ExportXmlData; the setter
			// casts back to EntityInstance because _SetProperty takes that type.
			get { return (XmlExport.ExportXmlData)_GetProperty("ExportXmlData"); }
			set { _SetProperty("ExportXmlData", (EntityInstance)value); }
		}
		//-------------------------------------------------------------
		public ParameterValue Parent
		{
			get
			{
				// ParentKey is parsed at most once and the result is cached in parent; a missing
				// or null key leaves parent null, so the next read checks again.
				if (parent == null && ParentKey.HasValue && !ParentKey.IsNull)
					parent = (ParameterValue)ParameterValue.Parse(ParentKey.ToString());
				return parent;
			}
		}
		
		#endregion
		#region Relations
		public override ValidationResult BuildRelations(Validation.ValidationContext context)
		{
			ValidationResult result = base.BuildRelations(context);
			// Relations are added only for export validation contexts; any other context gets just
			// the base result.
			if (context is ExportValidation.ValidationContext)
			{
				ValidationResult relation = new ValidationResult();
				// Name is included both in this column set and on its own further down.
				relation.Add(new ColumnSet(new ParameterValue[] { ExportXmlDataField, XmlExport.ExportXmlData.ExportXmlDataIdField, NameField }));
				relation.Add(ParamValueField);
				relation.Add(ParamDescriptionField);
				relation.Add(NameField);
				result.Add(relation);
			}
			return result;
		}
		#endregion
		#region Static Access
		/// <summary>
		/// The flag f is passed through to SelectByPrimaryKey unchanged; a given session is used in
		/// place of the shared ObjectStore.
		/// </summary>
		public static ExportXmlDataParams2 Find(bool f = true, Session s = null)
		{
			if (s != null)
				return (ExportXmlDataParams2)s.SelectByPrimaryKey("IXRARIX.EXPORT_XML_DATA_PARAMS", f);
			else
				return (ExportXmlDataParams2)ObjectStore.SelectByPrimaryKey("IXRARIX.EXPORT_XML_DATA_PARAMS", f);
		}
		
		/// <summary>
		/// Here f is the primary key value, unlike in Find where it is a flag.
		/// </summary>
		public static ExportXmlDataParams2 FindBy(Object f, Session s = null)
		{
			if (s != null)
				return (ExportXmlDataParams2)s.LoadByPrimaryKey("IXRARIX.EXPORT_XML_DATA_PARAMS", f);
			else
				return (ExportXmlDataParams2)ObjectStore.LoadByPrimaryKey("IXRARIX.EXPORT_XML_DATA_PARAMS", f);
		}
		#endregion
	}
}
