/*
 * Creates the water-specific report sections, mapping each section kind to its concrete class. For
 * transient profile, time history and extended node output, it queries the application state for a
 * table or graph model. Each of those query methods catches any exception, logs it and returns an
 * empty list, and a null model also yields an empty list, so callers get a list with zero or one
 * section. Times given in seconds are turned into indices against the EpaNetEngine result time
 * steps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Syrofen.Domain;
using Syrofen.Domain.Water;
using Syrofen.Framework.Adapting;
using Syrofen.Framework.Application;
using Syrofen.Framework.Support;
using Syrofen.Support.Support;

namespace Syrofen.Reporting.Water
{
	public class WaterReportDefinitionSectionFactory : ReportDefinitionSectionFactoryBase
	{
		public WaterReportDefinitionSectionFactory(IDomainProject project,
												   IQueryReportApplicationState queryApplicationState)
			: base(project, queryApplicationState)
		{
		}


		public override IList<IReportDefinitionSection> NewTRVProfileTableSection(int scenarioID, int profileID, int graphType, double timeStepInSeconds)
		{
			IList<IReportDefinitionSection> reportDefinitionSections = new List<IReportDefinitionSection>();
			// Computed before the query so the index can be passed along with the seconds. It is
			// -2 or -1 when there are no results or no exact match.
			int timeStepIndex = GetTimeStepIndex(timeStepInSeconds, scenarioID);
			
			// Get the table information from the query application model
			ITableEditorModel tableEditorModel = null;
			try
			{
				tableEditorModel = QueryApplicationState.QueryTRVProfileDataTable<ITableEditorModel>(scenarioID, profileID, graphType, timeStepInSeconds, timeStepIndex);
			}
			catch (Exception ex)
			{
				// The time stamp comes from DateTime.Now at logging time, and the still-empty list
				// is returned so a failed query adds no section.
				ErrorLogger.Instance.LogError(ex, DateTime.Now);
				return reportDefinitionSections;
			}

			// Create a section with the table model
			if (tableEditorModel != null)
			{
				// The model's own Label becomes the section title.
				IReportDefinitionSection reportDefinitionSection = new GenericCollectionReportSection(DomainProject, scenarioID, tableEditorModel, tableEditorModel.Label);
				reportDefinitionSections.Add(reportDefinitionSection);
			}

			return reportDefinitionSections;
		}

		public override IList<IReportDefinitionSection> NewTRVTimeHistoryGraphSection(int scenarioID, double widthOfPageFactor, string aspectRatio, ReportingAlignment alignment, int pipeID, int nodeID, int graphType, HmIDCollection additionalScenarioIDs)
		{
			IList<IReportDefinitionSection> reportDefinitionSections = new List<IReportDefinitionSection>();
			// Get the graph information from the query application model
			IGraphModel graphModel = null;
			// Assigned through the out argument of the query and handed to GraphReportSection
			// together with the model, so the rendered image travels with the section.
			Stream imageStream;
			try
			{
				graphModel = QueryApplicationState.QueryTRVTimeHistoryGraphModel<IGraphModel>(scenarioID, pipeID, nodeID, graphType, out imageStream, additionalScenarioIDs);
			}
			catch (Exception ex)
			{
				ErrorLogger.Instance.LogError(ex, DateTime.Now);
				return reportDefinitionSections;
			}

			// Create a section with the graph model
			if (graphModel != null)
			{
				IReportDefinitionSection reportDefinitionSection = new GraphReportSection(DomainProject, scenarioID, graphModel.Label, graphModel, widthOfPageFactor, aspectRatio, alignment, imageStream);

				reportDefinitionSections.Add(reportDefinitionSection);
			}

			return reportDefinitionSections;
		}

		/// <summary>
		/// Same pattern as the profile table, but it returns new lists instead of one built up
		/// front.
		/// </summary>
		public override IList<IReportDefinitionSection> NewTRVTimeHistoryDataTableSection(int scenarioID, int pipeID, int nodeID, int graphType, HmIDCollection additionalScenarioIDs)
		{
			ITableEditorModel tableEditorModel = null;
			try
			{
				tableEditorModel = QueryApplicationState.QueryTRVTimeHistoryTableModel<ITableEditorModel>(scenarioID, pipeID, nodeID, graphType, additionalScenarioIDs);
			}
			catch (Exception ex)
			{
				ErrorLogger.Instance.LogError(ex, DateTime.Now);
				return new List<IReportDefinitionSection>();
			}

			if (tableEditorModel != null)
			{
				IReportDefinitionSection reportDefinitionSection = new GenericCollectionReportSection(DomainProject, scenarioID, tableEditorModel, tableEditorModel.Label);
				return new List<IReportDefinitionSection>(new IReportDefinitionSection[] {reportDefinitionSection});
			}
			return new List<IReportDefinitionSection>();

		}

		public override IList<IReportDefinitionSection> NewTRVExtendedNodeGraphSection(int scenarioID, double widthOfPageFactor, string aspectRatio, ReportingAlignment alignment, int nodeID, int graphType, HmIDCollection additionalScenarioIDs)
		{
			IList<IReportDefinitionSection> reportDefinitionSections = new List<IReportDefinitionSection>();
			IGraphModel graphModel = null;
			// Initialized to null because a variable passed by ref must be definitely assigned.
			Stream imageStream = null;
			try 
			{
				graphModel = QueryApplicationState.QueryTRVExtendedNodeGraphModel<IGraphModel>(scenarioID, nodeID, graphType, ref imageStream, additionalScenarioIDs);
			}
			catch (Exception ex)
			{
				ErrorLogger.Instance.LogError(ex, DateTime.Now);
				return reportDefinitionSections;
			}

			if (graphModel != null)
			{
				IReportDefinitionSection reportDefinitionSection = new GraphReportSection(DomainProject, scenarioID, graphModel.Label, graphModel, widthOfPageFactor, aspectRatio, alignment, imageStream);
				reportDefinitionSections.Add(reportDefinitionSection);
			}
			return reportDefinitionSections;
		}

		/// <summary>
		/// Mirrors NewTRVTimeHistoryDataTableSection for a single node.
		/// </summary>
		public override IList<IReportDefinitionSection> NewTRVExtendedDataDataTableSection(int scenarioID, int nodeID, int graphType, HmIDCollection additionalScenarioIDs)
		{
			ITableEditorModel tableEditorModel = null;
			try
			{
				tableEditorModel = QueryApplicationState.QueryTRVExtendedNodeTableModel<ITableEditorModel>(scenarioID, nodeID, graphType, additionalScenarioIDs);
			}
			catch (Exception ex)
			{
				ErrorLogger.Instance.LogError(ex, DateTime.Now);
				return new List<IReportDefinitionSection>();
			}

			if (tableEditorModel != null)
			{
				IReportDefinitionSection reportDefinitionSection = new GenericCollectionReportSection(DomainProject, scenarioID, tableEditorModel, tableEditorModel.Label);
				return new List<IReportDefinitionSection>(new IReportDefinitionSection[] { reportDefinitionSection });
			}
			return new List<IReportDefinitionSection>();
		}


		/// <summary>
		/// Returns -2 when the scenario has no EpaNetEngine results. Otherwise it returns the first
		/// index whose time equals timeInSeconds exactly, or -1 if none does. With steps 0, 3600
		/// and 7200, an input of 3600 gives 1 and 3600.5 gives -1, since no rounding is applied.
		/// </summary>
		protected override int GetTimeStepIndex(double timeInSeconds, int scenarioID)
		{
			IResultDataConnection resultDataConnection = DomainProject.DomainDataSet.NumericalEngine("EpaNetEngine").ResultDataConnection;

			if (!resultDataConnection.HasResults(scenarioID))
			{
				return -2;
			}

			double[] timeStepsInSeconds = DomainProject.DomainDataSet.NumericalEngine("EpaNetEngine").ResultDataConnection.TimeStepsInSeconds(scenarioID);
			for (int i = 0; i < timeStepsInSeconds.Length; i++)
			{
				if (timeInSeconds == timeStepsInSeconds[i])
				{
					return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// These overrides supply the water-specific section classes to the base factory, each
		/// built from DomainProject and the scenario ID.
		/// </summary>
		protected override IReportDefinitionSection NewScenarioSummarySection(int scenarioID)
		{
			return new WaterScenarioSummarySection(DomainProject, scenarioID);
		}

		protected override IReportDefinitionSection NewHydraulicSummarySection(int scenarioID)
		{
			return new WaterHydraulicSummarySection(DomainProject, scenarioID);
		}
		protected override IReportDefinitionSection NewWaterQualitySummarySection(int scenarioID)
		{
			return new WaterQualitySummarySection(DomainProject, scenarioID);
		}

		protected override IReportDefinitionSection NewNetworkInventorySection(int scenarioID)
		{
			return new WaterNetworkInventorySection(DomainProject, scenarioID);
		}

		protected override IReportDefinitionSection NewTransientNetworkInventorySection(int scenarioID)
		{
			return new TransientNetworkInventorySection(DomainProject, scenarioID);
		}

		/// <summary>
		/// Always returns one section, even for an empty model. The query is not inside a try
		/// block, so its exceptions reach the caller.
		/// </summary>
		protected override IList<IReportDefinitionSection> NewPressurePipeInventorySection(int scenarioID)
		{
			IReportDefinitionSection reportDefinitionSection = new WaterPressurePipeInventorySection(DomainProject, scenarioID, QueryApplicationState.QueryPressurePipeInventory<ITableEditorModel>(scenarioID));
			return new List<IReportDefinitionSection>(new[] {reportDefinitionSection});
		}

		/// <summary>
		/// No conduit inventory section is produced here, so the list is empty.
		/// </summary>
		protected override IList<IReportDefinitionSection> NewConduitInventorySection(int scenarioID)
		{
			return new List<IReportDefinitionSection>();
		}

		protected override IList<IReportDefinitionSection> NewLateralInventorySection(int scenarioID)
		{
			IList<IReportDefinitionSection> reportDefinitionSections = new List<IReportDefinitionSection>();
			// Like the pressure pipe query, this call is outside any try block.
			ITableEditorModel tableEditorModel = QueryApplicationState.QueryLateralInventory<ITableEditorModel>(scenarioID);

            // A lateral section is added whenever the model reports rows; no rows give an empty list.
            if (tableEditorModel.Count > 0)
            {
                Report_Sections.Tabular.LateralInventoryReportSection reportDefinitionSection =
                    new Report_Sections.Tabular.LateralInventoryReportSection(
                        DomainProject,
                        scenarioID,
                        tableEditorModel,
                        TextManager.Current["hr_LateralInventoryTitle"]
                        );

                reportDefinitionSections.Add(reportDefinitionSection);
            }
			return reportDefinitionSections;
		}
	}
}
