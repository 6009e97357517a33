/*
 * Exports unsent OMS account files to the company's exchange folder and flags each one as
 * unloaded. It queries SCHET records, descendants included, whose UnloadToIszl is false or null,
 * together with a ReestrCloseInfo condition and any filter stored in the company settings. Each
 * qualifying file's bytes are written to CommFolder1 under the file's own name, and the number
 * written is the process output.
 */
using IXRARIX.Entities;
using System.IO;
using RaldaVia;
using RaldaVia.Common;

namespace IszlProcesses
{
    class IszlCommunicationStep : ValidationCore.ProcessBase
    {
        public override void Execute(Process process, ProcessOutput processOutput)
        {
            if (process.ProcessType.Name == "IszlCommunicationProcess")
            {
                // Settings come from the first value held in the company settings cache.
                COMPANY_SETTINGS thisCompany = ((CacheBase<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetValues()[0];
                Lexems.EntityQuery sel = new Lexems.EntityQuery();
                sel.IncludeDescendants = true;
                sel.EntityName = "IES.SCHET";
                ConditionGroup path = new ConditionGroup();
                ConditionGroup newPath = new ConditionGroup(ComparisonKind.Or);
                newPath.Add(new FieldCondition(SCHET.siaUnloadToIszl, new ConstantValue(false)));
                newPath.Add(new FieldCondition(SCHET.siaUnloadToIszl, new ConstantValue(null)));
                path.Add(newPath);
                path.Add(new FieldCondition(SCHET.silReestrCloseInfo, new ConstantValue(null), true));

                if (!thisCompany.IszlFilter.IsNull)
                {
                    // IszlFilter is parsed as an expression and added to the same group as the
                    // base conditions.
                    GEst.Expression.Lexem filter = (GEst.Expression.Lexem)ExpressionParser.Parse(thisCompany.IszlFilter.ToString());
                    path.Add(filter);
                }
                sel.Columns = new ColumnSet();
                sel.Columns.Add(new GEst.Expression.Path(new PathSegment[] { SCHET.silSchetFile, RaldaVia.Entities.FILE.siaName }));
                sel.Columns.Add(new GEst.Expression.Path(new PathSegment[] { SCHET.silSchetFile, RaldaVia.Entities.FILE.siaContent }));
                int unloadedCount = 0;
                ((ConditionHolder)sel).Condition = path;
                var EntitiesSet = sel.Execute();
                if (EntitiesSet.Count > 0)
                {
                    foreach (SCHET ent in EntitiesSet)
                    {
                        // MTR_SCHET records, records that are not OMS_SCHET, and records with no
                        // file or empty content are skipped. They stay unflagged and are selected
                        // again on every run.
                        if (!(ent is MTR_SCHET) && ent is OMS_SCHET
                            && ent.SchetFile != null
                            && ent.SchetFile.Content.Value != null
                            && ((byte[])ent.SchetFile.Content.Value).Length != 0)
                        {
                            // File.WriteAllBytes overwrites a file with the same name. The flag is
                            // set only after the write, so a failed write throws before the record
                            // is marked.
                            File.WriteAllBytes(Path.Combine(thisCompany.CommFolder1.ToString(), ent.SchetFile.Name.ToString()), (byte[])ent.SchetFile.Content.Value);
                            ent.UnloadToIszl.Value = true;
                            ent.Update();
                            unloadedCount++;
                        }
                    }
                }
                processOutput.SetOutputData(process, unloadedCount);
            }
        }
    }
}
