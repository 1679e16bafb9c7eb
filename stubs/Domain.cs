// Stand-in for the host program's domain model, not the host itself: an in-memory data set of
// element types, elements, alternatives, scenarios, calculation options, fields and results, filled
// by the example and the tests through its constructors and Add methods. It answers from what it holds.
using System.Collections.Generic;
using System.Linq;
using Syrofen.Support.Support;

namespace Syrofen.Domain
{
	public enum DomainElementType
	{
		Pipe = 1, Junction, Tank, Pump, PumpDefinition, Reservoir, Surge, AirValve, PressureRelief, BreakVariable,
		DischargeToAtmosphere, FixedElevationTank, SurgeTank, CheckValve, PeriodicHeadFlow, Lateral
	}

	public enum ComparisonOperator { EQ, NE }

	public enum FieldDataType { t_list }

	public enum TankSection { Circular, Rectangular, Cone }

	public enum HammerPumpType { ConstantSpeedNoPumpCurve, ConstantSpeedPumpCurve, ShutDown, VariableSpeed, PumpStartVariableSpeedTorque }

	public enum AirValveType { Slow, Automatic, Combination, Vacuum }

	public enum CheckValveDirection { Forward, Reverse }

	public enum DischargeAtmosphericElementType { Orifice, NozzleAndOrifice, Nozzle }

	public enum SurgeTankType { AirFixed, AirMaximum }

	public enum EpaNetEngine_CalculationTypeEnum { Hydraulics, Age, Constituent, Trace }

	public interface IModelingElement
	{
		int Id { get; }
		string Notes { get; }
	}

	public interface IEditLabeled
	{
		string Label { get; }
	}

	public interface IScenario
	{
		int AlternativeID(int alternativeTypeID);
		int CalculationOptionsID(string calculationEngineName);
	}

	public interface IModelingElementManager
	{
		IModelingElement Element(int id);
	}

	public interface ICalculationOptionsManager : IModelingElementManager
	{
		IField CalculationOptionsField(string fieldName);
	}

	public interface IField
	{
		string Label { get; }
		object GetValue(int id);
	}

	public interface IResultDataConnection
	{
		bool HasResults(int scenarioID);
		double[] TimeStepsInSeconds(int scenarioID);
	}

	public interface IDomainDataSet
	{
		FieldManager FieldManager { get; }
		ScenarioManager ScenarioManager { get; }
		ModelingElementManager DomainElementManager(int domainElementTypeID);
		ModelingElementManager AlternativeManager(int alternativeTypeID);
		HmIDCollection DomainElementTypeIDs();
		NumericalEngine NumericalEngine(string calculationEngineName);
	}

	/// <summary>
	/// A labelled element with notes, active unless marked otherwise.
	/// </summary>
	public class ModelingElement : IModelingElement, IEditLabeled
	{
		public ModelingElement(int id, string label)
		{
			Id = id;
			Label = label;
			IsActive = true;
		}

		public int Id { get; private set; }

		public string Label { get; private set; }

		public string Notes { get; set; }

		public bool IsActive { get; set; }
	}

	/// <summary>
	/// A scenario: its alternative of each type and its options set of each engine.
	/// </summary>
	public class Scenario : ModelingElement, IScenario
	{
		private readonly Dictionary<int, int> m_alternativeIDs = new Dictionary<int, int>();
		private readonly Dictionary<string, int> m_calculationOptionsIDs = new Dictionary<string, int>();

		public Scenario(int id, string label)
			: base(id, label)
		{
		}

		public int AlternativeID(int alternativeTypeID)
		{
			return m_alternativeIDs[alternativeTypeID];
		}

		public void SetAlternativeID(int alternativeTypeID, int alternativeID)
		{
			m_alternativeIDs[alternativeTypeID] = alternativeID;
		}

		public int CalculationOptionsID(string calculationEngineName)
		{
			return m_calculationOptionsIDs[calculationEngineName];
		}

		public void SetCalculationOptionsID(string calculationEngineName, int calculationOptionsID)
		{
			m_calculationOptionsIDs[calculationEngineName] = calculationOptionsID;
		}
	}

	/// <summary>
	/// The elements of one kind (an element type, an alternative type, scenarios, options sets), by ID.
	/// </summary>
	public class ModelingElementManager : IModelingElementManager
	{
		private readonly SortedDictionary<int, ModelingElement> m_elements = new SortedDictionary<int, ModelingElement>();

		public ModelingElementManager(string name, string label)
		{
			Name = name;
			Label = label;
		}

		public string Name { get; private set; }

		public string Label { get; private set; }

		public void Add(ModelingElement element)
		{
			m_elements.Add(element.Id, element);
		}

