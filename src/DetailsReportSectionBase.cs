using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Syrofen.Domain;
using Syrofen.Framework.Application;
using Syrofen.Framework.ConfigurationManagement;
using Syrofen.Framework.Object;
using Syrofen.Support.Support;

namespace Syrofen.Reporting
{
	/// <summary>
	/// A section of label and value rows, filled by the subclass when the host initializes it.
	/// </summary>
	public abstract class DetailsReportSectionBase : ReportSectionBase
	{
		protected DetailsReportSectionBase(IDomainProject domainProject, int scenarioID, SectionType sectionType)
			: base(domainProject, scenarioID, sectionType)
		{
			SectionItems = new List<KeyValuePair<string, string>>();
		}

		/// <summary>
		/// The rows, label and value, in the order they were added.
		/// </summary>
		public IList<KeyValuePair<string, string>> SectionItems { get; private set; }

		public void InitializeSectionItems()
		{
			SectionItems.Clear();
			InitializeSectionItemsImpl();
		}

		protected abstract void InitializeSectionItemsImpl();

		protected void AddSectionItem(string label, string value)
		{
			SectionItems.Add(new KeyValuePair<string, string>(label, value));
		}

		protected void AddSectionItem(IField field, int id)
		{
			AddSectionItem(field, id, DateTimeType.Date);
		}

		/// <summary>
		/// Adds the field's label and its value for the ID: a list field's value as its choice's text,
		/// a date as a date, or as a date and time when asked.
		/// </summary>
		protected void AddSectionItem(IField field, int id, DateTimeType dateTimeType)
		{
			object value = field.GetValue(id);
			string text;
			if (field is IEnumeratedField)
			{
				text = GetSubelementLabel(ChoiceFieldDefinitionFactory.NewFactoryChoiceList((IEnumeratedField)field), (int)value);
			}
			else if (value is DateTime)
			{
				text = ((DateTime)value).ToString(dateTimeType == DateTimeType.DateTime ? "g" : "d", CultureInfo.CurrentCulture);
			}
			else
			{
				text = Convert.ToString(value, CultureInfo.CurrentCulture);
			}
			AddSectionItem(field.Label, text);
		}

		/// <summary>
		/// The text of the choice whose value it is.
		/// </summary>
		protected string GetSubelementLabel(IList choices, int value)
		{
			foreach (DictionaryEntryEx choice in choices)
			{
				if ((int)choice.Value == value)
				{
					return (string)choice.Key;
				}
			}
			return string.Empty;
		}
	}
}
