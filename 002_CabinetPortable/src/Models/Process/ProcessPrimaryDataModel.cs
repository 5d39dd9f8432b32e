/*
 * Holds one column of a process item's primary data, together with the template, type and item it
 * belongs to and its entry rules. Only Value raises PropertyChanged, so a bound view sees edits to
 * the value but not to the other fields.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Cabinet.Portable.Models.Process
{
    public class ProcessPrimaryDataModel : INotifyPropertyChanged
    {
        private string _Value;

        public int ProcessTemplateID { get; set; }
        public int ProcessTypeID { get; set; }
        public int ProcessItemID { get; set; }
        public int ColumnID { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// The setter stores the new value before it notifies. CallerMemberName turns the
        /// argument-free call into "Value", so handlers read the updated value. The event fires
        /// even when the same value is assigned again.
        /// </summary>
        public string Value { get { return _Value; } set { _Value = value; NotifyPropertyChanged(); } }
        public int DataTypeID { get; set; }
        public int DataListType { get; set; }
        public int DataMaskID { get; set; }
        public string Sample { get; set; }
        public int DisplayOrder { get; set; }
        public bool IsReadOnly { get; set; }
        public bool IsRequired { get; set; }
        public bool IsTabSkip { get; set; }
        public bool IsVisible { get; set; }
        public string RegularExpression { get; set; }
        public bool IsEnabled { get; set; }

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
