namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Values that denote the categories of information that can be preserved during
	/// database maintenance operations such as cleanup, and restore.
	/// </summary>
	enum EMaintenanceCategoryBits
	{
		/// <summary>
		/// Members carry their default values 0 through 9 and are used as bit positions, not masks.
		/// </summary>
		BtMessages,			// bool value
		BtLabelImages,			// bool value
		BtLabelData,			// bool value
		BtPrintJobs,		// bool value
		BtFormatBlobs,		// bool value
		BtFormats,		// bool value
		AppMessages,			// bool value
		PmPrinterEvents,		// bool value
		PmInventoryEvents,		// bool value
		ScSecurityEvents,		// bool value

		// Sub categories are not stored in properties as these are not configured
		// at a detail level in the user interface.
		AllCategories,		// The Max value of mask indicating all categories.
		Max
	}
}
