/*
 * Empty base type that most of the request classes here derive from.
 */
namespace OnlineSignerLocal.Model.Inputs
{
    public class Input
    {
    }
}
