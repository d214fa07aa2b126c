namespace OnlineImza.Microservice.Controllers
{
    /// <summary>
    /// Version output model
    /// </summary>
    public class VersionOutput
    {
        /// <summary>
        /// Product number model parameter
        /// </summary>
        public string ProductNumber { get; set; }
    }
}
