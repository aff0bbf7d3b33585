/*
 * Makes a CAPTCHA: a random six-character code and a PNG of that code drawn over colored lines and
 * dots. Noise is added before the text, so the letters lie on top of it. The code and the image
 * bytes are returned together for the caller to keep and compare. The code comes from
 * RandomNumberGenerator, while colors, positions, offsets and angles come from the shared Random.
 */
using System;
using System.Linq;
using System.IO;
using System.Security.Cryptography;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Drawing;
using SixLabors.ImageSharp.Processing;
using SixLabors.ImageSharp.Formats.Png;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Drawing.Processing;
using SixLabors.Fonts;
using static SixLabors.Fonts.FontRectangle;
using SixLabors.ImageSharp.Memory;
using System.Numerics;
using SixLabors.ImageSharp.Processing.Processors.Transforms;

namespace Utils
{
    public class CaptchaGenerator
    {
        // مجموعه رنگ‌های ImageSharp
        private static readonly Color[] Colors = { Color.Black, Color.Blue, Color.Red, Color.Green, Color.Purple, Color.Brown };

        /// <summary>
        /// One instance is shared by all calls and is used for the visual noise only.
        /// </summary>
        private static readonly Random Random = new();

        public static (string captchaCode, byte[] imageBytes) GenerateCaptcha(int width = 200, int height = 80)
        {
            // تولید متن CAPTCHA
            string captchaCode = GenerateRandomCode(6);

            // ایجاد تصویر با رنگ سفید
            using var image = new Image<Rgba32>(width, height, Color.White);

            image.Mutate(ctx =>
            {
                // اضافه کردن نویز و خطوط تصادفی
                AddNoiseAndLines(ctx, width, height);

                // نوشتن متن CAPTCHA
                DrawCaptchaText(ctx, captchaCode, width, height);
            });

            // تبدیل تصویر به بایت
            using var ms = new MemoryStream();
            image.SaveAsPng(ms);
            return (captchaCode, ms.ToArray());
        }

        // تولید متن تصادفی
        private static string GenerateRandomCode(int length)
        {
            // 32 characters, leaving out I, O, 0 and 1; each position draws its own index
            // independently.
            const string chars = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
            return new string(Enumerable.Repeat(chars, length)
                .Select(s => s[RandomNumberGenerator.GetInt32(s.Length)]).ToArray());
        }

        private static void AddNoiseAndLines(IImageProcessingContext ctx, int width, int height)
        {
            // خطوط تصادفی
            for (int i = 0; i < 6; i++)
            {
                // Each of the six lines joins two random points anywhere in the image and has its
                // own color.
                var brush = new SolidBrush(Colors[Random.Next(Colors.Length)]);
                var p1 = new PointF(Random.Next(width), Random.Next(height));
                var p2 = new PointF(Random.Next(width), Random.Next(height));
                ctx.DrawLine(brush, 1, p1, p2);
            }

            // نقاط تصادفی
            for (int i = 0; i < 100; i++)
            {
                var brush = new SolidBrush(Colors[Random.Next(Colors.Length)]);
                var p1 = new PointF(Random.Next(width), Random.Next(height));
                // A one-pixel line to the diagonal neighbour draws a speck; points on the right or
                // bottom edge may fall partly outside.
                var p2 = new PointF(p1.X + 1, p1.Y + 1); // نقطه کوچک
                ctx.DrawLine(brush, 1, p1, p2);
            }
        }

        private static void DrawCaptchaText(IImageProcessingContext ctx, string text, int width, int height)
        {
            // Falls back to the first installed family when Arial is missing; with no fonts at
            // all, First throws.
            if (!SystemFonts.TryGet("Arial", out var fontFamily))
                fontFamily = SystemFonts.Families.First(); // گرفتن اولین فونت نصب شده سیستم
            Font font = fontFamily.CreateFont(45, FontStyle.Bold);

            // 🔹 محاسبه طول کل متن
            var textSize = TextMeasurer.MeasureSize(text, new RichTextOptions(font));
            // Centering example: for width 200 and a measured text width of 150, startX = (200 -
            // 150) / 2 = 25.
            float textWidth = textSize.Width;

            // 🔹 نقطه شروع طوری باشد که متن در وسط قرار بگیرد
            float startX = (width - textWidth) / 2f;

            // نوشتن جداگانه هر حرف
            foreach (char c in text)
            {
                // Each letter is measured alone, so the summed advances may differ slightly from
                // the textWidth used for centering.
                string charStr = c.ToString();

                // اندازه دقیق حرف
                var charSize = TextMeasurer.MeasureSize(charStr, new RichTextOptions(font));

                //brush
                var brush = new SolidBrush(Colors[Random.Next(Colors.Length)]);

                // 🔹 انحراف تصادفی عمودی برای هر حرف
                int verticalOffset = Random.Next(-5, 6);

                // Random.Next(-5, 6) gives -5 to 5, so each letter's center sits up to 5 pixels
                // off the middle row.
                var position = new PointF(startX, (height / 2f) + verticalOffset);

                RichTextOptions options = new RichTextOptions(font)
                {
                    Origin = position,
                    HorizontalAlignment = HorizontalAlignment.Left,
                    VerticalAlignment = VerticalAlignment.Center,
                    Dpi = 72
                };

                // Rotates by -15 to 15 whole degrees around the letter's own origin, so it tilts
                // in place instead of swinging across the image.
                Matrix3x2 transform = Matrix3x2.CreateRotation((float)(Random.Next(-15, 16) * Math.PI / 180), position);
                ctx.SetDrawingTransform(transform);

                // نوشتن حرف
                ctx.DrawText(options, charStr, brush);

                // Resetting the transform keeps this rotation from carrying over onto the next
                // letter.
                ctx.SetDrawingTransform(Matrix3x2.Identity);

                // حرکت به سمت راست برای حرف بعد
                startX += charSize.Width;
            }
        }
    }
}
