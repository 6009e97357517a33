global using System;
global using System.Collections.Generic;
global using System.Linq;
global using GEst.Common;
global using TraceWrapper = RaldaVia.Common.TraceWrapper;
global using IES = IXRARIX;
global using Utilities = RaldaVia.Common.Utilities;
