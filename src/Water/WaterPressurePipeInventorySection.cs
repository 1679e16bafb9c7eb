/*
 * Turns a table editor model of pressure pipes into a report table by copying the column labels
 * and every cell as text. Row and column counts come straight from the model, so the section has
 * exactly the model's shape.
 */
using Syrofen.Framework.Adapting;
using Syrofen.Framework.Application;

namespace Syrofen.Reporting.Water
{
	#region PressurePipeInventorySection
	public class WaterPressurePipeInventorySection : PressurePipeInventorySectionBase
	{
		#region CTORs

		internal WaterPressurePipeInventorySection(IDomainProject domainProject, 
												   int scenarioID, 
												   ITableEditorModel pressurePipeInventoryTableModel)
			: 
			base(domainProject, scenarioID)
		{
			// Stored for the overrides below, which all read rows, columns and labels from it.
			TableEditorModel = pressurePipeInventoryTableModel;
		}
		#endregion // CTORs


		#region Abstract Overrides

		/// <summary>
		/// Fills the table row by row: for cell [i][j] it takes column j's ColumnDefinition and
		/// converts that column's value at row i to a string.
		/// </summary>
		protected override void InitializeSectionTableImpl()
		{
			for (int i = 0; i < RowCount; i++)
			{
				for (int j = 0; j < ColumnCount; j++)
				{
					ColumnDefinition columnDefinition = (ColumnDefinition)TableEditorModel.ColumnDefinitions[j];
					SectionTable[i][j] = columnDefinition.GetValueAt(i).ToString();
				}
			}
		}

		protected override void InitializeColumnLabels()
		{
			for (int i = 0; i < TableEditorModel.ColumnDefinitions.Count; i++)
			{
				ColumnDefinition columnDefinition = (ColumnDefinition)TableEditorModel.ColumnDefinitions[i];
				ColumnLabels.Add(columnDefinition.ColumnLabel);
			}
		}

		protected override int RowCount
		{
			get { return TableEditorModel.Count; }
		}

		protected override int ColumnCount
		{
			get { return TableEditorModel.ColumnDefinitions.Count; }
		}
		#endregion // Abstract Overrides


		#region Properties

		private ITableEditorModel TableEditorModel
		{ get; set; }
		#endregion // Properties

	}
	#endregion // PressurePipeInventorySection
}
