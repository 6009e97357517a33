/*
 * Declares a record type that adds nothing to RecordBase beyond a public parameterless
 * constructor.
 */
using RaldaVia.SDProcessing;
using IXRARIX;

#pragma warning disable CS1591
namespace App.Data
{
    public class ExtendedRecord : RecordBase
    {
        public ExtendedRecord()
        {
        }
    }
}
