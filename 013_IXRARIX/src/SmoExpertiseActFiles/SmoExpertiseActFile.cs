/*
 * Typed access to records of data kind "IES.SMO_EXPERTISE_ACT_FILE": each property looks up a
 * named field in the instance's field set and casts it. Status is read-only, while the link to its
 * SmoExpertiseAct can also be set. The static FieldName keys carry the same names for building
 * column sets, and StatusKey is read here and by SmoExpertiseAct.GetPermissions. Find and
 * FindByKey choose a lookup path by whether a Session is passed.
 */
using System;
using System.Runtime.Serialization;

using Archiving;
using Columns;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using FileEntities;
using Parameters;
using References;
using Runtime2;
using SmoExpertiseActs;
using Validation;
using Validation.Contexts;

namespace SmoExpertiseActFiles
{
    [Serializable]
    public class SmoExpertiseActFile : FileEntityBase
    {
        /// <summary>
        /// Assigned in the static constructor, which C# runs before any access to this field,
        /// including the one from SmoExpertiseAct.GetPermissions.
        /// </summary>
        public static readonly FieldName StatusKey;
        public static readonly FieldName SmoExpertiseActKey;

        public SmoExpertiseActFile() : base("IES.SMO_EXPERTISE_ACT_FILE")
        {}
        
        protected SmoExpertiseActFile(string DataName) : base(DataName)
        {}
        
        protected SmoExpertiseActFile(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
        {}
        
        protected SmoExpertiseActFile(SerializationInfo info, StreamingContext context) : base(info, context)
        {}

		/// <summary>
		/// Returns the concrete subclass, so instances made through this hook can be cast to
		/// SmoExpertiseActFile in Find and FindByKey.
		/// </summary>
		protected override EntityInstance CreateNew( ObjectDefinition f, Session s, object ap )
		{
			return new SmoExpertiseActFile(f, s, ap);
		}

		protected override EntityInstance CreateClone()
		{
			return new SmoExpertiseActFile(EntityHelper.GetDataName(this));
		}

		public Values.Enums.CodeValue Status
        {
             // The field name "Status" must match StatusKey. A stored value of another type makes
             // the cast throw InvalidCastException, while null passes through as null.
             get { return (Values.Enums.CodeValue)FieldAccessor.GetValue(EntityAccess.GetFields(this), "Status"); }
        }

		public SmoExpertiseAct SmoExpertiseAct
        {
             get { return (SmoExpertiseAct)ValueConverter.ToEntity(FieldAccessor.GetValue(EntityAccess.GetFields(this), "SmoExpertiseAct")); }
            set { ValueWriter.SetValue(FieldAccessor.GetValue(EntityAccess.GetFields(this), "SmoExpertiseAct"), value); }
        }
        
        /// <summary>
        /// Without a Session the lookup goes through EntityFactory, and with one it goes through
        /// EntityLoader inside that session; forModification is passed on unchanged.
        /// </summary>
        public static SmoExpertiseActFile Find( bool forModification = true, Session s = null )
        {
            if( s == null )
				return (SmoExpertiseActFile)EntityFactory.GetInstance( "IES.SMO_EXPERTISE_ACT_FILE", forModification );

			return (SmoExpertiseActFile)EntityLoader.GetInstance( s, "IES.SMO_EXPERTISE_ACT_FILE", forModification );
		}
		
		public static SmoExpertiseActFile FindByKey( object primaryKeyValue, Session s = null )
		{
            if( s == null )
                return (SmoExpertiseActFile)EntityCreator.GetByKey( "IES.SMO_EXPERTISE_ACT_FILE", primaryKeyValue );

			return (SmoExpertiseActFile)EntityFinder.GetByKey( s, "IES.SMO_EXPERTISE_ACT_FILE", primaryKeyValue );
        }
  
        public override ValidationResult GetPermissions( ValidationContext context )
        {
			ValidationResult result = QueryBuilder.Build( this, context );
			// For an ArchiveRule context the entity name and the Status column are added to the
			// result built by QueryBuilder; every other context gets that result as built.
			if (context is ArchiveRule)
			    PropertyAdder.AddColumns( result, new ColumnSet( new ParameterValue[] { new EntityNameRef("IES.SMO_EXPERTISE_ACT_FILE"), StatusKey } ) );
			return result;
        }

        static SmoExpertiseActFile()
        {
            StatusKey = new FieldName("Status");
            SmoExpertiseActKey = new FieldName("SmoExpertiseAct");
        }
	}
}
