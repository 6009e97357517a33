/*
 * Holds the inputs that the XML load handlers take from process.Object: SchetLoadData for accounts
 * and SmoExpertiseActLoadData for expertise acts. Each keeps its references in readonly fields set
 * once by the constructor. Its derived properties read settings from a string dictionary under the
 * keys PROCEDURE, BULK, VERSION and MultiFile, returning null or false when a key is missing or
 * does not parse.
 */
using IXRARIX.Entities;

namespace IXRARIX.Server.Handlers.SchetLoadXml;

internal class SchetLoadData
{
	public readonly string FileName;

	/// <summary>
	/// Загружаемый счет
	/// </summary>
	public readonly SCHET Schet;

	public readonly SCHET_LOAD_HISTORY SchetLoadHistory;

	/// <summary>
	/// String settings parsed by the properties below; values such as BULK must be bool text like
	/// "true".
	/// </summary>
	public readonly Dictionary<string, string> SchetData;

	/// <summary>
	/// Загружаемые счет
	/// </summary>
	public readonly List<LoadFileData> LoadFiles;

	public readonly Dictionary<string, string> LoadErrors;

	/// <summary>
	/// When null, the handlers skip the deletion of old versions altogether; an empty list deletes
	/// nothing.
	/// </summary>
	public readonly List<Guid> OldSchetIds;

	public readonly PROCESS_IMPORT_OBJECT ProcessImportObject;

	/// <summary>
	/// Receives a progress percent and a message. It may be null, since the handlers call it with
	/// ?.Invoke.
	/// </summary>
	public readonly Action<int, string> StatusSender;

	public SchetLoadData(
		SCHET schet,
		SCHET_LOAD_HISTORY slh,
		Dictionary<string, string> schet_data,
		List<LoadFileData> load_files,
		Dictionary<string, string> load_errors,
		string fileName,
		List<Guid> oldSchetIds,
		PROCESS_IMPORT_OBJECT pio,
		Action<int, string> statusSender)
	{
		Schet = schet;
		SchetLoadHistory = slh;
		SchetData = schet_data;
		LoadFiles = load_files;
		LoadErrors = load_errors;
		FileName = fileName;
		OldSchetIds = oldSchetIds;
		ProcessImportObject = pio;
		StatusSender = statusSender;
	}

	/// <summary>
	/// Null when the PROCEDURE key is missing; the bulk handler passes it as the procedure to run.
	/// </summary>
	public string MainProcedure => this.SchetData.TryGetValue("PROCEDURE", out var prop) ? prop : null;

	/// <summary>
	/// True only when PROCEDURE exists and BULK parses as true. With BULK = "true" but no PROCEDURE
	/// the result is false, and BULK = "yes" gives false.
	/// </summary>
	public bool IsBulk => MainProcedure != null && this.SchetData.TryGetValue("BULK", out var prop)
						  && bool.TryParse(prop, out var res) ? res : false;

	public string Version => this.SchetData.TryGetValue("VERSION", out var prop) ? prop : null;

	/// <summary>
	/// Unlike IsBulk, this does not depend on PROCEDURE. A missing or unparsable value gives false.
	/// </summary>
	public bool MultiFile => this.SchetData.TryGetValue("MultiFile", out var prop) && bool.TryParse(prop, out var res) ? res : false;
}

/// <summary>
/// Same shape as SchetLoadData for expertise acts, with a LOAD_HISTORY and no old-version ids or
/// MultiFile.
/// </summary>
internal class SmoExpertiseActLoadData
{
	public readonly string FileName;

	public readonly SMO_EXPERTISE_ACT SmoExpAct;

	public readonly LOAD_HISTORY LoadHistory;

	public readonly Dictionary<string, string> LoadData;

	public readonly List<LoadFileData> LoadFiles;

	public readonly Dictionary<string, string> LoadErrors;

	public readonly PROCESS_IMPORT_OBJECT ProcessImportObject;

	public readonly Action<int, string> StatusSender;

	public SmoExpertiseActLoadData(
		SMO_EXPERTISE_ACT smoExpAct,
		LOAD_HISTORY loadHistory,
		Dictionary<string, string> load_data,
		List<LoadFileData> load_files,
		Dictionary<string, string> load_errors,
		string fileName,
		PROCESS_IMPORT_OBJECT pio,
		Action<int, string> statusSender)
	{
		SmoExpAct = smoExpAct;
		LoadHistory = loadHistory;
		LoadData = load_data;
		LoadFiles = load_files;
		LoadErrors = load_errors;
		FileName = fileName;
		ProcessImportObject = pio;
		StatusSender = statusSender;
	}

	public string MainProcedure => this.LoadData.TryGetValue("PROCEDURE", out var prop) ? prop : null;

	/// <summary>
	/// True only when PROCEDURE exists and BULK parses as true.
	/// </summary>
	public bool IsBulk =>
		MainProcedure != null && this.LoadData.TryGetValue("BULK", out var prop) && bool.TryParse(prop, out var res) ? res : false;

	public string Version => this.LoadData.TryGetValue("VERSION", out var prop) ? prop : null;
}
