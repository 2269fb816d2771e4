/*
 * Keeps files under one root folder and zips that whole folder to a stream, or extracts a zip back
 * into it.
 */
using System.IO.Compression;

namespace Melmedex.Artemis.Module.Contracts.Persistence;

public class FileManager: IFileManager
{
    private readonly string _root;

    public FileManager(string root)
    {
        _root = root;
        Directory.CreateDirectory(root);
    }

    public FileRoot GetDatabaseRoot()
    {
        return new FileRoot(Path.Combine(_root, "database"));
    }

    public void Archive(Stream stream)
    {
        ZipFile.CreateFromDirectory(_root, stream);
    }

    public void Unarchive(Stream stream)
    {
        // Entries overwrite files of the same name; files missing from the archive stay in place.
        ZipFile.ExtractToDirectory(stream, _root, overwriteFiles: true);
    }
}
