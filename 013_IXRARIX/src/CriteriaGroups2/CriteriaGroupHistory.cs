using System;
using System.Runtime.Serialization;
using Common.Data;
using EntityModels;
using Data2;
using Domain;
using FieldNames;
using Types;
using Runtime2;
using TextFields;
using FlagFields;
using EntityCollections;
using Changesets;
using ChangeTypes;
namespace CriteriaGroups2
{
// TABLE IES.CRITERIA_GROUP_HISTORY
/// <summary>
/// A row of the IES.CRITERIA_GROUP_HISTORY table.
/// </summary>
[Serializable]
public class CriteriaGroupHistory : PersistentObjectBase
{
	/// <summary>
	/// The CriteriaGroupID field.
	/// </summary>
	static public readonly FieldName CriteriaGroupIDField =
		new FieldName( "CriteriaGroupID" );

	/// <summary>
	/// The Name field.
	/// </summary>
	static public readonly FieldName NameField =
		new FieldName( "Name" );

	/// <summary>
	/// The Condition field.
	/// </summary>
	static public readonly FieldName ConditionField =
		new FieldName( "Condition" );

	/// <summary>
	/// The HistoryID field.
	/// </summary>
	static public readonly FieldName HistoryIDField =
		new FieldName( "HistoryID" );

	/// <summary>
	/// The IsActive field.
	/// </summary>
	static public readonly FieldName IsActiveField =
		new FieldName( "IsActive" );

	/// <summary>
	/// The ExpertiseType field.
	/// </summary>
	static public readonly FieldName ExpertiseTypeField =
		new FieldName( "ExpertiseType" );

	/// <summary>
	/// The Entities field.
	/// </summary>
	static public readonly FieldName EntitiesField =
		new FieldName( "Entities" );

	/// <summary>
	/// The ItemEntity field.
	/// </summary>
	static public readonly FieldName ItemEntityField =
		new FieldName( "ItemEntity" );

	/// <summary>
	/// The ChangeType field.
	/// </summary>
	static public readonly FieldName ChangeTypeField =
		new FieldName( "ChangeType" );

	/// <summary>
	/// The Changeset field.
	/// </summary>
	static public readonly FieldName ChangesetField =
		new FieldName( "Changeset" );

	/// <summary>
	/// Initializes a new instance of the "CriteriaGroupHistory" class.
	/// </summary>
	public CriteriaGroupHistory()
		: base( "IES.CRITERIA_GROUP_HISTORY" )
	{
	}

	/// <summary>
	/// Initializes a new instance of the "CriteriaGroupHistory" class.
	/// </summary>
	protected CriteriaGroupHistory( string DataName )
		: base( DataName )
	{
	}

	/// <summary>
	/// Initializes a new instance of the "CriteriaGroupHistory" class.
	/// </summary>
	protected CriteriaGroupHistory( ObjectDefinition od,
		Session apartment, object pkValue )
		: base( od, apartment, pkValue )
	{
	}

	/// <summary>
	/// Constructor associated with deserialization.
	/// </summary>
	protected CriteriaGroupHistory( SerializationInfo info, StreamingContext context )
		: base( info, context )
	{
	}

	/// <summary>
	/// Creates a new instance of this entity for the given record.
	/// </summary>
	protected override EntityInstance NewFromRecord( ObjectDefinition f, Session s, object ap )
	{
		// Binds the new row to the record definition, session and key that the base class supplies
		// while loading.
		return new CriteriaGroupHistory( f, s, ap );
	}

	/// <summary>
	/// Creates a new empty instance of this entity.
	/// </summary>
	protected override EntityInstance NewEmpty()
	{
		// Uses the data name of this instance, so a copy built through the protected string
		// constructor keeps its table name.
		return new CriteriaGroupHistory( EntityHelper.GetDataName( this ) );
	}

	/// <summary>
	/// Provides access to the CriteriaGroupID field.
	/// </summary>
	public IdValue CriteriaGroupId
	{
		// No setter: the returned field object is the one kept in the field set, and it is the
		// only way to change the value.
		get { return (IdValue)FieldAccessor.GetField( EntityAccess.GetFields( this ), "CriteriaGroupID" ); }
	}

	/// <summary>
	/// Provides access to the Name field.
	/// </summary>
	public TextValue Name
	{
		get { return (TextValue)FieldAccessor.GetField( EntityAccess.GetFields( this ), "Name" ); }
	}

	/// <summary>
	/// Provides access to the Condition field.
	/// </summary>
	public TextValue Condition
	{
		get { return (TextValue)FieldAccessor.GetField( EntityAccess.GetFields( this ), "Condition" ); }
	}

	/// <summary>
	/// Provides access to the HistoryID field.
	/// </summary>
	public SequenceFields.CodeValue HistoryId
	{
		// Qualified as SequenceFields.CodeValue because LookupFields also has a CodeValue, used by
		// ExpertiseType below; this file imports neither namespace.
		get { return (SequenceFields.CodeValue)FieldAccessor.GetField( EntityAccess.GetFields( this ), "HistoryID" ); }
	}

