// Stands in for the game's server: the stone shop. Billing stays unpaid here, so no purchase's
// receipt is ever taken: both calls are refused.
using System.Text.Json.Nodes;

namespace PotServer
{
	public static partial class Api
	{
		[Route( "shop/receipt" )]
		static JsonNode receipt( Call c )
		{
			throw new ApiError( Errors.Unpaid );
		}

		[Route( "shop/receipt_android" )]
		static JsonNode receiptAndroid( Call c )
		{
			throw new ApiError( Errors.Unpaid );
		}
	}
}
