/*
 * Turns a TicketData into one ESC/POS byte stream for a payment receipt, and sends such a stream
 * unchanged to a Windows printer through the spooler API in winspool.drv. GenerateTicket assembles
 * the bytes from the ESCPOSCommands members, NumberToText and FormatearValor. SendToPrinter then
 * takes a printer name and those bytes. GetPOSPrinters supplies candidate printer names and
 * prefers ones that look like receipt printers. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Drawing.Printing;

namespace TicketPOS
{
    public class PrinterManager
    {
        /// <summary>
        /// The A entry points take ANSI strings, matching the CharSet and the DOCINFOA layout
        /// passed to StartDocPrinter.
        /// </summary>
        [DllImport("winspool.drv", EntryPoint = "OpenPrinterA", SetLastError = true, CharSet = CharSet.Ansi)]
        public static extern bool OpenPrinter(string szPrinter, out IntPtr hPrinter, IntPtr pd);

        [DllImport("winspool.drv", EntryPoint = "ClosePrinter")]
        public static extern bool ClosePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", EntryPoint = "StartDocPrinterA", SetLastError = true, CharSet = CharSet.Ansi)]
        public static extern bool StartDocPrinter(IntPtr hPrinter, Int32 level, [In] ref DOCINFOA di);

        [DllImport("winspool.drv", EntryPoint = "EndDocPrinter")]
        public static extern bool EndDocPrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", EntryPoint = "StartPagePrinter")]
        public static extern bool StartPagePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", EntryPoint = "EndPagePrinter")]
        public static extern bool EndPagePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", EntryPoint = "WritePrinter")]
        public static extern bool WritePrinter(IntPtr hPrinter, IntPtr pBytes, Int32 dwCount, out Int32 dwWritten);

        /// <summary>
        /// Mirrors the spooler's DOC_INFO_1 structure, which is why StartDocPrinter is called with
        /// level 1.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct DOCINFOA
        {
            [MarshalAs(UnmanagedType.LPStr)] public string pDocName;
            [MarshalAs(UnmanagedType.LPStr)] public string pOutputFile;
            [MarshalAs(UnmanagedType.LPStr)] public string pDataType;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct DOCINFOW
        {
            [MarshalAs(UnmanagedType.LPWStr)] public string pDocName;
            [MarshalAs(UnmanagedType.LPWStr)] public string pOutputFile;
            [MarshalAs(UnmanagedType.LPWStr)] public string pDataType;
        }

        /// <summary>
        /// Copies the bytes to unmanaged memory, then opens the printer, starts a document and a
        /// page, and writes the whole buffer in one call. Each End or Close call runs only if its
        /// matching Start or Open succeeded, so handles are released in reverse order. The result
        /// is true only when WritePrinter reported success, and it is false if any earlier step
        /// failed.
        /// </summary>
        public static bool SendToPrinter(string printerName, byte[] data)
        {
            IntPtr hPrinter;
            // The RAW data type makes the spooler pass the bytes to the printer untouched, so the
            // ESC/POS commands reach the device as built.
            DOCINFOA di = new()
            {
                pDocName = "Ticket POS",
                pDataType = "RAW"
            };

            bool retVal = false;
            int written = 0;

            IntPtr pUnmanagedBytes = Marshal.AllocCoTaskMem(data.Length);
            Marshal.Copy(data, 0, pUnmanagedBytes, data.Length);

            if (OpenPrinter(printerName.Normalize(), out hPrinter, IntPtr.Zero))
            {
                if (StartDocPrinter(hPrinter, 1, ref di))
                {
                    if (StartPagePrinter(hPrinter))
                    {
                        retVal = WritePrinter(hPrinter, pUnmanagedBytes, data.Length, out written);
                        EndPagePrinter(hPrinter);
                    }
                    EndDocPrinter(hPrinter);
                }
                ClosePrinter(hPrinter);
            }

            // Freed after the printer calls whether or not the printer could be opened.
            Marshal.FreeCoTaskMem(pUnmanagedBytes);
            return retVal;
        }

        /// <summary>
        /// Drops the cents by rounding down and prefixes a dollar sign with no thousands separator,
        /// so 12500.75 gives $12500.
        /// </summary>
        private static string FormatearValor(decimal valor)
        {
            string valorTruncado = Math.Floor(valor).ToString();
            return "$" + valorTruncado;
        }

        /// <summary>
        /// Tests each lowercased name by plain substring, so a name containing any of these
        /// fragments anywhere is kept, in the order the system lists them.
        /// </summary>
        public static List<string> GetPOSPrinters()
        {
            var lista = new List<string>();

            foreach (string printerName in PrinterSettings.InstalledPrinters)
            {
                string lower = printerName.ToLower();
                if (lower.Contains("pos") ||
                    lower.Contains("ticket") ||
                    lower.Contains("receipt") ||
                    lower.Contains("tm") ||
                    lower.Contains("escpos") ||
                    lower.Contains("star") ||
                    lower.Contains("bixolon"))
                {
                    lista.Add(printerName);
                }
            }

            // When nothing matched, every installed printer is offered instead, so the list is
            // empty only when no printer is installed.
            if (lista.Count == 0)
            {
                lista.AddRange(PrinterSettings.InstalledPrinters.Cast<string>());
            }

            return lista;
        }

        /// <summary>
        /// Builds the receipt top to bottom: the printer setup, an optional logo, the company
        /// header, the receipt number and date, the customer and payment fields, the total at
        /// double size, the amount in words, an optional note and the print time, then the paper
        /// feed and cut. Alignment, bold and size are printer modes that stay on until changed, so
        /// each block sets the ones it needs before its text.
        /// </summary>
        public static byte[] GenerateTicket(TicketData data)
        {
            var bytes = new List<byte>();

            bytes.AddRange(ESCPOSCommands.INIT);

            // ESC followed by 0x74 is the ESC/POS command that selects the character code table,
            // and the next byte chooses the table that later text bytes are printed with.
            bytes.AddRange(ESCPOSCommands.ESC);
            bytes.Add(0x74);
            bytes.Add(0x11);

            if (!string.IsNullOrEmpty(data.RutaLogo) && File.Exists(data.RutaLogo))
            {
                // Any failure reading, scaling or converting the logo is swallowed, so the receipt
                // still prints, only without a logo.
                try
                {
                    // The stream stays open for as long as the image is used: GDI+ may decode
                    // the image from it only when it is drawn.
                    using var stream = new FileStream(data.RutaLogo, FileMode.Open, FileAccess.Read, FileShare.Read);
                    using Image logo = Image.FromStream(stream);

                    // A 58 mm width maps to 384 dots and every other width to 512. The logo is
                    // scaled to that width and keeps its aspect ratio, so a 600 by 300 image
                    // becomes 512 by 256.
                    int anchoPx = data.AnchoTicket == 58 ? 384 : 512;
                    float relacion = (float)logo.Height / logo.Width;
                    int nuevaAlto = (int)(anchoPx * relacion);

                    using var logoCentrado = new Bitmap(logo, new Size(anchoPx, nuevaAlto));
                    byte[] logoBytes = ESCPOSCommands.ConvertImageToESCPOS(logoCentrado, anchoPx);

                    if (logoBytes.Length > 0)
                    {
                        bytes.AddRange(ESCPOSCommands.ALIGN_CENTER);
                        bytes.AddRange(logoBytes);
                        bytes.AddRange(ESCPOSCommands.LINE_FEED);
                    }
                }
                catch (Exception) { }
            }

            bytes.AddRange(ESCPOSCommands.ALIGN_CENTER);
            bytes.AddRange(ESCPOSCommands.BOLD_ON);
            bytes.AddRange(ESCPOSCommands.NORMAL_TEXT);
            bytes.AddRange(ESCPOSCommands.EncodingText(data.NombreEmpresa + "\n"));
            bytes.AddRange(ESCPOSCommands.BOLD_OFF);

            bytes.AddRange(ESCPOSCommands.EncodingText("NIT: " + data.Nit + "\n"));
            bytes.AddRange(ESCPOSCommands.EncodingText(data.Direccion + "\n"));
            bytes.AddRange(ESCPOSCommands.EncodingText("Tel: " + data.Telefono + "\n"));
            bytes.AddRange(ESCPOSCommands.EncodingText(data.PaginaWeb + "\n"));
            bytes.AddRange(ESCPOSCommands.LINE_FEED);

            bytes.AddRange(ESCPOSCommands.ALIGN_LEFT);
            // The separator is 32 characters wide for 58 mm paper and 48 for any other width.
            bytes.AddRange(ESCPOSCommands.EncodingText(new string('-', data.AnchoTicket == 58 ? 32 : 48) + "\n"));

            bytes.AddRange(ESCPOSCommands.ALIGN_CENTER);
            bytes.AddRange(ESCPOSCommands.BOLD_ON);
            // D4 pads the receipt number to at least four digits, so 7 prints as 0007 and 12345
            // stays 12345.
            bytes.AddRange(ESCPOSCommands.EncodingText($"RECIBO N° {data.NumeroRecibo:D4}\n"));
            bytes.AddRange(ESCPOSCommands.BOLD_OFF);
            // Stamped when the bytes are built, not when they reach the printer; the later
            // print-time line reads the clock again, so the two can differ in seconds.
            bytes.AddRange(ESCPOSCommands.EncodingText($"FECHA: {DateTime.Now:dd/MM/yyyy HH:mm}\n"));
            bytes.AddRange(ESCPOSCommands.LINE_FEED);

            bytes.AddRange(ESCPOSCommands.ALIGN_LEFT);
            bytes.AddRange(ESCPOSCommands.EncodingText(new string('-', data.AnchoTicket == 58 ? 32 : 48) + "\n"));

            bytes.AddRange(ESCPOSCommands.ALIGN_LEFT);
            bytes.AddRange(ESCPOSCommands.BOLD_ON);
            bytes.AddRange(ESCPOSCommands.EncodingText("CLIENTE:\n"));
            bytes.AddRange(ESCPOSCommands.BOLD_OFF);
            bytes.AddRange(ESCPOSCommands.EncodingText(data.NombreCliente + "\n"));
            bytes.AddRange(ESCPOSCommands.LINE_FEED);

            bytes.AddRange(ESCPOSCommands.BOLD_ON);
            bytes.AddRange(ESCPOSCommands.EncodingText("DOCUMENTO:\n"));
            bytes.AddRange(ESCPOSCommands.BOLD_OFF);
            bytes.AddRange(ESCPOSCommands.EncodingText(data.TipoDocumento + " " + data.NumeroDocumento + "\n"));
            bytes.AddRange(ESCPOSCommands.LINE_FEED);

            bytes.AddRange(ESCPOSCommands.BOLD_ON);
            bytes.AddRange(ESCPOSCommands.EncodingText("CEL:\n"));
            bytes.AddRange(ESCPOSCommands.BOLD_OFF);
            bytes.AddRange(ESCPOSCommands.EncodingText(data.Celular + "\n"));
            bytes.AddRange(ESCPOSCommands.LINE_FEED);

            bytes.AddRange(ESCPOSCommands.BOLD_ON);
            bytes.AddRange(ESCPOSCommands.EncodingText("MATRICULA:\n"));
            bytes.AddRange(ESCPOSCommands.BOLD_OFF);
            bytes.AddRange(ESCPOSCommands.EncodingText(data.Matricula + "\n"));
            bytes.AddRange(ESCPOSCommands.LINE_FEED);

            bytes.AddRange(ESCPOSCommands.BOLD_ON);
            bytes.AddRange(ESCPOSCommands.EncodingText("CONCEPTO:\n"));
            bytes.AddRange(ESCPOSCommands.BOLD_OFF);
            bytes.AddRange(ESCPOSCommands.EncodingText(data.Concepto + "\n"));
            bytes.AddRange(ESCPOSCommands.LINE_FEED);

            bytes.AddRange(ESCPOSCommands.BOLD_ON);
            bytes.AddRange(ESCPOSCommands.EncodingText("VALOR:\n"));
            bytes.AddRange(ESCPOSCommands.BOLD_OFF);
            bytes.AddRange(ESCPOSCommands.EncodingText(FormatearValor(data.Valor) + "\n"));
            bytes.AddRange(ESCPOSCommands.LINE_FEED);

            bytes.AddRange(ESCPOSCommands.BOLD_ON);
            bytes.AddRange(ESCPOSCommands.EncodingText("FORMA DE PAGO:\n"));
            bytes.AddRange(ESCPOSCommands.BOLD_OFF);
            bytes.AddRange(ESCPOSCommands.EncodingText(data.FormaPago + "\n"));
            bytes.AddRange(ESCPOSCommands.LINE_FEED);

            // No alignment command comes before this separator, so it keeps the left alignment set
            // before the CLIENTE block.
            bytes.AddRange(ESCPOSCommands.EncodingText(new string('-', data.AnchoTicket == 58 ? 32 : 48) + "\n"));

            bytes.AddRange(ESCPOSCommands.ALIGN_CENTER);
            bytes.AddRange(ESCPOSCommands.BOLD_ON);
            // Double size covers only the heading and the amount, with NORMAL_TEXT sent straight
            // after them.
            bytes.AddRange(ESCPOSCommands.FONT_SIZE_2X);
            bytes.AddRange(ESCPOSCommands.EncodingText("TOTAL PAGADO\n"));
            bytes.AddRange(ESCPOSCommands.EncodingText(FormatearValor(data.Valor) + "\n"));
            bytes.AddRange(ESCPOSCommands.NORMAL_TEXT);
            bytes.AddRange(ESCPOSCommands.BOLD_OFF);
            bytes.AddRange(ESCPOSCommands.LINE_FEED);

            bytes.AddRange(ESCPOSCommands.ALIGN_LEFT);
            bytes.AddRange(ESCPOSCommands.EncodingText(new string('-', data.AnchoTicket == 58 ? 32 : 48) + "\n"));

            bytes.AddRange(ESCPOSCommands.BOLD_ON);
            bytes.AddRange(ESCPOSCommands.EncodingText("EN LETRAS:\n"));
            bytes.AddRange(ESCPOSCommands.BOLD_OFF);
            // The cast drops the cents in the same way as FormatearValor for non-negative amounts,
            // so 1250.90 prints as MIL DOSCIENTOS CINCUENTA PESOS.
            bytes.AddRange(ESCPOSCommands.EncodingText(NumberToText.Convert((long)data.Valor) + " PESOS\n"));
            bytes.AddRange(ESCPOSCommands.LINE_FEED);

            bytes.AddRange(ESCPOSCommands.BOLD_ON);
            bytes.AddRange(ESCPOSCommands.EncodingText("RECIBIDO POR:\n"));
            bytes.AddRange(ESCPOSCommands.BOLD_OFF);
            bytes.AddRange(ESCPOSCommands.EncodingText(data.RecibidoPor + "\n"));
            bytes.AddRange(ESCPOSCommands.LINE_FEED);

            // The note block, label included, appears only when Nota has text.
            if (!string.IsNullOrEmpty(data.Nota))
            {
                bytes.AddRange(ESCPOSCommands.BOLD_ON);
                bytes.AddRange(ESCPOSCommands.EncodingText("NOTA:\n"));
                bytes.AddRange(ESCPOSCommands.BOLD_OFF);
                bytes.AddRange(ESCPOSCommands.EncodingText(data.Nota + "\n"));
                bytes.AddRange(ESCPOSCommands.LINE_FEED);
            }

            bytes.AddRange(ESCPOSCommands.ALIGN_CENTER);
            bytes.AddRange(ESCPOSCommands.EncodingText($"FECHA IMPRESO:\n{DateTime.Now:dd/MM/yyyy HH:mm:ss}\n"));
            bytes.AddRange(ESCPOSCommands.LINE_FEED);

            // Extra blank lines advance the paper so the last printed text clears the cutter
            // before CUT_PAPER.
            bytes.AddRange(ESCPOSCommands.LINE_FEED);
            bytes.AddRange(ESCPOSCommands.LINE_FEED);
            bytes.AddRange(ESCPOSCommands.LINE_FEED);
            bytes.AddRange(ESCPOSCommands.CUT_PAPER);

            return [.. bytes];
        }
    }
}
