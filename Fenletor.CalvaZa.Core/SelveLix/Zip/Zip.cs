using System;
using System.IO.Compression;

namespace SelveLix.Zip
{
	/// <summary>
	/// 圧縮レベルを表します。
	/// </summary>
	public enum CompressionLevel : int
	{
		/// <summary>
		/// zlib に定義された既定値。
		/// </summary>
		Default = -1,
		/// <summary>
		/// 無圧縮。
		/// </summary>
		None = 0,
		/// <summary>
		/// 低圧縮・高速。
		/// </summary>
		Fastest = 1,
		/// <summary>
		/// 中圧縮。
		/// </summary>
		Average = 5,
		/// <summary>
		/// 高圧縮・低速。
		/// </summary>
		Smallest = 9
	}
	/// <summary>
	/// エントリの圧縮方法を表します。
	/// </summary>
	public enum CompressionMethod : int
	{
		/// <summary>
		/// 無圧縮。
		/// </summary>
		Stored = 0,
		/// <summary>
		/// 圧縮。zlib の圧縮レベルに関しては ZipFile.CompressionLevel プロパティを参照してください。
		/// </summary>
		Deflated = 8
	}

	/// <summary>
	/// Archive-wide values: the number of entries and the length of the archive comment.
	/// </summary>
	internal struct ZipFileInfo
	{
		public uint EntryCount;
		public uint CommentLength;
	}
	/// <summary>
	/// Per-entry values as a ZIP header stores them. Sizes are unsigned 32-bit, so 4 GiB or more
	/// cannot be represented.
	/// </summary>
	internal struct ZipEntryInfo
	{
		public uint Version;
		public uint VersionNeeded;
		public uint Flag;
		public uint CompressionMethod;
		/// <summary>
		/// Packed MS-DOS date/time as ZIP stores it, kept beside the DateTime fields.
		/// </summary>
		public uint DosDate;
		public uint Crc;
		public uint CompressedSize;
		public uint UncompressedSize;
		public uint FileNameLength;
		public uint ExtraFieldLength;
		public uint CommentLength;
		public uint DiskStartNumber;
		public uint InternalFileAttributes;
		public uint ExternalFileAttributes;
		public ZipDateTimeInfo DateTime;
	}
	/// <summary>
	/// Timestamp and attributes only, a subset of ZipEntryInfo.
	/// </summary>
	internal struct ZipFileEntryInfo
	{
		public ZipDateTimeInfo DateTime;
		public uint DosDate;
		public uint InternalFileAttributes;
		public uint ExternalFileAttributes;
	}
}
