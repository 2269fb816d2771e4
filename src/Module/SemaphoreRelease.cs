/*
 * Releases one slot of the given semaphore on disposal, so a using block frees the lock.
 */
namespace Melmedex.Artemis.Module.Contracts;

internal class SemaphoreRelease: IDisposable
{
    private readonly SemaphoreSlim _semaphore;

    public SemaphoreRelease(SemaphoreSlim semaphore)
    {
        _semaphore = semaphore;
    }

    public void Dispose()
    {
        _semaphore.Release();
    }
}
