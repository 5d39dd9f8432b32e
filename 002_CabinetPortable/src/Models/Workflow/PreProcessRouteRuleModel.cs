/*
 * Describes one routing-rule step: whether the step is fixed, chosen by the user, a typed variable
 * or the end of the rule, plus the destinations a user can pick from and a label. The constructor
 * gives every member a defined default, so the model is usable before any value is assigned.
 */
using System.Collections.Generic;
using static Cabinet.Portable.Enumerations;

namespace Cabinet.Portable.Models.Workflow
{
    public class PreProcessRouteRuleModel
    {
        /// <summary>
        /// Defaults are IDs of 0, step type Fixed, variable type Varchar, an empty label, and an
        /// empty ChoiceList, so callers can add choices without a null check. Enumerations here
        /// resolves to the Enumerations class in this namespace, which name lookup searches before
        /// the Cabinet.Portable.Enumerations namespace.
        /// </summary>
        public PreProcessRouteRuleModel()
        {
            RuleID = 0;
            WFItemID = 0;
            StepType = Enumerations.WorkflowStepType.Fixed;
            ChoiceList = new List<Common.WorkflowUserChoice>();
            VariableType = Enumerations.WorkflowVariableType.Varchar;
            Label = "";
        }

        public int RuleID { get; set; }

        public int WFItemID { get; set; }

        /// <summary>
        /// Gets or sets the step type.
        /// </summary>
        /// <value>The type of the step.</value>
        public Enumerations.WorkflowStepType StepType { get; set; }

        /// <summary>
        /// Gets the type of the step identifier.
        /// </summary>
        /// <value>The type of the step identifier.</value>
        public int StepTypeID
        {
            get
            {
                return (int)StepType;
            }
        }

        /// <summary>
        /// Gets or sets the choice list.
        /// </summary>
        /// <value>The choice list.</value>
        public List<Common.WorkflowUserChoice> ChoiceList { get; set; }

        /// <summary>
        /// Gets or sets the type of the variable.
        /// </summary>
        /// <value>The type of the variable.</value>
        public Enumerations.WorkflowVariableType VariableType { get; set; }

        /// <summary>
        /// Gets the type of the variable identifier.
        /// </summary>
        /// <value>The type of the variable identifier.</value>
        public int VariableTypeID
        {
            get
            {
                return (int)VariableType;
            }
        }

        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        /// <value>The label.</value>
        public string Label { get; set; }
    }
}
