/*
 * Integration test that archives the file root and database over HTTP, changes both, then
 * unarchives and checks the first contents return.
 */
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

namespace Backend.Tests;

public class SystemControllerTests
{
    [Fact]
    public async Task UnarchiveRestoresArchivedFilesAndDatabase()
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        var note = Path.Combine(folder, "note.txt");
        // The database file lies outside the temporary folder that serves as FileRoot.
        var database = folder + ".db";
        using var factory = new WebApplicationFactory<Program>().WithWebHostBuilder(host => host.UseSetting("FileRoot", folder).UseSetting("Database", database));
        var client = factory.CreateClient();
        File.WriteAllText(note, "first");
        File.WriteAllText(database, "first");

        var archive = await client.GetByteArrayAsync("system/archive");
        File.WriteAllText(note, "second");
        File.WriteAllText(database, "second");
        // The archive bytes go in a multipart field named archiveData with file name backup.artpz.
        var response = await client.PutAsync("system/unarchive", new MultipartFormDataContent { { new ByteArrayContent(archive), "archiveData", "backup.artpz" } });

        response.EnsureSuccessStatusCode();
        Assert.Equal("first", File.ReadAllText(note));
        Assert.Equal("first", File.ReadAllText(database));
    }
}
