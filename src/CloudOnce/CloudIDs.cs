using CloudOnce.Internal;

using UnityEngine;

namespace CloudOnce
{
	/// <summary>
	/// Includes a static string for each achievement ID for easy access in your code.
	/// </summary>
	public static class CloudIDs
	{
		/// <summary>
		/// Provides an easy, error-free way to access your achievement IDs.
		/// </summary>
		public static class AchievementIDs
		{
			/// <summary>
			/// These strings must stay identical to the second constructor argument in
			/// Achievements, since both name the same achievement.
			/// </summary>
			public static string WinvsRookie => "ACHIEVEMENT_ID_WINVS_ROOKIE";
			public static string WinvsVeteran => "ACHIEVEMENT_ID_WINVS_VETERAN";
			public static string WinvsLegend => "ACHIEVEMENT_ID_WINVS_LEGEND";
			public static string ElectrifyingDunk => "ACHIEVEMENT_ID_ELECTRIFYING_DUNK";
			public static string Campaigning => "ACHIEVEMENT_ID_CAMPAIGNING";
			public static string WinvsHardcore => "ACHIEVEMENT_ID_WINVS_HARDCORE";
		}
	}
}
