/*
 * Defines typed entity classes for the GEst object model: RabbitMQ integration queues and their
 * redirects, recalculation settings and their steps, remote servers and their links, search
 * criteria, and service links. Each class keeps its data in the inherited Fields collection, keyed
 * by attribute names. Each attribute is exposed three ways: a string constant, a property that
 * casts the stored field, and a StepString used to build Paths and to key validation errors.
 * Objects are obtained through a static GetInstance pair that routes to an Apartment when one is
 * given. The KernelGetObject overrides let base code construct the concrete subclass. Only
 * RABBIT_QUEUE and SEARCH_CRITERIA add behaviour: defaults in Initialize and, for the queue, a
 * validation rule plus the attribute paths that rule reads.
 */
namespace IXRARIX.Entities
{
	using System;
	using System.Runtime.Serialization;
	using GEst;
	using GEst.Attributes;
	using GEst.Common;
	using GEst.Common.Fields;
	using GEst.Common.Collections;
	using GEst.Expression;
	/// <summary>
	/// Integration queue that holds connection settings (server, user, password), three flags, a
	/// message content type and a child list. The new modifier on its names, fields and GetInstance
	/// methods makes lookups typed as RABBIT_QUEUE resolve to these declarations rather than to any
	/// same-named members of INTEGRATION_QUEUE.
	/// </summary>
	[Serializable]
	public class RABBIT_QUEUE : INTEGRATION_QUEUE
	{
		/// <summary>
		/// Attribute names used as keys into base.Fields. Here a-prefixed names back plain string
		/// and bool fields, the ch-prefixed name backs the ChoiceField and the c-prefixed name
		/// backs the ChildList; the StepStrings below use matching prefixes.
		/// </summary>
		public new const string aServerName = "ServerName";
		public new const string aUserName = "UserName";
		public new const string aPassword = "Password";
		public new const string aIsRPC = "IsRPC";
		public new const string aIsUsingHolder = "IsUsingHolder";
		public new const string aIsUsingForLPU = "IsUsingForLPU";
		public new const string chMessageContentType = "MessageContentType";
		public new const string cRabbitRedirects = "RabbitRedirects";
		public new const string ObjectDescription = "Интеграционная очередь на основе RabbitMQ";
		/// <summary>
		/// Entity name passed to GetInstance. The public constructor repeats the same literal
		/// instead of using this constant, so the two must be changed together.
		/// </summary>
		public new const string _Entity = "IES.RABBIT_QUEUE";
		public RABBIT_QUEUE() : base("IES.RABBIT_QUEUE")
		{}

		/// <summary>
		/// Used by the parameterless KernelGetObject with the current DataName; being protected, it
		/// also lets a subclass pass its own data name.
		/// </summary>
		protected RABBIT_QUEUE(string DataName) : base(DataName) 
		{}

		/// <summary>
		/// Used by the three-argument KernelGetObject when base code materialises an object for a
		/// description, an apartment and a primary key.
		/// </summary>
		protected RABBIT_QUEUE(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{}

		/// <summary>
		/// Serialization constructor; all state restoration is left to the base class.
		/// </summary>
		protected RABBIT_QUEUE(SerializationInfo info, StreamingContext context) : base(info, context)
		{}

		/// <summary>
		/// Factory override so that objects created for a description, apartment and key are
		/// RABBIT_QUEUE instances; the casts in GetInstance depend on the produced object being of
		/// this type.
		/// </summary>
		protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			return new RABBIT_QUEUE(od, apartment, pkValue);
		}

		/// <summary>
		/// Parameterless factory variant; passing base.DataName ties the new object to the same
		/// data name as this one.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new RABBIT_QUEUE(base.DataName);
		}

