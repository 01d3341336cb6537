/*
 * Serializable value type carrying a device identifier string for a Tourists login request.
 */
using System;
namespace Protocol
{
	[Serializable]
	public struct TouristsLoginRequest
	{
		public string DeviceUniqueIdentifier;
	}
}
