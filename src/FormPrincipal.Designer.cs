namespace TicketPOS;

partial class FormPrincipal
{
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.tablaCampos = new TableLayoutPanel();
        this.txtNombreEmpresa = new TextBox();
        this.txtNit = new TextBox();
        this.txtDireccion = new TextBox();
        this.txtTelefono = new TextBox();
        this.txtPaginaWeb = new TextBox();
        this.txtRutaLogo = new TextBox();
        this.btnLogo = new Button();
        this.numNumeroRecibo = new NumericUpDown();
        this.txtNombreCliente = new TextBox();
        this.txtTipoDocumento = new TextBox();
        this.txtNumeroDocumento = new TextBox();
        this.txtCelular = new TextBox();
        this.txtMatricula = new TextBox();
        this.txtConcepto = new TextBox();
        this.numValor = new NumericUpDown();
        this.txtFormaPago = new TextBox();
        this.txtRecibidoPor = new TextBox();
        this.txtNota = new TextBox();
        this.cmbImpresora = new ComboBox();
        this.cmbAnchoTicket = new ComboBox();
        this.panelBotones = new FlowLayoutPanel();
        this.btnGuardar = new Button();
        this.btnImprimir = new Button();
        ((System.ComponentModel.ISupportInitialize)(this.numNumeroRecibo)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.numValor)).BeginInit();
        this.tablaCampos.SuspendLayout();
        this.panelBotones.SuspendLayout();
        this.SuspendLayout();
        // 
        // tablaCampos: etiqueta, campo y, para el logo, su botón
        // 
        this.tablaCampos.ColumnCount = 3;
        this.tablaCampos.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150F));
        this.tablaCampos.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
        this.tablaCampos.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90F));
        this.tablaCampos.Dock = DockStyle.Fill;
        this.tablaCampos.AutoScroll = true;
        this.tablaCampos.Padding = new Padding(8);
        this.tablaCampos.Name = "tablaCampos";
        AgregarCampo("Empresa:", this.txtNombreEmpresa, "txtNombreEmpresa");
        AgregarCampo("NIT:", this.txtNit, "txtNit");
        AgregarCampo("Dirección:", this.txtDireccion, "txtDireccion");
        AgregarCampo("Teléfono:", this.txtTelefono, "txtTelefono");
        AgregarCampo("Página web:", this.txtPaginaWeb, "txtPaginaWeb");
        AgregarCampo("Logo:", this.txtRutaLogo, "txtRutaLogo");
        AgregarCampo("Recibo N°:", this.numNumeroRecibo, "numNumeroRecibo");
        AgregarCampo("Cliente:", this.txtNombreCliente, "txtNombreCliente");
        AgregarCampo("Tipo de documento:", this.txtTipoDocumento, "txtTipoDocumento");
        AgregarCampo("Número de documento:", this.txtNumeroDocumento, "txtNumeroDocumento");
        AgregarCampo("Celular:", this.txtCelular, "txtCelular");
        AgregarCampo("Matrícula:", this.txtMatricula, "txtMatricula");
        AgregarCampo("Concepto:", this.txtConcepto, "txtConcepto");
        AgregarCampo("Valor:", this.numValor, "numValor");
        AgregarCampo("Forma de pago:", this.txtFormaPago, "txtFormaPago");
        AgregarCampo("Recibido por:", this.txtRecibidoPor, "txtRecibidoPor");
        AgregarCampo("Nota:", this.txtNota, "txtNota");
        AgregarCampo("Impresora:", this.cmbImpresora, "cmbImpresora");
        AgregarCampo("Ancho del papel (mm):", this.cmbAnchoTicket, "cmbAnchoTicket");
        this.tablaCampos.RowCount++;
        this.tablaCampos.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
        // 
        // txtRutaLogo y btnLogo
        // 
        this.txtRutaLogo.ReadOnly = true;
        this.btnLogo.Name = "btnLogo";
        this.btnLogo.Text = "Buscar...";
        this.btnLogo.Dock = DockStyle.Fill;
        this.btnLogo.Click += new EventHandler(this.btnLogo_Click);
        this.tablaCampos.Controls.Add(this.btnLogo, 2, 5);
        // 
        // numNumeroRecibo y numValor
        // 
        this.numNumeroRecibo.Minimum = 1;
        this.numNumeroRecibo.Maximum = int.MaxValue;
        this.numValor.Maximum = 999999999999999;
        this.numValor.ThousandsSeparator = true;
        // 
        // cmbImpresora y cmbAnchoTicket
        // 
        this.cmbImpresora.DropDownStyle = ComboBoxStyle.DropDownList;
        this.cmbAnchoTicket.DropDownStyle = ComboBoxStyle.DropDownList;
        this.cmbAnchoTicket.Items.AddRange(new object[] { 80, 58 });
        // 
        // panelBotones
        // 
        this.panelBotones.Dock = DockStyle.Bottom;
        this.panelBotones.FlowDirection = FlowDirection.RightToLeft;
        this.panelBotones.Height = 44;
        this.panelBotones.Padding = new Padding(8);
        this.panelBotones.Name = "panelBotones";
        this.panelBotones.Controls.Add(this.btnImprimir);
        this.panelBotones.Controls.Add(this.btnGuardar);
        this.btnImprimir.Name = "btnImprimir";
        this.btnImprimir.Text = "Imprimir";
        this.btnImprimir.Width = 100;
        this.btnImprimir.Click += new EventHandler(this.btnImprimir_Click);
        this.btnGuardar.Name = "btnGuardar";
        this.btnGuardar.Text = "Guardar";
        this.btnGuardar.Width = 100;
        this.btnGuardar.Click += new EventHandler(this.btnGuardar_Click);
        // 
        // FormPrincipal
        // 
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(560, 640);
        this.Controls.Add(this.tablaCampos);
        this.Controls.Add(this.panelBotones);
        this.Name = "FormPrincipal";
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "TicketPOS - Recibos";
        this.Load += new EventHandler(this.FormPrincipal_Load);
        ((System.ComponentModel.ISupportInitialize)(this.numNumeroRecibo)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.numValor)).EndInit();
        this.tablaCampos.ResumeLayout(false);
        this.panelBotones.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Adds one row: the label in the first column and the input filling the second.
    /// </summary>
    private void AgregarCampo(string etiqueta, Control control, string nombre)
    {
        int fila = this.tablaCampos.RowCount++;
        this.tablaCampos.RowStyles.Add(new RowStyle(SizeType.AutoSize));
        this.tablaCampos.Controls.Add(new Label { Text = etiqueta, AutoSize = true, Anchor = AnchorStyles.Left }, 0, fila);
        control.Name = nombre;
        control.Dock = DockStyle.Fill;
        this.tablaCampos.Controls.Add(control, 1, fila);
    }

    private TableLayoutPanel tablaCampos;
    private TextBox txtNombreEmpresa;
    private TextBox txtNit;
    private TextBox txtDireccion;
    private TextBox txtTelefono;
    private TextBox txtPaginaWeb;
    private TextBox txtRutaLogo;
    private Button btnLogo;
    private NumericUpDown numNumeroRecibo;
    private TextBox txtNombreCliente;
    private TextBox txtTipoDocumento;
    private TextBox txtNumeroDocumento;
    private TextBox txtCelular;
    private TextBox txtMatricula;
    private TextBox txtConcepto;
    private NumericUpDown numValor;
    private TextBox txtFormaPago;
    private TextBox txtRecibidoPor;
    private TextBox txtNota;
    private ComboBox cmbImpresora;
    private ComboBox cmbAnchoTicket;
    private FlowLayoutPanel panelBotones;
    private Button btnGuardar;
    private Button btnImprimir;
}
