/*
 * Stand-in for the Windows spooler (winspool.drv), as libwinspool.drv.so, answering from CUPS.
 * Only the calls that PrinterSpooler makes: EnumPrinters (level 2), EnumPortsA (level 2),
 * GetDefaultPrinter, SetDefaultPrinter, OpenPrinter, GetPrinter (level 6), ReadPrinter,
 * ClosePrinter and AddPrinterConnection. Strings are UTF-8, as Mono marshals them here.
 * A CUPS queue is a printer; its device URI is its port.
 */
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <cups/cups.h>

#define ERROR_INVALID_HANDLE 6
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_INVALID_LEVEL 124
#define ERROR_INVALID_PRINTER_NAME 1801
#define ERROR_PRINTER_ALREADY_EXISTS 1802
#define PRINTER_STATUS_PAUSED 0x00000001
#define PRINTER_STATUS_PRINTING 0x00000400
#define PORT_TYPE_WRITE 1
#define MAX_HANDLES 64

typedef struct
{
    char *pServerName, *pPrinterName, *pShareName, *pPortName, *pDriverName, *pComment, *pLocation;
    void *pDevMode;
    char *pSepFile, *pPrintProcessor, *pDatatype, *pParameters;
    void *pSecurityDescriptor;
    uint32_t Attributes, Priority, DefaultPriority, StartTime, UntilTime, Status, cJobs, AveragePPM;
} PRINTER_INFO_2;

typedef struct
{
    char *pPortName, *pMonitorName, *pDescription;
    int32_t fPortType, Reserved;
} PORT_INFO_2;

static char *s_arrHandle[MAX_HANDLES];

static const char *option(cups_dest_t *pDest, const char *sName)
{
    const char *sValue = cupsGetOption(sName, pDest->num_options, pDest->options);
    return sValue ? sValue : "";
}

static uint32_t queueStatus(cups_dest_t *pDest)
{
    int nState = atoi(option(pDest, "printer-state"));
    if (nState == IPP_PSTATE_STOPPED)
        return PRINTER_STATUS_PAUSED;
    return nState == IPP_PSTATE_PROCESSING ? PRINTER_STATUS_PRINTING : 0;
}

/* Copies a string into the tail of an enumeration buffer. */
static char *packString(char **ppTail, const char *sValue)
{
    char *pOut = *ppTail;
    strcpy(pOut, sValue);
    *ppTail += strlen(sValue) + 1;
    return pOut;
}

/* Checks the caller's buffer; sets the size needed and the error when it is too small. */
static int fitsBuffer(size_t nNeeded, uint32_t cbBuf, uint32_t *pcbNeeded, uint32_t *pcReturned)
{
    *pcbNeeded = nNeeded;
    *pcReturned = 0;
    if (cbBuf < nNeeded)
    {
        errno = ERROR_INSUFFICIENT_BUFFER;
        return 0;
    }
    return 1;
}

/* The queues, leaving out lpoptions instances, in a NULL-terminated list. */
static int listQueues(cups_dest_t **ppDests, cups_dest_t ***pppQueues)
{
    int nDests = cupsGetDests(ppDests), nQueues = 0;
    *pppQueues = calloc(nDests + 1, sizeof(cups_dest_t *));
    for (int i = 0; i < nDests; i++)
        if ((*ppDests)[i].instance == NULL)
            (*pppQueues)[nQueues++] = &(*ppDests)[i];
    return nDests;
}

int EnumPrinters(int Flags, const char *Name, uint32_t Level, void *pPrinterEnum, uint32_t cbBuf, uint32_t *pcbNeeded, uint32_t *pcReturned)
{
    if (Level != 2)
    {
        errno = ERROR_INVALID_LEVEL;
        return 0;
    }
    cups_dest_t *pDests, **ppQueues;
    int nDests = listQueues(&pDests, &ppQueues), nQueues = 0;
    size_t nNeeded = 0;
    for (; nQueues < nDests && ppQueues[nQueues]; nQueues++)
    {
        cups_dest_t *pDest = ppQueues[nQueues];
        nNeeded += sizeof(PRINTER_INFO_2) + strlen(pDest->name) + strlen(option(pDest, "device-uri"))
            + strlen(option(pDest, "printer-make-and-model")) + strlen(option(pDest, "printer-info"))
            + strlen(option(pDest, "printer-location")) + 5;
    }
    int bResult = fitsBuffer(nNeeded, cbBuf, pcbNeeded, pcReturned);
    if (bResult)
    {
        PRINTER_INFO_2 *pInfo = pPrinterEnum;
        char *pTail = (char *)(pInfo + nQueues);
        memset(pInfo, 0, sizeof(PRINTER_INFO_2) * nQueues);
        for (int i = 0; i < nQueues; i++)
        {
            cups_dest_t *pDest = ppQueues[i];
            pInfo[i].pPrinterName = packString(&pTail, pDest->name);
            pInfo[i].pPortName = packString(&pTail, option(pDest, "device-uri"));
            pInfo[i].pDriverName = packString(&pTail, option(pDest, "printer-make-and-model"));
            pInfo[i].pComment = packString(&pTail, option(pDest, "printer-info"));
            pInfo[i].pLocation = packString(&pTail, option(pDest, "printer-location"));
            pInfo[i].Status = queueStatus(pDest);
        }
        *pcReturned = nQueues;
    }
    free(ppQueues);
    cupsFreeDests(nDests, pDests);
    return bResult;
}

