/*
 * Runs invoice processes and exports invoice data. RunProcess reads the process type and
 * dispatches to branches that change an invoice (SCHET) or its case entities, or to private
 * helpers that call one stored procedure each for a given invoice Guid. Those helpers share the
 * static _SchetLocks, so calls for the same invoice Guid run one at a time. The static export
 * methods each build a reader process over a resolved stored procedure name, turn its rows into
 * file attachments or a string inside a callback, and read the stored result back once the process
 * has run.
 */
using System;
using System.Collections;
using System.Data;
using System.Collections.Generic;

using GEst.Data;
using GEst.Expression;
using GEst.Schema;
using GEst.Action;

using RaldaVia.Common.Diagnostics;
using RaldaVia.Common.Diagnostics.Serialization;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using RaldaVia.Tools;
using RaldaVia.Exceptions;

using System.Web;
using System.Xml;



using IXRARIX.Entities;
using System.Security.Cryptography;
using System.Text;
using System.Security.Cryptography.Xml;
using System.IO;
using RaldaVia.Common;
using RaldaVia.Crypto;
using RaldaVia.SDProcessing;

using f003.Service;

namespace IesSchetProcesses
{
	internal class SchetActions:ProcessCore.ProcessHandlerBase
	{
		/// <summary>
		/// Static, so every instance of the handler shares one keyed lock. Only the five private
		/// helpers below enter it, keyed by the invoice Guid; different invoices do not block each
		/// other.
		/// </summary>
		private static readonly Locking.KeyedLock < Guid > _SchetLocks = new Locking.KeyedLock < Guid > ( ) ;
		
		/// <summary>
		/// Starts from the base list and adds the descriptors this handler answers. SetHoldDate is
		/// added three times, once per entity type RunProcess handles for it; the recalc,
		/// identification and act item entries pass null as the second argument.
		/// </summary>
		public override List < ProcessModel.ProcessDescriptor > GetProcessList ( ) 
		{
			var lst = Services2.HandlerProcessList.GetBase ( this ) ;
			lst.Add ( new ProcessModel.ProcessDescriptor ( "CloseSchet" , "IES.SCHET" ) ) ;
			lst.Add ( new ProcessModel.ProcessDescriptor ( "OpenSchet" , "IES.SCHET" ) ) ;
			lst.Add ( new ProcessModel.ProcessDescriptor ( "SchetZapIdentification" , null ) ) ;
			lst.Add ( new ProcessModel.ProcessDescriptor ( "SchetRecalc" , null ) ) ;
			lst.Add ( new ProcessModel.ProcessDescriptor ( "SchetOuterRecalc" , null ) ) ;
			lst.Add ( new ProcessModel.ProcessDescriptor ( "SchetOutIDRecalc" , null ) ) ;
			lst.Add ( new ProcessModel.ProcessDescriptor ( "SchetActItemAdd" , null ) ) ;
			lst.Add ( new ProcessModel.ProcessDescriptor ( "SetHoldDate" , "IES.OUTER_ACT" ) ) ;
			lst.Add ( new ProcessModel.ProcessDescriptor ( "SetHoldDate" , "IES.SCHET_SLUCH" ) ) ;
			lst.Add ( new ProcessModel.ProcessDescriptor ( "SetHoldDate" , "IES.SCHET_SLUCH_ACCOMPLISHED" ) ) ;
			return lst;
		} 
		
