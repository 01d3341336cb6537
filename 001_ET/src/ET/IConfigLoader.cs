/*
 * Loads config data as raw bytes, either all at once into a dictionary or one entry by name.
 */
using System.Collections.Generic;

namespace ET
{
	public interface IConfigLoader
	{
		/// <summary>
		/// Fills the dictionary the caller supplies instead of returning a new one.
		/// </summary>
		void GetAllConfigBytes(Dictionary<string, byte[]> output);
		byte[] GetOneConfigBytes(string configName);
	}
}
