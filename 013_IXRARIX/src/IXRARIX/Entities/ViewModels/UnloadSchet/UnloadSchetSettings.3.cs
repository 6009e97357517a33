/*
 * Holds the settings for unloading OMS accounts: the period, the MO and SMO target flags, the
 * filter and file-name expression strings, and the process path. ResolveUserQueryOperands fills
 * Parameters from the expressions' user operands. GetFileNames uses those parameters to build one
 * name per selected target from an OMS_SCHET. GetRequiredAttributes lists what those names need.
 * Write and the BinaryReader constructor share one field order.
 */
using GEst.Expression;
using IXRARIX.Entities.Infos;
using IXRARIX.Entities.Tags;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Xml.Serialization;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using RaldaVia.Utility;
using Path = GEst.Expression.Path;

namespace IXRARIX.Entities.ViewModels.UnloadSchet
{
    /// <summary>
    ///  Параметры счетов
    /// </summary>
    [Serializable]
    public partial class UnloadSchetSettings : CompositeMemorableParameter, IWriter
    {
        public UnloadSchetSettings() : base()
        {
            // Both dates take today's date without time, so the default period is a single day.
            _dateBegin = LocalConfiguration.GetDateTime().Date;
            _dateEnd = LocalConfiguration.GetDateTime().Date;
            _schetType = new UnloadSchetType(693, "ОМС счёт");
            // The null-conditional gives a null path when AppSettings is null, and a missing key
            // also yields null.
            _unloadSchetPath = ConfigurationManager.AppSettings?["UnloadSchetsProcessPath"];
        }

        /// <summary>
        /// Дата начала периода
        /// </summary>
        public DateTime DateBegin { get => _dateBegin; set => _dateBegin = value; }
        /// <summary>
        /// Дата окончания периода
        /// </summary>
        public DateTime DateEnd { get => _dateEnd; set => _dateEnd = value; }
		/// <summary>
		/// Признак отгрузки счётов для СМО
		/// </summary>
		[XmlIgnore]
        public bool IsSMO
        { 
            get => (UnloadType & UnloadType.Smo) == UnloadType.Smo;
            // The flag is cleared through a byte cast; Write also stores UnloadType as one byte,
            // so only flags within a byte survive.
            set
            {
                if (value)
                    UnloadType |= UnloadType.Smo;
                else
                    UnloadType = (UnloadType)((byte)UnloadType & ~(byte)UnloadType.Smo);
            }
        }
		/// <summary>
		/// Признак отгрузки счётов для МО
		/// </summary>
		[XmlIgnore]
        public bool IsMO
        {
            get => (UnloadType & UnloadType.Mo) == UnloadType.Mo;
            set
            {
                if (value)
                    UnloadType |= UnloadType.Mo;
                else
                    UnloadType &= ~UnloadType.Mo;
            }
        }
        /// <summary>
        /// Тип выгрузки
        /// </summary>
        public UnloadType UnloadType
        {
            get => _unloadType;
            set => _unloadType = value;
        }
		/// <summary>
		/// Тип выгружаемых счетов
		/// </summary>
		public UnloadSchetType SchetType
        {
            get => _schetType;
            set => _schetType = value;
        }
		/// <summary>
		/// Строка фильтра, как Lexem
		/// </summary>
		public string FilterString
        {
            get => _filterString;
            set => _filterString = value;
        }
		/// <summary>
		/// Строка, как Lexem, для имени файла счета для МО
		/// </summary>
		public string FileNameMoLexemString
        {
            get => _fileNameMoLexemString;
            set => _fileNameMoLexemString = value;
        }
		/// <summary>
		/// Строка, как Lexem, для имени файла счета для СМО
		/// </summary>
		public string FileNameSmoLexemString
        {
            get => _fileNameSmoLexemString;
            set => _fileNameSmoLexemString = value;
        }
		/// <summary>
		/// Путь до папки с процессом, направляюший выгрузку ОМС счетов
		/// </summary>
		public string UnloadSchetPath
        {
            get => _unloadSchetPath;
            set => _unloadSchetPath = value;
        }
		/// <summary>
		/// Collects operands from each non-empty expression and stores their user-query values in
		/// Parameters, using an empty dictionary when none are returned. It returns true when there
		/// are no operands or at least one value. For example, a filter with two operands and no
		/// values gives false.
		/// </summary>
		public bool ResolveUserQueryOperands()
        {
            List<Path> operands = new List<Path>();
            if (!String.IsNullOrEmpty(FilterString))
                Path.LocateOperands(PathParser.GetPath(FilterString), operands);
            if (!String.IsNullOrEmpty(FileNameMoLexemString))
                Path.LocateOperands(PathParser.GetPath(FileNameMoLexemString), operands);
            if (!String.IsNullOrEmpty(FileNameSmoLexemString))
                Path.LocateOperands(PathParser.GetPath(FileNameSmoLexemString), operands);
            Parameters = Path.GetUserQueryOperandsValues(operands) ?? new Dictionary<string, Path>();
            if (operands.Count > 0 && Parameters.Count > 0 || operands.Count == 0)
                return true;
            return false;
        }
		/// <summary>
		/// Получить имя файла всех счетов
		/// </summary>
		/// <param name="schet">Данные об ОМС счете</param>
		/// <param name="zipName">Имя Zip-архива</param>
		/// <returns></returns>
		public IEnumerable<string> GetFileNames(OMS_SCHET schet, string zipName)
        {
            // Yields lazily, MO first and then SMO: no flags give an empty sequence and both flags
            // give two names. Parameters are read when the sequence is enumerated.
            if (IsMO)
            {
                // The default is the MO code, a slash and the zip name, used when no MO expression
                // is set.
                yield return evaluateToFileName(schet.CODE_MO.MCOD.ObjectValue() + "/" + zipName, schet, this.FileNameMoLexemString, this.Parameters);
            }
            if (IsSMO)
            {
                yield return evaluateToFileName(schet.PLAT.SMOCOD.ObjectValue() + "/" + zipName, schet, this.FileNameSmoLexemString, this.Parameters);
            }  
        }

