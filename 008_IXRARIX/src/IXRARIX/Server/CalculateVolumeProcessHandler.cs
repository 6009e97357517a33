/*
 * Declares a sealed handler whose empty constructor adds nothing to BaseHandler, so all of its
 * behaviour comes from the base class.
 */
using System.Data.Common;
using GEst.Common;
using GEst.Processes;
using GEst.Server.Processing;
using IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Exceptions;
using RaldaVia.Tools;

// ReSharper disable once CheckNamespace
namespace IXRARIX.Server;
internal sealed class CalculateVolumeProcessHandler : BaseHandler
{
    public CalculateVolumeProcessHandler()
    { 
       
    }
}
