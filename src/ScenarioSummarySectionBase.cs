using Syrofen.Domain;
using Syrofen.Framework.Application;
using Syrofen.Support.Support;

namespace Syrofen.Reporting
{
	/// <summary>
	/// The scenario's own rows, and the labels of the alternatives and calculation options it uses.
	/// </summary>
	public abstract class ScenarioSummarySectionBase : DetailsReportSectionBase
	{
		protected ScenarioSummarySectionBase(IDomainProject domainProject, int scenarioID)
			: base(domainProject, scenarioID, SectionType.ScenarioSummary)
		{
		}

		public override string SectionTitle
		{
			get { return TextManager.Current["hr_Section_ScenarioSummary"]; }
		}

		/// <summary>
		/// Adds a row with the label of the scenario's alternative of that type.
		/// </summary>
		protected void AddAlternative(IScenario scenario, string label, int alternativeTypeId)
		{
			IModelingElement alternative = DomainProject.DomainDataSet.AlternativeManager(alternativeTypeId).Element(scenario.AlternativeID(alternativeTypeId));
			AddSectionItem(label, ((IEditLabeled)alternative).Label);
		}

		/// <summary>
		/// Adds a row with the label of the scenario's calculation options set of that engine.
		/// </summary>
		protected void AddCalculationOptions(IScenario scenario, string label, string calculationOptionID)
		{
			ICalculationOptionsManager calculationOptionsManager = DomainProject.DomainDataSet.ScenarioManager.CalculationOptionsManager(calculationOptionID);
			IModelingElement calculationOptions = calculationOptionsManager.Element(scenario.CalculationOptionsID(calculationOptionID));
			AddSectionItem(label, ((IEditLabeled)calculationOptions).Label);
		}
	}
}
