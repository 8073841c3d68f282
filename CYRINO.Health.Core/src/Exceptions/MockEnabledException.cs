/*
 * Thrown in place of a real HTTP result when a mock network status is configured; it carries that
 * status.
 */
using System;
using CYRINO.Health.Core.Enums;

namespace CYRINO.Health.Core.Exceptions
{
	public class MockEnabledException : Exception
	{
		public MockEnabledException(NetworkStatus networkStatus)
		{
			MockNetworkStatus = networkStatus;
		}

		public NetworkStatus MockNetworkStatus { get;  }
	}
}
