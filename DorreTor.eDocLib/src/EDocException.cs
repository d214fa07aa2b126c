using System;

namespace DorreTor.eDocLib
{
    /// <summary>
    /// An error meant for the user: Message is the formatted resource text of the message id.
    /// </summary>
    public class EDocException : Exception
    {
        public EDocException(EDocMessages message, params object[] args)
            : base(Texts.Format(message, args))
        {
            Code = message;
            Args = args;
        }

        internal EDocMessages Code { get; }

        internal object[] Args { get; }
    }
}
