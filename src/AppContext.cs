using System.Collections.ObjectModel;
using SimpleEdi.Model;

namespace SimpleEdi
{
    /// <summary>
    /// State shared by the modules: the error list that AppHelper's cell readers fill and the
    /// view models show.
    /// </summary>
    public static class AppContext
    {
        public static ObservableCollection<Erreur> ListErreurs { get; set; } = new ObservableCollection<Erreur>();
    }
}
