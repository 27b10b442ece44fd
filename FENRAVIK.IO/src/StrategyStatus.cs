namespace FENRAVIK.IO
{
	// Result of validating a save location
	public enum StrategyStatus
	{
		Go = 0,
		NoGo = 1,
		/// <summary>
		/// Used after a cancel or failed server check; NoGo marks an empty or malformed location.
		/// </summary>
		Unknown = 2,
	}
} // namespace FENRAVIK.IO
