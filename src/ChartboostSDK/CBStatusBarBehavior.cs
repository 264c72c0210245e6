/*
 * Three named status-bar behaviors, valued 0 to 2 in declaration order.
 */
using UnityEngine;

namespace ChartboostSDK {
	public enum CBStatusBarBehavior {
		Ignore,
		RespectButtons,
		Respect
	}
}
