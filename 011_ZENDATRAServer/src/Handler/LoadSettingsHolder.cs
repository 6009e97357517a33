/*
 * Manages LOAD_SETTINGS entities stored under the "ZENDATRA.LOAD_SETTINGS" entity name. The
 * constructor binds the holder to that name and publishes itself through a static field. Objects
 * are keyed by name and creation data. FindByRegex queries that entity by name.
 */
using System.Collections.Generic;
using GEst.Common;
using GEst.Common.Holders;
using GEst.Expression;
using ZENDATRA.Entities;

namespace ZENDATRA.Server.Handler
{
    /// <summary>
    /// Обработчик сущностей LOAD_SETTINGS.
    /// </summary>
    internal class LoadSettingsHolder : BaseObjectHolder<string, LOAD_SETTINGS>
    {
        /// <summary>
        /// Reassigned by every constructor run, so it points at the most recently built holder and
        /// stays null until one exists.
        /// </summary>
        public static LoadSettingsHolder CurrentHolder;

        /// <summary>
        /// Конструктор.
        /// </summary>
        public LoadSettingsHolder()
        {
            Description = "";
            base.storedEntity = "ZENDATRA.LOAD_SETTINGS";
            CurrentHolder = this;
        }

        /// <summary>
        /// Создает возвращает список условий для получения сингаллов.
        /// </summary>
        /// <returns>Список сигналов процесса.</returns>
        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> res = GetNotifyKeys();
            // Appended after the notify keys, so the holder also gets signals whose Name is the
            // stored entity name.
            res.Add(new ProcessKey("Name", "ZENDATRA.LOAD_SETTINGS"));
            return res;
        }

        /// <summary>
        /// Создает список атрибутов.
        /// </summary>
        /// <returns>Список атрибутов.</returns>
        protected override PathsCollection GetRequiredAttributes()
        {
            PathsCollection res = base.GetRequiredAttributes();
            res.Add(Step.All);
            return res;
        }

        /// <summary>
        /// Возвращает ключь обьекта.
        /// </summary>
        /// <returns>Ключ обьекта.</returns>
        protected override string GetHashKey(LOAD_SETTINGS bo)
        {
            // Joins name and creation data with a hyphen, e.g. name "Daily" with creation data 2
            // gives "Daily-2"; records sharing both values share a key.
            return string.Format("{0}-{1}", bo.Name.Value, bo.CreateData.Value);
        }

        public List<LOAD_SETTINGS> FindByRegex(ConstOperand param)
        {
            List<LOAD_SETTINGS> res = new List<LOAD_SETTINGS>();
            Query q = new Query(storedEntity);
            Criterion c = new Criterion(
                new Path(new StepAs(storedEntity), LOAD_SETTINGS.siaName),
                param,
                CriterionOperator.LIKE);
            q.ReturnAttributes = new PathsCollection(LOAD_SETTINGS.siaName);
            q.Condition = c;

            QueryResult qr = q.Run();

            foreach (BaseObject bo in qr)
            {
                // Result objects of other types are skipped; with no matches an empty list is
                // returned, never null.
                if (bo is LOAD_SETTINGS entity)
                {
                    res.Add(entity);
                }

            }
            
            return res;
        }
    }
}
