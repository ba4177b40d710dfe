/*
 * Stand-in for the Windows spooler (winspool.drv) and the receipt printer behind it, for Linux
 * and Mono. It is not the real spooler: it exports only the calls PrinterManager declares.
 * OpenPrinterA accepts only a printer that CUPS lists; the bytes of each RAW document go unchanged
 * to the file impresiones/<printer> under the working directory, each document replacing the last.
 * Built by src/TicketPOS.csproj as libwinspool.drv.so, which Mono loads for DllImport("winspool.drv").
 */
#include <cups/cups.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

#define CARPETA "impresiones"

typedef struct {
    char *pDocName;
    char *pOutputFile;
    char *pDataType;
} DOCINFOA;

typedef struct {
    char nombre[256];
    FILE *archivo;
} Impresora;

int OpenPrinterA(const char *szPrinter, void **hPrinter, void *pd)
{
    (void)pd;
    *hPrinter = NULL;
    if (szPrinter == NULL || strlen(szPrinter) >= sizeof(((Impresora *)0)->nombre))
        return 0;

    cups_dest_t *dests;
    int n = cupsGetDests(&dests);
    int listada = cupsGetDest(szPrinter, NULL, n, dests) != NULL;
    cupsFreeDests(n, dests);
    if (!listada)
        return 0;

    Impresora *imp = calloc(1, sizeof(Impresora));
    if (imp == NULL)
        return 0;
    strcpy(imp->nombre, szPrinter);
    *hPrinter = imp;
    return 1;
}

int ClosePrinter(void *hPrinter)
{
    Impresora *imp = hPrinter;
    if (imp == NULL)
        return 0;
    if (imp->archivo != NULL)
        fclose(imp->archivo);
    free(imp);
    return 1;
}

int StartDocPrinterA(void *hPrinter, int level, DOCINFOA *di)
{
    Impresora *imp = hPrinter;
    char ruta[512];
    (void)level;
    (void)di;
    if (imp == NULL || imp->archivo != NULL)
        return 0;
    mkdir(CARPETA, 0755);
    snprintf(ruta, sizeof ruta, "%s/%s", CARPETA, imp->nombre);
    imp->archivo = fopen(ruta, "wb");
    return imp->archivo != NULL;
}

int EndDocPrinter(void *hPrinter)
{
    Impresora *imp = hPrinter;
    if (imp == NULL || imp->archivo == NULL)
        return 0;
    int ok = fclose(imp->archivo) == 0;
    imp->archivo = NULL;
    return ok;
}

int StartPagePrinter(void *hPrinter)
{
    Impresora *imp = hPrinter;
    return imp != NULL && imp->archivo != NULL;
}

int EndPagePrinter(void *hPrinter)
{
    Impresora *imp = hPrinter;
    return imp != NULL && imp->archivo != NULL;
}

int WritePrinter(void *hPrinter, const void *pBytes, int dwCount, int *dwWritten)
{
    Impresora *imp = hPrinter;
    *dwWritten = 0;
    if (imp == NULL || imp->archivo == NULL || dwCount < 0)
        return 0;
    *dwWritten = (int)fwrite(pBytes, 1, (size_t)dwCount, imp->archivo);
    return *dwWritten == dwCount;
}
