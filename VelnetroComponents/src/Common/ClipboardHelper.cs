/*
 * Moves images and text between the application and the system clipboard. Writers clear the
 * clipboard and fill a fresh DataObject with PNG, DIB and Bitmap renditions of the same image.
 * They then publish it with copy set, so the data outlives the process. Readers try the clipboard
 * data object in a fixed preference order: PNG, DIB, a BitmapSource entry, then Bitmap. If none
 * decodes, they fall back to loading the first readable file from a file-drop list. DIB encoding
 * and decoding is delegated to DibHelper.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;


namespace Velnetro.Components.Common
{
    public static class ClipboardHelper
    {
        /// <summary>
        /// Custom format name under which PNG bytes are stored and looked up; writing and reading
        /// must use the same string.
        /// </summary>
        const string PngDataFormat = "PNG";

        public static bool TryGetImage(out ImageSource source)
        {
            // Short-circuit: the file-drop fallback runs only when no in-memory image format could
            // be decoded.
            return TryGetBestFormatImage(out source) || TryGetFromFile(out source);
        }

        public static void SetData(
            Action<DataObject, Action> clipboardDataUpdater)
        {
            if (clipboardDataUpdater == null) { throw new ArgumentNullException(nameof(clipboardDataUpdater)); }

            Clipboard.Clear();

            var data = new DataObject();
            // The clipboard is written only if the updater invokes the supplied callback; an
            // updater that never calls it leaves the clipboard cleared and empty. The callback
            // captures this DataObject, so anything added to it before the call is published.
            clipboardDataUpdater(data, () => Clipboard.SetDataObject(data, true));
        }

        public static void SetImage(BitmapSource imageSource)
        {
            if (imageSource == null) { throw new ArgumentNullException(nameof(imageSource)); }

            Clipboard.Clear();

            var data = new DataObject();
            SetImage(imageSource, data);

            Clipboard.SetDataObject(data, true);
        }

        public static void SetImage(BitmapSource imageSource, Action<DataObject> clipboardDataUpdater)
        {
            if (imageSource == null) { throw new ArgumentNullException(nameof(imageSource)); }

            Clipboard.Clear();

            var data = new DataObject();
            SetImage(imageSource, data);
            // Runs after the image formats are in place, so the updater can add further formats or
            // overwrite one of them; null skips this step.
            clipboardDataUpdater?.Invoke(data);

            Clipboard.SetDataObject(data, true);
        }

        /// <summary>
        /// Has no null check of its own and does not touch the clipboard, so it can fill a
        /// DataObject that the caller publishes later.
        /// </summary>
        public static void SetImage(BitmapSource imageSource, DataObject data)
        {
            SetImageAsPng(imageSource, data);
            SetImageAsDib(imageSource, data);

            // Bitmap is added with autoConvert true, letting consumers request compatible formats;
            // the PNG and DIB entries use false and are offered only as stored.
            data.SetData(DataFormats.Bitmap, imageSource, true);
        }

        public static void SetImageAsDib(BitmapSource imageSource, DataObject data)
        {
            var dibStream = DibHelper.Write(imageSource);
            data.SetData(DataFormats.Dib, dibStream, false);
        }

        public static void SetImageAsPng(BitmapSource imageSource, DataObject data)
        {
            var pngStream = ToPngStream(imageSource);
            data.SetData(PngDataFormat, pngStream, false);
        }

        public static async Task SetTextSafe(string text)
        {
            // Up to 10 attempts with a 100 ms pause after each failure, about one second in all;
            // if every attempt throws, the method completes without error and the text is not set.
            for (var i = 0; i < 10; i++)
            {
                try
                {
                    Clipboard.SetText(text);
                }
                catch
                {
                    await Task.Delay(100);
                    continue;
                }
                break;
            }
        }

        static bool TryGetFromFile(out ImageSource source)
        {
            if (Clipboard.ContainsFileDropList())
            {
                string[] fileNames = null;
                try
                {
                    // Any exception while reading the drop list is treated as no files.
                    var files = Clipboard.GetFileDropList();
                    if (files != null && files.Count > 0)
                    {
                        fileNames = new string[files.Count];
                        files.CopyTo(fileNames, 0);
                    }
                }
                catch
                {
                    fileNames = null;
                }
                if (fileNames != null)
                    foreach (var fileName in fileNames)
                        try
                        {
                            // Files are tried in drop-list order and the first one BitmapImage
                            // accepts wins; one that throws is skipped.
                            source = new BitmapImage(new Uri(fileName));
                            return true;
                        }
                        catch { }
            }

            source = null;
            return false;
        }

        static bool TryGetBestFormatImage(out ImageSource source)
        {
            var retrievedData = Clipboard.GetDataObject();
            if (retrievedData != null)
            {
                // Order: PNG, DIB, an entry stored under the BitmapSource type's full name, then
                // the standard Bitmap format; the last two succeed only when the stored object is
                // an InteropBitmap.
                return TryGetPngImage(retrievedData, out source)
                    || TryGetDibImage(retrievedData, out source)
                    || TryGetInteropBitmapImage(typeof(BitmapSource).FullName, retrievedData, out source)
                    || TryGetInteropBitmapImage(DataFormats.Bitmap, retrievedData, out source);
            }

            source = null;
            return false;
        }

        static bool TryGetPngImage(IDataObject retrievedData, out ImageSource source)
        {
            try
            {
                if (retrievedData.GetDataPresent(PngDataFormat))
                {
                    // Only a MemoryStream is accepted; any other payload yields null and false.
                    // The using disposes the stream once decoding ends, which is why OnLoad is
                    // needed below.
                    using (var streamData = retrievedData.GetData(PngDataFormat) as MemoryStream)
                    {
                        if (streamData != null)
                        {
                            var result = new BitmapImage();
                            result.BeginInit();

                            // According to MSDN, set the StreamSource property before setting the CacheOption property.
                            result.StreamSource = streamData;

                            // BitmapCacheOption is OnLoad. 
                            // If we don't set OnLoad, the stream cannot be closed because the operation is delayed.
                            result.CacheOption = BitmapCacheOption.OnLoad;

                            result.EndInit();

                            // If we don't freeze, a cross thread access exception occurs.
                            result.Freeze();

                            source = result;
                            return true;
                        }
                    }
                }
            }
            catch { }
            source = null;
            return false;
        }

        static bool TryGetDibImage(IDataObject retrievedData, out ImageSource source)
        {
            try
            {
                if (retrievedData.GetDataPresent(DataFormats.Dib))
                {
                    Stream stream;
                    // Unlike the PNG path, any Stream type is accepted here.
                    if ((stream = retrievedData.GetData(DataFormats.Dib) as Stream) != null)
                    {
                        source = DibHelper.Read(stream);
                        return true;
                    }
                }
            }
            catch { }
            source = null;
            return false;
        }

        static bool TryGetInteropBitmapImage(string format, IDataObject retrievedData, out ImageSource source)
        {
            try
            {
                InteropBitmap bitmap;
                if ((bitmap = retrievedData.GetData(format) as InteropBitmap) != null)
                {
                    // Returns a clone, so the caller gets its own bitmap instance.
                    source = bitmap.Clone();
                    return true;
                }
            }
            catch { }
            source = null;
            return false;
        }

        static MemoryStream ToPngStream(BitmapSource imageSource)
        {
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(imageSource));

            var result = new MemoryStream();
            encoder.Save(result);
            return result;
        }
    }
}
