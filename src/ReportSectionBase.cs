using Syrofen.Framework.Application;

namespace Syrofen.Reporting
{
	/// <summary>
	/// What every section holds: the project and scenario it reports on, and its type.
	/// </summary>
	public abstract class ReportSectionBase : IReportDefinitionSection
	{
		protected ReportSectionBase(IDomainProject domainProject, int scenarioID, SectionType sectionType)
		{
			DomainProject = domainProject;
			ScenarioID = scenarioID;
			SectionType = sectionType;
		}

		public abstract string SectionTitle { get; }

		public SectionType SectionType { get; private set; }

		protected IDomainProject DomainProject { get; private set; }

		protected int ScenarioID { get; private set; }
	}
}
