using System;
using Microsoft.Maui.Controls;

namespace Syncfusion.Maui.DataForm
{
	/// <summary>
	/// Represents the date editor: a <see cref="DatePicker"/>; a picked date is committed at once.
	/// </summary>
	internal class DataFormDateEditor : DataFormValueEditor<DatePicker>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DataFormDateEditor"/> class.
		/// </summary>
		/// <param name="dataFormInfo">The data form info.</param>
		internal DataFormDateEditor(IDataFormItemInfo dataFormInfo) : base(dataFormInfo)
		{
		}

		/// <inheritdoc/>
		internal override string ValuePropertyName => nameof(DatePicker.Date);

		/// <inheritdoc/>
		internal override bool IsValueCommittedOnChange => true;

		/// <inheritdoc/>
		internal override DatePicker CreateView(DataFormItem dataFormItem)
		{
			return new DatePicker();
		}

		/// <inheritdoc/>
		internal override object? GetViewValue(DatePicker view)
		{
			return view.Date;
		}

		/// <inheritdoc/>
		internal override void SetViewValue(DatePicker view, object? value)
		{
			// Only DateTime, DateOnly and DateTimeOffset are accepted. Any other value, null
			// included, leaves the shown date as it is.
			if (value is DateTime date)
			{
				view.Date = date;
			}
			else if (value is DateOnly dateOnly)
			{
				// A DateOnly is shown at time of day 00:00.
				view.Date = dateOnly.ToDateTime(TimeOnly.MinValue);
			}
			else if (value is DateTimeOffset dateTimeOffset)
			{
				// The offset is dropped and the clock time of the offset is kept.
				view.Date = dateTimeOffset.DateTime;
			}
		}

		/// <inheritdoc/>
		internal override void OnUpdateSettings(DataFormItem dataFormItem, DatePicker view)
		{
			// Only a DataFormDateItem sets the format and the range. Other items keep the picker
			// defaults.
			if (dataFormItem is DataFormDateItem dateItem)
			{
				view.Format = dateItem.Format;
				view.MinimumDate = dateItem.MinimumDisplayDate;
				view.MaximumDate = dateItem.MaximumDisplayDate;
			}
		}
	}
}
