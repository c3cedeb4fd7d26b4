using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace Common.Mobile.Forms.Models
{
    /// <summary>
    /// A bindable model: it tells the views bound to it which property changed.
    /// </summary>
    public abstract class BaseModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            OnPropertyChanged(propertyName);
        }

        protected void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            OnPropertyChanged(((MemberExpression)property.Body).Member.Name);
        }

        /// <summary>
        /// Sets the field and tells the views when the value changed; false when it was already equal.
        /// </summary>
        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;

            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// A copy of this model's fields that nothing listens to yet.
        /// </summary>
        protected T ShallowCopy<T>() where T : BaseModel
        {
            var copy = (T)MemberwiseClone();
            copy.PropertyChanged = null;
            return copy;
        }

        /// <summary>
        /// Two sequences are equal when both are null, or both hold equal items in the same order.
        /// </summary>
        protected static bool CollectionEquals<T>(IEnumerable<T> first, IEnumerable<T> second)
        {
            if (first is null || second is null)
                return first is null && second is null;

            return first.SequenceEqual(second);
        }
    }
}
