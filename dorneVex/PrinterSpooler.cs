using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Text;
using System.Management;
using System.IO.Ports;

namespace dorneVex
{
    class PrinterSpooler
    {
        #region Enumeration

        [Flags]
        private enum PortType : int
        {
            write = 1,
            read = 2,
            redirected = 4,
            net_attached = 8,
        }

        [Flags]
        private enum PrinterEnumFlags : int
        {
            PRINTER_ENUM_DEFAULT = 0x00000001,
            PRINTER_ENUM_LOCAL = 0x00000002,
            PRINTER_ENUM_CONNECTIONS = 0x00000004,
            PRINTER_ENUM_FAVORITE = 0x00000004,
            PRINTER_ENUM_NAME = 0x00000008,
            PRINTER_ENUM_REMOTE = 0x00000010,
            PRINTER_ENUM_SHARED = 0x00000020,
            PRINTER_ENUM_NETWORK = 0x00000040,
            PRINTER_ENUM_EXPAND = 0x00004000,
            PRINTER_ENUM_CONTAINER = 0x00008000,
            PRINTER_ENUM_ICONMASK = 0x00ff0000,
            PRINTER_ENUM_ICON1 = 0x00010000,
            PRINTER_ENUM_ICON2 = 0x00020000,
            PRINTER_ENUM_ICON3 = 0x00040000,
            PRINTER_ENUM_ICON4 = 0x00080000,
            PRINTER_ENUM_ICON5 = 0x00100000,
            PRINTER_ENUM_ICON6 = 0x00200000,
            PRINTER_ENUM_ICON7 = 0x00400000,
            PRINTER_ENUM_ICON8 = 0x00800000,
            PRINTER_ENUM_HIDE = 0x01000000,
            PRINTER_ENUM_CATEGORY_ALL = 0x02000000,
            PRINTER_ENUM_CATEGORY_3D = 0x04000000,
        }

        [Flags]
        private enum PrinterAttributes : int
        {
            PRINTER_ATTRIBUTE_NONE = 0,
            PRINTER_ATTRIBUTE_QUEUED = 0x00000001,
            PRINTER_ATTRIBUTE_DIRECT = 0x00000002,
            PRINTER_ATTRIBUTE_DEFAULT = 0x00000004,
            PRINTER_ATTRIBUTE_SHARED = 0x00000008,
            PRINTER_ATTRIBUTE_NETWORK = 0x00000010,
            PRINTER_ATTRIBUTE_HIDDEN = 0x00000020,
            PRINTER_ATTRIBUTE_LOCAL = 0x00000040,
            PRINTER_ATTRIBUTE_ENABLE_DEVQ = 0x00000080,
            PRINTER_ATTRIBUTE_KEEPPRINTEDJOBS = 0x00000100,
            PRINTER_ATTRIBUTE_DO_COMPLETE_FIRST = 0x00000200,
            PRINTER_ATTRIBUTE_WORK_OFFLINE = 0x00000400,
            PRINTER_ATTRIBUTE_ENABLE_BIDI = 0x00000800,
            PRINTER_ATTRIBUTE_RAW_ONLY = 0x00001000,
            PRINTER_ATTRIBUTE_PUBLISHED = 0x00002000,
            PRINTER_ATTRIBUTE_FAX = 0x00004000,
            PRINTER_ATTRIBUTE_TS = 0x00008000,
            PRINTER_ATTRIBUTE_PUSHED_USER = 0x00020000,
            PRINTER_ATTRIBUTE_PUSHED_MACHINE = 0x00040000,
            PRINTER_ATTRIBUTE_MACHINE = 0x00000000,
            PRINTER_ATTRIBUTE_FRIENDLY_NAME = 0x00100000,
            PRINTER_ATTRIBUTE_TS_GENERIC_DRIVER = 0x00200000
        }

