namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// The unique label ID, printing options and back (or front) attributes. Usually the label ID information is referenced by the print jobs ID and the back label attribute is false.
	/// If sending an image to the printer interface, the label ID should be retrieved by P1_PAL_LABELID_FROM_VALUE and the back label attribute should be set by P4_P2_PAL_GET_POSITION. Each imagae
	/// component can make its own print job ID and label ID information for the interface.
	/// </summary>
	internal class LabelInfoOptions
	{
		/// <summary>
		/// Plain holder; values are not checked.
		/// </summary>
		private int m_labelId;

		private int m_mediaHandling;

		private bool m_IsOnBack;

		/// <summary>The unique label ID.</summary>
		public int LabelID { get { return m_labelId; } set { m_labelId = value; } }

		/// <summary>The printer options for paper media handling.</summary>
		public int MediaHandling { get { return m_mediaHandling; } set { m_mediaHandling = value; } }

		/// <summary>Whether it is back label or not.</summary>
		public bool Back { get { return m_IsOnBack; } set { m_IsOnBack = value; } }

		/// <summary>
		/// All three values are stored as given, with no range check on labelID or mediaHandling.
		/// </summary>
		public LabelInfoOptions(int labelID, int mediaHandling, bool back)
		{
			m_labelId = labelID;
			m_mediaHandling = mediaHandling;
			m_IsOnBack = back;
		}
	}
}
