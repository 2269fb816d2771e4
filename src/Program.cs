/*
 * Configures the web host with controllers and singleton module, file and database services, then
 * runs it.
 */
using Melmedex.Artemis.Data.Contracts.Repositories;
using Melmedex.Artemis.Module.Contracts;
using Melmedex.Artemis.Module.Contracts.Persistence;
using Melmedex.Artemis.Services.System.Composition;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddControllers().AddSystemControllers();
builder.Services.AddSingleton<IModuleManager, ModuleManager>();
// The FileRoot and Database settings fall back to files and backend.db; both constructors create
// their folder or file at startup.
builder.Services.AddSingleton<IFileManager>(new FileManager(builder.Configuration["FileRoot"] ?? "files"));
builder.Services.AddSingleton<IRootRepositorySource>(new RootRepositorySource(builder.Configuration["Database"] ?? "backend.db"));

var app = builder.Build();
app.MapControllers();
app.Run();