        [Flags]
        public enum PrintQueueStatus : uint
        {
            Busy = 0x00000200,              // Printer is busy
            DoorOpen = 0x00400000,      // Printer door is open
            Error = 0x00000002,             // Printer error
            Initializing = 0x00008000,      // Printer is initializing
            IOActive = 0x00000100,      // Printer I/O is active
            ManualFeed = 0x00000020,        // Printer waiting for manual paper feed
            None = 0x00000000,                  // No other error condition
            NotAvailable = 0x00001000,      // Printer is not available
            NoToner = 0x00040000,               // Printer is out of toner
            Offline = 0x00000080,           // Printer is off line
            OutOfMemory = 0x00200000,       // Printer is out of memory
            OutputBinFull = 0x00000800,     // Printer output bin is full
            PagePunt = 0x00080000,              // Printer can't print current page
            PaperJam = 0x00000008,              // Printer has a paper jam
            PaperOut = 0x00000010,              // Printer is out of paper
            PaperProblem = 0x00000040,      // Printer has a paper problem
            Paused = 0x00000001,                // Printer is paused
            PendingDeletion = 0x00000004,   // Printer deletion is pending
            PowerSave = 0x01000000,             // Printer is in power save mode. See Remarks.
            Printing = 0x00000400,             // Printer is printing
            Processing = 0x00004000,        // Printer is processing a print job
            ServerUnknown = 0x00800000,     // Printer status is unknown
            TonerLow = 0x00020000,               // Printer is low on toner
            UserIntervention = 0x00100000,  // Printer needs user intervention
            Waiting = 0x00002000,               // Printer is waiting
            WarmingUp = 0x00010000,             // Printer is warming up
        }
        #endregion

        #region Constants

        public const int PRINTER_ATTRIBUTE_SHARED = 0x00000008;
        const int ERROR_INSUFFICIENT_BUFFER = 0x7A;

        #endregion

        // Dictionary 는 참조로 넘어가기 때문에 굳이 out 으로 넘겨주지 않아도 된다.
        // out 로 넘겨준 스트럭쳐 배열은 (프린터 리스트) 재할당되기 때문에 기존 할당한 주소를 잃어버린다.
        private Dictionary<string, PrinterPortInfo> dPrintPortInfoList;

        //----------------------------------------------------
        // 1. Import
        //----------------------------------------------------

