// Stands in for the Unity engine: WWW and WWWForm over real HTTP (and file:// for local files). A
// request counts as taking no simulated time: isDone waits for the answer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient	client	= new HttpClient { Timeout = TimeSpan.FromSeconds( 60 ) };

		readonly Task	task;
		byte[]			m_bytes	= new byte[ 0 ];
		string			m_error;

		public WWW( string url ) : this( url, ( WWWForm )null )
		{
		}

		public WWW( string url, WWWForm form )
		{
			this.url	= url;
			task		= Task.Run( () => fetch( form ) );
		}

		public string url { get; private set; }

		void fetch( WWWForm form )
		{
			try {
				if ( url.StartsWith( "file://" ) ) {
					m_bytes	= File.ReadAllBytes( url.Substring( 7 ) );
					return;
				}
				HttpResponseMessage	res;
				if ( form != null ) {
					ByteArrayContent	content	= new ByteArrayContent( form.data );
					content.Headers.TryAddWithoutValidation( "Content-Type", "application/x-www-form-urlencoded" );
					res	= client.PostAsync( url, content ).Result;
				} else {
					res	= client.GetAsync( url ).Result;
				}
				m_bytes	= res.Content.ReadAsByteArrayAsync().Result;
				if ( !res.IsSuccessStatusCode ) {
					m_error	= string.Format( "{0} {1}", ( int )res.StatusCode, res.ReasonPhrase );
				}
			} catch ( Exception e ) {
				Exception	inner	= e is AggregateException ? e.InnerException : e;
				m_error	= inner.Message;
			}
		}

		public bool isDone
		{
			get {
				task.Wait();
				return true;
			}
		}

		public string error
		{
			get { return isDone ? m_error : null; }
		}

		public byte[] bytes
		{
			get { return isDone ? m_bytes : null; }
		}

		public string text
		{
			get { return isDone ? Encoding.UTF8.GetString( m_bytes ) : null; }
		}

		public float progress
		{
			get { return isDone ? 1 : 0; }
		}

		// A bundle of blank assets (there is no art here), or of the text that the file holds; none
		// when the download failed.
		public AssetBundle assetBundle
		{
			get { return isDone && m_error == null ? new AssetBundle { data = m_bytes } : null; }
		}

		public void Dispose()
		{
		}
	}

	public class WWWForm
	{
		readonly StringBuilder	body	= new StringBuilder();

		public void AddField( string fieldName, string value )
		{
			if ( body.Length > 0 ) {
				body.Append( '&' );
			}
			body.Append( Uri.EscapeDataString( fieldName ) ).Append( '=' ).Append( Uri.EscapeDataString( value ?? "" ) );
		}

		public void AddField( string fieldName, int i )
		{
			AddField( fieldName, i.ToString() );
		}

		public byte[] data
		{
			get { return Encoding.UTF8.GetBytes( body.ToString() ); }
		}
	}
}