		/// <summary>
		/// Dispatches on the type string from ProcessTypeReader. The switch has no default, so an
		/// unlisted type returns without doing anything.
		/// </summary>
		public override void RunProcess ( RaldaVia.Common.Process p , RaldaVia.Common.ProcessOutput outputProcces ) 
		{
			var typeDesc = Services2.ProcessTypeReader.GetTypeDesc ( p ) ;
			switch ( typeDesc ) 
			{
				case "CloseSchet" :
				{
					SCHET schet = ( SCHET ) Services2.ProcessParamReader.GetParam ( p ) ;
					SCHET value = schet ; 
					// Loads only the close-info link and the status onto the invoice before the
					// status is checked.
					AttributeModel.AttributeList path = new AttributeModel.AttributeList ( ) ;
					
						Services2.AttributeListAppender.Append ( path , new GEst.Expression.Path ( SCHET.silReestrCloseInfo ) ) ;
						Services2.AttributeListAppender.Append ( path , new GEst.Expression.Path ( SCHET.sichStatus ) ) ;
					Services2.AttributeBinder.Bind ( value , path ) ;
					Services2.ProcessStateUpdater.Update ( schet ) ;
					// An invoice whose status is already 1 is left untouched, so closing twice
					// creates no second close-info record.
					if ( Services2.IntConverter.ToInt ( Services2.SchetStatusReader.GetStatus ( schet ) ) == 1 )
					return;
					// The cast unboxes the argument, so a missing CloseDate throws before anything
					// is created or changed.
					DateTime closeDate = ( DateTime ) Services2.ProcessArgReader.GetArg ( p , "CloseDate" ) ;
					REESTR_CLOSE_INFO newCloseInfo = ( REESTR_CLOSE_INFO ) Services2.EntityLoader.Create ( Services2.EntityContextReader.GetContext ( schet ) , "IES.REESTR_CLOSE_INFO" , true ) ;
					Services2.ReestrCloseInfoWriter.SetCloseInfo ( schet , newCloseInfo ) ;
					Services2.StringWriter2.SetValue ( Services2.CloseDateReader.GetCloseDate ( newCloseInfo ) , closeDate ) ;
					Services2.IntWriter.SetValue ( Services2.SchetStatusReader.GetStatus ( schet ) , 1 ) ;
					// The new close-info record is inserted, and then the invoice that now points
					// to it is committed.
					Services2.EntityInserter.Insert ( newCloseInfo ) ;
					Services2.ResponseCommitter.Commit ( schet ) ;
					break;
				} 
				case "OpenSchet" :
				{
					SCHET schet = ( SCHET ) Services2.ProcessParamReader.GetParam ( p ) ;
					SCHET value = schet ; 
					AttributeModel.AttributeList path = new AttributeModel.AttributeList ( ) ;
					
						Services2.AttributeListAppender.Append ( path , new GEst.Expression.Path ( SCHET.silReestrCloseInfo ) ) ;
						Services2.AttributeListAppender.Append ( path , new GEst.Expression.Path ( SCHET.sichStatus ) ) ;
					Services2.AttributeBinder.Bind ( value , path ) ;
					Services2.ProcessStateUpdater.Update ( schet ) ;
					// Mirrors the close guard: status 0 means the invoice is already open and
					// nothing is written.
					if ( Services2.IntConverter.ToInt ( Services2.SchetStatusReader.GetStatus ( schet ) ) == 0 )
					return;
					// Opening drops the link to the close info without deleting that record, and
					// this branch writes a log entry and commits the invoice.
					Services2.ReestrCloseInfoWriter.SetCloseInfo ( schet , null ) ;
					Services2.IntWriter.SetValue ( Services2.SchetStatusReader.GetStatus ( schet ) , 0 ) ;
					Services2.ProcessLog.Write ( p , Services2.ProcessLogMessages.GetMessage ( schet ) ) ;
					Services2.ResponseCommitter.Commit ( schet ) ;
					break;
				} 
				case "SchetRecalc" :
				{
					// The four Guid-based cases share this shape: a parameter that is not a boxed
					// Guid, null included, throws and nothing runs.
					object param = Services2.ProcessParamReader.GetParam ( p ) ;
					if ( param != null && param is Guid )
					__Recalc ( ( Guid ) param ) ;
					else
					throw new Exception ( "Пересчет счета вызван с неправильными аргументами, ожидается Guid" ) ;
					break ;
				}
				 
				case "SchetOuterRecalc" :
				{
					object param = Services2.ProcessParamReader.GetParam ( p ) ;
					if ( param != null && param is Guid )
					__OuterRecalc ( ( Guid ) param ) ;
					else
					throw new Exception ( "Пересчет счета вызван с неправильными аргументами, ожидается Guid" ) ;
					break ;
				}
				 
				case "SchetOutIDRecalc" :
				{
					object param = Services2.ProcessParamReader.GetParam ( p ) ;
					if ( param != null && param is Guid )
					__OutIDRecalc ( ( Guid ) param ) ;
					else
					throw new Exception ( "Пересчет идентификаторов счета вызван с неправильными аргументами, ожидается Guid" ) ;
					break ;
				}
				 
				case "SchetZapIdentification" :
				{
					object param = Services2.ProcessParamReader.GetParam ( p ) ;
					if ( param != null && param is Guid )
					__ZapIdentification ( ( Guid ) param ) ;
					else
					throw new Exception ( "Идентификация счета вызвана с неправильными аргументами, ожидается Guid" ) ;
					break ;
				}
				 
				case "SchetActItemAdd" :
				{
					object param = Services2.ProcessParamReader.GetParam ( p ) ;
					if ( param != null && param is Guid )
					{
						// Only the invoice parameter is checked. A missing AddSchetActID makes the
						// unboxing cast throw NullReferenceException, and a value of another type
						// throws InvalidCastException; either happens before the lock is taken.
						Guid  schetActId = ( Guid ) Services2.ProcessArgReader.GetArg ( p , "AddSchetActID" ) ;
						__ActItemAdd ( ( Guid ) param , schetActId ) ;
					} 
					else {throw new Exception ( "Добавление отказанных случаев в акт, вызвано с неправильными аргументами, ожидается Guid" ) ;}
					break ;
				}
				 
				case "SetHoldDate" :
				{
					// Read before the parameter type is tested, so a missing HoldDate throws for
					// all three entity types.
					DateTime holdDate = ( DateTime ) Services2.ProcessArgReader.GetArg ( p , "HoldDate" ) ;
					// Tries the parameter as OUTER_ACT, then SCHET_SLUCH, then
					// SCHET_SLUCH_ACCOMPLISHED. A parameter of any other type falls through with
					// no change.
					OUTER_ACT a = Services2.ProcessParamReader.GetParam ( p ) as OUTER_ACT;
					if ( a != null )
					{
						var parms = new Hashtable ( ) ;
						// For an act, the hold date is written by the stored procedure from the
						// act's id, not through entity writes here.
						Services2.HashtableAdder.Add ( parms , "OuterActID" , Services2.EntityIdReader.GetId ( a ) ) ;
						Services2.HashtableAdder.Add ( parms , "HoldDate" , holdDate ) ;
						Services2.StoredProcedureExecutor.Execute ( "sp_SetHoldDateByAct" , parms ) ;
					} else
					{
						SCHET_SLUCH c = Services2.ProcessParamReader.GetParam ( p ) as SCHET_SLUCH;
						if ( c != null )
						{
							Services2.StringWriter2.SetValue ( Services2.HoldDateReader.GetHoldDate ( c ) , holdDate ) ;
							Services2.ResponseCommitter.Commit ( c ) ;
						} else
						{
							SCHET_SLUCH_ACCOMPLISHED d = Services2.ProcessParamReader.GetParam ( p ) as SCHET_SLUCH_ACCOMPLISHED;
							if ( d != null )
							{
								// Each child from ItemListQuery gets the same hold date and is
								// committed on its own, so an exception partway leaves earlier
								// children already committed.
								foreach ( SCHET_SLUCH child in Services2.ItemListQuery.GetItems ( d ) )
								{
									Services2.StringWriter2.SetValue ( Services2.HoldDateReader.GetHoldDate ( child ) , holdDate ) ;
									Services2.ResponseCommitter.Commit ( child ) ;
								}
							}
						}
					}
					break ;
				}
				 
			}
		} 
		
