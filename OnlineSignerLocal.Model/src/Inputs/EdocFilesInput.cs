/*
 * Carries one raw byte array as the payload of an edoc request.
 */
namespace OnlineSignerLocal.Model.Inputs
{
    public class EdocFilesInput
    {
        public byte[] RawData { get; set; }
    }
}
