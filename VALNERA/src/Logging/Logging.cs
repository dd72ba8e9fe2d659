/*
 * Declares message severity types and how widely messages are distributed.
 */
using System;

namespace VALNERA.Logging
{
	[Serializable]
	public enum MessageTypes
	{
		MESSAGE,
		WARNING,
		ERROR
	}

	public enum MessageDistributionLevel
	{
		PRIVATE,
		APP,
		CONNECTION,
		GLOBAL
	}
}
