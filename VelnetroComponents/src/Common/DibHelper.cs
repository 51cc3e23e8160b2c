/*
 * Converts between packed DIB bytes, as stored on the clipboard, and WPF bitmaps. Read prefixes
 * the DIB with a synthesized 14-byte BITMAPFILEHEADER, so the bytes form a complete BMP file that
 * BitmapFrame can decode. Write renders the source at 32 bits per pixel through GDI+ and flips it
 * so rows run bottom-up. It then emits a 40-byte BITMAPINFOHEADER, three 4-byte channel masks and
 * the raw pixel rows. BinaryStructConverter marshals the header structs to and from bytes, so
 * their field order and packing define the byte layout.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;


namespace Velnetro.Components.Common
{
    public static class DibHelper
    {
        public static BitmapFrame Read(Stream stream)
        {
            // Reads the stream from its current position into one buffer; the info header is
            // parsed from its first bytes.
            var dibBits = new byte[stream.Length];
            stream.Read(dibBits, 0, dibBits.Length);
            var info = BinaryStructConverter.FromByteArray<BITMAPINFOHEADER>(dibBits);

            var fileHeaderSize = Marshal.SizeOf(typeof(BITMAPFILEHEADER));
            var infoHeaderSize = info.biSize;
            // BI_BITFIELDS after a 40-byte header puts its three 4-byte masks before the pixels.
            var masksSize = info.biCompression == 3 && infoHeaderSize == 40 ? 12 : 0;
            // Example: a 40-byte header with BI_BITFIELDS and biSizeImage 20000 gives 14 + 40 + 12
            // + 20000 = 20066. The pixel offset skips the file header, info header, masks and
            // biClrUsed 4-byte palette entries, here 14 + 40 + 12 + 0 = 66.
            var fileSize = fileHeaderSize + info.biSize + masksSize + info.biSizeImage;
            var fileHeader = BinaryStructConverter.ToByteArray(new BITMAPFILEHEADER()
            {
                bfType = BITMAPFILEHEADER.BM,
                bfSize = fileSize,
                bfReserved1 = 0,
                bfReserved2 = 0,
                bfOffBits = fileHeaderSize + infoHeaderSize + masksSize + info.biClrUsed * 4
            });

            var bitmapStream = new MemoryStream();
            // The file header must precede the DIB bytes, and the stream is rewound so BitmapFrame
            // decodes from the start.
            bitmapStream.Write(fileHeader, 0, fileHeaderSize);
            bitmapStream.Write(dibBits, 0, dibBits.Length);
            bitmapStream.Seek(0, SeekOrigin.Begin);
            return BitmapFrame.Create(bitmapStream);
        }

        public static void Write(BitmapSource source, Stream stream)
        {
            if (source == null) { throw new ArgumentNullException(nameof(source)); }
            if (stream == null) { throw new ArgumentNullException(nameof(stream)); }

            var bitmapSource = new FormatConvertedBitmap();
            bitmapSource.BeginInit();
            bitmapSource.Source = source;
            // Normalizes any input pixel format to 32-bit BGRA before its bytes are copied into a
            // GDI+ bitmap.
            bitmapSource.DestinationFormat = PixelFormats.Bgra32;
            bitmapSource.EndInit();

            // get data
            byte[] dataArray;
            var width = source.PixelWidth;
            var height = source.PixelHeight;
            using (var sourceImage = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb))
            {
                using (var g = Graphics.FromImage(sourceImage))
                using (var bitmap = GetBitmap(bitmapSource))
                {
                    g.DrawImage(bitmap, new Rectangle(0, 0, sourceImage.Width, sourceImage.Height));
                }
                // Rotating 180 degrees and then flipping horizontally amounts to a vertical flip,
                // putting the bottom row first, as a DIB with positive biHeight requires.
                sourceImage.RotateFlip(RotateFlipType.Rotate180FlipX);
                // At 32 bpp the stride is width * 4, so a 3x2 image yields 24 bytes of pixel data.
                dataArray = GetImageData(sourceImage, out int stride);
            }

            //write header
            var info = BinaryStructConverter.ToByteArray(new BITMAPINFOHEADER()
            {
                biSize = Marshal.SizeOf(typeof(BITMAPINFOHEADER)),
                biWidth = width,
                biHeight = height,
                biPlanes = 1,
                biBitCount = 32,
                biCompression = 3,
                biSizeImage = dataArray.Length,
                biXPelsPerMeter = 0,
                biYPelsPerMeter = 0,
                biClrUsed = 0,
                biClrImportant = 0
            });
            // Compression 3 (BI_BITFIELDS) means the three masks written below follow the header;
            // Read adds the same 12 bytes when it sees this value.
            stream.Write(info, 0, info.Length);

            // Each RGBQUAD with a single channel byte set serves as that channel's 4-byte mask,
            // written in red, green, blue order.
            var red = BinaryStructConverter.ToByteArray(new RGBQUAD() { rgbRed = 0xff });
            stream.Write(red, 0, red.Length);

            var green = BinaryStructConverter.ToByteArray(new RGBQUAD() { rgbGreen = 0xff });
            stream.Write(green, 0, green.Length);

            var blue = BinaryStructConverter.ToByteArray(new RGBQUAD() { rgbBlue = 0xff });
            stream.Write(blue, 0, blue.Length);

            stream.Write(dataArray, 0, dataArray.Length);
        }

        public static MemoryStream Write(BitmapSource source)
        {
            var result = new MemoryStream();
            Write(source, result);
            return result;
        }

        static Bitmap GetBitmap(BitmapSource source)
        {
            var result = new Bitmap(source.PixelWidth, source.PixelHeight, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            var bd = result.LockBits(new Rectangle(System.Drawing.Point.Empty, result.Size), ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            // Int32Rect.Empty copies the whole image into a buffer of locked height times stride.
            // The caller must dispose the returned bitmap.
            source.CopyPixels(Int32Rect.Empty, bd.Scan0, bd.Height * bd.Stride, bd.Stride);
            result.UnlockBits(bd);
            return result;
        }

        static byte[] GetImageData(Bitmap sourceImage, out int stride)
        {
            var sourceData = sourceImage.LockBits(
                    new Rectangle(0, 0, sourceImage.Width, sourceImage.Height),
                    ImageLockMode.ReadOnly,
                    sourceImage.PixelFormat);

            stride = sourceData.Stride;
            // Copies stride * height bytes, including any row padding, before releasing the lock.
            var sourceBuffer = new byte[stride * sourceImage.Height];
            Marshal.Copy(sourceData.Scan0, sourceBuffer, 0, sourceBuffer.Length);
            sourceImage.UnlockBits(sourceData);
            return sourceBuffer;
        }

        #region structure

        static class BinaryStructConverter
        {
            public static T FromByteArray<T>(byte[] bytes) where T : struct
            {
                var ptr = IntPtr.Zero;
                try
                {
                    var size = Marshal.SizeOf(typeof(T));
                    ptr = Marshal.AllocHGlobal(size);
                    // Copies only the first SizeOf(T) bytes; a shorter array makes Marshal.Copy
                    // throw. The unmanaged buffer is freed in finally either way.
                    Marshal.Copy(bytes, 0, ptr, size);
                    var obj = Marshal.PtrToStructure(ptr, typeof(T));
                    return (T)obj;
                }
                finally
                {
                    if (ptr != IntPtr.Zero)
                        Marshal.FreeHGlobal(ptr);
                }
            }

            public static byte[] ToByteArray<T>(T obj) where T : struct
            {
                var ptr = IntPtr.Zero;
                try
                {
                    var size = Marshal.SizeOf(typeof(T));
                    ptr = Marshal.AllocHGlobal(size);
                    Marshal.StructureToPtr(obj, ptr, true);
                    var bytes = new byte[size];
                    Marshal.Copy(ptr, bytes, 0, size);
                    return bytes;
                }
                finally
                {
                    if (ptr != IntPtr.Zero)
                        Marshal.FreeHGlobal(ptr);
                }
            }
        }

        /// <summary>
        /// Pack = 2 keeps bfSize directly after the 2-byte bfType, giving 14 bytes; default packing
        /// would pad to 16 and shift every later field.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 2)]
        struct BITMAPFILEHEADER
        {
            public static readonly short BM = 0x4d42;

            public short bfType;
            public int bfSize;
            public short bfReserved1;
            public short bfReserved2;
            public int bfOffBits;
        }

        /// <summary>
        /// Default sequential layout of these int and short fields yields 40 bytes, the biSize that
        /// Write records.
        /// </summary>
        struct BITMAPINFOHEADER
        {
            public int biSize;
            public int biWidth;
            public int biHeight;
            public short biPlanes;
            public short biBitCount;
            public int biCompression;
            public int biSizeImage;
            public int biXPelsPerMeter;
            public int biYPelsPerMeter;
            public int biClrUsed;
            public int biClrImportant;
        }

        /// <summary>
        /// Field order blue, green, red, reserved matches the byte order of one 4-byte entry.
        /// </summary>
        struct RGBQUAD
        {
            public byte rgbBlue;
            public byte rgbGreen;
            public byte rgbRed;
            public byte rgbReserved;
        }

        #endregion
    }
}
