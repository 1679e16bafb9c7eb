using Syrofen.Collections;
using Syrofen.Domain;
using Syrofen.Domain.Water;
using Syrofen.Framework.Adapting;
using Syrofen.Framework.Application;
using Syrofen.Support.Support;

namespace Syrofen.Reporting.Water.Report_Sections.Tabular
{
	#region Lateral inventory report section

	/// <summary>
	/// Contains the model of a 'lateral inventory' report section for a scenario summary report.
	/// </summary>
	public class LateralInventoryReportSection : GenericCollectionReportSection
	{
		#region constructor

		/// <summary>
		/// Base constructor.
		/// </summary>
		public LateralInventoryReportSection( IDomainProject domainProject, int scenarioID, ITableEditorModel tableEditorModel, string sectionTitle )
			: 
			base( domainProject, scenarioID, tableEditorModel, sectionTitle )
		{}

		/// <summary>
		/// Constructor for <see cref="IModelingElement2"/> owned collection fields.
		/// </summary>
		public LateralInventoryReportSection( IDomainProject domainProject, int scenarioID, ICollectionFieldDefinition cfd, int elementID )
			:
			base( domainProject, scenarioID, cfd, elementID )
		{}

		protected override void InitializeColumnLabels()
		{
			// First column is reserved for row labels:
			ColumnLabels.Add( string.Empty );

			// Runs ColumnCount - 1 times, once per column definition, since the label column was
			// already added above.
			for ( int i = 0; i < ColumnCount - 1; i++ )
			{
				// Assumes every column definition is a ColumnDefinition; any other type throws
				// InvalidCastException.
				ColumnDefinition column = (ColumnDefinition)TableEditorModel.ColumnDefinitions[ i ];
				ColumnLabels.Add( column.ColumnLabel );
			}
		}

		protected override int ColumnCount
		{
			get
			{
				// One extra column beyond the model's definitions holds the row labels; three
				// field columns give a count of four.
				return TableEditorModel.ColumnDefinitions.Count + 1;
			}
		}

		protected override void InitializeSectionTableImpl()
		{
			for ( int rowIndex = 0; rowIndex < RowCount; rowIndex++ )
			{
				for ( int columnIndex = 0; columnIndex < ColumnCount; columnIndex++ )
				{
					// Set the label in the first column:
					if ( columnIndex == 0 )
					{
						// Column 0 takes the row label; data for table column 2 comes from
						// definition 1.
						SectionTable[ rowIndex ][ columnIndex ] = TableEditorModel.GetRowLabelAt( rowIndex );
						continue;
					}
					
					// ELSE: We're adding properties:

					// Get column definition (subtract 1 to account for first column):
					ColumnDefinition column = (ColumnDefinition)TableEditorModel.ColumnDefinitions[ columnIndex - 1 ];
					// A null cell value throws NullReferenceException on ToString.
					SectionTable[ rowIndex ][ columnIndex ] = column.GetValueAt( rowIndex ).ToString();
				} // foreach columnIndex
			} // foreach rowIndex
		}
		#endregion
	} 
	#endregion
}
