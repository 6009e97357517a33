using System;
using Common.Data;
using CompanySettingsModel;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using Types;
using Values;
namespace ServiceLinks {
	[Serializable()]
	public class ServiceLink : PersistentObjectBase
	{
		#region class constructor
		public ServiceLink() : base("IXRARIX.SERVICE_LINK") { }
		
		#region Constructors version 1.0.0
		protected ServiceLink(string DataName) : base(DataName)
		{
		}

		protected ServiceLink(ObjectDefinition od, Session apartment, object pkValue) 
			: base(od, apartment, pkValue)
		{
		}
		
		protected ServiceLink(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{ }
		
		/// <summary>
		/// Lets the base class build instances of this subtype when creating or loading records.
		/// </summary>
		protected override EntityInstance CreateNew(ObjectDefinition f, Session s, object ap) {
			return new ServiceLink(f, s, ap);
		}
		
		protected override EntityInstance CreateCopy() {
			return new ServiceLink(EntityHelper.CopyOf(this));
		}
		#endregion
		#endregion
		#region class properties
		#region Data Attributes
		/// <summary>
		/// Id:
		///  Service Link Id
		/// </summary>
		public IdValue ServiceLinkId {
			// The field key is "ServiceLinkID" with capital ID, unlike the property name, and must
			// stay equal to ServiceLinkIdField.
			get { return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "ServiceLinkID"); }
		}
		/// <summary>
		/// Name:
		///  Nombre del Link
		/// Tipo de dato:
		///  Text
		/// </summary>
		public TextValue Name {
			get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Name"); }
		}
		/// <summary>
		/// SourceAddress:
		///  Texto de la dirección web a la que corresponde este servicio.
		/// Tipo de dato:
		///  Text
		/// </summary>
		public TextValue SourceAddress {
			// The property reads the field named "SourceAddres", with one trailing s; it must
			// match SourceAddressField and the stored field name, so renaming one without the
			// others breaks the lookup.
			get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "SourceAddres"); }
		}
		#endregion
		#region Relational Attributes
		/// <summary>
		/// <p>Name: CompanySettings</p>
		/// <p>Type: NAVIGATION PROPERTY</p>
		/// </summary>
		public CompanySettings2 CompanySettings {
			get {
				// The stored field value is converted to an entity before the cast, so the getter
				// returns the related settings record rather than the raw field.
				return (CompanySettings2)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "CompanySettings"));
			}
			set {
				ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "CompanySettings"), value);
			}
		}
		#endregion
		#region Metodos de Acceso
		/// <summary>
		/// Crea una instancia de la clase ServiceLink
		/// </summary>
		/// <param name="f">Indica si se desea rellenar con datos</param>
		/// <param name="s">Sesión con la que se desea cargar el objeto. Por defecto <code> null </code></param>
		public static ServiceLink NewServiceLink(bool f = true, Session s = null) {
			// Without a session the record is built standalone by the factory; with one, it is
			// obtained through that session so it belongs to it.
			if (s == null)
				return (ServiceLink)EntityFactory.Create("IXRARIX.SERVICE_LINK", f);
			else
				return (ServiceLink)EntityLoader.Load(s, "IXRARIX.SERVICE_LINK", f);
		}
		
			/// <summary>
			///  Crea una instancia de la clase <code> ServiceLink </code> de la cual se conoce el valor de la llave primaria. Si se le indica la sesión se usa para cargar la instancia.
			/// </summary>
			/// <param name="f"> Indica la llave primaria</param>
			/// <param name="s"> Sesión que se utilizará. Por defecto <code> null </code></param>
			public static ServiceLink LoadByKey(object f, Session s = null)
			{
				// A null session creates the instance from the key alone; a given session is
				// searched for the record with that key.
				if (s == null)
					return (ServiceLink)EntityCreator.Create("IXRARIX.SERVICE_LINK", f);
				else
					return (ServiceLink)EntityFinder.Find(s, "IXRARIX.SERVICE_LINK", f);
			}
		#endregion
		#endregion
		
		#region Fields
		public static FieldName ServiceLinkIdField;
		public static FieldName NameField;
		public static FieldName SourceAddressField;
		public static FieldName CompanySettingsField;
		/// <summary>
		/// Field names are fixed once per type, before any static member is used.
		/// </summary>
		static ServiceLink()
		{
			ServiceLinkIdField = new FieldName("ServiceLinkID");
			NameField = new FieldName("Name");
			// Kept identical to the key read by SourceAddress; both name the same stored field.
			SourceAddressField = new FieldName("SourceAddres");
			CompanySettingsField = new FieldName("CompanySettings");
		}
		#endregion
	}
}
