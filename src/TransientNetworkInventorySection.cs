/*
 * Builds the transient network inventory, a list of labelled counts of transient element types,
 * some followed by indented rows that break a count down by a choice field. Each top-level count
 * is added in a fixed order. Whenever that count is positive, a helper adds its sub-rows directly
 * beneath it, so the order of calls is the order of rows in the report. The helpers look up a
 * choice field to get display labels, then ask the base class for one subcount per choice value
 * and add a "-"-prefixed row for each.
 */
using System;
using System.Collections;

using Syrofen.Domain;
using Syrofen.Framework.Application;
using Syrofen.Framework.Object;
using Syrofen.Support.Support;
using Domain = Syrofen.Domain;
using Syrofen.Framework.ConfigurationManagement;
using Syrofen.Framework.Adapting;

namespace Syrofen.Reporting
{
	internal class TransientNetworkInventorySection : NetworkInventorySectionBase
	{
		/// <summary>
		/// Passed to DomainElementField for fields that are later queried under the "Physical"
		/// name. HammerAlternativeType likewise pairs with fields queried under "Hammer".
		/// </summary>
		private const int PhysicalAlternativeType = 4;
		private const int HammerAlternativeType = 50;

        public TransientNetworkInventorySection(IDomainProject domainProject, int scenarioID)
			:
			base(domainProject, scenarioID, SectionType.TransientNetworkInventory)
		{
		}

		protected override void InitializeSectionItemsImpl()
		{
			// Surge has no breakdown, so its count is added unconditionally and the return value
			// is ignored.
			base.AddElementCount((int)DomainElementType.Surge);

            // The returned count gates the sub-rows: with no periodic head/flow elements, the four
            // sinusoidal rows are left out instead of showing zeros.
            if (AddElementCount((int)DomainElementType.PeriodicHeadFlow) > 0)
			{
				AddSubPeriodicHeadFlowCount();
			}

            if (AddElementCount((int)DomainElementType.AirValve) > 0)
            {
                AddSubAirValveCount();
            }

			base.AddElementCount((int)DomainElementType.PressureRelief);
			base.AddElementCount((int)DomainElementType.BreakVariable);

			if(AddElementCount((int)DomainElementType.CheckValve) > 0)
			{
				AddSubCheckValveCount();
			}

			base.AddElementCount((int)DomainElementType.FixedElevationTank);

			if (AddElementCount((int)DomainElementType.DischargeToAtmosphere) > 0)
			{
				AddSubDischargeToAtmosphereCount();
			}

			base.AddElementCount((int)DomainElementType.Reservoir);
			base.AddElementCount((int)DomainElementType.Junction);

			if (AddElementCount((int)DomainElementType.SurgeTank) > 0)
			{
				AddSubSurgeTankCount();
			}
		}

		public override string SectionTitle
		{
			get
			{
                return TextManager.Current["hr_Section_TransientNetworkInventory"];
			}
		}


		/// <summary>
		/// Adds four rows from two switches. The boolean argument separates the Sinusoidal and
		/// NotSinusoidal labels, and the trailing 0 or 1 separates the Head and Flow labels. Each
		/// call also filters on TransientBehavior with an EQ list comparison. The labels come
		/// straight from TextManager rather than a choice list and carry no "-" prefix.
		/// </summary>
		private void AddSubPeriodicHeadFlowCount()
		{
			int subcount = GetDomainSubcount((int)DomainElementType.PeriodicHeadFlow, "Hammer_Sinusoidal", "Hammer", true, "TransientBehavior", "Hammer", ComparisonOperator.EQ, FieldDataType.t_list, 0);
			AddSectionItem(TextManager.Current["SinusoidalHead"], subcount.ToString());

			subcount = GetDomainSubcount((int)DomainElementType.PeriodicHeadFlow, "Hammer_Sinusoidal", "Hammer", false, "TransientBehavior", "Hammer", ComparisonOperator.EQ, FieldDataType.t_list, 0);
			AddSectionItem(TextManager.Current["NotSinusoidalHead"], subcount.ToString());

			subcount = GetDomainSubcount((int)DomainElementType.PeriodicHeadFlow, "Hammer_Sinusoidal", "Hammer", true, "TransientBehavior", "Hammer", ComparisonOperator.EQ, FieldDataType.t_list, 1);		
			AddSectionItem(TextManager.Current["SinusoidalFlow"], subcount.ToString());

			subcount = GetDomainSubcount((int)DomainElementType.PeriodicHeadFlow, "Hammer_Sinusoidal", "Hammer", false, "TransientBehavior", "Hammer", ComparisonOperator.EQ, FieldDataType.t_list, 1);		
			AddSectionItem(TextManager.Current["NotSinusoidalFlow"], subcount.ToString());
        }


