/*
 * Tests three things: the settings round trip through the form, the handling of a blank or corrupt
 * settings file, and the logo copy with its raster encoding on the ticket. Each test runs in its
 * own temporary working directory set up by EnDirectorioTemporal, while ConfigManager's files live
 * under CarpetaConfig.
 */
using System.Drawing.Imaging;

namespace TicketPOS.Tests;

public class ConfiguracionTests : EnDirectorioTemporal
{
    /// <summary>
    /// Finds a control by the Name that AgregarCampo or the designer gave it, searching nested
    /// containers; Single fails the test when the name matches no control or more than one.
    /// </summary>
    private static T Campo<T>(Form form, string nombre) where T : Control
    {
        return (T)form.Controls.Find(nombre, true).Single();
    }

    [Fact]
    public void LaVentanaMuestraLoGuardadoYGuardaLoEditado()
    {
        ConfigManager.Guardar(new TicketData
        {
            NombreEmpresa = "Academia Ñandú",
            NumeroRecibo = 12,
            Valor = 35000m,
            ImpresoraSeleccionada = "POS-80",
            AnchoTicket = 58
        });

        using (var form = new FormPrincipal())
        {
            // Showing the form raises Load, and Load is what fills the inputs from the settings
            // just saved.
            form.Show();
            Assert.Equal("Academia Ñandú", Campo<TextBox>(form, "txtNombreEmpresa").Text);
            Assert.Equal(12m, Campo<NumericUpDown>(form, "numNumeroRecibo").Value);
            Assert.Equal(35000m, Campo<NumericUpDown>(form, "numValor").Value);
            Assert.Equal("POS-80", Campo<ComboBox>(form, "cmbImpresora").SelectedItem);
            Assert.Equal(58, Campo<ComboBox>(form, "cmbAnchoTicket").SelectedItem);

            Campo<TextBox>(form, "txtNombreCliente").Text = "Ana Pérez";
            Campo<Button>(form, "btnGuardar").PerformClick();
        }

        // Read back after the form is disposed, so only what btnGuardar wrote counts; the fields
        // that were not edited must come back unchanged alongside the edited one.
        TicketData guardado = ConfigManager.Cargar();
        Assert.Equal("Ana Pérez", guardado.NombreCliente);
        Assert.Equal("Academia Ñandú", guardado.NombreEmpresa);
        Assert.Equal(12, guardado.NumeroRecibo);
        Assert.Equal("POS-80", guardado.ImpresoraSeleccionada);
        Assert.Equal(58, guardado.AnchoTicket);
    }

    [Theory]
    [InlineData("  \n")]
    [InlineData("{\0\0\0")]
    public void UnaConfiguracionVaciaOCorruptaDaValoresPorDefectoYSeBorra(string contenido)
    {
        string ruta = Path.Combine(CarpetaConfig, "config.json");
        Directory.CreateDirectory(CarpetaConfig);
        File.WriteAllText(ruta, contenido);

        TicketData config = ConfigManager.Cargar();

        // The defaults 1 and 80 are expected whether the file holds only whitespace or a brace
        // followed by NUL characters.
        Assert.Equal(1, config.NumeroRecibo);
        Assert.Equal(80, config.AnchoTicket);
        Assert.False(File.Exists(ruta));
    }

    [Theory]
    [InlineData(80, 64, 256)]
    [InlineData(58, 48, 192)]
    public void ElLogoSeCopiaYAbreElReciboComoRaster(int anchoTicket, int anchoBytes, int alto)
    {
        // A white 600×300 image with a black rectangle covering rows 50 to 249 and columns 100 to
        // 499.
        using (var imagen = new Bitmap(600, 300))
        using (Graphics g = Graphics.FromImage(imagen))
        {
            g.Clear(Color.White);
            g.FillRectangle(Brushes.Black, 100, 50, 400, 200);
            imagen.Save("mi-logo.png", ImageFormat.Png);
        }

        string ruta = ConfigManager.CopyLogoToAppFolder("mi-logo.png");
        Assert.Equal(Path.Combine(CarpetaConfig, "logos", "logo.png"), ruta);
        Assert.Equal(File.ReadAllBytes("mi-logo.png"), File.ReadAllBytes(ruta));

        byte[] ticket = PrinterManager.GenerateTicket(new TicketData { RutaLogo = ruta, AnchoTicket = anchoTicket });

        // INIT, ESC t, centrado y luego GS v 0 con el ancho en bytes y el alto en puntos.
        byte[] cabecera = { 0x1D, 0x76, 0x30, 0x00, (byte)anchoBytes, 0, (byte)(alto % 256), (byte)(alto / 256) };
        // Width 80 gives 64 bytes, or 512 dots; the 600×300 logo scaled to 512 wide is 256 high,
        // written as yL 0 and yH 1. Width 58 gives 48 bytes, 384 dots and 192 rows.
        Assert.Equal(cabecera, ticket.Skip(8).Take(8));
        // La fila de arriba es blanca, la del medio cruza el rectángulo negro, y el salto de línea
        // sigue a la última fila.
        byte[] raster = ticket.Skip(16).Take(anchoBytes * alto).ToArray();
        Assert.All(raster.Take(anchoBytes), b => Assert.Equal(0, b));
        // Row alto/2 (128 or 96 of the scaled image) falls inside the rectangle, and a set bit
        // marks a black dot, so a fully black byte must appear in that row.
        Assert.Contains((byte)0xFF, raster.Skip(alto / 2 * anchoBytes).Take(anchoBytes));
        Assert.Equal(0x0A, ticket[16 + anchoBytes * alto]);
    }
}
