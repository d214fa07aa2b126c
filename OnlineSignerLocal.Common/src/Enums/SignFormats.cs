/*
 * Sign formats; Edoc is the only member, with value 0.
 */
namespace OnlineSignerLocal.Common.Enums
{
    public enum SignFormats
    {
        Edoc
    }
}