        /// <summary>
        /// Reads the AirValveType choice list to label each row, then counts air valves per type in
        /// the fixed order Slow, Automatic, Combination, Vacuum. Only these four values are
        /// reported.
        /// </summary>
        private void AddSubAirValveCount()
        {
            IField airValveTypeField = this.DomainProject.DomainDataSet.FieldManager.DomainElementField("AirValveType", HammerAlternativeType, (int)DomainElementType.AirValve);
            IList airValveTypeList = ChoiceFieldDefinitionFactory.NewFactoryChoiceList((IEnumeratedField)airValveTypeField, true);

            int subcount = GetDomainSubcount((int)DomainElementType.AirValve, "AirValveType", "Hammer", (int)Domain.AirValveType.Slow);
            AddSectionItem("-" + GetSubelementLabel(airValveTypeList, (int)Domain.AirValveType.Slow), subcount.ToString());

            subcount = GetDomainSubcount((int)DomainElementType.AirValve, "AirValveType", "Hammer", (int)Domain.AirValveType.Automatic);
            AddSectionItem("-" + GetSubelementLabel(airValveTypeList, (int)Domain.AirValveType.Automatic), subcount.ToString());

            subcount = GetDomainSubcount((int)DomainElementType.AirValve, "AirValveType", "Hammer", (int)Domain.AirValveType.Combination);
            AddSectionItem("-" + GetSubelementLabel(airValveTypeList, (int)Domain.AirValveType.Combination), subcount.ToString());

            subcount = GetDomainSubcount((int)DomainElementType.AirValve, "AirValveType", "Hammer", (int)Domain.AirValveType.Vacuum);
            AddSectionItem("-" + GetSubelementLabel(airValveTypeList, (int)Domain.AirValveType.Vacuum), subcount.ToString());
        }

		/// <summary>
		/// Same pattern for check valves: the flow direction field is read under the physical
		/// alternative and reported as Forward, then Reverse.
		/// </summary>
		private void AddSubCheckValveCount()
		{
			IField checkValveFlowDirectionField = this.DomainProject.DomainDataSet.FieldManager.DomainElementField("CheckValveFlowDirection", PhysicalAlternativeType, (int)DomainElementType.CheckValve);
			IList checkValveList = ChoiceFieldDefinitionFactory.NewFactoryChoiceList((IEnumeratedField)checkValveFlowDirectionField, true);

			int subcount = GetDomainSubcount((int)DomainElementType.CheckValve, "CheckValveFlowDirection", "Physical", (int)CheckValveDirection.Forward);
			AddSectionItem("-" + GetSubelementLabel(checkValveList, (int)CheckValveDirection.Forward), subcount.ToString());

			subcount = GetDomainSubcount((int)DomainElementType.CheckValve, "CheckValveFlowDirection", "Physical", (int)CheckValveDirection.Reverse);
			AddSectionItem("-" + GetSubelementLabel(checkValveList, (int)CheckValveDirection.Reverse), subcount.ToString());
		}

