using GEst.Common;
using GEst.Expression;
using RaldaVia.Common;
using System;

namespace IXRARIX.Server
{
    /// <summary>
    /// Данные для обработки договора.
    /// </summary>
    /// <typeparam name="T">
    /// Тип.
    /// </typeparam>
    public class AgreementData<T>: IComparable<AgreementData<T>>
    {
        /// <summary>
        /// Ordered by priority only; data and filters do not take part in comparison.
        /// </summary>
        private T data;
        private Int32 priority;
        private ILexem lexem1;
        private ILexem lexem2;
        /// <summary>
        /// Создает объект
        /// </summary>
        /// <param name="priority">
        /// Приоритет
        /// </param>
        /// <param name="data">
        /// Данные
        /// </param>
        /// <param name="lexem1">
        /// Логические лексемы для фильры.
        /// </param>
        /// <param name="lexem2">
        /// Логические лексемы для фильтра.
        /// </param>
        public AgreementData(Int32 priority, T data, String lexem1, String lexem2)
        {
            this.priority = priority;
            this.data = data;
            // Null or empty strings give a null filter, which Evaluate treats as always passing.
            this.lexem1 = GetLexem(lexem1);
            this.lexem2 = GetLexem(lexem2);
        }
        /// <summary>
        /// Добавляет дополнительные условия ко всем фильтрам текущего объекта
        /// </summary>
        /// <param name="conditional">
        /// Условие в виде лексемы .
        /// </param>
        public void AddAdditionalConditionForAll(ILexem conditional)
        {
            // A null condition leaves both filters unchanged.
            if (conditional != null)
            {
                if (lexem1 != null)
                {
                    // The added condition goes first, followed by the existing filter; a filter
                    // that is null is not created, so an object with no filters stays unfiltered.
                    Criteria crit = new Criteria();
                    crit.Add(conditional);
                    crit.Add(lexem1);

                    lexem1 = crit;

                }
                if (lexem2 != null)
                {
                    Criteria crit = new Criteria();
                    crit.Add(conditional);
                    crit.Add(lexem2);

                    lexem2 = crit;
                }
            }
        }
        /// <summary>
        /// Собирает необходимые пути.
        /// </summary>
        /// <param name="pc">
        /// Коллекция путей.
        /// </param>
        public void CollectRequiredAttributes(PathsCollection pc)
        {
            if (lexem1 != null)
            {
                Utilities.CollectRequiredAttributes(lexem1, pc);
            }
            if (lexem2 != null)
            {
                Utilities.CollectRequiredAttributes(lexem2, pc);
            }
        }
        private ILexem GetLexem(String lexem)
        {
            if (!String.IsNullOrEmpty(lexem))
            {
                return XmlHRSerializer.ReadString(lexem);
            }
            return null;
        }
        /// <summary>
        /// Значение.
        /// </summary>
        public T Value { get { return data; } }
        /// <summary>
        /// Проверка значение на фильтрах.
        /// </summary>
        /// <param name="bo">
        /// Значение.
        /// </param>
        /// <returns>
        /// Ложь, если значение не проходит.
        /// </returns>
        public Boolean Evaluate(BaseObject bo)
        {
            // Both filters must be true; the second is not evaluated if the first is false. Each
            // must return a Boolean or the cast throws.
            if (lexem1 != null && lexem2 != null)
            {
                return (Boolean)lexem1.Evaluate(bo) && (Boolean)lexem2.Evaluate(bo);
            }
            else if (lexem1 != null)
            {
                return (Boolean)lexem1.Evaluate(bo);
            }
            else if (lexem2 != null)
            {
                return (Boolean)lexem2.Evaluate(bo);
            }
            // No filters: every object passes.
            return true;
        }
        #region IComparable<AgreementData<T>> Members
        /// <summary>
        /// Сравнивает значения.
        /// </summary>
        /// <param name="other">
        /// Другие значения.
        /// </param>
        /// <returns>
        /// Больше ли объект.
        /// </returns>
        public int CompareTo(AgreementData<T> other)
        {
            // Ascending priority, e.g. 1 sorts before 5; equal priorities keep no defined order
            // under List.Sort.
            return priority.CompareTo(other.priority);
        }

        #endregion
    }
}
