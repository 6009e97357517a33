/*
 * Answers a lookup by lpuCode and snils. Execute reads both values from the process, calls
 * LpuSnilsService.Find and returns a Response document with the first result in a Result element.
 * A socket error is sent as a Fault through the response writer instead; any other error is logged
 * under ITI_9 and written as an Error element. OpenSocket and SendMessage form a TCP request and
 * reply helper that frames a text message with character codes and reads the reply until code 28
 * arrives.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Xml;
using RaldaVia.Common;
using RaldaVia.Common.Logging;

namespace LpuLookup
{
    public class SnilsLookupStep : AProcessStart
    {
        /// <summary>
        /// Sets 120000 ms send and receive timeouts before connecting; callers can lower them once
        /// the socket is returned.
        /// </summary>
        private static Socket OpenSocket(string host, int port)
        {
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            AppServices.SocketTimeouts.SetSendTimeout(socket, 120000);
            AppServices.SocketTimeouts.SetReceiveTimeout(socket, 120000);
            AppServices.SocketConnector.Connect(socket, host, port);
            return socket;
        }

        private static String SendMessage(string host, int port, string message)
        {
            // Frames the message as code 11, then the text, then codes 28 and 13, and encodes the
            // result with the shared message encoding.
            string framed = AppServices.TextConcat.Join(AppServices.CharCodes.FromCode(11).ToString(), message, AppServices.CharCodes.FromCode(28).ToString(), AppServices.CharCodes.FromCode(13).ToString());
            byte[] request = AppServices.TextBytes.GetBytes(AppServices.MessageEncoding.Get(), framed);
            Socket socket = OpenSocket(host, port);
            // Lowers both timeouts to 6000 ms once connected, so only the connect runs under the
            // longer limit.
            AppServices.SocketTimeouts.SetSendTimeout(socket, 6000);
            AppServices.SocketTransfer.Send(socket, request, request.Length, SocketFlags.None);
            int received = 0;
            AppServices.SocketTimeouts.SetReceiveTimeout(socket, 6000);
            // The reply is read through a 65536-byte buffer until the end code 28 arrives or the
            // peer closes the connection, so a long or split reply is read whole.
            byte[] buffer = new byte[65536];
            MemoryStream data = new MemoryStream();
            while ((received = AppServices.SocketTransfer.Receive(socket, buffer, buffer.Length, SocketFlags.None)) > 0)
            {
                data.Write(buffer, 0, received);
                // Each pass decodes everything received so far, not just the new chunk, so the end
                // code is found whichever read delivers it. GetBuffer is bounded by Length because
                // the stream's capacity can be larger than its data.
                if (AppServices.TextDecoder.GetString(AppServices.MessageEncoding.Get(), data.GetBuffer(), 0, (int)data.Length).Contains(AppServices.CharCodes.FromCode(28).ToString()))
                    break;
            }
            // Decodes the bytes received, using the same encoding as the request.
            string response = AppServices.TextDecoder.GetString(AppServices.MessageEncoding.Get(), data.GetBuffer(), 0, (int)data.Length);
            AppServices.SocketCloser.Close(socket);
            return response;
        }

        public override void Execute(Process process, ProcessOutput output)
        {
            StringBuilder builder = new StringBuilder();

            using (StringWriter stringWriter = new StringWriter(builder))
            using (XmlTextWriter writer = new XmlTextWriter(stringWriter))
            {
                AppServices.XmlOutput.StartElement(writer, "Response");
                string result = "";
                try
                {
                    string lpuCode = AppServices.ProcessLookup.GetValue(process, "lpuCode") as string;
                    string snils = AppServices.ProcessLookup.GetValue(process, "snils") as string;
                    string secondResult = "";
                    string thirdResult = "";
                    AppServices.LpuSnilsService.Find(lpuCode, snils, out result, out secondResult, out thirdResult);
                    AppServices.XmlOutput.StartElement(writer, "Result");
                    AppServices.XmlOutput.WriteText(writer, result);
                    AppServices.XmlClose.EndElement(writer);
                }
                catch (SocketException socketException)
                {
                    AppServices.ResponseWriter.Write(output, "Fault", new Exception(AppServices.SocketErrors.Describe(socketException), socketException));
                    return;
                }
                catch (Exception ex)
                {
                    // Logs under ITI_9 and writes the same formatted exception into an Error
                    // element, so the caller still gets a well-formed Response.
                    AppServices.LogWriter.Write(AppServices.MessageJoin.Join("ITI_9 Exception: ", AppServices.VersionFormatter.Format(ex)), "ITI_9", LogLevel.Обработанное_исключение);
                    AppServices.XmlOutput.StartElement(writer, "Error");
                    AppServices.XmlOutput.WriteText(writer, AppServices.VersionFormatter.Format(ex));
                    AppServices.XmlClose.EndElement(writer);
                }
                // Closes Response after a result or an Error element, so the document stays
                // balanced; a socket fault has returned with its Fault alone.
                AppServices.XmlClose.EndElement(writer);
            }
            // Runs after the writers are disposed, so the built XML has been flushed into builder
            // before it is sent.
            AppServices.ResponseWriter.Write(output, process, AppServices.VersionFormatter.Format(builder));
        }
    }
}
