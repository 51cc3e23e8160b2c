/*
 * Exercises the file-system helpers inside a fresh temporary folder that each test instance
 * creates and deletes. Make builds fixture files and folders under it, and each test checks one
 * group of helpers: path arithmetic, filtered copying, folder clearing, tree walking,
 * output-folder checks and waiting for a locked file. The folder-clearing test makes a file
 * immutable with the chattr command, so it can only pass where that command runs and succeeds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Velnetro.Common;
using Xunit;

namespace Velnetro.Tests
{
    public class FileHelperTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance keeps tests from sharing files, since xUnit builds a fresh
        /// instance for each test.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "velnetro-" + Guid.NewGuid().ToString("N"));

        public FileHelperTests()
        {
            Directory.CreateDirectory(_root);
        }

        public void Dispose()
        {
            Directory.Delete(_root, true);
        }

        private string Make(string relative, string content = null)
        {
            var path = Path.Combine(_root, relative);
            // Null content means a folder; otherwise parent folders are created before the file is
            // written.
            if (content == null)
            {
                Directory.CreateDirectory(path);
            }
            else
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, content);
            }
            return path;
        }

        [Fact]
        public void PathArithmetic()
        {
            var sep = Path.DirectorySeparatorChar;
            Assert.Equal("b c.txt", FileHelper.GetRelativePath(Path.Combine(_root, "a", "b c.txt"), Path.Combine(_root, "a")));
            // The base may end with a separator or not; either way the result has no leading
            // separator.
            Assert.Equal("a" + sep + "x.txt", FileHelper.GetRelativePath(Path.Combine(_root, "a", "x.txt"), _root + sep));

            Assert.Equal(_root, FileHelper.ToFullPath("", _root));
            // A rooted path comes back unchanged and the base is ignored.
            Assert.Equal(Path.Combine(_root, "elsewhere"), FileHelper.ToFullPath(Path.Combine(_root, "elsewhere"), "/unused"));
            // Relative parts resolve against the base: root/b/../x becomes root/x.
            Assert.Equal(Path.Combine(_root, "x"), FileHelper.ToFullPath(".." + sep + "x", Path.Combine(_root, "b")));

            // Paths and extensions compare case-insensitively, and ".ps" does not match ".psd".
            Assert.True(FileHelper.PathsAreEqual("/Tmp/A", "/tmp/a"));
            Assert.False(FileHelper.PathsAreEqual("/tmp/a", "/tmp/b"));
            Assert.True(FileHelper.ExtensionsAreEqual(".PSD", ".psd"));
            Assert.False(FileHelper.ExtensionsAreEqual(".psd", ".ps"));
        }

        [Fact]
        public void CopyFiltersAndMergesIntoTheTarget()
        {
            Make("src/keep.txt", "new");
            Make("src/skip.log", "log");
            Make("src/sub/deep.txt", "deep");
            Make("src/skipped/x.txt", "x");
            Make("src/empty");
            Make("dst/keep.txt", "old");
            Make("dst/own.txt", "own");

            FileHelper.Copy(Path.Combine(_root, "src"), Path.Combine(_root, "dst"),
                path => !path.EndsWith(".log") && !path.EndsWith("skipped"));

            // Existing target files are overwritten, files only in the target stay, and empty
            // source folders are recreated.
            Assert.Equal("new", File.ReadAllText(Path.Combine(_root, "dst/keep.txt")));
            Assert.Equal("own", File.ReadAllText(Path.Combine(_root, "dst/own.txt")));
            Assert.Equal("deep", File.ReadAllText(Path.Combine(_root, "dst/sub/deep.txt")));
            Assert.True(Directory.Exists(Path.Combine(_root, "dst/empty")));
            Assert.False(File.Exists(Path.Combine(_root, "dst/skip.log")));
            Assert.False(Directory.Exists(Path.Combine(_root, "dst/skipped")));

            // CopyAll creates the destination even when the source folder is empty.
            FileHelper.CopyAll(new DirectoryInfo(Path.Combine(_root, "src/empty")), new DirectoryInfo(Path.Combine(_root, "fresh")));
            Assert.True(Directory.Exists(Path.Combine(_root, "fresh")));
        }

        [Fact]
        public void ClearFolderEmptiesAndSafeDeleteSkipsFailures()
        {
            var folder = Make("clear");
            Make("clear/sub/a.txt", "a");
            var locked = Make("clear/locked.txt", "l");
            Make("clear/z.txt", "z");
            // Null and missing folders are accepted without throwing.
            FileHelper.ClearFolder(null);
            FileHelper.ClearFolder(Path.Combine(_root, "missing"));

            Chattr("+i", locked);
            try
            {
                // Without safeDelete the failure propagates and the locked file stays.
                Assert.ThrowsAny<Exception>(() => FileHelper.ClearFolder(folder));
                Assert.True(File.Exists(locked));

                // With safeDelete every other entry, the subfolder included, is removed and only
                // the locked file remains.
                FileHelper.ClearFolder(folder, safeDelete: true);
                Assert.Equal(new[] { locked }, Directory.GetFileSystemEntries(folder));
            }
            finally
            {
                // The flag must come off, or neither the final clear nor Dispose could delete the
                // file.
                Chattr("-i", locked);
            }
            FileHelper.ClearFolder(folder);
            // Clearing removes the contents but keeps the folder itself.
            Assert.True(Directory.Exists(folder));
            Assert.Empty(Directory.GetFileSystemEntries(folder));
        }

        private static void Chattr(string flag, string path)
        {
            using (var process = Process.Start("chattr", new[] { flag, path }))
            {
                process.WaitForExit();
                // A non-zero exit means the flag did not change, so the test fails here instead of
                // later.
                Assert.Equal(0, process.ExitCode);
            }
        }

        [Fact]
        public void ForeachNodeWalksBreadthFirstAndStops()
        {
            Make("walk/f1.txt", "1");
            Make("walk/d1/f2.txt", "2");
            Make("walk/d1/d2/f3.txt", "3");
            var names = new List<string>();
            FileHelper.ForeachNode(Path.Combine(_root, "walk"), node => { names.Add(node.Name); return true; });
            // Here each folder's file comes before its subfolder, and a level is done before the
            // next begins: walk, then f1.txt and d1, then f2.txt and d2, then f3.txt.
            Assert.Equal(new[] { "walk", "f1.txt", "d1", "f2.txt", "d2", "f3.txt" }, names);

            names.Clear();
            // The callback returns false on its second call, so the walk stops right after
            // "f1.txt".
            FileHelper.ForeachNode(Path.Combine(_root, "walk"), node => { names.Add(node.Name); return names.Count < 2; });
            Assert.Equal(new[] { "walk", "f1.txt" }, names);
            // A blank path visits nothing; the throwing callback would fail the test if it were
            // called.
            FileHelper.ForeachNode(" ", node => throw new InvalidOperationException());
        }

        [Fact]
        public void OutputFolderCheckAndNumberedFolders()
        {
            Assert.Equal(FileHelper.CheckOutputFoldeResult.Success, FileHelper.CheckOutputFolder(null));
            Assert.Equal(FileHelper.CheckOutputFoldeResult.Success, FileHelper.CheckOutputFolder(Make("out")));
            // A missing folder is usable when its parent exists; the result is NotExist only when
            // the parent is missing too.
            Assert.Equal(FileHelper.CheckOutputFoldeResult.Success, FileHelper.CheckOutputFolder(Path.Combine(_root, "new")));
            Assert.Equal(FileHelper.CheckOutputFoldeResult.NotExist, FileHelper.CheckOutputFolder(Path.Combine(_root, "no", "new")));
            Make("out/Run3");
            Assert.Equal(FileHelper.CheckOutputFoldeResult.FolderIsNonEmpty, FileHelper.CheckOutputFolder(Path.Combine(_root, "out")));

            Make("out/Run12");
            Make("out/Runx");
            Make("out/run40");
            Make("out/Run-5");
            Make("out/Run7.txt", "not a folder");
            // Run12 gives the maximum: "run40" is not counted, so the prefix match is
            // case-sensitive, and "Runx" is skipped without error.
            Assert.Equal(12, FileHelper.FindMaxNumericPostfix(Path.Combine(_root, "out"), "Run"));
            Assert.Equal(0, FileHelper.FindMaxNumericPostfix(Path.Combine(_root, "missing"), "Run"));
            Make("plain/8");
            // With a null prefix a purely numeric folder name counts.
            Assert.Equal(8, FileHelper.FindMaxNumericPostfix(Path.Combine(_root, "plain"), null));
        }

        [Fact]
        public async Task OpenReadWithWaitWaitsForALockToEnd()
        {
            var path = Make("locked.bin", "data");
            Assert.Null(await FileHelper.OpenReadWithWait(Path.Combine(_root, "missing.bin")));

            var holder = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            // The exclusive lock is released after 250 ms, while OpenReadWithWait is still
            // waiting.
            var release = Task.Delay(250).ContinueWith(_ => holder.Dispose());
            using (var stream = await FileHelper.OpenReadWithWait(path))
            {
                Assert.Equal("data", new StreamReader(stream).ReadToEnd());
            }
            // Ensures the holder is disposed before the next exclusive open.
            await release;

            using (new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                // A lock held through the whole call makes the wait give up with IOException, so
                // the wait is bounded.
                await Assert.ThrowsAsync<IOException>(() => FileHelper.OpenReadWithWait(path));
            }
        }
    }
}
