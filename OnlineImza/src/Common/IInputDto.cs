namespace Common
{
    /// <summary>
    /// Marks the input DTOs.
    /// </summary>
    public interface IInputDto
    {
    }
}
