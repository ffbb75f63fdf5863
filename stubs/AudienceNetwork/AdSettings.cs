// Stand-in for Audience Network's AdSettings: the devices that get test ads.
using System.Collections.Generic;

namespace AudienceNetwork {
	public static class AdSettings {
		static List<string> testDevices = new List<string>();

		public static void AddTestDevice (string deviceID) {
			if (!testDevices.Contains(deviceID)) {
				testDevices.Add(deviceID);
			}
		}
	}
}
