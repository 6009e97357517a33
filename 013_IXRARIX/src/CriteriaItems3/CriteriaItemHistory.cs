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
using SequenceFields;
using DateFields;
using Changesets;
using ChangeTypes;
using CriteriaGroups;
namespace CriteriaItems3
{
// TABLE IES.CRITERIA_ITEM_HISTORY
/// <summary>
/// A row of the IES.CRITERIA_ITEM_HISTORY table.
/// </summary>
[Serializable]
public class CriteriaItemHistory : PersistentObjectBase
{
	/// <summary>
	/// The CriteriaItemID field.
	/// </summary>
	static public readonly FieldName CriteriaItemIDField =
		new FieldName( "CriteriaItemID" );

	/// <summary>
	/// The DateBegin field.
	/// </summary>
	static public readonly FieldName DateBeginField =
		new FieldName( "DateBegin" );

	/// <summary>
	/// The DateEnd field.
	/// </summary>
	static public readonly FieldName DateEndField =
		new FieldName( "DateEnd" );

	/// <summary>
	/// The Description field.
	/// </summary>
	static public readonly FieldName DescriptionField =
		new FieldName( "Description" );

	/// <summary>
	/// The HistoryID field.
	/// </summary>
	static public readonly FieldName HistoryIDField =
		new FieldName( "HistoryID" );

	/// <summary>
	/// The CriteriaGroup field.
	/// </summary>
	static public readonly FieldName CriteriaGroupField =
		new FieldName( "CriteriaGroup" );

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
	/// Initializes a new instance of the "CriteriaItemHistory" class.
	/// </summary>
	public CriteriaItemHistory()
		: base( "IES.CRITERIA_ITEM_HISTORY" )
	{
	}

	/// <summary>
	/// Initializes a new instance of the "CriteriaItemHistory" class.
	/// </summary>
	protected CriteriaItemHistory( string DataName )
		: base( DataName )
	{
	}

	/// <summary>
	/// Initializes a new instance of the "CriteriaItemHistory" class.
	/// </summary>
	protected CriteriaItemHistory( ObjectDefinition od,
		Session apartment, object pkValue )
		: base( od, apartment, pkValue )
	{
	}

	/// <summary>
	/// Constructor associated with deserialization.
	/// </summary>
	protected CriteriaItemHistory( SerializationInfo info, StreamingContext context )
		: base( info, context )
	{
	}

	/// <summary>
	/// Creates a new instance of this entity for the given record.
	/// </summary>
	protected override EntityInstance NewFromRecord( ObjectDefinition f, Session s, object ap )
	{
		// The loader passes the record definition, session and key here; the row stays tied to
		// that session.
		return new CriteriaItemHistory( f, s, ap );
	}

	/// <summary>
	/// Creates a new empty instance of this entity.
	/// </summary>
	protected override EntityInstance NewEmpty()
	{
		// Takes the data name from this instance, so a subclass's table name passes to the empty
		// copy.
		return new CriteriaItemHistory( EntityHelper.GetDataName( this ) );
	}

	/// <summary>
	/// Provides access to the CriteriaItemID field.
	/// </summary>
	public IdValue CriteriaItemId
	{
		// Only a getter: callers change the ID through the returned field object, not by replacing
		// it.
		get { return (IdValue)FieldAccessor.GetField( EntityAccess.GetFields( this ), "CriteriaItemID" ); }
	}

	/// <summary>
	/// Provides access to the DateBegin field.
	/// </summary>
	public DateValue DateBegin
	{
		// DateBegin and DateEnd are read-only DateValue fields; the code sets no order between
		// them.
		get { return (DateValue)FieldAccessor.GetField( EntityAccess.GetFields( this ), "DateBegin" ); }
	}

	/// <summary>
	/// Provides access to the DateEnd field.
	/// </summary>
	public DateValue DateEnd
	{
		get { return (DateValue)FieldAccessor.GetField( EntityAccess.GetFields( this ), "DateEnd" ); }
	}

	/// <summary>
	/// Provides access to the Description field.
	/// </summary>
	public TextValue Description
	{
		get { return (TextValue)FieldAccessor.GetField( EntityAccess.GetFields( this ), "Description" ); }
	}

	/// <summary>
	/// Provides access to the HistoryID field.
	/// </summary>
	public CodeValue HistoryId
	{
		// Resolves to SequenceFields.CodeValue through the using list; adding another namespace
		// that defines CodeValue makes this ambiguous.
		get { return (CodeValue)FieldAccessor.GetField( EntityAccess.GetFields( this ), "HistoryID" ); }
	}

	/// <summary>
	/// Provides access to the CriteriaGroup field.
	/// </summary>
	public CriteriaGroup CriteriaGroup
	{
		// CriteriaGroup comes from the CriteriaGroups namespace, not the CriteriaGroups2 history
		// class; the converter yields the referenced group.
		get { return (CriteriaGroup)ValueConverter.ToValue( FieldAccessor.GetField( EntityAccess.GetFields( this ), "CriteriaGroup" ) ); }
		// Writes the group through the named field, so the string must match CriteriaGroupField.
		set { ValueWriter.SetValue( FieldAccessor.GetField( EntityAccess.GetFields( this ), "CriteriaGroup" ), value ); }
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
	/// Creates a new "CriteriaItemHistory" object, within the given session if one is supplied.
	/// </summary>
	/// <param name="f">The flag passed on to the factory.</param>
	/// <param name="s">The session to use, or null.</param>
	/// <returns>The newly created "CriteriaItemHistory" object.</returns>
	static public CriteriaItemHistory CreateHistory(bool f = true, Session s = null)
	{
		// EntityFactory creates without a session, EntityLoader within s; f is passed to either
		// unchanged and defaults to true.
		if(s == null)
			return (CriteriaItemHistory)EntityFactory.Create("IES.CRITERIA_ITEM_HISTORY", f);
		else
			return (CriteriaItemHistory)EntityLoader.Create(s,"IES.CRITERIA_ITEM_HISTORY", f);
	}

	/// <summary>
	/// Loads a "CriteriaItemHistory" object, within the given session if one is supplied.
	/// </summary>
	/// <param name="f">The value identifying the record.</param>
	/// <param name="s">The session to use, or null.</param>
	/// <returns>The loaded "CriteriaItemHistory" object.</returns>
	static public CriteriaItemHistory LoadHistory(object f, Session s = null)
	{
		// EntityCreator loads without a session, EntityFinder within s; the cast fails if the
		// result is another type.
		if(s == null)
			return (CriteriaItemHistory)EntityCreator.Load("IES.CRITERIA_ITEM_HISTORY", f);
		else
			return (CriteriaItemHistory)EntityFinder.Load(s,"IES.CRITERIA_ITEM_HISTORY", f);
	}
}
}
