/*
 * Gives OmsSchet a second stored definition name. Supplies the constructors, the record and copy
 * hooks, and the static create and load entry points, all of which produce CovidAccount instances.
 */
using System;
using Data2;
using Domain;
using EntityModels;
using Runtime2;
using OmsInvoices;

namespace Covid
{
	/// <summary>
	/// A COVID treatment invoice keeps every field of OmsSchet and differs only in being stored
	/// under "IXRARIX.COVID_SCHET".
	/// </summary>
	[Serializable]
	public class CovidAccount : OmsSchet
	{
		public CovidAccount() : base("IXRARIX.COVID_SCHET")
		{
		}

		protected CovidAccount(string DataName) : base(DataName)
		{
		}

		protected CovidAccount(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		protected CovidAccount(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		protected override EntityInstance CreateRecord(ObjectDefinition f, Session s, object ap)
		{
			return new CovidAccount(f, s, ap);
		}

		protected override EntityInstance CreateCopy()
		{
			return new CovidAccount(EntityHelper.osj(this));
		}

		/// <summary>
		/// Create10 follows the same pattern as Create in the other entities: a null session uses
		/// the session-free factory, otherwise the record is made inside the given session. A
		/// result of another type makes the cast throw InvalidCastException.
		/// </summary>
		public static CovidAccount Create10(bool f = true, Session s = null)
		{
			if (s == null)
			{
				return (CovidAccount)EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.COVID_SCHET", f);
			}

			return (CovidAccount)EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IXRARIX.COVID_SCHET", f);
		}

		public static CovidAccount Load(object f, Session s = null)
		{
			if (s == null)
			{
				return (CovidAccount)EntityCreator.osz("IXRARIX.COVID_SCHET", f);
			}

			return (CovidAccount)EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IXRARIX.COVID_SCHET", f);
		}
	}
}
