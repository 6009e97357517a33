/*
 * A file entity stored under "IXRARIX.SCHET_ACT_FILE" and built on Files.FileEntityBase. Its only
 * own field is the "Schet" link to a billing statement, which is read through
 * ValueConverter.ToEntity and written through ValueWriter.SetReference. Create and Load take a
 * session-free runtime path or a session-bound one, depending on whether s is null.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Data.Common;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Файл к счетам
	/// </summary>
	[Serializable]
	public class SchetActFile : Files.FileEntityBase
	{
		//
		// Constructors
		//
		public SchetActFile() : base("IXRARIX.SCHET_ACT_FILE")
		{
		}
		/// <summary>
		/// Lets a derived entity pass its own data name instead of "IXRARIX.SCHET_ACT_FILE".
		/// </summary>
		protected SchetActFile(string DataName) : base(DataName)
		{
		}
		protected SchetActFile(Data2.ObjectDefinition od, Domain.Session Apartment, object PKValue) : base(od, Apartment,PKValue) { }
		protected SchetActFile(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override EntityModels.EntityInstance Instantiate(Data2.ObjectDefinition f, Domain.Session s, object ap)
		{ 
			return new SchetActFile( f, s, ap); 
		}
		/// <summary>
		/// Builds the new instance with this instance's data name, which may differ from the
		/// default literal when the string constructor was used.
		/// </summary>
		protected override EntityModels.EntityInstance InstantiateFromInfo() {return new SchetActFile(Runtime2.EntityHelper.GetDataName(this));}
		//
		// Properties
		//
		public MedicalBilling.BillingStatement Schet
		{
			get { return (MedicalBilling.BillingStatement)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "Schet")); } 
			// Writes through SetReference rather than assigning the field, as SchetAct.Schet does.
			set { Runtime2.ValueWriter.SetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "Schet"), value); }
		}


		//
		// Static methods
		//
		public static SchetActFile Create(bool f = true, Domain.Session s = null)
		{
			// A null session uses EntityFactory; otherwise EntityLoader creates the entity within
			// s.
			if (s == null)
				return (SchetActFile)Runtime2.EntityFactory.Create("IXRARIX.SCHET_ACT_FILE",f);
			else
				return (SchetActFile)Runtime2.EntityLoader.Create(s,"IXRARIX.SCHET_ACT_FILE",f);
		}

		public static SchetActFile Load(object f, Domain.Session s = null)
		{
			// A null session uses EntityCreator.Load; otherwise EntityFinder.Find searches within
			// s, with f forwarded unchanged.
			if (s == null)
				return (SchetActFile)Runtime2.EntityCreator.Load("IXRARIX.SCHET_ACT_FILE",f);
			else
				return (SchetActFile)Runtime2.EntityFinder.Find(s,"IXRARIX.SCHET_ACT_FILE",f);
		}

		//
		// Fields
		//
		public static FieldNames.FieldName SchetProperty =  new FieldNames.FieldName("Schet");
	}
}
