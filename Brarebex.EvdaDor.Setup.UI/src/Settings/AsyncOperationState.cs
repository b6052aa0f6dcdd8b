/*
 * States of an asynchronous operation: none, running or finished.
 */
namespace Brarebex.EvdaDor.Setup.UI.Settings
{
    public enum AsyncOperationState
    {
        None,
        Running,
        Finished
    }
}
