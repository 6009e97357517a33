/*
 * Maps rows of the IXRARIX.EXPORT_XML_DATA_ROLES table to a persistent entity that links an
 * ExportXmlData to an ADGroups value, both read and written by column name through the base class.
 * The static constructor sets the FieldName statics for its three columns. FindRoles and
 * FindRolesBy load instances through the given Session or, without one, through the shared
 * ObjectStore.
 */
using System;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Types;

namespace App.ExportXmlDataRoles
{
	///<summary>
	///Persistent class documentation.
	///</summary>
	[Serializable()]
	public partial class ExportXmlDataRoles2 : PersistentObjectBase
	{
		#region Constructors/Destructors
		
		/// <summary>
		/// Keep this data name identical to the string in FindRoles and FindRolesBy.
		/// </summary>
		public ExportXmlDataRoles2() : base("IXRARIX.EXPORT_XML_DATA_ROLES") {}
		
		// no direct creation
		protected ExportXmlDataRoles2(string DataName) : base(DataName) {}
		
		// no direct creation
		protected ExportXmlDataRoles2(ObjectDefinition od, Session apartment, Object pkValue)
			: base(od, apartment, pkValue) {}
		
		// no direct creation
		protected ExportXmlDataRoles2(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}
		
		/// <summary>
		/// Lets the base create loaded instances of this subclass with the definition, session and
		/// key it received.
		/// </summary>
		protected override EntityInstance CreateWithContext(ObjectDefinition od, Session apartment, Object pkValue)
		{
			return new ExportXmlDataRoles2(od, apartment, pkValue);
		}
		
		/// <summary>
		/// Only DataName is passed to the new instance; property values are not handed over here.
		/// </summary>
		protected override EntityInstance CreateCopy()
		{
			return new ExportXmlDataRoles2(DataName);
		}
		
		static ExportXmlDataRoles2()
		{
			// These names must match the strings the properties pass to _GetProperty.
			ExportXmlDataRolesIdField = new FieldName("ExportXmlDataRolesID");
			ExportXmlDataField = new FieldName("ExportXmlData");
			RolesField = new FieldName("Roles");
		}
		
		#endregion
		
		#region Properties
		
		//-------------------------------------------------------------
		[System.Diagnostics.DebuggerNonUserCode]
		public IdValue ExportXmlDataRolesId
		{
			get { return (IdValue)_GetProperty("ExportXmlDataRolesID"); }
		}
		//-------------------------------------------------------------
		[System.Diagnostics.DebuggerNonUserCode]
		public XmlExport.ExportXmlData ExportXmlData
		{
			get { return (XmlExport.ExportXmlData)_GetProperty("ExportXmlData"); }
			set { _SetProperty("ExportXmlData", (EntityInstance)value); }
		}
		//-------------------------------------------------------------
		[System.Diagnostics.DebuggerNonUserCode]
		public Groups.ADGroups Roles
		{
			// Both references can be set, while the ID column has only a getter in this class.
			get { return (Groups.ADGroups)_GetProperty("Roles"); }
			set { _SetProperty("Roles", (EntityInstance)value); }
		}
		
		#endregion
		#region Static Access
		public static ExportXmlDataRoles2 FindRoles(bool f = true, Session s = null)
		{
			if (s != null)
				return (ExportXmlDataRoles2)s.SelectByPrimaryKey("IXRARIX.EXPORT_XML_DATA_ROLES", f);
			else
				return (ExportXmlDataRoles2)ObjectStore.SelectByPrimaryKey("IXRARIX.EXPORT_XML_DATA_ROLES", f);
		}
		
		/// <summary>
		/// f is the key value given to LoadByPrimaryKey; without a session the shared ObjectStore
		/// is used.
		/// </summary>
		public static ExportXmlDataRoles2 FindRolesBy(Object f, Session s = null)
		{
			if (s != null)
				return (ExportXmlDataRoles2)s.LoadByPrimaryKey("IXRARIX.EXPORT_XML_DATA_ROLES", f);
			else
				return (ExportXmlDataRoles2)ObjectStore.LoadByPrimaryKey("IXRARIX.EXPORT_XML_DATA_ROLES", f);
		}
		#endregion
	}
}
