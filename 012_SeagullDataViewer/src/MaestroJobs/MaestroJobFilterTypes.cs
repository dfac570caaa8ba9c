namespace Seagull.DataViewer.MaestroJobs {
	/// <summary>
	/// Enumerates the available built-in filters for querying maestro job summaries from the datasource.
	/// </summary>
	public enum MaestroJobFilterTypes {
		///<summary>
		/// No filter should be used to get data.
		///</summary>
		None = 0,
		///<summary>
		/// All maestro jobs, which is potentially a lot of data.
		///</summary>
		All = 1,
		///<summary>
		/// Show me only maestro jobs with child print jobs that have errors.
		///</summary>
		JobsWithErrors = 2,
		///<summary>
		/// Show me only maestro jobs with child print jobs that have warnings. 
		///</summary>
		JobsWithWarnings = 3,
		///<summary>
		/// Show me maestro jobs matching the supplied computer name.
		///</summary>
		JobsByComputer = 4,
		///<summary>
		/// Show me maestro jobs matching the supplied computer and printer name.
		///</summary>
		JobsByComputerAndPrinter = 5,
		/// <summary>
		/// Custom filter.
		/// </summary>
		Custom = 6,
	}
}