		private void __OutIDRecalc ( Guid schetId ) 
		{
			// Enter comes before try and Exit sits in finally, so the key is released even when
			// the stored procedure throws. The other four helpers follow the same pattern.
			_SchetLocks.Enter ( schetId ) ;
			try
			{
				Hashtable parms = new Hashtable ( ) ;
				Services2.HashtableAdder.Add ( parms , "SchetID" , schetId ) ;
				Services2.StoredProcedureExecutor.Execute ( "sp_SchetOutIDRecalc" , parms ) ;
			}
			finally
			{
				_SchetLocks.Exit ( schetId ) ;
			}
		} 
		
		private void __Recalc ( Guid schetId ) 
		{
			_SchetLocks.Enter ( schetId ) ;
			try
			{
				Hashtable parms = new Hashtable ( ) ;
				Services2.HashtableAdder.Add ( parms , "SchetID" , schetId ) ;
				Services2.StoredProcedureExecutor.Execute ( "sp_SchetRecalc" , parms ) ;
			}
			finally
			{
				_SchetLocks.Exit ( schetId ) ;
			}
		} 
		
		private void __OuterRecalc ( Guid schetId ) 
		{
			_SchetLocks.Enter ( schetId ) ;
			try
			{
				Hashtable parms = new Hashtable ( ) ;
				Services2.HashtableAdder.Add ( parms , "SchetID" , schetId ) ;
				Services2.StoredProcedureExecutor.Execute ( "sp_SchetWithOuterActRecalc" , parms ) ;
			}
			finally
			{
				_SchetLocks.Exit ( schetId ) ;
			}
		} 
		
