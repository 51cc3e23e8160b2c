/*
 * Static file-system helpers for converting between relative and absolute paths and for copying a
 * directory tree recursively with a path filter. Others empty a folder, walk a directory tree
 * breadth-first and check that an output folder is usable. The rest open a file for reading with
 * short retries and find the highest number suffix among subfolder names. The methods share no
 * state, and each can be called on its own.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Velnetro.Common
{
    public static class FileHelper
    {
        /// <summary>
        /// Both arguments must be absolute paths, since new Uri throws on a relative one. Example:
        /// file C:\a\b\c.txt and folder C:\a give the folder URI C:\a\ and the relative URI
        /// b/c.txt, which becomes b\c.txt on Windows. Escaped characters such as %20 are turned
        /// back into spaces.
        /// </summary>
        public static string GetRelativePath(string filespec, string folder)
        {
            var pathUri = new Uri(filespec);
            // Folders must end in a slash
            if (!folder.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                folder += Path.DirectorySeparatorChar;
            }
            var folderUri = new Uri(folder);
            return Uri.UnescapeDataString(folderUri.MakeRelativeUri(pathUri).ToString().Replace('/', Path.DirectorySeparatorChar));
        }

        /// <summary>
        /// A null or empty path yields root itself, and a rooted path is returned as given without
        /// normalizing. Otherwise the two are combined and resolved, so root C:\x with ..\y gives
        /// C:\y.
        /// </summary>
        public static string ToFullPath(string relativeOrFullPath, string root)
        {
            if (string.IsNullOrEmpty(relativeOrFullPath))
            {
                return root;
            }
            if (Path.IsPathRooted(relativeOrFullPath))
            {
                return relativeOrFullPath;
            }
            return Path.GetFullPath(Path.Combine(root, relativeOrFullPath));
        }

        /// <summary>
        /// Скопировать каталог вместе со всеми вложенными каталогами и файлами
        /// </summary>
        /// <param name="sourceDirectory">Исходный каталог</param>
        /// <param name="targetDirectory">Итоговый каталог</param>
        public static void Copy(string sourceDirectory, string targetDirectory, Func<string, bool> filter = null)
        {
            var diSource = new DirectoryInfo(sourceDirectory);
            var diTarget = new DirectoryInfo(targetDirectory);

            CopyAll(diSource, diTarget, filter);
        }

        /// <summary>
        /// Скопировать каталог вместе со всеми вложенными каталогами и файлами
        /// </summary>
        /// <param name="source">Исходный каталог</param>
        /// <param name="target">Итоговый каталог</param>
        public static void CopyAll(DirectoryInfo source, DirectoryInfo target, Func<string, bool> filter = null)
        {
            // Creating a directory that already exists does nothing, and files already in the
            // target are overwritten.
            Directory.CreateDirectory(target.FullName);

            // Copy each file into the new directory.
            foreach (FileInfo fi in source.GetFiles())
            {
                // The filter receives the full source path of every file and subfolder, and
                // rejecting a folder skips its whole subtree.
                if (filter == null || filter(fi.FullName))
                {
                    fi.CopyTo(Path.Combine(target.FullName, fi.Name), true);
                }
            }

            // Copy each subdirectory using recursion.
            foreach (DirectoryInfo diSourceSubDir in source.GetDirectories())
            {
                if (filter == null || filter(diSourceSubDir.FullName))
                {
                    DirectoryInfo nextTargetSubDir =
                        target.CreateSubdirectory(diSourceSubDir.Name);
                    CopyAll(diSourceSubDir, nextTargetSubDir, filter);
                }
            }
        }


        /// <summary>
        /// Очистить каталог ото всех вложенных файлов и каталогов
        /// </summary>
        public static void ClearFolder(string directory, bool safeDelete = false)
        {
            // Removes everything inside the folder but keeps the folder itself. A missing folder
            // or an empty path returns without doing anything.
            if (string.IsNullOrEmpty(directory))
            {
                return;
            }
            if (!Directory.Exists(directory))
            {
                return;
            }
            var folder = new DirectoryInfo(directory);

            foreach (DirectoryInfo subfolder in folder.GetDirectories())
            {
                try
                {
                    subfolder.Delete(true);
                }
                catch
                {
                    // With safeDelete a failed deletion is swallowed and the loop goes on, so some
                    // entries may remain. Without it the first failure propagates.
                    if (!safeDelete)
                    {
                        throw;
                    }
                }
            }

            foreach (FileInfo file in folder.GetFiles())
            {
                try
                {
                    file.Delete();
                }
                catch
                {
                    if (!safeDelete)
                    {
                        throw;
                    }
                }
            }
        }

        public static void ForeachNode(string rootFolder, Func<FileSystemInfo, bool> onNode)
        {
            if (string.IsNullOrWhiteSpace(rootFolder))
            {
                return;
            }
            // The list serves as a queue: i walks forward while children are appended at the end,
            // so nodes arrive in breadth-first order, with a folder's files before its subfolders.
            // The root comes first. A folder's children are listed only after onNode has returned
            // true for it, and a false return ends the whole walk.
            var queue = new List<FileSystemInfo>();
            queue.Add(new DirectoryInfo(rootFolder));

            for (int i = 0; i < queue.Count; i++)
            {
                var fsi = queue[i];
                if (!onNode(fsi))
                {
                    break;
                }
                if (fsi is DirectoryInfo dir)
                {
                    queue.AddRange(dir.GetFiles());
                    queue.AddRange(dir.GetDirectories());
                }
            }
        }

        public enum CheckOutputFoldeResult
        {
            Success,
            FolderIsNonEmpty,
            NotExist
        }

        /// <summary>
        /// An existing folder that holds any file or subfolder gives FolderIsNonEmpty, and an
        /// existing empty folder gives Success. For a folder that does not exist, only the parent
        /// must exist: D:\out\run1 gives NotExist while D:\out is missing and Success once it
        /// exists. A blank path, or one whose parent equals it or is empty, also gives Success.
        /// </summary>
        public static CheckOutputFoldeResult CheckOutputFolder(string outPath)
        {
            if (Directory.Exists(outPath))
            {
                DirectoryInfo di = new DirectoryInfo(outPath);
                if (di.EnumerateFiles().Any() || di.EnumerateDirectories().Any())
                {
                    return CheckOutputFoldeResult.FolderIsNonEmpty;
                }
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(outPath))
                {
                    var parent = Path.GetDirectoryName(outPath);
                    if (parent != outPath && parent != string.Empty && !Directory.Exists(parent))
                    {
                        return CheckOutputFoldeResult.NotExist;
                    }
                }
            }
            return CheckOutputFoldeResult.Success;
        }

        public static async Task<FileStream> OpenReadWithWait(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                return null;
            }
            // Allows up to five retries 100 ms apart after an IOException, so there are at most
            // six attempts before the exception is rethrown. A missing file or a blank path yields
            // null instead, and the caller owns any stream that is returned.
            int retryCount = 0;
            while (true)
            {
                try
                {
                    if (!File.Exists(path))
                    {
                        return null;
                    }
                    // This constructor shares the file for reading only, so a writer that still
                    // holds the file sends the call down the IOException retry path.
                    return new FileStream(path, FileMode.Open, FileAccess.Read);
                }
                catch (IOException)
                {
                    if (retryCount < 5)
                    {
                        retryCount++;
                        await Task.Delay(100);
                        continue;
                    }
                    throw;
                }
            }
        }

        /// <summary>
        /// Reads the names of the folder's immediate subfolders, strips namePrefix, parses the rest
        /// as an int and returns the largest value, or 0 if none qualify. Example: prefix run with
        /// folders run3, run12, runx and logs gives 12. With no prefix the whole name must parse.
        /// </summary>
        public static int FindMaxNumericPostfix(string folderPath, string namePrefix)
        {
            if (string.IsNullOrWhiteSpace(folderPath) || !Directory.Exists(folderPath))
            {
                return 0;
            }
            var folders = Directory.GetDirectories(folderPath);
            if (folders == null || folders.Length == 0)
            {
                return 0;
            }
            int max = 0;
            for (int i = 0; i < folders.Length; i++)
            {
                var innerName = Path.GetFileName(folders[i]);
                string valString;
                if (string.IsNullOrEmpty(namePrefix))
                {
                    valString = innerName;
                }
                else if (innerName != null && innerName.StartsWith(namePrefix))
                {
                    valString = innerName.Substring(namePrefix.Length);
                }
                else
                {
                    continue;
                }
                if (!string.IsNullOrEmpty(valString) && int.TryParse(valString, out int val))
                {
                    // max starts at 0, so negative suffixes never win.
                    max = Math.Max(max, val);
                }
            }
            return max;
        }

        /// <summary>
        /// Получает, эквивалентны ли расширения двух файлов.
        /// </summary>
        /// <param name="ext1">Расширение 1.</param>
        /// <param name="ext2">Расширение 2.</param>
        public static bool ExtensionsAreEqual(string ext1, string ext2) =>
            string.Compare(ext1, ext2, StringComparison.InvariantCultureIgnoreCase) == 0;

        /// <summary>
        /// Получает, эквивалентны ли пути без учёта регистра.
        /// </summary>
        /// <param name="path1">Путь 1.</param>
        /// <param name="path2">Путь 2.</param>
        public static bool PathsAreEqual(string path1, string path2) =>
            string.Compare(path1, path2, StringComparison.InvariantCultureIgnoreCase) == 0;
    }
}
