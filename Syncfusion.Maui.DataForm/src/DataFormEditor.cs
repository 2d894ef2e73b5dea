using Microsoft.Maui.Controls;

namespace Syncfusion.Maui.DataForm
{
	/// <summary>
	/// Represents the base of the built-in editors: it hands the calls of the data form on to the editor
	/// methods that take the view of the editor as <typeparamref name="T"/>.
	/// </summary>
	/// <typeparam name="T">The type of the view of the editor.</typeparam>
	internal abstract class DataFormEditor<T> : IDataFormEditorBase where T : View
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DataFormEditor{T}"/> class.
		/// </summary>
		/// <param name="dataFormInfo">The data form info.</param>
		internal DataFormEditor(IDataFormItemInfo dataFormInfo)
		{
			// Subclasses read the data form through this property. It is set only here.
			this.DataFormInfo = dataFormInfo;
		}

		/// <summary>
		/// Gets the data form the editor belongs to.
		/// </summary>
		internal IDataFormItemInfo DataFormInfo { get; }

		/// <summary>
		/// Creates the view of the editor.
		/// </summary>
		/// <param name="dataFormItem">The data form item.</param>
		/// <returns>The view.</returns>
		internal abstract View OnCreateEditorView(DataFormItem dataFormItem);

		/// <summary>
		/// Initializes the view: its value, settings and events.
		/// </summary>
		/// <param name="dataFormItem">The data form item.</param>
		/// <param name="view">The view.</param>
		internal abstract void OnInitializeView(DataFormItem dataFormItem, T view);

		/// <summary>
		/// Commits the value of the view to the data object.
		/// </summary>
		/// <param name="dataFormItem">The data form item.</param>
		/// <param name="view">The view.</param>
		internal abstract void OnCommitValue(DataFormItem dataFormItem, T view);

		/// <summary>
		/// Validates the value of the view.
		/// </summary>
		/// <param name="dataFormItem">The data form item.</param>
		/// <param name="view">The view.</param>
		/// <returns>Whether the value is valid.</returns>
		internal abstract bool OnValidateValue(DataFormItem dataFormItem, T view);

		/// <summary>
		/// Unwires the events of the view.
		/// </summary>
		/// <param name="view">The view.</param>
		internal abstract void OnUnWireEvents(T view);

		/// <summary>
		/// Shows the value of the data object in the view.
		/// </summary>
		/// <param name="dataFormItem">The data form item.</param>
		/// <param name="view">The view.</param>
		internal abstract void OnUpdateEditorView(DataFormItem dataFormItem, T view);

		/// <summary>
		/// Makes the view read-only or editable.
		/// </summary>
		/// <param name="dataFormItem">The data form item.</param>
		internal abstract void OnUpdateEditorReadyOnly(DataFormItem dataFormItem);

		/// <summary>
		/// Applies the editor text style of the form to the view.
		/// </summary>
		/// <param name="dataFormItem">The data form item.</param>
		/// <param name="view">The view.</param>
		/// <param name="propertyName">The changed property of the text style, or "Empty" for all of them.</param>
		internal abstract void OnUpdateEditorTextStyle(DataFormItem dataFormItem, T view, string propertyName);

		/// <inheritdoc/>
		View IDataFormEditor.CreateEditorView(DataFormItem dataFormItem)
		{
			// These explicit interface members are reachable only through the interfaces. No type
			// check is needed here, because the subclass builds the view itself.
			return this.OnCreateEditorView(dataFormItem);
		}

		/// <inheritdoc/>
		void IDataFormEditor.CommitValue(DataFormItem dataFormItem, View view)
		{
			// A view that is not T is ignored, so no value is committed for it.
			if (view is T editorView)
			{
				this.OnCommitValue(dataFormItem, editorView);
			}
		}

		/// <inheritdoc/>
		void IDataFormEditor.UpdateReadyOnly(DataFormItem dataFormItem)
		{
			// No view is passed, so the subclass must reach the view through the item.
			this.OnUpdateEditorReadyOnly(dataFormItem);
		}

		/// <inheritdoc/>
		void IDataFormEditorBase.InitializeView(DataFormItem dataFormItem, View view)
		{
			// A view that is not T is not initialized. Its events stay unwired, and its value
			// stays unset.
			if (view is T editorView)
			{
				this.OnInitializeView(dataFormItem, editorView);
			}
		}

		/// <inheritdoc/>
		bool IDataFormEditorBase.ValidateValue(DataFormItem dataFormItem, View view)
		{
			// A view that is not T counts as valid, so it never blocks the validation of the form.
			return view is not T editorView || this.OnValidateValue(dataFormItem, editorView);
		}

		/// <inheritdoc/>
		void IDataFormEditorBase.UnWireEvents(View view)
		{
			if (view is T editorView)
			{
				// A view that is not T was never initialized by this editor, so there are no
				// events to remove.
				this.OnUnWireEvents(editorView);
			}
		}

		/// <inheritdoc/>
		void IDataFormEditorBase.UpdateEditorView(DataFormItem dataFormItem, View view)
		{
			// While a value is validated it stands in the data object for a moment: the view keeps its own.
			if (view is T editorView && !dataFormItem.IsValidatingValue)
			{
				this.OnUpdateEditorView(dataFormItem, editorView);
			}
		}

		/// <inheritdoc/>
		void IDataFormEditorBase.OnUpdateEditorTextStyle(DataFormItem dataFormItem, View view, string propertyName)
		{
			if (view is T editorView)
			{
				// The property name may be "Empty", which tells the subclass to apply every part
				// of the style.
				this.OnUpdateEditorTextStyle(dataFormItem, editorView, propertyName);
			}
		}
	}
}
