using System.Text;

namespace TicketPOS.Tests;

/// <summary>
/// Needs the CUPS queues of stubs/impresoras.sh; stubs/winspool.c writes each job to
/// impresiones/&lt;printer&gt; in the working directory.
/// </summary>
public class ImpresionTests : EnDirectorioTemporal
{
    // ISO-8859-1 maps each byte to one char, so byte sequences can be searched as text.
    private static string Bytes(byte[] datos) => Encoding.GetEncoding("iso-8859-1").GetString(datos);

    [Fact]
    public void SoloSeListanLasImpresorasDeRecibos()
    {
        List<string> impresoras = PrinterManager.GetPOSPrinters();

        Assert.Contains("POS-80", impresoras);
        Assert.DoesNotContain("Oficina-Laser", impresoras);
    }

    [Fact]
    public void ElReciboLlegaIntactoALaImpresora()
    {
        byte[] ticket = PrinterManager.GenerateTicket(new TicketData { NumeroRecibo = 7, Valor = 1250100m });

        Assert.True(PrinterManager.SendToPrinter("POS-80", ticket));

        byte[] impreso = File.ReadAllBytes(Path.Combine("impresiones", "POS-80"));
        Assert.Equal(ticket, impreso);
        string texto = Bytes(impreso);
        // N° en la página de códigos 858: el signo de grado es 0xF8.
        Assert.Contains("RECIBO N\xF8 0007\n", texto);
        Assert.Contains("$1250100\n", texto);
        Assert.Contains("UN MILLON DOSCIENTOS CINCUENTA MIL CIEN PESOS\n", texto);
        Assert.DoesNotContain("NOTA:", texto);
        Assert.EndsWith(Bytes(ESCPOSCommands.CUT_PAPER), texto);

        byte[] conNota = PrinterManager.GenerateTicket(new TicketData { Nota = "Pago parcial" });
        Assert.Contains("NOTA:\n" + Bytes(ESCPOSCommands.BOLD_OFF) + "Pago parcial\n", Bytes(conNota));
    }

    [Fact]
    public void UnaImpresoraQueNoExisteNoImprimeNada()
    {
        Assert.False(PrinterManager.SendToPrinter("Impresora-Inexistente", ESCPOSCommands.INIT));
        Assert.False(File.Exists(Path.Combine("impresiones", "Impresora-Inexistente")));
    }
}
