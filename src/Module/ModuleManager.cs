/*
 * Serialises actions through a one-slot semaphore and disposes tracked shared instances.
 */
namespace Melmedex.Artemis.Module.Contracts;

public class ModuleManager: IModuleManager
{
    private readonly SemaphoreSlim _actionLock = new(1);
    private readonly List<IDisposable> _sharedInstances = new();

    public IDisposable TakeActionRelease()
    {
        _actionLock.Wait();

        return new SemaphoreRelease(_actionLock);
    }

    public void UnloadAllSharedInstances(bool forceRelease)
    {
        // Every instance is disposed before the list is emptied, so a second call finds nothing
        // left.
        _sharedInstances.ForEach(instance => instance.Dispose());
        _sharedInstances.Clear();
    }
}
