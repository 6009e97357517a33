/*
 * Wraps one record of the WELTELIN.DEL_NORMDOC data set as a typed object, using the same pattern
 * as DeletedHouse. Read-only getters look each field up by its stored name in the record's field
 * collection and cast it to a value wrapper. Load and LoadByKey pick the default or
 * partition-aware loader depending on whether a partition is passed, and the clone and copy
 * overrides return this type. The static constructor builds a PropertyKey for each of the seven
 * field names the getters use.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime;
/// <summary>
/// Класс для работы с сущностью "DEL_NORMDOC" - Нормативный документ
/// <summary>
namespace Weltelin.Deleted.NormDocs
{
    #region Entity DEL_NORMDOC - Нормативный документ
    [Serializable]
    public partial class DeletedNormDoc : EntityBase.DataObjectBase
	{
		#region Constructors
		/// <summary>
		/// Binds the record to "WELTELIN.DEL_NORMDOC". This name must match the one used by Load and
		/// LoadByKey.
		/// </summary>
		public DeletedNormDoc() : base("WELTELIN.DEL_NORMDOC")
		{
		}

		/// <summary>
		/// Lets a derived class bind to another data name; CreateCopy uses it to carry over the
		/// source record's name.
		/// </summary>
		protected DeletedNormDoc(string DataName) : base(DataName)
		{
		}
		
		protected DeletedNormDoc(Domain.ObjectDefinition od, Sessions.Partition apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Deserialization constructor that hands the stored state to the base, so the record is
		/// restored as a DeletedNormDoc.
		/// </summary>
		protected DeletedNormDoc(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		#endregion

		#region Overrides
		protected override Records.DataRecord CreateClone(Domain.ObjectDefinition od, Sessions.Partition apartment, object pkValue)
		{
			// Returning this subclass lets clones made by the base keep the typed properties
			// below.
			return new DeletedNormDoc(od, apartment, pkValue);
		}

		protected override Records.DataRecord CreateCopy()
		{
			// Copies under the data name read from this record, which keeps a name set through the
			// protected constructor.
			return new DeletedNormDoc(DataAccess.EntityCopier.GetDataName(this));
		}
		#endregion
    
		#region Properties
        #region Первичный ключ		
		/// <summary>
        /// Идентификатор нормативного документа		
		/// </summary>
        public Values.GuidValue NormDocId
		{
			get 
			{
				// Field names keep their own casing, "NormDocID" here, and must match the key
				// strings in the static constructor.
				return (Values.GuidValue)DataAccess.FieldAccessor.GetField(DataAccess.AccessorHolder.GetFields(this), "NormDocID");
            }
		}
        #endregion		
        #region Реквизиты		
		/// <summary>
        /// Наименование документа		
		/// </summary>
        public Texts.TextValue DocName
		{
			get 
			{
				return (Texts.TextValue)DataAccess.FieldAccessor.GetField(DataAccess.AccessorHolder.GetFields(this), "DocName");
            }
		}		
		/// <summary>
        /// Дата создания документа		
		/// </summary>
        public Dates.DateValue DocDate
		{
			get 
			{
				return (Dates.DateValue)DataAccess.FieldAccessor.GetField(DataAccess.AccessorHolder.GetFields(this), "DocDate");
            }
		}		
		/// <summary>
        /// Номер документа		
		/// </summary>
        public Texts.TextValue DocNum
		{
			get 
			{
				return (Texts.TextValue)DataAccess.FieldAccessor.GetField(DataAccess.AccessorHolder.GetFields(this), "DocNum");
            }
		}		
		/// <summary>
        /// Тип документа		
		/// </summary>
        public Statuses.SmallIntValue DocType
		{
			get 
			{
				return (Statuses.SmallIntValue)DataAccess.FieldAccessor.GetField(DataAccess.AccessorHolder.GetFields(this), "DocType");
            }
		}		
		/// <summary>
        /// ID образа (внешний файл)		
		/// </summary>
        public Statuses.SmallIntValue DocImgId
		{
			get 
			{
				// DocIMGID is read as a SmallIntValue like DocType, so the cast must match that
				// stored type.
				return (Statuses.SmallIntValue)DataAccess.FieldAccessor.GetField(DataAccess.AccessorHolder.GetFields(this), "DocIMGID");
            }
		}		
		/// <summary>
        /// Статус записи		
		/// </summary>
        public Flags.FlagValue IsDelete
		{
			get 
			{
				return (Flags.FlagValue)DataAccess.FieldAccessor.GetField(DataAccess.AccessorHolder.GetFields(this), "IsDelete");
            }
		}		
        #endregion
		#endregion

        #region Queries
		/// <summary>
		/// A null partition picks TableLoader, otherwise ContextTableLoader; flag defaults to true
		/// and is passed on unchanged.
		/// </summary>
		public static DeletedNormDoc Load(bool flag = true, Sessions.Partition partition = null)
        {
			if (partition == null)
				return (DeletedNormDoc)DataAccess.TableLoader.Load("WELTELIN.DEL_NORMDOC", flag);
			return (DeletedNormDoc)DataAccess.ContextTableLoader.Load(partition, "WELTELIN.DEL_NORMDOC", flag);
		}
        /// <summary>
        /// Finds the record by key through TableFactory or, given a partition, ContextTableFactory;
        /// a null result casts to null.
        /// </summary>
        public static DeletedNormDoc LoadByKey(object key, Sessions.Partition partition = null)
        {
			if (partition == null)
				return (DeletedNormDoc)DataAccess.TableFactory.Find("WELTELIN.DEL_NORMDOC", key);
			return (DeletedNormDoc)DataAccess.ContextTableFactory.Find(partition, "WELTELIN.DEL_NORMDOC", key);
        }
        #endregion

		#region Property keys
		/// <summary>
		/// The seven key strings repeat the getter names exactly, including the "DocIMGID" casing,
		/// and must be kept in step with them.
		/// </summary>
		static DeletedNormDoc()
		{
			NormDocIdKey = new Metadata.PropertyKey("NormDocID"); 
			DocNameKey = new Metadata.PropertyKey("DocName"); 
			DocDateKey = new Metadata.PropertyKey("DocDate");
			DocNumKey = new Metadata.PropertyKey("DocNum");
			DocTypeKey = new Metadata.PropertyKey("DocType");
			DocImgIdKey = new Metadata.PropertyKey("DocIMGID");
			IsDeleteKey = new Metadata.PropertyKey("IsDelete");
		}
		#endregion
	}
	#endregion
}
