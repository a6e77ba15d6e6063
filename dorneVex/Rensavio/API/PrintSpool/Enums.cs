using System;
using System.Runtime.InteropServices;

namespace Rensavio.API.PrintSpool
{
    /// <summary>
    /// Managed mirror of Win32 JOB_INFO_1. The fields must stay in this order for sequential
    /// marshaling, and CharSet.Auto marshals the strings as Unicode on Windows NT.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct JOB_INFO_1
    {
        public uint JobId;					// Uniqe identifier for each print job
        public string pPrinterName;			// The printer the job is on.
        public string pMachineName;
        public string pUserName;			// Who sent the print job
        public string pDocument;			// The document name.
        public string pDatatype;			// The file type of the document.
        public string pStatus;				// The current status of the print job;
        public uint Status;					// The value of the status, as defined by the PRINTJOBSTATUS flags.
        public uint Priority;				// The priority of the print job.
        public uint Position;				// The position of the print job in the queue.
        public uint TotalPages;				// The total number of pages in the print job.
        public uint PagesPrinted;			// The number of pages already printed.
        public SYSTEMTIME Submitted;		// The time when the job was sent to the printer.
    }

    /// <summary>
    /// Bit values of the winspool JOB_STATUS_* flags. A job can carry several at once, so test them
    /// with a bitwise AND rather than equality.
    /// </summary>
    [Flags]
    public enum JOBSTATUS
    {
        JOB_STATUS_PAUSED = 0x00000001,
        JOB_STATUS_ERROR = 0x00000002,
        JOB_STATUS_DELETING = 0x00000004,
        JOB_STATUS_SPOOLING = 0x00000008,
        JOB_STATUS_PRINTING = 0x00000010,
        JOB_STATUS_OFFLINE = 0x00000020,
        JOB_STATUS_PAPEROUT = 0x00000040,
        JOB_STATUS_PRINTED = 0x00000080,
        JOB_STATUS_DELETED = 0x00000100,
        JOB_STATUS_BLOCKED_DEVQ = 0x00000200,
        JOB_STATUS_USER_INTERVENTION = 0x00000400,
        JOB_STATUS_RESTART = 0x00000800,
        JOB_STATUS_COMPLETE = 0x00001000,
        JOB_STATUS_RETAINED = 0x00002000,
        JOB_STATUS_RENDERING_LOCALLY = 0x00004000
    }

    /// <summary>
    /// Command codes for SetJob; the numbers must match winspool's JOB_CONTROL_* values.
    /// </summary>
    public enum JOBCONTROL
    {
        JOB_CONTROL_PAUSE = 1,				// Pauses the job	
        JOB_CONTROL_RESUME = 2,				// Resumes the paused job
        JOB_CONTROL_CANCEL = 3,				// Cancels the job
        JOB_CONTROL_RESTART = 4,			// Restarts the job
        JOB_CONTROL_DELETE = 5,				// Deletes the job
        JOB_CONTROL_SENT_TO_PRINTER = 6,
        JOB_CONTROL_LAST_PAGE_EJECTED = 7,
        JOB_CONTROL_RETAIN = 8,
        JOB_CONTROL_RELEASE = 9
    }

    /// <summary>
    /// There are no explicit values: each member's position is its native field code, from 0 for
    /// PRINTER_NAME to 0x17 for BYTES_PRINTED, so members must not be reordered or inserted.
    /// </summary>
    public enum PRINTERJOBNOTIFICATIONTYPES
    {
        JOB_NOTIFY_FIELD_PRINTER_NAME,
        JOB_NOTIFY_FIELD_MACHINE_NAME,
        JOB_NOTIFY_FIELD_PORT_NAME,
        JOB_NOTIFY_FIELD_USER_NAME,
        JOB_NOTIFY_FIELD_NOTIFY_NAME,
        JOB_NOTIFY_FIELD_DATATYPE,
        JOB_NOTIFY_FIELD_PRINT_PROCESSOR,
        JOB_NOTIFY_FIELD_PARAMETERS,
        JOB_NOTIFY_FIELD_DRIVER_NAME,
        JOB_NOTIFY_FIELD_DEVMODE,
        JOB_NOTIFY_FIELD_STATUS,
        JOB_NOTIFY_FIELD_STATUS_STRING,
        JOB_NOTIFY_FIELD_SECURITY_DESCRIPTOR,
        JOB_NOTIFY_FIELD_DOCUMENT,
        JOB_NOTIFY_FIELD_PRIORITY,
        JOB_NOTIFY_FIELD_POSITION,
        JOB_NOTIFY_FIELD_SUBMITTED,
        JOB_NOTIFY_FIELD_START_TIME,        
        JOB_NOTIFY_FIELD_UNTIL_TIME,        
        JOB_NOTIFY_FIELD_TIME,              
        JOB_NOTIFY_FIELD_TOTAL_PAGES,       
        JOB_NOTIFY_FIELD_PAGES_PRINTED,    
        JOB_NOTIFY_FIELD_TOTAL_BYTES,        
        JOB_NOTIFY_FIELD_BYTES_PRINTED,
    }

    /// <summary>
    /// Declaration order makes PRINTER_NOTIFY_TYPE 0 and JOB_NOTIFY_TYPE 1, as in winspool.
    /// </summary>
    public enum PRINTERNOTIFICATIONTYPES
    {
        PRINTER_NOTIFY_TYPE,
        JOB_NOTIFY_TYPE
    }

    /// <summary>
    /// Bit values of winspool's PRINTER_ATTRIBUTE_* flags.
    /// </summary>
    [Flags]
    public enum PRINTERATTRIBUTES
    {
        QUEUED = 0x00000001,
        DIRECT = 0x00000002,
        DEFAULT = 0x00000004,
        SHARED = 0x00000008,
        NETWORK = 0x00000010,
        HIDDEN = 0x00000020,
        LOCAL = 0x00000040,
        ENABLE_DEVQ = 0x00000080,
        KEEPPRINTEDJOBS = 0x00000100,
        DO_COMPLETE_FIRST = 0x00000200,
        WORK_OFFLINE = 0x00000400,
        ENABLE_BIDI = 0x00000800,
        RAW_ONLY = 0x00001000,
        PUBLISHED = 0x00002000
    }

    /// <summary>
    /// Same field order as JOB_INFO_1, with signed ints of the same size. A C# struct without a
    /// StructLayout attribute is still sequential, and LPTStr marshals as Unicode on Windows NT.
    /// </summary>
    public struct JOBINFO
    {
        public int JobId;				// Uniqe identifier for each print job
        [MarshalAs(UnmanagedType.LPTStr)]
        public string pPrinterName;		// The printer the job is on.
        [MarshalAs(UnmanagedType.LPTStr)]
        public string pMachineName;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string pUserName;		// Who sent the print job
        [MarshalAs(UnmanagedType.LPTStr)]
        public string pDocument;		// The document name.
        [MarshalAs(UnmanagedType.LPTStr)]
        public string pDatatype;		// The file type of the document.
        [MarshalAs(UnmanagedType.LPTStr)]
        public string pStatus;			// The current status of the print job;
        public int Status;				// The value of the status, as defined by the PRINTJOBSTATUS flags.
        public int Priority;			// The priority of the print job.
        public int Position;			// The position of the print job in the queue.
        public int TotalPages;			// The total number of pages in the print job.
        public int PagesPrinted;		// The number of pages already printed.
        public SYSTEMTIME Submitted;	// The time when the job was sent to the printer.
    }
}
