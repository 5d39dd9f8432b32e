/*
 * Holds one keyword string and tells bound listeners when it changes, through
 * INotifyPropertyChanged.
 */
using System;
using System.ComponentModel;

namespace Cabinet.Portable.Models.Document
{
    public class DocumentKeywordModel : INotifyPropertyChanged
    {
        private String _Keyword;

        public String Keyword
        {
            get { return _Keyword; }
            // The event fires on every assignment, even when the new value equals the old one.
            set { _Keyword = value; NotifyPropertyChanged(); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so a set of Keyword reports
        /// "Keyword".
        /// </summary>
        private void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName]String propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

}
