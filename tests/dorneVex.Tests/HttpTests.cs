using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using AppHelper = dorneVex.Crypto.EncryptionHelper;

namespace dorneVex.Tests
{
    public class HttpTests : IDisposable
    {
        private readonly TestServer server = new TestServer();
        private readonly byte[] arrPdf = Encoding.ASCII.GetBytes("%PDF-1.4 " + new string('x', 100000));

        public HttpTests()
        {
            server.dFiles["doc.pdf"] = arrPdf;
            server.dFiles["page.html"] = Encoding.UTF8.GetBytes("<html>안녕</html>");
        }

        public void Dispose()
        {
            server.Dispose();
        }

        [Fact]
        public void HeaderParser_FindsAValueOnACompleteLine()
        {
            HttpHeaderParser parser = new HttpHeaderParser("HTTP/1.1 200 OK\r\nX-Original-Content-Length: 7\r\nContent-Length: 42\r\nServer: test\r\nTail: no line end");

            // A name inside an earlier header's name doesn't match.
            Assert.Equal("42", parser.GetHeaderValue("Content-Length:"));
            Assert.Equal("test", parser.GetHeaderValue("Server:"));
            Assert.Null(parser.GetHeaderValue("Missing:"));
            // The last line counts only when a line end follows it.
            Assert.Null(parser.GetHeaderValue("Tail:"));
        }

        [Fact]
        public void PlainDownloadsAndRequests_GetThePageOrReportTheMissingOne()
        {
            string sFile = Path.Combine(Support.NewTempDir(), "doc.pdf");
            Assert.True(HttpHelper.FileDownload(server.sUrl + "doc.pdf", sFile));
            Assert.Equal(arrPdf, File.ReadAllBytes(sFile));
            Assert.False(ServicePointManager.SecurityProtocol.HasFlag(SecurityProtocolType.Ssl3));
            Assert.False(HttpHelper.FileDownload(server.sUrl + "missing.pdf", sFile + ".2"));

            Assert.Equal(arrPdf, HttpHelper.FileDownload(server.sUrl + "doc.pdf"));
            Assert.Null(HttpHelper.FileDownload(server.sUrl + "missing.pdf"));

            Assert.Equal(server.dFiles["page.html"], HttpHelper.FileDownloadHtml(server.sUrl + "page.html"));
            Assert.Equal("text/html", server.arrRequests.Last()["Accept"]);
            Assert.StartsWith("TalnetecPrintWebv", server.arrRequests.Last()["User-Agent"]);
            Assert.Null(HttpHelper.FileDownloadHtml(server.sUrl + "missing.html"));

            Assert.Equal("<html>안녕</html>", HttpHelper.UrlGetResponse(server.sUrl + "page.html"));
            // A missing page gives the error page's text.
            Assert.Equal("no such page: missing.html", HttpHelper.UrlGetResponse(server.sUrl + "missing.html"));

            string sCopy = sFile + ".copy";
            Assert.True(HttpHelper.UrlGetResponseToFile(server.sUrl + "doc.pdf", sCopy));
            Assert.Equal(arrPdf, File.ReadAllBytes(sCopy));
            Assert.False(HttpHelper.UrlGetResponseToFile(server.sUrl + "missing.pdf", sCopy + ".2"));

            Assert.True(HttpHelper.HttpsSendCommand(server.sUrl + "page.html"));
            Assert.False(HttpHelper.HttpsSendCommand(server.sUrl + "missing.html"));
        }

        private void AssertAgentHeaderSent()
        {
            string sPlain;
            AppHelper.AESDecryptString(out sPlain, server.arrRequests.Last()["AgentCheck"], false, true);
            Assert.Equal("1.0.0.0", sPlain);
            Assert.Equal("application/pdf", server.arrRequests.Last()["Accept"]);
        }

        [Fact]
        public async Task PdfDownloads_SendTheAgentHeaderAndLogTheirSteps()
        {
            Support.LoadHelpers();
            string sDir = Support.NewTempDir();
            LogManager logMgr = new LogManager(Path.Combine(sDir, "download.log"));

            Assert.Equal(arrPdf, HttpHelper.FileDownloadPdf(server.sUrl + "doc.pdf"));
            AssertAgentHeaderSent();
            Assert.Null(HttpHelper.FileDownloadPdf(server.sUrl + "missing.pdf"));

            Assert.Equal(arrPdf, HttpHelper.FileDownloadPdf2(server.sUrl + "doc.pdf", logMgr));
            AssertAgentHeaderSent();
            Assert.Null(HttpHelper.FileDownloadPdf2(server.sUrl + "missing.pdf", logMgr));
            string sLog = File.ReadAllText(Path.Combine(sDir, "download.log"));
            Assert.Matches(@"\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3} \[N\] \[FileDownloadPdf2\] Start webClient.OpenRead", sLog);
            Assert.Contains("[N] [FileDownloadPdf2] Exception System.Net.WebException", sLog);

            Assert.Equal(arrPdf, await HttpHelper.FileDownloadPdf5(server.sUrl + "doc.pdf"));
            await Assert.ThrowsAsync<HttpRequestException>(() => HttpHelper.FileDownloadPdf5(server.sUrl + "missing.pdf"));

            Assert.Equal(arrPdf, HttpHelper.FileDownloadPdf1(server.sUrl + "doc.pdf", logMgr));
            Assert.Equal(arrPdf, HttpHelper.FileDownloadPdf3(server.sUrl + "doc.pdf", logMgr));
            AssertAgentHeaderSent();
            sLog = File.ReadAllText(Path.Combine(sDir, "download.log"));
            Assert.Contains("[FileDownloadPdf1] file size = 100009", sLog);
            Assert.Contains("[FileDownloadPdf3] file size = 100009", sLog);
        }

        [Fact]
        public void PdfAsyncDownload_ReportsProgressAndCompletion()
        {
            Support.LoadHelpers();
            byte[] arrResult = null;
            long nProgress = 0;
            ManualResetEvent done = new ManualResetEvent(false);

            Assert.Null(HttpHelper.FileDownloadPdfAsync(server.sUrl + "doc.pdf",
                (sender, e) => Interlocked.Exchange(ref nProgress, e.BytesReceived),
                (sender, e) => { arrResult = e.Error == null ? e.Result : null; done.Set(); }));

            Assert.True(done.WaitOne(30000));
            Assert.Equal(arrPdf, arrResult);
            Assert.True(Interlocked.Read(ref nProgress) > 0);
            AssertAgentHeaderSent();

            // A cancelled download completes with Cancelled set.
            server.dFiles["slow.pdf"] = new byte[50 * 1024 * 1024];
            bool bCancelled = false;
            done.Reset();
            HttpHelper.FileDownloadPdfAsync(server.sUrl + "slow.pdf",
                (sender, e) => HttpHelper.FileDownloadPdfAsyncCancel(),
                (sender, e) => { bCancelled = e.Cancelled; done.Set(); });
            Assert.True(done.WaitOne(30000));
            Assert.True(bCancelled);
        }
    }
}
