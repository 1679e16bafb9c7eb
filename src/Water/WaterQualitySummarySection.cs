/*
 * Fills the water quality section with EpaNetEngine calculation options chosen by the scenario's
 * calculation type. The type and the set-time-step flag are read first from the scenario's
 * calculation options. Each Age, Constituent or Trace case then adds the flag row, adds the time
 * step row only when the flag is true, and ends with that type's own tolerance.
 */
using Syrofen.Domain;
using Syrofen.Framework.Application;
using Syrofen.Support.Support;
using hr = Syrofen.Support.Support.TextManager;

namespace Syrofen.Reporting.Water
{
	public class WaterQualitySummarySection : DetailsReportSectionBase
	{
		#region Constructors
		public WaterQualitySummarySection(IDomainProject domainProject, int scenarioID)
			: base(domainProject, scenarioID, SectionType.WaterQuality)
		{
		}
		#endregion


		#region Abstract Overrides
		public override string SectionTitle
		{
			get
			{
				return hr.Current["hr_Section_WaterQuality"];
			}
		}

		protected override void InitializeSectionItemsImpl()
		{
			IModelingElementManager modelingElementManager = DomainProject.DomainDataSet.ScenarioManager;
			IModelingElement scenario = modelingElementManager.Element(ScenarioID);
			IScenario domainScenario = scenario as IScenario;

			int calculationOptionsID = domainScenario.CalculationOptionsID("EpaNetEngine");
			ICalculationOptionsManager calcOpsMgr = DomainProject.DomainDataSet.ScenarioManager.CalculationOptionsManager("EpaNetEngine");

			IField calculationTypeField = calcOpsMgr.CalculationOptionsField("CalculationType");
			// Both values are read with the same options ID that AddWaterQualitySummaryOption
			// looks up again for each field.
			EpaNetEngine_CalculationTypeEnum calcType = (EpaNetEngine_CalculationTypeEnum)calculationTypeField.GetValue(calculationOptionsID);
			IField setWaterQualityTimeStepField = calcOpsMgr.CalculationOptionsField("EpaSetWaterQualityTimeStep");
			bool setWaterQualityTimeStep = (bool)setWaterQualityTimeStepField.GetValue(calculationOptionsID);

			// Any calculation type other than these three matches no case, which leaves the
			// section without items.
			switch (calcType)
			{
				case EpaNetEngine_CalculationTypeEnum.Age:
					// For example, an Age run with the flag false yields two rows, the flag and
					// the age tolerance; with the flag true it yields three.
					AddWaterQualitySummaryOption(domainScenario, "EpaNetEngine", "EpaSetWaterQualityTimeStep");
					if (setWaterQualityTimeStep)
					{
						AddWaterQualitySummaryOption(domainScenario, "EpaNetEngine", "EpaWaterQualityTimeStep");
					}
					AddWaterQualitySummaryOption(domainScenario, "EpaNetEngine", "AgeAnalysisType_AgeTolerance");
					break;
				case EpaNetEngine_CalculationTypeEnum.Constituent:
					AddWaterQualitySummaryOption(domainScenario, "EpaNetEngine", "EpaSetWaterQualityTimeStep");
					if (setWaterQualityTimeStep)
					{
						AddWaterQualitySummaryOption(domainScenario, "EpaNetEngine", "EpaWaterQualityTimeStep");
					}
					AddWaterQualitySummaryOption(domainScenario, "EpaNetEngine", "ConstituentAnalysisType_ConstituentTolerance");
					break;
				case EpaNetEngine_CalculationTypeEnum.Trace:
					AddWaterQualitySummaryOption(domainScenario, "EpaNetEngine", "EpaSetWaterQualityTimeStep");
					if (setWaterQualityTimeStep)
					{
						AddWaterQualitySummaryOption(domainScenario, "EpaNetEngine", "EpaWaterQualityTimeStep");
					}
					AddWaterQualitySummaryOption(domainScenario, "EpaNetEngine", "TraceAnalysisType_TraceTolerance");
					break;
			}
		}

		/// <summary>
		/// Resolves the options record for the engine on the given scenario and adds the named
		/// field's value for that record as one section item.
		/// </summary>
		private void AddWaterQualitySummaryOption(IScenario scenario, string calculationEngineName, string fieldName)
		{
			int calculationOptionsID = scenario.CalculationOptionsID(calculationEngineName);
			ICalculationOptionsManager calculationOptionsManager = DomainProject.DomainDataSet.ScenarioManager.CalculationOptionsManager(calculationEngineName);
			IField field = calculationOptionsManager.CalculationOptionsField(fieldName);
			AddSectionItem(field, calculationOptionsID);
		}
		#endregion

	}
}
