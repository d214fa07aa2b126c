/*
 * A list of FileDetails, with no members beyond List's own.
 */
using System.Collections.Generic;

namespace OnlineImza.Core
{
    public class FileDetailsCollection : List<FileDetails>
    {
    }
}
