// Stands in for the game's server: the contents, a zip of the master data files under data/, with
// contents_version.txt holding their version and a blank file for each asset bundle that the asset
// table (data/asset.json, rows with a "file") names: there is no art here. A bundle that data/
// holds itself (a battle map's description, data/map/) goes as it is.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace PotServer
{
	public class Contents
	{
		public const string	VersionFile	= "contents_version.txt";

		readonly string	folder;

		public Contents( string folder )
		{
			this.folder	= folder;
		}

		IEnumerable<string> files
		{
			get { return Directory.GetFiles( folder, "*", SearchOption.AllDirectories ).OrderBy( f => f, StringComparer.Ordinal ); }
		}

		// The rows of a master data file, data/{name}.json.
		public JsonArray table( string name )
		{
			return JsonNode.Parse( File.ReadAllText( Path.Combine( folder, name + ".json" ) ) )[ "items" ].AsArray();
		}

		// Changes whenever a data file does.
		public int version
		{
			get {
				using ( SHA1 sha = SHA1.Create() ) {
					foreach ( string f in files ) {
						byte[]	name	= Encoding.UTF8.GetBytes( Path.GetRelativePath( folder, f ) );
						sha.TransformBlock( name, 0, name.Length, null, 0 );
						byte[]	data	= File.ReadAllBytes( f );
						sha.TransformBlock( data, 0, data.Length, null, 0 );
					}
					sha.TransformFinalBlock( new byte[ 0 ], 0, 0 );
					return BitConverter.ToInt32( sha.Hash, 0 ) & int.MaxValue;
				}
			}
		}

		public string name
		{
			get { return string.Format( "contents_{0}.zip", version ); }
		}

		// The zip of that name, or null for any other name.
		public byte[] zip( string zipName )
		{
			if ( zipName != name ) {
				return null;
			}
			using ( MemoryStream mem = new MemoryStream() ) {
				using ( ZipArchive zip = new ZipArchive( mem, ZipArchiveMode.Create, true ) ) {
					foreach ( string f in files ) {
						add( zip, Path.GetRelativePath( folder, f ).Replace( '\\', '/' ), File.ReadAllBytes( f ) );
					}
					foreach ( string asset in assetFiles() ) {
						if ( !File.Exists( Path.Combine( folder, asset ) ) ) {
							add( zip, asset, new byte[ 0 ] );
						}
					}
					add( zip, VersionFile, Encoding.UTF8.GetBytes( version.ToString() ) );
				}
				return mem.ToArray();
			}
		}

		static void add( ZipArchive zip, string name, byte[] data )
		{
			using ( Stream s = zip.CreateEntry( name, CompressionLevel.Optimal ).Open() ) {
				s.Write( data, 0, data.Length );
			}
		}

		IEnumerable<string> assetFiles()
		{
			string	table	= Path.Combine( folder, "asset.json" );
			if ( !File.Exists( table ) ) {
				yield break;
			}
			foreach ( JsonNode row in JsonNode.Parse( File.ReadAllText( table ) ).AsArray() ) {
				yield return ( string )row[ "file" ];
			}
		}
	}
}
