/*
 * Lets the user edit the stored receipt data and print it. On load, ConfigManager.Cargar fills
 * every input and PrinterManager supplies the printer list. ObtenerDatos reads the inputs back
 * into a new TicketData, which Guardar persists and which printing turns into bytes with
 * GenerateTicket before SendToPrinter. The receipt number lives both in its numeric input and in
 * the saved settings, and it advances only after SendToPrinter reports success.
 */
namespace TicketPOS;

/// <summary>
/// The program's only screen: one input per TicketData field, filled from the saved settings on
/// open, with buttons to save them, choose the logo and print the receipt.
/// </summary>
public partial class FormPrincipal : Form
{
    public FormPrincipal()
    {
        InitializeComponent();
    }

    private void FormPrincipal_Load(object sender, EventArgs e)
    {
        TicketData config = ConfigManager.Cargar();

        txtNombreEmpresa.Text = config.NombreEmpresa;
        txtNit.Text = config.Nit;
        txtDireccion.Text = config.Direccion;
        txtTelefono.Text = config.Telefono;
        txtPaginaWeb.Text = config.PaginaWeb;
        txtRutaLogo.Text = config.RutaLogo;
        numNumeroRecibo.Value = config.NumeroRecibo;
        txtNombreCliente.Text = config.NombreCliente;
        txtTipoDocumento.Text = config.TipoDocumento;
        txtNumeroDocumento.Text = config.NumeroDocumento;
        txtCelular.Text = config.Celular;
        txtMatricula.Text = config.Matricula;
        txtConcepto.Text = config.Concepto;
        numValor.Value = config.Valor;
        txtFormaPago.Text = config.FormaPago;
        txtRecibidoPor.Text = config.RecibidoPor;
        txtNota.Text = config.Nota;

        // La impresora guardada queda seleccionada solo si sigue en la lista.
        cmbImpresora.Items.AddRange(PrinterManager.GetPOSPrinters().ToArray());
        // IndexOf gives -1 for a name that is not in the list, and -1 clears the selection, which
        // ObtenerDatos then records as an empty printer name.
        cmbImpresora.SelectedIndex = cmbImpresora.Items.IndexOf(config.ImpresoraSeleccionada);
        // Any stored width other than 58 becomes 80. The value is boxed as an int to match the int
        // items the designer adds, so that SelectedItem finds it among them.
        cmbAnchoTicket.SelectedItem = config.AnchoTicket == 58 ? 58 : 80;
    }

    /// <summary>
    /// Builds a fresh snapshot from the inputs on every call, so it always reflects what is on
    /// screen. The width cast relies on Load having selected 58 or 80, since the drop-down list
    /// does not accept typed text.
    /// </summary>
    private TicketData ObtenerDatos()
    {
        return new TicketData
        {
            NombreEmpresa = txtNombreEmpresa.Text,
            Nit = txtNit.Text,
            Direccion = txtDireccion.Text,
            Telefono = txtTelefono.Text,
            PaginaWeb = txtPaginaWeb.Text,
            RutaLogo = txtRutaLogo.Text,
            NumeroRecibo = (int)numNumeroRecibo.Value,
            NombreCliente = txtNombreCliente.Text,
            TipoDocumento = txtTipoDocumento.Text,
            NumeroDocumento = txtNumeroDocumento.Text,
            Celular = txtCelular.Text,
            Matricula = txtMatricula.Text,
            Concepto = txtConcepto.Text,
            Valor = numValor.Value,
            FormaPago = txtFormaPago.Text,
            RecibidoPor = txtRecibidoPor.Text,
            Nota = txtNota.Text,
            ImpresoraSeleccionada = cmbImpresora.SelectedItem as string ?? "",
            AnchoTicket = (int)cmbAnchoTicket.SelectedItem
        };
    }

    private void btnGuardar_Click(object sender, EventArgs e)
    {
        ConfigManager.Guardar(ObtenerDatos());
    }

    private void btnLogo_Click(object sender, EventArgs e)
    {
        using (var dialogo = new OpenFileDialog())
        {
            dialogo.Title = "Seleccionar logo";
            dialogo.Filter = "Imágenes|*.png;*.jpg;*.jpeg;*.bmp;*.gif|Todos los archivos|*.*";
            if (dialogo.ShowDialog(this) == DialogResult.OK)
            {
                // The box receives the path of the copy made by ConfigManager, not the path of the
                // file the user picked; cancelling the dialog leaves the box unchanged.
                txtRutaLogo.Text = ConfigManager.CopyLogoToAppFolder(dialogo.FileName);
            }
        }
    }

    private void btnImprimir_Click(object sender, EventArgs e)
    {
        TicketData datos = ObtenerDatos();
        // Saving before printing keeps the entered data even when the print fails.
        ConfigManager.Guardar(datos);

        byte[] ticket = PrinterManager.GenerateTicket(datos);
        if (PrinterManager.SendToPrinter(datos.ImpresoraSeleccionada, ticket))
        {
            // El siguiente recibo lleva el número siguiente.
            numNumeroRecibo.Value++;
            // Saved again so that the incremented number is what the next Load shows; for example,
            // receipt 12 prints and the settings then hold 13.
            ConfigManager.Guardar(ObtenerDatos());
            MessageBox.Show(this, "Recibo impreso correctamente.", "TicketPOS", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        else
        {
            MessageBox.Show(this, "No se pudo imprimir el recibo. Revise la impresora seleccionada.", "TicketPOS", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
