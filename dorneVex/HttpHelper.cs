/*
 * Static helpers that fetch a URL as a file, a byte array or a string, or just check it, using
 * WebClient, HttpWebRequest or HttpClient. Almost every method first sets the process-wide
 * ServicePointManager options: Expect100Continue, the certificate callback and the allowed TLS
 * versions. These options then apply to every later request in the process, whichever method makes
 * it. Failures are caught, printed to the console and reported as false, null or an empty string.
 * FileDownloadPdf5 is the one exception: it throws instead. The background PDF download keeps its
 * client in a static field so that FileDownloadPdfAsyncCancel can reach it later.
 */
using dorneVex.Crypto;
namespace dorneVex
{
    using System;
    using System.IO;
    using System.Net;
    using System.Net.Cache;
    using System.Net.Security;
    using System.Net.Http;
    using System.Runtime;
    using System.Security.Cryptography.X509Certificates;
    using System.Threading.Tasks;
    using System.Threading;
    using System.Windows.Forms;

    internal class HttpHelper
    {
        #region Define Constant
        /// <summary>
        /// The User-Agent is this prefix with Application.ProductVersion appended directly after
        /// it, with no separator.
        /// </summary>
        private const string HTTPS_USER_AGENT = "TalnetecPrintWebv";

        //Header 에 항목이 추가 되면 서버 측에서 구조 변경이 필요하고 Protocol 변경이 되었음으로 Version 업이 필요함
        private const string HTTPS_AGENT_CHECK_HEADER = "AgentCheck";
        #endregion

        #region Define Variable
        /// <summary>
        /// Null until the first FileDownloadPdfAsync call. Each new call replaces it, so it always
        /// holds the client of the most recent background download.
        /// </summary>
        private static WebClient webClientAsync;
        #endregion

