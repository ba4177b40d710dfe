/*
 * Saves a TicketData settings object as indented JSON in a fixed folder, reads it back, and copies
 * a chosen logo image into a logos subfolder. Each public operation first calls
 * EnsureFoldersExist, so callers need no setup order. Errors never reach the caller. Guardar and
 * Cargar write the exception to config_error.log, and logo copying writes to logo_error.log, each
 * replacing any earlier log. Callers then get a default TicketData or the original path instead.
 */
using System;
using System.IO;
using System.Text.Json;

namespace TicketPOS;

public static class ConfigManager
{
    private static readonly string FolderPath = @"C:\Documents\TicketPOS";
    private static readonly string ConfigPath = Path.Combine(FolderPath, "config.json");
    private static readonly string LogoFolder = Path.Combine(FolderPath, "logos");

    public static void EnsureFoldersExist()
    {
        if (!Directory.Exists(FolderPath))
        {
            Directory.CreateDirectory(FolderPath);
        }
        if (!Directory.Exists(LogoFolder))
        {
            Directory.CreateDirectory(LogoFolder);
        }
    }

    public static void Guardar(TicketData config)
    {
        try
        {
            EnsureFoldersExist();
            string json = JsonSerializer.Serialize(config, new JsonSerializerOptions 
            { 
                WriteIndented = true 
            });
            // WriteAllText replaces the whole file, so each save overwrites the previous
            // configuration rather than merging with it.
            File.WriteAllText(ConfigPath, json);
        }
        catch (Exception ex)
        {
            // Log error but don't crash
            try { File.WriteAllText(Path.Combine(FolderPath, "config_error.log"), $"{DateTime.Now}: {ex}"); } catch { }
        }
    }

    public static TicketData Cargar()
    {
        try
        {
            EnsureFoldersExist();
            
            // A missing file is treated as a normal first run, so it returns defaults without
            // logging anything.
            if (!File.Exists(ConfigPath))
            {
                return new TicketData(); // Devolver por defecto
            }

            string json = File.ReadAllText(ConfigPath);
            
            // Verificar si el archivo esta corrupto (null bytes)
            if (string.IsNullOrWhiteSpace(json) || json.Contains('\0'))
            {
                 // A blank file, or one containing NUL characters, is treated as unreadable. It is
                 // deleted so that the next Guardar writes a fresh copy, and defaults are
                 // returned.
                 File.Delete(ConfigPath);
                 return new TicketData();
            }

            var result = JsonSerializer.Deserialize<TicketData>(json);
            
            // Deserialize returns null when the file holds the JSON literal null, hence the
            // fallback.
            return result ?? new TicketData();
        }
        catch (Exception ex)
        {
            // Log error
            try { File.WriteAllText(Path.Combine(FolderPath, "config_error.log"), $"{DateTime.Now}: {ex}"); } catch { }
            return new TicketData(); 
        }
    }

    public static string CopyLogoToAppFolder(string originalPath)
    {
        try
        {
            EnsureFoldersExist();
            string extension = Path.GetExtension(originalPath);
            // Every logo is stored under the same name with the source's extension. For example,
            // "C:\img\brand.PNG" becomes logos\logo.PNG, and a later logo with the same extension
            // overwrites it.
            string newFileName = "logo" + extension;
            string destinationPath = Path.Combine(LogoFolder, newFileName);

            using (FileStream source = new FileStream(originalPath, FileMode.Open, FileAccess.Read))
            using (FileStream dest = new FileStream(destinationPath, FileMode.Create, FileAccess.Write))
            {
                source.CopyTo(dest);
            }
            return destinationPath;
        }
        catch (Exception ex)
        {
            try { File.WriteAllText(Path.Combine(FolderPath, "logo_error.log"), $"{DateTime.Now}: {ex}"); } catch { }
            // On failure the user's own file path is returned, so callers can still use it even
            // though it was not copied.
            return originalPath;
        }
    }
}
