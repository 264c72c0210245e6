/*
 * Enumerates four kinds of click failure, valued 0 to 3 in declaration order.
 */
using UnityEngine;

namespace ChartboostSDK {
	public enum CBClickError {
		UriInvalid,
		UriUnrecognized,
		AgeGateFailure,
		Internal
	}
}
