/*
 * Downloads the recorded calls of one call-center session from the HTTP server named in company
 * settings and stores each as a CALL_CENTER_AUDIO_FILE child of the CALL_CENTER_INFO object. A
 * first request lists the session's connections. Then, for each incoming or outgoing connection, a
 * second request fetches its MP3 recording, which ReadFully reads to the end. A failure for a
 * single recording is logged and skipped, while a failure in the listing step is rethrown wrapped
 * in a general exception.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using System.Linq;

using GEst.Common;
using GEst.Expression;
using GEst.Processes;
using GEst.Server.Processing;
using IXRARIX.Entities;
using RaldaVia.Common;
using IXRARIX.Server;
using RaldaVia.Exceptions;
using Newtonsoft.Json;
using System.Net.WebSockets;

// ReSharper disable once CheckNamespace
namespace IXRARIX.Server;
internal class CallCenterProcessHandler : BaseHandler
{
    public static ComponentKey Key = new("IES", "CallCenterProcessHandler");

    public override List<ProcessKey> GetProcessKeys()
    {
        var processKeys = new List<ProcessKey>();
        processKeys.Add(new ProcessKey("CallCenterProcess", CALL_CENTER_INFO._Entity));
        return processKeys;
    }

    public override void Prepare(Process process, ProcessOutput processOutput)
    {
        if (process.Name == "CallCenterProcess" && process.Object is CALL_CENTER_INFO info)
        {
            var accessToLoading = CompanySettingsHolder.CurrentHolder.GetValues()[0];
            var callCenterAdress = accessToLoading.CallCenterServer.Value;
            try
            {
                var webRequest = (HttpWebRequest)WebRequest.Create("http://" + callCenterAdress + "/stat/connectionsbyseance/?IDSeance=" + info.SessionID.Value + "&Recorded=1&AllInfo=1");
                webRequest.ContentType = "application/json";
                webRequest.Method = "GET";

                var response = webRequest.GetResponse();
                var dataStream = new StreamReader(response.GetResponseStream());
                var responseFromServer = dataStream.ReadToEnd();
                // Every backslash is replaced with a dash before parsing, so no backslash escape
                // reaches the JSON parser and string values come back with dashes in place of
                // backslashes.
                responseFromServer = responseFromServer.Replace("\\", "-");
                var resultCond = JsonConvert.DeserializeObject<Response>(responseFromServer);
                dataStream.Close();
                response.Close();
                // Holds the ID of the last connection attempted and is used only in the log
                // message when a download fails.
                string IDConnection = string.Empty;
                foreach (var connection in resultCond.result.Data)
                {
                    try
                    {
                        // Only directions 1 and 2 are downloaded; all other connections are
                        // skipped.
                        if (connection.ConnectionDirection != 1 && connection.ConnectionDirection != 2)
                        {
                            continue;
                        }
                        var ID = IDConnection = connection.ID;
                        webRequest = (HttpWebRequest)WebRequest.Create("http://" + callCenterAdress + "/stat/getrecordedfile/?IDConnection=" + ID + "&codec=mp3");
                        using (var webResponse = (HttpWebResponse)webRequest.GetResponse())
                        {
                            // Card file
                            using (var stream = webResponse.GetResponseStream())
                            {
                                byte[] buffer = ReadFully(stream);
                                // A response shorter than 50 bytes is treated as having no
                                // recording and is skipped.
                                if (buffer.Length < 50)
                                {
                                    continue;
                                }

                                var cardFile = (CALL_CENTER_AUDIO_FILE)info.CallCenterAudioFiles.AddNewChild();
                                cardFile.ContentBase64.Value = Convert.ToBase64String(buffer);
                                cardFile.IDConnection.Value = ID;
                                // Direction 1 maps to type 0 and direction 2 to type 1, the same
                                // 0/1 values the folder loader writes.
                                cardFile.MessageType.Value = connection.ConnectionDirection - 1;
                                // Each file is saved at once, so files saved before a later
                                // failure remain stored.
                                cardFile.Save();
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        // Logs the failure and moves to the next connection, so one missing
                        // recording does not stop the others.
                        TraceWrapper.WriteLine("Нет файла для IDConnection = " + IDConnection + " IDSession = " + info.SessionID.Value);
                        continue;
                    }

                }

            }
            catch (Exception exception)
            {
                // Errors from the listing request or from parsing its response end up here.
                throw new Exception("Ошибка загрузки аудио файла", exception);
            }

        }
    }

    /// <summary>
    /// Copies the stream into memory, reading at most 4096 bytes per call, until Read returns 0,
    /// and then returns everything that was collected.
    /// </summary>
    public static byte[] ReadFully(Stream input)
    {
        byte[] buffer = new byte[4 * 1024];
        using (var ms = new MemoryStream())
        {
            int read;
            while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                ms.Write(buffer, 0, read);
            }
            return ms.ToArray();
        }
    }
}
