/*
 * Status codes for API results: 0 means success, and 100 to 102 are failures.
 */
namespace Kayac.Lobi.SDK {
	public enum APIStatusCode {
		Success			= 0 ,
		NetworkError	= 100 ,
		ResponseError	= 101 ,
		FatalError		= 102 ,
	}
}
