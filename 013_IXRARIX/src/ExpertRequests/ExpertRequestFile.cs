/*
 * Defines a serializable entity bound to the data name "IXRARIX.EXPERT_REQUEST_FILE", with one
 * record-typed member called ExpertRequest. The static Load and LoadByKey methods fetch an
 * instance either through a default route or through a given apartment. CreateInstance and
 * CreateClone make construction and copying by the base class produce this same type.
 */
using ExpertRequests;

namespace ExpertRequests
{
	[System.Serializable]
	public class ExpertRequestFile : __n7a2192e1303c8b4caab92a81.e512e93b77b64b7eb8c2db89952db610
	{
		static ExpertRequestFile()
		{
			// Runs once, before the type is first used, and sets a static member to a value built
			// from the name "ExpertRequest", the same name the ExpertRequest property reads and
			// writes.
			e1590dfe4a354f85b52006cf76d95a02 = new __n756b98db17bf2573f95ba1ab.__n2a603fa320bdc3fa44fd1266("ExpertRequest");
		}

		/// <summary>
		/// The parameterless form always uses the fixed data name that Load and LoadByKey also
		/// pass.
		/// </summary>
		public ExpertRequestFile() : base("IXRARIX.EXPERT_REQUEST_FILE")
		{
		}

		protected ExpertRequestFile(string DataName) : base(DataName)
		{
		}

		protected ExpertRequestFile(ceae11e02516481d92e624f36941c6ac.__n79d2ecf85ec65f574a155e94 od, __n8070640c8a6e95600c8548a8.__n4396fc01a7c7176d6f12d5bb apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}


		/// <summary>
		/// Works with the Serializable attribute so that deserialization can rebuild the object
		/// through the base constructor.
		/// </summary>
		protected ExpertRequestFile(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}


		protected override __nfdb6166fd0d8ad526f0e73c9.__n41321109d9c908a09af521d8 CreateInstance(ceae11e02516481d92e624f36941c6ac.__n79d2ecf85ec65f574a155e94 source, __n8070640c8a6e95600c8548a8.__n4396fc01a7c7176d6f12d5bb apartment, object pkValue)
		{
			// Returning this type rather than the base type keeps instances created by base code
			// castable to ExpertRequestFile.
			return new ExpertRequestFile(source, apartment, pkValue);
		}

		protected override __nfdb6166fd0d8ad526f0e73c9.__n41321109d9c908a09af521d8 CreateClone()
		{
			return new ExpertRequestFile(f9240019ff7f494987f908b468d849aa.ec101fb68da244cdbd90af8fef354bd7.oqr(this));
		}


		/// <summary>
		/// 变量。
		/// </summary>
		public ag.ExpertRequestRecord ExpertRequest
		{
			get
			{
				// The getter and setter reach the member through the same lookup chain keyed by
				// "ExpertRequest". The cast throws InvalidCastException if the stored value is
				// neither null nor an ag.ExpertRequestRecord.
				return (ag.ExpertRequestRecord)f9240019ff7f494987f908b468d849aa.c0f34ca386e34889ac7e6fdfe35f3060.cbb135a4bc374e04ab2fec798aadc499(f9240019ff7f494987f908b468d849aa.a418e89a50be491487d63e84810db53d.c9195553d2064ab7b96756b8810b31c0(f9240019ff7f494987f908b468d849aa.azz.b159e9cec1c5486798799d01d88d03ba(this), "ExpertRequest"));
			}
			set
			{
				f9240019ff7f494987f908b468d849aa.baa.peq(f9240019ff7f494987f908b468d849aa.a418e89a50be491487d63e84810db53d.c9195553d2064ab7b96756b8810b31c0(f9240019ff7f494987f908b468d849aa.azz.b159e9cec1c5486798799d01d88d03ba(this), "ExpertRequest"), value);
			}
		}

		/// <summary>
		/// 获取 IXRARIX.EXPERT_REQUEST_FILE 的单个实体。
		/// </summary>
		public static ExpertRequestFile Load(bool createIfMissing = true, __n8070640c8a6e95600c8548a8.__n4396fc01a7c7176d6f12d5bb apartment = null)
		{
			// A null apartment selects the route that takes no apartment, and both routes pass
			// createIfMissing through unchanged.
			if (apartment == null)
				return (ExpertRequestFile)(object)f9240019ff7f494987f908b468d849aa.dc9c3e2f383a42f18f1f67ac7c740ca3.orp("IXRARIX.EXPERT_REQUEST_FILE", createIfMissing);
			return (ExpertRequestFile)(object)f9240019ff7f494987f908b468d849aa.ato.a29ede7ca96f4384b2cfa0e505ff3de0(apartment, "IXRARIX.EXPERT_REQUEST_FILE", createIfMissing);
		}

		/// <summary>
		/// 获取 IXRARIX.EXPERT_REQUEST_FILE 的单个实体。
		/// </summary>
        public static ExpertRequestFile LoadByKey(object key, __n8070640c8a6e95600c8548a8.__n4396fc01a7c7176d6f12d5bb apartment = null)
		{
			// Branches the same way as Load, passing the key where Load passes createIfMissing.
			if (apartment == null)
				return (ExpertRequestFile)(object)f9240019ff7f494987f908b468d849aa.avj.fd61cca7b99e4bb7ba602fc97442fe05("IXRARIX.EXPERT_REQUEST_FILE", key);
			return (ExpertRequestFile)(object)f9240019ff7f494987f908b468d849aa.fe03cf2643614513ac35f6b67ec29fb7.pes(apartment, "IXRARIX.EXPERT_REQUEST_FILE", key);
		}
	}
}
