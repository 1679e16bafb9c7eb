/*
 * Runs the example end to end. It builds the model and asks the factory for every SectionType on
 * the base scenario. It then adds sections built directly or through the factory's TRV methods,
 * passing the future scenario for comparison, and prints each section. Printing initializes a
 * section before reading it, since details and table sections hold no rows until then.
 */
using System;
using System.Collections.Generic;
using Syrofen.Framework.Adapting;
using Syrofen.Reporting.Water.Report_Sections.Tabular;
using Syrofen.Support.Support;

namespace Syrofen.Reporting.Example
{
	/// <summary>
	/// Does the host's part: builds the example model, asks the factory for every section, builds a
	/// profile image section itself, initializes each section and prints its title and contents.
	/// </summary>
	public static class Program
	{
		public static void Main()
		{
			ExampleModel model = new ExampleModel();
			int scenarioID = ExampleModel.BaseScenarioID;
			// The future scenario is the extra scenario drawn or tabulated beside the base one in
			// the time-history and extended sections.
			HmIDCollection otherScenarios = new HmIDCollection { ExampleModel.FutureScenarioID };
			List<IReportDefinitionSection> sections = new List<IReportDefinitionSection>();
			// Types the factory does not build return an empty list, so looping over every enum
			// value adds nothing for them.
			foreach (SectionType sectionType in Enum.GetValues(typeof(SectionType)))
			{
				sections.AddRange(model.Factory.NewReportDefinitionSections(sectionType, scenarioID));
			}
			sections.Add(new LateralInventoryReportSection(model.Project, scenarioID, model.PumpCurve, model.PumpID));
			// 0.5 matches one of the time steps added to the results.
			sections.AddRange(model.Factory.NewTRVProfileTableSection(scenarioID, ExampleModel.ProfileID, ExampleModel.HeadGraphType, 0.5));
			sections.AddRange(model.Factory.NewTRVTimeHistoryGraphSection(scenarioID, 0.8, "16:9", ReportingAlignment.Center, model.PipeID, model.JunctionIDs[0], ExampleModel.HeadGraphType, otherScenarios));
			sections.AddRange(model.Factory.NewTRVTimeHistoryDataTableSection(scenarioID, model.PipeID, model.JunctionIDs[0], ExampleModel.HeadGraphType, otherScenarios));
			sections.AddRange(model.Factory.NewTRVExtendedNodeGraphSection(scenarioID, 0.8, "4:3", ReportingAlignment.Left, model.JunctionIDs[1], ExampleModel.ExtendedGraphType, otherScenarios));
			sections.AddRange(model.Factory.NewTRVExtendedDataDataTableSection(scenarioID, model.JunctionIDs[1], ExampleModel.ExtendedGraphType, otherScenarios));
			sections.Add(new TRVProfileImageReportSection(model.Project, scenarioID, "Main Line Profile Image", ExampleModel.ProfileID, ExampleModel.HeadGraphType, "16:9", ReportingAlignment.Center, 1.0, 1, 0.5));

			foreach (IReportDefinitionSection section in sections)
			{
				Print(section);
			}
		}

		private static void Print(IReportDefinitionSection section)
		{
			Console.WriteLine("== " + section.SectionTitle);
			// Each kind of section is tested separately rather than with else-if, so a section of
			// more than one kind prints each part.
			DetailsReportSectionBase details = section as DetailsReportSectionBase;
			if (details != null)
			{
				// InitializeSectionItems clears the rows before refilling them, so printing a
				// section twice does not duplicate them.
				details.InitializeSectionItems();
				foreach (KeyValuePair<string, string> item in details.SectionItems)
				{
					Console.WriteLine("{0}: {1}", item.Key, item.Value);
				}
			}
			TableReportSectionBase table = section as TableReportSectionBase;
			if (table != null)
			{
				table.InitializeSectionTable();
				Console.WriteLine(string.Join(" | ", table.ColumnLabels));
				foreach (string[] row in table.SectionTable)
				{
					Console.WriteLine(string.Join(" | ", row));
				}
			}
			GraphReportSection graph = section as GraphReportSection;
			if (graph != null)
			{
				// GraphModel is cast to the concrete GraphModel to reach its column definitions;
				// Image.Length is the stream's length in bytes.
				Console.WriteLine("graph of {0} columns, {1}, {2} of the page width, aligned {3}, image of {4} bytes",
					((GraphModel)graph.GraphModel).Data.ColumnDefinitions.Count, graph.AspectRatio, graph.WidthOfPageFactor, graph.Alignment, graph.Image.Length);
			}
			TRVProfileImageReportSection image = section as TRVProfileImageReportSection;
			if (image != null)
			{
				Console.WriteLine("profile {0}, graph type {1}, time step {2} at {3} s, {4}:{5}, {6} of the page width, aligned {7}",
					image.ProfileID, image.GraphType, image.TimeStepIndex, image.TimeInSeconds, image.AspectRatioWidth, image.AspectRatioHeight, image.WidthOfPageFactor, image.Alignment);
			}
			Console.WriteLine();
		}
	}
}
