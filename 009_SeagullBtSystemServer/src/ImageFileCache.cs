namespace Seagull.BtSystem.Server
{
	using System;

	using System.IO;
	using System.Diagnostics;
	using System.Collections.Generic;

	using Seagull.BtSystem.Support;
	using Seagull.BtSystem.Diagnostics;

	/// <summary>Provides an interface for storing and retrieving image files from the file cache.</summary>
	public static class ImageFileCache
	{
		// our cache
		private static ImageFileDictionary m_files = new ImageFileDictionary();

		/// <summary>Adds a file to the cache.</summary>
		/// <param name="key">A key that either already references the image, or could possibly be used for future reuse.</param>
		/// <param name="file">Byte array of the image file.</param>
		/// <param name="fileType">Image file type.</param>
		/// <returns>The file name with complete path.</returns>
		/// <remarks>
		/// Tracks usage of the file, and increments usage if we've already cached the file. Assumes caller will release
		/// the file at a later time.
		/// </remarks>
		public static string AddFile(SHA1Key key, Byte[] file, string fileType)
		{

			ImageFileCache.FileReferenceCounter trackingData = null;
			string retVal = null;

			// The whole check-then-write runs under the lock so two callers with the same key
			// cannot create two temp files. Disk I/O therefore blocks every other cache call.
			lock (m_files)
			{
				if (!m_files.TryGetValue(key, out trackingData))
				{
					FileStream fs = null;
					BinaryWriter bwr = null;
					// GetTempFileName already creates an empty file; FileMode.Create then
					// truncates and fills it.
					string temp = Path.GetTempFileName();
					try
					{
						fs = new FileStream(temp, FileMode.Create, FileAccess.Write);
						bwr = new BinaryWriter(fs);


						// If this write throws, the temp file stays on disk and the key is never
						// added, so it is not tracked.
						bwr.Write(file);
					}
					finally
					{
						if (bwr != null)
						{
							bwr.Close();
						}
						if (fs != null)
						{
							fs.Close();
						}
					}

					// A new entry starts at count 1, which stands for this caller; each AddFile or
					// GetFileName must be balanced by one Release.
					trackingData = new ImageFileCache.FileReferenceCounter(temp, fileType);
					m_files[key] = trackingData;
				}
				else
				{
					// A cached key reuses the existing file and ignores the new bytes and
					// fileType. Example: two adds and one release leave the count at 1, so the
					// file stays.
					trackingData.Add();
				}

				retVal = trackingData.FileName;
			}
			return retVal;
		}

		/// <summary>Retrieve the file name given a particular key.</summary>
		/// <param name="key">Key value used to represent the 'previous' image value.</param>
		/// <param name="fileName">Cached file name.</param>
		/// <param name="fileType">Cached file type.</param>
		/// <remarks>Tracks usage of the file, assumes caller will release the file at a later time.</remarks>
		public static void GetFileName(SHA1Key key, out string fileName, out string fileType)
		{
			fileName = null;
			fileType = null;

			ImageFileCache.FileReferenceCounter trackingData = null;
			lock (m_files)
			{
				// An unknown key leaves both outputs null and changes no count.
				m_files.TryGetValue(key, out trackingData);
				if (trackingData != null)
				{
					trackingData.Add();
					fileName = trackingData.FileName;
					fileType = trackingData.FileType;
				}
			}
		}

		/// <summary>Removes the file from the cache.</summary>
		/// <param name="key">Key value used to represent the image identifier within the cache.</param>
		public static void Release(SHA1Key key)
		{
			lock (m_files)
			{
				// When the count reaches zero, the file is deleted and the entry removed. A
				// Release for an unknown key does nothing.
				m_files.Release(key);
			}
		}

		/// <summary>Clears out the entire cache.</summary>
		/// <remarks>Should only be called on shutdown.</remarks>
		public static void Clear()
		{

			lock (m_files)
			{
				// Delete failures are swallowed so that one locked file does not stop the rest;
				// the dictionary is emptied regardless.
				foreach (KeyValuePair<SHA1Key, FileReferenceCounter> trackingData in m_files)
				{
					try
					{
						File.Delete(trackingData.Value.FileName);
					}
					catch { }
				}

				m_files.Clear();
			}
		}

		[Conditional("DEBUG")]
		private static void DebugInfo()
		{
			// log every ten entries
			if ((m_files.Count % 10) == 0)
			{
				DataServiceTrace.TraceVerbose(MsgNum.GENERAL_ImageFileDictionary, DataServiceTrace.CategoryBtSystemService, "Image File Dictionary: " + m_files.Count.ToString());
			}
		}

		// simple object to hold the file name to the temp drive
		// and maintain a reference count for the file. Works with
		// the collection class below.
		private class FileReferenceCounter
		{
			private int m_counter;
			private string m_fileName;
			private string m_fileType;

			public FileReferenceCounter(string fileName, string fileType)
			{
				m_fileName = fileName;
				m_fileType = fileType;
				m_counter = 1;
			}

			public string FileName
			{
				get { return m_fileName; }
			}

			public string FileType
			{
				get { return m_fileType; }
			}

			public int Counter
			{
				get { return m_counter; }
			}

			public void Add()
			{
				// Locks the shared dictionary, which is the same lock the cache methods hold.
				// Monitor is re-entrant, so the nested lock does not deadlock.
				lock (ImageFileCache.m_files)
				{
					m_counter++;
				}
			}

			public void Release()
			{
				lock (ImageFileCache.m_files)
				{
					m_counter--;
				}
			}
		}

		// to maintain our cache. Uses SHA1Key object to key
		// a trackingData object to be returned
		private class ImageFileDictionary : Dictionary<SHA1Key, ImageFileCache.FileReferenceCounter>
		{
			public void Release(SHA1Key key)
			{
				ImageFileCache.FileReferenceCounter trackingData = null;
				if (this.TryGetValue(key, out trackingData))
				{
					trackingData.Release();
					if (trackingData.Counter == 0)
					{
						try
						{
							// The entry is removed even when the delete fails, so a locked file
							// can remain on disk untracked.
							File.Delete(trackingData.FileName);
						}
						catch { }
						this.Remove(key);
					}
				}
			}
		}
	}
}
