// Stand-in for the site's GameService.asmx and the SQL Server database behind it: a SOAP service
// (SoapCore) with the two operations the game calls, over a SQLite file made on first start. The
// address is the setting "Urls", which must match ServiceReferences.ClientConfig; the file is the
// setting "Database".
using System;
using System.IO;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using SoapCore;

namespace GameService
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            WebApplicationBuilder builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            string database = Path.Combine(builder.Environment.ContentRootPath, builder.Configuration["Database"]);
            builder.Services.AddSoapCore();
            builder.Services.AddSingleton<IGameService>(new GameService(new GameDatabase(database)));
            WebApplication app = builder.Build();
            ((IApplicationBuilder)app).UseSoapEndpoint<IGameService>("/GameService.asmx", new SoapEncoderOptions(), SoapSerializer.XmlSerializer);
            app.Run();
        }
    }
}