        // 스풀리스트의 job 을 뽑아낸다
        [DllImport("winspool.drv", EntryPoint = "GetJobA", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern bool GetJobs(IntPtr printerHandle, int jobId, int Level, IntPtr printerData,
            int bufferSize, ref int printerDataSize);

        // addPrinter 하면 로컬컴퓨터에서 사용할 수 있도록 연결된다. Intranet 프린터 리스트에서 사용하는 프린터만 add 해서 사용해야 한다.
        [DllImport("winspool.drv", EntryPoint = "AddPrinterConnection", SetLastError = false, CallingConvention = CallingConvention.StdCall)]
        public static extern bool AddPrinterConnection(string PrinterName);

        // 해당프린터로 default 프린터를 설정하자
        [DllImport("winspool.drv", EntryPoint = "SetDefaultPrinter", CallingConvention = CallingConvention.StdCall)]
        public static extern bool SetDefaultPrinter(string printerName);

        // 현재 default 프린터는 이것으로 구한다. 내부적으로는 레지스트리에서 구해냄
        [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool GetDefaultPrinter(StringBuilder pszBuffer, ref int size);

        // 프린터 핸들을 얻어오자
        [DllImport("winspool.drv", EntryPoint = "OpenPrinter", ExactSpelling = false, CallingConvention = CallingConvention.StdCall)]
        public static extern int OpenPrinterA(string pPrinterName, ref int phPrinter, ref PRINTER_DEFAULTS pDefault);

        // 프린터 정보를 구하자
        [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool GetPrinter(int hPrinter, int level, IntPtr printerData, int bufferSize, ref int printerDataSize);

        // 프린터 핸들 닫자
        [DllImport("winspool.drv", EntryPoint = "ClosePrinter", ExactSpelling = false, CallingConvention = CallingConvention.StdCall)]
        public static extern int ClosePrinter(int hPrinter);

        // 프린터 핸들로 스풀 데이터를 읽자
        [DllImport("winspool.drv", EntryPoint = "ReadPrinter")]
        public static extern bool ReadPrinter(int hPrinter, byte[] pBuf, int cdBuf, ref int pNoBytesRead);

        // 프린터 포트정보를 뽑자
        [DllImport("winspool.drv", EntryPoint = "EnumPortsA", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int EnumPorts(
            [MarshalAs(UnmanagedType.LPStr)] string pName,
            int Level,
            IntPtr lpbPorts,
            int cbBuf,
            ref int pcbNeeded,
            ref int pcReturned);

        // 프린터 리스트를 뽑아내자
        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool EnumPrintersW(int flags, [MarshalAs(UnmanagedType.LPTStr)] string printerName, int level, IntPtr buffer, int bufferSize,
                                                out int requiredBufferSize, out int numPrintersReturned);

        // 프린터 리스트를 뽑아내자
        [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
        static extern bool EnumPrinters(
        PrinterEnumFlags Flags,
        string Name,
        uint Level,
        IntPtr pPrinterEnum,
        uint cbBuf,
        ref uint pcbNeeded,
        ref uint pcReturned
);

        #region P/I Invoke Stuff

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct PRINTER_INFO_2
        {
            [MarshalAs(UnmanagedType.LPTStr)] public string pServerName;
            [MarshalAs(UnmanagedType.LPTStr)] public string pPrinterName;
            [MarshalAs(UnmanagedType.LPTStr)] public string pShareName;
            [MarshalAs(UnmanagedType.LPTStr)] public string pPortName;
            [MarshalAs(UnmanagedType.LPTStr)] public string pDriverName;
            [MarshalAs(UnmanagedType.LPTStr)] public string pComment;
            [MarshalAs(UnmanagedType.LPTStr)] public string pLocation;
            public IntPtr pDevMode;
            [MarshalAs(UnmanagedType.LPTStr)] public string pSepFile;
            [MarshalAs(UnmanagedType.LPTStr)] public string pPrintProcessor;
            [MarshalAs(UnmanagedType.LPTStr)] public string pDatatype;
            [MarshalAs(UnmanagedType.LPTStr)] public string pParameters;
            public IntPtr pSecurityDescriptor;
            public uint Attributes;
            public uint Priority;
            public uint DefaultPriority;
            public uint StartTime;
            public uint UntilTime;
            public uint Status;
            public uint cJobs;
            public uint AveragePPM;

            //Attributes
            //status  
            //Default Priority
            //Priority 3 이나 (젤 중요) <--- GetPrinter 로 하면 유용한 정보를 얻을 수 있음
            //iStatus
            //interPrinterStatus
            //start time
            //until time
            //avg ppm
            //cjobs
            //average ppm

        }

        public struct PRINTER_DEFAULTS
        {
            public IntPtr pDatatype; //"RAW"
            public IntPtr pDevMode; /*  Ptr.Zero:; Use default printer initialization   */
            public int DesiredAccess;
        }
        // <--핸들을 얻어오자. Admin 있어야 함.

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct PRINTER_INFO_6
        {
            /// <summary>
            /// PRINTER_INFO_6 is a single DWORD, so one record is four bytes.
            /// </summary>
            public uint Status;
        }
        // spool 이 존재하면서 "this printer is shared" 는 spoolsv.exe 의 관리를 받는 프린터 리스트 일 때만 
        // 상태 체크에서 볼 수 있다. EnumPrinters 에서 PRINTER_INFO_5 를 넘겨주면서 6을 매개변수로 주면 ERROR_INSUFFICIENT_BUFFER 에러가 난다. 항상 쌍으로 주어야 한다.

        #endregion


        //----------------------------------------------------
        // 2. Method
        //----------------------------------------------------
        // PrinterInfo2 로 PortInfo 를 매칭시킨 배열 값을 받자
        private static PRINTER_INFO_2[] enumPrinters(PrinterEnumFlags Flags)
        {
            uint cbNeeded = 0;
            uint cReturned = 0;
            // A zero-size call that succeeds means nothing needed a buffer, so null is returned
            // instead of an empty array; callers must handle null.
            if (EnumPrinters(Flags, null, 2, IntPtr.Zero, 0, ref cbNeeded, ref cReturned))
            {
                return null;
            }

            int lastWin32Error = Marshal.GetLastWin32Error();
            // Only the expected "buffer too small" reply continues to the sized call; any other
            // error from the probe becomes a Win32Exception.
            if (lastWin32Error == ERROR_INSUFFICIENT_BUFFER)
            {
                IntPtr pAddr =
                    Marshal.AllocHGlobal((int)cbNeeded);
                if (EnumPrinters(Flags, null, 2, pAddr, cbNeeded, ref cbNeeded, ref cReturned))
                {
                    // The buffer holds cReturned fixed-size PRINTER_INFO_2 records first, with
                    // their strings stored after them in the same block, so records are read at
                    // structSize steps.
                    PRINTER_INFO_2[] printerInfo2 =  new PRINTER_INFO_2[cReturned];
                    IntPtr currentOffset = pAddr;
                    Type structType = typeof(PRINTER_INFO_2);
                    int structSize = Marshal.SizeOf(structType);
                    for (int i = 0; i < cReturned; i++)
                    {
                        printerInfo2[i] =
                            (PRINTER_INFO_2)
                            Marshal.PtrToStructure(currentOffset, structType);
                        currentOffset += structSize;
                    }
                    // The strings were already copied into managed strings by PtrToStructure,
                    // so the block is no longer needed after the loop.
                    Marshal.FreeHGlobal(pAddr);

                    return printerInfo2;
                }
                lastWin32Error = Marshal.GetLastWin32Error();
                Marshal.FreeHGlobal(pAddr);
            }

            // Reached both when the probe fails with another error and when the sized call fails;
            // lastWin32Error then holds the second call's error.
            throw new Win32Exception(lastWin32Error);
        }

        // 스테이터스 받을 때 사용
        private static PRINTER_INFO_6[] enumPrinters6(PrinterEnumFlags Flags)
        {
            uint cbNeeded = 0;
            uint cReturned = 0;
            // Level 6 returns only a Status per printer, in the same order EnumPrinters gives at
            // level 2.
            if (EnumPrinters(Flags, null, 6, IntPtr.Zero, 0, ref cbNeeded, ref cReturned))
            {
                return null;
            }


            int lastWin32Error = Marshal.GetLastWin32Error();

            if (lastWin32Error == ERROR_INSUFFICIENT_BUFFER)
            {
                IntPtr pAddr =
                    Marshal.AllocHGlobal((int)cbNeeded);
                if (EnumPrinters(Flags, null, 6, pAddr, cbNeeded, ref cbNeeded, ref cReturned))
                {
                    PRINTER_INFO_6[] printerInfo6 = new PRINTER_INFO_6[cReturned];
                    IntPtr currentOffset = pAddr;
                    Type structType = typeof(PRINTER_INFO_6);
                    int structSize = Marshal.SizeOf(structType);
                    for (int i = 0; i < cReturned; i++)
                    {
                        printerInfo6[i] =
                            (PRINTER_INFO_6)
                            Marshal.PtrToStructure(currentOffset, structType);
                        currentOffset += structSize;
                    }
                    Marshal.FreeHGlobal(pAddr);

                    return printerInfo6;
                }
                lastWin32Error = Marshal.GetLastWin32Error();
                Marshal.FreeHGlobal(pAddr);
            }

            throw new Win32Exception(lastWin32Error);
        }

        // arrPrinterList 를 채우자
        private struct PORT_INFO_2
        {
            public string pPortName;    // 예 LPT2:
            public string pMonitorName; // 예 Local Port 
            public string pDescription; // 이더넷 주소
            /// <summary>
            /// Flag values combine, e.g. 3 means write|read.
            /// </summary>
            public PortType fPortType;  // write=1,read = 2,redirected = 4,net_attached = 8,
            internal Int32 Reserved;
        };

        // portInfo 기구성
        public bool GetPrinterInfo(ref List<PRINTER_INFO_2> arrPrinterInfo, bool bUseConnectionOption)
        {
            string strDescription = "";
            ArrayList arrPortName = new ArrayList();
            ArrayList arrDescription = new ArrayList();

            IntPtr preferredAddr = IntPtr.Zero; // 포인터의 포인터. 메모리 할당 되기 전의 주소
            IntPtr tmpAddr = IntPtr.Zero; // 메모리 할당된 이 주소로 스트럭쳐를 따온다.
            int cbBuffer = 0; // 요청된 메모리 크기
            int nEntries = 0; // 포트 갯수
            bool bPortInfo = false;
            // The result of this sizing call is ignored; only cbBuffer and nEntries are used next.
            EnumPorts("" // null 주면 안된다. 빈문자열 :"" 으로 줘야 한다.
                , 2
                , preferredAddr
                , 0
                , ref cbBuffer
                , ref nEntries);

            try
            {
                //  Allocate a buffer of the correct size.
                preferredAddr = Marshal.AllocHGlobal(cbBuffer + 1);

                // Call the EnumPorts function.
                if (EnumPorts("", 2, preferredAddr, cbBuffer, ref cbBuffer, ref nEntries) != 0)
                {
                    bPortInfo = true;

                    //  Initialize a pointer to the offset of the returned buffer.
                    //  This will be moved along the buffer as it is parsed, too. 
                    tmpAddr = preferredAddr;

                    //  Parse the returned PORT_INFO_2 structures.
                    PORT_INFO_2[] pi2 = new PORT_INFO_2[nEntries];
                    for (int i = 0; i < nEntries; i++)
                    {
                        //  Store the current port information in a structure.
                        pi2[i] =
                            (PORT_INFO_2)Marshal.PtrToStructure(tmpAddr, typeof(PORT_INFO_2));

                        //  Offset the pointer by the size of the port information.
                        tmpAddr += Marshal.SizeOf(typeof(PORT_INFO_2));

                        //  Add the port string and description to the strings arraylist for used in PrinterSettings,
                        //  to determine the description and name of the port.
                        arrPortName.Add(pi2[i].pPortName);
                        // pDescription may be null; the matching loop checks for that before
                        // calling ToString.
                        arrDescription.Add(pi2[i].pDescription);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return false;
            }
            finally
            {
                // The finally block frees the buffer whether parsing succeeded or threw.
                if (preferredAddr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(preferredAddr);
                    preferredAddr = IntPtr.Zero;
                }
            }


            try
            {
                //*  Return the prihnter list, now containing 대략 13 개?
                // Name, Port, IP, DataType, Description, Location, ServerName,SharedName, Driver, Separator File, 등등
                // pi2[i].pPortName,pi2[i].pDescription
                //*/
                PrinterEnumFlags flags = PrinterEnumFlags.PRINTER_ENUM_LOCAL | PrinterEnumFlags.PRINTER_ENUM_NETWORK ;


                // PRINTER_ENUM_CONNECTIONS adds printers the user has connected to, such as ones
                // added through AddPrinterConnection.
                if (bUseConnectionOption)
                {
                    flags |= PrinterEnumFlags.PRINTER_ENUM_CONNECTIONS;
                }


                // enumPrinters returns null when the first call succeeds with an empty buffer;
                // foreach over null throws NullReferenceException, which the catch below turns
                // into a false return.
                foreach (PRINTER_INFO_2 printerInfo in enumPrinters(flags))
                {
                    // PrinterInfo2 의 PortName 에 널값으로 전달된다. Port 정보를 매칭 시킴.
                    bool bFindPort = false;
                    PRINTER_INFO_2 printerInfo2;
                    for (int i = 0; i < arrPortName.Count; i++)
                    {
                        string sPortName = arrPortName[i].ToString();
                        // Reset on every iteration, so after the loop strDescription belongs to
                        // the matched index, or to the last index when nothing matched.
                        strDescription = "";
                        if (arrDescription[i] != null)
                        {
                            strDescription = arrDescription[i].ToString();
                        }
                        // Ordinal, case-sensitive comparison; a port listed by EnumPorts with
                        // different casing than the printer's pPortName is treated as no match.
                        if (sPortName.Equals(printerInfo.pPortName))
                        {
                            bFindPort = true;
                            break;
                        }
                    }

                    printerInfo2 = printerInfo;
                    // When no port name matches, strDescription still holds the last port's
                    // description, so the bFindPort guard is what keeps that stale value out of
                    // pPortName.
                    if (bFindPort)
                    {
                        // On a match, pPortName is replaced by the port's description from
                        // EnumPorts, so callers of GetPrinterInfo see a description rather than a
                        // port name in this field.
                        printerInfo2.pPortName = strDescription;    // 덮어씀 
                    }
                    // 그냥 포트 리스트 값을 넘겨준다. (127.0.0.1)
                    arrPrinterInfo.Add(printerInfo2);
                }

                // Returns true only if at least one printer was added by this call or was already
                // in the list passed in.
                if (arrPrinterInfo.Count > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return false;
            }
        }

        // WMI 를 활용해서 프린터 상태 체크  - (DeviceName, Status)-(인쇄 스트림용 프린터 이름,3은 Idle 7 은 Offline)
        // Win32_PerfFormattedData_Spooler_PrintQueue 는 아직 제대로 된 값이 안 들어간다. 현재는 Status 가 항상3
        // 대신 EnumPrinters 가 Spooler Service 가 걸린 시점에서는 항상 Error 값을 준다.
        // pdf 프린터가 없으면 정보가 잡히지 않는다. 

        // PrinterStatus 는 옛날 버전임. 호환성 잡아줌 https://msdn.microsoft.com/en-us/library/system.management.management.class.aspx
        // https://msdn.microsoft.com/en-us/library/aa394363(v=vs.85).aspx
        // 
        // You can query the status of a power management subsystem capable printer device by using the WMI Win32_Printer class member WorkOffline property. The Win32_Printer class derives from the CIM_Printer classand inherits the WorkOffline property.

        public void PrinterStatusCheck2(string printerName)
        {
            ManagementScope scope = new ManagementScope(@"\root\cimv2");
            scope.Connect();
            ManagementObjectSearcher printers = new ManagementObjectSearcher("SELECT * FROM Win32_Printer");
            foreach (ManagementObject printer in printers.Get())
            {
                // Match is case-insensitive; when no printer has this name the method returns
                // without output.
                if (printer["Name"].ToString().ToLower().Equals(printerName.ToLower()))
                {
                    Console.WriteLine("Printer = " + printer["Name"]);
                    // WorkOffline is compared as text, so any value other than "true" counts as
                    // connected.
                    if (printer["WorkOffline"].ToString().ToLower().Equals("true"))
                    {
                        Console.WriteLine("Your Plug-N-Play printer is not connected.");
                        return;
                    }
                    else
                    {
                        Console.WriteLine("Your Plug-N-Play printer is connected.");
                        return;
                    }
                }
            }
        }

        public void PrinterStatusCheck3(string checkPrinterName)
        {
            // WMI를 사용하여 설치된 모든 프린터 정보 가져오기
            ManagementObjectSearcher printerSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_Printer");

            // 각 프린터 정보 출력
            foreach (ManagementObject printer in printerSearcher.Get())
            {
                string printerName = printer["Name"].ToString();
                Console.WriteLine("프린터 이름: " + printerName);

                string driverName = printer["DriverName"].ToString();
                Console.WriteLine("드라이버 이름: " + driverName);

                // The unboxing cast throws if the property is null.
                bool isNetworkPrinter = (bool)printer["Network"];
                // Both flags read the same "Network" property.
                bool isSharedPrinter = (bool)printer["Network"];

                string printerPort = printer["PortName"].ToString();
                Console.WriteLine("프린터 포트: " + printerPort);

                // PDF 프린터인지 확인
                if (driverName.ToLower().Contains("pdf") || printerPort.ToLower().Contains("pdf"))
                {
                    Console.WriteLine("이 프린터는 PDF 프린터입니다.");
                }
                else
                {
                    Console.WriteLine("이 프린터는 일반 프린터입니다.");
                }

                Console.WriteLine();
            }
        }

        // 0 : 아무 문제 없는 정상 상태
        // 7 : 오프라인 상태
        // 2 : 시작 상태

        // 12 : NoPaper
        // 13 : NoToner
        // 1 : 기타문제 또는 출력신호없음

        // 4 : DetectedErrorState
        // 11 : 삭제 준비사태 
        // 9 : 용지 없음
        public int  PrinterStatusCheck(string printerName)
        {
            int iStatus = -1;
            ManagementObjectSearcher printers = new ManagementObjectSearcher("Select * from Win32_Printer");
            foreach (ManagementObject printer in printers.Get())
            {
                if (printer["Name"].ToString().ToLower().Equals(printerName.ToLower()))
                {
                    //-------------------- 프린터 상태 체크

                    // 첫번째로 자주이용하는 상태 정보만 뽑아놓고
                    iStatus = int.Parse(printer["ExtendedPrinterStatus"].ToString());
                    // 1 == othor
                    // 2 == unknow, 5 == warmup
                    // 7 == offline, 9 == paperjam, 11 == deletingtopronr
                    if ((iStatus == 1) || (iStatus == 2) || (iStatus == 7) || (iStatus == 9) || (iStatus == 11))
                    {
                        // 체크에서 제외해준다.
                        if (iStatus != 2)
                            return iStatus;
                    }

                    // 이제 심화정보를 반환해준다.
                    iStatus = int.Parse(printer["DetectedErrorState"].ToString());
                    // A DetectedErrorState of 2 does not return; the search continues, and if
                    // nothing else returns, the last value read is returned. The result is -1 only
                    // when no printer matched.
                    if (iStatus != 2)
                        return iStatus;
                }
            }
            return iStatus;
        }

        // DefaultPrinter 와 설치된 프린터 리스트를 string 배열 형으로 참조전달 하거나 반환해줌
        public string GetPrinterInstallList(ref ArrayList arrPrinterInstallName)
        {
            PrinterSettings pSettings = new PrinterSettings();
            string sPrinterName = "";
            // Setting PrinterName on one reused PrinterSettings is what lets IsDefaultPrinter be
            // checked per printer.
            foreach (string sPrinter in PrinterSettings.InstalledPrinters)
            {
                pSettings.PrinterName = sPrinter;
                arrPrinterInstallName.Add(sPrinter);
                if (pSettings.IsDefaultPrinter)
                {
                    sPrinterName = sPrinter;
                }
            }
            // Returns an empty string when no installed printer is the default; the list is still
            // filled.
            return sPrinterName;
        }

        // 설치된 프린터를 검사해서 레지스트리에 프린터가 추가되고 기본 프린터 이름 테스트 한다
        public bool AddPrinter(string sPrinterName)
        {
            return AddPrinterConnection(sPrinterName);
        }

        public bool GetDefault(ref string sPrinterName)
        {
            bool bFound = false;
            // nSize passes the capacity in and receives the length needed or written; for names
            // longer than 512 the call returns false and the method returns false.
            StringBuilder sbPrinterName = new StringBuilder(512);//buffer size is 512
            int nSize = sbPrinterName.Capacity;
            if (GetDefaultPrinter(sbPrinterName, ref nSize))
            {
                sPrinterName = sbPrinterName.ToString();
                Console.WriteLine(string.Format("Printer: {0}, name length {1}", sbPrinterName.ToString().Trim(), nSize));
                bFound = true;
            }

            return bFound;
        }

        public bool SetDefault(string sPrinterName)
        {
            return SetDefaultPrinter(sPrinterName);
        }

        //-------------------------- PrintPortInfo

        // 생성자
        public PrinterSpooler()
        {
            dPrintPortInfoList = new Dictionary<string, PrinterPortInfo>();
        }


        // printer Handle 값을 넘겨줌 
        public int OpenPrinter(string sPrinterName, ref int iPrinterHandle)
        {
            int fsuccess = 0;
            PRINTER_DEFAULTS defaultVar;
            // A zeroed PRINTER_DEFAULTS means null datatype and devmode and zero DesiredAccess.
            defaultVar = new PRINTER_DEFAULTS();
            // Returns non-zero on success, with the handle written to iPrinterHandle.
            fsuccess = OpenPrinterA(sPrinterName, ref iPrinterHandle, ref defaultVar);
            return fsuccess;
        }


        // printer Handle 을 닫음
        public static void ClosePrinter(string sPrinterName, int iPrinterHandle)
        {
            ClosePrinter(iPrinterHandle);
        }

        // printer Handle 로 pcBuf 만큼 값을 읽어들일 수 있다.
    
         public bool readPrinter(string sPrinterName, int iPrinterHandle)
         {
             bool bResult = true;
             try
             {
                 //---------------------- 프린터 스풀러 

                 byte[] pBuf = new byte[1024];
                 int cdBuf = pBuf.Length;
                 int pNoBytesRead = 0;
                 // The handle is closed in the finally block whatever the result, so the handle
                 // cannot be reused after this call.
                 bResult = ReadPrinter(iPrinterHandle, pBuf, cdBuf, ref pNoBytesRead);
                 return bResult;
             }
             catch (Exception ex)
             {
                 Console.WriteLine(ex.ToString());
                 bResult = false;
             }
             finally
             {
                 ClosePrinter(sPrinterName, iPrinterHandle);
             }
             return bResult;
         }
        


        // printer Handle 로 printer status 를 develop (매개변수 오브젝트 이렇게 써놓고 통과된다고 보네)
        // http://www.pinvoke.net/default.aspx/Enums/PRINTER_STATUS_FLAGS.html
        public bool GetPrinter(string sPrinterName, int iPrinterHandle, ref uint uiStatus)
        {
            //Printer Info’s need to be “marshaled” as structures unmanaged code can understand.

            int cByteNeeded = 0;
            // A first call with no buffer only asks for the needed size; success here is not
            // expected.
            GetPrinter(iPrinterHandle, 6, IntPtr.Zero, 0, ref cByteNeeded);
            int lastWin32Error =
                Marshal.GetLastWin32Error();
            if (lastWin32Error == ERROR_INSUFFICIENT_BUFFER)
            {
                // When the needed size is zero even though the buffer was too small, the method
                // returns false without reading.
                if (cByteNeeded > 0)
                {
                    // Create unmanaged memory based on how big you think it should be. Be Generous!
                    IntPtr pAddr =
                        Marshal.AllocHGlobal(cByteNeeded);
                    // The result of the sized call is not checked; the Status is read from the
                    // buffer regardless.
                    GetPrinter(iPrinterHandle, 6, pAddr, cByteNeeded,
                               ref cByteNeeded);

                    PRINTER_INFO_6 pi6;
                    pi6 = (PRINTER_INFO_6)
                        Marshal.PtrToStructure(pAddr, typeof(PRINTER_INFO_6));

                    // 이거 반환을 해주자
                    uiStatus = pi6.Status;

                    // Free the memory (Because we instantiated it in this scope)
                    Marshal.FreeHGlobal(pAddr);

                    // 출력된 값을 bool 로 한번 마감해줌.
                    return true;
                }
            }
            else
                throw new Win32Exception(lastWin32Error);
            // Reached only when the size query reported zero bytes.
            return false;
        }

        // 포트 리스트를 받아냄
        public bool GetPrinterPortInfo()
        {
            bool bGetInformation = false;
            IntPtr preferredAddr = IntPtr.Zero; // 포인터의 포인터. 메모리 할당 되기 전의 주소
            IntPtr tmpAddr = IntPtr.Zero; // 메모리 할당된 이 주소로 스트럭쳐를 따온다.
            int cbBuffer = 0; // 요청된 메모리 크기
            int nEntries = 0; // 포트 갯수

            EnumPorts("", 2, preferredAddr, 0, ref cbBuffer, ref nEntries);

            try
            {

                //  Allocate a buffer of the correct size.
                preferredAddr = Marshal.AllocHGlobal(cbBuffer + 1);

                // Call the EnumPorts function.
                if (EnumPorts("", 2, preferredAddr, cbBuffer, ref cbBuffer, ref nEntries) != 0)
                {
                    //  Initialize a pointer to the offset of the returned buffer.
                    //  This will be moved along the buffer as it is parsed, too. 
                    tmpAddr = preferredAddr;
                    dPrintPortInfoList.Clear();

                    //  Parse the returned PORT_INFO_2 structures.
                    PORT_INFO_2[] pi2 = new PORT_INFO_2[nEntries];
                    for (int i = 0; i < nEntries; i++)
                    {
                        //  Store the current port information in a structure.
                        pi2[i] = (PORT_INFO_2)Marshal.PtrToStructure(tmpAddr, typeof(PORT_INFO_2));

                        //  Offset the pointer by the size of the port information.
                        tmpAddr += Marshal.SizeOf(typeof(PORT_INFO_2));

                        // 설명문 등등을 PrintPortInfo 기에 넘겨주자 
                        dPrintPortInfoList.Add(pi2[i].pPortName, new PrinterPortInfo(pi2[i].pMonitorName, pi2[i].pDescription, (int)pi2[i].fPortType));
                    }
                    // Set only after every port was stored; a throw partway through leaves some
                    // entries added and returns false.
                    bGetInformation = true;
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
            finally
            {
                if (preferredAddr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(preferredAddr);
                    preferredAddr = IntPtr.Zero;
                }
            }
            return bGetInformation;
        }

        // cs 도 Dictionary 로 받아오므로 iterator 를 따로 만들어줌. Key - PortName, Value - Port info
        public PrinterPortInfo GetSelectPortInfo(string sPortName)
        {
            // The indexer throws KeyNotFoundException for a port not loaded by GetPrinterPortInfo.
            return dPrintPortInfoList[sPortName];
        }

    }
}
