/*
 * Carries one raw byte array as the payload of a verification request.
 */
namespace OnlineSignerLocal.Model.Inputs
{
    public class EdocVerifyInput
    {
        public byte[] RawData { get; set; }
    }
}
