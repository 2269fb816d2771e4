/*
 * Extends MVC setup so that controllers compiled into this assembly are discovered and routed.
 */
using System.Reflection;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;

namespace Melmedex.Artemis.Services.System.Composition;

public static class SystemServicesModule
{
    public static IMvcBuilder AddSystemControllers(this IMvcBuilder builder)
    {
        builder.AddApplicationPart(Assembly.GetExecutingAssembly());

        // Returns the same builder so further MVC configuration can be chained.
        return builder;
    }
}
