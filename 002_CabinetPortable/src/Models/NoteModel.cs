/*
 * Holds one note tied to a cabinet and folder: its kind, description, text and alert flag, plus
 * who created and last changed it and when. The user ID fields have matching user name fields for
 * display. Change notification goes through a helper that raises the event under the caller's
 * member name.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Cabinet.Portable.Models
{
    public class NoteModel : INotifyPropertyChanged
    {
        public int NoteID { get; set; }
        public Enumerations.NoteType NoteType { get; set; }
        public int CabinetID { get; set; }
        public int FolderID { get; set; }
        public string Description { get; set; }
        public DateTime CreateDateTime { get; set; }
        public int CreateUserID { get; set; }
        public DateTime ModifyDateTime { get; set; }
        public int ModifyUserID { get; set; }
        public string Note { get; set; }
        public bool IsAlert { get; set; }

        /// <summary>
        /// Display names that go with CreateUserID and ModifyUserID.
        /// </summary>
        public string CreateUserName { get; set; }
        public string ModifyUserName { get; set; }

        #region INotifyPropertyChanged Implementation
        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged([CallerMemberName] String propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
