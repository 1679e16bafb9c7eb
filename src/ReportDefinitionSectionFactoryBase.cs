/*
 * Maps each section type to an abstract builder that a subclass implements. It also declares
 * builders for transient result sections that take elements, a graph type and comparison
 * scenarios. The static constructor runs once, before the first factory is created, and adds this
 * assembly's Strings resources so that section titles looked up through TextManager resolve.
 * Subclasses reach the project and query state through protected properties.
 */
using System.Collections.Generic;
using System.Resources;
using Syrofen.Framework.Application;
using Syrofen.Support.Support;

namespace Syrofen.Reporting
{
	/// <summary>
	/// Builds report sections for the host. The first use adds the module's string table to the
	/// host's text manager.
	/// </summary>
	public abstract class ReportDefinitionSectionFactoryBase
	{
		static ReportDefinitionSectionFactoryBase()
		{
			// If this throws, the type cannot be used afterwards: each later use throws
			// TypeInitializationException.
			TextManager.Current.AddResourceManager(new ResourceManager("Syrofen.Reporting.Strings", typeof(ReportDefinitionSectionFactoryBase).Assembly));
		}

		protected ReportDefinitionSectionFactoryBase(IDomainProject project, IQueryReportApplicationState queryApplicationState)
		{
			DomainProject = project;
			QueryApplicationState = queryApplicationState;
		}

		protected IDomainProject DomainProject { get; private set; }

		protected IQueryReportApplicationState QueryApplicationState { get; private set; }

		/// <summary>
		/// The sections of that type for the scenario; none for a type that is not built here.
		/// </summary>
		public IList<IReportDefinitionSection> NewReportDefinitionSections(SectionType sectionType, int scenarioID)
		{
			// Single-section types are wrapped in a one-item list and the inventory builders
			// return lists themselves, so every answer is a list. Types with no case, such as
			// Table or Graph, give an empty list rather than null, so callers can AddRange every
			// result.
			switch (sectionType)
			{
				case SectionType.ScenarioSummary:
					return new List<IReportDefinitionSection> { NewScenarioSummarySection(scenarioID) };
				case SectionType.HydraulicSummary:
					return new List<IReportDefinitionSection> { NewHydraulicSummarySection(scenarioID) };
				case SectionType.WaterQuality:
					return new List<IReportDefinitionSection> { NewWaterQualitySummarySection(scenarioID) };
				case SectionType.NetworkInventory:
					return new List<IReportDefinitionSection> { NewNetworkInventorySection(scenarioID) };
				case SectionType.TransientNetworkInventory:
					return new List<IReportDefinitionSection> { NewTransientNetworkInventorySection(scenarioID) };
				case SectionType.PressurePipeInventory:
					return NewPressurePipeInventorySection(scenarioID);
				case SectionType.ConduitInventory:
					return NewConduitInventorySection(scenarioID);
				case SectionType.LateralInventory:
					return NewLateralInventorySection(scenarioID);
				default:
					return new List<IReportDefinitionSection>();
			}
		}

		public abstract IList<IReportDefinitionSection> NewTRVProfileTableSection(int scenarioID, int profileID, int graphType, double timeStepInSeconds);

		public abstract IList<IReportDefinitionSection> NewTRVTimeHistoryGraphSection(int scenarioID, double widthOfPageFactor, string aspectRatio, ReportingAlignment alignment, int pipeID, int nodeID, int graphType, HmIDCollection additionalScenarioIDs);

		public abstract IList<IReportDefinitionSection> NewTRVTimeHistoryDataTableSection(int scenarioID, int pipeID, int nodeID, int graphType, HmIDCollection additionalScenarioIDs);

		public abstract IList<IReportDefinitionSection> NewTRVExtendedNodeGraphSection(int scenarioID, double widthOfPageFactor, string aspectRatio, ReportingAlignment alignment, int nodeID, int graphType, HmIDCollection additionalScenarioIDs);

		public abstract IList<IReportDefinitionSection> NewTRVExtendedDataDataTableSection(int scenarioID, int nodeID, int graphType, HmIDCollection additionalScenarioIDs);

		/// <summary>
		/// The position of the time step in the scenario's results: -2 without results, -1 when no step is that time.
		/// </summary>
		protected abstract int GetTimeStepIndex(double timeInSeconds, int scenarioID);

		/// <summary>
		/// Each call of NewReportDefinitionSections calls its builder again, so the host gets fresh
		/// section objects each time.
		/// </summary>
		protected abstract IReportDefinitionSection NewScenarioSummarySection(int scenarioID);

		protected abstract IReportDefinitionSection NewHydraulicSummarySection(int scenarioID);

		protected abstract IReportDefinitionSection NewWaterQualitySummarySection(int scenarioID);

		protected abstract IReportDefinitionSection NewNetworkInventorySection(int scenarioID);

		protected abstract IReportDefinitionSection NewTransientNetworkInventorySection(int scenarioID);

		protected abstract IList<IReportDefinitionSection> NewPressurePipeInventorySection(int scenarioID);

		protected abstract IList<IReportDefinitionSection> NewConduitInventorySection(int scenarioID);

		protected abstract IList<IReportDefinitionSection> NewLateralInventorySection(int scenarioID);
	}
}
