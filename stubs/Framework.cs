// Stand-in for the host program's framework, not the host itself: project, label names, list
// fields and their choice lists, table and graph models, the error logger, the text manager and the
// ID collections. The graph renderer is not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Resources;
using Syrofen.Domain;
using Syrofen.Framework.Adapting;
using Syrofen.Framework.Object;
using Syrofen.Support.Support;

namespace Syrofen.Framework.Application
{
	public interface IDomainProject
	{
		IDomainDataSet DomainDataSet { get; }
	}

	/// <summary>
	/// The open project: its data set.
	/// </summary>
	public class DomainProject : IDomainProject
	{
		public DomainProject(IDomainDataSet domainDataSet)
		{
			DomainDataSet = domainDataSet;
		}

		public IDomainDataSet DomainDataSet { get; private set; }
	}
}

namespace Syrofen.Framework.Application.HMIManagement
{
	/// <summary>
	/// Keys of the string table for the host's common labels.
	/// </summary>
	public static class LabelNames
	{
		public const string ID = "ID";
		public const string LABEL = "LABEL";
		public const string NOTES = "NOTES";
		public const string SS_ActiveTopology = "SS_ActiveTopology";
		public const string SS_UserDataExtensions = "SS_UserDataExtensions";
		public const string SS_Physical = "SS_Physical";
		public const string SS_Demand = "SS_Demand";
		public const string SS_InitialSettings = "SS_InitialSettings";
		public const string SS_Operational = "SS_Operational";
		public const string SS_Age = "SS_Age";
		public const string SS_Constituent = "SS_Constituent";
		public const string SS_Trace = "SS_Trace";
		public const string SS_FireFlow = "SS_FireFlow";
		public const string SS_EnergyCost = "SS_EnergyCost";
		public const string SS_PressureDependentDemand = "SS_PressureDependentDemand";
		public const string SS_Transient = "SS_Transient";
		public const string SS_FailureHistory = "SS_FailureHistory";
		public const string SS_SCADA = "SS_SCADA";
		public const string SS_SteadyStateOpts = "SS_SteadyStateOpts";
		public const string SS_TransientOpts = "SS_TransientOpts";
	}
}

namespace Syrofen.Framework.Object
{
	public interface IEnumeratedField
	{
		IList<DictionaryEntryEx> Choices { get; }
	}

	/// <summary>
	/// A list field: its choices take the values 0, 1, 2... in the order of their texts.
	/// </summary>
	public class EnumeratedField : Field, IEnumeratedField
	{
		public EnumeratedField(string name, string label, params string[] choiceTexts)
			: base(name, label)
		{
			Choices = new List<DictionaryEntryEx>();
			for (int i = 0; i < choiceTexts.Length; i++)
			{
				Choices.Add(new DictionaryEntryEx(choiceTexts[i], i));
			}
		}

		public IList<DictionaryEntryEx> Choices { get; private set; }
	}
}

namespace Syrofen.Framework.ConfigurationManagement
{
	/// <summary>
	/// Makes the choice lists of list fields.
	/// </summary>
	public static class ChoiceFieldDefinitionFactory
	{
		public static IList NewFactoryChoiceList(IEnumeratedField field)
		{
			return NewFactoryChoiceList(field, false);
		}

		/// <summary>
		/// The field's choices (Key: text, Value: int), sorted by text when asked.
		/// </summary>
		public static IList NewFactoryChoiceList(IEnumeratedField field, bool sortByText)
		{
			List<DictionaryEntryEx> choices = new List<DictionaryEntryEx>(field.Choices);
			if (sortByText)
			{
				choices.Sort((a, b) => string.Compare((string)a.Key, (string)b.Key, StringComparison.CurrentCulture));
			}
			return choices;
		}
	}
}

namespace Syrofen.Framework.Adapting
{
	public interface ITableEditorModel
	{
		string Label { get; }
		int Count { get; }
		IList ColumnDefinitions { get; }
		string GetRowLabelAt(int rowIndex);
	}

	public interface IGraphModel
	{
		string Label { get; }
	}

	/// <summary>
	/// A table column: its label and a value per row.
	/// </summary>
	public class ColumnDefinition
	{
		private readonly List<object> m_values = new List<object>();

		public ColumnDefinition(string columnLabel)
		{
			ColumnLabel = columnLabel;
		}

		public string ColumnLabel { get; private set; }

		public object GetValueAt(int rowIndex)
		{
			return m_values[rowIndex];
		}

		internal void AddValue(object value)
		{
			m_values.Add(value);
		}
	}

	/// <summary>
	/// A table: its label, row labels and columns.
	/// </summary>
	public class TableEditorModel : ITableEditorModel
	{
		private readonly List<string> m_rowLabels = new List<string>();

