/*
 * Builds report sections for an in-memory example model, either through its section factory or by
 * calling section constructors directly, and checks their labels, values and table cells. xUnit
 * creates a new instance of the class for each test, so every test gets its own model, and options
 * set or elements deactivated in one test never reach another. Detail sections must run
 * InitializeSectionItems, and table sections InitializeSectionTable, before their contents are
 * read; the helpers do this. Several tests change the model between two builds to show that a
 * section reads the model's state at the time it is built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Syrofen.Domain;
using Syrofen.Domain.Water;
using Syrofen.Framework.Adapting;
using Syrofen.Framework.Application;
using Syrofen.Reporting.Example;
using Syrofen.Reporting.Water;
using Syrofen.Reporting.Water.Report_Sections.Tabular;
using Syrofen.Support.Support;
using Xunit;

namespace Syrofen.Reporting.Tests
{
	/// <summary>
	/// Each section through the factory or the public constructors, on the example's model.
	/// </summary>
	public class ReportSectionTests
	{
		/// <summary>
		/// Supplies the factory, data set, project and the fixed IDs that every test uses.
		/// </summary>
		private readonly ExampleModel m_model = new ExampleModel();
		/// <summary>
		/// Holds only the future scenario. It is passed as the comparison scenarios, so
		/// time-history tables get a "Future Demand" column next to "Base".
		/// </summary>
		private readonly HmIDCollection m_futureScenario = new HmIDCollection { ExampleModel.FutureScenarioID };

		/// <summary>
		/// Asks the factory for one section of the given type on the base scenario, casts it to the
		/// detail base class and fills its label/value pairs. Single throws unless exactly one
		/// section comes back, so an empty result still yields a section here.
		/// </summary>
		private IList<KeyValuePair<string, string>> Items(SectionType sectionType)
		{
			DetailsReportSectionBase section = (DetailsReportSectionBase)m_model.Factory.NewReportDefinitionSections(sectionType, ExampleModel.BaseScenarioID).Single();
			section.InitializeSectionItems();
			return section.SectionItems;
		}

		/// <summary>
		/// Single throws if the label is missing or repeated, so every lookup also asserts that the
		/// label occurs exactly once.
		/// </summary>
		private static string Value(IList<KeyValuePair<string, string>> items, string label)
		{
			return items.Single(item => item.Key == label).Value;
		}

		/// <summary>
		/// Requires exactly one section, casts it to a table section and builds its rows. If the
		/// factory returns nothing, Single throws, so tests that expect no section use Assert.Empty
		/// instead.
		/// </summary>
		private static TableReportSectionBase Table(IEnumerable<IReportDefinitionSection> sections)
		{
			TableReportSectionBase table = (TableReportSectionBase)sections.Single();
			table.InitializeSectionTable();
			return table;
		}

		/// <summary>
		/// Writes a calculation option of the "EpaNetEngine" options manager on the example's
		/// options record. The tests pass enum options as int and flags as bool.
		/// </summary>
		private void SetOption(string fieldName, object value)
		{
			IField field = m_model.DataSet.ScenarioManager.CalculationOptionsManager("EpaNetEngine").CalculationOptionsField(fieldName);
			((Field)field).SetValue(ExampleModel.EpaNetOptionsID, value);
		}

		/// <summary>
		/// Marks every element of the type inactive, so the inventories skip them even though the
		/// elements still exist.
		/// </summary>
		private void Deactivate(DomainElementType domainElementType)
		{
			ModelingElementManager manager = m_model.DataSet.DomainElementManager((int)domainElementType);
			foreach (int id in manager.ElementIDs())
			{
				((ModelingElement)manager.Element(id)).IsActive = false;
			}
		}

		[Fact]
		public void ScenarioSummaryShowsTheScenarioAndTheLabelsOfItsAlternativesAndOptions()
		{
			IList<KeyValuePair<string, string>> items = Items(SectionType.ScenarioSummary);

			// The pairs come in a fixed order: ID, Label and Notes first, then the alternative
			// labels, with the two options labels last at positions 18 and 19 of the 20.
			Assert.Equal(20, items.Count);
			Assert.Equal(new KeyValuePair<string, string>("ID", "1"), items[0]);
			Assert.Equal(new KeyValuePair<string, string>("Label", "Base"), items[1]);
			Assert.Equal(new KeyValuePair<string, string>("Notes", "Existing system"), items[2]);
			Assert.Equal("Base Physical", Value(items, "Physical"));
			Assert.Equal("Base Hammer", Value(items, "Transient"));
			Assert.Equal("Base Calculation Options", items[18].Value);
			Assert.Equal("Base Transient Options", items[19].Value);
		}

		[Fact]
		public void HydraulicSummaryShowsTheValuesOfTheScenarioOptions()
		{
			IList<KeyValuePair<string, string>> items = Items(SectionType.HydraulicSummary);

			Assert.Equal(8, items.Count);
			Assert.Equal("EPS", Value(items, "Time Analysis Type"));
			Assert.Equal("40", Value(items, "Trials"));
			// The date is compared as its "g" text, so the expected value follows the current
			// culture in the same way the section's output does.
			Assert.Equal(new DateTime(2026, 1, 15, 6, 30, 0).ToString("g"), Value(items, "Start Date"));
			Assert.Equal("Age", Value(items, "Calculation Type"));
		}

		[Fact]
		public void WaterQualitySummaryShowsTheFlagTheTimeStepAndTheToleranceOfTheType()
		{
			// The label of the tolerance row depends on the calculation type, so the type is set
			// before the section is built.
			SetOption("CalculationType", (int)EpaNetEngine_CalculationTypeEnum.Constituent);

			IList<KeyValuePair<string, string>> items = Items(SectionType.WaterQuality);

			Assert.Equal(new[] { "Set Water Quality Time Step?", "Water Quality Time Step (hours)", "Constituent Tolerance (mg/L)" }, items.Select(item => item.Key));
		}

		[Fact]
		public void WaterQualitySummaryLeavesOutTheTimeStepWhenItsFlagIsOffAndHasNoRowsForHydraulics()
		{
			// With the flag off, the time step row drops out while the flag row itself stays.
			SetOption("EpaSetWaterQualityTimeStep", false);
			SetOption("CalculationType", (int)EpaNetEngine_CalculationTypeEnum.Trace);
			Assert.Equal(new[] { "Set Water Quality Time Step?", "Trace Tolerance (%)" }, Items(SectionType.WaterQuality).Select(item => item.Key));

			SetOption("CalculationType", (int)EpaNetEngine_CalculationTypeEnum.Hydraulics);
			// With Hydraulics selected, the section is still created, because Items finds exactly
			// one, but it has no rows.
			Assert.Empty(Items(SectionType.WaterQuality));
		}

		[Fact]
		public void NetworkInventoryCountsActiveElementsAndBreaksDownTanksAndPumps()
		{
			IList<KeyValuePair<string, string>> items = Items(SectionType.NetworkInventory);

			// Subtype rows begin with "-" and the "(none)" row begins with "(". Filtering them out
			// leaves the element-type rows, which appear here in alphabetical order.
			Assert.Equal(new[] { "Lateral", "Pipe", "Pump", "Tank" }, items.Select(item => item.Key).Where(label => !label.StartsWith("-") && !label.StartsWith("(")));
			Assert.Equal("3", Value(items, "Pipe"));
			Assert.Equal("1", Value(items, "-Design Point (1 Point)"));
			Assert.Equal("0", Value(items, "-Standard (3 Point)"));
			Assert.Equal("1", Value(items, "(none)"));
			Assert.Equal("2", Value(items, "-Shut Down After Time Delay"));
			Assert.Equal("1", Value(items, "-Cone"));

			((ModelingElement)m_model.DataSet.DomainElementManager((int)DomainElementType.Pump).Element(m_model.PumpID)).IsActive = false;
			items = Items(SectionType.NetworkInventory);
			Assert.Equal("2", Value(items, "Pump"));
			Assert.Equal("0", Value(items, "-Design Point (1 Point)"));
		}

		[Fact]
		public void TransientNetworkInventoryCountsTheTransientTypesWithSubtypesOnlyWhereThereAreElements()
		{
			// Deactivating every check valve keeps the Check Valve row, now with a count of 0, but
			// removes its subtype rows.
			Deactivate(DomainElementType.CheckValve);

			IList<KeyValuePair<string, string>> items = Items(SectionType.TransientNetworkInventory);

			// These types follow the section's own fixed order, not alphabetical order.
			Assert.Equal(new[] { "Surge", "Periodic Head Flow", "Air Valve", "Pressure Relief", "Break Variable", "Check Valve", "Fixed Elevation Tank", "Discharge To Atmosphere", "Reservoir", "Junction", "Surge Tank" },
				items.Select(item => item.Key).Where(label => !label.StartsWith("-")));
			// The row right after "Check Valve" with count 0 is the next type, which shows that no
			// subtype rows come between them.
			Assert.Equal("Fixed Elevation Tank", items[items.IndexOf(new KeyValuePair<string, string>("Check Valve", "0")) + 1].Key);
			Assert.Equal("1", Value(items, "-Combination"));
			Assert.Equal("1", Value(items, "-Nozzle"));
			Assert.Equal("3", Value(items, "Junction"));
		}

		[Fact]
		public void DomainSubcountMatchesTheSecondFieldByEqualOrNotEqual()
		{
			// Adds a surge tank with a fixed air type and a rectangular section, and a sinusoidal
			// periodic head flow with behavior 1. Subtype counts compare a second field by
			// equality or inequality.
			IField surgeTankType = m_model.DataSet.FieldManager.DomainElementField("SurgeTankType", "Hammer", "SurgeTank");
			IField tankSection = m_model.DataSet.FieldManager.DomainElementField("TankSection", "Physical", "SurgeTank");
			m_model.Add(DomainElementType.SurgeTank, "ST-3", surgeTankType, (int)SurgeTankType.AirFixed, tankSection, (int)TankSection.Rectangular);
			IField sinusoidal = m_model.DataSet.FieldManager.DomainElementField("Hammer_Sinusoidal", "Hammer", "PeriodicHeadFlow");
			IField behavior = m_model.DataSet.FieldManager.DomainElementField("TransientBehavior", "Hammer", "PeriodicHeadFlow");
			m_model.Add(DomainElementType.PeriodicHeadFlow, "PHF-3", sinusoidal, true, behavior, 1);

			IList<KeyValuePair<string, string>> items = Items(SectionType.TransientNetworkInventory);

			// Fixed Air Volume rises to 2 with the new tank. Cone stays at 1 because the
			// rectangular section does not match.
			Assert.Equal("2", Value(items, "-Fixed Air Volume"));
			Assert.Equal("0", Value(items, "-Maximum Air Volume"));
			Assert.Equal("1", Value(items, "-Cone"));
			// The head and flow sinusoidal rows split the sinusoidal elements by the behavior
			// field, so each of them ends at 1.
			Assert.Equal("1", Value(items, "-Head (Sinusoidal)"));
			Assert.Equal("1", Value(items, "-Flow (Sinusoidal)"));
		}

		[Fact]
		public void PressurePipeInventoryCopiesTheQueryTable()
		{
			TableReportSectionBase table = Table(m_model.Factory.NewReportDefinitionSections(SectionType.PressurePipeInventory, ExampleModel.BaseScenarioID));

			// The table copies the query: unit-labelled columns and one row per diameter, with
			// counts and total lengths.
			Assert.Equal("Pressure Pipe Inventory", table.SectionTitle);
			Assert.Equal(new[] { "Diameter (mm)", "Count", "Length (m)" }, table.ColumnLabels);
			Assert.Equal(new[] { new[] { "150", "2", "200" }, new[] { "200", "1", "300" } }, table.SectionTable);
		}

		[Fact]
		public void LateralInventoryHasARowLabelColumnAndEveryRowOrNoSectionWithoutRowsAndConduitInventoryIsEmpty()
		{
			TableReportSectionBase table = Table(m_model.Factory.NewReportDefinitionSections(SectionType.LateralInventory, ExampleModel.BaseScenarioID));

			Assert.Equal("Lateral Inventory", table.SectionTitle);
			// The first column label is empty because that column holds the row labels.
			// 21.5.ToString() follows the culture's decimal separator, as the table does.
			Assert.Equal(new[] { "", "Count", "Length (m)" }, table.ColumnLabels);
			Assert.Equal(new[] { new[] { "25", "2", 21.5.ToString() }, new[] { "32", "1", "15" } }, table.SectionTable);
			// When there are no rows, the factory returns no section at all, not an empty table;
			// the lateral check after deactivation confirms this.
			Assert.Empty(m_model.Factory.NewReportDefinitionSections(SectionType.ConduitInventory, ExampleModel.BaseScenarioID));

			Deactivate(DomainElementType.Lateral);
			Assert.Empty(m_model.Factory.NewReportDefinitionSections(SectionType.LateralInventory, ExampleModel.BaseScenarioID));
		}

		[Fact]
		public void CollectionFieldTableShowsTheElementsRows()
		{
			// Built through the collection-field constructor with the pump curve field and the
			// pump ID. It lists one row per curve point under the field's label, and row 1 is the
			// second point.
			TableReportSectionBase table = Table(new[] { new LateralInventoryReportSection(m_model.Project, ExampleModel.BaseScenarioID, m_model.PumpCurve, m_model.PumpID) });

			Assert.Equal("Pump Curve", table.SectionTitle);
			Assert.Equal(new[] { "", "Flow (L/s)", "Head (m)" }, table.ColumnLabels);
			Assert.Equal(new[] { "2", "40", "50" }, table.SectionTable[1]);
			Assert.Equal(3, table.SectionTable.Length);
		}

		[Fact]
		public void TRVProfileTableShowsEachNodesValueAtTheTimeStep()
		{
			// At time 1 s, column 1 of each row holds the graph value for each node along the
			// profile, in profile order.
			TableReportSectionBase table = Table(m_model.Factory.NewTRVProfileTableSection(ExampleModel.BaseScenarioID, ExampleModel.ProfileID, ExampleModel.HeadGraphType, 1));

			Assert.Equal("Main Line Profile at 1 s", table.SectionTitle);
			Assert.Equal(new[] { "41", "40", "39" }, table.SectionTable.Select(row => row[1]));
		}

		private class TimeStepIndexFactory : WaterReportDefinitionSectionFactory
		{
			/// <summary>
			/// Passes null as the second base argument, which this index lookup does not need.
			/// </summary>
			public TimeStepIndexFactory(IDomainProject project)
				: base(project, null)
			{
			}

			public int Index(double timeInSeconds, int scenarioID)
			{
				// Exposes the protected lookup so it can be tested directly.
				return GetTimeStepIndex(timeInSeconds, scenarioID);
			}
		}

		[Fact]
		public void TimeStepIndexIsMinusTwoWithoutResultsMinusOneWithoutTheStepElseItsPosition()
		{
			TimeStepIndexFactory factory = new TimeStepIndexFactory(m_model.Project);

			// -2 means the scenario has no results; scenario 99 is not in the example. -1 means
			// the time is not a stored step. Otherwise the result is the step's zero-based
			// position: 0.5 s gives 1 and 1.5 s gives 3.
			Assert.Equal(-2, factory.Index(0.5, 99));
			Assert.Equal(-1, factory.Index(0.25, ExampleModel.BaseScenarioID));
			Assert.Equal(1, factory.Index(0.5, ExampleModel.BaseScenarioID));
			Assert.Equal(3, factory.Index(1.5, ExampleModel.BaseScenarioID));
		}

		[Fact]
		public void AFailedQueryIsLoggedAndGivesNoSection()
		{
			// Captures error output. The finally block restores the real writer, so a failing
			// assertion cannot leave it redirected for later tests.
			StringWriter error = new StringWriter();
			TextWriter standardError = Console.Error;
			Console.SetError(error);
			try
			{
				// 0.25 s is not a stored step, and node 999 does not exist. Each failure is logged
				// and gives an empty sequence rather than an exception.
				Assert.Empty(m_model.Factory.NewTRVProfileTableSection(ExampleModel.BaseScenarioID, ExampleModel.ProfileID, ExampleModel.HeadGraphType, 0.25));
				Assert.Empty(m_model.Factory.NewTRVTimeHistoryDataTableSection(ExampleModel.BaseScenarioID, m_model.PipeID, 999, ExampleModel.HeadGraphType, m_futureScenario));
			}
			finally
			{
				Console.SetError(standardError);
			}
			// There are exactly two non-empty lines, one per failure, and the bad node ID appears
			// in the text.
			Assert.Equal(2, error.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Length);
			Assert.Contains("999", error.ToString());
		}

		[Fact]
		public void TRVTimeHistoryGivesAGraphWithItsSettingsAndATableWithAColumnPerScenario()
		{
			// The graph keeps the width factor, aspect-ratio text and alignment as they were
			// passed in. Its data has three columns: time plus one for each scenario.
			GraphReportSection graph = (GraphReportSection)m_model.Factory.NewTRVTimeHistoryGraphSection(ExampleModel.BaseScenarioID, 0.8, "16:9", ReportingAlignment.Right, m_model.PipeID, m_model.JunctionIDs[0], ExampleModel.HeadGraphType, m_futureScenario).Single();
			TableReportSectionBase table = Table(m_model.Factory.NewTRVTimeHistoryDataTableSection(ExampleModel.BaseScenarioID, m_model.PipeID, m_model.JunctionIDs[0], ExampleModel.HeadGraphType, m_futureScenario));

			Assert.Equal("P-1 at node 1001", graph.SectionTitle);
			Assert.Equal(3, ((GraphModel)graph.GraphModel).Data.ColumnDefinitions.Count);
			Assert.NotNull(graph.Image);
			Assert.Equal((0.8, "16:9", ReportingAlignment.Right), (graph.WidthOfPageFactor, graph.AspectRatio, graph.Alignment));
			Assert.Equal(new[] { "Time (s)", "Base", "Future Demand" }, table.ColumnLabels);
			// Row 1 is the 0.5 s step, with base value 62 and future value 59. Time is written in
			// the current culture.
			Assert.Equal(new[] { 0.5.ToString(), "62", "59" }, table.SectionTable[1]);
		}

		[Fact]
		public void TRVExtendedNodeGivesAGraphAndATableOfTheNodesExtendedResults()
		{
			GraphReportSection graph = (GraphReportSection)m_model.Factory.NewTRVExtendedNodeGraphSection(ExampleModel.BaseScenarioID, 1, "4:3", ReportingAlignment.Left, m_model.JunctionIDs[1], ExampleModel.ExtendedGraphType, m_futureScenario).Single();
			TableReportSectionBase table = Table(m_model.Factory.NewTRVExtendedDataDataTableSection(ExampleModel.BaseScenarioID, m_model.JunctionIDs[1], ExampleModel.ExtendedGraphType, m_futureScenario));

			Assert.Equal("Node 1002 extended", graph.SectionTitle);
			Assert.NotNull(graph.Image);
			// Each row holds the time followed by the node's extended result values.
			Assert.Equal(new[] { 0.5.ToString(), 0.2.ToString(), 0.3.ToString() }, table.SectionTable[1]);
		}

		[Fact]
		public void TRVProfileImageKeepsItsSettingsAndParsesTheAspectRatio()
		{
			// The constructor order is scenario, title, profile, graph type, aspect ratio,
			// alignment, width factor, step index and time, which differs from the order of the
			// properties checked below.
			TRVProfileImageReportSection image = new TRVProfileImageReportSection(m_model.Project, 1, "Profile", 2, 3, "16:9", ReportingAlignment.Center, 0.5, 4, 1.5);
			TRVProfileImageReportSection threeParts = new TRVProfileImageReportSection(m_model.Project, 1, "Profile", 2, 3, "16:9:1", ReportingAlignment.Center, 0.5, 4, 1.5);

			Assert.Equal(("Profile", 1, 2, 3, 4, 1.5, 0.5), (image.SectionTitle, image.GetScenarioID(), image.ProfileID, image.GraphType, image.TimeStepIndex, image.TimeInSeconds, image.WidthOfPageFactor));
			Assert.Equal((16, 9), (image.AspectRatioWidth, image.AspectRatioHeight));
			// "16:9" splits into width 16 and height 9. A three-part ratio is not taken, so both
			// stay 0.
			Assert.Equal((0, 0), (threeParts.AspectRatioWidth, threeParts.AspectRatioHeight));
		}
	}
}
