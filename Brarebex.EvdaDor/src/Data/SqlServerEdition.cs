namespace Brarebex.EvdaDor.Data
{
	/// <summary>
	/// The edition of a SQL Server, as SERVERPROPERTY('EditionID') gives it.
	/// </summary>
	public enum SqlServerEdition
	{
		Unknown = 0,
		Enterprise = 1804890536,
		EnterpriseCoreBased = 1872460670,
		EnterpriseEvaluation = 610778273,
		BusinessIntelligence = 284895786,
		Developer = -2117995310,
		Express = -1592396055,
		ExpressWithAdvancedServices = -133711905,
		Standard = -1534726760,
		Web = 1293598313,
		Azure = 1674378470
	}
}
