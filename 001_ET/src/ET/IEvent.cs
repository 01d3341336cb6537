/*
 * Requires each event to report its event Type at runtime.
 */
using System;

namespace ET
{
	public interface IEvent
	{
		Type GetEventType();
	}
}
