/*
 * Decodes a 7z archive held in a managed Stream by handing a native decoder a set of callbacks and
 * looking the stream up again by an integer ID each time it calls back. DecodeStream registers the
 * stream and its per-call settings in the static cacher, calls N7zipLoader.Decode7zip, and always
 * removes the registration afterwards. The callbacks read and seek the archive relative to
 * dataOffset, record every directory and file entry into the shared info.entries list, and write
 * file data either to caller-supplied streams or to files created under the current directory. The
 * wrapper methods only choose between listing entries, extracting everything, or extracting named
 * entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace N7z
{
	public class N7zdec
	{
		/// <summary>
		/// Keyed by stream.GetHashCode(), so the same stream cannot be decoded twice at once: Add
		/// throws ArgumentException when the key is already present.
		/// </summary>
		private static readonly Dictionary<int, Tuple<Stream, N7decStreamData>> cacher = new Dictionary<int, Tuple<Stream, N7decStreamData>>();

		public static bool DecodeStream(Stream stream, long dataOffset, long dataLength, bool extractAllEntries, List<Tuple<string, Stream>> entriesToExtract, out N7zipArchiveInfo info)
		{
			stream.Seek(dataOffset, SeekOrigin.Begin);

			var cb = new N7zdecCallbackData();
			cb.streamID = stream.GetHashCode();
			cb.readProc = N7zReadCallback;
			cb.seekProc = N7zSeekCallback;
			cb.createDirProc = N7zCreateDirCallback;
			cb.createFileProc = N7zCreateFileCallback;
			cb.shouldExtractEntryProc = N7zShouldExtractEntryCallback;
			cb.writeFileProc = N7zWriteFileCallback;
			cb.closeFileProc = N7zCloseFileCallback;

			N7decStreamData tCacheStreamData;
			tCacheStreamData.streamID = stream.GetHashCode();
			tCacheStreamData.offset = dataOffset;
			tCacheStreamData.length = dataLength;
			tCacheStreamData.extractAllEntries = extractAllEntries;
			// A null list is replaced by an empty one, so no callback has to null-check
			// entriesData.
			tCacheStreamData.entriesData = entriesToExtract != null ? entriesToExtract : new List<Tuple<string, Stream>>();
			tCacheStreamData.callerEntriesCount = tCacheStreamData.entriesData.Count;
			tCacheStreamData.info = default(N7zipArchiveInfo);
			tCacheStreamData.info.entries = new List<N7zipEntryInfo>();

			cacher.Add(cb.streamID, new Tuple<Stream, N7decStreamData>(stream, tCacheStreamData));

			int result;
			try
			{
				result = N7zipLoader.Decode7zip(cb);
			}
			finally
			{
				// Runs even if Decode7zip throws, so a failed decode does not leave the key behind
				// to make the next Add for this stream fail.
				cacher.Remove(cb.streamID);
			}

			info = tCacheStreamData.info;

			// Success is a zero result from the native decoder.
			return result == 0;
		}

		public struct N7decStreamData
		{
			public int streamID;
			public long offset;
			public long length;
			public bool extractAllEntries;
			public List<Tuple<string, Stream>> entriesData;
			// Entries past this index were created by N7zdec itself and are closed with the entry.
			public int callerEntriesCount;
			public N7zipArchiveInfo info;
		}

		public struct N7zipEntryInfo
		{
			public string name;
			public bool isDirectory;
		}

		public struct N7zipArchiveInfo
		{
			public List<N7zipEntryInfo> entries;
		}

		// 工具方法
		public static bool DecodeFileStream(FileStream stream, out N7zipArchiveInfo info)
		{
	        return DecodeStream(stream, 0, stream.Length, true, new List<Tuple<string, Stream>>(), out info);
		}

	    public static bool ReadFileStreamInfo(FileStream stream, out N7zipArchiveInfo info)
	    {
	        // With extractAllEntries false and an empty list, no entry has an output stream, so
	        // nothing is extracted and only the entry list is filled.
	        return DecodeStream(stream, 0, stream.Length, false, new List<Tuple<string, Stream>>(), out info);
	    }

		public static bool DecodeFileFromStream(FileStream stream, Stream streamOut, string entry)
		{
			var tEntriesToExtract = new List<Tuple<string, Stream>>();
			tEntriesToExtract.Add(new Tuple<string, Stream>(entry, streamOut));
	        N7zipArchiveInfo info;
	        return DecodeStream(stream, 0, stream.Length, false, tEntriesToExtract, out info);
		}

	    public static bool DecodeFilesFromStream(FileStream stream, List<Tuple<string, Stream>> entriesToExtract)
	    {
	        N7zipArchiveInfo info;
	        return DecodeStream(stream, 0, stream.Length, false, entriesToExtract, out info);
	    }

		// 回调函数

		public static bool GetStream(int streamID, out Stream stream)
		{
			stream = null;

			Tuple<Stream, N7decStreamData> tCacheStream = null;

			// ContainsKey is redundant with TryGetValue but harmless; a missing ID yields false
			// and the callers return -1 or 0.
			if (cacher.ContainsKey(streamID) && cacher.TryGetValue(streamID, out tCacheStream))
			{
				stream = tCacheStream.Item1;
				return true;
			}

			return false;
		}

		public static bool GetStreamData(int streamID, out N7decStreamData streamData)
		{
			streamData = default(N7decStreamData);

			Tuple<Stream, N7decStreamData> tCacheStream = null;

			if (cacher.ContainsKey(streamID) && cacher.TryGetValue(streamID, out tCacheStream))
			{
				streamData = tCacheStream.Item2;
				return true;
			}

			return false;
		}

		public static bool GetOutStream(N7decStreamData streamData, IntPtr ptrName, out Stream streamOut)
		{
			streamOut = null;

			var tName = GetEntryName(ptrName);
	        // Matching is ordinal and case-sensitive, and the first entry with an equal name wins
	        // if names repeat.
	        var tEntryData = streamData.entriesData.Find((Tuple<string, Stream> e) => { return e.Item1.Equals(tName); });

			if (tEntryData != null)
			{
				streamOut = tEntryData.Item2;
				return true;
			}

			return false;
		}

	    public static String GetEntryName(IntPtr ptrName) {
	        return Marshal.PtrToStringUni(ptrName);
	    }

		public static int N7zReadCallback(int streamID, IntPtr buf, int size)
		{
			Stream tStream;
			if (GetStream(streamID, out tStream))
			{
				// Reads into a managed buffer and copies only the bytes actually read into native
				// memory; the return value is that count, 0 at end of stream.
				byte[] tBuffer = new byte[size];

				size = tStream.Read(tBuffer, 0, size);

				Marshal.Copy(tBuffer, 0, buf, size);

				return size;
			}

			return -1;
		}

		public static int N7zSeekCallback(int streamID, int pos, int origin)
		{
			Stream tStream;
			N7decStreamData tData;
			if (GetStream(streamID, out tStream) && GetStreamData(streamID, out tData))
			{
				// Positions are relative to dataOffset. With offset 100: Begin 20 seeks to 120 and
				// returns 20; End ignores pos and returns length; Current returns the new absolute
				// position minus 100, truncated to int.
				switch ((SeekOrigin)origin)
				{
					case SeekOrigin.Begin: tStream.Seek(tData.offset + pos, SeekOrigin.Begin); break;
					case SeekOrigin.Current: pos = (int)(tStream.Seek(pos, SeekOrigin.Current) - tData.offset); break;
					case SeekOrigin.End: pos = (int)(tStream.Seek(tData.offset + tData.length, SeekOrigin.Begin) - tData.offset); break;
				}

				return pos;
			}

			return -1;
		}

		public static int N7zCreateDirCallback(int streamID, IntPtr ptrName)
		{
			N7decStreamData tStreamData;
			if (GetStreamData(streamID, out tStreamData))
	        {
	            var name = GetEntryName(ptrName);

	            var tEntry = default(N7zipEntryInfo);
	            tEntry.name = name;
	            tEntry.isDirectory = true;

	            tStreamData.info.entries.Add(tEntry);

	            // Directories are only created on disk when extracting everything with no
	            // caller-supplied entries, and never for names that resolve outside the working
	            // directory.
	            if (tStreamData.extractAllEntries && tStreamData.callerEntriesCount == 0 && IsInsideWorkingDirectory(name))
	            {
	                if(!Directory.Exists(name))
	                {
	                    Directory.CreateDirectory(name);
	                }
	            }
			}

			return 0;
		}

		public static int N7zCreateFileCallback(int streamID, IntPtr ptrName)
		{
			N7decStreamData tStreamData;
			if (GetStreamData(streamID, out tStreamData))
			{
				var name = GetEntryName(ptrName);

	            var tEntry = default(N7zipEntryInfo);
	            tEntry.name = name;
	            tEntry.isDirectory = false;

	            tStreamData.info.entries.Add(tEntry);

				Stream tStreamOut;
				// A caller-supplied stream takes priority; otherwise a new file is created and
				// appended past callerEntriesCount so the close callback will dispose it.
				if (GetOutStream(tStreamData, ptrName, out tStreamOut))
				{
					return 1; // pretend we have created it, though it is actually pending opening
				}
				else if(tStreamData.extractAllEntries && IsInsideWorkingDirectory(name))
				{
					FileStream tStream = File.Create(name);
					tStreamData.entriesData.Add(new Tuple<string, Stream>(name, tStream));

					return 1; // pretend we have created it, though it is actually pending opening
				}
			}

			// Returns 0 when no stream was found or created, including for names rejected by
			// IsInsideWorkingDirectory.
			return 0;
		}

		public static bool N7zShouldExtractEntryCallback(int streamID, IntPtr ptrName)
		{
			N7decStreamData tStreamData;
			if (GetStreamData(streamID, out tStreamData))
			{
				Stream tStream;
				return tStreamData.extractAllEntries || GetOutStream(tStreamData, ptrName, out tStream);
			}

			return false;
		}

		public static int N7zWriteFileCallback(int streamID, IntPtr ptrName, IntPtr buf, int size)
		{
			N7decStreamData tStreamData;
			Stream tStream;
			if (GetStreamData(streamID, out tStreamData) && GetOutStream(tStreamData, ptrName, out tStream))
			{
				// Copies the native buffer into a managed array because Stream.Write needs one;
				// returns -1 when the entry has no output stream.
				byte[] tBuffer = new byte[size];

				Marshal.Copy(buf, tBuffer, 0, size);

				tStream.Write(tBuffer, 0, size);

				return size;
			}

			return -1;
		}

		public static int N7zCloseFileCallback(int streamID, IntPtr ptrName)
		{
			N7decStreamData tStreamData;
			if (GetStreamData(streamID, out tStreamData))
			{
				var tName = GetEntryName(ptrName);
				int tIndex = tStreamData.entriesData.FindIndex((Tuple<string, Stream> e) => { return e.Item1.Equals(tName); });
				// FindIndex gives -1 for an unknown name, which is never >= callerEntriesCount, so
				// nothing is disposed; caller streams below that index stay open for the caller.
				if (tIndex >= tStreamData.callerEntriesCount)
				{
					tStreamData.entriesData[tIndex].Item2.Dispose();
					tStreamData.entriesData.RemoveAt(tIndex);
				}
			}
			return 0;
		}

		private static bool IsInsideWorkingDirectory(string name)
		{
			// Rooted names are rejected outright; relative ones are resolved and checked.
			if (string.IsNullOrEmpty(name) || Path.IsPathRooted(name))
			{
				return false;
			}

			string tBase = Path.GetFullPath(Directory.GetCurrentDirectory());
			// The trailing separator keeps a sibling such as /work2/x from passing the prefix test
			// for /work/.
			if (!tBase.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				tBase += Path.DirectorySeparatorChar;
			}

			string tFull = Path.GetFullPath(Path.Combine(tBase, name));
			// Example: base /work/ and name ../x resolve to /x, which does not start with /work/,
			// so it is rejected.
			return tFull.StartsWith(tBase, StringComparison.OrdinalIgnoreCase);
		}
	}
}
