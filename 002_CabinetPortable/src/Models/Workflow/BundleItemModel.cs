/*
 * Represents one item inside a workflow bundle, located by repository, cabinet, folder and
 * document IDs. StatusID exposes the Status enum as its number. Only StatusValue raises
 * PropertyChanged, so a view bound to it updates when the status text is replaced.
 */
using static Cabinet.Portable.Enumerations;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Cabinet.Portable.Models.Workflow
{
    public class BundleItemModel : INotifyPropertyChanged
    {
        public int ID { get; set; }

        public int WFMainID { get; set; }

        public int RepositoryID { get; set; }

        public int CabinetID { get; set; }

        public int FolderID { get; set; }

        public int DocumentID { get; set; }

        public Status Status { get; set; }

        public int StatusID
        {
            get
            {
                // Computed from Status on every read, so it needs no storage and always agrees
                // with Status.
                return (int)Status;
            }
        }

        public string Title { get; set; }

        public int DocumentStatusID { get; set; }

        public string DocumentManager { get; set; }

        public int ExtensionID { get; set; }

        public string Extension { get; set; }

        private string _StatusValue;

        public string StatusValue
        {
            get { return _StatusValue; }
            // Raises the change under a literal name, which must be kept in step with the property
            // name.
            set { _StatusValue = value; NotifyPropertyChanged("StatusValue"); }
        }

        public string CabinetName { get; set; }

        // Basic notification.
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
