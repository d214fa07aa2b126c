namespace OnlineSignerLocal.Host.Controllers.Version1
{
    /// <summary>
    /// متد های پایه
    /// </summary>
    public class BaseVersion1Controller : BaseController
    {
        /// <summary>
        /// Adds nothing to the base constructor; it exists to group the version-one controllers.
        /// </summary>
        public BaseVersion1Controller() : base()
        {
        }
    }
}
