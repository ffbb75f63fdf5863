// Stand-in for Audience Network's AudienceNetwork.Utility namespace (its AdUtility helpers); the scripts only import it.
namespace AudienceNetwork.Utility {
	public static class AdUtility {
	}
}
