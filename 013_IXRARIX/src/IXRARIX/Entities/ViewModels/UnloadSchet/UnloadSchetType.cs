using System;
using System.Linq;
using System.IO;
using RaldaVia.Entities;

namespace IXRARIX.Entities.ViewModels.UnloadSchet
{
	/// <summary>
	/// Invoice kind. Identity is Index alone, and Name is only display text.
	/// </summary>
	[Serializable]
	public class UnloadSchetType : RaldaVia.Common.CommonType
	{
		private int _id;
		private string _name;

		public UnloadSchetType()
		{

		}
		public UnloadSchetType(int index, string name)
		{
			Index = index;
			Name = name;
		}
		public UnloadSchetType(string entity, string name)
		{
			Entity = entity;
			Name = name;
		}

		public int Index
		{
			get
			{
				return _id;
			}
			set
			{
				_id = value;
			}
		}
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}
		/// <summary>
		/// The invoices' entity, whose objects are unloaded
		/// </summary>
		public string Entity { get; set; }

		/// <summary>
		/// Hash and equality use only Index, so two instances with the same index and different
		/// names are equal.
		/// </summary>
		public override int GetHashCode()
		{
			return this.Index;
		}

		public override bool Equals(object obj)
		{
			UnloadSchetType type = obj as UnloadSchetType;
			return type != null &&
				this.Index == type.Index;
		}

		public override string ToString()
		{
			return Name;
		}
		#region Загрузка с диска/Сохранение на диск
		/// <summary>
		/// Тип объекта, для управления атрибутами файла
		/// </summary>
		public string MigType
		{
			get
			{
				return "UnloadSchetType";
			}
		}
		/// <summary>
		/// Reads Index and then Name, the same order WriteToStream writes them.
		/// </summary>
		public UnloadSchetType(BinaryReader reader)
		{
			// Восстановление полей
			this.Index = reader.ReadInt32();
			this.Name = reader.ReadStringStringByte();
		}
		/// <summary>
		/// Чтение атрибутов и их запись в файл
		/// </summary>
		/// <remarks>
		/// Перечень атрибутов расширяется для доработки класса
		/// </remarks>
		public void WriteToStream(BinaryWriter writer)
		{
			// Сохранение полей
			writer.Write(this.Index);
			writer.WriteStringStringByte(this.Name);
		}
		#endregion
	}
}