		/// <summary>
		/// Each property looks its field up by attribute name and casts it; if the stored field
		/// were of another type, the cast would throw InvalidCastException.
		/// </summary>
		public new StringField ServerName { get { return (StringField)base.Fields[aServerName]; } }
		public new StringField UserName { get { return (StringField)base.Fields[aUserName]; } }
		public new StringField Password { get { return (StringField)base.Fields[aPassword]; } }
		public new BoolField IsRPC { get { return (BoolField)base.Fields[aIsRPC]; } }
		public new BoolField IsUsingHolder { get { return (BoolField)base.Fields[aIsUsingHolder]; } }
		public new BoolField IsUsingForLPU { get { return (BoolField)base.Fields[aIsUsingForLPU]; } }
		/// <summary>
		/// Holds one of the _MessageContentType values; GetRequiredAttributes lists this attribute
		/// for validation contexts.
		/// </summary>
		public ChoiceField MessageContentType { get { return (ChoiceField)base.Fields[chMessageContentType]; } }

		public ChildList RabbitRedirects { get { return (ChildList)base.Fields[cRabbitRedirects]; } }

		/// <summary>
		/// Creates or obtains an instance according to isNew, which defaults to true. With no
		/// apartment it calls the inherited static GetInstance; otherwise it asks the given
		/// Apartment. Either result is cast to RABBIT_QUEUE.
		/// </summary>
		new public static RABBIT_QUEUE GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null)
				return (RABBIT_QUEUE)GetInstance(_Entity, isNew);
			else
				return (RABBIT_QUEUE)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Loads by primary key with the same apartment routing. Because primaryKey is typed
		/// object, a call such as GetInstance(true) binds to the bool overload above, not this one,
		/// since bool to bool beats boxing to object.
		/// </summary>
		new public static RABBIT_QUEUE GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null)
				return (RABBIT_QUEUE)GetInstance(_Entity, primaryKey);
			else
				return (RABBIT_QUEUE)apartment.GetInstance(_Entity, primaryKey);
		}
		
		/// <summary>
		/// Path steps naming the same attributes as the constants; they are used inside Path
		/// objects and as keys for validation errors, as siaIsUsingForLPU is in InternalValidate.
		/// </summary>
		new public static readonly StepString siaServerName = new StepString("ServerName");
		new public static readonly StepString siaUserName = new StepString("UserName");
		new public static readonly StepString siaPassword = new StepString("Password");
		new public static readonly StepString siaIsRPC = new StepString("IsRPC");
		new public static readonly StepString siaIsUsingHolder = new StepString("IsUsingHolder");
		new public static readonly StepString siaIsUsingForLPU = new StepString("IsUsingForLPU");
		new public static readonly StepString sichMessageContentType = new StepString("MessageContentType");
		new public static readonly StepString sicRabbitRedirects = new StepString("RabbitRedirects");
		/// <summary>
		/// Allowed MessageContentType choice values, 0 and 1.
		/// </summary>
		public static class _MessageContentType
		{
			public const int _0 = 0;
			public const int _1 = 1;

		}
		/// <summary>
		/// Extends base validation with one rule: at most one RABBIT_QUEUE among the company's
		/// IntegrationQueues may have IsUsingForLPU set. A null flag counts as false, both for this
		/// object and for the others, so only an explicit true takes part. The object being
		/// validated is excluded by comparing IntegrationQueueID values.
		/// </summary>
		protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
		{
			ValidateErrorsCollection validateErrors = base.InternalValidate(context);
			// The scan runs only when this queue is itself flagged; an unflagged queue never
			// produces the error, however many others are flagged.
			if (!IsUsingForLPU.IsNull && this.IsUsingForLPU.Value)
			{
				bool anyQueue = false;
				// Walks every integration queue of CompanySettings; the is-test ignores queues of
				// other types. Example: queues A and B both flagged; validating A skips A by ID,
				// finds B flagged, sets anyQueue and stops.
				foreach (INTEGRATION_QUEUE integrationQueue in CompanySettings.IntegrationQueues)
				{
					if (integrationQueue is RABBIT_QUEUE && integrationQueue.IntegrationQueueID.Value != this.IntegrationQueueID.Value)
					{
						RABBIT_QUEUE rabbitQueue = (RABBIT_QUEUE)integrationQueue;
						if(!rabbitQueue.IsUsingForLPU.IsNull && rabbitQueue.IsUsingForLPU.Value)
						{
							anyQueue = true;
							// One conflicting queue is enough, so the loop stops at the first
							// match.
							break;
						}

					}
				}
				if (anyQueue)
				{
					// The error is attached to this object's IsUsingForLPU attribute. Validating
					// the other flagged queue reaches the same result from its side, so each of
					// two flagged queues fails on its own flag.
					validateErrors[this, siaIsUsingForLPU] = "Уже выбрана другая очередь для такого взаимодействия";
				}
			}
			// Returns the base errors together with any error added here.
			return validateErrors;
		}

		/// <summary>
		/// For validation contexts, adds to the base paths the attributes that validation reads:
		/// MessageContentType, and the path CompanySettings, IntegrationQueues, IsUsingForLPU
		/// walked by the loop in InternalValidate. Other context types receive only the base paths.
		/// </summary>
		public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
		{
			PathsCollection path = base.GetRequiredAttributes(context);
			if (context is ValidationContext)
			{
				// StepAs narrows the IntegrationQueues step to the RABBIT_QUEUE entity, matching
				// the is RABBIT_QUEUE test in InternalValidate; keep the two in step when changing
				// either.
				path.Add(new Path(sipCompanySettings, IXRARIX.Entities.COMPANY_SETTINGS.sicIntegrationQueues, new StepAs(IXRARIX.Entities.RABBIT_QUEUE._Entity), siaIsUsingForLPU));
				path.Add(new Path(sichMessageContentType));
			}
			return path;
		}
		/// <summary>
		/// base.Initialize runs first, and IsRPC false is then assigned on top of whatever it set;
		/// the other flags keep the values the base gives them.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			IsRPC.Value = false;
		}
	}
}
namespace IXRARIX.Entities
{
	using System;
	using System.Runtime.Serialization;
	using GEst.Common;
	using GEst.Common.Fields;
	using GEst.Common.Collections;
	using GEst.Expression;

