/*
 * Holds one cabinet's IDs, index settings, flags and audit fields. Only CabinetIsVisible raises
 * PropertyChanged, so a bound view refreshes when visibility changes but not when any other
 * property is set. ToString returns Name, so controls that show items by their string form display
 * the name.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Cabinet.Portable.Models
{
    public class CabinetModel : INotifyPropertyChanged
    {
        public int CabinetID { get; set; }
        public int AdministratorID { get; set; }
        public string Name { get; set; }
        public int RepositoryID { get; set; }
        public int UniqueIndex { get; set; }
        public int ReferenceIndex { get; set; }
        public int DefaultIndex { get; set; }
        public bool IsReadOnly { get; set; }
        public bool EnableVersioning { get; set; }
        public DateTime CreateDateTime { get; set; }
        public DateTime ModifyDateTime { get; set; }
        public int CreateUserID { get; set; }
        public int ModifyUserID { get; set; }
        public string RepositoryName { get; set; }

        bool _CabinetIsVisible;
        public bool CabinetIsVisible { 
            get { return _CabinetIsVisible; }
            // Raises the event on every assignment, even when the value is unchanged.
            set {
                _CabinetIsVisible = value;
                NotifyPropertyChanged();
        } }

        public override string ToString()
        {
            return Name;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName supplies the setter's property name; with no subscribers nothing
        /// happens.
        /// </summary>
        private void NotifyPropertyChanged([CallerMemberName] String propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
