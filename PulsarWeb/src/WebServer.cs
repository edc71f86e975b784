/*
 * Serves files and status strings over HTTP on port 5050 from a background thread. That thread
 * accepts one connection at a time and reads a single GET request. It maps the request path
 * through the root folder or the virtual-directory table. It then either sends the file or, when
 * the first query parameter is cmd, answers with text from the host's get_status,
 * get_fields_status or cmd_routine delegates, so cmd requests get a reply only once the host has
 * assigned them. Body sends go out in chunks that raise onDownloadPercentageChanged, and send
 * failures raise onDownloadError. AppendMessage bumps update_id, which the cmd=update poll
 * compares against, and a 5-second timer clears the connected-client table once polls stop being
 * answered.
 */
using System;
using System.Web;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Collections;
using System.Timers;

namespace PulsarWeb
{
    /// <summary>
    /// Signature of the host callbacks that produce the text returned to the update, connect,
    /// updateAll and fieldsStatus commands.
    /// </summary>
    public delegate string GetStatusHandle();
    /// <summary>
    /// Receives the '|'-separated pieces of the second query value of a cmd=action request.
    /// </summary>
    public delegate void CommandHandle(string[] message);

    public class WebServer
    {
        // delegate esterni
        public CommandHandle cmd_routine;
        /// <summary>
        /// Called through GetStatus for the update, connect and updateAll commands.
        /// </summary>
        public GetStatusHandle get_status;
        /// <summary>
        /// Called through GetFieldsStatus for the fieldsStatus command.
        /// </summary>
        public GetStatusHandle get_fields_status;
        
        // eventi esterni
        public delegate void ClientConnectedDelegate(string client_ip);
        /// <summary>
        /// Raised on the listener thread with the remote IP whenever a request falls back to the
        /// default file; exceptions from handlers are swallowed.
        /// </summary>
        public event ClientConnectedDelegate onClientConnected;

        public delegate void DownloadPercentageChanged(double percentage);
        /// <summary>
        /// Raised after every chunk of a body sent by SendToBrowser(byte[]), with the share sent so
        /// far from 0 to 100; it runs on the listener thread.
        /// </summary>
        public event DownloadPercentageChanged onDownloadPercentageChanged;

        public delegate void DownloadError();
        /// <summary>
        /// Raised when a body send returns -1, the socket is not connected, or sending throws.
        /// </summary>
        public event DownloadError onDownloadError;

        // variabili interne
        private TcpListener myListener;
        /// <summary>
        /// TCP port that the constructor binds on every local interface.
        /// </summary>
        private int port = 5050;
        /// <summary>
        /// Loop condition of StartListen; KillServer clears it so the thread exits after its next
        /// accept attempt.
        /// </summary>
        private bool listen = true;
        private Thread th;
        /// <summary>
        /// Stays true until the constructor has started the listener thread, so ServerStatusOn
        /// reports false if construction failed before that point.
        /// </summary>
        private bool first_start = true;

        /// <summary>
        /// Accumulates the messages given to AppendMessage, each preceded by '!'.
        /// </summary>
        public string message_to_send = "";
        /// <summary>
        /// Remote IP strings of clients that sent cmd=connect, each mapped to 100; the alive timer
        /// empties it.
        /// </summary>
        private Hashtable clientList;
        /// <summary>
        /// Bumped by each AppendMessage; a cmd=update poll gets a reply only when its second value
        /// differs from this.
        /// </summary>
        private int update_id;
        private int client_updated;     // 1 se il client ha pi i dati aggiornati, 0 se  indietro rispetto al server e pu richiedere gli aggiornamenti

        /// <summary>
        /// Counts 5-second timer ticks since the last answered cmd=update; once it passes 20 the
        /// client table is cleared.
        /// </summary>
        private int update_timecounter;
        private System.Timers.Timer timer_alive;
            