		public IModelingElement Element(int id)
		{
			return m_elements[id];
		}

		public HmIDCollection ElementIDs()
		{
			return new HmIDCollection(m_elements.Keys);
		}

		public bool IsActive(int id)
		{
			return m_elements[id].IsActive;
		}
	}

	/// <summary>
	/// An engine's calculation options sets and their fields.
	/// </summary>
	public class CalculationOptionsManager : ModelingElementManager, ICalculationOptionsManager
	{
		private readonly Dictionary<string, IField> m_fields = new Dictionary<string, IField>();

		public CalculationOptionsManager(string calculationEngineName)
			: base(calculationEngineName, calculationEngineName)
		{
		}

		public void AddField(Field field)
		{
			m_fields.Add(field.Name, field);
		}

		public IField CalculationOptionsField(string fieldName)
		{
			return m_fields[fieldName];
		}
	}

	/// <summary>
	/// The scenarios, and the calculation options of each engine.
	/// </summary>
	public class ScenarioManager : ModelingElementManager
	{
		private readonly Dictionary<string, CalculationOptionsManager> m_calculationOptionsManagers = new Dictionary<string, CalculationOptionsManager>();

		public ScenarioManager()
			: base("Scenario", "Scenario")
		{
		}

		/// <summary>
		/// The options sets of an engine; the first call for an engine makes its empty manager.
		/// </summary>
		public CalculationOptionsManager CalculationOptionsManager(string calculationEngineName)
		{
			if (!m_calculationOptionsManagers.ContainsKey(calculationEngineName))
			{
				m_calculationOptionsManagers.Add(calculationEngineName, new CalculationOptionsManager(calculationEngineName));
			}
			return m_calculationOptionsManagers[calculationEngineName];
		}
	}

	/// <summary>
	/// A field holding a value per element ID; an element it holds nothing for gives null.
	/// </summary>
	public class Field : IField
	{
		private readonly Dictionary<int, object> m_values = new Dictionary<int, object>();

		public Field(string name, string label)
		{
			Name = name;
			Label = label;
		}

		public string Name { get; private set; }

		public string Label { get; private set; }

		public object GetValue(int id)
		{
			object value;
			m_values.TryGetValue(id, out value);
			return value;
		}

		public void SetValue(int id, object value)
		{
			m_values[id] = value;
		}
	}

	/// <summary>
	/// Fields by name, alternative type and element type. A support element's field has no
	/// alternative: it is added and found with alternative type 0.
	/// </summary>
	public class FieldManager
	{
		private readonly Dictionary<(string, int, int), IField> m_fields = new Dictionary<(string, int, int), IField>();
		private readonly DomainDataSet m_domainDataSet;

		internal FieldManager(DomainDataSet domainDataSet)
		{
			m_domainDataSet = domainDataSet;
		}

		public void AddField(Field field, int alternativeTypeID, int elementTypeID)
		{
			m_fields.Add((field.Name, alternativeTypeID, elementTypeID), field);
		}

		public IField DomainElementField(string fieldName, int alternativeTypeID, int domainElementTypeID)
		{
			return m_fields[(fieldName, alternativeTypeID, domainElementTypeID)];
		}

		public IField DomainElementField(string fieldName, string alternativeName, string domainElementTypeName)
		{
			return DomainElementField(fieldName, m_domainDataSet.AlternativeTypeID(alternativeName), m_domainDataSet.DomainElementTypeID(domainElementTypeName));
		}

		public IField SupportElementField(string fieldName, int supportElementTypeID)
		{
			return DomainElementField(fieldName, 0, supportElementTypeID);
		}
	}

	/// <summary>
	/// A calculation engine, known here by its results.
	/// </summary>
	public class NumericalEngine
	{
		public NumericalEngine()
		{
			ResultDataConnection = new ResultDataConnection();
		}

		public ResultDataConnection ResultDataConnection { get; private set; }
	}

	/// <summary>
	/// An engine's results: each scenario's time steps and, per element and graph type, a value per step.
	/// </summary>
	public class ResultDataConnection : IResultDataConnection
	{
		private readonly Dictionary<int, double[]> m_timeSteps = new Dictionary<int, double[]>();
		private readonly Dictionary<(int, int, int), double[]> m_values = new Dictionary<(int, int, int), double[]>();

		public void AddTimeSteps(int scenarioID, params double[] timeStepsInSeconds)
		{
			m_timeSteps.Add(scenarioID, timeStepsInSeconds);
		}

		public void AddValues(int scenarioID, int elementID, int graphType, params double[] values)
		{
			m_values.Add((scenarioID, elementID, graphType), values);
		}

		public bool HasResults(int scenarioID)
		{
			return m_timeSteps.ContainsKey(scenarioID);
		}

