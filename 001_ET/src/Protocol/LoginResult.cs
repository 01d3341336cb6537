/*
 * Serializable value type carrying one AccountInfo as the result of a login.
 */
using System;
namespace Protocol
{
	[Serializable]
	public struct LoginResult
	{
		public AccountInfo info;
	}
}
