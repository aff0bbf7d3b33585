/*
 * Renders a string as a barcode PNG through BarcodeLib and returns its bytes. The short overload
 * turns the label on and centers it. Any failure in encoding or saving returns null rather than
 * throwing.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Utils.BarcodeSrc;

namespace Utils
{
    public class Barcode
    {
        public static byte[] BarcodeGenerate(string data, int imageWidth, int imageHeight)
        {
            return BarcodeGenerate(data, imageWidth, imageHeight, true, BarcodeSrc.AlignmentPositions.CENTER);
        }

        public static byte[] BarcodeGenerate(string data, int imageWidth, int imageHeight, bool includeLabel, AlignmentPositions alignment)
        {
            Image src = null;

            try
            {
                BarcodeLib b = new BarcodeLib
                {
                    IncludeLabel = includeLabel,
                    Alignment = alignment,
                };

                // Trimming drops edge spaces first; a null data throws here, the exception is
                // swallowed, and the method returns null.
                src = b.Encode(data.Trim(), imageWidth, imageHeight);

                var ms = new MemoryStream();
                // If Encode returns null, nothing is saved and an empty array is returned.
                src?.Save(ms, ImageFormat.Png);

                var res= ms.ToArray();
                return res;
            }
            catch
            {
            }
            finally
            {
                src?.Dispose();
            }

            return null;
        }


    }
}
