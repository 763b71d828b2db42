/*
 * Holds one shared UnifiedAchievement object for each of the six achievements, built once from a
 * name and an ID string, and hands them out through read-only properties. The ID strings are the
 * same ones that CloudIDs.AchievementIDs returns, so the two lists must be edited together.
 */
using CloudOnce.Internal;

using UnityEngine;

namespace CloudOnce
{
	public static class Achievements
	{
		/// <summary>
		/// These static readonly fields are all created the first time any member of this class is
		/// used, so every caller gets the same six instances.
		/// </summary>
		private static readonly UnifiedAchievement s_winvsRookie = new UnifiedAchievement("WinvsRookie", "ACHIEVEMENT_ID_WINVS_ROOKIE");
		private static readonly UnifiedAchievement s_winvsVeteran = new UnifiedAchievement("WinvsVeteran", "ACHIEVEMENT_ID_WINVS_VETERAN");
		private static readonly UnifiedAchievement s_winvsLegend = new UnifiedAchievement("WinvsLegend", "ACHIEVEMENT_ID_WINVS_LEGEND");
		private static readonly UnifiedAchievement s_electrifyingDunk = new UnifiedAchievement("ElectrifyingDunk", "ACHIEVEMENT_ID_ELECTRIFYING_DUNK");
		private static readonly UnifiedAchievement s_campaigning = new UnifiedAchievement("Campaigning", "ACHIEVEMENT_ID_CAMPAIGNING");
		private static readonly UnifiedAchievement s_winvsHardcore = new UnifiedAchievement("WinvsHardcore", "ACHIEVEMENT_ID_WINVS_HARDCORE");

		public static UnifiedAchievement WinvsRookie { get { return s_winvsRookie; } }
		public static UnifiedAchievement WinvsVeteran { get { return s_winvsVeteran; } }
		public static UnifiedAchievement WinvsLegend { get { return s_winvsLegend; } }
		public static UnifiedAchievement ElectrifyingDunk { get { return s_electrifyingDunk; } }
		public static UnifiedAchievement Campaigning { get { return s_campaigning; } }
		public static UnifiedAchievement WinvsHardcore { get { return s_winvsHardcore; } }

		public static UnifiedAchievement[] All
		{
			get
			{
				// A new array is built on each read, so a caller can reorder or overwrite its
				// slots without changing what the properties return. A new achievement must also
				// be added to this list, or All will leave it out.
				return new UnifiedAchievement[]
				{
					WinvsRookie, WinvsVeteran, WinvsLegend, ElectrifyingDunk, Campaigning, WinvsHardcore
				};
			}
		}
	}
}
