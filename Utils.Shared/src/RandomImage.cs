/*
 * Draws a challenge image once, when the object is built, into a Bitmap exposed as Image; the
 * caller owns that Bitmap and releases it through Dispose. The layers are drawn in a fixed order
 * so each covers the one before: a hatched background, then the text sized to the width, warped by
 * random corner offsets and filled with a hatch brush, then gray dots scattered over the whole
 * surface. All random values come from RandomNumberGenerator.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Security.Cryptography;

namespace Utils;

/// <summary>
/// تصویر امنیتی (کپچا): متن با پیچش تصادفی روی زمینه نویزی (System.Drawing، فقط روی ویندوز)
/// </summary>
public class RandomImage : IDisposable
{
    public string Text { get; }
    public int Width { get; }
    public int Height { get; }
    public Bitmap Image { get; private set; }

    /// <summary>
    /// Image is complete when the constructor returns; width and height must be positive or the
    /// Bitmap constructor throws.
    /// </summary>
    public RandomImage(string text, int width, int height)
    {
        Text = text;
        Width = width;
        Height = height;
        GenerateImage();
    }

    private void GenerateImage()
    {
        var bitmap = new Bitmap(Width, Height);
        using var g = Graphics.FromImage(bitmap);
        g.SmoothingMode = SmoothingMode.AntiAlias;
        g.TextRenderingHint = TextRenderingHint.AntiAlias;

        var rect = new Rectangle(0, 0, Width, Height);
        using (var background = new HatchBrush(HatchStyle.SmallConfetti, Color.LightGray, Color.White))
        {
            g.FillRectangle(background, rect);
        }

        // The font size starts at the image height and drops one point per pass until the measured
        // text fits the width or the size reaches 8; a height of 40 tries 40, 39 and so on, so
        // long text can still be wider than the image at size 8.
        float fontSize = rect.Height + 1;
        Font font;
        SizeF size;
        do
        {
            fontSize--;
            font = new Font(FontFamily.GenericSansSerif, fontSize, FontStyle.Bold);
            size = g.MeasureString(Text, font);
        } while (size.Width > rect.Width && fontSize > 8);

        using (font)
        using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
        using (var path = new GraphicsPath())
        {
            path.AddString(Text, font.FontFamily, (int)font.Style, font.Size, rect, format);
            const float v = 4F;
            // Each corner moves inward by a random amount of up to a quarter of its dimension: for
            // a width of 200 the left x values fall between 0 and 49.75 and the right ones between
            // 150.25 and 200.
            PointF[] points =
            {
                new(RandomNumberGenerator.GetInt32(rect.Width) / v, RandomNumberGenerator.GetInt32(rect.Height) / v),
                new(rect.Width - RandomNumberGenerator.GetInt32(rect.Width) / v, RandomNumberGenerator.GetInt32(rect.Height) / v),
                new(RandomNumberGenerator.GetInt32(rect.Width) / v, rect.Height - RandomNumberGenerator.GetInt32(rect.Height) / v),
                new(rect.Width - RandomNumberGenerator.GetInt32(rect.Width) / v, rect.Height - RandomNumberGenerator.GetInt32(rect.Height) / v)
            };
            using var matrix = new Matrix();
            path.Warp(points, rect, matrix, WarpMode.Perspective, 0F);
            using var textBrush = new HatchBrush(HatchStyle.LargeConfetti, Color.DimGray, Color.DarkGray);
            g.FillPath(textBrush, path);
        }

        var noise = Math.Max(Width, Height);
        using (var noiseBrush = new SolidBrush(Color.Gray))
        {
            // The number of dots grows with the area: a 200x50 image gets 10000 / 30 = 333 dots,
            // and since noise / 50 + 1 is 5 for a noise of 200, each dot is 0 to 4 pixels wide and
            // high.
            for (var i = 0; i < rect.Width * rect.Height / 30; i++)
            {
                var x = RandomNumberGenerator.GetInt32(rect.Width);
                var y = RandomNumberGenerator.GetInt32(rect.Height);
                var w = RandomNumberGenerator.GetInt32(noise / 50 + 1);
                var h = RandomNumberGenerator.GetInt32(noise / 50 + 1);
                g.FillEllipse(noiseBrush, x, y, w, h);
            }
        }

        Image = bitmap;
    }

    public void Dispose()
    {
        Image?.Dispose();
        GC.SuppressFinalize(this);
    }
}
