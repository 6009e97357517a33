/*
 * Answers a lookup by lpuCode and snils with an XML Response element carrying either a Result or
 * an Error element. The response is built in memory and then written to the process output.
 * Execute gets its result through bhv.mrn. The two static helpers open a TCP socket, send an HTTP
 * POST of XML text and read the whole reply.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Xml;
using b00c1b26e3eb4462bb03a392cf20c922;
using e27e7ddd409b432cac9a7948cd07fbbe;
using RaldaVia.Common;
using RaldaVia.Common.Logging;

namespace App.Remote.Lookup
{
    //КЛИЕНТ МИС - http-запрос
    public class RemoteLookupHandler : ProcessHandlerBase
    {
        private static Socket CreateSocket(string host, int port)
        {
            Socket connectSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            bha.adf84c36143c403397ee33fb393153ec(connectSocket, 120000);
            bha.moh(connectSocket, 120000);
            connectSocket.Connect(host, port);
            return connectSocket;
        }

        /// <summary>
        /// Builds the POST text with tx.fcy, encodes it and sends it in one call, then reads until
        /// the peer closes. The same encoding source turns the request into bytes and the reply
        /// back into text.
        /// </summary>
        private static string SendRequest(string host, int port, string message)
        {
            string http_request =
                tx.fcy("POST", message, "text/xml", "7579");

            byte[] sendbuff = uj.fgi(c392037a16a2417387d413b43a5b85d3.ff058ccc7f634fef978ce3036f147ad7(), http_request);

            Socket sender = e88b90696a11406a951066ad8841e535.e5c96a2c0fb846ef896a3cb4888b13d2(host, port);    //Создается сокет
            bha.adf84c36143c403397ee33fb393153ec(sender, 6000);
            ae860c93e6d14b6f9d8d35748d88ff3a.mop(sender, sendbuff, sendbuff.Length, SocketFlags.None);

            int recbytes = 0;
            bha.moh(sender, 6000);
            // Receives into a 64 KB buffer repeatedly until the peer closes the connection,
            // collecting every part of the reply.
            byte[] recsbuff = new byte[65536];
            MemoryStream received = new MemoryStream();
            while ((recbytes = ae860c93e6d14b6f9d8d35748d88ff3a.ddbffc2fbbe94162bdf97bd3f67823a9(sender, recsbuff, recsbuff.Length, SocketFlags.None)) > 0)
                received.Write(recsbuff, 0, recbytes);

            // GetBuffer can return an array longer than the data written, so only received.Length
            // bytes are decoded.
            string message1 = f9fc9b412f5045c4bbcb005d6337ff02.frb(c392037a16a2417387d413b43a5b85d3.ff058ccc7f634fef978ce3036f147ad7(), received.GetBuffer(), 0, (int)received.Length);
            //закрывает сокет
            bhc.c48deb2bac4e46e3b9afb7e475f8c8ba(sender);
            return message1;
        }

        public override void Execute(Process process, ProcessOutput output)
        {
            // The XML writer fills builder. Its text is read only after both writers have been
            // disposed at the end of the using blocks.
            StringBuilder builder = new StringBuilder();
            using (StringWriter stringWriter = new StringWriter(builder))
            using (XmlTextWriter writer = new XmlTextWriter(stringWriter))
            {
                bhu.mrg(writer, "Response");
                string result = "";
                try
                {
                    // Both values are read with as string, so a value that is not a string reaches
                    // bhv.mrn as null.
                    string lpuCode = aly.b9fe8a5822474bca87d1651ff2720feb(process, "lpuCode") as string;
                    string snils = aly.b9fe8a5822474bca87d1651ff2720feb(process, "snils") as string;
                    string info = "";
                    string details = "";
                    bhv.mrn(lpuCode, snils, out result, out info, out details);
                    bhu.mrg(writer, "Result");
                    bhu.mrh(writer, result);
                    ee5cff7f515a4e5cb0d2fd3ee8ffbd93.fvd(writer);
                }
                catch (System.Net.Sockets.SocketException socketException)
                {
                    // A socket failure sends a Fault entry with the wrapped exception to output
                    // instead of writing an Error element. The Response text is still sent at the
                    // end, so output receives both.
                    fffc586690b14429befeb4e2b326146e.jpn(output, "Fault", new Exception(d26b03162eb545a4966c62ef3ccaa114.ezv(socketException), socketException));
                }
                catch (Exception exception)
                {
                    // Any other failure is logged under ITI_9 and written inside Response as an
                    // Error element holding the exception text.
                    vy.fpv(un.fia("ITI_9 Exception: ", dfb4c335cfdf4544a543d309c3b2a0ca.ezx(exception)), "ITI_9", LogLevel.Error);
                    bhu.mrg(writer, "Error");
                    bhu.mrh(writer, dfb4c335cfdf4544a543d309c3b2a0ca.ezx(exception));
                    ee5cff7f515a4e5cb0d2fd3ee8ffbd93.fvd(writer);
                }
                // Closes Response, which was opened before the try, on each path through it.
                ee5cff7f515a4e5cb0d2fd3ee8ffbd93.fvd(writer);
            }
            fffc586690b14429befeb4e2b326146e.jpn(output, process, dfb4c335cfdf4544a543d309c3b2a0ca.ezx(builder));
        }
    }//class
}//namespace
