/*
 * Lets subclasses add one calculation option per row. Each row looks up the engine's options
 * manager, takes the named field and reads it under the options set ID the scenario uses for that
 * engine. The title comes from the string table that the factory's static constructor loads.
 */
using Syrofen.Domain;
using Syrofen.Framework.Application;
using Syrofen.Support.Support;

namespace Syrofen.Reporting
{
	/// <summary>
	/// Rows of the scenario's calculation options: each field's label and the value its options set holds.
	/// </summary>
	public abstract class HydraulicSummarySectionBase : DetailsReportSectionBase
	{
		protected HydraulicSummarySectionBase(IDomainProject domainProject, int scenarioID)
			: base(domainProject, scenarioID, SectionType.HydraulicSummary)
		{
		}

		public override string SectionTitle
		{
			get { return TextManager.Current["hr_Section_HydraulicSummary"]; }
		}

		protected void AddHydraulicSummaryOption(IScenario scenario, string calculationEngineName, string fieldName)
		{
			// Dates default to date only; pass DateTimeType.DateTime to show the time as well.
			AddHydraulicSummaryOption(scenario, calculationEngineName, fieldName, DateTimeType.Date);
		}

		protected void AddHydraulicSummaryOption(IScenario scenario, string calculationEngineName, string fieldName, DateTimeType dateTimeType)
		{
			ICalculationOptionsManager calculationOptionsManager = DomainProject.DomainDataSet.ScenarioManager.CalculationOptionsManager(calculationEngineName);
			AddSectionItem(calculationOptionsManager.CalculationOptionsField(fieldName), scenario.CalculationOptionsID(calculationEngineName), dateTimeType);
		}
	}
}
