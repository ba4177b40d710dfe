namespace TicketPOS;

/// <summary>
/// The start-up settings that .NET 8 generates for Windows Forms; net48 has none, so they are
/// written here: visual styles on and GDI+ text rendering off.
/// </summary>
internal static class ApplicationConfiguration
{
    public static void Initialize()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
    }
}
