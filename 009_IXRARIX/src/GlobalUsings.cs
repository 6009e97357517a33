global using GEst.Common;