		public double[] TimeStepsInSeconds(int scenarioID)
		{
			return m_timeSteps[scenarioID];
		}

		public double[] Values(int scenarioID, int elementID, int graphType)
		{
			return m_values[(scenarioID, elementID, graphType)];
		}
	}

	/// <summary>
	/// The model: element types and alternative types with their elements, scenarios, fields and engines.
	/// </summary>
	public class DomainDataSet : IDomainDataSet
	{
		private readonly Dictionary<int, ModelingElementManager> m_domainElementManagers = new Dictionary<int, ModelingElementManager>();
		private readonly Dictionary<int, ModelingElementManager> m_alternativeManagers = new Dictionary<int, ModelingElementManager>();
		private readonly Dictionary<string, NumericalEngine> m_numericalEngines = new Dictionary<string, NumericalEngine>();

		public DomainDataSet()
		{
			FieldManager = new FieldManager(this);
			ScenarioManager = new ScenarioManager();
		}

		public FieldManager FieldManager { get; private set; }

		public ScenarioManager ScenarioManager { get; private set; }

		public ModelingElementManager AddDomainElementType(int domainElementTypeID, string name, string label)
		{
			m_domainElementManagers.Add(domainElementTypeID, new ModelingElementManager(name, label));
			return m_domainElementManagers[domainElementTypeID];
		}

		public ModelingElementManager AddAlternativeType(int alternativeTypeID, string name)
		{
			m_alternativeManagers.Add(alternativeTypeID, new ModelingElementManager(name, name));
			return m_alternativeManagers[alternativeTypeID];
		}

		public ModelingElementManager DomainElementManager(int domainElementTypeID)
		{
			return m_domainElementManagers[domainElementTypeID];
		}

		public ModelingElementManager AlternativeManager(int alternativeTypeID)
		{
			return m_alternativeManagers[alternativeTypeID];
		}

		public HmIDCollection DomainElementTypeIDs()
		{
			return new HmIDCollection(m_domainElementManagers.Keys);
		}

		/// <summary>
		/// An engine's results; the first call for an engine makes it, with no results.
		/// </summary>
		public NumericalEngine NumericalEngine(string calculationEngineName)
		{
			if (!m_numericalEngines.ContainsKey(calculationEngineName))
			{
				m_numericalEngines.Add(calculationEngineName, new NumericalEngine());
			}
			return m_numericalEngines[calculationEngineName];
		}

		internal int AlternativeTypeID(string name)
		{
			return m_alternativeManagers.First(pair => pair.Value.Name == name).Key;
		}

		internal int DomainElementTypeID(string name)
		{
			return m_domainElementManagers.First(pair => pair.Value.Name == name).Key;
		}
	}

	/// <summary>
	/// Knows the order in which the host lists element types.
	/// </summary>
	public static class DomainElementTypeLibrary
	{
		/// <summary>
		/// The data set's element types in the order the host lists them: by label.
		/// </summary>
		public static HmIDCollection GetOrderedDomainElementTypeIDs(IDomainDataSet domainDataSet)
		{
			return new HmIDCollection(domainDataSet.DomainElementTypeIDs().OrderBy(id => domainDataSet.DomainElementManager(id).Label));
		}
	}
}

namespace Syrofen.Domain.Water
{
	public static class TopologyAlternative { public const int TypeId = 1; }
	public static class UserDataExtensionsAlternative { public const int TypeId = 2; }
	public static class CoreNetworkPhysicalAlternative { public const int TypeId = 4; }
	public static class WaterDemandsAlternative { public const int TypeId = 5; }
	public static class InitialSettingsAlternative { public const int TypeId = 6; }
	public static class OperationalTargetsAlternative { public const int TypeId = 7; }
	public static class AgeAlternative { public const int TypeId = 8; }
	public static class ConstituentAlternative { public const int TypeId = 9; }
	public static class TraceAlternative { public const int TypeId = 10; }
	public static class FireFlowAlternative { public const int TypeId = 11; }
	public static class EnergyCostAlternative { public const int TypeId = 12; }
	public static class PressureDependentDemandAlternative { public const int TypeId = 13; }
	public static class TransientAlternative { public const int TypeId = 50; }
	public static class FailureHistoryAlternative { public const int TypeId = 51; }
	public static class ScadaAlternative { public const int TypeId = 52; }

	public static class EpaNetMAPCalculationOptions { public const string CalculationOptionID = "EpaNetEngine"; }
	public static class HammerNumericalCalculationOptions { public const string CalculationOptionID = "HammerEngine"; }
}

namespace Syrofen.Calculations.Water
{
	public enum PumpDefinitionTypeEnum { ConstantPower, DesignPoint, StandardThreePoint, MultiplePoint }
}