        private static string evaluateToFileName(string defaultValue, OMS_SCHET schet, string lexem, Dictionary<string, Path> parameters)
        {
			// With an expression, its result replaces the default entirely, including the folder
			// part.
			if (String.IsNullOrEmpty(lexem))
			{
				return defaultValue;
			}
			Lexem l = PathParser.GetPath(lexem);
			l.ApplyParameters(parameters);
			// A null or non-string result becomes the placeholder name instead of failing.
			string result = l.EvaluateNodes(schet) as string ?? "_ПУСТО_";
			// Characters that Path.GetInvalidPathChars reports are replaced with '_'.
			foreach (char c in System.IO.Path.GetInvalidPathChars()) result = result.Replace(c, '_');
            return result;
        }
		public string EntityName => nameof(UnloadSchetSettings);

		/// <summary>
		/// Reads the fields in the order Write writes them. SchetType and UnloadSchetPath are not
		/// in the stream, so they keep the constructor's values. Parameters is set only when the
		/// count is positive.
		/// </summary>
		public UnloadSchetSettings(BinaryReader reader) : this()
		{
			DateBegin = new DateTime(reader.ReadInt64(), DateTimeKind.Local);
			DateEnd = new DateTime(reader.ReadInt64(), DateTimeKind.Local);
			UnloadType = (UnloadType)reader.ReadByte();
			FilterString = reader.ReadStringWithNull();
			FileNameMoLexemString = reader.ReadStringWithNull();
			FileNameSmoLexemString = reader.ReadStringWithNull();
			int parametersCount = reader.ReadInt32();
			if (parametersCount > 0)
			{
				var parameters = new Dictionary<string, Path>();
				for (int i = 0; i < parametersCount; ++i)
				{
					parameters.Add(reader.ReadString(), reader.ReadPath());
				}
				Parameters = parameters;
			}
		}
		public void Write(BinaryWriter writer)
		{
			// Only ticks are stored; the reader restores both dates as Local kind.
			writer.Write(DateBegin.Ticks);
			writer.Write(DateEnd.Ticks);
			writer.Write((byte)UnloadType);
			writer.WriteStringWithNull(FilterString);
			writer.WriteStringWithNull(FileNameMoLexemString);
			writer.WriteStringWithNull(FileNameSmoLexemString);
			// Null or empty Parameters is written as count 0, which the reader treats as no
			// parameters.
			if (Parameters != null && Parameters.Count > 0)
			{
				writer.Write(Parameters.Count);
				foreach (var pair in Parameters)
				{
					writer.Write(pair.Key);
					writer.Write(pair.Value);
				}
			}
			else
				writer.Write((int)0);
		}
		/// <summary>
		/// Adds the nodes of both file-name expressions, plus the MCOD or SMOCOD path for each
		/// selected target, since GetFileNames' defaults read them. FilterString adds nothing here.
		/// </summary>
		public QueriedEntitiesRequiredTransferData GetRequiredAttributes(EntityQueryExecutePlace context)
		{
			QueriedEntitiesRequiredTransferData result = new QueriedEntitiesRequiredTransferData();
			if (!string.IsNullOrEmpty(FileNameMoLexemString))
				AddNodesToRequired(PathParser.GetPath(FileNameMoLexemString), result);
			if (!string.IsNullOrEmpty(FileNameSmoLexemString))
				AddNodesToRequired(PathParser.GetPath(FileNameSmoLexemString), result);
			if (IsMO)
			{
				result.AddPath(new Path(OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD));
			}
			if (IsSMO)
			{
				result.AddPath(new Path(OMS_SCHET.sipPLAT, F002_SMO.siaSMOCOD));
			}
			return result;
		}
	}
}
