/*
 * Exposes ErrorCodes.InvalidInputArguments as the integer constant InvalidDataRef.
 */
using OnlineImza.Core.Exceptions;

namespace OnlineImza.Core
{
    public static class ErrorCode
    {
        public const int InvalidDataRef = (int)ErrorCodes.InvalidInputArguments;
    }
}
