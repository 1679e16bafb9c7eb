// Stand-in for the host program's query application, not the host itself: it builds its tables and
// graph models from the stand-in data set's elements, fields and EpaNetEngine results, and from the
// profiles added to it. A query that cannot answer throws. The graph image is a blank placeholder.
using System.Collections.Generic;
using System.IO;
using Syrofen.Domain;
using Syrofen.Domain.Water;
using Syrofen.Framework.Adapting;
using Syrofen.Support.Support;

namespace Syrofen.Framework.Application
{
	public interface IQueryReportApplicationState
	{
		T QueryPressurePipeInventory<T>(int scenarioID);
		T QueryLateralInventory<T>(int scenarioID);
		T QueryTRVProfileDataTable<T>(int scenarioID, int profileID, int graphType, double timeStepInSeconds, int timeStepIndex);
		T QueryTRVTimeHistoryGraphModel<T>(int scenarioID, int pipeID, int nodeID, int graphType, out Stream imageStream, HmIDCollection additionalScenarioIDs);
		T QueryTRVTimeHistoryTableModel<T>(int scenarioID, int pipeID, int nodeID, int graphType, HmIDCollection additionalScenarioIDs);
		T QueryTRVExtendedNodeGraphModel<T>(int scenarioID, int nodeID, int graphType, ref Stream imageStream, HmIDCollection additionalScenarioIDs);
		T QueryTRVExtendedNodeTableModel<T>(int scenarioID, int nodeID, int graphType, HmIDCollection additionalScenarioIDs);
	}

	/// <summary>
	/// Answers the report queries from the data set and its profiles.
	/// </summary>
	public class QueryReportApplicationState : IQueryReportApplicationState
	{
		private readonly IDomainDataSet m_domainDataSet;
		private readonly Dictionary<int, (string Label, int[] NodeIDs)> m_profiles = new Dictionary<int, (string, int[])>();

		public QueryReportApplicationState(IDomainDataSet domainDataSet)
		{
			m_domainDataSet = domainDataSet;
		}

		private ResultDataConnection Results
		{
			get { return m_domainDataSet.NumericalEngine("EpaNetEngine").ResultDataConnection; }
		}

		public void AddProfile(int profileID, string label, params int[] nodeIDs)
		{
			m_profiles.Add(profileID, (label, nodeIDs));
		}

		public T QueryPressurePipeInventory<T>(int scenarioID)
		{
			return (T)(object)InventoryByDiameter(DomainElementType.Pipe, "Pressure Pipe Inventory", true);
		}

		public T QueryLateralInventory<T>(int scenarioID)
		{
			return (T)(object)InventoryByDiameter(DomainElementType.Lateral, "Lateral Inventory", false);
		}

		/// <summary>
		/// One row per node of the profile: its value of the graph type at the time step.
		/// </summary>
		public T QueryTRVProfileDataTable<T>(int scenarioID, int profileID, int graphType, double timeStepInSeconds, int timeStepIndex)
		{
			(string Label, int[] NodeIDs) profile = m_profiles[profileID];
			TableEditorModel tableEditorModel = new TableEditorModel(profile.Label + " at " + timeStepInSeconds + " s", "Node", "Value");
			foreach (int nodeID in profile.NodeIDs)
			{
				tableEditorModel.AddRow(nodeID.ToString(), nodeID, Results.Values(scenarioID, nodeID, graphType)[timeStepIndex]);
			}
			return (T)(object)tableEditorModel;
		}

		/// <summary>
		/// The node's values over time where the pipe meets it.
		/// </summary>
		public T QueryTRVTimeHistoryGraphModel<T>(int scenarioID, int pipeID, int nodeID, int graphType, out Stream imageStream, HmIDCollection additionalScenarioIDs)
		{
			GraphModel graphModel = new GraphModel(QueryTRVTimeHistoryTableModel<ITableEditorModel>(scenarioID, pipeID, nodeID, graphType, additionalScenarioIDs));
			imageStream = new MemoryStream();
			return (T)(object)graphModel;
		}