int EnumPortsA(const char *pName, int Level, void *pPorts, uint32_t cbBuf, uint32_t *pcbNeeded, uint32_t *pcReturned)
{
    if (Level != 2)
    {
        errno = ERROR_INVALID_LEVEL;
        return 0;
    }
    cups_dest_t *pDests, **ppQueues;
    int nDests = listQueues(&pDests, &ppQueues), nPorts = 0;
    const char **arrUri = malloc(sizeof(char *) * (nDests + 1));
    size_t nNeeded = 0;
    for (int i = 0; i < nDests && ppQueues[i]; i++)
    {
        const char *sUri = option(ppQueues[i], "device-uri");
        int bSeen = 0;
        for (int j = 0; j < nPorts && !bSeen; j++)
            bSeen = strcmp(arrUri[j], sUri) == 0;
        if (bSeen || *sUri == 0)
            continue;
        arrUri[nPorts++] = sUri;
        nNeeded += sizeof(PORT_INFO_2) + 3 * (strlen(sUri) + 1);
    }
    int bResult = fitsBuffer(nNeeded, cbBuf, pcbNeeded, pcReturned);
    if (bResult)
    {
        PORT_INFO_2 *pInfo = pPorts;
        char *pTail = (char *)(pInfo + nPorts);
        for (int i = 0; i < nPorts; i++)
        {
            pInfo[i].pPortName = packString(&pTail, arrUri[i]);
            pInfo[i].pDescription = packString(&pTail, arrUri[i]);
            /* The monitor is named by the URI's scheme. */
            pInfo[i].pMonitorName = packString(&pTail, arrUri[i]);
            pInfo[i].pMonitorName[strcspn(arrUri[i], ":")] = 0;
            pInfo[i].fPortType = PORT_TYPE_WRITE;
            pInfo[i].Reserved = 0;
        }
        *pcReturned = nPorts;
    }
    free(arrUri);
    free(ppQueues);
    cupsFreeDests(nDests, pDests);
    return bResult;
}

int GetDefaultPrinter(char *pszBuffer, int *pcchBuffer)
{
    cups_dest_t *pDest = cupsGetNamedDest(CUPS_HTTP_DEFAULT, NULL, NULL);
    if (pDest == NULL)
    {
        errno = ENOENT;
        return 0;
    }
    int nNeeded = strlen(pDest->name) + 1, bResult = 0;
    if (pszBuffer == NULL || *pcchBuffer < nNeeded)
        errno = ERROR_INSUFFICIENT_BUFFER;
    else
    {
        strcpy(pszBuffer, pDest->name);
        bResult = 1;
    }
    *pcchBuffer = nNeeded;
    cupsFreeDests(1, pDest);
    return bResult;
}

/* Sends one CUPS administration request about the queue sPrinter; sDeviceUri adds that queue. */
static int adminRequest(ipp_op_t nOp, const char *sPrinter, const char *sDeviceUri, const char *sInfo)
{
    char sUri[HTTP_MAX_URI];
    httpAssembleURIf(HTTP_URI_CODING_ALL, sUri, sizeof(sUri), "ipp", NULL, "localhost", 0, "/printers/%s", sPrinter);
    ipp_t *pRequest = ippNewRequest(nOp);
    ippAddString(pRequest, IPP_TAG_OPERATION, IPP_TAG_URI, "printer-uri", NULL, sUri);
    if (sDeviceUri != NULL)
    {
        ippAddString(pRequest, IPP_TAG_PRINTER, IPP_TAG_URI, "device-uri", NULL, sDeviceUri);
        ippAddString(pRequest, IPP_TAG_PRINTER, IPP_TAG_TEXT, "printer-info", NULL, sInfo);
        ippAddBoolean(pRequest, IPP_TAG_PRINTER, "printer-is-accepting-jobs", 1);
        ippAddInteger(pRequest, IPP_TAG_PRINTER, IPP_TAG_ENUM, "printer-state", IPP_PSTATE_IDLE);
    }
    ippDelete(cupsDoRequest(CUPS_HTTP_DEFAULT, pRequest, "/admin/"));
    return cupsLastError() <= IPP_STATUS_OK_CONFLICTING;
}

