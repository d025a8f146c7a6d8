/*
 * Task item extending ItemType with work amounts, dates, delegation, recurrence and status. Every
 * value-type field has a Specified flag, since 0, false and DateTime.MinValue could not otherwise
 * be read as absent.
 */
using System;
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class TaskType : Rebex.Exchange.ItemType {
        public int ActualWork;
        public bool ActualWorkSpecified;
        public System.DateTime AssignedTime;
        public bool AssignedTimeSpecified;
        public string BillingInformation;
        public int ChangeCount;
        public bool ChangeCountSpecified;
        public string[] Companies;
        public System.DateTime CompleteDate;
        public bool CompleteDateSpecified;
        public string[] Contacts;
        public Rebex.Exchange.TaskDelegateStateType DelegationState;
        public bool DelegationStateSpecified;
        public string Delegator;
        public System.DateTime DueDate;
        public bool DueDateSpecified;
        /// <summary>
        /// IsAssignmentEditable is an int, not a bool, so values other than 0 and 1 can be stored.
        /// </summary>
        public int IsAssignmentEditable;
        public bool IsAssignmentEditableSpecified;
        public bool IsComplete;
        public bool IsCompleteSpecified;
        public bool IsRecurring;
        public bool IsRecurringSpecified;
        public bool IsTeamTask;
        public bool IsTeamTaskSpecified;
        public string Mileage;
        public string Owner;
        /// <summary>
        /// PercentComplete is a double with no bounds here, so a value such as 150.0 can be stored.
        /// </summary>
        public double PercentComplete;
        public bool PercentCompleteSpecified;
        /// <summary>
        /// Recurrence is a TaskRecurrenceType, not the RecurrenceType used by calendar items.
        /// </summary>
        public Rebex.Exchange.TaskRecurrenceType Recurrence;
        public System.DateTime StartDate;
        public bool StartDateSpecified;
        public Rebex.Exchange.TaskStatusType Status;
        public bool StatusSpecified;
        public string StatusDescription;
        public int TotalWork;
        public bool TotalWorkSpecified;
        public TaskType() {
        }
    }
}