	/// <summary>
	/// Entity with a GUID key, Result and ReplyTo strings, and a typed reference to a RABBIT_QUEUE.
	/// It follows the same field-bag pattern as RABBIT_QUEUE and adds no behaviour.
	/// </summary>
	[Serializable]
	public class RABBIT_REDIRECT : IESDataObject
	{
		public const string aRabbitRedirectID = "RabbitRedirectID";
		public const string aResult = "Result";
		public const string aReplyTo = "ReplyTo";
		public const string pRabbitQueue = "RabbitQueue";
		public const string ObjectDescription = "Настройка переадресаций пакетов RabbitMQ";
		public const string _Entity = "IES.RABBIT_REDIRECT";
		/// <summary>
		/// The literal passed to base must stay equal to _Entity, which GetInstance uses.
		/// </summary>
		public RABBIT_REDIRECT() : base("IES.RABBIT_REDIRECT")
		{}

		protected RABBIT_REDIRECT(string DataName) : base(DataName) 
		{}

		protected RABBIT_REDIRECT(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{}

		protected RABBIT_REDIRECT(SerializationInfo info, StreamingContext context) : base(info, context)
		{}

		protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			return new RABBIT_REDIRECT(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new RABBIT_REDIRECT(base.DataName);
		}

		/// <summary>
		/// The key is a GuidField, read through the same name-keyed lookup as the string fields.
		/// </summary>
		public GuidField RabbitRedirectID { get { return (GuidField)base.Fields[aRabbitRedirectID]; } }
		public StringField Result { get { return (StringField)base.Fields[aResult]; } }
		public StringField ReplyTo { get { return (StringField)base.Fields[aReplyTo]; } }

		/// <summary>
		/// Reference property: the getter casts the stored Value, so a null value comes back as
		/// null, and the setter writes the queue object itself into the field.
		/// </summary>
		public RABBIT_QUEUE RabbitQueue
		{
			get { return (RABBIT_QUEUE)this.Fields[pRabbitQueue].Value; }
			set { this.Fields[pRabbitQueue].Value = value; }
		}


		/// <summary>
		/// Same apartment routing as RABBIT_QUEUE.GetInstance; a null apartment falls back to the
		/// inherited static lookup.
		/// </summary>
		public static RABBIT_REDIRECT GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null)
				return (RABBIT_REDIRECT)GetInstance(_Entity, isNew);
			else
				return (RABBIT_REDIRECT)apartment.GetInstance(_Entity, isNew);
		}

