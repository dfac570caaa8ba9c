/*
 * Exercises the running site through its pages as a browser session would. It covers format
 * listing and search, data entry and preview, and server, PDF, client and direct-to-port printing.
 * It also covers the printers endpoint, the admin page and its lock, session expiry and the error
 * page. Every class in the "web site" collection shares one Site, which xUnit builds once, and the
 * collection's tests run one at a time. Job counts, config.xml and the admin lock therefore carry
 * over between tests, so tests that take the lock release it by logging off, saving or leaving.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using UglyToad.PdfPig;
using Xunit;

namespace Seagull.Tests.Web
{
    [CollectionDefinition("web site")]
    public class SiteCollection : ICollectionFixture<Site> { }

    /// <summary>The site's jobs, through the pages as a browser uses them.</summary>
    [Collection("web site")]
    public class SiteTests
    {
        /// <summary>
        /// Form field names as the pages post them; Pressed names a hidden field that is posted as
        /// "true" together with the Print button.
        /// </summary>
        private const string Print = "dataEntry$printingControl$btnPrint", Pressed = "dataEntry$printingControl$hfPrintButtonPressed",
            Printer = "dataEntry$printingControl$lstPrinter", Copies = "dataEntry$copyControlPanel$txtNumCopies";
        private readonly Site _site;

        public SiteTests(Site site) { _site = site; }

        /// <summary>
        /// Counts the job files, then posts the form with the printer, the Pressed flag and the
        /// Print button after the caller's fields; later pairs win, so these override any of the
        /// same name. Exactly one new job file must appear, and its text is returned. The printer
        /// value is a name line and a method line, as PrinterItem parses them.
        /// </summary>
        private string PrintAndReadJob(Client c, string printer, params string[] fields)
        {
            int before = _site.JobFiles().Length;
            c.Post(fields.Concat(new[] { Printer, printer, Pressed, "true", Print, "Print" }).ToArray());
            string[] jobs = _site.JobFiles();
            Assert.Equal(before + 1, jobs.Length);
            return File.ReadAllText(jobs.Last());
        }

        [Fact]
        public void FormatSelectListsSearchesAndPages()
        {
            Client c = new Client(_site);
            string page = c.Get("BTFormatSelect.aspx");
            // The first page lists Address.btw but not Shipping.btw, while the total counts all
            // four formats.
            Assert.Contains("fileName=Address.btw", page);
            Assert.DoesNotContain("fileName=Shipping.btw", page);
            Assert.Contains("lblTotal\">4<", page);
            Assert.Contains("fileName=Shipping.btw", c.Get("BTFormatSelect.aspx?page=2&search="));
            // The search box is posted from the current page; "SHIP" finds Shipping.btw alone, so
            // the search ignores case.
            page = c.Post("formatSelector$txtSearch", "SHIP");
            Assert.Contains("lblTotal\">1<", page);
            Assert.Contains("fileName=Shipping.btw", page);
            // The site copy holds no .JPG files, so this image was produced by the running site.
            Assert.Equal(0xFF, c.GetBytes("Formats/Shipping.JPG")[0]);
        }

        [Fact]
        public void DataEntryChangesPromptsAndSubstringsPreviewsAndPrintsSynchronously()
        {
            Client c = new Client(_site);
            string page = c.Get("Default.aspx?fileName=Shipping.btw");
            Assert.Contains("value=\"ACME Corp\"", page);
            // The preview's Sessions path is taken from the img src so it can be compared after
            // the update.
            string preview = Regex.Match(page, "src=\"./(Sessions/[^\"]+)\"").Groups[1].Value;
            // Updating the preview keeps the posted values on the page and gives the preview a new
            // path. The copies value posted here stays in the form and is sent again by the print
            // below.
            page = c.Post("promptControl0", "Bob", "Product", "Gadget", "Order", "555", Copies, "3", "dataEntry$previewControl$btnUpdate", "Update preview");
            Assert.Contains("name=\"promptControl0\" value=\"Bob\"", page);
            Assert.Contains("value='Gadget'", page);
            string updated = Regex.Match(page, "src=\"./(Sessions/[^\"]+)\"").Groups[1].Value;
            Assert.NotEqual(preview, updated);
            Assert.True(c.GetBytes(updated).Length > 100);

            // The job shows promptControl0's value as the xCustomer substring, the other posted
            // names as a substring and a prompt, and the 3 copies carried over from the update.
            string job = PrintAndReadJob(c, "Label Printer\nsynch\n");
            Assert.Contains("Printer: Label Printer", job);
            Assert.Contains("Copies: 3", job);
            Assert.Contains("SubString: xCustomer = Bob", job);
            Assert.Contains("SubString: Product = Gadget", job);
            Assert.Contains("Prompt: Order = 555", job);
            Assert.Contains("Printed Shipping.btw to Label Printer.", c.Page);
        }

        [Fact]
        public void PrintsAsynchronouslyWithTheTextDatabase()
        {
            Client c = new Client(_site);
            // The format's database field comes prefilled with Product.txt.
            Assert.Contains("value='Product.txt'", c.Get("Default.aspx?fileName=Product.btw"));
            string job = PrintAndReadJob(c, "Label Printer\nasynch\n", "Price", "1.50");
            Assert.Contains("Database: Product.txt", job);
            Assert.Contains("SubString: Price = 1.50", job);
            // The asynchronous print leaves a script call naming the printer on the page.
            Assert.Contains("OnNotifyServerPrint(\"Label Printer\")", c.Page);
        }

        [Fact]
        public void EmptyCopiesKeepTheLastAcceptedNumber()
        {
            Client c = new Client(_site);
            c.Get("Default.aspx?fileName=Pallet.btw");
            PrintAndReadJob(c, "Label Printer\nsynch\n", Copies, "2");
            // An empty copies field reuses the 2 from the previous print, both in the job and in
            // the redisplayed box.
            string job = PrintAndReadJob(c, "Label Printer\nsynch\n", Copies, "");
            Assert.Contains("Copies: 2", job);
            Assert.Contains("txtNumCopies\" type=\"text\" size=\"5\" value=\"2\"", c.Page);
            c.Post("dataEntry$btnReturn", "Return");
            Assert.EndsWith("BTFormatSelect.aspx", c.Url);
        }

        [Fact]
        public void PrintsToPdf()
        {
            Client c = new Client(_site);
            c.Get("Default.aspx?fileName=Product.btw");
            c.Post("Price", "2.50", Printer, "AdobePS Acrobat Distiller\npdf\nPDF Printer", Pressed, "true", Print, "Print");
            // The page puts the PDF's address in a hidden field; GetBytes resolves it against the
            // site base.
            string url = Regex.Match(c.Page, "hfPDFRedirectURL\" value=\"([^\"]+)\"").Groups[1].Value;
            // PdfPig parses the returned bytes, and page 1's text must contain the posted price.
            using (PdfDocument pdf = PdfDocument.Open(c.GetBytes(url)))
                Assert.Contains("Price = 2.50", pdf.GetPage(1).Text);
        }

        [Fact]
        public void ClientPrintHandsThePrintFileToTheBrowser()
        {
            Client c = new Client(_site);
            c.Get("Default.aspx?fileName=Address.btw");
            c.Post("Name", "Client Co", Printer, "Label Printer Model\nclient\nLabel Printer", Pressed, "true", Print, "Print");
            // The job text travels in the hfPrinterCode hidden field, and its lines must appear in
            // this order. The item's third line is the printer named in the job, while its first
            // line is the model passed to the browser script.
            Assert.Matches("hfPrinterCode\" value=\"[^\"]*Printer: Label Printer\nCopies: 1\nSerialized: 1\nSubString: Name = Client Co", c.Page);
            Assert.Contains("OnDoClientPrint('Label Printer Model','client','Label Printer Model','')", c.Page);
            // No .prn file is left in Sessions, so the print file went only to the page.
            Assert.Empty(Directory.GetFiles(Path.Combine(_site.Root, "Sessions"), "*.prn"));
        }

        [Fact]
        public void DirectToPortChecksAndKeepsANewTcpAddress()
        {
            const string Options = "dataEntry$printingControl$_printOptionsControl$";
            Client c = new Client(_site);
            c.Get("Default.aspx?fileName=Address.btw");
            // The port list value "newtcp" selects entering a new address; each post appends its
            // own port field.
            string[] port = { Printer, "Label Printer Model\nclient\nport", Pressed, "true", Print, "Print",
                Options + "_printerPortList", "newtcp", Options + "_newTCPAddressInput", "127.0.0.1" };
            c.Post(port.Concat(new[] { Options + "_newTCPPortInput", "x" }).ToArray());
            // A non-numeric port is rejected with a message instead of printing.
            Assert.Contains("Enter a TCP/IP port number.", c.Page);
            c.Post(port.Concat(new[] { Options + "_newTCPPortInput", "9100" }).ToArray());
            Assert.Contains("OnDoClientPrint('tcp:127.0.0.1:9100','port','Label Printer Model','')", c.Page);
            // A fresh GET of the format page lists the new address as a port, so it is kept after
            // the print.
            Assert.Contains("\"tcp:127.0.0.1:9100\",true,", c.Get("Default.aspx?fileName=Address.btw"));
        }

        [Fact]
        public void PagesLoadWithoutAUserAgent()
        {
            Client c = new Client(_site, null);
            Assert.Contains("fileName=Address.btw", c.Get("BTFormatSelect.aspx"));
            Assert.Contains("lblFileName\">Format: Address<", c.Get("Default.aspx?fileName=Address.btw"));
        }

        [Fact]
        public void PrintersEndpointMatchesClientPrintersToServerModels()
        {
            Client c = new Client(_site);
            c.Get("BTFormatSelect.aspx");
            // The GET sets the session cookie first. Url and Page are then set by hand so Post
            // goes to printers.aspx carrying only clientPrinterString, since an empty page yields
            // no form fields.
            c.Url = new Uri(_site.Base, "printers.aspx").ToString();
            c.Page = "";
            // Each input line is "friendly name,model". Only a known model comes back, with its
            // server printer appended, and a blank line changes nothing.
            Assert.Equal("My Printer,Label Printer Model,Label Printer\n", c.Post("clientPrinterString", "My Printer,Label Printer Model\nOther,Unknown\n"));
            Assert.Equal("My Printer,Label Printer Model,Label Printer\n", c.Post("clientPrinterString", "My Printer,Label Printer Model\n\nOther,Unknown\n"));
        }

        [Fact]
        public void AdminSavesToConfigAndLocksOutASecondAdmin()
        {
            Client a = new Client(_site), b = new Client(_site);
            Assert.Contains("txtPDFName", a.Get("BTAdmin.aspx"));
            // The second session is refused while the first holds the admin page.
            Assert.Contains("Another administrator", b.Get("BTAdmin.aspx"));
            a.Post("adminControl$txtPDFName", "pdfout", "adminControl$txtNumBtProcesses", "2", "adminControl$btnLeaveSave", "Save");
            // Save redirects to the format list and writes both values into config.xml.
            Assert.EndsWith("BTFormatSelect.aspx", a.Url);
            string config = File.ReadAllText(Path.Combine(_site.Root, "config.xml"));
            Assert.Contains("<PDF_FILE>pdfout</PDF_FILE>", config);
            Assert.Contains("<NUM_BT_PROCESSES>2</NUM_BT_PROCESSES>", config);

            // Saving released a's lock, so b takes it. b's log off hands it back, and a logs off
            // last so later tests find it free.
            Assert.DoesNotContain("Another administrator", b.Get("BTAdmin.aspx"));
            Assert.Contains("Another administrator", a.Get("BTAdmin.aspx"));
            b.Get("AdminLogoff.aspx");
            Assert.DoesNotContain("Another administrator", a.Get("BTAdmin.aspx"));
            a.Get("AdminLogoff.aspx");
        }

        [Fact]
        public void AnExpiredSessionLosesItsFilesAndTheAdminLock()
        {
            Client a = new Client(_site), b = new Client(_site);
            a.Get("Default.aspx?fileName=Product.btw");
            // id is the session part of the preview file name, which also appears in the PDF's
            // name.
            string id = Regex.Match(a.Page, "Sessions/preview_([^_]+)_").Groups[1].Value, sessions = Path.Combine(_site.Root, "Sessions");
            a.Post(Printer, "AdobePS Acrobat Distiller\npdf\nPDF Printer", Pressed, "true", Print, "Print");
            // Session a holds the admin lock while its session expires.
            a.Get("BTAdmin.aspx");
            string[] files = Directory.GetFiles(sessions, "*" + id + "*");
            Assert.Contains(files, f => f.EndsWith(".JPG"));
            Assert.Contains(files, f => f.EndsWith(".pdf"));
            Assert.Contains("Another administrator", b.Get("BTAdmin.aspx"));
            // Another session's end may delete these files first (they are a timeout old by then), so the lock is awaited too.
            for (int i = 0; i < 150 && (Directory.GetFiles(sessions, "*" + id + "*").Length > 0 || b.Get("BTAdmin.aspx").Contains("Another administrator")); i++)
                Thread.Sleep(1000);
            // If the loop ran out while files remained, b.Page may be stale, but this assertion
            // fails first. If the files were gone, b.Get ran on each check, so b.Page below is
            // current.
            Assert.Empty(Directory.GetFiles(sessions, "*" + id + "*"));
            Assert.DoesNotContain("Another administrator", b.Page);
            b.Get("AdminLogoff.aspx");
        }

        [Fact]
        public void LeavingTheAdminPageWithoutSavingChangesNoPrinterOrFile()
        {
            Client user = new Client(_site), a = new Client(_site);
            user.Get("Default.aspx?fileName=Address.btw");
            string preview = Path.Combine(_site.Root, Regex.Match(user.Page, "src=\"./(Sessions/[^\"]+)\"").Groups[1].Value);
            a.Get("BTAdmin.aspx");
            // The session path change is posted with tab 2 shown. The next post unchecks the
            // server PDF Printer box by leaving its field out.
            a.Post("adminControl$txtSessionPath", "Moved/", "adminControl$hfTabNum", "2");
            a.Post("adminControl$server_PDF Printer", null);
            // leave=1 exits without saving. The preview stays, no Moved folder appears, and the
            // PDF printer is still offered.
            a.Get("BTAdmin.aspx?leave=1");
            Assert.EndsWith("BTFormatSelect.aspx", a.Url);
            Assert.True(File.Exists(preview));
            Assert.False(Directory.Exists(Path.Combine(_site.Root, "Moved")));
            Assert.Contains("value=\"PDF Printer\npdf", user.Get("Default.aspx?fileName=Address.btw"));
        }

        [Fact]
        public void AdminPrinterBoxSwitchesThePrinterItNames()
        {
            Client a = new Client(_site);
            a.Get("BTAdmin.aspx");
            a.Post("adminControl$hfTabNum", "2");
            // Takes the name attribute of the checkbox whose following label begins with the "
            // (Copy 1)" printer's name and a space.
            string box = Regex.Match(a.Page, "name=\"([^\"]+)\"[^>]*/><label[^>]*>HP LaserJet \\(Copy 1\\) ").Groups[1].Value;
            // Leaving the box out unchecks it before Save.
            a.Post(box, null, "adminControl$btnLeaveSave", "Save");
            string page = a.Get("Default.aspx?fileName=Address.btw");
            // Both printers map to the same name in web.config; unchecking the copy leaves the
            // plain name listed and the copy gone.
            Assert.Contains("value=\"HP LaserJet\n", page);
            Assert.DoesNotContain("HP LaserJet (Copy 1)", page);
        }

        [Fact]
        public void ReturningFromAFormatAfterASearchShowsTheSearchsPage()
        {
            Client c = new Client(_site);
            // The search starts from page 2, yet the return shows the search results from item 1,
            // listing Shipping.btw.
            c.Get("BTFormatSelect.aspx?page=2");
            c.Post("formatSelector$txtSearch", "SHIP");
            c.Get("Default.aspx?fileName=Shipping.btw");
            c.Post("dataEntry$btnReturn", "Return");
            Assert.Contains("lblStartNum\">1<", c.Page);
            Assert.Contains("fileName=Shipping.btw", c.Page);
        }

        [Fact]
        public void DirectToPortPrinterShowsThePortRow()
        {
            // With this agent string, updating the preview for a port item shows the port row and
            // hides the queue row.
            Client c = new Client(_site, "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.1; Trident/4.0)");
            c.Get("Default.aspx?fileName=Address.btw");
            c.Post(Printer, "Label Printer Model\nclient\nport", "dataEntry$previewControl$btnUpdate", "Update preview");
            Assert.Contains("_printerPortRow\" style=\"display:;\"", c.Page);
            Assert.Contains("_printerQueueRow\" style=\"display:none;\"", c.Page);
        }

        [Fact]
        public void ErrorPageShowsTheErrorOnce()
        {
            Client c = new Client(_site);
            string page = c.Get("Default.aspx?fileName=Missing.btw");
            // A missing format redirects to Error.aspx with the message. The next load shows "No
            // Errors.", so the error is shown once, and showLink=false drops the return link.
            Assert.EndsWith("Error.aspx", c.Url);
            Assert.Contains("The format file 'Missing.btw' cannot be found.", page);
            page = c.Get("Error.aspx?showLink=false");
            Assert.Contains("No Errors.", page);
            Assert.DoesNotContain("hlReturn", page);
        }
    }
}
