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
using EntityCollections;
using Changesets;
using ChangeTypes;
namespace Coefficients
{
// TABLE IES.COEFFICIENT_LEXEM_HISTORY
/// <summary>
/// A row of the IES.COEFFICIENT_LEXEM_HISTORY table.
/// </summary>
[Serializable]
public class CoefficientLexemHistory : PersistentObjectBase
{
	/// <summary>
	/// The CoefficientLexemID field.
	/// </summary>
	static public readonly FieldName CoefficientLexemIDField =
		new FieldName( "CoefficientLexemID" );

	/// <summary>
	/// The Condition field.
	/// </summary>
	static public readonly FieldName ConditionField =
		new FieldName( "Condition" );

	/// <summary>
	/// The Code field.
	/// </summary>
	static public readonly FieldName CodeField =
		new FieldName( "Code" );

	/// <summary>
	/// The Name field.
	/// </summary>
	static public readonly FieldName NameField =
		new FieldName( "Name" );

	/// <summary>
	/// The HistoryID field.
	/// </summary>
	static public readonly FieldName HistoryIDField =
		new FieldName( "HistoryID" );

	/// <summary>
	/// The Entities field.
	/// </summary>
	static public readonly FieldName EntitiesField =
		new FieldName( "Entities" );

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
	/// Initializes a new instance of the "CoefficientLexemHistory" class.
	/// </summary>
	public CoefficientLexemHistory()
		: base( "IES.COEFFICIENT_LEXEM_HISTORY" )
	{
	}

	/// <summary>
	/// Initializes a new instance of the "CoefficientLexemHistory" class.
	/// </summary>
	protected CoefficientLexemHistory( string DataName )
		: base( DataName )
	{
	}

	/// <summary>
	/// Initializes a new instance of the "CoefficientLexemHistory" class.
	/// </summary>
	protected CoefficientLexemHistory( ObjectDefinition od,
		Session apartment, object pkValue )
		: base( od, apartment, pkValue )
	{
	}

	/// <summary>
	/// Constructor associated with deserialization.
	/// </summary>
	protected CoefficientLexemHistory( SerializationInfo info, StreamingContext context )
		: base( info, context )
	{
	}

	/// <summary>
	/// Creates a new instance of this entity for the given record.
	/// </summary>
	protected override EntityInstance NewFromRecord( ObjectDefinition f, Session s, object ap )
	{
		// The record definition, session and key go straight to the base constructor, so a loaded
		// row is bound to the session that produced it.
		return new CoefficientLexemHistory( f, s, ap );
	}

	/// <summary>
	/// Creates a new empty instance of this entity.
	/// </summary>
	protected override EntityInstance NewEmpty()
	{
		// Reuses this instance's data name rather than the table literal, so an empty copy keeps
		// the name a subclass passed to the protected constructor.
		return new CoefficientLexemHistory( EntityHelper.GetDataName( this ) );
	}

	/// <summary>
	/// Provides access to the CoefficientLexemID field.
	/// </summary>
	public IdValue CoefficientLexemId
	{
		// Read-only: the ID field object is returned itself, so callers change its value through
		// that object and there is no setter here.
		get { return (IdValue)FieldAccessor.GetField( EntityAccess.GetFields( this ), "CoefficientLexemID" ); }
	}

	/// <summary>
	/// Provides access to the Condition field.
	/// </summary>
	public TextValue Condition
	{
		get { return (TextValue)FieldAccessor.GetField( EntityAccess.GetFields( this ), "Condition" ); }
	}

	/// <summary>
	/// Provides access to the Code field.
	/// </summary>
	public TextValue Code
	{
		get { return (TextValue)FieldAccessor.GetField( EntityAccess.GetFields( this ), "Code" ); }
	}

	/// <summary>
	/// Provides access to the Name field.
	/// </summary>
	public TextValue Name
	{
		get { return (TextValue)FieldAccessor.GetField( EntityAccess.GetFields( this ), "Name" ); }
	}

	/// <summary>
	/// Provides access to the HistoryID field.
	/// </summary>
	public CodeValue HistoryId
	{
		// HistoryId is a CodeValue from SequenceFields, unlike the IdValue of CoefficientLexemId;
		// the cast fails if the field holds another type.
		get { return (CodeValue)FieldAccessor.GetField( EntityAccess.GetFields( this ), "HistoryID" ); }
	}

	/// <summary>
	/// Provides access to the Entities field.
	/// </summary>
	public EntityCollection Entities
	{
		// Reference fields go through ValueConverter to yield the referenced collection, unlike
		// the plain fields above, which return the field object itself.
		get { return (EntityCollection)ValueConverter.ToValue( FieldAccessor.GetField( EntityAccess.GetFields( this ), "Entities" ) ); }
		// Writes through the field object found by name, so the string must match EntitiesField
		// exactly or the lookup misses.
		set { ValueWriter.SetValue( FieldAccessor.GetField( EntityAccess.GetFields( this ), "Entities" ), value ); }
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
	/// Creates a new "CoefficientLexemHistory" object, within the given session if one is supplied.
	/// </summary>
	/// <param name="f">The flag passed on to the factory.</param>
	/// <param name="s">The session to use, or null.</param>
	/// <returns>The newly created "CoefficientLexemHistory" object.</returns>
	static public CoefficientLexemHistory CreateHistory(bool f = true, Session s = null)
	{
		// With no session the entity comes from EntityFactory; with one it comes from
		// EntityLoader, so it belongs to that session.
		if(s == null)
			return (CoefficientLexemHistory)EntityFactory.Create("IES.COEFFICIENT_LEXEM_HISTORY", f);
		else
			return (CoefficientLexemHistory)EntityLoader.Create(s,"IES.COEFFICIENT_LEXEM_HISTORY", f);
	}

	/// <summary>
	/// Loads a "CoefficientLexemHistory" object, within the given session if one is supplied.
	/// </summary>
	/// <param name="f">The value identifying the record.</param>
	/// <param name="s">The session to use, or null.</param>
	/// <returns>The loaded "CoefficientLexemHistory" object.</returns>
	static public CoefficientLexemHistory LoadHistory(object f, Session s = null)
	{
		// LoadHistory without a session goes through EntityCreator, with one through EntityFinder;
		// f is passed on as the key unchanged.
		if(s == null)
			return (CoefficientLexemHistory)EntityCreator.Load("IES.COEFFICIENT_LEXEM_HISTORY", f);
		else
			return (CoefficientLexemHistory)EntityFinder.Load(s,"IES.COEFFICIENT_LEXEM_HISTORY", f);
	}
}
}
