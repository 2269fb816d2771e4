/*
 * Contract for copying the database file out to an archive folder and back.
 */
namespace Melmedex.Artemis.Data.Contracts.Repositories;

public interface IRootRepositorySource
{
    IDisposable PrepareForArchive(string path);

    IDisposable PrepareForUnarchive(string path);

    void RestoreFromArchive(string path);
}
