using System;

namespace DorreTor.eDocLib
{
    /// <summary>
    /// Progress of a long operation; one of the subclasses says what changed.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
    }

    public class ProgressMaxChangedEventArgs : ProgressEventArgs
    {
        public int max;

        public ProgressMaxChangedEventArgs(int max)
        {
            this.max = max;
        }
    }

    public class ProgressMessageEventArgs : ProgressEventArgs
    {
        public string message;

        public ProgressMessageEventArgs(string message)
        {
            this.message = message;
        }
    }

    /// <summary>
    /// The parameterless form advances the progress by one.
    /// </summary>
    public class ProgressValueChangedEventArgs : ProgressEventArgs
    {
        public int value = 1;
        public bool increment = true;
    }

    /// <summary>
    /// Raised while a document is opened: id and uri name its template; a handler that has the
    /// template sets it.
    /// </summary>
    public class ResolveTemplateEventArgs : EventArgs
    {
        public string id;
        public string uri;
        public EdocTemplate template;

        internal ResolveTemplateEventArgs(string id, string uri)
        {
            this.id = id;
            this.uri = uri;
        }
    }

    /// <summary>
    /// A step of signing or verification starts or ends.
    /// </summary>
    public class EDocEventArgs : EventArgs
    {
        internal EDocEventArgs(ActionStep step)
        {
            Step = step;
        }

        public ActionStep Step { get; }
    }
}
