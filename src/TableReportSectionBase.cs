using System.Collections.Generic;
using Syrofen.Framework.Application;

namespace Syrofen.Reporting
{
	/// <summary>
	/// A section of column labels and rows of text, filled by the subclass when the host initializes it.
	/// </summary>
	public abstract class TableReportSectionBase : ReportSectionBase
	{
		protected TableReportSectionBase(IDomainProject domainProject, int scenarioID, SectionType sectionType)
			: base(domainProject, scenarioID, sectionType)
		{
			ColumnLabels = new List<string>();
			SectionTable = new string[0][];
		}

		public IList<string> ColumnLabels { get; private set; }

		/// <summary>
		/// The cells, by row and then column.
		/// </summary>
		public string[][] SectionTable { get; private set; }

		protected abstract int RowCount { get; }

		protected abstract int ColumnCount { get; }

		/// <summary>
		/// Sizes the table from RowCount and ColumnCount, fills the column labels, then the cells.
		/// </summary>
		public void InitializeSectionTable()
		{
			SectionTable = new string[RowCount][];
			for (int i = 0; i < SectionTable.Length; i++)
			{
				SectionTable[i] = new string[ColumnCount];
			}
			ColumnLabels.Clear();
			InitializeColumnLabels();
			InitializeSectionTableImpl();
		}

		protected abstract void InitializeColumnLabels();

		protected abstract void InitializeSectionTableImpl();
	}
}
