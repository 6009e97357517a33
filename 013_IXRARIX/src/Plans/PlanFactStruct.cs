/*
 * Holds one row of plan/fact data split by item kind into three name-keyed dictionaries: string
 * labels, decimal amounts and decimal balances. One constructor fills them by pairing item
 * descriptors with a value array by position. The other constructor reads them back from a binary
 * stream. Serialize writes the three dictionaries in a fixed order (labels, amounts, balances),
 * and the BinaryReader constructor reads them in that same order, so the two must stay in step.
 * The getters hand out the live dictionaries rather than copies.
 */
using System;
using System.Collections.Generic;
using System.IO;
using RaldaVia.SDProcessing;
using RaldaVia.Expressions;

namespace Plans {
  /// <summary>
  /// Плановая структура
  /// </summary>
  [Serializable]
  public class PlanFactStruct : StructBase {
    #region Поля для работы со структурой

    /// <summary>
    /// String values keyed by item name, filled from ReldataItem entries.
    /// </summary>
    protected Dictionary<string, string> m_reldataDictionary;
    /// <summary>
    /// Decimal values keyed by item name, filled from AppItem entries.
    /// </summary>
    protected Dictionary<string, decimal> m_appDataDictionary;
    /// <summary>
    /// Decimal values keyed by item name, filled from CFItem entries.
    /// </summary>
    protected Dictionary<string, decimal> m_cfDataDictionary;

    public Dictionary<string, string> GetLabels() {
      return m_reldataDictionary;
    }

    /// <summary>
    /// Replaces the whole dictionary reference; the stream constructor relies on this to install
    /// the deserialized data.
    /// </summary>
    public void SetLabels(Dictionary<string, string> value) {
      m_reldataDictionary = value;
    }

    public Dictionary<string, decimal> GetAmounts() {
      return m_appDataDictionary;
    }

    public void SetAmounts(Dictionary<string, decimal> value) {
      m_appDataDictionary = value;
    }

    public Dictionary<string, decimal> GetBalances() {
      return m_cfDataDictionary;
    }

    public void SetBalances(Dictionary<string, decimal> value) {
      m_cfDataDictionary = value;
    }

    public string GetStructName() {
      return "PlanFactStruct";
    }

    #endregion

    /// <summary>
    /// Конструктор по описаниям и значениям
    /// </summary>
    public PlanFactStruct(List<PlanFactItem> qis, object[] values) {
      m_reldataDictionary = new Dictionary<string, string>();
      m_appDataDictionary = new Dictionary<string, decimal>();
      m_cfDataDictionary = new Dictionary<string, decimal>();
      // i walks values in step with qis, so values needs at least qis.Count entries, and entry i
      // belongs to the i-th item.
      int i = 0;
      foreach (PlanFactItem qi in qis) {
        // DBNull counts as null, so a missing value becomes a null label or a zero decimal.
        object tmp = (values[i] == DBNull.Value) ? null : values[i];
        switch (qi.RecordType) {
          case PlanFactItem.ItemKind.ReldataItem:
              // A repeated name overwrites the earlier entry, so the last one wins.
              m_reldataDictionary[qi.Name] = (tmp == null) ? null : Convert.ToString(tmp);
            break;
          case PlanFactItem.ItemKind.CFItem:
              // This is an unboxing cast, so the value must be a boxed decimal; a boxed int or
              // double throws InvalidCastException.
              m_cfDataDictionary[qi.Name] = (tmp == null) ? (decimal)(0.0m) : (decimal)tmp;
            break;
          case PlanFactItem.ItemKind.AppItem:
              m_appDataDictionary[qi.Name] = (tmp == null) ? (decimal)(0.0m) : (decimal)tmp;
            break;
        }
        ++i;
      }
    }

    public PlanFactStruct(BinaryReader reader) {
      m_reldataDictionary = new Dictionary<string, string>();
      m_appDataDictionary = new Dictionary<string, decimal>();
      m_cfDataDictionary = new Dictionary<string, decimal>();
      // Read order must match the write order in Serialize.
      this.SetLabels(new DictionarySerializer<string, string>(reader).ToDictionary());
      this.SetAmounts(new DictionarySerializer<string, decimal>(reader).ToDictionary());
      this.SetBalances(new DictionarySerializer<string, decimal>(reader).ToDictionary());
    }

    public void Serialize(BinaryWriter f) {
      new DictionarySerializer<string, string>(m_reldataDictionary).Serialize(f);
      new DictionarySerializer<string, decimal>(m_appDataDictionary).Serialize(f);
      new DictionarySerializer<string, decimal>(m_cfDataDictionary).Serialize(f);
    }

    /// <summary>
    /// Описание характеристик 
    /// для генерации плановой структуры
    /// Структура с именем name определенного типа
    /// </summary>
    public class PlanFactItem {
      /// <summary>
      /// Тип записей .RecordType
      /// </summary>
      public enum ItemKind { ReldataItem /* Строковая*/, AppItem /*Десятичная*/, CFItem /*Десятичная*/};

      /// <summary>
      /// Имя объекта
      /// </summary>
      public string Name;
      /// <summary>
      /// Тип записей
      /// </summary>
      public ItemKind RecordType;
    }
  }
}