		/// <summary>
		/// Uses the string overload of DomainElementField and builds the choice list without the
		/// second argument that the other helpers pass as true. Rows are added as Orifice,
		/// NozzleAndOrifice, Nozzle.
		/// </summary>
		private void AddSubDischargeToAtmosphereCount()
		{
			IField dischargeAtmosphericElementTypeField = this.DomainProject.DomainDataSet.FieldManager.DomainElementField("DischargeElementType", "Hammer", "DischargeToAtmosphere");
			IList dischargeAtmosphericElementTypeList = ChoiceFieldDefinitionFactory.NewFactoryChoiceList((IEnumeratedField)dischargeAtmosphericElementTypeField);

			int subcount = GetDomainSubcount((int)DomainElementType.DischargeToAtmosphere, "DischargeElementType", "Hammer", (int)DischargeAtmosphericElementType.Orifice);
			AddSectionItem("-" + GetSubelementLabel(dischargeAtmosphericElementTypeList, (int)DischargeAtmosphericElementType.Orifice), subcount.ToString());

			subcount = GetDomainSubcount((int)DomainElementType.DischargeToAtmosphere, "DischargeElementType", "Hammer", (int)DischargeAtmosphericElementType.NozzleAndOrifice);
			AddSectionItem("-" + GetSubelementLabel(dischargeAtmosphericElementTypeList, (int)DischargeAtmosphericElementType.NozzleAndOrifice), subcount.ToString());

			subcount = GetDomainSubcount((int)DomainElementType.DischargeToAtmosphere, "DischargeElementType", "Hammer", (int)DischargeAtmosphericElementType.Nozzle);
			AddSectionItem("-" + GetSubelementLabel(dischargeAtmosphericElementTypeList, (int)DischargeAtmosphericElementType.Nozzle), subcount.ToString());
		}

		/// <summary>
		/// The two air rows count only surge tanks whose TankSection is not Cone. The last row
		/// counts Cone tanks regardless of surge tank type, so a cone-shaped air tank appears under
		/// Cone and not under AirFixed or AirMaximum.
		/// </summary>
		private void AddSubSurgeTankCount()
		{
			IField surgeTankTypeField = this.DomainProject.DomainDataSet.FieldManager.DomainElementField("SurgeTankType", HammerAlternativeType, (int)DomainElementType.SurgeTank);
			IList choiceList = ChoiceFieldDefinitionFactory.NewFactoryChoiceList((IEnumeratedField)surgeTankTypeField, true);

            int subcount = GetDomainSubcount((int)DomainElementType.SurgeTank, "SurgeTankType", "Hammer", (int)SurgeTankType.AirFixed, "TankSection", "Physical", ComparisonOperator.NE, FieldDataType.t_list, (int)TankSection.Cone);
			AddSectionItem("-" + GetSubelementLabel(choiceList, (int)SurgeTankType.AirFixed), subcount.ToString());

			subcount = GetDomainSubcount((int)DomainElementType.SurgeTank, "SurgeTankType", "Hammer", (int)SurgeTankType.AirMaximum, "TankSection", "Physical", ComparisonOperator.NE, FieldDataType.t_list, (int)TankSection.Cone);
			AddSectionItem("-" + GetSubelementLabel(choiceList, (int)SurgeTankType.AirMaximum), subcount.ToString());

			// choiceList is replaced here so the Cone label comes from the TankSection choices
			// instead of the SurgeTankType choices used above.
			IField tankSectionField = this.DomainProject.DomainDataSet.FieldManager.DomainElementField("TankSection", PhysicalAlternativeType, (int)DomainElementType.SurgeTank);
			choiceList = ChoiceFieldDefinitionFactory.NewFactoryChoiceList((IEnumeratedField)tankSectionField, true);
			subcount = GetDomainSubcount((int)DomainElementType.SurgeTank, "TankSection", "Physical", (int)TankSection.Cone);
			AddSectionItem("-" + GetSubelementLabel(choiceList, (int)TankSection.Cone), subcount.ToString());
		}
	}
}
