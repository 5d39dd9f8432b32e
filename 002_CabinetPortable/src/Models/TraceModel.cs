/*
 * Holds one history entry for a workflow item: who acted, from which source to which destination,
 * with what action, status and remarks, and when. Only Remarks raises PropertyChanged, so a bound
 * view refreshes when the remarks are edited but not when any other property changes.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Net.Http;
using System.Net.Http.Headers;
using static Cabinet.Portable.Enumerations;
using Newtonsoft.Json;

namespace Cabinet.Portable.Models
{
    public class TraceModel : INotifyPropertyChanged
    {
        public string SourceName { get; set; }

        public string DestinationName { get; set; }

        public string ActionUserName { get; set; }

        public string ActionName { get; set; }

        public int ID { get; set; }

        public int WFMainID { get; set; }

        public int TypeID { get; set; }

        public int CabinetID { get; set; }

        public int ItemID { get; set; }

        public int StepID { get; set; }

        public int SourceID { get; set; }

        public int DestinationID { get; set; }

        public string TriggerValue { get; set; }

        public string Subject { get; set; }

        private string _Remarks;
        public string Remarks
        {
            get { return _Remarks; }
            // The name is passed explicitly, so renaming the property means updating this string;
            // CallerMemberName would otherwise supply it.
            set { _Remarks = value; NotifyPropertyChanged("Remarks"); }
        }

        public DateTime CreateDateTime { get; set; }

        public int Status { get; set; }

        public bool IsGroup { get; set; }

        public int ActionID { get; set; }

        public int ActionUserID { get; set; }

        public string StatusName { get; set; }



        public string GetFormattedDate
        {
            get
            {
                // The pattern gives a four-digit year and a zero-padded month and day, joined by
                // literal hyphens.
                return CreateDateTime.ToString("yyyy-MM-dd");
            }
        }

        public string GetFormattedTime
        {
            get
            {
                // hh is a 12-hour clock and tt is the current culture's AM/PM designator, so
                // 14:05:09 shows as 02:05:09 PM under en-US. Neither derived property raises
                // PropertyChanged.
                return CreateDateTime.ToString("hh:mm:ss tt");
            }
        }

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
