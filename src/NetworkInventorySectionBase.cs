using Syrofen.Domain;
using Syrofen.Framework.Application;
using Syrofen.Support.Support;

namespace Syrofen.Reporting
{
	/// <summary>
	/// Counts the active elements of the model: per element type, and per value of a field.
	/// </summary>
	public abstract class NetworkInventorySectionBase : DetailsReportSectionBase
	{
		protected NetworkInventorySectionBase(IDomainProject domainProject, int scenarioID, SectionType sectionType)
			: base(domainProject, scenarioID, sectionType)
		{
		}

		public override string SectionTitle
		{
			get { return TextManager.Current["hr_Section_NetworkInventory"]; }
		}

		/// <summary>
		/// Adds the row of the element type's label and its number of active elements, and returns that number.
		/// </summary>
		protected int AddElementCount(int domainElementType)
		{
			int count = GetActiveElementIDs(domainElementType).Count;
			AddSectionItem(DomainProject.DomainDataSet.DomainElementManager(domainElementType).Label, count.ToString());
			return count;
		}

		protected HmIDCollection GetActiveElementIDs(int domainElementType)
		{
			ModelingElementManager domainElementManager = DomainProject.DomainDataSet.DomainElementManager(domainElementType);
			HmIDCollection activeElementIDs = new HmIDCollection();
			foreach (int id in domainElementManager.ElementIDs())
			{
				if (domainElementManager.IsActive(id))
				{
					activeElementIDs.Add(id);
				}
			}
			return activeElementIDs;
		}

		/// <summary>
		/// The number of active elements of the type that hold the value in the field.
		/// </summary>
		protected int GetDomainSubcount(int domainElementType, string fieldName, string alternativeName, object value)
		{
			return Filter(GetActiveElementIDs(domainElementType), domainElementType, fieldName, alternativeName, ComparisonOperator.EQ, value).Count;
		}

		/// <summary>
		/// The number of active elements of the type that hold the value in the first field and whose
		/// second field compares with the second value by the operator.
		/// </summary>
		protected int GetDomainSubcount(int domainElementType, string fieldName, string alternativeName, object value, string fieldName2, string alternativeName2, ComparisonOperator comparisonOperator, FieldDataType fieldDataType2, object value2)
		{
			HmIDCollection elementIDs = Filter(GetActiveElementIDs(domainElementType), domainElementType, fieldName, alternativeName, ComparisonOperator.EQ, value);
			return Filter(elementIDs, domainElementType, fieldName2, alternativeName2, comparisonOperator, value2).Count;
		}

		private HmIDCollection Filter(HmIDCollection elementIDs, int domainElementType, string fieldName, string alternativeName, ComparisonOperator comparisonOperator, object value)
		{
			string domainElementTypeName = DomainProject.DomainDataSet.DomainElementManager(domainElementType).Name;
			IField field = DomainProject.DomainDataSet.FieldManager.DomainElementField(fieldName, alternativeName, domainElementTypeName);
			HmIDCollection matchingElementIDs = new HmIDCollection();
			foreach (int id in elementIDs)
			{
				if (Equals(field.GetValue(id), value) == (comparisonOperator == ComparisonOperator.EQ))
				{
					matchingElementIDs.Add(id);
				}
			}
			return matchingElementIDs;
		}
	}
}
