namespace Brarebex.EvdaDor.Addins
{
    /// <summary>
    /// An add-in module that registers its add-ins with the gateway.
    /// </summary>
    public interface IAddIn
    {
    }
}
