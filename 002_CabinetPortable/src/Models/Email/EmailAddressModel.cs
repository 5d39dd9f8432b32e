/*
 * Holds one e-mail address entry: a name, an address, a combined name-and-address string, a type,
 * and four pairs of user field names and values. Its text form is the combined string. It
 * implements change notification through a helper that raises the event under the caller's member
 * name.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Cabinet.Portable.Models.Email
{
    public class EmailAddressModel : INotifyPropertyChanged
    {
        public string UID { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string NameAndEmail { get; set; }
        public string Type { get; set; }
        public string UserField1Name { get; set; }
        public string UserField2Name { get; set; }
        public string UserField3Name { get; set; }
        public string UserField4Name { get; set; }
        public string UserField1Value { get; set; }
        public string UserField2Value { get; set; }
        public string UserField3Value { get; set; }
        public string UserField4Value { get; set; }

        /// <summary>
        /// NameAndEmail must be set before this is called, because a null value makes the call
        /// throw.
        /// </summary>
        public override string ToString()
        {
            return NameAndEmail.ToString();
        }

        #region INotifyPropertyChanged Implementation
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills propertyName with the calling member's name, so a property setter
        /// can call this with no argument.
        /// </summary>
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
