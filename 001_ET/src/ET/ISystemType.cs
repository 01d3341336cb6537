/*
 * Requires each system to report two Type values through Type() and SystemType().
 */
using System;

namespace ET
{
	public interface ISystemType
	{
		Type Type();
		Type SystemType();
	}
}
