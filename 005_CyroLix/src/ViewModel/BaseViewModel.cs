/*
 * Change-notification base for view models. IsBusy and Title store their values through
 * SetProperty, which raises PropertyChanged only when the new value differs from the stored one.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using Xamarin.Forms;

namespace CyroLix.ViewModel
{
    public class BaseViewModel : INotifyPropertyChanged
    {

        bool isBusy = false;
        public bool IsBusy
        {
            get { return isBusy; }
            set { SetProperty(ref isBusy, value); }
        }

        string title = string.Empty;
        public string Title
        {
            get { return title; }
            set { SetProperty(ref title, value); }
        }

        /// <summary>
        /// Compares with EqualityComparer&lt;T&gt;.Default and returns false without notifying when
        /// the values are equal. Otherwise it stores the value, runs onChanged, raises
        /// PropertyChanged, and returns true. CallerMemberName supplies the property name, so
        /// setting Title to "x" when it holds "" raises an event named "Title", and setting it to
        /// "" again returns false.
        /// </summary>
        protected bool SetProperty<T>(ref T backingStore, T value,
            [CallerMemberName]string propertyName = "",
            Action onChanged = null)
        {
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;

            backingStore = value;
            onChanged?.Invoke();
            OnPropertyChanged(propertyName);
            return true;
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // The event is copied to a local first, so a handler that unsubscribes between the
            // null check and the call cannot make the invoke hit null.
            var changed = PropertyChanged;
            if (changed == null)
                return;

            changed.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
