/*
 * Reads a ZIP archive by walking its records from the start and collecting a ZipEntry for each
 * local file header. It then serves entry contents as streams, bytes, text or XML, or extracts
 * them to a directory. Entries either keep their compressed bytes in memory (cached) or remember
 * where their data starts in the archive stream. Every uncached read seeks that shared stream,
 * which stays open until dispose or finalization. Method 0 (stored) is returned as is, and every
 * other method is inflated with Ionic.Zlib's DeflateStream.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Ionic.Zlib;
using System;
using System.Xml;

namespace Calrivio
{
	public class Zip
	{
		/// <summary>
		/// The coroutine Extract passes status 1 after opening with num 0, then 2 before each entry
		/// with its index, then 3 at the end with num equal to max.
		/// </summary>
		public delegate void ExtractProgress( int status, string path, int num, int max );

		public Zip( Stream strm, string name )
		{
			this.strm	= strm;
			open( this.strm, false );
		}

		public Zip( byte[] data, string path )
		{
			strm	= new MemoryStream( data );
			open( strm, false );
		}

		public Zip( string path )
		{
			strm	= File.OpenRead( path );
			name	= path;
			open( strm, false );
		}

		public Zip( string path, bool cached )
		{
			strm	= File.OpenRead( path );
			name	= path;
			open( strm, cached );
		}

		public string		Name		{ get { return name; } }
		public List<ZipEntry>	Entries		{ get { return zipEntries; } }
		public int			Size		{ get { return zipEntries.Count; } }

		/// <summary>
		/// Returns the first entry whose full stored name matches exactly, or null.
		/// </summary>
		ZipEntry findEntry( string name )
		{
			foreach ( ZipEntry entry in zipEntries ) {
				if ( entry.Name == name ) {
					return entry;
				}
			}
			return null;
		}

		~Zip()
		{
			close();
		}

		public void dispose()
		{
			close();
		}

		/// <summary>
		/// Both dispose and the finalizer call this; the null check stops a second call from
		/// closing the stream again.
		/// </summary>
		void close()
		{
			zipEntries.Clear();
			if ( strm != null ) {
				strm.Close();
				strm	= null;
			}
		}

		/// <summary>
		/// Each pass reads a 4-byte signature, and each handler must leave the reader at the next
		/// signature. An unknown value ends the loop, keeping the entries found so far. Central
		/// directory and end records are not stored, so the entry list comes only from local
		/// headers. The final seek rewinds the shared stream.
		/// </summary>
		void open( Stream strm, bool cachedFileData )
		{
			BinaryReader	bin	= new BinaryReader( strm, Encoding.UTF8 );

			Debug.Log( string.Format( "ZIP: {0}/{1}", bin.BaseStream.Position, bin.BaseStream.Length ) );
			bool	isErrored	= false;
			do {
				uint	signature	= bin.ReadUInt32();
				switch ( signature ) {
				case 0x04034b50:	// local file header entry
					zipEntries.Add( new ZipEntry( bin, cachedFileData ) );
					break;
				case 0x08064b50:	// archive extra data record
					// The uint here is the length of the record's remaining data, and that data is
					// skipped from the current position.
					uint	next	= bin.ReadUInt32();
					bin.BaseStream.Seek( next, SeekOrigin.Current );
					break;
				case 0x02014b50:	// central directory file header
					CentralDirectoryStructure.FileHeader	file	= new CentralDirectoryStructure.FileHeader( bin );
					break;
				case 0x05054b50:	// central digital signature
					CentralDirectoryStructure.DigitalSignature	signal	= new CentralDirectoryStructure.DigitalSignature( bin );
					break;
				case 0x06064b50:	// zip64 end of central directory record
					CentralDirectoryStructure.Zip64EndOfDirectoryReord	zip64	= new CentralDirectoryStructure.Zip64EndOfDirectoryReord( bin );
					break;
				case 0x07064b50:	// zip64 end of central directory locator
					CentralDirectoryStructure.Zip64EndOfCentralDirectoryReord	r64	= new CentralDirectoryStructure.Zip64EndOfCentralDirectoryReord( bin );
					break;
				case 0x06054b50:	// end of central directory record
					CentralDirectoryStructure.EndOfCentralDirectoryRecord	end	= new CentralDirectoryStructure.EndOfCentralDirectoryRecord( bin );
					break;
				case 0x08074b50:	// data descriptor
					// Only descriptors that ZipEntry did not consume itself reach this case; their
					// CRC and two sizes fill the 12 bytes skipped here.
					bin.BaseStream.Seek( 12, SeekOrigin.Current );
					break;
				default:
					Debug.Log( string.Format( "*** unknown signature 0x{0,8}", signature.ToString( "X08" ) ) );
					isErrored	= true;
					break;
				}
			} while ( !isErrored && bin.BaseStream.Position < bin.BaseStream.Length );

			strm.Seek( 0, SeekOrigin.Begin );
		}

		ZipEntry getEntry( string name )
		{
			return findEntry( name );
		}

		public Stream OpenFile( string path )
		{
			return openStream( findEntry( path ) );
		}

		public byte[] ReadBinary( string path )
		{
			ZipEntry	entry	= findEntry( path );
			if ( entry != null ) {
				return uncompress( entry );
			} else {
				Debug.LogError( string.Format( "*** {0}", path ) );
				return null;
			}
		}

		public string ReadText( string path )
		{
			StreamReader	sr	= new StreamReader( openStream( findEntry( path ) ), Encoding.UTF8 );
			return sr.ReadToEnd();
		}

		public XmlDocument ReadXml( string path )
		{
			XmlDocument	ret	= new XmlDocument();
			ret.XmlResolver	= null;
			ret.Load( openStream( findEntry( path ) ) );
			return ret;
		}

		/// <summary>
		/// An uncached deflate result reads straight from the shared archive stream, so opening
		/// another entry moves the position under it. leaveOpen true keeps the archive stream open
		/// when the result is closed. Stored uncached data is copied into memory up front. A null
		/// entry throws on the first line.
		/// </summary>
		Stream openStream( ZipEntry entry )
		{
			Stream	ret	= null;

			if ( entry.IsCached ) {
				MemoryStream	mem	= new MemoryStream( entry.CompressedFileData, false );

				Debug.Log( String.Format( "method {0}: size {1}: contain {2}", entry.Method, entry.Size, entry.ComplessedSize ) );
				switch ( entry.Method ) {
				case 0x00:
					ret	= mem;
					break;
				case 0x08:
				default:
					ret	= new DeflateStream( mem, CompressionMode.Decompress );
					break;
				}
			} else {
				strm.Seek( entry.CompressedFileDataPosition, SeekOrigin.Begin );

				switch ( entry.Method ) {
				case 0x00: {
						byte[]	uncompresseds	= new byte[ entry.Size ];
						strm.Read( uncompresseds, 0, ( int )entry.Size );
						ret	= new MemoryStream( uncompresseds );
					}
					break;
				case 0x08:
				default:
					ret	= new DeflateStream( strm, CompressionMode.Decompress, true );
					break;
				}
			}
			return ret;
		}

		/// <summary>
		/// The buffer length is the header's uncompressed size, filled by a single Read on the
		/// stream from openStream.
		/// </summary>
		byte[] uncompress( ZipEntry entry )
		{
			byte[]		data	= new byte[ entry.Size ];
			Stream	stream	= openStream( entry );

			stream.Read( data, 0, ( int )entry.Size );
			stream.Close();

			return data;
		}

		/// <summary>
		/// An existing file whose last write time is not older than the entry time is left alone.
		/// Written files get the entry time as both creation and write time, so a second run over
		/// the same archive skips them. The method always returns true.
		/// </summary>
		public static bool Extract( string zip_file, string extract_dir )
		{
			Zip	dc	= new Zip( zip_file, false );

			if ( !Directory.Exists( extract_dir ) ) {
				Directory.CreateDirectory( extract_dir );
			}

			foreach ( ZipEntry entry in dc.Entries ) {
				if ( entry.IsDirectory ) {
					continue;
				}
				string	path	= extract_dir + "/" + entry.Name;
				// Names that resolve outside extract_dir, such as "../a.txt", are logged and not
				// written.
				if ( !isInsideDirectory( extract_dir, path ) ) {
					Debug.LogError( string.Format( "*** {0}", entry.Name ) );
					continue;
				}

				// 既にファイルがあればスキップ
				if ( File.Exists( path ) ) {
					if ( File.GetLastWriteTime( path ) >= entry.Time ) {
						continue;
					}
				}

				if ( !Directory.Exists( Path.GetDirectoryName( path ) ) ) {
					Directory.CreateDirectory( Path.GetDirectoryName( path ) );
				}
				File.WriteAllBytes( path, dc.uncompress( entry ) );
				File.SetCreationTime( path, entry.Time );
				File.SetLastWriteTime( path, entry.Time );
			}
			return true;
		}

		/// <summary>
		/// When run as a Unity coroutine, the work is spread over frames: one frame before opening,
		/// one after status 1 and one per written file. Unlike the other overload, this one
		/// overwrites without comparing times, sets no file times, and disposes the archive at the
		/// end.
		/// </summary>
		public static IEnumerator Extract( string zip_file, string extract_dir, ExtractProgress extractProgress )
		{
			yield return null;

			Zip	zip	= new Zip( zip_file, false );

			if ( extractProgress != null ) {
				extractProgress( 1, zip_file, 0, zip.Entries.Count );
			}
			yield return null;

			if ( !Directory.Exists( extract_dir ) ) {
				Directory.CreateDirectory( extract_dir );
			}

			int	progress	= 0;
			foreach ( ZipEntry file in zip.Entries ) {
				if ( extractProgress != null ) {
					extractProgress( 2, file.Name, progress, zip.Entries.Count );
				}
				// Directories still advance the counter, although they write nothing.
				progress++;

				if ( !file.IsDirectory ) {
					string	path	= extract_dir + "/" + file.Name;
					if ( !isInsideDirectory( extract_dir, path ) ) {
						Debug.LogError( string.Format( "*** {0}", file.Name ) );
						continue;
					}
					if ( !Directory.Exists( Path.GetDirectoryName( path ) ) ) {
						Directory.CreateDirectory( Path.GetDirectoryName( path ) );
					}
					File.WriteAllBytes( path, zip.uncompress( file ) );
					yield return null;
				}
			}

			if ( extractProgress != null ) {
				extractProgress( 3, zip_file, zip.Entries.Count, zip.Entries.Count );
			}
			zip.dispose();
			zip	= null;
		}

		/// <summary>
		/// Full paths are compared after "." and ".." segments are resolved. The trailing separator
		/// on root stops a sibling such as "data2" from matching a base of "data". The ordinal
		/// comparison is case-sensitive.
		/// </summary>
		static bool isInsideDirectory( string baseDir, string path )
		{
			string	root	= Path.GetFullPath( baseDir + "/" );
			if ( !root.EndsWith( Path.DirectorySeparatorChar.ToString() ) ) {
				root	+= Path.DirectorySeparatorChar;
			}
			string	full	= Path.GetFullPath( path );
			return full.StartsWith( root, StringComparison.Ordinal );
		}

		string			name;
		Stream			strm;
		List<ZipEntry>	zipEntries	= new List<ZipEntry>();
	}

	public class ZipEntry
	{
		// localfileheader
		class LocalFileHeader
		{
			internal uint	signature;
			internal ushort	version_needed_to_extract;
			internal ushort	general_purpose_bit_flag;
			internal ushort	compression_method;
			internal ushort	last_mod_file_time;
			internal ushort	last_mod_file_date;
			internal uint	crc_32;
			internal uint	compressed_size;
			internal uint	uncompressed_size;
			internal uint	file_name_length;
			internal uint	extra_field_length;
			internal string	fileName;
			internal byte[]	extra_field;

			public LocalFileHeader( BinaryReader bin )
			{
				Serialize( bin );
			}

			public string FileName
			{
				get {
					return fileName;
				}
			}

			/// <summary>
			/// This decodes MS-DOS packed time and date fields, with seconds stored halved. A time
			/// of 27173 gives hour 27173&gt;&gt;11 = 13, minutes (27173&gt;&gt;5)&amp;0x3f = 17 and
			/// seconds (27173&amp;0x1f)*2 = 10, so 13:17:10. Building from January 1 with Add calls
			/// makes a zero day or month roll back instead of throw.
			/// </summary>
			public DateTime LastUpdateTime
			{
				get {
					int		sec		= ( last_mod_file_time & 0x1f ) << 1;
					int		min		= ( last_mod_file_time >> 5 ) & 0x3f;
					int		hour	= ( last_mod_file_time >> 11 ) & 0x1f;
					int		day		= ( last_mod_file_date ) & 0x1f;
					int		month	= ( last_mod_file_date >> 5 ) & 0xf;
					int		year	= ( ( last_mod_file_date >> 9 ) & 0x3f ) + 1980;
					return new DateTime( year, 1, 1 ).AddMonths( month - 1 ).AddDays( day - 1 ).AddHours( hour ).AddMinutes( min ).AddSeconds( sec );
				}
			}

			public uint ComplessedSize { get { return compressed_size; } set { compressed_size = value; } }
			public uint UncomplessedSize { get { return uncompressed_size; } set { uncompressed_size = value; } }

			/// <summary>
			/// Reading starts at the version field because Zip.open has already read the signature,
			/// so the signature field stays zero. Name bytes are decoded with Encoding.Default.
			/// </summary>
			internal void Serialize( BinaryReader bin )
			{
				version_needed_to_extract	= bin.ReadUInt16();
				general_purpose_bit_flag	= bin.ReadUInt16();
				compression_method			= bin.ReadUInt16();
				last_mod_file_time			= bin.ReadUInt16();
				last_mod_file_date			= bin.ReadUInt16();
				crc_32						= bin.ReadUInt32();
				compressed_size				= bin.ReadUInt32();
				uncompressed_size			= bin.ReadUInt32();
				file_name_length			= bin.ReadUInt16();
				extra_field_length			= bin.ReadUInt16();

				StreamReader	sr	= new StreamReader( new MemoryStream( bin.ReadBytes( ( int )file_name_length ) ), Encoding.Default );
				fileName	= sr.ReadToEnd();

				if ( extra_field_length > 0 ) {
					extra_field	= bin.ReadBytes( ( int )extra_field_length );
				}
			}
		}

		internal class DataDiscriptor
		{
			private uint	crc_32;
			private uint	compressed_size;
			private uint	uncompressed_size;

			public DataDiscriptor( BinaryReader bin )
			{
				Serialize( bin );
			}
			public uint CRC { get { return crc_32; } }
			public uint CompressedSize { get { return compressed_size; } set { compressed_size = value; } }
			public uint UncompressedSize { get { return uncompressed_size; } set { uncompressed_size = value; } }

			internal void Serialize( BinaryReader bin )
			{
				crc_32				= bin.ReadUInt32();
				compressed_size		= bin.ReadUInt32();
				uncompressed_size	= bin.ReadUInt32();
			}
		}

		/// <summary>
		/// The first branch applies when flag bit 3 is set and the header CRC and sizes are all
		/// zero, because the real values then follow the data in a data descriptor. The reader
		/// scans ahead for the descriptor signature and copies its CRC and sizes into the header.
		/// It then goes back to the data start to cache or skip the data, and ends just past the
		/// descriptor. Otherwise the header sizes are used directly, and a zero compressed size
		/// leaves the reader at the next record.
		/// </summary>
		public ZipEntry( BinaryReader bin, bool cachedFileData )
		{
			try {
				localFileHeader				= new LocalFileHeader( bin );
				compressedFileDataPosition	= bin.BaseStream.Position;

				if ( ( ( localFileHeader.general_purpose_bit_flag & 0x08 ) == 0x08 )
					&& ( localFileHeader.crc_32 == 0 && localFileHeader.ComplessedSize == 0 && localFileHeader.UncomplessedSize == 0 ) ) {
					uint	test	= 0;
					do {
						test	= bin.ReadUInt32();
						if ( test != 0x08074b50 ) {
							// Reading four bytes and stepping back three moves the search forward
							// by one byte per attempt.
							bin.BaseStream.Seek( -3, SeekOrigin.Current );
						}
					} while ( test != 0x08074b50 );

					localFileHeader.crc_32				= bin.ReadUInt32();
					localFileHeader.compressed_size		= bin.ReadUInt32();
					localFileHeader.uncompressed_size	= bin.ReadUInt32();

					long	next				= bin.BaseStream.Position;
					bin.BaseStream.Seek( compressedFileDataPosition, SeekOrigin.Begin );
					if ( cachedFileData ) {
						compressdFileData	= bin.ReadBytes( ( int )localFileHeader.ComplessedSize );
					} else {
						bin.BaseStream.Seek( localFileHeader.ComplessedSize, SeekOrigin.Current );
					}
					bin.BaseStream.Seek( next, SeekOrigin.Begin );
				} else if ( localFileHeader.ComplessedSize > 0 ) {
					if ( cachedFileData ) {
						compressdFileData	= bin.ReadBytes( ( int )localFileHeader.ComplessedSize );
					} else {
						bin.BaseStream.Seek( localFileHeader.ComplessedSize, SeekOrigin.Current );
					}
				}
			} catch ( Exception e ) {
				throw e;
			}
		}

		public string Name { get { return localFileHeader.FileName; } }
		public DateTime Time { get { return localFileHeader.LastUpdateTime; } }
		public uint ComplessedSize { get { return localFileHeader.compressed_size; } }
		public uint Size { get { return localFileHeader.uncompressed_size; } }
		public uint Crc { get { return localFileHeader.crc_32; } }
		public int Method { get { return localFileHeader.compression_method; } }
		public byte[] Extra { get { return localFileHeader.extra_field; } }

		/// <summary>
		/// A name ending in '/' marks a directory, and both Extract overloads skip such entries.
		/// </summary>
		public bool IsDirectory
		{
			get {
				return localFileHeader.FileName[ localFileHeader.FileName.Length - 1 ] == '/';
			}
		}

		// internal

		internal bool	IsCached							{ get { return compressdFileData != null; } }
		internal byte[]	CompressedFileData					{ get { return compressdFileData; } }
		internal long	CompressedFileDataPosition			{ get { return compressedFileDataPosition; } }

		public ushort	VersionNeededToExtract				{ get { return localFileHeader.version_needed_to_extract; } }
		public ushort	GeneralPurposeBitFlag				{ get { return localFileHeader.general_purpose_bit_flag; } }

		LocalFileHeader	localFileHeader;
		long			compressedFileDataPosition;
		byte[]			compressdFileData;
		DataDiscriptor	dataDiscriptor;
	}
} // namespace
