/*
 * Turns a table editor model into a report table. Column labels come from the model's column
 * definitions in order, and each cell is that definition's value at the row, as text. The second
 * constructor builds the model from a collection field for one element and uses the field's label
 * as the title. SectionTable is indexed directly, so it must already hold RowCount rows of
 * ColumnCount cells when filling starts.
 */
using Syrofen.Collections;
using Syrofen.Framework.Adapting;
using Syrofen.Framework.Application;

namespace Syrofen.Reporting
{
	/// <summary>
	/// A table section of a table model: a column per column definition, a row per model row.
	/// </summary>
	public class GenericCollectionReportSection : TableReportSectionBase
	{
		private string m_sectionTitle;

		public GenericCollectionReportSection(IDomainProject domainProject, int scenarioID, ITableEditorModel tableEditorModel, string sectionTitle)
			: base(domainProject, scenarioID, SectionType.Table)
		{
			TableEditorModel = tableEditorModel;
			m_sectionTitle = sectionTitle;
		}

		/// <summary>
		/// The table of an element's collection field, titled with the field's label.
		/// </summary>
		public GenericCollectionReportSection(IDomainProject domainProject, int scenarioID, ICollectionFieldDefinition cfd, int elementID)
			: this(domainProject, scenarioID, cfd.NewTableEditorModel(elementID), cfd.Label)
		{
		}

		public override string SectionTitle
		{
			get { return m_sectionTitle; }
		}

		protected ITableEditorModel TableEditorModel { get; private set; }

		protected override int RowCount
		{
			get { return TableEditorModel.Count; }
		}

		protected override int ColumnCount
		{
			get { return TableEditorModel.ColumnDefinitions.Count; }
		}

		protected override void InitializeColumnLabels()
		{
			foreach (ColumnDefinition column in TableEditorModel.ColumnDefinitions)
			{
				ColumnLabels.Add(column.ColumnLabel);
			}
		}

		protected override void InitializeSectionTableImpl()
		{
			for (int rowIndex = 0; rowIndex < RowCount; rowIndex++)
			{
				for (int columnIndex = 0; columnIndex < ColumnCount; columnIndex++)
				{
					// ColumnDefinitions is untyped, so each entry is cast to ColumnDefinition to
					// read the value at the row.
					SectionTable[rowIndex][columnIndex] = ((ColumnDefinition)TableEditorModel.ColumnDefinitions[columnIndex]).GetValueAt(rowIndex).ToString();
				}
			}
		}
	}
}
