using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace dorneVex.Tests
{
    /// <summary>
    /// Runs against the queues of stubs/printers.sh: Office (ready, default), Draft (ready),
    /// Label (stopped) and Fax (a port the settings don't list).
    /// </summary>
    public class PrinterTests : IDisposable
    {
        private readonly PrinterSpooler spooler = new PrinterSpooler();

        public void Dispose()
        {
            Support.Run("lpadmin", "-d Office");
        }

        private static string CupsDefault()
        {
            return Support.Run("lpstat", "-d").Split(':').Last().Trim();
        }

        private static PrintForm ShowPrintForm()
        {
            PrintForm form = new PrintForm();
            form.arrListPortName.Add("socket://");
            form.arrListPortName.Add("usb://");
            form.Show();
            Application.DoEvents();
            return form;
        }

        private static void Select(PrintForm form, string sPrinter)
        {
            ComboBox list = Support.Find<ComboBox>(form, "IDC_COMBOBOX_LIST");
            list.SelectedIndex = list.Items.Cast<string>().ToList().FindIndex(s => s.StartsWith(sPrinter + " ["));
        }

        // Clicks the button and gives the text of the message box that it shows, closing it.
        private static string ClickForMessage(Button button)
        {
            string sMessage = null;
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box != null)
                {
                    timer.Stop();
                    sMessage = (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
                    box.Close();
                }
            };
            timer.Start();
            button.PerformClick();
            timer.Dispose();
            return sMessage;
        }

        [Fact]
        public void PrintForm_ListsEachQueueWithItsState()
        {
            Support.RunOnUiThread(() =>
            {
                PrintForm form = ShowPrintForm();
                ComboBox list = Support.Find<ComboBox>(form, "IDC_COMBOBOX_LIST");
                string[] arrItems = list.Items.Cast<string>().ToArray();
                Assert.Contains("Office [Ready]", arrItems);
                Assert.Contains("Draft [Ready]", arrItems);
                Assert.Contains("Label [Offline]", arrItems);
                Assert.Contains("Fax [Not supported]", arrItems);

                // The default queue is selected and described.
                Assert.Equal("Office [Ready]", list.SelectedItem);
                Assert.Equal("Ready", Support.Find<Label>(form, "IDC_TEXT_STATUS").Text);
                Assert.Equal("Local Raw Printer", Support.Find<Label>(form, "IDC_TEXT_TYPE").Text);
                Assert.Equal("Second floor", Support.Find<Label>(form, "IDC_TEXT_LOCATION").Text);
                Assert.Equal("Office printer", Support.Find<Label>(form, "IDC_TEXT_COMMENT").Text);

                Select(form, "Label");
                Assert.Equal("Offline", Support.Find<Label>(form, "IDC_TEXT_STATUS").Text);
                Assert.Equal("Warehouse", Support.Find<Label>(form, "IDC_TEXT_LOCATION").Text);
                Select(form, "Fax");
                Assert.Equal("Not supported", Support.Find<Label>(form, "IDC_TEXT_STATUS").Text);

                // Refresh lists the queues again, once each.
                Support.Find<Button>(form, "IDC_BUTTON_REFRESH").PerformClick();
                Assert.Equal(arrItems, list.Items.Cast<string>().ToArray());
                form.Close();
            });
        }

        [Fact]
        public void PrintForm_DefaultButtonTakesOnlyAReadyPrinter()
        {
            Support.RunOnUiThread(() =>
            {
                PrintForm form = ShowPrintForm();
                Button defaultButton = Support.Find<Button>(form, "IDC_BUTTON_DEFAULT");

                Select(form, "Draft");
                Assert.Equal("The printer is now the default printer.", ClickForMessage(defaultButton));
                Assert.Equal("Draft", CupsDefault());

                Select(form, "Label");
                Assert.Equal("The printer is offline. Check the printer and try again.", ClickForMessage(defaultButton));
                Select(form, "Fax");
                Assert.Equal("This printer is not supported.", ClickForMessage(defaultButton));
                Assert.Equal("Draft", CupsDefault());
                form.Close();
            });
        }

        [Fact]
        public void PrintForm_OkGivesTheChosenPrinterAndCancelGivesCancel()
        {
            Support.RunOnUiThread(() =>
            {
                PrintForm form = ShowPrintForm();
                Select(form, "Draft");
                Support.Find<Button>(form, "IDC_BUTTON_OK").PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal("draft", form.m_sPrinterName);
                Assert.Equal(1, form.m_iPrintCount);

                form = ShowPrintForm();
                Support.Find<Button>(form, "IDC_BUTTON_CANCEL").PerformClick();
                Assert.Equal(DialogResult.Cancel, form.DialogResult);
            });
        }

        [Fact]
        public void Spooler_DefaultAndInstallListAgreeWithCups()
        {
            string sDefault = "";
            Assert.True(spooler.GetDefault(ref sDefault));
            Assert.Equal(CupsDefault(), sDefault);

            Assert.True(spooler.SetDefault("Draft"));
            Assert.Equal("Draft", CupsDefault());

            ArrayList arrInstalled = new ArrayList();
            Assert.Equal("Draft", spooler.GetPrinterInstallList(ref arrInstalled));
            Assert.Superset(new HashSet<object> { "Office", "Draft", "Label", "Fax" }, new HashSet<object>(arrInstalled.Cast<object>()));
        }

        [Fact]
        public void Spooler_AddPrinterConnectsASharedQueue()
        {
            try
            {
                Assert.True(spooler.AddPrinter(@"\\127.0.0.1\Shared"));
                List<PrinterSpooler.PRINTER_INFO_2> arrPrinters = new List<PrinterSpooler.PRINTER_INFO_2>();
                Assert.True(spooler.GetPrinterInfo(ref arrPrinters, true));
                Assert.Equal("ipp://127.0.0.1:631/printers/Shared", arrPrinters.Single(p => p.pPrinterName == "Shared").pPortName);

            }
            finally
            {
                Support.Run("lpadmin", "-x Shared");
            }
        }

        [Fact]
        public void Spooler_HandlesGiveEachQueuesStatus()
        {
            int hLabel = 0, hOffice = 0;
            uint uStatus = 99;
            Assert.NotEqual(0, spooler.OpenPrinter("Label", ref hLabel));
            Assert.True(spooler.GetPrinter("Label", hLabel, ref uStatus));
            Assert.Equal((uint)PrinterSpooler.PrintQueueStatus.Paused, uStatus);
            PrinterSpooler.ClosePrinter("Label", hLabel);

            Assert.NotEqual(0, spooler.OpenPrinter("Office", ref hOffice));
            Assert.True(spooler.GetPrinter("Office", hOffice, ref uStatus));
            Assert.Equal(0u, uStatus);

            // readPrinter reads nothing from a CUPS queue and closes the handle.
            Assert.True(spooler.readPrinter("Office", hOffice));
            Assert.Throws<Win32Exception>(() => spooler.GetPrinter("Office", hOffice, ref uStatus));
        }

        [Fact]
        public void Spooler_PortInfoDescribesEachPort()
        {
            Assert.True(spooler.GetPrinterPortInfo());
            PrinterPortInfo usb = spooler.GetSelectPortInfo("usb://Sample/Label");
            Assert.Equal("usb://Sample/Label", usb.sDescription);
            Assert.Equal("usb", usb.sMonitorName);
            Assert.Equal("socket://127.0.0.1:9101", spooler.GetSelectPortInfo("socket://127.0.0.1:9101").sDescription);
            Assert.Throws<KeyNotFoundException>(() => spooler.GetSelectPortInfo("lpt9:"));
        }

        [Fact]
        public void Wmi_ChecksReportEachQueuesState()
        {
            Assert.Equal(7, spooler.PrinterStatusCheck("Label"));
            Assert.Equal(2, spooler.PrinterStatusCheck("office"));
            Assert.Equal(-1, spooler.PrinterStatusCheck("NoSuchQueue"));

            Assert.Contains("is not connected", Support.CaptureConsole(() => spooler.PrinterStatusCheck2("Label")));
            Assert.Contains("is connected", Support.CaptureConsole(() => spooler.PrinterStatusCheck2("OFFICE")));
            Assert.Equal("", Support.CaptureConsole(() => spooler.PrinterStatusCheck2("NoSuchQueue")));

            string sList = Support.CaptureConsole(() => spooler.PrinterStatusCheck3("Office"));
            Assert.Contains("프린터 이름: Fax", sList);
            Assert.Contains("프린터 포트: usb://Sample/Label", sList);
            Assert.Contains("드라이버 이름: Local Raw Printer", sList);
        }
    }
}
