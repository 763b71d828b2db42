/*
 * Exposes seventeen cloud-synced values as plain static int and string properties. Each one is
 * backed by a CloudInt or CloudString built with a storage key, PersistenceType.Latest and a
 * default value, and each getter and setter forwards to that object's Value. The backing objects
 * are created the first time the class is used, so the first read of any property builds all
 * seventeen. The key strings identify the stored data: if a key is renamed, the value saved under
 * the old key is no longer reached through this class.
 */
using CloudOnce.Internal;

namespace CloudOnce
{
	/// <summary>
	/// Cloud-synced variables of several formats.
	/// </summary>
	public static class CloudVariables
	{
		/// <summary>
		/// cc, cm, gc and gm use the same settings: Latest persistence and 0 as the default.
		/// </summary>
		private static readonly CloudOnce.CloudPrefs.CloudInt s_cc = new CloudOnce.CloudPrefs.CloudInt("cc", PersistenceType.Latest, 0);
		private static readonly CloudOnce.CloudPrefs.CloudInt s_cm = new CloudOnce.CloudPrefs.CloudInt("cm", PersistenceType.Latest, 0);
		private static readonly CloudOnce.CloudPrefs.CloudInt s_gc = new CloudOnce.CloudPrefs.CloudInt("gc", PersistenceType.Latest, 0);
		private static readonly CloudOnce.CloudPrefs.CloudInt s_gm = new CloudOnce.CloudPrefs.CloudInt("gm", PersistenceType.Latest, 0);
		/// <summary>
		/// campaigndata uses the string "0" as its default, while the unlocked lists below use
		/// string.Empty, so code that parses these strings must handle both starting forms.
		/// </summary>
		private static readonly CloudOnce.CloudPrefs.CloudString s_campaigndata = new CloudOnce.CloudPrefs.CloudString("campaigndata", PersistenceType.Latest, "0");
		/// <summary>
		/// All seven unlocked-item strings default to string.Empty. This class treats them as
		/// opaque text and does no parsing or checking, so their format is set entirely by the code
		/// that reads and writes them.
		/// </summary>
		private static readonly CloudOnce.CloudPrefs.CloudString s_unlockedBallSurfaces = new CloudOnce.CloudPrefs.CloudString("unlockedBallSurfaces", PersistenceType.Latest, string.Empty);
		private static readonly CloudOnce.CloudPrefs.CloudString s_unlockedCourtFloors = new CloudOnce.CloudPrefs.CloudString("unlockedCourtFloors", PersistenceType.Latest, string.Empty);
		private static readonly CloudOnce.CloudPrefs.CloudString s_unlockedShoes = new CloudOnce.CloudPrefs.CloudString("unlockedShoes", PersistenceType.Latest, string.Empty);
		private static readonly CloudOnce.CloudPrefs.CloudString s_unlockedCapes = new CloudOnce.CloudPrefs.CloudString("unlockedCapes", PersistenceType.Latest, string.Empty);
		private static readonly CloudOnce.CloudPrefs.CloudString s_unlockedCodes = new CloudOnce.CloudPrefs.CloudString("unlockedCodes", PersistenceType.Latest, string.Empty);
		private static readonly CloudOnce.CloudPrefs.CloudString s_unlockedGoals = new CloudOnce.CloudPrefs.CloudString("unlockedGoals", PersistenceType.Latest, string.Empty);
		private static readonly CloudOnce.CloudPrefs.CloudString s_unlockedTrophies = new CloudOnce.CloudPrefs.CloudString("unlockedTrophies", PersistenceType.Latest, string.Empty);
		/// <summary>
		/// The four active-item IDs default to 0. Nothing here checks them against the unlocked
		/// lists, so an ID can be stored that no unlocked string contains.
		/// </summary>
		private static readonly CloudOnce.CloudPrefs.CloudInt s_activeBallSurfaceItemID = new CloudOnce.CloudPrefs.CloudInt("activeBallSurfaceItemID", PersistenceType.Latest, 0);
		private static readonly CloudOnce.CloudPrefs.CloudInt s_activeCourtFloorItemID = new CloudOnce.CloudPrefs.CloudInt("activeCourtFloorItemID", PersistenceType.Latest, 0);
		private static readonly CloudOnce.CloudPrefs.CloudInt s_activeShoeItemID = new CloudOnce.CloudPrefs.CloudInt("activeShoeItemID", PersistenceType.Latest, 0);
		private static readonly CloudOnce.CloudPrefs.CloudInt s_activeCapeItemID = new CloudOnce.CloudPrefs.CloudInt("activeCapeItemID", PersistenceType.Latest, 0);
		/// <summary>
		/// testData is stored and synced like the other values, under the key "testData" with a
		/// default of 0.
		/// </summary>
		private static readonly CloudOnce.CloudPrefs.CloudInt s_testData = new CloudOnce.CloudPrefs.CloudInt("testData", PersistenceType.Latest, 0);

