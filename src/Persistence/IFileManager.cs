/*
 * Contract for the file root's database folder and zip archiving.
 */
namespace Melmedex.Artemis.Module.Contracts.Persistence;

public interface IFileManager
{
    FileRoot GetDatabaseRoot();

    void Archive(Stream stream);

    void Unarchive(Stream stream);
}

public record FileRoot(string Path);