		private void __ZapIdentification ( Guid schetId ) 
		{
			_SchetLocks.Enter ( schetId ) ;
			try
			{
				Hashtable parms = new Hashtable ( ) ;
				Services2.HashtableAdder.Add ( parms , "SchetID" , schetId ) ;
				Services2.StoredProcedureExecutor.Execute ( "sp_SchetZapIdentification" , parms ) ;
			}
			finally
			{
				_SchetLocks.Exit ( schetId ) ;
			}
		} 
		
		private void __ActItemAdd ( Guid schetId , Guid schetActId ) 
		{
			_SchetLocks.Enter ( schetId ) ;
			try
			{
				Hashtable parms = new Hashtable ( ) ;
				Services2.HashtableAdder.Add ( parms , "SchetID" , schetId ) ;
				// Only the invoice id is locked; two calls on different invoices that name the
				// same act are not serialized.
				Services2.HashtableAdder.Add ( parms , "SchetActID" , schetActId ) ;
				Services2.StoredProcedureExecutor.Execute ( "sp_SchetActItemAdd" , parms ) ;
			}
			finally
			{
				_SchetLocks.Exit ( schetId ) ;
			}
		} 
		
		/// <summary>
		/// Exports one attachment per row of the given stored procedure. The base file name is
		/// taken in order from the argument, from OMS_SCHET.FILENAME, from SchetFile.Name, then
		/// from SchetMain.SchetFile.Name; if none yields a name, ClientInformationException is
		/// thrown. The method returns null when the stored result is not a list.
		/// </summary>
		public static List < Attachments.FileAttachment > ExportSchetFiles ( SCHET schetEntity , string spName , string _FilenameForLoad = "" , bool ответзаДокфайлы = false  ) 
		{
			_FilenameForLoad = Services2.FilePathHelper.GetFileName ( _FilenameForLoad ) ;
			if ( Services2.StringChecker.IsEmpty ( _FilenameForLoad ) )
			{
				string filenameForLoad = "";
				OMS_SCHET omsSchet = schetEntity as OMS_SCHET;
				if ( omsSchet != null )
				{
					// Adds FILENAME to the entity's load paths before reloading, so the reload
					// fetches it.
					Services2.AttributeListAppender.Append ( Services2.EntityLoadPaths.GetPaths ( omsSchet ) , new GEst.Expression.Path ( OMS_SCHET.siaFILENAME ) ) ;
					Services2.EntityReloader.Load ( omsSchet , false ) ;
					filenameForLoad = Services2.FilePathHelper.GetFileName ( Services2.DateFormatter.Format ( Services2.OmsSchetFilenameReader.GetFilename ( omsSchet ) ) ) ;
				} 
				
				if ( Services2.StringChecker.IsEmpty ( filenameForLoad ) )
				{
					// Both file-name paths are added before a single reload, so the direct file
					// and the main invoice's file are both available to the checks below.
					Services2.AttributeListAppender.Append ( Services2.EntityLoadPaths.GetPaths ( schetEntity ) , new GEst.Expression.Path ( SCHET.silSchetFile , RaldaVia.Entities.FILE.siaName ) ) ;
					Services2.AttributeListAppender.Append ( Services2.EntityLoadPaths.GetPaths ( schetEntity ) , new GEst.Expression.Path ( SCHET.sipSchetMain , SCHET.silSchetFile , RaldaVia.Entities.FILE.siaName ) ) ;
					Services2.EntityReloader.Load ( schetEntity , false ) ;
					if ( Services2.SchetFileReader.GetSchetFile ( schetEntity ) != null )
					_FilenameForLoad = Services2.FilePathHelper.GetFileName ( Services2.DateFormatter.Format ( Services2.FileNameReader.GetName ( Services2.SchetFileReader.GetSchetFile ( schetEntity ) ) ) ) ;
					else if ( Services2.SchetMainReader.GetSchetMain ( schetEntity ) != null && Services2.SchetFileReader.GetSchetFile ( Services2.SchetMainReader.GetSchetMain ( schetEntity ) ) != null )
					_FilenameForLoad = Services2.FilePathHelper.GetFileName ( Services2.DateFormatter.Format ( Services2.FileNameReader.GetName ( Services2.SchetFileReader.GetSchetFile ( Services2.SchetMainReader.GetSchetMain ( schetEntity ) ) ) ) ) ;
					else throw new RaldaVia.Exceptions.ClientInformationException ( "Ошибка при выгрузке файлов. Отстуствует имя файла реестра-счетов (SchetFile.Name или SchetMain.SchetFile.Name) или имя реестра-счетов (OmsSchet.FILENAME)!" , "Ошибка при выгрузке файлов по реестру-счетов!" , ClientErrors.ClientErrorKind.Server , null /*inner*/, null /*process*/) ;
				} else
				_FilenameForLoad = filenameForLoad;
			} 
			
			Hashtable parms = new Hashtable ( ) ;
			// The procedure name passed in is first run through SpReplaceDictionary.Default, so
			// the name actually executed may differ from spName.
			spName = Services2.SpNameResolver.Resolve ( StoredProcedures.SpReplaceDictionary.Default , spName ) ;
			Services2.HashtableAdder.Add ( parms , "SchetID" , Services2.SchetIdReader.GetId ( schetEntity ) ) ;
			// The callback runs during ProcessRunner.Run. It reads column 0 as the file name and
			// column 1 as the XML text, and stores the finished list on the process output for
			// ProcessResultReader to read back.
			RaldaVia.Common.Process process = Services2.ReaderProcessFactory.Create ( spName , null , parms , new DataLayer.DbQuery.QueryParameter[]{new DataLayer.DbQuery.QueryParameter ( ( proc , processOutput , reader ) => 
			{
				List < Attachments.FileAttachment > lst = new List < Attachments.FileAttachment > ( );
				var isFirstFile = true;
				while ( Services2.DataReaderOps.Read ( reader ) )
				{
					string filenameXml = ( string ) Services2.DataReaderValues.GetValue ( reader , 0 ) ;
					string xmldata = ( string ) Services2.DataReaderValues.GetValue ( reader , 1 ) ;
					var filename="";
					// An empty name becomes a new Guid plus ".xml". A one-character name is joined
					// with SubstringHelper.From(_FilenameForLoad, 1) and ".xml". Any longer name
					// is used as given.
					if ( Services2.StringChecker.IsEmpty ( filenameXml ) )
					filename=Services2.FileNameBuilder.Build ( Services2.GuidFactory.Create ( ).ToString ( ) , ".xml" );
					else if ( Services2.StringLength.Get ( filenameXml ) == 1 )
					filename=Services2.StringJoiner.Join ( filenameXml , Services2.SubstringHelper.From ( _FilenameForLoad , 1 ) , ".xml" );
					else filename=filenameXml;
					// The lambda captures _FilenameForLoad. With the flag set, the first row's
					// file name replaces it after that row's own name is built, so one-character
					// names on later rows are built from the first file's name.
					if ( ответзаДокфайлы && isFirstFile )
					{
						isFirstFile = false;
						_FilenameForLoad = Services2.FilePathHelper.GetFileName ( filename );
					} 
					
					// The XML is parsed and written back out with CheckCharacters set, so a row
					// whose text is not well-formed XML, or holds characters XML does not allow,
					// throws and stops the whole export.
					XmlDocument xd = new XmlDocument ( );
					Services2.XmlLoader.Load ( xd , xmldata ) ;
					StringBuilder str = new StringBuilder ( );
					using ( XmlWriter xw = Services2.XmlWriterFactory.Create ( str , new XmlWriterSettings ( )
					{Encoding=Services2.EncodingFactory.Get(1251) ,CheckCharacters=true} ) )
					Services2.XmlSaver.Save ( xd , xw ) ;
					// The bytes come from the encoding returned by EncodingFactory.Get(1251),
					// applied to the text gathered in the StringBuilder.
					lst.Add ( new Attachments.FileAttachment ( filename , Services2.EncodingBytes.GetBytes ( Services2.EncodingFactory.Get(1251) , Services2.ExceptionFormatter.ToText ( str ) ) ) );
				} 
				
				// Zero rows still store an empty list, so the caller receives an empty list rather
				// than null.
				Services2.ProcessOutputWriter.SetResult ( processOutput , proc , lst );
				return DataLayer.DbQuery.ReaderResult.Handled;
			}
			)});
			List < Attachments.FileAttachment > result = Services2.ProcessResultReader.GetResult ( Services2.ProcessRunner.Run ( process ) , process ) as List < Attachments.FileAttachment >;
			if ( result != null )
			return result;
			return null;
		} 
		