		public static RABBIT_REDIRECT GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null)
				return (RABBIT_REDIRECT)GetInstance(_Entity, primaryKey);
			else
				return (RABBIT_REDIRECT)apartment.GetInstance(_Entity, primaryKey);
		}
		
		/// <summary>
		/// Path steps for these attributes, including the sip step for the RabbitQueue reference.
		/// </summary>
		public static readonly StepString siaRabbitRedirectID = new StepString("RabbitRedirectID");
		public static readonly StepString siaResult = new StepString("Result");
		public static readonly StepString siaReplyTo = new StepString("ReplyTo");
		public static readonly StepString sipRabbitQueue = new StepString("RabbitQueue");
	}
}
namespace IXRARIX.Entities
{
	using System;
	using System.Runtime.Serialization;
	using GEst.Common;
	using GEst.Common.Fields;
	using GEst.Common.Collections;
	using GEst.Expression;

	/// <summary>
	/// Settings record with a ProcessNames string, an IsActive flag, a reference to
	/// COMPANY_SETTINGS and a RecalcSettingsSteps child list.
	/// </summary>
	[Serializable]
	public class RECALC_SETTINGS : IESDataObject
	{
		public const string aRecalcSettingsID = "RecalcSettingsID";
		public const string aProcessNames = "ProcessNames";
		public const string aIsActive = "IsActive";
		public const string pCompanySettings = "CompanySettings";
		public const string cRecalcSettingsSteps = "RecalcSettingsSteps";
		public const string ObjectDescription = "Настройки перерасчета";
		public const string _Entity = "IES.RECALC_SETTINGS";
		/// <summary>
		/// As in the other classes, the constructor literal duplicates _Entity.
		/// </summary>
		public RECALC_SETTINGS() : base("IES.RECALC_SETTINGS")
		{}

		protected RECALC_SETTINGS(string DataName) : base(DataName) 
		{}

		protected RECALC_SETTINGS(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{}

		protected RECALC_SETTINGS(SerializationInfo info, StreamingContext context) : base(info, context)
		{}

		protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			return new RECALC_SETTINGS(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new RECALC_SETTINGS(base.DataName);
		}
		
		public GuidField RecalcSettingsID { get { return (GuidField)base.Fields[aRecalcSettingsID]; } }
		public StringField ProcessNames { get { return (StringField)base.Fields[aProcessNames]; } }
		public BoolField IsActive { get { return (BoolField)base.Fields[aIsActive]; } }

		/// <summary>
		/// Owning company settings, read and written as a typed reference through Fields; a null
		/// value reads back as null.
		/// </summary>
		public COMPANY_SETTINGS CompanySettings
		{
			get { return (COMPANY_SETTINGS)this.Fields[pCompanySettings].Value; }
			set { this.Fields[pCompanySettings].Value = value; }
		}
		/// <summary>
		/// Child collection read from the same Fields bag by the c-prefixed name.
		/// </summary>
		public ChildList RecalcSettingsSteps { get { return (ChildList)base.Fields[cRecalcSettingsSteps]; } }

		/// <summary>
		/// Creates or obtains an instance according to isNew, routed through the Apartment when one
		/// is given.
		/// </summary>
		public static RECALC_SETTINGS GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null)
				return (RECALC_SETTINGS)GetInstance(_Entity, isNew);
			else
				return (RECALC_SETTINGS)apartment.GetInstance(_Entity, isNew);
		}

		public static RECALC_SETTINGS GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null)
				return (RECALC_SETTINGS)GetInstance(_Entity, primaryKey);
			else
				return (RECALC_SETTINGS)apartment.GetInstance(_Entity, primaryKey);
		}
		
		/// <summary>
		/// Path steps for these attributes; sip and sic mark the reference and the child list.
		/// </summary>
		public static readonly StepString siaRecalcSettingsID = new StepString("RecalcSettingsID");
		public static readonly StepString siaProcessNames = new StepString("ProcessNames");
		public static readonly StepString siaIsActive = new StepString("IsActive");
		public static readonly StepString sipCompanySettings = new StepString("CompanySettings");
		public static readonly StepString sicRecalcSettingsSteps = new StepString("RecalcSettingsSteps");
	}
}
namespace IXRARIX.Entities
{
	using System;
	using System.Runtime.Serialization;
	using GEst.Common;
	using GEst.Common.Fields;
	using GEst.Common.Collections;
	using GEst.Expression;

