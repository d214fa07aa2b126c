/*
 * Returns a single ProductNumber string as an Output subtype.
 */
namespace OnlineSignerLocal.Model.Outputs
{
    public class VersionOutput : Output
    {
        public string ProductNumber { get; set; }
    }
}