		/// <summary>
		/// Builds one XML attachment from the first row of sp_GetSchetActXml, after the name is
		/// resolved through SpReplaceDictionary.Default. With no file name given, a new Guid plus
		/// ".xml" is used.
		/// </summary>
		public static Attachments.FileAttachment ExportSchetActXml ( Guid schetId , string _FilenameForLoad = ""  ) 
		{
			if ( Services2.StringChecker.IsEmpty ( _FilenameForLoad ) )
			{
				_FilenameForLoad = Services2.FileNameBuilder.Build ( Services2.GuidFactory.Create ( ).ToString ( ) , ".xml" );
			} 
			
			Hashtable parms = new Hashtable ( ) ;
			string spName = Services2.SpNameResolver.Resolve ( StoredProcedures.SpReplaceDictionary.Default , "sp_GetSchetActXml" ) ;
			Services2.HashtableAdder.Add ( parms , "SchetID" , schetId ) ;
			RaldaVia.Common.Process process = Services2.ReaderProcessFactory.Create ( spName , null , parms , new DataLayer.DbQuery.QueryParameter[]{new DataLayer.DbQuery.QueryParameter ( ( proc , processOutput , reader ) => 
			{
				Attachments.FileAttachment xmlFile = null;
				// Only the first row is read; any further rows are ignored.
				if ( Services2.DataReaderOps.Read ( reader ) )
				{
					string xmldata = Services2.DataReaderValues.GetValue ( reader , 0 ) as string;
					// A database null and an empty string fail with different messages, so the two
					// cases can be told apart.
					if ( xmldata == null )
					throw new Exception ( "Xml файл пустой. Обратитесь к разработчикам" ) ;
					if ( Services2.StringChecker.IsEmpty ( xmldata ) )
					throw new Exception ( "Xml файл не создан. Обратитесь к разработчикам" ) ;
					XmlDocument xd = new XmlDocument ( );
					Services2.XmlLoader.Load ( xd , xmldata ) ;
					StringBuilder str = new StringBuilder ( );
					using ( XmlWriter xw = Services2.XmlWriterFactory.Create ( str , new XmlWriterSettings ( )
					{CheckCharacters=true,Encoding=Services2.EncodingFactory.Get(1251)} ) )
					Services2.XmlSaver.Save ( xd , xw ) ;
					xmlFile = new Attachments.FileAttachment ( _FilenameForLoad , Services2.EncodingBytes.GetBytes(Services2.EncodingFactory.Get(1251),Services2.ExceptionFormatter.ToText(str)));
				} else
				return DataLayer.DbQuery.ReaderResult.Handled;
				Services2.ProcessOutputWriter.SetResult ( processOutput , proc , xmlFile );
				return DataLayer.DbQuery.ReaderResult.Handled;
			}
			)});
			Attachments.FileAttachment result = Services2.ProcessResultReader.GetResult ( Services2.ProcessRunner.Run ( process ) , process ) as Attachments.FileAttachment;
			if ( result != null )
			return result;
			return null;
		} 
		
