/*
 * Guards one database file with a one-slot semaphore and copies it into, or moves it back out of,
 * an archive folder.
 */
using Melmedex.Artemis.Module.Contracts;

namespace Melmedex.Artemis.Data.Contracts.Repositories;

public class RootRepositorySource: IRootRepositorySource
{
    private readonly string _databaseFile;
    private readonly SemaphoreSlim _databaseLock = new(1);

    public RootRepositorySource(string databaseFile)
    {
        _databaseFile = databaseFile;
        // OpenOrCreate makes an empty file when none exists, so later copies always have a source
        // file.
        File.Open(databaseFile, FileMode.OpenOrCreate).Dispose();
    }

    public IDisposable PrepareForArchive(string path)
    {
        // The lock is taken before the copy, and the returned handle keeps holding it until the
        // caller disposes it.
        var release = PrepareForUnarchive(path);
        Directory.CreateDirectory(path);
        File.Copy(_databaseFile, Path.Combine(path, Path.GetFileName(_databaseFile)), overwrite: true);

        return release;
    }

    public IDisposable PrepareForUnarchive(string path)
    {
        _databaseLock.Wait();

        return new SemaphoreRelease(_databaseLock);
    }

    public void RestoreFromArchive(string path)
    {
        // Moves the file with the database's name, such as backend.db, from the folder over the
        // live file.
        File.Move(Path.Combine(path, Path.GetFileName(_databaseFile)), _databaseFile, overwrite: true);
    }
}
