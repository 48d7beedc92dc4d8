// Stand-in for the ad network (UnityEngine.Advertisements): no ads are fetched or shown. Initialize makes
// it ready; Show logs and counts. A test may make it unready.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool isInitialized, ready = true;
		public static int shown;

		public static void Initialize(string gameId) { Debug.Log("Advertisement.Initialize(" + gameId + ")"); isInitialized = true; }
		public static bool IsReady(string placementId) { return isInitialized && ready; }
		public static void Show(string placementId) { Debug.Log("Advertisement.Show(" + placementId + ")"); shown++; }

		internal static void Reset() { isInitialized = false; ready = true; shown = 0; }
	}
}
