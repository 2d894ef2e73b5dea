using System;
using Microsoft.Maui.Controls;

namespace Syncfusion.Maui.DataForm
{
	/// <summary>
	/// Represents the time editor: a <see cref="TimePicker"/>; a picked time is committed at once.
	/// </summary>
	internal class DataFormTimeEditor : DataFormValueEditor<TimePicker>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DataFormTimeEditor"/> class.
		/// </summary>
		/// <param name="dataFormInfo">The data form info.</param>
		internal DataFormTimeEditor(IDataFormItemInfo dataFormInfo) : base(dataFormInfo)
		{
		}

		/// <inheritdoc/>
		internal override string ValuePropertyName => nameof(TimePicker.Time);

		/// <inheritdoc/>
		internal override bool IsValueCommittedOnChange => true;

		/// <inheritdoc/>
		internal override TimePicker CreateView(DataFormItem dataFormItem)
		{
			return new TimePicker();
		}

		/// <inheritdoc/>
		internal override object? GetViewValue(TimePicker view)
		{
			// This is always a TimeSpan, even when the property holds a TimeOnly or DateTime.
			// OnCommitValue hands it to the converter, if there is one, and then to the item.
			return view.Time;
		}

		/// <inheritdoc/>
		internal override void SetViewValue(TimePicker view, object? value)
		{
			// Accepts a TimeSpan, TimeOnly or DateTime. A DateTime keeps only its time of day, so
			// 14:30 on any date shows 14:30. Any other value, null included, leaves the picker's
			// time unchanged.
			if (value is TimeSpan time)
			{
				view.Time = time;
			}
			else if (value is TimeOnly timeOnly)
			{
				view.Time = timeOnly.ToTimeSpan();
			}
			else if (value is DateTime dateTime)
			{
				view.Time = dateTime.TimeOfDay;
			}
		}

		/// <inheritdoc/>
		internal override void OnUpdateSettings(DataFormItem dataFormItem, TimePicker view)
		{
			// Only a DataFormTimeItem carries a format. Other items keep the picker's own format.
			if (dataFormItem is DataFormTimeItem timeItem)
			{
				view.Format = timeItem.Format;
			}
		}
	}
}