	/// <summary>
	/// Provides access to the IsActive field.
	/// </summary>
	public FlagValue IsActive
	{
		get { return (FlagValue)FieldAccessor.GetField( EntityAccess.GetFields( this ), "IsActive" ); }
	}

	/// <summary>
	/// Provides access to the ExpertiseType field.
	/// </summary>
	public LookupFields.CodeValue ExpertiseType
	{
		// ExpertiseType is the LookupFields CodeValue, not the sequence kind used by HistoryId;
		// swapping the two makes the cast fail at run time.
		get { return (LookupFields.CodeValue)FieldAccessor.GetField( EntityAccess.GetFields( this ), "ExpertiseType" ); }
	}

	/// <summary>
	/// Provides access to the Entities field.
	/// </summary>
	public EntityCollection Entities
	{
		// Converts the field to its collection on each read; the setter writes back through the
		// same named field.
		get { return (EntityCollection)ValueConverter.ToValue( FieldAccessor.GetField( EntityAccess.GetFields( this ), "Entities" ) ); }
		set { ValueWriter.SetValue( FieldAccessor.GetField( EntityAccess.GetFields( this ), "Entities" ), value ); }
	}

	/// <summary>
	/// Provides access to the ItemEntity field.
	/// </summary>
	public EntityCollection ItemEntity
	{
		// ItemEntity is a collection field like Entities; the name string must match
		// ItemEntityField for the lookup to find it.
		get { return (EntityCollection)ValueConverter.ToValue( FieldAccessor.GetField( EntityAccess.GetFields( this ), "ItemEntity" ) ); }
		set { ValueWriter.SetValue( FieldAccessor.GetField( EntityAccess.GetFields( this ), "ItemEntity" ), value ); }
	}

	/// <summary>
	/// Provides access to the ChangeType field.
	/// </summary>
	public ChangeType ChangeType
	{
		get { return (ChangeType)ValueConverter.ToValue( FieldAccessor.GetField( EntityAccess.GetFields( this ), "ChangeType" ) ); }
		set { ValueWriter.SetValue( FieldAccessor.GetField( EntityAccess.GetFields( this ), "ChangeType" ), value ); }
	}

	/// <summary>
	/// Provides access to the Changeset field.
	/// </summary>
	public ChangesetValue Changeset
	{
		get { return (ChangesetValue)ValueConverter.ToValue( FieldAccessor.GetField( EntityAccess.GetFields( this ), "Changeset" ) ); }
		set { ValueWriter.SetValue( FieldAccessor.GetField( EntityAccess.GetFields( this ), "Changeset" ), value ); }
	}

	/// <summary>
	/// Creates a new "CriteriaGroupHistory" object, within the given session if one is supplied.
	/// </summary>
	/// <param name="f">The flag passed on to the factory.</param>
	/// <param name="s">The session to use, or null.</param>
	/// <returns>The newly created "CriteriaGroupHistory" object.</returns>
	static public CriteriaGroupHistory CreateHistory(bool f = true, Session s = null)
	{
		// A null session means EntityFactory creates the row outside any session; otherwise
		// EntityLoader creates it within s.
		if(s == null)
			return (CriteriaGroupHistory)EntityFactory.Create("IES.CRITERIA_GROUP_HISTORY", f);
		else
			return (CriteriaGroupHistory)EntityLoader.Create(s,"IES.CRITERIA_GROUP_HISTORY", f);
	}

	/// <summary>
	/// Loads a "CriteriaGroupHistory" object, within the given session if one is supplied.
	/// </summary>
	/// <param name="f">The value identifying the record.</param>
	/// <param name="s">The session to use, or null.</param>
	/// <returns>The loaded "CriteriaGroupHistory" object.</returns>
	static public CriteriaGroupHistory LoadHistory(object f, Session s = null)
	{
		// Without a session the row is loaded by EntityCreator, with one by EntityFinder in that
		// session; f is the key.
		if(s == null)
			return (CriteriaGroupHistory)EntityCreator.Load("IES.CRITERIA_GROUP_HISTORY", f);
		else
			return (CriteriaGroupHistory)EntityFinder.Load(s,"IES.CRITERIA_GROUP_HISTORY", f);
	}

	/// <summary>
	/// Initializes the relations of this entity.
	/// </summary>
	protected override void InitializeRelations()
	{
      // Relations must be set up before their mode is changed, since the mode call reads the
      // relation that Initialize establishes.
      RelationInitializer.Initialize(this);
      // Of the three history classes only this one overrides InitializeRelations and passes false
      // to CollectionModes.SetMode for its relation.
      CollectionModes.SetMode(RelationAccess.GetRelation(this), false);
	}
}

}
