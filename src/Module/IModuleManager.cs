/*
 * Contract for serialising actions and disposing shared instances.
 */
namespace Melmedex.Artemis.Module.Contracts;

public interface IModuleManager
{
    IDisposable TakeActionRelease();

    void UnloadAllSharedInstances(bool forceRelease);
}
