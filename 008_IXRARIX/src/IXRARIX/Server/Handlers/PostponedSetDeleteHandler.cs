/*
 * Specializes the postponed-criteria handler so that matched dependent rows get their delete flag
 * set instead of being removed. It registers on KERNEL_DELETE for the holder's root descriptions,
 * as the postponed-delete handler does. It narrows the base criteria to rows whose delete flag is
 * still false. It also supplies a dialect-specific UPDATE that joins the target table to the
 * temporary table of primary keys that the base class fills with SELECT INTO.
 */
using System.Data;
using GEst.Client;
using GEst.Common;
using GEst.Description;
using GEst.Expression;
using GEst.Parsing;
using GEst.Processes;
using GEst.Server;
using IXRARIX.Entities;
using Configuration = GEst.Server.Configuration;
using IXRARIX.Entities.Holders;
using IXRARIX.Entities.Processes;
using IXRARIX.Server.Holders;
using IXRARIX.Server.Holders.PostponedDelete;
using System;
using System.Collections;
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Server;
using RaldaVia.Server.Holders;
using RaldaVia.SDProcessing;

namespace IXRARIX.Server.Handlers
{
    internal class PostponedSetDeleteHandler : PostponedSettingsCriteriaGeneratorHandler
    {
        public static ComponentKey Key = new ComponentKey("IES", "PostponedSetDeleteHandler");

        public override IList<ComponentKey> GetReferences()
        {
            IList<ComponentKey> result = base.GetReferences();
            result.Add(BaseObjectProcessHandler.Key);

            result.Add(new ComponentKey("IES", "PostponedDeleteEntityHolder"));

            return result;
        }

        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> result = base.GetProcessKeys();

            foreach (IObjectDescription rootDescription in PostponedDeleteEntityHolder.CurrentHolder.RootDescriptions)
            {
                result.Add(new ProcessKey("KERNEL_DELETE", rootDescription.Name));
            }

            return result;
        }

        /// <summary>
        /// Adds a condition that the setting's delete-flag attribute equals false to the base
        /// primary-key and type criteria, so rows already flagged are not selected again. The flag
        /// parameter is appended to the list the base method created.
        /// </summary>
        protected override Criteria GetCriteria(Path path, BaseObject baseObject, PostponedDeleteSetting setting, out List<IDbDataParameter> parameters)
        {
            Criteria result = base.GetCriteria(path, baseObject, setting, out parameters);

            IDbDataParameter flagParam = Parser.Current.CreateParameter("flagParam", false, DbType.Boolean);
            parameters.Add(flagParam);
            result.Add(new Criterion(new StepString(setting.IsDeleteAttribute.Name), new RawSqlLexem(flagParam.ParameterName)));

            return result;
        }

        /// <summary>
        /// Builds an UPDATE that sets the flag for every row whose primary key appears in the
        /// temporary table named by key.TableName; commandText is not used. MSSQL2000 refers to the
        /// table with a # prefix and writes the flag as 1, while POSTGRE uses the bare name and
        /// true. This matches how the base class names the temp table in its SELECT INTO and DROP
        /// commands.
        /// </summary>
        protected override string GetSettingCommand(PostponedDeleteDictionaryKey key, string commandText, PostponedDeleteSetting setting)
        {
            switch (Configuration.SqlDialect)
            {
                case "MSSQL2000":
                    {
                        return
$@"UPDATE t0
                        SET {setting.IsDeleteAttribute.MappingInfo.WrappedName} = 1
                        FROM {setting.ObjectDescription.MappingInfo.DefaultTable.Name} AS t0
                        JOIN #{key.TableName} AS tt ON tt.{setting.ObjectDescription.PrimaryKey.MappingInfo.Name} = t0.{setting.ObjectDescription.PrimaryKey.MappingInfo.Name}
                        WHERE tt.{setting.ObjectDescription.PrimaryKey.MappingInfo.Name} = t0.{setting.ObjectDescription.PrimaryKey.MappingInfo.Name}";
                    }
                case "POSTGRE":
                    {
                        return
$@"UPDATE {setting.ObjectDescription.MappingInfo.DefaultTable.Name} AS t0
                        SET {setting.IsDeleteAttribute.MappingInfo.WrappedName} = true
                        FROM {key.TableName} AS tt
                        WHERE tt.{setting.ObjectDescription.PrimaryKey.MappingInfo.Name} = t0.{setting.ObjectDescription.PrimaryKey.MappingInfo.Name}";
                    }
                // Any other dialect throws here, and the exception propagates out of Prepare
                // before a command is stored.
                default: throw new Exception("Работа с диалектами отличными от postgres и mssql не реализована.(update)");
            }
        }
    }
}