        /// <summary>
        /// Saves the URL's body to sPathFileName. Returns true once DownloadFile completes and
        /// false on any exception.
        /// </summary>
        public static bool FileDownload(string sDownloadUrl, string sPathFileName)
        {
            try
            {
                // ServicePointManager settings are static for the whole process. Every method
                // repeats them so its request does not depend on which method ran before it.
                ServicePointManager.Expect100Continue = true;
                ServicePointManager.
                    ServerCertificateValidationCallback = ValidateServerCertificate;

                // The flags are OR-ed together, so the client may negotiate TLS 1.0, 1.1 or 1.2,
                // whichever the server supports.
                ServicePointManager.SecurityProtocol
                = SecurityProtocolType.Tls
                | SecurityProtocolType.Tls11
                | SecurityProtocolType.Tls12;

                WebClient wc = new WebClient();
                wc.DownloadFile(sDownloadUrl, sPathFileName);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the whole response body in memory, or null if the download throws. No custom
        /// headers are sent.
        /// </summary>
        public static byte[] FileDownload(string sDownloadUrl)
        {
            try
            {
                ServicePointManager.Expect100Continue = true;
                ServicePointManager.
                    ServerCertificateValidationCallback = ValidateServerCertificate;

                ServicePointManager.SecurityProtocol
                = SecurityProtocolType.Tls
                | SecurityProtocolType.Tls11
                | SecurityProtocolType.Tls12;

                var webClient = new WebClient();
                return webClient.DownloadData(sDownloadUrl);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }

            return null;
        }

        /// <summary>
        /// Sends the product User-Agent, Accept: application/pdf and the AgentCheck header, then
        /// returns the body in memory or null on failure.
        /// </summary>
        public static byte[] FileDownloadPdf(string sDownloadUrl, LogManager LogMgr = null)
        {
            try
            {
                ServicePointManager.Expect100Continue = true;
                ServicePointManager.
                    ServerCertificateValidationCallback = ValidateServerCertificate;

                ServicePointManager.SecurityProtocol
                = SecurityProtocolType.Tls
                | SecurityProtocolType.Tls11
                | SecurityProtocolType.Tls12;

                var webClient = new WebClient();
                webClient.Headers.Add(HttpRequestHeader.UserAgent, HTTPS_USER_AGENT + Application.ProductVersion);
                webClient.Headers.Add(HttpRequestHeader.Accept, "application/pdf");
                // The header value is whatever EncryptionHelper.getHttpHeaderString(false) returns
                // at the moment of the call.
                webClient.Headers.Add(HTTPS_AGENT_CHECK_HEADER, EncryptionHelper.getHttpHeaderString(false));

                return webClient.DownloadData(sDownloadUrl);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }

            return null;
        }

        /// <summary>
        /// Downloads into a temporary file, reads it back into memory and then deletes it. Unlike
        /// FileDownloadPdf, it sends no AgentCheck header.
        /// </summary>
        public static byte[] FileDownloadPdf1(string sDownloadUrl, LogManager LogMgr = null)
        {
            try
            {
                ServicePointManager.Expect100Continue = true;
                ServicePointManager.
                    ServerCertificateValidationCallback = ValidateServerCertificate;

                ServicePointManager.SecurityProtocol
                = SecurityProtocolType.Tls
                | SecurityProtocolType.Tls11
                | SecurityProtocolType.Tls12;

                byte[] data = null;
                // The temp folder combined with a random name gives each call its own file, so
                // concurrent calls do not overwrite each other.
                string path2LocalFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                // path2LocalFile 경로에 파일을 저장하고 data 배열에 할당
                using (var myWebClient = new WebClient())
                {
                    myWebClient.Headers.Add(HttpRequestHeader.UserAgent, HTTPS_USER_AGENT + Application.ProductVersion);
                    myWebClient.Headers.Add(HttpRequestHeader.Accept, "application/pdf");
                    myWebClient.DownloadFile(sDownloadUrl, path2LocalFile);
                }

                // Read before Delete, because the bytes must be in memory before the file is
                // removed.
                data = System.IO.File.ReadAllBytes(path2LocalFile);
                System.IO.File.Delete(path2LocalFile);
                if (LogMgr != null)
                {
                    LogMgr.LOG("N", string.Format("[FileDownloadPdf1] file size = {0}", data.Length));
                }

                return data;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }

            return null;
        }

        /// <summary>
        /// Streams the response into memory through a client built with a 30000 value. A log line
        /// is written before each stage, so the last logged line shows where a stalled download
        /// stopped.
        /// </summary>
        public static byte[] FileDownloadPdf2(string sDownloadUrl, LogManager LogMgr = null)
        {
            try
            {
                ServicePointManager.Expect100Continue = true;
                ServicePointManager.
                    ServerCertificateValidationCallback = ValidateServerCertificate;

                ServicePointManager.SecurityProtocol
                = SecurityProtocolType.Tls
                | SecurityProtocolType.Tls11
                | SecurityProtocolType.Tls12;

                using (var webClient = new WebClientTimeout(30000)) // 30초로 설정
                {
                    webClient.Headers.Add(HttpRequestHeader.UserAgent, HTTPS_USER_AGENT + Application.ProductVersion);
                    webClient.Headers.Add(HttpRequestHeader.Accept, "application/pdf");
                    webClient.Headers.Add(HTTPS_AGENT_CHECK_HEADER, EncryptionHelper.getHttpHeaderString(false));
                    if (LogMgr != null)
                    {
                        LogMgr.LOG("N", "[FileDownloadPdf2] Start webClient.OpenRead(sDownloadUrl)");
                    }
                    using (var stream = webClient.OpenRead(sDownloadUrl))
                    {
                        if (LogMgr != null)
                        {
                            LogMgr.LOG("N", "[FileDownloadPdf2] Start MemoryStream()");
                        }
                        using (var memoryStream = new MemoryStream())
                        {
                            if (LogMgr != null)
                            {
                                LogMgr.LOG("N", "[FileDownloadPdf2] Start stream.CopyTo(memoryStream)");
                            }
                            // Network response streams are usually not seekable. The CanSeek check
                            // avoids the NotSupportedException that setting Position would raise
                            // on them.
                            if (stream.CanSeek) stream.Position = 0;
                            stream.CopyTo(memoryStream);
                            // ToArray returns a copy holding exactly the bytes written, not the
                            // whole internal buffer.
                            return memoryStream.ToArray();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (LogMgr != null)
                {
                    LogMgr.LOG("N", "[FileDownloadPdf2] Exception " + ex.ToString());
                }
                Console.WriteLine(ex.ToString());
            }

            return null;
        }

        /// <summary>
        /// Same temporary-file approach as FileDownloadPdf1, but with the AgentCheck header, the
        /// 30000 client and logging.
        /// </summary>
        public static byte[] FileDownloadPdf3(string sDownloadUrl, LogManager LogMgr = null)
        {
            try
            {
                ServicePointManager.Expect100Continue = true;
                ServicePointManager.
                    ServerCertificateValidationCallback = ValidateServerCertificate;

                // Only TLS 1.2 is allowed here. Because the setting is process-wide, it stays in
                // force until another helper widens it again.
                ServicePointManager.SecurityProtocol
                = SecurityProtocolType.Tls12;

                using (var webClient = new WebClientTimeout(30000)) // 30초로 설정
                {
                    webClient.Headers.Add(HttpRequestHeader.UserAgent, HTTPS_USER_AGENT + Application.ProductVersion);
                    webClient.Headers.Add(HttpRequestHeader.Accept, "application/pdf");
                    webClient.Headers.Add(HTTPS_AGENT_CHECK_HEADER, EncryptionHelper.getHttpHeaderString(false));
                    if (LogMgr != null)
                    {
                        LogMgr.LOG("N", "[FileDownloadPdf3] Start webClient.OpenRead(sDownloadUrl)");
                    }
                    string path2LocalFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                    webClient.DownloadFile(sDownloadUrl, path2LocalFile);
                    // A 0-byte download gives an empty array and logs a size of 0; it is not
                    // reported as null.
                    byte[] data = System.IO.File.ReadAllBytes(path2LocalFile);
                    System.IO.File.Delete(path2LocalFile);
                    if (LogMgr != null)
                    {
                        LogMgr.LOG("N", string.Format("[FileDownloadPdf3] file size = {0}", data.Length));
                    }

                    return data;
                }

            }
            catch (Exception ex)
            {
                if (LogMgr != null)
                {
                    LogMgr.LOG("N", "[FileDownloadPdf3] Exception " + ex.ToString());
                }
                Console.WriteLine(ex.ToString());
            }

            return null;
        }

        /// <summary>
        /// Uses HttpClient without custom headers and without touching ServicePointManager. There
        /// is no catch, so timeouts, network errors and non-success statuses reach the caller as
        /// exceptions from the awaited task.
        /// </summary>
        public static async Task<byte[]> FileDownloadPdf5(string sDownloadUrl, LogManager LogMgr = null)
        {
            using (var client = new HttpClient())
            {
                // The 10-minute limit covers the whole request, including reading the full body
                // below.
                client.Timeout = TimeSpan.FromMinutes(10);
                // ResponseHeadersRead completes once the headers arrive. This lets
                // EnsureSuccessStatusCode throw on an error status before any body is read.
                using (var response = await client.GetAsync(sDownloadUrl, HttpCompletionOption.ResponseHeadersRead))
                {
                    response.EnsureSuccessStatusCode();
                    return await response.Content.ReadAsByteArrayAsync();
                }
            }
        }

        /// <summary>
        /// Always returns null. The data reaches the caller only through completedHandler, as the
        /// Result of DownloadDataCompletedEventArgs. Progress arrives through progressHandler. The
        /// method returns as soon as the worker thread has started.
        /// </summary>
        public static byte[] FileDownloadPdfAsync(string sDownloadUrl, DownloadProgressChangedEventHandler progressHandler = null, DownloadDataCompletedEventHandler completedHandler = null)
        {
            try
            {
                ServicePointManager.Expect100Continue = true;
                ServicePointManager.
                    ServerCertificateValidationCallback = ValidateServerCertificate;

                ServicePointManager.SecurityProtocol
                = SecurityProtocolType.Tls
                | SecurityProtocolType.Tls11
                | SecurityProtocolType.Tls12;

                Thread thread = new Thread(new ThreadStart(() =>
                {
                    // Any earlier background download is cancelled and disposed before being
                    // replaced, so only one client stays reachable through the static field.
                    if (webClientAsync != null)
                    {
                        webClientAsync.CancelAsync();
                        webClientAsync.Dispose();
                        webClientAsync = null;
                    }
                    // The static field is set from the worker thread, not the caller's thread. A
                    // cancel issued immediately after this method returns may still see the
                    // previous client or null.
                    webClientAsync = new WebClient();
                    webClientAsync.Headers.Add(HttpRequestHeader.UserAgent, HTTPS_USER_AGENT + Application.ProductVersion);
                    webClientAsync.Headers.Add(HttpRequestHeader.Accept, "application/pdf");
                    webClientAsync.Headers.Add(HTTPS_AGENT_CHECK_HEADER, EncryptionHelper.getHttpHeaderString(false));
                    if (progressHandler != null)
                    {
                        webClientAsync.DownloadProgressChanged += progressHandler;
                    }
                    if (completedHandler != null)
                    {
                        webClientAsync.DownloadDataCompleted += completedHandler;
                    }
                    // The returned task is not awaited. The thread ends right after starting the
                    // request, and the result arrives through the completed event.
                    webClientAsync.DownloadDataTaskAsync(new Uri(sDownloadUrl));
                }));
                // The surrounding catch covers only setup and starting the thread. An exception
                // thrown inside the lambda is not caught by it.
                thread.Start();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }

            return null;
        }

        /// <summary>
        /// Asks the current background download to stop. The completed handler then runs with
        /// Cancelled set to true. Nothing happens if no download has been started.
        /// </summary>
        public static void FileDownloadPdfAsyncCancel()
        {
            try
            {
                if (webClientAsync != null)
                {
                    webClientAsync.CancelAsync();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Same as the byte-array FileDownload, but it sends the product User-Agent and Accept:
        /// text/html.
        /// </summary>
        public static byte[] FileDownloadHtml(string sDownloadUrl)
        {
            try
            {
                ServicePointManager.Expect100Continue = true;
                ServicePointManager.
                    ServerCertificateValidationCallback = ValidateServerCertificate;

                ServicePointManager.SecurityProtocol
                = SecurityProtocolType.Tls
                | SecurityProtocolType.Tls11
                | SecurityProtocolType.Tls12;

                var webClient = new WebClient();
                webClient.Headers.Add(HttpRequestHeader.UserAgent, HTTPS_USER_AGENT + Application.ProductVersion);
                webClient.Headers.Add(HttpRequestHeader.Accept, "text/html");

                return webClient.DownloadData(sDownloadUrl);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }

            return null;
        }

        /// <summary>
        /// Installed as the process-wide certificate callback. It returns true only when
        /// sslPolicyErrors is None, so a name mismatch, a chain error or a missing certificate
        /// makes the connection fail.
        /// </summary>
        public static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        /// <summary>
        /// Returns the body as a string. After a WebException that carries a response, such as a
        /// 404 or 500, it returns that error body instead. It returns an empty string when the
        /// request fails without any response.
        /// </summary>
        public static string UrlGetResponse(string sUrl)
        {
            string sPageContents = "";

            try
            {
                ServicePointManager.Expect100Continue = true;
                ServicePointManager.
                    ServerCertificateValidationCallback = ValidateServerCertificate;

                ServicePointManager.SecurityProtocol
                = SecurityProtocolType.Tls
                | SecurityProtocolType.Tls11
                | SecurityProtocolType.Tls12;

                HttpWebRequest wr = (HttpWebRequest)WebRequest.Create(sUrl);
                wr.Method = "GET";
                wr.Timeout = 30000; //Timeout:ms 
                // The request is a GET and sends no body.
                wr.ContentType = "application/pdf";
                wr.UserAgent = HTTPS_USER_AGENT + Application.ProductVersion;
                // If the server issues an authentication challenge, the current Windows user's
                // credentials are sent.
                wr.Credentials = CredentialCache.DefaultCredentials;
                using (HttpWebResponse response = (HttpWebResponse)wr.GetResponse())
                {
                    //상태결과 출력
                    Console.WriteLine(response.StatusCode);
                    //응답결과 body (string type으로 결과 출력)
                    using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                    {
                        // StreamReader decodes the body as UTF-8 unless a byte-order mark selects
                        // another encoding.
                        sPageContents = sr.ReadToEnd();
                    }
                }
            }
            catch (WebException e)
            {
                Console.WriteLine(e.ToString());
                if (e.Response != null)
                {
                    var streamReader = new StreamReader(e.Response.GetResponseStream());
                    sPageContents = streamReader.ReadToEnd();
                    streamReader.Close();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }

            return sPageContents;
        }

        /// <summary>
        /// Streams the response straight to sFilePath and returns true once copying finishes.
        /// FileMode.Create overwrites any existing file.
        /// </summary>
        public static bool UrlGetResponseToFile(string sUrl, string sFilePath)
        {
            try
            {
                ServicePointManager.Expect100Continue = true;
                ServicePointManager.
                    ServerCertificateValidationCallback = ValidateServerCertificate;

                ServicePointManager.SecurityProtocol
                = SecurityProtocolType.Tls
                | SecurityProtocolType.Tls11
                | SecurityProtocolType.Tls12;

                HttpWebRequest wr = (HttpWebRequest)WebRequest.Create(sUrl);
                wr.Method = "GET";
                wr.Timeout = 30000; //Timeout:ms 
                wr.AllowAutoRedirect = true;
                wr.ContentType = "application/pdf";
                // The request is sent as HTTP/1.0.
                wr.ProtocolVersion = HttpVersion.Version10;
                wr.UserAgent = HTTPS_USER_AGENT + Application.ProductVersion;
                wr.Credentials = CredentialCache.DefaultCredentials;
                using (HttpWebResponse response = (HttpWebResponse)wr.GetResponse())
                {
                    //상태결과 출력
                    Console.WriteLine(response.StatusCode);

                    int intBytes;
                    byte[] byteBuffer = new byte[8192];
                    using (Stream stmResponseStream = response.GetResponseStream())
                    using (var stmFileStream = new FileStream(sFilePath,
                    FileMode.Create))
                    {
                        // Read returns 0 at the end of the stream. Writing 0 bytes is harmless,
                        // and then the loop stops. For a 20000-byte body the reads can be 8192,
                        // 8192, 3616 and 0, though Read may return fewer bytes at any step.
                        do
                        {
                            intBytes = stmResponseStream.Read(byteBuffer, 0,
                            byteBuffer.Length);
                            stmFileStream.Write(byteBuffer, 0, intBytes);
                        } while (intBytes > 0);
                    }
                }
            }
            catch (WebException e)
            {
                // On an HTTP error the error body is read and discarded, nothing is printed, and
                // the method returns false.
                if (e.Response != null)
                {
                    var streamReader = new StreamReader(e.Response.GetResponseStream());
                    streamReader.ReadToEnd();
                    streamReader.Close();
                }
                return false;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true only when the status is exactly 200. Other success codes, such as 204,
        /// return false, as does any exception, including error statuses raised as WebException.
        /// </summary>
        public static bool HttpsSendCommand(string sUrl)
        {
            try
            {
                ServicePointManager.Expect100Continue = true;
                ServicePointManager.
                    ServerCertificateValidationCallback = ValidateServerCertificate;

                ServicePointManager.SecurityProtocol
                = SecurityProtocolType.Tls
                | SecurityProtocolType.Tls11
                | SecurityProtocolType.Tls12;

                HttpWebRequest wr = (HttpWebRequest)WebRequest.Create(sUrl);
                wr.Method = "GET";
                wr.Timeout = 30000; //Timeout:ms 
                wr.AllowAutoRedirect = true;
                wr.ContentType = "text/html";
                wr.ProtocolVersion = HttpVersion.Version10;
                // NoCacheNoStore makes every call reach the server and keeps the reply out of the
                // cache, so a cached 200 cannot stand in for a real request.
                wr.CachePolicy = new HttpRequestCachePolicy(HttpRequestCacheLevel.NoCacheNoStore);
                wr.UserAgent = HTTPS_USER_AGENT + Application.ProductVersion;
                wr.Credentials = CredentialCache.DefaultCredentials;

                using (HttpWebResponse response = (HttpWebResponse)wr.GetResponse())
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        return true;
                    }
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }

            return false;
        }

    }
}
