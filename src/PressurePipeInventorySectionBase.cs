using Syrofen.Framework.Application;
using Syrofen.Support.Support;

namespace Syrofen.Reporting
{
	/// <summary>
	/// A table section of the pressure pipes, titled from the string table.
	/// </summary>
	public abstract class PressurePipeInventorySectionBase : TableReportSectionBase
	{
		protected PressurePipeInventorySectionBase(IDomainProject domainProject, int scenarioID)
			: base(domainProject, scenarioID, SectionType.PressurePipeInventory)
		{
		}

		public override string SectionTitle
		{
			get { return TextManager.Current["hr_Section_PressurePipeInventory"]; }
		}
	}
}
