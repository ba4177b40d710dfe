/*
 * Builds ESC/POS byte sequences for a thermal printer: fixed command constants, text encoded to
 * code page 858, and a logo image turned into a raster print command. ConvertImageToESCPOS first
 * flattens the image onto white and scales it down to maxWidth while keeping its aspect ratio. It
 * then thresholds the result through ConvertToBlackAndWhite and packs it with
 * GenerateImageCommands into one GS v 0 block. Both conversion paths return a fallback rather than
 * throw: an empty array for images and ASCII bytes for text.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;

namespace TicketPOS;

public class ESCPOSCommands
{
    // Comandos ESC/POS
    public static readonly byte[] ESC = { 0x1B };
    public static readonly byte[] INIT = { 0x1B, 0x40 };
    public static readonly byte[] LINE_FEED = { 0x0A };
    public static readonly byte[] CUT_PAPER = { 0x1D, 0x56, 0x00 };
    public static readonly byte[] ALIGN_LEFT = { 0x1B, 0x61, 0x00 };
    public static readonly byte[] ALIGN_CENTER = { 0x1B, 0x61, 0x01 };
    public static readonly byte[] ALIGN_RIGHT = { 0x1B, 0x61, 0x02 };
    public static readonly byte[] BOLD_ON = { 0x1B, 0x45, 0x01 };
    public static readonly byte[] BOLD_OFF = { 0x1B, 0x45, 0x00 };
    public static readonly byte[] DOUBLE_HEIGHT_ON = { 0x1B, 0x21, 0x10 };
    public static readonly byte[] DOUBLE_WIDTH_ON = { 0x1B, 0x21, 0x20 };
    public static readonly byte[] DOUBLE_SIZE_ON = { 0x1B, 0x21, 0x30 };
    public static readonly byte[] NORMAL_TEXT = { 0x1B, 0x21, 0x00 };
    public static readonly byte[] FONT_SIZE_NORMAL = { 0x1D, 0x21, 0x00 };
    public static readonly byte[] FONT_SIZE_2X = { 0x1D, 0x21, 0x11 };
    public static readonly byte[] FONT_SIZE_3X = { 0x1D, 0x21, 0x22 };

    public static byte[] ConvertImageToESCPOS(Image image, int maxWidth)
    {
        // Nota para docentes: Esta función convierte una imagen (como el logo personalizado)
        // en instrucciones que la impresora térmica puede entender.
        
        try
        {
            // Primero redimensionar la imagen y convertir a blanco y negro
            using (Bitmap original = new Bitmap(image.Width, image.Height, PixelFormat.Format32bppArgb))
            {
                using (Graphics g = Graphics.FromImage(original))
                {
                    // A new 32bpp ARGB bitmap starts fully transparent, so clearing it to white
                    // first makes transparent areas of the source end up white, which means
                    // unprinted paper.
                    g.Clear(Color.White);
                    g.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height));
                }

                // The image is only ever shrunk: one narrower than maxWidth keeps its size. For
                // example, 768x600 with maxWidth 384 gives width 384 and height (int)(600 * 0.5) =
                // 300.
                int width = original.Width > maxWidth ? maxWidth : original.Width;
                int height = (int)(original.Height * ((float)width / original.Width));
                
                // The Bitmap(Image, Size) constructor does the scaling, and thresholding runs
                // afterwards on the scaled gray levels.
                using (Bitmap resized = new Bitmap(original, new Size(width, height)))
                using (Bitmap bw = ConvertToBlackAndWhite(resized))
                {
                    return GenerateImageCommands(bw);
                }
            }
        }
        catch
        {
            // Any failure while drawing or converting yields an empty array, so callers can append
            // the result unchecked and no logo is printed.
            return new byte[0];
        }
    }

    private static Bitmap ConvertToBlackAndWhite(Bitmap original)
    {
        Bitmap result = new Bitmap(original.Width, original.Height);
        
        for (int y = 0; y < original.Height; y++)
        {
            for (int x = 0; x < original.Width; x++)
            {
                Color pixel = original.GetPixel(x, y);
                // Weighted luminance: pure red (255,0,0) gives 76 and prints black. Only values
                // above 128 become white, so exactly 128 is black.
                int gray = (int)(pixel.R * 0.3 + pixel.G * 0.59 + pixel.B * 0.11);
                Color newColor = gray > 128 ? Color.White : Color.Black;
                result.SetPixel(x, y, newColor);
            }
        }
        
        return result;
    }

    private static byte[] GenerateImageCommands(Bitmap bitmap)
    {
        List<byte> commands = new List<byte>();
        
        int width = bitmap.Width;
        int height = bitmap.Height;
        // Each raster row is padded to whole bytes. A 385-pixel-wide image needs (385+7)/8 = 49
        // bytes per row, and the x + bit < width check leaves the 7 padding bits zero (white).
        int widthBytes = (width + 7) / 8;

        // Comando GS v 0 - Imprimir imagen raster
        commands.Add(0x1D);
        commands.Add(0x76);
        commands.Add(0x30);
        commands.Add(0x00);
        // Width in bytes and height in dots are each sent low byte first, then high byte. For
        // example, height 300 is sent as 44 then 1.
        commands.Add((byte)(widthBytes % 256));
        commands.Add((byte)(widthBytes / 256));
        commands.Add((byte)(height % 256));
        commands.Add((byte)(height / 256));

        // Generar datos de imagen
        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < widthBytes * 8; x += 8)
            {
                byte data = 0;
                for (int bit = 0; bit < 8; bit++)
                {
                    if (x + bit < width)
                    {
                        Color pixel = bitmap.GetPixel(x + bit, y);
                        // Testing only the red channel is enough because ConvertToBlackAndWhite
                        // leaves every pixel pure black or pure white.
                        if (pixel.R < 128) // Negro
                        {
                            // The leftmost pixel of each group of eight goes into the most
                            // significant bit, so bit 0 sets 0x80.
                            data |= (byte)(1 << (7 - bit));
                        }
                    }
                }
                commands.Add(data);
            }
        }

        return commands.ToArray();
    }

    // Codificar texto con acentos correctamente - método genérico
    public static byte[] EncodingText(string text)
    {
        // Registering the code-pages provider makes code page 858 available on .NET Core and
        // later. If the encoding still cannot be obtained, ASCII is used instead, which replaces
        // accented and other non-ASCII characters with '?'.
        try
        {
            // Registrar proveedor de codificación
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            
            // Codificar usando la página de códigos 858 para caracteres especiales
            return Encoding.GetEncoding(858).GetBytes(text);
        }
        catch
        {
            // Fallback a ASCII básico si falla
            return Encoding.ASCII.GetBytes(text);
        }
    }
}
