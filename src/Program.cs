/*
 * Registers code-page encodings, without which .NET cannot create legacy single-byte code pages,
 * then runs the main form.
 */
using System;
using System.Text;

namespace TicketPOS
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            ApplicationConfiguration.Initialize();
            Application.Run(new FormPrincipal());
        }
    }
}
