/*
 * Builds an in-memory water model and hands it to the report factory. The constructor first
 * registers element types, two scenarios and their alternatives and calculation options. It then
 * fills the options and the element fields, adds elements through Add, a pump curve, four time
 * steps of results per scenario and a profile. Only after that does it wrap the data set in a
 * project and the factory. The public constants and ID properties are what Program passes back to
 * the factory to pick the scenario, profile, graph type and elements.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Syrofen.Calculations.Water;
using Syrofen.Collections;
using Syrofen.Domain;
using Syrofen.Domain.Water;
using Syrofen.Framework.Application;
using Syrofen.Framework.Object;
using Syrofen.Reporting.Water;

namespace Syrofen.Reporting.Example
{
	/// <summary>
	/// The host's part: a small water model in the host stand-in, with two scenarios, transient
	/// results and a profile, and the report factory over it.
	/// </summary>
	public class ExampleModel
	{
		/// <summary>
		/// Scenario IDs used both when the scenarios are created and by Program when it asks the
		/// factory for sections, so the two sides must keep the same numbers.
		/// </summary>
		public const int BaseScenarioID = 1;
		public const int FutureScenarioID = 2;
		/// <summary>
		/// ID of the one options set both scenarios point to for this engine; AddOption stores
		/// every option value under it, and the hydraulic summary reads values through the
		/// scenario's options ID.
		/// </summary>
		public const int EpaNetOptionsID = 201;
		public const int ProfileID = 1;
		/// <summary>
		/// Graph types key the result series added at the end of the constructor; Program asks for
		/// graphs and tables by these same numbers.
		/// </summary>
		public const int HeadGraphType = 1;
		public const int ExtendedGraphType = 2;

		/// <summary>
		/// Next element ID, shared by all element types; Add takes it and increments, so J-1 gets
		/// 1001, J-2 1002, and P-1 after the three junctions gets 1004.
		/// </summary>
		private int m_nextID = 1001;

		public ExampleModel()
		{
			DataSet = new DomainDataSet();
			// Registers every element type except PumpDefinition, whose field is registered below
			// under alternative type 0. Pump elements get the name StandardPump. Each label puts a
			// space before each capital inside the enum name, so DischargeToAtmosphere shows as
			// Discharge To Atmosphere.
			foreach (DomainElementType type in Enum.GetValues(typeof(DomainElementType)))
			{
				if (type == DomainElementType.PumpDefinition)
				{
					continue;
				}
				string name = type == DomainElementType.Pump ? "StandardPump" : type.ToString();
				DataSet.AddDomainElementType((int)type, name, Regex.Replace(type.ToString(), "\\B([A-Z])", " $1"));
			}

			// Both scenarios get the same alternatives and option sets below, so only the results
			// added for them differ.
			Scenario baseScenario = new Scenario(BaseScenarioID, "Base") { Notes = "Existing system" };
			Scenario futureScenario = new Scenario(FutureScenarioID, "Future Demand");
			DataSet.ScenarioManager.Add(baseScenario);
			DataSet.ScenarioManager.Add(futureScenario);
			// Alternative type IDs with their labels; the loop below gives each type one base
			// alternative.
			Dictionary<int, string> alternativeTypes = new Dictionary<int, string>
			{
				{ TopologyAlternative.TypeId, "Active Topology" }, { UserDataExtensionsAlternative.TypeId, "User Data Extensions" },
				{ CoreNetworkPhysicalAlternative.TypeId, "Physical" }, { WaterDemandsAlternative.TypeId, "Demand" },
				{ InitialSettingsAlternative.TypeId, "Initial Settings" }, { OperationalTargetsAlternative.TypeId, "Operational" },
				{ AgeAlternative.TypeId, "Age" }, { ConstituentAlternative.TypeId, "Constituent" }, { TraceAlternative.TypeId, "Trace" },
				{ FireFlowAlternative.TypeId, "Fire Flow" }, { EnergyCostAlternative.TypeId, "Energy Cost" },
				{ PressureDependentDemandAlternative.TypeId, "Pressure Dependent Demand" }, { TransientAlternative.TypeId, "Hammer" },
				{ FailureHistoryAlternative.TypeId, "Failure History" }, { ScadaAlternative.TypeId, "SCADA" }
			};
			foreach (KeyValuePair<int, string> alternativeType in alternativeTypes)
			{
				// AddAlternativeType returns the type's manager, so the base alternative, with ID
				// type ID times ten and label "Base " plus the type's label, goes straight into
				// it; both scenarios then point at that ID, which is how a scenario summary finds
				// the alternative's label.
				DataSet.AddAlternativeType(alternativeType.Key, alternativeType.Value).Add(new ModelingElement(alternativeType.Key * 10, "Base " + alternativeType.Value));
				baseScenario.SetAlternativeID(alternativeType.Key, alternativeType.Key * 10);
				futureScenario.SetAlternativeID(alternativeType.Key, alternativeType.Key * 10);
			}

			// Each engine gets one options set shared by both scenarios; only the first engine's
			// set receives option fields below.
			CalculationOptionsManager epaNetOptions = DataSet.ScenarioManager.CalculationOptionsManager(EpaNetMAPCalculationOptions.CalculationOptionID);
			epaNetOptions.Add(new ModelingElement(EpaNetOptionsID, "Base Calculation Options"));
			DataSet.ScenarioManager.CalculationOptionsManager(HammerNumericalCalculationOptions.CalculationOptionID).Add(new ModelingElement(301, "Base Transient Options"));
			foreach (Scenario scenario in new[] { baseScenario, futureScenario })
			{
				scenario.SetCalculationOptionsID(EpaNetMAPCalculationOptions.CalculationOptionID, EpaNetOptionsID);
				scenario.SetCalculationOptionsID(HammerNumericalCalculationOptions.CalculationOptionID, 301);
			}
			// Each option field gets its value under EpaNetOptionsID before joining the manager;
			// enumerated options take an int, which DetailsReportSectionBase turns back into the
			// matching choice's text.
			AddOption(epaNetOptions, new EnumeratedField("TimeAnalysisType", "Time Analysis Type", "Steady State", "EPS"), 1);
			AddOption(epaNetOptions, new EnumeratedField("FrictionMethod", "Friction Method", "Hazen-Williams", "Darcy-Weisbach", "Manning's"), 0);
			AddOption(epaNetOptions, new Field("EpaNetEngine_Accuracy", "Accuracy"), 0.001);
			AddOption(epaNetOptions, new Field("EpaNetEngine_Trials", "Trials"), 40);
			AddOption(epaNetOptions, new Field("EpaNetEngine_BaseDate", "Start Date"), new DateTime(2026, 1, 15, 6, 30, 0));
			AddOption(epaNetOptions, new Field("EpsType_HydraulicTimeStep", "Hydraulic Time Step (hours)"), 1.0);
			AddOption(epaNetOptions, new Field("EpsType_Duration", "Duration (hours)"), 24.0);
			AddOption(epaNetOptions, new EnumeratedField("CalculationType", "Calculation Type", Enum.GetNames(typeof(EpaNetEngine_CalculationTypeEnum))), (int)EpaNetEngine_CalculationTypeEnum.Age);
			AddOption(epaNetOptions, new Field("EpaSetWaterQualityTimeStep", "Set Water Quality Time Step?"), true);
			AddOption(epaNetOptions, new Field("EpaWaterQualityTimeStep", "Water Quality Time Step (hours)"), 0.1);
			AddOption(epaNetOptions, new Field("AgeAnalysisType_AgeTolerance", "Age Tolerance (hours)"), 0.5);
			AddOption(epaNetOptions, new Field("ConstituentAnalysisType_ConstituentTolerance", "Constituent Tolerance (mg/L)"), 0.01);
			AddOption(epaNetOptions, new Field("TraceAnalysisType_TraceTolerance", "Trace Tolerance (%)"), 0.5);

			// Fields are registered per alternative type and element type, so pipes and laterals
			// each get their own Diameter and Length objects, and Add must be handed the field of
			// the element's own type.
			Field pipeDiameter = AddField(new Field("Diameter", "Diameter (mm)"), CoreNetworkPhysicalAlternative.TypeId, DomainElementType.Pipe);
			Field pipeLength = AddField(new Field("Length", "Length (m)"), CoreNetworkPhysicalAlternative.TypeId, DomainElementType.Pipe);
			Field lateralDiameter = AddField(new Field("Diameter", "Diameter (mm)"), CoreNetworkPhysicalAlternative.TypeId, DomainElementType.Lateral);
			Field lateralLength = AddField(new Field("Length", "Length (m)"), CoreNetworkPhysicalAlternative.TypeId, DomainElementType.Lateral);
			string[] tankSections = { "Circular", "Rectangular", "Cone" };
			Field tankSection = AddField(new EnumeratedField("TankSection", "Section", tankSections), CoreNetworkPhysicalAlternative.TypeId, DomainElementType.Tank);
			// Tanks and surge tanks share the choice list but not the field object.
			Field surgeTankSection = AddField(new EnumeratedField("TankSection", "Section", tankSections), CoreNetworkPhysicalAlternative.TypeId, DomainElementType.SurgeTank);
			Field pumpDefinitionID = AddField(new Field("Physical_PumpDefinitionID", "Pump Definition"), CoreNetworkPhysicalAlternative.TypeId, DomainElementType.Pump);
			Field pumpDefinitionType = AddField(new EnumeratedField("PumpDefinitionType", "Pump Definition Type", "Constant Power", "Design Point (1 Point)", "Standard (3 Point)", "Multiple Point"), 0, DomainElementType.PumpDefinition);
			Field hammerPumpType = AddField(new EnumeratedField("HammerPumpType", "Pump Type", Enum.GetNames(typeof(HammerPumpType))), TransientAlternative.TypeId, DomainElementType.Pump);
			Field sinusoidal = AddField(new Field("Hammer_Sinusoidal", "Sinusoidal?"), TransientAlternative.TypeId, DomainElementType.PeriodicHeadFlow);
			Field transientBehavior = AddField(new EnumeratedField("TransientBehavior", "Behavior", "Head", "Flow"), TransientAlternative.TypeId, DomainElementType.PeriodicHeadFlow);
			Field airValveType = AddField(new EnumeratedField("AirValveType", "Air Valve Type", "Slow Closing", "Automatic", "Combination", "Vacuum Breaker"), TransientAlternative.TypeId, DomainElementType.AirValve);
			Field checkValveDirection = AddField(new EnumeratedField("CheckValveFlowDirection", "Allowed Flow Direction", "Forward", "Reverse"), CoreNetworkPhysicalAlternative.TypeId, DomainElementType.CheckValve);
			Field dischargeType = AddField(new EnumeratedField("DischargeElementType", "Discharge Element Type", "Orifice", "Nozzle and Orifice", "Nozzle"), TransientAlternative.TypeId, DomainElementType.DischargeToAtmosphere);
			Field surgeTankType = AddField(new EnumeratedField("SurgeTankType", "Surge Tank Type", "Fixed Air Volume", "Maximum Air Volume"), TransientAlternative.TypeId, DomainElementType.SurgeTank);

			// The pump definitions 901 and 902 exist only as values of this field and are not
			// added through Add; PMP-1 points at 901 and PMP-2 at 902, while PMP-3 sets no
			// definition.
			pumpDefinitionType.SetValue(901, (int)PumpDefinitionTypeEnum.DesignPoint);
			pumpDefinitionType.SetValue(902, (int)PumpDefinitionTypeEnum.MultiplePoint);

			// The array initializer runs the Add calls left to right, so the junctions get 1001,
			// 1002 and 1003 in that order, which is also the order of the profile below.
			JunctionIDs = new[] { Add(DomainElementType.Junction, "J-1"), Add(DomainElementType.Junction, "J-2"), Add(DomainElementType.Junction, "J-3") };
			PipeID = Add(DomainElementType.Pipe, "P-1", pipeDiameter, 150.0, pipeLength, 120.0);
			Add(DomainElementType.Pipe, "P-2", pipeDiameter, 150.0, pipeLength, 80.0);
			Add(DomainElementType.Pipe, "P-3", pipeDiameter, 200.0, pipeLength, 300.0);
			// P-4 is added and then switched off through the pipe manager, so GetActiveElementIDs
			// skips it: four pipes exist, three are counted.
			InactivePipeID = Add(DomainElementType.Pipe, "P-4 (abandoned)", pipeDiameter, 100.0, pipeLength, 50.0);
			((ModelingElement)DataSet.DomainElementManager((int)DomainElementType.Pipe).Element(InactivePipeID)).IsActive = false;
			Add(DomainElementType.Lateral, "L-1", lateralDiameter, 25.0, lateralLength, 12.0);
			Add(DomainElementType.Lateral, "L-2", lateralDiameter, 25.0, lateralLength, 9.5);
			Add(DomainElementType.Lateral, "L-3", lateralDiameter, 32.0, lateralLength, 15.0);
			Add(DomainElementType.Reservoir, "R-1");
			Add(DomainElementType.Tank, "T-1", tankSection, (int)TankSection.Circular);
			Add(DomainElementType.Tank, "T-2", tankSection, (int)TankSection.Cone);
			PumpID = Add(DomainElementType.Pump, "PMP-1", pumpDefinitionID, 901, hammerPumpType, (int)HammerPumpType.ShutDown);
			Add(DomainElementType.Pump, "PMP-2", pumpDefinitionID, 902, hammerPumpType, (int)HammerPumpType.VariableSpeed);
			Add(DomainElementType.Pump, "PMP-3", hammerPumpType, (int)HammerPumpType.ShutDown);
			Add(DomainElementType.PeriodicHeadFlow, "PHF-1", sinusoidal, true, transientBehavior, 0);
			Add(DomainElementType.PeriodicHeadFlow, "PHF-2", sinusoidal, false, transientBehavior, 1);
			Add(DomainElementType.AirValve, "AV-1", airValveType, (int)AirValveType.Slow);
			Add(DomainElementType.AirValve, "AV-2", airValveType, (int)AirValveType.Combination);
			Add(DomainElementType.CheckValve, "CV-1", checkValveDirection, (int)CheckValveDirection.Forward);
			Add(DomainElementType.DischargeToAtmosphere, "DA-1", dischargeType, (int)DischargeAtmosphericElementType.Nozzle);
			// A surge tank sets two fields, so its arguments hold two field and value pairs.
			Add(DomainElementType.SurgeTank, "ST-1", surgeTankType, (int)SurgeTankType.AirFixed, surgeTankSection, (int)TankSection.Circular);
			Add(DomainElementType.SurgeTank, "ST-2", surgeTankType, (int)SurgeTankType.AirMaximum, surgeTankSection, (int)TankSection.Cone);

			// Curve rows are keyed by the pump's ID; only PMP-1 gets points, three pairs of flow
			// and head.
			PumpCurve = new CollectionFieldDefinition("Pump Curve", "Flow (L/s)", "Head (m)");
			PumpCurve.AddRow(PumpID, 0.0, 60.0);
			PumpCurve.AddRow(PumpID, 40.0, 50.0);
			PumpCurve.AddRow(PumpID, 80.0, 30.0);

			// Results go into the engine's result connection: four time steps per scenario, then
			// one value per step for each junction and graph type, so each AddValues call passes
			// four numbers.
			ResultDataConnection results = DataSet.NumericalEngine("EpaNetEngine").ResultDataConnection;
			results.AddTimeSteps(BaseScenarioID, 0, 0.5, 1, 1.5);
			results.AddTimeSteps(FutureScenarioID, 0, 0.5, 1, 1.5);
			for (int i = 0; i < JunctionIDs.Length; i++)
			{
				// Head values drop by one per junction: the junction at index 2 gets 48, 60, 39
				// and 53 in the base scenario.
				results.AddValues(BaseScenarioID, JunctionIDs[i], HeadGraphType, 50 - i, 62 - i, 41 - i, 55 - i);
				results.AddValues(FutureScenarioID, JunctionIDs[i], HeadGraphType, 48 - i, 59 - i, 39 - i, 52 - i);
				results.AddValues(BaseScenarioID, JunctionIDs[i], ExtendedGraphType, 0, 0.2, 0.1, 0);
				results.AddValues(FutureScenarioID, JunctionIDs[i], ExtendedGraphType, 0, 0.3, 0.1, 0);
			}
			// The profile lists the three junctions in order under ProfileID, for the profile
			// table and image sections.
			QueryApplicationState = new QueryReportApplicationState(DataSet);
			QueryApplicationState.AddProfile(ProfileID, "Main Line Profile", JunctionIDs);

			// The factory's first construction also runs the factory base's static constructor,
			// which adds the module's string table that section titles come from.
			Project = new DomainProject(DataSet);
			Factory = new WaterReportDefinitionSectionFactory(Project, QueryApplicationState);
		}

		public DomainDataSet DataSet { get; private set; }

		public DomainProject Project { get; private set; }

		public QueryReportApplicationState QueryApplicationState { get; private set; }

		public WaterReportDefinitionSectionFactory Factory { get; private set; }

		public CollectionFieldDefinition PumpCurve { get; private set; }

		public int[] JunctionIDs { get; private set; }

		public int PipeID { get; private set; }

		public int InactivePipeID { get; private set; }

		public int PumpID { get; private set; }

		/// <summary>
		/// Adds an element of the type and sets its fields: pairs of a field and its value.
		/// </summary>
		public int Add(DomainElementType domainElementType, string label, params object[] fieldsAndValues)
		{
			// IDs come from the shared counter whatever the type, so elements added through Add
			// never share an ID.
			int id = m_nextID++;
			DataSet.DomainElementManager((int)domainElementType).Add(new ModelingElement(id, label));
			// Arguments are read as field and value pairs; an odd count leaves the last field
			// without a value, and reading fieldsAndValues[i + 1] then throws
			// IndexOutOfRangeException.
			for (int i = 0; i < fieldsAndValues.Length; i += 2)
			{
				((Field)fieldsAndValues[i]).SetValue(id, fieldsAndValues[i + 1]);
			}
			return id;
		}

		private Field AddField(Field field, int alternativeTypeID, DomainElementType domainElementType)
		{
			// Registers the field for the alternative type and element type, then returns it so
			// the constructor can keep it and pass it to Add.
			DataSet.FieldManager.AddField(field, alternativeTypeID, (int)domainElementType);
			return field;
		}

		private static void AddOption(CalculationOptionsManager calculationOptionsManager, Field field, object value)
		{
			// The value is stored under EpaNetOptionsID whatever manager is passed.
			field.SetValue(EpaNetOptionsID, value);
			calculationOptionsManager.AddField(field);
		}
	}
}