	/// <summary>
	/// One step of a recalculation setup: a RecalcLexem string, an integer Order and a reference to
	/// its RECALC_SETTINGS.
	/// </summary>
	[Serializable]
	public class RECALC_SETTINGS_STEP : IESDataObject
	{
		public const string aRecalcSettingsStepID = "RecalcSettingsStepID";
		public const string aRecalcLexem = "RecalcLexem";
		public const string aOrder = "Order";
		public const string pRecalcSettings = "RecalcSettings";
		public const string ObjectDescription = "Шаг настройки перерасчета";
		public const string _Entity = "IES.RECALC_SETTINGS_STEP";
		public RECALC_SETTINGS_STEP() : base("IES.RECALC_SETTINGS_STEP")
		{}

		protected RECALC_SETTINGS_STEP(string DataName) : base(DataName) 
		{}

		protected RECALC_SETTINGS_STEP(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{}

		protected RECALC_SETTINGS_STEP(SerializationInfo info, StreamingContext context) : base(info, context)
		{}

		protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			return new RECALC_SETTINGS_STEP(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new RECALC_SETTINGS_STEP(base.DataName);
		}
		
		public GuidField RecalcSettingsStepID { get { return (GuidField)base.Fields[aRecalcSettingsStepID]; } }
		public StringField RecalcLexem { get { return (StringField)base.Fields[aRecalcLexem]; } }
		/// <summary>
		/// Order is an IntField; this class does not check it for uniqueness or sort steps by it.
		/// </summary>
		public IntField Order { get { return (IntField)base.Fields[aOrder]; } }

		/// <summary>
		/// Reference to the parent RECALC_SETTINGS, cast on read and stored as given on write.
		/// </summary>
		public RECALC_SETTINGS RecalcSettings
		{
			get { return (RECALC_SETTINGS)this.Fields[pRecalcSettings].Value; }
			set { this.Fields[pRecalcSettings].Value = value; }
		}


		/// <summary>
		/// Same GetInstance routing as the other entities in this namespace.
		/// </summary>
		public static RECALC_SETTINGS_STEP GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null)
				return (RECALC_SETTINGS_STEP)GetInstance(_Entity, isNew);
			else
				return (RECALC_SETTINGS_STEP)apartment.GetInstance(_Entity, isNew);
		}

		public static RECALC_SETTINGS_STEP GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null)
				return (RECALC_SETTINGS_STEP)GetInstance(_Entity, primaryKey);
			else
				return (RECALC_SETTINGS_STEP)apartment.GetInstance(_Entity, primaryKey);
		}
		
		public static readonly StepString siaRecalcSettingsStepID = new StepString("RecalcSettingsStepID");
		public static readonly StepString siaRecalcLexem = new StepString("RecalcLexem");
		public static readonly StepString siaOrder = new StepString("Order");
		public static readonly StepString sipRecalcSettings = new StepString("RecalcSettings");
	}
}
namespace IXRARIX.Entities
{
	using System;
	using System.Runtime.Serialization;
	using GEst.Common;
	using GEst.Common.Fields;
	using GEst.Common.Collections;
	using GEst.Expression;

	/// <summary>
	/// Remote server record with IP, EndpointName, Name, an IsActive flag and a RemoteServersLinks
	/// child list.
	/// </summary>
	[Serializable]
	public class REMOTE_SERVERS : IESDataObject
	{
		public const string aRemoteServersID = "RemoteServersID";
		public const string aIP = "IP";
		public const string aEndpointName = "EndpointName";
		public const string aIsActive = "IsActive";
		public const string aName = "Name";
		public const string cRemoteServersLinks = "RemoteServersLinks";
		public const string ObjectDescription = "Удаленный сервер";
		public const string _Entity = "IES.REMOTE_SERVERS";
		public REMOTE_SERVERS() : base("IES.REMOTE_SERVERS")
		{}

