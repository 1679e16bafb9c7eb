/*
 * Builds the steady-state network inventory by walking the project's element types in the order
 * the library supplies and adding one count per type. Types handled by the transient inventory are
 * skipped. Tanks get a breakdown by tank section, and pumps get breakdowns by pump definition type
 * and by hammer pump type. Each breakdown follows its parent count and is added only when that
 * count is positive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Syrofen.Calculations.Water;
using Syrofen.Domain;
using Syrofen.Framework.Application;
using Syrofen.Framework.Object;
using Syrofen.Support.Support;
using Domain = Syrofen.Domain;
using Syrofen.Framework.ConfigurationManagement;
using Syrofen.Framework.Adapting;

namespace Syrofen.Reporting.Water
{
	internal class WaterNetworkInventorySection : NetworkInventorySectionBase
	{
		private const int PhysicalAlternativeType = 4;

        public WaterNetworkInventorySection(IDomainProject domainProject, int scenarioID)
			:
            base(domainProject, scenarioID, SectionType.NetworkInventory)
		{
		}

		protected override void InitializeSectionItemsImpl()
		{
            IDomainDataSet ds = DomainProject.DomainDataSet;

            HmIDCollection domainElementTypes = DomainElementTypeLibrary.GetOrderedDomainElementTypeIDs(ds); // Use this for specific sorting
            // Rows appear in the library's order, so any reordering has to happen there and not in
            // this loop.
            for (int i = 0; i < domainElementTypes.Count; i++)
            {
                switch ((DomainElementType)domainElementTypes[i])
                {
                    // These are the element types that TransientNetworkInventorySection counts, so
                    // skipping them here keeps each of them out of this inventory.
                    case DomainElementType.Surge:
                    case DomainElementType.AirValve:
                    case DomainElementType.PressureRelief:
                    case DomainElementType.BreakVariable:
                    case DomainElementType.DischargeToAtmosphere:
                    case DomainElementType.FixedElevationTank:
                    case DomainElementType.Reservoir:
                    case DomainElementType.SurgeTank:
                    case DomainElementType.CheckValve:
                    case DomainElementType.Junction:
                    case DomainElementType.PeriodicHeadFlow:
                        continue;
                }

                // Every remaining type is passed to AddElementCount, and only Tank and Pump use
                // the returned count.
                int elementCount = AddElementCount(domainElementTypes[i]);
                switch ((DomainElementType)domainElementTypes[i])
                {
                    case DomainElementType.Tank:
                        if (elementCount > 0)
                        {
                            AddSubtankCount();
                        }
                        break;

                    case DomainElementType.Pump:
                        if (elementCount > 0)
                        {
                            AddSubpumpCount();
                        }
                        break;
                }
            }
 		}

		/// <summary>
		/// Counts tanks by the TankSection choice under the physical alternative, as Circular,
		/// Rectangular and Cone rows labelled from the choice list.
		/// </summary>
		private void AddSubtankCount()
		{
			IField tankSectionField = this.DomainProject.DomainDataSet.FieldManager.DomainElementField("TankSection", PhysicalAlternativeType, (int)DomainElementType.Tank);
			IList tankSectionList = ChoiceFieldDefinitionFactory.NewFactoryChoiceList((IEnumeratedField)tankSectionField, true);

			int subcount = GetDomainSubcount((int)DomainElementType.Tank, "TankSection", "Physical", (int)TankSection.Circular);
			AddSectionItem("-" + GetSubelementLabel(tankSectionList, (int)TankSection.Circular), subcount.ToString());

			subcount = GetDomainSubcount((int)DomainElementType.Tank, "TankSection", "Physical", (int)TankSection.Rectangular);
			AddSectionItem("-" + GetSubelementLabel(tankSectionList, (int)TankSection.Rectangular), subcount.ToString());

			subcount = GetDomainSubcount((int)DomainElementType.Tank, "TankSection", "Physical", (int)TankSection.Cone);
			AddSectionItem("-" + GetSubelementLabel(tankSectionList, (int)TankSection.Cone), subcount.ToString());
		}


		/// <summary>
		/// Tallies active pumps by the type of their pump definition in a hashtable keyed by the
		/// type's integer value. Key -1 collects pumps whose ID is not positive or whose definition
		/// ID is not a positive int. It then writes one row per choice in the definition-type list,
		/// including zero counts, followed by a "none" row only if key -1 was used. For example,
		/// three pumps where two use definitions of one type and one has no definition give 2 for
		/// that type, 0 for every other type and 1 for none.
		/// </summary>
		private void AddSubpumpCount()
		{
			HmIDCollection enabledElementIDs = GetActiveElementIDs((int)DomainElementType.Pump);
			IField pumpDefinitionIDField = this.DomainProject.DomainDataSet.FieldManager.DomainElementField("Physical_PumpDefinitionID", PhysicalAlternativeType, (int)DomainElementType.Pump);

			// Capacity 6 is only an initial size; the table grows as needed.
			IDictionary pumpMapList = new Hashtable(6);
			IField pumpDefinitionField = DomainProject.DomainDataSet.FieldManager.SupportElementField("PumpDefinitionType", (int)DomainElementType.PumpDefinition);
			IList pumpDefinitionList = ChoiceFieldDefinitionFactory.NewFactoryChoiceList((IEnumeratedField)pumpDefinitionField, true);

			int pumpMapCount = 0;

			for (int i = 0; i < enabledElementIDs.Count; i++)
			{
				if (enabledElementIDs[i] > 0)
				{
					object o = pumpDefinitionIDField.GetValue(enabledElementIDs[i]);
					// A null, non-int, zero or negative value falls to the -1 bucket below.
					if (o is int && (int)o > 0)
					{
						int pumpDefinitionID = (int)o;
						// The definition type is read by the definition's ID, not the pump's, so
						// pumps sharing a definition land in the same bucket.
						PumpDefinitionTypeEnum pumpDefinitionType = (PumpDefinitionTypeEnum)pumpDefinitionField.GetValue(pumpDefinitionID);
						if (!pumpMapList.Contains((int)pumpDefinitionType))
						{
							pumpMapList.Add((int)pumpDefinitionType, 0);
						}

						pumpMapCount = (int)pumpMapList[(int)pumpDefinitionType];
						pumpMapCount++;
						pumpMapList[(int)pumpDefinitionType] = pumpMapCount;
					}
					else
					{
						if (!pumpMapList.Contains(-1))
						{
							pumpMapList.Add(-1, 0);
						}

						pumpMapCount = (int)pumpMapList[-1];
						pumpMapCount++;
						pumpMapList[-1] = pumpMapCount;
					}
				}
				else
				{
					if (!pumpMapList.Contains(-1))
					{
						pumpMapList.Add(-1, 0);
					}

					pumpMapCount = (int)pumpMapList[-1];
					pumpMapCount++;
					pumpMapList[-1] = pumpMapCount;
				}
			}

			for (int i = 0; i < pumpDefinitionList.Count; i++)
			{
				// Each choice is a DictionaryEntryEx whose Key is the display label and whose
				// Value is the integer matched against the tally keys.
				DictionaryEntryEx choice = (DictionaryEntryEx) pumpDefinitionList[i];
				int key = (int) choice.Value;

				pumpMapCount = 0;
				if (pumpMapList.Contains(key))
				{
					pumpMapCount = (int)pumpMapList[key];
				}

				AddSectionItem("-" + (string)choice.Key, pumpMapCount.ToString());
			}


			if (pumpMapList.Contains(-1))
			{
				pumpMapCount = (int)pumpMapList[-1];
				AddSectionItem(TextManager.Current["noneWithBrackets"], pumpMapCount.ToString());
			}

			// The five rows below take their labels from fixed TextManager keys. They count pumps
			// per HammerPumpType under the Hammer alternative, apart from the definition tally
			// above.
			IField hammerPumpTypeField = this.DomainProject.DomainDataSet.FieldManager.DomainElementField("HammerPumpType", "Hammer", "StandardPump");
			IList hammerPumpTypeList = ChoiceFieldDefinitionFactory.NewFactoryChoiceList((IEnumeratedField)hammerPumpTypeField, true);
								
			int subcount = GetDomainSubcount((int)DomainElementType.Pump, "HammerPumpType", "Hammer", (int)HammerPumpType.ConstantSpeedNoPumpCurve);
			AddSectionItem("-" + TextManager.Current["hammerpumptype_constantspeednopumpcurvetype"], subcount.ToString());

			subcount = GetDomainSubcount((int)DomainElementType.Pump, "HammerPumpType", "Hammer", (int)HammerPumpType.ConstantSpeedPumpCurve);
			AddSectionItem("-" + TextManager.Current["hammerpumptype_constantspeedpumpcurvetype"], subcount.ToString());

			subcount = GetDomainSubcount((int)DomainElementType.Pump, "HammerPumpType", "Hammer", (int)HammerPumpType.ShutDown);
			AddSectionItem("-" + TextManager.Current["hammerpumptype_shutdowntype"], subcount.ToString());

			subcount = GetDomainSubcount((int)DomainElementType.Pump, "HammerPumpType", "Hammer", (int)HammerPumpType.VariableSpeed);
			AddSectionItem("-" + TextManager.Current["hammerpumptype_variablespeedtype"], subcount.ToString());

			subcount = GetDomainSubcount((int)DomainElementType.Pump, "HammerPumpType", "Hammer", (int)HammerPumpType.PumpStartVariableSpeedTorque);
			AddSectionItem("-" + TextManager.Current["hammerpumptype_pumpstartvariablespeedtorquetype"], subcount.ToString());
		}
	}
}
