/*
 * Reads ZIP central-directory records from a BinaryReader, which decodes every multi-byte field
 * little-endian, as the ZIP format stores them. Each nested class fills its fields in its
 * constructor, reading them strictly in their on-disk order, so the reader must already sit just
 * past the record's four-byte signature. FileHeader objects are handed to
 * CentralDirectoryStructure.Add, which gathers them in a list; the other record classes stand
 * alone and share no state. Entry names and comments are decoded with Encoding.Default, while the
 * archive comment is decoded as UTF-8.
 */
using System.IO;
using System.Collections.Generic;
using System;
using System.Text;


namespace Calrivio
{
	/// <summary>
	/// Collects parsed central-directory entries and does no reading itself.
	/// </summary>
	public class CentralDirectoryStructure
	{
		/// <summary>
		/// Entries stay in the order Add is called, and a header added twice appears twice.
		/// </summary>
		List<FileHeader> files = new List<FileHeader>();
    	
    	public CentralDirectoryStructure() {
			
		} 


		public void Add(FileHeader file)
		{
			files.Add(file);
		}
		
		
		
		/// <summary>
		/// One central-directory entry: the constructor consumes 42 fixed bytes, then the name, the
		/// extra field and the comment, leaving the reader just after this entry.
		/// </summary>
		public class FileHeader {
            internal ushort version_made_by;
            internal ushort version_needed_to_extract;
            internal ushort general_purpose_bit_flag;
            internal ushort compression_method;
            internal ushort last_mod_file_time;
            internal ushort last_mod_file_date;
            internal uint crc_32;
            internal uint compressed_size;
            internal uint uncompressed_size;
            /// <summary>
            /// Filled from a two-byte field and widened, so it never exceeds 65535.
            /// </summary>
            internal uint file_name_length;
            internal uint extra_field_length;
            internal ushort file_comment_length;
            internal ushort disk_number_start;
            internal ushort internal_file_attributes;
            internal uint external_file_attributes;
            internal uint relative_offset_of_local_header;
            internal string fileName;
            /// <summary>
            /// Kept as raw bytes, undecoded.
            /// </summary>
            internal byte[] extra_field;
            internal string fileComment;


			public FileHeader(BinaryReader bin) {
	            Serialize(bin);
	        }
	        
			public string FileName {
	            get { return fileName; }	
	        }

            /// <summary>
            /// Decodes the MS-DOS packed time and date. In the time field, bits 0-4 hold seconds
            /// halved, bits 5-10 minutes and bits 11-15 hours; in the date field, bits 0-4 hold the
            /// day, bits 5-8 the month, and the bits from 9 up hold years counted from 1980. For
            /// example, a time of 28079 gives 28079 &amp; 31 = 15, doubled to 30 seconds; (28079
            /// &gt;&gt; 5) &amp; 63 = 45 minutes; and 28079 &gt;&gt; 11 = 13 hours.
            /// </summary>
            public DateTime LastUpdateTime {
                get {
                    
                    // The field stores seconds divided by two, so the shift restores only even
                    // seconds; odd seconds cannot be represented.
                    int second   = ((last_mod_file_time >> 0) & 31) << 1;
                    int minute   =  (last_mod_file_time >> 5) & 63;
                    int houre    =  (last_mod_file_time >> 11) & 31;
                    
                    int day      =  (last_mod_file_date >> 0) & 31;
                    int month    =  (last_mod_file_date >> 5) & 15;
                    int year     =  ((last_mod_file_date >> 9) & 63) + 1980; 
                    
                    
                    // Out-of-range parts roll over, as mktime does: an all-zero date (day 0,
                    // month 0) gives 30 November 1979, and 60 or 62 seconds the next minute.
                    return new DateTime(year, 1, 1).AddMonths(month - 1).AddDays(day - 1).AddHours(houre).AddMinutes(minute).AddSeconds(second);
                }
            }	
			
