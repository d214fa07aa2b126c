/*
 * Empty base type that LogicResult requires for its output parameter.
 */
namespace OnlineSignerLocal.Model.Outputs
{
    public class Output
    {
    }
}
