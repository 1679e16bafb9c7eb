/*
 * Fills the hydraulic summary section with eight EpaNetEngine calculation options for the scenario
 * given by ScenarioID. Options are added in the fixed order of the calls, which is the order they
 * appear in.
 */
using Syrofen.Domain;
using Syrofen.Framework.Application;
using Syrofen.Support.Support;
using hr = Syrofen.Support.Support.TextManager;

namespace Syrofen.Reporting.Water
{
	internal class WaterHydraulicSummarySection : HydraulicSummarySectionBase
	{
		public WaterHydraulicSummarySection(IDomainProject domainProject, int scenarioID)
			: base(domainProject, scenarioID)
		{
		}

		protected override void InitializeSectionItemsImpl()
		{
			IModelingElementManager modelingElementManager = DomainProject.DomainDataSet.ScenarioManager;
			IModelingElement scenario = modelingElementManager.Element(ScenarioID);
			// The manager returns a modeling element, which is cast with as, so an element that is
			// not an IScenario gives null here.
			IScenario domainScenario = scenario as IScenario;

			AddHydraulicSummaryOption(domainScenario, "EpaNetEngine", "TimeAnalysisType");
			AddHydraulicSummaryOption(domainScenario, "EpaNetEngine", "FrictionMethod");
			AddHydraulicSummaryOption(domainScenario, "EpaNetEngine", "EpaNetEngine_Accuracy");
			AddHydraulicSummaryOption(domainScenario, "EpaNetEngine", "EpaNetEngine_Trials");
			// The base date is the only option given an explicit DateTimeType, passed as DateTime.
			AddHydraulicSummaryOption(domainScenario, "EpaNetEngine", "EpaNetEngine_BaseDate", DateTimeType.DateTime);
			AddHydraulicSummaryOption(domainScenario, "EpaNetEngine", "EpsType_HydraulicTimeStep");
			AddHydraulicSummaryOption(domainScenario, "EpaNetEngine", "EpsType_Duration");
			AddHydraulicSummaryOption(domainScenario, "EpaNetEngine", "CalculationType");
		}
	}
}