			/// <summary>
			/// Both sizes are the 32-bit header values, returned as read without consulting
			/// extra_field.
			/// </summary>
			public uint ComplessedSize {
                get {
                    return compressed_size;
                }
            }
            
			public uint UncomplessedSize {
                get {
                    return uncompressed_size;
                }
            }
	        
	        /// <summary>
	        /// Field order must match the byte layout: six two-byte fields, three four-byte fields,
	        /// five two-byte fields and two four-byte fields, 42 bytes in all. Reordering or
	        /// dropping a read shifts every later field. The fixed-size reads throw
	        /// EndOfStreamException on a truncated stream, while ReadBytes just returns fewer
	        /// bytes.
	        /// </summary>
	        internal void Serialize(BinaryReader bin) {
	            version_made_by                                     = bin.ReadUInt16();
	            version_needed_to_extract                           = bin.ReadUInt16();
	            general_purpose_bit_flag                            = bin.ReadUInt16();
	            compression_method                                  = bin.ReadUInt16();
	            last_mod_file_time                                  = bin.ReadUInt16();
	            last_mod_file_date                                  = bin.ReadUInt16();
	            crc_32                                              = bin.ReadUInt32();
	            compressed_size                                     = bin.ReadUInt32();
	            uncompressed_size                                   = bin.ReadUInt32();
	            file_name_length                                    = bin.ReadUInt16();
	            extra_field_length                                  = bin.ReadUInt16();
	            file_comment_length                                 = bin.ReadUInt16();
	            disk_number_start                                   = bin.ReadUInt16();
	            internal_file_attributes                            = bin.ReadUInt16();
	            external_file_attributes                            = bin.ReadUInt32();
	            relative_offset_of_local_header                     = bin.ReadUInt32();

				// Name bytes are decoded with Encoding.Default, whose code page depends on the
				// runtime and machine; a zero length yields an empty string. The name must be
				// consumed before the extra field, because the two follow each other directly.
				var binary_read_Line = new StreamReader(new MemoryStream(bin.ReadBytes((int)file_name_length)), Encoding.Default);		            
	            fileName                                            = binary_read_Line.ReadToEnd();
	            extra_field                                         = bin.ReadBytes((int)extra_field_length);
	            
	            
				// The comment follows the extra field and is decoded the same way as the name.
				binary_read_Line = new StreamReader(new MemoryStream(bin.ReadBytes((int)file_comment_length)), Encoding.Default);		            
	            fileComment                                         = binary_read_Line.ReadToEnd();
	            
	        }
	        
	        
	        
	        		
		}
             

        
        
        /// <summary>
        /// Reads a signature block as a two-byte length followed by that many bytes, so the data is
        /// capped at 65535 bytes.
        /// </summary>
        public class DigitalSignature {
            internal ushort size_of_data;
            private byte[] signature_data;


            /// <summary>
            /// This value is not compared anywhere in this class, so the signature must already be
            /// consumed before the constructor runs.
            /// </summary>
            public static uint SignatureValue = 0x05054b50;

            public DigitalSignature(BinaryReader bin) {
                Serialize(bin);
            }

            public void Serialize(BinaryReader bin) {
                size_of_data    = bin.ReadUInt16();
                signature_data  = bin.ReadBytes(size_of_data);
            }
            
            
            /// <summary>
            /// The setter replaces the array without touching size_of_data, so the two can differ
            /// after a set.
            /// </summary>
            public byte[] Signature {
                get { return signature_data; }
                set { signature_data = value; } 
            }
            
            
        }
        
        
        
        
        
        
        
        /// <summary>
        /// Reads 52 fixed bytes: a 64-bit record size, two version fields, two 32-bit disk numbers,
        /// and four 64-bit values for the counts, size and offset.
        /// </summary>
        public class Zip64EndOfDirectoryReord {
            internal ulong size_of_zip64_end_of_central;
            internal ushort version_made_by;
            internal ushort version_needed_to_extract;
            internal uint number_of_this_disk;
            internal uint number_of_the_disk_with_the_start_of_the_central_directory;
            internal ulong total_number_of_entries_in_the_central_directory_on_this_disk;
            internal ulong total_number_of_entries_in_the_central_directory;
            internal ulong size_of_the_central_directory;
            internal ulong offset_of_start_of_central_directory_with_respect_to_the_starting_disk_number;
            internal byte[] zip64_extensible_data_sector;
            