		public T QueryTRVTimeHistoryTableModel<T>(int scenarioID, int pipeID, int nodeID, int graphType, HmIDCollection additionalScenarioIDs)
		{
			string pipeLabel = ((IEditLabeled)m_domainDataSet.DomainElementManager((int)DomainElementType.Pipe).Element(pipeID)).Label;
			return (T)(object)TimeHistory(pipeLabel + " at node " + nodeID, scenarioID, nodeID, graphType, additionalScenarioIDs);
		}

		public T QueryTRVExtendedNodeGraphModel<T>(int scenarioID, int nodeID, int graphType, ref Stream imageStream, HmIDCollection additionalScenarioIDs)
		{
			GraphModel graphModel = new GraphModel(QueryTRVExtendedNodeTableModel<ITableEditorModel>(scenarioID, nodeID, graphType, additionalScenarioIDs));
			imageStream = new MemoryStream();
			return (T)(object)graphModel;
		}

		public T QueryTRVExtendedNodeTableModel<T>(int scenarioID, int nodeID, int graphType, HmIDCollection additionalScenarioIDs)
		{
			return (T)(object)TimeHistory("Node " + nodeID + " extended", scenarioID, nodeID, graphType, additionalScenarioIDs);
		}

		/// <summary>
		/// A row per time step of the scenario: the time, then the element's value in the scenario and
		/// in each additional scenario.
		/// </summary>
		private TableEditorModel TimeHistory(string label, int scenarioID, int elementID, int graphType, HmIDCollection additionalScenarioIDs)
		{
			HmIDCollection scenarioIDs = new HmIDCollection { scenarioID };
			scenarioIDs.AddRange(additionalScenarioIDs);
			List<string> columnLabels = new List<string> { "Time (s)" };
			foreach (int id in scenarioIDs)
			{
				columnLabels.Add(((IEditLabeled)m_domainDataSet.ScenarioManager.Element(id)).Label);
			}

			TableEditorModel tableEditorModel = new TableEditorModel(label, columnLabels.ToArray());
			double[] timeSteps = Results.TimeStepsInSeconds(scenarioID);
			for (int i = 0; i < timeSteps.Length; i++)
			{
				List<object> row = new List<object> { timeSteps[i] };
				foreach (int id in scenarioIDs)
				{
					row.Add(Results.Values(id, elementID, graphType)[i]);
				}
				tableEditorModel.AddRow(timeSteps[i].ToString(), row.ToArray());
			}
			return tableEditorModel;
		}

		/// <summary>
		/// The active elements of the type grouped by their physical diameter: a row per diameter with
		/// the count and the total length, labelled with the diameter.
		/// </summary>
		private TableEditorModel InventoryByDiameter(DomainElementType domainElementType, string label, bool diameterColumn)
		{
			ModelingElementManager manager = m_domainDataSet.DomainElementManager((int)domainElementType);
			IField diameterField = m_domainDataSet.FieldManager.DomainElementField("Diameter", CoreNetworkPhysicalAlternative.TypeId, (int)domainElementType);
			IField lengthField = m_domainDataSet.FieldManager.DomainElementField("Length", CoreNetworkPhysicalAlternative.TypeId, (int)domainElementType);
			SortedDictionary<double, (int Count, double Length)> groups = new SortedDictionary<double, (int, double)>();
			foreach (int id in manager.ElementIDs())
			{
				if (manager.IsActive(id))
				{
					double diameter = (double)diameterField.GetValue(id);
					(int Count, double Length) group = groups.GetValueOrDefault(diameter);
					groups[diameter] = (group.Count + 1, group.Length + (double)lengthField.GetValue(id));
				}
			}

			TableEditorModel tableEditorModel = diameterColumn
				? new TableEditorModel(label, diameterField.Label, "Count", lengthField.Label)
				: new TableEditorModel(label, "Count", lengthField.Label);
			foreach (KeyValuePair<double, (int Count, double Length)> group in groups)
			{
				object[] values = diameterColumn
					? new object[] { group.Key, group.Value.Count, group.Value.Length }
					: new object[] { group.Value.Count, group.Value.Length };
				tableEditorModel.AddRow(group.Key.ToString(), values);
			}
			return tableEditorModel;
		}
	}
}
