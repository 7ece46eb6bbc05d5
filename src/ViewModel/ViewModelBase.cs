using System.ComponentModel;

namespace SimpleEdi.ViewModel
{
    /// <summary>
    /// Base of the module view models: property-change notification and the loading flag that the
    /// views' LoadingControl binds to.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        private bool _isLoading;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                _isLoading = value;
                RaisePropertyChanged(nameof(IsLoading));
            }
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void StartLoading() => IsLoading = true;

        protected void EndLoading() => IsLoading = false;
    }
}