		protected REMOTE_SERVERS(string DataName) : base(DataName) 
		{}

		protected REMOTE_SERVERS(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{}

		protected REMOTE_SERVERS(SerializationInfo info, StreamingContext context) : base(info, context)
		{}

		protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			return new REMOTE_SERVERS(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new REMOTE_SERVERS(base.DataName);
		}
		
		public GuidField RemoteServersID { get { return (GuidField)base.Fields[aRemoteServersID]; } }
		/// <summary>
		/// IP is stored as a plain string; no parsing or format check is done here.
		/// </summary>
		public StringField IP { get { return (StringField)base.Fields[aIP]; } }
		public StringField EndpointName { get { return (StringField)base.Fields[aEndpointName]; } }
		public BoolField IsActive { get { return (BoolField)base.Fields[aIsActive]; } }
		public StringField Name { get { return (StringField)base.Fields[aName]; } }
		/// <summary>
		/// Child list stored under RemoteServersLinks.
		/// </summary>
		public ChildList RemoteServersLinks { get { return (ChildList)base.Fields[cRemoteServersLinks]; } }

		/// <summary>
		/// Creates or obtains an instance according to isNew; a non-null apartment takes over the
		/// lookup.
		/// </summary>
		public static REMOTE_SERVERS GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null)
				return (REMOTE_SERVERS)GetInstance(_Entity, isNew);
			else
				return (REMOTE_SERVERS)apartment.GetInstance(_Entity, isNew);
		}

		public static REMOTE_SERVERS GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null)
				return (REMOTE_SERVERS)GetInstance(_Entity, primaryKey);
			else
				return (REMOTE_SERVERS)apartment.GetInstance(_Entity, primaryKey);
		}
		
		public static readonly StepString siaRemoteServersID = new StepString("RemoteServersID");
		public static readonly StepString siaIP = new StepString("IP");
		public static readonly StepString siaEndpointName = new StepString("EndpointName");
		public static readonly StepString siaIsActive = new StepString("IsActive");
		public static readonly StepString siaName = new StepString("Name");
		public static readonly StepString sicRemoteServersLinks = new StepString("RemoteServersLinks");
	}
}
namespace IXRARIX.Entities
{
	using System;
	using System.Runtime.Serialization;
	using GEst.Common;
	using GEst.Common.Fields;
	using GEst.Common.Collections;
	using GEst.Expression;

	/// <summary>
	/// Pairs one REMOTE_SERVERS with one F003_MO through two reference properties; apart from its
	/// GUID key it holds no data of its own.
	/// </summary>
	[Serializable]
	public class REMOTE_SERVERS_LINK : IESDataObject
	{
		public const string aRemoteServersLinkID = "RemoteServersLinkID";
		public const string pRemoteServers = "RemoteServers";
		public const string pF003Mo = "F003Mo";
		public const string ObjectDescription = "Связка удаленного сервера и МО";
		public const string _Entity = "IES.REMOTE_SERVERS_LINK";
		public REMOTE_SERVERS_LINK() : base("IES.REMOTE_SERVERS_LINK")
		{}

		protected REMOTE_SERVERS_LINK(string DataName) : base(DataName) 
		{}

		protected REMOTE_SERVERS_LINK(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{}

		protected REMOTE_SERVERS_LINK(SerializationInfo info, StreamingContext context) : base(info, context)
		{}

		protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			return new REMOTE_SERVERS_LINK(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new REMOTE_SERVERS_LINK(base.DataName);
		}
		
		public GuidField RemoteServersLinkID { get { return (GuidField)base.Fields[aRemoteServersLinkID]; } }

		/// <summary>
		/// Referenced server; reading casts the stored Value, so a null value returns null.
		/// </summary>
		public REMOTE_SERVERS RemoteServers
		{
			get { return (REMOTE_SERVERS)this.Fields[pRemoteServers].Value; }
			set { this.Fields[pRemoteServers].Value = value; }
		}

		/// <summary>
		/// Referenced F003_MO, stored and read the same way as RemoteServers.
		/// </summary>
		public F003_MO F003Mo
		{
			get { return (F003_MO)this.Fields[pF003Mo].Value; }
			set { this.Fields[pF003Mo].Value = value; }
		}


		/// <summary>
		/// Same GetInstance routing, cast to REMOTE_SERVERS_LINK.
		/// </summary>
		public static REMOTE_SERVERS_LINK GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null)
				return (REMOTE_SERVERS_LINK)GetInstance(_Entity, isNew);
			else
				return (REMOTE_SERVERS_LINK)apartment.GetInstance(_Entity, isNew);
		}

