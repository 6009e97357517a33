/*
 * Settings for unloading invoices: a date range, MO and SMO target bits in UnloadType, the invoice
 * type, a filter lexem, per-target file-name lexems, and resolved parameter values.
 * ResolveUserQueryOperands fills Parameters, which GetFileNames then passes to each name lexem.
 * GetRequiredAttributes lists the invoice paths that the name lexems and the default names read.
 * The binary constructor reads fields in the same order WriteToStream writes them. SchetType and
 * UnloadSchetPath are not written, so after a read they keep the constructor defaults.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using GEst.Expression;
using IXRARIX.Entities.ViewModels.UnloadSchet;
using RaldaVia.Entities;
using Path = GEst.Expression.Path;

namespace IXRARIX.Entities.ViewModels.UnloadSchet
{
	[Serializable]
	public class UnloadSchetSettings : RaldaVia.Common.CommonType, IMigrationSavable
	{
		private DateTime _dateBegin;
		private DateTime _dateEnd;
		private UnloadType _unloadType;
		private UnloadSchetType _unloadSchetType;
		private string _filterString;
		private string _fileNameMoLexemString;
		private string _fileNameSmoLexemString;
		private string _unloadSchetsProcessPath;
		/// <summary>
		/// Holds user operand values by name. It stays null until ResolveUserQueryOperands runs or
		/// a non-zero count is read from a stream.
		/// </summary>
		public Dictionary<string, ILexem> Parameters;

		/// <summary>
		///ctor
		/// </summary>
		public UnloadSchetSettings() : base()
		{
			// Both dates start as today's date, with the time part dropped.
			_dateBegin = LocalConfiguration.GetDateTime().Date;
			_dateEnd = LocalConfiguration.GetDateTime().Date;
			_unloadSchetType = new UnloadSchetType(693, "ОМС счёт") { Entity = OMS_SCHET._Entity };
			// The null-conditional gives a null path when AppSettings itself is null.
			_unloadSchetsProcessPath = System.Configuration.ConfigurationManager.AppSettings?["UnloadSchetsProcessPath"];			
		}

		#region Public props
		/// <summary>
		/// Дата начала
		/// </summary>
		public DateTime DateBegin
		{
			get
			{
				return this._dateBegin;
			}
			set
			{
				this._dateBegin = value;
			}
		}
		/// <summary>
		/// Дата окончания
		/// </summary>
		public DateTime DateEnd
		{
			get
			{
				return this._dateEnd;
			}
			set
			{
				this._dateEnd = value;
			}
		}

		[XmlIgnore]
		public bool IsSMO
		{
			get
			{
				// Tests a single bit. With UnloadType Mo|Smo, IsSMO is true, and setting it to
				// false clears only Smo, so IsMO stays true.
				return (UnloadType & UnloadType.Smo) == UnloadType.Smo;
			}
			set
			{
				if (value)
					UnloadType |= UnloadType.Smo;
				else
					UnloadType &= ~UnloadType.Smo;
			}
		}

		[XmlIgnore]
		public bool IsMO
		{
			get
			{
				return (UnloadType & UnloadType.Mo) == UnloadType.Mo;
			}
			set
			{
				if (value)
					UnloadType |= UnloadType.Mo;
				else
					UnloadType &= ~UnloadType.Mo;
			}			
		}

		public UnloadType UnloadType
		{
			get
			{
				return _unloadType;
			}
			set
			{
				_unloadType = value;
			}
		}

		public UnloadSchetType SchetType
		{
			get
			{
				return this._unloadSchetType;
			}
			set
			{
				this._unloadSchetType = value;
			}
		}
		public string FilterString
		{
			get
			{
				return this._filterString;
			}
			set
			{
				this._filterString = value;
			}
		}

		public string FileNameMoLexemString 
        { 
            get 
            {
				return _fileNameMoLexemString;
            } 
            set 
            { 
                _fileNameMoLexemString = value;
            } 
        } 
        
        /// <summary> 
        /// Лексема имени файла для СМО 
        /// </summary> 
        public string FileNameSmoLexemString 
        { 
            get 
            {
				return _fileNameSmoLexemString;
            } 
            set 
            { 
                _fileNameSmoLexemString = value;
            } 
        }

		public string UnloadSchetPath
		{
			get
			{
				return _unloadSchetsProcessPath;
			}
			set
			{
				_unloadSchetsProcessPath = value;
			}
		}

		#endregion

		/// <summary>
		/// Разрешение именовых имен переменных
		/// </summary>
		public bool ResolveUserQueryOperands()
        {
			// Operands from the filter and both file-name lexems are collected into one list.
			// Empty strings are skipped.
			List<UserQueryOperand> operands = new List<UserQueryOperand>();
			if (!String.IsNullOrEmpty(FilterString))
			{
				UserQueryOperand.CollectUserQueryOperands(LexemProcessor.Parse(FilterString), operands);
			}
			if (!String.IsNullOrEmpty(FileNameMoLexemString))
			{
				UserQueryOperand.CollectUserQueryOperands(LexemProcessor.Parse(FileNameMoLexemString), operands);
			}
			if (!String.IsNullOrEmpty(FileNameSmoLexemString))
			{
				UserQueryOperand.CollectUserQueryOperands(LexemProcessor.Parse(FileNameSmoLexemString), operands);
			}
			
			// A null result becomes an empty dictionary, so Parameters is non-null after this
			// call.
			Parameters = UserQueryOperand.ResolveUserQueryOperands(operands) ?? new Dictionary<string, ILexem>();

			// Returns true when there is nothing to resolve or at least one value came back. It
			// returns false only when operands exist and none resolved.
			if ((operands.Count > 0 && Parameters.Count > 0)
				|| operands.Count == 0)
				return true;

			return false;
        }
		/// <summary>
		/// A lazy iterator: the MO name first, then the SMO name, or nothing if neither bit is set.
		/// The default name is code plus "/" plus zipName, so MCOD "123" with "a.zip" gives
		/// "123/a.zip".
		/// </summary>
		public IEnumerable<string> GetFileNames(OMS_SCHET schet, string zipName)
		{
			if (IsMO) yield return evaluateToFileName(schet.CODE_MO.MCOD.Value + "/" + zipName, schet, FileNameMoLexemString, Parameters);
			if (IsSMO) yield return evaluateToFileName(schet.PLAT.SMOCOD.Value + "/" + zipName, schet, FileNameSmoLexemString, Parameters);
		}
		
		/// <summary>
		/// An empty lexem returns defaultValue unchanged. Otherwise the lexem is parsed, the
		/// resolved parameters are imported into it, and it is evaluated against the invoice.
		/// </summary>
		static string evaluateToFileName(string defaultValue, OMS_SCHET schet, string lexem, Dictionary<string, ILexem> parameters)
		{
			if (String.IsNullOrEmpty(lexem))
				return defaultValue;
					// разрешение имен переменных
			Lexem nameLexem = LexemProcessor.Parse(lexem);
			UserQueryOperand.ImportResolvedUserQueries(nameLexem, parameters);

			// If the evaluation yields null, a fixed placeholder name is used.
			string fileName = Str.Evaluate(schet, null,
						nameLexem) ?? "_ПУСТО_";
			// Each character that GetInvalidPathChars reports is replaced by an underscore. This
			// applies only to evaluated names, not to the default.
			foreach (char c in System.IO.Path.GetInvalidPathChars())
			{
				fileName = fileName.Replace(c, '_');
			}
			return fileName;
		}

		#region Загрузка с диска/Сохранение на диск
		/// <summary>
		/// Тип объекта, для управления атрибутами файла
		/// </summary>
		public string MigType
		{
			get
			{
				return "UnloadSchetSettings";
			}
		}
#region Чтение с диска
		/// <summary>
		/// Sets the same defaults as the parameterless constructor first, then restores the fields
		/// in the order WriteToStream writes them.
		/// </summary>
		public UnloadSchetSettings(BinaryReader reader)
            : base()
		{
            this._dateBegin = LocalConfiguration.GetDateTime().Date;
            this._dateEnd = LocalConfiguration.GetDateTime().Date;
            _unloadSchetType = new UnloadSchetType(693, "ОМС счёт") { Entity = OMS_SCHET._Entity };
			_unloadSchetsProcessPath = System.Configuration.ConfigurationManager.AppSettings?["UnloadSchetsProcessPath"];

			// Восстановление полей
			DateBegin = new DateTime(reader.ReadInt64(), DateTimeKind.Local);
			DateEnd = new DateTime(reader.ReadInt64(), DateTimeKind.Local);
            // UnloadType takes one byte, matching the byte cast in WriteToStream.
            _unloadType = (UnloadType)reader.ReadByte();
            this._filterString = reader.ReadStringStringByte();
            this._fileNameMoLexemString = reader.ReadStringStringByte();
            this._fileNameSmoLexemString = reader.ReadStringStringByte();
			// A count of zero leaves Parameters null.
			int cnt = reader.ReadInt32();
			if (cnt > 0)
			{
				var prms = new Dictionary<string, ILexem>();
				for (int i = 0; i < cnt; i++)
					prms.Add(reader.ReadString(), reader.ReadMigratableObject<Lexem>());
				Parameters = prms;
			}
		}
#endregion
#region Запись на диск
		/// <summary>
		/// Чтение атрибутов и их запись в файл
		/// </summary>
		/// <remarks>
		/// Перечень атрибутов расширяется для доработки класса
		/// </remarks>
		public void WriteToStream(BinaryWriter writer)
		{
			// Сохранение полей
			writer.Write(DateBegin.Ticks);
			writer.Write(DateEnd.Ticks);
            writer.Write((byte)_unloadType); 
			writer.WriteStringStringByte(this._filterString);
			writer.WriteStringStringByte(this._fileNameMoLexemString);
			writer.WriteStringStringByte(this._fileNameSmoLexemString);
			// A null or empty Parameters writes a count of 0, so after a round trip an empty
			// dictionary comes back as null.
			if (Parameters != null && Parameters.Count > 0)
			{
				writer.Write(Parameters.Count);
				foreach (var pair in Parameters)
				{
					writer.Write(pair.Key);
					writer.WriteMigratableObject(pair.Value);
				}
			}
			else
				writer.Write(0);
		}
#endregion
		#endregion
		/// <summary>
		/// Builds the attribute paths that GetFileNames needs loaded on an invoice.
		/// </summary>
		public PathsCollection GetRequiredAttributes()
		{
			PathsCollection requiredPc = new PathsCollection();

			if (!String.IsNullOrEmpty(FileNameMoLexemString))
				requiredPc.Add(LexemProcessor.GetRequiredAttributes(
					LexemProcessor.Parse(FileNameMoLexemString)));

			if (!String.IsNullOrEmpty(FileNameSmoLexemString))
				requiredPc.Add(LexemProcessor.GetRequiredAttributes(
					LexemProcessor.Parse(FileNameSmoLexemString)));

			// MCOD through CODE_MO and SMOCOD through PLAT feed the default names of the enabled
			// targets.
			if (IsMO)
				requiredPc.Add(new Path(OMS_SCHET.sipCODE_MO,
					F003_MO.siaMCOD));
			if (IsSMO)
				requiredPc.Add(new Path(OMS_SCHET.sipPLAT,
					F002_SMO.siaSMOCOD));
			return requiredPc;
		}
	}
}
