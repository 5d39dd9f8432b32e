/*
 * Groups shared workflow types. WorkflowUserChoice is one entry in
 * PreProcessRouteRuleModel.ChoiceList, holding display text, a send-to ID and a destination type.
 * Setting DisplayValue also recomputes IsAutoPopulated, which has no setter of its own, so the two
 * always stay in step.
 */
using static Cabinet.Portable.Enumerations;
using System;

namespace Cabinet.Portable.Models.Workflow
{
    public class Common
    {
        public class WorkflowUserChoice
        {
            public WorkflowUserChoice()
            {
                // The fields are set directly, bypassing the setter, which would give the same
                // false flag for this value.
                _DisplayValue = "";
                _IsAutoPopulated = false;
            }

            /// <summary>
            /// Gets or sets the display value.
            /// </summary>
            /// <value>The display value.</value>
            private string _DisplayValue;
            public string DisplayValue
            {
                get
                {
                    return _DisplayValue;
                }
                set
                {
                    _DisplayValue = value;
                    // The value is trimmed and lower-cased before the prefix test, so "  Auto
                    // Populate user" sets the flag and "Manual" clears it. A null value throws
                    // here, so callers must pass text.
                    if (value.ToLower().Trim().StartsWith("auto populate"))
				    {
                        _IsAutoPopulated = true;
                    }
				    else
				    {
                        _IsAutoPopulated = false;
                    }
                }
            }

            /// <summary>
            /// Gets whether the value is auto populated.
            /// </summary>
            /// <value>Whether it is auto populated.</value>
            private Boolean _IsAutoPopulated;
            public Boolean IsAutoPopulated
            {
                get
                {
                    return _IsAutoPopulated;
                }
            }

            /// <summary>
            /// Gets or sets the send to identifier.
            /// </summary>
            /// <value>The send to identifier.</value>
            public int SendToID { get; set; }

            /// <summary>
            /// Gets or sets the type of the destination.
            /// </summary>
            /// <value>The type of the destination.</value>
            public Enumerations.WorkflowDestinationType DestinationType { get; set; }


            /// <summary>
            /// Gets the destination type identifier.
            /// </summary>
            /// <value>The destination type identifier.</value>
            public int DestinationTypeID
            {
                get
                {
                    // The number behind DestinationType; for example, Originator gives 2.
                    return (int)DestinationType;
                }
            }
        }
    }
}
