/*
 * Runs account (SCHET) operations chosen by the process command. The close and open commands
 * reload the account's close-info and status columns and lock the object. They return early when
 * the status already holds the target value: 1 for close, 0 for open. Recalculation,
 * identification and act-item commands expect a Guid argument and hold the shared per-Guid lock
 * around their stored procedure. A command not matched by the switch does nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using IXRARIX.Entities;

namespace Billing.SchetProcessing
{
	/// <summary>
	/// Процесс, который выполняет операции со счетами:
	/// <para> 1. CloseSchet - закрывает счет и создает для него запись REESTR_CLOSE_INFO. </para>
	/// <para> 2. SetHoldDate - проставляет дату удержания по акту или случаям. </para>
	/// <para> 3. OpenSchet - открывает счет и отвязывает от него REESTR_CLOSE_INFO. </para>
	/// <para> 4. SchetRecalc, SchetOuterRecalc, SchetZapIdentification, SchetActItemAdd - 
	/// пересчет, идентификация и добавление случаев в акт по счету. </para>
	/// </summary>
	internal class SchetActionHandler : ValidationCore.ProcessBase
	{
		/// <summary>
		/// The field is static, so every handler instance shares one lock set keyed by account
		/// Guid.
		/// </summary>
		private static readonly KeyedLockManager<Guid> schetLocks = new KeyedLockManager<Guid>( );

		/// <inheritdoc/>
		public override void Execute( RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput )
		{
			// варианты действий
			string cmd = process.Command;
			switch( cmd )
			{
				case "CloseSchet":
					{
						SCHET cheObj = (SCHET)process.Argument;
						SCHET lSCHET = cheObj;
						ColumnSet columns = new ColumnSet( );
						columns.Add( new GEst.Expression.Path( SCHET.silReestrCloseInfo ) );
						columns.Add( new GEst.Expression.Path( SCHET.sichStatus ) );
						// The status is reloaded before the check, so the check runs against
						// stored values rather than those already in memory.
						lSCHET.Reload( columns );
						cheObj.Lock( );
						// An account that is already closed returns here, before a second
						// REESTR_CLOSE_INFO can be created.
						if( cheObj.Status.Value == 1 ) return;
						// The unboxing cast throws unless the parameter holds a DateTime.
						DateTime closeDate = (DateTime)process.GetParameter( "CloseDate" );
						REESTR_CLOSE_INFO reestrCloseInfo = (REESTR_CLOSE_INFO)cheObj.Session.CreateObject( "IES.REESTR_CLOSE_INFO", true );
						cheObj.ReestrCloseInfo = reestrCloseInfo;
						reestrCloseInfo.CloseDate.Value = closeDate;
						cheObj.Status.Value = 1;
						// The new close info is saved before the account that references it.
						reestrCloseInfo.Save( );
						cheObj.Save( );
						// The recalculation runs directly here, whereas OpenSchet only queues it
						// as a sub-process.
						SchetProcesses.RunRecalc( new List<Guid>( )
						{ cheObj.Id } );
					}
					break;
				case "SetHoldDate":
					{
						// The hold date is read before the argument type is checked, so a bad
						// parameter throws for any argument.
						DateTime holdDate = (DateTime)process.GetParameter( "HoldDate" );
						// Argument types are tried in order: outer act, single case, then
						// accomplished group. The first match does the work, and an argument of
						// any other type does nothing.
						OUTER_ACT lOUTER_ACT = process.Argument as OUTER_ACT;
						if( lOUTER_ACT != null )
						{
							Hashtable hashtable = new Hashtable( );
							hashtable.Add( "OuterActID", lOUTER_ACT.Id );
							hashtable.Add( "HoldDate", holdDate );
							DataAccess.ExecuteProcedure( "sp_SetHoldDateByAct", hashtable );
							return;
						}
						SCHET_SLUCH lschetSluch = process.Argument as SCHET_SLUCH;
						if( lschetSluch != null )
						{
							lschetSluch.HoldDate.Value = holdDate;
							lschetSluch.Save( );
							return;
						}
						SCHET_SLUCH_ACCOMPLISHED scheSLUCH_ACCOMPLISHED = process.Argument as SCHET_SLUCH_ACCOMPLISHED;
						if( scheSLUCH_ACCOMPLISHED != null )
						{
							// Each case in the group is saved separately.
							foreach( SCHET_SLUCH lObj in scheSLUCH_ACCOMPLISHED.SchetSluchs )
							{
								lObj.HoldDate.Value = holdDate;
								lObj.Save( );
							}
						}
					}
					break;
				case "OpenSchet":
					{
						SCHET openSCHET = (SCHET)process.Argument;
						SCHET lshet = openSCHET;
						ColumnSet columns = new ColumnSet( );
						columns.Add( new GEst.Expression.Path( SCHET.silReestrCloseInfo ) );
						columns.Add( new GEst.Expression.Path( SCHET.sichStatus ) );
						lshet.Reload( columns );
						openSCHET.Lock( );
						// An account whose status is already 0 is left unchanged.
						if( openSCHET.Status.Value == 0 ) return;
						openSCHET.ReestrCloseInfo = null;
						openSCHET.Status.Value = 0;
						// The open process and a recalculation are queued as sub-processes in that
						// order instead of running now.
						process.AddSubProcess( openSCHET.CreateOpenProcess( ) );
						process.AddSubProcess( SchetProcesses.CreateRecalc( new List<Guid>( )
						{ openSCHET.Id } ) );
					}
					break;
				case "SchetRecalc":
					{
						System.Object lvalue = process.Argument;
						if( lvalue is Guid )
						{
							Guid schetId = (Guid)lvalue;
							// The lock is acquired outside try, so finally releases only a lock
							// that was taken, even when the stored procedure throws.
							schetLocks.Acquire( schetId );
							try
							{
								Hashtable hashtable = new Hashtable( );
								hashtable.Add( "SchetID", schetId );
								DataAccess.ExecuteProcedure( "sp_SchetRecalc", hashtable );
							}
							finally
							{
								schetLocks.Release( schetId );
							}
						}
						else
						{
							throw new System.Exception( "Пересчет счета вызван с неправильными аргументами, ожидается Guid" );
						}
					}
					break;
				case "SchetOuterRecalc":
					{
						System.Object lvalue = process.Argument;
						if( lvalue is Guid )
						{
							Guid schetId = (Guid)lvalue;
							schetLocks.Acquire( schetId );
							try
							{
								Hashtable hashtable = new Hashtable( );
								hashtable.Add( "SchetID", schetId );
								DataAccess.ExecuteProcedure( "sp_SchetWithOuterActRecalc", hashtable );
							}
							finally
							{
								schetLocks.Release( schetId );
							}
						}
						else
						{
							throw new System.Exception( "Пересчет счета вызван с неправильными аргументами, ожидается Guid" );
						}
					}
					break;
				case "SchetZapIdentification":
					{
						System.Object lvalue = process.Argument;
						if( lvalue is Guid )
						{
							Guid schetId = (Guid)lvalue;
							schetLocks.Acquire( schetId );
							try
							{
								Hashtable hashtable = new Hashtable( );
								hashtable.Add( "SchetID", schetId );
								DataAccess.ExecuteProcedure( "sp_SchetZapIdentification", hashtable );
							}
							finally
							{
								schetLocks.Release( schetId );
							}
						}
						else
						{
							throw new System.Exception( "Идентификация счета вызвана с неправильными аргументами, ожидается Guid" );
						}
					}
					break;
				case "SchetActItemAdd":
					{
						System.Object lvalue = process.Argument;
						if( lvalue is Guid )
						{
							Guid schetId = (Guid)lvalue;
							// The act id is read before the lock is taken, so a bad parameter
							// throws without holding the lock.
							Guid schetActId = (Guid)process.GetParameter( "AddSchetActID" );
							schetLocks.Acquire( schetId );
							try
							{
								Hashtable hashtable = new Hashtable( );
								hashtable.Add( "SchetID", schetId );
								hashtable.Add( "SchetActID", schetActId );
								DataAccess.ExecuteProcedure( "sp_SchetActItemAdd", hashtable );
							}
							finally
							{
								schetLocks.Release( schetId );
							}
						}
						else
						{
							throw new System.Exception( "Добавление отказанных случаев в акт, вызвано с неправильными аргументами, ожидается Guid" );
						}
					}
					break;
			}
		}
	}
}
