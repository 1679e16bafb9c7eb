/*
 * Fills the scenario Summary section. It fetches the scenario's modeling element by the stored
 * scenario ID and adds its ID, label and notes as label/value items. It then hands the scenario to
 * base-class helpers once per alternative type and once per calculation option type. Every heading
 * is looked up through TextManager.Current, so headings follow the active localized text.
 */
using System.Globalization;
using Syrofen.Domain;
using Syrofen.Domain.Water;
using Syrofen.Support.Support;
using Syrofen.Framework.Application;
using Syrofen.Framework.Application.HMIManagement;

namespace Syrofen.Reporting.Water
{
    /// <summary>
    /// This class provides all the details in the Summary section.
    /// </summary>
    internal class WaterScenarioSummarySection : ScenarioSummarySectionBase
    {
        #region constructor

        public WaterScenarioSummarySection(IDomainProject domainProject, int scenarioID) 
            : base(domainProject, scenarioID)
        {}

        #endregion

        #region Private methods

        protected override void InitializeSectionItemsImpl()
        {
            // This one element is read directly for its ID and notes, and through casts for its
            // label and its scenario data.
            IModelingElement element = DomainProject.DomainDataSet.ScenarioManager.Element(ScenarioID);

            // Invariant culture keeps the ID text the same whatever the user's regional settings
            // are.
            AddSectionItem(TextManager.Current[LabelNames.ID], element.Id.ToString(CultureInfo.InvariantCulture));
            // This is a direct cast, so an element that does not implement IEditLabeled throws
            // InvalidCastException here.
            AddSectionItem(TextManager.Current[LabelNames.LABEL], ((IEditLabeled)element).Label);
            AddSectionItem(TextManager.Current[LabelNames.NOTES], element.Notes);

            // Unlike the cast above, as gives null instead of throwing when the element is not an
            // IScenario, and that value is passed unchanged to every helper call below.
            IScenario scenario = element as IScenario;

            // Alternatives listed in the same order as the alternative overview / edit forms.
            AddAlternative(scenario, TextManager.Current[LabelNames.SS_ActiveTopology], TopologyAlternative.TypeId);
            // These calls differ only in their localized heading and the TypeId of the alternative
            // type they name.
            AddAlternative(scenario, TextManager.Current[LabelNames.SS_UserDataExtensions], UserDataExtensionsAlternative.TypeId);
            AddAlternative(scenario, TextManager.Current[LabelNames.SS_Physical], CoreNetworkPhysicalAlternative.TypeId);
            AddAlternative(scenario, TextManager.Current[LabelNames.SS_Demand], WaterDemandsAlternative.TypeId);
            AddAlternative(scenario, TextManager.Current[LabelNames.SS_InitialSettings], InitialSettingsAlternative.TypeId);
            AddAlternative(scenario, TextManager.Current[LabelNames.SS_Operational], OperationalTargetsAlternative.TypeId);
            AddAlternative(scenario, TextManager.Current[LabelNames.SS_Age], AgeAlternative.TypeId);
            AddAlternative(scenario, TextManager.Current[LabelNames.SS_Constituent], ConstituentAlternative.TypeId);
            AddAlternative(scenario, TextManager.Current[LabelNames.SS_Trace], TraceAlternative.TypeId);
            AddAlternative(scenario, TextManager.Current[LabelNames.SS_FireFlow], FireFlowAlternative.TypeId);
            AddAlternative(scenario, TextManager.Current[LabelNames.SS_EnergyCost], EnergyCostAlternative.TypeId);
            AddAlternative(scenario, TextManager.Current[LabelNames.SS_PressureDependentDemand], PressureDependentDemandAlternative.TypeId);
            AddAlternative(scenario, TextManager.Current[LabelNames.SS_Transient], TransientAlternative.TypeId);
            AddAlternative(scenario, TextManager.Current[LabelNames.SS_FailureHistory], FailureHistoryAlternative.TypeId);
            AddAlternative(scenario, TextManager.Current[LabelNames.SS_SCADA], ScadaAlternative.TypeId);

            // Calculation options listed in the same order as the calculation option overview / edit forms.
            AddCalculationOptions(scenario, TextManager.Current[LabelNames.SS_SteadyStateOpts], EpaNetMAPCalculationOptions.CalculationOptionID);
            // This second options entry is for transient calculation options, keyed by their own
            // CalculationOptionID, and follows the steady-state entry.
            AddCalculationOptions(scenario, TextManager.Current[LabelNames.SS_TransientOpts], HammerNumericalCalculationOptions.CalculationOptionID);
        }

        #endregion
    }
}
