/*
 * Carries the values for one receipt plus the chosen printer name. Defaults are empty text,
 * receipt 1, a zero amount and an 80 mm width.
 */
namespace TicketPOS
{
    public class TicketData
    {
        public string NombreEmpresa { get; set; } = "";
        public string Nit { get; set; } = "";
        public string Direccion { get; set; } = "";
        public string Telefono { get; set; } = "";
        public string PaginaWeb { get; set; } = "";
        /// <summary>
        /// An empty path or a missing file leaves the logo off.
        /// </summary>
        public string RutaLogo { get; set; } = "";
        public int NumeroRecibo { get; set; } = 1;
        public string NombreCliente { get; set; } = "";
        public string TipoDocumento { get; set; } = "";
        public string NumeroDocumento { get; set; } = "";
        public string Celular { get; set; } = "";
        public string Matricula { get; set; } = "";
        public string Concepto { get; set; } = "";
        public decimal Valor { get; set; } = 0;
        public string FormaPago { get; set; } = "";
        public string RecibidoPor { get; set; } = "";
        public string Nota { get; set; } = "";
        public string ImpresoraSeleccionada { get; set; } = "";
        /// <summary>
        /// Only 58 selects the narrow layout; any other value gets the 512-dot, 48-character one.
        /// </summary>
        public int AnchoTicket { get; set; } = 80;
    }
}
