namespace Seagull.DataViewer.PrinterEvents {
	/// <summary>
	/// Enumerates the available built-in filters for querying printer events from the datasource.
	/// </summary>
	public enum PrinterEventFilterTypes {
		///<summary>
		/// No filter should be used to get data.
		///</summary>
		None = 0,
		///<summary>
		/// All printer events, which is potentially a lot of data.
		///</summary>
		All = 1,
		///<summary>
		/// Show me only printer events matching the supplied printer name.
		///</summary>
		EventsByPrinter = 2,
		///<summary>
		/// Show me only printer events matching the supplied computer name and printer name.
		///</summary>
		EventsByComputerAndPrinter = 3,
		/// <summary>
		/// Custom filter.
		/// </summary>
		Custom = 4,
	}
}