		public static REMOTE_SERVERS_LINK GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null)
				return (REMOTE_SERVERS_LINK)GetInstance(_Entity, primaryKey);
			else
				return (REMOTE_SERVERS_LINK)apartment.GetInstance(_Entity, primaryKey);
		}
		
		public static readonly StepString siaRemoteServersLinkID = new StepString("RemoteServersLinkID");
		public static readonly StepString sipRemoteServers = new StepString("RemoteServers");
		public static readonly StepString sipF003Mo = new StepString("F003Mo");
	}
}
namespace IXRARIX.Entities
{
	using System;
	using System.Runtime.Serialization;
	using GEst.Common;
	using GEst.Common.Fields;
	using GEst.Common.Collections;
	using GEst.Expression;

	/// <summary>
	/// Search criterion with FieldLexem, xPath and ValueConverterLexem strings, a KeyType choice,
	/// and references to COMPANY_SETTINGS and to an ENTITIES object.
	/// </summary>
	[Serializable]
	public class SEARCH_CRITERIA : IESDataObject
	{
		public const string aSearchSchetID = "SearchSchetID";
		public const string aFieldLexem = "FieldLexem";
		public const string axPath = "xPath";
		public const string aValueConverterLexem = "ValueConverterLexem";
		public const string chKeyType = "KeyType";
		public const string pCompanySettings = "CompanySettings";
		public const string pEntities = "Entities";
		public const string ObjectDescription = "Критерии поиска";
		public const string _Entity = "IES.SEARCH_CRITERIA";
		public SEARCH_CRITERIA() : base("IES.SEARCH_CRITERIA")
		{}

		protected SEARCH_CRITERIA(string DataName) : base(DataName) 
		{}

		protected SEARCH_CRITERIA(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{}

		protected SEARCH_CRITERIA(SerializationInfo info, StreamingContext context) : base(info, context)
		{}

		protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			return new SEARCH_CRITERIA(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new SEARCH_CRITERIA(base.DataName);
		}
		
		/// <summary>
		/// The key property and its attribute constant both use the name SearchSchetID, which the
		/// Fields lookup depends on.
		/// </summary>
		public GuidField SearchSchetID { get { return (GuidField)base.Fields[aSearchSchetID]; } }
		public StringField FieldLexem { get { return (StringField)base.Fields[aFieldLexem]; } }
		public StringField xPath { get { return (StringField)base.Fields[axPath]; } }
		public StringField ValueConverterLexem { get { return (StringField)base.Fields[aValueConverterLexem]; } }
		public ChoiceField KeyType { get { return (ChoiceField)base.Fields[chKeyType]; } }

		public COMPANY_SETTINGS CompanySettings
		{
			get { return (COMPANY_SETTINGS)this.Fields[pCompanySettings].Value; }
			set { this.Fields[pCompanySettings].Value = value; }
		}

		/// <summary>
		/// Typed with the ENTITIES class from the RaldaVia.Entities namespace, so this class needs
		/// that type at compile time.
		/// </summary>
		public RaldaVia.Entities.ENTITIES Entities
		{
			get { return (RaldaVia.Entities.ENTITIES)this.Fields[pEntities].Value; }
			set { this.Fields[pEntities].Value = value; }
		}


		/// <summary>
		/// Creates or obtains an instance according to isNew, routed through the Apartment when one
		/// is given.
		/// </summary>
		public static SEARCH_CRITERIA GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null)
				return (SEARCH_CRITERIA)GetInstance(_Entity, isNew);
			else
				return (SEARCH_CRITERIA)apartment.GetInstance(_Entity, isNew);
		}

