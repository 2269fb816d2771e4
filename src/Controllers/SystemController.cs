/*
 * Exposes HTTP endpoints under "system" that export the file manager's contents as a downloadable
 * archive and restore them from an uploaded one. Both actions first take the module manager's
 * action release and then a repository lock prepared with the database root path. They hold both
 * until the method returns, because the using declarations dispose them in reverse order at the
 * end of scope. Unarchive also force-unloads shared module instances before taking the database
 * lock. It then extracts the upload and restores the database from the same root path.
 */
using System.IO;
using Melmedex.Artemis.Data.Contracts.Repositories;
using Melmedex.Artemis.Module.Contracts;
using Melmedex.Artemis.Module.Contracts.Persistence;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace Melmedex.Artemis.Services.System.Controllers;

[ApiController]
[ApiConventionType(typeof(DefaultApiConventions))]
[Route("system")]
public class SystemController: ControllerBase
{
    private readonly IRootRepositorySource _repositories;
    private readonly ILogger<SystemController> _logger;
    private readonly IFileManager _fileManager;
    private readonly IModuleManager _moduleManager;

    public SystemController(IRootRepositorySource repositories, ILogger<SystemController> logger, IFileManager fileManager, IModuleManager moduleManager)
    {
        _repositories = repositories;
        _logger = logger;
        _fileManager = fileManager;
        _moduleManager = moduleManager;
    }

    [HttpGet("archive")]
    public FileStreamResult Archive()
    {
        // Prevent any loadings / unloadings
        using var actionSource = _moduleManager.TakeActionRelease();
        _logger.LogTrace("Archive - Action release lock taken");

        // Any regular repository access will now throw
        using var dbSource = _repositories.PrepareForArchive(_fileManager.GetDatabaseRoot().Path);
        _logger.LogTrace("Archive - DB lock taken");

        // Archive the filesystem contents
        var stream = new MemoryStream();
        _fileManager.Archive(stream);
        _logger.LogTrace("Archive - Archive stream written");

        // Rewinds the stream, because writing left its position at the end and the response would
        // otherwise contain nothing.
        stream.Seek(0, SeekOrigin.Begin);

        // The locks are released when this method returns, before the body is sent; the buffered
        // stream is disposed by the result after sending.
        return new FileStreamResult(stream, "application/artpz");
    }

    /// <summary>
    /// The upload is bound from a form file field named archiveData.
    /// </summary>
    [HttpPut("unarchive")]
    public ActionResult Unarchive(IFormFile archiveData)
    {
        // Prevent any loadings / unloadings
        using var actionSource = _moduleManager.TakeActionRelease();
        _logger.LogTrace("Unarchive - Action release lock taken");

        // Ensure that the shared instances are released
        _moduleManager.UnloadAllSharedInstances(forceRelease: true);
        _logger.LogTrace("Unarchive - All Instance Manager instances released");

        // Any regular repository access will now throw
        using var dbSource = _repositories.PrepareForUnarchive(_fileManager.GetDatabaseRoot().Path);
        _logger.LogTrace("Unarchive - DB lock taken");

        // Extract the filesystem stream
        _fileManager.Unarchive(archiveData.OpenReadStream());
        _logger.LogTrace("Unarchive - Filesystem written");

        // Move the uploaded DB to the correct place
        _repositories.RestoreFromArchive(_fileManager.GetDatabaseRoot().Path);
        _logger.LogTrace("Unarchive - DB restored");

        return Ok();
    }
}
