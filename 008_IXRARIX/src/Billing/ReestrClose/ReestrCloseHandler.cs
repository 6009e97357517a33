/*
 * Holds two helpers for close-info records. ApplyReestrCloseSettings fills in an empty close date
 * and copies the client user details from DBEnvironment. FormatWords capitalises each word of a
 * string, treating spaces and hyphens as word separators.
 */
using System;

using RaldaVia.Common;

using IXRARIX.Entities;

namespace Billing.ReestrClose
{
	internal class ReestrCloseHandler : ValidationCore.ProcessBase
	{
		internal static void ApplyReestrCloseSettings( CalcContext context )
		{
			// The context is cast through object, so a context that is not a REESTR_CLOSE_INFO
			// throws InvalidCastException.
			var thisObj = (IXRARIX.Entities.REESTR_CLOSE_INFO)(object)context;
			if( thisObj.CloseDate.IsNull )
			{
				thisObj.CloseDate.Value = DateTime.Now;
			}
			// The user values are copied only when non-null, so a null environment value keeps
			// whatever the record already holds.
			if( DBEnvironment.Instance( ).ApplicationClientUserDescription != null )
			{
				thisObj.UserDescription = DBEnvironment.Instance( ).ApplicationClientUserDescription;
			}
			if( DBEnvironment.Instance( ).ApplicationClientDBUser != null )
			{
				thisObj.DBUser = DBEnvironment.Instance( ).ApplicationClientDBUser;
			}
		}
		internal static string FormatWords( string s )
		{
			if( s != null )
			{
				// After trimming, an empty string becomes null and one character is just
				// uppercased.
				s = s.Trim( spaces );
				if( s.Length == 0 )
				{
					return null;
				}
				if( s.Length == 1 )
				{
					s = s.ToUpper( );
				}
				else
				{
					int startIndex = 0;
					int index = 0;
					string result = string.Empty;
					do
					{
						// Trace "anna-maria smith": "Anna-" at index 4, then "Maria " at 10, then
						// index -1 takes the else branch to append "Smith".
						index = s.IndexOfAny( spaces, startIndex );
						// With doubled separators, the second one matches startIndex and is
						// skipped, so "a  b" becomes "A B".
						if( index != startIndex )
						{
							if( index > 0 )
							{
								char separator = s[index];
								string word = s.Substring( startIndex, index - startIndex );
								result += char.ToUpper( word.Trim( )[0] ).ToString( ) + s.Substring( startIndex + 1, index - startIndex - 1 ).Trim( ).ToLower( ) + separator.ToString( );
							}
							else
							{
								result += char.ToUpper( s.Substring( startIndex ).Trim( )[0] ).ToString( ) + s.Substring( startIndex + 1 ).ToLower( );
							}
						}
						// The last word sets index to -1, which ends the loop.
						startIndex = index + 1;
					}
					while( index > 0 );
					return result;
				}
			}
			return s;
		}
		private static char[] spaces = { ' ', '-' };
	}
}