		public static SEARCH_CRITERIA GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null)
				return (SEARCH_CRITERIA)GetInstance(_Entity, primaryKey);
			else
				return (SEARCH_CRITERIA)apartment.GetInstance(_Entity, primaryKey);
		}
		
		public static readonly StepString siaSearchSchetID = new StepString("SearchSchetID");
		public static readonly StepString siaFieldLexem = new StepString("FieldLexem");
		public static readonly StepString siaxPath = new StepString("xPath");
		public static readonly StepString siaValueConverterLexem = new StepString("ValueConverterLexem");
		public static readonly StepString sichKeyType = new StepString("KeyType");
		public static readonly StepString sipCompanySettings = new StepString("CompanySettings");
		public static readonly StepString sipEntities = new StepString("Entities");
		/// <summary>
		/// KeyType choice values: eight distinct powers of two from 1 to 128, each a single bit;
		/// for example, 4 is binary 100 and 8 is binary 1000.
		/// </summary>
		public static class _KeyType
		{
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _4 = 4;
			public const int _8 = 8;
			public const int _16 = 16;
			public const int _32 = 32;
			public const int _64 = 64;
			public const int _128 = 128;

		}
		/// <summary>
		/// Runs after base.Initialize and sets KeyType to 0, which equals none of the _KeyType
		/// constants.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			this.KeyType.Value = 0;
		}
	}
}
namespace IXRARIX.Entities
{
	using System;
	using System.Runtime.Serialization;
	using GEst.Common;
	using GEst.Common.Fields;
	using GEst.Common.Collections;
	using GEst.Expression;

	/// <summary>
	/// Record pairing a Name with a SourceAddres string and a COMPANY_SETTINGS reference.
	/// </summary>
	[Serializable]
	public class SERVICE_LINK : IESDataObject
	{
		public const string aServiceLinkID = "ServiceLinkID";
		public const string aName = "Name";
		public const string aSourceAddres = "SourceAddres";
		public const string pCompanySettings = "CompanySettings";
		public const string ObjectDescription = "Наименование и адрес территорий";
		public const string _Entity = "IES.SERVICE_LINK";
		public SERVICE_LINK() : base("IES.SERVICE_LINK")
		{}

		protected SERVICE_LINK(string DataName) : base(DataName) 
		{}

		protected SERVICE_LINK(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{}

		protected SERVICE_LINK(SerializationInfo info, StreamingContext context) : base(info, context)
		{}

		protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			return new SERVICE_LINK(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new SERVICE_LINK(base.DataName);
		}
		
		public GuidField ServiceLinkID { get { return (GuidField)base.Fields[aServiceLinkID]; } }
		public StringField Name { get { return (StringField)base.Fields[aName]; } }
		/// <summary>
		/// The attribute is spelled SourceAddres in the constant, the property and the StepString
		/// alike; all three must match the stored field name for the lookup to work.
		/// </summary>
		public StringField SourceAddres { get { return (StringField)base.Fields[aSourceAddres]; } }

		/// <summary>
		/// Owning company settings as a typed reference stored in Fields.
		/// </summary>
		public COMPANY_SETTINGS CompanySettings
		{
			get { return (COMPANY_SETTINGS)this.Fields[pCompanySettings].Value; }
			set { this.Fields[pCompanySettings].Value = value; }
		}


		/// <summary>
		/// Same GetInstance routing as the other entities, cast to SERVICE_LINK.
		/// </summary>
		public static SERVICE_LINK GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null)
				return (SERVICE_LINK)GetInstance(_Entity, isNew);
			else
				return (SERVICE_LINK)apartment.GetInstance(_Entity, isNew);
		}

		public static SERVICE_LINK GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null)
				return (SERVICE_LINK)GetInstance(_Entity, primaryKey);
			else
				return (SERVICE_LINK)apartment.GetInstance(_Entity, primaryKey);
		}
		
		public static readonly StepString siaServiceLinkID = new StepString("ServiceLinkID");
		public static readonly StepString siaName = new StepString("Name");
		public static readonly StepString siaSourceAddres = new StepString("SourceAddres");
		public static readonly StepString sipCompanySettings = new StepString("CompanySettings");
	}
}
