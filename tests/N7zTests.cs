/*
 * Runs the N7zdec decoder against fixture archives stored beside the test binary and checks each
 * entry point: listing entries, extracting all of them, extracting one or several entries into
 * caller streams, and decoding an archive embedded in a larger stream. Assertions on the temporary
 * working folder show which calls write files and which leave it empty. Input that is not an
 * archive and entries with rooted names are covered last.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using N7z;
using Xunit;

namespace Velnetro.Tests
{
    /// <summary>
    /// Extract-all writes into the working folder, so every test here runs inside a temporary one.
    /// The tests of one class never run in parallel.
    /// </summary>
    public class N7zTests : IDisposable
    {
        private static readonly string Data = Path.Combine(AppContext.BaseDirectory, "Data");
        private readonly string _oldDirectory = Directory.GetCurrentDirectory();
        private readonly string _work = Path.Combine(Path.GetTempPath(), "n7z-" + Guid.NewGuid().ToString("N"));

        public N7zTests()
        {
            Directory.CreateDirectory(_work);
            Directory.SetCurrentDirectory(_work);
        }

        public void Dispose()
        {
            // The previous working folder is restored before the temporary one is deleted, so the
            // deletion does not target the current folder.
            Directory.SetCurrentDirectory(_oldDirectory);
            Directory.Delete(_work, true);
        }

        private static FileStream Open(string name) => File.OpenRead(Path.Combine(Data, name));

        /// <summary>
        /// Numbers 1 to 20000, one per line: the expected content of docs/sub/big.txt.
        /// </summary>
        private static string BigText => string.Concat(Enumerable.Range(1, 20000).Select(i => i + "\n"));

        private static string Text(MemoryStream stream) => Encoding.UTF8.GetString(stream.ToArray());

        [Fact]
        public void ReadFileStreamInfoListsNestedEntriesAndWritesNothing()
        {
            using (var archive = Open("nested.7z"))
            {
                Assert.True(N7zdec.ReadFileStreamInfo(archive, out var info));
                // Folders are listed before files, each name is its full path inside the archive
                // with forward slashes.
                Assert.Equal(new[] { "docs", "docs/sub", "docs/a.txt", "docs/sub/big.txt", "readme.txt" }, info.entries.Select(e => e.name));
                Assert.Equal(new[] { true, true, false, false, false }, info.entries.Select(e => e.isDirectory));
            }
            Assert.Empty(Directory.GetFileSystemEntries(_work));
        }

        [Fact]
        public void DecodeFileStreamExtractsEverythingIntoTheWorkingFolder()
        {
            using (var archive = Open("nested.7z"))
            {
                Assert.True(N7zdec.DecodeFileStream(archive, out var info));
                Assert.Equal(5, info.entries.Count);
            }
            // Entries are written relative to the working folder, nested folders included.
            Assert.Equal("hello world\n", File.ReadAllText(Path.Combine(_work, "readme.txt")));
            Assert.Equal("alpha\n", File.ReadAllText(Path.Combine(_work, "docs/a.txt")));
            Assert.Equal(BigText, File.ReadAllText(Path.Combine(_work, "docs/sub/big.txt")));
        }

        [Fact]
        public void DecodeFileFromStreamWritesOnlyThatEntry()
        {
            var output = new MemoryStream();
            using (var archive = Open("nested.7z"))
            {
                Assert.True(N7zdec.DecodeFileFromStream(archive, output, "docs/sub/big.txt"));
            }
            Assert.Equal(BigText, Text(output));
            // The caller's stream is still open after decoding.
            Assert.True(output.CanWrite);
            Assert.Empty(Directory.GetFileSystemEntries(_work));

            var none = new MemoryStream();
            using (var archive = Open("nested.7z"))
            {
                // An unknown name still returns true and writes nothing.
                Assert.True(N7zdec.DecodeFileFromStream(archive, none, "docs/missing.txt"));
            }
            Assert.Equal(0, none.Length);
        }

        [Fact]
        public void DecodeFilesFromStreamFillsEachCallerStream()
        {
            var readme = new MemoryStream();
            var alpha = new MemoryStream();
            using (var archive = Open("nested.7z"))
            {
                Assert.True(N7zdec.DecodeFilesFromStream(archive, new List<Tuple<string, Stream>>
                {
                    Tuple.Create("readme.txt", (Stream)readme),
                    Tuple.Create("docs/a.txt", (Stream)alpha),
                }));
            }
            Assert.Equal("hello world\n", Text(readme));
            Assert.Equal("alpha\n", Text(alpha));
        }

        [Fact]
        public void DecodeStreamReadsAnArchiveInsideALargerStream()
        {
            var archiveBytes = File.ReadAllBytes(Path.Combine(Data, "nested.7z"));
            var container = new MemoryStream();
            container.Write(new byte[100], 0, 100);
            container.Write(archiveBytes, 0, archiveBytes.Length);
            container.Write(Enumerable.Repeat((byte)7, 50).ToArray(), 0, 50);

            var alpha = new MemoryStream();
            var wanted = new List<Tuple<string, Stream>> { Tuple.Create("docs/a.txt", (Stream)alpha) };
            // The archive starts at offset 100 and spans its own length, so the leading zeros and
            // trailing filler are not read as archive data; the listing holds all five entries
            // though only one is requested.
            Assert.True(N7zdec.DecodeStream(container, 100, archiveBytes.Length, false, wanted, out var info));
            Assert.Equal(5, info.entries.Count);
            Assert.Equal("alpha\n", Text(alpha));
        }

        [Fact]
        public void InputThatIsNotAnArchiveFails()
        {
            File.WriteAllText("fake.7z", "this is not an archive at all");
            using (var fake = File.OpenRead("fake.7z"))
            {
                // Failure returns false with an empty, non-null entry list.
                Assert.False(N7zdec.ReadFileStreamInfo(fake, out var info));
                Assert.Empty(info.entries);
            }
        }

        [Fact]
        public void RootedNamesAreListedButNotWritten()
        {
            using (var archive = Open("rooted.7z"))
            {
                Assert.True(N7zdec.DecodeFileStream(archive, out var info));
                // Exactly one entry has a rooted name; it is listed but no file is created at that
                // path.
                var rooted = Assert.Single(info.entries, e => Path.IsPathRooted(e.name));
                Assert.False(File.Exists(rooted.name));
            }
            Assert.Equal(new[] { Path.Combine(_work, "readme.txt") }, Directory.GetFileSystemEntries(_work));
        }
    }
}
