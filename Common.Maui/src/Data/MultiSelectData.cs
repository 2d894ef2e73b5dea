/*
 * Item for a multi-select list that reports changes to bindings. Id, Name and Comment are fixed by
 * the constructor. Setting Selected also picks BackColor from one of two resource names, so
 * PropertyChanged fires for both properties and the shown color follows the selection.
 */
using Common.Maui.Helper;
using Microsoft.Maui.Graphics;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Common.Maui.Data
{
    public class MultiSelectData : INotifyPropertyChanged
    {
        public MultiSelectData()
        { }

        public MultiSelectData(int id, string name, string comment, bool selected)
        {
            Id = id;
            Name = name;
            Comment = comment;
            Selected = selected;
        }

        public int Id { get; }

        public string Name { get; }

        public string Comment { get; }

        public bool HasComment
        {
            get { return !string.IsNullOrEmpty(Comment); }
        }

        private bool _selected;

        public bool Selected
        {
            get => _selected;
            set
            {
                SetProperty(ref _selected, value);
                // This runs even when SetProperty reports no change. So a constructor call with
                // selected false, which equals the field default, still sets BackColor.
                BackColor = Selected ? 
                    ResourceHelper.GetColorByResourceName("MultiSelectBackSelectedColor") : 
                    ResourceHelper.GetColorByResourceName("MultiSelectBackColor");
            }
        }

        private Color _backColor;

        public Color BackColor
        {
            get => _backColor;
            set => SetProperty(ref _backColor, value);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Returns false and raises nothing when the value equals the stored one under the default
        /// comparer. If a PropertyChanged handler throws, the new value stays stored, false is
        /// returned and the exception goes no further.
        /// </summary>
        protected bool SetProperty<T>(ref T backingStore, T value, [CallerMemberName] string propertyName = "")
        {
            try
            {
                if (EqualityComparer<T>.Default.Equals(backingStore, value))
                {
                    return false;
                }

                backingStore = value;
                OnPropertyChanged(propertyName);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
