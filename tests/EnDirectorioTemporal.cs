[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TicketPOS.Tests;

/// <summary>
/// Runs each test in a new temporary working directory, which holds ConfigManager's folder and the
/// printer stand-in's impresiones/. The working directory is the whole process's, so the tests
/// never run in parallel.
/// </summary>
public abstract class EnDirectorioTemporal : IDisposable
{
    protected static readonly string CarpetaConfig = @"C:\Documents\TicketPOS";
    private readonly string anterior = Directory.GetCurrentDirectory();
    private readonly string carpeta = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    protected EnDirectorioTemporal()
    {
        Directory.CreateDirectory(carpeta);
        Directory.SetCurrentDirectory(carpeta);
    }

    public void Dispose()
    {
        Directory.SetCurrentDirectory(anterior);
        Directory.Delete(carpeta, true);
    }
}
