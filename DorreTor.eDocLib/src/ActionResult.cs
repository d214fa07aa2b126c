using System.Collections.Generic;
using System.Text;

namespace DorreTor.eDocLib
{
    /// <summary>
    /// Result of an action: a status, a message with its arguments and the steps it was made of.
    /// </summary>
    public class ActionResult
    {
        internal ActionResult(ActionStatus status, EDocMessages message, params object[] args)
        {
            Status = status;
            Message = message;
            Args = args;
            Details = new List<ActionStep>();
        }

        public ActionStatus Status { get; internal set; }

        public EDocMessages Message { get; internal set; }

        internal object[] Args { get; set; }

        public List<ActionStep> Details { get; }

        /// <summary>
        /// The message text in the library's resource language.
        /// </summary>
        public string Localize()
        {
            return Texts.Format(Message, Args);
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(Status).Append(": ").Append(Localize());
            foreach (ActionStep step in Details)
            {
                sb.AppendLine();
                sb.Append("  ").Append(step.LocalizeAction()).Append(" - ").Append(step.Status);
                if (step.Result != null)
                    sb.Append(": ").Append(step.Result.Localize());
            }
            return sb.ToString();
        }

        internal static ActionResult Ok()
        {
            return new ActionResult(ActionStatus.Success, EDocMessages.OK);
        }

        internal static ActionResult Failed(EDocMessages message, params object[] args)
        {
            return new ActionResult(ActionStatus.Fail, message, args);
        }

        /// <summary>
        /// Fail before Warning before Unknown before Success.
        /// </summary>
        internal static int Severity(ActionStatus status)
        {
            switch (status)
            {
                case ActionStatus.Fail: return 3;
                case ActionStatus.Warning: return 2;
                case ActionStatus.Unknown: return 1;
                default: return 0;
            }
        }
    }

    /// <summary>
    /// One step of signing or verification and its result (null while the step runs).
    /// </summary>
    public class ActionStep
    {
        internal ActionStep(EDocActions action)
        {
            Action = action;
        }

        public EDocActions Action { get; }

        public ActionStatus Status => Result == null ? ActionStatus.Unknown : Result.Status;

        public ActionResult Result { get; internal set; }

        public string LocalizeAction()
        {
            return Texts.Get("action_" + Action);
        }
    }
}