		public TableEditorModel(string label, params string[] columnLabels)
		{
			Label = label;
			ColumnDefinitions = new ArrayList();
			foreach (string columnLabel in columnLabels)
			{
				ColumnDefinitions.Add(new ColumnDefinition(columnLabel));
			}
		}

		public string Label { get; private set; }

		public IList ColumnDefinitions { get; private set; }

		public int Count
		{
			get { return m_rowLabels.Count; }
		}

		public string GetRowLabelAt(int rowIndex)
		{
			return m_rowLabels[rowIndex];
		}

		/// <summary>
		/// Adds a row: its label and a value for each column, in the columns' order.
		/// </summary>
		public void AddRow(string rowLabel, params object[] values)
		{
			m_rowLabels.Add(rowLabel);
			for (int i = 0; i < ColumnDefinitions.Count; i++)
			{
				((ColumnDefinition)ColumnDefinitions[i]).AddValue(values[i]);
			}
		}
	}

	/// <summary>
	/// A graph of a table's columns against its first column.
	/// </summary>
	public class GraphModel : IGraphModel
	{
		public GraphModel(ITableEditorModel data)
		{
			Data = data;
		}

		public string Label
		{
			get { return Data.Label; }
		}

		public ITableEditorModel Data { get; private set; }
	}
}

namespace Syrofen.Framework.Support
{
	/// <summary>
	/// The host's error log.
	/// </summary>
	public class ErrorLogger
	{
		private static readonly ErrorLogger s_instance = new ErrorLogger();

		public static ErrorLogger Instance
		{
			get { return s_instance; }
		}

		/// <summary>
		/// Writes the time and the message to standard error.
		/// </summary>
		public void LogError(Exception exception, DateTime time)
		{
			Console.Error.WriteLine("{0:u} {1}", time, exception.Message);
		}
	}
}

namespace Syrofen.Support.Support
{
	public enum DateTimeType { Date, DateTime }

	/// <summary>
	/// A list of element IDs.
	/// </summary>
	public class HmIDCollection : List<int>
	{
		public HmIDCollection()
		{
		}

		public HmIDCollection(IEnumerable<int> ids)
			: base(ids)
		{
		}
	}

	/// <summary>
	/// A key and a value, such as a choice's text and value.
	/// </summary>
	public class DictionaryEntryEx
	{
		public DictionaryEntryEx(object key, object value)
		{
			Key = key;
			Value = value;
		}

		public object Key { get; private set; }

		public object Value { get; private set; }
	}

	/// <summary>
	/// The host's texts: each module adds its string table, and a key is looked up in them in turn.
	/// </summary>
	public class TextManager
	{
		private static readonly TextManager s_current = new TextManager();
		private readonly List<ResourceManager> m_resourceManagers = new List<ResourceManager>();

		public static TextManager Current
		{
			get { return s_current; }
		}

		public void AddResourceManager(ResourceManager resourceManager)
		{
			m_resourceManagers.Add(resourceManager);
		}

		/// <summary>
		/// The key's text from the first string table that holds it, or the key itself when none does.
		/// </summary>
		public string this[string key]
		{
			get
			{
				foreach (ResourceManager resourceManager in m_resourceManagers)
				{
					string text = resourceManager.GetString(key);
					if (text != null)
					{
						return text;
					}
				}
				return key;
			}
		}
	}
}

namespace Syrofen.Collections
{
	public interface ICollectionFieldDefinition
	{
		string Label { get; }
		ITableEditorModel NewTableEditorModel(int elementID);
	}

	/// <summary>
	/// A field holding, per element, a table of rows, such as a pump's curve points.
	/// </summary>
	public class CollectionFieldDefinition : ICollectionFieldDefinition
	{
		private readonly string[] m_columnLabels;
		private readonly Dictionary<int, List<object[]>> m_rows = new Dictionary<int, List<object[]>>();

		public CollectionFieldDefinition(string label, params string[] columnLabels)
		{
			Label = label;
			m_columnLabels = columnLabels;
		}

		public string Label { get; private set; }

		public void AddRow(int elementID, params object[] values)
		{
			if (!m_rows.ContainsKey(elementID))
			{
				m_rows.Add(elementID, new List<object[]>());
			}
			m_rows[elementID].Add(values);
		}

		/// <summary>
		/// The element's rows, labelled 1, 2, 3...
		/// </summary>
		public ITableEditorModel NewTableEditorModel(int elementID)
		{
			TableEditorModel tableEditorModel = new TableEditorModel(Label, m_columnLabels);
			List<object[]> rows = m_rows.GetValueOrDefault(elementID, new List<object[]>());
			for (int i = 0; i < rows.Count; i++)
			{
				tableEditorModel.AddRow((i + 1).ToString(), rows[i]);
			}
			return tableEditorModel;
		}
	}
}
