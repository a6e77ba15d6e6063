using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace dorneVex
{
    public partial class PrintForm : Form
    {
        private bool m_bConfirmClose;
        public event EventHandler ClosingHandler;

        public int m_iMaxPrintCount = 1;
        public int m_iSelItem = -1;
        public int m_iPrintCount = 1;
        public string m_sPrinterName = "";
        public ArrayList arrListPortName = new ArrayList();

        private List<PrinterSpooler.PRINTER_INFO_2> arrPrinterInfo = new List<PrinterSpooler.PRINTER_INFO_2>();

        private PrinterSpooler printSpooler = new PrinterSpooler();
        private MessageBoxEx msgbox = new MessageBoxEx();

        public PrintForm()
        {
            string uiLanguage;

            uiLanguage = Utils.GetUILanguage();

            if (uiLanguage == "ko-KR")
            {
                Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(uiLanguage);
                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(uiLanguage);
            }
            else
            {
                Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
            }
            InitializeComponent();
        }

        private void PrintForm_Load(object sender, EventArgs e)
        {
            m_bConfirmClose = false;

            IDC_CHECK_PRINTFILE.Enabled = false;

            IDC_RADIO_ALL.Select();
            IDC_RADIO_SETPAGE.Enabled = false;
            IDC_TEXT_FRONT.Enabled = false;
            IDC_TEXT_TAIL.Enabled = false;

            IDC_RADIO_SELAREA.Enabled = false;



            IDC_SPIN_PRINTCOUNT.Value = m_iPrintCount;
            IDC_SPIN_PRINTCOUNT.Maximum = m_iMaxPrintCount;

            IDC_CHECK_PRINTSTEP.Enabled = false;
            

            GetPrinterInfo();
        }
        public void SetMaxPrint(int iMaxPrint)
        {
            m_iMaxPrintCount = iMaxPrint;
            IDC_SPIN_PRINTCOUNT.Maximum = m_iMaxPrintCount;
        }
        public bool GetPrinterInfo()
        {
            bool bRtn = false;

            int iPrintCnt;
            int iMatchPort;
            bool bPhyPrinter;
            bool bPrinterStatus;
            string sTemp = "";
            string sDefaultPrinter;
            string sType;
            string sPrinterName;
            string sPortName;
            uint uPrinterStatus;

            try
            {
                arrPrinterInfo.Clear();
                IDC_COMBOBOX_LIST.Items.Clear();

                printSpooler.GetPrinterInfo(ref arrPrinterInfo, true);
                m_iSelItem = 0;

                bPhyPrinter = false;
                bPrinterStatus = false;
                sDefaultPrinter = "";
                sPrinterName = "";
                sPortName = "";
                sTemp = "";

                printSpooler.GetDefault(ref sDefaultPrinter);
                bRtn = true;

                for (iPrintCnt = 0; iPrintCnt < arrPrinterInfo.Count; iPrintCnt++)
                {
                    bPhyPrinter = false;
                    bPrinterStatus = false;

                    sPrinterName = arrPrinterInfo[iPrintCnt].pPrinterName.ToString();
                    sPortName = arrPrinterInfo[iPrintCnt].pPortName.ToString();

                    uPrinterStatus = arrPrinterInfo[iPrintCnt].Status;

                    if (sDefaultPrinter.Equals(sPrinterName)) m_iSelItem = iPrintCnt;

                    for (iMatchPort = 0; iMatchPort < arrListPortName.Count; iMatchPort++)
                    {
                        sTemp = arrListPortName[iMatchPort].ToString();

                        if ((sPortName.Contains(sTemp) == true) &&
                            (arrPrinterInfo[iPrintCnt].pServerName == null))
                        {
                            bPhyPrinter = true;

                            if (uPrinterStatus != 0) break;

                            bPrinterStatus = true;
                            break;
                        }
                    }

                    if ((bPhyPrinter == true) && (bPrinterStatus != false))
                    {
                        sType = String.Format("{0} [{1}]", sPrinterName, StrResource.PrintReady);
                    }
                    else if ((bPhyPrinter == true) && (bPrinterStatus == false))
                    {
                        sType = String.Format("{0} [{1}]", sPrinterName, StrResource.PrintOffline);
                    }
                    else
                    {
                        sType = String.Format("{0} [{1}]", sPrinterName, StrResource.PrintNotSupported);
                    }
                    IDC_COMBOBOX_LIST.Items.Add(sType);
                }

                IDC_COMBOBOX_LIST.SelectedIndex = m_iSelItem;
            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return bRtn;
            }
            return bRtn;
        }
        public void GetPrinterStatus(int iSelItem
                                            , ref bool bIsPhysicalPrinter
                                            , ref bool bIsPrinterStatus
                                            )
        {
            int iCount;
            string sTemp;
            string sPortName;
            uint uPrinterStatus;

            sTemp = "";
            sPortName = "";

            sPortName = arrPrinterInfo[iSelItem].pPortName.ToString();
            uPrinterStatus = arrPrinterInfo[iSelItem].Status;

            for (iCount = 0; iCount < arrListPortName.Count; iCount++)
            {
                sTemp = arrListPortName[iCount].ToString();

                if ((sPortName.Contains(sTemp) == true) &&
                    (arrPrinterInfo[iSelItem].pServerName == null)
                    )
                {
                    bIsPhysicalPrinter = true;

                    if (uPrinterStatus != 0)
                    {
                        break;
                    }

                    bIsPrinterStatus = true;
                    break;
                }
            }
        }

        public void SetDefaultPrinter(bool bShow)
        {
            bool bIsPhysicalPrinter;
            bool bIsPrinterStatus;

            bIsPhysicalPrinter = false;
            bIsPrinterStatus = false;

            GetPrinterStatus(m_iSelItem, ref bIsPhysicalPrinter, ref bIsPrinterStatus);


            if ((bIsPhysicalPrinter == true) && (bIsPrinterStatus != false))
            {
                if (printSpooler.SetDefault(arrPrinterInfo[m_iSelItem].pPrinterName) != true)
                {
                    if (bShow == true) msgbox.Show(StrResource.PrintNotSupportedPrinter);
                    return;
                }
                if (bShow == true) msgbox.Show(StrResource.PrintSetDefPrinter);
            }
            else if ((bIsPhysicalPrinter == true) && (bIsPrinterStatus == false))
            {
                if (bShow == true) msgbox.Show(StrResource.PrintCheckOfflinePrinter);
                return;
            }
            else
            {
                if (bShow == true) msgbox.Show(StrResource.PrintNotSupportedPrinter);
                return;
            }
        }

        private void IDC_BUTTON_DEFAULT_Click(object sender, EventArgs e)
        {
            SetDefaultPrinter(true);
        }

        private void IDC_COMBOBOX_LIST_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool bPhyPrinter;
            bool bPrinterStatus;

            m_iSelItem = IDC_COMBOBOX_LIST.SelectedIndex;

            bPhyPrinter = false;
            bPrinterStatus = false;


            GetPrinterStatus(m_iSelItem, ref bPhyPrinter, ref bPrinterStatus);



            if ((bPhyPrinter == true) && (bPrinterStatus != false))
            {
                IDC_TEXT_STATUS.Text = StrResource.PrintReady;
            }
            else if ((bPhyPrinter == true) && (bPrinterStatus == false))
            {
                IDC_TEXT_STATUS.Text = StrResource.PrintOffline;
            }
            else
            {
                IDC_TEXT_STATUS.Text = StrResource.PrintNotSupported;
            }


            IDC_TEXT_TYPE.Text = arrPrinterInfo[m_iSelItem].pDriverName.ToString();

            if (arrPrinterInfo[m_iSelItem].pServerName == null)
            {
                if (arrPrinterInfo[m_iSelItem].pLocation != null)
                {
                    IDC_TEXT_LOCATION.Text = arrPrinterInfo[m_iSelItem].pLocation;
                }
                else
                {
                    IDC_TEXT_LOCATION.Text = "";
                }
            }
            else
            {
                IDC_TEXT_LOCATION.Text = arrPrinterInfo[m_iSelItem].pServerName;
            }

            if (arrPrinterInfo[m_iSelItem].pComment != null)
            {
                IDC_TEXT_COMMENT.Text = arrPrinterInfo[m_iSelItem].pComment;
            }
            else
            {
                IDC_TEXT_COMMENT.Text = "";
            }
        }

        private void PrintForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!m_bConfirmClose)
            {
                if (ClosingHandler != null)
                {
                    this.ClosingHandler(this, EventArgs.Empty);
                }
            }
        }

        private void IDC_BUTTON_REFRESH_Click(object sender, EventArgs e)
        {
            GetPrinterInfo();
        }
        private void IDC_BUTTON_OK_Click(object sender, EventArgs e)
        {
            SetDefaultPrinter(false);

            m_bConfirmClose = true;
            if (ClosingHandler != null)
            {
                this.ClosingHandler(this, EventArgs.Empty);
            }

            DialogResult = DialogResult.OK;

            m_sPrinterName = arrPrinterInfo[m_iSelItem].pPrinterName.ToString().ToLower();

            Close();
        }

        private void IDC_BUTTON_CANCEL_Click(object sender, EventArgs e)
        {
            m_bConfirmClose = true;
            if (ClosingHandler != null)
            {
                this.ClosingHandler(this, EventArgs.Empty);
            }

            DialogResult = DialogResult.Cancel;

            Close();
        }

        private void IDC_SPIN_PRINTCOUNT_ValueChanged(object sender, EventArgs e)
        {
            if (IDC_SPIN_PRINTCOUNT.Value > m_iMaxPrintCount)
            {
                IDC_SPIN_PRINTCOUNT.Value = m_iMaxPrintCount;
            }
            if (IDC_SPIN_PRINTCOUNT.Value <= 0)
            {
                IDC_SPIN_PRINTCOUNT.Value = 1;
            }

            m_iPrintCount = (int)IDC_SPIN_PRINTCOUNT.Value;
        }
    }
}