        private string m_DefaultFile; 
        /// <summary>
        /// Replaced by the constructor's startupPath and possibly by GetTheDefaultPath; file paths
        /// are built by plain concatenation, so it needs a trailing backslash for names to join
        /// correctly.
        /// </summary>
        private string m_ServerRoot = Application.StartupPath + "\\web\\";

        /// <summary>
        /// Binds the listener and starts StartListen on its own thread, then clears first_start and
        /// starts the alive timer. Any exception, such as the port being in use, is swallowed,
        /// which leaves th null and first_start true.
        /// </summary>
        public WebServer(string startupPath, string default_file)
        {
            try
            {
                m_ServerRoot = startupPath;
                m_DefaultFile = default_file;
                myListener = new TcpListener(IPAddress.Any, port);
                myListener.Start();
                Console.WriteLine("Web Server Running... Press ^C to Stop...");

                clientList = new Hashtable();

                // The accept loop runs on this thread; it is a foreground thread, so it keeps the
                // process alive until KillServer stops it.
                th = new Thread(new ThreadStart(StartListen));
                th.Start();

                first_start = false;

                timer_alive = new System.Timers.Timer();
                timer_alive.Elapsed += new ElapsedEventHandler(timer_alive_Tick);
                // At 5000 ms per tick the counter passes 20 after about 105 seconds without an
                // answered update poll.
                timer_alive.Interval = 5000;
                timer_alive.Enabled = true;
                timer_alive.Start();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Wraps get_status so that a null delegate or a throwing handler yields null instead of an
        /// exception.
        /// </summary>
        private string GetStatus()
        {
            try
            {
                return get_status();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Same wrapping as GetStatus, for get_fields_status.
        /// </summary>
        private string GetFieldsStatus()
        {
            try
            {
                return get_fields_status();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. From the 21st tick without an answered update poll, it
        /// clears clientList on every tick until an update resets the counter.
        /// </summary>
        private void timer_alive_Tick(Object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                update_timecounter++;
                if (update_timecounter > 20)
                {
                    clientList.Clear();
                }
            }
            catch (Exception) { }
        }

        
        /// <summary>
        /// Aborts the listener thread and retries up to five more times with 2-second joins. It
        /// then starts a fresh StartListen thread that uses myListener and the listen flag as they
        /// stand; neither is recreated or reset here.
        /// </summary>
        public void Restart()
        {
            // no thread when the port was busy at construction: there is no listener to restart
            if (th == null)
                return;
            th.Abort();  // kill the old thread

            // kill the thread in case that an listener is running
            for (int i = 0; th.IsAlive && i < 5; i++)
            {
                th.Abort();
                th.Join(2000);
            }

            th = new Thread(new ThreadStart(StartListen));
            th.Start();
            return;
        }

        /// <summary>
        /// True only when construction got as far as starting the thread and the listener thread is
        /// still alive; any exception reads as false.
        /// </summary>
        public bool ServerStatusOn()
        {
            try
            {
                if (!first_start)
                {
                    if (th != null)
                    {
                        if (th.IsAlive)
                            return true;
                        else
                            return false;
                    }
                    else
                        return true; ;
                }
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Appends msg with a '!' separator and increments update_id, so the next cmd=update poll
        /// carrying the old id gets a fresh status. Example: with update_id 4, a client polling
        /// with 4 gets no reply; after one AppendMessage the id is 5 and the same poll is answered.
        /// </summary>
        public void AppendMessage(string msg)
        {
            try
            {
                message_to_send = message_to_send + "!" + msg;
                client_updated = 0;
                update_id++;
            }
            catch (Exception)
            {
            }
        }
        
        /// <summary>
        /// Clears listen and stops the listener, which makes the blocked AcceptSocket throw, so the
        /// loop sees listen false and ends. If the thread is still alive after a 100 ms join, it is
        /// aborted up to five times with 500 ms joins.
        /// </summary>
        public void KillServer()
        {
            listen = false;
            if (th != null && th.IsAlive)
            {
                myListener.Stop();
                // stop the thread in case that an listener is running
                if (th.IsAlive)
                {
                    th.Join(100);
                }
                for (int i = 0; i < 5 && th.IsAlive; i++)
                {
                    th.Abort();
                    th.Join(500);
                }
            }
        }

        /// <summary>
        /// Reads candidate names from data\Default.Dat under the application folder, one per line.
        /// Returns the first name that exists as a file in sLocalDirectory, joined by plain
        /// concatenation, or an empty string when none exists or the list cannot be read.
        /// </summary>
        public string GetTheDefaultFileName(string sLocalDirectory)
        {
            StreamReader sr;
            String sLine = "";
            try
            {
                sr = new StreamReader(Application.StartupPath + "\\data\\Default.Dat");
                while ((sLine = sr.ReadLine()) != null)
                {
                    if (File.Exists(sLocalDirectory + sLine))
                        break;
                }
            }
            catch (Exception)
            {
            }
            if (File.Exists(sLocalDirectory + sLine))
                return sLine;
            else
                return "";
        }

        /// <summary>
        /// Sets m_ServerRoot to the first line of data\Path.Dat; if the file is missing or empty,
        /// the root stays as it was.
        /// </summary>
        public void GetTheDefaultPath() // default path is startup path if Path.Dat not found
        {
            StreamReader sr;
            String sLine = "";
            try
            {
                sr = new StreamReader(Application.StartupPath + "\\data\\Path.Dat");
                if ((sLine = sr.ReadLine()) != null)
                {
                    m_ServerRoot = sLine;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Always returns an empty string, so SendHeader labels every response text/html.
        /// </summary>
        public string GetMimeType(string sRequestedFile)
        {
            return "";
        }

        /// <summary>
        /// Looks up sDirName in data\VDirs.Dat, whose lines have the form virtual;physical, and
        /// returns the physical part of the first matching line. Returns an empty string when no
        /// line matches or the file cannot be read. Both sides are lower-cased, so matching ignores
        /// case and the returned path is lower-case too. Example: the line /Docs/;D:\Site\Docs\
        /// maps /docs/ to d:\site\docs\. Entries need a trailing slash because StartListen passes
        /// the directory with one.
        /// </summary>
        public string GetLocalPath(string sMyWebServerRoot, string sDirName)
        {
            StreamReader sr;
            String sLine="";
            String sVirtualDir="";
            String sRealDir="";
            int iStartPos=0;

            sDirName.Trim();
            sMyWebServerRoot = sMyWebServerRoot.ToLower();
            sDirName= sDirName.ToLower();
            try
            {
                sr= new StreamReader(Application.StartupPath + "\\data\\VDirs.Dat");
                while((sLine = sr.ReadLine()) != null)
                {
                    sLine.Trim();
                    if(sLine.Length>0)
                    {
                        // A non-empty line without ';' gives -1 here, and the Substring call below
                        // then throws, which ends the scan.
                        iStartPos = sLine.IndexOf(";");
                        sLine = sLine.ToLower();
                        sVirtualDir = sLine.Substring(0,iStartPos);
                        sRealDir =sLine.Substring(iStartPos+1);
                        if (sVirtualDir == sDirName)
                        {
                            break;
                        }
                    }
                }
            }
            catch(Exception)
            {
            }
            Console.WriteLine("Virtual Dir : " + sVirtualDir);
            Console.WriteLine("Directory   : " + sDirName);
            Console.WriteLine("Physical Dir: " + sRealDir);
            // sVirtualDir holds the last line read, so this check tells whether the loop stopped
            // on a match or ran out of lines.
            if (sVirtualDir == sDirName)
                return sRealDir;
            else
                return "";
        }

        /// <summary>
        /// Writes the status line and headers as ASCII in one unchunked send, so they raise no
        /// progress events. sStatusCode carries its own leading space: HTTP/1.1 plus " 200 OK"
        /// gives HTTP/1.1 200 OK. iTotBytes must be the body's byte count, which callers take from
        /// UTF8.GetByteCount or from the bytes read.
        /// </summary>
        public void SendHeader(string sHttpVersion, string sMIMEHeader,int iTotBytes,
            string sStatusCode, ref Socket mySocket)
        {
            try
            {
                String sBuffer = "";

                // if Mime type is not provided set default to text/html
                if (sMIMEHeader.Length == 0)
                {
                    sMIMEHeader = "text/html";  // Default Mime Type is text/html
                }

                sBuffer = sBuffer + sHttpVersion + sStatusCode + "\r\n";
                sBuffer = sBuffer + "Server: PulsarConfiguratorServer\r\n";
                sBuffer = sBuffer + "Content-Type: " + sMIMEHeader + "\r\n";
                sBuffer = sBuffer + "Accept-Ranges: bytes\r\n";
                // The blank line ends the header block; the body follows in a separate send.
                sBuffer = sBuffer + "Content-Length: " + iTotBytes + "\r\n\r\n";
             
               Byte[] bSendData = Encoding.ASCII.GetBytes(sBuffer);

               SendToBrowserSimple(bSendData, ref mySocket);
               Console.WriteLine("Total Bytes : " + iTotBytes.ToString());

            }
            catch (Exception)
            {
            }
        }

        // Overloaded Function SendToBrowser(), To Send string
        public void SendToBrowser(String sData, ref Socket mySocket)
        {
            try
            {
                // UTF-8 here matches the Encoding.UTF8.GetByteCount lengths that the cmd replies
                // put in Content-Length.
                SendToBrowser(Encoding.UTF8.GetBytes(sData), ref mySocket);
            }
            catch (Exception)
            {
            }
        }

        // overload if error happen
        // send with Buffer
        public void SendToBrowserSimple(Byte[] bSendData, ref Socket mySocket)
        {            int numBytes = 0;
            // Sends the whole buffer in one Send call with no progress or error events; errors
            // only go to the console.
            try
            {
                if (mySocket.Connected)
                {
                    if ((numBytes = mySocket.Send(bSendData, bSendData.Length,0)) == -1)
                    {
                        Console.WriteLine("Socket Error cannot Send Packet");
                    }
                    else
                    {
                        Console.WriteLine("No. of bytes send {0}", numBytes);
                    }
                }
                else
                    Console.WriteLine("Connection Dropped....");
            }
            catch (Exception e)
            {
                Console.WriteLine("Error Occurred : {0} ", e);
            }
        }

 
        // send with Buffer
        public void SendToBrowser(Byte[] bSendData, ref Socket mySocket)
        {
           
            try
            {
                if (mySocket.Connected)
                {
                    int send_offset = 0;
                    int numBytes = 0;
                    // The body goes out in about 50 pieces so that progress can be reported.
                    // Example: 1000 bytes gives pieces of 20 and percentages 2, 4, up to 100,
                    // while 30 bytes gives pieces of 1.
                    int real_send_size = Math.Max(bSendData.Length / 50, 1);

                    do
                    {
                        // For the last piece, only the remaining count is sent, so the send never
                        // reaches past the end of the array.
                        if (send_offset + real_send_size < bSendData.Length)
                            numBytes = mySocket.Send(bSendData, send_offset, real_send_size, 0);
                        else
                            numBytes = mySocket.Send(bSendData, send_offset, bSendData.Length - send_offset, 0);

                        // The offset advances by what Send reports it took, so a short send is
                        // resumed from where it stopped.
                        if (numBytes != -1)
                        {
                            send_offset += numBytes;

                            try
                            {
                                if (onDownloadPercentageChanged != null)
                                {
                                    double percentage = ((double)send_offset / (double)bSendData.Length) * 100;
                                    Thread.Sleep(1);
                                    onDownloadPercentageChanged(percentage);
                                }
                            }
                            catch { }
                        }
                        else
                        {
                            // A -1 result leaves the offset where it was, so the same piece is
                            // tried again after the error event.
                            if (onDownloadError != null)
                                onDownloadError();
                        }
                    }
                    while (send_offset < bSendData.Length);

                }
                else
                {
                    Console.WriteLine("Connection Dropped....");
                    if (onDownloadError != null)
                        onDownloadError();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error Occurred : {0} ", e);
                if (onDownloadError != null)
                    onDownloadError();
            }
        }
        
        /// <summary>
        /// Accept loop run on the listener thread. Each connection gets one request handled and is
        /// then closed, so clients are served one after another. A failed accept, including the one
        /// caused by KillServer stopping the listener, just re-checks listen.
        /// </summary>
        public void StartListen()
        {
            int iStartPos = 0;
            String sRequest;
            String sDirName;
            String sRequestedFile;
            String sErrorMessage;
            String sLocalDir;
            String sPhysicalFilePath = "";
            String sFormattedMessage = "";
            String sResponse = "";
            
            while (listen)
            {
                // attendo connessiioni
                Socket mySocket = null;

                try
                {
                    mySocket = myListener.AcceptSocket();
                }
                catch
                {
                    continue;
                }

                try
                {
                    if (mySocket.Connected)
                    {
                        // Only the first Receive, at most 1024 bytes, is parsed, so the request
                        // line must arrive in that first read.
                        Byte[] bReceive = new Byte[1024];

                        mySocket.Receive(bReceive, bReceive.Length, 0);
                        string sBuffer = Encoding.ASCII.GetString(bReceive);

                        if (sBuffer.Substring(0, 3) != "GET")
                        {
                            Console.WriteLine("Only Get Method is supported..");
                            mySocket.Close();
                            continue;
                        }

                        // The version is the 8 characters at the first HTTP after the start, and
                        // the request is everything before the space in front of it. Example: GET
                        // /sub/page.html HTTP/1.1 gives HTTP/1.1 and GET /sub/page.html.
                        iStartPos = sBuffer.IndexOf("HTTP", 1);
                        string sHttpVersion = sBuffer.Substring(iStartPos, 8);
                        sRequest = sBuffer.Substring(0, iStartPos - 1);
                        // Decoding and turning backslashes into slashes happen before the path is
                        // split, so %2F or a backslash also act as separators.
                        sRequest = HttpUtility.UrlDecode(sRequest);
                        sRequest = sRequest.Replace("\\", "/");
                        // A path with no dot and no trailing slash is treated as a folder: GET
                        // /sub becomes GET /sub/, so the file name comes out empty and the default
                        // file is used.
                        if ((sRequest.IndexOf(".") < 1) && (!sRequest.EndsWith("/")))
                        {
                            sRequest = sRequest + "/";
                        }

                        // The file name is everything after the last slash, including any query
                        // string.
                        iStartPos = sRequest.LastIndexOf("/") + 1;
                        sRequestedFile = sRequest.Substring(iStartPos);

                        // The request starts with GET and a space, so the first slash is at 4, and
                        // a length of the last slash's position minus 3 keeps the directory up to
                        // and including its last slash. Example: GET /sub/page.html has slashes at
                        // 4 and 8, giving length 5 and /sub/, while GET /page.html gives /.
                        sDirName = sRequest.Substring(sRequest.IndexOf("/"), sRequest.LastIndexOf("/") - 3);
                        
                        // The root directory maps to m_ServerRoot; any other directory must be
                        // listed in VDirs.Dat or the request ends with 404.
                        if (sDirName == "/")
                        {
                            sLocalDir = m_ServerRoot;
                        }
                        else
                        {
                            sLocalDir = GetLocalPath(m_ServerRoot, sDirName);
                        }

                        Console.WriteLine("Directory Requested : " + sLocalDir);
                        if (sLocalDir.Length == 0)
                        {
                            sErrorMessage = "<H2>Error!! Requested Directory does not exists</H2><Br>";

                            SendHeader(sHttpVersion, "", sErrorMessage.Length, " 404 Not Found", ref mySocket);
                            SendToBrowser(sErrorMessage, ref mySocket);

                            mySocket.Close();
                            continue;
                        }

                        if (sRequestedFile.Length == 0)
                        {
                            // An empty file name means a folder was requested, which serves the
                            // configured default file from that folder.
                            sRequestedFile = m_DefaultFile;

                            if (sRequestedFile == "")
                            {
                                sErrorMessage = "<H2>Error!! No Default File Name Specified</H2>";              
                                SendHeader(sHttpVersion, "", sErrorMessage.Length, " 404 Not Found", ref mySocket);
                                SendToBrowser(sErrorMessage, ref mySocket);

                                mySocket.Close();
                                continue;
                            }
                            else // client connected
                            {
                                try
                                {
                                    // Only requests that fall back to the default file count as a
                                    // client connecting.
                                    if(onClientConnected!=null)
                                        onClientConnected(((IPEndPoint)mySocket.RemoteEndPoint).Address.ToString());
                                }
                                catch { }
                            }
                        }

                        // Up to 10 name=value pairs after ? are split into parallel arrays. A pair
                        // without = keeps a null value, and pairs past the tenth are dropped.
                        // Example: status.html?cmd=update&id=5 gives names cmd and id with values
                        // update and 5.
                        int iParamPos = sRequestedFile.IndexOf("?");
                        int iNextParamPos = 0;
                        int iParamCount = 0;
                        string sParams = "";
                        int iParamValPos;
                        string[] sParamNames = new string[10];
                        string[] sParamValues = new string[10];

                        // estraggo i parametri dalla richiesta get
                        if (iParamPos >= 0) // abbiamo parametri
                        {
                            // estrazione parametri in un array
                            sParams = sRequestedFile.Substring(iParamPos + 1, sRequestedFile.Length - iParamPos - 1);
                            iNextParamPos = sParams.IndexOf("&", 0);
                            if (iNextParamPos < 0)  // solo un parametro
                            {
                                sParamNames[0] = sParams;
                                // verifica se  presente anche il valore
                                iParamValPos = sParamNames[0].IndexOf("=");
                                if (iParamValPos >= 0)
                                {
                                    sParamValues[0] = sParamNames[0].Substring(iParamValPos + 1, sParamNames[0].Length - iParamValPos - 1);
                                    sParamNames[0] = sParamNames[0].Substring(0, iParamValPos);
                                }

                                iParamCount = 1;
                            }
                            else
                            {
                                // estaggo il primo parametro
                                sParamNames[0] = sParams.Substring(0, iNextParamPos);
                                // verifica se  presente anche il valore
                                iParamValPos = sParamNames[0].IndexOf("=");
                                if (iParamValPos >= 0)
                                {
                                    sParamValues[0] = sParamNames[0].Substring(iParamValPos + 1, sParamNames[0].Length - iParamValPos - 1);
                                    sParamNames[0] = sParamNames[0].Substring(0, iParamValPos);
                                }
                                iParamCount = 1;
                                
                                //cerco gli altri parametri
                                iNextParamPos = sParams.IndexOf("&", 0);
                                // Each pass starts at the current & and takes the piece up to the
                                // next & or to the end of the string.
                                while (iNextParamPos >= 0 && iParamCount < 10)
                                {
                                    int iLastParamPos = iNextParamPos;
                                    iNextParamPos = sParams.IndexOf("&", iNextParamPos + 1);
                                    if (iNextParamPos >= 0)
                                        sParamNames[iParamCount] = sParams.Substring(iLastParamPos + 1, iNextParamPos - iLastParamPos - 1);
                                    else    // ultimo parametro
                                        sParamNames[iParamCount] = sParams.Substring(iLastParamPos + 1, sParams.Length - iLastParamPos - 1);

                                    // verifica se  presente anche il valore
                                    iParamValPos = sParamNames[iParamCount].IndexOf("=");
                                    if (iParamValPos >= 0)
                                    {
                                        sParamValues[iParamCount] = sParamNames[iParamCount].Substring(iParamValPos + 1, sParamNames[iParamCount].Length - iParamValPos - 1);
                                        sParamNames[iParamCount] = sParamNames[iParamCount].Substring(0, iParamValPos);
                                    }

                                    iParamCount++;
                                }
                            }

                            // estraggo il vero nome del file richiesto rimuovendo i parametri
                            sRequestedFile = sRequestedFile.Substring(0, iParamPos);
                        }

                        // ricavo il tipo di file
                        string sMimeType = GetMimeType(sRequestedFile);
                           
                        // ricavo il percorso del file
                        sPhysicalFilePath = sLocalDir + sRequestedFile;
                        Console.WriteLine("File Requested : " + sPhysicalFilePath);

                        // The named file must exist even for cmd requests, so a cmd URL has to
                        // name a real file in the mapped folder.
                        if (!File.Exists(sPhysicalFilePath))
                        {
                            sErrorMessage = "<H2>404 Error! File Does Not Exists...</H2>";
                            SendHeader(sHttpVersion, "", sErrorMessage.Length, " 404 Not Found", ref mySocket);
                            SendToBrowser(sErrorMessage, ref mySocket);
                            Console.WriteLine(sFormattedMessage);
                        }
                        else
                        {
                            sResponse = "";
                            // Only the first parameter is checked for cmd. Its value selects the
                            // command, and the second parameter's value is the command's argument.
                            if (sParamNames[0] == "cmd")
                            {
                                // An unknown command sends nothing before the socket is closed.
                                switch (sParamValues[0])
                                {
                                    case "update": // aggiornamento di tutto
                                        try
                                        {
                                            // The second value is the client's last seen
                                            // update_id. A missing value converts to 0, and a
                                            // non-numeric one throws into the catch, so no reply
                                            // is sent. When it equals update_id, nothing is
                                            // written and the socket is closed with an empty
                                            // response.
                                            if (update_id != System.Convert.ToInt32(sParamValues[1]))
                                            {
                                                // Answering an update poll is what stops the timer
                                                // from clearing clientList.
                                                update_timecounter = 0;
                                                sResponse = GetStatus();
                                                SendHeader(sHttpVersion, "text/html", Encoding.UTF8.GetByteCount(sResponse), " 200 OK", ref mySocket);
                                                SendToBrowser(sResponse, ref mySocket);
                                            }
                                        }
                                        catch (Exception) { }
                                        break;

                                    case "connect":
                                        {
                                            // Records the caller's IP once; repeat connects from
                                            // the same address leave the table unchanged.
                                            if (!clientList.Contains(((IPEndPoint)mySocket.RemoteEndPoint).Address.ToString()))
                                            {
                                                clientList.Add(((IPEndPoint)mySocket.RemoteEndPoint).Address.ToString(), 100);
                                            }

                                            sResponse = GetStatus();
                                            SendHeader(sHttpVersion, "text/html", Encoding.UTF8.GetByteCount(sResponse), " 200 OK", ref mySocket);
                                            SendToBrowser(sResponse, ref mySocket);
                                        }
                                        break;
                                    case "updateAll": // aggiornamento di tutto
                                        {
                                            sResponse = GetStatus();
                                            SendHeader(sHttpVersion, "text/html", Encoding.UTF8.GetByteCount(sResponse), " 200 OK", ref mySocket);
                                            SendToBrowser(sResponse, ref mySocket);
                                        }
                                        break;
                                    case "fieldsStatus": // aggiornamento dei soli valori di stato dei campi
                                        {
                                            sResponse = GetFieldsStatus();
                                            SendHeader(sHttpVersion, "text/html", Encoding.UTF8.GetByteCount(sResponse), " 200 OK", ref mySocket);
                                            SendToBrowser(sResponse, ref mySocket);
                                        }
                                        break;
                                    case "action":
                                        {
                                            char[] Separators = { '|' };
                                            // The second parameter's value is split on '|' into
                                            // the command pieces; with fewer than two parameters
                                            // that value is null, and Split throws into the outer
                                            // catch.
                                            string[] sParameters = sParamValues[1].Split(Separators);

                                            // chiamata handle
                                            cmd_routine(sParameters);

                                            // The reply is OK whatever cmd_routine did, as long as
                                            // it returned without throwing.
                                            sResponse = "OK";

                                            SendHeader(sHttpVersion, "text/html", Encoding.UTF8.GetByteCount(sResponse), " 200 OK", ref mySocket);
                                            SendToBrowser(sResponse, ref mySocket);
                                        }
                                        break;
                                }
                            }
                            else   // richiesta di file...
                            {                               
                                int total_byteslen = 0;
                                sResponse = "";
                                // The whole file is read into a buffer sized to its length and is
                                // also decoded as UTF-8 text for the template branch.
                                FileStream fs = new FileStream(sPhysicalFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                                BinaryReader reader = new BinaryReader(fs);
                                byte[] bytes = new byte[fs.Length];
                                int read;
                                while ((read = reader.Read(bytes, 0, bytes.Length)) != 0)
                                {
                                    sResponse += Encoding.UTF8.GetString(bytes, 0, read);
                                    total_byteslen += read;
                                }
                                reader.Close();
                                fs.Close();
                                               
                                // Which branch runs depends on the type returned by GetMimeType;
                                // the else branch sends the bytes as read, so binary files pass
                                // through unchanged.
                                if(String.Compare(sMimeType," text/html")==0)
                                {
                                    // Each <TMPL_VAR ...> tag, up to its closing >, is replaced by
                                    // the single character 1, and the search resumes just past the
                                    // tag's former start.
                                    int var_pos = sResponse.IndexOf("<TMPL_VAR");
                                    while (var_pos >= 0)
                                    {
                                        int var_end = sResponse.IndexOf(">", var_pos);
                                        string varField = sResponse.Substring(var_pos, var_end - var_pos + 1);
                                        string var = varField.Substring(10, varField.Length - 11);
                                        // sostituzione
                                        sResponse.Remove(var_pos, varField.Length);
                                        sResponse = sResponse.Substring(0, var_pos) + "1" + sResponse.Substring(var_end + 1, sResponse.Length - var_end - 1);
                                        var_pos = sResponse.IndexOf("<TMPL_VAR", var_pos + 1);
                                    }
                                    
                                    SendHeader(sHttpVersion, sMimeType, total_byteslen, " 200 OK", ref mySocket);
                                    SendToBrowser(sResponse, ref mySocket);
                                }
                                else // terzina in formato byte,sembra sia pi corretto..
                                {
                                    // Build the  new serialized header
                                    SendHeader(sHttpVersion, sMimeType, total_byteslen, " 200 OK", ref mySocket);
                                    // The header length is total_byteslen, the number of bytes
                                    // read, which matches the buffer sent here.
                                    SendToBrowser(bytes, ref mySocket);
                                }
                            }
                        }
                        // One request per connection: the socket is closed after every request
                        // handled on this path, including those that sent nothing.
                        mySocket.Close();
                    }
                }
                catch(Exception e)
                {
                    // Any parsing or sending error is only logged, and the loop goes on to the
                    // next connection.
                    Console.WriteLine("ATTENZIONE : " + e.Message);
                }
            }
        }
    }
}
