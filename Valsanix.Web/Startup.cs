/*
 * Registers MVC, a database loaded once from a JSON file in the web root, the route algorithms and
 * the routing services, then builds the request pipeline. These app services are singletons, so
 * one database object and one set of algorithm instances serve every request.
 * ComputeAlgorithmRoutesService receives the provider services, database and code book registered
 * here. The pipeline runs error handling first, then HTTPS redirect and static files, then
 * routing, authorization and endpoints.
 */
using Valsanix.Db;
using Valsanix.TSPAlgorithm;
using Valsanix.Web.Services;

namespace Valsanix.Web
{
    using Microsoft.AspNetCore.Builder;
    using Microsoft.AspNetCore.Hosting;
    using Microsoft.Extensions.Configuration;
    using Microsoft.Extensions.DependencyInjection;
    using Microsoft.Extensions.Hosting;
    using System.IO;

    public class Startup
    {
        private readonly IWebHostEnvironment _env;

        public Startup(IConfiguration configuration, IWebHostEnvironment env)
        {
            Configuration = configuration;
            _env = env;
        }

        public IConfiguration Configuration { get; }

        public void ConfigureServices(IServiceCollection services)
        {
            // Runtime compilation lets Razor views change without rebuilding the project.
            services.AddRazorPages().AddRazorRuntimeCompilation();
            services.AddControllersWithViews();


            //Load db from json file
            services.AddSingleton(DbContext.LoadFromFileSync(Path.Combine(_env.WebRootPath,"FinalDb.json")));

            // Order given here is the order Compute runs the algorithms and lists their results.
            services.AddSingleton<ITSPComputeAlgorithmProviderService>(new TSPComputeAlgorithmProviderService(
                     new Valsanix.TSPAlgorithm.TSPAlgorithmRandom(),
                     new Valsanix.TSPAlgorithm.TSPAlgorithmNearestNeighbour(),
                     new Valsanix.TSPAlgorithm.TSPAlgorithmGreedy()));

            services.AddSingleton<ITSPOptimaliseAlgorithmProviderService>(new TSPOptiAlgorithmProviderService(
                     new Valsanix.TSPAlgorithm.Tsp2_OptAlgorithm()));

            services.AddSingleton<IComputeAlgorithmRoutesService, ComputeAlgorithmRoutesService>();
            services.AddSingleton<ICodeBookService, CodeBookService>();

        }

        public void Configure(IApplicationBuilder app, IWebHostEnvironment env)
        {
            if (env.IsDevelopment())
            {
                app.UseDeveloperExceptionPage();
            }
            else
            {
                // Outside development, unhandled exceptions re-run the request at Home/Error, and
                // HSTS tells browsers to keep using HTTPS.
                app.UseExceptionHandler("/Home/Error");
                app.UseHsts();
            }

            app.UseHttpsRedirection();
            app.UseStaticFiles();

            app.UseRouting();

            app.UseAuthorization();

            app.UseEndpoints(endpoints =>
            {
                // A bare URL maps to the Home controller's Index action; id is optional.
                endpoints.MapControllerRoute(
                    name: "default",
                    pattern: "{controller=Home}/{action=Index}/{id?}");
            });
        }
    }
}