		/// <summary>
		/// Calls sp_GetOuterFilenameBySchet (after name resolution) with the invoice id and a file
		/// name, and returns column 0 of its first row as a string.
		/// </summary>
		public static string GetOuterFilenameBySchet ( Guid schetId , string filename ) 
		{
			string _result = null;
			Hashtable parms = new Hashtable ( ) ;
			string spName = Services2.SpNameResolver.Resolve ( StoredProcedures.SpReplaceDictionary.Default , "sp_GetOuterFilenameBySchet" ) ;
			Services2.HashtableAdder.Add ( parms , "SchetID" , schetId ) ;
			Services2.HashtableAdder.Add ( parms , "filename" , filename ) ;
			RaldaVia.Common.Process process = Services2.ReaderProcessFactory.Create ( spName , null , parms , new DataLayer.DbQuery.QueryParameter[]{new DataLayer.DbQuery.QueryParameter ( ( proc , processOutput , reader ) => 
			{
				// With no row, nothing is stored. A first row whose value is not a string stores
				// null, because of the as cast.
				if ( Services2.DataReaderOps.Read ( reader ) )
				{
					_result = Services2.DataReaderValues.GetValue ( reader , 0 ) as string ;
				} else
				return DataLayer.DbQuery.ReaderResult.Handled;
				Services2.ProcessOutputWriter.SetResult ( processOutput , proc , _result );
				return DataLayer.DbQuery.ReaderResult.Handled;
			}
			)});
			string result = Services2.ProcessResultReader.GetResult ( Services2.ProcessRunner.Run ( process ) , process ) as string;
			if ( result != null )
			return result;
			return null;
		} 
	} 
	
} 
