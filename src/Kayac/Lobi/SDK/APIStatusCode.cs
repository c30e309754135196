/*
 * API result codes; ResponseError is implicitly 101, between NetworkError and FatalError.
 */
using UnityEngine;
namespace Kayac.Lobi.SDK
{
	public enum APIStatusCode
	{
		Success,
		NetworkError = 100,
		ResponseError,
		FatalError = 102
	}
}
