/*
 * Extends the base postponed-delete handler to the "DeleteEntityByOrderProcess" process. It treats
 * a criterion path as ignorable only when every step of it is a cascade parent link. It also
 * builds a dialect-specific DELETE that removes rows matching a temporary key table by primary
 * key. PostponedDeleteDictionaryKey orders these tables by Order and then by TableName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GEst.Common;
using GEst.Description;
using GEst.Expression;
using GEst.Server;
using IXRARIX.Entities;
using Configuration = GEst.Server.Configuration;
using IXRARIX.Server.Holders.PostponedDelete;
using RaldaVia.Common;
using RaldaVia.Extensions;
using RaldaVia.Expressions;

namespace IXRARIX.Server.Handlers
{
    /// <summary>
    /// Обработчик процесса отложенного удаления с сортировкой
    /// </summary>
    internal class PostponedDeleteEntityByOrderHandler : PostponedSettingsCriteriaGeneratorHandler
    {
        

        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> keys = base.GetProcessKeys();

            // The keys inherited from the base handler are kept, and this process name is added to
            // them.
            keys.Add(new ProcessKey("DeleteEntityByOrderProcess"));

            return keys;
        }

        /// <summary>
        /// Игнорировать критерий, подходящий по сложному пути?
        /// </summary>
        /// <param name="path">Путь отбора</param>
        /// <param name="setting">Настройка удаления по предикату</param>
        /// <returns>Игнорировать?</returns>
        protected override bool IgnorePath(Path path, PostponedDeleteSetting setting)
        {
            // A null or empty path is never ignored.
            if (path == null || path.Count == 0)
            {
                return false;
            }

            IObjectDescription objectDesc = setting.ObjectDescription;

            // Each step must resolve to a parent attribute with a Cascade constraint; the
            // description then advances to that step's result. Any other step, or a missing
            // description, returns false at once.
            for (int i = 0; i < path.Count; i++)
            {
                IParentAttributeDescription attrDesc = objectDesc == null ? null : BaseObject.GetAttributeDescription(objectDesc, new Path(path[i]), true) as IParentAttributeDescription;
                if(attrDesc?.MappingInfo.ParentConstraintType == null || attrDesc?.MappingInfo.ParentConstraintType != DbConstraintType.Cascade)
                {
                    return false;
                }

                objectDesc = path[i].GetResultDescription(objectDesc);
            }
            // Reached only when every step cascades; for example, a two-step path with both links
            // set to Cascade is ignored.
            return true;
        }

        protected override string GetSettingCommand(PostponedDeleteDictionaryKey key, string commandText, PostponedDeleteSetting setting)
        {
            switch (Configuration.SqlDialect)
            {
                // On MSSQL the key table is a temp table, hence the '#' prefix, joined on the
                // entity's primary key column.
                case "MSSQL2000":
                    return $@"DELETE t0 FROM {setting.ObjectDescription.MappingInfo.DefaultTable.Name} AS t0
                        JOIN #{key.TableName} AS tt ON tt.{setting.ObjectDescription.PrimaryKey.MappingInfo.Name} = t0.{setting.ObjectDescription.PrimaryKey.MappingInfo.Name}
                        WHERE t0.{setting.ObjectDescription.PrimaryKey.MappingInfo.Name} = tt.{setting.ObjectDescription.PrimaryKey.MappingInfo.Name}";
                case "POSTGRE":
                    // On Postgres the key table is named without '#' and joined through USING on
                    // the primary key column.
                    return $@"DELETE FROM {setting.ObjectDescription.MappingInfo.DefaultTable.Name} AS t0
                        USING {key.TableName} AS tt
                        WHERE t0.{setting.ObjectDescription.PrimaryKey.MappingInfo.Name} = tt.{setting.ObjectDescription.PrimaryKey.MappingInfo.Name}";
                default:
                    // Dialects other than these two are rejected with an exception.
                    throw new Exception("Работа с диалектами отличными от postgres и mssql не реализована.(delete)");
            }
        }
    }

    #region Класс с ключом в словаре

    // см алгоритм в конструкторе PostponedDeleteEntityByOrderProcess
    // порядок важен, это нужная сортировка при удалении
    internal struct PostponedDeleteDictionaryKey : IComparable
    {
        public PostponedDeleteDictionaryKey(int order, string tableName)
        {
            Order     = order;
            TableName = tableName;
        }

        /// <summary>
        /// The other key is compared to this one, so the order is reversed. If this Order is 1 and
        /// the other is 2, 2.CompareTo(1) = 1 and higher Order sorts first; equal Orders fall back
        /// to TableName in the same reversed way.
        /// </summary>
        public int CompareTo(Object obj)
        {
            PostponedDeleteDictionaryKey key = (PostponedDeleteDictionaryKey)obj;
            if (key.Order.CompareTo(Order) == 0)
                return key.TableName.CompareTo(TableName);
            else
                return key.Order.CompareTo(Order);
        }

        /// <summary>
        /// Equality needs both Order and TableName to match, which agrees with CompareTo returning
        /// 0.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is PostponedDeleteDictionaryKey))
                return false;
            PostponedDeleteDictionaryKey objkey = (PostponedDeleteDictionaryKey)obj;

            return Order.Equals(objkey.Order) && TableName.Equals(objkey.TableName);
        }

        public override int GetHashCode()
        {
            // Equal keys have equal Order and TableName, so their XORed hashes also match.
            return Order.GetHashCode() ^ TableName.GetHashCode();
        }

        public int Order;
        /// <summary>
        /// TableName is also the key table name put into the DELETE built by GetSettingCommand.
        /// </summary>
        public string TableName;
    }
    #endregion Класс с ключом в словаре
}
