namespace Syrofen.Reporting
{
	/// <summary>
	/// A section of a report, as the factory hands it to the host.
	/// </summary>
	public interface IReportDefinitionSection
	{
		string SectionTitle { get; }
	}
}
