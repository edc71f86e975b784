/*
 * Holds three pieces used by configuration tooling: a license value whose bit flags mark enabled
 * modules, with a design-time editor that opens a modal form for it; an uploader that sends a file
 * to a server on a background thread; and a WebClient subclass with a per-request timeout.
 * CfgUploader stores its arguments in fields, aborts any previous worker and starts a new one. The
 * worker tests the TCP port, then uploads either with WebClientEx.UploadFileAsync or with a
 * hand-built multipart POST. Callers learn progress and outcome only through UploadStatusChanged,
 * raised from worker or WebClient threads.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Threading;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Collections.Specialized;


namespace commComponents
{
    public class CfgLicense
    {
        /// <summary>
        /// Bit flags where some members combine others: UPSW1 = 0x0803 is UPSW11 | UPSW12 | UPSW13,
        /// UPSW3 = 0x0090 is UPSW31 | UPSW32, and UPSW2 = 0x0044 needs both of its bits.
        /// </summary>
        public enum CfgLicenseType : int
        {
            NOLIC = 0,
            UPSW11 = 0x0001,
            UPSW12 = 0x0002,
            UPSW13 = 0x0800,
            UPSW1 = 0x0803,
            UPSW2 = 0x0040+0x0004,
            UPSW31 = 0x0010,
            UPSW32 = 0x0080,
            UPSW3 = 0x0080+0x0010,
            UPSW4 = 0x0008,
            UPSWEBLIGHT = 0x0100,
            UPSWEBFULL = 0x0200,
            UPSWLUTRON = 0x0400
        }

        /// <summary>
        /// Bitwise OR of CfgLicenseType flags.
        /// </summary>
        public long licenseNumber;
        public int clientNumber;

        public CfgLicense()
        {
            licenseNumber = 0x0000;
            clientNumber = 1;
        }

        public CfgLicense(long license, int cliNum)
        {
            licenseNumber = license;
            clientNumber = cliNum;
        }

        /// <summary>
        /// Sets the client count to 0, unlike the parameterless constructor, which sets 1.
        /// </summary>
        public CfgLicense(CfgLicenseType type)
        {
            licenseNumber = (int)type;
            clientNumber = 0;
        }

        /// <summary>
        /// Property grid editor that opens a modal MyLicenseEditor on the edited CfgLicense. It
        /// reads properties of the edited object by name through reflection: a server_type whose
        /// text is "Micro" passes true to the form, and a name property becomes the form title. It
        /// returns the form's license after OK, and otherwise the value passed in.
        /// </summary>
        public class CfgLicenseEditor : UITypeEditor
        {
            public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
            {
                return UITypeEditorEditStyle.Modal;
            }

            public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
            {
                MyLicenseEditor licenseForm;
                if (context.Instance.GetType().GetProperty("server_type") != null)
                {
                    PropertyInfo srv_prop = context.Instance.GetType().GetProperty("server_type");
                    if (srv_prop.GetValue(context.Instance, null).ToString() == "Micro")
                    {
                        licenseForm = new MyLicenseEditor((CfgLicense)value, true);
                    }
                    else
                    {
                        licenseForm = new MyLicenseEditor((CfgLicense)value, false);
                    }
                }
                else
                {
                    licenseForm = new MyLicenseEditor((CfgLicense)value, false);
                }
                if (context.Instance.GetType().GetProperty("name") != null)
                {
                    PropertyInfo nam_prop = context.Instance.GetType().GetProperty("name");
                    licenseForm.setTitle( nam_prop.GetValue(context.Instance, null).ToString() );
                }
                licenseForm.populateForm();
                if (licenseForm.ShowDialog() == DialogResult.OK)
                {
                    value = licenseForm.getLicense();
                }
                return value;
            }
        }

        /// <summary>
        /// Builds a " + "-joined list of module names from the flags, followed by the client count.
        /// UPSW1 is printed alone when all three UPSW1.x bits are set, and only one of UPSW3,
        /// UPSW3.1 or UPSW3.2 is printed, with the combined one checked first. For licenseNumber
        /// 0x0803 and clientNumber 2 the result is "UPSW1 + CLIENTS: 2"; a default-constructed
        /// license gives "CLIENTS: 1".
        /// </summary>
        public override String ToString()
        {
            String retval = "";
            if (isUPSW1())
            {
                retval += "UPSW1";
            }
            else
            {
                if (isUPSW11())
                {
                    retval += "UPSW1.1";
                }
                if (retval.Length > 0 && !retval.EndsWith(" + "))
                {
                    retval += " + ";
                }
                if (isUPSW12())
                {
                    retval += "UPSW1.2";
                }
                if (retval.Length > 0 && !retval.EndsWith(" + "))
                {
                    retval += " + ";
                }
                if (isUPSW13())
                {
                    retval += "UPSW1.3";
                }
            }

            if (retval.Length > 0)
            {
                retval += " + ";
            }

            if (isUPSW2())
            {
                retval += "UPSW2";
            }
            if (retval.Length > 0 && !retval.EndsWith(" + "))
            {
                retval += " + ";
            }
            if (isUPSW3())
            {
                retval += "UPSW3";
            }
            else if (isUPSW31())
            {
                retval += "UPSW3.1";
            }
            else if (isUPSW32())
            {
                retval += "UPSW3.2";
            }
            if (retval.Length > 0 && !retval.EndsWith(" + "))
            {
                retval += " + ";
            }
            if (isUPSW4())
            {
                retval += "UPSW4";
            }

            if (retval.Length > 0 && !retval.EndsWith(" + "))
            {
                retval += " + ";
            }
            if (isUPWEBLIGHT())
            {
                retval += "UPWEB.LIGHT";
            }

            if (retval.Length > 0 && !retval.EndsWith(" + "))
            {
                retval += " + ";
            }
            if (isUPWEBFULL())
            {
                retval += "UPWEB.FULL";
            }

            if (isUPSWLutron())
            {
                retval += "UPSWLUTRON";
            }


            if (retval.Length > 0 && !retval.EndsWith(" + "))
            {
                retval += " + ";
            }
            
            retval += "CLIENTS: " + clientNumber;

            return retval;
        }
        /// <summary>
        /// Each test is true only when every bit of its flag is set: 0x0003 makes isUPSW11 and
        /// isUPSW12 true but isUPSW1 false, because 0x0800 is missing.
        /// </summary>
        public Boolean isUPSW1()
        { return (licenseNumber & (int)CfgLicenseType.UPSW1) == (int)CfgLicenseType.UPSW1; }
        
        public Boolean isUPSW11()
        { return (licenseNumber & (int)CfgLicenseType.UPSW11) == (int)CfgLicenseType.UPSW11; }

        public Boolean isUPSW12()
        { return (licenseNumber & (int)CfgLicenseType.UPSW12) == (int)CfgLicenseType.UPSW12; }
        
        public Boolean isUPSW13()
        { return (licenseNumber & (int)CfgLicenseType.UPSW13) == (int)CfgLicenseType.UPSW13; }
        
        public Boolean isUPSW2()
        { return (licenseNumber & (int)CfgLicenseType.UPSW2) == (int)CfgLicenseType.UPSW2; }
        
        public Boolean isUPSW3()
        { return (licenseNumber & (int)CfgLicenseType.UPSW3) == (int)CfgLicenseType.UPSW3; }

        public Boolean isUPSW31()
        { return (licenseNumber & (int)CfgLicenseType.UPSW31) == (int)CfgLicenseType.UPSW31; }

        public Boolean isUPSW32()
        { return (licenseNumber & (int)CfgLicenseType.UPSW32) == (int)CfgLicenseType.UPSW32; }

        public Boolean isUPSW4()
        { return (licenseNumber & (int)CfgLicenseType.UPSW4) == (int)CfgLicenseType.UPSW4; }
       
        public Boolean isUPWEBLIGHT()
        { return (licenseNumber & (int)CfgLicenseType.UPSWEBLIGHT) == (int)CfgLicenseType.UPSWEBLIGHT; }
        
        public Boolean isUPWEBFULL()
        { return (licenseNumber & (int)CfgLicenseType.UPSWEBFULL) == (int)CfgLicenseType.UPSWEBFULL; }

        public Boolean isUPSWLutron()
        { return (licenseNumber & (int)CfgLicenseType.UPSWLUTRON) == (int)CfgLicenseType.UPSWLUTRON; }
       
    }

    /// <summary>
    /// Keeps one worker thread per instance. The upload arguments live in fields read by that
    /// thread, so they are set before Start, and each new call replaces them.
    /// </summary>
    public class CfgUploader
    {
        /// <summary>
        /// Handlers receive an object array in the order phase (int), percent (int), result (bool),
        /// message code (string), remaining time (TimeSpan, zero outside file streaming).
        /// </summary>
        public delegate void UploadStatusChangedEventHandler(Object sender, Object[] status);
        public event UploadStatusChangedEventHandler UploadStatusChanged;

        /// <summary>
        /// Static, so a protocol switch made after a secure-channel failure applies to all later
        /// HTTPS uploads in the process.
        /// </summary>
        private static SecurityProtocolType actual_security_protocol = SecurityProtocolType.Tls;

        // The application setting "cloud_url_base" (appSettings of the program's .config) can
        // point the upload at another server.
        private static readonly string cloud_url_base = System.Configuration.ConfigurationManager.AppSettings["cloud_url_base"] ?? "https://data.uploadcloud.example/cloudservice/";
        private const string cloud_url_login = "login.php";
        private const string cloud_url_upload = "proj_upload.php";

        private const string cloud_check_exist = "checkServerExists.php";
        private string uriString;
        private string fileName;
        private string username;
        private string password;
        private string server_update;
        private string server_serial;
        private Dictionary<string, string> users;
        private Thread WorkingThread = null;
        
        /// <summary>
        /// Starts a direct upload to _uriString and returns at once. A worker already running for
        /// this instance is aborted first, and any exception from that abort is ignored.
        /// </summary>
        public void UploadFile(String _uriString, String _fileName, String _username, String _password)
        {
            uriString = _uriString;
            fileName = _fileName;
            username = _username;
            password = _password;
            try
            {
                if (WorkingThread != null)
                {
                    WorkingThread.Abort();
                }
            }
            catch { }

            // A background thread does not keep the process alive; the outcome arrives only via
            // UploadStatusChanged.
            WorkingThread = new Thread(new ThreadStart(UploadFileInt));
            WorkingThread.IsBackground = true;
            WorkingThread.Priority = ThreadPriority.BelowNormal;
            WorkingThread.Start();
        }

        /// <summary>
        /// Same threading as UploadFile, but targets the configured cloud endpoints and returns the
        /// started thread so the caller can wait on it. _users maps user names to passwords and may
        /// be null or empty.
        /// </summary>
        public Thread UploadFileCloud(String _fileName, String _server_serial, String _password, Dictionary<string, string> _users, String _server_update)
        {
            fileName = _fileName;
            server_serial = _server_serial;
            password = _password;
            users = _users;
            server_update = _server_update;

            try
            {
                if (WorkingThread != null)
                {
                    WorkingThread.Abort();
                }
            }
            catch { }

            WorkingThread = new Thread(new ThreadStart(UploadFileIntCloud));
            WorkingThread.IsBackground = true;
            WorkingThread.Priority = ThreadPriority.BelowNormal;
            WorkingThread.Start();

            return WorkingThread;
        }

        /// <summary>
        /// Worker for UploadFile: a 3-second TCP probe of the URI's host and port, then an
        /// asynchronous WebClient upload. The thread ends once UploadFileAsync has started the
        /// request; progress and the final result come later from mUploadProgressChanged and
        /// mUploadFileCompleted.
        /// </summary>
        private void UploadFileInt()
        {            
            try
            {
                Uri uri = new Uri(uriString);
                //checks connection
                OnUploadStatusChanged(0, 0, false, "CONN_TEST");
                if (CheckTCPPort(uri.Host, uri.Port, 3))
                {
                    OnUploadStatusChanged(0, 100, true, "CONN_OK");

                    System.Threading.Thread.Sleep(1000);
                    OnUploadStatusChanged(1, 0, false, "STARTING_UPLOAD");

                    WebClientEx client = new WebClientEx();
                    client.Proxy = new WebProxy();
                    client.Timeout = 120000; //2 minutes
                    // Both credentials travel as query-string parameters passed through
                    // Utilities.MD5c, alongside the upload_from_config flag.
                    client.QueryString.Add("hash", Utilities.MD5c(username));
                    client.QueryString.Add("hash2", Utilities.MD5c(password));
                    client.QueryString.Add("upload_from_config", "1");
                    client.UploadFileCompleted += new UploadFileCompletedEventHandler(mUploadFileCompleted);
                    client.UploadProgressChanged += new UploadProgressChangedEventHandler(mUploadProgressChanged);

                    Console.WriteLine("Uploading {0} to {1} ...", fileName, uriString);
                    client.UploadFileAsync(new Uri(uriString), fileName);
                }
                else
                {
                    OnUploadStatusChanged(0, 100, false, "CONN_ERROR");
                    Console.WriteLine("Unable to connect to server!!");
                }
            }
            catch (Exception e)
            {
                OnUploadStatusChanged(0, 100, false, "EXCEPTION_ERROR");
            }
        
        }

        /// <summary>
        /// Worker for UploadFileCloud: probe the cloud host, ask the server whether server_serial
        /// exists, then post the file with credentials and users. Any reply without the expected
        /// prefix ends the run with a failure status.
        /// </summary>
        private void UploadFileIntCloud()
        {
            try
            {
                Uri uri = new Uri(cloud_url_base);
                //checks connection
                OnUploadStatusChanged(0, 0, false, "CONN_TEST");
                if (CheckTCPPort(uri.Host, uri.Port, 3))
                {
                    OnUploadStatusChanged(0, 50, true, "CONN_OK");

                    System.Threading.Thread.Sleep(1000);
                    OnUploadStatusChanged(1, 0, false, "STARTING_UPLOAD");

                    // mk is the current Unix time as text, and code is Utilities.MD5c over mk
                    // wrapped between two fixed strings; both are sent as form fields.
                    String mk = Utilities.DateTimeToUnixTimestamp(DateTime.UtcNow).ToString();
                    String code = Utilities.MD5c("<SALT_PREFIX>" + mk + "<SALT_SUFFIX>");

                    NameValueCollection nvc = new NameValueCollection();
                    nvc.Add("code", code);
                    nvc.Add("mk", mk);
                    nvc.Add("server_serial", server_serial);
                    String ret = null;
                    // No file is attached here, so only form fields are posted; null means the
                    // request failed even after the retry.
                    ret = HttpUploadFile(cloud_url_base + cloud_check_exist, null, null, null, nvc);
                    if (ret != null)
                    {
                        if (!ret.StartsWith("@1"))
                        {
                            OnUploadStatusChanged(0, 100, false, "SERVER_NOT_ENABLED");
                            return;                            
                        }
                    }
                    else
                    {
                        OnUploadStatusChanged(0, 100, false, "EXCEPTION_ERROR");
                        return;
                    }


                    ret = null;
                    nvc = new NameValueCollection();
                    nvc.Add("server_serial", server_serial);
                    nvc.Add("password", Utilities.MD5c(password));
                    nvc.Add("update_server", server_update);
                    String us;
                    String us_pas;
                    // Names and passwords are joined with '|' in matching order and the trailing
                    // bar is removed: {a:x, b:y} gives users_name "a|b" and users_pass "x|y". With
                    // no users, neither field is sent.
                    if (users != null && users.Count > 0)
                    {
                        us = "";
                        us_pas = "";
                        foreach (KeyValuePair<string,string> kp in users)
                        {
                            us += kp.Key + "|";
                            us_pas += kp.Value + "|";
                        }
                        nvc.Add("users_name", us.Substring(0, us.Length -1));
                        nvc.Add("users_pass", us_pas.Substring(0, us_pas.Length - 1));
                    }

                    ret = HttpUploadFile(cloud_url_base + cloud_url_upload, fileName, "file", "application/octet-stream", nvc);
                    if (ret != null)
                    {
                        // Reply prefixes: "@1" is success, "@2" is rejected credentials
                        // (NOT_AUTH), anything else is a generic error.
                        if (ret.StartsWith("@1"))
                        {
                            OnUploadStatusChanged(2, 100, true, "SUCCESS");
                        }
                        else if (ret.StartsWith("@2"))
                        {
                            OnUploadStatusChanged(0, 100, false, "NOT_AUTH");
                        }
                        else
                        {
                            OnUploadStatusChanged(0, 100, false, "EXCEPTION_ERROR");
                        }
                    }
                    else
                    {
                        OnUploadStatusChanged(0, 100, false, "EXCEPTION_ERROR");
                    }
                }
                else
                {
                    OnUploadStatusChanged(0, 100, false, "CONN_ERROR");
                    Console.WriteLine("Unable to connect to server!!");
                }
            }
            catch (Exception e)
            {
                OnUploadStatusChanged(0, 100, false, "EXCEPTION_ERROR");
            }

        }

        /// <summary>
        /// Synchronous variant using WebClientEx: the nvc entries go into the query string rather
        /// than the body, the file is sent with WebClient.UploadFile, and the response bytes are
        /// decoded as UTF-8. Errors reach the caller as exceptions.
        /// </summary>
        public string HttpUploadFileEx(string url, string file, string paramName, string contentType, NameValueCollection nvc)
        {
            WebClientEx client = new WebClientEx();
            client.Timeout = 120000; //2 minutes
            client.QueryString.Add(nvc);

            Console.WriteLine("Uploading {0} to {1} ...", file, url);

            byte[] byteret = client.UploadFile(new Uri(url), file);
            return System.Text.Encoding.UTF8.GetString(byteret);
        }

        /// <summary>
        /// Accepts a server certificate only when there are no SSL policy errors.
        /// </summary>
        private bool delegateHttpSsl(object src, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            return errors == SslPolicyErrors.None;
        }
       
        /// <summary>
        /// Posts nvc as multipart form fields and, when file is not null, the file under paramName.
        /// The file is read in 4096-byte blocks into a chunked, unbuffered request, with progress
        /// reported after each block. Returns the response text, or null if the file read failed,
        /// the response failed, or any other exception occurred. On SecureChannelFailure it
        /// switches actual_security_protocol and tries once more, so there are at most two
        /// attempts.
        /// </summary>
        public string HttpUploadFile(string url, string file, string paramName, string contentType, NameValueCollection nvc)
        {
            int attempt = 0;
            while (true) {
                // attempt is 0 on the first pass and 1 on the retry; a third pass returns null.
                if (attempt > 1)
                {
                    return null;
                }
                Stream requestStream = null;
            try {
                    // The boundary comes from the current tick count in hex, so each attempt gets
                    // a new one.
                    string boundary = "---------------------------" + DateTime.Now.Ticks.ToString("x");
                    byte[] boundarybytes = System.Text.Encoding.ASCII.GetBytes("\r\n--" + boundary + "\r\n");
                    byte[] lastboundarybytes = System.Text.Encoding.ASCII.GetBytes("--" + boundary + "\r\n");

                    DateTime start_time = DateTime.MinValue;

                    HttpWebRequest wr = (HttpWebRequest)WebRequest.Create(url);
                    wr.Method = "POST";
                    wr.KeepAlive = true;
                    wr.Timeout = -1;
                    wr.Credentials = CredentialCache.DefaultCredentials;
                    wr.Accept = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
                    NameValueCollection headercoll = new NameValueCollection();
                    headercoll.Add("Accepts-Language", "en-us,en;q=0.5");
                    wr.Headers.Add(headercoll);
                    wr.ContentType = "multipart/form-data; boundary=" + boundary;
                    wr.AllowWriteStreamBuffering = false;
                    wr.SendChunked = true;
                    if (url.StartsWith("https")) {
                        // ServicePointManager settings are process-wide. Removing the handler
                        // before adding it keeps this instance's callback registered only once
                        // over repeated calls.
                        ServicePointManager.SecurityProtocol = actual_security_protocol;        
                        ServicePointManager.ServerCertificateValidationCallback -= new RemoteCertificateValidationCallback(delegateHttpSsl);
                        ServicePointManager.ServerCertificateValidationCallback += new RemoteCertificateValidationCallback(delegateHttpSsl);
                    }
                    requestStream = wr.GetRequestStream();
                    bool flag = true;
                    string format = "Content-Disposition: form-data; name=\"{0}\"\r\n\r\n{1}";
                    // The first field is preceded by "--boundary" with no leading CRLF because it
                    // opens the body. Later fields and the file part start with a CRLF, which also
                    // ends the previous part's value.
                    foreach (string key in nvc.Keys)
                    {
                        if (flag)
                        {
                            requestStream.Write(lastboundarybytes, 0, lastboundarybytes.Length);
                            flag = false;
                        }
                        else
                        {
                            requestStream.Write(boundarybytes, 0, boundarybytes.Length);
                        }
                        string formitem = string.Format(format, key, nvc[key]);
                        byte[] formitembytes = System.Text.Encoding.UTF8.GetBytes(formitem);
                        requestStream.Write(formitembytes, 0, formitembytes.Length);
                    }
                    bool fileerror = false;
                    if (file != null)
                    {
                        requestStream.Write(boundarybytes, 0, boundarybytes.Length);
                        string header = "Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\nContent-Type: {2}\r\n\r\n";
                        // Only the file name, not its path, goes into the filename attribute.
                        string headerstr = string.Format(header, paramName, new FileInfo(file).Name, contentType);
                        byte[] headerbytes = System.Text.Encoding.UTF8.GetBytes(headerstr);
                        requestStream.Write(headerbytes, 0, headerbytes.Length);

                        FileStream fileStream = null;
                        try
                        {
                            fileStream = new FileStream(file, FileMode.Open, FileAccess.Read);
                            FileInfo fileInfo = new FileInfo(file);
                            long totalbytes = fileInfo.Length;
                            start_time = System.DateTime.Now;
                            byte[] buffer = new byte[4096];
                            long readedbytes = 0;
                            int bytesRead = 0;
                            while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) != 0)
                            {
                                requestStream.Write(buffer, 0, bytesRead);
                                readedbytes += bytesRead;
                                // bps is bytes per millisecond and _rt is seconds left: 100,000 of
                                // 1,000,000 bytes after 2,000 ms gives 50, then 900,000 / 50 /
                                // 1000 = 18 s, with perc 10. These are double divisions, so a zero
                                // elapsed time gives an infinite rate and zero seconds rather than
                                // an exception.
                                TimeSpan time = DateTime.Now - start_time;
                                double bps = readedbytes / time.TotalMilliseconds;
                                double _rt = (totalbytes - readedbytes) / bps / 1000;
                                TimeSpan remaining_ts = new TimeSpan(0, 0, 0, (int)_rt);
                                int perc = (int)Math.Round((float)readedbytes / (float)totalbytes * 100.0);
                                requestStream.Flush();
                                OnUploadStatusChanged(1, perc, (perc >= 100), "UPLOADING_EXT", remaining_ts);
                            }
                        }
                        catch
                        {
                            // A read failure is remembered, but the body is still closed and the
                            // response read before null is returned.
                            fileerror = true;
                        }
                        finally
                        {
                            if (fileStream != null)
                                fileStream.Close();
                        }
                    }
                    // The closing boundary with a trailing "--" ends the multipart body.
                    byte[] trailer = System.Text.Encoding.ASCII.GetBytes("\r\n--" + boundary + "--\r\n");
                    requestStream.Write(trailer, 0, trailer.Length);
                    requestStream.Flush();
                    requestStream.Close();
                    string content = null;
                    WebResponse wresp = null;
                    try
                    {
                        // Response errors, including HTTP error codes raised as WebException,
                        // become null content instead of leaving this method.
                        wresp = wr.GetResponse();
                        Stream stream2 = wresp.GetResponseStream();
                        StreamReader reader2 = new StreamReader(stream2);
                        content = reader2.ReadToEnd();
                    }
                    catch (Exception )
                    {
                        if (wresp != null)
                        {
                            wresp.Close();
                            wresp = null;
                        }
                        content = null;
                    }
                    finally
                    {
                        if (wresp != null)
                        {
                            wresp.Close();
                        }
                        wr = null;
                    }
                    if (fileerror)
                    {
                        return null;
                    }
                    return content;
            }
            catch (Exception ex)
            {
                if (requestStream != null)
                {
                    try { requestStream.Close(); } catch { }
                }
                // Only an exact WebException with SecureChannelFailure triggers the retry. The
                // protocol flips between Tls and Tls11|Tls12, so the retry always uses the other
                // setting.
                if (ex.GetType() == typeof(WebException))
                {
                    WebException ex2 = (WebException)ex;
                    if (ex2.Status == WebExceptionStatus.SecureChannelFailure)
                    {
                        if (actual_security_protocol == SecurityProtocolType.Tls)
                        {
                            actual_security_protocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                        }
                        else
                        {
                            actual_security_protocol = SecurityProtocolType.Tls;
                        }
                        attempt++;
                        continue;
                    }
                }
                return null;

            }
            }
        }       

        /// <summary>
        /// Overload for status changes outside file streaming, with zero remaining time.
        /// </summary>
        private void OnUploadStatusChanged(int phase, int perc, bool result, String message)
        {
            this.OnUploadStatusChanged(phase, perc, result, message, TimeSpan.Zero);
        }

        private void OnUploadStatusChanged(int phase, int perc, bool result, String message, TimeSpan remaining_timespan)
        {
            // Exceptions thrown by subscribers are swallowed here, so they do not reach the worker
            // or WebClient thread.
            try
            {
                if (UploadStatusChanged != null)
                {
                    Object[] parms = { phase, perc, result, message, remaining_timespan };
                    UploadStatusChanged(this, parms);
                }
            }
            catch { }
        }

        private void mUploadProgressChanged(object sender, System.Net.UploadProgressChangedEventArgs e)
        {
            try
            {
                // Percent is bytes sent over the total, e.g. 2,048 of 8,192 gives 25; result
                // becomes true once it reaches 100.
                int perc = (int)Math.Round((float)e.BytesSent / (float)e.TotalBytesToSend * 100.0);
                OnUploadStatusChanged(1, perc, (perc >= 100), "UPLOADING");
            }
            catch { }
        }

        /// <summary>
        /// Maps the asynchronous outcome to a status: no error is SUCCESS, HTTP 401 is NOT_AUTH,
        /// and anything else is EXCEPTION_ERROR. An error that is not a WebException fails the cast
        /// and ends in the outer catch, which also gives EXCEPTION_ERROR.
        /// </summary>
        private void mUploadFileCompleted(object sender, System.Net.UploadFileCompletedEventArgs e)
        {
            try
            {
                if (e.Error != null)
                {
                    System.Net.WebException ex = (System.Net.WebException)e.Error;
                    if (ex.Response != null)
                    {
                        System.Net.HttpWebResponse resp = (System.Net.HttpWebResponse)ex.Response;
                        if (resp.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                        {
                            Console.WriteLine("Unathorized");
                            OnUploadStatusChanged(2, 100, false, "NOT_AUTH");
                        }
                        else
                        {
                            Console.WriteLine(ex.Status.ToString());
                            OnUploadStatusChanged(0, 100, false, "EXCEPTION_ERROR");
                        }
                    }
                    else
                    {
                        Console.WriteLine(ex.Status.ToString());
                        OnUploadStatusChanged(0, 100, false, "EXCEPTION_ERROR");
                    }
                }
                else
                {
                    OnUploadStatusChanged(2, 100, true, "SUCCESS");
                }
            }
            catch
            {
                OnUploadStatusChanged(0, 100, false, "EXCEPTION_ERROR");
            }
        }


        /// <summary>
        /// Returns true only if a TCP connection to hostname:port completes within timeout_sec
        /// seconds. A timeout throws TimeoutException and a failed connect throws from EndConnect;
        /// both land in the catch and return false. The connection is closed at once, so it only
        /// shows reachability.
        /// </summary>
        private bool CheckTCPPort(string hostname, int port, int timeout_sec)
        {
            try
            {
                using (var tc = new TcpClient())
                {
                    IAsyncResult result = tc.BeginConnect(hostname, port, null, null);
                    WaitHandle wh = result.AsyncWaitHandle;
                    try
                    {
                        if (!result.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(timeout_sec), false))
                        {
                            tc.Close();
                            throw new TimeoutException();
                        }

                        tc.EndConnect(result);
                        tc.Close();
                    }
                    finally
                    {
                        wh.Close();
                    }
                }

            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// WebClient whose HTTP requests get this Timeout, keep-alive off and automatic redirects off.
    /// </summary>
    public class WebClientEx : WebClient
    {
        /// <summary>
        /// In milliseconds, applied to each request in GetWebRequest; the callers in this file set
        /// 120000 (2 minutes).
        /// </summary>
        public int Timeout;

        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest wr = base.GetWebRequest(address);

            // The settings apply only to HTTP(S) requests; other WebRequest kinds are returned
            // untouched.
            if (wr is HttpWebRequest)
            {
                (wr as HttpWebRequest).KeepAlive = false;
                (wr as HttpWebRequest).Timeout = Timeout;
                (wr as HttpWebRequest).AllowAutoRedirect = false;
            }
            return wr;
        }
    }
}
