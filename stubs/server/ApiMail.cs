// Stands in for the game's server: the mailbox. A mail may carry a gift, which is given when the
// mail is received (read); read mail that isn't protected can be deleted.
using System.Linq;
using System.Text.Json.Nodes;

namespace PotServer
{
	public static partial class Api
	{
		// Puts a mail into the player's mailbox; gift is an item or null.
		static void sendMail( JsonObject player, string sender, string subject, string sentence, JsonObject gift )
		{
			long	id	= lng( player[ "next_mail_id" ] );
			player[ "next_mail_id" ]	= id + 1;
			player[ "mails" ].AsArray().Add( new JsonObject {
				[ "mail_id" ] = id, [ "sender_name" ] = sender, [ "sender_chara_id" ] = 0, [ "subject" ] = subject,
				[ "sentence" ] = sentence, [ "transmit_date" ] = now, [ "read" ] = false, [ "protect" ] = false, [ "item" ] = gift,
			} );
		}

		static JsonArray mails( Call c )
		{
			return c.player[ "mails" ].AsArray();
		}

		static JsonObject mail( Call c )
		{
			long	id;
			JsonObject	found	= long.TryParse( c[ "mail_id" ], out id ) ? mails( c ).FirstOrDefault( m => lng( m[ "mail_id" ] ) == id ) as JsonObject : null;
			if ( found == null ) {
				throw new ApiError( Errors.BadRequest );
			}
			return found;
		}

		// Marks the mail read and gives its gift, once; true when there was a gift.
		static bool receive( Call c, JsonObject m )
		{
			if ( ( bool )m[ "read" ] ) {
				return false;
			}
			m[ "read" ]	= true;
			if ( m[ "item" ] == null ) {
				return false;
			}
			give( c.player, m[ "item" ].AsObject() );
			return true;
		}

		// The mailbox with the status, units, materials and book that gifts change.
		static JsonObject mailReply( Call c )
		{
			JsonObject	reply	= playerData( c );
			reply[ "mail" ]	= mails( c ).DeepClone();
			return reply;
		}

		[Route( "mail/list" )]
		static JsonNode mailList( Call c )
		{
			return new JsonObject { [ "mail" ] = mails( c ).DeepClone() };
		}

		[Route( "mail/receive" )]
		static JsonNode mailReceive( Call c )
		{
			receive( c, mail( c ) );
			return mailReply( c );
		}

		// Receives every mail; count is how many gifts came.
		[Route( "mail/receive_all" )]
		static JsonNode mailReceiveAll( Call c )
		{
			int	count	= mails( c ).Count( m => receive( c, m.AsObject() ) );
			JsonObject	reply	= mailReply( c );
			reply[ "count" ]	= count;
			return reply;
		}

		// Deletes a read mail that isn't protected.
		[Route( "mail/delete" )]
		static JsonNode mailDelete( Call c )
		{
			JsonObject	m	= mail( c );
			if ( !( bool )m[ "read" ] || ( bool )m[ "protect" ] ) {
				throw new ApiError( Errors.BadRequest );
			}
			mails( c ).Remove( m );
			return new JsonObject();
		}

		[Route( "mail/delete_all" )]
		static JsonNode mailDeleteAll( Call c )
		{
			foreach ( JsonNode m in mails( c ).Where( m => ( bool )m[ "read" ] && !( bool )m[ "protect" ] ).ToList() ) {
				mails( c ).Remove( m );
			}
			return new JsonObject();
		}

		[Route( "mail/protect" )]
		static JsonNode mailProtect( Call c )
		{
			mail( c )[ "protect" ]	= c[ "protect" ] == "1";
			return new JsonObject();
		}
	}
}