            public Zip64EndOfDirectoryReord(BinaryReader bin) {
                size_of_zip64_end_of_central                                                        = bin.ReadUInt64();
                version_made_by                                                                     = bin.ReadUInt16();
                version_needed_to_extract                                                           = bin.ReadUInt16();
                number_of_this_disk                                                                 = bin.ReadUInt32();
                number_of_the_disk_with_the_start_of_the_central_directory                          = bin.ReadUInt32();
                total_number_of_entries_in_the_central_directory_on_this_disk                       = bin.ReadUInt64();
                total_number_of_entries_in_the_central_directory                                    = bin.ReadUInt64();
                size_of_the_central_directory                                                       = bin.ReadUInt64();
                offset_of_start_of_central_directory_with_respect_to_the_starting_disk_number       = bin.ReadUInt64();
            }
            
            
        }
        
                
        
        
        
        /// <summary>
        /// Reads 16 bytes: a 32-bit disk number, a 64-bit offset to the ZIP64 end record, and a
        /// 32-bit disk count.
        /// </summary>
        public class Zip64EndOfCentralDirectoryReord {
            internal uint number_of_the_disk_with_the_central_directory;
            internal ulong relative_offset_of_the_zip64_end_of_central_directory_record;
            internal uint total_number_of_disks;
            
            public Zip64EndOfCentralDirectoryReord(BinaryReader bin) {
                number_of_the_disk_with_the_central_directory                                               = bin.ReadUInt32();
                relative_offset_of_the_zip64_end_of_central_directory_record                                = bin.ReadUInt64();
                total_number_of_disks                                                                       = bin.ReadUInt32();
            }
        }
        
        
        
        #region EndOfCentralDirectoryRecord
        
        /// <summary>
        /// The classic end record, with 16-bit entry counts and a 32-bit size and offset; its
        /// constructor is internal, so only this assembly can build one.
        /// </summary>
        public class EndOfCentralDirectoryRecord {
            internal ushort number_of_this_disk;
            internal ushort number_of_the_disk_with_the_start_of_the_central_directory;
            internal ushort total_number_of_entries_in_the_central_directory_on_this_disk;
            internal ushort total_number_of_entries_the_central_directory;
            internal uint size_of_the_central_directory;
            internal uint offset_of_start_of_central_directory_with_respect_to_the_starting_disk_number;
            internal string ZIP_file_comment;
                        
            
            
            internal EndOfCentralDirectoryRecord(BinaryReader bin) {
                number_of_this_disk                                                                 = bin.ReadUInt16();
                number_of_the_disk_with_the_start_of_the_central_directory                          = bin.ReadUInt16();
                total_number_of_entries_in_the_central_directory_on_this_disk                       = bin.ReadUInt16();
                total_number_of_entries_the_central_directory                                       = bin.ReadUInt16();
                size_of_the_central_directory                                                       = bin.ReadUInt32();
                offset_of_start_of_central_directory_with_respect_to_the_starting_disk_number       = bin.ReadUInt32();
                
                // The comment length comes before the comment bytes, so these reads must stay
                // last; a zero length yields an empty string, and at most 65535 bytes follow.
                var ZIP_file_comment_length = bin.ReadUInt16();
                // Decoded as UTF-8, unlike entry names and comments, so the same non-ASCII bytes
                // can read differently here than in FileHeader.
                var binary_read_Line = new StreamReader(new MemoryStream(bin.ReadBytes((int)ZIP_file_comment_length)), Encoding.UTF8);
                ZIP_file_comment = binary_read_Line.ReadToEnd();
                
            }
            
        }
        
        #endregion
        
	}
}