int SetDefaultPrinter(const char *printerName)
{
    return printerName != NULL && adminRequest(IPP_OP_CUPS_SET_DEFAULT, printerName, NULL, NULL);
}

/* "\\server\queue" becomes the queue "queue", printing to the server's queue of that name. */
int AddPrinterConnection(const char *PrinterName)
{
    if (PrinterName == NULL || strncmp(PrinterName, "\\\\", 2) != 0 || strchr(PrinterName + 2, '\\') == NULL)
    {
        errno = ERROR_INVALID_PRINTER_NAME;
        return 0;
    }
    const char *sQueue = strchr(PrinterName + 2, '\\') + 1;
    char sServer[256], sDeviceUri[HTTP_MAX_URI];
    snprintf(sServer, sizeof(sServer), "%.*s", (int)(sQueue - 1 - (PrinterName + 2)), PrinterName + 2);
    cups_dest_t *pExisting = cupsGetNamedDest(CUPS_HTTP_DEFAULT, sQueue, NULL);
    if (pExisting != NULL || *sQueue == 0 || *sServer == 0)
    {
        cupsFreeDests(pExisting ? 1 : 0, pExisting);
        errno = pExisting ? ERROR_PRINTER_ALREADY_EXISTS : ERROR_INVALID_PRINTER_NAME;
        return 0;
    }
    httpAssembleURIf(HTTP_URI_CODING_ALL, sDeviceUri, sizeof(sDeviceUri), "ipp", NULL, sServer, 631, "/printers/%s", sQueue);
    return adminRequest(IPP_OP_CUPS_ADD_MODIFY_PRINTER, sQueue, sDeviceUri, PrinterName);
}

int OpenPrinter(const char *pPrinterName, int *phPrinter, void *pDefault)
{
    cups_dest_t *pDest = pPrinterName ? cupsGetNamedDest(CUPS_HTTP_DEFAULT, pPrinterName, NULL) : NULL;
    if (pDest == NULL)
    {
        errno = ERROR_INVALID_PRINTER_NAME;
        return 0;
    }
    cupsFreeDests(1, pDest);
    for (int i = 1; i < MAX_HANDLES; i++)
    {
        if (s_arrHandle[i] == NULL)
        {
            s_arrHandle[i] = strdup(pPrinterName);
            *phPrinter = i;
            return 1;
        }
    }
    errno = ENOMEM;
    return 0;
}

static const char *handleName(int hPrinter)
{
    if (hPrinter <= 0 || hPrinter >= MAX_HANDLES || s_arrHandle[hPrinter] == NULL)
    {
        errno = ERROR_INVALID_HANDLE;
        return NULL;
    }
    return s_arrHandle[hPrinter];
}

int ClosePrinter(int hPrinter)
{
    if (handleName(hPrinter) == NULL)
        return 0;
    free(s_arrHandle[hPrinter]);
    s_arrHandle[hPrinter] = NULL;
    return 1;
}

int GetPrinter(int hPrinter, int Level, void *pPrinter, int cbBuf, int *pcbNeeded)
{
    const char *sName = handleName(hPrinter);
    if (sName == NULL)
        return 0;
    if (Level != 6)
    {
        errno = ERROR_INVALID_LEVEL;
        return 0;
    }
    *pcbNeeded = sizeof(uint32_t);
    if (pPrinter == NULL || cbBuf < (int)sizeof(uint32_t))
    {
        errno = ERROR_INSUFFICIENT_BUFFER;
        return 0;
    }
    cups_dest_t *pDest = cupsGetNamedDest(CUPS_HTTP_DEFAULT, sName, NULL);
    if (pDest == NULL)
    {
        errno = ERROR_INVALID_PRINTER_NAME;
        return 0;
    }
    *(uint32_t *)pPrinter = queueStatus(pDest);
    cupsFreeDests(1, pDest);
    return 1;
}

/* A CUPS queue has no back channel: nothing is read. */
int ReadPrinter(int hPrinter, void *pBuf, uint32_t cbBuf, uint32_t *pNoBytesRead)
{
    if (handleName(hPrinter) == NULL)
        return 0;
    *pNoBytesRead = 0;
    return 1;
}
