/*
 * Result codes for SDK calls: zero is success, and the error codes start at 100.
 */
namespace Kayac.Lobi.SDK
{
	public enum APIStatusCode
	{
		Success = 0,
		NetworkError = 100,
		ResponseError = 101,
		FatalError = 102,
	}
}