		/// <summary>
		/// Each property is a plain pass-through: the getter returns the backing object's current
		/// Value and the setter assigns to it. Any saving, syncing or checking therefore happens in
		/// CloudInt or CloudString, not in this class.
		/// </summary>
		public static int cc
		{
			get { return s_cc.Value; }
			set { s_cc.Value = value; }
		}

		public static int cm
		{
			get { return s_cm.Value; }
			set { s_cm.Value = value; }
		}

		public static int gc
		{
			get { return s_gc.Value; }
			set { s_gc.Value = value; }
		}

		public static int gm
		{
			get { return s_gm.Value; }
			set { s_gm.Value = value; }
		}

		/// <summary>
		/// Any string, including null, is passed straight to the CloudString, and nothing in this
		/// class checks it.
		/// </summary>
		public static string campaigndata
		{
			get { return s_campaigndata.Value; }
			set { s_campaigndata.Value = value; }
		}

		public static string unlockedBallSurfaces
		{
			get { return s_unlockedBallSurfaces.Value; }
			set { s_unlockedBallSurfaces.Value = value; }
		}

		public static string unlockedCourtFloors
		{
			get { return s_unlockedCourtFloors.Value; }
			set { s_unlockedCourtFloors.Value = value; }
		}

		public static string unlockedShoes
		{
			get { return s_unlockedShoes.Value; }
			set { s_unlockedShoes.Value = value; }
		}

		public static string unlockedCapes
		{
			get { return s_unlockedCapes.Value; }
			set { s_unlockedCapes.Value = value; }
		}

		public static string unlockedCodes
		{
			get { return s_unlockedCodes.Value; }
			set { s_unlockedCodes.Value = value; }
		}

		public static string unlockedGoals
		{
			get { return s_unlockedGoals.Value; }
			set { s_unlockedGoals.Value = value; }
		}

		public static string unlockedTrophies
		{
			get { return s_unlockedTrophies.Value; }
			set { s_unlockedTrophies.Value = value; }
		}

		/// <summary>
		/// Setting an active-item ID changes only that ID, and the matching unlocked string is left
		/// as it is.
		/// </summary>
		public static int activeBallSurfaceItemID
		{
			get { return s_activeBallSurfaceItemID.Value; }
			set { s_activeBallSurfaceItemID.Value = value; }
		}

		public static int activeCourtFloorItemID
		{
			get { return s_activeCourtFloorItemID.Value; }
			set { s_activeCourtFloorItemID.Value = value; }
		}

		public static int activeShoeItemID
		{
			get { return s_activeShoeItemID.Value; }
			set { s_activeShoeItemID.Value = value; }
		}

		public static int activeCapeItemID
		{
			get { return s_activeCapeItemID.Value; }
			set { s_activeCapeItemID.Value = value; }
		}

		public static int testData
		{
			get { return s_testData.Value; }
			set { s_testData.Value = value; }
		}
	}
}
