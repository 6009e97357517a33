/*
 * Attaches audio files, uploaded as a dictionary of file name to bytes, to control registration
 * cards and reports the result on the client. Each file name must start with digits followed by an
 * underscore. Those digits are matched against the card number, and the name also decides whether
 * the call is incoming or outgoing. Matching files become CALL_CENTER_AUDIO_FILE children of their
 * card and are all saved together through one group process. The handler's output is a message box
 * process that carries the counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using GEst.Common;
using GEst.Common.UI;
using GEst.Expression;
using GEst.Processes;
using GEst.Server.Processing;
using IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Exceptions;


// ReSharper disable once CheckNamespace
namespace IXRARIX.Server;
internal class CallCenterLoadAudioProcessHandler : BaseHandler
{
    public static ComponentKey Key = new("IES", "CallCenterLoadAudioProcessHandler");

    public override List<ProcessKey> GetProcessKeys()
    {
        var processKeys = new List<ProcessKey>();
        processKeys.Add(new("LoadAudioFromFolderProcess"));
        return processKeys;
    }

    public override void Prepare(Process process, ProcessOutput processOutput)
    {
        if (process.Name == "LoadAudioFromFolderProcess")
        {
            // Optional filter on the cards; when it is absent every card is queried.
            var criteria = process.GetParameterValue("AudioFileCriteria") as Criteria;
            var audioFiles = process.GetParameterValue("AudioFiles") as Dictionary<string, byte[]>;

            // A missing or wrongly typed AudioFiles parameter stops the whole load with a warning.
            if (audioFiles == null)
            {
                throw new ClientInformationException("Ошибка загрузки аудиозаписей. Файлы не найдены.", "Ошибка выполнения операции", MessageBoxIcon.Warning);
            }

            var audios = audioFiles.Select(audioFile => new AudioFile(audioFile.Key, audioFile.Value)).ToList();

            var query = new Query(CONTROL_REGISTRATION_CARD._Entity);
            if (criteria != null)
            {
                query.Condition = criteria;
            }
            query.ReturnAttributes.Add(new Path(CONTROL_REGISTRATION_CARD.siaNumber));
            var queryResult = query.Run();
            // Every queried card is counted, so the message reports this count minus the cards
            // that received files; for example, 10 cards with files for 4 of them gives 6 without
            // recordings.
            var kartCount = queryResult.Count;
            var akartCount = 0;
            var writeCounter = 0;

            var processes = new List<Process>();

            foreach (CONTROL_REGISTRATION_CARD crc in queryResult)
            {
                // The number is parsed from every file name for every card, so a single name
                // without a leading number throws and aborts the load as soon as any card is
                // checked. A file whose number appears on two cards is attached to both and
                // counted twice.
                var crcAudios = audios.Where(a => a.NuberInRegistrationCard == crc.Number.Value).ToList();
                if (!crcAudios.Any())
                    continue;

                akartCount++;
                foreach (var audio in crcAudios)
                {
                    // Each child is only queued here; nothing is stored until the group run after
                    // the loop.
                    var audioCard = (CALL_CENTER_AUDIO_FILE)crc.CallCenterAudioFiles.AddNewChild();
                    audioCard.ContentBase64.Value = Convert.ToBase64String(audio.Bytes);
                    audioCard.IDConnection.Value = audio.FileNameWithoutExtension;
                    // Incoming becomes 0 and Outgoing becomes 1, following the enum's declaration
                    // order.
                    audioCard.MessageType.Value = (int)audio.CallType;
                    processes.Add(SaveProcess.Create(audioCard));
                    writeCounter++;
                }
            }

            // Saves all the queued children in one group call once matching is finished.
            GroupProcess.Run(processes, false);

            var messageBox = new Process("GenerateMessageBoxOnClient", new ClientMessageBoxInfo
            {
                Buttons = MessageBoxButtons.Ok,
                Caption = "Загрузка аудиозаписей",
                Icon = MessageBoxIcon.Information,
                Text = $"Загружено {writeCounter} аудиозаписей. Для {kartCount-akartCount} обращений аудиозаписи не найдены."
            });

            // The output is a process that shows the message box, not the message text itself.
            processOutput[process] = messageBox;
        }
           
    }

    // ReSharper disable once InconsistentNaming
    private class AudioFile
    {
        // ReSharper disable once InconsistentNaming
        private const string _regexForNuberInRegistrationCard = @"^(\d+)_";
        public string FileNameWithoutExtension { get; private set; }
        public byte[] Bytes { get; set; }
        public string Path{ get; set; }
        /// <summary>
        /// For example, a file named 1234_call.mp3 has the name 1234_call and yields 1234; a name
        /// without leading digits and an underscore throws a client warning.
        /// </summary>
        public string NuberInRegistrationCard
        {
            get
            {
                var match = Regex.Match(FileNameWithoutExtension, _regexForNuberInRegistrationCard);
                if (match.Success)
                {
                    return match.Groups[1].Value;
                }
                throw new ClientInformationException("Ошибка загрузки аудио файла. Не удалось определить номер карты в наименовании файла "+FileNameWithoutExtension, "Ошибка выполнения операции", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Outgoing only when the name contains the fixed substring tested here, otherwise
        /// incoming.
        /// </summary>
        public CallType CallType => FileNameWithoutExtension.Contains("исх") ? CallType.Outgoing : CallType.Incoming;

        public AudioFile(string path, byte[] bytes)
        {
            Path = path;
            Bytes = bytes;
            // Derived once from the dictionary key, so later changes to Path do not update it.
            FileNameWithoutExtension = System.IO.Path.GetFileNameWithoutExtension(Path);
        }
    }

    enum CallType
    {
        Incoming,
        Outgoing,
    }
}
