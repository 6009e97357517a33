/*
 * Maps one stored IXRARIX.ACT_ITEM_ERROR record onto typed properties. Each property fetches its
 * field by name through FieldAccessor on this instance's EntityAccess handle, then casts the
 * result. The two scalar fields are read-only here. The links to an ActItem and an ExpertiseError
 * are read through ValueConverter and written through ValueWriter. The base class calls
 * CreateRecord and CreateCopy to build instances of this exact type. The static Create and Load
 * take a session-free path or a session-bound path, depending on whether a Session is given.
 */
using System;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using Types;
using __ne48c0643124cfecc19c98cff;
using MedicalBilling.ActItems;

namespace ActItems
{
	/// <summary>
	/// Persistent record linking one billed service item to an error found during expert review,
	/// stored under "IXRARIX.ACT_ITEM_ERROR".
	/// </summary>
	[Serializable]
	public class ActItemError : PersistentObjectBase
	{
		/// <summary>
		/// Each FieldName string repeats the literal used by the matching property below, so
		/// renaming one without the other makes the two disagree.
		/// </summary>
		public static readonly FieldName ActItemErrorIdField = new FieldName("ActItemErrorID");
		public static readonly FieldName EvaluatedDescrField = new FieldName("EvaluatedDescr");
		public static readonly FieldName SchetActItemField = new FieldName("SchetActItem");
		public static readonly FieldName ExpertiseErrorField = new FieldName("ExpertiseError");

		public IdValue ActItemErrorId => (IdValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "ActItemErrorID");
		public TextValue EvaluatedDescr => (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "EvaluatedDescr");
		public ActItem SchetActItem
		{
			get => (ActItem)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "SchetActItem"));
			set => ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "SchetActItem"), value);
		}

		public Expertise2.ExpertiseError ExpertiseError
		{
			get => (Expertise2.ExpertiseError)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "ExpertiseError"));
			set => ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "ExpertiseError"), value);
		}

		public ActItemError() : base("IXRARIX.ACT_ITEM_ERROR")
		{
		}

		protected ActItemError(string DataName) : base(DataName)
		{
		}

		protected ActItemError(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		protected ActItemError(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		protected override EntityInstance CreateRecord(ObjectDefinition f, Session s, object ap)
		{
			return new ActItemError(f, s, ap);
		}

		protected override EntityInstance CreateCopy()
		{
			// With one argument, this call resolves to the protected data-name constructor.
			return new ActItemError(EntityHelper.osj(this));
		}

		/// <summary>
		/// Without a session, the record comes from the session-free factory; with one, it is
		/// created inside that session. f is passed through unchanged on both paths.
		/// </summary>
		public static ActItemError Create(bool f = true, Session s = null)
		{
			if (s == null)
			{
				return (ActItemError)EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.ACT_ITEM_ERROR", f);
			}

			return (ActItemError)EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IXRARIX.ACT_ITEM_ERROR", f);
		}

		public static ActItemError Load(object f, Session s = null)
		{
			if (s == null)
			{
				return (ActItemError)EntityCreator.osz("IXRARIX.ACT_ITEM_ERROR", f);
			}

			return (ActItemError)EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IXRARIX.ACT_ITEM_ERROR", f);
		}
	}
}
